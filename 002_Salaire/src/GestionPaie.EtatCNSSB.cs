/*
 * Builds a printable WPF FlowDocument for a salary declaration. It reads pay rows from mesTrait,
 * leaving out those whose "Affiliation" is "CARFO", and groups them by employee "Code". For each
 * employee it sums pay and contribution columns, works out day counts from mesPlannig, and reads
 * the name, position and dates from mesEmp. The results go into parallel arrays at the index
 * Ligne. The arrays are then printed as tables of 44 detail rows per page, with a header, a
 * carried-over total and page totals; the last page also gets a summary form with worker counts
 * per category and the contributions due. Any exception is shown in a message box, and the
 * document built so far is still returned.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Image = System.Windows.Controls.Image;
using Paragraph = System.Windows.Documents.Paragraph;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour GestionPaie.xaml
    /// </summary>
    public partial class GestionPaie : Window
    {


        /// <summary>
        /// Initiation du flow
        /// </summary>
        private System.Windows.Documents.FlowDocument documentCNSSB()
        {
            // Created before the try block so the return at the end always has a document. If an
            // exception stops the build, the caller gets the blocks that were added before the
            // failure, or an empty document if it failed during data gathering.
            FlowDocument document = new FlowDocument();
            try
            {
                #region Déclarations,Feuille de salaire
                // The page layout is fixed here. Many label widths further down are chosen so that
                // the inline labels of one table row add up to a line within this 803-unit page.
                document.Name = "flowDoc";
                document.FontFamily = new System.Windows.Media.FontFamily("Arial");
                document.FontSize = 9;
                // ColumnWidth is the same as PageWidth, so the flow lays out in a single column
                // across the page and does not split into side-by-side columns.
                document.ColumnWidth = 803;
                double lalargeur = 803;
                document.PageWidth = lalargeur;
                // MinPageHeight only sets a minimum; the number of pages comes from the tables
                // added below, one per group of 44 employees, plus the summary table.
                document.MinPageHeight = 1120;

                //Recherche des employés concernés
                var DT = mesTrait.AsEnumerable().Where(_np => _np.Field<string>("Affiliation").ToUpper() != "CARFO").OrderBy(_np => _np.Field<string>(_Secu)).OrderBy(_np => _np.Field<string>("Code"));
                #region Recherches préliminaires
                // DT is a deferred LINQ query, so this Count runs the filter and sort, and every
                // later foreach or Where over DT runs them again. Rows whose "Affiliation" is null
                // make ToUpper throw, which sends control to the catch at the end. NBRe_Total
                // counts pay rows, not distinct employees, so it is at least the number of
                // employees. Each array below has NBRe_Total + 2 slots, which leaves at least one
                // slot that stays null after filling.
                int NBRe_Total = DT.AsEnumerable().Count();
                // Next free slot in the parallel arrays. It goes up once per distinct employee
                // code, so after the gathering loop it equals the number of employees to print.
                int Ligne = 0;
                // Employee code per slot. The page loop uses a null entry here as the end-of-data
                // marker, so slots must be filled from index 0 upward with no gaps.
                string[] FolioSalaireCC = new string[NBRe_Total + 2];
                // Social-security number per employee, taken from the _Secu column. The inner row
                // loop overwrites sNoS on every row, so the value of the employee's last row by
                // date order is kept.
                string[] noSecuParFolio = new string[NBRe_Total + 2];
                // Holds the employee's "PositionEmp" from mesEmp. During printing its uppercased,
                // space-free prefix decides which category counter and amount total the row is
                // added to.
                string[] TypesMVT = new string[NBRe_Total + 2];
                // Display name, built as first name, a space, then last name from the mesEmp row.
                string[] IdentEmployesParFolio = new string[NBRe_Total + 2];
                // Text for the "du" column: the short date of the first captured "Date du", or the
                // next captured one when the first is empty.
                string[] DatesIN = new string[NBRe_Total + 2];
                // Receives the day-count string worked out for the employee's second distinct
                // date.
                string[] JoursParFolio = new string[NBRe_Total + 2];
                // Text for the "au" column in the form days/month/year, where the days part is the
                // computed day count and not a calendar day.
                string[] DatesOut = new string[NBRe_Total + 2];

                // R0 to R3 keep, per employee, the gross pay sum (sb), the sum of the BaseCotiz
                // column (sbc), sbcp, and sbcpd. Only R1 is printed and totalled further down.
                double[] R0 = new double[NBRe_Total + 2];
                double[] R1 = new double[NBRe_Total + 2];
                double[] R2 = new double[NBRe_Total + 2];
                double[] R3 = new double[NBRe_Total + 2];
                // Entry and exit dates of the employee, already reformatted as short dates or left
                // empty.
                string[] N0 = new string[NBRe_Total + 2];
                string[] N1 = new string[NBRe_Total + 2];
                // Contribution sums per employee: B0 holds NomSecu1 plus NomSecu2, B1 holds
                // NomSecuP1, B2 holds NomSecuP2, and B3 holds all four, but only from rows marked
                // as paid.
                double[] B0 = new double[NBRe_Total + 2];
                double[] B1 = new double[NBRe_Total + 2];
                double[] B2 = new double[NBRe_Total + 2];
                double[] B3 = new double[NBRe_Total + 2];


                // These three strings first hold the first, second and third distinct "Date du"
                // values of an employee. The date-adjustment block then replaces each with the day
                // count for that date's month, so after that point they are numbers in text form.
                string Dateaid = "";
                string datechaid = "";
                string daydiff = "";
                // Per-employee accumulators. They are reset each time a new employee code is met,
                // because they are declared outside the loop.
                double sb = 0;
                double sbc = 0;
                double sbcp = 0;
                double sbcpd = 0;
                // cotSecu, cotSecuP1, cotSecuP2 and bcp are per-employee contribution sums. They
                // are copied into B0 to B3 once the employee's rows are all read.
                double cotSecu = 0;
                string sNoS = "";
                string sSalb = "";
                double iSalb = 0;
                string _identemp = "";
                string _identified = "";
                string _nom = "";
                string pr = "";
                string dateEntree = "";
                string dateSortie = "";
                // These are also per-employee and are reset together with the others when a new
                // code starts.
                double cotSecuP1 = 0;
                double cotSecuP2 = 0;
                double bcp = 0;
                // Short-date text of the first, second and third captured dates. They stay empty
                // when that date was not found and are cleared after each employee is stored.
                string dt01paie = "";
                string dt02paie = "";
                string dt03paie = "";

                #endregion
                #region Recherches et remplissages des tableaux
                // Because DT is ordered by "Code", all rows of one employee are next to each
                // other. Comparing with the previous code (_identemp) therefore handles each
                // employee once, on its first row, and skips the remaining rows of the same code.
                foreach (DataRow _rd in DT)
                {
                    // ToString on the field gives an empty string for a DBNull code, so rows
                    // without a code are grouped together under the empty code.
                    _identified = _rd["Code"].ToString();
                    // _identemp starts empty. If the very first row has an empty code, the test
                    // fails and that group is never processed.
                    if (_identemp != _identified)
                    {
                        // Re-runs the DT query restricted to this employee, ordered by the text of
                        // "Date du". The order is by string value, so the "first" and "later"
                        // dates found below follow text sorting of that column.
                        var _resQuery1Q = from _np in DT.AsEnumerable().Where(_np => _np.Field<string>("Code") == _identified).OrderBy(_np => _np.Field<string>("Date du"))
                                          select _np;
                        // Clears the per-employee state before summing. Without this, sums and
                        // captured dates from the previous employee would carry into this one.
                        Dateaid = "";
                        datechaid = "";
                        daydiff = "";
                        sb = 0;
                        sbc = 0;
                        sbcp = 0;
                        sbcpd = 0;
                        cotSecu = 0;
                        cotSecuP1 = 0;
                        cotSecuP2 = 0;
                        bcp = 0;

                        foreach (DataRow _rd1 in _resQuery1Q)
                        {
                            // Overwritten on every row, so the number from the last row in date
                            // order is the one stored.
                            sNoS = _rd1[_Secu].ToString();
                            sSalb = _rd1["Salaire brut"].ToString();
                            // An empty cell counts as 0. Any other text must parse as a double
                            // under the current culture, otherwise double.Parse throws and the
                            // whole build jumps to the catch block.
                            iSalb = string.IsNullOrEmpty(sSalb) ? 0 : double.Parse(sSalb);
                            sb += iSalb;
                            // BaseCotiz is used with its square brackets removed as the column
                            // name, for example "[Base]" becomes "Base". The summed value is what
                            // the page later prints in the amount column.
                            sSalb = _rd1[BaseCotiz.Replace("]", "").Replace("[", "")].ToString();
                            iSalb = string.IsNullOrEmpty(sSalb) ? 0 : double.Parse(sSalb);
                            sbc += iSalb;
                            // The "Cotisation Payée" text must read "True" or "False". bool.Parse
                            // throws on anything else, including an empty cell. The flag decides
                            // whether this row's contributions count in bcp.
                            bool _typevalidsalaire = bool.Parse(_rd1["Cotisation Payée"].ToString());

                            // The NomSecu1 amount goes into sbcpd alone. NomSecu2 is then added to
                            // it in iSalb, so cotSecu receives both. For example, with 1000 and
                            // 500: sbcpd grows by 1000, cotSecu by 1500, and bcp by 1500 when the
                            // row is paid.
                            sSalb = _rd1[NomSecu1].ToString();
                            iSalb = string.IsNullOrEmpty(sSalb) ? 0 : double.Parse(sSalb);
                            sbcpd += iSalb;
                            sSalb = _rd1[NomSecu2].ToString();
                            // iSalb is reused here: it still holds the NomSecu1 amount and now
                            // gets the NomSecu2 amount added, instead of being reset.
                            iSalb = iSalb + (string.IsNullOrEmpty(sSalb) ? 0 : double.Parse(sSalb));
                            cotSecu += iSalb;
                            // Only rows whose "Cotisation Payée" is true add to bcp. The same test
                            // is applied to the NomSecuP1 and NomSecuP2 amounts below.
                            bcp += _typevalidsalaire ? iSalb : 0;

                            // NomSecuP1 feeds three totals: sbcpd, cotSecuP1, and bcp when the row
                            // is paid.
                            sSalb = _rd1[NomSecuP1].ToString();
                            iSalb = string.IsNullOrEmpty(sSalb) ? 0 : double.Parse(sSalb);
                            sbcpd += iSalb;
                            cotSecuP1 += iSalb;
                            bcp += _typevalidsalaire ? iSalb : 0;
                            // NomSecuP2 goes only into cotSecuP2 and, when paid, bcp. It is not
                            // added to sbcpd.
                            sSalb = _rd1[NomSecuP2].ToString();
                            iSalb = string.IsNullOrEmpty(sSalb) ? 0 : double.Parse(sSalb);
                            cotSecuP2 += iSalb;
                            bcp += _typevalidsalaire ? iSalb : 0;
                            // Date capture runs on every row. Each of the three variables is
                            // filled only while empty and cleared again when it matches an earlier
                            // one. Trace with dates A, A, B, C in that order: Dateaid becomes A;
                            // datechaid and daydiff are cleared while they equal A; on B,
                            // datechaid keeps B and daydiff is cleared as equal to it; on C,
                            // daydiff keeps C. Dates after the third distinct one are ignored.
                            Dateaid = string.IsNullOrEmpty(Dateaid) ? _rd1["Date du"].ToString() : Dateaid;
                            datechaid = string.IsNullOrEmpty(datechaid) ? _rd1["Date du"].ToString() : datechaid;
                            // Clearing datechaid when it equals the first date lets it be filled
                            // again on a later row with a different date.
                            datechaid = datechaid == Dateaid ? "" : datechaid;
                            daydiff = string.IsNullOrEmpty(daydiff) ? _rd1["Date du"].ToString() : daydiff;
                            // daydiff is kept only when it differs from both earlier captured
                            // dates, so it ends as the third distinct date or stays empty.
                            daydiff = daydiff == datechaid || daydiff == Dateaid ? "" : daydiff;

                        }
                        #region Ajustement des dates
                        // Planning rows for this employee, matched on "CodeEmp". The query is
                        // deferred and is enumerated again by each of the three counts below.
                        var verifEmploye = from _np in mesPlannig.AsEnumerable()
                                           where _np.Field<string>("CodeEmp") == _identified
                                           select _np;

                        // Turns the first date into a day count. The count covers planning marks
                        // with CodeBrush 1 to 4 in the same year and month, capped at the days of
                        // that month, and is then subtracted from that month's length. Example: a
                        // date in March (31 days) with 4 such marks gives "27". Dateaid now holds
                        // "27" and dt01paie keeps the date text.
                        if (!string.IsNullOrEmpty(Dateaid))
                        {
                            DateTime ladatedebut = DateTime.Parse(Dateaid);
                            dt01paie = ladatedebut.ToShortDateString();

                            // Field<byte> requires "CodeBrush" to be a non-null byte column and
                            // "theDate" a non-null DateTime. Other types or nulls throw and end in
                            // the catch block.
                            int _nbre = verifEmploye.Where(_nb => (_nb.Field<byte>("CodeBrush") == 1 || _nb.Field<byte>("CodeBrush") == 2 || _nb.Field<byte>("CodeBrush") == 3 || _nb.Field<byte>("CodeBrush") == 4) && (_nb.Field<DateTime>("theDate").Year == ladatedebut.Year) && (_nb.Field<DateTime>("theDate").Month == ladatedebut.Month)).Count();
                            int valtout = DateTime.DaysInMonth(ladatedebut.Year, ladatedebut.Month);
                            // The cap keeps the subtraction on the next line from going below
                            // zero. For example, 35 marks in a 30-day month give 30, so the result
                            // is 0.
                            _nbre = _nbre > valtout ? valtout : _nbre;
                            _nbre = valtout - _nbre;
                            // From here on Dateaid is a number in text form, not a date. The
                            // DatesIN and DatesOut logic below depends on this being non-empty
                            // whenever a first date existed.
                            Dateaid = _nbre.ToString();
                        }
                        // Same computation for the second distinct date, using that date's own
                        // month length.
                        if (!string.IsNullOrEmpty(datechaid))
                        {
                            DateTime ladatefin = DateTime.Parse(datechaid);
                            dt02paie = ladatefin.ToShortDateString();
                            int _nbre = verifEmploye.Where(_nb => (_nb.Field<byte>("CodeBrush") == 1 || _nb.Field<byte>("CodeBrush") == 2 || _nb.Field<byte>("CodeBrush") == 3 || _nb.Field<byte>("CodeBrush") == 4) && (_nb.Field<DateTime>("theDate").Year == ladatefin.Year) && (_nb.Field<DateTime>("theDate").Month == ladatefin.Month)).Count();

                            int valtout = DateTime.DaysInMonth(ladatefin.Year, ladatefin.Month);
                            _nbre = _nbre > valtout ? valtout : _nbre;
                            _nbre = valtout - _nbre;
                            // datechaid now holds that month's day count. It is also what
                            // JoursParFolio receives.
                            datechaid = _nbre.ToString();

                        }
                        // Same computation for the third distinct date.
                        if (!string.IsNullOrEmpty(daydiff))
                        {
                            DateTime ladatefin1 = DateTime.Parse(daydiff);
                            dt03paie = ladatefin1.ToShortDateString();
                            int _nbre = verifEmploye.Where(_nb => (_nb.Field<byte>("CodeBrush") == 1 || _nb.Field<byte>("CodeBrush") == 2 || _nb.Field<byte>("CodeBrush") == 3 || _nb.Field<byte>("CodeBrush") == 4) && (_nb.Field<DateTime>("theDate").Year == ladatefin1.Year) && (_nb.Field<DateTime>("theDate").Month == ladatefin1.Month)).Count();

                            int valtout = DateTime.DaysInMonth(ladatefin1.Year, ladatefin1.Month);
                            _nbre = _nbre > valtout ? valtout : _nbre;
                            _nbre = valtout - _nbre;
                            // daydiff now holds the day count for the third date's month. It
                            // becomes the days part of DatesOut when a third date exists.
                            daydiff = _nbre.ToString();

                        }
                        #endregion
                        // Employee details are looked up in mesEmp by "NumIdent" equal to the pay
                        // code. If several rows match, the last one wins. If none match, pr, _nom,
                        // dateEntree and dateSortie keep the previous employee's values, because
                        // they are not reset here.
                        var verifEmployeByIdent = from _np in mesEmp.AsEnumerable()
                                                  where _np.Field<string>("NumIdent") == _identified
                                                  select _np;

                        // Each field is read with ToString, so DBNull gives an empty string, which
                        // the date formatting below leaves empty.
                        foreach (DataRow _rd2 in verifEmployeByIdent)
                        {
                            pr = _rd2["PrenomEmp"].ToString() + " " + _rd2["NomEmp"].ToString();
                            _nom = _rd2["PositionEmp"].ToString();
                            dateEntree = _rd2["DateEntreEmp"].ToString();
                            dateSortie = _rd2["DateSortieEmp"].ToString();
                        }
                        // Non-empty dates are parsed and rewritten as short dates in the current
                        // culture. Text that does not parse as a date throws and ends the build in
                        // the catch block.
                        dateEntree = string.IsNullOrEmpty(dateEntree) ? dateEntree : DateTime.Parse(dateEntree).ToShortDateString();
                        dateSortie = string.IsNullOrEmpty(dateSortie) ? dateSortie : DateTime.Parse(dateSortie).ToShortDateString();

                        #region Check & Setting
                        // Stores the employee at slot Ligne. Every array uses the same index,
                        // which is how the print loop finds matching values for a row.
                        FolioSalaireCC[Ligne] = _identified;
                        noSecuParFolio[Ligne] = sNoS;
                        TypesMVT[Ligne] = _nom;
                        IdentEmployesParFolio[Ligne] = pr;
                        // The "du" date is the first captured date when there is one, then the
                        // second, then the third. If no row had a "Date du", this is empty, and
                        // the DateTime.Parse in DatesOut below throws, which sends control to the
                        // catch block.
                        DatesIN[Ligne] = Dateaid != "" ? dt01paie : datechaid != "" ? dt02paie : dt03paie;
                        // This receives the second date's day count, or an empty string when there
                        // was no second date.
                        JoursParFolio[Ligne] = datechaid;

                        // These two lines pick the latest captured date for the "au" column. When
                        // a third date exists, its day count and date are kept. Otherwise the
                        // second date's count and date are moved into daydiff and dt03paie.
                        daydiff = dt03paie != "" ? daydiff : datechaid;
                        dt03paie = dt03paie != "" ? dt03paie : dt02paie;
                        // With only one date the value is Dateaid's day count plus the month and
                        // year of DatesIN. Otherwise it is the chosen day count with the latest
                        // date's month and year. Example: one date in March 2024 with 2 marks
                        // gives "29/3/2024"; month numbers are not zero-padded.
                        DatesOut[Ligne] = dt03paie == ""
                            ? string.Concat(Dateaid, "/", DateTime.Parse(DatesIN[Ligne]).Month, "/", DateTime.Parse(DatesIN[Ligne]).Year)
                            : string.Concat(daydiff, "/", DateTime.Parse(dt03paie).Month, "/", DateTime.Parse(dt03paie).Year);

                        // The chained assignments clear all three captured values. They must be
                        // empty before the next employee, because the capture logic only fills
                        // empty variables.
                        daydiff = "";
                        datechaid = daydiff;
                        Dateaid = datechaid;

                        // Clearing the date texts matters: dt03paie is tested against "" for the
                        // next employee, and an old value would be taken as that employee's latest
                        // date.
                        dt03paie = "";
                        dt02paie = dt03paie;
                        dt01paie = dt02paie;

                        // Numeric results are copied per slot. Only R1 is read later, as the
                        // printed amount for the row.
                        R0[Ligne] = sb;
                        R1[Ligne] = sbc;
                        // sbcp is reset per employee but not added to in the loop above, so R2
                        // receives 0.
                        R2[Ligne] = sbcp;
                        R3[Ligne] = sbcpd;
                        N0[Ligne] = dateEntree;
                        N1[Ligne] = dateSortie;
                        B0[Ligne] = cotSecu;
                        B1[Ligne] = cotSecuP1;
                        B2[Ligne] = cotSecuP2;
                        B3[Ligne] = bcp;

                        // Remembering the code makes the remaining rows of this employee fail the
                        // change test above. Ligne then moves to the next free slot.
                        _identemp = _identified;
                        Ligne++;

                        #endregion
                    }
                }
                #endregion
                #endregion

                #region bas de Page
                // The rate is kept as text and parsed with double.Parse under the current culture.
                // A culture that uses a comma as decimal separator reads it as 21.5, and the value
                // is used for the last page's contribution line and its caption.
                tauxCC = "21,5";//taux Cpplémentére de cotisation
                // Per-category row counters, filled from the position prefix while printing. On
                // the summary they appear as Permanents (Dch), Temporaires (Lun), Journaliers
                // (Mar), Apprentis (Jeu), Occasionnels (Mer), Expatriés (Ven), Stagiaires (Sam)
                // and Elèves (Elv).
                int Dch = 0;int Lun = 0; int Mar = 0; int Mer = 0; int Jeu = 0; int Ven = 0; int Sam = 0; int Elv = 0;
                // Index of the detail row within the current page, from 0 to 43. It maps to table
                // row 3 + ngm.
                int ngm = 0;
                // lignerestant2 starts at the employee count and goes down by one for each printed
                // row. The page loop runs while it is above zero, so no employees means no page
                // table and an empty document.
                int ligneRestant = Ligne;
                int lignerestant2 = ligneRestant;
                // Number of detail rows per page. Changing it changes the page table's row count
                // (lignepage + 12) and the footer row positions computed from ligneUneMin.
                int lignepage = 44;  // pour 44 lignes de détails
                int testeAffi = 0;
                // 46 with 44 detail rows. The page totals go to rows 48 and 49, the last-page
                // contributions line to row 50, and the footer logo to row 51. Detail rows use
                // indices 3 to 46.
                int ligneUneMin = lignepage + 2;
                // Page count as a real quotient, for example 100 employees / 44 = 2.27.
                double nbrePagesTotal = double.Parse(ligneRestant.ToString()) / lignepage;
                int currentPage = 1;
                // Truncation gives the number of full pages. Fewer than 44 employees gives 0,
                // which is raised to 1 so that a single page counts as the last page.
                int laDernierePageIntab = (int)nbrePagesTotal;
                if (laDernierePageIntab == 0)
                {
                    laDernierePageIntab = 1;
                }
                else
                {
                    // Rounds up when a partial page remains. For 100 employees the fractional part
                    // 0.27 gives ras = 27, so there are 3 pages; for 88 employees the fraction is
                    // 0 and there are 2. With 44 rows per page the smallest nonzero fraction is
                    // 1/44, about 0.023, so ras is at least 2 whenever a partial page exists.
                    int ras = (int)((nbrePagesTotal - laDernierePageIntab) * 100);
                    if (ras > 0) { laDernierePageIntab += 1; }
                }
                // totalbrute accumulates the printed amounts across all pages. It feeds the REPORT
                // line of each page, the carried or general total, and every contribution base on
                // the summary form.
                double totalbrute = 0;
                // Amount totals per position prefix, added in parallel with the category counters.
                // totalBcp takes empty or "PE" positions, then "TE", "JO", "OC", "AP", "EX", "ST"
                // and "EL" in this order of declaration.
                double totalBcp = 0;
                double totalBcpAssu = 0;
                double totalBcpVieil = 0;
                double totalBcpRisque = 0;
                double totalBcpTax = 0;
                double totalBcpPSante = 0;
                double totalBcpPfam = 0;
                double totalBcpEleves = 0;
                #endregion
                #region Entête
                // One iteration builds one page table with up to 44 employees. The shared index
                // testeAffi carries on from where the previous page stopped.
                while (lignerestant2 > 0)
                {
                    #region Création de la table
                    // A new table is added to the document for every page. The summary table is
                    // appended after the last page's table, inside the same iteration.
                    Table mytable0 = new Table();
                    mytable0.BorderBrush = System.Windows.Media.Brushes.Transparent;
                    mytable0.BorderThickness = new Thickness(1);
                    // Left, top, right and bottom margins around each page table. The top and
                    // bottom values set the spacing between consecutive tables in the flow.
                    mytable0.Margin = new Thickness(5, 300, 15, 300);
                    mytable0.CellSpacing = 0;
                    // All 56 rows are created up front so that cells can later be placed by row
                    // index. Header, heading, report, detail and footer rows all rely on these
                    // indices existing.
                    int nbre_rowText = lignepage + 12;
                    document.Blocks.Add(mytable0);
                    // The table has 21 columns, but every cell spans all 21. Visual columns are
                    // drawn instead by fixed-width labels placed inline in each cell's paragraph.
                    for (int i = 0; i < 21; i++)
                    {
                        mytable0.Columns.Add(new TableColumn());
                    }

                    // A single row group holds every row of the page. Indexing HrowGroup0.Rows is
                    // how all later content is positioned.
                    TableRowGroup HrowGroup0 = new TableRowGroup();
                    mytable0.RowGroups.Add(HrowGroup0);

                    // Rows are left empty here. Rows that receive no cell, such as unused detail
                    // rows on the last page, stay blank.
                    for (int ix = 0; ix < nbre_rowText; ix++)
                    {
                        TableRow _tRw = new TableRow();
                        HrowGroup0.Rows.Add(_tRw);

                    }
                    // Row 0 holds the page header: three side-by-side panels in one paragraph.
                    TableCell Tablecell0 = new TableCell();
                    Tablecell0.ColumnSpan = 21;
                    HrowGroup0.Rows[0].Cells.Add(Tablecell0);
                    Paragraph paragraph0 = new Paragraph();
                    paragraph0.Margin = new Thickness(0, 10, 0, 0);
                    Tablecell0.Blocks.Add(paragraph0);
                    #endregion
                    #region Remplissage, entete

                    // Widths 150, 440 plus a 10-unit margin on each side, and 150, give 760, the
                    // same as the sum of the column heading widths further down.
                    var panel00 = new StackPanel();
                    panel00.Width = 150;
                    var panel01 = new StackPanel();
                    panel01.Width = 440;
                    panel01.Margin = new Thickness(10, 0, 10, 0);
                    var panel02 = new StackPanel();
                    panel02.Width = 150;

                    paragraph0.Inlines.Add(panel00);
                    paragraph0.Inlines.Add(panel01);
                    paragraph0.Inlines.Add(panel02);

                    TextBlock txt0011 = new TextBlock(new Run("Période de déclaration"));
                    txt0011.FontSize = 12;
                    txt0011.FontWeight = FontWeights.DemiBold;
                    txt0011.Foreground = System.Windows.Media.Brushes.Green;

                    // The period start is the text of tbValeurFiltre only when the filter combo's
                    // text contains "Début" and the box is not empty. Otherwise a dotted
                    // placeholder is printed. The same value is reused on the summary form.
                    string duDate = cbVariableFiltre.Text.Contains("Début") && !string.IsNullOrEmpty(tbValeurFiltre.Text) ? tbValeurFiltre.Text : ".....................................";
                    TextBlock txt0012 = new TextBlock(new Run("Du " + duDate.ToUpper()));
                    txt0012.FontSize = 11;
                    txt0012.Foreground = System.Windows.Media.Brushes.Black;
                    // The period end follows the same rule, using the second filter combo, the
                    // word "Fin" and tbValeurFiltre1.
                    string auDate = cbVariableFiltre1.Text.Contains("Fin") && !string.IsNullOrEmpty(tbValeurFiltre1.Text) ? tbValeurFiltre1.Text : ".....................................";
                    TextBlock txt0013 = new TextBlock(new Run("Au " + auDate.ToUpper()));
                    txt0013.FontSize = 11;
                    txt0013.Foreground = System.Windows.Media.Brushes.Black;
                    panel00.Children.Add(txt0011);
                    panel00.Children.Add(txt0012);
                    panel00.Children.Add(txt0013);


                    TextBlock txt0021 = new TextBlock(new Run(""));
                    txt0021.FontSize = 5;

                    // Title lines of the header. The employer line joins nom and cnss and
                    // uppercases the whole string.
                    TextBlock txt0022 = new TextBlock(new Run("Bordereau Nominatif des Travailleurs Salariés".ToUpper()));
                    txt0022.FontSize = 15;
                    TextBlock txt0023 = new TextBlock(new Run(("de l'Employeur " + nom + " (N° " + cnss + ")").ToUpper()));
                    txt0023.FontSize = 15;

                    // This bordered label is built but not placed in any panel, so it does not
                    // appear on the page.
                    Label lb002 = new Label();
                    lb002.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb002.BorderThickness = new Thickness(1);
                    lb002.Padding = new Thickness(4);
                    lb002.Content = cnss;
                    lb002.Foreground = System.Windows.Media.Brushes.Green;
                    lb002.FontWeight = FontWeights.DemiBold;
                    lb002.Width = 80;

                    panel01.Children.Add(txt0022);
                    panel01.Children.Add(txt0021);
                    panel01.Children.Add(txt0023);

                    // Folio block: a caption followed by a row of three bordered boxes. The first
                    // two are empty boxes, 30 and 20 wide, and the third shows cnss.
                    TextBlock txt0031 = new TextBlock(new Run("Folio : "));
                    txt0031.TextAlignment = TextAlignment.Center;
                    txt0031.FontSize = 12;
                    txt0031.Margin = new Thickness(0, 5, 10, 5);

                    WrapPanel wpText3 = new WrapPanel();

                    TextBlock txt0032 = new TextBlock(new Run("N° ".ToUpper()));
                    txt0032.TextAlignment = TextAlignment.Center;
                    txt0032.FontSize = 12;
                    wpText3.Children.Add(txt0032);

                    // The border has no top edge (1, 0, 1, 1), so each box prints as an
                    // open-topped field.
                    Label lb003 = new Label();
                    lb003.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb003.BorderThickness = new Thickness(1, 0, 1, 1);
                    lb003.Height = 12;
                    lb003.Width = 30;
                    lb003.Padding = new Thickness(0);
                    wpText3.Children.Add(lb003);
                    Label lb004 = new Label();
                    lb004.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb004.BorderThickness = new Thickness(1, 0, 1, 1);
                    lb004.Height = 12;
                    lb004.Width = 20;
                    lb004.Padding = new Thickness(0);

                    lb004.Margin = new Thickness(7, 0, 7, 0);
                    wpText3.Children.Add(lb004);
                    Label lb005 = new Label();
                    lb005.Content = cnss;
                    lb005.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb005.BorderThickness = new Thickness(1, 0, 1, 1);
                    lb005.Height = 12;
                    lb005.Width = 65;
                    lb005.Padding = new Thickness(5, 0, 5, 0);
                    wpText3.Children.Add(lb005);

                    panel02.Children.Add(txt0031);
                    panel02.Children.Add(wpText3);
                    #endregion
                    #region Seconde table de renseignement (La partie haute)
                    // Row 1 holds the notice line and the column headings. The heading labels'
                    // widths are reused by every later row so the visual columns line up.
                    TableCell Tablecell1 = new TableCell();
                    Tablecell1.ColumnSpan = 21;
                    HrowGroup0.Rows[1].Cells.Add(Tablecell1);
                    // The notice text is uppercased before being shown.
                    Paragraph paragraph10 = new Paragraph(new Run(("(Voir instructions au verso)").ToUpper()));
                    paragraph10.Margin = new Thickness(0, 10, 0, 0);
                    paragraph10.TextAlignment = TextAlignment.Center;
                    paragraph10.Padding = new Thickness(0, 10, 0, 0);
                    Tablecell1.Blocks.Add(paragraph10);

                    // Each heading sits in its own WrapPanel whose width equals its labels' width.
                    // Two-label headings stack because each label is as wide as its panel.
                    Paragraph paragraph11 = new Paragraph();
                    paragraph11.Margin = new Thickness(0, 10, 0, 0);
                    Tablecell1.Blocks.Add(paragraph11);

                    // N° column, 30 wide. lb111's width, alignment and font size are copied by
                    // many later cells.
                    WrapPanel wpText111 = new WrapPanel();
                    wpText111.Width = 30;

                    Label lb111 = new Label();
                    lb111.Content = "N°";
                    lb111.Width = wpText111.Width;
                    lb111.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb111.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb111.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lb111.FontSize = 9;
                    lb111.Padding = new Thickness(2, 3, 2, 17.5);
                    wpText111.Children.Add(lb111);
                    paragraph11.Inlines.Add(wpText111);

                    // Registration-number column, 120 wide. It is built here but added to the
                    // paragraph after the name column, so on the page it appears third.
                    WrapPanel wpText112 = new WrapPanel();
                    wpText112.Width = 120;
                    Label lb120 = new Label();

                    lb120.Content = "N° D'IMMATRICULATION";

                    lb120.Width = wpText112.Width;
                    lb120.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb120.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb120.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb120.FontSize = lb111.FontSize;
                    lb120.Padding = new Thickness(2, 3, 2, 0);
                    Label lb121 = new Label();
                    lb121.Content = "C.N.S.S";
                    lb121.Width = wpText112.Width;
                    lb121.BorderThickness = new Thickness(1, 0, 0, 0);
                    lb121.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb121.HorizontalContentAlignment = lb120.HorizontalContentAlignment;
                    lb121.FontSize = lb111.FontSize;
                    lb121.Padding = new Thickness(2, 0, 2, 7);
                    wpText112.Children.Add(lb120);
                    wpText112.Children.Add(lb121);

                    // The Catégorie column has width 0, so it takes no space. Its labels are not
                    // added to the panel and only serve as width and alignment sources for the
                    // matching cells in later rows, which therefore also get width 0.
                    WrapPanel wpText113 = new WrapPanel();
                    // Setting this to a positive width would also widen lb203, lb212 and lb223 and
                    // the total labels that add lb130.Width, pushing every row past its current
                    // 760 width.
                    wpText113.Width = 0;

                    // The heading order on the page is N°, Catégorie (width 0), NOM - Prénoms,
                    // registration number, amounts, period and observations, which is the order
                    // the detail labels below follow.
                    Label lb130 = new Label();
                    lb130.Content = "Catégorie";
                    lb130.Width = wpText113.Width;
                    lb130.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb130.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb130.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb130.FontSize = 8;
                    lb130.Padding = new Thickness(2, 5, 0, 0);
                    Label lb131 = new Label();
                    lb131.Content = "Assuré";
                    lb131.Width = wpText113.Width;
                    lb131.BorderThickness = new Thickness(1, 0, 0, 0);
                    lb131.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb131.HorizontalContentAlignment = lb130.HorizontalContentAlignment;
                    lb131.FontSize = lb130.FontSize;
                    lb131.Padding = new Thickness(2, 0, 2, 0);

                    paragraph11.Inlines.Add(wpText113);

                    WrapPanel wpText114 = new WrapPanel();
                    wpText114.Width = 235;
                    Label lb114 = new Label();

                    lb114.Content = "NOM - Prénoms".ToUpper();
                    lb114.Width = wpText114.Width;
                    lb114.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb114.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb114.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb114.FontSize = lb111.FontSize;
                    lb114.Padding = new Thickness(2, 3, 2, 17.5);
                    wpText114.Children.Add(lb114);
                    paragraph11.Inlines.Add(wpText114);

                    // Added here, after the name column, to set the display order. Detail rows add
                    // the registration label after the name label for the same reason.
                    paragraph11.Inlines.Add(wpText112);

                    // Amount column, 100 wide. lb151's width and alignment are used by the amount
                    // cells and total cells.
                    WrapPanel wpText115 = new WrapPanel();
                    wpText115.Width = 100;
                    Label lb150 = new Label();

                    lb150.Content = "Renumerations".ToUpper();

                    lb150.Width = wpText115.Width;
                    lb150.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb150.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb150.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb150.FontSize = lb111.FontSize;
                    lb150.Padding = new Thickness(0, 3, 0, 3);
                    Label lb151 = new Label();
                    lb151.Content = "Soumises à cotisations";
                    lb151.Width = wpText115.Width;
                    lb151.BorderThickness = new Thickness(1, 0, 0, 0);
                    lb151.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb151.HorizontalContentAlignment = lb150.HorizontalContentAlignment;
                    lb151.FontSize = lb111.FontSize;
                    lb151.Padding = new Thickness(2, 2, 2, 2);
                    wpText115.Children.Add(lb150);
                    wpText115.Children.Add(lb151);

                    paragraph11.Inlines.Add(wpText115);

                    // Period column, 140 wide, split into "du" and "au" halves of 70 through lb161
                    // and lb162. The date cells use those two widths.
                    WrapPanel wpText116 = new WrapPanel();
                    wpText116.Width = 140;
                    Label lb160 = new Label();

                    lb160.Content = "Période".ToUpper();

                    lb160.Width = wpText116.Width;
                    lb160.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb160.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb160.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb160.FontSize = lb111.FontSize;
                    lb160.Padding = new Thickness(2, 3, 2, 3);
                    Label lb161 = new Label();
                    // Dotted captions stand for the start and end columns. The actual dates are
                    // printed per row from DatesIN and DatesOut.
                    lb161.Content = "du...............";
                    lb161.Width = wpText116.Width / 2;
                    lb161.BorderThickness = new Thickness(1, 0, 0, 0);
                    lb161.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb161.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lb161.FontSize = lb111.FontSize;
                    lb161.Padding = new Thickness(2, 2, 2, 2);
                    Label lb162 = new Label();
                    lb162.Content = "au................";
                    lb162.Width = lb161.Width;
                    lb162.BorderThickness = new Thickness(0, 0, 0, 0);
                    lb162.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb162.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    lb162.FontSize = lb111.FontSize;
                    lb162.Padding = lb161.Padding;
                    wpText116.Children.Add(lb160);
                    wpText116.Children.Add(lb161);
                    wpText116.Children.Add(lb162);

                    paragraph11.Inlines.Add(wpText116);

                    // Observations column, 135 wide, with borders on both sides to close the
                    // heading row on the right. Detail rows leave this column empty.
                    WrapPanel wpText117 = new WrapPanel();
                    wpText117.Width = 135;
                    Label lb170 = new Label();

                    lb170.Content = "Observations".ToUpper();
                    lb170.Width = wpText117.Width;
                    lb170.BorderThickness = new Thickness(1, 1, 1, 0);
                    lb170.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb170.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb170.FontSize = lb111.FontSize;
                    lb170.Padding = new Thickness(0, 3, 0, 3);
                    Label lb171 = new Label();
                    lb171.Content = "---".ToUpper();
                    lb171.Width = wpText117.Width;
                    lb171.BorderThickness = new Thickness(1, 0, 1, 0);
                    lb171.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb171.HorizontalContentAlignment = lb170.HorizontalContentAlignment;
                    lb171.FontSize = lb111.FontSize;
                    lb171.Padding = new Thickness(0, 2, 0, 2);
                    wpText117.Children.Add(lb170);
                    wpText117.Children.Add(lb171);

                    paragraph11.Inlines.Add(wpText117);
                    #endregion
                    #region Seconde table de renseignement (La partie basse)
                    // Scratch text and per-page sums. They are declared inside the page loop, so
                    // totalBase starts at 0 on each page, while totalbrute keeps running.
                    string lecte = "";
                    string leFormat = "";
                    // Sum of the amounts printed on this page, shown as "TOTAL PAGE".
                    double totalBase = 0;
                    double montantLigne = 0;

                    // Row 2 holds two visual lines in one paragraph: the column numbers (1) to
                    // (6), then the REPORT line. The second line starts once the first line's
                    // fixed-width labels fill the width and the rest wrap.
                    TableCell Tablecell11 = new TableCell();
                    Tablecell11.ColumnSpan = 21;
                    Tablecell11.Padding = new Thickness(0);
                    Paragraph paragraph110 = new Paragraph();
                    paragraph110.Padding = new Thickness(0);
                    paragraph110.Margin = new Thickness(0);
                    paragraph110.FontWeight = FontWeights.DemiBold;

                    // Its content is lecte, which is still empty here, so the N° cell of the
                    // numbering line is blank.
                    Label lb200 = new Label();
                    lb200.Width = lb111.Width;
                    lb200.HorizontalContentAlignment = lb111.HorizontalContentAlignment;
                    lb200.Padding = new Thickness(3);
                    lb200.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb200.BorderBrush = System.Windows.Media.Brushes.Gray;
                    // Content is assigned when the label is created, so later changes to lecte do
                    // not affect this label.
                    lb200.Content = lecte;
                    paragraph110.Inlines.Add(lb200);
                    Label lb201 = new Label();
                    lb201.Width = lb114.Width;
                    lb201.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb201.Padding = new Thickness(3);
                    lb201.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb201.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb201.Content = "(1)";
                    paragraph110.Inlines.Add(lb201);
                    // The numbering labels copy the widths of the heading labels so that (1), (2)
                    // and the rest sit under their own columns.
                    Label lb202 = new Label();
                    lb202.Width = lb120.Width;
                    lb202.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb202.Padding = new Thickness(3);
                    lb202.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb202.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb202.Content = "(2)";
                    paragraph110.Inlines.Add(lb202);
                    Label lb203 = new Label();
                    lb203.Width = lb130.Width;
                    lb203.HorizontalContentAlignment = lb130.HorizontalContentAlignment;
                    lb203.Padding = new Thickness(3);
                    lb203.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb203.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb203.Content = "";
                    paragraph110.Inlines.Add(lb203);
                    Label lb204 = new Label();
                    lb204.Width = lb151.Width;
                    lb204.HorizontalContentAlignment = lb151.HorizontalContentAlignment;
                    lb204.Padding = new Thickness(3);
                    lb204.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb204.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb204.Content = "(3)";
                    paragraph110.Inlines.Add(lb204);
                    Label lb205 = new Label();
                    lb205.Width = lb161.Width;
                    lb205.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb205.Padding = new Thickness(3);
                    lb205.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb205.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb205.Content = "(4)";
                    paragraph110.Inlines.Add(lb205);
                    Label lb206 = new Label();
                    lb206.Width = lb162.Width;
                    lb206.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb206.Padding = new Thickness(3);
                    lb206.BorderThickness = new Thickness(1, 1, 0, 0);
                    lb206.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb206.Content = "(5)";
                    paragraph110.Inlines.Add(lb206);
                    Label lb207 = new Label();
                    lb207.Width = lb171.Width;
                    lb207.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lb207.Padding = new Thickness(3);
                    lb207.BorderThickness = new Thickness(1, 1, 1, 0);
                    lb207.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb207.Content = "(6)";
                    paragraph110.Inlines.Add(lb207);
                    // Start of the REPORT line. Its cells reuse the same column widths but have
                    // bottom borders, and the padding is set twice, with the later value of 5, 10
                    // applying.
                    Label lb210 = new Label();
                    lb210.Width = lb111.Width;
                    lb210.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lb210.Padding = new Thickness(3);
                    lb210.BorderThickness = new Thickness(1, 0, 0, 1);
                    lb210.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb210.Content = "";
                    lb210.Padding = new Thickness(5, 10, 5, 10);
                    paragraph110.Inlines.Add(lb210);

                    lb201 = new Label();
                    lb201.Width = lb114.Width;
                    lb201.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lb201.Padding = new Thickness(3);
                    lb201.BorderThickness = new Thickness(1, 0, 0, 1);
                    lb201.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb201.Content = "";
                    lb201.Padding = new Thickness(5, 10, 5, 10);
                    paragraph110.Inlines.Add(lb201);
                    Label lb211 = new Label();
                    lb211.Width = lb120.Width;
                    lb211.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lb211.Padding = new Thickness(3);
                    lb211.BorderThickness = new Thickness(1, 0, 0, 1);
                    lb211.BorderBrush = System.Windows.Media.Brushes.Gray;
                    // The carried-in label sits under the registration-number column, just left of
                    // the amount column that holds the carried total.
                    lb211.Content = "REPORT --->>";
                    lb211.Padding = new Thickness(5, 10, 5, 10);
                    paragraph110.Inlines.Add(lb211);
                    Label lb212 = new Label();
                    lb212.Width = lb130.Width;
                    lb212.HorizontalContentAlignment = lb130.HorizontalContentAlignment;
                    lb212.Padding = new Thickness(3);
                    lb212.BorderThickness = new Thickness(0, 0, 0, 1);
                    lb212.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb212.Content = "";
                    lb212.Padding = new Thickness(5, 10, 5, 10);
                    paragraph110.Inlines.Add(lb212);
                    Label lb213 = new Label();
                    lb213.Width = lb151.Width;
                    lb213.HorizontalContentAlignment = lb151.HorizontalContentAlignment;
                    lb213.Padding = new Thickness(3);
                    lb213.BorderThickness = new Thickness(1, 0, 0, 1);
                    lb213.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb213.Padding = new Thickness(5, 10, 5, 10);
                    // Shows the running total before this page's rows are added: 0 on page 1, and
                    // on later pages the sum of all earlier pages. The format string comes from
                    // the class's format method applied to the value text and PDecimal.
                    leFormat = format(totalbrute.ToString(), PDecimal);
                    // Zero or negative totals show "-" instead of a number. This applies to every
                    // amount cell on the pages.
                    lecte = totalbrute > 0 ? totalbrute.ToString(leFormat) : "-";
                    lb213.Content = lecte;
                    paragraph110.Inlines.Add(lb213);
                    Label lb214 = new Label();
                    lb214.Width = lb161.Width;
                    lb214.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lb214.Padding = new Thickness(3);
                    lb214.BorderThickness = new Thickness(1, 0, 0, 1);
                    lb214.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb214.Padding = new Thickness(5, 10, 5, 10);
                    lb214.Content = "";
                    paragraph110.Inlines.Add(lb214);
                    Label lb215 = new Label();
                    lb215.Width = lb162.Width;
                    lb215.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    lb215.Padding = new Thickness(3);
                    lb215.BorderThickness = new Thickness(1, 0, 0, 1);
                    lb215.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb215.Padding = new Thickness(5, 10, 5, 10);
                    lb215.Content = "";
                    paragraph110.Inlines.Add(lb215);
                    Label lb216 = new Label();
                    lb216.Width = lb171.Width;
                    lb216.HorizontalContentAlignment = lb171.HorizontalContentAlignment;
                    lb216.Padding = new Thickness(3);
                    lb216.BorderThickness = new Thickness(1, 0, 1, 1);
                    lb216.BorderBrush = System.Windows.Media.Brushes.Gray;
                    lb216.Padding = new Thickness(5, 10, 5, 10);
                    lb216.Content = "";
                    paragraph110.Inlines.Add(lb216);
                    Tablecell11.Blocks.Add(paragraph110);
                    // The REPORT line is placed in row 2, just above the first detail row.
                    HrowGroup0.Rows[2].Cells.Add(Tablecell11);
                    // Prints up to 44 employees. The loop ends early at the first null slot in
                    // FolioSalaireCC, which only happens after the last employee, so only the last
                    // page can be cut short.
                    for (ngm = 0; ngm < lignepage; ngm++)
                    {
                        // testeAffi reaches the first unused slot only after every employee has
                        // been printed. Because the arrays have at least one spare slot, this
                        // index stays within bounds.
                        if (FolioSalaireCC[testeAffi] == null)
                        {
                            break;
                        }
                        // Odd row numbers within the page get a light green background. ngm
                        // restarts at 0 on every page, so shading starts again with the second row
                        // of each page.
                        if ((ngm % 2) != 0)
                        {
                            HrowGroup0.Rows[3 + ngm].Background = System.Windows.Media.Brushes.LightGreen;
                        }

                        #region Remplissage en détail
                        // Each detail row gets a new full-width cell and paragraph. The row's
                        // visual columns are its inline labels, with the same widths as the
                        // headings.
                        Tablecell11 = new TableCell();
                        Tablecell11.ColumnSpan = 21;
                        Tablecell11.Padding = new Thickness(0);
                        paragraph110 = new Paragraph();
                        paragraph110.Padding = new Thickness(0);
                        paragraph110.Margin = new Thickness(0);

                        Label lb220 = new Label();
                        lb220.Width = lb111.Width;
                        lb220.HorizontalContentAlignment = lb111.HorizontalContentAlignment;
                        lb220.Padding = new Thickness(3);
                        lb220.BorderThickness = new Thickness(1, 0, 0, 1);
                        lb220.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // The running number is global, not per page. The first row on page 2
                        // shows 45.
                        lb220.Content = (testeAffi + 1).ToString();
                        paragraph110.Inlines.Add(lb220);
                        Label lb221 = new Label();
                        lb221.Width = lb114.Width;
                        lb221.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                        lb221.Padding = new Thickness(3);
                        lb221.BorderThickness = new Thickness(1, 0, 0, 1);
                        lb221.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // All values come from the same slot index, so the name, number, amount
                        // and dates on a line belong to one employee.
                        lb221.Content = IdentEmployesParFolio[testeAffi];
                        paragraph110.Inlines.Add(lb221);
                        Label lb222 = new Label();
                        lb222.Width = lb120.Width;
                        lb222.HorizontalContentAlignment = lb120.HorizontalContentAlignment;
                        lb222.Padding = new Thickness(3);
                        lb222.BorderThickness = new Thickness(1, 0, 0, 1);
                        lb222.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // The registration label is added after the name label, matching the
                        // heading order set earlier.
                        lb222.Content = noSecuParFolio[testeAffi];
                        paragraph110.Inlines.Add(lb222);
                        Label lb223 = new Label();
                        lb223.Width = lb130.Width;
                        lb223.HorizontalContentAlignment = lb130.HorizontalContentAlignment;
                        lb223.Padding = new Thickness(3);
                        lb223.BorderThickness = new Thickness(1, 0, 0, 1);
                        lb223.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // The position text is put in the Catégorie cell, which has width 0, so it
                        // does not show on the page. The same text is used below for category
                        // counting.
                        lecte = TypesMVT[testeAffi];
                        lb223.Content = lecte;
                        paragraph110.Inlines.Add(lb223);
                        Label lb224 = new Label();
                        lb224.Width = lb151.Width;
                        lb224.HorizontalContentAlignment = lb151.HorizontalContentAlignment;
                        lb224.Padding = new Thickness(3);
                        lb224.BorderThickness = new Thickness(1, 0, 0, 1);
                        lb224.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // The printed amount is R1, the employee's sum of the BaseCotiz column. It
                        // is added both to the page total and to the running total across pages.
                        montantLigne = R1[testeAffi];
                        // totalbrute is never reset between pages, so after the last row it is the
                        // grand total used by the summary form.
                        totalbrute += montantLigne;
                        totalBase += montantLigne;

                        // Amounts of zero or less are printed as "-".
                        leFormat = format(montantLigne.ToString(), PDecimal);
                        lecte = montantLigne > 0 ? montantLigne.ToString(leFormat) : "-";
                        lb224.Content = lecte;
                        paragraph110.Inlines.Add(lb224);
                        Label lb225 = new Label();
                        lb225.Width = lb161.Width;
                        lb225.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                        lb225.Padding = new Thickness(3);
                        lb225.BorderThickness = new Thickness(1, 0, 0, 1);
                        lb225.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // Start date of the employee's captured period, as chosen when the slot
                        // was filled.
                        lb225.Content = DatesIN[testeAffi];
                        paragraph110.Inlines.Add(lb225);
                        Label lb226 = new Label();
                        lb226.Width = lb162.Width;
                        lb226.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                        lb226.Padding = new Thickness(3);
                        lb226.BorderThickness = new Thickness(1, 0, 0, 1);
                        lb226.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // End text in days/month/year form. The days part is the computed day
                        // count, for example "27/3/2024".
                        lb226.Content = DatesOut[testeAffi];
                        paragraph110.Inlines.Add(lb226);
                        Label lb227 = new Label();
                        lb227.Width = lb171.Width;
                        lb227.HorizontalContentAlignment = lb171.HorizontalContentAlignment;
                        lb227.Padding = new Thickness(3);
                        lb227.BorderThickness = new Thickness(1, 0, 1, 1);
                        lb227.BorderBrush = System.Windows.Media.Brushes.Gray;
                        lb227.Content = "";
                        paragraph110.Inlines.Add(lb227);
                        Tablecell11.Blocks.Add(paragraph110);
                        // Detail row ngm goes into table row 3 + ngm, so the 44 rows fill indices
                        // 3 to 46.
                        HrowGroup0.Rows[3 + ngm].Cells.Add(Tablecell11);

                        #endregion
                        #region Poursuite des calculs

                        // Classification key: the position is uppercased and its spaces removed,
                        // then tested by prefix. For example "Temporaire" becomes "TEMPORAIRE",
                        // which starts with "TE", so it adds 1 to Lun and its amount to
                        // totalBcpAssu.
                        lecte = TypesMVT[testeAffi].ToUpper().Replace(" ", "");
                        // An empty position counts as permanent, the same as positions starting
                        // with "PE". The prefixes do not overlap, so a row adds to at most one
                        // counter; positions matching none are counted nowhere, though their
                        // amounts stay in totalbrute.
                        Dch += string.IsNullOrEmpty(lecte) || lecte.StartsWith("PE") ? 1 : 0;
                        Lun += lecte.StartsWith("TE") ? 1 : 0;
                        Mar += lecte.StartsWith("JO") ? 1 : 0;
                        Mer += lecte.StartsWith("OC") ? 1 : 0;
                        Jeu += lecte.StartsWith("AP") ? 1 : 0;
                        Ven += lecte.StartsWith("EX") ? 1 : 0;
                        Sam += lecte.StartsWith("ST") ? 1 : 0;
                        Elv += lecte.StartsWith("EL") ? 1 : 0;
                        // Amounts go into the total that matches the same prefix as the counter
                        // above. These totals feed the branch lines on the summary form.
                        totalBcp += string.IsNullOrEmpty(lecte) || lecte.StartsWith("PE") ? montantLigne : 0;
                        totalBcpAssu += lecte.StartsWith("TE") ? montantLigne : 0;
                        totalBcpVieil += lecte.StartsWith("JO") ? montantLigne : 0;
                        totalBcpRisque += lecte.StartsWith("OC") ? montantLigne : 0;
                        totalBcpTax += lecte.StartsWith("AP") ? montantLigne : 0;
                        totalBcpPSante += lecte.StartsWith("EX") ? montantLigne : 0;
                        totalBcpPfam += lecte.StartsWith("ST") ? montantLigne : 0;
                        totalBcpEleves += lecte.StartsWith("EL") ? montantLigne : 0;
                        // Moves to the next slot and lowers the count of rows left. The outer
                        // while loop ends after the page on which the count reaches 0.
                        testeAffi++;
                        // Because this only runs for printed rows, the count reaches 0 exactly
                        // when the last employee has been printed.
                        lignerestant2--;
                        #endregion
                    }
                    #region la fin des cadres pour un total par page
                    {
                        // Footer of the page: the page total, then the carried or general total.
                        // On the last page a contributions line follows.
                        Tablecell11 = new TableCell();
                        Tablecell11.ColumnSpan = 21;
                        Tablecell11.Padding = new Thickness(0);
                        paragraph110 = new Paragraph();
                        paragraph110.Padding = new Thickness(0);
                        paragraph110.Margin = new Thickness(0);
                        Label lb230 = new Label();
                        // 30 + 0 + 235 = 265, the combined width of the N°, Catégorie and name
                        // columns, so the caption on the right lines up with the
                        // registration-number column.
                        lb230.Width = lb111.Width + lb130.Width + lb114.Width;
                        lb230.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                        lb230.Padding = new Thickness(3);
                        lb230.BorderThickness = new Thickness(0);
                        lb230.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // The reference text is printed only on the page whose number equals the
                        // computed last page.
                        lb230.Content = ((currentPage == laDernierePageIntab) ? "Ref. : DR 003" : "");
                        paragraph110.Inlines.Add(lb230);

                        // Caption under the registration-number column, so the amount that follows
                        // falls in the amount column.
                        Label lb231 = new Label();
                        lb231.Width = lb120.Width;
                        lb231.HorizontalContentAlignment = lb111.HorizontalContentAlignment;
                        lb231.Padding = new Thickness(3);
                        lb231.BorderThickness = new Thickness(0);
                        lb231.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // Page total line: it shows totalBase, this page's amounts only.
                        lb231.Content = "TOTAL PAGE : ";
                        paragraph110.Inlines.Add(lb231);
                        Label lb232 = new Label();
                        lb232.Width = lb151.Width;
                        lb232.HorizontalContentAlignment = lb151.HorizontalContentAlignment;
                        lb232.Padding = new Thickness(3);
                        lb232.BorderThickness = new Thickness(1, 0, 0, 1);
                        lb232.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // Example: with 300000 printed on page 1 and 200000 on page 2, page 2
                        // shows 200000 here.
                        leFormat = format(totalBase.ToString(), PDecimal);
                        lecte = totalBase > 0 ? totalBase.ToString(leFormat) : "-";
                        lb232.Content = lecte;
                        paragraph110.Inlines.Add(lb232);
                        Label lb233 = new Label();
                        lb233.Width = lb162.Width;
                        lb233.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                        lb233.Padding = new Thickness(3);
                        lb233.BorderThickness = new Thickness(1, 0, 0, 0);
                        lb233.BorderBrush = System.Windows.Media.Brushes.Gray;
                        lb233.Content = "";
                        paragraph110.Inlines.Add(lb233);
                        Label lb234 = new Label();
                        lb234.Width = lb171.Width;
                        lb234.HorizontalContentAlignment = lb171.HorizontalContentAlignment;
                        lb234.Padding = new Thickness(3);
                        lb234.BorderThickness = new Thickness(0);
                        lb234.BorderBrush = System.Windows.Media.Brushes.Gray;
                        lb234.Content = "";
                        paragraph110.Inlines.Add(lb234);

                        Tablecell11.Blocks.Add(paragraph110);
                        // Row 48 with 44 detail rows. Row 47 stays empty as a gap below the last
                        // possible detail row.
                        HrowGroup0.Rows[ligneUneMin + 2].Cells.Add(Tablecell11);
                        // Second footer line, in row 49. It repeats the same widths so its amount
                        // also falls under the amount column.
                        Tablecell11 = new TableCell();
                        Tablecell11.ColumnSpan = 21;
                        Tablecell11.Padding = new Thickness(0);
                        paragraph110 = new Paragraph();
                        paragraph110.Padding = new Thickness(0);
                        paragraph110.Margin = new Thickness(0);
                        lb230 = new Label();
                        lb230.Width = lb111.Width + lb130.Width + lb114.Width;
                        lb230.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                        lb230.Padding = new Thickness(3);
                        lb230.BorderThickness = new Thickness(0);
                        lb230.BorderBrush = System.Windows.Media.Brushes.Gray;
                        lb230.FontWeight = FontWeights.DemiBold;
                        // On the last page the certification date is today's date in the current
                        // culture's short format. Other pages leave it blank.
                        lb230.Content = currentPage == laDernierePageIntab ? "Certifié exact le " + DateTime.Today.ToShortDateString() : "";
                        paragraph110.Inlines.Add(lb230);

                        lb231 = new Label();
                        lb231.Width = lb120.Width;
                        lb231.HorizontalContentAlignment = lb111.HorizontalContentAlignment;
                        lb231.Padding = new Thickness(3);
                        lb231.BorderThickness = new Thickness(0);
                        lb231.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // The same running total is printed under both captions. In the example
                        // above, page 1 shows "TOTAL A REPORTER" 300000, and page 2 shows 300000
                        // as REPORT, 200000 as its page total and "TOTAL GENERAL" 500000.
                        lb231.Content = (currentPage == laDernierePageIntab) ? "TOTAL GENERAL : " : "TOTAL A REPORTER : ";
                        paragraph110.Inlines.Add(lb231);
                        lb232 = new Label();
                        lb232.Width = lb151.Width;
                        lb232.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                        lb232.Padding = new Thickness(3);
                        lb232.BorderThickness = new Thickness(1, 0, 0, 1);
                        lb232.BorderBrush = System.Windows.Media.Brushes.Gray;
                        // totalbrute at this point includes every page up to and including this
                        // one.
                        leFormat = format(totalbrute.ToString(), PDecimal);
                        lecte = totalbrute > 0 ? totalbrute.ToString(leFormat) : "-";
                        lb232.Content = lecte;
                        paragraph110.Inlines.Add(lb232);
                        lb233 = new Label();
                        // 70 + 135 = 205 covers the "au" and observations columns. The following
                        // label of width 0 takes no space.
                        lb233.Width = lb162.Width + lb171.Width;
                        lb233.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                        lb233.Padding = new Thickness(3);
                        lb233.BorderThickness = new Thickness(1, 0, 0, 0);
                        lb233.BorderBrush = System.Windows.Media.Brushes.Gray;
                        lb233.Content = "";
                        paragraph110.Inlines.Add(lb233);
                        // Width 0 makes this label take no room on the line.
                        lb234 = new Label();
                        lb234.Width = 0;
                        lb234.HorizontalContentAlignment = lb171.HorizontalContentAlignment;
                        lb234.Padding = new Thickness(3);
                        lb234.BorderThickness = new Thickness(0);
                        lb234.BorderBrush = System.Windows.Media.Brushes.Gray;
                        lb234.Content = "";
                        paragraph110.Inlines.Add(lb234);
                        Tablecell11.Blocks.Add(paragraph110);
                        // Row 49 with the default rows per page.
                        HrowGroup0.Rows[ligneUneMin + 3].Cells.Add(Tablecell11);
                        // Only the last page gets the contributions line, computed from the grand
                        // total and tauxCC.
                        if (currentPage == laDernierePageIntab)
                        {
                            Tablecell11 = new TableCell();
                            Tablecell11.ColumnSpan = 21;
                            Tablecell11.Padding = new Thickness(0);
                            paragraph110 = new Paragraph();
                            paragraph110.Padding = new Thickness(0);
                            paragraph110.Margin = new Thickness(0);
                            lb230 = new Label();
                            lb230.Width = lb111.Width + lb130.Width + lb114.Width;
                            lb230.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                            lb230.Padding = new Thickness(3);
                            lb230.BorderThickness = new Thickness(0);
                            lb230.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb230.FontWeight = FontWeights.DemiBold;
                            lb230.Content = "à " + _laVille + " .............";
                            paragraph110.Inlines.Add(lb230);

                            lb231 = new Label();
                            lb231.Width = lb120.Width;
                            lb231.HorizontalContentAlignment = lb111.HorizontalContentAlignment;
                            lb231.Padding = new Thickness(3);
                            lb231.BorderThickness = new Thickness(0);
                            lb231.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb231.Content = "COTISATIONS : ";
                            paragraph110.Inlines.Add(lb231);
                            lb232 = new Label();
                            lb232.Width = lb151.Width;
                            lb232.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb232.Padding = new Thickness(3);
                            lb232.BorderThickness = new Thickness(1, 0, 0, 1);
                            lb232.BorderBrush = System.Windows.Media.Brushes.Gray;
                            // Contributions equal the grand total times tauxCC divided by 100.
                            // With tauxCC read as 21.5 and a total of 1000000, this prints 215000.
                            // The shown rate is the raw text, so "21,5" appears in the caption.
                            var lavachecc = double.Parse(tauxCC) * totalbrute / 100;
                            lecte = format(lavachecc.ToString(), PDecimal);
                            lecte = lavachecc > 0 ? lavachecc.ToString(lecte) : "-";
                            lb232.Content = lecte;
                            paragraph110.Inlines.Add(lb232);
                            lb233 = new Label();
                            lb233.Width = lb162.Width + lb171.Width;
                            lb233.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                            lb233.Padding = new Thickness(3);
                            lb233.BorderThickness = new Thickness(1, 0, 0, 0);
                            lb233.BorderBrush = System.Windows.Media.Brushes.Gray;
                            // The caption shows tauxCC exactly as stored, without formatting.
                            lb233.Content = "Pour un taux de " + tauxCC + " (dans le cas général)";
                            paragraph110.Inlines.Add(lb233);
                            lb234 = new Label();
                            lb234.Width = 0;
                            lb234.HorizontalContentAlignment = lb171.HorizontalContentAlignment;
                            lb234.Padding = new Thickness(3);
                            lb234.BorderThickness = new Thickness(0);
                            lb234.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb234.Content = "";
                            paragraph110.Inlines.Add(lb234);
                            Tablecell11.Blocks.Add(paragraph110);
                            // Row 50. On other pages this row stays empty.
                            HrowGroup0.Rows[ligneUneMin + 4].Cells.Add(Tablecell11);
                        }//fin si dernière page

                        //Remplissage du bas de page
                        TableCell Tablecell444 = new TableCell();
                        // Last footer row: an empty spacer panel and a small logo image on one
                        // line.
                        Tablecell444.ColumnSpan = 21;
                        Tablecell444.Padding = new Thickness(0);
                        Paragraph paragraph444 = new Paragraph();
                        paragraph444.Padding = new Thickness(0, 2, 5, 0);
                        StackPanel wpText445 = new StackPanel();
                        // 30 + 120 + 0 + 235 + 100 + 70 × 2 = 625. The spacer pushes the image to
                        // the observations column, and the image is 5 narrower than that column,
                        // 130 wide.
                        wpText445.Width = lb111.Width + lb120.Width + lb130.Width + lb114.Width + lb151.Width + lb162.Width * 2;
                        Image img444 = new Image();
                        img444.Height = 19;
                        img444.Width = lb171.Width - 5;
                        // Reuses the image source of the imgLogoImpression control. If that
                        // control has no source, the image is blank.
                        img444.Source = imgLogoImpression.Source;
                        paragraph444.Inlines.Add(wpText445);
                        paragraph444.Inlines.Add(img444);
                        Tablecell444.Blocks.Add(paragraph444);
                        // Row 51, the lowest row used on a page. Rows 52 to 55 stay empty.
                        HrowGroup0.Rows[ligneUneMin + 5].Cells.Add(Tablecell444);
                        #endregion
                        #region Encart pour la fin de page
                        // On the last page a second table holding the summary form is appended
                        // right after the page table, in the same loop iteration.
                        if (currentPage == laDernierePageIntab)
                        {
                            Table mytable01 = new Table();
                            mytable01.BorderBrush = System.Windows.Media.Brushes.Transparent;
                            mytable01.BorderThickness = new Thickness(1);
                            // A fixed large top margin separates the form from the last page table
                            // in the flow.
                            mytable01.Margin = new Thickness(5, 800, 15, 300);
                            mytable01.CellSpacing = 0;
                            // Ten rows are created, but only rows 0 and 1 receive cells.
                            int nbre_rowText1 = 10;
                            document.Blocks.Add(mytable01);
                            for (int i = 0; i < 21; i++)
                            {
                                mytable01.Columns.Add(new TableColumn());
                            }
                            TableRowGroup HrowGroup011 = new TableRowGroup();
                            mytable01.RowGroups.Add(HrowGroup011);
                            for (var ix = 0; ix < nbre_rowText1; ix++)
                            {
                                TableRow _tRw = new TableRow();
                                HrowGroup011.Rows.Add(_tRw);
                            }
                            // Row 0 holds the logo and the office blocks; row 1 holds the form
                            // body.
                            TableCell Tablecell0001 = new TableCell();
                            Tablecell0001.ColumnSpan = 21;
                            Tablecell0001.Padding = new Thickness(0);
                            Paragraph paragraph0001 = new Paragraph();
                            paragraph0001.Padding = new Thickness(0);
                            paragraph0001.Margin = new Thickness(10, 80, 10, 10);
                            paragraph0001.TextAlignment = TextAlignment.Center;

                            #region Logo & cmpt
                            // A 100-high logo taken from imgLogoCNSSB, followed by a stack of a
                            // title label and a wrap panel of office blocks.
                            Image img0001 = new Image();
                            img0001.Height = 100;
                            img0001.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            img0001.Margin = new Thickness(0, 5, 0, 5);
                            img0001.Source = imgLogoCNSSB.Source;
                            // The WrapPanel places the logo and the text stack side by side, and
                            // wraps them if the row is too narrow.
                            WrapPanel wpText = new WrapPanel();
                            wpText.Children.Add(img0001);
                            StackPanel stackP0001 = new StackPanel();
                            stackP0001.Margin = new Thickness(15, 0, 0, 0);
                            wpText.Children.Add(stackP0001);
                            Label lb000 = new Label();
                            lb000.Content = "CAISSE NATIONALE DE SECURITE SOCIALE DU BURKINA FASO";
                            lb000.FontSize = 19;
                            lb000.FontWeight = FontWeights.Bold;
                            lb000.Foreground = System.Windows.Media.Brushes.Green;
                            lb000.Margin = new Thickness(0, 0, 0, 10);
                            stackP0001.Children.Add(lb000);
                            WrapPanel wpText0001 = new WrapPanel();
                            stackP0001.Children.Add(wpText0001);
                            // Each office block is a StackPanel of small red labels added to
                            // wpText0001 so they sit side by side. Each block has a 5-unit left
                            // margin.
                            StackPanel stackPAd = new StackPanel();
                            stackPAd.Margin = new Thickness(5, 0, 0, 0);
                            lb000 = new Label();
                            lb000.Content = "01 BP 562";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            // Alignment is set after the label is added to the panel. The value
                            // still applies, because WPF reads it at layout time.
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "OUAGADOUGOU 01";
                            lb000.FontSize = 11;
                            lb000.Width = 120;
                            lb000.Padding = new Thickness(2);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "TEL : 50 30 60 78/81";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            // Blocks are added in the order they are built, from left to right,
                            // wrapping to a new line when the width runs out.
                            wpText0001.Children.Add(stackPAd);
                            stackPAd = new StackPanel();
                            stackPAd.Margin = new Thickness(5, 0, 0, 0);
                            lb000 = new Label();
                            lb000.Content = "01 BP 215";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "BOBO-DIOULASSO 01";
                            lb000.FontSize = 11;
                            lb000.Width = 125;
                            lb000.Padding = new Thickness(2);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "TEL : 20 97 11 62/63";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            wpText0001.Children.Add(stackPAd);
                            stackPAd = new StackPanel();
                            stackPAd.Margin = new Thickness(5, 0, 0, 0);
                            lb000 = new Label();
                            lb000.Content = "01 BP 12";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "OUAHIGOUYA 01";
                            lb000.FontSize = 11;
                            lb000.Width = 110;
                            lb000.Padding = new Thickness(2);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "TEL : 40 55 02 16";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "         40 55 04 91";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            wpText0001.Children.Add(stackPAd);
                            stackPAd = new StackPanel();
                            stackPAd.Margin = new Thickness(5, 0, 0, 0);
                            lb000 = new Label();
                            lb000.Content = "01 BP 103";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "FADA N'GOURMA 01";
                            lb000.FontSize = 11;
                            lb000.Width = 120;
                            lb000.Padding = new Thickness(2);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "TEL : 40 77 01 13";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "         40 77 00 27";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            wpText0001.Children.Add(stackPAd);
                            stackPAd = new StackPanel();
                            stackPAd.Margin = new Thickness(5, 0, 0, 0);
                            lb000 = new Label();
                            lb000.Content = "01 BP 40";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "DEDOUGOU 01";
                            lb000.FontSize = 11;
                            lb000.Width = 100;
                            lb000.Padding = new Thickness(2);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "TEL : 20 52 00 37";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb000 = new Label();
                            lb000.Content = "         20 52 01 85";
                            lb000.FontSize = 10;
                            lb000.Padding = new Thickness(0);
                            lb000.Foreground = System.Windows.Media.Brushes.Red;
                            stackPAd.Children.Add(lb000);
                            lb000.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            wpText0001.Children.Add(stackPAd);
                            paragraph0001.Inlines.Add(wpText);

                            #endregion
                            Tablecell0001.Blocks.Add(paragraph0001);
                            HrowGroup011.Rows[0].Cells.Add(Tablecell0001);

                            // Row 1 of the summary table holds the form: a narrow image column at
                            // the left and a 690-wide body.
                            TableCell Tablecell0002 = new TableCell();
                            Tablecell0002.ColumnSpan = 21;
                            Tablecell0002.Padding = new Thickness(0);
                            Paragraph paragraph0002 = new Paragraph();

                            // This sets the margin of paragraph0001, not paragraph0002. It
                            // replaces the 10, 80, 10, 10 margin given earlier, so row 0's
                            // paragraph ends with 10 on every side.
                            paragraph0001.Margin = new Thickness(10);

                            paragraph0002.TextAlignment = TextAlignment.Center;
                            WrapPanel wpText0002 = new WrapPanel();

                            // A 20-wide column pushed 80 down by its top margin, showing the
                            // imgcmptCNSSB image scaled to that width.
                            WrapPanel wpText00021 = new WrapPanel();
                            wpText00021.Width = 20;
                            wpText00021.Margin = new Thickness(0, 80, 2, 0);
                            Image img00021 = new Image();
                            img00021.Width = wpText00021.Width;
                            img00021.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            img00021.Source = imgcmptCNSSB.Source;
                            wpText00021.Children.Add(img00021);

                            wpText0002.Children.Add(wpText00021);


                            WrapPanel wpText00022 = new WrapPanel();
                            // Width of the form body. Most widths below are fixed amounts or
                            // fractions of it that add up to 690, which makes the WrapPanel break
                            // lines where the form needs them.
                            wpText00022.Width = 690;

                            Label lb0022 = new Label();
                            lb0022.Content = "DECLARATION RECAPITULATIVE DES SALAIRES";
                            lb0022.FontSize = 23;
                            lb0022.FontWeight = FontWeights.Bold;
                            lb0022.Margin = new Thickness(0, 0, 0, 10);
                            lb0022.Width = wpText00022.Width;
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0022);
                            // Reminder box: a filled heading and a wrapping notice text, both 150
                            // wide. Its margins of 20 on each side bring it to 190 on the line.
                            WrapPanel wpText00023 = new WrapPanel();
                            wpText00023.Width = 150;
                            wpText00023.Margin = new Thickness(20, 15, 20, 15);
                            Label lb00230 = new Label();
                            lb00230.Content = "RAPPEL IMPORTANT";
                            lb00230.FontSize = 11;
                            lb00230.FontWeight = FontWeights.Bold;
                            lb00230.Padding = new Thickness(0, 5, 0, 2);
                            lb00230.Width = wpText00023.Width;
                            lb00230.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb00230.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00230.BorderThickness = new Thickness(1, 1, 1, 0);
                            lb00230.Background = System.Windows.Media.Brushes.Gray;
                            lb00230.Foreground = System.Windows.Media.Brushes.Yellow;
                            wpText00023.Children.Add(lb00230);
                            // The notice is a TextBox, which keeps its text wrapped and justified
                            // within the 150 width.
                            TextBox tb00232 = new TextBox();
                            tb00232.Text = "Cette déclaration doit être obligatoirement envoyée  à la Caisse à l’appui des cotisations et même en l’absence de versement et cela dans les " +
                                "15 jours pour les cotisations mensuelles ou dans les 30 jours pour les cotisations trimestriels qui suivent la période indiquée ci-contre, sous peine des sanctions visées à l’article 18 de la loi n° 015/2006/AN.";

                            tb00232.Width = wpText00023.Width;
                            tb00232.TextWrapping = TextWrapping.WrapWithOverflow;
                            tb00232.FontStyle = FontStyles.Italic;
                            tb00232.TextAlignment = TextAlignment.Justify;
                            tb00232.Padding = new Thickness(7);
                            tb00232.BorderBrush = System.Windows.Media.Brushes.Gray;
                            tb00232.BorderThickness = new Thickness(0.5);
                            wpText00023.Children.Add(tb00232);
                            wpText00022.Children.Add(wpText00023);



                            // Identity block, 470 wide. With the 190 of the reminder box beside
                            // it, the line reaches 660, within the 690 body. Each
                            // caption-and-value pair adds up to 470, so every pair takes one line.
                            WrapPanel wpText00024 = new WrapPanel();
                            wpText00024.Width = 470;
                            wpText00024.Margin = new Thickness(20, 25, 0, 10);

                            Label lb0025 = new Label();
                            lb0025.Content = "Période du :";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(5, 15, 1, 1);
                            lb0025.Width = 72;
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            // Uses the same period texts as the page header, dotted placeholder
                            // included, and its width, 470 − 72, fills the rest of the line.
                            lb0025.Content = duDate + " au : " + auDate;
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(0, 15, 5, 1);
                            lb0025.Width = wpText00024.Width - 72;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(0, 0, 0, 1);
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "Nom ou Raison Sociale :";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(5, 15, 1, 1);
                            lb0025.Width = 137;
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = nom;
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(0, 15, 5, 1);
                            lb0025.Width = wpText00024.Width - 137;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(0, 0, 0, 1);
                            wpText00024.Children.Add(lb0025);

                            // An empty caption of the same width as the one above, so the _raison
                            // value appears on its own line under the name value.
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(5, 15, 1, 1);
                            lb0025.Width = 137;
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = _raison;
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(0, 15, 5, 1);
                            lb0025.Width = wpText00024.Width - 137;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(0, 0, 0, 1);
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "Adresse :";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(5, 15, 1, 1);
                            lb0025.Width = 60;
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = _adress + ", BP : " + _Boite;
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(0, 15, 5, 1);
                            lb0025.Width = wpText00024.Width - 60;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(0, 0, 0, 1);
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "Email :";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(5, 15, 1, 1);
                            lb0025.Width = 45;
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = _email;
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(0, 15, 5, 1);
                            lb0025.Width = wpText00024.Width - 45;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(0, 0, 0, 1);
                            wpText00024.Children.Add(lb0025);

                            // Matricule area: a 330 spacer, a cnss box 470 − 330 − 40 = 100 wide,
                            // a 5 gap and a 35 empty box, which fills exactly 470. The next line
                            // has another 330 spacer and a 140 caption under the boxes.
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(5, 4, 1, 1);
                            lb0025.Margin = new Thickness(0, 15, 0, 0);
                            lb0025.Width = 330;
                            wpText00024.Children.Add(lb0025);
                            // Borders without a top edge draw the cnss value as an open-topped
                            // box, like the folio boxes on the page header.
                            lb0025 = new Label();
                            lb0025.Content = cnss;
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(5, 4, 5, 1);
                            lb0025.Margin = new Thickness(0, 20, 0, 0);
                            // This width depends on the 330 spacer and on the 5 and 35 labels
                            // after it. Changing one of them breaks the line layout unless the
                            // others are adjusted.
                            lb0025.Width = wpText00024.Width - 330 - 40;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1, 0, 1, 1);
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.FontSize = 10;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(0, 4, 5, 1);
                            lb0025.Margin = new Thickness(0, 20, 0, 0);
                            lb0025.Width = 5;
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.FontSize = 10;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(5, 4, 5, 1);
                            lb0025.Margin = new Thickness(0, 20, 0, 0);
                            lb0025.Width = 35;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1, 0, 1, 1);
                            wpText00024.Children.Add(lb0025);
                            // Spacer that starts the caption line under the matricule boxes.
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.FontSize = 10;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(5, 1, 1, 1);
                            lb0025.Width = 330;
                            wpText00024.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "Matricule de l'employeur";
                            lb0025.FontSize = 10;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Padding = new Thickness(0, 2, 1, 1);
                            lb0025.Width = wpText00024.Width - 330;
                            lb0025.BorderThickness = new Thickness(0);
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            wpText00024.Children.Add(lb0025);


                            wpText00022.Children.Add(wpText00024);



                            //Corps du texte
                            lb0022 = new Label();
                            lb0022.Content = "DECOMPTE DES COTISATIONS (voir informations au verso)";
                            lb0022.FontSize = 15;
                            lb0022.FontWeight = FontWeights.Bold;
                            lb0022.Margin = new Thickness(0, 15, 0, 5);
                            lb0022.Width = wpText00022.Width;
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            wpText00022.Children.Add(lb0022);
                            // Header of the worker-count box, full width with borders on top and
                            // both sides.
                            lb0022 = new Label();
                            lb0022.Content = "NOMBRE DE TRAVAILLEURS SALARIES";
                            lb0022.FontSize = 14;
                            lb0022.FontWeight = FontWeights.Bold;
                            lb0022.Padding = new Thickness(5, 5, 5, 15);
                            lb0022.Width = wpText00022.Width;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.BorderThickness = new Thickness(1, 1, 1, 0);
                            wpText00022.Children.Add(lb0022);
                            // Each count line has four pairs of a caption 690 / 8 = 86.25 wide and
                            // a value 81.25 wide, plus a 20 spacer: 4 × 167.5 + 20 = 690, so each
                            // line of four categories fills the width.
                            Label lb0024 = new Label();
                            lb0024.Content = "Permanents";
                            lb0024.FontSize = 11;
                            lb0024.FontWeight = FontWeights.Bold;
                            lb0024.FontStyle = FontStyles.Italic;
                            // Only the first caption of each line has a left border, and the
                            // closing spacer has a right border. Together they draw the box sides
                            // around the line.
                            lb0024.Width = wpText00022.Width / 8;
                            lb0024.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0024.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0024.BorderThickness = new Thickness(1, 0, 0, 0);
                            wpText00022.Children.Add(lb0024);
                            lb0025 = new Label();
                            lb0025.Content = Dch.ToString();
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            // Value boxes are 5 narrower than their caption. The count printed is
                            // the number of rows in the matching category.
                            lb0025.Width = lb0024.Width - 5;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0025);
                            lb0024 = new Label();
                            lb0024.Content = "Temporaires";
                            lb0024.FontSize = 11;
                            lb0024.FontWeight = FontWeights.Bold;
                            lb0024.FontStyle = FontStyles.Italic;
                            lb0024.Width = wpText00022.Width / 8;
                            lb0024.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0024.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0024.BorderThickness = new Thickness(0);

                            wpText00022.Children.Add(lb0024);
                            lb0025 = new Label();
                            lb0025.Content = Lun.ToString();
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            lb0025.Width = lb0024.Width - 5;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0025);
                            lb0024 = new Label();
                            lb0024.Content = "Journaliers";
                            lb0024.FontSize = 11;
                            lb0024.FontWeight = FontWeights.Bold;
                            lb0024.FontStyle = FontStyles.Italic;
                            lb0024.Width = wpText00022.Width / 8;
                            lb0024.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0024.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0024.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0024);
                            lb0025 = new Label();
                            lb0025.Content = Mar.ToString();
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            lb0025.Width = lb0024.Width - 5;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0025);
                            lb0024 = new Label();
                            lb0024.Content = "Apprentis";
                            lb0024.FontSize = 11;
                            lb0024.FontWeight = FontWeights.Bold;
                            lb0024.FontStyle = FontStyles.Italic;
                            lb0024.Width = wpText00022.Width / 8;
                            lb0024.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0024.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0024.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0024);
                            lb0025 = new Label();
                            lb0025.Content = Jeu.ToString();
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            lb0025.Width = lb0024.Width - 5;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0025);
                            // Spacer that ends the first count line and draws the right edge of
                            // the box.
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            lb0025.Width = 20;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(0, 0, 1, 0);
                            wpText00022.Children.Add(lb0025);

                            // A 10-high label with side borders only, used as a spacer between
                            // count lines inside the box.
                            lb0022 = new Label();
                            lb0022.Content = "";
                            lb0022.Height = 10;
                            lb0022.Width = wpText00022.Width;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.BorderThickness = new Thickness(1, 0, 1, 0);
                            wpText00022.Children.Add(lb0022);


                            // The second line uses Mer, Ven, Sam and Elv, built with the same
                            // widths as the first line.
                            lb0024 = new Label();
                            lb0024.Content = "Occasionnels";
                            lb0024.FontSize = 11;
                            lb0024.FontWeight = FontWeights.Bold;
                            lb0024.FontStyle = FontStyles.Italic;
                            lb0024.Width = wpText00022.Width / 8;
                            lb0024.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0024.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0024.BorderThickness = new Thickness(1, 0, 0, 0);
                            wpText00022.Children.Add(lb0024);
                            lb0025 = new Label();
                            lb0025.Content = Mer.ToString();
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            lb0025.Width = lb0024.Width - 5;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0025);
                            lb0024 = new Label();
                            lb0024.Content = "Expatriés";
                            lb0024.FontSize = 11;
                            lb0024.FontWeight = FontWeights.Bold;
                            lb0024.FontStyle = FontStyles.Italic;
                            lb0024.Width = wpText00022.Width / 8;
                            lb0024.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0024.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0024.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0024);
                            lb0025 = new Label();
                            lb0025.Content = Ven.ToString();
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            lb0025.Width = lb0024.Width - 5;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0025);
                            lb0024 = new Label();
                            lb0024.Content = "Stagiaires";
                            lb0024.FontSize = 11;
                            lb0024.FontWeight = FontWeights.Bold;
                            lb0024.FontStyle = FontStyles.Italic;
                            lb0024.Width = wpText00022.Width / 8;
                            lb0024.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0024.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0024.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0024);
                            lb0025 = new Label();
                            lb0025.Content = Sam.ToString();
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            lb0025.Width = lb0024.Width - 5;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0025);
                            lb0024 = new Label();
                            lb0024.Content = "Elèves";
                            lb0024.FontSize = 11;
                            lb0024.FontWeight = FontWeights.Bold;
                            lb0024.FontStyle = FontStyles.Italic;
                            lb0024.Width = wpText00022.Width / 8;
                            lb0024.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0024.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0024.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0024);
                            lb0025 = new Label();
                            lb0025.Content = Elv.ToString();
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            lb0025.Width = lb0024.Width - 5;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.FontStyle = FontStyles.Italic;
                            lb0025.Width = 20;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(0, 0, 1, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0022 = new Label();
                            lb0022.Content = "";
                            lb0022.Height = 10;
                            lb0022.Width = wpText00022.Width;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.BorderThickness = new Thickness(1, 0, 1, 0);
                            wpText00022.Children.Add(lb0022);


                            // Header of the branch table. Its widths, 110 + 240 + 170 + 50 + 120 =
                            // 690, are also used by every branch line below.
                            lb0025 = new Label();
                            lb0025.Content = "BRANCHE";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Width = 110;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(5, 9, 0, 0);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            // The 240-wide heading is split into four sub-headings of 60. Each
                            // branch line's four 60-wide cells sit under them.
                            WrapPanel wpText0003 = new WrapPanel();
                            wpText0003.Width = 240;
                            Label lb00030 = new Label();
                            lb00030.Content = "NOMBRE DE SALAIRES";
                            lb00030.FontSize = 11;
                            lb00030.FontWeight = FontWeights.Bold;
                            lb00030.Width = wpText0003.Width;

                            lb00030.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb00030.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00030.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText0003.Children.Add(lb00030);
                            lb0025 = new Label();
                            lb0025.Content = "Permanents";
                            lb0025.FontSize = 8;
                            lb0025.Width = wpText0003.Width / 4;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText0003.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "Temp./Jr./Occ.";
                            lb0025.FontSize = 8;
                            lb0025.Width = wpText0003.Width / 4;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText0003.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "Appr./Stag.";
                            lb0025.FontSize = 8;
                            lb0025.Width = wpText0003.Width / 4;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText0003.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "Elèves";
                            lb0025.FontSize = 8;
                            lb0025.Width = wpText0003.Width / 4;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText0003.Children.Add(lb0025);
                            wpText00022.Children.Add(wpText0003);

                            // Two stacked labels of 170 form the header for the contribution base
                            // column.
                            wpText0003 = new WrapPanel();
                            wpText0003.Width = 170;
                            lb00030 = new Label();
                            lb00030.Content = "TOTAL DES RENUMERATIONS";
                            lb00030.FontSize = 11;
                            lb00030.FontWeight = FontWeights.Bold;
                            lb00030.Width = wpText0003.Width;
                            lb00030.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00030.Padding = new Thickness(0, 8, 0, 1);
                            lb00030.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb00030.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText0003.Children.Add(lb00030);
                            lb00030 = new Label();
                            lb00030.Content = "SOUMISES A COTISATION";
                            lb00030.FontSize = 11;
                            lb00030.FontWeight = FontWeights.Bold;
                            lb00030.Width = wpText0003.Width;
                            lb00030.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00030.Padding = new Thickness(0, 1, 0, 8);
                            lb00030.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb00030.BorderThickness = new Thickness(1, 0, 0, 0);
                            wpText0003.Children.Add(lb00030);
                            wpText00022.Children.Add(wpText0003);
                            // Rate and amount-due headings. The amount-due heading has a right
                            // border to close the table edge.
                            lb0025 = new Label();
                            lb0025.Content = "TAUX";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Width = 50;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.Padding = new Thickness(0, 9, 5, 0);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "COTISATIONS DUES";
                            lb0025.FontSize = 11;
                            lb0025.FontWeight = FontWeights.Bold;
                            lb0025.Width = 120;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.Padding = new Thickness(0, 9, 5, 0);
                            lb0025.BorderThickness = new Thickness(1, 1, 1, 0);
                            wpText00022.Children.Add(lb0025);

                            // First branch. Each branch has a two-line name panel, four 60-wide
                            // amount cells, a base, a fixed rate label and the computed amount.
                            wpText0003 = new WrapPanel();
                            wpText0003.Width = 110;
                            lb00030 = new Label();
                            lb00030.Content = "Assurance";
                            lb00030.FontSize = 11;
                            lb00030.FontWeight = FontWeights.Bold;
                            lb00030.Width = wpText0003.Width;
                            lb00030.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00030.Padding = new Thickness(5, 9, 0, 1);
                            lb00030.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText0003.Children.Add(lb00030);
                            lb00030 = new Label();
                            lb00030.Content = "vieillesse";
                            lb00030.FontSize = 11;
                            lb00030.FontWeight = FontWeights.Bold;
                            lb00030.Width = wpText0003.Width;
                            lb00030.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00030.Padding = new Thickness(5, 1, 0, 9);
                            lb00030.BorderThickness = new Thickness(1, 0, 0, 0);
                            wpText0003.Children.Add(lb00030);
                            wpText00022.Children.Add(wpText0003);
                            // The first cell sums empty and "PE" positions. Non-positive values in
                            // these cells print "0", not "-".
                            lb0025 = new Label();
                            lecte = format(totalBcp.ToString(), PDecimal);
                            lecte = totalBcp > 0 ? totalBcp.ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            // Second cell: the "TE", "JO" and "OC" amounts added together.
                            lb0025 = new Label();
                            lecte = format((totalBcpAssu + totalBcpVieil + totalBcpRisque).ToString(), PDecimal);
                            lecte = (totalBcpAssu + totalBcpVieil + totalBcpRisque) > 0 ? (totalBcpAssu + totalBcpVieil + totalBcpRisque).ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            // Third cell: the "AP" and "ST" amounts added together. The fourth
                            // cell is a gray blank for this branch.
                            lb0025 = new Label();
                            lecte = format((totalBcpTax + totalBcpPfam).ToString(), PDecimal);
                            lecte = (totalBcpTax + totalBcpPfam) > 0 ? (totalBcpTax + totalBcpPfam).ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            // Gray cells mark the sub-columns a branch leaves out.
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.Background = System.Windows.Media.Brushes.Gray;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            // Base of this branch: the grand total minus the "EL" and "EX"
                            // amounts. Example: 1000000 total with 100000 "EL" and 50000 "EX"
                            // gives 850000.
                            lb0025 = new Label();
                            lecte = format((totalbrute - totalBcpEleves - totalBcpPSante).ToString(), PDecimal);
                            lecte = (totalbrute - totalBcpEleves - totalBcpPSante) > 0 ? (totalbrute - totalBcpEleves - totalBcpPSante).ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 11;
                            lb0025.Width = 170;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 5, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "11 %";
                            lb0025.FontSize = 11;
                            lb0025.Width = 50;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 5, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            // 11 % of the base. With the 850000 example this gives 93500. A value
                            // of zero or less prints "-".
                            double laval = 11 * (totalbrute - totalBcpEleves - totalBcpPSante) / 100;
                            // lie1042 accumulates the three branch contributions and is printed as
                            // the main contributions line.
                            double lie1042 = laval;

                            lecte = format(laval.ToString(), PDecimal);
                            lecte = laval > 0 ? laval.ToString(lecte) : "-";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 11;
                            lb0025.Width = 120;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 5, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 1, 0);
                            wpText00022.Children.Add(lb0025);

                            // Second branch, with the same first three amount cells. The fourth
                            // cell shows the "EL" amount instead of a gray blank.
                            wpText0003 = new WrapPanel();
                            wpText0003.Width = 110;
                            lb00030 = new Label();
                            lb00030.Content = "Risques";
                            lb00030.FontSize = 11;
                            lb00030.FontWeight = FontWeights.Bold;
                            lb00030.Width = wpText0003.Width;
                            lb00030.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00030.Padding = new Thickness(5, 9, 0, 1);
                            lb00030.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText0003.Children.Add(lb00030);
                            lb00030 = new Label();
                            lb00030.Content = "Professionnels";
                            lb00030.FontSize = 11;
                            lb00030.FontWeight = FontWeights.Bold;
                            lb00030.Width = wpText0003.Width;
                            lb00030.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00030.Padding = new Thickness(5, 1, 0, 9);
                            lb00030.BorderThickness = new Thickness(1, 0, 0, 0);
                            wpText0003.Children.Add(lb00030);
                            wpText00022.Children.Add(wpText0003);
                            lb0025 = new Label();
                            lecte = format(totalBcp.ToString(), PDecimal);
                            lecte = totalBcp > 0 ? totalBcp.ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            lecte = format((totalBcpAssu + totalBcpVieil + totalBcpRisque).ToString(), PDecimal);
                            lecte = (totalBcpAssu + totalBcpVieil + totalBcpRisque) > 0 ? (totalBcpAssu + totalBcpVieil + totalBcpRisque).ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            lecte = format((totalBcpTax + totalBcpPfam).ToString(), PDecimal);
                            lecte = (totalBcpTax + totalBcpPfam) > 0 ? (totalBcpTax + totalBcpPfam).ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            // The "EL" amount appears here because this branch's base keeps it.
                            lb0025 = new Label();
                            lecte = format(totalBcpEleves.ToString(), PDecimal);
                            lecte = totalBcpEleves > 0 ? totalBcpEleves.ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            // Base of this branch: the grand total minus only the "EX" amount.
                            // With the example above, 1000000 − 50000 = 950000.
                            lb0025 = new Label();
                            lecte = format((totalbrute - totalBcpPSante).ToString(), PDecimal);
                            lecte = (totalbrute - totalBcpPSante) > 0 ? (totalbrute - totalBcpPSante).ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 11;
                            lb0025.Width = 170;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 5, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "3,50 %";
                            lb0025.FontSize = 11;
                            lb0025.Width = 50;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 5, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            // 3.5 % of the base: 950000 gives 33250, added to lie1042. Here a
                            // non-positive result prints "0".
                            laval = 3.5 * (totalbrute - totalBcpPSante) / 100;
                            lie1042 = lie1042 + laval;
                            lecte = format(laval.ToString(), PDecimal);
                            lecte = laval > 0 ? laval.ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 11;
                            lb0025.Width = 120;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 5, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 1, 0);
                            wpText00022.Children.Add(lb0025);

                            // Third branch. Only the first two amount cells are filled, and the
                            // other two are gray.
                            wpText0003 = new WrapPanel();
                            wpText0003.Width = 110;
                            lb00030 = new Label();
                            lb00030.Content = "Prestations";
                            lb00030.FontSize = 11;
                            lb00030.FontWeight = FontWeights.Bold;
                            lb00030.Width = wpText0003.Width;
                            lb00030.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00030.Padding = new Thickness(5, 9, 0, 1);
                            lb00030.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText0003.Children.Add(lb00030);
                            lb00030 = new Label();
                            lb00030.Content = "Familiales";
                            lb00030.FontSize = 11;
                            lb00030.FontWeight = FontWeights.Bold;
                            lb00030.Width = wpText0003.Width;
                            lb00030.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb00030.Padding = new Thickness(5, 1, 0, 9);
                            lb00030.BorderThickness = new Thickness(1, 0, 0, 0);
                            wpText0003.Children.Add(lb00030);
                            wpText00022.Children.Add(wpText0003);
                            lb0025 = new Label();
                            lecte = format(totalBcp.ToString(), PDecimal);
                            lecte = totalBcp > 0 ? totalBcp.ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            lecte = format((totalBcpAssu + totalBcpVieil + totalBcpRisque).ToString(), PDecimal);
                            lecte = (totalBcpAssu + totalBcpVieil + totalBcpRisque) > 0 ? (totalBcpAssu + totalBcpVieil + totalBcpRisque).ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 10;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            // Gray cells for this branch's third and fourth sub-columns, whose
                            // amounts are subtracted from its base.
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.FontSize = 10;
                            lb0025.Background = System.Windows.Media.Brushes.Gray;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "";
                            lb0025.FontSize = 10;
                            lb0025.Background = System.Windows.Media.Brushes.Gray;
                            lb0025.Width = 60;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 0, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            // Base: the grand total minus the "EL", "AP", "ST" and "EX" amounts.
                            // Example: 1000000 − 100000 − 200000 − 50000 = 650000 when the "AP"
                            // and "ST" amounts are 200000 together.
                            lb0025 = new Label();
                            lecte = format((totalbrute - totalBcpEleves - totalBcpTax - totalBcpPfam - totalBcpPSante).ToString(), PDecimal);
                            lecte = (totalbrute - totalBcpEleves - totalBcpTax - totalBcpPfam - totalBcpPSante) > 0 ? (totalbrute - totalBcpEleves - totalBcpTax - totalBcpPfam - totalBcpPSante).ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 11;
                            lb0025.Width = 170;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 5, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            lb0025.Content = "7 %";
                            lb0025.FontSize = 11;
                            lb0025.Width = 50;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 5, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 0, 0);
                            wpText00022.Children.Add(lb0025);
                            lb0025 = new Label();
                            // 7 % of the base: 650000 gives 45500. With the earlier branches,
                            // lie1042 becomes 93500 + 33250 + 45500 = 172250.
                            laval = 7 * (totalbrute - totalBcpEleves - totalBcpTax - totalBcpPfam - totalBcpPSante) / 100;
                            lie1042 = lie1042 + laval;
                            lecte = format(laval.ToString(), PDecimal);
                            lecte = laval > 0 ? laval.ToString(lecte) : "0";
                            lb0025.Content = lecte;
                            lb0025.FontSize = 11;
                            lb0025.Width = 120;
                            lb0025.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0025.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0025.Padding = new Thickness(0, 9, 5, 1);
                            lb0025.BorderThickness = new Thickness(1, 1, 1, 0);
                            wpText00022.Children.Add(lb0025);
                            // A full-width label with only a top border closes the branch table.
                            lb0022 = new Label();
                            lb0022.Content = "";
                            lb0022.Height = 10;
                            lb0022.Width = wpText00022.Width;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.BorderThickness = new Thickness(0, 1, 0, 0);
                            wpText00022.Children.Add(lb0022);


                            // Total lines pair a right-aligned caption 690 − 120 = 570 wide with a
                            // 120-wide box under the amount-due column.
                            lb0022 = new Label();
                            lb0022.Content = "Cotisations principales :";
                            lb0022.FontSize = 11;
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0022.Width = wpText00022.Width - 120;
                            lb0022.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0022);
                            lb0022 = new Label();
                            // Prints the sum of the three branch amounts, or "-" when the sum is
                            // zero or less.
                            lecte = format(lie1042.ToString(), PDecimal);
                            lecte = lie1042 > 0 ? lie1042.ToString(lecte) : "-";
                            lb0022.Content = lecte;
                            lb0022.FontSize = 11;
                            lb0022.Width = 120;
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.BorderThickness = new Thickness(1, 1, 1, 0);
                            wpText00022.Children.Add(lb0022);
                            // The surcharge and grand-total boxes are left empty. The footnote at
                            // the bottom of the form marks them as filled in by the fund.
                            lb0022 = new Label();
                            lb0022.Content = "Majorations de retard** :";
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0022.FontSize = 11;
                            lb0022.Width = wpText00022.Width - 120;
                            lb0022.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0022);
                            lb0022 = new Label();
                            lb0022.Content = "";
                            lb0022.Width = 120;
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0022.FontSize = 11;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.BorderThickness = new Thickness(1, 1, 1, 0);
                            wpText00022.Children.Add(lb0022);
                            lb0022 = new Label();
                            lb0022.Content = "Majorations pour non production** :";
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0022.FontSize = 11;
                            lb0022.Width = wpText00022.Width - 120;
                            lb0022.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0022);
                            lb0022 = new Label();
                            lb0022.Content = "";
                            lb0022.Width = 120;
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0022.FontSize = 11;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.BorderThickness = new Thickness(1, 1, 1, 0);
                            wpText00022.Children.Add(lb0022);
                            // Only this box has a full border, which closes the column of boxes at
                            // the bottom.
                            lb0022 = new Label();
                            lb0022.Content = "Total des cotisations dues** :";
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0022.FontSize = 11;
                            lb0022.Width = wpText00022.Width - 120;
                            lb0022.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0022);
                            lb0022 = new Label();
                            lb0022.Content = "";
                            lb0022.Width = 120;
                            lb0022.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            lb0022.FontSize = 11;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.BorderThickness = new Thickness(1);
                            wpText00022.Children.Add(lb0022);
                            // Signature area: 200-wide left labels with 690 − 200 wide right
                            // labels, two per line.
                            lb0022 = new Label();
                            lb0022.Content = "Certifié exact le " + DateTime.Today.ToShortDateString();
                            lb0022.FontSize = 11;
                            lb0022.FontWeight = FontWeights.DemiBold;
                            lb0022.Width = 200;
                            lb0022.Margin = new Thickness(0, 20, 0, 0);
                            lb0022.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0022);
                            // Placeholder caption for the signer's name. No name is filled in by
                            // the code.
                            lb0022 = new Label();
                            lb0022.Content = "Nom & Prénom";
                            lb0022.Width = wpText00022.Width - 200;
                            lb0022.Padding = new Thickness(5, 15, 5, 0);
                            lb0022.Margin = new Thickness(0, 20, 0, 0);
                            lb0022.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0022);
                            lb0022 = new Label();
                            lb0022.Content = "à " + _laVille + " .............";
                            lb0022.FontSize = 12;
                            lb0022.FontWeight = FontWeights.DemiBold;
                            lb0022.Width = 200;
                            lb0022.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0022);
                            lb0022 = new Label();
                            lb0022.Content = "Signature et Cachet";
                            lb0022.Width = wpText00022.Width - 200;
                            lb0022.Padding = new Thickness(5, 0, 5, 5);
                            lb0022.BorderThickness = new Thickness(0);
                            wpText00022.Children.Add(lb0022);
                            // Footnote line: three labels a third of the width each, pushed 100
                            // down. The first and third have top rules.
                            lb0022 = new Label();
                            lb0022.Content = "N.B : Pour tous vos reglements,";
                            lb0022.FontSize = 10;
                            lb0022.Width = wpText00022.Width / 3;

                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.Margin = new Thickness(0, 100, 0, 0);
                            lb0022.Padding = new Thickness(0, 1, 5, 1);
                            lb0022.BorderThickness = new Thickness(0, 1, 0, 0);
                            wpText00022.Children.Add(lb0022);
                            lb0022 = new Label();
                            lb0022.Content = "";
                            lb0022.FontSize = 11;
                            lb0022.FontWeight = FontWeights.DemiBold;
                            lb0022.Width = wpText00022.Width / 3;
                            lb0022.Margin = new Thickness(0, 100, 0, 0);
                            lb0022.Padding = new Thickness(5, 1, 5, 1);
                            wpText00022.Children.Add(lb0022);
                            lb0022 = new Label();
                            lb0022.Content = "** Cases à remplir par la Caisse";
                            lb0022.FontSize = 10;
                            lb0022.Width = wpText00022.Width / 3;
                            lb0022.BorderBrush = System.Windows.Media.Brushes.Gray;
                            lb0022.Margin = new Thickness(0, 100, 0, 0);
                            lb0022.Padding = new Thickness(0, 1, 5, 1);
                            lb0022.BorderThickness = new Thickness(0, 1, 0, 0);
                            wpText00022.Children.Add(lb0022);
                            // Width 690 − 80 leaves room on the line for the small logo image that
                            // follows.
                            lb0022 = new Label();
                            lb0022.Content = "prière rappeler votre N° Employeur.";
                            lb0022.FontSize = 10;
                            lb0022.Width = wpText00022.Width - 80;
                            lb0022.Padding = new Thickness(0, 0, 5, 1);
                            wpText00022.Children.Add(lb0022);
                            // Reuses the same print logo source as the page footers, 19 high.
                            Image img0022 = new Image();
                            img0022.Height = 19;
                            img0022.Source = imgLogoImpression.Source;
                            wpText00022.Children.Add(img0022);

                            // The form body is placed next to the image column, and the whole
                            // panel goes into row 1 of the summary table.
                            wpText0002.Children.Add(wpText00022);
                            paragraph0002.Inlines.Add(wpText0002);

                            Tablecell0002.Blocks.Add(paragraph0002);
                            HrowGroup011.Rows[1].Cells.Add(Tablecell0002);
                        }
                        #endregion
                        // Page counter compared with laDernierePageIntab to decide where the
                        // last-page elements go. It only goes up once a page is complete.
                        currentPage += 1;
                    }
                    #endregion

                }

                #endregion
            }
            catch (Exception Mse)
            {
                // Any exception during gathering, parsing or layout ends up here. The message
                // shows the exception text followed by a fixed printing notice, and the method
                // still returns the partly built document.
                MessageBox.Show(Mse.Message + "Erreur d'impression, vérifier que votre imprimante et bien en marche", "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The caller receives the document in every case. It is empty when no employee passed
            // the filter or when the failure came before the first table was added.
            return document;
        }

    }
}
