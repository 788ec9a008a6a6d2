/*
 * Builds a printable quarterly salary declaration as a WPF FlowDocument from the window's payroll,
 * planning and employee tables. A first pass groups payroll rows by employee code and sums each
 * employee's pay and contribution columns. It turns up to three distinct pay dates into days
 * worked per month and stores one line per employee in parallel arrays. A second pass cuts those
 * arrays into pages of 44 lines, each with a header block, headings, a carried-forward row, the
 * lines, page totals and running totals. The running totals carry across pages, so pages must be
 * built in order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Data;
using Microsoft.Win32;
using System.Windows.Shapes;
using System.IO.Packaging;
using System.Windows.Documents;
using System.Security.Cryptography;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour GestionPaie.xaml
    /// </summary>
    public partial class GestionPaie : Window
    {
        /// <summary>
        /// Returns the declaration document. Any exception inside is caught and shown in a message
        /// box, and the document built so far is still returned, so a caller can receive a partial
        /// or empty document. It reads mesTrait, mesPlannig and mesEmp, several column-name fields
        /// (_Secu, BaseCotiz, NomSecu1, NomSecu2, NomSecuP1, NomSecuP2), the employer fields and
        /// imgLogoImpression. It assigns none of them.
        /// </summary>
        FlowDocument documentCNSSM()
        {
            // Created before the try block so it exists and can be returned even when building
            // stops part way through.
            FlowDocument doc = new FlowDocument();
            try
            {
                
                doc.Name = "flowDoc";
                doc.FontFamily = new FontFamily("Arial");
                doc.FontSize = 9;
                // ColumnWidth equal to PageWidth gives the FlowDocument a single text column, so
                // each wide table row can use the whole page width instead of being split into
                // narrow columns.
                doc.ColumnWidth = 803;
                doc.PageWidth = 803;
                doc.MinPageHeight = 1120;
                // Two orderby clauses chain as OrderBy followed by a second OrderBy. The stable
                // second sort by Code becomes the main key, and the _Secu order only settles ties.
                // The grouping below relies on all rows of one Code being adjacent.
                var query1 = from listEmp in mesTrait.AsEnumerable()
                             orderby listEmp.Field<string>(_Secu)
                             orderby listEmp.Field<string>("Code")
                             select listEmp;
                // total counts payroll rows, not employees. Each employee owns at least one row,
                // so total is an upper bound on the number of lines. The two spare slots in every
                // array leave at least one null slot in arrEmp after the last line.
                var total = query1.Count();
                int trimestre = 1, anneev1;
                string anneev="";
                DateTime datefinpaie = DateTime.Today;
                // Parallel arrays: slot n holds every value printed on line n of the declaration.
                // The page loop stops at the first null in arrEmp, which is why the spare slots
                // matter.
                string[] arrEmp = new string[total+2];
                string[] arrMatricule = new string[total + 2];
                string[] arrCategorie = new string[total + 2];
                string[] arrNomPre = new string[total + 2];
                string[] arr1j = new string[total + 2];
                string[] arr2j = new string[total + 2];
                string[] arr3j = new string[total + 2];
                // Amount arrays start at 0.0. They are read only up to the slot of the last stored
                // line, because the page loop stops at the null arrEmp slot that follows it.
                double[] arrTotalJ = new double[total + 2];
                double[] arrSalBr = new double[total + 2];
                double[] arrSalPla = new double[total + 2];
                double[] arrSalCotiz = new double[total + 2];
                string[] arrDateEntr = new string[total + 2];
                string[] arrDateSort = new string[total + 2];
                double[] arrRD = new double[total + 2];
                double[] arrRP = new double[total + 2];
                double[] arrSalCNSS = new double[total + 2];
                double[] arrCotizCNSS = new double[total + 2];
                // codeEncours holds the last employee code handled. A row whose Code equals it is
                // skipped, because query2 already consumed every row of that code when the code
                // first appeared.
                string Ecode,codeEncours = "";
                string pEmp="";
                string pCategorie="";
                string pNomPre="";
                string pDateEntr="";
                string pDateSort="";
                string pDate ="";
                string pDate1 = "";
                string pDate2 = "";
                // The numeric p-prefixed values and the three date slots are per-employee
                // accumulators, reset each time a new Code starts. The text values pEmp,
                // pCategorie, pNomPre, pDateEntr and pDateSort are not reset there, only
                // overwritten.
                double pSalBr= 0;
                double pSalPla= 0;
                double pSalCNSS = 0;
                double pSalCotiz = 0;
                double pCotizCNSS2 = 0;
                double pCotizCNSS1 = 0;
                double pCotizCNSSP = 0;
                string pL = "";
                // Paid flag of the payroll row being read. It decides whether that row's
                // contributions also count toward cSalCotiz.
                bool pCotizPaye = false;
                // nLigne is the next free slot in the arrays. After the first pass it equals the
                // number of employee lines.
                int nLigne = 0;
                string mDate = "";
                double mSalBr;
                double mSalPla;
                double mSalCNSS;
                // cSalCotiz sums all four contribution columns, but only over payroll rows whose
                // paid flag is true.
                double cSalCotiz = 0;
                DateTime ladate;
                // Walks the sorted payroll rows. Only the first row of each Code does work,
                // building the whole employee line from query2.
                foreach (DataRow myrow in query1)
                {
                    Ecode = myrow["Code"].ToString();
                    // Entered once per employee. The first row of a new Code computes the line,
                    // and later rows of the same Code skip the block.
                    if (codeEncours != Ecode )
                    {
                        // query2 reruns over the sorted query1 and keeps this employee's rows,
                        // ordered by the text of "Date du". The order therefore follows the string
                        // form of the stored date, and it decides which date becomes the first,
                        // second or third slot.
                        var query2 =  from maPaie in query1
                                                where maPaie.Field<string>("Code") == Ecode
                                                orderby maPaie.Field<string>("Date du")
                                                select maPaie;
                        // Clears the sums and date slots left by the previous employee before this
                        // employee's rows are added.
                        pDate = "";
                        pDate1 = "";
                        pDate2 = "";
                        pSalBr = 0;
                        pSalPla = 0;
                        pSalCNSS = 0;
                        pSalCotiz = 0;
                        pCotizCNSS1 = 0;
                        pCotizCNSSP = 0;
                        pCotizCNSS2 = 0;
                        cSalCotiz = 0;
                        // Each payroll row of the employee adds its gross pay, its BaseCotiz
                        // amount and its four contribution columns to the sums, and may fill one
                        // of the date slots.
                        foreach (DataRow Paie in query2)
                        {
                            // pEmp keeps the _Secu value of the last row read for the employee. It
                            // is printed under the MATRICULE CNSS heading.
                            pEmp = Paie[_Secu].ToString();
                            string pdSal = Paie["Salaire brut"].ToString();
                            // Empty cells count as zero. Non-empty text must parse as a double
                            // under the current culture, or the exception ends the whole build
                            // through the outer catch.
                            mSalBr = string.IsNullOrEmpty(pdSal) ? 0 : double.Parse(pdSal);
                            pSalBr = pSalBr + mSalBr;
                            // BaseCotiz holds a column name that may carry square brackets, and
                            // they are stripped to index the DataRow. This sum is printed under
                            // the PLAFONNÉES heading, and only for category CC.
                            pdSal = Paie[BaseCotiz.Replace("]", "").Replace("[", "")].ToString();
                            mSalPla = string.IsNullOrEmpty(pdSal) ? 0 : double.Parse(pdSal);
                            pSalPla = pSalPla + mSalPla;
                            // Convert.ToBoolean on text accepts only true or false, ignoring case
                            // and surrounding spaces. Any other text, including the empty text a
                            // null cell gives, throws FormatException.
                            pCotizPaye = Convert.ToBoolean(Paie["Cotisation Payée"].ToString());
                            // NomSecu1 goes into pCotizCNSS1. mSalCNSS then keeps that amount so
                            // the next lines can add NomSecu2 to it.
                            pdSal = Paie[NomSecu1].ToString();
                            mSalCNSS = string.IsNullOrEmpty(pdSal) ? 0 : double.Parse(pdSal);
                            pCotizCNSS1 = pCotizCNSS1 + mSalCNSS;
                            pdSal = Paie[NomSecu2].ToString();
                            // After this line mSalCNSS is NomSecu1 plus NomSecu2 of the same row,
                            // and that pair feeds pCotizCNSS2 and, when the row is paid,
                            // cSalCotiz. Example: 10 and 5 add 15 to both.
                            mSalCNSS = mSalCNSS + (string.IsNullOrEmpty(pdSal) ? 0 : double.Parse(pdSal));
                            pCotizCNSS2 = pCotizCNSS2 + mSalCNSS;
                            cSalCotiz = cSalCotiz +(pCotizPaye?mSalCNSS:0);
                            // NomSecuP1 goes into pCotizCNSS1 too, so pCotizCNSS1 ends as NomSecu1
                            // plus NomSecuP1 over all the employee's rows. It also goes on its own
                            // into pCotizCNSSP. Continuing the example with 20: pCotizCNSS1 gains
                            // 30 for the row and pCotizCNSSP gains 20.
                            pdSal = Paie[NomSecuP1].ToString();
                            mSalCNSS = string.IsNullOrEmpty(pdSal) ? 0 : double.Parse(pdSal);
                            pCotizCNSS1 = pCotizCNSS1 + mSalCNSS;
                            pCotizCNSSP = pCotizCNSSP + mSalCNSS;
                            cSalCotiz = cSalCotiz + (pCotizPaye ? mSalCNSS : 0);
                            // NomSecuP2 is summed into pSalCNSS and, when paid, into cSalCotiz.
                            // Finishing the example with 8 on a paid row, cSalCotiz gains 15 + 20
                            // + 8 = 43 for that row and pSalCNSS gains 8.
                            pdSal = Paie[NomSecuP2].ToString();
                            mSalCNSS = string.IsNullOrEmpty(pdSal) ? 0 : double.Parse(pdSal);
                            pSalCNSS = pSalCNSS + mSalCNSS;
                            cSalCotiz = cSalCotiz + (pCotizPaye ? mSalCNSS : 0);
                            // pDate keeps the first date text met for the employee.
                            pDate =  string.IsNullOrEmpty(pDate) ? Paie["Date du"].ToString() : pDate;
                            // pDate1 takes the current date text while it is empty and is cleared
                            // again if that text equals pDate. It therefore settles on the first
                            // date that differs from pDate. Trace A, A, B: after each A it is
                            // cleared, and B sticks.
                            pDate1 = string.IsNullOrEmpty(pDate1) ? Paie["Date du"].ToString() : pDate1;
                            pDate1 = pDate1 == pDate ? "" : pDate1;
                            // pDate2 settles on the first date that differs from both pDate and
                            // pDate1, so at most three distinct dates survive. Trace A, B, C:
                            // after B it equals pDate1 and is cleared, and C sticks. With A, B, A
                            // it stays empty because the last A equals pDate. A non-empty pDate2
                            // implies a non-empty pDate1.
                            pDate2 = string.IsNullOrEmpty(pDate2) ? Paie["Date du"].ToString() : pDate2;
                            pDate2 = pDate2 == pDate1 || pDate2 == pDate ? "" : pDate2;
                        }
                        // Planning rows of this employee, matched on CodeEmp against the payroll
                        // Code. They are used only to count days per month.
                        var query3 = from listPlanning in mesPlannig.AsEnumerable()
                                                where listPlanning.Field<string>("CodeEmp") == Ecode 
                                                select listPlanning;
                        // Converts the first date into days worked for its month. It also sets the
                        // quarter and year that end up in the page header. These are overwritten
                        // for every employee that has a date, so the header shows the values from
                        // the last such employee.
                        if (!string.IsNullOrEmpty(pDate))
                        {
                            // pL keeps the first date as short date text so the switch below can
                            // still read its month after pDate has been replaced by a day count.
                            ladate = DateTime.Parse(pDate);
                            pL = ladate.ToShortDateString();
                            // Months 1 to 3 give quarter 1, 4 to 6 give quarter 2, 7 to 9 give
                            // quarter 3, and anything higher gives quarter 4. For example, May
                            // gives 2.
                            trimestre = ladate.Month <= 3 ? 1 : ladate.Month <= 6 ? 2 : ladate.Month <= 9 ? 3 : 4;
                            anneev1 = ladate.Year;
                            anneev = anneev1.ToString();
                            // Counts planning entries in the same year and month whose CodeBrush
                            // is 1, 2, 3 or 4. Field<byte> and Field<DateTime> require those
                            // columns to hold bytes and non-null dates, otherwise the cast throws
                            // and the build stops.
                            int nbrj = (from df in query3
                                        where df.Field<byte>("CodeBrush") == 1 || df.Field<byte>("CodeBrush") == 2 || df.Field<byte>("CodeBrush") == 3 || df.Field<byte>("CodeBrush") == 4
                                        where df.Field<DateTime>("theDate").Year == ladate.Year
                                        where df.Field<DateTime>("theDate").Month == ladate.Month
                                        select df).Count();
                            int lj = DateTime.DaysInMonth(ladate.Year,ladate.Month);
                            // The count is capped at the month length and then subtracted from it,
                            // so the result lies between 0 and the month length. Example: March
                            // has 31 days, so 3 matching entries give 28 and 40 entries give 0.
                            nbrj = nbrj > lj ? lj : nbrj;
                            nbrj = lj - nbrj;
                            // From here pDate holds a day count as text, no longer a date.
                            pDate = nbrj.ToString();
                        }
                        if (!string.IsNullOrEmpty(pDate1))
                        {
                            ladate = DateTime.Parse(pDate1);
                            // Same conversion for the second distinct date. mDate keeps its short
                            // date text because the switch checks its month when the first month
                            // opens the quarter.
                            mDate = ladate.ToShortDateString();
                            int nbrj = (from df in query3
                                        where df.Field<byte>("CodeBrush") == 1 || df.Field<byte>("CodeBrush") == 2 || df.Field<byte>("CodeBrush") == 3 || df.Field<byte>("CodeBrush") == 4
                                        where df.Field<DateTime>("theDate").Year == ladate.Year
                                        where df.Field<DateTime>("theDate").Month == ladate.Month
                                        select df).Count();
                            int lj = DateTime.DaysInMonth(ladate.Year, ladate.Month);
                            nbrj = nbrj > lj ? lj : nbrj;
                            nbrj = lj-nbrj;
                            pDate1 = nbrj.ToString();
                        }
                        // Same conversion for the third distinct date. Its month is not consulted
                        // later, so its date text is not stored.
                        if (!string.IsNullOrEmpty(pDate2))
                        {
                            ladate = DateTime.Parse(pDate2);
                            ladate.ToShortDateString();
                            int nbrj = (from df in query3
                                        where df.Field<byte>("CodeBrush") == 1 || df.Field<byte>("CodeBrush") == 2 || df.Field<byte>("CodeBrush") == 3 || df.Field<byte>("CodeBrush") == 4
                                        where df.Field<DateTime>("theDate").Year == ladate.Year
                                        where df.Field<DateTime>("theDate").Month == ladate.Month
                                        select df).Count();
                            int lj = DateTime.DaysInMonth(ladate.Year, ladate.Month);
                            nbrj = nbrj > lj ? lj : nbrj;
                            nbrj = lj-nbrj;
                            pDate2 = nbrj.ToString();
                        }

                        // Moves the day counts so that columns 1, 2 and 3 hold the first, second
                        // and third month of the quarter. The four cases differ only in month
                        // numbers and deadline. The switch runs for every employee, even one
                        // without a date, using the trimestre, anneev, pL and mDate left by
                        // earlier work.
                        switch (trimestre)
                        {
                            // Deadline is day 15 of the month after the quarter. DateTime.Parse
                            // reads this day/month/year text with the current culture, so that
                            // culture has to put the day first for it to parse.
                            case 1:
                                /* Date salaire - échéance */
                                datefinpaie = DateTime.Parse("15/04/" + anneev);
                                // Only one month present: January stays in column 1, February
                                // moves to column 2, and any other month moves to column 3.
                                // Example: a lone March count of 31 ends in column 3 with columns
                                // 1 and 2 empty.
                                if (string.IsNullOrEmpty(pDate1) && string.IsNullOrEmpty(pDate2))
                                {
                                    var test = DateTime.Parse(pL);
                                    if (test.Month != 1)
                                    {
                                        {
                                            if (test.Month == 2)
                                            {
                                                pDate1 = pDate;
                                                pDate = "";
                                            }
                                            else
                                            {
                                                pDate2 = pDate;
                                                pDate = "";
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Two or more months present. If the first is not January, the
                                    // counts shift one column to the right. Example: February 20
                                    // and March 31 become columns 2 and 3, with column 1 empty.
                                    var test = DateTime.Parse(pL);
                                    if (test.Month != 1)
                                    {
                                        {
                                            pDate2 = pDate1;
                                            pDate1 = pDate;
                                            pDate = "";
                                        }
                                    }
                                    else
                                    {
                                        // The first month is January. If the second month is not
                                        // February, its count moves from column 2 to column 3.
                                        // Example: January 31 and March 31 end as columns 1 and 3.
                                        test = DateTime.Parse(mDate);
                                        if (test.Month != 2)
                                        {
                                            pDate2 = pDate1;
                                            pDate1 = "";
                                        }
                                    }
                                }

                                break;
                            // Quarter 2 applies the quarter 1 rules with April, May and June, and
                            // a deadline of 15 July.
                            case 2:
                                /* Date salaire - échéance */
                                datefinpaie = DateTime.Parse("15/07/" + anneev);
                                if (string.IsNullOrEmpty(pDate1) && string.IsNullOrEmpty(pDate2))
                                {
                                    var test = DateTime.Parse(pL);
                                    if (test.Month != 4)
                                    {
                                        {
                                            if (test.Month == 5)
                                            {
                                                pDate1 = pDate;
                                                pDate = "";
                                            }
                                            else
                                            {
                                                pDate2 = pDate;
                                                pDate = "";
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    var test = DateTime.Parse(pL);
                                    if (test.Month != 4)
                                    {
                                        {
                                            pDate2 = pDate1;
                                            pDate1 = pDate;
                                            pDate = "";
                                        }
                                    }
                                    else
                                    {
                                        test = DateTime.Parse(mDate);
                                        if (test.Month != 5)
                                        {
                                            pDate2 = pDate1;
                                            pDate1 = "";
                                        }
                                    }
                                }

                                break;
                            // Quarter 3 applies the same rules with July, August and September,
                            // and a deadline of 15 October.
                            case 3:
                                /* Date salaire - échéance */
                                datefinpaie = DateTime.Parse("15/10/" + anneev);
                                if (string.IsNullOrEmpty(pDate1) && string.IsNullOrEmpty(pDate2))
                                {
                                    var test = DateTime.Parse(pL);
                                    if (test.Month != 7)
                                    {
                                        {
                                            if (test.Month == 8)
                                            {
                                                pDate1 = pDate;
                                                pDate = "";
                                            }
                                            else
                                            {
                                                pDate2 = pDate;
                                                pDate = "";
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    var test = DateTime.Parse(pL);
                                    if (test.Month != 7)
                                    {
                                        {
                                            pDate2 = pDate1;
                                            pDate1 = pDate;
                                            pDate = "";
                                        }
                                    }
                                    else
                                    {
                                        test = DateTime.Parse(mDate);
                                        if (test.Month != 8)
                                        {
                                            pDate2 = pDate1;
                                            pDate1 = "";
                                        }
                                    }
                                }

                                break;
                            case 4:
                                /* Date salaire - échéance */
                                datefinpaie = DateTime.Parse("15/01/" + (int.Parse(anneev) + 1));
                                if (string.IsNullOrEmpty(pDate1) && string.IsNullOrEmpty(pDate2))
                                {
                                    var test = DateTime.Parse(pL);
                                    if (test.Month != 10)
                                    {
                                        {
                                            if (test.Month == 11)
                                            {
                                                pDate1 = pDate;
                                                pDate = "";
                                            }
                                            else
                                            {
                                                pDate2 = pDate;
                                                pDate = "";
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    var test = DateTime.Parse(pL);
                                    if (test.Month != 10)
                                    {
                                        {
                                            pDate2 = pDate1;
                                            pDate1 = pDate;
                                            pDate = "";
                                        }
                                    }
                                    else
                                    {
                                        test = DateTime.Parse(mDate);
                                        if (test.Month != 11)
                                        {
                                            pDate2 = pDate1;
                                            pDate1 = "";
                                        }
                                    }
                                }
                                break;
                        }
                        // Looks up the employee record whose NumIdent equals the payroll Code. If
                        // several records match, the values of the last one are kept.
                        var query5 = from listEmp1 in mesEmp.AsEnumerable()
                                                where listEmp1.Field<string>("NumIdent") == Ecode
                                                select listEmp1;
                        foreach (DataRow myrowT in query5)
                        {
                            // Printed name is the first name, a space, then the last name.
                            pNomPre = myrowT["PrenomEmp"].ToString() + " " + myrowT["NomEmp"].ToString();
                            pCategorie = myrowT["StatutEmp"].ToString();
                            pDateEntr = myrowT["DateEntreEmp"].ToString();
                            pDateSort = myrowT["DateSortieEmp"].ToString();
                        }
                        // Maps the status text by its prefix, ignoring case: apprent or stagi
                        // gives AA, fd or fonctio gives FD, and anything else gives CC. Example:
                        // Stagiaire gives AA, Fonctionnaire gives FD, and Cadre gives CC.
                        pCategorie = pCategorie.ToLower().StartsWith("apprent") || pCategorie.ToLower().StartsWith("stagi") ? "AA" : pCategorie.ToLower().StartsWith("fd") || pCategorie.ToLower().StartsWith("fonctio") ? "FD" : "CC";
                        // Only category CC keeps its PLAFONNÉES sum. AA and FD get zero, which the
                        // table prints as a dash.
                        pSalPla = pCategorie == "CC" ? pSalPla : 0;
                        // For CC, pSalCotiz is zero. For the other categories it keeps its value,
                        // which is the zero it was reset to at the start of this employee.
                        pSalCotiz = pCategorie == "CC" ? 0 : pSalCotiz;
                        // The category is cleared after deciding the two amounts above, so
                        // arrCategorie receives empty text and the collapsed category column shows
                        // nothing.
                        pCategorie = "";
                        // Entry and exit dates are reformatted as short date text. Empty values
                        // stay empty, and any non-empty text must parse as a date.
                        pDateEntr = string.IsNullOrEmpty(pDateEntr) ? pDateEntr : DateTime.Parse(pDateEntr).ToShortDateString();
                        pDateSort = string.IsNullOrEmpty(pDateSort) ? pDateSort : DateTime.Parse(pDateSort).ToShortDateString();
                        // Stores the line in slot nLigne. Several arrays receive values whose
                        // variable names differ from their own: arrTotalJ gets pSalCotiz,
                        // arrSalCotiz gets pCotizCNSS1, arrRD gets pSalCNSS, arrRP gets the paid
                        // total cSalCotiz, arrSalCNSS gets pCotizCNSS2, and arrCotizCNSS gets
                        // pCotizCNSSP.
                        arrEmp[nLigne] = Ecode;
                        arrMatricule[nLigne] = pEmp;
                        arrCategorie[nLigne] = pCategorie;
                        arrNomPre[nLigne] = pNomPre;
                        arr1j[nLigne] = pDate;
                        arr2j[nLigne] = pDate1;
                        arr3j[nLigne] = pDate2;
                        arrSalBr[nLigne] = pSalBr;
                        arrSalPla[nLigne] = pSalPla;
                        arrTotalJ[nLigne] = pSalCotiz;
                        arrSalCotiz[nLigne] = pCotizCNSS1;
                        arrDateEntr[nLigne] = pDateEntr;
                        arrDateSort[nLigne] = pDateSort;
                        arrRD[nLigne] = pSalCNSS;
                        arrRP[nLigne] = cSalCotiz;
                        arrSalCNSS[nLigne] = pCotizCNSS2;
                        arrCotizCNSS[nLigne] = pCotizCNSSP;
                        // Marks the code as done so that the remaining rows of the same employee
                        // in the outer loop are skipped.
                        codeEncours = Ecode;

                        // One line per distinct Code, so nLigne never passes total, and slot
                        // nLigne in arrEmp stays null.
                        nLigne++;
                    }
                }
                // Ligne is the line count. marows counts lines still to print and drives the page
                // loop.
                int Ligne = nLigne;
                int marows = Ligne;
                // nbrRow is the number of employee lines per page. The page table gets 12 extra
                // rows for the header, headings, carried-forward line, totals and logo.
                int nbrRow = 44;
                int rowCount = 0;
                // totalRows is 46, the index of the last possible employee row (3 + 43). The blank
                // line, page totals, totals to carry and logo use table rows 47, 48, 49 and 50.
                int totalRows = nbrRow + 2;
                // Line count divided by 44 as a double. Example: 50 lines give about 1.136.
                var nbrphy = double.Parse(Ligne.ToString()) / nbrRow;
                int nPage = 1;
                var nbrPage = (int)nbrphy;
                // Fewer than 44 lines, including none, still count as one page for the page label.
                if (nbrPage == 0) nbrPage = 1;
                else
                {

                    // The fractional part is scaled by 100 and truncated. Any leftover line adds
                    // at least 1/44, about 0.023, so reste is at least 2 and one more page is
                    // added. Example: 50 lines give reste 13 and 2 pages, while 88 lines give
                    // exactly 2 with reste 0.
                    int reste = (int)((nbrphy - nbrPage) * 100);
                    nbrPage = reste <= 0 ? nbrPage : ++nbrPage;
                }
                // Running totals across pages. totalG, totalA, totalP1 and totalP2 feed the
                // carried-forward and to-carry lines. They are declared outside the page loop so
                // that each page starts from the sums of the earlier ones.
                double totalG = 0, totalC1 = 0, totalC2 = 0;
                double totalP1 = 0, totalP2 = 0, totalPP = 0;
                double totalF = 0, totalFP = 0, totalAP = 0, totalA = 0;
                double totalS = 0, totalSt = 0;
                // Each pass builds one page table and consumes up to 44 lines. With zero lines the
                // loop never runs and the document stays empty.
                while (marows > 0)
                {
                    /* Début déclaration */
                    // Create the table...
                    Table table = new Table();
                    // Set some global formatting properties for the table.
                    table.BorderBrush = Brushes.Transparent;
                    table.BorderThickness = new Thickness(1);
                    table.Margin = new Thickness(5, 300, 15, 300);
                    table.CellSpacing = 0;
                    doc.Blocks.Add(table);

                    // Define 21 columns
                    var conco = 12 + nbrRow;
                    // The 21 columns are only a grid. Every cell below spans all 21, and the
                    // visible columns are fixed-width labels laid side by side inside one
                    // paragraph per row.
                    for (int x = 0, count = 21; x < count; x++)
                    {
                        table.Columns.Add(new TableColumn());
                    }

                    TableRowGroup rgA = new TableRowGroup();
                    table.RowGroups.Add(rgA);

                    // conco is 56 rows: 0 is the header, 1 the headings, 2 the column numbers and
                    // carried-forward line, 3 to 46 the employee lines, 47 a blank bordered line,
                    // 48 the page totals, 49 the totals to carry and 50 the logo. The remaining
                    // rows stay empty.
                    for (var i = 0; i < conco; i++)
                    {
                        rgA.Rows.Add(new TableRow());
                    }
                    /* En tete */
                    TableCell cellcDeclaration = new TableCell();
                    // The header cell spans the whole table. Its paragraph holds three StackPanels
                    // inline: the issuer block, the title and employer block, and the reference,
                    // page and deadline block. Their widths, 260 + 240 + 240 plus pan2's 10 + 10
                    // margins, come to 760, the same width as a full table row.
                    cellcDeclaration.ColumnSpan = 21;
                    rgA.Rows[0].Cells.Add(cellcDeclaration);
                    Paragraph parDeclaration = new Paragraph();
                    parDeclaration.Margin = new Thickness(0,5,0,0);
                    cellcDeclaration.Blocks.Add(parDeclaration);
                    StackPanel pan1 = new StackPanel();
                    pan1.Width = 260;
                    StackPanel pan2 = new StackPanel();
                    pan2.Width = 240;
                    pan2.Margin = new Thickness(10, 0, 10, 0);
                    StackPanel pan3 = new StackPanel();
                    pan3.Width = 240;
                    parDeclaration.Inlines.Add(pan1);
                    parDeclaration.Inlines.Add(pan2);
                    parDeclaration.Inlines.Add(pan3);
                    // ToUpper on these literals also capitalises accented letters, following the
                    // current culture.
                    TextBlock lblE1 = new TextBlock(new Run("RéPUBLIQUE ISLAMIQUE DE MAURITANIE".ToUpper()));
                    lblE1.FontSize = 12;
                    lblE1.FontWeight = FontWeights.DemiBold;
                    lblE1.Foreground = Brushes.Green;
                    lblE1.TextAlignment = TextAlignment.Center;
                    TextBlock lblE2 = new TextBlock(new Run("CAISSE NATIONALE DE SéCURITé SOCIALE".ToUpper()));
                    lblE2.FontSize = 11;
                    lblE2.Foreground = Brushes.Black;
                    lblE2.TextAlignment = TextAlignment.Center;
                    Label lblE3 = new Label();
                    lblE3.BorderBrush = Brushes.Gray;
                    lblE3.BorderThickness = new Thickness(0, 1, 0, 0);
                    // A 2-high label with only a top border draws a thin rule under the title
                    // lines.
                    lblE3.Height = 2;
                    lblE3.HorizontalContentAlignment = HorizontalAlignment.Center;
                    TextBlock lblE4 = new TextBlock(new Run("Nouakchott, Mauritanie"));
                    lblE4.FontWeight = FontWeights.DemiBold;
                    lblE4.Padding = new Thickness(3);
                    lblE4.TextAlignment = TextAlignment.Center;
                    TextBlock lblE5 = new TextBlock(new Run("B.P. 224 - Tél. 52516.29"));
                    lblE5.TextAlignment = TextAlignment.Center;
                    TextBlock lblE6 = new TextBlock(new Run("SECTEUR PUBLIC & PRIVE"));
                    lblE6.TextAlignment = TextAlignment.Center;
                    Label lblE7 = new Label();
                    lblE7.Padding = new Thickness(5,10,5,10);
                    lblE7.Margin = new Thickness(0,10,0,0);
                    lblE7.BorderBrush = Brushes.Gray;
                    lblE7.BorderThickness = new Thickness(1);
                    // Fixed caption printed in a bordered box at the bottom of the issuer block.
                    lblE7.Content = "EMPLOYEURS DE 20 SALARIES ET PLUS";
                    lblE7.HorizontalContentAlignment = HorizontalAlignment.Center;
                    pan1.Children.Add(lblE1);
                    pan1.Children.Add(lblE2);
                    pan1.Children.Add(lblE3);
                    pan1.Children.Add(lblE4);
                    pan1.Children.Add(lblE5);
                    pan1.Children.Add(lblE6);
                    pan1.Children.Add(lblE7);
                    // Empty text block that adds a line of space above the title in the middle
                    // panel.
                    TextBlock lblE8 = new TextBlock(new Run(""));
                    TextBlock lblE9 = new TextBlock(new Run("DECLARATION TRIMESTRIELLE DES SALAIRES".ToUpper()));
                    lblE9.FontSize = 10;
                    lblE9.TextAlignment = TextAlignment.Center;
                    Label lblE10 = new Label();
                    lblE10.BorderBrush = Brushes.Gray;
                    lblE10.BorderThickness = new Thickness(0, 1, 0, 0);
                    lblE10.Height = 2;
                    lblE10.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lblE11 = new Label();
                    lblE11.BorderBrush = Brushes.Gray;
                    lblE11.BorderThickness = new Thickness(1);
                    lblE11.Padding = new Thickness(3);
                    lblE11.Content = "COTISATIONS DE EMPLOYEUR".ToUpper();
                    lblE11.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lblE12 = new Label();
                    lblE12.BorderBrush = Brushes.Gray;
                    lblE12.BorderThickness = new Thickness(1,0,1,0);
                    lblE12.Padding = new Thickness(3);
                    // Employer name and address, box number and telephone come from the window
                    // fields nom, _adress, _Boite and _TelS and are printed in gray.
                    lblE12.Content = nom +", "+_adress;
                    lblE12.Foreground = Brushes.Gray;
                    Label lblE13 = new Label();
                    lblE13.BorderBrush = Brushes.Gray;
                    lblE13.BorderThickness = new Thickness(1, 0, 1, 0);
                    lblE13.Padding = new Thickness(3);
                    lblE13.Content = "BP : " + _Boite;
                    lblE13.Foreground = lblE12.Foreground;
                    Label lblE14 = new Label();
                    lblE14.BorderBrush = Brushes.Gray;
                    lblE14.BorderThickness = new Thickness(1, 0, 1, 0);
                    lblE14.Padding = new Thickness(3);
                    lblE14.Content = "Tel : "+_TelS;
                    lblE14.Foreground = lblE12.Foreground;
                    // Caption 160 wide plus number box 80 wide fill the 240-wide middle panel on
                    // one line.
                    WrapPanel wapRef = new WrapPanel();
                    Label lbl15 = new Label();
                    lbl15.BorderBrush = Brushes.Gray;
                    lbl15.BorderThickness = new Thickness(1,0,0,1);
                    lbl15.Padding = new Thickness(4);
                    lbl15.Content = "NUMéRO CNSS :".ToUpper();
                    lbl15.Width = 160;
                    lbl15.HorizontalContentAlignment = HorizontalAlignment.Right;
                    Label lbl16 = new Label();
                    lbl16.BorderBrush = Brushes.Gray;
                    lbl16.BorderThickness = new Thickness(1);
                    lbl16.Padding = new Thickness(4);
                    // cnss is printed as it stands next to the NUMÉRO CNSS caption, in green.
                    lbl16.Content = cnss;
                    lbl16.Foreground = Brushes.Green;
                    lbl16.FontWeight = FontWeights.DemiBold;
                    lbl16.Width = 80;
                    wapRef.Children.Add(lbl15);
                    wapRef.Children.Add(lbl16);
                    pan2.Children.Add(lblE8);
                    pan2.Children.Add(lblE9);
                    pan2.Children.Add(lblE10);
                    pan2.Children.Add(lblE11);
                    pan2.Children.Add(lblE12);
                    pan2.Children.Add(lblE13);
                    pan2.Children.Add(lblE14);
                    pan2.Children.Add(wapRef);
                    TextBlock lblA1 = new TextBlock(new Run("REF : .........."));
                    lblA1.TextAlignment = TextAlignment.Right;
                    lblA1.FontSize = 9;
                    lblA1.Margin = new Thickness(0,5,10,5);
                    TextBlock lblA2 = new TextBlock(new Run("EXEMPLAIRE A ENVOYER A LA CNSS".ToUpper()));
                    lblA2.TextAlignment = TextAlignment.Center;
                    lblA2.FontSize = 12;
                    Label lblA3 = new Label();
                    lblA3.BorderBrush = Brushes.Gray;
                    lblA3.BorderThickness = new Thickness(0, 1, 0, 0);
                    lblA3.Height = 2;
                    lblA3.Width = 212;
                    lblA3.HorizontalContentAlignment = HorizontalAlignment.Center;
                    TextBlock lblA4 = new TextBlock(new Run("DIRECTION DES COTISATIONS".ToUpper()));
                    lblA4.TextAlignment = TextAlignment.Center;
                    Label lblA5 = new Label();
                    lblA5.BorderBrush = Brushes.Gray;
                    lblA5.BorderThickness = new Thickness(0, 1, 0, 0);
                    lblA5.Height = 2;
                    lblA5.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblA5.Width = 134;
                    WrapPanel wapRef0 = new WrapPanel();
                    wapRef0.Margin = new Thickness(0, 10, 0, 0);
                    // wapRef1 is 80 wide. REFERENCE fills one line, and the 40-wide labels then
                    // wrap two per line: the TRIM. and ANNÉE captions first, then their values.
                    WrapPanel wapRef1 = new WrapPanel();
                    wapRef1.Width = 80;
                    WrapPanel wapRef2 = new WrapPanel();
                    // wapRef2 is 50 wide, so its three 50-wide labels stack: NUMÉRO, PAGE and the
                    // page value.
                    wapRef2.Width = 50;
                    wapRef2.Margin = new Thickness(5, 0, 5, 0);
                    Label lbl17 = new Label();
                    lbl17.BorderBrush = Brushes.Gray;
                    lbl17.BorderThickness = new Thickness(1);
                    lbl17.Padding = new Thickness(2);
                    lbl17.Content = "RéFéRENCE".ToUpper();
                    lbl17.Width = 80;
                    lbl17.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl18 = new Label();
                    lbl18.BorderBrush = Brushes.Gray;
                    lbl18.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl18.Padding = new Thickness(2);
                    lbl18.Content = "TRIM.";
                    lbl18.Width = 40;
                    lbl18.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl18.FontSize = 9;
                    Label lbl19 = new Label();
                    lbl19.BorderBrush = Brushes.Gray;
                    lbl19.BorderThickness = new Thickness(1,0,1,1);
                    lbl19.Padding = new Thickness(2);
                    lbl19.Content = "ANNéE".ToUpper();
                    lbl19.Width = 40;
                    lbl19.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl19.FontSize = lbl18.FontSize;
                    Label lbl20 = new Label();
                    lbl20.BorderBrush = Brushes.Gray;
                    lbl20.BorderThickness = new Thickness(1,0,0,1);
                    lbl20.Padding = new Thickness(2,5,2,5);
                    // trimestre and anneev hold whatever the first pass set last, so a single
                    // quarter and year are shown for the whole declaration.
                    lbl20.Content = trimestre;
                    lbl20.Width = 40;
                    lbl20.Foreground = lbl16.Foreground;
                    lbl20.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl21 = new Label();
                    lbl21.BorderBrush = Brushes.Gray;
                    lbl21.BorderThickness = new Thickness(1, 0, 1, 1);
                    lbl21.Padding = new Thickness(2, 5, 2, 5);
                    lbl21.Content = anneev;
                    lbl21.Width = 40;
                    lbl21.Foreground = lbl16.Foreground;
                    lbl21.HorizontalContentAlignment = HorizontalAlignment.Center;
                    wapRef1.Children.Add(lbl17);
                    wapRef1.Children.Add(lbl18);
                    wapRef1.Children.Add(lbl19);
                    wapRef1.Children.Add(lbl20);
                    wapRef1.Children.Add(lbl21);

                    Label lbl22 = new Label();
                    lbl22.BorderBrush = Brushes.Gray;
                    lbl22.BorderThickness = new Thickness(1,1,1,0);
                    lbl22.Padding = new Thickness(2,4,2,1);
                    lbl22.Content = "NUMéRO".ToUpper();
                    lbl22.Width = 50;
                    lbl22.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl23 = new Label();
                    lbl23.BorderBrush = Brushes.Gray;
                    lbl23.BorderThickness = new Thickness(1, 0, 1, 1);
                    lbl23.Padding = new Thickness(2,0,2,4);
                    lbl23.Content = "PAGE";
                    lbl23.Width = 50;
                    lbl23.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl23.FontSize = lbl18.FontSize;
                    Label lbl24 = new Label();
                    lbl24.BorderBrush = Brushes.Gray;
                    lbl24.BorderThickness = new Thickness(1, 0, 1, 1);
                    lbl24.Padding = new Thickness(2,5,2,5);
                    // Current page out of the total computed earlier, for example 2/3.
                    lbl24.Content = nPage+"/"+nbrPage;
                    lbl24.Width = 50;
                    lbl24.Foreground = lbl16.Foreground;
                    lbl24.HorizontalContentAlignment = HorizontalAlignment.Center;
                    wapRef2.Children.Add(lbl22);
                    wapRef2.Children.Add(lbl23);
                    wapRef2.Children.Add(lbl24);

                    WrapPanel wapRef3 = new WrapPanel();
                    // wapRef3 is 100 wide. The caption takes a full line, then JOUR 30, MOIS 30
                    // and ANNÉE 40 make 100 on the next line, and the three values follow on a
                    // third line.
                    wapRef3.Width = 100;
                    Label lbl25 = new Label();
                    lbl25.BorderBrush = Brushes.Gray;
                    lbl25.BorderThickness = new Thickness(1);
                    lbl25.Padding = new Thickness(2);
                    lbl25.Content = "A DEPOSER AVANT";
                    lbl25.Width = 100;
                    lbl25.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl26 = new Label();
                    lbl26.BorderBrush = Brushes.Gray;
                    lbl26.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl26.Padding = new Thickness(2);
                    lbl26.Content = "JOUR";
                    lbl26.Width = 30;
                    lbl26.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl26.FontSize = lbl18.FontSize;
                    Label lbl27 = new Label();
                    lbl27.BorderBrush = Brushes.Gray;
                    lbl27.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl27.Padding = new Thickness(2);
                    lbl27.Content = "MOIS";
                    lbl27.Width = 30;
                    lbl27.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl27.FontSize = lbl18.FontSize;
                    Label lbl28 = new Label();
                    lbl28.BorderBrush = Brushes.Gray;
                    lbl28.BorderThickness = new Thickness(1, 0, 1, 1);
                    lbl28.Padding = new Thickness(2);
                    lbl28.Content = "ANNéE".ToUpper();
                    lbl28.Width = 40;
                    lbl28.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl28.FontSize = lbl18.FontSize;
                    Label lbl29 = new Label();
                    lbl29.BorderBrush = Brushes.Gray;
                    lbl29.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl29.Padding = new Thickness(2, 5, 2, 5);
                    // Deadline day, month and year go in three boxes. For quarter 4 the year shown
                    // is the year after the quarter's.
                    lbl29.Content = datefinpaie.Day.ToString();
                    lbl29.Width = 30;
                    lbl29.Foreground = lbl16.Foreground;
                    lbl29.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl30 = new Label();
                    lbl30.BorderBrush = Brushes.Gray;
                    lbl30.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl30.Padding = new Thickness(2, 5, 2, 5);
                    lbl30.Content = datefinpaie.Month.ToString();
                    lbl30.Width = 30;
                    lbl30.Foreground = lbl16.Foreground;
                    lbl30.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl31 = new Label();
                    lbl31.BorderBrush = Brushes.Gray;
                    lbl31.BorderThickness = new Thickness(1, 0, 1, 1);
                    lbl31.Padding = new Thickness(2, 5, 2, 5);
                    lbl31.Content = datefinpaie.Year.ToString();
                    lbl31.Width = 40;
                    lbl31.Foreground = lbl16.Foreground;
                    lbl31.HorizontalContentAlignment = HorizontalAlignment.Center;
                    wapRef3.Children.Add(lbl25);
                    wapRef3.Children.Add(lbl26);
                    wapRef3.Children.Add(lbl27);
                    wapRef3.Children.Add(lbl28);
                    wapRef3.Children.Add(lbl29);
                    wapRef3.Children.Add(lbl30);
                    wapRef3.Children.Add(lbl31);
                    wapRef0.Children.Add(wapRef1);
                    wapRef0.Children.Add(wapRef2);
                    wapRef0.Children.Add(wapRef3);
                    pan3.Children.Add(lblA1);
                    pan3.Children.Add(lblA2);
                    pan3.Children.Add(lblA3);
                    pan3.Children.Add(lblA4);
                    pan3.Children.Add(lblA5);
                    pan3.Children.Add(wapRef0);
                    /* Entête */

                    /* Début en tete tableau */

                    TableCell cellEnTete = new TableCell();
                    cellEnTete.ColumnSpan = 21;
                    // Column headings. Each heading width is reused by the matching data, total
                    // and spacer labels below, so changing one width here moves the whole column.
                    rgA.Rows[1].Cells.Add(cellEnTete);
                    Paragraph parT = new Paragraph();
                    parT.Margin = new Thickness(0,10,0,0);
                    cellEnTete.Blocks.Add(parT);
                    Label lblT1 = new Label();
                    lblT1.Content = "N°";
                    lblT1.Width = 25;
                    lblT1.BorderThickness = new Thickness(1,1,0,0);
                    lblT1.BorderBrush = Brushes.Gray;
                    lblT1.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblT1.FontSize = 8.5;
                    lblT1.Padding = new Thickness(2,3,2,18);
                    parT.Inlines.Add(lblT1);
                    WrapPanel wap001 = new WrapPanel();
                    // N° is 25 wide and MATRICULE CNSS is 55 wide. Together with the name column's
                    // 175 they make 255 before the day columns.
                    wap001.Width = 55;
                    Label lblT2 = new Label();
                    lblT2.Content = "MATRICULE";
                    lblT2.Width = wap001.Width;
                    lblT2.BorderThickness = new Thickness(1, 1, 0, 0);
                    lblT2.BorderBrush = Brushes.Gray;
                    lblT2.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblT2.FontSize = lblT1.FontSize;
                    lblT2.Padding = new Thickness(2, 3, 2, 0);
                    Label lblT3 = new Label();
                    lblT3.Content = "CNSS";
                    lblT3.Width = wap001.Width;
                    lblT3.BorderThickness = new Thickness(1, 0, 0, 0);
                    lblT3.BorderBrush = Brushes.Gray;
                    lblT3.HorizontalContentAlignment = lblT2.HorizontalContentAlignment;
                    lblT3.FontSize = lblT1.FontSize;
                    lblT3.Padding = new Thickness(2,0,2,8);
                    wap001.Children.Add(lblT2);
                    wap001.Children.Add(lblT3);
                    parT.Inlines.Add(wap001);

                    WrapPanel wap002 = new WrapPanel();
                    // Width 0 makes the category block take no space. lblT4 also has width 0, and
                    // the category labels of every data row copy that width, so the column is
                    // collapsed.
                    wap002.Width = 0;
                    Label lblT4 = new Label();
                    lblT4.Content = "Catégorie";
                    lblT4.Width = 0;
                    lblT4.BorderThickness = new Thickness(1, 1, 0, 0);
                    lblT4.BorderBrush = Brushes.Gray;
                    lblT4.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblT4.FontSize = 8;
                    lblT4.Padding = new Thickness(2,5,0,0);
                    Label lblT5 = new Label();
                    lblT5.Content = "Assuré";
                    lblT5.Width = 0;
                    lblT5.BorderThickness = new Thickness(1, 0, 0, 0);
                    lblT5.BorderBrush = Brushes.Gray;
                    lblT5.HorizontalContentAlignment = lblT4.HorizontalContentAlignment;
                    lblT5.FontSize = lblT4.FontSize;
                    lblT5.Padding = new Thickness(2,0,2,0);
                    parT.Inlines.Add(wap002);

                    WrapPanel wap003 = new WrapPanel();
                    wap003.Width = 175;
                    Label lblT6 = new Label();
                    lblT6.Content = "NOM DES TRAVAILLEURS ASSURéS".ToUpper();
                    lblT6.Width = wap003.Width;
                    lblT6.BorderThickness = new Thickness(1, 1, 0, 0);
                    lblT6.BorderBrush = Brushes.Gray;
                    lblT6.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblT6.FontSize = lblT1.FontSize;
                    lblT6.Padding = new Thickness(2, 3, 2, 17.5);
                    wap003.Children.Add(lblT6);
                    parT.Inlines.Add(wap003);

                    // Days-worked heading: a 160-wide caption over four 40-wide boxes for month 1,
                    // month 2, month 3 and the total, which adds up to 160 exactly.
                    WrapPanel wap004 = new WrapPanel();
                    wap004.Width = 160;
                    Label lblT7 = new Label();
                    lblT7.Content = "DURéE TRAVAILLéE".ToUpper();
                    lblT7.Width = wap004.Width;
                    lblT7.BorderThickness = new Thickness(1, 1, 0, 1);
                    lblT7.BorderBrush = Brushes.Gray;
                    lblT7.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblT7.FontSize = lblT1.FontSize;
                    lblT7.Padding = new Thickness(0,3,0,3);
                    Label lblT8 = new Label();
                    lblT8.Content = "MOIS 1";
                    lblT8.Width = 40;
                    lblT8.BorderThickness = new Thickness(1,0,0,0);
                    lblT8.BorderBrush = Brushes.Gray;
                    lblT8.HorizontalContentAlignment = lblT7.HorizontalContentAlignment;
                    lblT8.FontSize = lblT1.FontSize;
                    lblT8.Padding = new Thickness(2, 2, 2,2);
                    Label lblT9 = new Label();
                    lblT9.Content = "MOIS 2";
                    lblT9.Width = lblT8.Width;
                    lblT9.BorderThickness = lblT8.BorderThickness;
                    lblT9.BorderBrush = Brushes.Gray;
                    lblT9.HorizontalContentAlignment = lblT7.HorizontalContentAlignment;
                    lblT9.FontSize = lblT8.FontSize;
                    lblT9.Padding = lblT8.Padding;
                    Label lblT10 = new Label();
                    lblT10.Content = "MOIS 3";
                    lblT10.Width = lblT8.Width;
                    lblT10.BorderThickness = lblT8.BorderThickness;
                    lblT10.BorderBrush = Brushes.Gray;
                    lblT10.HorizontalContentAlignment = lblT7.HorizontalContentAlignment;
                    lblT10.FontSize = lblT8.FontSize;
                    lblT10.Padding = lblT8.Padding;
                    Label lblT11 = new Label();
                    lblT11.Content = "TOTAL";
                    lblT11.Width = lblT8.Width;
                    lblT11.BorderThickness = lblT8.BorderThickness;
                    lblT11.BorderBrush = Brushes.Gray;
                    lblT11.HorizontalContentAlignment = lblT7.HorizontalContentAlignment;
                    lblT11.FontSize = lblT8.FontSize;
                    lblT11.Padding = lblT8.Padding;
                    wap004.Children.Add(lblT7);
                    wap004.Children.Add(lblT8);
                    wap004.Children.Add(lblT9);
                    wap004.Children.Add(lblT10);
                    wap004.Children.Add(lblT11);
                    parT.Inlines.Add(wap004);

                    WrapPanel wap005 = new WrapPanel();
                    // Also width 0. The first salary column, which receives arrSalBr and totalG,
                    // is collapsed together with its headings.
                    wap005.Width = 0;
                    Label lblT12 = new Label();
                    lblT12.Content = "SALAIRES";
                    lblT12.Width = wap005.Width;
                    lblT12.BorderThickness = new Thickness(1, 1, 0, 0);
                    lblT12.BorderBrush = Brushes.Gray;
                    lblT12.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblT12.FontSize = lblT1.FontSize;
                    lblT12.Padding = new Thickness(2,2,2,2);
                    Label lblT13 = new Label();
                    lblT13.Content = "TRIMESTRIELS";
                    lblT13.Width = wap005.Width;
                    lblT13.BorderThickness = new Thickness(1, 0, 0, 0);
                    lblT13.BorderBrush = Brushes.Gray;
                    lblT13.HorizontalContentAlignment = lblT12.HorizontalContentAlignment;
                    lblT13.FontSize = lblT1.FontSize;
                    lblT13.Padding = new Thickness(2,0,2,0);
                    Label lblT14 = new Label();
                    lblT14.Content = "NON PLAFONNéS".ToUpper();
                    lblT14.Width = wap005.Width;
                    lblT14.BorderThickness = new Thickness(1, 0, 0, 0);
                    lblT14.BorderBrush = Brushes.Gray;
                    lblT14.HorizontalContentAlignment = lblT12.HorizontalContentAlignment;
                    lblT14.FontSize = lblT1.FontSize;
                    lblT14.Padding = new Thickness(2,0,2,0);
                    wap005.Children.Add(lblT12);
                    wap005.Children.Add(lblT13);
                    wap005.Children.Add(lblT14);
                    parT.Inlines.Add(wap005);

                    WrapPanel wap006 = new WrapPanel();
                    // Amounts heading: REELLES, PLAFONNÉES and COTISATION are each 70 wide under a
                    // 210-wide caption.
                    wap006.Width = 210;
                    Label lblT15 = new Label();
                    lblT15.Content = "MONTANT DES RENUMERATIONS DU TRIMESTRE".ToUpper();
                    lblT15.Width = wap006.Width;
                    lblT15.BorderThickness = new Thickness(1, 1, 0, 1);
                    lblT15.BorderBrush = Brushes.Gray;
                    lblT15.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblT15.FontSize = lblT1.FontSize;
                    lblT15.Padding = new Thickness(2, 3, 2, 3);
                    Label lblT16 = new Label();
                    lblT16.Content = "REELLES";
                    lblT16.Width = 70;
                    lblT16.BorderThickness = new Thickness(1, 0, 0, 0);
                    lblT16.BorderBrush = Brushes.Gray;
                    lblT16.HorizontalContentAlignment = lblT15.HorizontalContentAlignment;
                    lblT16.FontSize = lblT1.FontSize;
                    lblT16.Padding = new Thickness(2,2,2,2);
                    Label lblT17 = new Label();
                    lblT17.Content = "PLAFONNéES".ToUpper();
                    lblT17.Width = lblT16.Width;
                    lblT17.BorderThickness = new Thickness(1, 0, 0, 0);
                    lblT17.BorderBrush = Brushes.Gray;
                    lblT17.HorizontalContentAlignment = lblT15.HorizontalContentAlignment;
                    lblT17.FontSize = lblT1.FontSize;
                    lblT17.Padding = lblT16.Padding;
                    Label lblT18 = new Label();
                    lblT18.Content = "COTISATION";
                    lblT18.Width = lblT16.Width;
                    lblT18.BorderThickness = new Thickness(1, 0, 0, 0);
                    lblT18.BorderBrush = Brushes.Gray;
                    lblT18.HorizontalContentAlignment = lblT15.HorizontalContentAlignment;
                    lblT18.FontSize = lblT1.FontSize;
                    lblT18.Padding = lblT16.Padding;
                    wap006.Children.Add(lblT15);
                    wap006.Children.Add(lblT16);
                    wap006.Children.Add(lblT17);
                    wap006.Children.Add(lblT18);
                    parT.Inlines.Add(wap006);

                    WrapPanel wap007 = new WrapPanel();
                    // Movement heading: two 67.5-wide date columns under a 135-wide caption. This
                    // is the last block and carries the right border.
                    wap007.Width = 135;
                    Label lblT19 = new Label();
                    lblT19.Content = "MOUVEMENT DE PERSONNEL".ToUpper();
                    lblT19.Width = wap007.Width;
                    lblT19.BorderThickness = new Thickness(1);
                    lblT19.BorderBrush = Brushes.Gray;
                    lblT19.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblT19.FontSize = lblT1.FontSize;
                    lblT19.Padding = new Thickness(0,3,0,3);
                    Label lblT20 = new Label();
                    lblT20.Content = "DATE ENTRéE".ToUpper();
                    lblT20.Width = 67.5;
                    lblT20.BorderThickness = new Thickness(1,0,0,0);
                    lblT20.BorderBrush = Brushes.Gray;
                    lblT20.HorizontalContentAlignment = lblT19.HorizontalContentAlignment;
                    lblT20.FontSize = lblT1.FontSize;
                    lblT20.Padding = new Thickness(0,2,0,2);
                    Label lblT21 = new Label();
                    lblT21.Content = "DATE SORTIE";
                    lblT21.Width = lblT20.Width;
                    lblT21.BorderThickness = new Thickness(1,0,1,0);
                    lblT21.BorderBrush = Brushes.Gray;
                    lblT21.HorizontalContentAlignment = lblT19.HorizontalContentAlignment;
                    lblT21.FontSize = lblT1.FontSize;
                    lblT21.Padding = lblT20.Padding;
                    wap007.Children.Add(lblT19);
                    wap007.Children.Add(lblT20);
                    wap007.Children.Add(lblT21);
                    parT.Inlines.Add(wap007);

                    /* Fin En tete tableau */

                    /* Début contenu rows */
                    string snLbl4 = "";
                    // Per-page sums. nLbl12 and nLbl13 both add arrSalBr, nLbl22 adds arrSalPla,
                    // and nLbl23 adds arrSalCotiz. They are declared inside the page loop, so they
                    // restart at zero on each page, unlike the running totals.
                    string nLbl4 = "";
                    double nLbl11 = 0;
                    double nLbl12 = 0;
                    double nLbl13 = 0;
                    double nLbl22 = 0;
                    double nLbl23 = 0;
                    // nLbl7 holds the current line's category text. It is tested when adding to
                    // the per-category running sums after each line.
                    string nLbl7 = "CC";
                    TableCell cellDebut = new TableCell();
                    cellDebut.ColumnSpan = 21;
                    cellDebut.Padding = new Thickness(0);
                    Paragraph parDebut = new Paragraph();
                    parDebut.Padding = new Thickness(0);
                    parDebut.Margin = new Thickness(0);
                    parDebut.FontWeight = FontWeights.DemiBold;
                    /* Report du page précedente */
                    Label lbl1 = new Label();
                    // The first paragraph of row 2 numbers the visible columns under the headings.
                    // Each label copies its heading's width so the numbers line up with the
                    // columns.
                    lbl1.Width = lblT1.Width;
                    lbl1.HorizontalContentAlignment = lblT1.HorizontalContentAlignment;
                    lbl1.Padding = new Thickness(3);
                    lbl1.BorderThickness = new Thickness(1,0,0,0);
                    lbl1.BorderBrush = Brushes.Gray;
                    lbl1.Content = "";
                    parDebut.Inlines.Add(lbl1);
                    Label lbl2 = new Label();
                    lbl2.Width = wap001.Width;
                    lbl2.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl2.Padding = new Thickness(3);
                    lbl2.BorderThickness = new Thickness(1,1,0,1);
                    lbl2.BorderBrush = Brushes.Gray;
                    lbl2.Content = "(1)";
                    parDebut.Inlines.Add(lbl2);

                    Label lbl3 = new Label();
                    lbl3.Width = wap002.Width;
                    lbl3.HorizontalContentAlignment = lblT4.HorizontalContentAlignment;
                    lbl3.Padding = new Thickness(3);
                    lbl3.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl3.BorderBrush = Brushes.Gray;
                    lbl3.Content = "";
                    parDebut.Inlines.Add(lbl3);

                    Label lbl4 = new Label();
                    lbl4.Width = wap003.Width;
                    lbl4.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl4.Padding = new Thickness(3);
                    lbl4.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl4.BorderBrush = Brushes.Gray;
                    lbl4.Content = "(2)";
                    parDebut.Inlines.Add(lbl4);

                    Label lbl5 = new Label();
                    lbl5.Width = lblT8.Width;
                    lbl5.HorizontalContentAlignment = lblT8.HorizontalContentAlignment;
                    lbl5.Padding = new Thickness(3);
                    lbl5.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl5.BorderBrush = Brushes.Gray;
                    lbl5.Content = "(3)";
                    parDebut.Inlines.Add(lbl5);

                    Label lbl6 = new Label();
                    lbl6.Width = lblT9.Width;
                    lbl6.HorizontalContentAlignment = lblT9.HorizontalContentAlignment;
                    lbl6.Padding = new Thickness(3);
                    lbl6.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl6.BorderBrush = Brushes.Gray;
                    lbl6.Content = "(4)";
                    parDebut.Inlines.Add(lbl6);

                    Label lbl7 = new Label();
                    lbl7.Width = lblT10.Width;
                    lbl7.HorizontalContentAlignment = lblT10.HorizontalContentAlignment;
                    lbl7.Padding = new Thickness(3);
                    lbl7.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl7.BorderBrush = Brushes.Gray;
                    lbl7.Content = "(5)";
                    parDebut.Inlines.Add(lbl7);

                    Label lbl8 = new Label();
                    lbl8.Width = lblT11.Width;
                    lbl8.HorizontalContentAlignment = lblT11.HorizontalContentAlignment;
                    lbl8.Padding = new Thickness(3);
                    lbl8.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl8.BorderBrush = Brushes.Gray;
                    lbl8.Content = "(6)";
                    parDebut.Inlines.Add(lbl8);

                    Label lbl9 = new Label();
                    lbl9.Width = lblT12.Width;
                    lbl9.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl9.Padding = new Thickness(3);
                    lbl9.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl9.BorderBrush = Brushes.Gray;
                    lbl9.Content = "(7)";
                    parDebut.Inlines.Add(lbl9);

                    Label lbl10 = new Label();
                    lbl10.Width = lblT16.Width;
                    lbl10.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl10.Padding = new Thickness(3);
                    lbl10.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl10.BorderBrush = Brushes.Gray;
                    lbl10.Content = "(7)";
                    parDebut.Inlines.Add(lbl10);

                    Label lbl11 = new Label();
                    lbl11.Width = lblT17.Width;
                    lbl11.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl11.Padding = new Thickness(3);
                    lbl11.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl11.BorderBrush = Brushes.Gray;
                    lbl11.Content = "(8)";
                    parDebut.Inlines.Add(lbl11);

                    Label lbl12 = new Label();
                    lbl12.Width = lblT18.Width;
                    lbl12.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl12.Padding = new Thickness(3);
                    lbl12.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl12.BorderBrush = Brushes.Gray;
                    lbl12.Content = "";
                    parDebut.Inlines.Add(lbl12);

                    Label lbl13 = new Label();
                    lbl13.Width = lblT20.Width;
                    lbl13.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl13.Padding = new Thickness(3);
                    lbl13.BorderThickness = new Thickness(1, 1, 0, 1);
                    lbl13.BorderBrush = Brushes.Gray;
                    lbl13.Content = "(9)";
                    parDebut.Inlines.Add(lbl13);

                    Label lbl14 = new Label();
                    lbl14.Width = lblT21.Width;
                    lbl14.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl14.Padding = new Thickness(3);
                    lbl14.BorderThickness = new Thickness(1, 1, 1, 1);
                    lbl14.BorderBrush = Brushes.Gray;
                    lbl14.Content = "(10)";
                    parDebut.Inlines.Add(lbl14);

                    // The numbering paragraph goes into the cell first; the carried-forward
                    // paragraph follows it in the same cell.
                    cellDebut.Blocks.Add(parDebut);
                    /* -- */
                    parDebut = new Paragraph();
                    // Second paragraph of the same cell: the carried-forward line. On page 1 the
                    // running totals are still zero and print as dashes. On later pages they hold
                    // the sums of all earlier pages.
                    parDebut.Padding = new Thickness(0);
                    parDebut.Margin = new Thickness(0);

                    lbl1 = new Label();
                    lbl1.Width = lblT1.Width;
                    lbl1.HorizontalContentAlignment = lblT1.HorizontalContentAlignment;
                    lbl1.Padding = new Thickness(3);
                    lbl1.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl1.BorderBrush = Brushes.Gray;
                    lbl1.Content = "";
                    parDebut.Inlines.Add(lbl1);

                    lbl2 = new Label();
                    lbl2.Width = wap001.Width;
                    lbl2.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl2.Padding = new Thickness(3);
                    lbl2.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl2.BorderBrush = Brushes.Gray;
                    lbl2.Content = "";
                    parDebut.Inlines.Add(lbl2);

                    lbl3 = new Label();
                    lbl3.Width = wap002.Width;
                    lbl3.HorizontalContentAlignment = lblT4.HorizontalContentAlignment;
                    lbl3.Padding = new Thickness(3);
                    lbl3.BorderThickness = new Thickness(0, 0, 0, 1);
                    lbl3.BorderBrush = Brushes.Gray;
                    lbl3.Content = "";
                    parDebut.Inlines.Add(lbl3);

                    lbl4 = new Label();
                    lbl4.Width = wap003.Width;
                    lbl4.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl4.Padding = new Thickness(3);
                    lbl4.BorderThickness = new Thickness(0, 0, 0, 1);
                    lbl4.BorderBrush = Brushes.Gray;
                    // Caption right-aligned in the name column so it sits just before the carried
                    // amounts.
                    lbl4.Content = "Reports :";
                    parDebut.Inlines.Add(lbl4);

                    lbl5 = new Label();
                    lbl5.Width = lblT8.Width;
                    lbl5.HorizontalContentAlignment = lblT8.HorizontalContentAlignment;
                    lbl5.Padding = new Thickness(3);
                    lbl5.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl5.BorderBrush = Brushes.Gray;
                    lbl5.Content = "";
                    parDebut.Inlines.Add(lbl5);

                    lbl6 = new Label();
                    lbl6.Width = lblT9.Width;
                    lbl6.HorizontalContentAlignment = lblT9.HorizontalContentAlignment;
                    lbl6.Padding = new Thickness(3);
                    lbl6.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl6.BorderBrush = Brushes.Gray;
                    lbl6.Content = "";
                    parDebut.Inlines.Add(lbl6);

                    lbl7 = new Label();
                    lbl7.Width = lblT10.Width;
                    lbl7.HorizontalContentAlignment = lblT10.HorizontalContentAlignment;
                    lbl7.Padding = new Thickness(3);
                    lbl7.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl7.BorderBrush = Brushes.Gray;
                    lbl7.Content = "";
                    parDebut.Inlines.Add(lbl7);

                    lbl8 = new Label();
                    lbl8.Width = lblT11.Width;
                    lbl8.HorizontalContentAlignment = lblT11.HorizontalContentAlignment;
                    lbl8.Padding = new Thickness(3);
                    lbl8.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl8.BorderBrush = Brushes.Gray;
                    lbl8.Content = "";
                    parDebut.Inlines.Add(lbl8);

                    lbl9 = new Label();
                    lbl9.Width = lblT12.Width;
                    lbl9.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl9.Padding = new Thickness(3);
                    lbl9.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl9.BorderBrush = Brushes.Gray;
                    // format returns a numeric format string built from the value text and
                    // PDecimal, which ToString then applies. Values of zero or below print as a
                    // dash.
                    nLbl4 = format(totalG.ToString(), PDecimal);
                    snLbl4 = totalG > 0 ? totalG.ToString(nLbl4) : "-";
                    lbl9.Content = snLbl4;
                    parDebut.Inlines.Add(lbl9);

                    lbl10 = new Label();
                    lbl10.Width = lblT16.Width;
                    lbl10.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl10.Padding = new Thickness(3);
                    lbl10.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl10.BorderBrush = Brushes.Gray;
                    nLbl4 = format(totalA.ToString(), PDecimal);
                    snLbl4 = totalA > 0 ? totalA.ToString(nLbl4) : "-";
                    lbl10.Content = snLbl4;
                    parDebut.Inlines.Add(lbl10);

                    lbl11 = new Label();
                    lbl11.Width = lblT17.Width;
                    lbl11.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl11.Padding = new Thickness(3);
                    lbl11.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl11.BorderBrush = Brushes.Gray;
                    nLbl4 = format(totalP1.ToString(), PDecimal);
                    snLbl4 = totalP1 > 0 ? totalP1.ToString(nLbl4) : "-";
                    lbl11.Content = snLbl4;
                    parDebut.Inlines.Add(lbl11);

                    lbl12 = new Label();
                    lbl12.Width = lblT18.Width;
                    lbl12.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl12.Padding = new Thickness(3);
                    lbl12.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl12.BorderBrush = Brushes.Gray;
                    // Only this carried total has its formatting wrapped. A failure prints an
                    // empty box instead of ending the build.
                    try
                    {
                        nLbl4 = format(totalP2.ToString(), PDecimal);
                        snLbl4 = totalP2 > 0 ? totalP2.ToString(nLbl4) : "-";
                    }
                    catch (Exception e)
                    {
                        snLbl4 = "";
                    }
                    lbl12.Content = snLbl4;
                    parDebut.Inlines.Add(lbl12);

                    lbl13 = new Label();
                    lbl13.Width = lblT20.Width;
                    lbl13.HorizontalContentAlignment = lblT20.HorizontalContentAlignment;
                    lbl13.Padding = new Thickness(3);
                    lbl13.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl13.BorderBrush = Brushes.Gray;
                    lbl13.Content = "";
                    parDebut.Inlines.Add(lbl13);

                    lbl14 = new Label();
                    lbl14.Width = lblT21.Width;
                    lbl14.HorizontalContentAlignment = lblT21.HorizontalContentAlignment;
                    lbl14.Padding = new Thickness(3);
                    lbl14.BorderThickness = new Thickness(1, 0, 1, 1);
                    lbl14.BorderBrush = Brushes.Gray;
                    lbl14.Content = "";
                    parDebut.Inlines.Add(lbl14);

                    cellDebut.Blocks.Add(parDebut);
                    // Both paragraphs share table row 2, between the headings and the first
                    // employee line.
                    rgA.Rows[2].Cells.Add(cellDebut);

                    for (int i = 0; i < nbrRow; i++)
                    {
                        // A null code marks the end of the data and ends the last page early. The
                        // spare array slots make sure this slot exists when rowCount reaches the
                        // line count.
                        if (arrEmp[rowCount] == null)
                            break;
                        // Odd rows on each page get a light green band.
                        if (i % 2 != 0)
                            rgA.Rows[3 + i].Background = Brushes.LightGreen;

                        cellDebut = new TableCell();
                        cellDebut.ColumnSpan = 21;
                        cellDebut.Padding = new Thickness(0);
                        parDebut = new Paragraph();
                        parDebut.Padding = new Thickness(0);
                        parDebut.Margin = new Thickness(0);

                        lbl1 = new Label();
                        lbl1.Width = lblT1.Width;
                        lbl1.HorizontalContentAlignment = lblT1.HorizontalContentAlignment;
                        lbl1.Padding = new Thickness(3);
                        lbl1.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl1.BorderBrush = Brushes.Gray;
                        // The line number counts across pages, so page 2 starts at 45.
                        lbl1.Content = (rowCount+1).ToString();
                        parDebut.Inlines.Add(lbl1);

                        lbl2 = new Label();
                        lbl2.Width = wap001.Width;
                        lbl2.HorizontalContentAlignment = HorizontalAlignment.Right;
                        lbl2.Padding = new Thickness(3);
                        lbl2.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl2.BorderBrush = Brushes.Gray;
                        lbl2.Content = arrMatricule[rowCount];
                        parDebut.Inlines.Add(lbl2);

                        lbl3 = new Label();
                        lbl3.Width = wap002.Width;
                        lbl3.HorizontalContentAlignment = lblT4.HorizontalContentAlignment;
                        lbl3.Padding = new Thickness(3);
                        lbl3.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl3.BorderBrush = Brushes.Gray;
                        // The category text read here is what the per-category sums below compare
                        // against.
                        nLbl7 = arrCategorie[rowCount];
                        lbl3.Content = nLbl7;
                        parDebut.Inlines.Add(lbl3);

                        lbl4 = new Label();
                        lbl4.Width = wap003.Width;
                        lbl4.HorizontalContentAlignment = HorizontalAlignment.Left;
                        lbl4.Padding = new Thickness(3);
                        lbl4.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl4.BorderBrush = Brushes.Gray;
                        lbl4.Content = arrNomPre[rowCount];
                        parDebut.Inlines.Add(lbl4);

                        lbl5 = new Label();
                        lbl5.Width = lblT8.Width;
                        lbl5.HorizontalContentAlignment = lblT8.HorizontalContentAlignment;
                        lbl5.Padding = new Thickness(3);
                        lbl5.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl5.BorderBrush = Brushes.Gray;
                        // Month columns show the day counts placed by the quarter switch. An empty
                        // slot prints as an empty box.
                        lbl5.Content = arr1j[rowCount];
                        parDebut.Inlines.Add(lbl5);

                        lbl6 = new Label();
                        lbl6.Width = lblT9.Width;
                        lbl6.HorizontalContentAlignment = lblT9.HorizontalContentAlignment;
                        lbl6.Padding = new Thickness(3);
                        lbl6.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl6.BorderBrush = Brushes.Gray;
                        lbl6.Content = arr2j[rowCount];
                        parDebut.Inlines.Add(lbl6);

                        lbl7 = new Label();
                        lbl7.Width = lblT10.Width;
                        lbl7.HorizontalContentAlignment = lblT10.HorizontalContentAlignment;
                        lbl7.Padding = new Thickness(3);
                        lbl7.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl7.BorderBrush = Brushes.Gray;
                        lbl7.Content = arr3j[rowCount];
                        parDebut.Inlines.Add(lbl7);

                        lbl8 = new Label();
                        lbl8.Width = lblT11.Width;
                        lbl8.HorizontalContentAlignment = lblT11.HorizontalContentAlignment;
                        lbl8.Padding = new Thickness(3);
                        lbl8.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl8.BorderBrush = Brushes.Gray;
                        // Total days adds the three month counts, with empty ones counting as 0.
                        // Example: 28, empty and 31 give 59.
                        int nbj = string.IsNullOrEmpty(arr1j[rowCount])? 0 : int.Parse(arr1j[rowCount]);
                        nbj = nbj + (string.IsNullOrEmpty(arr2j[rowCount]) ? 0 : int.Parse(arr2j[rowCount]));
                        nbj = nbj + (string.IsNullOrEmpty(arr3j[rowCount]) ? 0 : int.Parse(arr3j[rowCount]));
                        lbl8.Content = (nbj).ToString();
                        parDebut.Inlines.Add(lbl8);

                        lbl9 = new Label();
                        lbl9.Width = lblT12.Width;
                        lbl9.HorizontalContentAlignment = HorizontalAlignment.Right;
                        lbl9.Padding = new Thickness(3);
                        lbl9.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl9.BorderBrush = Brushes.Gray;
                        // The collapsed first salary column and the REELLES column both show
                        // arrSalBr, so totalG and totalA grow by the same amounts, as do nLbl12
                        // and nLbl13.
                        nLbl11 = arrSalBr[rowCount];
                        totalG = totalG + nLbl11;
                        nLbl12 = nLbl12 + nLbl11;
                        nLbl4 = format(nLbl11.ToString(), PDecimal);
                        snLbl4 = nLbl11 > 0 ? nLbl11.ToString(nLbl4) : "-";
                        lbl9.Content = snLbl4;
                        parDebut.Inlines.Add(lbl9);

                        lbl10 = new Label();
                        lbl10.Width = lblT16.Width;
                        lbl10.HorizontalContentAlignment = HorizontalAlignment.Right;
                        lbl10.Padding = new Thickness(3);
                        lbl10.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl10.BorderBrush = Brushes.Gray;
                        nLbl11 = arrSalBr[rowCount];
                        totalA = totalA + nLbl11;
                        nLbl13 = nLbl13 + nLbl11;
                        nLbl4 = format(nLbl11.ToString(), PDecimal);
                        snLbl4 = nLbl11 > 0 ? nLbl11.ToString(nLbl4) : "-";
                        lbl10.Content = snLbl4;
                        parDebut.Inlines.Add(lbl10);

                        lbl11 = new Label();
                        lbl11.Width = lblT17.Width;
                        lbl11.HorizontalContentAlignment = HorizontalAlignment.Right;
                        lbl11.Padding = new Thickness(3);
                        lbl11.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl11.BorderBrush = Brushes.Gray;
                        // PLAFONNÉES shows arrSalPla, which is zero for non-CC lines and then
                        // prints as a dash.
                        nLbl11 = arrSalPla[rowCount];
                        totalP1 = totalP1 + nLbl11;
                        nLbl22 = nLbl22 + nLbl11;
                        nLbl4 = format(nLbl11.ToString(), PDecimal);
                        snLbl4 = nLbl11 > 0 ? nLbl11.ToString(nLbl4) : "-";
                        lbl11.Content = snLbl4;
                        parDebut.Inlines.Add(lbl11);

                        lbl12 = new Label();
                        lbl12.Width = lblT18.Width;
                        lbl12.HorizontalContentAlignment = HorizontalAlignment.Right;
                        lbl12.Padding = new Thickness(3);
                        lbl12.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl12.BorderBrush = Brushes.Gray;
                        // COTISATION shows arrSalCotiz, the employee's NomSecu1 plus NomSecuP1
                        // sums from the first pass.
                        nLbl11 = arrSalCotiz[rowCount];
                        totalP2 = totalP2 + nLbl11;
                        nLbl23 = nLbl23 + nLbl11;
                        nLbl4 = format(nLbl11.ToString(), PDecimal);
                        snLbl4 = nLbl11 > 0 ? nLbl11.ToString(nLbl4) : "-";
                        lbl12.Content = snLbl4;
                        parDebut.Inlines.Add(lbl12);

                        lbl13 = new Label();
                        lbl13.Width = lblT20.Width;
                        lbl13.HorizontalContentAlignment = lblT20.HorizontalContentAlignment;
                        lbl13.Padding = new Thickness(3);
                        lbl13.BorderThickness = new Thickness(1, 0, 0, 1);
                        lbl13.BorderBrush = Brushes.Gray;
                        lbl13.Content = arrDateEntr[rowCount];
                        parDebut.Inlines.Add(lbl13);

                        lbl14 = new Label();
                        lbl14.Width = lblT21.Width;
                        lbl14.HorizontalContentAlignment = lblT21.HorizontalContentAlignment;
                        lbl14.Padding = new Thickness(3);
                        lbl14.BorderThickness = new Thickness(1, 0, 1, 1);
                        lbl14.BorderBrush = Brushes.Gray;
                        lbl14.Content = arrDateSort[rowCount];
                        parDebut.Inlines.Add(lbl14);

                        cellDebut.Blocks.Add(parDebut);
                        // Each employee cell fills table row 3 + i, so a page's lines occupy rows
                        // 3 to 46 at most.
                        rgA.Rows[3 + i].Cells.Add(cellDebut);
                        // Per-category running sums take arrSalCNSS and arrCotizCNSS according to
                        // the line's category text. arrRD and arrRP are added for every line
                        // regardless of category.
                        totalC1 = totalC1 + (nLbl7 == "CC" ? arrSalCNSS[rowCount] : 0);
                        totalC2 = totalC2 + (nLbl7 == "CC" ? arrCotizCNSS[rowCount] : 0);
                        totalS = totalS + (nLbl7 == "FD" ? arrSalCNSS[rowCount] : 0);
                        totalSt = totalSt + (nLbl7 == "FD" ? arrCotizCNSS[rowCount] : 0);
                        totalF = totalF + (nLbl7 == "AA" ? arrSalCNSS[rowCount] : 0);
                        totalFP = totalFP + (nLbl7 == "AA" ? arrCotizCNSS[rowCount] : 0);
                        totalAP = totalAP + arrRD[rowCount];
                        totalPP = totalPP + arrRP[rowCount];
                        // rowCount and marows move together, so rowCount + marows stays equal to
                        // the line count and the while loop ends once every line is printed.
                        rowCount = rowCount + 1;
                        marows = marows - 1;
                    }

                    /* Fin contenu rows */
                    /* Début totaux rows */

                    cellDebut = new TableCell();
                    cellDebut.ColumnSpan = 21;
                    cellDebut.Padding = new Thickness(0);
                    parDebut = new Paragraph();
                    parDebut.Padding = new Thickness(0);
                    parDebut.Margin = new Thickness(0);

                    lbl1 = new Label();
                    // Blank bordered line for table row 47. Its first label spans 25 + 55 + 0 +
                    // 175 + 4 × 40 + 0 + 3 × 70 = 625, and the second spans the two date columns,
                    // 135, for 760 in all.
                    lbl1.Width = lblT1.Width + lblT2.Width + lblT4.Width + lblT6.Width + lblT8.Width + lblT9.Width + lblT10.Width + lblT11.Width + lblT12.Width + lblT16.Width + lblT17.Width + lblT18.Width;
                    lbl1.HorizontalContentAlignment = lblT1.HorizontalContentAlignment;
                    lbl1.Padding = new Thickness(3);
                    lbl1.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl1.BorderBrush = Brushes.Gray;
                    lbl1.Content = "";
                    parDebut.Inlines.Add(lbl1);

                    lbl14 = new Label();
                    lbl14.Width = lblT20.Width + lblT21.Width;
                    lbl14.HorizontalContentAlignment = lblT21.HorizontalContentAlignment;
                    lbl14.Padding = new Thickness(3);
                    lbl14.BorderThickness = new Thickness(1, 0, 1, 1);
                    lbl14.BorderBrush = Brushes.Gray;
                    lbl14.Content = "";
                    lbl14.FontWeight = FontWeights.DemiBold;
                    parDebut.Inlines.Add(lbl14);
                    cellDebut.Blocks.Add(parDebut);
                    // totalRows + 1 is table row 47, right after the last possible employee row. A
                    // short last page leaves the rows in between empty.
                    rgA.Rows[totalRows + 1].Cells.Add(cellDebut);

                    /* Line total page */
                    cellDebut = new TableCell();
                    cellDebut.ColumnSpan = 21;
                    cellDebut.Padding = new Thickness(0);
                    parDebut = new Paragraph();
                    parDebut.Padding = new Thickness(0);
                    parDebut.Margin = new Thickness(0);

                    lbl1 = new Label();
                    // Page totals caption spans 25 + 55 + 0 + 175 + 4 × 40 = 415. This places the
                    // following sums under the collapsed salary column and the REELLES, PLAFONNÉES
                    // and COTISATION columns.
                    lbl1.Width = lblT1.Width + lblT2.Width + lblT4.Width + lblT6.Width + lblT8.Width + lblT9.Width + lblT10.Width + lblT11.Width;
                    lbl1.HorizontalContentAlignment = lblT1.HorizontalContentAlignment;
                    lbl1.Padding = new Thickness(3);
                    lbl1.BorderThickness = new Thickness(1, 0, 0, 0);
                    lbl1.BorderBrush = Brushes.Gray;
                    lbl1.Content = "TOTAUX PAGE : ";
                    parDebut.Inlines.Add(lbl1);

                    lbl9 = new Label();
                    lbl9.Width = lblT12.Width;
                    lbl9.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl9.Padding = new Thickness(3);
                    lbl9.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl9.BorderBrush = Brushes.Gray;
                    // Shows only this page's sums, taken from the per-page variables reset at the
                    // top of the page.
                    nLbl4 = format(nLbl12.ToString(), PDecimal);
                    snLbl4 = nLbl12 > 0 ? nLbl12.ToString(nLbl4) : "-";
                    lbl9.Content = snLbl4;
                    parDebut.Inlines.Add(lbl9);

                    lbl10 = new Label();
                    lbl10.Width = lblT16.Width;
                    lbl10.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl10.Padding = new Thickness(3);
                    lbl10.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl10.BorderBrush = Brushes.Gray;
                    nLbl4 = format(nLbl13.ToString(), PDecimal);
                    snLbl4 = nLbl13 > 0 ? nLbl13.ToString(nLbl4) : "-";
                    lbl10.Content = snLbl4;
                    parDebut.Inlines.Add(lbl10);

                    lbl11 = new Label();
                    lbl11.Width = lblT17.Width;
                    lbl11.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl11.Padding = new Thickness(3);
                    lbl11.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl11.BorderBrush = Brushes.Gray;
                    nLbl4 = format(nLbl22.ToString(), PDecimal);
                    snLbl4 = nLbl22 > 0 ? nLbl22.ToString(nLbl4) : "-";
                    lbl11.Content = snLbl4;
                    parDebut.Inlines.Add(lbl11);

                    lbl12 = new Label();
                    lbl12.Width = lblT18.Width;
                    lbl12.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl12.Padding = new Thickness(3);
                    lbl12.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl12.BorderBrush = Brushes.Gray;
                    nLbl4 = format(nLbl23.ToString(), PDecimal);
                    snLbl4 = nLbl23 > 0 ? nLbl23.ToString(nLbl4) : "-";
                    lbl12.Content = snLbl4;
                    parDebut.Inlines.Add(lbl12);

                    lbl14 = new Label();
                    lbl14.Width = lblT20.Width + lblT21.Width;
                    lbl14.HorizontalContentAlignment = lblT21.HorizontalContentAlignment;
                    lbl14.Padding = new Thickness(3);
                    lbl14.BorderThickness = new Thickness(1, 0, 1, 1);
                    lbl14.BorderBrush = Brushes.Gray;
                    nLbl4 = format((nLbl13 + nLbl22 + nLbl23).ToString(), PDecimal);
                    snLbl4 = (nLbl13 + nLbl22 + nLbl23).ToString(nLbl4);
                    lbl14.Content = "";
                    lbl14.FontWeight = FontWeights.DemiBold;
                    parDebut.Inlines.Add(lbl14);

                    cellDebut.Blocks.Add(parDebut);
                    // Page totals sit in table row 48.
                    rgA.Rows[totalRows +2].Cells.Add(cellDebut);


                    /* Line total rows */
                    cellDebut = new TableCell();
                    cellDebut.ColumnSpan = 21;
                    cellDebut.Padding = new Thickness(0);
                    parDebut = new Paragraph();
                    parDebut.Padding = new Thickness(0);
                    parDebut.Margin = new Thickness(0);

                    lbl1 = new Label();
                    // Totals to carry: the running totals including this page. The next page's
                    // carried-forward line repeats them.
                    lbl1.Width = lblT1.Width + lblT2.Width + lblT4.Width + lblT6.Width + lblT8.Width + lblT9.Width + lblT10.Width + lblT11.Width;
                    lbl1.HorizontalContentAlignment = lblT1.HorizontalContentAlignment;
                    lbl1.Padding = new Thickness(3);
                    lbl1.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl1.BorderBrush = Brushes.Gray;
                    lbl1.Content = "TOTAUX A REPORTER : ";
                    parDebut.Inlines.Add(lbl1);

                    lbl9 = new Label();
                    lbl9.Width = lblT12.Width;
                    lbl9.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl9.Padding = new Thickness(3);
                    lbl9.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl9.BorderBrush = Brushes.Gray;
                    nLbl4 = format(totalG.ToString(), PDecimal);
                    snLbl4 = totalG > 0 ? totalG.ToString(nLbl4) : "-";
                    lbl9.Content = snLbl4;
                    parDebut.Inlines.Add(lbl9);

                    lbl10 = new Label();
                    lbl10.Width = lblT16.Width;
                    lbl10.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl10.Padding = new Thickness(3);
                    lbl10.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl10.BorderBrush = Brushes.Gray;
                    nLbl4 = format(totalA.ToString(), PDecimal);
                    snLbl4 = totalA > 0 ? totalA.ToString(nLbl4) : "-";
                    lbl10.Content = snLbl4;
                    parDebut.Inlines.Add(lbl10);

                    lbl11 = new Label();
                    lbl11.Width = lblT17.Width;
                    lbl11.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl11.Padding = new Thickness(3);
                    lbl11.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl11.BorderBrush = Brushes.Gray;
                    nLbl4 = format(totalP1.ToString(), PDecimal);
                    snLbl4 = totalP1 > 0 ? totalP1.ToString(nLbl4) : "-";
                    lbl11.Content = snLbl4;
                    parDebut.Inlines.Add(lbl11);

                    lbl12 = new Label();
                    lbl12.Width = lblT18.Width;
                    lbl12.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lbl12.Padding = new Thickness(3);
                    lbl12.BorderThickness = new Thickness(1, 0, 0, 1);
                    lbl12.BorderBrush = Brushes.Gray;
                    nLbl4 = format(totalP2.ToString(), PDecimal);
                    snLbl4 = totalP2 > 0 ? totalP2.ToString(nLbl4) : "-";
                    lbl12.Content = snLbl4;
                    parDebut.Inlines.Add(lbl12);

                    lbl14 = new Label();
                    lbl14.Width = lblT20.Width + lblT21.Width;
                    lbl14.HorizontalContentAlignment = lblT21.HorizontalContentAlignment;
                    lbl14.Padding = new Thickness(3);
                    lbl14.BorderThickness = new Thickness(1, 0, 1, 1);
                    lbl14.BorderBrush = Brushes.Gray;
                    nLbl4 = format((totalA + totalP1 + totalP2).ToString(), PDecimal);
                    snLbl4 = (totalA + totalP1 + totalP2).ToString(nLbl4);
                    lbl14.Content = "";
                    lbl14.FontWeight = FontWeights.DemiBold;
                    parDebut.Inlines.Add(lbl14);

                    cellDebut.Blocks.Add(parDebut);
                    // Totals to carry sit in table row 49.
                    rgA.Rows[totalRows + 3].Cells.Add(cellDebut);

                    /* Fin totaux rows */
                    /* Début Page suivante */

                    TableCell pageSu = new TableCell();
                    pageSu.ColumnSpan = 21;
                    pageSu.Padding = new Thickness(0);
                    Paragraph parSu = new Paragraph();
                    parSu.Padding = new Thickness(0, 2, 5, 0);

                    StackPanel staSu = new StackPanel();
                    // The spacer width is the sum of the heading widths except lblT11 and lblT21,
                    // minus 5, which is 647.5. This places the 67.5-wide logo toward the right end
                    // of the row.
                    staSu.Width = lblT1.Width + lblT2.Width + lblT4.Width + lblT6.Width + lblT8.Width + lblT9.Width + lblT10.Width + lblT12.Width + lblT16.Width + lblT17.Width + lblT18.Width + lblT20.Width - 5;
                    Image staSu1 = new Image();
                    staSu1.Height = 19;
                    staSu1.Width = lblT21.Width;
                    // The logo reuses the image source of imgLogoImpression on this window, drawn
                    // 19 high.
                    staSu1.Source = imgLogoImpression.Source;
                    parSu.Inlines.Add(staSu);
                    parSu.Inlines.Add(staSu1);


                    pageSu.Blocks.Add(parSu);
                    // Logo row is table row 50. After it, nPage is incremented so the next page's
                    // label shows the following number.
                    rgA.Rows[totalRows + 4].Cells.Add(pageSu);

                    /* Fin Page suivante */
                    nPage++;
                    }
            }
            catch (Exception es){
                // Any exception from parsing, casting or layout lands here. The message is shown
                // together with a printing warning, and the method still returns the document as
                // far as it got.
                MessageBox.Show(es.Message + "Erreur d'impression, vérifier que votre imprimante et bien en marche","Salaire+ : Impression",MessageBoxButton.OK,MessageBoxImage.Hand);
            }
            // Returns the document with one table per page, or with no blocks when there were no
            // lines or the build failed before the first page.
            return doc;

        }
    }
}
