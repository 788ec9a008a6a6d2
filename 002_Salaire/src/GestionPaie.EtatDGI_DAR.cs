/*
 * Builds a printable FlowDocument of annual salary declarations for one year. It has one form
 * table per employee, with fifteen pay slots, and then a recap table that lists the tax withheld
 * for every employee. The year's rows of mesTrait are grouped by Code. Each Code is looked up in
 * mesEmp and mesEnfant for identity, spouse and child data, and that employee's pay rows are
 * parsed into per-slot amounts. The per-employee pass fills the class arrays _lesMat through
 * _lesImpP, and the recap pass then reads them by the same index, so the first pass must finish
 * before the recap is built. Any exception is shown in a message box, and the partly built
 * document is still returned.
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
    public partial class GestionPaie : Window
    {
        #region impression des états 
        #region Impression DGI DAR
        /// <summary>
        /// Returns the declaration document for _annee. The year is compared as text with each
        /// row's Année value, so a numeric 2023 in the table matches the string "2023". Each call
        /// reallocates and refills the shared class arrays _lesMat, _lesNom, _lesSec, _lesSit,
        /// _lesEnf, _lesFct, _lesImpD and _lesImpP, so after the call they hold this year's
        /// per-employee values in Code order.
        /// </summary>
        private FlowDocument documentDGI_DAR(string _annee)
        {
            // Created before the try block so that the catch path can still return it, together
            // with whatever tables were added to it before a failure.
            FlowDocument mcd = new FlowDocument();
            try
            {
                mcd.Name = "flowDoc";
                // Every table, header and amount below inherits this Arial 10 setting unless a
                // block overrides it.
                mcd.FontFamily = new FontFamily("Arial");
                mcd.FontSize = 10;
                // A ColumnWidth of 1024 is wider than the 760-unit rows built below. This keeps
                // the paginator from splitting a page into several narrow text columns.
                mcd.ColumnWidth = 1024;
                mcd.MinPageHeight = 1120;
                // This is a deferred LINQ query. The Count call, the foreach below and every
                // per-employee filter at 104 each rerun the filter and sort over mesTrait, so the
                // table must not change while the document is being built. Sorting by Code puts
                // equal codes next to each other, which the dedupe loop at 33 relies on.
                var _lesTrt1 = from DataRow _Row in mesTrait.AsEnumerable()
                               where _Row["Année"].ToString() == _annee
                               orderby _Row.Field<string>("Code")
                               select _Row;
                // Sized to the total number of pay rows, which is an upper bound on the number of
                // distinct codes. Only the first _im entries get filled; the rest stay null and
                // are never read, because every later loop stops at _im.
                string[] _lesMois = new string[_lesTrt1.Count()];
                int _im = 0;
                string _mt = "";
                // Collapses runs of equal Code values into one entry each. For example, sorted
                // codes A, A, B, B, B, C give _lesMois = A, B, C and _im = 3. A year with no pay
                // rows leaves _im at 0, so no employee forms are built and the recap has no
                // employee lines.
                foreach (DataRow _lin in _lesTrt1.AsEnumerable())
                {
                    if (_mt != _lin["Code"].ToString())
                    {
                        _lesMois[_im] = _lin["Code"].ToString();
                        _mt = _lin["Code"].ToString();
                        _im++;
                    }
                }
                // Each of these class arrays has one slot per distinct code. Index _j ties every
                // array to the same employee, and the recap table at 1130 reads them back by that
                // index in the same Code order.
                _lesMat = new string[_im];
                _lesNom = new string[_im];
                _lesSec = new string[_im];
                _lesSit = new string[_im];
                _lesEnf = new string[_im];
                _lesFct = new string[_im];
                _lesImpD = new double[_im];
                _lesImpP = new double[_im];
                // Scratch values for one employee. They are declared once here and reset at the
                // top of every pass, so that nothing from the previous employee leaks into a form
                // when no employee row matches.
                int _j = 0;
                string _sit = "0", _nom = "", _prenom = "", _lieunai = "",
                    _tel = "", _grp = "", _adr = "", _cj1 = "", _cj2 = "", _etat = "", _nasec = "";
                int _nbe = 0;
                // One pass per distinct code. Each pass adds one complete form table to mcd and
                // writes slot _j of the shared arrays, then advances _j at 996.
                while (_j < _im)
                {
                    // A "Code" in the pay records (the employee's NumIdent) is matched against
                    // "NumIdent" in the employee and child tables.
                    string _lm = _lesMois[_j];
                    // If no row of mesEmp has this NumIdent, the foreach below does nothing. The
                    // form then prints blank identity fields, a _sit of "0" and zero children,
                    // while the pay figures are still computed.
                    var _lesEmps = from DataRow _Row in mesEmp.AsEnumerable()
                                   where _Row.Field<string>("NumIdent") == _lm
                                   select _Row;
                    // Resets every per-employee value before the lookup, because the loop below
                    // only assigns fields when a matching employee row exists.
                    _sit = "0";
                    _nom = "";
                    _adr = "";
                    _grp = "";
                    _prenom = "";
                    _lieunai = "";
                    _tel = "";
                    _cj1 = "";
                    _cj2 = "";
                    _etat = "";
                    _nbe = 0;
                    _nasec = "";
                    // If several employee rows share the NumIdent, each one overwrites the fields,
                    // so the last row wins. The exception is _sit, which is only rewritten by rows
                    // whose SexeEmp is not "M".
                    foreach (DataRow _lgn in _lesEmps.AsEnumerable())
                    {
                        _etat = _lgn["EtatCivilEmp"].ToString();
                        // For a row with SexeEmp "M", _sit keeps its current value, which is "0"
                        // after the reset. For any other sex, the value is "1" when the
                        // civil-status text starts with "M" and "2" otherwise. For example,
                        // SexeEmp "F" with EtatCivilEmp "Marié(e)" gives "1". These digits line up
                        // with the MR 0 / MME 1 / MLE 2 labels printed in rows 3 to 5 of the form.
                        _sit = _lgn["SexeEmp"].ToString() != "M" ? _etat.StartsWith("M") ? "1" : "2" : _sit;
                        _nom = _lgn["NomEmp"].ToString() + " " + _lgn["PrenomEmp"].ToString();
                        // The variable names do not match their contents here. _adr receives
                        // NumMatricule, _prenom receives DateNaissEmp and _tel receives
                        // AdresseEmp. The form prints them under IMMATRICULATION, DATE NAISSANCE
                        // and ADRESSE, and the recap prints _adr under Matricule.
                        _adr = _lgn["NumMatricule"].ToString();
                        _grp = _lgn["FonctionEmp"].ToString();
                        _prenom = _lgn["DateNaissEmp"].ToString();
                        _lieunai = _lgn["VilleEmp"].ToString() + " " + _lgn["PaysEmp"].ToString();
                        _tel = _lgn["AdresseEmp"].ToString();
                        _cj1 = _lgn["PrenomConjointEmp"].ToString();
                        _nasec = _lgn["NumSecu"].ToString();
                        // PrenomConjointEmp can carry two parts separated by a slash. Text before
                        // the first slash becomes the spouse line (_cj1), and text between the
                        // first and second slash becomes the spouse-employer line (_cj2); anything
                        // after a second slash is dropped. For example, "Part1/Part2" gives _cj1
                        // "Part1" and _cj2 "Part2". Without a slash, the whole text stays in _cj1.
                        if (_cj1.Contains("/"))
                        {
                            string[] _sl = _cj1.Split(new Char[] { '/' });
                            _cj1 = _sl[0]; _cj2 = _sl[1];
                        }
                        // Every row in mesEnfant with this employee's NumIdent counts as one
                        // dependent child. No age or other filter is applied.
                        var _Tenf = from DataRow _lign in mesEnfant.AsEnumerable()
                                    where _lign.Field<string>("NumIdent") == _lm
                                    select _lign;
                        // The count is taken inside the employee loop, so an employee with no
                        // matching mesEmp row reports 0 children even if mesEnfant has rows for
                        // that NumIdent.
                        _nbe = _Tenf.Count();
                    }
                    // Recap data for employee _j. _lesSit receives the civil-status text (_etat),
                    // not the 0/1/2 digit shown on the form.
                    _lesMat[_j] = _adr;
                    _lesNom[_j] = _nom;
                    _lesSec[_j] = _nasec;
                    _lesSit[_j] = _etat;
                    _lesEnf[_j] = _nbe.ToString();
                    _lesFct[_j] = _grp;
                    // This employee's pay rows for the year, ordered by Période. When two rows map
                    // to the same slot, the later Période is processed last and its values replace
                    // the earlier ones in that slot.
                    var _leTrt = from DataRow _Row in _lesTrt1.AsEnumerable()
                                 where _Row.Field<string>("Code") == _lm
                                 orderby _Row.Field<string>("Période")
                                 select _Row;
                    var _DecTrim = "";
                    // Fifteen parallel slot arrays share one index. Indexes 0 to 11 are the months
                    // January to December, 12 is the 13th month, 13 is Congés and 14 is
                    // Gratification. Rows 11 to 25 of the form print the slots in that order.
                    string[] _lesLgImp = new string[15];
                    double[] _lesSB = new double[15];
                    double[] _lesCNSS = new double[15];
                    double[] _lesSN = new double[15];
                    double[] _lesPN = new double[15];
                    double[] _lesPNet = new double[15];
                    double[] _lesESC = new double[15];
                    double[] _lesIP = new double[15];
                    double[] _lesPF = new double[15];
                    double[] _lesPSNF = new double[15];
                    double[] _lesESCNF = new double[15];
                    string[] _lesCHRG = new string[15];
                    double[] _lesIRBET1 = new double[15];
                    double[] _lesFrPro = new double[15];
                    // Prime_Fnct with its square brackets removed. The result is used at 195 as a
                    // text test and at 197 as a column name of the pay row.
                    string _prime = Prime_Fnct.Replace("[", "").Replace("]", "");
                    // Names each slot and sets every amount to zero. _lesCHRG gets the text "0",
                    // so a slot with no pay row prints 0 under the charges column instead of an
                    // empty box.
                    for (int _nm = 0; _nm < 15; _nm++)
                    {
                        switch (_nm)
                        {
                            case 0: _lesLgImp[_nm] = "Janvier"; break;
                            case 1: _lesLgImp[_nm] = "Février"; break;
                            case 2: _lesLgImp[_nm] = "Mars"; break;
                            case 3: _lesLgImp[_nm] = "Avril"; break;
                            case 4: _lesLgImp[_nm] = "Mai"; break;
                            case 5: _lesLgImp[_nm] = "Juin"; break;
                            case 6: _lesLgImp[_nm] = "Juillet"; break;
                            case 7: _lesLgImp[_nm] = "Août"; break;
                            case 8: _lesLgImp[_nm] = "Septembre"; break;
                            case 9: _lesLgImp[_nm] = "Octobre"; break;
                            case 10: _lesLgImp[_nm] = "Novembre"; break;
                            case 11: _lesLgImp[_nm] = "Décembre"; break;
                            case 12: _lesLgImp[_nm] = "13ème mois"; break;
                            case 13: _lesLgImp[_nm] = "Congés"; break;
                            default: _lesLgImp[_nm] = "Gratification"; break;
                        }
                        _lesSB[_nm] = 0;
                        _lesCNSS[_nm] = 0;
                        _lesSN[_nm] = 0;
                        _lesPN[_nm] = 0;
                        _lesPNet[_nm] = 0;
                        _lesESC[_nm] = 0;
                        _lesIP[_nm] = 0;
                        _lesPF[_nm] = 0;
                        _lesPSNF[_nm] = 0;
                        _lesESCNF[_nm] = 0;
                        _lesCHRG[_nm] = "0";
                        _lesIRBET1[_nm] = 0;
                        _lesFrPro[_nm] = 0;
                    }
                    // tmpImpPay adds up, over every pay row of this employee, the tax of rows
                    // marked as paid. The other values are overwritten by each row.
                    int _nMois = 0;
                    double _sec1 = 0, _sec2 = 0, _sec3 = 0, _sec4 = 0, _baseImp = 0, _impot1 = 0, _impot2 = 0,
                        tmpImpPay = 0, _frPro = 0, prAbatExPro = 0, _PF = 0;
                    bool ok = false;
                    foreach (DataRow _lgn in _leTrt)
                    {
                        // Takes the two characters at zero-based positions 5 and 6 of Période. A
                        // Période shorter than seven characters makes Substring throw, which ends
                        // the whole build in the catch block.
                        _DecTrim = _lgn["Période"].ToString().Substring(5, 2);
                        // Numeric codes map to slot code minus one. For example, "04" gives 3
                        // (Avril), "12" gives 11 (Décembre), "13" gives 12 (13ème mois) and "15"
                        // gives 14 (Gratification). Non-numeric codes go to 13 when they equal
                        // "CN" and to 14 otherwise. A numeric code of "00" or above "15" gives an
                        // index outside 0 to 14, and the array access then throws into the catch.
                        if (IsNumeric(_DecTrim))
                            _nMois = Int32.Parse(_DecTrim) - 1;
                        else
                            _nMois = _DecTrim == "CN" ? 13 : 14;
                        // Empty text counts as 0. Otherwise Double.Parse reads the value using the
                        // current culture, so text it cannot parse throws and ends the build. The
                        // same rule applies to every amount read below.
                        _lesSB[_nMois] = string.IsNullOrEmpty(_lgn["Salaire brut"].ToString())
                            ? 0 : Double.Parse(_lgn["Salaire brut"].ToString());
                        // NomSecu1 to NomSecu4 hold column names. Each deduction counts only when
                        // its isDeducCtz flag is on and its cell is not empty; a flag that is off
                        // contributes 0 even if the cell holds a value.
                        _sec1 = !isDeducCtz1 || string.IsNullOrEmpty(_lgn[NomSecu1].ToString())
                            ? 0 : Double.Parse(_lgn[NomSecu1].ToString());
                        _sec2 = !isDeducCtz2 || string.IsNullOrEmpty(_lgn[NomSecu2].ToString())
                            ? 0 : Double.Parse(_lgn[NomSecu2].ToString());
                        _sec3 = !isDeducCtz3 || string.IsNullOrEmpty(_lgn[NomSecu3].ToString())
                            ? 0 : Double.Parse(_lgn[NomSecu3].ToString());
                        _sec4 = !isDeducCtz4 || string.IsNullOrEmpty(_lgn[NomSecu4].ToString())
                            ? 0 : Double.Parse(_lgn[NomSecu4].ToString());

                        // Worked example: Salaire brut 300000, with only the first two deductions
                        // on at 12000 and 6000, gives a deduction total of 18000 and a net of
                        // 282000. These values feed columns 2b and 3 of the form.
                        _lesCNSS[_nMois] = _sec1 + _sec2 + _sec3 + _sec4;
                        _lesSN[_nMois] = _lesSB[_nMois] - _lesCNSS[_nMois];
                        // Runs only when the column name in NomDepays contains "xpat" in any
                        // letter case. Otherwise _lesPN and _lesESC stay 0 for every slot and
                        // column 4 prints zeros. Example: a cell of 100000 with _abatExpt "10"
                        // gives 10000 in _lesESC and 90000 in _lesPNet.
                        if (NomDepays.ToLower().Contains("xpat"))
                        {
                            _lesPN[_nMois] = string.IsNullOrEmpty(_lgn[NomDepays].ToString()) ? 0 : Double.Parse(_lgn[NomDepays].ToString());
                            _lesESC[_nMois] = _lesPN[_nMois] * Double.Parse(_abatExpt) / 100;
                            _lesPNet[_nMois] = _lesPN[_nMois] - _lesESC[_nMois];
                        }
                        // The row's taxable base. It is not computed here but copied as is into
                        // _lesESCNF at 204, which column 8 (Révenu Impôsable) prints.
                        _baseImp = string.IsNullOrEmpty(_lgn[NomBaseImpot].ToString()) ? 0 : Double.Parse(_lgn[NomBaseImpot].ToString());
                        // Uses the row's Abat Pro value when present. Otherwise it takes _abatPro
                        // percent of the net before the deduction applied at 202. Example: a net
                        // of 282000 with _abatPro "20" and an empty Abat Pro gives 56400.
                        _lesIP[_nMois] = string.IsNullOrEmpty(_lgn["Abat Pro"].ToString())
                            ? _lesSN[_nMois] * Double.Parse(_abatPro) / 100 : Double.Parse(_lgn["Abat Pro"].ToString());
                        // Recovers the base behind the allowance by undoing the percentage, then
                        // subtracts 3.9. Continuing the example: 56400 × 100 / 20 = 282000, and
                        // minus 3.9 gives 281996.1.
                        prAbatExPro = _lesIP[_nMois] * 100 / Double.Parse(_abatPro);
                        prAbatExPro -= 3.9;
                        // _frPro is the net minus the recovered base, truncated toward zero by the
                        // int cast. In the example, 282000 − 281996.1 ≈ 3.9, which becomes 3. If
                        // Abat Pro had held 50000 instead, the base would be 249996.1 and _frPro
                        // would be 32003.
                        _frPro = _lesSN[_nMois] - prAbatExPro;
                        _frPro = (int)_frPro;
                        // Only when _prime contains "llo" is the computed amount compared with the
                        // row's _prime column. A difference under 5 adopts the column value, so
                        // 32003 against a cell of 32000 becomes 32000, while against 31000 it
                        // stays 32003. An empty cell sets _PF to _frPro and changes nothing.
                        if (_prime.Contains("llo"))
                        {
                            _PF = string.IsNullOrEmpty(_lgn[_prime].ToString()) ? _frPro : Double.Parse(_lgn[_prime].ToString());
                            _frPro = Math.Abs(_frPro - _PF) < 5 ? _PF : _frPro;
                        }
                        // The amount is stored and then removed from both the gross and the net,
                        // so the figures printed in columns 2a and 3 are after this removal, while
                        // the deduction total in column 2b is unchanged. Example: 300000 and
                        // 282000 with _frPro 3 print as 299997 and 281997.
                        _lesFrPro[_nMois] = _frPro;
                        _lesSB[_nMois] -= _lesFrPro[_nMois];
                        _lesSN[_nMois] -= _lesFrPro[_nMois];
                        // Benefits in kind for column 7; an empty cell counts as 0.
                        _lesPSNF[_nMois] = string.IsNullOrEmpty(_lgn["Avtg Nature"].ToString()) ? 0 : Double.Parse(_lgn["Avtg Nature"].ToString());
                        _lesESCNF[_nMois] = _baseImp;
                        // Nbr Chrg is copied as raw text without parsing, so column 9 shows
                        // whatever the cell holds, including empty text.
                        _lesCHRG[_nMois] = _lgn["Nbr Chrg"].ToString();

                        // NomImpot1 and NomImpot2 name the two tax columns. Their sum is the
                        // withheld tax (ITS) for the slot, printed in column 10 and added into
                        // _cumITS at 950.
                        _impot1 = string.IsNullOrEmpty(_lgn[NomImpot1].ToString())
                            ? 0 : Double.Parse(_lgn[NomImpot1].ToString());
                        _impot2 = string.IsNullOrEmpty(_lgn[NomImpot2].ToString())
                            ? 0 : Double.Parse(_lgn[NomImpot2].ToString());

                        _lesIRBET1[_nMois] = _impot1 + _impot2;
                        // Boolean.Parse accepts only "True" or "False" (in any letter case, with
                        // surrounding spaces trimmed). Any other text in Impôt Payé, including an
                        // empty cell, throws and ends the build.
                        ok = Boolean.Parse(_lgn["Impôt Payé"].ToString());
                        // The paid total is summed per row, not per slot. Two rows landing in the
                        // same slot both count here, while the slot itself, and so the declared
                        // cumulative at 950, keeps only the later one.
                        tmpImpPay += ok ? _lesIRBET1[_nMois] : 0;
                    }
                    // Feeds the recap's Total versé line at 1230.
                    _lesImpP[_j] = tmpImpPay;

                    // Each employee gets a separate Table, appended to mcd before its rows are
                    // filled, so the forms appear in Code order and a failure partway leaves a
                    // partly filled table in the document.
                    Table _laTable = new Table();
                    _laTable.BorderBrush = Brushes.White;
                    _laTable.BorderThickness = new Thickness(1);
                    _laTable.Margin = new Thickness(5, 20, 20, 0);
                    _laTable.CellSpacing = 0;
                    mcd.Blocks.Add(_laTable);
                    // Creates 21 columns (37 − 16) and 30 rows. Rows 0 to 10 are the header and
                    // column titles, 11 to 25 are the fifteen slots, 26 is the cumulative, 27 is
                    // the logo, and 28 to 29 stay empty. Every filled row uses cells whose spans
                    // add up to 21.
                    int _nbLgn = 30;
                    for (int colAdd = 0, ncol = 37 - 16; colAdd < ncol; colAdd++)
                        _laTable.Columns.Add(new TableColumn());
                    TableRowGroup _laRowGrpDebut = new TableRowGroup();
                    _laTable.RowGroups.Add(_laRowGrpDebut);
                    for (int lgnCol = 0; lgnCol < _nbLgn; lgnCol++)
                        _laRowGrpDebut.Rows.Add(new TableRow());
                    //************************** Entete debut
                    TableCell _laCel = new TableCell();
                    // Row 0 spans 3 + 9 + 1 + 5 + 3 = 21 columns: left logo, title, empty gap, DGI
                    // caption and right logo.
                    _laCel.ColumnSpan = 3;
                    Paragraph _monParag = new Paragraph();
                    _monParag.Margin = new Thickness(0, 5, 0, 0);
                    Image _monImag1 = new Image();
                    _monImag1.Height = 50;
                    // A new Image element is built for each form, but it shares its Source with
                    // the window's img1 control, so the printed logo follows whatever that control
                    // currently shows. The same applies to img2 at 259 and imgLogoImpression at
                    // 992.
                    _monImag1.Source = img1.Source;
                    _monParag.Inlines.Add(_monImag1);
                    TableCell _secCel = new TableCell();
                    _secCel.ColumnSpan = 9;
                    // The title includes the requested year, so each form names the year it
                    // covers.
                    Paragraph _secPrg = new Paragraph(new Run("DECLARATION ANNUELLE DES TRAITEMENTS ET SALAIRES & REVENUS ASSIMILES & DES RENTES VIAGERES POUR " + _annee));
                    _secPrg.Margin = new Thickness(0, 5, 0, 0);
                    _laCel.Blocks.Add(_monParag);
                    _secCel.Blocks.Add(_secPrg);
                    TableCell _trCel = new TableCell();
                    _trCel.ColumnSpan = 1;
                    TableCell _quCel = new TableCell();
                    _quCel.ColumnSpan = 5;
                    Paragraph _quPrg = new Paragraph(new Run("DIRECTION GENERALE DES IMPOTS"));
                    _quPrg.Margin = new Thickness(0, 5, 0, 0);
                    TableCell _cqCel = new TableCell();
                    _cqCel.ColumnSpan = 3;
                    Paragraph _cqPrg = new Paragraph();
                    _cqPrg.Margin = new Thickness(0, 5, 0, 0);
                    _cqPrg.TextAlignment = TextAlignment.Right;
                    Image _cqImg1 = new Image();
                    _cqImg1.Height = 50;
                    _cqImg1.Source = img2.Source;
                    _cqPrg.Inlines.Add(_cqImg1);
                    _quCel.Blocks.Add(_quPrg);
                    _cqCel.Blocks.Add(_cqPrg);
                    _laRowGrpDebut.Rows[0].Cells.Add(_laCel);
                    _laRowGrpDebut.Rows[0].Cells.Add(_secCel);
                    _laRowGrpDebut.Rows[0].Cells.Add(_trCel);
                    _laRowGrpDebut.Rows[0].Cells.Add(_quCel);
                    _laRowGrpDebut.Rows[0].Cells.Add(_cqCel);
                    TableCell _quaCel = new TableCell();
                    // The employer-name cell spans 11 columns of row 1.
                    _quaCel.ColumnSpan = 11;
                    Paragraph _quaPrg = new Paragraph();
                    _quaPrg.Margin = new Thickness(0, 10, 0, 0);
                    TextBox _lesdtl = new TextBox();
                    _lesdtl.Text = "NOM/SOCIETE:";
                    _lesdtl.Width = 95;
                    _lesdtl.BorderBrush = Brushes.Transparent;
                    TextBox _lesedtl = new TextBox();
                    // nom, rccm, adresse, tel and cnss are class fields holding the employer's
                    // identity. They are printed identically on every employee form.
                    _lesedtl.Text = nom;
                    _lesedtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _lesedtl.BorderBrush = Brushes.Black;
                    _lesedtl.Width = 300;
                    _quaPrg.Inlines.Add(_lesdtl);
                    _quaPrg.Inlines.Add(_lesedtl);
                    _quaCel.Blocks.Add(_quaPrg);
                    // _unCel keeps the default span of 1, which together with the 11-column and
                    // 9-column cells fills the 21 columns of row 1.
                    TableCell _unCel = new TableCell();
                    _trCel.ColumnSpan = 1;
                    TableCell _cnelsv = new TableCell();
                    _cnelsv.ColumnSpan = 9;
                    Paragraph _cnelsvPrg = new Paragraph(new Run(""));
                    _cnelsvPrg.Margin = new Thickness(0, 10, 0, 0);
                    TextBox _cnelsvtl = new TextBox();
                    _cnelsvtl.Text = "N° REGISTRE DU COMMERCE:";
                    _cnelsvtl.Width = 160;
                    _cnelsvtl.BorderBrush = Brushes.Transparent;
                    TextBox _cnelsvedtl = new TextBox();
                    _cnelsvedtl.Text = rccm;
                    _cnelsvedtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _cnelsvedtl.BorderBrush = Brushes.Black;
                    _cnelsvedtl.Width = 165;
                    _cnelsvPrg.Inlines.Add(_cnelsvtl);
                    _cnelsvPrg.Inlines.Add(_cnelsvedtl);
                    _cnelsv.Blocks.Add(_cnelsvPrg);
                    _laRowGrpDebut.Rows[1].Cells.Add(_quaCel);
                    _laRowGrpDebut.Rows[1].Cells.Add(_unCel);
                    _laRowGrpDebut.Rows[1].Cells.Add(_cnelsv);
                    TableCell _deuCel = new TableCell();
                    // Rows 2 to 10 each use a single cell spanning all 21 columns, with the fields
                    // laid out as inline TextBoxes inside one paragraph.
                    _deuCel.ColumnSpan = 21;
                    _deuCel.Padding = new Thickness(0, 3, 0, 3);
                    Paragraph _deuPrg = new Paragraph();
                    _deuPrg.Margin = new Thickness(0, 0, 0, 3);
                    TextBox _doltl = new TextBox();
                    _doltl.Text = "ADRESSE:";
                    _doltl.Width = 95;
                    _doltl.BorderBrush = Brushes.Transparent;
                    TextBox _doedtl = new TextBox();
                    _doedtl.Text = adresse;
                    _doedtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _doedtl.BorderBrush = Brushes.Black;
                    _doedtl.Width = 200;
                    TextBox _dsektl = new TextBox();
                    _dsektl.Text = "TELEPHONE:";
                    _dsektl.Width = 80;
                    _dsektl.BorderBrush = Brushes.Transparent;
                    TextBox _dsekedtl = new TextBox();
                    _dsekedtl.Text = tel;
                    _dsekedtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _dsekedtl.BorderBrush = Brushes.Black;
                    _dsekedtl.Width = 100;
                    TextBox _dseltl = new TextBox();
                    _dseltl.Text = "N°SECURITE SOCIALE EMPLOYEUR:";
                    _dseltl.Width = 187;
                    _dseltl.BorderBrush = Brushes.Transparent;
                    TextBox _dseledtl = new TextBox();
                    _dseledtl.Text = cnss;
                    _dseledtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _dseledtl.BorderBrush = Brushes.Black;
                    _dseledtl.Width = 100;
                    _deuPrg.Inlines.Add(_doltl);
                    _deuPrg.Inlines.Add(_doedtl);
                    _deuPrg.Inlines.Add(_dsektl);
                    _deuPrg.Inlines.Add(_dsekedtl);
                    _deuPrg.Inlines.Add(_dseltl);
                    _deuPrg.Inlines.Add(_dseledtl);
                    _deuCel.Blocks.Add(_deuPrg);
                    _laRowGrpDebut.Rows[2].Cells.Add(_deuCel);
                    TableCell _mqCel = new TableCell();
                    _mqCel.ColumnSpan = 21;
                    // A top border on this cell draws the rule that separates the employer block
                    // from the employee block.
                    _mqCel.BorderThickness = new Thickness(0, 1, 0, 0);
                    _mqCel.BorderBrush = Brushes.Black;
                    Paragraph _mqPrg = new Paragraph();
                    _mqPrg.Margin = new Thickness(0, 2, 0, 0);
                    TextBox _mqdltl = new TextBox();
                    _mqdltl.Text = "";
                    _mqdltl.Width = 95;
                    _mqdltl.BorderBrush = Brushes.Transparent;
                    TextBox _mqdledtl = new TextBox();
                    // Rows 3 to 5 print the legend MR 0, MME 1 and MLE 2 in the same 50-wide
                    // column. The boxes beside the first one hold the employee's computed _sit
                    // digit and full name.
                    _mqdledtl.Text = "MR 0";
                    _mqdledtl.Width = 50;
                    _mqdledtl.BorderBrush = Brushes.Black;
                    _mqdledtl.BorderThickness = new Thickness(1, 0, 1, 0);
                    TextBox _mqdlenl = new TextBox();
                    // Shows the 0/1/2 value worked out at 77, with a 50-unit left margin
                    // separating it from the legend.
                    _mqdlenl.Text = _sit;
                    _mqdlenl.BorderThickness = new Thickness(0, 0, 1, 1);
                    _mqdlenl.BorderBrush = Brushes.Black;
                    _mqdlenl.Margin = new Thickness(50, 0, 0, 0);
                    _mqdlenl.Width = 20;
                    TextBox _mqdlsel = new TextBox();
                    // _nom is the employee's NomEmp and PrenomEmp joined with a space.
                    _mqdlsel.Text = _nom;
                    _mqdlsel.BorderThickness = new Thickness(0, 0, 1, 1);
                    _mqdlsel.BorderBrush = Brushes.Black;
                    _mqdlsel.Width = 545;
                    _mqPrg.Inlines.Add(_mqdltl);
                    _mqPrg.Inlines.Add(_mqdledtl);
                    _mqPrg.Inlines.Add(_mqdlenl);
                    _mqPrg.Inlines.Add(_mqdlsel);
                    _mqCel.Blocks.Add(_mqPrg);
                    _laRowGrpDebut.Rows[3].Cells.Add(_mqCel);
                    TableCell _aqCel = new TableCell();
                    _aqCel.ColumnSpan = 21;
                    _aqCel.Padding = new Thickness(0, 5, 0, 0);
                    Paragraph _aqPrg = new Paragraph();
                    TextBox _aqdltl = new TextBox();
                    _aqdltl.Text = "NOM&PRENOM:";
                    _aqdltl.Width = 95;
                    _aqdltl.BorderBrush = Brushes.Transparent;
                    TextBox _aqdledtl = new TextBox();
                    _aqdledtl.Text = "MME 1";
                    _aqdledtl.Width = 50;
                    _aqdledtl.BorderBrush = Brushes.Black;
                    _aqdledtl.BorderThickness = new Thickness(1, 0, 1, 0);
                    TextBox _aqdlenl = new TextBox();
                    _aqdlenl.Text = "IMMATRICULATION:";
                    _aqdlenl.BorderBrush = Brushes.Transparent;
                    _aqdlenl.Margin = new Thickness(10, 0, 0, 0);
                    _aqdlenl.Width = 105;
                    TextBox _aqdlsel = new TextBox();
                    // _adr holds NumMatricule, printed here under IMMATRICULATION.
                    _aqdlsel.Text = _adr;
                    _aqdlsel.BorderThickness = new Thickness(1, 0, 1, 1);
                    _aqdlsel.BorderBrush = Brushes.Black;
                    _aqdlsel.Width = 65;
                    TextBox _aqdlxtl = new TextBox();
                    _aqdlxtl.Text = "FONCTION:";
                    _aqdlxtl.BorderBrush = Brushes.Transparent;
                    _aqdlxtl.Width = 70;
                    TextBox _aqdlxedtl = new TextBox();
                    // _grp holds FonctionEmp.
                    _aqdlxedtl.Text = _grp;
                    _aqdlxedtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _aqdlxedtl.BorderBrush = Brushes.Black;
                    _aqdlxedtl.Width = 210;
                    TextBox _aqdlxxtl = new TextBox();
                    _aqdlxxtl.Text = "DATE NAISSANCE:";
                    _aqdlxxtl.BorderBrush = Brushes.Transparent;
                    _aqdlxxtl.Width = 100;
                    TextBox _aqdlxxedtl = new TextBox();
                    // _prenom holds DateNaissEmp as text, printed under DATE NAISSANCE.
                    _aqdlxxedtl.Text = _prenom;
                    _aqdlxxedtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _aqdlxxedtl.BorderBrush = Brushes.Black;
                    _aqdlxxedtl.Width = 60;
                    _aqPrg.Inlines.Add(_aqdltl);
                    _aqPrg.Inlines.Add(_aqdledtl);
                    _aqPrg.Inlines.Add(_aqdlenl);
                    _aqPrg.Inlines.Add(_aqdlsel);
                    _aqPrg.Inlines.Add(_aqdlxtl);
                    _aqPrg.Inlines.Add(_aqdlxedtl);
                    _aqPrg.Inlines.Add(_aqdlxxtl);
                    _aqPrg.Inlines.Add(_aqdlxxedtl);
                    _aqCel.Blocks.Add(_aqPrg);
                    _laRowGrpDebut.Rows[4].Cells.Add(_aqCel);
                    TableCell _sqCel = new TableCell();
                    _sqCel.ColumnSpan = 21;
                    _sqCel.Padding = new Thickness(0, 5, 0, 0);
                    Paragraph _sqPrg = new Paragraph();
                    TextBox _mjdltl = new TextBox();
                    _mjdltl.Text = "";
                    _mjdltl.Width = 95;
                    _mjdltl.BorderBrush = Brushes.Transparent;
                    TextBox _siledtl = new TextBox();
                    _siledtl.Text = "MLE 2";
                    _siledtl.Width = 50;
                    _siledtl.BorderThickness = new Thickness(1, 0, 1, 0);
                    _siledtl.BorderBrush = Brushes.Black;
                    TextBox _sjlenl = new TextBox();
                    // The MLE 2 row also carries a note pointing the reader to the employer's own
                    // registration number.
                    _sjlenl.Text = "(N° Matricule chez l'employeur)";
                    _sjlenl.BorderBrush = Brushes.Transparent;
                    _aqdlenl.Margin = new Thickness(5, 0, 0, 0);
                    _sjlenl.TextAlignment = TextAlignment.Center;
                    _sjlenl.Width = 200;
                    _sqPrg.Inlines.Add(_mjdltl);
                    _sqPrg.Inlines.Add(_siledtl);
                    _sqPrg.Inlines.Add(_sjlenl);
                    _sqCel.Blocks.Add(_sqPrg);
                    _laRowGrpDebut.Rows[5].Cells.Add(_sqCel);
                    TableCell _fqCel = new TableCell();
                    _fqCel.ColumnSpan = 21;
                    _fqCel.Padding = new Thickness(0, 5, 0, 0);
                    Paragraph _fqtPrg = new Paragraph();
                    TextBox _fqdltl = new TextBox();
                    _fqdltl.Text = "LIEU DE NAISSANCE(Ville et Pays):";
                    _fqdltl.Width = 180;
                    _fqdltl.BorderBrush = Brushes.Transparent;
                    TextBox _fqdledtl = new TextBox();
                    // _lieunai is VilleEmp and PaysEmp joined with a space.
                    _fqdledtl.Text = _lieunai;
                    _fqdledtl.Width = 200;
                    _fqdledtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _fqdledtl.BorderBrush = Brushes.Black;
                    TextBox _fqdlenl = new TextBox();
                    _fqdlenl.Text = "ADRESSE:";
                    _fqdlenl.BorderBrush = Brushes.Transparent;
                    _fqdlenl.Margin = new Thickness(5, 0, 0, 0);
                    _fqdlenl.TextAlignment = TextAlignment.Center;
                    _fqdlenl.Width = 80;
                    TextBox _fqdlse = new TextBox();
                    // _tel holds AdresseEmp, printed under ADRESSE.
                    _fqdlse.Text = _tel;
                    _fqdlse.Width = 295;
                    _fqdlse.BorderThickness = new Thickness(1, 0, 1, 1);
                    _fqdlse.BorderBrush = Brushes.Black;
                    _fqtPrg.Inlines.Add(_fqdltl);
                    _fqtPrg.Inlines.Add(_fqdledtl);
                    _fqtPrg.Inlines.Add(_fqdlenl);
                    _fqtPrg.Inlines.Add(_fqdlse);
                    _fqCel.Blocks.Add(_fqtPrg);
                    _laRowGrpDebut.Rows[6].Cells.Add(_fqCel);
                    TableCell _pqCel = new TableCell();
                    _pqCel.ColumnSpan = 21;
                    _pqCel.Padding = new Thickness(0, 5, 0, 0);
                    Paragraph _pqPrg = new Paragraph();
                    TextBox _pqdltl = new TextBox();
                    _pqdltl.Text = "NOM ET ADRESSE DU CONJOINT(E):";
                    _pqdltl.Width = 220;
                    _pqdltl.BorderBrush = Brushes.Transparent;
                    TextBox _pqdledtl = new TextBox();
                    // First part of PrenomConjointEmp, split at 86.
                    _pqdledtl.Text = _cj1;
                    _pqdledtl.Width = 540;
                    _pqdledtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _pqdledtl.BorderBrush = Brushes.Black;
                    _pqPrg.Inlines.Add(_pqdltl);
                    _pqPrg.Inlines.Add(_pqdledtl);
                    _pqCel.Blocks.Add(_pqPrg);
                    _laRowGrpDebut.Rows[7].Cells.Add(_pqCel);
                    TableCell _rqCel = new TableCell();
                    _rqCel.ColumnSpan = 21;
                    _rqCel.Padding = new Thickness(0, 5, 0, 0);
                    Paragraph _rqPrg = new Paragraph();
                    TextBox _rqdltl = new TextBox();
                    _rqdltl.Text = "NOM/ADRESSE EMPLOYEUR CONJOINT(E):";
                    _rqdltl.Width = 220;
                    _rqdltl.BorderBrush = Brushes.Transparent;
                    TextBox _rqdledtl = new TextBox();
                    // Second part of PrenomConjointEmp; empty when the source had no slash.
                    _rqdledtl.Text = _cj2;
                    _rqdledtl.Width = 540;
                    _rqdledtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _rqdledtl.BorderBrush = Brushes.Black;
                    _rqPrg.Inlines.Add(_rqdltl);
                    _rqPrg.Inlines.Add(_rqdledtl);
                    _rqCel.Blocks.Add(_rqPrg);
                    _laRowGrpDebut.Rows[8].Cells.Add(_rqCel);
                    TableCell _sqCell = new TableCell();
                    _sqCell.ColumnSpan = 21;
                    _sqCell.Padding = new Thickness(0, 5, 0, 0);
                    Paragraph _sqPrgh = new Paragraph();
                    TextBox _sqdltl = new TextBox();
                    _sqdltl.Text = "SITUATION DE FAMILLE:";
                    _sqdltl.Width = 180;
                    _sqdltl.BorderBrush = Brushes.Transparent;
                    TextBox _sqdledtl = new TextBox();
                    // Prints the raw civil-status text, not the 0/1/2 digit.
                    _sqdledtl.Text = _etat;
                    _sqdledtl.Width = 200;
                    _sqdledtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _sqdledtl.BorderBrush = Brushes.Black;
                    TextBox _sxdlxtl = new TextBox();
                    _sxdlxtl.Text = "NOMBRE D'ENFANTS A CHARGE:";
                    _sxdlxtl.BorderBrush = Brushes.Transparent;
                    _sxdlxtl.Margin = new Thickness(5, 0, 0, 0);
                    _sxdlxtl.TextAlignment = TextAlignment.Center;
                    _sxdlxtl.Width = 200;
                    TextBox _sxdlxdtl = new TextBox();
                    // Number of mesEnfant rows counted at 96.
                    _sxdlxdtl.Text = _nbe.ToString();
                    _sxdlxdtl.Width = 175;
                    _sxdlxdtl.BorderThickness = new Thickness(1, 0, 1, 1);
                    _sxdlxdtl.BorderBrush = Brushes.Black;
                    _sqPrgh.Inlines.Add(_sqdltl);
                    _sqPrgh.Inlines.Add(_sqdledtl);
                    _sqPrgh.Inlines.Add(_sxdlxtl);
                    _sqPrgh.Inlines.Add(_sxdlxdtl);
                    _sqCell.Blocks.Add(_sqPrgh);
                    _laRowGrpDebut.Rows[9].Cells.Add(_sqCell);
                    TableCell _qlCel = new TableCell();
                    _qlCel.ColumnSpan = 21;
                    _qlCel.Padding = new Thickness(0);
                    Paragraph _qlPrg = new Paragraph();
                    _qlPrg.Margin = new Thickness(0, 15, 0, 0);
                    _qlPrg.Padding = new Thickness(0);
                    // Row 10 is the column-title strip. Each column is a StackPanel of stacked
                    // TextBoxes placed inline in one paragraph. The widths 60, 18, 90, 82, 80, 85,
                    // 70, 70, 70, 65 and 70 add up to 760. The slot rows at 782 reuse exactly
                    // these widths so that values sit under their titles, so changing one width
                    // means changing it in both places.
                    StackPanel _debutgPrg = new StackPanel();
                    TextBox _dbtl = new TextBox();
                    _dbtl.Text = "Période";
                    _dbtl.Width = 60;
                    _dbtl.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbtl.BorderBrush = Brushes.Black;
                    TextBox _dbtl1 = new TextBox();
                    _dbtl1.Text = "d'impostion";
                    _dbtl1.Width = 60;
                    _dbtl1.BorderThickness = new Thickness(1, 0, 0, 0);
                    _dbtl1.BorderBrush = Brushes.Black;
                    TextBox _dbtl2 = new TextBox();
                    _dbtl2.Text = "1";
                    _dbtl2.TextAlignment = TextAlignment.Center;
                    _dbtl2.Width = 60;
                    _dbtl2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbtl2.BorderBrush = Brushes.Black;
                    _debutgPrg.Children.Add(_dbtl);
                    _debutgPrg.Children.Add(_dbtl1);
                    _debutgPrg.Children.Add(_dbtl2);
                    _qlPrg.Inlines.Add(_debutgPrg);
                    StackPanel _debutyPrg = new StackPanel();
                    TextBox _dbty = new TextBox();
                    _dbty.Text = "";
                    _dbty.Width = 18;
                    _dbty.Height = 32;
                    _dbty.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbty.BorderBrush = Brushes.Black;
                    TextBox _dbty1 = new TextBox();
                    _dbty1.Text = "";
                    _dbty1.Width = 18;
                    _dbty1.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbty1.BorderBrush = Brushes.Black;
                    _debutyPrg.Children.Add(_dbty);
                    _debutyPrg.Children.Add(_dbty1);
                    _qlPrg.Inlines.Add(_debutyPrg);
                    StackPanel _debutwPrg = new StackPanel();
                    TextBox _dbtw = new TextBox();
                    _dbtw.Text = "a-Rém Brute princ.";
                    _dbtw.Width = 90;
                    _dbtw.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbtw.BorderBrush = Brushes.Black;
                    TextBox _dbtw1 = new TextBox();
                    _dbtw1.Text = "b-Déd retraite";
                    _dbtw1.Width = 90;
                    _dbtw1.BorderThickness = new Thickness(1, 0, 0, 0);
                    _dbtw1.BorderBrush = Brushes.Black;
                    TextBox _dbtw2 = new TextBox();
                    // The numbers 1 to 10 in the bottom box of each title stack are the column
                    // numbers that the form's labels refer to, as in 2(a-b) and 4-(a-b).
                    _dbtw2.Text = "2";
                    _dbtw2.Width = 90;
                    _dbtw2.TextAlignment = TextAlignment.Center;
                    _dbtw2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbtw2.BorderBrush = Brushes.Black;
                    _debutwPrg.Children.Add(_dbtw);
                    _debutwPrg.Children.Add(_dbtw1);
                    _debutwPrg.Children.Add(_dbtw2);
                    _qlPrg.Inlines.Add(_debutwPrg);
                    StackPanel _debutvPrg = new StackPanel();
                    TextBox _dbtv = new TextBox();
                    _dbtv.Text = "Rém Nette princ.";
                    _dbtv.Width = 82;
                    _dbtv.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbtv.BorderBrush = Brushes.Black;
                    TextBox _dbtv1 = new TextBox();
                    _dbtv1.Text = "2(a-b)";
                    _dbtv1.Width = 82;
                    _dbtv1.BorderThickness = new Thickness(1, 0, 0, 0);
                    _dbtv1.BorderBrush = Brushes.Black;
                    TextBox _dbtv2 = new TextBox();
                    _dbtv2.Text = "3";
                    _dbtv2.Width = 82;
                    _dbtv2.TextAlignment = TextAlignment.Center;
                    _dbtv2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbtv2.BorderBrush = Brushes.Black;
                    _debutvPrg.Children.Add(_dbtv);
                    _debutvPrg.Children.Add(_dbtv1);
                    _debutvPrg.Children.Add(_dbtv2);
                    _qlPrg.Inlines.Add(_debutvPrg);
                    StackPanel _debutPrg = new StackPanel();
                    TextBox _dbt = new TextBox();
                    _dbt.Text = "a-ind depays brute";
                    _dbt.Width = 80;
                    _dbt.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbt.BorderBrush = Brushes.Black;
                    TextBox _dbt1 = new TextBox();
                    _dbt1.Text = "b-Ab évent.";
                    _dbt1.Width = 80;
                    _dbt1.BorderThickness = new Thickness(1, 0, 0, 0);
                    _dbt1.BorderBrush = Brushes.Black;
                    TextBox _dbt2 = new TextBox();
                    _dbt2.Text = "4";
                    _dbt2.Width = 80;
                    _dbt2.TextAlignment = TextAlignment.Center;
                    _dbt2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbt2.BorderBrush = Brushes.Black;
                    _debutPrg.Children.Add(_dbt);
                    _debutPrg.Children.Add(_dbt1);
                    _debutPrg.Children.Add(_dbt2);
                    _qlPrg.Inlines.Add(_debutPrg);
                    StackPanel _debutnPrg = new StackPanel();
                    TextBox _dbtn = new TextBox();
                    _dbtn.Text = "a-Ind dépays net 4-(a-b)";
                    _dbtn.Width = 85;
                    _dbtn.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbtn.BorderBrush = Brushes.Black;
                    TextBox _dbtn1 = new TextBox();
                    _dbtn1.Text = "b-Ab Profess";
                    _dbtn1.Width = 85;
                    _dbtn1.BorderThickness = new Thickness(1, 0, 0, 0);
                    _dbtn1.BorderBrush = Brushes.Black;
                    TextBox _dbtn2 = new TextBox();
                    _dbtn2.Text = "5";
                    _dbtn2.Width = 85;
                    _dbtn2.TextAlignment = TextAlignment.Center;
                    _dbtn2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbtn2.BorderBrush = Brushes.Black;
                    _debutnPrg.Children.Add(_dbtn);
                    _debutnPrg.Children.Add(_dbtn1);
                    _debutnPrg.Children.Add(_dbtn2);
                    _qlPrg.Inlines.Add(_debutnPrg);
                    StackPanel _debutvlPrg = new StackPanel();
                    TextBox _dbvl = new TextBox();
                    _dbvl.Text = "Rémuneration";
                    _dbvl.Width = 70;
                    _dbvl.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbvl.BorderBrush = Brushes.Black;
                    TextBox _dbvl1 = new TextBox();
                    _dbvl1.Text = "Diverse";
                    _dbvl1.Width = 70;
                    _dbvl1.BorderThickness = new Thickness(1, 0, 0, 0);
                    _dbvl1.BorderBrush = Brushes.Black;
                    TextBox _dbvl2 = new TextBox();
                    _dbvl2.Text = "6";
                    _dbvl2.Width = 70;
                    _dbvl2.TextAlignment = TextAlignment.Center;
                    _dbvl2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbvl2.BorderBrush = Brushes.Black;
                    _debutvlPrg.Children.Add(_dbvl);
                    _debutvlPrg.Children.Add(_dbvl1);
                    _debutvlPrg.Children.Add(_dbvl2);
                    _qlPrg.Inlines.Add(_debutvlPrg);
                    StackPanel _debutbrPrg = new StackPanel();
                    TextBox _dbbr = new TextBox();
                    _dbbr.Text = "Avantages";
                    _dbbr.Width = 70;
                    _dbbr.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbbr.BorderBrush = Brushes.Black;
                    TextBox _dbbr1 = new TextBox();
                    _dbbr1.Text = "en nature";
                    _dbbr1.Width = 70;
                    _dbbr1.BorderThickness = new Thickness(1, 0, 0, 0);
                    _dbbr1.BorderBrush = Brushes.Black;
                    TextBox _dbbr2 = new TextBox();
                    _dbbr2.Text = "7";
                    _dbbr2.Width = 70;
                    _dbbr2.TextAlignment = TextAlignment.Center;
                    _dbbr2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbbr2.BorderBrush = Brushes.Black;
                    _debutbrPrg.Children.Add(_dbbr);
                    _debutbrPrg.Children.Add(_dbbr1);
                    _debutbrPrg.Children.Add(_dbbr2);
                    _qlPrg.Inlines.Add(_debutbrPrg);
                    StackPanel _debutgrPrg = new StackPanel();
                    TextBox _dbgr = new TextBox();
                    _dbgr.Text = "Révenu";
                    _dbgr.Width = 70;
                    _dbgr.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbgr.BorderBrush = Brushes.Black;
                    TextBox _dbgr1 = new TextBox();
                    _dbgr1.Text = "Impôsable";
                    _dbgr1.Width = 70;
                    _dbgr1.BorderThickness = new Thickness(1, 0, 0, 0);
                    _dbgr1.BorderBrush = Brushes.Black;
                    TextBox _dbgr2 = new TextBox();
                    _dbgr2.Text = "8";
                    _dbgr2.Width = 70;
                    _dbgr2.TextAlignment = TextAlignment.Center;
                    _dbgr2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbgr2.BorderBrush = Brushes.Black;
                    _debutgrPrg.Children.Add(_dbgr);
                    _debutgrPrg.Children.Add(_dbgr1);
                    _debutgrPrg.Children.Add(_dbgr2);
                    _qlPrg.Inlines.Add(_debutgrPrg);
                    StackPanel _debuthrPrg = new StackPanel();
                    TextBox _dbhr = new TextBox();
                    _dbhr.Text = "Nombre";
                    _dbhr.Width = 65;
                    _dbhr.BorderThickness = new Thickness(1, 1, 0, 0);
                    _dbhr.BorderBrush = Brushes.Black;
                    TextBox _dbhr1 = new TextBox();
                    _dbhr1.Text = "de charges";
                    _dbhr1.Width = 65;
                    _dbhr1.BorderThickness = new Thickness(1, 0, 0, 0);
                    _dbhr1.BorderBrush = Brushes.Black;
                    TextBox _dbhr2 = new TextBox();
                    _dbhr2.Text = "9";
                    _dbhr2.Width = 65;
                    _dbhr2.TextAlignment = TextAlignment.Center;
                    _dbhr2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _dbhr2.BorderBrush = Brushes.Black;
                    _debuthrPrg.Children.Add(_dbhr);
                    _debuthrPrg.Children.Add(_dbhr1);
                    _debuthrPrg.Children.Add(_dbhr2);
                    _qlPrg.Inlines.Add(_debuthrPrg);
                    StackPanel _debuthrhPrg = new StackPanel();
                    TextBox _dbhrh = new TextBox();
                    _dbhrh.Text = "ITS retenu";
                    _dbhrh.Width = 70;
                    // Only this last column draws a right border, which closes the grid on the
                    // right; every other box draws only its left, top or bottom edges, so adjacent
                    // boxes do not double their borders.
                    _dbhrh.BorderThickness = new Thickness(1, 1, 1, 0);
                    _dbhrh.BorderBrush = Brushes.Black;
                    TextBox _dbhrh1 = new TextBox();
                    _dbhrh1.Text = "à la source";
                    _dbhrh1.Width = 70;
                    _dbhrh1.BorderThickness = new Thickness(1, 0, 1, 0);
                    _dbhrh1.BorderBrush = Brushes.Black;
                    TextBox _dbhrh2 = new TextBox();
                    _dbhrh2.Text = "10";
                    _dbhrh2.Width = 70;
                    _dbhrh2.TextAlignment = TextAlignment.Center;
                    _dbhrh2.BorderThickness = new Thickness(1, 0, 1, 1);
                    _dbhrh2.BorderBrush = Brushes.Black;
                    _debuthrhPrg.Children.Add(_dbhrh);
                    _debuthrhPrg.Children.Add(_dbhrh1);
                    _debuthrhPrg.Children.Add(_dbhrh2);
                    _qlPrg.Inlines.Add(_debuthrhPrg);

                    _qlCel.Blocks.Add(_qlPrg);
                    _laRowGrpDebut.Rows[10].Cells.Add(_qlCel);
                    string tx = "", _examin = "";
                    double _cumITS = 0;
                    // Builds one row per slot, in rows 11 to 25, and totals the slot ITS values in
                    // _cumITS. All slots are printed, so months without a pay row show zeros.
                    for (int _djm = 0; _djm < 15; _djm++)
                    {
                        TableCell _tkCel = new TableCell();
                        _tkCel.ColumnSpan = 21;
                        _tkCel.Padding = new Thickness(0);
                        Paragraph _tkPrg = new Paragraph();
                        _tkPrg.Padding = new Thickness(0);
                        _tkPrg.Margin = new Thickness(0);
                        TextBox _tkbtl = new TextBox();
                        _tkbtl.Width = 60;
                        // A height of 44 equals the two stacked 22-high boxes of the paired
                        // columns, so single-value and paired columns line up in the same row.
                        _tkbtl.Height = 44;
                        _tkbtl.Padding = new Thickness(0);
                        _tkbtl.VerticalContentAlignment = VerticalAlignment.Center;
                        _tkbtl.BorderThickness = new Thickness(1, 0, 0, 1);
                        _tkbtl.BorderBrush = Brushes.Black;
                        _tkbtl.Text = _lesLgImp[_djm];
                        _tkPrg.Inlines.Add(_tkbtl);
                        StackPanel _kdbhr = new StackPanel();
                        TextBox _kdh1 = new TextBox();
                        _kdh1.Width = 18;
                        _kdh1.Height = 22;
                        _kdh1.Padding = _tkbtl.Padding;
                        _kdh1.VerticalContentAlignment = VerticalAlignment.Center;
                        _kdh1.BorderThickness = new Thickness(1, 0, 0, 1);
                        _kdh1.BorderBrush = Brushes.Black;
                        // The a/b column marks which figure of each pair is on top. "a" lines up
                        // with gross, expat allowance gross, and so on; "b" lines up with the
                        // deduction total and the expat allowance abatement.
                        _kdh1.Text = "a";
                        _kdbhr.Children.Add(_kdh1);
                        TextBox _kdh2 = new TextBox();
                        _kdh2.Width = 18;
                        _kdh2.Height = 22;
                        _kdh2.Padding = _tkbtl.Padding;
                        _kdh2.VerticalContentAlignment = VerticalAlignment.Center;
                        _kdh2.BorderThickness = new Thickness(1, 0, 0, 1);
                        _kdh2.BorderBrush = Brushes.Black;
                        _kdh2.Text = "b";
                        _kdbhr.Children.Add(_kdh2);
                        _tkPrg.Inlines.Add(_kdbhr);
                        StackPanel _gdbhr = new StackPanel();
                        TextBox _ogh1 = new TextBox();
                        _ogh1.Width = 90;
                        _ogh1.Height = 22;
                        _ogh1.Padding = _tkbtl.Padding;
                        _ogh1.VerticalContentAlignment = VerticalAlignment.Center;
                        _ogh1.BorderThickness = new Thickness(1, 0, 0, 1);
                        _ogh1.BorderBrush = Brushes.Black;
                        // format, called with the value's text and PDecimal, returns the format
                        // string that the value is then printed with. Every amount on both tables
                        // goes through this two-step pattern.
                        _examin = format(_lesSB[_djm].ToString(), PDecimal);
                        tx = _lesSB[_djm].ToString(_examin);
                        _ogh1.Text = tx;
                        _ogh1.TextAlignment = TextAlignment.Right;
                        _gdbhr.Children.Add(_ogh1);
                        TextBox _ogh2 = new TextBox();
                        _ogh2.Width = 90;
                        _ogh2.Height = 22;
                        _ogh2.Padding = _tkbtl.Padding;
                        _ogh2.VerticalContentAlignment = VerticalAlignment.Center;
                        _ogh2.BorderThickness = new Thickness(1, 0, 0, 1);
                        _ogh2.BorderBrush = Brushes.Black;
                        _examin = format(_lesCNSS[_djm].ToString(), PDecimal);
                        // Bottom of column 2: the total of the enabled social deductions.
                        tx = _lesCNSS[_djm].ToString(_examin);
                        _ogh2.Text = tx;
                        _ogh2.TextAlignment = TextAlignment.Right;
                        _gdbhr.Children.Add(_ogh2);
                        _tkPrg.Inlines.Add(_gdbhr);
                        TextBox _hdbhr = new TextBox();
                        _hdbhr.Width = 82;
                        _hdbhr.Height = 44;
                        _hdbhr.Padding = _tkbtl.Padding;
                        _hdbhr.VerticalContentAlignment = VerticalAlignment.Center;
                        _hdbhr.BorderThickness = new Thickness(1, 0, 0, 1);
                        _hdbhr.BorderBrush = Brushes.Black;
                        _examin = format(_lesSN[_djm].ToString(), PDecimal);
                        // Column 3: the net after deductions and after the _frPro removal.
                        tx = _lesSN[_djm].ToString(_examin);
                        _hdbhr.Text = tx;
                        _hdbhr.TextAlignment = _ogh2.TextAlignment;
                        _tkPrg.Inlines.Add(_hdbhr);
                        StackPanel _mdbhr = new StackPanel();
                        TextBox _nob1 = new TextBox();
                        _nob1.Width = 80;
                        _nob1.Height = 22;
                        _nob1.Padding = _tkbtl.Padding;
                        _nob1.VerticalContentAlignment = VerticalAlignment.Center;
                        _nob1.BorderThickness = new Thickness(1, 0, 0, 1);
                        _nob1.BorderBrush = Brushes.Black;
                        _examin = format(_lesPN[_djm].ToString(), PDecimal);
                        // Column 4 pairs the expat allowance (top) with its abatement (bottom).
                        // Both are 0 unless the branch at 182 ran.
                        tx = _lesPN[_djm].ToString(_examin);
                        _nob1.Text = tx;
                        _nob1.TextAlignment = _ogh2.TextAlignment;
                        _mdbhr.Children.Add(_nob1);
                        TextBox _nob2 = new TextBox();
                        _nob2.Width = 80;
                        _nob2.Height = 22;
                        _nob2.Padding = _tkbtl.Padding;
                        _nob2.VerticalContentAlignment = VerticalAlignment.Center;
                        _nob2.BorderThickness = new Thickness(1, 0, 0, 1);
                        _nob2.BorderBrush = Brushes.Black;
                        _examin = format(_lesESC[_djm].ToString(), PDecimal);
                        tx = _lesESC[_djm].ToString(_examin);
                        _nob2.Text = tx;
                        _nob2.TextAlignment = _ogh2.TextAlignment;
                        _mdbhr.Children.Add(_nob2);
                        _tkPrg.Inlines.Add(_mdbhr);
                        TextBox _vdbhr = new TextBox();
                        _vdbhr.Width = 85;
                        _vdbhr.Height = 44;
                        _vdbhr.Padding = _tkbtl.Padding;
                        _vdbhr.VerticalContentAlignment = VerticalAlignment.Center;
                        _vdbhr.BorderThickness = new Thickness(1, 0, 0, 1);
                        _vdbhr.BorderBrush = Brushes.Black;
                        _examin = format(_lesIP[_djm].ToString(), PDecimal);
                        // Column 5 prints only the professional allowance _lesIP.
                        tx = _lesIP[_djm].ToString(_examin);
                        _vdbhr.Text = tx;
                        _vdbhr.TextAlignment = _ogh2.TextAlignment;
                        _tkPrg.Inlines.Add(_vdbhr);
                        TextBox _xdbhr = new TextBox();
                        _xdbhr.Width = 70;
                        _xdbhr.Height = 44;
                        _xdbhr.Padding = _tkbtl.Padding;
                        _xdbhr.VerticalContentAlignment = VerticalAlignment.Center;
                        _xdbhr.BorderThickness = new Thickness(1, 0, 0, 1);
                        _xdbhr.BorderBrush = Brushes.Black;
                        _examin = format(_lesPF[_djm].ToString(), PDecimal);
                        // Column 6 prints _lesPF.
                        tx = _lesPF[_djm].ToString(_examin);
                        _xdbhr.Text = tx;
                        _xdbhr.TextAlignment = _ogh2.TextAlignment;
                        _tkPrg.Inlines.Add(_xdbhr);
                        TextBox _zdbhr = new TextBox();
                        _zdbhr.Width = 70;
                        _zdbhr.Height = 44;
                        _zdbhr.Padding = _tkbtl.Padding;
                        _zdbhr.VerticalContentAlignment = VerticalAlignment.Center;
                        _zdbhr.BorderThickness = new Thickness(1, 0, 0, 1);
                        _zdbhr.BorderBrush = Brushes.Black;
                        _examin = format(_lesPSNF[_djm].ToString(), PDecimal);
                        // Column 7 prints the benefits in kind.
                        tx = _lesPSNF[_djm].ToString(_examin);
                        _zdbhr.Text = tx;
                        _zdbhr.TextAlignment = _ogh2.TextAlignment;
                        _tkPrg.Inlines.Add(_zdbhr);
                        TextBox _sdbhr = new TextBox();
                        _sdbhr.Width = 70;
                        _sdbhr.Height = 44;
                        _sdbhr.Padding = _tkbtl.Padding;
                        _sdbhr.VerticalContentAlignment = VerticalAlignment.Center;
                        _sdbhr.BorderThickness = new Thickness(1, 0, 0, 1);
                        _sdbhr.BorderBrush = Brushes.Black;
                        _examin = format(_lesESCNF[_djm].ToString(), PDecimal);
                        // Column 8 prints the taxable base copied from the NomBaseImpot column.
                        tx = _lesESCNF[_djm].ToString(_examin);
                        _sdbhr.Text = tx;
                        _sdbhr.TextAlignment = _ogh2.TextAlignment;
                        _tkPrg.Inlines.Add(_sdbhr);
                        TextBox _qwdbhr = new TextBox();
                        _qwdbhr.Width = 65;
                        _qwdbhr.Height = 44;
                        _qwdbhr.Padding = _tkbtl.Padding;
                        _qwdbhr.VerticalContentAlignment = VerticalAlignment.Center;
                        _qwdbhr.BorderThickness = new Thickness(1, 0, 0, 1);
                        _qwdbhr.BorderBrush = Brushes.Black;
                        // Column 9 shows the charges text without number formatting.
                        _qwdbhr.Text = _lesCHRG[_djm];
                        _qwdbhr.TextAlignment = _ogh2.TextAlignment;
                        _tkPrg.Inlines.Add(_qwdbhr);
                        TextBox _ae = new TextBox();
                        _ae.Width = 70;
                        _ae.Height = 44;
                        _ae.VerticalContentAlignment = VerticalAlignment.Center;
                        // Matches the right border of its title box at 760, closing each slot row
                        // on the right.
                        _ae.BorderThickness = new Thickness(1, 0, 1, 1);
                        _ae.BorderBrush = Brushes.Black;
                        _examin = format(_lesIRBET1[_djm].ToString(), PDecimal);
                        tx = _lesIRBET1[_djm].ToString(_examin);
                        _ae.Text = tx;
                        // Adds up all fifteen slot values, so a slot overwritten by a later pay
                        // row contributes only its final value.
                        _cumITS = _cumITS + _lesIRBET1[_djm];
                        _ae.TextAlignment = _ogh2.TextAlignment;
                        _tkPrg.Inlines.Add(_ae);
                        _tkCel.Blocks.Add(_tkPrg);
                        // Slot _djm goes to row 11 + _djm, so slot 14 (Gratification) lands in row
                        // 25.
                        _laRowGrpDebut.Rows[11 + _djm].Cells.Add(_tkCel);
                    }
                    TableCell _tkCeld = new TableCell();
                    _tkCeld.ColumnSpan = 21;
                    _tkCeld.Padding = new Thickness(0);
                    Paragraph _tkPrgf = new Paragraph();
                    _tkPrgf.Padding = new Thickness(0);
                    TextBox _tkbtlf = new TextBox();
                    _tkbtlf.Text = "Cumul ITS retenu à la source:";
                    // 690 is the sum of the first ten column widths, so the cumulative amount box
                    // (70) sits exactly under column 10.
                    _tkbtlf.Width = 690;
                    _tkbtlf.Height = 23;
                    _tkbtlf.VerticalContentAlignment = VerticalAlignment.Center;
                    _tkbtlf.BorderThickness = new Thickness(1, 0, 0, 1);
                    _tkbtlf.BorderBrush = Brushes.Black;
                    TextBox _axbtlf = new TextBox();
                    _examin = format(_cumITS.ToString(), PDecimal);
                    tx = _cumITS.ToString(_examin);
                    _axbtlf.Text = tx;
                    // Stored for the recap line Montant ITS and the Total déclaré at 1229.
                    _lesImpD[_j] = _cumITS;
                    _axbtlf.Width = 70;
                    _axbtlf.Height = 23;
                    _axbtlf.VerticalContentAlignment = VerticalAlignment.Center;
                    _axbtlf.TextAlignment = TextAlignment.Right;
                    _axbtlf.BorderThickness = new Thickness(1, 0, 1, 1);
                    _axbtlf.BorderBrush = Brushes.Black;
                    _tkPrgf.Inlines.Add(_tkbtlf);
                    _tkPrgf.Inlines.Add(_axbtlf);
                    _tkCeld.Blocks.Add(_tkPrgf);
                    _laRowGrpDebut.Rows[26].Cells.Add(_tkCeld);
                    TableCell _bdlf = new TableCell();
                    _bdlf.ColumnSpan = 21;
                    _bdlf.Padding = new Thickness(0);
                    Paragraph _bdlPrg = new Paragraph();
                    _bdlPrg.Padding = new Thickness(0, 2, 5, 0);
                    _bdlPrg.TextAlignment = TextAlignment.Right;
                    Image _imageg = new Image();
                    _imageg.Height = 19;
                    _imageg.Width = 65;
                    // Logo row 27 closes each employee form; rows 28 and 29 stay empty.
                    _imageg.Source = imgLogoImpression.Source;
                    _bdlPrg.Inlines.Add(_imageg);
                    _bdlf.Blocks.Add(_bdlPrg);
                    _laRowGrpDebut.Rows[27].Cells.Add(_bdlf);
                    // Advancing _j only at the end keeps every array slot written in this pass
                    // aligned with _lesMois[_j].
                    _j++;
                }
                // The recap table is appended after all employee forms and reads the arrays filled
                // by the loop above.
                Table _lseTable = new Table();
                _lseTable.BorderBrush = Brushes.White;
                _lseTable.BorderThickness = new Thickness(1);
                _lseTable.Margin = new Thickness(5, 20, 20, 0);
                _lseTable.CellSpacing = 0;
                mcd.Blocks.Add(_lseTable);
                // Two header rows, one row per employee, then one empty row, the two total rows,
                // the logo row and one spare row. With _im = 3, that is 10 rows: employees in rows
                // 2 to 4, row 5 empty, totals in rows 6 and 7, and the logo in row 8.
                int _nbLg = _im + 7;
                for (int colAdds = 0, nccol = 37 - 16; colAdds < nccol; colAdds++)
                    _lseTable.Columns.Add(new TableColumn());
                TableRowGroup _lesRowDeb = new TableRowGroup();
                _lseTable.RowGroups.Add(_lesRowDeb);
                for (int lgnscol = 0; lgnscol < _nbLg; lgnscol++)
                    _lesRowDeb.Rows.Add(new TableRow());
                TableCell _hlCel = new TableCell();
                _hlCel.ColumnSpan = 3;
                Paragraph _qlPras = new Paragraph();
                _qlPras.Margin = new Thickness(0, 5, 0, 0);
                Image _qlImag1 = new Image();
                _qlImag1.Height = 50;
                _qlImag1.Source = img1.Source;
                _qlPras.Inlines.Add(_qlImag1);
                TableCell _petCel = new TableCell();
                // Row 0 spans 3 + 15 + 3 = 21 columns: left logo, the bordered two-paragraph title
                // and right logo.
                _petCel.ColumnSpan = 15;
                _hlCel.Blocks.Add(_qlPras);
                Paragraph _isecPrg = new Paragraph(new Run("DECLARATION ANNUELLE RECAPITULATIVE DES"
                    + " RETENUES PRATIQUEES AU TITRE DE L'IMPOT SUR LES TRAITEMENTS ET SALAIRES, REVENUS ASSIMILES ET"
                    + " RENTES VIAGERES"));
                _isecPrg.Margin = new Thickness(0, 5, 0, 0);
                _isecPrg.BorderBrush = Brushes.Black;
                _isecPrg.BorderThickness = new Thickness(1);
                _isecPrg.TextAlignment = TextAlignment.Center;
                _isecPrg.Padding = new Thickness(4);
                // The second title line repeats the requested year.
                Paragraph _idecPrg = new Paragraph(new Run("Déclaration relative aux sommes versées en " + _annee));
                _idecPrg.Padding = new Thickness(0, 5, 0, 0);
                _idecPrg.TextAlignment = TextAlignment.Center;
                _petCel.Blocks.Add(_isecPrg);
                _petCel.Blocks.Add(_idecPrg);
                TableCell _saCel = new TableCell();
                _saCel.ColumnSpan = 3;
                Paragraph _saPras = new Paragraph();
                _saPras.Margin = new Thickness(0, 5, 0, 0);
                _saPras.TextAlignment = TextAlignment.Right;
                _saPras.Padding = new Thickness(0, 0, 5, 0);
                Image _saImag1 = new Image();
                _saImag1.Height = 50;
                _saImag1.Source = img2.Source;
                _saPras.Inlines.Add(_saImag1);
                _saCel.Blocks.Add(_saPras);
                _lesRowDeb.Rows[0].Cells.Add(_hlCel);
                _lesRowDeb.Rows[0].Cells.Add(_petCel);
                _lesRowDeb.Rows[0].Cells.Add(_saCel);
                TableCell _secelRedc = new TableCell();
                _secelRedc.ColumnSpan = 21;
                Paragraph _ezecPrg = new Paragraph();
                _ezecPrg.Margin = new Thickness(0, 10, 0, 0);
                // The nine header boxes have widths 20, 65, 180, 65, 80, 60, 110, 100 and 80,
                // which add up to 760. Each line below copies its width and alignment from these
                // boxes, so resizing a header box resizes its whole column.
                TextBox _ecetl = new TextBox();
                _ecetl.Text = "N°";
                _ecetl.Width = 20;
                _ecetl.BorderThickness = new Thickness(1, 1, 0, 1);
                _ecetl.BorderBrush = Brushes.Black;
                _ecetl.TextAlignment = TextAlignment.Right;
                _ecetl.Background = Brushes.LightGreen;
                _ezecPrg.Inlines.Add(_ecetl);
                TextBox _bfetl = new TextBox();
                _bfetl.Text = "Matricule";
                _bfetl.Width = 65;
                _bfetl.BorderThickness = new Thickness(1, 1, 0, 1);
                _bfetl.BorderBrush = Brushes.Black;
                _bfetl.TextAlignment = TextAlignment.Center;
                _bfetl.Background = Brushes.LightGreen;
                _ezecPrg.Inlines.Add(_bfetl);
                TextBox _dfetl = new TextBox();
                _dfetl.Text = "Nom et Prénom";
                _dfetl.Width = 180;
                _dfetl.BorderThickness = new Thickness(1, 1, 0, 1);
                _dfetl.BorderBrush = Brushes.Black;
                _dfetl.TextAlignment = TextAlignment.Left;
                _dfetl.Background = Brushes.LightGreen;
                _ezecPrg.Inlines.Add(_dfetl);
                TextBox _cfetl = new TextBox();
                _cfetl.Text = "N° CNSS";
                _cfetl.Width = 65;
                _cfetl.BorderThickness = new Thickness(1, 1, 0, 1);
                _cfetl.BorderBrush = Brushes.Black;
                _cfetl.TextAlignment = TextAlignment.Center;
                _cfetl.Background = Brushes.LightGreen;
                _ezecPrg.Inlines.Add(_cfetl);
                TextBox _djetl = new TextBox();
                _djetl.Text = "Situation Fam.";
                _djetl.Width = 80;
                _djetl.BorderThickness = new Thickness(1, 1, 0, 1);
                _djetl.BorderBrush = Brushes.Black;
                _djetl.TextAlignment = TextAlignment.Center;
                _djetl.Background = Brushes.LightGreen;
                _ezecPrg.Inlines.Add(_djetl);
                TextBox _efetl = new TextBox();
                _efetl.Text = "Enfants Chr.";
                _efetl.Width = 60;
                _efetl.BorderThickness = new Thickness(1, 1, 0, 1);
                _efetl.BorderBrush = Brushes.Black;
                _efetl.TextAlignment = TextAlignment.Center;
                _efetl.Background = Brushes.LightGreen;
                _ezecPrg.Inlines.Add(_efetl);
                TextBox _ffetl = new TextBox();
                _ffetl.Text = "Qualification";
                _ffetl.Width = 110;
                _ffetl.BorderThickness = new Thickness(1, 1, 0, 1);
                _ffetl.BorderBrush = Brushes.Black;
                _ffetl.TextAlignment = TextAlignment.Center;
                _ffetl.Background = Brushes.LightGreen;
                _ezecPrg.Inlines.Add(_ffetl);
                TextBox _gfetl = new TextBox();
                _gfetl.Text = "Période emp.";
                _gfetl.Width = 100;
                _gfetl.BorderThickness = new Thickness(1, 1, 0, 1);
                _gfetl.BorderBrush = Brushes.Black;
                _gfetl.TextAlignment = TextAlignment.Center;
                _gfetl.Background = Brushes.LightGreen;
                _ezecPrg.Inlines.Add(_gfetl);
                TextBox _hfetl = new TextBox();
                _hfetl.Text = "Montant ITS";
                _hfetl.Width = 80;
                // Only the last header box draws a right border, which closes the row.
                _hfetl.BorderThickness = new Thickness(1, 1, 1, 1);
                _hfetl.BorderBrush = Brushes.Black;
                _hfetl.TextAlignment = TextAlignment.Right;
                _hfetl.Background = Brushes.LightGreen;
                _ezecPrg.Inlines.Add(_hfetl);
                _secelRedc.Blocks.Add(_ezecPrg);
                _lesRowDeb.Rows[1].Cells.Add(_secelRedc);
                string _txt = "", _fmt = "";
                double _ipBrut = 0, _ipPay = 0;
                int _mj = 0;
                // _mj is declared outside the loop so that its final value, _im, can place the
                // total rows after the last employee line.
                for (; _mj < _im; _mj++)
                {
                    TableCell _eecelRedc = new TableCell();
                    _eecelRedc.ColumnSpan = 21;
                    _eecelRedc.Padding = new Thickness(0);
                    Paragraph _fezecPrg = new Paragraph();
                    _fezecPrg.Padding = new Thickness(0);
                    _fezecPrg.Margin = new Thickness(0);
                    TextBox _fzl = new TextBox();
                    _fzl.Width = _ecetl.Width;
                    _fzl.TextAlignment = _ecetl.TextAlignment;
                    _fzl.Height = 20;
                    _fzl.Padding = new Thickness(0);
                    _fzl.VerticalContentAlignment = VerticalAlignment.Center;
                    _fzl.BorderThickness = new Thickness(1, 0, 0, 1);
                    _fzl.BorderBrush = Brushes.Black;
                    // Line numbers in the N° column count from 1.
                    _fzl.Text = (_mj + 1).ToString();
                    _fezecPrg.Inlines.Add(_fzl);
                    TextBox _fzl1 = new TextBox();
                    _fzl1.Width = _bfetl.Width;
                    _fzl1.TextAlignment = _bfetl.TextAlignment;
                    _fzl1.Height = _fzl.Height;
                    _fzl1.Padding = new Thickness(0);
                    _fzl1.VerticalContentAlignment = VerticalAlignment.Center;
                    _fzl1.BorderThickness = new Thickness(1, 0, 0, 1);
                    _fzl1.BorderBrush = Brushes.Black;
                    // Each line reads the arrays at index _mj, which is the same index the
                    // employee loop used, so the order is the Code order of _lesMois.
                    _fzl1.Text = _lesMat[_mj];
                    _fezecPrg.Inlines.Add(_fzl1);
                    TextBox _fzl2 = new TextBox();
                    _fzl2.Width = _dfetl.Width;
                    _fzl2.TextAlignment = _dfetl.TextAlignment;
                    _fzl2.Height = _fzl.Height;
                    _fzl2.Padding = new Thickness(0);
                    _fzl2.VerticalContentAlignment = VerticalAlignment.Center;
                    _fzl2.BorderThickness = new Thickness(1, 0, 0, 1);
                    _fzl2.BorderBrush = Brushes.Black;
                    _fzl2.Text = _lesNom[_mj];
                    _fezecPrg.Inlines.Add(_fzl2);
                    TextBox _fzl3 = new TextBox();
                    _fzl3.Width = _cfetl.Width;
                    _fzl3.TextAlignment = _cfetl.TextAlignment;
                    _fzl3.Height = _fzl.Height;
                    _fzl3.Padding = new Thickness(0);
                    _fzl3.VerticalContentAlignment = VerticalAlignment.Center;
                    _fzl3.BorderThickness = new Thickness(1, 0, 0, 1);
                    _fzl3.BorderBrush = Brushes.Black;
                    _fzl3.Text = _lesSec[_mj];
                    _fezecPrg.Inlines.Add(_fzl3);
                    TextBox _fzl4 = new TextBox();
                    _fzl4.Width = _djetl.Width;
                    _fzl4.TextAlignment = _djetl.TextAlignment;
                    _fzl4.Height = _fzl.Height;
                    _fzl4.Padding = new Thickness(0);
                    _fzl4.VerticalContentAlignment = VerticalAlignment.Center;
                    _fzl4.BorderThickness = new Thickness(1, 0, 0, 1);
                    _fzl4.BorderBrush = Brushes.Black;
                    // Prints the civil-status text stored in _lesSit.
                    _fzl4.Text = _lesSit[_mj];
                    _fezecPrg.Inlines.Add(_fzl4);
                    TextBox _fzl5 = new TextBox();
                    _fzl5.Width = _efetl.Width;
                    _fzl5.TextAlignment = _efetl.TextAlignment;
                    _fzl5.Height = _fzl.Height;
                    _fzl5.Padding = new Thickness(0);
                    _fzl5.VerticalContentAlignment = VerticalAlignment.Center;
                    _fzl5.BorderThickness = new Thickness(1, 0, 0, 1);
                    _fzl5.BorderBrush = Brushes.Black;
                    _fzl5.Text = _lesEnf[_mj];
                    _fezecPrg.Inlines.Add(_fzl5);
                    TextBox _fzl6 = new TextBox();
                    _fzl6.Width = _ffetl.Width;
                    _fzl6.TextAlignment = _ffetl.TextAlignment;
                    _fzl6.Height = _fzl.Height;
                    _fzl6.Padding = new Thickness(0);
                    _fzl6.VerticalContentAlignment = VerticalAlignment.Center;
                    _fzl6.BorderThickness = new Thickness(1, 0, 0, 1);
                    _fzl6.BorderBrush = Brushes.Black;
                    _fzl6.Text = _lesFct[_mj];
                    _fezecPrg.Inlines.Add(_fzl6);
                    TextBox _fzl7 = new TextBox();
                    _fzl7.Width = _gfetl.Width;
                    _fzl7.TextAlignment = _gfetl.TextAlignment;
                    _fzl7.Height = _fzl.Height;
                    _fzl7.Padding = new Thickness(0);
                    _fzl7.VerticalContentAlignment = VerticalAlignment.Center;
                    _fzl7.BorderThickness = new Thickness(1, 0, 0, 1);
                    _fzl7.BorderBrush = Brushes.Black;
                    // The Période emp. column is always printed blank.
                    _fzl7.Text = "";
                    _fezecPrg.Inlines.Add(_fzl7);
                    TextBox _fzl8 = new TextBox();
                    _fzl8.Width = _hfetl.Width;
                    _fzl8.TextAlignment = _hfetl.TextAlignment;
                    _fzl8.Height = _fzl.Height;
                    _fzl8.Padding = new Thickness(0);
                    _fzl8.VerticalContentAlignment = VerticalAlignment.Center;
                    _fzl8.BorderThickness = new Thickness(1, 0, 1, 1);
                    _fzl8.BorderBrush = Brushes.Black;
                    // Montant ITS is the employee's declared cumulative from 972.
                    _fmt = format(_lesImpD[_mj].ToString(), PDecimal);
                    _txt = _lesImpD[_mj].ToString(_fmt);
                    _fzl8.Text = _txt;
                    // _ipBrut totals the declared ITS of every employee, and _ipPay totals the ITS
                    // of rows marked as paid.
                    _ipBrut += _lesImpD[_mj];
                    _ipPay += _lesImpP[_mj];
                    _fezecPrg.Inlines.Add(_fzl8);
                    _eecelRedc.Blocks.Add(_fezecPrg);
                    _lesRowDeb.Rows[2 + _mj].Cells.Add(_eecelRedc);
                }
                TableCell _gseCel = new TableCell();
                _gseCel.ColumnSpan = 21;
                _gseCel.Padding = new Thickness(0);
                Paragraph _hpbrt = new Paragraph();
                _hpbrt.Padding = new Thickness(0);
                TextBox _jber = new TextBox();
                _jber.Text = "Total déclaré:";
                // 680 is the sum of the first eight header widths, so the total box sits under
                // Montant ITS.
                _jber.Width = 680;
                _jber.Height = 23;
                _jber.VerticalContentAlignment = VerticalAlignment.Center;
                _jber.TextAlignment = TextAlignment.Right;
                _jber.BorderThickness = new Thickness(1, 0, 0, 1);
                _jber.BorderBrush = Brushes.Black;
                TextBox _jber1 = new TextBox();
                _fmt = format(_ipBrut.ToString(), PDecimal);
                _txt = _ipBrut.ToString(_fmt);
                _jber1.Text = _txt;
                _jber1.Width = _hfetl.Width;
                _jber1.Height = 23;
                _jber1.VerticalContentAlignment = VerticalAlignment.Center;
                _jber1.TextAlignment = TextAlignment.Right;
                _jber1.BorderThickness = new Thickness(1, 0, 1, 1);
                _jber1.BorderBrush = Brushes.Black;
                _hpbrt.Inlines.Add(_jber);
                _hpbrt.Inlines.Add(_jber1);
                _gseCel.Blocks.Add(_hpbrt);
                // After the loop _mj equals _im, so this lands in row _im + 3, leaving row _im + 2
                // empty.
                _lesRowDeb.Rows[2 + _mj + 1].Cells.Add(_gseCel);
                TableCell _gseCel2 = new TableCell();
                _gseCel2.ColumnSpan = 21;
                _gseCel2.Padding = new Thickness(0);
                Paragraph _hpbrt2 = new Paragraph();
                _hpbrt2.Padding = new Thickness(0);
                TextBox _jber2 = new TextBox();
                // Total versé is the sum of the paid-only totals collected at 214.
                _jber2.Text = "Total versé:";
                _jber2.Width = 680;
                _jber2.Height = 23;
                _jber2.VerticalContentAlignment = VerticalAlignment.Center;
                _jber2.TextAlignment = TextAlignment.Right;
                _jber2.BorderThickness = new Thickness(1, 0, 0, 1);
                _jber2.BorderBrush = Brushes.Black;
                TextBox _jber12 = new TextBox();
                _fmt = format(_ipPay.ToString(), PDecimal);
                _txt = _ipPay.ToString(_fmt);
                _jber12.Text = _txt;
                _jber12.Width = _hfetl.Width;
                _jber12.Height = 23;
                _jber12.VerticalContentAlignment = VerticalAlignment.Center;
                _jber12.TextAlignment = TextAlignment.Right;
                _jber12.BorderThickness = new Thickness(1, 0, 1, 1);
                _jber12.BorderBrush = Brushes.Black;
                _hpbrt2.Inlines.Add(_jber2);
                _hpbrt2.Inlines.Add(_jber12);
                _gseCel2.Blocks.Add(_hpbrt2);
                _lesRowDeb.Rows[2 + _mj + 2].Cells.Add(_gseCel2);
                TableCell _gseCel3 = new TableCell();
                _gseCel3.ColumnSpan = 21;
                _gseCel3.Padding = new Thickness(0);
                Paragraph _hpbrt3 = new Paragraph();
                _hpbrt3.Padding = new Thickness(0, 2, 5, 0);
                _hpbrt3.TextAlignment = TextAlignment.Right;
                Image _imageg1 = new Image();
                _imageg1.Height = 19;
                _imageg1.Width = 65;
                _imageg1.Source = imgLogoImpression.Source;
                _hpbrt3.Inlines.Add(_imageg1);
                _gseCel3.Blocks.Add(_hpbrt3);
                // The logo goes into row _im + 5, the last filled row; row _im + 6 remains empty.
                _lesRowDeb.Rows[2 + _mj + 3].Cells.Add(_gseCel3);
            }
            catch (Exception exp_etat)
            {
                // Any failure, such as a short Période, an unparsable amount or Boolean, a slot
                // index out of range or a missing column name, ends the build here. The message
                // joins the exception text directly to the printer hint, with no separator in
                // between.
                MessageBox.Show(exp_etat.Message + "Erreur d'impression, vérifier que votre imprimante et bien en marche", "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // On success this is the full document. After an exception it still contains every
            // table added before the failure, including any table that was only partly filled.
            return mcd;

        }
        #endregion
        #endregion
    }
}
