/*
 * Builds the printable payroll summary for one pay period as a FlowDocument and returns it to the
 * caller. Payroll rows from mesTrait are selected by period and sorted by Code. One pass then
 * copies each row into parallel per-column arrays and running totals, and looks up the employee's
 * name and department in mesEmp along the way. A page loop turns those arrays into one 35-row
 * Table for every 30 employees, each with a title, a column header, data rows and a footer. Every
 * page but the last carries a carry-forward line, while the last carries the grand totals and the
 * signature blocks enabled by the is* flags.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;

namespace Salaire_ {
    public partial class GestionPaie : Window {
        /// <summary>
        /// _period is the period text the user typed, and cbVariableFiltre decides how it is read.
        /// In any mode other than "Mois" and "Date Paie" it must equal Date_Paie exactly. Those two
        /// modes reduce it to a month number and also rewrite _period itself, and the rewritten
        /// text is what the page title prints. The method reads the window's tables (mesTrait,
        /// mesEmp, mesVarInd, mesVarRet), the configured column-name fields and the approval flags
        /// and names. It assigns none of those fields, only locals and the new document.
        /// </summary>
        private FlowDocument documentEtatWVMRT(string _period) {
            // Created before the try so the catch at the end can still hand it back. A failure
            // partway through leaves every table added so far inside it.
            FlowDocument flowDoc = new FlowDocument();
            try {
                flowDoc.Name = "flowDoc";
                flowDoc.FontFamily = new FontFamily("Arial");
                flowDoc.FontSize = 8;
                // Making ColumnWidth equal to PageWidth keeps the content in one column 1425 units
                // wide. The header boxes built below add up to 1080 units (18 + 40 + 75 + ... +
                // 50), so a full row fits with room for the table margins.
                flowDoc.ColumnWidth = 1425d;
                flowDoc.PageWidth = 1425d;
                // Title wording for the default exact-code match. The Mois and Date Paie branches
                // below overwrite it together with the query.
                string _titrePeriod = "LE CODE PERIODE";
                // Default selection: a row matches only if its Date_Paie text equals _period
                // character for character, so "03/2024" and "3/2024" are different periods. Code
                // is sorted as text, so "10" comes before "9", and this order decides the printed
                // row numbers. The query is deferred: Count() below runs it once and the foreach
                // runs it again, so both see the same rows only because nothing changes mesTrait
                // in between.
                var _etatRH = from _trait in mesTrait.AsEnumerable()
                                   where _trait.Field<string>("Date_Paie") == _period
                                   orderby _trait.Field<string>("Code") ascending
                                   select _trait;
                var _codEmp = from _cod in mesCodes.AsEnumerable() where
                                string.Compare(_cod.Field<string>("Code"), varsGlobe._codePaie, true) == 0
                                where _cod.Field<string>("Resultat_variable") == "PBase NetImposable"
                                select _cod;

                // In "Mois" mode, only the month number is compared, so matching rows from every
                // year are included. Slashes become dashes before the month is read. A purely
                // numeric value is the month itself. Otherwise the last one- or two-digit part
                // between dashes is used, so "2024/03" becomes "2024-03" and gives month 3, as
                // does "03-2024". Text that has no dash falls back to the current month.
                if (cbVariableFiltre.Text == "Mois") {
                    // An empty period skips the whole branch. The exact-match query and the "LE
                    // CODE PERIODE" wording then stay in force, and they match only rows whose
                    // Date_Paie is empty.
                    if (_period.Length >= 1) {
                        _period = _period.Replace("/", "-");
                        // IsNumeric is tested first, so "12" is month 12 while "2024" typed alone
                        // becomes month 2024 and selects nothing. If no part between the dashes
                        // has one or two characters, First throws, and the catch at the end
                        // reports it.
                        int _lemois = IsNumeric(_period) ? Convert.ToInt32(_period) : _period.Contains("-")
                             ? Convert.ToInt32(_period.Split('-').Reverse().First(s => s.Length >= 1 && s.Length <= 2)) : DateTime.Today.Month;
                        // Replaces the exact-match query. Every row's Date_Paie is parsed with
                        // DateTime.Parse under the current culture, so whether "05/03/2024" counts
                        // as March or May depends on that culture's day/month order. A row whose
                        // date text does not parse throws as soon as the query is enumerated,
                        // which ends the build in the catch.
                        _etatRH = from _trait in mesTrait.AsEnumerable()
                                  where DateTime.Parse(_trait.Field<string>("Date_Paie")).Month == _lemois
                                  orderby _trait.Field<string>("Code") ascending
                                  select _trait;
                        _codEmp = from _cod in mesCodes.AsEnumerable() where
                                  string.Compare(_cod.Field<string>("Code"), varsGlobe._codePaie, true) == 0
                                  where _cod.Field<string>("Resultat_variable") == "PBase NetImposable"
                                  select _cod;

                        // This wording and the dashed _period together form the title, for example
                        // "LE MOIS : 2024-03".
                        _titrePeriod = "LE MOIS";
                    }
                }
                // Date Paie mode also ends in a month-only comparison. Like Mois, it therefore
                // gathers that month's rows from every year present in mesTrait, not just one pay
                // date.
                if (cbVariableFiltre.Text == "Date Paie") {
                    if (_period.Length >= 1) {
                        // A short entry of at most five characters that contains "/" or "-" gets
                        // "/" and the current year appended. For example "15/03" becomes "15/03/"
                        // followed by the year. Longer entries, or entries with no separator, are
                        // kept as typed. The appended form is what the title shows.
                        _period = _period + (_period.Length <= 5 && ((_period.Contains("/") || _period.Contains("-"))) ? "/" + DateTime.Now.Year : "");
                        // A bare number is taken as the month. Anything else is parsed as a whole
                        // date under the current culture, so "15/03/..." gives month 3 only where
                        // the day comes first. Text that cannot be parsed throws and lands in the
                        // catch.
                        int _lemois = IsNumeric(_period) ? Convert.ToInt32(_period) : DateTime.Parse(_period).Month;
                        _etatRH = from _trait in mesTrait.AsEnumerable()
                                       where DateTime.Parse(_trait.Field<string>("Date_Paie")).Month == _lemois
                                       orderby _trait.Field<string>("Code") ascending
                                       select _trait;
                        _codEmp = from _cod in mesCodes.AsEnumerable() where
                                  string.Compare(_cod.Field<string>("Code"), varsGlobe._codePaie, true) == 0
                                  where _cod.Field<string>("Resultat_variable") == "PBase NetImposable"
                                  select _cod;

                        // With this wording the title reads, for example, "POUR LA DATE :
                        // 15/03/..." using the year-extended text.
                        _titrePeriod = "LA DATE";
                    }
                }

                // _nbRow is the employee count for the whole report. It sizes every array, drives
                // the page count, bounds the print cursor and is printed as "Nombre d'agents" on
                // every page, not per page.
                int _nbRow = _etatRH.Count();

                // Every array has two spare slots past the last row. Those slots keep a null name,
                // and the page loop below stops once every row up to _nbRow is printed.
                string[] _arrMatricule = new string[_nbRow + 2]; string[] _arrNomPrenom = new string[_nbRow + 2]; string[] _arrDepartement = new string[_nbRow + 2];
                // One array per printed amount column, all indexed by the same position _i as the
                // name arrays. Index k in every array is therefore the k-th payroll row in Code
                // order. The print loop relies on that alignment to build one line from many
                // arrays.
                double[] _arrSalaireBase = new double[_nbRow + 2]; double[] _arrPrimeAnciennete = new double[_nbRow + 2]; double[] _arrTransport = new double[_nbRow + 2]; double[] _arrLogement = new double[_nbRow + 2];
                double[] _arrResponsabilite = new double[_nbRow + 2]; double[] _arrRisque = new double[_nbRow + 2]; double[] _arrExpatriation = new double[_nbRow + 2];
                double[] _arrAutre1 = new double[_nbRow + 2]; double[] _arrAutre2 = new double[_nbRow + 2]; double[] _arrPrimeNature = new double[_nbRow + 2];
                double[] _arrSalaireBrut = new double[_nbRow + 2]; double[] _arrSecuriteSocialPat = new double[_nbRow + 2]; double[] _arrSecuriteSocialSal = new double[_nbRow + 2];
                double[] _arrBaseImpotNetAyantDroit = new double[_nbRow + 2]; double[] _arrImpot = new double[_nbRow + 2]; double[] _arrPrimeFonction = new double[_nbRow + 2]; double[] _arrAutreRet = new double[_nbRow + 2];
                double[] _arrRetAvance = new double[_nbRow + 2]; double[] _arrNetApayer = new double[_nbRow + 2]; double[] _arrCoutTotal = new double[_nbRow + 2]; double[] _arrRetPat1 = new double[_nbRow + 2];
                double[] _arrRetPat3 = new double[_nbRow + 2];
                // Grand totals across every selected row, accumulated while the arrays are filled.
                // They are printed once, on the last page's totals line, and are never split into
                // per-page subtotals.
                double _tSalaireBase = 0, _tPrimeAnciennete = 0, _tTransport = 0, _tLogement = 0, _tResponsabilite = 0, _tRisque = 0, _tExpatriation = 0, _tAutre1 = 0, _tAutre2 = 0,
                    _tPrimeFonction = 0, _tPrimeNature = 0, _tSalaireBrut = 0, _tSecuriteSocial1 = 0, _tSecuriteSocial2 = 0, _tAutreRet = 0, _tBaseImpotNetAyantDroit = 0, _tImpot = 0,
                    _tCoutTotal = 0, _tRetAvance = 0, _tNetApayer = 0, _tRP1 = 0, _tRP3 = 0;
                // _i is the write cursor for the arrays and ends equal to _nbRow. _valueD holds
                // one column's value, or the running sum when a printed column combines several
                // payroll fields.
                int _i = 0; double _valueD = 0;
                string strVal = "";

                foreach (var _trait in _etatRH.AsEnumerable()) {
                    strVal = _trait["Matricule"].ToString();
                    _arrMatricule[_i] = strVal;
                    strVal = _trait["Code"].ToString();
                    // The employee is looked up by the payroll row's Code against NumIdent. If
                    // several employees match, the last one wins. If none match, the name and
                    // department stay null.
                    var _emp = from _e in mesEmp.AsEnumerable() where _e.Field<string>("NumIdent") == strVal select _e;
                    foreach (var _e in _emp.AsEnumerable()) {
                        strVal = _e["NomEmp"].ToString() + " " + _e["PrenomEmp"].ToString();
                        _arrNomPrenom[_i] = strVal;
                        strVal = _trait["Département"].ToString();
                        // The payroll row's own Département takes priority. DepartementEmp from
                        // the employee record is used only when that field is empty, and only
                        // inside this loop, so with no employee match even a filled Département is
                        // not stored.
                        strVal = string.IsNullOrEmpty(strVal) ? _e["DepartementEmp"].ToString() : strVal;
                        _arrDepartement[_i] = strVal;
                    }
                    strVal = _trait["Salaire Base"].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tSalaireBase += _valueD; _arrSalaireBase[_i] = _valueD;

                    // NomPrime_Fnct is used as the column name exactly as stored. The Idem_*,
                    // Autre_*, Heure_supp*, Ret_Avance and CRetenuPat* names further on go through
                    // bracket removal first.
                    strVal = _trait[NomPrime_Fnct].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tPrimeFonction += _valueD; _arrPrimeFonction[_i] = _valueD;

                    strVal = _trait["Prime Anc"].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tPrimeAnciennete += _valueD; _arrPrimeAnciennete[_i] = _valueD;

                    // Every "[" and "]" is removed from the configured name before it indexes the
                    // DataRow, so a name held as "[X]" is looked up as column "X". The header
                    // further down uses the same stripped text as its label, which keeps heading
                    // and value tied to one configured name.
                    strVal = _trait[Idem_Trans.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tTransport += _valueD; _arrTransport[_i] = _valueD;

                    strVal = _trait[Idem_Log.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tLogement += _valueD; _arrLogement[_i] = _valueD;

                    strVal = _trait[Idem_Resp.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tResponsabilite += _valueD; _arrResponsabilite[_i] = _valueD;

                    strVal = _trait[Idem_Risq.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tRisque += _valueD; _arrRisque[_i] = _valueD;

                    strVal = _trait[Idem_Expat.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tExpatriation += _valueD; _arrExpatriation[_i] = _valueD;


                    strVal = _trait[Idem_Autre1.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tAutre1 += _valueD; _arrAutre1[_i] = _valueD;


                    strVal = _trait[Idem_Autre2.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tAutre2 += _valueD; _arrAutre2[_i] = _valueD;

                    // The "Autres avantage" column is a single sum. It adds Idem_Autre3,
                    // Idem_Autre4, the three Autre_Avant columns, Avtg Nature, the four Heure_supp
                    // columns and, just below, one column per mesVarInd row. The first field
                    // resets _valueD with "=" and all the others add with "+=". For example,
                    // fields of 100, 250 and 40 with the rest empty give 390. Turning that first
                    // "=" into "+=" would carry in the previous column's value.
                    strVal = _trait[Idem_Autre3.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Idem_Autre4.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Autre_Avant1.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Autre_Avant2.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Autre_Avant3.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);

                    strVal = _trait["Avtg Nature"].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);

                    strVal = _trait[Heure_supp1.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Heure_supp2.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Heure_supp3.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Heure_supp4.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);

                    // Each mesVarInd row names one more payroll column in NomAbrege, and that
                    // column's value is added to the same sum. A name with no such column in the
                    // payroll table throws, and the whole report stops in the catch.
                    foreach (var _f in mesVarInd.AsEnumerable()) {
                        strVal = _trait[_f["NomAbrege"].ToString()].ToString();
                        _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    }
                    // The combined value is stored once per employee and added to the grand total.
                    // No part of it can be printed on its own.
                    _tPrimeNature += _valueD; _arrPrimeNature[_i] = _valueD;

                    strVal = _trait["Salaire brut"].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tSalaireBrut += _valueD; _arrSalaireBrut[_i] = _valueD;

                    // NomSecu1 + NomSecu2 are summed into the ...Pat array, and NomSecu3 +
                    // NomSecu4 into the ...Sal array below. The header labels these two sums with
                    // NomSecu1 and NomSecu3 only. For example, 120 and 30 print as 150 under the
                    // NomSecu1 heading.
                    strVal = _trait[NomSecu1].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[NomSecu2].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tSecuriteSocial1 += _valueD; _arrSecuriteSocialPat[_i] = _valueD;

                    strVal = _trait[NomSecu3].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[NomSecu4].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tSecuriteSocial2 += _valueD; _arrSecuriteSocialSal[_i] = _valueD;

                    // Printed under the heading "Salaire Imposble". It is a single field read
                    // straight from the NomBaseImpot column, with no sum.
                    strVal = _trait[NomBaseImpot].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tBaseImpotNetAyantDroit += _valueD; _arrBaseImpotNetAyantDroit[_i] = _valueD;

                    // NomImpot1 and NomImpot2 are added into one amount, which is shown under the
                    // NomImpot1 heading only.
                    strVal = _trait[NomImpot1].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[NomImpot2].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tImpot += _valueD; _arrImpot[_i] = _valueD;

                    // The "Retenue divers" column sums NomAssurance, the three Autre_Ret columns,
                    // Retenue Avtg Nature, Absence and one column per mesVarRet row. It works like
                    // the advantages sum: the first field assigns and the rest add.
                    strVal = _trait[NomAssurance].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Autre_Ret1.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Autre_Ret2.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait[Autre_Ret3.Replace("[", "").Replace("]", "")].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);

                    strVal = _trait["Retenue Avtg Nature"].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    strVal = _trait["Absence"].ToString();
                    _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    // As with mesVarInd, each NomAbrege here must exist as a column of the payroll
                    // row or the build stops in the catch.
                    foreach (var _f in mesVarRet.AsEnumerable()) {
                        strVal = _trait[_f["NomAbrege"].ToString()].ToString();
                        _valueD += string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    }
                    _tAutreRet += _valueD; _arrAutreRet[_i] = _valueD;

                    // Printed under "Avance Salaire", placed before "Retenue divers" in every row,
                    // even though it is read after it here.
                    strVal = _trait[Ret_Avance.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tRetAvance += _valueD; _arrRetAvance[_i] = _valueD;

                    // Net pay is read as stored on the payroll row. It is not recomputed from the
                    // gross and deduction columns shown beside it, so the printed figures need not
                    // add up to it.
                    strVal = _trait["Net à payer"].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tNetApayer += _valueD; _arrNetApayer[_i] = _valueD;

                    // The two CRetenuPat columns are kept apart, each with its own array, total
                    // and header labelled by its stripped name.
                    strVal = _trait[CRetenuPatP1.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tRP1 += _valueD; _arrRetPat1[_i] = _valueD;
                    strVal = _trait[CRetenuPatP3.Replace("[", "").Replace("]", "")].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tRP3 += _valueD; _arrRetPat3[_i] = _valueD;

                    // Total cost is also taken as stored. It is the last column and the only one
                    // with a right border.
                    strVal = _trait["Coût total"].ToString();
                    _valueD = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToDouble(strVal);
                    _tCoutTotal += _valueD; _arrCoutTotal[_i] = _valueD;

                    // _i advances once per payroll row, even when no employee matched. That keeps
                    // every array aligned on the same index.
                    _i++;
                }
                // _nbrow is a countdown copy: the print loop decrements it once per printed row
                // and the page loop runs while it is above 0. _nbRow stays unchanged for the agent
                // count and the end-of-data check.
                int _nbrow = _nbRow;
                // Each page holds 30 data rows. _numTab is the index of the next employee to print
                // and carries over from one page to the next. _nbrrow (31) is the index of the
                // last data slot, so the footer rows are 32, 33 and 34.
                int _nbLPage = 30, _numTab = 0,
                    _nbrrow = _nbLPage + 1;

                    // Pages needed = rows / 30, rounded up. _np counts the page being built from
                    // 1. With fewer than 30 rows the quotient truncates to 0 and is raised to 1.
                    var result = (double)((double)_nbrow / (double)_nbLPage);
                    int _np = 1, numeroPages = (int)result;
                    if (numeroPages == 0)
                        numeroPages = 1;
                    else {
                        // The fraction is scaled to hundredths and truncated. For 65 rows, 65 / 30
                        // = 2.1667, the fraction gives 21, so 3 pages. For 60 rows the quotient is
                        // exactly 2.0, so it stays 2. A non-whole n / 30 leaves at least 1/30,
                        // which scales to 3, so any partial page adds one.
                        int i = (int)((result - numeroPages) * 100);
                        numeroPages = i > 0 ? numeroPages + 1 : numeroPages;
                    }

                // One pass per printed page, each producing its own Table. With no selected rows
                // the loop never runs, and the document comes back with no blocks.
                while (_nbrow > 0) {
                    Table _table = new Table();
                    _table.BorderBrush = Brushes.Transparent;
                    _table.BorderThickness = new Thickness(1);
                    // Each page's table gets 300 units of space above and below, and 10 and 15 at
                    // the sides.
                    _table.Margin = new Thickness(10, 300, 15, 300);
                    _table.CellSpacing = 0;
                    flowDoc.Blocks.Add(_table);
                    // 35 rows are laid out as row 0 title, row 1 column header, rows 2 to 31 the
                    // 30 data slots, and rows 32 to 34 the footer. All rows are created up front
                    // so the fixed footer indexes stay valid when the last page has fewer than 30
                    // employees. The unused data slots simply stay empty.
                    int rowCounts = (_nbLPage + 5);
                    // 21 columns are declared, but every cell spans all 21. The visible columns
                    // come from fixed-width TextBoxes placed inline in a single paragraph per row.
                    // Column alignment therefore depends entirely on each data and total box
                    // copying its header box's width.
                    for (int i = 0, j = 21; i < j; i++) {
                        _table.Columns.Add(new TableColumn());
                    }
                    TableRowGroup group = new TableRowGroup();
                    _table.RowGroups.Add(group);
                    for (int i = 0; i < rowCounts; i++) {
                        group.Rows.Add(new TableRow());
                    }
                    TableCell _cell = new TableCell();
                    _cell.ColumnSpan = 21;
                    _cell.FontSize = 11;
                    Paragraph _pr = new Paragraph();
                    _pr.Margin = new Thickness(0, 5, 0, 0);
                    Paragraph _pr1 = new Paragraph();
                    _pr1.Margin = new Thickness(0, 5, 0, 5);
                    TextBlock _nom = new TextBlock();
                    // The uppercased name from nom, used in place of the logo only when the logo
                    // image is not shown.
                    _nom.Text = nom.ToUpper(); _nom.Width = 205; _nom.Foreground = Brushes.Green;
                    TextBlock _p1 = new TextBlock();
                    // The title combines the currency from varsGlobe._devise, the period wording
                    // chosen above and the possibly rewritten _period. With "2024/03" typed in
                    // Mois mode it ends in "POUR LE MOIS : 2024-03".
                    _p1.Text = "ETAT RECAPITULATIF DE LA PAIE" +
                        varsGlobe._devise + " POUR " + _titrePeriod + " : " + _period; _p1.Width = 750d; _p1.Foreground = Brushes.Green;
                    // The -25 top margins on the title and date stay only when the logo image is
                    // shown. The name branch below puts them back to 0.
                    _p1.Margin = new Thickness(0, -25, 0, 0);
                    TextBlock _p2 = new TextBlock();
                    _p2.Text = DateTime.Today.ToShortDateString(); _p2.Width = 80d; _p2.TextAlignment = TextAlignment.Right; _p2.Foreground = Brushes.Green;
                    _p2.Margin = new Thickness(0, -25, 0, 0);
                    // The logo image is used only when the text form of imgLogoS's source does not
                    // begin with "pack", the WPF pack URI scheme. In the other case the company
                    // name text takes its place.
                    if (imgLogoS.Source.ToString().Substring(0, 4) != "pack") {
                        Image _myImage1 = new Image();
                        _myImage1.Height = 60;
                        _myImage1.Source = imgLogoS.Source;
                        _myImage1.Margin = new Thickness(0, 0, 40, 0);
                        _pr.Inlines.Add(_myImage1);
                    }
                    else {
                        _p1.Margin = new Thickness(0, 0, 0, 0);
                        _p2.Margin = new Thickness(0, 0, 0, 0);
                        _pr.Inlines.Add(_nom);
                    }
                    _pr.Inlines.Add(_p1);
                    _pr.Inlines.Add(_p2);
                    TextBlock _c1 = new TextBlock();
                    // The scope label shows the first filter value when cbVariableFiltre starts
                    // with "Loca" and has a value. Otherwise it shows the second filter value when
                    // both the second field and its value are filled, and "Tous" in every other
                    // case.
                    _c1.Text = cbVariableFiltre.Text.StartsWith("Loca") && !string.IsNullOrEmpty(tbValeurFiltre.Text) ? tbValeurFiltre.Text.ToUpper() :
                        !string.IsNullOrEmpty(cbVariableFiltre1.Text) && !string.IsNullOrEmpty(tbValeurFiltre1.Text) ? tbValeurFiltre1.Text.ToUpper() : "Tous";
                    _c1.Width = 200d;
                    _c1.Foreground = Brushes.Green;
                    TextBlock _c2 = new TextBlock();
                    // The count of all selected employees, so every page of the report shows the
                    // same number.
                    _c2.Text = "Nombre d'agents : " + _nbRow; _c2.Width = 835d; _c2.Foreground = Brushes.Green;
                    _pr1.Inlines.Add(_c1);
                    _pr1.Inlines.Add(_c2);
                    //Ajout du titre
                    _cell.Blocks.Add(_pr);
                    _cell.Blocks.Add(_pr1);

                    group.Rows[0].Cells.Add(_cell);

                    //ajout de l'entête
                    TableCell _cell1 = new TableCell();
                    _cell1.ColumnSpan = 21;
                    Paragraph _pr2 = new Paragraph();
                    // Header boxes. Each one's Width is reused by the matching data box and total
                    // box, so changing a width here moves the whole column. The order of the
                    // Inlines.Add calls fixes the column order, and the data rows and the totals
                    // row must repeat it.
                    TextBox _t = new TextBox();
                    _t.Text = "N°";
                    // The box has borders on the left, top and bottom only, so neighbouring boxes
                    // share one line. The last header box (_t23) adds the right border that closes
                    // the row.
                    _t.Width = 18; _t.BorderThickness = new Thickness(1, 1, 0, 1); _t.BorderBrush = Brushes.Green;
                    _t.TextAlignment = TextAlignment.Right; _t.Background = Brushes.LightGreen;
                    _t.Height = 30d; _t.VerticalContentAlignment = VerticalAlignment.Center;
                    _pr2.Inlines.Add(_t);

                    TextBox _t1 = new TextBox();
                    _t1.Text = "Matricule";
                    _t1.Width = 40; _t1.BorderThickness = new Thickness(1, 1, 0, 1); _t1.BorderBrush = Brushes.Green;
                    _t1.TextAlignment = TextAlignment.Center; _t1.Background = Brushes.LightGreen;
                    _t1.Height = _t.Height; _t1.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t1);

                    TextBox _t2 = new TextBox();
                    _t2.Text = "Nom et Prénom";
                    _t2.Width = 75; _t2.BorderThickness = new Thickness(1, 1, 0, 1); _t2.BorderBrush = Brushes.Green;
                    _t2.TextAlignment = TextAlignment.Left; _t2.Background = Brushes.LightGreen; _t2.TextWrapping = TextWrapping.Wrap;
                    _t2.Height = _t.Height; _t2.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t2);

                    TextBox _t3 = new TextBox();
                    _t3.Text = "Départ.";
                    _t3.Width = 40; _t3.BorderThickness = new Thickness(1, 1, 0, 1); _t3.BorderBrush = Brushes.Green;
                    _t3.TextAlignment = TextAlignment.Left; _t3.Background = Brushes.LightGreen; _t3.TextWrapping = TextWrapping.Wrap;
                    _t3.Height = _t.Height; _t3.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t3);

                    TextBox _t4 = new TextBox();
                    _t4.Text = "Salaire Base";
                    _t4.Width = 49; _t4.BorderThickness = new Thickness(1, 1, 0, 1); _t4.BorderBrush = Brushes.Green;
                    _t4.TextAlignment = TextAlignment.Right; _t4.Background = Brushes.LightGreen; _t4.TextWrapping = TextWrapping.Wrap;
                    _t4.Height = _t.Height; _t4.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t4);

                    TextBox _t5 = new TextBox();
                    _t5.Text = "Prime Anc.";
                    _t5.Width = 43; _t5.BorderThickness = new Thickness(1, 1, 0, 1); _t5.BorderBrush = Brushes.Green;
                    _t5.TextAlignment = TextAlignment.Right; _t5.Background = Brushes.LightGreen; _t5.TextWrapping = TextWrapping.Wrap;
                    _t5.Height = _t.Height; _t5.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t5);

                    TextBox _t6 = new TextBox();
                    // The heading is the stripped configured column name itself, so it changes
                    // with that setting. The same applies to the other Idem_*, NomSecu*,
                    // NomImpot1, NomPrime_Fnct and CRetenuPat* headings.
                    _t6.Text = Idem_Trans.Replace("[", "").Replace("]", "");
                    _t6.Width = 43; _t6.BorderThickness = new Thickness(1, 1, 0, 1); _t6.BorderBrush = Brushes.Green;
                    _t6.TextAlignment = TextAlignment.Right; _t6.Background = Brushes.LightGreen; _t6.TextWrapping = TextWrapping.Wrap;
                    _t6.Height = _t.Height; _t6.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t6);

                    // _t17 is reassigned to a second header box just after this one. Later reads
                    // of _t17.Width see the second box, and both are 35 wide, so the two data
                    // columns built from it still line up.
                    TextBox _t17 = new TextBox();
                    _t17.Text = Idem_Resp.Replace("[", "").Replace("]", "");
                    _t17.Width = 35; _t17.BorderThickness = new Thickness(1, 1, 0, 1); _t17.BorderBrush = Brushes.Green;
                    _t17.TextAlignment = TextAlignment.Right; _t17.Background = Brushes.LightGreen; _t17.TextWrapping = TextWrapping.Wrap;
                    _t17.Height = _t.Height; _t17.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t17);
                    _t17 = new TextBox();
                    _t17.Text = Idem_Expat.Replace("[", "").Replace("]", "");
                    _t17.Width = 35; _t17.BorderThickness = new Thickness(1, 1, 0, 1); _t17.BorderBrush = Brushes.Green;
                    _t17.TextAlignment = TextAlignment.Right; _t17.Background = Brushes.LightGreen; _t17.TextWrapping = TextWrapping.Wrap;
                    _t17.Height = _t.Height; _t17.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t17);

                    TextBox _t7 = new TextBox();
                    _t7.Text = Idem_Log.Replace("[", "").Replace("]", "");
                    _t7.Width = 43; _t7.BorderThickness = new Thickness(1, 1, 0, 1); _t7.BorderBrush = Brushes.Green;
                    _t7.TextAlignment = TextAlignment.Right; _t7.Background = Brushes.LightGreen; _t7.TextWrapping = TextWrapping.Wrap;
                    _t7.Height = _t.Height; _t7.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t7);

                    TextBox _t8 = new TextBox();
                    _t8.Text = Idem_Autre1.Replace("[", "").Replace("]", "");
                    _t8.Width = 35; _t8.BorderThickness = new Thickness(1, 1, 0, 1); _t8.BorderBrush = Brushes.Green;
                    _t8.TextAlignment = TextAlignment.Right; _t8.Background = Brushes.LightGreen; _t8.TextWrapping = TextWrapping.Wrap;
                    _t8.Height = _t.Height; _t8.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t8);

                    // _t8 is reused the same way for the second "other" advantage heading. Both
                    // boxes are 35 wide, so data and totals that copy _t8.Width fit under either
                    // one.
                    _t8 = new TextBox();
                    _t8.Text = Idem_Autre2.Replace("[", "").Replace("]", "");
                    _t8.Width = 35; _t8.BorderThickness = new Thickness(1, 1, 0, 1); _t8.BorderBrush = Brushes.Green;
                    _t8.TextAlignment = TextAlignment.Right; _t8.Background = Brushes.LightGreen; _t8.TextWrapping = TextWrapping.Wrap;
                    _t8.Height = _t.Height; _t8.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t8);

                    TextBox _t19 = new TextBox();
                    _t19.Text = Idem_Risq.Replace("[", "").Replace("]", "");
                    _t19.Width = 35; _t19.BorderThickness = new Thickness(1, 1, 0, 1); _t19.BorderBrush = Brushes.Green;
                    _t19.TextAlignment = TextAlignment.Right; _t19.Background = Brushes.LightGreen; _t19.TextWrapping = TextWrapping.Wrap;
                    _t19.Height = _t.Height; _t19.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t19);

                    TextBox _t9 = new TextBox();
                    _t9.Text = NomPrime_Fnct;
                    _t9.Width = 43; _t9.BorderThickness = new Thickness(1, 1, 0, 1); _t9.BorderBrush = Brushes.Green;
                    _t9.TextAlignment = TextAlignment.Right; _t9.Background = Brushes.LightGreen; _t9.TextWrapping = TextWrapping.Wrap;
                    _t9.Height = _t.Height; _t9.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t9);

                    TextBox _t10 = new TextBox();
                    _t10.Text = "Autres avantage";
                    _t10.Width = 40; _t10.BorderThickness = new Thickness(1, 1, 0, 1); _t10.BorderBrush = Brushes.Green;
                    _t10.TextAlignment = TextAlignment.Right; _t10.Background = Brushes.LightGreen; _t10.TextWrapping = TextWrapping.Wrap;
                    _t10.Height = _t.Height; _t10.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t10);

                    TextBox _t11 = new TextBox();
                    _t11.Text = "Salaire Brut";
                    _t11.Width = 49; _t11.BorderThickness = new Thickness(1, 1, 0, 1); _t11.BorderBrush = Brushes.Green;
                    _t11.TextAlignment = TextAlignment.Right; _t11.Background = Brushes.LightGreen; _t11.TextWrapping = TextWrapping.Wrap;
                    _t11.Height = _t.Height; _t11.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t11);

                    TextBox _t12 = new TextBox();
                    _t12.Text = NomSecu1;
                    _t12.Width = 40; _t12.BorderThickness = new Thickness(1, 1, 0, 1); _t12.BorderBrush = Brushes.Green;
                    _t12.TextAlignment = TextAlignment.Right; _t12.Background = Brushes.LightGreen; _t12.TextWrapping = TextWrapping.Wrap;
                    _t12.Height = _t.Height; _t12.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t12);
                    // _t12 is reused for the NomSecu3 heading. Both boxes are 40 wide, which the
                    // two security data and total boxes rely on.
                    _t12 = new TextBox();
                    _t12.Text = NomSecu3;
                    _t12.Width = 40; _t12.BorderThickness = new Thickness(1, 1, 0, 1); _t12.BorderBrush = Brushes.Green;
                    _t12.TextAlignment = TextAlignment.Right; _t12.Background = Brushes.LightGreen; _t12.TextWrapping = TextWrapping.Wrap;
                    _t12.Height = _t.Height; _t12.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t12);

                    TextBox _t13 = new TextBox();
                    _t13.Text = "Salaire Imposble";
                    _t13.Width = 47; _t13.BorderThickness = new Thickness(1, 1, 0, 1); _t13.BorderBrush = Brushes.Green;
                    _t13.TextAlignment = TextAlignment.Right; _t13.Background = Brushes.LightGreen; _t13.TextWrapping = TextWrapping.Wrap;
                    _t13.Height = _t.Height; _t13.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t13);

                    TextBox _t14 = new TextBox();
                    _t14.Text = NomImpot1;
                    _t14.Width = 43; _t14.BorderThickness = new Thickness(1, 1, 0, 1); _t14.BorderBrush = Brushes.Green;
                    _t14.TextAlignment = TextAlignment.Right; _t14.Background = Brushes.LightGreen; _t14.TextWrapping = TextWrapping.Wrap;
                    _t14.Height = _t.Height; _t14.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t14);

                    TextBox _t15 = new TextBox();
                    _t15.Text = "Avance Salaire";
                    _t15.Width = 38; _t15.BorderThickness = new Thickness(1, 1, 0, 1); _t15.BorderBrush = Brushes.Green;
                    _t15.TextAlignment = TextAlignment.Right; _t15.Background = Brushes.LightGreen; _t15.TextWrapping = TextWrapping.Wrap;
                    _t15.Height = _t.Height; _t15.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t15);

                    TextBox _t16 = new TextBox();
                    _t16.Text = "Retenue divers";
                    _t16.Width = 38; _t16.BorderThickness = new Thickness(1, 1, 0, 1); _t16.BorderBrush = Brushes.Green;
                    _t16.TextAlignment = TextAlignment.Right; _t16.Background = Brushes.LightGreen; _t16.TextWrapping = TextWrapping.Wrap;
                    _t16.Height = _t.Height; _t16.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t16);

                    TextBox _t20 = new TextBox();
                    _t20.Text = "Salaire Net";
                    _t20.Width = 49; _t20.BorderThickness = new Thickness(1, 1, 0, 1); _t20.BorderBrush = Brushes.Green;
                    _t20.TextAlignment = TextAlignment.Right; _t20.Background = Brushes.LightGreen; _t20.TextWrapping = TextWrapping.Wrap;
                    _t20.Height = _t.Height; _t20.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t20);

                    TextBox _t21 = new TextBox();
                    _t21.Text = CRetenuPatP1.Replace("[", "").Replace("]", "");
                    _t21.Width = 42; _t21.BorderThickness = new Thickness(1, 1, 0, 1); _t21.BorderBrush = Brushes.Green;
                    _t21.TextAlignment = TextAlignment.Right; _t21.Background = Brushes.LightGreen; _t21.TextWrapping = TextWrapping.Wrap;
                    _t21.Height = _t.Height; _t21.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t21);

                    TextBox _t22 = new TextBox();
                    _t22.Text = CRetenuPatP3.Replace("[", "").Replace("]", "");
                    _t22.Width = 35; _t22.BorderThickness = new Thickness(1, 1, 0, 1); _t22.BorderBrush = Brushes.Green;
                    _t22.TextAlignment = TextAlignment.Right; _t22.Background = Brushes.LightGreen; _t22.TextWrapping = TextWrapping.Wrap;
                    _t22.Height = _t.Height; _t22.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t22);

                    TextBox _t23 = new TextBox();
                    _t23.Text = "Coût total";
                    _t23.Width = 50; _t23.BorderThickness = new Thickness(1, 1, 1, 1); _t23.BorderBrush = Brushes.Green;
                    _t23.TextAlignment = TextAlignment.Right; _t23.Background = Brushes.LightGreen; _t23.TextWrapping = TextWrapping.Wrap;
                    _t23.Height = _t.Height; _t23.VerticalContentAlignment = _t.VerticalContentAlignment;
                    _pr2.Inlines.Add(_t23);

                    _cell1.Blocks.Add(_pr2);
                    group.Rows[1].Cells.Add(_cell1);
                    // _value2 first holds the number's default text, then the format string that
                    // format builds from that text and PDecimal. _value1 is the same double
                    // printed with that format string.
                    string _value1 = "", _value2 = "";
                    // Fills at most 30 data rows, starting at the shared cursor _numTab. The loop
                    // stops at the end of the data. A payroll row that matched no employee record
                    // is printed with an empty name.
                    for (int j = 0; j < _nbLPage; j++) {
                        if (_numTab >= _nbRow)
                            break;
                        TableCell _cell_ = new TableCell();
                        _cell_.ColumnSpan = 21;
                        _cell_.Padding = new Thickness(0d);

                        Paragraph _pr1_ = new Paragraph();
                        _pr1_.Padding = new Thickness(0d);
                        _pr1_.Margin = new Thickness(0d);

                        // Data boxes take width and alignment from the header boxes. Their top
                        // border is 0, so each row joins the one above. Their height is 20,
                        // against 30 for the header.
                        TextBox _t_ = new TextBox();
                        _t_.Width = _t.Width;
                        _t_.TextAlignment = _t.TextAlignment; _t_.Height = 20d;
                        _t_.Padding = new Thickness(0d);
                        _t_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t_.BorderThickness = new Thickness(1, 0, 0, 1); _t_.BorderBrush = Brushes.Green;
                        // Row numbers run across pages: the first row of page 2 is numbered 31,
                        // because _numTab is not reset per page.
                        _t_.Text = (_numTab + 1).ToString();
                        _pr1_.Inlines.Add(_t_);

                        TextBox _t1_ = new TextBox();
                        _t1_.Width = _t1.Width;
                        _t1_.TextAlignment = _t1.TextAlignment;
                        _t1_.Height = _t_.Height;
                        _t1_.Padding = new Thickness(0d);
                        _t1_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t1_.BorderThickness = new Thickness(1, 0, 0, 1); _t1_.BorderBrush = Brushes.Green;
                        // A row that matched no employee keeps a null name and department, and the
                        // box then prints empty.
                        _t1_.Text = _arrMatricule[_numTab];
                        _pr1_.Inlines.Add(_t1_);

                        TextBox _t2_ = new TextBox();
                        _t2_.Width = _t2.Width;
                        _t2_.TextAlignment = _t2.TextAlignment;
                        _t2_.Height = _t_.Height;
                        _t2_.Padding = new Thickness(0d);
                        _t2_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t2_.BorderThickness = new Thickness(1, 0, 0, 1); _t2_.BorderBrush = Brushes.Green;
                        _t2_.Text = _arrNomPrenom[_numTab];
                        _pr1_.Inlines.Add(_t2_);

                        TextBox _t3_ = new TextBox();
                        _t3_.Width = _t3.Width;
                        _t3_.TextAlignment = _t2.TextAlignment;
                        _t3_.Height = _t_.Height;
                        _t3_.Padding = new Thickness(0d);
                        _t3_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t3_.BorderThickness = new Thickness(1, 0, 0, 1); _t3_.BorderBrush = Brushes.Green;
                        _t3_.Text = _arrDepartement[_numTab];
                        _pr1_.Inlines.Add(_t3_);

                        TextBox _t4_ = new TextBox();
                        _t4_.Width = _t4.Width;
                        _t4_.TextAlignment = _t4.TextAlignment;
                        _t4_.Height = _t_.Height;
                        _t4_.Padding = new Thickness(0d);
                        _t4_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t4_.BorderThickness = new Thickness(1, 0, 0, 1); _t4_.BorderBrush = Brushes.Green;
                        // Every amount goes through the same three steps. Its default text and
                        // PDecimal go to format, and the string that comes back is used as the
                        // .NET format for the same double.
                        _value2 = _arrSalaireBase[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrSalaireBase[_numTab].ToString(_value2);
                        _t4_.Text = _value1;
                        _pr1_.Inlines.Add(_t4_);

                        TextBox _t5_ = new TextBox();
                        _t5_.Width = _t5.Width;
                        _t5_.TextAlignment = _t5.TextAlignment;
                        _t5_.Height = _t_.Height;
                        _t5_.Padding = new Thickness(0d);
                        _t5_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t5_.BorderThickness = new Thickness(1, 0, 0, 1); _t5_.BorderBrush = Brushes.Green;
                        _value2 = _arrPrimeAnciennete[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrPrimeAnciennete[_numTab].ToString(_value2);
                        _t5_.Text = _value1;
                        _pr1_.Inlines.Add(_t5_);

                        TextBox _t6_ = new TextBox();
                        _t6_.Width = _t6.Width;
                        _t6_.TextAlignment = _t6.TextAlignment;
                        _t6_.Height = _t_.Height;
                        _t6_.Padding = new Thickness(0d);
                        _t6_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t6_.BorderThickness = new Thickness(1, 0, 0, 1); _t6_.BorderBrush = Brushes.Green;
                        _value2 = _arrTransport[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrTransport[_numTab].ToString(_value2);
                        _t6_.Text = _value1;
                        _pr1_.Inlines.Add(_t6_);

                        // _t18_ is reassigned for the expatriation box straight after. Each
                        // reassignment creates a new TextBox, so the box already added to the
                        // paragraph is not affected.
                        TextBox _t18_ = new TextBox();
                        _t18_.Width = _t17.Width;
                        _t18_.TextAlignment = _t17.TextAlignment;
                        _t18_.Height = _t_.Height;
                        _t18_.Padding = new Thickness(0d);
                        _t18_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t18_.BorderThickness = new Thickness(1, 0, 0, 1); _t18_.BorderBrush = Brushes.Green;
                        _value2 = _arrResponsabilite[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrResponsabilite[_numTab].ToString(_value2);
                        _t18_.Text = _value1;
                        _pr1_.Inlines.Add(_t18_);
                        _t18_ = new TextBox();
                        _t18_.Width = _t17.Width;
                        _t18_.TextAlignment = _t17.TextAlignment;
                        _t18_.Height = _t_.Height;
                        _t18_.Padding = new Thickness(0d);
                        _t18_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t18_.BorderThickness = new Thickness(1, 0, 0, 1); _t18_.BorderBrush = Brushes.Green;
                        _value2 = _arrExpatriation[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrExpatriation[_numTab].ToString(_value2);
                        _t18_.Text = _value1;
                        _pr1_.Inlines.Add(_t18_);

                        TextBox _t7_ = new TextBox();
                        _t7_.Width = _t7.Width;
                        _t7_.TextAlignment = _t7.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrLogement[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrLogement[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        // From here _t7_ is reassigned for each remaining column. Widths come from
                        // the matching header boxes (_t8 twice, then _t19, _t9, _t10 ...) in the
                        // same order the headers were added, and that is what keeps each value
                        // under its heading.
                        _t7_ = new TextBox();
                        _t7_.Width = _t8.Width;
                        _t7_.TextAlignment = _t7.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrAutre1[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrAutre1[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t8.Width;
                        _t7_.TextAlignment = _t7.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrAutre2[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrAutre2[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t19.Width;
                        _t7_.TextAlignment = _t19.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrRisque[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrRisque[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t9.Width;
                        _t7_.TextAlignment = _t9.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrPrimeFonction[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrPrimeFonction[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t10.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrPrimeNature[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrPrimeNature[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t11.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrSalaireBrut[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrSalaireBrut[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t12.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrSecuriteSocialPat[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrSecuriteSocialPat[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t12.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrSecuriteSocialSal[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrSecuriteSocialSal[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t13.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrBaseImpotNetAyantDroit[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrBaseImpotNetAyantDroit[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t14.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrImpot[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrImpot[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t15.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrRetAvance[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrRetAvance[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t16.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrAutreRet[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrAutreRet[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t20.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrNetApayer[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrNetApayer[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t21.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrRetPat1[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrRetPat1[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t22.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 0, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrRetPat3[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrRetPat3[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _t7_ = new TextBox();
                        _t7_.Width = _t23.Width;
                        _t7_.TextAlignment = _t6.TextAlignment;
                        _t7_.Height = _t_.Height;
                        _t7_.Padding = new Thickness(0d);
                        _t7_.VerticalContentAlignment = VerticalAlignment.Center;
                        _t7_.BorderThickness = new Thickness(1, 0, 1, 1); _t7_.BorderBrush = Brushes.Green;
                        _value2 = _arrCoutTotal[_numTab].ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _arrCoutTotal[_numTab].ToString(_value2);
                        _t7_.Text = _value1;
                        _pr1_.Inlines.Add(_t7_);

                        _cell_.Blocks.Add(_pr1_);
                        // Data line j goes into table row 2 + j, so j = 29 lands in row 31, the
                        // last slot before the footer.
                        group.Rows[2 + j].Cells.Add(_cell_);

                        // _numTab and _nbrow move together. When _nbrow reaches 0 the outer page
                        // loop ends after this page's footer is added.
                        _numTab++; _nbrow--;
                    }
                    // The page number decides the footer. Pages before numeroPages get a
                    // carry-forward line, a logo row and empty signature space. Only page
                    // numeroPages gets the grand totals and the signature blocks.
                    if (_np != numeroPages) {
                        TableCell _cell2 = new TableCell();
                        _cell2.ColumnSpan = 21;
                        _cell2.Padding = new Thickness(0d);
                        Paragraph _pr4 = new Paragraph();
                        _pr4.Padding = new Thickness(0d);
                        TextBox _th4 = new TextBox();
                        _th4.Text = "Page " + _np + "/" + numeroPages;
                        // The page label spans the N° and Matricule widths (18 + 40 = 58), and the
                        // message box next to it is 1022. The line is therefore 1080 wide, the
                        // same as the header row above.
                        _th4.Width = _t.Width + _t1.Width; _th4.BorderThickness = new Thickness(1, 0, 0, 1); _th4.BorderBrush = Brushes.Green;
                        _th4.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_th4);
                        TextBox _th1 = new TextBox();
                        // Points the reader to the last page, where the totals appear. For
                        // example, page 1 of 3 reads "Les totaux reportés à la page 3".
                        _th1.Text = "Les totaux reportés à la page " + numeroPages + " ";
                        _th1.Width = 1022; _th1.BorderThickness = new Thickness(1, 0, 1, 1); _th1.BorderBrush = Brushes.Green; _th1.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_th1);

                        _cell2.Blocks.Add(_pr4);
                        // Goes in row 32, directly after the 30 data slots, which are always all
                        // filled on a page that is not the last.
                        group.Rows[_nbrrow + 1].Cells.Add(_cell2);
                        // permet d'écrire le texte en pied de page

                        TableCell _c4 = new TableCell();
                        _c4.ColumnSpan = 21;
                        _c4.Padding = new Thickness(0d);
                        Paragraph _pr3 = new Paragraph();
                        _pr3.Padding = new Thickness(0, 2, 5, 0);
                        StackPanel _s2 = new StackPanel();
                        // A blank spacer 992 wide (1022 - 30), placed before the print logo so
                        // that the logo sits toward the right end of the row.
                        _s2.Width = _th1.Width - 30;
                        Image _myImage = new Image();
                        _myImage.Height = 19;
                        _myImage.Width = 65;

                        _myImage.Source = imgLogoImpression.Source;
                        _pr3.Inlines.Add(_s2);
                        _pr3.Inlines.Add(_myImage);
                        _c4.Blocks.Add(_pr3);

                        group.Rows[_nbrrow + 2].Cells.Add(_c4);

                        TableCell _c10 = new TableCell();
                        _c10.ColumnSpan = 21;
                        _c10.Padding = new Thickness(0d);
                        Paragraph _cp10 = new Paragraph();
                        _cp10.Padding = new Thickness(0, 2, 5, 0);
                        // Three empty 320-wide blocks fill row 34 on these pages. The names and
                        // signature headings appear only on the last page.
                        TextBlock _t10_ = new TextBlock(new Run(""));
                        _t10_.Width = 320;
                        _t10_.TextAlignment = TextAlignment.Center;
                        TextBlock _t11_ = new TextBlock(new Run(""));
                        _t11_.Width = 320;
                        _t11_.TextAlignment = TextAlignment.Center;
                        TextBlock _t12_ = new TextBlock(new Run(""));
                        _t12_.Width = 320;
                        _t12_.TextAlignment = TextAlignment.Center;
                        _cp10.Inlines.Add(_t10_);
                        _cp10.Inlines.Add(_t11_);
                        _cp10.Inlines.Add(_t12_);
                        _c10.Blocks.Add(_cp10);
                        group.Rows[_nbrrow + 3].Cells.Add(_c10);
                    }
                    else {
                        // Last-page footer: the same page label, then one total per amount column,
                        // then the logo and signature rows.
                        TableCell _cell2 = new TableCell();
                        _cell2.ColumnSpan = 21;
                        _cell2.Padding = new Thickness(0d);
                        Paragraph _pr4 = new Paragraph();
                        _pr4.Padding = new Thickness(0d);
                        TextBox _th4 = new TextBox();
                        _th4.Text = "Page " + _np + "/" + numeroPages; _th4.VerticalContentAlignment = VerticalAlignment.Center;
                        _th4.Width = _t.Width + _t1.Width; _th4.BorderThickness = new Thickness(1, 0, 0, 1); _th4.BorderBrush = Brushes.Green;
                        _th4.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_th4);
                        TextBox _th1 = new TextBox();
                        _th1.Text = "Totaux :";
                        // "Totaux :" spans the name and department widths (75 + 40 = 115), so the
                        // first total lines up under "Salaire Base".
                        _th1.Width = _t2.Width + _t3.Width; _th1.VerticalContentAlignment = VerticalAlignment.Center;
                        _th1.TextAlignment = TextAlignment.Right; _th1.BorderThickness = new Thickness(0, 0, 0, 1); _th1.BorderBrush = Brushes.Green;
                        _th1.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_th1);

                        // Totals follow the data-line column order exactly, and each takes its
                        // width from the same header box as its data column. Adding or moving a
                        // column means changing the header, the data line and this row together.
                        TextBox _t101 = new TextBox();
                        _value2 = _tSalaireBase.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tSalaireBase.ToString(_value2);
                        _t101.Text = _value1; _t101.Width = _t4.Width; _t101.VerticalContentAlignment = VerticalAlignment.Center;
                        _t101.TextAlignment = TextAlignment.Right; _t101.BorderThickness = new Thickness(1, 0, 0, 1); _t101.BorderBrush = Brushes.Green;
                        _t101.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t101);
                        TextBox _t102 = new TextBox();
                        _value2 = _tPrimeAnciennete.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tPrimeAnciennete.ToString(_value2);
                        _t102.Text = _value1; _t102.Width = _t5.Width; _t102.BorderThickness = new Thickness(1, 0, 0, 1); _t102.BorderBrush = Brushes.Green;
                        _t102.TextAlignment = TextAlignment.Right; _t102.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t102);

                        TextBox _t103 = new TextBox();
                        _value2 = _tTransport.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tTransport.ToString(_value2);
                        _t103.Text = _value1; _t103.Width = _t6.Width; _t103.BorderThickness = new Thickness(1, 0, 0, 1); _t103.BorderBrush = Brushes.Green;
                        _t103.TextAlignment = TextAlignment.Right; _t103.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t103);

                        TextBox _t104 = new TextBox();
                        _value2 = _tResponsabilite.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tResponsabilite.ToString(_value2);
                        _t104.Text = _value1; _t104.Width = _t17.Width; _t104.BorderThickness = new Thickness(1, 0, 0, 1); _t104.BorderBrush = Brushes.Green;
                        _t104.TextAlignment = TextAlignment.Right; _t104.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t104);
                        _t104 = new TextBox();
                        _value2 = _tExpatriation.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tExpatriation.ToString(_value2);
                        _t104.Text = _value1; _t104.Width = _t17.Width; _t104.BorderThickness = new Thickness(1, 0, 0, 1); _t104.BorderBrush = Brushes.Green;
                        _t104.TextAlignment = TextAlignment.Right; _t104.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t104);

                        TextBox _t105 = new TextBox();
                        _value2 = _tLogement.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tLogement.ToString(_value2);
                        _t105.Text = _value1; _t105.Width = _t7.Width; _t105.BorderThickness = new Thickness(1, 0, 0, 1); _t105.BorderBrush = Brushes.Green;
                        _t105.TextAlignment = TextAlignment.Right; _t105.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t105);

                        TextBox _t106 = new TextBox();
                        _value2 = _tAutre1.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tAutre1.ToString(_value2);
                        _t106.Text = _value1; _t106.Width = _t8.Width; _t106.BorderThickness = new Thickness(1, 0, 0, 1); _t106.BorderBrush = Brushes.Green;
                        _t106.TextAlignment = TextAlignment.Right; _t106.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t106);

                        _t106 = new TextBox();
                        _value2 = _tAutre2.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tAutre2.ToString(_value2);
                        _t106.Text = _value1; _t106.Width = _t8.Width; _t106.BorderThickness = new Thickness(1, 0, 0, 1); _t106.BorderBrush = Brushes.Green;
                        _t106.TextAlignment = TextAlignment.Right; _t106.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t106);

                        TextBox _t107 = new TextBox();
                        _value2 = _tRisque.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tRisque.ToString(_value2);
                        _t107.Text = _value1; _t107.Width = _t19.Width; _t107.BorderThickness = new Thickness(1, 0, 0, 1); _t107.BorderBrush = Brushes.Green;
                        _t107.TextAlignment = TextAlignment.Right; _t107.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t107);

                        TextBox _t108 = new TextBox();
                        _value2 = _tPrimeFonction.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tPrimeFonction.ToString(_value2);
                        _t108.Text = _value1; _t108.Width = _t9.Width; _t108.BorderThickness = new Thickness(1, 0, 0, 1); _t108.BorderBrush = Brushes.Green;
                        _t108.TextAlignment = TextAlignment.Right; _t108.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t108);

                        TextBox _t109 = new TextBox();
                        _value2 = _tPrimeNature.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tPrimeNature.ToString(_value2);
                        _t109.Text = _value1; _t109.Width = _t10.Width; _t109.BorderThickness = new Thickness(1, 0, 0, 1); _t109.BorderBrush = Brushes.Green;
                        _t109.TextAlignment = TextAlignment.Right; _t109.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t109);

                        TextBox _t110 = new TextBox();
                        _value2 = _tSalaireBrut.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tSalaireBrut.ToString(_value2);
                        _t110.Text = _value1; _t110.Width = _t11.Width; _t110.BorderThickness = new Thickness(1, 0, 0, 1); _t110.BorderBrush = Brushes.Green;
                        _t110.TextAlignment = TextAlignment.Right; _t110.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t110);

                        TextBox _t111 = new TextBox();
                        _value2 = _tSecuriteSocial1.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tSecuriteSocial1.ToString(_value2);
                        _t111.Text = _value1; _t111.Width = _t12.Width; _t111.BorderThickness = new Thickness(1, 0, 0, 1); _t111.BorderBrush = Brushes.Green;
                        _t111.TextAlignment = TextAlignment.Right; _t111.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t111);
                        TextBox _t112 = new TextBox();
                        _value2 = _tSecuriteSocial2.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tSecuriteSocial2.ToString(_value2);
                        _t112.Text = _value1; _t112.Width = _t12.Width; _t112.BorderThickness = new Thickness(1, 0, 0, 1); _t112.BorderBrush = Brushes.Green;
                        _t112.TextAlignment = TextAlignment.Right; _t112.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t112);

                        TextBox _t113 = new TextBox();
                        _value2 = _tBaseImpotNetAyantDroit.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tBaseImpotNetAyantDroit.ToString(_value2);
                        _t113.Text = _value1; _t113.Width = _t13.Width; _t113.BorderThickness = new Thickness(1, 0, 0, 1); _t113.BorderBrush = Brushes.Green;
                        _t113.TextAlignment = TextAlignment.Right; _t113.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t113);

                        TextBox _t114 = new TextBox();
                        _value2 = _tImpot.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tImpot.ToString(_value2);
                        _t114.Text = _value1; _t114.Width = _t14.Width; _t114.BorderThickness = new Thickness(1, 0, 0, 1); _t114.BorderBrush = Brushes.Green;
                        _t114.TextAlignment = TextAlignment.Right; _t114.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t114);

                        TextBox _t115 = new TextBox();
                        _value2 = _tRetAvance.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tRetAvance.ToString(_value2);
                        _t115.Text = _value1; _t115.Width = _t15.Width; _t115.BorderThickness = new Thickness(1, 0, 0, 1); _t115.BorderBrush = Brushes.Green;
                        _t115.TextAlignment = TextAlignment.Right; _t115.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t115);

                        TextBox _t116 = new TextBox();
                        _value2 = _tAutreRet.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tAutreRet.ToString(_value2);
                        _t116.Text = _value1; _t116.Width = _t16.Width; _t116.BorderThickness = new Thickness(1, 0, 0, 1); _t116.BorderBrush = Brushes.Green;
                        _t116.TextAlignment = TextAlignment.Right; _t116.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t116);

                        TextBox _t117 = new TextBox();
                        _value2 = _tNetApayer.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tNetApayer.ToString(_value2);
                        _t117.Text = _value1; _t117.Width = _t20.Width; _t117.BorderThickness = new Thickness(1, 0, 0, 1); _t117.BorderBrush = Brushes.Green;
                        _t117.TextAlignment = TextAlignment.Right; _t117.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t117);

                        TextBox _t20_ = new TextBox();
                        _value2 = _tRP1.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tRP1.ToString(_value2);
                        _t20_.Text = _value1; _t20_.Width = _t21.Width; _t20_.BorderThickness = new Thickness(1, 0, 0, 1); _t20_.BorderBrush = Brushes.Green;
                        _t20_.TextAlignment = TextAlignment.Right; _t20_.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t20_);

                        TextBox _t21_ = new TextBox();
                        _value2 = _tRP3.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tRP3.ToString(_value2);
                        _t21_.Text = _value1; _t21_.Width = _t22.Width; _t21_.BorderThickness = new Thickness(1, 0, 0, 1); _t21_.BorderBrush = Brushes.Green;
                        _t21_.TextAlignment = TextAlignment.Right; _t21_.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t21_);

                        TextBox _t19_ = new TextBox();
                        _value2 = _tCoutTotal.ToString();
                        _value2 = format(_value2, PDecimal);
                        _value1 = _tCoutTotal.ToString(_value2);
                        // The last total box closes the row with a right border, matching the
                        // "Coût total" heading and data boxes.
                        _t19_.Text = _value1; _t19_.Width = _t23.Width; _t19_.BorderThickness = new Thickness(1, 0, 1, 1); _t19_.BorderBrush = Brushes.Green;
                        _t19_.TextAlignment = TextAlignment.Right; _t19_.Background = Brushes.LightGreen;
                        _pr4.Inlines.Add(_t19_);

                        _cell2.Blocks.Add(_pr4);
                        // Row 32 again, so on the last page the totals come right after the 30
                        // slots, even when some of them are empty.
                        group.Rows[_nbrrow + 1].Cells.Add(_cell2);

                        // permet d'écrire le texte en pied de page

                        TableCell _c4 = new TableCell();
                        _c4.ColumnSpan = 21;
                        _c4.Padding = new Thickness(0d);
                        Paragraph _pr3 = new Paragraph();
                        _pr3.Padding = new Thickness(0, 2, 5, 0);
                        StackPanel _s2 = new StackPanel();
                        // The spacer here is a fixed 1000 wide, against 992 on the other pages,
                        // which moves the print logo a little further right on the last page.
                        _s2.Width = 1000;
                        Image _myImage = new Image();
                        _myImage.Height = 19;
                        _myImage.Width = 65;

                        _myImage.Source = imgLogoImpression.Source;
                        _pr3.Inlines.Add(_s2);
                        _pr3.Inlines.Add(_myImage);
                        _c4.Blocks.Add(_pr3);

                        group.Rows[_nbrrow + 2].Cells.Add(_c4);

                        TableCell _c10 = new TableCell();
                        _c10.ColumnSpan = 21;
                        _c10.Padding = new Thickness(0d);
                        Paragraph _cp10 = new Paragraph();
                        _cp10.Padding = new Thickness(0, 2, 5, 0);
                        // Three 340-wide wrap panels, each holding up to two 170-wide signature
                        // blocks: preparation with RH check, finance check with RH visa, and
                        // finance visa with approval. A false flag leaves its block out, and the
                        // next block in the same panel moves into its place.
                        WrapPanel _wp1 = new WrapPanel();
                        _wp1.Width = 340;
                        StackPanel _sp1 = new StackPanel();
                        _sp1.Width = 170;
                        if (isPrep) {
                            TextBlock _t10_ = new TextBlock(new Run("PREPARE PAR :"));
                            _t10_.TextAlignment = TextAlignment.Center;
                            TextBlock _t11_ = new TextBlock(new Run(_nomPrpa));
                            _t11_.TextAlignment = TextAlignment.Center;
                            _t11_.Foreground = Brushes.Gray;
                            _sp1.Children.Add(_t10_);
                            _sp1.Children.Add(_t11_);
                            _wp1.Children.Add(_sp1);
                        }
                        // A fresh StackPanel for each block, so the one already placed in _wp1 is
                        // not filled a second time.
                        _sp1 = new StackPanel();
                        _sp1.Width = 170;
                        if (isVrRH) {
                            TextBlock _t10_ = new TextBlock(new Run("RH >> VERIFIE PAR :"));
                            _t10_.TextAlignment = TextAlignment.Center;
                            // The RH check block shows _stPrpa, and the finance check block
                            // further down shows _stApv2, where the other blocks show _nom*
                            // fields.
                            TextBlock _t11_ = new TextBlock(new Run(_stPrpa));
                            _t11_.TextAlignment = TextAlignment.Center;
                            _t11_.Foreground = Brushes.Gray;
                            _sp1.Children.Add(_t10_);
                            _sp1.Children.Add(_t11_);
                            _wp1.Children.Add(_sp1);
                        }

                        WrapPanel _wp2 = new WrapPanel();
                        _wp2.Width = 340;
                        StackPanel _sp2 = new StackPanel();
                        _sp2.Width = 170;
                        if (isVrFN) {
                            TextBlock _t10_ = new TextBlock(new Run("FINANCE >> VERIFIE PAR :"));
                            _t10_.TextAlignment = TextAlignment.Center;
                            TextBlock _t11_ = new TextBlock(new Run(_stApv2));
                            _t11_.TextAlignment = TextAlignment.Center;
                            _t11_.Foreground = Brushes.Gray;
                            _sp2.Children.Add(_t10_);
                            _sp2.Children.Add(_t11_);
                            _wp2.Children.Add(_sp2);
                        }
                        _sp2 = new StackPanel();
                        _sp2.Width = 170;
                        if (isVsRH) {
                            TextBlock _t10_ = new TextBlock(new Run("RH >> VISE PAR :"));
                            _t10_.TextAlignment = TextAlignment.Center;
                            // Name and status are joined with " | " when the status is not empty.
                            // For example, a _nomRevu of "X" with a _stRevu of "Y" gives "X | Y",
                            // while an empty status shows the name alone.
                            string nomRH = string.IsNullOrEmpty(_stRevu) ? _nomRevu : _nomRevu + " | " + _stRevu;
                            TextBlock _t11_ = new TextBlock(new Run(nomRH));
                            _t11_.TextAlignment = TextAlignment.Center;
                            _t11_.Foreground = Brushes.Gray;
                            _sp2.Children.Add(_t10_);
                            _sp2.Children.Add(_t11_);
                            _wp2.Children.Add(_sp2);
                        }

                        WrapPanel _wp3 = new WrapPanel();
                        _wp3.Width = 340;
                        StackPanel _sp3 = new StackPanel();
                        _sp3.Width = 170;
                        if (isVsFN) {
                            TextBlock _t10_ = new TextBlock(new Run("FINANCE >> VISE PAR :"));
                            _t10_.TextAlignment = TextAlignment.Center;
                            TextBlock _t11_ = new TextBlock(new Run(_nomApv2));
                            _t11_.TextAlignment = TextAlignment.Center;
                            _t11_.Foreground = Brushes.Gray;
                            _sp3.Children.Add(_t10_);
                            _sp3.Children.Add(_t11_);
                            _wp3.Children.Add(_sp3);
                        }
                        _sp3 = new StackPanel();
                        _sp3.Width = 170;
                        if (isAprv) {
                            TextBlock _t10_ = new TextBlock(new Run("APPROUVE PAR :"));
                            _t10_.TextAlignment = TextAlignment.Center;
                            // The approval block joins _nomApv1 and _stApv1 the same way as the RH
                            // visa.
                            string nomApp = string.IsNullOrEmpty(_stApv1) ? _nomApv1 : _nomApv1 + " | " + _stApv1;
                            TextBlock _t11_ = new TextBlock(new Run(nomApp));
                            _t11_.TextAlignment = TextAlignment.Center;
                            _t11_.Foreground = Brushes.Gray;
                            _sp3.Children.Add(_t10_);
                            _sp3.Children.Add(_t11_);
                            _wp3.Children.Add(_sp3);
                        }

                        _cp10.Inlines.Add(_wp1);
                        _cp10.Inlines.Add(_wp2);
                        _cp10.Inlines.Add(_wp3);
                        _c10.Blocks.Add(_cp10);
                        group.Rows[_nbrrow + 3].Cells.Add(_c10);
                    }
                    // Moves to the next page number, which the next pass compares with numeroPages
                    // to choose its footer.
                    _np++;

                }
            }
            catch (Exception _ex) {
                // The exception text is shown first, followed directly by the printer hint, under
                // the title "Salaire+ : Impression". After the box closes, the method still
                // returns the document.
                MessageBox.Show(_ex.Message
                    + "Erreur d'impression, vérifier que votre imprimante et bien en marche", "Salaire+ : Impression",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The document is returned in every case. It is empty when no row matched, and partial
            // when an exception stopped the build after some pages were added.
            return flowDoc;
        }

    }
}
