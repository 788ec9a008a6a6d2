/*
 * Builds the printable payroll recap for the pay window. documentEtat filters the processed pay
 * rows in mesTrait by the period the user typed. It adds each employee's amounts into parallel
 * arrays and grand totals, then lays them out in a FlowDocument as one WPF Table per page of
 * thirty employees. Names and functions are joined in from mesEmp, and the extra allowance and
 * deduction columns listed in mesVarInd and mesVarRet are folded into two aggregate columns. Every
 * page repeats the title and column headers, and only the last page carries the grand totals and
 * the signature block. Column names, labels, logos, approval flags and the filter boxes are window
 * state read during the build, so they must be set before the call.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data.OleDb;
using System.Data;
using Label = System.Windows.Controls.Label;
using System.DirectoryServices;
using System.Windows.Xps;
using System.Windows.Threading;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour GestionPaie.xaml
    /// </summary>
    public partial class GestionPaie : Window
    {
        /// <summary>
        /// Returns the recap for _period. The caller always receives a FlowDocument: any error is
        /// reported in a message box, and whatever was built up to that point is returned. When no
        /// rows match, the document has no table at all, because the page loop needs at least one
        /// row to run.
        /// </summary>
        private FlowDocument documentEtat(string _period)
        {
            // Created before the try so that a document exists to return even when a step inside
            // throws.
            FlowDocument fdocument = new FlowDocument();
            try
            {
                fdocument.Name = "flowDoc";
                fdocument.FontFamily = new FontFamily("Arial");
                fdocument.FontSize = 10;
                // ColumnWidth is set equal to PageWidth (1400), so the FlowDocument flows in a
                // single column at this width and the wide table is not split into side-by-side
                // flow columns.
                fdocument.ColumnWidth = 1400;
                fdocument.PageWidth = 1400;
                // Default wording and default query. When neither "Mois" nor "Date Paie" is
                // selected, or the period is empty, every row with NoLigne above 3 is reported,
                // ordered by Code, and the period is only shown in the title.
                string _listchoix = "LE CODE PERIODE";
                // The LINQ query is deferred: it runs only when Count() and the foreach below read
                // it. The filtered branches replace it as a whole instead of adding to it.
                var req = from rw_s in mesTrait.AsEnumerable()
                          where (rw_s.Field<Int32>("NoLigne") > 3)
                          orderby rw_s.Field<string>("Code")
                          select rw_s;
                // Month filter. _period is rewritten in place, so the title later shows the
                // normalised text rather than what was typed.
                if (cbVariableFiltre.Text == "Mois" && _period.Length >= 1)
                {
                    // Slashes become dashes so that "2024/03" and "2024-03" (year, then month, as
                    // the loader and the cost split read the same box) take the same path below.
                    _period = _period.Replace("/", "-");
                    // Month extraction examples: "11" is numeric and gives 11; in "2024-03" the
                    // two characters after the last dash, "03", give 3; text with no dash, such as
                    // "mars", falls back to the current month.
                    int _lemois;
                    // A purely numeric period is taken as the month number itself. There is no
                    // range check here, so the value goes to mois() unchanged.
                    if (IsNumeric(_period))
                    {
                        _lemois = Int32.Parse(_period);
                    }
                    else
                    {
                        // Exactly two characters are read after the last dash. With "2024-3"
                        // Substring runs past the end and throws, and the build ends in the error
                        // message below.
                        if(!_period.Contains("-")) { _lemois = DateTime.Today.Month; }
                        else { _lemois = Int32.Parse(_period.Substring((_period.LastIndexOf("-") + 1), 2)); }
                    }                        
                    // In this branch the month is compared as the text that mois() returns for
                    // the number; "Mois" is an int column, read as int as in the pay-date branch.
                    req = from rw_s in mesTrait.AsEnumerable()
                          where (rw_s.Field<Int32>("NoLigne") > 3)
                          && mois(_lemois) == rw_s.Field<Int32>("Mois").ToString()
                          orderby rw_s.Field<string>("Code")
                          select rw_s;
                    // _listchoix only changes the wording of the page title, which is built later
                    // for each page.
                    _listchoix = "LE MOIS";
                }
                // Pay-date filter. Unlike the month branch, slashes are not replaced here, and
                // DateTime.Parse reads the text.
                if (cbVariableFiltre.Text == "Date Paie" && _period.Length >= 1)
                {
                    // Short text with a separator is taken as day and month without a year. For
                    // example, "15/03" becomes "15/03/" followed by the current year, and the
                    // title shows that longer text.
                    if (_period.Length <= 5 && (_period.Contains("/") || _period.Contains("-"))) { _period = _period + "/" + DateTime.Now.Year; }
                    int _lemois;
                    if (IsNumeric(_period))
                    {
                        _lemois = Int32.Parse(_period);
                    }
                    else
                    {
                        // DateTime.Parse uses the current culture, so the machine's date settings
                        // decide whether "05/03" is March or May. Text that cannot be parsed
                        // throws and ends the build in the error message.
                        _lemois = DateTime.Parse(_period).Month;
                    }
                    // Here the extracted month is compared as a number with the int "Mois" column,
                    // not as the text from mois() used in the month branch.
                    req = from rw_s in mesTrait.AsEnumerable()
                          where (rw_s.Field<Int32>("NoLigne") > 3)
                          && _lemois == rw_s.Field<int>("Mois")
                          orderby rw_s.Field<string>("Code")
                          select rw_s;
                    _listchoix = "LA DATE";
                }
                // The row count sizes every per-employee array. The foreach below runs the same
                // query a second time, so it enumerates the same selection.
                int _nbelign = req.Count();
                // Two spare slots beyond the row count: rows fill indexes 0 to count−1, and the
                // name slot at index count stays null. The page loop stops on that null, so it
                // must lie inside the array. For example, 65 rows give arrays of 67, names 0 to 64
                // set and index 65 null.
                string[] _matricule = new String[_nbelign + 2]; string[] _nomprenom = new String[_nbelign + 2]; string[] _Fonction = new String[_nbelign + 2];
                double[] _sal_base = new double[_nbelign + 2]; double[] _f_pais = new double[_nbelign + 2]; double[] _prime_anc = new double[_nbelign + 2]; double[] _idem_trans = new double[_nbelign + 2]; double[] _primdiver = new double[_nbelign + 2];
                double[] _heures_s = new double[_nbelign + 2]; double[] _sal_brut = new double[_nbelign + 2]; double[] _secu1 = new double[_nbelign + 2]; double[] _sal_imp = new double[_nbelign + 2];
                double[] _abat_pro = new double[_nbelign + 2]; double[] _imposition = new double[_nbelign + 2]; double[] _retenuassurnce = new double[_nbelign + 2]; double[] _retenu2 = new double[_nbelign + 2]; double[] _autreRet = new double[_nbelign + 2]; double[] _sal_net = new double[_nbelign + 2];
                // Grand totals over all selected rows, not per-page subtotals. They are printed
                // only in the totals row of the last page.
                double _to_sal = 0; double _to_fpais = 0; double _to_primanc = 0; double _to_trans = 0; double _to_primdiv = 0; double _to_heuresuses = 0; double _to_brut = 0; double _to_secu1 = 0; double _to_implp = 0;
                // _ii is the shared index into every per-row array. _tmp is reused as the running
                // sum of each column group: the first read of a group assigns it, and the
                // following reads add to it.
                double _to_abat = 0; double _to_imposition = 0; double _to_assur = 0; double _to_retenu2 = 0; double _to_autres = 0; double _to_net = 0; int _ii = 0; double _tmp = 0;
                string strVal = "";
                // Each selected pay row fills one slot of every array and adds to the matching
                // total. An empty cell counts as 0, while non-empty text that double.Parse rejects
                // throws and stops the whole build.
                foreach (var r in req.AsEnumerable())
                {
                    // The matricule is stored first. strVal is then reused for the Code that joins
                    // the employee table.
                    strVal = r["Matricule"].ToString(); _matricule[_ii] = strVal;
                    strVal = r["Code"].ToString();
                    // Name and function come from the employee table, its NumIdent matched on Code.
                    // If several employee rows share a Code, the last one wins; with none the name
                    // stays empty (not null, which the page loop reads as the end of the rows).
                    _nomprenom[_ii] = "";
                    // The employee lookup scans all of mesEmp for every pay row, comparing
                    // NumIdent with this row's Code.
                    var req2 = from rw_s in mesEmp.AsEnumerable()
                               where rw_s.Field<string>("NumIdent") == strVal
                               select rw_s;
                    foreach (var rr in req2.AsEnumerable())
                    {
                        strVal = rr["NomEmp"].ToString() + " " + rr["PrenomEmp"].ToString(); _nomprenom[_ii] = strVal;
                        // The pay row's own Fonction takes priority, and the employee's
                        // FonctionEmp is used only when it is empty. Without a matching employee,
                        // the function slot keeps its default null.
                        strVal = r["Fonction"].ToString(); strVal = (string.IsNullOrEmpty(strVal)) ? rr["FonctionEmp"].ToString() : strVal; _Fonction[_ii] = strVal;
                    }
                    // Every amount column follows the same pattern: read the cell as text, treat
                    // empty as 0, otherwise parse it with double.Parse in the current culture,
                    // then add it to the total and store it at index _ii.
                    strVal = r["Salaire Base"].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal); _to_sal += _tmp; _sal_base[_ii] = _tmp;
                    // NomPrime_Fnct holds the column name directly, and the same text is used as
                    // that column's header label.
                    strVal = r[NomPrime_Fnct].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal); _to_fpais += _tmp; _f_pais[_ii] = _tmp;
                    // The four overtime columns are summed into a single figure. Their configured
                    // names carry square brackets, which are stripped here before the DataRow
                    // lookup. For example, 10000, 0, 2500 and an empty cell give 12500.
                    strVal = r[Heure_supp1.Replace("[", "").Replace("]", "")].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Heure_supp2.Replace("[", "").Replace("]", "")].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    strVal = r[Heure_supp3.Replace("[", "").Replace("]", "")].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    strVal = r[Heure_supp4.Replace("[", "").Replace("]", "")].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    // The overtime sum is stored only after all four columns have been added.
                    _to_heuresuses += _tmp; _heures_s[_ii] = _tmp;
                    strVal = r["Prime Anc"].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal); _to_primanc += _tmp; _prime_anc[_ii] = _tmp;
                    // Idem_Trans keeps its own printed column and is therefore not part of the
                    // Primes Divers sum built next.
                    strVal = r[Idem_Trans.Replace("[", "").Replace("]", "")].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal); _to_trans += _tmp; _idem_trans[_ii] = _tmp;

                    // The columns named by Idem_Log through Idem_Autre4, the three Autre_Avant
                    // columns and "Avtg Nature" are all added into the one Primes Divers figure.
                    // Each name has its brackets stripped before the lookup.
                    strVal = r[Idem_Log.Replace("[", "").Replace("]", "")].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Idem_Resp.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Idem_Risq.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Idem_Expat.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Idem_Autre1.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Idem_Autre2.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Idem_Autre3.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Idem_Autre4.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Autre_Avant1.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Autre_Avant2.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Autre_Avant3.Replace("[", "").Replace("]", "")].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r["Avtg Nature"].ToString(); _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);

                    // Every column named by NomAbrege in mesVarInd is added to the same figure, so
                    // the set of extra allowance columns comes from data. A NomAbrege with no
                    // matching column in the pay row makes the DataRow indexer throw.
                    foreach (var rr in mesVarInd.AsEnumerable())
                    {
                        strVal = r[rr["NomAbrege"].ToString()].ToString();
                        _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    }

                    // Primes Divers is recorded once, after the fixed columns and the variable
                    // list have both been added.
                    _to_primdiv += _tmp; _primdiver[_ii] = _tmp;

                    // The gross salary must be stored before the "Abat Pro" step, which reads it
                    // back from _sal_brut.
                    strVal = r["Salaire brut"].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal); _to_brut += _tmp; _sal_brut[_ii] = _tmp;

                    // All four social contribution columns are summed, although the header shows
                    // only the NomSecu1 label.
                    strVal = r[NomSecu1].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[NomSecu2].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    strVal = r[NomSecu3].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    strVal = r[NomSecu4].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    _to_secu1 += _tmp; _secu1[_ii] = _tmp;

                    // NomBaseImpot names the taxable-base column shown as "Salaire Impos.".
                    strVal = r[NomBaseImpot].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal); _to_implp += _tmp; _sal_imp[_ii] = _tmp;

                    // When the row has no "Abat Pro" value, it is derived as (gross − social
                    // total) × _abatPro / 100. For example, gross 200000, social 8000 and _abatPro
                    // "20" give 192000 × 20 / 100 = 38400. This step reads _sal_brut and _secu1 at
                    // the same index, so both must already be filled.
                    strVal = r["Abat Pro"].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? (_sal_brut[_ii] - _secu1[_ii]) * double.Parse(_abatPro) / 100 : double.Parse(strVal);
                    _to_abat += _tmp; _abat_pro[_ii] = _tmp;

                    // The two tax columns are summed into one printed figure headed by the
                    // NomImpot1 label.
                    strVal = r[NomImpot1].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[NomImpot2].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    _to_imposition += _tmp; _imposition[_ii] = _tmp;

                    // The NomAssurance column is stored as it is, with empty counting as 0.
                    strVal = r[NomAssurance].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    _to_assur += _tmp; _retenuassurnce[_ii] = _tmp;

                    // Only Autre_Ret1 feeds this column, which is printed under the NomRetenu2
                    // header label.
                    strVal = r[Autre_Ret1.Replace("[", "").Replace("]", "")].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    _to_retenu2 += _tmp; _retenu2[_ii] = _tmp;
                    // The "Autres retenues" figure adds Autre_Ret2, Autre_Ret3, Ret_Avance,
                    // "Retenue Avtg Nature" and "Absence". It then adds every deduction column
                    // listed in mesVarRet, the same way as the allowance list above.
                    strVal = r[Autre_Ret2.Replace("[", "").Replace("]", "")].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    strVal = r[Autre_Ret3.Replace("[", "").Replace("]", "")].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    strVal = r[Ret_Avance.Replace("[", "").Replace("]", "")].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    strVal = r["Retenue Avtg Nature"].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    strVal = r["Absence"].ToString(); _tmp = _tmp + ((string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal));
                    foreach (var rr in mesVarRet.AsEnumerable())
                    {
                        strVal = r[rr["NomAbrege"].ToString()].ToString();
                        _tmp += (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal);
                    }
                    _to_autres += _tmp; _autreRet[_ii] = _tmp;

                    // The net amount is read from its column as it is; it is not recomputed from
                    // the other figures.
                    strVal = r["Net à payer"].ToString(); _tmp = (string.IsNullOrEmpty(strVal)) ? 0 : double.Parse(strVal); _to_net += _tmp; _sal_net[_ii] = _tmp;
                    // _ii moves forward once per pay row, so after the loop it equals the row
                    // count.
                    _ii++;
                }
                // Thirty data rows per page. _onpasse2 starts at the row count, loses one per
                // printed row, and ends the page loop at 0. _in is the global row index and keeps
                // running across pages. _lignemaxi (31) is the last data row of each table, so the
                // footer rows are 32, 33 and 34.
                int _rest = _nbelign; int _onpasse2 = _rest; int _ligparpage = 30; int _in = 0; int _lignemaxi = _ligparpage + 1;
                // The page count is the ceiling of rows / 30: the whole part, plus one when the
                // fractional part scaled by 100 is non-zero. For example, 65 rows give 2.1666, so
                // 2 plus 1 makes 3 pages, while 60 rows give exactly 2.0 and stay at 2 pages.
                double _division = double.Parse(_rest.ToString()) / _ligparpage; int _nbpges = 1; int _nbpgesfinal = (int)_division;
                // Fewer than 30 rows, including none, give a single page. With none, the while
                // loop below never runs.
                if (_nbpgesfinal == 0)
                {
                    _nbpgesfinal = 1;
                }
                else
                {
                    // The fraction times 100 is truncated to an int. Since any remainder is at
                    // least 1/30, about 3.3 after scaling, a non-zero remainder always adds a
                    // page.
                    int _auenter = (int)((_division - _nbpgesfinal) * 100);
                    _nbpgesfinal = (_auenter > 0) ? _nbpgesfinal + 1 : _nbpgesfinal;
                }
                // One iteration per page. The loop ends once every selected row has been placed,
                // so it runs exactly _nbpgesfinal times.
                while (_onpasse2 > 0)
                {
                    // Each page is its own Table added to the document, with the same 21 columns
                    // and 35 rows.
                    Table MyTable = new Table();
                    // The 300-unit top and bottom margins separate the successive page tables
                    // within the flow.
                    MyTable.BorderBrush = Brushes.Transparent; MyTable.BorderThickness = new Thickness(1); MyTable.Margin = new Thickness(10, 300, 15, 300); MyTable.CellSpacing = 0;
                    fdocument.Blocks.Add(MyTable);
                    // _rg gives 35 rows: title, headers, 30 data rows, then footer, logo and
                    // signature rows. Each used row has one cell spanning all 21 columns, and the
                    // visible columns are the fixed-width boxes lined up inside that cell's
                    // paragraph.
                    int _rg = _ligparpage + 5; int _nbrcol = 21;
                    for (int _nbci = 0; _nbci < _nbrcol; _nbci++)
                    {
                        MyTable.Columns.Add(new TableColumn());
                    }
                    // Create and add an empty TableRowGroup.
                    TableRowGroup trg = new TableRowGroup();
                    // The rows must exist before cells are added, because cells are later placed
                    // by row index.
                    MyTable.RowGroups.Add(trg);
                    for (int _nbc = 0; _nbc < _rg; _nbc++)
                    {
                        trg.Rows.Add(new TableRow());
                    }
                    #region "titre_Etat "
                    // Row 0 holds the title: logo or company name, the recap heading and today's
                    // date, followed by the filter value and the agent count.
                    TableCell cell0_0 = new TableCell();
                    cell0_0.ColumnSpan = _nbrcol;

                    Paragraph Paragraph1 = new Paragraph(); Paragraph1.Margin = new Thickness(0, 5, 0, 0);
                    Paragraph Paragraph2 = new Paragraph(); Paragraph2.Margin = new Thickness(0, 5, 0, 5);

                    // The company name text is used only on the branch below where no custom logo
                    // is shown.
                    TextBlock tblockN = new TextBlock(); tblockN.Text = nom.ToUpper(); tblockN.Width = 200; tblockN.FontSize = 12;
                    tblockN.Foreground = Brushes.Green;
                    // The title joins the currency text from varsGlobe, the filter wording and the
                    // period as rewritten above. For example, the month branch gives "... POUR LE
                    // MOIS : 2024-03".
                    TextBlock tblockT = new TextBlock(); tblockT.Text = "ETAT RECAPITULATIF DE LA PAIE" + varsGlobe._devise + " POUR " + _listchoix + " : " + _period; tblockT.Width = 780;
                    tblockT.Foreground = Brushes.Green; tblockT.Margin = new Thickness(0, -25, 0, 0);
                    // Today's date is printed, not the pay period, right-aligned in a box 80 wide.
                    TextBlock tblockd = new TextBlock(); tblockd.Text = DateTime.Today.ToShortDateString(); tblockd.Width = 120 - 40; tblockd.TextAlignment = TextAlignment.Right;
                    tblockd.Foreground = Brushes.Green; tblockd.Margin = new Thickness(0, -25, 0, 0);

                    // A logo source whose URI starts with "pack" is treated as the built-in image.
                    // In that case the company name replaces the logo, and the −25 top margins,
                    // which lift the title and date beside a 60-high logo, are reset to 0.
                    if (imgLogoS.Source.ToString().Substring(0, 4) != "pack")
                    {
                        // The logo is a new Image that shares the window logo's Source, because a
                        // WPF element already shown in the window cannot also be placed in the
                        // document.
                        Image imgLogo = new Image(); imgLogo.Height = 60; imgLogo.Source = imgLogoS.Source;
                        imgLogo.Margin = new Thickness(0, 0, 40, 0);
                        Paragraph1.Inlines.Add(imgLogo);
                    }
                    else
                    {
                        tblockT.Margin = new Thickness(0, 0, 0, 0);
                        tblockd.Margin = new Thickness(0, 0, 0, 0);
                        Paragraph1.Inlines.Add(tblockN);
                    }
                    Paragraph1.Inlines.Add(tblockT);
                    Paragraph1.Inlines.Add(tblockd);
                    TextBlock tblock1 = new TextBlock();
                    // The subtitle shows the filter value in upper case when the first filter
                    // starts with "Loca" and has a value. Otherwise it shows the second filter's
                    // value when both of its boxes are filled, and "Tous" in every other case.
                    tblock1.Text = (cbVariableFiltre.Text.StartsWith("Loca") && !string.IsNullOrEmpty(tbValeurFiltre.Text)) ? tbValeurFiltre.Text.ToUpper() : ((!string.IsNullOrEmpty(cbVariableFiltre1.Text) && !string.IsNullOrEmpty(tbValeurFiltre1.Text)) ? tbValeurFiltre1.Text.ToUpper() : "Tous");
                    tblock1.Width = 200; tblock1.Foreground = Brushes.Green;
                    // The agent count is the whole selection, so every page prints the same
                    // number.
                    TextBlock tblock2 = new TextBlock(); tblock2.Text = "Nombre d'agents : " + _nbelign; tblock2.Width = 860; tblock2.Foreground = Brushes.Green;

                    Paragraph2.Inlines.Add(tblock1);
                    Paragraph2.Inlines.Add(tblock2);

                    cell0_0.Blocks.Add(Paragraph1);
                    cell0_0.Blocks.Add(Paragraph2);
                    // The title cell goes into row 0 of this page's table.
                    trg.Rows[0].Cells.Add(cell0_0);
                    #endregion
                    #region "titre_colonne"

                    // Row 1 holds the column headers, repeated on every page.
                    TableCell cell1_0 = new TableCell();
                    cell1_0.ColumnSpan = _nbrcol;

                    Paragraph Paragraph3 = new Paragraph();

                    // Each header box sets the width and alignment that the data and total boxes
                    // below copy, so changing a width here moves the whole column. Only the left,
                    // top and bottom borders are drawn; the last header box adds the right border
                    // that closes the row.
                    TextBox tboxN1 = new TextBox(); tboxN1.Text = "N°"; tboxN1.Width = 25; tboxN1.BorderThickness = new Thickness(1, 1, 0, 1); tboxN1.BorderBrush = Brushes.Gray;
                    tboxN1.TextAlignment = TextAlignment.Right; tboxN1.Background = Brushes.LightGreen;
                    tboxN1.Height = 30; tboxN1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    Paragraph3.Inlines.Add(tboxN1);

                    TextBox tboxN2 = new TextBox(); tboxN2.Text = "Matricule"; tboxN2.Width = 47; tboxN2.BorderThickness = new Thickness(1, 1, 0, 1); tboxN2.BorderBrush = Brushes.Gray;
                    tboxN2.TextAlignment = TextAlignment.Center; tboxN2.Background = Brushes.LightGreen; tboxN2.Height = tboxN1.Height; tboxN2.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN2);
                    TextBox tboxN3 = new TextBox(); tboxN3.Text = "Nom et Prénom"; tboxN3.Width = 120; tboxN3.BorderThickness = new Thickness(1, 1, 0, 1); tboxN3.BorderBrush = Brushes.Gray;
                    tboxN3.TextAlignment = TextAlignment.Left; tboxN3.Background = Brushes.LightGreen; tboxN3.TextWrapping = TextWrapping.Wrap; tboxN3.Height = tboxN1.Height; tboxN3.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN3);
                    TextBox tboxN31 = new TextBox(); tboxN31.Text = "Fonction"; tboxN31.Width = 80; tboxN31.BorderThickness = new Thickness(1, 1, 0, 1); tboxN31.BorderBrush = Brushes.Gray;
                    tboxN31.TextAlignment = TextAlignment.Center; tboxN31.Background = Brushes.LightGreen; tboxN31.TextWrapping = TextWrapping.Wrap; tboxN31.Height = tboxN1.Height; tboxN31.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN31);
                    TextBox tboxN4 = new TextBox(); tboxN4.Text = "Salaire Base"; tboxN4.Width = 60; tboxN4.BorderThickness = new Thickness(1, 1, 0, 1); tboxN4.BorderBrush = Brushes.Gray;
                    tboxN4.TextAlignment = TextAlignment.Right; tboxN4.Background = Brushes.LightGreen; tboxN4.TextWrapping = TextWrapping.Wrap; tboxN4.Height = tboxN1.Height; tboxN4.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN4);
                    // The configured column name itself is used as the header label, as it is for
                    // the social, tax and insurance columns below.
                    TextBox tboxN41 = new TextBox(); tboxN41.Text = NomPrime_Fnct; tboxN41.Width = 50; tboxN41.BorderThickness = new Thickness(1, 1, 0, 1); tboxN41.BorderBrush = Brushes.Gray;
                    tboxN41.TextAlignment = TextAlignment.Right; tboxN41.Background = Brushes.LightGreen; tboxN41.TextWrapping = TextWrapping.Wrap; tboxN41.Height = tboxN1.Height; tboxN41.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN41);
                    TextBox tboxN5 = new TextBox(); tboxN5.Text = "Prime Anc."; tboxN5.Width = 53; tboxN5.BorderThickness = new Thickness(1, 1, 0, 1); tboxN5.BorderBrush = Brushes.Gray;
                    tboxN5.TextAlignment = TextAlignment.Right; tboxN5.Background = Brushes.LightGreen; tboxN5.TextWrapping = TextWrapping.Wrap; tboxN5.Height = tboxN1.Height; tboxN5.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN5);
                    // The header label is the configured name with its square brackets removed,
                    // the same text used for the column lookup.
                    TextBox tboxN6 = new TextBox(); tboxN6.Text = Idem_Trans.Replace("[", "").Replace("]", ""); tboxN6.Width = 55; tboxN6.BorderThickness = new Thickness(1, 1, 0, 1); tboxN6.BorderBrush = Brushes.Gray;
                    tboxN6.TextAlignment = TextAlignment.Right; tboxN6.Background = Brushes.LightGreen; tboxN6.TextWrapping = TextWrapping.Wrap; tboxN6.Height = tboxN1.Height; tboxN6.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN6);
                    TextBox tboxN21 = new TextBox(); tboxN21.Text = "Primes Divers"; tboxN21.Width = 55; tboxN21.BorderThickness = new Thickness(1, 1, 0, 1); tboxN21.BorderBrush = Brushes.Gray;
                    tboxN21.TextAlignment = TextAlignment.Right; tboxN21.Background = Brushes.LightGreen; tboxN21.TextWrapping = TextWrapping.Wrap; tboxN21.Height = tboxN1.Height; tboxN21.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN21);
                    TextBox tboxN7 = new TextBox(); tboxN7.Text = "Heures Supp."; tboxN7.Width = 50; tboxN7.BorderThickness = new Thickness(1, 1, 0, 1); tboxN7.BorderBrush = Brushes.Gray;
                    tboxN7.TextAlignment = TextAlignment.Right; tboxN7.Background = Brushes.LightGreen; tboxN7.TextWrapping = TextWrapping.Wrap; tboxN7.Height = tboxN1.Height; tboxN7.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN7);
                    TextBox tboxN8 = new TextBox(); tboxN8.Text = "Salaire Brut"; tboxN8.Width = 60; tboxN8.BorderThickness = new Thickness(1, 1, 0, 1); tboxN8.BorderBrush = Brushes.Gray;
                    tboxN8.TextAlignment = TextAlignment.Right; tboxN8.Background = Brushes.LightGreen; tboxN8.TextWrapping = TextWrapping.Wrap; tboxN8.Height = tboxN1.Height; tboxN8.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN8);
                    // Labelled with the first social column's name, although the figure below it
                    // is the sum of all four.
                    TextBox tboxN81 = new TextBox(); tboxN81.Text = NomSecu1; tboxN81.Width = 50; tboxN81.BorderThickness = new Thickness(1, 1, 0, 1); tboxN81.BorderBrush = Brushes.Gray;
                    tboxN81.TextAlignment = TextAlignment.Right; tboxN81.Background = Brushes.LightGreen; tboxN81.TextWrapping = TextWrapping.Wrap; tboxN81.Height = tboxN1.Height; tboxN81.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN81);
                    TextBox tboxN9 = new TextBox(); tboxN9.Text = "Abat."; tboxN9.Width = 45; tboxN9.BorderThickness = new Thickness(1, 1, 0, 1); tboxN9.BorderBrush = Brushes.Gray;
                    tboxN9.TextAlignment = TextAlignment.Right; tboxN9.Background = Brushes.LightGreen; tboxN9.TextWrapping = TextWrapping.Wrap; tboxN9.Height = tboxN1.Height; tboxN9.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN9);
                    TextBox tboxN10 = new TextBox(); tboxN10.Text = "Salaire Impos."; tboxN10.Width = 60; tboxN10.BorderThickness = new Thickness(1, 1, 0, 1); tboxN10.BorderBrush = Brushes.Gray;
                    tboxN10.TextAlignment = TextAlignment.Right; tboxN10.Background = Brushes.LightGreen; tboxN10.TextWrapping = TextWrapping.Wrap; tboxN10.Height = tboxN1.Height; tboxN10.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN10);
                    TextBox tboxN110 = new TextBox(); tboxN110.Text = NomImpot1; tboxN110.Width = 50; tboxN110.BorderThickness = new Thickness(1, 1, 0, 1); tboxN110.BorderBrush = Brushes.Gray;
                    tboxN110.TextAlignment = TextAlignment.Right; tboxN110.Background = Brushes.LightGreen; tboxN110.TextWrapping = TextWrapping.Wrap; tboxN110.Height = tboxN1.Height; tboxN110.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN110);
                    TextBox tboxN111 = new TextBox(); tboxN111.Text = NomAssurance; tboxN111.Width = 45; tboxN111.BorderThickness = new Thickness(1, 1, 0, 1); tboxN111.BorderBrush = Brushes.Gray;
                    tboxN111.TextAlignment = TextAlignment.Right; tboxN111.Background = Brushes.LightGreen; tboxN111.TextWrapping = TextWrapping.Wrap; tboxN111.Height = tboxN1.Height; tboxN111.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN111);
                    // Headed with NomRetenu2, while the figure below it comes from the Autre_Ret1
                    // column.
                    TextBox tboxN1112 = new TextBox(); tboxN1112.Text = NomRetenu2; tboxN1112.Width = 50; tboxN1112.BorderThickness = new Thickness(1, 1, 0, 1); tboxN1112.BorderBrush = Brushes.Gray;
                    tboxN1112.TextAlignment = TextAlignment.Right; tboxN1112.Background = Brushes.LightGreen; tboxN1112.TextWrapping = TextWrapping.Wrap; tboxN1112.Height = tboxN1.Height; tboxN1112.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN1112);
                    TextBox tboxN11 = new TextBox(); tboxN11.Text = "Autres retenues"; tboxN11.Width = 50; tboxN11.BorderThickness = new Thickness(1, 1, 0, 1); tboxN11.BorderBrush = Brushes.Gray;
                    tboxN11.TextAlignment = TextAlignment.Right; tboxN11.Background = Brushes.LightGreen; tboxN11.TextWrapping = TextWrapping.Wrap; tboxN11.Height = tboxN1.Height; tboxN11.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN11);
                    // This is the only header box with a right border, closing the grid on the
                    // right.
                    TextBox tboxN12 = new TextBox(); tboxN12.Text = "Salaire Net"; tboxN12.Width = 60; tboxN12.BorderThickness = new Thickness(1, 1, 1, 1); tboxN12.BorderBrush = Brushes.Gray;
                    tboxN12.TextAlignment = TextAlignment.Right; tboxN12.Background = Brushes.LightGreen; tboxN12.TextWrapping = TextWrapping.Wrap; tboxN12.Height = tboxN1.Height; tboxN12.VerticalContentAlignment = tboxN1.VerticalContentAlignment;
                    Paragraph3.Inlines.Add(tboxN12);
                    cell1_0.Blocks.Add(Paragraph3);
                    // The header cell goes into row 1.
                    trg.Rows[1].Cells.Add(cell1_0);

                    #endregion

                    // _mont holds the format string and _pp the formatted text. Both are reused
                    // for every amount box on the page.
                    string _pp = ""; string _mont = ""; int _ni;
                    // Up to 30 data rows per page, placed in table rows 2 to 31.
                    for (_ni = 0; _ni < _ligparpage; _ni++)
                    {
                        // The null name slot after the last pay row ends the final, partly filled
                        // page. Every earlier slot holds at least an empty string.
                        if (_nomprenom[_in] == null) break;
                        TableCell cell2_0 = new TableCell(); cell2_0.ColumnSpan = _nbrcol;
                        cell2_0.Padding = new Thickness(0);
                        Paragraph Paragraph4 = new Paragraph(); Paragraph4.Padding = new Thickness(0); Paragraph4.Margin = new Thickness(0);

                        // Each data box copies its width and alignment from its header box and
                        // draws only left and bottom borders, so adjacent boxes form a grid under
                        // the headers.
                        TextBox tbox0 = new TextBox(); tbox0.Width = tboxN1.Width; tbox0.TextAlignment = tboxN1.TextAlignment;
                        tbox0.Height = 20; tbox0.Padding = new Thickness(0); tbox0.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox0.BorderThickness = new Thickness(1, 0, 0, 1); tbox0.BorderBrush = Brushes.Gray;
                        // The row number is the global index plus one, so numbering continues
                        // across pages; the second page starts at 31.
                        tbox0.Text = (_in + 1).ToString();
                        Paragraph4.Inlines.Add(tbox0);

                        TextBox tbox1 = new TextBox(); tbox1.Width = tboxN2.Width; tbox1.TextAlignment = tboxN2.TextAlignment;
                        tbox1.Height = tbox0.Height; tbox1.Padding = new Thickness(0); tbox1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox1.BorderThickness = new Thickness(1, 0, 0, 1); tbox1.BorderBrush = Brushes.Gray;
                        tbox1.Text = _matricule[_in];
                        Paragraph4.Inlines.Add(tbox1);
                        TextBox tbox2 = new TextBox(); tbox2.Width = tboxN3.Width; tbox2.TextAlignment = tboxN3.TextAlignment;
                        tbox2.Height = tbox0.Height; tbox2.Padding = new Thickness(0); tbox2.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox2.BorderThickness = new Thickness(1, 0, 0, 1); tbox2.BorderBrush = Brushes.Gray;
                        tbox2.Text = _nomprenom[_in];
                        Paragraph4.Inlines.Add(tbox2);
                        TextBox tbox22 = new TextBox(); tbox22.Width = tboxN31.Width; tbox22.TextAlignment = tboxN31.TextAlignment;
                        tbox22.Height = tbox0.Height; tbox22.Padding = new Thickness(0); tbox22.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox22.BorderThickness = new Thickness(1, 0, 0, 1); tbox22.BorderBrush = Brushes.Gray;
                        tbox22.Text = _Fonction[_in];
                        Paragraph4.Inlines.Add(tbox22);

                        TextBox tbox4 = new TextBox(); tbox4.Width = tboxN4.Width; tbox4.TextAlignment = tboxN4.TextAlignment;
                        tbox4.Height = tbox0.Height; tbox4.Padding = new Thickness(0); tbox4.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox4.BorderThickness = new Thickness(1, 0, 0, 1); tbox4.BorderBrush = Brushes.Gray;
                        // format() builds a .NET numeric format string from the value's text and
                        // PDecimal, and ToString applies it to the same value. Every amount box
                        // and every total repeats this pair.
                        _mont = format(_sal_base[_in].ToString(), PDecimal); _pp = _sal_base[_in].ToString(_mont);
                        tbox4.Text = _pp;
                        Paragraph4.Inlines.Add(tbox4);
                        TextBox tbox41 = new TextBox(); tbox41.Width = tboxN41.Width; tbox41.TextAlignment = tboxN41.TextAlignment;
                        tbox41.Height = tbox0.Height; tbox41.Padding = new Thickness(0); tbox41.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox41.BorderThickness = new Thickness(1, 0, 0, 1); tbox41.BorderBrush = Brushes.Gray;
                        _mont = format(_f_pais[_in].ToString(), PDecimal); _pp = _f_pais[_in].ToString(_mont);
                        tbox41.Text = _pp;
                        Paragraph4.Inlines.Add(tbox41);

                        TextBox tbox5 = new TextBox(); tbox5.Width = tboxN5.Width; tbox5.TextAlignment = tboxN5.TextAlignment;
                        tbox5.Height = tbox0.Height; tbox5.Padding = new Thickness(0); tbox5.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox5.BorderThickness = new Thickness(1, 0, 0, 1); tbox5.BorderBrush = Brushes.Gray;
                        _mont = format(_prime_anc[_in].ToString(), PDecimal); _pp = _prime_anc[_in].ToString(_mont);
                        tbox5.Text = _pp;
                        Paragraph4.Inlines.Add(tbox5);
                        // Several amount boxes take their alignment from tboxN5 instead of their
                        // own header box. All those headers are right-aligned, so the result is
                        // the same.
                        TextBox tbox6 = new TextBox(); tbox6.Width = tboxN6.Width; tbox6.TextAlignment = tboxN5.TextAlignment;
                        tbox6.Height = tbox0.Height; tbox6.Padding = new Thickness(0); tbox6.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox6.BorderThickness = new Thickness(1, 0, 0, 1); tbox6.BorderBrush = Brushes.Gray;
                        _mont = format(_idem_trans[_in].ToString(), PDecimal); _pp = _idem_trans[_in].ToString(_mont);
                        tbox6.Text = _pp;
                        Paragraph4.Inlines.Add(tbox6);
                        TextBox tbox21 = new TextBox(); tbox21.Width = tboxN21.Width; tbox21.TextAlignment = tboxN5.TextAlignment;
                        tbox21.Height = tbox0.Height; tbox21.Padding = new Thickness(0); tbox21.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox21.BorderThickness = new Thickness(1, 0, 0, 1); tbox21.BorderBrush = Brushes.Gray;
                        _mont = format(_primdiver[_in].ToString(), PDecimal); _pp = _primdiver[_in].ToString(_mont);
                        tbox21.Text = _pp;
                        Paragraph4.Inlines.Add(tbox21);
                        TextBox tbox5_1 = new TextBox(); tbox5_1.Width = tboxN7.Width; tbox5_1.TextAlignment = tboxN7.TextAlignment;
                        tbox5_1.Height = tbox0.Height; tbox5_1.Padding = new Thickness(0); tbox5_1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox5_1.BorderThickness = new Thickness(1, 0, 0, 1); tbox5_1.BorderBrush = Brushes.Gray;
                        _mont = format(_heures_s[_in].ToString(), PDecimal); _pp = _heures_s[_in].ToString(_mont);
                        tbox5_1.Text = _pp;
                        Paragraph4.Inlines.Add(tbox5_1);
                        TextBox tbox51 = new TextBox(); tbox51.Width = tboxN8.Width; tbox51.TextAlignment = tboxN5.TextAlignment;
                        tbox51.Height = tbox0.Height; tbox51.Padding = new Thickness(0); tbox51.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox51.BorderThickness = new Thickness(1, 0, 0, 1); tbox51.BorderBrush = Brushes.Gray;
                        _mont = format(_sal_brut[_in].ToString(), PDecimal); _pp = _sal_brut[_in].ToString(_mont);
                        tbox51.Text = _pp;
                        Paragraph4.Inlines.Add(tbox51);
                        TextBox tbox511 = new TextBox(); tbox511.Width = tboxN81.Width; tbox511.TextAlignment = tboxN5.TextAlignment;
                        tbox511.Height = tbox0.Height; tbox511.Padding = new Thickness(0); tbox511.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox511.BorderThickness = new Thickness(1, 0, 0, 1); tbox511.BorderBrush = Brushes.Gray;
                        _mont = format(_secu1[_in].ToString(), PDecimal); _pp = _secu1[_in].ToString(_mont);
                        tbox511.Text = _pp;
                        Paragraph4.Inlines.Add(tbox511);
                        TextBox tbox6_1 = new TextBox(); tbox6_1.Width = tboxN9.Width; tbox6_1.TextAlignment = tboxN5.TextAlignment;
                        tbox6_1.Height = tbox0.Height; tbox6_1.Padding = new Thickness(0); tbox6_1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox6_1.BorderThickness = new Thickness(1, 0, 0, 1); tbox6_1.BorderBrush = Brushes.Gray;
                        _mont = format(_abat_pro[_in].ToString(), PDecimal); _pp = _abat_pro[_in].ToString(_mont);
                        tbox6_1.Text = _pp;
                        Paragraph4.Inlines.Add(tbox6_1);
                        TextBox tbox61 = new TextBox(); tbox61.Width = tboxN10.Width; tbox61.TextAlignment = tboxN5.TextAlignment;
                        tbox61.Height = tbox0.Height; tbox61.Padding = new Thickness(0); tbox61.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox61.BorderThickness = new Thickness(1, 0, 0, 1); tbox61.BorderBrush = Brushes.Gray;
                        _mont = format(_sal_imp[_in].ToString(), PDecimal); _pp = _sal_imp[_in].ToString(_mont);
                        tbox61.Text = _pp;
                        Paragraph4.Inlines.Add(tbox61);
                        TextBox tbox611 = new TextBox(); tbox611.Width = tboxN110.Width; tbox611.TextAlignment = tboxN5.TextAlignment;
                        tbox611.Height = tbox0.Height; tbox611.Padding = new Thickness(0); tbox611.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox611.BorderThickness = new Thickness(1, 0, 0, 1); tbox611.BorderBrush = Brushes.Gray;
                        _mont = format(_imposition[_in].ToString(), PDecimal); _pp = _imposition[_in].ToString(_mont);
                        tbox611.Text = _pp;
                        Paragraph4.Inlines.Add(tbox611);
                        TextBox tbox611_1 = new TextBox(); tbox611_1.Width = tboxN111.Width; tbox611_1.TextAlignment = tboxN5.TextAlignment;
                        tbox611_1.Height = tbox0.Height; tbox611_1.Padding = new Thickness(0); tbox611_1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox611_1.BorderThickness = new Thickness(1, 0, 0, 1); tbox611_1.BorderBrush = Brushes.Gray;
                        _mont = format(_retenuassurnce[_in].ToString(), PDecimal); _pp = _retenuassurnce[_in].ToString(_mont);
                        tbox611_1.Text = _pp;
                        Paragraph4.Inlines.Add(tbox611_1);
                        TextBox tbox7 = new TextBox(); tbox7.Width = tboxN1112.Width; tbox7.TextAlignment = tboxN5.TextAlignment;
                        tbox7.Height = tbox0.Height; tbox7.Padding = new Thickness(0); tbox7.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox7.BorderThickness = new Thickness(1, 0, 0, 1); tbox7.BorderBrush = Brushes.Gray;
                        _mont = format(_retenu2[_in].ToString(), PDecimal); _pp = _retenu2[_in].ToString(_mont);
                        tbox7.Text = _pp;
                        Paragraph4.Inlines.Add(tbox7);
                        TextBox tbox71 = new TextBox(); tbox71.Width = tboxN11.Width; tbox71.TextAlignment = tboxN5.TextAlignment;
                        tbox71.Height = tbox0.Height; tbox71.Padding = new Thickness(0); tbox71.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox71.BorderThickness = new Thickness(1, 0, 0, 1); tbox71.BorderBrush = Brushes.Gray;
                        _mont = format(_autreRet[_in].ToString(), PDecimal); _pp = _autreRet[_in].ToString(_mont);
                        tbox71.Text = _pp;
                        Paragraph4.Inlines.Add(tbox71);
                        TextBox tbox8 = new TextBox(); tbox8.Width = tboxN12.Width; tbox8.TextAlignment = tboxN5.TextAlignment;
                        tbox8.Height = tbox0.Height; tbox8.Padding = new Thickness(0); tbox8.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        // The net column alone gets a right border, matching its header.
                        tbox8.BorderThickness = new Thickness(1, 0, 1, 1); tbox8.BorderBrush = Brushes.Gray;
                        _mont = format(_sal_net[_in].ToString(), PDecimal); _pp = _sal_net[_in].ToString(_mont);
                        tbox8.Text = _pp;
                        Paragraph4.Inlines.Add(tbox8);

                        cell2_0.Blocks.Add(Paragraph4);
                        // Data row _ni goes to table row 2 + _ni, below the title and the headers.
                        trg.Rows[2 + _ni].Cells.Add(cell2_0);
                        // Both counters move on together: _in continues into the next page, and
                        // _onpasse2 counts down the rows still to place.
                        _in += 1; _onpasse2 -= 1;
                    }

                    // Pages before the last get a carry-over footer instead of totals. Because the
                    // loop runs exactly _nbpgesfinal times, the totals branch runs once, on the
                    // final page.
                    if (_nbpges != _nbpgesfinal)
                    {
                        #region "fin_etat"
                        TableCell cell40_0 = new TableCell(); cell40_0.ColumnSpan = _nbrcol;
                        cell40_0.Padding = new Thickness(0);

                        Paragraph Paragraph50 = new Paragraph(); Paragraph50.Padding = new Thickness(0);

                        // The page label spans the widths of the N° and Matricule columns, e.g.
                        // "Page 1/3".
                        TextBox tbox9 = new TextBox(); tbox9.Text = "Page " + _nbpges + "/" + _nbpgesfinal; tbox9.Width = tboxN1.Width + tboxN2.Width;
                        tbox9.BorderThickness = new Thickness(1, 0, 0, 1); tbox9.BorderBrush = Brushes.Gray;
                        tbox9.Background = Brushes.LightGreen; Paragraph50.Inlines.Add(tbox9);

                        TextBox tbox40 = new TextBox();
                        // Points the reader to the last page number, where the grand totals are
                        // printed.
                        tbox40.Text = "Les totaux reportés à la page " + _nbpgesfinal + " ";
                        tbox40.Width = 993;
                        tbox40.BorderThickness = new Thickness(1, 0, 1, 1); tbox40.BorderBrush = Brushes.Gray;
                        tbox40.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox40);

                        cell40_0.Blocks.Add(Paragraph50);
                        // The footer rows are fixed at 32, 33 and 34 whatever the number of data
                        // rows on the page.
                        trg.Rows[_lignemaxi + 1].Cells.Add(cell40_0);

                        TableCell cell41_0 = new TableCell(); cell41_0.ColumnSpan = _nbrcol;
                        cell41_0.Padding = new Thickness(0);

                        Paragraph Paragraph60 = new Paragraph(); Paragraph60.Padding = new Thickness(0, 2, 5, 0);

                        // The empty 1000-wide StackPanel fills the line before the small print
                        // logo, placing the logo after it.
                        StackPanel sttck = new StackPanel();
                        sttck.Width = 1000;
                        // The print logo uses imgLogoImpression's source and is distinct from the
                        // header logo.
                        Image imgLogo = new Image(); imgLogo.Height = 19; imgLogo.Width = 65; imgLogo.Source = imgLogoImpression.Source;
                        Paragraph60.Inlines.Add(sttck); Paragraph60.Inlines.Add(imgLogo);

                        cell41_0.Blocks.Add(Paragraph60);
                        trg.Rows[_lignemaxi + 2].Cells.Add(cell41_0);

                        #endregion
                        #region "Formule"
                        // On pages before the last, the signature row holds three empty 320-wide
                        // blocks, so the row exists but shows no signatures.
                        TableCell cell5_0 = new TableCell(); cell5_0.ColumnSpan = _nbrcol;
                        cell5_0.Padding = new Thickness(0);

                        Paragraph Paragraph5 = new Paragraph(); Paragraph5.Padding = new Thickness(0, 2, 5, 0);
                        TextBlock f1 = new TextBlock(new Run("")); f1.Width = 320; f1.TextAlignment = TextAlignment.Center;
                        TextBlock f2 = new TextBlock(new Run("")); f2.Width = 320; f2.TextAlignment = TextAlignment.Center;
                        TextBlock f3 = new TextBlock(new Run("")); f3.Width = 320; f3.TextAlignment = TextAlignment.Center;

                        Paragraph5.Inlines.Add(f1);
                        Paragraph5.Inlines.Add(f2);
                        Paragraph5.Inlines.Add(f3);

                        cell5_0.Blocks.Add(Paragraph5);
                        trg.Rows[_lignemaxi + 3].Cells.Add(cell5_0);
                        #endregion
                    }
                    else
                    {
                        #region "fin_etat"
                        // Final page: the same page label, followed by the grand totals laid out
                        // under each header.
                        TableCell cell40_0 = new TableCell(); cell40_0.ColumnSpan = _nbrcol;
                        cell40_0.Padding = new Thickness(0);

                        Paragraph Paragraph50 = new Paragraph(); Paragraph50.Padding = new Thickness(0);

                        TextBox tbox9 = new TextBox(); tbox9.Text = "Page " + _nbpges + "/" + _nbpgesfinal; tbox9.Width = tboxN1.Width + tboxN2.Width;
                        tbox9.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                        tbox9.BorderThickness = new Thickness(1, 0, 0, 1); tbox9.BorderBrush = Brushes.Gray;
                        tbox9.Background = Brushes.LightGreen; Paragraph50.Inlines.Add(tbox9);

                        // The "Totaux :" label spans the widths of the name and function columns,
                        // so each total that follows lines up under its header.
                        TextBox tbox40 = new TextBox(); tbox40.Text = "Totaux :"; tbox40.Width = tboxN3.Width + tboxN31.Width;
                        tbox40.VerticalContentAlignment = System.Windows.VerticalAlignment.Center; tbox40.TextAlignment = TextAlignment.Right;
                        tbox40.BorderThickness = new Thickness(1, 0, 0, 1); tbox40.BorderBrush = Brushes.Gray;
                        tbox40.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox40);

                        TextBox tbox41 = new TextBox();
                        // These are grand totals over every selected row, not a sum of this page's
                        // rows, and each is formatted the same way as the row values.
                        _mont = format(_to_sal.ToString(), PDecimal); _pp = _to_sal.ToString(_mont);
                        tbox41.Text = _pp;
                        tbox41.Width = tboxN4.Width;
                        tbox41.VerticalContentAlignment = tbox40.VerticalContentAlignment; tbox41.TextAlignment = TextAlignment.Right;
                        tbox41.BorderThickness = new Thickness(1, 0, 0, 1); tbox41.BorderBrush = Brushes.Gray;
                        tbox41.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox41);

                        TextBox tbox42 = new TextBox();
                        _mont = format(_to_fpais.ToString(), PDecimal); _pp = _to_fpais.ToString(_mont);
                        tbox42.Text = _pp;
                        tbox42.Width = tboxN41.Width;
                        tbox42.BorderThickness = new Thickness(1, 0, 0, 1); tbox42.BorderBrush = Brushes.Gray;
                        tbox42.TextAlignment = TextAlignment.Right;
                        tbox42.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox42);

                        TextBox tbox5 = new TextBox();
                        _mont = format(_to_primanc.ToString(), PDecimal); _pp = _to_primanc.ToString(_mont);
                        tbox5.Text = _pp;
                        tbox5.Width = tboxN5.Width;
                        tbox5.BorderThickness = new Thickness(1, 0, 0, 1); tbox5.BorderBrush = Brushes.Gray;
                        tbox5.TextAlignment = TextAlignment.Right;
                        tbox5.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox5);

                        TextBox tbox6 = new TextBox();
                        _mont = format(_to_trans.ToString(), PDecimal); _pp = _to_trans.ToString(_mont);
                        tbox6.Text = _pp;
                        tbox6.Width = tboxN6.Width;
                        tbox6.BorderThickness = new Thickness(1, 0, 0, 1); tbox6.BorderBrush = Brushes.Gray;
                        tbox6.TextAlignment = TextAlignment.Right;
                        tbox6.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox6);

                        TextBox tbox6_1 = new TextBox();
                        _mont = format(_to_primdiv.ToString(), PDecimal); _pp = _to_primdiv.ToString(_mont);
                        tbox6_1.Text = _pp;
                        tbox6_1.Width = tboxN21.Width;
                        tbox6_1.BorderThickness = new Thickness(1, 0, 0, 1); tbox6_1.BorderBrush = Brushes.Gray;
                        tbox6_1.TextAlignment = TextAlignment.Right;
                        tbox6_1.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox6_1);

                        TextBox tbox7 = new TextBox();
                        _mont = format(_to_heuresuses.ToString(), PDecimal); _pp = _to_heuresuses.ToString(_mont);
                        tbox7.Text = _pp;
                        tbox7.Width = tboxN7.Width;
                        tbox7.BorderThickness = new Thickness(1, 0, 0, 1); tbox7.BorderBrush = Brushes.Gray;
                        tbox7.TextAlignment = TextAlignment.Right;
                        tbox7.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox7);

                        TextBox tbox8 = new TextBox();
                        _mont = format(_to_brut.ToString(), PDecimal); _pp = _to_brut.ToString(_mont);
                        tbox8.Text = _pp;
                        tbox8.Width = tboxN8.Width;
                        tbox8.BorderThickness = new Thickness(1, 0, 0, 1); tbox8.BorderBrush = Brushes.Gray;
                        tbox8.TextAlignment = TextAlignment.Right;
                        tbox8.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox8);

                        TextBox tbox81 = new TextBox();
                        _mont = format(_to_secu1.ToString(), PDecimal); _pp = _to_secu1.ToString(_mont);
                        tbox81.Text = _pp;
                        tbox81.Width = tboxN81.Width;
                        tbox81.BorderThickness = new Thickness(1, 0, 0, 1); tbox81.BorderBrush = Brushes.Gray;
                        tbox81.TextAlignment = TextAlignment.Right;
                        tbox81.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox81);

                        TextBox tbox9_1 = new TextBox();
                        _mont = format(_to_abat.ToString(), PDecimal); _pp = _to_abat.ToString(_mont);
                        tbox9_1.Text = _pp;
                        tbox9_1.Width = tboxN9.Width;
                        tbox9_1.BorderThickness = new Thickness(1, 0, 0, 1); tbox9_1.BorderBrush = Brushes.Gray;
                        tbox9_1.TextAlignment = TextAlignment.Right;
                        tbox9_1.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox9_1);

                        TextBox tbox10 = new TextBox();
                        _mont = format(_to_implp.ToString(), PDecimal); _pp = _to_implp.ToString(_mont);
                        tbox10.Text = _pp;
                        tbox10.Width = tboxN10.Width;
                        tbox10.BorderThickness = new Thickness(1, 0, 0, 1); tbox10.BorderBrush = Brushes.Gray;
                        tbox10.TextAlignment = TextAlignment.Right;
                        tbox10.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox10);

                        TextBox tbox410 = new TextBox();
                        _mont = format(_to_imposition.ToString(), PDecimal); _pp = _to_imposition.ToString(_mont);
                        tbox410.Text = _pp;
                        tbox410.Width = tboxN110.Width;
                        tbox410.BorderThickness = new Thickness(1, 0, 0, 1); tbox410.BorderBrush = Brushes.Gray;
                        tbox410.TextAlignment = TextAlignment.Right;
                        tbox410.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox410);

                        TextBox tbox411 = new TextBox();
                        _mont = format(_to_assur.ToString(), PDecimal); _pp = _to_assur.ToString(_mont);
                        tbox411.Text = _pp;
                        tbox411.Width = tboxN111.Width;
                        tbox411.BorderThickness = new Thickness(1, 0, 0, 1); tbox411.BorderBrush = Brushes.Gray;
                        tbox411.TextAlignment = TextAlignment.Right;
                        tbox411.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox411);

                        TextBox tbox4112 = new TextBox();
                        _mont = format(_to_retenu2.ToString(), PDecimal); _pp = _to_retenu2.ToString(_mont);
                        tbox4112.Text = _pp;
                        tbox4112.Width = tboxN1112.Width;
                        tbox4112.BorderThickness = new Thickness(1, 0, 0, 1); tbox4112.BorderBrush = Brushes.Gray;
                        tbox4112.TextAlignment = TextAlignment.Right;
                        tbox4112.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox4112);

                        TextBox tbox71 = new TextBox();
                        _mont = format(_to_autres.ToString(), PDecimal); _pp = _to_autres.ToString(_mont);
                        tbox71.Text = _pp;
                        tbox71.Width = tboxN11.Width;
                        tbox71.BorderThickness = new Thickness(1, 0, 0, 1); tbox71.BorderBrush = Brushes.Gray;
                        tbox71.TextAlignment = TextAlignment.Right;
                        tbox71.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox71);

                        TextBox tbox8_0 = new TextBox();
                        _mont = format(_to_net.ToString(), PDecimal); _pp = _to_net.ToString(_mont);
                        tbox8_0.Text = _pp;
                        tbox8_0.Width = tboxN12.Width;
                        // The last total box closes the row with a right border, like the net
                        // header.
                        tbox8_0.BorderThickness = new Thickness(1, 0, 1, 1); tbox8_0.BorderBrush = Brushes.Gray;
                        tbox8_0.TextAlignment = TextAlignment.Right;
                        tbox8_0.Background = Brushes.LightGreen;
                        Paragraph50.Inlines.Add(tbox8_0);

                        cell40_0.Blocks.Add(Paragraph50);
                        // The totals go into row 32, the same position as the carry-over footer on
                        // earlier pages.
                        trg.Rows[_lignemaxi + 1].Cells.Add(cell40_0);

                        TableCell cell51_0 = new TableCell(); cell51_0.ColumnSpan = _nbrcol;
                        cell51_0.Padding = new Thickness(0);

                        Paragraph Paragraph61 = new Paragraph(); Paragraph61.Padding = new Thickness(0, 2, 5, 0);

                        StackPanel sttck = new StackPanel();
                        sttck.Width = 1000;
                        Image imgLogo = new Image(); imgLogo.Height = 19; imgLogo.Width = 65; imgLogo.Source = imgLogoImpression.Source;
                        Paragraph61.Inlines.Add(sttck); Paragraph61.Inlines.Add(imgLogo);

                        cell51_0.Blocks.Add(Paragraph61);
                        trg.Rows[_lignemaxi + 2].Cells.Add(cell51_0);
                        #endregion
                        #region "Formule"
                        TableCell cell5_0 = new TableCell(); cell5_0.ColumnSpan = _nbrcol;
                        cell5_0.Padding = new Thickness(0);

                        Paragraph Paragraph5 = new Paragraph(); Paragraph5.Padding = new Thickness(0, 2, 5, 0);

                        // Signatures are grouped two per 340-wide WrapPanel with 170-wide slots:
                        // prepared and HR-verified, then finance-verified and HR visa, then
                        // finance visa and approved. A slot is added only when its flag is set.
                        WrapPanel _sttckMenu = new WrapPanel(); _sttckMenu.Width = 340;
                        StackPanel _sttckMenu1 = new StackPanel(); _sttckMenu1.Width = 170;
                        if (isPrep)
                        {
                            TextBlock tblock1_0 = new TextBlock(new Run("PREPARE PAR :")); tblock1_0.TextAlignment = TextAlignment.Center;
                            TextBlock tblock1_1 = new TextBlock(new Run(_nomPrpa)); tblock1_1.TextAlignment = TextAlignment.Center;
                            tblock1_1.Foreground = Brushes.Gray;
                            _sttckMenu1.Children.Add(tblock1_0); _sttckMenu1.Children.Add(tblock1_1);
                            _sttckMenu.Children.Add(_sttckMenu1);
                        }
                        // A fresh StackPanel is made after each check, so a slot whose flag is off
                        // is simply never attached.
                        _sttckMenu1 = new StackPanel(); _sttckMenu1.Width = 170;
                        if (isVrRH)
                        {
                            TextBlock tblock2_0 = new TextBlock(new Run("RH >> VERIFIE PAR :")); tblock2_0.TextAlignment = TextAlignment.Center;
                            TextBlock tblock2_1 = new TextBlock(new Run(_stPrpa)); tblock2_1.TextAlignment = TextAlignment.Center;
                            tblock2_1.Foreground = Brushes.Gray;
                            _sttckMenu1.Children.Add(tblock2_0); _sttckMenu1.Children.Add(tblock2_1);
                            _sttckMenu.Children.Add(_sttckMenu1);
                        }
                        WrapPanel _sttckMenu31 = new WrapPanel(); _sttckMenu31.Width = 340;
                        StackPanel _sttckMenu2 = new StackPanel(); _sttckMenu2.Width = 170;
                        if (isVrFN)
                        {
                            TextBlock tblock3_0 = new TextBlock(new Run("FINANCE >> VERIFIE PAR :")); tblock3_0.TextAlignment = TextAlignment.Center;
                            TextBlock tblock3_1 = new TextBlock(new Run(_stApv2)); tblock3_1.TextAlignment = TextAlignment.Center;
                            tblock3_1.Foreground = Brushes.Gray;
                            _sttckMenu2.Children.Add(tblock3_0); _sttckMenu2.Children.Add(tblock3_1);
                            _sttckMenu31.Children.Add(_sttckMenu2);
                        }
                        _sttckMenu2 = new StackPanel(); _sttckMenu2.Width = 170;
                        if (isVsRH)
                        {
                            TextBlock tblock4_0 = new TextBlock(new Run("RH >> VISE PAR :")); tblock4_0.TextAlignment = TextAlignment.Center;
                            // Shows the name alone when the status text is empty; otherwise it
                            // shows "name | status".
                            string _stWrp = string.IsNullOrEmpty(_stRevu) ? _nomRevu : _nomRevu + " | " + _stRevu;
                            TextBlock tblock4_1 = new TextBlock(new Run(_stWrp)); tblock4_1.TextAlignment = TextAlignment.Center;
                            tblock4_1.Foreground = Brushes.Gray;
                            _sttckMenu2.Children.Add(tblock4_0); _sttckMenu2.Children.Add(tblock4_1);
                            _sttckMenu31.Children.Add(_sttckMenu2);
                        }
                        WrapPanel _sttckMenu32 = new WrapPanel(); _sttckMenu32.Width = 340;
                        _sttckMenu2 = new StackPanel(); _sttckMenu2.Width = 170;
                        if (isVsFN)
                        {
                            TextBlock tblock5_0 = new TextBlock(new Run("FINANCE >> VISE PAR :")); tblock5_0.TextAlignment = TextAlignment.Center;
                            TextBlock tblock5_1 = new TextBlock(new Run(_nomApv2)); tblock5_1.TextAlignment = TextAlignment.Center;
                            tblock5_1.Foreground = Brushes.Gray;
                            _sttckMenu2.Children.Add(tblock5_0); _sttckMenu2.Children.Add(tblock5_1);
                            _sttckMenu32.Children.Add(_sttckMenu2);
                        }
                        _sttckMenu2 = new StackPanel(); _sttckMenu2.Width = 170;
                        if (isAprv)
                        {
                            TextBlock tblock6_0 = new TextBlock(new Run("APPROUVE PAR :")); tblock6_0.TextAlignment = TextAlignment.Center;
                            // The approval slot combines _nomApv1 and _stApv1 the same way as the
                            // HR visa slot.
                            string _stWrp = string.IsNullOrEmpty(_stApv1) ? _nomApv1 : _nomApv1 + " | " + _stApv1;
                            TextBlock tblock6_1 = new TextBlock(new Run(_stWrp)); tblock6_1.TextAlignment = TextAlignment.Center;
                            tblock6_1.Foreground = Brushes.Gray;
                            _sttckMenu2.Children.Add(tblock6_0); _sttckMenu2.Children.Add(tblock6_1);
                            _sttckMenu32.Children.Add(_sttckMenu2);
                        }

                        // The three signature groups are placed in order on one paragraph and wrap
                        // according to the available width.
                        Paragraph5.Inlines.Add(_sttckMenu);
                        Paragraph5.Inlines.Add(_sttckMenu31);
                        Paragraph5.Inlines.Add(_sttckMenu32);

                        cell5_0.Blocks.Add(Paragraph5);
                        // The signature row uses the last reserved table row, index 34.
                        trg.Rows[_lignemaxi + 3].Cells.Add(cell5_0);
                        #endregion
                    }
                    // The page number moves forward only after the whole page, footer included, is
                    // built, so the next page's label and totals check use the new value.
                    _nbpges += 1;
                }
            }
            catch (Exception e)
            {
                // Any exception while reading rows or laying out pages is shown as a printing
                // error. The document built up to that point is still returned.
                MessageBox.Show(e.Message + "Erreur d'impression, vérifier que votre imprimante et bien en marche", "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return fdocument;
        }
    }
}
