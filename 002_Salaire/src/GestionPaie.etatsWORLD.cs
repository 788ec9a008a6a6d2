/*
 * Builds the printable payroll summary as a WPF FlowDocument for one period chosen through the
 * filter combo, with one table for each group of up to 30 records. The method first selects rows
 * from mesTrait in one of three ways: by period code, by month, or by pay date. Both month-based
 * filters are also limited to _whichYear. It then reads every amount column into parallel
 * per-record arrays and keeps running grand totals in the same pass. A second pass lays those
 * arrays out page by page, and only the last page prints the grand totals and the signature
 * blocks. Any exception stops the build and shows a message box, and the pages already built are
 * still returned.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour GestionPaie.xaml
    /// </summary>
    public partial class GestionPaie : Window
    {
        /// <summary>
        /// Takes the typed period text and returns the filled document. The filter branches below
        /// rewrite the argument, so the title shows the rewritten text rather than what was typed.
        /// It reads form controls and class fields (mesTrait, mesEmp, mesVarInd, mesVarRet, the
        /// column-name fields and the signature names), so those need to hold their data before it
        /// is called.
        /// </summary>
        private FlowDocument documentEtatWORLD(string _period)
        {
            // Created outside the try so the return at the end always has a document to hand back,
            // even when the build fails partway.
            var flowDoc_World = new FlowDocument();
            try
            {
                // Setting ColumnWidth equal to PageWidth keeps WPF from splitting the page into
                // several text columns, so each wide table spans the full 1425-unit width. The 22
                // boxes of one printed line add up to 1030 units of it.
                flowDoc_World.Name = "flowDoc";
                flowDoc_World.FontFamily = new FontFamily("Arial");
                flowDoc_World.FontSize = 9;
                flowDoc_World.ColumnWidth = 1425;
                flowDoc_World.PageWidth = 1425;

                /////Variable///////
                String _leMois = "LE CODE PERIODE";
                // Default selection: records whose PeriodePaie text equals the argument exactly,
                // ordered by Code. It stays in force when the combo is neither "Mois" nor "Date
                // Paie", or when the period text is empty, and the title then says "LE CODE
                // PERIODE". The query is deferred, so nothing is read until it is counted below.
                EnumerableRowCollection<DataRow> query0 = from rows in mesTrait.AsEnumerable()
                                                          where rows["PeriodePaie"].ToString() == _period
                                                          orderby rows.Field<string>("Code")
                                                          select rows;
                // Month filter: the period text is turned into a month number, and records are
                // matched on their Mois and Annee columns instead of PeriodePaie.
                if (cbVariableFiltre.Text == "Mois" && _period.Length >= 1)
                {
                    // Slashes become dashes so that a single LastIndexOf("-") handles both
                    // separators. For example, "P/03" becomes "P-03". The rewritten text is also
                    // what the title prints.
                    _period = _period.Replace("/", "-");
                    int _lemois;

                    // Text that IsNumeric accepts is used as the month itself, so "7" gives 7.
                    // Other text without a dash falls back to today's month. Otherwise the two
                    // characters after the last dash are parsed, so "P-03" gives 3. Fewer than two
                    // characters there, or non-digits, make Substring or int.Parse throw, which
                    // ends in the catch at the bottom.
                    if (!IsNumeric(_period))
                        if (!_period.Contains("-"))
                            _lemois = DateTime.Today.Month;
                        else
                            _lemois = int.Parse(_period.Substring(_period.LastIndexOf("-") + 1, 2));
                    else
                        _lemois = int.Parse(_period);
                    // Replaces the default query. Only the month number and _whichYear decide the
                    // match, so any year written in the typed text plays no part: "P-03" selects
                    // month 3 of _whichYear.
                    query0 = from rows in mesTrait.AsEnumerable()
                             where rows.Field<Int32>("Mois") == _lemois && rows.Field<int>("Annee") == _whichYear
                             orderby rows.Field<string>("Code")
                             select rows;
                    _leMois = "LE MOIS";
                }
                // Pay-date filter: the text is read as a day/month date, reduced to its month, and
                // matched on Mois and Annee with _whichYear, like the month filter.
                if (cbVariableFiltre.Text == "Date Paie" && _period.Length >= 1)
                {
                    // Appends "/" and the current year only to text of five characters or fewer
                    // that holds a "/" or "-". So "15/03" (length 5, has "/") gets "/" plus the
                    // year. Longer text is left alone, and so is text with no separator, such as
                    // "7", because the condition then yields an empty suffix.
                    _period = _period + (((_period.Length > 5) || !_period.Contains("/") && !_period.Contains("-")) ? "" : "/" + DateTime.Now.Year);
                    int _lemois;

                    // Non-numeric text goes through DateTime.Parse under the current culture and
                    // only its month is kept; with a day-first culture, "15/03/" plus a year gives
                    // 3. Numeric text is taken as the month number directly. Text that cannot be
                    // parsed throws into the catch.
                    if (!IsNumeric(_period))
                        _lemois = DateTime.Parse(_period).Month;
                    else
                        _lemois = int.Parse(_period);
                    query0 = from rows in mesTrait.AsEnumerable()
                             where rows.Field<Int32>("Mois") == _lemois && rows.Field<int>("Annee") == _whichYear
                             orderby rows.Field<string>("Code")
                             select rows;
                    _leMois = "LA DATE";
                }
                // Runs the chosen query once to size the arrays. The foreach below runs it again,
                // so both passes see the same rows as long as mesTrait is not changed in between.
                // With zero records the page loop never runs, and the returned document has no
                // table.
                int _nbreEnreg = query0.Count();
                // Parallel arrays filled in query order: slot i of every array belongs to the same
                // record, and the page loop reads all of them through one shared index.
                string[] matr = new string[_nbreEnreg + 2]; string[] noms = new string[_nbreEnreg + 2];
                double[] _base = new double[_nbreEnreg + 2]; double[] _prime = new double[_nbreEnreg + 2]; double[] _cherte = new double[_nbreEnreg + 2];
                double[] _trans = new double[_nbreEnreg + 2];
                double[] _risq = new double[_nbreEnreg + 2]; double[] _resp = new double[_nbreEnreg + 2]; double[] _loge = new double[_nbreEnreg + 2];
                double[] _avtg = new double[_nbreEnreg + 2];
                double[] _brut = new double[_nbreEnreg + 2]; double[] _secu1 = new double[_nbreEnreg + 2];
                double[] _secu2 = new double[_nbreEnreg + 2];
                double[] _impot = new double[_nbreEnreg + 2]; double[] _ret20 = new double[_nbreEnreg + 2];
                double[] _retAvance = new double[_nbreEnreg + 2]; double[] _net = new double[_nbreEnreg + 2];
                double[] _pat1 = new double[_nbreEnreg + 2]; double[] _pat2 = new double[_nbreEnreg + 2];
                double[] _pat3 = new double[_nbreEnreg + 2]; double[] _cout = new double[_nbreEnreg + 2];

                // Grand totals over all selected records, summed in the same pass that fills the
                // arrays. They are printed only on the last page, so they cover every page, not
                // just that one.
                double _totalBase = 0;
                double _totalPrime = 0;
                double _totalCherte = 0;
                double _totalTrans = 0;
                double _totalRisq = 0;
                double _totalResp = 0;
                double _totalLoge = 0;
                double _totalAvtg = 0;
                double _totalBrut = 0;
                double _totalSecu1 = 0;
                double _totalSecu2 = 0;
                double _totalImpot = 0;
                double _totalRet20 = 0;
                double _totalRetAvance = 0;
                double _totalNet = 0;
                double _totalPat1 = 0;
                double _totalPat2 = 0;
                double _totalPat3 = 0;
                double _totalCout = 0;

                // i indexes the arrays. valDouble and _oldVal are scratch values reused for every
                // column, so each block sets them afresh before use.
                int i = 0;
                double valDouble;
                string _oldVal = "";
                foreach (var rows in query0.AsEnumerable())
                {
                    _oldVal = rows["Matricule"].ToString();
                    matr[i] = _oldVal;
                    // The record's Code is the key compared with NumIdent in mesEmp to find the
                    // name printed on the line.
                    _oldVal = rows["Code"].ToString();
                    var query1 = from rowsEmp in mesEmp.AsEnumerable()
                                 where rowsEmp.Field<string>("NumIdent") == _oldVal
                                 select rowsEmp;
                    foreach (var rowsEmp in query1.AsEnumerable())
                    {
                        // If several employees share the code, the last one read wins. If none
                        // matches, noms[i] stays null, and the line prints with no name.
                        _oldVal = rowsEmp["NomEmp"].ToString() + " " + rowsEmp["PrenomEmp"].ToString();
                        noms[i] = _oldVal;
                    }
                    // Pattern used for every amount. The cell's text is read, and empty text
                    // (which a DBNull cell gives) counts as 0. Anything else goes through
                    // double.Parse in the current culture. Text it rejects, or a column name the
                    // row lacks, throws and ends the build in the catch.
                    _oldVal = rows["Salaire Base"].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalBase += valDouble;
                    _base[i] = valDouble;

                    // The column name held in NomPrime_Fnct is used as it stands, with no bracket
                    // stripping, and the same text heads this column in the header row.
                    _oldVal = rows[NomPrime_Fnct].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalPrime += valDouble;
                    _prime[i] = valDouble;

                    // The "Prime Anc" column fills _cherte, which prints under the "Prime Anc."
                    // header.
                    _oldVal = rows["Prime Anc"].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalCherte += valDouble;
                    _cherte[i] = valDouble;

                    // Square brackets are stripped from the name held in the field before indexing
                    // the row, so "[Nom Col]" looks up the column "Nom Col". A name without
                    // brackets passes through unchanged.
                    _oldVal = rows[Idem_Trans.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalTrans += valDouble;
                    _trans[i] = valDouble;

                    // Idem_Log fills _loge, which both the line and the total print in the column
                    // headed "Terrain".
                    _oldVal = rows[Idem_Log.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalLoge += valDouble;
                    _loge[i] = valDouble;

                    // Idem_Resp fills _resp, which prints in the column headed "Caisse".
                    _oldVal = rows[Idem_Resp.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalResp += valDouble;
                    _resp[i] = valDouble;

                    // Idem_Risq fills _risq, which prints in the column headed "Risque".
                    _oldVal = rows[Idem_Risq.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalRisq += valDouble;
                    _risq[i] = valDouble;

                    // Many columns are summed into one "Autre Avant." figure: Idem_Expat,
                    // Idem_Autre1 to 4, Autre_Avant1 to 3, "Avtg Nature", and every column listed
                    // in mesVarInd. For example, with 100 in Idem_Expat, 50 in Idem_Autre1, 20 in
                    // "Avtg Nature", 30 in one mesVarInd column and the rest empty, the line shows
                    // 200.
                    _oldVal = rows[Idem_Expat.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[Idem_Autre1.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[Idem_Autre2.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[Idem_Autre3.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[Idem_Autre4.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[Autre_Avant1.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[Autre_Avant2.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[Autre_Avant3.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows["Avtg Nature"].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    // Each row of mesVarInd names one extra column through NomAbrege, and all of
                    // them are added. An empty mesVarInd adds nothing, while a NomAbrege that is
                    // not a column of the record throws.
                    foreach (var rowsVar in mesVarInd.AsEnumerable())
                    {
                        _oldVal = rows[rowsVar["NomAbrege"].ToString()].ToString();
                        valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    }
                    _totalAvtg += valDouble;
                    _avtg[i] = valDouble;

                    // The gross figure is read as stored, not rebuilt from the columns above, so
                    // the parts printed on a line need not add up to it.
                    _oldVal = rows["Salaire brut"].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalBrut += valDouble;
                    _brut[i] = valDouble;

                    // The first social column adds NomSecu1, NomSecu2 and NomSecu4, and prints
                    // under the header text held in NomSecu1.
                    _oldVal = rows[NomSecu1].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[NomSecu2].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[NomSecu4].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalSecu1 += valDouble;
                    _secu1[i] = valDouble;
                    // NomSecu3 alone fills _secu2, which prints under "Fond Social".
                    _oldVal = rows[NomSecu3].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalSecu2 += valDouble;
                    _secu2[i] = valDouble;

                    // NomImpot1 and NomImpot2 are added into one tax figure, shown under the
                    // header text held in NomImpot1.
                    _oldVal = rows[NomImpot1].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[NomImpot2].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalImpot += valDouble;
                    _impot[i] = valDouble;

                    // The "Autre retenue" figure sums Autre_Ret1 to 3, "Retenue Avtg Nature",
                    // "Absence" and every column named in mesVarRet.
                    _oldVal = rows[Autre_Ret1.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[Autre_Ret2.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[Autre_Ret3.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows["Retenue Avtg Nature"].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows["Absence"].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    // Same extra-column loop as for mesVarInd, here over the deduction variables;
                    // an empty mesVarRet adds nothing.
                    foreach (var rowsVar in mesVarRet.AsEnumerable())
                    {
                        _oldVal = rows[rowsVar["NomAbrege"].ToString()].ToString();
                        valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    }
                    _totalRet20 += valDouble;
                    _ret20[i] = valDouble;

                    // Ret_Avance fills _retAvance, which prints under "Avance Salaire".
                    _oldVal = rows[Ret_Avance.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalRetAvance += valDouble;
                    _retAvance[i] = valDouble;

                    // Net pay is read as stored, like the gross, not computed from the deductions.
                    _oldVal = rows["Net à payer"].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalNet += valDouble;
                    _net[i] = valDouble;

                    // The employer column headed "CNSS Pat." adds CRetenuPatP1 and CRetenuPatP4.
                    _oldVal = rows[CRetenuPatP1.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _oldVal = rows[CRetenuPatP4.Replace("[", "").Replace("]", "")].ToString();
                    valDouble += string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalPat1 += valDouble;
                    _pat1[i] = valDouble;
                    // CRetenuPatP2 alone fills the column headed "ANPE".
                    _oldVal = rows[CRetenuPatP2.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalPat2 += valDouble;
                    _pat2[i] = valDouble;

                    // CRetenuPatP3 alone fills the column headed "Fond S Pat.".
                    _oldVal = rows[CRetenuPatP3.Replace("[", "").Replace("]", "")].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalPat3 += valDouble;
                    _pat3[i] = valDouble;

                    // Total cost is read as stored and summed into the last total.
                    _oldVal = rows["Coût total"].ToString();
                    valDouble = string.IsNullOrEmpty(_oldVal) ? 0 : double.Parse(_oldVal);
                    _totalCout += valDouble;
                    _cout[i] = valDouble;

                    // Moves to the next slot only after every array has been set for this record,
                    // keeping all the arrays aligned.
                    i++;
                }

                // _totE counts the records still to print and drives the page loop. _npage is the
                // running index of the next record to print, across all pages. _pageUp is the
                // current page number, starting at 1.
                int _totE = _nbreEnreg;
                int _nbreLignes = 30;
                int _npage = 0;
                // _Rows is 31, the index of the last possible data row (rows 2 to 31 hold lines),
                // so the footer rows go at 32, 33 and 34.
                int _Rows = _nbreLignes + 1;
                // Exact quotient of records per 30-line page: 60 records give 2.0, and 65 give
                // 2.1666.
                double _ndPage = double.Parse(_totE.ToString()) / _nbreLignes;
                int _pageUp = 1;
                int _pageMid = (int)_ndPage;
                // Fewer than 30 records truncate to 0 pages, so the count is raised to 1.
                if (_pageMid == 0)
                {
                    _pageMid = 1;
                }
                else
                {
                    // Any remainder adds a page. For 65 records, 0.1666 * 100 truncates to 16,
                    // which is above 0, so the count becomes 3. The smallest possible remainder,
                    // 1/30, still gives 3 after truncation, so this works as rounding up.
                    if ((int)((_ndPage - _pageMid) * 100) > 0)
                    {
                        _pageMid++;
                    }
                }
                // One iteration per page. Each builds a fresh table, fills up to 30 lines and
                // subtracts them from _totE, so the loop runs ceil(n/30) times, matching _pageMid.
                while (_totE > 0)
                {
                    // Each page is its own Table, appended to the document in page order.
                    var table = new Table();
                    table.BorderBrush = Brushes.Transparent; table.BorderThickness = new Thickness(1);
                    table.Margin = new Thickness(10, 300, 15, 300);
                    table.CellSpacing = 0;
                    flowDoc_World.Blocks.Add(table);
                    // _colls is a row count of 35: rows 0 and 1 hold the title and headers, 2 to
                    // 31 the data, and 32 to 34 the footer. Rows are created up front so they can
                    // be filled by index. On a short last page the unused data rows stay without
                    // cells.
                    int _colls = _nbreLignes + 5;
                    // 21 columns are declared, but every row holds one cell spanning all of them.
                    // The visible columns come from the fixed widths of the boxes inside that
                    // cell.
                    for (int c = 0; c < 21; c++)
                    {
                        table.Columns.Add(new TableColumn());
                    }
                    var tableGroup = new TableRowGroup();
                    table.RowGroups.Add(tableGroup);
                    for (int r = 0; r < _colls; r++)
                    {
                        tableGroup.Rows.Add(new TableRow());
                    }
                    ////Row 0 //////
                    var cell = new TableCell();
                    // Title row: one spanning cell with two paragraphs. The first holds the logo
                    // or company name, the title and the date; the second holds the establishment
                    // and the agent count.
                    cell.ColumnSpan = 21;
                    var piParagraph = new Paragraph(); piParagraph.Margin = new Thickness(0, 5, 0, 0);
                    var pParagraph = new Paragraph(); pParagraph.Margin = new Thickness(0, 5, 0, 5);
                    // Company name from nom, uppercased. It is added to the line only when no
                    // external logo image is printed.
                    TextBlock tbSoc = new TextBlock(); tbSoc.Text = nom.ToUpper(); tbSoc.Width = 200; tbSoc.FontSize = 12; tbSoc.Foreground = Brushes.Green;
                    // The title joins the label chosen by the filter branch with the period text
                    // as rewritten there, so in month mode "P/03" shows as "P-03".
                    TextBlock tbTitre = new TextBlock(); tbTitre.Text = "ETAT RECAPITULATIF DE LA PAIE" + varsGlobe._devise + " POUR " + _leMois + " : " + _period;
                    tbTitre.Width = 730; tbTitre.Foreground = Brushes.Green; tbTitre.Margin = new Thickness(0, -25, 0, 0);
                    // Print date is today's date in the current culture's short format,
                    // right-aligned in an 80-wide block.
                    TextBlock tbdateIMA = new TextBlock(); tbdateIMA.Text = DateTime.Today.ToShortDateString();
                    tbdateIMA.Width = 80; tbdateIMA.TextAlignment = TextAlignment.Right; tbdateIMA.Foreground = Brushes.Green; tbdateIMA.Margin = new Thickness(0, -25, 0, 0);
                    // When the source text is not a pack URI (WPF's scheme for application
                    // resources), the logo image is printed at height 60. A pack source is
                    // replaced by the company name. Source has to be set and its text at least
                    // four characters long, or this line throws into the catch.
                    if (imgLogoS.Source.ToString().Substring(0, 4) != "pack")
                    {
                        var imgIcone = new System.Windows.Controls.Image();
                        imgIcone.Height = 60; imgIcone.Source = imgLogoS.Source; imgIcone.Margin = new Thickness(0, 0, 40, 0);
                        piParagraph.Inlines.Add(imgIcone);
                    }
                    else
                    {
                        // The negative top offsets given to the title and date are meant for
                        // sharing the line with the 60-high logo, so they are cleared when the
                        // text name is shown instead.
                        tbTitre.Margin = new Thickness(0, 0, 0, 0); tbdateIMA.Margin = new Thickness(0, 0, 0, 0);

                        piParagraph.Inlines.Add(tbSoc);
                    }
                    piParagraph.Inlines.Add(tbTitre); piParagraph.Inlines.Add(tbdateIMA);
                    TextBlock etabTbk = new TextBlock();
                    // Establishment label: the first filter's value when its combo starts with
                    // "Loca" and the value is filled. Otherwise, the second filter's value when
                    // both its combo and value are filled. Otherwise "Tous". Either value is
                    // uppercased.
                    etabTbk.Text = cbVariableFiltre.Text.StartsWith("Loca") && !string.IsNullOrEmpty(tbValeurFiltre.Text) ? tbValeurFiltre.Text.ToUpper()
                        : !string.IsNullOrEmpty(cbVariableFiltre1.Text) && !string.IsNullOrEmpty(tbValeurFiltre1.Text) ? tbValeurFiltre1.Text.ToUpper() : "Tous";
                    etabTbk.Width = 200; etabTbk.Foreground = Brushes.Green;
                    // The count is the whole selection, so every page shows the same number, not
                    // its own number of lines.
                    TextBlock tbNbrAgent = new TextBlock(); tbNbrAgent.Text = "Nombre d'agents : " + _nbreEnreg; tbNbrAgent.Width = 820;
                    tbNbrAgent.Foreground = Brushes.Green;
                    pParagraph.Inlines.Add(etabTbk); pParagraph.Inlines.Add(tbNbrAgent); 

                    cell.Blocks.Add(piParagraph);
                    cell.Blocks.Add(pParagraph);
                    tableGroup.Rows[0].Cells.Add(cell);
                    ////End Row 0 //////
                    ////Row 1 //////
                    TableCell cell1 = new TableCell();
                    // Header row: one spanning cell whose paragraph holds 22 TextBoxes side by
                    // side. The data and total boxes copy these widths, so changing a width here
                    // moves the whole column.
                    cell1.ColumnSpan = 21;
                    Paragraph parag = new Paragraph();
                    // Each box draws left, top and bottom borders only, so neighbouring boxes
                    // share one vertical line. The last box also draws a right border to close the
                    // row.
                    TextBox txt0 = new TextBox(); txt0.Text = "N°"; txt0.Width = 20;
                    txt0.BorderThickness = new Thickness(1, 1, 0, 1); txt0.BorderBrush = Brushes.Gray;
                    txt0.TextAlignment = TextAlignment.Right; txt0.Background = Brushes.LightGreen;
                    txt0.Height = 30; txt0.VerticalContentAlignment = System.Windows.VerticalAlignment.Center; 
                    parag.Inlines.Add(txt0);
                    TextBox txt1 = new TextBox(); txt1.Text = "Matricule"; txt1.Width = 40;
                    txt1.BorderThickness = new Thickness(1, 1, 0, 1); txt1.BorderBrush = Brushes.Gray;
                    txt1.TextAlignment = TextAlignment.Center; txt1.Background = Brushes.LightGreen;
                    txt1.Height = txt0.Height; txt1.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt1);
                    TextBox txt2 = new TextBox(); txt2.Text = "Nom et Prénom"; txt2.Width = 90
                        ; txt2.BorderThickness = new Thickness(1, 1, 0, 1);
                    txt2.BorderBrush = Brushes.Gray; txt2.TextAlignment = TextAlignment.Left; txt2.Background = Brushes.LightGreen;
                    // Headers wrap and are 30 high, so two-word labels can take two lines without
                    // widening the column.
                    txt2.TextWrapping = TextWrapping.Wrap; txt2.Height = txt0.Height;
                    txt2.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt2);
                    TextBox txt3 = new TextBox(); txt3.Text = "Salaire Base"; txt3.Width = 55;
                    txt3.BorderThickness = new Thickness(1, 1, 0, 1); txt3.BorderBrush = Brushes.Gray;
                    txt3.TextAlignment = TextAlignment.Right; txt3.Background = Brushes.LightGreen; txt3.TextWrapping = TextWrapping.Wrap;
                    txt3.Height = txt0.Height; txt3.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt3);
                    // This header, like the NomSecu1 and NomImpot1 ones, shows the column-name
                    // field's own text, so it follows whatever name the field holds.
                    TextBox txt4 = new TextBox(); txt4.Text = NomPrime_Fnct;
                    txt4.Width = 45;
                    txt4.BorderThickness = new Thickness(1, 1, 0, 1); txt4.BorderBrush = Brushes.Gray;
                    txt4.TextAlignment = TextAlignment.Right; txt4.Background = Brushes.LightGreen; txt4.TextWrapping = TextWrapping.Wrap;
                    txt4.Height = txt0.Height; txt4.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt4);
                    TextBox txt5 = new TextBox(); txt5.Text = "Prime Anc."; txt5.Width = 50;
                    txt5.BorderThickness = new Thickness(1, 1, 0, 1); txt5.BorderBrush = Brushes.Gray;
                    txt5.TextAlignment = TextAlignment.Right; txt5.Background = Brushes.LightGreen; txt5.TextWrapping = TextWrapping.Wrap;
                    txt5.Height = txt0.Height; txt5.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt5);
                    TextBox txt6 = new TextBox(); txt6.Text = "Transport"; txt6.Width = 50;
                    txt6.BorderThickness = new Thickness(1, 1, 0, 1); txt6.BorderBrush = Brushes.Gray;
                    txt6.TextAlignment = TextAlignment.Right; txt6.Background = Brushes.LightGreen; txt6.TextWrapping = TextWrapping.Wrap;
                    txt6.Height = txt0.Height; txt6.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt6);
                    TextBox txt7 = new TextBox(); txt7.Text = "Risque"; txt7.Width = 40;
                    txt7.BorderThickness = new Thickness(1, 1, 0, 1); txt7.BorderBrush = Brushes.Gray;
                    txt7.TextAlignment = TextAlignment.Right; txt7.Background = Brushes.LightGreen; txt7.TextWrapping = TextWrapping.Wrap;
                    txt7.Height = txt0.Height; txt7.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt7);
                    TextBox txt8 = new TextBox(); txt8.Text = "Terrain"; txt8.Width = 40;
                    txt8.BorderThickness = new Thickness(1, 1, 0, 1); txt8.BorderBrush = Brushes.Gray;
                    txt8.TextAlignment = TextAlignment.Right; txt8.Background = Brushes.LightGreen; txt8.TextWrapping = TextWrapping.Wrap;
                    txt8.Height = txt0.Height; txt8.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt8);
                    TextBox txt9 = new TextBox(); txt9.Text = "Caisse"; txt9.Width = 40;
                    txt9.BorderThickness = new Thickness(1, 1, 0, 1); txt9.BorderBrush = Brushes.Gray;
                    txt9.TextAlignment = TextAlignment.Right; txt9.Background = Brushes.LightGreen; txt9.TextWrapping = TextWrapping.Wrap;
                    txt9.Height = txt0.Height; txt9.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt9);
                    TextBox txt10 = new TextBox(); txt10.Text = "Autre Avant."; txt10.Width = 40;
                    txt10.BorderThickness = new Thickness(1, 1, 0, 1); txt10.BorderBrush = Brushes.Gray;
                    txt10.TextAlignment = TextAlignment.Right; txt10.Background = Brushes.LightGreen; txt10.TextWrapping = TextWrapping.Wrap;
                    txt10.Height = txt0.Height; txt10.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt10);
                    TextBox txt11 = new TextBox(); txt11.Text = "Salaire Brut"; txt11.Width = 55;
                    txt11.BorderThickness = new Thickness(1, 1, 0, 1); txt11.BorderBrush = Brushes.Gray;
                    txt11.TextAlignment = TextAlignment.Right; txt11.Background = Brushes.LightGreen; txt11.TextWrapping = TextWrapping.Wrap;
                    txt11.Height = txt0.Height; txt11.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt11);
                    TextBox txt12 = new TextBox(); txt12.Text = NomSecu1; txt12.Width = 45;
                    txt12.BorderThickness = new Thickness(1, 1, 0, 1); txt12.BorderBrush = Brushes.Gray;
                    txt12.TextAlignment = TextAlignment.Right; txt12.Background = Brushes.LightGreen; txt12.TextWrapping = TextWrapping.Wrap;
                    txt12.Height = txt0.Height; txt12.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt12);
                    TextBox txt13 = new TextBox(); txt13.Text = "Fond Social"; txt13.Width = 40;
                    txt13.BorderThickness = new Thickness(1, 1, 0, 1); txt13.BorderBrush = Brushes.Gray;
                    txt13.TextAlignment = TextAlignment.Right; txt13.Background = Brushes.LightGreen; txt13.TextWrapping = TextWrapping.Wrap;
                    txt13.Height = txt0.Height; txt13.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt13);
                    TextBox txt14 = new TextBox(); txt14.Text = NomImpot1; txt14.Width = 50;
                    txt14.BorderThickness = new Thickness(1, 1, 0, 1); txt14.BorderBrush = Brushes.Gray;
                    txt14.TextAlignment = TextAlignment.Right; txt14.Background = Brushes.LightGreen; txt14.TextWrapping = TextWrapping.Wrap;
                    txt14.Height = txt0.Height; txt14.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt14);
                    TextBox txt15 = new TextBox(); txt15.Text = "Avance Salaire"; txt15.Width = 45;
                    txt15.BorderThickness = new Thickness(1, 1, 0, 1); txt15.BorderBrush = Brushes.Gray;
                    txt15.TextAlignment = TextAlignment.Right; txt15.Background = Brushes.LightGreen; txt15.TextWrapping = TextWrapping.Wrap;
                    txt15.Height = txt0.Height; txt15.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt15);
                    TextBox txt16 = new TextBox(); txt16.Text = "Autre retenue"; txt16.Width = 40;
                    txt16.BorderThickness = new Thickness(1, 1, 0, 1); txt16.BorderBrush = Brushes.Gray;
                    txt16.TextAlignment = TextAlignment.Right; txt16.Background = Brushes.LightGreen; txt16.TextWrapping = TextWrapping.Wrap;
                    txt16.Height = txt0.Height; txt16.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt16);
                    TextBox txt17 = new TextBox(); txt17.Text = "Salaire Net"; txt17.Width = 55;
                    txt17.BorderThickness = new Thickness(1, 1, 0, 1); txt17.BorderBrush = Brushes.Gray;
                    txt17.TextAlignment = TextAlignment.Right; txt17.Background = Brushes.LightGreen; txt17.TextWrapping = TextWrapping.Wrap;
                    txt17.Height = txt0.Height; txt17.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt17);
                    TextBox txt18 = new TextBox(); txt18.Text = "CNSS Pat."; txt18.Width = 50;
                    txt18.BorderThickness = new Thickness(1, 1, 0, 1); txt18.BorderBrush = Brushes.Gray;
                    txt18.TextAlignment = TextAlignment.Right; txt18.Background = Brushes.LightGreen; txt18.TextWrapping = TextWrapping.Wrap;
                    txt18.Height = txt0.Height; txt18.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt18);
                    TextBox txt19 = new TextBox(); txt19.Text = "ANPE"; txt19.Width = 40;
                    txt19.BorderThickness = new Thickness(1, 1, 0, 1); txt19.BorderBrush = Brushes.Gray;
                    txt19.TextAlignment = TextAlignment.Right; txt19.Background = Brushes.LightGreen; txt19.TextWrapping = TextWrapping.Wrap;
                    txt19.Height = txt0.Height; txt19.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt19);
                    TextBox txt20 = new TextBox(); txt20.Text = "Fond S Pat."; txt20.Width = 40;
                    txt20.BorderThickness = new Thickness(1, 1, 0, 1); txt20.BorderBrush = Brushes.Gray;
                    txt20.TextAlignment = TextAlignment.Right; txt20.Background = Brushes.LightGreen; txt20.TextWrapping = TextWrapping.Wrap;
                    txt20.Height = txt0.Height; txt20.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt20);
                    TextBox txt21 = new TextBox(); txt21.Text = "Coût total"; txt21.Width = 60;
                    txt21.BorderThickness = new Thickness(1, 1, 1, 1); txt21.BorderBrush = Brushes.Gray;
                    txt21.TextAlignment = TextAlignment.Right; txt21.Background = Brushes.LightGreen; txt21.TextWrapping = TextWrapping.Wrap;
                    txt21.Height = txt0.Height; txt21.VerticalContentAlignment = txt0.VerticalContentAlignment; parag.Inlines.Add(txt21);

                    cell1.Blocks.Add(parag);
                    // The header cell goes into row 1, directly under the title row.
                    tableGroup.Rows[1].Cells.Add(cell1);
                    ////End Row 1 //////
                    ////Row R //////
                    string _format = ""; string _valTxt = "";
                    // r is the line on this page (0 to 29), while _npage picks the record and
                    // continues from the previous page.
                    for (int r = 0; r < _nbreLignes; r++) //Rows
                    {
                        // Stops filling the page once every selected record has been placed, which
                        // ends the last page. A record whose code matched no employee is still
                        // printed, with an empty name.
                        if (_npage >= _nbreEnreg) { break; } //Pour éviter les lignes blancs
                        // Each line is one spanning cell with no padding. Its boxes are 20 high
                        // and have no top border, so the lines stack under the header's bottom
                        // border without doubling it.
                        TableCell cell3 = new TableCell();
                        cell3.ColumnSpan = 21;
                        cell3.Padding = new Thickness(0);
                        Paragraph parag1 = new Paragraph();
                        parag1.Padding = new Thickness(0);
                        parag1.Margin = new Thickness(0);
                        // Width and alignment are copied from the header box of the same column,
                        // so the values line up under their headings.
                        TextBox txt30 = new TextBox(); txt30.Width = txt0.Width; txt30.TextAlignment = txt0.TextAlignment;
                        txt30.Height = 20; txt30.Padding = new Thickness(0); txt30.VerticalContentAlignment = VerticalAlignment.Center;
                        txt30.BorderThickness = new Thickness(1, 0, 0, 1); txt30.BorderBrush = Brushes.Gray;
                        // Sequence number runs across pages, so the first line of page 2 shows 31.
                        txt30.Text = (_npage + 1).ToString();
                        parag1.Inlines.Add(txt30);
                        TextBox txt31 = new TextBox(); txt31.Width = txt1.Width; txt31.TextAlignment = txt1.TextAlignment;
                        txt31.Height = txt30.Height; txt31.Padding = new Thickness(0); txt31.VerticalContentAlignment = VerticalAlignment.Center;
                        txt31.BorderThickness = new Thickness(1, 0, 0, 1); txt31.BorderBrush = Brushes.Gray; txt31.Text = matr[_npage];
                        parag1.Inlines.Add(txt31);
                        TextBox txt32 = new TextBox(); txt32.Width = txt2.Width; txt32.TextAlignment = txt2.TextAlignment;
                        txt32.Height = txt30.Height; txt32.Padding = new Thickness(0); txt32.VerticalContentAlignment = VerticalAlignment.Center;
                        txt32.BorderThickness = new Thickness(1, 0, 0, 1); txt32.BorderBrush = Brushes.Gray;
                        // noms holds null for a record whose code matched no employee, and the box
                        // then shows nothing.
                        txt32.Text = noms[_npage]; parag1.Inlines.Add(txt32);
                        TextBox txt33 = new TextBox(); txt33.Width = txt3.Width; txt33.TextAlignment = txt3.TextAlignment;
                        txt33.Height = txt30.Height; txt33.Padding = new Thickness(0); txt33.VerticalContentAlignment = VerticalAlignment.Center;
                        txt33.BorderThickness = new Thickness(1, 0, 0, 1); txt33.BorderBrush = Brushes.Gray;
                        // For every amount, format is given the value's text and PDecimal and
                        // returns the format string that ToString then applies.
                        _format = format(_base[_npage].ToString(), PDecimal); _valTxt = _base[_npage].ToString(_format); txt33.Text = _valTxt; 
                        parag1.Inlines.Add(txt33);
                        TextBox txt34 = new TextBox(); txt34.Width = txt4.Width; txt34.TextAlignment = txt4.TextAlignment;
                        txt34.Height = txt30.Height; txt34.Padding = new Thickness(0); txt34.VerticalContentAlignment = VerticalAlignment.Center;
                        txt34.BorderThickness = new Thickness(1, 0, 0, 1); txt34.BorderBrush = Brushes.Gray;
                        _format = format(_prime[_npage].ToString(), PDecimal); _valTxt = _prime[_npage].ToString(_format); txt34.Text = _valTxt; 
                        parag1.Inlines.Add(txt34);
                        TextBox txt35 = new TextBox(); txt35.Width = txt5.Width; txt35.TextAlignment = txt5.TextAlignment;
                        txt35.Height = txt30.Height; txt35.Padding = new Thickness(0); txt35.VerticalContentAlignment = VerticalAlignment.Center;
                        txt35.BorderThickness = new Thickness(1, 0, 0, 1); txt35.BorderBrush = Brushes.Gray;
                        _format = format(_cherte[_npage].ToString(), PDecimal); _valTxt = _cherte[_npage].ToString(_format); txt35.Text = _valTxt; 
                        parag1.Inlines.Add(txt35);
                        TextBox txt36 = new TextBox(); txt36.Width = txt6.Width; txt36.TextAlignment = txt6.TextAlignment;
                        txt36.Height = txt30.Height; txt36.Padding = new Thickness(0); txt36.VerticalContentAlignment = VerticalAlignment.Center;
                        txt36.BorderThickness = new Thickness(1, 0, 0, 1); txt36.BorderBrush = Brushes.Gray;
                        _format = format(_trans[_npage].ToString(), PDecimal); _valTxt = _trans[_npage].ToString(_format); txt36.Text = _valTxt; 
                        parag1.Inlines.Add(txt36);
                        TextBox txt37 = new TextBox(); txt37.Width = txt7.Width; txt37.TextAlignment = txt7.TextAlignment;
                        txt37.Height = txt30.Height; txt37.Padding = new Thickness(0); txt37.VerticalContentAlignment = VerticalAlignment.Center;
                        txt37.BorderThickness = new Thickness(1, 0, 0, 1); txt37.BorderBrush = Brushes.Gray;
                        _format = format(_risq[_npage].ToString(), PDecimal); _valTxt = _risq[_npage].ToString(_format); txt37.Text = _valTxt;
                        parag1.Inlines.Add(txt37);
                        TextBox txt38 = new TextBox(); txt38.Width = txt8.Width; txt38.TextAlignment = txt8.TextAlignment;
                        txt38.Height = txt30.Height; txt38.Padding = new Thickness(0); txt38.VerticalContentAlignment = VerticalAlignment.Center;
                        txt38.BorderThickness = new Thickness(1, 0, 0, 1); txt38.BorderBrush = Brushes.Gray;
                        _format = format(_loge[_npage].ToString(), PDecimal); _valTxt = _loge[_npage].ToString(_format); txt38.Text = _valTxt;
                        parag1.Inlines.Add(txt38);
                        TextBox txt39= new TextBox(); txt39.Width = txt9.Width; txt39.TextAlignment = txt9.TextAlignment;
                        txt39.Height = txt30.Height; txt39.Padding = new Thickness(0); txt39.VerticalContentAlignment = VerticalAlignment.Center;
                        txt39.BorderThickness = new Thickness(1, 0, 0, 1); txt39.BorderBrush = Brushes.Gray;
                        _format = format(_resp[_npage].ToString(), PDecimal); _valTxt = _resp[_npage].ToString(_format); txt39.Text = _valTxt;
                        parag1.Inlines.Add(txt39);
                        // From here on, the boxes reuse txt6's right alignment instead of their
                        // own header's. All of those headers are right-aligned too, so the result
                        // is the same.
                        TextBox txt40 = new TextBox(); txt40.Width = txt10.Width; txt40.TextAlignment = txt6.TextAlignment;
                        txt40.Height = txt30.Height; txt40.Padding = new Thickness(0); txt40.VerticalContentAlignment = VerticalAlignment.Center;
                        txt40.BorderThickness = new Thickness(1, 0, 0, 1); txt40.BorderBrush = Brushes.Gray;
                        _format = format(_avtg[_npage].ToString(), PDecimal); _valTxt = _avtg[_npage].ToString(_format); txt40.Text = _valTxt;
                        parag1.Inlines.Add(txt40);
                        TextBox txt41 = new TextBox(); txt41.Width = txt11.Width; txt41.TextAlignment = txt6.TextAlignment;
                        txt41.Height = txt30.Height; txt41.Padding = new Thickness(0); txt41.VerticalContentAlignment = VerticalAlignment.Center;
                        txt41.BorderThickness = new Thickness(1, 0, 0, 1); txt41.BorderBrush = Brushes.Gray;
                        _format = format(_brut[_npage].ToString(), PDecimal); _valTxt = _brut[_npage].ToString(_format); txt41.Text = _valTxt; 
                        parag1.Inlines.Add(txt41);
                        TextBox txt42 = new TextBox(); txt42.Width = txt12.Width; txt42.TextAlignment = txt6.TextAlignment;
                        txt42.Height = txt30.Height; txt42.Padding = new Thickness(0); txt42.VerticalContentAlignment = VerticalAlignment.Center;
                        txt42.BorderThickness = new Thickness(1, 0, 0, 1); txt42.BorderBrush = Brushes.Gray;
                        _format = format(_secu1[_npage].ToString(), PDecimal); _valTxt = _secu1[_npage].ToString(_format); txt42.Text = _valTxt; 
                        parag1.Inlines.Add(txt42);
                        TextBox txt43 = new TextBox(); txt43.Width = txt13.Width; txt43.TextAlignment = txt6.TextAlignment;
                        txt43.Height = txt30.Height; txt43.Padding = new Thickness(0); txt43.VerticalContentAlignment = VerticalAlignment.Center;
                        txt43.BorderThickness = new Thickness(1, 0, 0, 1); txt43.BorderBrush = Brushes.Gray;
                        _format = format(_secu2[_npage].ToString(), PDecimal); _valTxt = _secu2[_npage].ToString(_format); txt43.Text = _valTxt; 
                        parag1.Inlines.Add(txt43);
                        TextBox txt44 = new TextBox(); txt44.Width = txt14.Width; txt44.TextAlignment = txt6.TextAlignment;
                        txt44.Height = txt30.Height; txt44.Padding = new Thickness(0); txt44.VerticalContentAlignment = VerticalAlignment.Center;
                        txt44.BorderThickness = new Thickness(1, 0, 0, 1); txt44.BorderBrush = Brushes.Gray;
                        _format = format(_impot[_npage].ToString(), PDecimal); _valTxt = _impot[_npage].ToString(_format); txt44.Text = _valTxt; 
                        parag1.Inlines.Add(txt44);
                        TextBox txt45 = new TextBox(); txt45.Width = txt15.Width; txt45.TextAlignment = txt6.TextAlignment;
                        txt45.Height = txt30.Height; txt45.Padding = new Thickness(0); txt45.VerticalContentAlignment = VerticalAlignment.Center;
                        txt45.BorderThickness = new Thickness(1, 0, 0, 1); txt45.BorderBrush = Brushes.Gray;
                        // Avance Salaire comes before Autre retenue here, matching the header
                        // order, although the arrays were filled the other way round.
                        _format = format(_retAvance[_npage].ToString(), PDecimal); _valTxt = _retAvance[_npage].ToString(_format); txt45.Text = _valTxt;
                        parag1.Inlines.Add(txt45);
                        TextBox txt46 = new TextBox(); txt46.Width = txt16.Width; txt46.TextAlignment = txt6.TextAlignment;
                        txt46.Height = txt30.Height; txt46.Padding = new Thickness(0); txt46.VerticalContentAlignment = VerticalAlignment.Center;
                        txt46.BorderThickness = new Thickness(1, 0, 0, 1); txt46.BorderBrush = Brushes.Gray;
                        _format = format(_ret20[_npage].ToString(), PDecimal); _valTxt = _ret20[_npage].ToString(_format); txt46.Text = _valTxt;
                        parag1.Inlines.Add(txt46);
                        TextBox txt47 = new TextBox(); txt47.Width = txt17.Width; txt47.TextAlignment = txt6.TextAlignment;
                        txt47.Height = txt30.Height; txt47.Padding = new Thickness(0); txt47.VerticalContentAlignment = VerticalAlignment.Center;
                        txt47.BorderThickness = new Thickness(1, 0, 0, 1); txt47.BorderBrush = Brushes.Gray;
                        _format = format(_net[_npage].ToString(), PDecimal); _valTxt = _net[_npage].ToString(_format); txt47.Text = _valTxt;
                        parag1.Inlines.Add(txt47);
                        TextBox txt48 = new TextBox(); txt48.Width = txt18.Width; txt48.TextAlignment = txt6.TextAlignment;
                        txt48.Height = txt30.Height; txt48.Padding = new Thickness(0); txt48.VerticalContentAlignment = VerticalAlignment.Center;
                        txt48.BorderThickness = new Thickness(1, 0, 0, 1); txt48.BorderBrush = Brushes.Gray;
                        _format = format(_pat1[_npage].ToString(), PDecimal); _valTxt = _pat1[_npage].ToString(_format); txt48.Text = _valTxt; 
                        parag1.Inlines.Add(txt48);
                        TextBox txt49 = new TextBox(); txt49.Width = txt19.Width; txt49.TextAlignment = txt6.TextAlignment;
                        txt49.Height = txt30.Height; txt49.Padding = new Thickness(0); txt49.VerticalContentAlignment = VerticalAlignment.Center;
                        txt49.BorderThickness = new Thickness(1, 0, 0, 1); txt49.BorderBrush = Brushes.Gray;
                        _format = format(_pat2[_npage].ToString(), PDecimal); _valTxt = _pat2[_npage].ToString(_format); txt49.Text = _valTxt; 
                        parag1.Inlines.Add(txt49);
                        TextBox txt50 = new TextBox(); txt50.Width = txt20.Width; txt50.TextAlignment = txt6.TextAlignment;
                        txt50.Height = txt30.Height; txt50.Padding = new Thickness(0); txt50.VerticalContentAlignment = VerticalAlignment.Center;
                        txt50.BorderThickness = new Thickness(1, 0, 0, 1); txt50.BorderBrush = Brushes.Gray;
                        _format = format(_pat3[_npage].ToString(), PDecimal); _valTxt = _pat3[_npage].ToString(_format); txt50.Text = _valTxt; 
                        parag1.Inlines.Add(txt50);
                        TextBox txt51 = new TextBox(); txt51.Width = txt21.Width; txt51.TextAlignment = txt6.TextAlignment;
                        txt51.Height = txt30.Height; txt51.Padding = new Thickness(0); txt51.VerticalContentAlignment = VerticalAlignment.Center;
                        txt51.BorderThickness = new Thickness(1, 0, 1, 1); txt51.BorderBrush = Brushes.Gray;
                        _format = format(_cout[_npage].ToString(), PDecimal); _valTxt = _cout[_npage].ToString(_format); txt51.Text = _valTxt; 
                        parag1.Inlines.Add(txt51);
                        cell3.Blocks.Add(parag1);
                        // Line r goes into table row r + 2, after the title and header rows.
                        tableGroup.Rows[r + 2].Cells.Add(cell3);
                        // Moving to the next record and counting it off from _totE is what lets
                        // the while loop end.
                        _npage++;
                        _totE--;
                    }
                    ////End Row R round //////
                    if (_pageUp != _pageMid)
                    {
                        ////Row P + 1 page Up //////
                        TableCell cell4 = new TableCell();
                        // Footer for every page but the last: a page label with a note naming the
                        // page that holds the totals, then the print logo, then a line of three
                        // empty blocks.
                        cell4.ColumnSpan = 21;
                        cell4.Padding = new Thickness(0);
                        Paragraph parag2 = new Paragraph();
                        parag2.Padding = new Thickness(0);
                        // Numbering such as "Page 1/3". Its width equals the first two columns
                        // together.
                        TextBox txt60 = new TextBox(); txt60.Text = "Page " + _pageUp + "/" + _pageMid; 
                        txt60.Width = txt0.Width + txt1.Width;
                        txt60.BorderThickness = new Thickness(1, 0, 0, 1); txt60.BorderBrush = Brushes.Gray;
                        txt60.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt60);
                        TextBox txt61 = new TextBox(); txt61.Text = "Les totaux reportés à la page " + _pageMid + " "; txt61.Width = 1000;
                        txt61.BorderThickness = new Thickness(1, 0, 1, 1); txt61.BorderBrush = Brushes.Gray; 
                        txt61.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt61);
                        
                        cell4.Blocks.Add(parag2);
                        // Row 32 comes just after the last possible data row, so the footer keeps
                        // the same place whether the page is full or not.
                        tableGroup.Rows[_Rows + 1].Cells.Add(cell4);
                        ////End Row P round //////
                        ////Row P + 2 page Up //////
                        TableCell cell2 = new TableCell();
                        cell2.ColumnSpan = 21; cell2.Padding = new Thickness(0);
                        Paragraph parag3 = new Paragraph();
                        parag3.Padding = new Thickness(0, 2, 5, 0);
                        // An empty 1000-wide StackPanel pushes the 65 by 19 print logo toward the
                        // right end of the line.
                        StackPanel sp = new StackPanel(); sp.Width = 1000;
                        System.Windows.Controls.Image imgIcone = new System.Windows.Controls.Image();
                        imgIcone.Height = 19; imgIcone.Width = 65; imgIcone.Source = imgLogoImpression.Source;
                        parag3.Inlines.Add(sp);
                        parag3.Inlines.Add(imgIcone);
                        
                        cell2.Blocks.Add(parag3);
                        tableGroup.Rows[_Rows + 2].Cells.Add(cell2);
                        ////End Row P round //////
                        ////Row P + 3 page Up //////
                        TableCell cell3 = new TableCell();
                        cell3.ColumnSpan = 21; cell3.Padding = new Thickness(0);
                        Paragraph parag4 = new Paragraph();
                        parag4.Padding = new Thickness(0, 2, 5, 0);
                        // Three empty centred blocks sit where the last page places its three
                        // signature blocks.
                        TextBlock tb0 = new TextBlock(new Run("")); tb0.Width = 320; tb0.TextAlignment = TextAlignment.Center; 
                        TextBlock tb1 = new TextBlock(new Run("")); tb1.Width = 320; tb1.TextAlignment = TextAlignment.Center; 
                        TextBlock tb2 = new TextBlock(new Run("")); tb2.Width = 320; tb2.TextAlignment = TextAlignment.Center; 
                        parag4.Inlines.Add(tb0); parag4.Inlines.Add(tb1); parag4.Inlines.Add(tb2);
                        cell3.Blocks.Add(parag4);
                        tableGroup.Rows[_Rows + 3].Cells.Add(cell3);
                        ////End Row P round //////
                    }
                    else
                    {
                        ////Last R row //////
                        TableCell cell2 = new TableCell();
                        // Last-page footer: the page label and the grand totals line, then the
                        // print logo, then the signatures.
                        cell2.ColumnSpan = 21; cell2.Padding = new Thickness(0);
                        Paragraph parag2 = new Paragraph();
                        parag2.Padding = new Thickness(0);
                        TextBox txt60 = new TextBox(); txt60.Text = "Page " + _pageUp + "/" + _pageMid; txt60.Width = txt0.Width + txt1.Width; 
                        txt60.VerticalContentAlignment = VerticalAlignment.Center;
                        txt60.BorderThickness = new Thickness(1, 0, 0, 1); txt60.BorderBrush = Brushes.Gray;
                        txt60.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt60);

                        // The "Totaux :" label takes the name column's width, so each total lands
                        // under its own column.
                        TextBox txt61 = new TextBox(); txt61.Text = "Totaux :"; txt61.Width = txt2.Width;
                        txt61.VerticalContentAlignment = VerticalAlignment.Center; txt61.TextAlignment = TextAlignment.Right;
                        txt61.BorderThickness = new Thickness(1, 0, 0, 1); txt61.BorderBrush = Brushes.Gray;
                        txt61.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt61);
                        
                        // Each total comes from the sums built before paging, so it covers every
                        // record on every page. It uses the same format call as the lines and the
                        // matching header width.
                        TextBox txt62 = new TextBox(); _format = format(_totalBase.ToString(), PDecimal); _valTxt = _totalBase.ToString(_format); txt62.Text = _valTxt; txt62.Width = txt3.Width;
                        txt62.VerticalContentAlignment = VerticalAlignment.Center; txt62.TextAlignment = TextAlignment.Right;
                        txt62.BorderThickness = new Thickness(1, 0, 0, 1); txt62.BorderBrush = Brushes.Gray;
                        txt62.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt62);
                        TextBox txt63 = new TextBox(); _format = format(_totalPrime.ToString(), PDecimal); _valTxt = _totalPrime.ToString(_format); txt63.Text = _valTxt; txt63.Width = txt4.Width;
                        txt63.BorderThickness = new Thickness(1, 0, 0, 1); txt63.BorderBrush = Brushes.Gray; txt63.TextAlignment = TextAlignment.Right;
                        txt63.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt63);
                        TextBox txt64 = new TextBox(); _format = format(_totalCherte.ToString(), PDecimal); _valTxt = _totalCherte.ToString(_format); txt64.Text = _valTxt; txt64.Width = txt5.Width;
                        txt64.BorderThickness = new Thickness(1, 0, 0, 1); txt64.BorderBrush = Brushes.Gray; txt64.TextAlignment = TextAlignment.Right;
                        txt64.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt64);
                        TextBox txt65 = new TextBox(); _format = format(_totalTrans.ToString(), PDecimal); _valTxt = _totalTrans.ToString(_format); txt65.Text = _valTxt; txt65.Width = txt6.Width;
                        txt65.BorderThickness = new Thickness(1, 0, 0, 1); txt65.BorderBrush = Brushes.Gray; txt65.TextAlignment = TextAlignment.Right;
                        txt65.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt65);  
                        TextBox txt66 = new TextBox(); _format = format(_totalRisq.ToString(), PDecimal); _valTxt = _totalRisq.ToString(_format); txt66.Text = _valTxt; txt66.Width = txt7.Width;
                        txt66.BorderThickness = new Thickness(1, 0, 0, 1); txt66.BorderBrush = Brushes.Gray; txt66.TextAlignment = TextAlignment.Right;
                        txt66.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt66);
                        TextBox txt67 = new TextBox(); _format = format(_totalLoge.ToString(), PDecimal); _valTxt = _totalLoge.ToString(_format); txt67.Text = _valTxt; txt67.Width = txt8.Width;
                        txt67.BorderThickness = new Thickness(1, 0, 0, 1); txt67.BorderBrush = Brushes.Gray; txt67.TextAlignment = TextAlignment.Right;
                        txt67.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt67);
                        TextBox txt68 = new TextBox(); _format = format(_totalResp.ToString(), PDecimal); _valTxt = _totalResp.ToString(_format); txt68.Text = _valTxt; txt68.Width = txt9.Width;
                        txt68.BorderThickness = new Thickness(1, 0, 0, 1); txt68.BorderBrush = Brushes.Gray; txt68.TextAlignment = TextAlignment.Right;
                        txt68.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt68);
                        TextBox txt69 = new TextBox(); _format = format(_totalAvtg.ToString(), PDecimal); _valTxt = _totalAvtg.ToString(_format); txt69.Text = _valTxt; txt69.Width = txt10.Width;
                        txt69.BorderThickness = new Thickness(1, 0, 0, 1); txt69.BorderBrush = Brushes.Gray; txt69.TextAlignment = TextAlignment.Right;
                        txt69.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt69);
                        TextBox txt70 = new TextBox(); _format = format(_totalBrut.ToString(), PDecimal); _valTxt = _totalBrut.ToString(_format); txt70.Text = _valTxt; txt70.Width = txt11.Width;
                        txt70.BorderThickness = new Thickness(1, 0, 0, 1); txt70.BorderBrush = Brushes.Gray; txt70.TextAlignment = TextAlignment.Right;
                        txt70.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt70);
                        TextBox txt71 = new TextBox(); _format = format(_totalSecu1.ToString(), PDecimal); _valTxt = _totalSecu1.ToString(_format); txt71.Text = _valTxt; txt71.Width = txt12.Width;
                        txt71.BorderThickness = new Thickness(1, 0, 0, 1); txt71.BorderBrush = Brushes.Gray; txt71.TextAlignment = TextAlignment.Right;
                        txt71.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt71);
                        TextBox txt72 = new TextBox(); _format = format(_totalSecu2.ToString(), PDecimal); _valTxt = _totalSecu2.ToString(_format); txt72.Text = _valTxt; txt72.Width = txt13.Width;
                        txt72.BorderThickness = new Thickness(1, 0, 0, 1); txt72.BorderBrush = Brushes.Gray; txt72.TextAlignment = TextAlignment.Right;
                        txt72.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt72);
                        TextBox txt73 = new TextBox(); _format = format(_totalImpot.ToString(), PDecimal); _valTxt = _totalImpot.ToString(_format); txt73.Text = _valTxt; txt73.Width = txt14.Width;
                        txt73.BorderThickness = new Thickness(1, 0, 0, 1); txt73.BorderBrush = Brushes.Gray; txt73.TextAlignment = TextAlignment.Right;
                        txt73.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt73);
                        // Same order as the data lines: the advance total comes first, then the
                        // other deductions.
                        TextBox txt74 = new TextBox(); _format = format(_totalRetAvance.ToString(), PDecimal); _valTxt = _totalRetAvance.ToString(_format); txt74.Text = _valTxt; txt74.Width = txt15.Width;
                        txt74.BorderThickness = new Thickness(1, 0, 0, 1); txt74.BorderBrush = Brushes.Gray; txt74.TextAlignment = TextAlignment.Right;
                        txt74.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt74);
                        TextBox txt75 = new TextBox(); _format = format(_totalRet20.ToString(), PDecimal); _valTxt = _totalRet20.ToString(_format); txt75.Text = _valTxt; txt75.Width = txt16.Width;
                        txt75.BorderThickness = new Thickness(1, 0, 0, 1); txt75.BorderBrush = Brushes.Gray; txt75.TextAlignment = TextAlignment.Right;
                        txt75.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt75);
                        TextBox txt76 = new TextBox(); _format = format(_totalNet.ToString(), PDecimal); _valTxt = _totalNet.ToString(_format); txt76.Text = _valTxt; txt76.Width = txt17.Width;
                        txt76.BorderThickness = new Thickness(1, 0, 0, 1); txt76.BorderBrush = Brushes.Gray; txt76.TextAlignment = TextAlignment.Right;
                        txt76.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt76);
                        TextBox txt77 = new TextBox(); _format = format(_totalPat1.ToString(), PDecimal); _valTxt = _totalPat1.ToString(_format); txt77.Text = _valTxt; txt77.Width = txt18.Width;
                        txt77.BorderThickness = new Thickness(1, 0, 0, 1); txt77.BorderBrush = Brushes.Gray; txt77.TextAlignment = TextAlignment.Right;
                        txt77.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt77);
                        TextBox txt78 = new TextBox(); _format = format(_totalPat2.ToString(), PDecimal); _valTxt = _totalPat2.ToString(_format); txt78.Text = _valTxt; txt78.Width = txt19.Width;
                        txt78.BorderThickness = new Thickness(1, 0, 0, 1); txt78.BorderBrush = Brushes.Gray; txt78.TextAlignment = TextAlignment.Right;
                        txt78.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt78);
                        TextBox txt79 = new TextBox(); _format = format(_totalPat3.ToString(), PDecimal); _valTxt = _totalPat3.ToString(_format); txt79.Text = _valTxt; txt79.Width = txt20.Width;
                        txt79.BorderThickness = new Thickness(1, 0, 0, 1); txt79.BorderBrush = Brushes.Gray; txt79.TextAlignment = TextAlignment.Right;
                        txt79.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt79);
                        // Only this last total box has a right border, closing the totals line.
                        TextBox txt80 = new TextBox(); _format = format(_totalCout.ToString(), PDecimal); _valTxt = _totalCout.ToString(_format); txt80.Text = _valTxt; txt80.Width = txt21.Width;
                        txt80.BorderThickness = new Thickness(1, 0, 1, 1); txt80.BorderBrush = Brushes.Gray; txt80.TextAlignment = TextAlignment.Right;
                        txt80.Background = Brushes.LightGreen;
                        parag2.Inlines.Add(txt80);
                        
                        cell2.Blocks.Add(parag2);
                        tableGroup.Rows[_Rows + 1].Cells.Add(cell2);
                        ////End Row R round //////
                         
                        ////Row P + 2 page Up //////
                        TableCell cell4 = new TableCell();
                        cell4.ColumnSpan = 21; cell4.Padding = new Thickness(0);
                        Paragraph parag4 = new Paragraph();
                        parag4.Padding = new Thickness(0, 2, 5, 0);
                        // The spacer is 960 here, 40 narrower than on the other pages, so the
                        // print logo ends up 40 units further left.
                        StackPanel sp = new StackPanel(); sp.Width = 960;
                        System.Windows.Controls.Image imgIcone = new System.Windows.Controls.Image();
                        imgIcone.Height = 19; imgIcone.Width = 65; imgIcone.Source = imgLogoImpression.Source;
                        parag4.Inlines.Add(sp);
                        parag4.Inlines.Add(imgIcone);

                        cell4.Blocks.Add(parag4);
                        tableGroup.Rows[_Rows + 2].Cells.Add(cell4);
                        ////End Row P round //////
                          
                        ////Row P + 3 page Up //////
                        TableCell cell3 = new TableCell();
                        cell3.ColumnSpan = 21; cell3.Padding = new Thickness(0);
                        Paragraph parag3 = new Paragraph();
                        parag3.Padding = new Thickness(0, 2, 5, 0);
                        // Three 330-wide columns for the preparer, the reviewer and the approver,
                        // each a heading over a grey name line.
                        StackPanel sp3 = new StackPanel(); sp3.Width = 330;
                        StackPanel sp4 = new StackPanel(); sp4.Width = 330;
                        StackPanel sp2 = new StackPanel(); sp2.Width = 330;
                        TextBlock tb3 = new TextBlock(new Run("PREPARE PAR :")); tb3.TextAlignment = TextAlignment.Center;
                        // The second part is added after " | " only when it is not empty: "A" with
                        // "B" prints "A | B", and "A" with an empty second part prints "A".
                        string _nomA1 = string.IsNullOrEmpty(_stPrpa) ? _nomPrpa : _nomPrpa + " | " + _stPrpa; 
                        TextBlock tbn3 = new TextBlock(new Run(_nomA1)); tbn3.TextAlignment = TextAlignment.Center; tbn3.Foreground = Brushes.Gray;
                        sp3.Children.Add(tb3); sp3.Children.Add(tbn3);
                        TextBlock tb4 = new TextBlock(new Run("REVU PAR :")); tb4.TextAlignment = TextAlignment.Center;
                        string _nomA2 = string.IsNullOrEmpty(_stRevu) ? _nomRevu : _nomRevu + " | " + _stRevu;
                        TextBlock tbn4 = new TextBlock(new Run(_nomA2)); tbn4.TextAlignment = TextAlignment.Center; tbn4.Foreground = Brushes.Gray;
                        sp4.Children.Add(tb4); sp4.Children.Add(tbn4);
                        TextBlock tb6 = new TextBlock(new Run("APPROUVE PAR :")); tb6.TextAlignment = TextAlignment.Center;
                        string _nomA3 = string.IsNullOrEmpty(_stApv1) ? _nomApv1 : _nomApv1 + " | " + _stApv1;
                        TextBlock tbn6 = new TextBlock(new Run(_nomA3)); tbn6.TextAlignment = TextAlignment.Center; tbn6.Foreground = Brushes.Gray;
                        sp2.Children.Add(tb6); sp2.Children.Add(tbn6);
                        parag3.Inlines.Add(sp3); parag3.Inlines.Add(sp4); parag3.Inlines.Add(sp2);
                        cell3.Blocks.Add(parag3);
                        tableGroup.Rows[_Rows + 3].Cells.Add(cell3);
                        ////End Row P round //////
                    }

                    // The page number moves on after the footer is built, so the iteration in
                    // which _pageUp equals _pageMid is the one that prints the totals and
                    // signatures.
                    _pageUp++; //Next Page
                }
            }
            catch (Exception query)
            {
                // Any exception in the build ends up here, such as a parse failure, a missing
                // column, an unusable period text or a missing logo source. The exception message
                // is shown with a printer hint appended.
                MessageBox.Show(query.Message + "Erreur d'impression, vérifier que votre imprimante et bien en marche", "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Returned even after an error, so the caller can receive a document holding only the
            // pages finished before the failure.
            return flowDoc_World;
        }
    }
}
