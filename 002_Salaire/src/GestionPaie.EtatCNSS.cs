/*
 * Builds a printable WPF FlowDocument for a quarterly social-security salary statement. It filters
 * the payroll rows in mesTrait and groups them by employee code. For each employee it sums gross
 * salary, contribution bases and contribution amounts, turns up to three distinct months into day
 * counts taken from mesPlannig, and reads name, status and entry and exit dates from mesEmp. The
 * per-employee results go into parallel arrays that share one index, and a second pass lays them
 * out 44 to a table, each table with a header, column titles, totals brought forward, employee
 * rows, page totals and running totals. After the last page a separate summary table shows grand
 * totals per category, contribution totals, the amount already paid and the net amount. Any
 * exception is caught and shown in a message box, and the document built up to that point is
 * returned.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Salaire_
{
    public partial class GestionPaie : Window
    {
        /// <summary>
        /// Returns a new FlowDocument on each call and assigns no field of the form, so the
        /// document is its only output. The grouping pass has to finish before any page is laid
        /// out, because the page count, the quarter, the year and the deadline printed on every
        /// page all depend on the complete employee list.
        /// </summary>
        private FlowDocument documentCNSS()
        {
            // Created before the try block so it can still be returned when an exception stops the
            // build part-way; the caller then gets whatever blocks were added before the error.
            FlowDocument rstdoc = new FlowDocument();
            
            try
            {
                // With ColumnWidth equal to PageWidth the flow document keeps a single column, so
                // each page Table uses the full width and the fixed label widths used further down
                // line up from the left edge.
                rstdoc.Name = "flowDoc";
                rstdoc.FontFamily = new FontFamily("Arial");
                rstdoc.FontSize = 9;
                rstdoc.ColumnWidth = 803;
                rstdoc.PageWidth = 803;
                rstdoc.MinPageHeight = 1120;

                // Rows whose Affiliation, upper-cased, is anything other than FNR are always kept;
                // FNR rows are kept only when their NomSecuP1 value is above zero. The query is
                // deferred, so Count, the outer foreach and every per-employee subquery run it
                // again, each time with both sorts. The second orderby sorts again by Code, and
                // because LINQ's OrderBy is stable, rows with the same Code keep the _Secu order
                // from the first sort. Grouping relies on all rows of one Code being next to each
                // other, which this final sort provides.
                var mesCNSS = from r in mesTrait.AsEnumerable()
                              where r.Field<string>("Affiliation").ToUpper() != "FNR" || r.Field<float>(NomSecuP1) > 0
                          orderby r.Field<string>(_Secu)
                          orderby r.Field<string>("Code")
                          select r;
                
                // This counts payroll rows, not employees, so it is an upper bound on the number
                // of distinct codes. Every array below gets two extra slots on top of it, so the
                // slot just after the last stored employee always exists and stays null; the
                // layout loop stops when it reaches that null.
                int nbrCnss = mesCNSS.Count();
                // Quarter number from 1 to 4, recomputed for each employee whose first date can be
                // read. Its value after the grouping loop is what every page header and the
                // summary show. It starts at 1, so the first-quarter branch of the switch runs for
                // an employee who has no date.
                int intC = 1;
                // Year of the last employee's first date, kept as text; it is concatenated into
                // the deadline strings and printed in the header boxes.
                string annee="";
                // Initial value only; the quarter switch replaces it once for every employee, so
                // the header deadline is the one computed for the last employee.
                DateTime _DateEcheance = DateTime.Today;
                // Parallel arrays that share the slot index: tmpRecSec holds the employee code
                // and, when null, marks the end of the list; leCode holds the _Secu value; lEMploi
                // holds the category AA, FD or CC; lePersonnel holds the full name; recDate,
                // reportDate and recReportDate hold the day counts printed under MOIS 1, MOIS 2
                // and MOIS 3.
                string[] tmpRecSec= new string[nbrCnss+2],  leCode = new string[nbrCnss + 2], lEMploi = new string[nbrCnss + 2], lePersonnel = new string[nbrCnss + 2]
                ,recDate = new string[nbrCnss + 2],    reportDate = new string[nbrCnss + 2],  recReportDate = new string[nbrCnss + 2];
                // Per-employee amounts: recSalaire is gross salary (column E), recCConv is the
                // base printed under C. COLLECTIVE (F1), recFD is the Base 3 figure printed under
                // FNC. DETACHÉS (F2), and recApp is the Base 2 figure printed under APPRENTIS
                // (F3).
                double[] recSalaire = new double[nbrCnss + 2], recCConv = new double[nbrCnss + 2], recFD = new double[nbrCnss + 2], recApp = new double[nbrCnss + 2];
                // Entry and exit dates already reduced to short date text, or empty when the
                // employee record has none.
                string[] dtEntree = new string[nbrCnss + 2], dtSortie = new string[nbrCnss + 2];
                // Contribution sums per employee: recCConvP is NomSecu1 plus NomSecu2, recSalP is
                // NomSecuP1, recFDP is NomSecuP2, and recPaye is the part of all four that came
                // from rows flagged as paid. None of these is printed on the employee row; the
                // layout loop only adds them into the summary buckets.
                double[] recCConvP = new double[nbrCnss + 2], recSalP = new double[nbrCnss + 2], recFDP = new double[nbrCnss + 2], recPaye = new double[nbrCnss + 2];
                // recDateDeb, recDateFin and recDateMi first hold the first, second and third
                // distinct 'Date du' texts of the employee being grouped, then are overwritten
                // with the day counts for those months, and finally the quarter switch moves them
                // into the right month columns.
                string intControl = "", recLEmploi = "", recNomEmp = "", recDateDeb = "", recDateFin = "", recDateMi = "";
                // Base sums for the current employee: mtCConv from the BaseCotiz column, mtBase2
                // from 'Base Cotisation 2', and mtBase3 from 'Base Cotisation 3' or from a figure
                // derived from NomSecuP1.
                double recBrut = 0, mtCConv = 0, mtBase3 = 0, mtBase2 = 0;
                string recDEntree = "", recDSortie = "";
                // mtCConvP, mtSalP, mtFDP and mtPaye accumulate the contribution columns for the
                // current employee. _nombre is the scratch value of each parsed cell, and valSalB
                // is the current row's BaseCotiz value, which decides whether the Base 3 figure is
                // derived.
                double mtCConvP = 0, mtSalP = 0, mtFDP = 0, mtPaye = 0, _nombre = 0, valSalB = 0;
                string recVal = "";
                // Paid flag of the row being read; it selects which contribution amounts also go
                // into mtPaye.
                bool _payer = false;
                // Next free slot in the parallel arrays; after grouping it equals the number of
                // employees stored.
                int compile=0;
                // controle holds the code of the group already handled and is compared with each
                // row's code to detect a new employee; dtDeb and dtFin keep the first and second
                // dates as short date text for the month tests in the quarter switch.
                string controle = "", _controle = "", dtDeb = "", dtFin = "";
                // Visits every filtered row but only works on the first row of each code. Since
                // the query sorts by Code, rows of one employee are consecutive, so each employee
                // is grouped once and fills one slot.
                foreach (System.Data.DataRow r in mesCNSS)
                {
                 _controle = r["Code"].ToString();
                 // True only on the first row of a new code; the rows that follow with the same
                 // code fail this test because controle is set to the code at the end of the
                 // block.
                 if(controle != _controle)
                 {
                     // All rows of this employee, ordered by 'Date du'. That column is read as a
                     // string, so the order is the text order of those values, and it decides
                     // which date becomes the first, second and third.
                     var mesCnssControle = from r1 in mesCNSS where r1.Field<string>("Code") == _controle orderby r1.Field<string>("Date du") select r1;
                     // Cleared for each employee so that dates and sums from the previous code
                     // never carry over into this one.
                     recDateDeb = ""; recDateFin = ""; recDateMi = "";
                     recBrut = mtCConv = mtBase3 = mtBase2 = 0;
                     mtCConvP = mtSalP = mtFDP = mtPaye = 0;
                     foreach (System.Data.DataRow r1 in mesCnssControle)
                     {
                         // When an employee has several rows, the _Secu value of the last row in
                         // date order is the one kept for column A.
                         intControl = r1[_Secu].ToString();

                         // An empty cell counts as zero; any other text goes through double.Parse
                         // with the current culture, and a value that does not parse throws and
                         // ends the whole build in the outer catch.
                         recVal = r1["Salaire brut"].ToString(); _nombre = string.IsNullOrEmpty(recVal) ? 0 : double.Parse(recVal);
                         recBrut += _nombre;
                         // The BaseCotiz setting is used as a column name with its square brackets
                         // removed, so '[X]' looks up column 'X'. The value is added into mtCConv
                         // and is also kept in valSalB for the Base 3 test below.
                         recVal = r1[BaseCotiz.Replace("]", "").Replace("[", "")].ToString(); _nombre = string.IsNullOrEmpty(recVal) ? 0 : double.Parse(recVal); valSalB = _nombre;
                         mtCConv += _nombre;
                         // Summed for every employee, but dropped later for CC employees, who keep
                         // only the BaseCotiz sum.
                         recVal = r1["Base Cotisation 2"].ToString(); _nombre = string.IsNullOrEmpty(recVal) ? 0 : double.Parse(recVal);
                         mtBase2 += _nombre;
                         // Read first, then possibly replaced below before being added to mtBase3.
                         recVal = r1["Base Cotisation 3"].ToString(); _nombre = string.IsNullOrEmpty(recVal) ? 0 : double.Parse(recVal);
                         // When this row's BaseCotiz value is zero and NomSecuP1 holds a value,
                         // the 'Base Cotisation 3' figure just read is discarded and a figure
                         // derived from NomSecuP1 is used instead.
                         if (valSalB == 0 && !string.IsNullOrEmpty(r1[NomSecuP1].ToString()))
                         {
                             valSalB = double.Parse(r1[NomSecuP1].ToString());
                             // Worked example: a NomSecuP1 of 1015 gives 1015 × 100 / 10.15 =
                             // 10000, which is then added to mtBase3. valSalB is only used as a
                             // temporary here.
                             _nombre = valSalB * 100 / 10.15;
                         }
                         mtBase3 += _nombre;
                         // bool.Parse accepts only 'True' or 'False' in any letter case, with
                         // surrounding spaces allowed; an empty cell or any other text throws and
                         // ends the build through the outer catch.
                         _payer = bool.Parse(r1["Cotisation Payée"].ToString());
                         recVal = r1[NomSecu1].ToString(); _nombre = string.IsNullOrEmpty(recVal) ? 0 : double.Parse(recVal);
                         // NomSecu1 and NomSecu2 are added together before accumulating, so they
                         // always move as one amount into mtCConvP and into the summary.
                         recVal = r1[NomSecu2].ToString(); _nombre += string.IsNullOrEmpty(recVal) ? 0 : double.Parse(recVal);
                         mtCConvP += _nombre;
                         // Each of the three contribution amounts is added to mtPaye only for rows
                         // flagged as paid; for example, two rows with a NomSecu1 of 100 each, one
                         // of them paid, add 200 to mtCConvP but only 100 to mtPaye.
                         mtPaye += (_payer) ? _nombre : 0;
                         recVal = r1[NomSecuP1].ToString(); _nombre = string.IsNullOrEmpty(recVal) ? 0 : double.Parse(recVal);
                         mtSalP += _nombre;
                         mtPaye += (_payer) ? _nombre : 0;
                         recVal = r1[NomSecuP2].ToString(); _nombre = string.IsNullOrEmpty(recVal) ? 0 : double.Parse(recVal);
                         mtFDP += _nombre;
                         mtPaye += (_payer) ? _nombre : 0;

                         // These five lines keep the first three distinct dates in order. With
                         // rows dated d1, d2, d3: row 1 sets Deb to d1, then Fin and Mi are set to
                         // d1 and cleared because they equal Deb; row 2 sets Fin to d2 and clears
                         // Mi because it equals Fin; row 3 sets Mi to d3. A repeated date is
                         // cleared the same way, and a fourth distinct date is ignored because all
                         // three are already filled.
                         recDateDeb = string.IsNullOrEmpty(recDateDeb) ? r1["Date du"].ToString() : recDateDeb;
                         recDateFin = string.IsNullOrEmpty(recDateFin) ? r1["Date du"].ToString() : recDateFin;
                         recDateFin = (recDateFin==recDateDeb)?"" : recDateFin;
                         recDateMi = string.IsNullOrEmpty(recDateMi) ? r1["Date du"].ToString() : recDateMi;
                         recDateMi = (recDateMi == recDateFin || recDateMi == recDateDeb) ?"": recDateMi;
                     }
                     // Planning entries of this employee, matched on CodeEmp; the same sequence is
                     // filtered again for each of the up to three months.
                     var plannigControle = from r1 in mesPlannig.AsEnumerable()
                                           where r1.Field<string>("CodeEmp") == _controle
                                           select r1;
                     // First date: sets the short date text, the year and the quarter used for the
                     // deadline and the page header, then replaces the date with its day count.
                     // Skipped when the employee has no date.
                     if (!string.IsNullOrEmpty(recDateDeb))
                     {
                         DateTime ladate = DateTime.Parse(recDateDeb);
                         dtDeb = ladate.ToShortDateString();
                         annee = ladate.Year.ToString();
                         // Months 1 to 3 give 1, 4 to 6 give 2, 7 to 9 give 3 and 10 to 12 give 4.
                         // Month 8, for example, fails 8 > 9, passes 8 > 6 and gives 3.
                         intC = ((ladate.Month > 9) ? 4 : ((ladate.Month > 6) ? 3 : ((ladate.Month > 3) ? 2 : 1)));

                         // Counts planning entries whose CodeBrush is 3 or 4 and whose theDate
                         // falls in the same year and month as the date.
                         int nbrjrs = plannigControle.AsEnumerable().Where(o => (o.Field<byte>("CodeBrush") == 3 || o.Field<byte>("CodeBrush") == 4)
                             && o.Field<DateTime>("theDate").Year == ladate.Year && o.Field<DateTime>("theDate").Month == ladate.Month).Count();
                         int totMonth = DateTime.DaysInMonth(ladate.Year, ladate.Month);
                         // Clamped to the month length so that the subtraction below never gives a
                         // negative number of days.
                         nbrjrs = (nbrjrs > totMonth) ? totMonth : nbrjrs;
                         // The value printed is days in the month minus matching entries: a 31-day
                         // month with 2 matching entries gives '29', and a 30-day month with none
                         // gives '30'.
                         recDateDeb = (totMonth - nbrjrs).ToString();
                     }

                     // Second date, counted the same way. It does not change the year or quarter,
                     // and dtFin keeps its text because the switch tests its month.
                     if (!string.IsNullOrEmpty(recDateFin))
                     {
                         DateTime ladate = DateTime.Parse(recDateFin);
                         dtFin = ladate.ToShortDateString();
                         int nbrjrs = plannigControle.AsEnumerable().Where(o => (o.Field<byte>("CodeBrush") == 3 || o.Field<byte>("CodeBrush") == 4)
                             && o.Field<DateTime>("theDate").Year == ladate.Year && o.Field<DateTime>("theDate").Month == ladate.Month).Count();
                         int totMonth = DateTime.DaysInMonth(ladate.Year, ladate.Month);
                         nbrjrs = nbrjrs > totMonth ? totMonth : nbrjrs;
                         recDateFin = (totMonth - nbrjrs).ToString();
                     }

                     // Third date, counted the same way; its short date text is not kept because
                     // the switch never tests its month.
                     if (!string.IsNullOrEmpty(recDateMi))
                     {
                         DateTime ladate = DateTime.Parse(recDateMi);

                         int nbrjrs = plannigControle.AsEnumerable().Where(o => (o.Field<byte>("CodeBrush") == 3 || o.Field<byte>("CodeBrush") == 4)
                             && o.Field<DateTime>("theDate").Year == ladate.Year && o.Field<DateTime>("theDate").Month == ladate.Month).Count();
                         int totMonth = DateTime.DaysInMonth(ladate.Year, ladate.Month);
                         nbrjrs = nbrjrs > totMonth ? totMonth : nbrjrs;
                         recDateMi = (totMonth - nbrjrs).ToString();
                     }
                     // Sets the filing deadline and moves the day counts into the column of their
                     // month within the quarter, because grouping filled the slots in date order
                     // rather than by month. A value stays in MOIS 1 only if the first date falls
                     // in the quarter's first month.
                     switch (intC) // Date d'échéance
                     {
                         case 1: // 1er Trimestre
                           // The deadline literal is written day/month/year and read by
                           // DateTime.Parse with the current culture. It needs annee to hold a
                           // year, which only happens once some employee has had a first date.
                           _DateEcheance = DateTime.Parse( "30/04/" + annee);
                             // Single date: in month 1 it stays in MOIS 1, in month 2 it moves to
                             // MOIS 2, and in any other month it moves to MOIS 3.
                             if (string.IsNullOrEmpty(recDateFin) && string.IsNullOrEmpty(recDateMi))
                             {
                                 DateTime ladate = DateTime.Parse(dtDeb);
                                 if (ladate.Month != 1)
                                 {
                                     if (ladate.Month == 2)
                                     {
                                         recDateFin = recDateDeb;
                                         recDateDeb = "";
                                     }
                                     else
                                     {
                                         recDateMi = recDateDeb;
                                         recDateDeb = "";
                                     }
                                 }
                             }
                             else
                             {
                                 // Two or three dates. If the first is not in month 1, every value
                                 // moves one column right (first to MOIS 2, second to MOIS 3) and
                                 // a third value is overwritten. If the first is in month 1 and
                                 // the second is not in month 2, the second moves to MOIS 3;
                                 // months 1 and 3, for example, give counts under MOIS 1 and MOIS
                                 // 3.
                                 DateTime ladate = DateTime.Parse(dtDeb);
                                 if (ladate.Month != 1)
                                 {
                                         recDateMi = recDateFin;
                                         recDateFin = recDateDeb;
                                         recDateDeb = "";
                                 }
                                 else
                                 {
                                     ladate = DateTime.Parse(dtFin);
                                     if (ladate.Month != 2)
                                     {
                                         recDateMi = recDateFin;
                                         recDateFin = "";
                                     }
                                 }
                             }
                             break;
                         case 2: // 2e Trimestre
                             // Same rules as the first quarter, with months 4 and 5 as the
                             // quarter's first and second months; the deadline falls in month 7 of
                             // the same year.
                             _DateEcheance = DateTime.Parse("31/07/" + annee);
                             if (string.IsNullOrEmpty(recDateFin) && string.IsNullOrEmpty(recDateMi))
                             {
                                 DateTime ladate = DateTime.Parse(dtDeb);
                                 if (ladate.Month != 4)
                                 {
                                     if (ladate.Month == 5)
                                     {
                                         recDateFin = recDateDeb;
                                         recDateDeb = "";
                                     }
                                     else
                                     {
                                         recDateMi = recDateDeb;
                                         recDateDeb = "";
                                     }
                                 }
                             }
                             else
                             {
                                 DateTime ladate = DateTime.Parse(dtDeb);
                                 if (ladate.Month != 4)
                                 {
                                         recDateMi = recDateFin;
                                         recDateFin = recDateDeb;
                                         recDateDeb = "";
                                 }
                                 else
                                 {
                                     ladate = DateTime.Parse(dtFin);
                                     if (ladate.Month != 5)
                                     {
                                         recDateMi = recDateFin;
                                         recDateFin = "";
                                     }
                                 }

                             }
                             break;
                         case 3: // 3e Trimestre
                             // Same rules with months 7 and 8 as the first and second months; the
                             // deadline falls in month 10 of the same year.
                             _DateEcheance = DateTime.Parse("31/10/" + annee);
                             if (string.IsNullOrEmpty(recDateFin) && string.IsNullOrEmpty(recDateMi))
                             {
                                 DateTime ladate = DateTime.Parse(dtDeb);
                                 if (ladate.Month != 7)
                                 {
                                     if (ladate.Month == 8)
                                     {
                                         recDateFin = recDateDeb;
                                         recDateDeb = "";
                                     }
                                     else
                                     {
                                         recDateMi = recDateDeb;
                                         recDateDeb = "";
                                     }
                                 }
                             }
                             else
                             {
                                 DateTime ladate = DateTime.Parse(dtDeb);
                                 if (ladate.Month != 7)
                                 {
                                         recDateMi = recDateFin;
                                         recDateFin = recDateDeb;
                                         recDateDeb = "";
                                 }
                                 else
                                 {
                                     ladate = DateTime.Parse(dtFin);
                                     if (ladate.Month != 8)
                                     {
                                         recDateMi = recDateFin;
                                         recDateFin = "";
                                     }
                                 }

                             }
                             break;
                         case 4: // 4e Trimestre
                             // The fourth quarter's deadline falls in month 1 of the following
                             // year, so annee is parsed as an integer and incremented; an empty
                             // annee throws here. Months 10 and 11 play the first- and
                             // second-month roles below.
                             _DateEcheance = DateTime.Parse("31/01/" + (int.Parse(annee)+1));
                             if (string.IsNullOrEmpty(recDateFin) && string.IsNullOrEmpty(recDateMi))
                             {
                                 DateTime ladate = DateTime.Parse(dtDeb);
                                 if (ladate.Month != 10)
                                 {
                                     if (ladate.Month == 11)
                                     {
                                         recDateFin = recDateDeb;
                                         recDateDeb = "";
                                     }
                                     else
                                     {
                                         recDateMi = recDateDeb;
                                         recDateDeb = "";
                                     }
                                 }
                             }
                             else
                             {
                                 DateTime ladate = DateTime.Parse(dtDeb);
                                 if (ladate.Month != 10)
                                 {
                                         recDateMi = recDateFin;
                                         recDateFin = recDateDeb;
                                         recDateDeb = "";
                                 }
                                 else
                                 {
                                     ladate = DateTime.Parse(dtFin);
                                     if (ladate.Month != 11)
                                     {
                                         recDateMi = recDateFin;
                                         recDateFin = "";
                                     }
                                 }

                             }
                             break;
                     }

                     // Looks up the employee record whose NumIdent equals the grouping code; when
                     // several records match, the loop leaves the values of the last one.
                     var monEmploi = from r1 in mesEmp.AsEnumerable()
                                     where r1.Field<string>("NumIdent") == _controle
                                     select r1;
                     foreach (System.Data.DataRow r1 in monEmploi)
                     {
                         // Full name printed in column C, first name then last name, separated by
                         // one space.
                         recNomEmp = r1["PrenomEmp"].ToString() + " " + r1["NomEmp"].ToString();
                         recLEmploi = r1["StatutEmp"].ToString();
                         recDEntree = r1["DateEntreEmp"].ToString();
                         recDSortie = r1["DateSortieEmp"].ToString();
                     }
                     // Category from the start of the lower-cased status: 'apprent' or 'stagi'
                     // give AA, 'fd' or 'fonctio' give FD, and anything else, including an empty
                     // status, gives CC. For example 'Stagiaire' gives AA and 'Fonctionnaire
                     // détaché' gives FD. Every employee therefore ends in exactly one of three
                     // categories.
                     recLEmploi = (recLEmploi.ToLower().StartsWith("apprent") || recLEmploi.ToLower().StartsWith("stagi")) ? "AA" :
                         ((recLEmploi.ToLower().StartsWith("fd") || recLEmploi.ToLower().StartsWith("fonctio")) ? "FD" : "CC");
                     // Only one set of bases is kept per category. CC employees keep the BaseCotiz
                     // sum and lose Base 2 and Base 3; AA and FD employees lose the BaseCotiz sum
                     // and keep Base 3, printed under FNC. DETACHÉS, and Base 2, printed under
                     // APPRENTIS.
                     mtCConv = (recLEmploi == "CC") ? mtCConv : 0;
                     mtBase3 = (recLEmploi == "CC") ? 0 : mtBase3;
                     mtBase2 = (recLEmploi == "CC") ? 0 : mtBase2;
                     // Non-empty dates are parsed with the current culture and reduced to short
                     // date text; empty ones stay empty.
                     recDEntree = (string.IsNullOrEmpty(recDEntree)) ? recDEntree : DateTime.Parse(recDEntree).ToShortDateString();
                     recDSortie = (string.IsNullOrEmpty(recDSortie)) ? recDSortie : DateTime.Parse(recDSortie).ToShortDateString();
                     // Stores the employee in slot compile of every array, so the layout loop can
                     // read one employee across all of them with a single index.
                     tmpRecSec[compile] = _controle;
                     leCode[compile] = intControl;
                     lEMploi[compile] = recLEmploi;
                     lePersonnel[compile] = recNomEmp;
                     // The three day counts, already moved into their month columns, go to MOIS 1,
                     // MOIS 2 and MOIS 3; an empty string leaves that cell blank.
                     recDate[compile] = recDateDeb;
                     reportDate[compile] = recDateFin;
                     recReportDate[compile] = recDateMi;
                     recSalaire[compile] = recBrut;
                     recCConv[compile] = mtCConv;
                     recFD[compile] = mtBase3;
                     recApp[compile] = mtBase2;
                     dtEntree[compile] = recDEntree;
                     dtSortie[compile] = recDSortie;
                     // Contribution sums are stored as well, but only for the summary buckets; no
                     // employee row prints them.
                     recCConvP[compile] = mtCConvP;
                     recSalP[compile] = mtSalP;
                     recFDP[compile] = mtFDP;
                     recPaye[compile] = mtPaye;

                     // Remembering the code makes the remaining rows of the same employee skip the
                     // block; compile then points at the next free slot.
                     controle = _controle;
                     compile += 1;
                 }
                }
                // numPage is the number of employees stored; compile keeps the same count and from
                // here on is the number of employees still to print.
                int numPage = compile;
                compile = numPage;
                // Employee rows per page table; the fixed row positions below depend on it, with
                // employees in rows 3 to 46.
                int _modulo = 44;
                // Array index shared by all pages and never reset, so each page continues where
                // the previous one stopped.
                int i1 = 0;
                // Equals 46, the last employee row; the total rows and the signature row are
                // placed at 47 to 50 relative to it.
                int recDSalDec = _modulo+2;
                // Employees divided by rows per page, as a double, so its fractional part shows
                // whether a partly filled page is needed.
                double _pageTot = double.Parse(numPage.ToString()) / _modulo;
                // Ceiling computed from the fractional part: 45 employees give 1.0227, so
                // pageTotale is 1 and (int)(0.0227 × 100) = 2 is positive, giving 2 pages; 88
                // employees give exactly 2.0 and stay at 2. The smallest non-zero fraction is
                // 1/44, about 0.0227, so no partial page is missed. With no employees pageTotale
                // is forced to 1, but the loop below builds nothing.
                int pageEnCours = 1, pageTotale = (int)_pageTot; if (pageTotale == 0) { pageTotale = 1; } else { int iTmp = (int)((_pageTot-pageTotale)*100); pageTotale = (iTmp>0?(pageTotale+1):pageTotale); }
                // Grand totals across pages. totSal, totCC, totFD and totApp feed the
                // brought-forward row of each page before that page is added and the
                // carried-forward row after it; the cot buckets, cotANPE and dejaPaye are only
                // shown in the final summary.
                double totSal = 0, totCC = 0, totFD = 0, totApp = 0, cotCCSec = 0, cotCCP = 0, cotANPE = 0, dejaPaye = 0, cotFDSec = 0, cotFDP = 0, cotAppSec = 0, cotAppP = 0;
                // One iteration per page; every printed employee decrements compile, so the loop
                // ends once all stored employees have been laid out.
                while (compile > 0)
                {
                    // Each page is its own Table with a transparent border, added to the document
                    // in page order.
                    Table table = new Table();
                    table.BorderBrush = Brushes.Transparent;
                    table.BorderThickness = new Thickness(1);
                    table.Margin = new Thickness(5, 300, 15, 300);
                    table.CellSpacing = 0;
                    rstdoc.Blocks.Add(table);

                    // 56 rows: 0 to 2 for header, column titles and brought-forward totals, 3 to
                    // 46 for employees, 47 to 50 for totals and signature; the remaining rows stay
                    // empty.
                    int maxRow = _modulo + 12;
                    // Every cell spans all 21 columns, so the columns exist only to take that
                    // span; the horizontal layout inside a row comes from the fixed widths of the
                    // labels placed in each paragraph.
                    for (int a1 = 0; a1 < 21; a1++) { table.Columns.Add(new TableColumn()); }

                    TableRowGroup theGroup1 = new TableRowGroup(); ; table.RowGroups.Add(theGroup1); // New Group
                    // Rows are created up front so later code can fill them out of order by index,
                    // such as Rows[3 + i] or Rows[recDSalDec + 2].
                    for (int a2 = 0; a2 < maxRow; a2++) { theGroup1.Rows.Add(new TableRow()); } // addrow
                    TableCell cell = new TableCell();
                    // Row 0 holds the page header: three panels placed side by side as inline
                    // elements of a single paragraph.
                    cell.ColumnSpan = 21; theGroup1.Rows[0].Cells.Add(cell);
                    Paragraph p = new Paragraph();
                    p.Margin = new Thickness(0, 5, 0, 0); cell.Blocks.Add(p);
                    // Left, centre and right header panels, 260, 240 and 240 wide; the centre one
                    // has a margin of 10 on each side.
                    StackPanel pnlL = new StackPanel(); pnlL.Width = 260;
                    StackPanel pnl = new StackPanel(); pnl.Width = 240; pnl.Margin = new Thickness(10, 0, 10, 0); // Centre
                    StackPanel pnlR = new StackPanel(); pnlR.Width = 240;
                    p.Inlines.Add(pnlL); p.Inlines.Add(pnl); p.Inlines.Add(pnlR);
                    // Left panel: issuer heading, contact lines and an instruction box, all fixed
                    // text.
                    TextBlock tbl = new TextBlock(new Run("RéPUBLIQUE DU NIGER".ToUpper())); tbl.FontSize = 13; tbl.FontWeight = FontWeights.DemiBold; tbl.Foreground = Brushes.Orange; tbl.TextAlignment = TextAlignment.Center;
                    TextBlock tbl1 = new TextBlock(new Run("CAISSE NATIONALE DE SéCURITé SOCIALE".ToUpper()));
                    tbl1.FontSize = 12; tbl1.Foreground = Brushes.Green; tbl1.TextAlignment = TextAlignment.Center;
                    Label lbl2 = new Label();
                    lbl2.BorderBrush = Brushes.Gray; lbl2.BorderThickness = new Thickness(0, 1, 0, 0); lbl2.Height = 2; lbl2.HorizontalContentAlignment = HorizontalAlignment.Center;
                    TextBlock tbl3 = new TextBlock(new Run("Niamey Niger"));
                    tbl3.FontWeight = FontWeights.DemiBold; tbl3.Padding = new Thickness(3); tbl3.TextAlignment = TextAlignment.Center;
                    TextBlock tbl4 = new TextBlock(new Run("B.P. 255 Standard - Tél. 20.73.35.17 / 18")); tbl4.TextAlignment = TextAlignment.Center;
                    TextBlock tbl5 = new TextBlock(new Run("DRC                        20.73.43.47")); tbl5.TextAlignment = TextAlignment.Center;
                    Label lbl1 = new Label();
                    lbl1.Padding = new Thickness(5, 10, 5, 10); lbl1.Margin = new Thickness(0, 10, 0, 0); lbl1.BorderBrush = Brushes.Gray; lbl1.BorderThickness = new Thickness(1);
                    lbl1.Content = "VOIR INSTRUCTIONS AU VERSO DE L'EXEMPLAIRE TYPE"; lbl1.HorizontalContentAlignment = HorizontalAlignment.Center;
                    pnlL.Children.Add(tbl); pnlL.Children.Add(tbl1); pnlL.Children.Add(lbl2); pnlL.Children.Add(tbl3); pnlL.Children.Add(tbl4); pnlL.Children.Add(tbl5); pnlL.Children.Add(lbl1);

                    //Zone centre entete
                    TextBlock tbr1 = new TextBlock(new Run("")); // SPACE
                    // Centre panel: document title, then the employer's identity box and the CNSS
                    // number line.
                    TextBlock tbr6 = new TextBlock(new Run("RELEVé NOMINATIF DES SALAIRES".ToUpper())); tbr6.FontSize = 14; tbr6.TextAlignment = TextAlignment.Center;
                    Label lbl3 = new Label();
                    lbl3.BorderBrush = Brushes.Gray; lbl3.BorderThickness = new Thickness(0, 1, 0, 0); lbl3.Height = 2; lbl3.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl31 = new Label(); lbl31.BorderBrush = Brushes.Gray; lbl31.BorderThickness = new Thickness(1); lbl31.Padding = new Thickness(3);
                    lbl31.Content = "NUMéRO, NOM ET ADRESSE DE L'EMPLOYEUR".ToUpper(); lbl31.HorizontalContentAlignment = HorizontalAlignment.Center;
                    // Employer name and address come from the form's nom and _adress values; a
                    // null value is concatenated as empty text.
                    Label lbl32 = new Label(); lbl32.BorderBrush = Brushes.Gray; lbl32.BorderThickness = new Thickness(1, 0, 1, 0); lbl32.Padding = new Thickness(3); lbl32.Content = nom + ", " + _adress; lbl32.Foreground = Brushes.Gray;
                    Label lbl33 = new Label(); lbl33.BorderBrush = Brushes.Gray; lbl33.BorderThickness = new Thickness(1, 0, 1, 0); lbl33.Padding = new Thickness(3); lbl33.Content = "BP : "+ _Boite; lbl33.Foreground = lbl32.Foreground;
                    Label lbl34 = new Label(); lbl34.BorderBrush = Brushes.Gray; lbl34.BorderThickness = new Thickness(1, 0, 1, 0); lbl34.Padding = new Thickness(3); lbl34.Content = "Tel : "+ _TelS; lbl34.Foreground = lbl32.Foreground;

                    WrapPanel wp = new WrapPanel();
                    Label lbl35 = new Label(); lbl35.BorderBrush = Brushes.Gray; lbl35.BorderThickness = new Thickness(1, 0, 0, 1); lbl35.Padding = new Thickness(4); lbl35.Content = "NUMéRO CNSS :".ToUpper(); lbl35.Width = 160;
                    lbl35.HorizontalContentAlignment = HorizontalAlignment.Right;
                    // The employer's CNSS number, printed in green; green is also reused for every
                    // data box of the right panel through lbl36.Foreground.
                    Label lbl36 = new Label(); lbl36.BorderBrush = Brushes.Gray; lbl36.BorderThickness = new Thickness(1); lbl36.Padding = new Thickness(4); lbl36.Content = cnss; lbl36.Foreground = Brushes.Green;
                    lbl36.FontWeight = FontWeights.DemiBold; lbl36.Width = 80;
                    wp.Children.Add(lbl35); wp.Children.Add(lbl36);

                    pnl.Children.Add(tbr1); pnl.Children.Add(tbr6); pnl.Children.Add(lbl3); pnl.Children.Add(lbl31); pnl.Children.Add(lbl32); pnl.Children.Add(lbl33); pnl.Children.Add(lbl34); pnl.Children.Add(wp);

                    // Zone droite de l'entete
                    TextBlock tbl8 = new TextBlock(new Run("REF : ..........")); tbl8.TextAlignment = TextAlignment.Right; tbl8.FontSize = 9; tbl8.Margin = new Thickness(0,5, 10,5);
                    // Right panel: copy title and department name, then a row of three boxes for
                    // quarter and year, page number, and filing deadline.
                    TextBlock tbl9 = new TextBlock(new Run("EXEMPLAIRE A ENVOYER A LA CNSS".ToUpper())); tbl9.TextAlignment = TextAlignment.Center; tbl9.FontSize = 12;
                    Label lbl9 = new Label(); lbl9.BorderBrush = Brushes.Gray; lbl9.BorderThickness = new Thickness(0, 1, 0, 0); lbl9.Height = 2; lbl9.Width = 212;
                    lbl9.HorizontalContentAlignment = HorizontalAlignment.Center;
                    TextBlock tbl10 = new TextBlock(new Run("DIRECTION DES COTISATIONS".ToUpper())); tbl10.TextAlignment = TextAlignment.Center;
                    Label lbl10 = new Label(); lbl10.BorderBrush = Brushes.Gray; lbl10.BorderThickness = new Thickness(0, 1, 0, 0); lbl10.Height = 2; lbl10.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl10.Width = 134;

                    WrapPanel wp1 = new WrapPanel(); wp1.Margin = new Thickness(0, 10, 0, 0);
                    WrapPanel wp2 = new WrapPanel(); wp2.Width = 80;
                    Label lbl11 = new Label(); lbl11.BorderBrush = Brushes.Gray; lbl11.BorderThickness = new Thickness(1); lbl11.Padding = new Thickness(2); lbl11.Content = "RéFéRENCE".ToUpper();lbl11.Width = 80; lbl11.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl12 = new Label(); lbl12.BorderBrush = Brushes.Gray; lbl12.BorderThickness = new Thickness(1, 0, 0, 1); lbl12.Padding = new Thickness(2); lbl12.Content = "TRIM.";lbl12.Width = 40; lbl12.HorizontalContentAlignment = HorizontalAlignment.Center;lbl12.FontSize = 9;
                    Label lbl13 = new Label(); lbl13.BorderBrush = Brushes.Gray; lbl13.BorderThickness = new Thickness(1, 0, 1,1); lbl13.Padding = new Thickness(2); lbl13.Content = "ANNéE".ToUpper(); lbl13.Width = 40;
                    lbl13.HorizontalContentAlignment = HorizontalAlignment.Center; lbl13.FontSize = lbl12.FontSize;
                    // Quarter and year are the values left by the last grouped employee, so every
                    // page shows the same ones; the summary reads them back from these labels.
                    Label lbl14 = new Label(); lbl14.BorderBrush = Brushes.Gray; lbl14.BorderThickness = new Thickness(1,0, 0, 1); lbl14.Padding = new Thickness(2,5,2,5); lbl14.Content = intC;lbl14.Width = 40; lbl14.Foreground = lbl36.Foreground;
                    lbl14.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl15 = new Label(); lbl15.BorderBrush = Brushes.Gray; lbl15.BorderThickness = new Thickness(1, 0, 1, 1); lbl15.Padding = new Thickness(2, 5, 2, 5); lbl15.Content = annee;lbl15.Width = 40; lbl15.Foreground = lbl36.Foreground;
                    lbl15.HorizontalContentAlignment = HorizontalAlignment.Center;
                    wp2.Children.Add(lbl11); wp2.Children.Add(lbl12); wp2.Children.Add(lbl13); wp2.Children.Add(lbl14); wp2.Children.Add(lbl15);

                    WrapPanel wp3 = new WrapPanel(); wp3.Width = 50;wp3.Margin = new Thickness(5,0,5,0);
                    Label lbl16 = new Label(); lbl16.BorderBrush = Brushes.Gray; lbl16.BorderThickness = new Thickness(1,1,1,0); lbl16.Padding = new Thickness(2,4,2,1); lbl16.Content = "NUMéRO".ToUpper(); lbl16.Width = 50; lbl16.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl17 = new Label(); lbl17.BorderBrush = Brushes.Gray; lbl17.BorderThickness = new Thickness(1, 0, 1, 1); lbl17.Padding = new Thickness(2,0,2,4); lbl17.Content = "PAGE"; lbl17.Width = 50; lbl17.HorizontalContentAlignment = HorizontalAlignment.Center; lbl17.FontSize = lbl12.FontSize;
                    // Printed as current page over total pages, for example '2/3'.
                    Label lbl18 = new Label(); lbl18.BorderBrush = Brushes.Gray; lbl18.BorderThickness = new Thickness(1, 0, 1, 1); lbl18.Padding = new Thickness(2, 5, 2, 5); lbl18.Content = pageEnCours+"/"+ pageTotale; lbl18.Width = 50; lbl18.Foreground = lbl36.Foreground;
                    lbl18.HorizontalContentAlignment = HorizontalAlignment.Center;
                    wp3.Children.Add(lbl16); wp3.Children.Add(lbl17); wp3.Children.Add(lbl18);

                    WrapPanel wp4 = new WrapPanel(); wp4.Width = 100;
                    Label lbl19 = new Label(); lbl19.BorderBrush = Brushes.Gray; lbl19.BorderThickness = new Thickness(1); lbl19.Padding = new Thickness(2); lbl19.Content = "A DEPOSER AVANT";lbl19.Width = 100;
                    lbl19.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl20 = new Label(); lbl20.BorderBrush = Brushes.Gray; lbl20.BorderThickness = new Thickness(1, 0, 0, 1); lbl20.Padding = new Thickness(2); lbl20.Content = "JOUR"; lbl20.Width = 30; lbl20.HorizontalContentAlignment = HorizontalAlignment.Center; lbl20.FontSize = lbl12.FontSize;
                    Label lbl21 = new Label(); lbl21.BorderBrush = Brushes.Gray; lbl21.BorderThickness = new Thickness(1, 0, 0, 1); lbl21.Padding = new Thickness(2); lbl21.Content = "MOIS"; lbl21.Width = 30; lbl21.HorizontalContentAlignment = HorizontalAlignment.Center; lbl21.FontSize = lbl12.FontSize;
                    Label lbl22 = new Label(); lbl22.BorderBrush = Brushes.Gray; lbl22.BorderThickness = new Thickness(1, 0, 1, 1); lbl22.Padding = new Thickness(2); lbl22.Content = "ANNéE".ToUpper(); lbl22.Width = 40; lbl22.HorizontalContentAlignment = HorizontalAlignment.Center; lbl22.FontSize = lbl12.FontSize;
                    // The deadline is split into day, month and year boxes, each without leading
                    // zeros, so month 7 prints as '7'.
                    Label lbl23 = new Label(); lbl23.BorderBrush = Brushes.Gray; lbl23.BorderThickness = new Thickness(1, 0, 0, 1); lbl23.Padding = new Thickness(2, 5, 2, 5); lbl23.Content = _DateEcheance.Day.ToString(); lbl23.Width = 30; lbl23.Foreground = lbl36.Foreground;
                    lbl23.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl24 = new Label(); lbl24.BorderBrush = Brushes.Gray; lbl24.BorderThickness = new Thickness(1, 0, 0, 1); lbl24.Padding = new Thickness(2, 5, 2, 5); lbl24.Content = _DateEcheance.Month.ToString(); lbl24.Width = 30; lbl24.Foreground = lbl36.Foreground;
                    lbl24.HorizontalContentAlignment = HorizontalAlignment.Center;
                    Label lbl25 = new Label(); lbl25.BorderBrush = Brushes.Gray; lbl25.BorderThickness = new Thickness(1, 0, 1, 1); lbl25.Padding = new Thickness(2, 5, 2, 5); lbl25.Content = _DateEcheance.Year.ToString(); lbl25.Width = 40; lbl25.Foreground = lbl36.Foreground;
                    lbl25.HorizontalContentAlignment = HorizontalAlignment.Center;
                    wp4.Children.Add(lbl19); wp4.Children.Add(lbl20); wp4.Children.Add(lbl21); wp4.Children.Add(lbl22); wp4.Children.Add(lbl23); wp4.Children.Add(lbl24); wp4.Children.Add(lbl25);

                    wp1.Children.Add(wp2); wp1.Children.Add(wp3); wp1.Children.Add(wp4);

                    pnlR.Children.Add(tbl8); pnlR.Children.Add(tbl9); pnlR.Children.Add(lbl9); pnlR.Children.Add(tbl10); pnlR.Children.Add(lbl10); pnlR.Children.Add(wp1);

                    //Ligne 1 enregistrement salarié
                    TableCell cell1 = new TableCell(); cell1.ColumnSpan = 21; theGroup1.Rows[1].Cells.Add(cell1);
                    // Row 1 holds the column titles. Each WrapPanel stacks the caption labels of
                    // one column group, and these widths are the column widths that every later
                    // row copies (lblL2.Width, lblL22.Width and so on), so changing a width here
                    // moves all data and total cells with it.
                    Paragraph p1 = new Paragraph(); p1.Margin = new Thickness(0, 10, 0, 0); cell1.Blocks.Add(p1);
                    Label lblL2 = new Label(); lblL2.Content = "N°"; lblL2.Width = 25; 
                    lblL2.BorderThickness = new Thickness(1, 1, 0, 1); lblL2.BorderBrush = Brushes.Gray; lblL2.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL2.FontSize = 8.5; lblL2.Padding = new Thickness(2, 18.5, 2, 19);
                    p1.Inlines.Add(lblL2);

                     // Column A, 55 wide: the _Secu value of each employee is printed under it.
                     WrapPanel wpL2 = new WrapPanel(); wpL2.Width = 55;
                    Label lblL22 = new Label(); lblL22.Content = "MATRICULE"; 
                    lblL22.Width = wpL2.Width; lblL22.BorderThickness = new Thickness(1, 1, 0, 0); lblL22.BorderBrush = Brushes.Gray; lblL22.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblL22.FontSize = lblL2.FontSize; lblL22.Padding = new Thickness(2, 2, 2, 0);
                    Label lblL23 = new Label(); lblL23.Content = "CNSS"; 
                    lblL23.Width = wpL2.Width; lblL23.BorderThickness = new Thickness(1, 0, 0, 0); lblL23.BorderBrush = Brushes.Gray; lblL23.HorizontalContentAlignment = lblL22.HorizontalContentAlignment;
                    lblL23.FontSize = lblL2.FontSize;  lblL23.Padding = new Thickness(2, 0, 2, 0);
                    Label lblL24 = new Label(); lblL24.Content = "A"; 
                    lblL24.Width = wpL2.Width; lblL24.BorderThickness = new Thickness(1, 0, 0, 1); lblL24.BorderBrush = Brushes.Gray; lblL24.HorizontalContentAlignment = lblL22.HorizontalContentAlignment;
                    lblL24.FontSize = lblL2.FontSize; lblL24.Padding = new Thickness(2, 8, 2, 8);
                    wpL2.Children.Add(lblL22); wpL2.Children.Add(lblL23); wpL2.Children.Add(lblL24);

                    // Column B, 40 wide: the category AA, FD or CC.
                    WrapPanel wpL3 = new WrapPanel(); wpL3.Width = 40;
                    Label lblL32 = new Label(); lblL32.Content = "Catégorie"; 
                    lblL32.Width = wpL3.Width; lblL32.BorderThickness = new Thickness(1, 1, 0, 0); lblL32.BorderBrush = Brushes.Gray; lblL32.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblL32.FontSize = 8; lblL32.Padding = new Thickness(2, 5, 0, 0);
                    Label lblL33 = new Label(); lblL33.Content = "Assuré"; 
                    lblL33.Width = wpL3.Width; lblL33.BorderThickness = new Thickness(1, 0, 0, 0); lblL33.BorderBrush = Brushes.Gray; lblL33.HorizontalContentAlignment = lblL32.HorizontalContentAlignment;
                    lblL33.FontSize = lblL32.FontSize; lblL33.Padding = new Thickness(2, 0, 2, 0);
                    Label lblL34 = new Label(); lblL34.Content = "B"; 
                    lblL34.Width = wpL3.Width; lblL34.BorderThickness = new Thickness(1, 0, 0, 1); lblL34.BorderBrush = Brushes.Gray; lblL34.HorizontalContentAlignment = lblL32.HorizontalContentAlignment;
                    lblL34.FontSize = lblL2.FontSize; lblL33.Padding = new Thickness(2);
                    wpL3.Children.Add(lblL32); wpL3.Children.Add(lblL33); wpL3.Children.Add(lblL34);

                    // Column C, 135 wide: the employee's full name.
                    WrapPanel wpL4 = new WrapPanel(); wpL4.Width = 135;
                    Label lblL42 = new Label(); lblL42.Content = "NOM PRENOM ASSURé".ToUpper();
                    lblL42.Width = wpL4.Width; lblL42.BorderThickness = new Thickness(1, 1, 0, 0); lblL42.BorderBrush = Brushes.Gray; lblL42.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblL42.FontSize = lblL2.FontSize; lblL42.Padding = new Thickness(2, 2, 2, 0);
                    Label lblL43 = new Label(); lblL43.Content = "";
                    lblL43.Width = wpL4.Width; lblL43.BorderThickness = new Thickness(1, 0, 0, 0); lblL43.BorderBrush = Brushes.Gray; lblL43.HorizontalContentAlignment = lblL42.HorizontalContentAlignment;
                    lblL43.FontSize = lblL2.FontSize; lblL43.Padding = new Thickness(2, 0, 2, 0);
                    Label lblL44 = new Label(); lblL44.Content = "C"; 
                    lblL44.Width = wpL4.Width; lblL44.BorderThickness = new Thickness(1, 0, 0, 1); lblL44.BorderBrush = Brushes.Gray; lblL44.HorizontalContentAlignment = lblL42.HorizontalContentAlignment;
                    lblL44.FontSize = lblL2.FontSize; lblL44.Padding = new Thickness(2, 9, 2, 7);
                    wpL4.Children.Add(lblL42); wpL4.Children.Add(lblL43); wpL4.Children.Add(lblL44);

                    // Column D, 90 wide, split below into three month sub-columns.
                    WrapPanel wpL5 = new WrapPanel(); wpL5.Width = 90;
                    Label lblL52 = new Label(); lblL52.Content = "DURéE TRAVAILLéE".ToUpper();
                    lblL52.Width = wpL5.Width; lblL52.BorderThickness = new Thickness(1, 1, 0, 0); lblL52.BorderBrush = Brushes.Gray; lblL52.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblL52.FontSize = lblL2.FontSize; lblL52.Padding = new Thickness(0, 2, 0, 0);
                    Label lblL53 = new Label(); lblL53.Content = "D"; 
                    lblL53.Width = wpL5.Width; lblL53.BorderThickness = new Thickness(1, 0, 0, 1); lblL53.BorderBrush = Brushes.Gray; lblL53.HorizontalContentAlignment = lblL52.HorizontalContentAlignment;
                    lblL53.FontSize = lblL2.FontSize;  lblL53.Padding = new Thickness(0, 0, 0, 1);
                   // Each month sub-column is 30 wide, so the three together match the 90 of
                   // column D.
                   Label lblL54 = new Label(); lblL54.Content = "MOIS 1";
                    lblL54.Width = 30; lblL54.BorderThickness = new Thickness(1, 0, 0, 1); lblL54.BorderBrush = Brushes.Gray; lblL54.HorizontalContentAlignment = lblL52.HorizontalContentAlignment;
                    lblL54.FontSize = 7; lblL54.Padding = new Thickness(0, 3.5, 0, 12);
                    Label lblL55 = new Label(); lblL55.Content = "MOIS 2"; 
                    lblL55.Width = lblL54.Width; lblL55.BorderThickness = new Thickness(1, 0, 0, 1); lblL55.BorderBrush = Brushes.Gray; lblL55.HorizontalContentAlignment = lblL52.HorizontalContentAlignment;
                    lblL55.FontSize = lblL54.FontSize; lblL55.Padding = lblL54.Padding;
                    Label lblL56 = new Label(); lblL56.Content = "MOIS 3"; 
                    lblL56.Width = lblL54.Width; lblL56.BorderThickness = new Thickness(1, 0, 0, 1); lblL56.BorderBrush = Brushes.Gray; lblL56.HorizontalContentAlignment = lblL52.HorizontalContentAlignment;
                    lblL56.FontSize = lblL54.FontSize; lblL56.Padding = lblL54.Padding;
                    wpL5.Children.Add(lblL52); wpL5.Children.Add(lblL53); wpL5.Children.Add(lblL54); wpL5.Children.Add(lblL55); wpL5.Children.Add(lblL56);

                    // Column E, 70 wide: gross salary without any cap.
                    WrapPanel wpL6 = new WrapPanel(); wpL6.Width = 70;
                    Label lblL62 = new Label(); lblL62.Content = "SALAIRES"; 
                    lblL62.Width = wpL6.Width; lblL62.BorderThickness = new Thickness(1, 1, 0, 0); lblL62.BorderBrush = Brushes.Gray; lblL62.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblL62.FontSize = lblL2.FontSize; lblL62.Padding = new Thickness(2, 2, 2, 0);
                    Label lblL63 = new Label(); lblL63.Content = "TRIMESTRIELS";
                    lblL63.Width = wpL6.Width; lblL63.BorderThickness = new Thickness(1, 0, 0, 0); lblL63.BorderBrush = Brushes.Gray; lblL63.HorizontalContentAlignment = lblL62.HorizontalContentAlignment;
                    lblL63.FontSize = lblL2.FontSize;  lblL63.Padding = new Thickness(2, 0, 2, 0);
                    Label lblL64 = new Label(); lblL64.Content = "NON PLAFONNéS".ToUpper(); 
                    lblL64.Width = wpL6.Width; lblL64.BorderThickness = new Thickness(1, 0, 0, 0); lblL64.BorderBrush = Brushes.Gray; lblL64.HorizontalContentAlignment = lblL62.HorizontalContentAlignment;
                    lblL64.FontSize = lblL2.FontSize; lblL64.Padding = new Thickness(2, 0, 2, 0);
                    Label lblL65 = new Label(); lblL65.Content = "E"; 
                    lblL65.Width = wpL6.Width; lblL65.BorderThickness = new Thickness(1, 0, 0, 1); lblL65.BorderBrush = Brushes.Gray; lblL65.HorizontalContentAlignment = lblL62.HorizontalContentAlignment;
                    lblL65.FontSize = lblL2.FontSize; lblL65.Padding = new Thickness(2, 3, 2, 3);
                    wpL6.Children.Add(lblL62); wpL6.Children.Add(lblL63); wpL6.Children.Add(lblL64); wpL6.Children.Add(lblL65);

                    // Column F, 210 wide, split into F1, F2 and F3.
                    WrapPanel wpL7 = new WrapPanel(); wpL7.Width = 210;
                    Label lblL72 = new Label(); lblL72.Content = "SALAIRES TRIMESTRIELS PLAFONNéS".ToUpper();
                    lblL72.Width = wpL7.Width; lblL72.BorderThickness = new Thickness(1, 1, 0, 0); lblL72.BorderBrush = Brushes.Gray; lblL72.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblL72.FontSize = lblL2.FontSize; lblL72.Padding = new Thickness(2, 2, 2, 0);
                    Label lblL73 = new Label(); lblL73.Content = "F"; 
                    lblL73.Width = wpL7.Width; lblL73.BorderThickness = new Thickness(1, 0, 0, 1); lblL73.BorderBrush = Brushes.Gray; lblL73.HorizontalContentAlignment = lblL72.HorizontalContentAlignment;
                    lblL73.FontSize = lblL2.FontSize;  lblL73.Padding = new Thickness(2, 0, 2, 0);
                    // Each F sub-column is 70 wide, so the three together match the 210 of column
                    // F.
                    Label lblL74 = new Label(); lblL74.Content = "C. COLLECTIVE"; 
                    lblL74.Width = 70; lblL74.BorderThickness = new Thickness(1, 0, 0, 0); lblL74.BorderBrush = Brushes.Gray; lblL74.HorizontalContentAlignment = lblL72.HorizontalContentAlignment;
                    lblL74.FontSize = lblL2.FontSize; lblL74.Padding = new Thickness(2, 2, 2, 0);
                    Label lblL75 = new Label(); lblL75.Content = "FNC. DETACHéS".ToUpper(); 
                    lblL75.Width = lblL74.Width; lblL75.BorderThickness = new Thickness(1, 0, 0, 0); lblL75.BorderBrush = Brushes.Gray; lblL75.HorizontalContentAlignment = lblL72.HorizontalContentAlignment;
                    lblL75.FontSize = lblL2.FontSize; lblL75.Padding = lblL74.Padding;
                    Label lblL76 = new Label(); lblL76.Content = "APPRENTIS";
                    lblL76.Width = lblL74.Width; lblL76.BorderThickness = new Thickness(1, 0, 0, 0); lblL76.BorderBrush = Brushes.Gray; lblL76.HorizontalContentAlignment = lblL72.HorizontalContentAlignment;
                    lblL76.FontSize = lblL2.FontSize; lblL76.Padding = lblL74.Padding;
                    Label lblL77 = new Label(); lblL77.Content = "F1"; 
                    lblL77.Width = lblL74.Width; lblL77.BorderThickness = new Thickness(1, 0, 0, 1); lblL77.BorderBrush = Brushes.Gray; lblL77.HorizontalContentAlignment = lblL72.HorizontalContentAlignment;
                    lblL77.FontSize = lblL2.FontSize; lblL77.Padding = new Thickness(0, 2, 0, 1);
                    Label lblL78 = new Label(); lblL78.Content = "F2"; 
                    lblL78.Width = lblL77.Width; lblL78.BorderThickness = new Thickness(1, 0, 0, 1); lblL78.BorderBrush = Brushes.Gray; lblL78.HorizontalContentAlignment = lblL72.HorizontalContentAlignment;
                    lblL78.FontSize = lblL2.FontSize; lblL78.Padding = lblL77.Padding;
                    Label lblL79 = new Label(); lblL79.Content = "F3"; 
                    lblL79.Width = lblL77.Width; lblL79.BorderThickness = new Thickness(1, 0, 0, 1); lblL79.BorderBrush = Brushes.Gray; lblL79.HorizontalContentAlignment = lblL72.HorizontalContentAlignment;
                    lblL79.FontSize = lblL2.FontSize; lblL79.Padding = lblL77.Padding;
                    wpL7.Children.Add(lblL72); wpL7.Children.Add(lblL73); wpL7.Children.Add(lblL74); wpL7.Children.Add(lblL75); wpL7.Children.Add(lblL76);
                    wpL7.Children.Add(lblL77); wpL7.Children.Add(lblL78); wpL7.Children.Add(lblL79);

                    // Column G, 135 wide, split into entry and exit dates.
                    WrapPanel wpL8 = new WrapPanel(); wpL8.Width = 135;
                    Label lblL82 = new Label(); lblL82.Content = "MOUVEMENT DE PERSONNEL".ToUpper();
                    lblL82.Width = wpL8.Width; lblL82.BorderThickness = new Thickness(1,1,1,0); lblL82.BorderBrush = Brushes.Gray; lblL82.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lblL82.FontSize = lblL2.FontSize; lblL82.Padding = new Thickness(0, 2, 0, 0);
                    Label lblL83 = new Label(); lblL83.Content = "G"; 
                    lblL83.Width = wpL8.Width; lblL83.BorderThickness = new Thickness(1, 0, 1, 1); lblL83.BorderBrush = Brushes.Gray; lblL83.HorizontalContentAlignment = lblL82.HorizontalContentAlignment;
                    lblL83.FontSize = lblL2.FontSize; lblL83.Padding = new Thickness(0);
                    // Entry and exit sub-columns are 67.5 each, together the 135 of column G.
                    Label lblL84 = new Label(); lblL84.Content = "DATE ENTRéE".ToUpper(); 
                    lblL84.Width = 67.5; lblL84.BorderThickness = new Thickness(1, 0, 0, 0); lblL84.BorderBrush = Brushes.Gray; lblL84.HorizontalContentAlignment = lblL82.HorizontalContentAlignment;
                    lblL84.FontSize = lblL2.FontSize; lblL84.Padding = new Thickness(0, 2, 0, 0);
                    Label lblL85 = new Label(); lblL85.Content = "DATE SORTIE";
                    lblL85.Width = lblL84.Width; lblL85.BorderThickness = new Thickness(1, 0, 1, 0); lblL85.BorderBrush = Brushes.Gray; lblL85.HorizontalContentAlignment = lblL82.HorizontalContentAlignment;
                    lblL85.FontSize = lblL2.FontSize; lblL85.Padding = lblL84.Padding;
                    Label lblL86 = new Label(); lblL86.Content = "(JJ MM AAAA)"; 
                    lblL86.Width = lblL84.Width; lblL86.BorderThickness = new Thickness(1, 0, 0, 1); lblL86.BorderBrush = Brushes.Gray; lblL86.HorizontalContentAlignment = lblL82.HorizontalContentAlignment;
                    lblL86.FontSize = lblL2.FontSize; lblL86.Padding = new Thickness(0, 2, 0, 1);
                    Label lblL87 = new Label(); lblL87.Content = "(JJ MM AAAA)"; 
                    lblL87.Width = lblL86.Width; lblL87.BorderThickness = new Thickness(1, 0, 1,1); lblL87.BorderBrush = Brushes.Gray; lblL87.HorizontalContentAlignment = lblL82.HorizontalContentAlignment;
                    lblL87.FontSize = lblL2.FontSize; lblL87.Padding = lblL86.Padding;
                    wpL8.Children.Add(lblL82); wpL8.Children.Add(lblL83); wpL8.Children.Add(lblL84); wpL8.Children.Add(lblL85); wpL8.Children.Add(lblL86); wpL8.Children.Add(lblL87);

                    // Adding the groups to one paragraph in this order places them left to right;
                    // data and total rows add their cells in the same order and with the same
                    // widths.
                    p1.Inlines.Add(wpL2); p1.Inlines.Add(wpL3); p1.Inlines.Add(wpL4); p1.Inlines.Add(wpL5); p1.Inlines.Add(wpL6);
                    p1.Inlines.Add(wpL7); p1.Inlines.Add(wpL8);

                    //Reports premiere ligne
                    string tmpRecValF = "", leFormat = "";
                    // Page sums, declared inside the page loop so they start at zero on each page;
                    // they feed the page totals row.
                    double tmpPageSalaire = 0, tmpPageCConv = 0, tmpPageCFD = 0, tmpPageAPP = 0, a = 0;
                    string recCategorie = "CC";

                    // Row 2 holds the totals brought forward: the grand totals as they stand
                    // before this page's employees are added, so page one shows '-' everywhere and
                    // page two shows page one's totals.
                    TableCell cell2 = new TableCell(); cell2.ColumnSpan = 21;
                    cell2.Padding = new Thickness(0);
                    Paragraph p2 = new Paragraph(); p2.Padding = new Thickness(0); p2.Margin = new Thickness(0); p2.FontWeight = FontWeights.DemiBold;
                    Label lblL12 = new Label(); lblL12.Width = lblL2.Width; lblL12.HorizontalContentAlignment = lblL2.HorizontalContentAlignment;
                    lblL12.Padding = new Thickness(3); lblL12.BorderThickness = new Thickness(1, 0, 0, 1); lblL12.BorderBrush = Brushes.Gray;lblL12.Content = "";
                    p2.Inlines.Add(lblL12);
                    Label lblL122 = new Label(); lblL122.Width = lblL22.Width;lblL122.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL122.Padding = new Thickness(3); lblL122.BorderThickness = new Thickness(1, 0, 0, 1); lblL122.BorderBrush = Brushes.Gray; lblL122.Content = "";
                    p2.Inlines.Add(lblL122);
                    Label lblL123 = new Label(); lblL123.Width = lblL32.Width;lblL123.HorizontalContentAlignment = lblL32.HorizontalContentAlignment;
                    lblL123.Padding = new Thickness(3); lblL123.BorderThickness = new Thickness(1, 0, 0, 1); lblL123.BorderBrush = Brushes.Gray; lblL123.Content = "";
                    p2.Inlines.Add(lblL123);
                    Label lblL124 = new Label(); lblL124.Width = lblL42.Width; lblL124.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL124.Padding = new Thickness(3); lblL124.BorderThickness = new Thickness(1, 0, 0, 1); lblL124.BorderBrush = Brushes.Gray; lblL124.Content = "Reports :";
                    p2.Inlines.Add(lblL124);
                    Label lblL125 = new Label(); lblL125.Width = lblL54.Width;lblL125.HorizontalContentAlignment = lblL54.HorizontalContentAlignment;
                    lblL125.Padding = new Thickness(3); lblL125.BorderThickness = new Thickness(1, 0, 0, 1); lblL125.BorderBrush = Brushes.Gray; lblL125.Content = "";
                    p2.Inlines.Add(lblL125);
                    Label lblL126 = new Label(); lblL126.Width = lblL55.Width;lblL126.HorizontalContentAlignment = lblL55.HorizontalContentAlignment;
                    lblL126.Padding = new Thickness(3); lblL126.BorderThickness = new Thickness(1, 0, 0, 1); lblL126.BorderBrush = Brushes.Gray; lblL126.Content = "";
                    p2.Inlines.Add(lblL126);
                    Label lblL127 = new Label(); lblL127.Width = lblL56.Width;lblL127.HorizontalContentAlignment = lblL56.HorizontalContentAlignment;
                    lblL127.Padding = new Thickness(3); lblL127.BorderThickness = new Thickness(1, 0, 0, 1); lblL127.BorderBrush = Brushes.Gray; lblL127.Content = "";
                    p2.Inlines.Add(lblL127);
                    Label lblL128 = new Label(); lblL128.Width = lblL62.Width;lblL128.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL128.Padding = new Thickness(3); lblL128.BorderThickness = new Thickness(1, 0, 0, 1); lblL128.BorderBrush = Brushes.Gray;
                    // The string returned by format is used as the numeric format string for
                    // ToString; amounts of zero or less print as '-'.
                    leFormat = format(totSal.ToString(), PDecimal); tmpRecValF = totSal > 0 ? totSal.ToString(leFormat) : "-";
                    lblL128.Content = tmpRecValF;
                    p2.Inlines.Add(lblL128);
                    Label lblL129 = new Label(); lblL129.Width = lblL74.Width; lblL129.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL129.Padding = new Thickness(3); lblL129.BorderThickness = new Thickness(1, 0, 0, 1); lblL129.BorderBrush = Brushes.Gray;
                    leFormat = format(totCC.ToString(), PDecimal); tmpRecValF = totCC > 0 ? totCC.ToString(leFormat) : "-";
                    lblL129.Content = tmpRecValF;
                    p2.Inlines.Add(lblL129);
                    Label lblL1210 = new Label(); lblL1210.Width = lblL75.Width;lblL1210.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL1210.Padding = new Thickness(3); lblL1210.BorderThickness = new Thickness(1, 0, 0, 1); lblL1210.BorderBrush = Brushes.Gray;
                    leFormat = format(totFD.ToString(), PDecimal); tmpRecValF = totFD > 0 ? totFD.ToString(leFormat) : "-";
                    lblL1210.Content = tmpRecValF;
                    p2.Inlines.Add(lblL1210);
                    Label lblL1211 = new Label(); lblL1211.Width = lblL76.Width;lblL1211.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL1211.Padding = new Thickness(3); lblL1211.BorderThickness = new Thickness(1, 0, 0, 1); lblL1211.BorderBrush = Brushes.Gray;
                    leFormat = format(totApp.ToString(), PDecimal); tmpRecValF = totApp > 0 ? totApp.ToString(leFormat) : "-";
                    lblL1211.Content = tmpRecValF;
                    p2.Inlines.Add(lblL1211);
                    Label lblL1212 = new Label(); lblL1212.Width = lblL84.Width; lblL1212.HorizontalContentAlignment = lblL84.HorizontalContentAlignment;
                    lblL1212.Padding = new Thickness(3); lblL1212.BorderThickness = new Thickness(1, 0, 0, 1); lblL1212.BorderBrush = Brushes.Gray; lblL1212.Content = "";
                    p2.Inlines.Add(lblL1212);
                    Label lblL1213 = new Label(); lblL1213.Width = lblL85.Width;lblL1213.HorizontalContentAlignment = lblL85.HorizontalContentAlignment;
                    lblL1213.Padding = new Thickness(3); lblL1213.BorderThickness = new Thickness(1, 0, 1, 1); lblL1213.BorderBrush = Brushes.Gray; lblL1213.Content = "";
                    p2.Inlines.Add(lblL1213);

                    cell2.Blocks.Add(p2);
                    theGroup1.Rows[2].Cells.Add(cell2);

                    // boucle employe
                    for (int i = 0; i <_modulo; i++)
                    {
                        // Stops at the first empty slot, which ends the last, shorter page; the
                        // two spare array slots make sure this slot exists when every employee has
                        // been printed.
                        if (tmpRecSec[i1] == null) { break; }
                        // Every second employee row gets a light green background; i counts rows
                        // within the page, so the banding restarts on each page.
                        if (i % 2 != 0) {  theGroup1.Rows[3 + i].Background = System.Windows.Media.Brushes.LightGreen; }
                        cell = new TableCell(); cell.ColumnSpan = 21; cell.Padding = new Thickness(0);
                        p = new Paragraph(); p.Padding = new Thickness(0); p.Margin = new Thickness(0);
                        Label lblL1 = new Label(); lblL1.Width = lblL2.Width; lblL1.HorizontalContentAlignment = lblL2.HorizontalContentAlignment; 
                        lblL1.Padding = new Thickness(3); lblL1.BorderThickness = new Thickness(1, 0, 0, 1); lblL1.BorderBrush = Brushes.Gray;
                        // The row number continues across pages because i1 is never reset; the
                        // first row of page two shows 45.
                        lblL1.Content = (i1 + 1).ToString();
                        p.Inlines.Add(lblL1);
                         // The matricule cell shows the _Secu value of the employee's last row,
                         // right-aligned.
                         Label lblL12a = new Label(); lblL12a.Width = lblL22.Width;lblL12a.HorizontalContentAlignment = HorizontalAlignment.Right;
                         lblL12a.Padding = new Thickness(3); lblL12a.BorderThickness = new Thickness(1, 0, 0, 1); lblL12a.BorderBrush = Brushes.Gray;lblL12a.Content = leCode[i1];
                         p.Inlines.Add(lblL12a);
                        Label lblL123a = new Label(); lblL123a.Width = lblL32.Width;lblL123a.HorizontalContentAlignment = lblL32.HorizontalContentAlignment;
                        lblL123a.Padding = new Thickness(3); lblL123a.BorderThickness = new Thickness(1, 0, 0, 1); lblL123a.BorderBrush = Brushes.Gray;
                        // The category is kept in recCategorie because it also decides the
                        // contribution buckets after the row is built.
                        recCategorie = lEMploi[i1]; lblL123a.Content= recCategorie;
                        p.Inlines.Add(lblL123a);
                        Label lblL124a = new Label(); lblL124a.Width = lblL42.Width;lblL124a.HorizontalContentAlignment = HorizontalAlignment.Left;
                        lblL124a.Padding = new Thickness(3); lblL124a.BorderThickness = new Thickness(1, 0, 0, 1); lblL124a.BorderBrush = Brushes.Gray;
                        lblL124a.Content = lePersonnel[i1];
                        p.Inlines.Add(lblL124a);
                        Label lblL125a = new Label(); lblL125a.Width = lblL54.Width;lblL125a.HorizontalContentAlignment = lblL54.HorizontalContentAlignment;
                        lblL125a.Padding = new Thickness(3); lblL125a.BorderThickness = new Thickness(1, 0, 0, 1); lblL125a.BorderBrush = Brushes.Gray;
                        // Day counts per month; a month the employee has no date in stays blank.
                        lblL125a.Content = recDate[i1];
                        p.Inlines.Add(lblL125a);
                        Label lblL126b = new Label(); lblL126b.Width = lblL55.Width;lblL126b.HorizontalContentAlignment = lblL55.HorizontalContentAlignment;
                        lblL126b.Padding = new Thickness(3); lblL126b.BorderThickness = new Thickness(1, 0, 0, 1); lblL126b.BorderBrush = Brushes.Gray;
                        lblL126b.Content = reportDate [i1];
                        p.Inlines.Add(lblL126b);
                        Label lblL127b = new Label(); lblL127b.Width = lblL56.Width; lblL127b.HorizontalContentAlignment = lblL56.HorizontalContentAlignment;
                        lblL127b.Padding = new Thickness(3); lblL127b.BorderThickness = new Thickness(1, 0, 0, 1); lblL127b.BorderBrush = Brushes.Gray;
                        lblL127b.Content = recReportDate[i1];
                        p.Inlines.Add(lblL127b);
                        Label lblL128b = new Label(); lblL128b.Width = lblL62.Width; lblL128b.HorizontalContentAlignment = HorizontalAlignment.Right;
                        lblL128b.Padding = new Thickness(3); lblL128b.BorderThickness = new Thickness(1, 0, 0, 1); lblL128b.BorderBrush = Brushes.Gray;
                        // Each amount is added to both the grand total and the page total before
                        // it is printed, so the carried-forward row at the bottom includes this
                        // page.
                        a= recSalaire[i1]; totSal += a; tmpPageSalaire += a; 
                        leFormat = format(a.ToString(), PDecimal); tmpRecValF = a > 0 ? a.ToString(leFormat) : "-";
                        lblL128b.Content = tmpRecValF;
                        p.Inlines.Add(lblL128b);
                        Label lblL129b = new Label(); lblL129b.Width = lblL74.Width; lblL129b.HorizontalContentAlignment = HorizontalAlignment.Right;
                        lblL129b.Padding = new Thickness(3); lblL129b.BorderThickness = new Thickness(1, 0, 0, 1); lblL129b.BorderBrush = Brushes.Gray;
                        a = recCConv[i1]; totCC += a; tmpPageCConv += a;
                         leFormat = format(a.ToString(), PDecimal); tmpRecValF = a > 0 ? a.ToString(leFormat) : "-";
                        lblL129b.Content = tmpRecValF;
                        p.Inlines.Add(lblL129b);
                        Label lblL1210b = new Label(); lblL1210b.Width = lblL75.Width;lblL1210b.HorizontalContentAlignment = HorizontalAlignment.Right;
                        lblL1210b.Padding = new Thickness(3); lblL1210b.BorderThickness = new Thickness(1, 0, 0, 1); lblL1210b.BorderBrush = Brushes.Gray;
                        a = recFD[i1]; totFD += a; tmpPageCFD += a;
                        leFormat = format(a.ToString(), PDecimal); tmpRecValF = a > 0 ? a.ToString(leFormat) : "-";
                        lblL1210b.Content = tmpRecValF;
                        p.Inlines.Add(lblL1210b);
                        Label lblL1211b = new Label(); lblL1211b.Width = lblL76.Width;lblL1211b.HorizontalContentAlignment = HorizontalAlignment.Right;
                        lblL1211b.Padding = new Thickness(3); lblL1211b.BorderThickness = new Thickness(1, 0, 0, 1); lblL1211b.BorderBrush = Brushes.Gray;
                        a = recApp[i1]; totApp += a; tmpPageAPP += a;
                        leFormat = format(a.ToString(), PDecimal); tmpRecValF = a>0 ? a.ToString(leFormat) : "-";
                        lblL1211b.Content = tmpRecValF;
                        p.Inlines.Add(lblL1211b);
                        Label lblL1212b = new Label(); lblL1212b.Width = lblL84.Width; lblL1212b.HorizontalContentAlignment = lblL84.HorizontalContentAlignment;
                        lblL1212b.Padding = new Thickness(3); lblL1212b.BorderThickness = new Thickness(1, 0, 0, 1); lblL1212b.BorderBrush = Brushes.Gray; lblL1212b.Content = dtEntree[i1];
                        p.Inlines.Add(lblL1212b);
                        Label lblL1213b = new Label(); lblL1213b.Width = lblL85.Width;lblL1213b.HorizontalContentAlignment = lblL85.HorizontalContentAlignment;
                        lblL1213b.Padding = new Thickness(3); lblL1213b.BorderThickness = new Thickness(1, 0, 1, 1); lblL1213b.BorderBrush = Brushes.Gray; lblL1213b.Content = dtSortie[i1];
                        p.Inlines.Add(lblL1213b);

                        // The cell is added to row 3 + i, so the first employee of each page sits
                        // in row 3 just under the brought-forward row.
                        cell.Blocks.Add(p);
                        theGroup1.Rows[3 + i].Cells.Add(cell);
                        // Contribution buckets by category: the NomSecu1 + NomSecu2 sum and the
                        // NomSecuP1 sum of a CC employee go to cotCCSec and cotCCP, those of an FD
                        // employee to cotFDSec and cotFDP, and those of an AA employee to
                        // cotAppSec and cotAppP. Since every category is one of these three, each
                        // employee lands in exactly one pair.
                        cotCCSec += (recCategorie == "CC") ? recCConvP[i1] : 0; cotCCP += (recCategorie == "CC") ? recSalP[i1] : 0;
                        cotFDSec += (recCategorie == "FD") ? recCConvP[i1] : 0; cotFDP += (recCategorie == "FD") ? recSalP[i1] : 0;
                        cotAppSec += (recCategorie == "AA") ? recCConvP[i1] : 0; cotAppP += (recCategorie == "AA") ? recSalP[i1] : 0;
                        // NomSecuP2 sums go to cotANPE whatever the category, and the paid share
                        // of all contributions goes to dejaPaye.
                        cotANPE += recFDP[i1];
                        dejaPaye += recPaye[i1];
                        // i1 moves to the next stored employee and compile counts one fewer left,
                        // which is what ends the page loop.
                        i1 += 1; compile -= 1;
                    }

                    //ligne 3
                    cell = new TableCell(); cell.ColumnSpan = 21; cell.Padding = new Thickness(0);
                    // Row 47: a blank span over every column up to APPRENTIS, then the page-total
                    // caption across the two date columns.
                    p = new Paragraph(); p.Padding = new Thickness(0); p.Margin = new Thickness(0);
                    // The width is the sum of the column widths, so the caption that follows lines
                    // up exactly over the date columns.
                    Label lblL13 = new Label(); lblL13.Width = lblL2.Width + lblL22.Width + lblL32.Width + lblL42.Width+lblL54.Width+ lblL55.Width+ lblL56.Width+lblL62.Width + lblL74.Width + lblL75.Width + lblL76.Width; lblL13.HorizontalContentAlignment = lblL2.HorizontalContentAlignment;
                    lblL13.Padding = new Thickness(3); lblL13.BorderThickness = new Thickness(1, 0, 0, 1); lblL13.BorderBrush = Brushes.Gray; lblL13.Content = "";
                    p.Inlines.Add(lblL13);
                    Label lblL1213c = new Label(); lblL1213c.Width = lblL84.Width+ lblL85.Width; lblL1213c.HorizontalContentAlignment = lblL85.HorizontalContentAlignment;
                    lblL1213c.Padding = new Thickness(3); lblL1213c.BorderThickness = new Thickness(1, 0, 1, 1); lblL1213c.BorderBrush = Brushes.Gray; 
                    lblL1213c.Content = "TOTAL PAGE (F1+F2+F3)"; lblL1213c.FontWeight = FontWeights.DemiBold;
                    p.Inlines.Add(lblL1213c);
                    cell.Blocks.Add(p);
                    theGroup1.Rows[recDSalDec+1].Cells.Add(cell);
                    // Ligne 4
                    cell = new TableCell(); cell.ColumnSpan = 21; cell.Padding = new Thickness(0);
                    // Row 48: this page's sums under columns E, F1, F2 and F3, preceded by a
                    // caption as wide as columns N° to MOIS 3.
                    p = new Paragraph(); p.Padding = new Thickness(0); p.Margin = new Thickness(0);
                    lblL13 = new Label(); lblL13.Width = lblL2.Width + lblL22.Width + lblL32.Width + lblL42.Width + lblL54.Width + lblL55.Width + lblL56.Width; lblL13.HorizontalContentAlignment = lblL2.HorizontalContentAlignment;
                    lblL13.Padding = new Thickness(3); lblL13.BorderThickness = new Thickness(1, 0, 0, 0); lblL13.BorderBrush = Brushes.Gray; lblL13.Content = "TOTAUX PAGE : ";
                    p.Inlines.Add(lblL13);
                    Label lblL128c = new Label(); lblL128c.Width = lblL62.Width; lblL128c.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL128c.Padding = new Thickness(3); lblL128c.BorderThickness = new Thickness(1, 0, 0, 1); lblL128c.BorderBrush = Brushes.Gray;
                     leFormat = format(tmpPageSalaire.ToString(), PDecimal); tmpRecValF = tmpPageSalaire > 0 ? tmpPageSalaire.ToString(leFormat) : "-";
                    lblL128c.Content = tmpRecValF; p.Inlines.Add(lblL128c);
                    Label lblL129c = new Label(); lblL129c.Width = lblL74.Width; lblL129c.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL129c.Padding = new Thickness(3); lblL129c.BorderThickness = new Thickness(1, 0, 0, 1); lblL129c.BorderBrush = Brushes.Gray;
                     leFormat = format(tmpPageCConv.ToString(), PDecimal); tmpRecValF = tmpPageCConv > 0 ? tmpPageCConv.ToString(leFormat) : "-";
                    lblL129c.Content = tmpRecValF; p.Inlines.Add(lblL129c);
                    Label lblL1210c = new Label(); lblL1210c.Width = lblL75.Width;lblL1210c.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL1210c.Padding = new Thickness(3); lblL1210c.BorderThickness = new Thickness(1, 0, 0, 1); lblL1210c.BorderBrush = Brushes.Gray;
                     leFormat = format(tmpPageCFD.ToString(), PDecimal); tmpRecValF = tmpPageCFD > 0 ? tmpPageCFD.ToString(leFormat) : "-";
                    lblL1210c.Content = tmpRecValF; p.Inlines.Add(lblL1210c);
                    Label lblL1211c = new Label(); lblL1211c.Width = lblL76.Width;lblL1211c.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL1211c.Padding = new Thickness(3); lblL1211c.BorderThickness = new Thickness(1, 0, 0, 1); lblL1211c.BorderBrush = Brushes.Gray;
                    leFormat = format(tmpPageAPP.ToString(), PDecimal); tmpRecValF = tmpPageAPP > 0 ? tmpPageAPP.ToString(leFormat) : "-";
                    lblL1211c.Content = tmpRecValF; p.Inlines.Add(lblL1211c);
                    Label lblL1212c = new Label(); lblL1212c.Width = lblL84.Width+ lblL85.Width; lblL1212c.HorizontalContentAlignment = lblL85.HorizontalContentAlignment;
                    lblL1212c.Padding = new Thickness(3); lblL1212c.BorderThickness = new Thickness(1, 0, 1, 1); lblL1212c.BorderBrush = Brushes.Gray;
                    // The bold last cell adds the page's F1, F2 and F3 sums; gross salary is left
                    // out, and unlike the other cells there is no '-' for a zero total.
                    leFormat = format((tmpPageCConv + tmpPageCFD +tmpPageAPP).ToString(), PDecimal);
                    tmpRecValF = (tmpPageCConv + tmpPageCFD+ tmpPageAPP).ToString(leFormat);
                    lblL1212c.Content = tmpRecValF; lblL1212c.FontWeight = FontWeights.DemiBold;
                    p.Inlines.Add(lblL1212c);
                    cell.Blocks.Add(p);
                    theGroup1.Rows[recDSalDec + 2].Cells.Add(cell);

                    // Ligne 5
                    cell = new TableCell(); cell.ColumnSpan = 21; cell.Padding = new Thickness(0);
                    // Row 49: grand totals including this page; the next page's brought-forward
                    // row shows the same figures.
                    p = new Paragraph(); p.Padding = new Thickness(0); p.Margin = new Thickness(0);
                    lblL13 = new Label(); lblL13.Width = lblL2.Width + lblL22.Width + lblL32.Width + lblL42.Width + lblL54.Width + lblL55.Width + lblL56.Width; lblL13.HorizontalContentAlignment = lblL2.HorizontalContentAlignment;
                    lblL13.Padding = new Thickness(3); lblL13.BorderThickness = new Thickness(1, 0, 0, 1); lblL13.BorderBrush = Brushes.Gray; lblL13.Content = "TOTAUX A REPORTER : ";
                    p.Inlines.Add(lblL13);
                    Label lblL128d = new Label(); lblL128d.Width = lblL62.Width; lblL128d.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL128d.Padding = new Thickness(3); lblL128d.BorderThickness = new Thickness(1, 0, 0, 1); lblL128d.BorderBrush = Brushes.Gray; 
                     leFormat = format(totSal.ToString(), PDecimal); tmpRecValF = totSal > 0 ? totSal.ToString(leFormat) : "-";
                    lblL128d.Content = tmpRecValF; p.Inlines.Add(lblL128d);
                    Label lblL129d = new Label(); lblL129d.Width = lblL74.Width; lblL129d.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL129d.Padding = new Thickness(3); lblL129d.BorderThickness = new Thickness(1, 0, 0, 1); lblL129d.BorderBrush = Brushes.Gray;
                     leFormat = format(totCC.ToString(), PDecimal); tmpRecValF = totCC > 0 ? totCC.ToString(leFormat) : "-";
                    lblL129d.Content = tmpRecValF; p.Inlines.Add(lblL129d);
                    Label lblL1210d = new Label(); lblL1210d.Width = lblL75.Width;lblL1210d.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL1210d.Padding = new Thickness(3); lblL1210d.BorderThickness = new Thickness(1, 0, 0, 1); lblL1210d.BorderBrush = Brushes.Gray;
                     leFormat = format(totFD.ToString(), PDecimal); tmpRecValF = totFD > 0 ? totFD.ToString(leFormat) : "-";
                    lblL1210d.Content = tmpRecValF; p.Inlines.Add(lblL1210d);
                    Label lblL1211d = new Label(); lblL1211d.Width = lblL76.Width;lblL1211d.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblL1211d.Padding = new Thickness(3); lblL1211d.BorderThickness = new Thickness(1, 0, 0, 1); lblL1211d.BorderBrush = Brushes.Gray;
                     leFormat = format(totApp.ToString(), PDecimal); tmpRecValF = totApp > 0 ? totApp.ToString(leFormat) : "-";
                    lblL1211d.Content = tmpRecValF; p.Inlines.Add(lblL1211d);
                    Label lblL1212d = new Label(); lblL1212d.Width = lblL84.Width+ lblL85.Width; lblL1212d.HorizontalContentAlignment = lblL85.HorizontalContentAlignment;
                    lblL1212d.Padding = new Thickness(3); lblL1212d.BorderThickness = new Thickness(1, 0, 1, 1); lblL1212d.BorderBrush = Brushes.Gray;
                     // Sum of the three capped bases for all pages so far; the summary's F4 box
                     // repeats it on the last page.
                     leFormat = format((totCC + totFD + totApp).ToString(), PDecimal); tmpRecValF = (totCC + totFD + totApp).ToString(leFormat);
                    lblL1212d.Content = tmpRecValF; lblL1212d.FontWeight = FontWeights.DemiBold;
                    p.Inlines.Add(lblL1212d);
                    cell.Blocks.Add(p);
                    theGroup1.Rows[recDSalDec + 3].Cells.Add(cell);

                    // Ligne 6 -Signatures
                    cell = new TableCell(); cell.ColumnSpan = 21; cell.Padding = new Thickness(0);
                    // Row 50: a blank StackPanel pushes the logo image across to sit under the
                    // exit date column.
                    p = new Paragraph(); p.Padding = new Thickness(0, 2, 5, 0);

                    // Sum of every column width except the exit date column, minus 5, so the image
                    // placed after it lands in that last column.
                    StackPanel pnl1 = new StackPanel(); pnl1.Width = lblL2.Width + lblL22.Width + lblL32.Width + lblL42.Width + lblL54.Width +
                        lblL55.Width + lblL56.Width + lblL62.Width + lblL74.Width + lblL75.Width + lblL76.Width + lblL84.Width-5;

                    // Uses the Source of the form's imgLogoImpression image, so the logo printed
                    // is whatever that control currently shows.
                    Image img = new Image(); img.Height = 19; img.Width = lblL85.Width; img.Source = imgLogoImpression.Source;
                    p.Inlines.Add(pnl1); p.Inlines.Add(img);
                    cell.Blocks.Add(p);
                    theGroup1.Rows[recDSalDec+4].Cells.Add(cell);

                    // Only on the last page: pageEnCours counts iterations and pageTotale equals
                    // the number of pages, so the summary table is added exactly once, after the
                    // last page's table.
                    if (pageEnCours == pageTotale)
                    {
                        // The summary is a separate Table of 10 rows; only rows 0 to 3 receive
                        // content.
                        Table table1 = new Table(); table1.BorderBrush = Brushes.Transparent; table1.BorderThickness = new Thickness(1);
                        table1.Margin = new Thickness(5, 800, 15, 300); table1.CellSpacing = 0;
                        rstdoc.Blocks.Add(table1);
                        int maxRow1 = 10;
                        for (int a1 = 0; a1 < 21; a1++) { table1.Columns.Add(new TableColumn()); }

                        TableRowGroup theGroup11 = new TableRowGroup(); ; table1.RowGroups.Add(theGroup11); // New Group
                        for (int a2 = 0; a2 < maxRow1; a2++) { theGroup11.Rows.Add(new TableRow()); } // addrow

                        //Entete --------------------------------
                        TableCell cell11 = new TableCell();
                        cell11.ColumnSpan = 21; cell11.Padding = new Thickness(0);
                        Paragraph p11 = new Paragraph(); p11.Padding = new Thickness(0);
                        // The width is the sum of all column widths, so the summary header spans
                        // the same width as the employee table.
                        StackPanel pnl11 = new StackPanel(); pnl11.Width = lblL2.Width + lblL22.Width + lblL32.Width + lblL42.Width + lblL54.Width +
                        lblL55.Width + lblL56.Width + lblL62.Width + lblL74.Width + lblL75.Width + lblL76.Width + lblL84.Width + lblL85.Width;
                        Label lblL1110 = new Label(); lblL1110.Content = "DECLARATION TRIMESTRIELLE DE SALAIRES"; lblL1110.FontSize = 12; lblL1110.Padding = new Thickness(2, 20, 2, 0);
                        lblL1110.Foreground = Brushes.Green;
                        // Quarter and year are read back from the right-hand header labels, so
                        // they match what the pages show.
                        Label lblL112 = new Label(); lblL112.Content = "NUMéRO EMPLOYEUR : ".ToUpper() + cnss + " | TRIMESTRE : " + lbl14.Content +" | ANNéE : ".ToUpper()+ lbl15.Content;
                        lblL112.FontSize = 8; lblL112.Padding = new Thickness(2); lblL112.Foreground = Brushes.OrangeRed;
                        pnl11.Children.Add(lblL1110); pnl11.Children.Add(lblL112);
                        p11.Inlines.Add(pnl11); cell11.Blocks.Add(p11);
                        theGroup11.Rows[0].Cells.Add(cell11);

                        //Zone Salaire
                        cell11 = new TableCell(); cell11.ColumnSpan = 21; cell11.Padding = new Thickness(0);
                        // Row 1 of the summary: four 75-wide boxes for F1, F2, F3 and F4, then the
                        // CNSS contribution block, the ANPE block and the total due.
                        p11 = new Paragraph(); 
                        p11.FontSize = 8;
                        WrapPanel wpL111 = new WrapPanel(); wpL111.Width = 75;
                        Label lblL112a  = new Label();lblL112a.Width = wpL111.Width;
                        lblL112a.Content = "SALAIRES"; lblL112a.BorderBrush= Brushes.Gray; lblL112a.BorderThickness = new Thickness(1, 1, 0, 0); lblL112a.Padding = new Thickness(2,2,2,0);
                        lblL112a.HorizontalContentAlignment = HorizontalAlignment.Center;
                        Label lblL113b  = new Label();lblL113b.Width = wpL111.Width;
                        lblL113b.Content= "CONV. COLLECTIVE"; lblL113b.BorderBrush= Brushes.Gray; lblL113b.BorderThickness = new Thickness(1, 0, 0, 0); lblL113b.Padding = new Thickness(2,0,2,2);
                        lblL113b.HorizontalContentAlignment = lblL112a.HorizontalContentAlignment;
                        Label lblL113bb = new Label(); lblL113bb.Width = wpL111.Width;
                        lblL113bb.Content = "F1"; lblL113bb.BorderBrush = Brushes.Gray; lblL113bb.BorderThickness = new Thickness(1,1,0,0); lblL113bb.Padding = new Thickness(0);
                        lblL113bb.HorizontalContentAlignment = lblL112a.HorizontalContentAlignment;
                        Label lblL113c = new Label();  lblL113c.Width = wpL111.Width;
                        // F1 is the grand total of C. COLLECTIVE bases over all pages; here a zero
                        // is formatted rather than replaced by '-'.
                        leFormat = format(totCC.ToString(), PDecimal);  tmpRecValF = totCC.ToString(leFormat); lblL113c.Content = tmpRecValF;
                        lblL113c.BorderBrush = Brushes.Gray; lblL113c.BorderThickness = new Thickness(1, 1, 0, 1); lblL113c.Padding = new Thickness(2,5,2,5);
                        lblL113c.HorizontalContentAlignment = lblL112a.HorizontalContentAlignment;
                        wpL111.Children.Add(lblL112a); wpL111.Children.Add(lblL113b); wpL111.Children.Add(lblL113bb);wpL111.Children.Add(lblL113c);
                        p11.Inlines.Add(wpL111);

                        WrapPanel wpL112 = new WrapPanel(); wpL112.Width = 75;
                        Label lblL114a = new Label(); lblL114a.Width = wpL112.Width;
                        lblL114a.Content = "FONCTIONNAIRES"; lblL114a.BorderBrush = Brushes.Gray; lblL114a.BorderThickness = new Thickness(1, 1, 0, 0); lblL114a.Padding = new Thickness(2,2,2,0);
                        lblL114a.HorizontalContentAlignment = HorizontalAlignment.Center;
                        Label lblL115a = new Label(); lblL115a.Width = wpL112.Width;
                        lblL115a.Content = "DETACHéS".ToUpper(); lblL115a.BorderBrush = Brushes.Gray; lblL115a.BorderThickness = new Thickness(1, 0, 0, 0); lblL115a.Padding = new Thickness(2,0,2,2);
                        lblL115a.HorizontalContentAlignment = lblL114a.HorizontalContentAlignment;
                        Label lblL115b = new Label(); lblL115b.Width = wpL112.Width;
                        lblL115b.Content="F2"; lblL115b.BorderBrush = Brushes.Gray; lblL115b.BorderThickness = new Thickness(1, 1, 0, 0); lblL115b.Padding = new Thickness(0);
                        lblL115b.HorizontalContentAlignment = lblL114a.HorizontalContentAlignment;
                        Label lblL115c = new Label(); lblL115c.Width = wpL112.Width;
                        // F2 is the grand total of the Base 3 figures printed under FNC. DETACHÉS.
                        leFormat = format(totFD.ToString(), PDecimal);  tmpRecValF = totFD.ToString(leFormat); lblL115c.Content = tmpRecValF;
                        lblL115c.BorderBrush = Brushes.Gray; lblL115c.BorderThickness = new Thickness(1, 1, 0, 1); lblL115c.Padding = new Thickness(2,5,2,5);
                        lblL115c.HorizontalContentAlignment = lblL114a.HorizontalContentAlignment;
                        wpL112.Children.Add(lblL114a); wpL112.Children.Add(lblL115a); wpL112.Children.Add(lblL115b); wpL112.Children.Add(lblL115c);
                        p11.Inlines.Add(wpL112);

                        WrapPanel wpL113 = new WrapPanel(); wpL113.Width = 75;
                        Label lblL116a = new Label(); lblL116a.Width = wpL113.Width;
                        lblL116a.Content = "SALAIRES"; lblL116a.BorderBrush = Brushes.Gray; lblL116a.BorderThickness = new Thickness(1, 1, 0, 0); lblL116a.Padding = new Thickness(2,2,2,0);
                        lblL116a.HorizontalContentAlignment = HorizontalAlignment.Center;
                        Label lblL117a = new Label(); lblL117a.Width = wpL113.Width;
                        lblL117a.Content = "APPRENTIS";  lblL117a.BorderBrush = Brushes.Gray; lblL117a.BorderThickness = new Thickness(1, 0, 0, 0); lblL117a.Padding = new Thickness(2,0,2,2);
                        lblL117a.HorizontalContentAlignment = lblL116a.HorizontalContentAlignment;
                        Label lblL117b = new Label(); lblL117b.Width = wpL113.Width;
                        lblL117b.Content = "F3";  lblL117b.BorderBrush = Brushes.Gray; lblL117b.BorderThickness = new Thickness(1, 1, 0, 0); lblL117b.Padding = new Thickness(0);
                        lblL117b.HorizontalContentAlignment = lblL116a.HorizontalContentAlignment;
                        Label lblL117c = new Label(); lblL117c.Width = wpL113.Width;
                        // F3 is the grand total of the Base 2 figures printed under APPRENTIS.
                        leFormat = format(totApp.ToString(), PDecimal);  tmpRecValF = totApp.ToString(leFormat); lblL117c.Content = tmpRecValF;
                        lblL117c.BorderBrush = Brushes.Gray; lblL117c.BorderThickness = new Thickness(1,1,0,1);
                        lblL117c.Padding = new Thickness(2,5,2,5); lblL117c.HorizontalContentAlignment = lblL116a.HorizontalContentAlignment;
                        wpL113.Children.Add(lblL116a); wpL113.Children.Add(lblL117a); wpL113.Children.Add(lblL117b); wpL113.Children.Add(lblL117c);
                        p11.Inlines.Add(wpL113);

                        WrapPanel wpL114 = new WrapPanel(); wpL114.Width = 75;
                        Label lblL118a = new Label(); lblL118a.Width = wpL114.Width;
                        lblL118a.Content = "ENSEMBLE"; lblL118a.BorderBrush = Brushes.Gray; lblL118a.BorderThickness = new Thickness(1, 1, 0, 0); lblL118a.Padding = new Thickness(2,2,2,0);
                        lblL118a.HorizontalContentAlignment = HorizontalAlignment.Center;
                        Label lblL119a = new Label(); lblL119a.Width = wpL114.Width;
                        lblL119a.Content = "PERSONNEL";  lblL119a.BorderBrush = Brushes.Gray; lblL119a.BorderThickness = new Thickness(1, 0, 0, 0); lblL119a.Padding = new Thickness(2,0,2,2);
                        lblL119a.HorizontalContentAlignment = lblL118a.HorizontalContentAlignment;
                        Label lblL119b = new Label(); lblL119b.Width = wpL114.Width;
                        lblL119b.Content = "F4 = F1 + F2 + F3"; lblL119b.BorderBrush = Brushes.Gray; lblL119b.BorderThickness = new Thickness(1, 1, 0, 0); lblL119b.Padding = new Thickness(0);
                        lblL119b.HorizontalContentAlignment = lblL118a.HorizontalContentAlignment;
                        Label lblL119c = new Label(); lblL119c.Width = wpL114.Width;
                        // F4 is F1 + F2 + F3; for example 500000, 200000 and 50000 give 750000.
                        leFormat = format((totCC + totFD + totApp).ToString(), PDecimal);  tmpRecValF = (totCC + totFD + totApp).ToString(leFormat); lblL119c.Content = tmpRecValF;
                        lblL119c.BorderBrush = Brushes.Gray; lblL119c.BorderThickness = new Thickness(1, 1, 0, 1); lblL119c.Padding = new Thickness(2,5,2,5);
                        lblL119c.HorizontalContentAlignment = lblL118a.HorizontalContentAlignment;
                        wpL114.Children.Add(lblL118a); wpL114.Children.Add(lblL119a); wpL114.Children.Add(lblL119b); wpL114.Children.Add(lblL119c);
                        p11.Inlines.Add(wpL114);

                        // A 300-wide WrapPanel with 75-wide cells: the two full-width titles take
                        // one line each, then the four captions fill one line and the four amounts
                        // the next, which is why all captions are added before any amount.
                        WrapPanel wpL115 = new WrapPanel(); wpL115.Width = 300;
                        Label lblL120a = new Label(); lblL120a.Width = wpL115.Width;
                        lblL120a.Content = "COTISATIONS"; lblL120a.BorderBrush = Brushes.Gray; lblL120a.BorderThickness = new Thickness(1, 1, 0, 0); lblL120a.Padding = new Thickness(2,2,2,0);
                        lblL120a.HorizontalContentAlignment = HorizontalAlignment.Center;
                        Label lblL120a1 = new Label(); lblL120a1.Width = wpL115.Width;
                        lblL120a1.Content = "CNSS";  lblL120a1.BorderBrush = Brushes.Gray; lblL120a1.BorderThickness = new Thickness(1, 0, 0, 0); lblL120a1.Padding = new Thickness(2,0,2,2);
                        lblL120a1.HorizontalContentAlignment = lblL120a.HorizontalContentAlignment;
                        Label lblL120b = new Label(); lblL120b.Width = 75;
                        // The rate only appears in the caption text; the amount printed is the sum
                        // of the employees' own contribution columns, not F1 multiplied by tauxCC.
                        lblL120b.Content = "CC = F1 x "+ tauxCC +" %"; lblL120b.BorderBrush = Brushes.Gray; lblL120b.BorderThickness = new Thickness(1, 1, 0, 0); lblL120b.Padding = new Thickness(0);
                        lblL120b.HorizontalContentAlignment = lblL120a.HorizontalContentAlignment;
                        Label lblL120c = new Label(); lblL120c.Width = lblL120b.Width;
                        // CC is cotCCSec + cotCCP, the two contribution sums collected from CC
                        // employees.
                        leFormat = format((cotCCSec + cotCCP).ToString(), PDecimal);  tmpRecValF = (cotCCSec + cotCCP).ToString(leFormat); lblL120c.Content = tmpRecValF;
                        lblL120c.BorderBrush = Brushes.Gray; lblL120c.BorderThickness = new Thickness(1, 1, 0, 1); lblL120c.Padding = new Thickness(2,5,2,5);
                        lblL120c.HorizontalContentAlignment = lblL120a.HorizontalContentAlignment;

                        Label lblL120d = new Label(); lblL120d.Width = lblL120b.Width;
                        lblL120d.Content = "CFD = F2 x "+ tauxFD+" %"; lblL120d.BorderBrush = Brushes.Gray; lblL120d.BorderThickness = new Thickness(1, 1, 0, 0); lblL120d.Padding = new Thickness(0);
                        lblL120d.HorizontalContentAlignment = lblL120a.HorizontalContentAlignment;
                        Label lblL120e = new Label(); lblL120e.Width = lblL120d.Width;
                        leFormat = format((cotFDSec + cotFDP).ToString(), PDecimal);  tmpRecValF = (cotFDSec + cotFDP).ToString(leFormat); lblL120e.Content = tmpRecValF;
                        lblL120e.BorderBrush = Brushes.Gray; lblL120e.BorderThickness = new Thickness(1, 1, 0, 1); lblL120e.Padding = new Thickness(2,5,2,5);
                        lblL120e.HorizontalContentAlignment = lblL120a.HorizontalContentAlignment;
                        Label lblL120f = new Label(); lblL120f.Width = lblL120b.Width;
                        lblL120f.Content = "CA = F3 x "+ tauxAPP +" %"; lblL120f.BorderBrush = Brushes.Gray; lblL120f.BorderThickness = new Thickness(1, 1, 0, 0); lblL120f.Padding = new Thickness(0);
                        lblL120f.HorizontalContentAlignment = lblL120a.HorizontalContentAlignment;
                        Label lblL120g = new Label(); lblL120g.Width = lblL120f.Width;
                        leFormat = format((cotAppSec + cotAppP).ToString(), PDecimal);  tmpRecValF = (cotAppSec + cotAppP).ToString(leFormat); lblL120g.Content = tmpRecValF;
                        lblL120g.BorderBrush = Brushes.Gray; lblL120g.BorderThickness = new Thickness(1, 1, 0, 1); lblL120g.Padding = new Thickness(2,5,2,5);
                        lblL120g.HorizontalContentAlignment = lblL120a.HorizontalContentAlignment;
                        Label lblL120h = new Label(); lblL120h.Width = lblL120b.Width;
                        lblL120h.Content = "T1 = CC + CFD + CA"; lblL120h.BorderBrush = Brushes.Gray; lblL120h.BorderThickness = new Thickness(1, 1, 0, 0); lblL120h.Padding = new Thickness(0);
                        lblL120h.HorizontalContentAlignment = lblL120a.HorizontalContentAlignment;
                        Label lblL120i = new Label(); lblL120i.Width = lblL120h.Width;
                        // T1 adds all six category buckets; for example CC 30000, CFD 10000 and CA
                        // 5000 give 45000.
                        double totT1 = cotCCSec + cotCCP + cotFDSec + cotFDP + cotAppSec + cotAppP;
                        leFormat = format(totT1.ToString(), PDecimal);  tmpRecValF = totT1.ToString(leFormat); lblL120i.Content = tmpRecValF;
                        lblL120i.BorderBrush = Brushes.Gray; lblL120i.BorderThickness = new Thickness(1, 1, 0, 1); lblL120i.Padding = new Thickness(2,5,2,5);
                        lblL120i.HorizontalContentAlignment = lblL120a.HorizontalContentAlignment;

                        wpL115.Children.Add(lblL120a); wpL115.Children.Add(lblL120a1);wpL115.Children.Add(lblL120b); wpL115.Children.Add(lblL120d); wpL115.Children.Add(lblL120f); 
                        // Caption order CC, CFD, CA, T1 matches the amount order below them, so
                        // each amount sits under its own caption.
                        wpL115.Children.Add(lblL120h);wpL115.Children.Add(lblL120c); wpL115.Children.Add(lblL120e); wpL115.Children.Add(lblL120g);wpL115.Children.Add(lblL120i);
                        p11.Inlines.Add(wpL115);

                        WrapPanel wpL116 = new WrapPanel(); wpL116.Width = 75;
                        Label lblL121a = new Label(); lblL121a.Width = wpL116.Width;
                        lblL121a.Content = "COTISATIONS"; lblL121a.BorderBrush = Brushes.Gray; lblL121a.BorderThickness = new Thickness(1, 1, 0, 0); lblL121a.Padding = new Thickness(2,2,2,0);
                        lblL121a.HorizontalContentAlignment = HorizontalAlignment.Center;
                        Label lblL121a1 = new Label(); lblL121a1.Width = wpL116.Width;
                        lblL121a1.Content = "ANPE";  lblL121a1.BorderBrush = Brushes.Gray; lblL121a1.BorderThickness = new Thickness(1, 0, 0, 0); lblL121a1.Padding = new Thickness(2,0,2,2);
                        lblL121a1.HorizontalContentAlignment = lblL121a.HorizontalContentAlignment;
                        Label lblL121b = new Label(); lblL121b.Width = wpL116.Width;
                        // As with CNSS, the amount shown for T2 is cotANPE, the summed NomSecuP2
                        // contributions, not F4 multiplied by tauxANPE.
                        lblL121b.Content = "T2 = F4 x "+tauxANPE +" %"; lblL121b.BorderBrush = Brushes.Gray; lblL121b.BorderThickness = new Thickness(1, 1, 0, 0); lblL121b.Padding = new Thickness(0);
                        lblL121b.HorizontalContentAlignment = lblL121a.HorizontalContentAlignment;
                        Label lblL121c = new Label(); lblL121c.Width = wpL116.Width;
                        leFormat = format(cotANPE.ToString(), PDecimal);  tmpRecValF = cotANPE.ToString(leFormat); lblL121c.Content = tmpRecValF;
                        lblL121c.BorderBrush = Brushes.Gray; lblL121c.BorderThickness = new Thickness(1, 1, 0, 1); lblL121c.Padding = new Thickness(2,5,2,5);
                        lblL121c.HorizontalContentAlignment = lblL121a.HorizontalContentAlignment;
                        wpL116.Children.Add(lblL121a); wpL116.Children.Add(lblL121a1); wpL116.Children.Add(lblL121b); wpL116.Children.Add(lblL121c);
                        p11.Inlines.Add(wpL116);

                        WrapPanel wpL117 = new WrapPanel(); wpL117.Width = 85;
                        Label lblL123a = new Label(); lblL123a.Width = wpL117.Width;
                        lblL123a.Content = "TOTAL"; lblL123a.BorderBrush = Brushes.Gray; lblL123a.BorderThickness = new Thickness(1, 1, 1, 0); lblL123a.Padding = new Thickness(2,2,2,0);
                        lblL123a.HorizontalContentAlignment = HorizontalAlignment.Center;
                        Label lblL124a = new Label(); lblL124a.Width = wpL117.Width;
                        lblL124a.Content = "A PAYER";  lblL124a.BorderBrush = Brushes.Gray; lblL124a.BorderThickness = new Thickness(1, 0, 1, 0); lblL124a.Padding = new Thickness(2,0,2,2);
                        lblL124a.HorizontalContentAlignment = lblL123a.HorizontalContentAlignment;
                        Label lblL125a = new Label(); lblL125a.Width = wpL117.Width;
                        lblL125a.Content = "T1 + T2";  lblL125a.BorderBrush = Brushes.Gray; lblL125a.BorderThickness = new Thickness(1, 1, 1, 0); lblL125a.Padding = new Thickness(0);
                        lblL125a.HorizontalContentAlignment = lblL123a.HorizontalContentAlignment;

                        Label lblL126a = new Label(); lblL126a.Width = wpL117.Width;
                        // Total due is T1 + T2, for example 45000 + 5000 = 50000.
                        double totAPayer = cotANPE + totT1;
                        leFormat = format(totAPayer.ToString(), PDecimal);  tmpRecValF = totAPayer.ToString(leFormat);
                        lblL126a.Content = tmpRecValF;
                        lblL126a.BorderBrush = Brushes.Gray; lblL126a.BorderThickness = new Thickness(1, 1, 1, 1); lblL126a.Padding = new Thickness(2,5,2,5);
                        lblL126a.HorizontalContentAlignment = lblL123a.HorizontalContentAlignment;
                        wpL117.Children.Add(lblL123a); wpL117.Children.Add(lblL124a); wpL117.Children.Add(lblL125a); wpL117.Children.Add(lblL126a);
                        p11.Inlines.Add(wpL117);

                        cell11.Blocks.Add(p11);
                        theGroup11.Rows[1].Cells.Add(cell11);

                        cell11 = new TableCell(); cell11.ColumnSpan = 21; cell11.Padding = new Thickness(0);
                        p11 = new Paragraph(); 
                        // A 760-wide panel where each 675-wide caption and its 85-wide amount fill
                        // one line, so already paid, net to pay and the amount text each get a
                        // line of their own.
                        WrapPanel wpL117a = new WrapPanel(); wpL117a.Width = 760;
                        Label lblL127b  = new Label(); lblL127b.Width = 675;
                        lblL127b.Content= "DéjA PAYé :".ToUpper() ; lblL127b.BorderBrush= Brushes.Gray; lblL127b.BorderThickness = new Thickness(1, 0, 0, 0);
                        lblL127b.Padding = new Thickness(2,5,2,5);lblL127b.HorizontalContentAlignment = HorizontalAlignment.Right;
                        Label lblL128e = new Label(); lblL128e.Width = 85;
                        // The paid share collected from rows whose 'Cotisation Payée' flag parsed
                        // as true.
                        leFormat = format(dejaPaye.ToString(), PDecimal);  tmpRecValF = dejaPaye.ToString(leFormat); lblL128e.Content = tmpRecValF;
                        lblL128e.BorderBrush = Brushes.Gray; lblL128e.BorderThickness = new Thickness(1, 0, 1, 1); lblL128e.Padding = new Thickness(2,5,2,5);
                        lblL128e.HorizontalContentAlignment = lblL123a.HorizontalContentAlignment;
                        Label lblL129b  = new Label(); lblL129b.Width = 675;
                        lblL129b.Content= "NET A PAYER :".ToUpper() ; lblL129b.BorderBrush= Brushes.Gray; lblL129b.BorderThickness = new Thickness(1, 0, 0, 1);
                        lblL129b.Padding = new Thickness(2,5,2,5);lblL129b.HorizontalContentAlignment = HorizontalAlignment.Right;
                        Label lblL130b = new Label(); lblL130b.Width = 85;
                        // Net is total due minus contributions already flagged as paid; 150000 due
                        // with 50000 paid gives 100000.
                        double netAPayer = totAPayer - dejaPaye;
                        leFormat = format(netAPayer.ToString(), PDecimal);  tmpRecValF = netAPayer.ToString(leFormat); lblL130b.Content = tmpRecValF;
                        lblL130b.BorderBrush = Brushes.Gray; lblL130b.BorderThickness = new Thickness(1, 0, 1,1); lblL130b.Padding = new Thickness(2,5,2,5);
                        lblL130b.HorizontalContentAlignment = lblL123a.HorizontalContentAlignment;
                        Label lblL131b = new Label(); lblL131b.Width = 760;
                        // The net amount is passed to ArreterMontant as its default ToString text;
                        // the returned text is upper-cased and followed by the currency caption.
                        lblL131b.Content = ArreterMontant(netAPayer.ToString()).ToUpper() + " Francs CFA ".ToUpper(); 
                        lblL131b.BorderBrush= Brushes.Gray; lblL131b.BorderThickness = new Thickness(1, 0, 1, 1);
                        lblL131b.Padding = new Thickness(5);lblL131b.HorizontalContentAlignment = HorizontalAlignment.Right;
                        wpL117a.Children.Add(lblL127b); wpL117a.Children.Add(lblL128e);
                        wpL117a.Children.Add(lblL129b); wpL117a.Children.Add(lblL130b);
                        wpL117a.Children.Add(lblL131b);
                        p11.Inlines.Add(wpL117a);
                        cell11.Blocks.Add(p11);
                        theGroup11.Rows[2].Cells.Add(cell11);

                        // Signatures
                        cell11 = new TableCell(); cell11.ColumnSpan = 21; cell11.Padding = new Thickness(0);
                        // Signature row of the summary, laid out like the signature row of the
                        // pages.
                        p11 = new Paragraph(); p11.Padding = new Thickness(0, 2, 5, 0);

                        // Fixed spacer width that pushes the logo to the right-hand end of the
                        // row.
                        StackPanel pnl111 = new StackPanel(); pnl111.Width = 687.5;

                        Image img1 = new Image(); img1.Height = 19; img1.Width = lblL85.Width; img1.Source = imgLogoImpression.Source;
                        p11.Inlines.Add(pnl111); p11.Inlines.Add(img1);
                        cell11.Blocks.Add(p11);
                        theGroup11.Rows[3].Cells.Add(cell11);
                    }

                    // Advanced after each page so that the next page's 'x/y' label and the summary
                    // test refer to the page about to be built.
                    pageEnCours +=1;
                }
           }
           catch (Exception ex) { MessageBox.Show(ex.Message + "Erreur d'impression, vérifier que votre imprimante et bien en marche", "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Hand); }
           // Reached both on success and after a caught exception; in the second case the document
           // holds only the blocks added before the error, which can include a partly filled page.
           return rstdoc;
        }

    }
}
