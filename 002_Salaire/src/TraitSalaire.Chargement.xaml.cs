/*
 * Loads everything one pay screen needs for an employee and a pay period from an OLE DB database
 * into the shared dataset dsTrait, then turns those tables into window state. ChargerTraitSalaire
 * opens Conn once and fills about twenty named tables in a fixed sequence, then closes it. It then
 * works out the licence state, the company and payroll settings, and the leave and absence counts.
 * Last, it either shows an existing salary record in update mode "U" or computes a new one in
 * insert mode "I". The _isfarko flag limits the settings parse and the panel bindings to the first
 * call that has an employee, and later calls reuse the cached fields; BorneJourPaie gives the
 * pay-day bounds used when counting absences.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.OleDb;
using System.Windows.Threading;
using System.Windows.Markup;
using System.Windows.Interop;
using System.Data.SqlClient;
using System.Timers;
using System.Xml.Serialization;

namespace Salaire_
{
    /// <summary>
    /// Interaction logic for TraitSalaire.xaml
    /// </summary>
    public partial class TraitSalaire : Window
    {
        /// <summary>
        /// Builds the period code, refills dsTrait and sets up the form for one employee. An empty
        /// or null _codeEmp skips the employee-only steps: configuration parsing, leave error
        /// messages and the insert path. The method returns nothing, so callers learn of a failure
        /// only through the message boxes.
        /// </summary>
        public void ChargerTraitSalaire(string _codeEmp) // _codeEmp = id si controle null
        {
            try
            {
                // With no override code in _coperiBis, the code is built from laDate_periode and
                // the month is padded to two digits, so month 3 gives "03" and the code reads
                // year-03. A non-empty _codPlus replaces the dash and month, and its own text is
                // appended to the year.
                if (string.IsNullOrEmpty(_coperiBis))
                {
                    var i = laDate_periode.Month.ToString(); i = (i.Length == 1) ? "0" + i : i;
                    _codePerio = (String.IsNullOrEmpty(_codPlus)) ? laDate_periode.Year + "-" + i : laDate_periode.Year + _codPlus;
                }
                else
                {
                    _codePerio = _coperiBis;
                }
                lbCodePeriode.Content = _codePerio;
                string strSelect;
                string strConfig;
                string strAEncod;
                string strParam;
                string strCarriere;
                string strTxImpot;
                string Params;
                string TabParms;
                string mesPlannings;
                // The year is wrapped in single quotes because it is concatenated into the
                // tb_Config_GRH filter as a text literal, not passed as a parameter.
                string _Annee = "'" + laDate_periode.Year + "'";
                string mesCatoutis;
                string mesNomens;
                // Null ids become empty strings so every positional parameter below gets a value;
                // an empty id simply matches no employee rows.
                string _empParam = _codeEmp ?? "";
                string _perioParam = _codePerio ?? "";

                // OLE DB ignores parameter names and binds "?" placeholders by position. The
                // AddWithValue calls for each command must therefore follow the order of the
                // question marks in its text.
                strSelect = "select * from tb_Emp where NumIdent = ?";
                strParam = "select * from tb_Param; ";
                Params = "select * from tb_Config_GRH where Exercice =" + _Annee;
                strConfig = "select * from tb_Traitment where CodeEmp = ? order by NumControle;";
                strTxImpot = "select * from tb_TauxImpot; ";
                TabParms = "select * from _P; ";
                // The cut-off date is spliced in as a #month/day/year# literal, the order Access
                // SQL reads. Only planning rows dated on or before the period date are loaded; the
                // employee id is the only parameter.
                mesPlannings = "select * from tb_Planning where CodeEmp = ? and theDate <= #" + laDate_periode.Month + "/" + laDate_periode.Day + "/" + laDate_periode.Year + "#;";
                // This query and the t_Rapart_ccout query both take the employee id first and the
                // period code second, matching the two AddWithValue calls made for each.
                strCarriere = "select * from tb_CarriereEmp where NumIdent = ? and CodePeriode = ?;";
                strAEncod = "select * from t_Rapart_ccout where NumIdent = ? and Periode = ? and Encoder = true;";
                mesCatoutis = "select * from t_ccout where NumIdent = ? order by Pourcentage desc;";
                mesNomens = "select * from tb_Nomenclature; ";
                // One connection stays open for every Fill below. DataAdapter.Fill leaves an
                // already open connection open, so the connection is closed explicitly after the
                // last query or in the outer catch.
                Conn.ConnectionString = StrConn;
                Conn.Open();
                // Clear empties the rows of every table in dsTrait but keeps the tables, so each
                // Fill into the same name starts empty instead of appending to the previous
                // employee's rows.
                dsTrait.Clear();
                MyAdapter.SelectCommand = new OleDbCommand(strSelect, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                // Each Fill stores its rows under a fixed table name and the matching field is set
                // to that DataTable right after. Because an existing table of that name is
                // refilled, the fields keep pointing at the same objects across reloads.
                MyAdapter.Fill(dsTrait, "tb_Employe");
                monEmp = dsTrait.Tables["tb_Employe"];
                MyAdapter.SelectCommand = new OleDbCommand(mesPlannings, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.Fill(dsTrait, "tb_Planning");
                mesPlannig = dsTrait.Tables["tb_Planning"];
                // The queries without "?" (_P, tb_Param, tb_Config_GRH, tb_TauxImpot,
                // tb_Nomenclature and the two parameter lists below) are not filtered by employee.
                MyAdapter.SelectCommand = new OleDbCommand(TabParms, Conn);
                MyAdapter.Fill(dsTrait, "tb_P");
                mesP = dsTrait.Tables["tb_P"];
                
                MyAdapter.SelectCommand = new OleDbCommand(strParam, Conn);
                MyAdapter.Fill(dsTrait, "tb_Param");
                mesParam = dsTrait.Tables["tb_Param"];
                MyAdapter.SelectCommand = new OleDbCommand(strCarriere, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _perioParam);
                MyAdapter.Fill(dsTrait, "tb_Cr");
                carrierEmp = dsTrait.Tables["tb_Cr"];
                MyAdapter.SelectCommand = new OleDbCommand(strAEncod, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _perioParam);
                MyAdapter.Fill(dsTrait, "tb_Encod");
                mesEncod = dsTrait.Tables["tb_Encod"];
                MyAdapter.SelectCommand = new OleDbCommand(Params, Conn);
                MyAdapter.Fill(dsTrait, "tb_Config");
                mesConfig = dsTrait.Tables["tb_Config"];
                MyAdapter.SelectCommand = new OleDbCommand(strConfig, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.Fill(dsTrait, "tb_Trait");
                mesTrait = dsTrait.Tables["tb_Trait"];
                MyAdapter.SelectCommand = new OleDbCommand(strTxImpot, Conn);
                MyAdapter.Fill(dsTrait, "tb_Taux");
                mesTauxImp = dsTrait.Tables["tb_Taux"];
                MyAdapter.SelectCommand = new OleDbCommand(mesCatoutis, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.Fill(dsTrait, "tb_Ccout");
                mesCcout = dsTrait.Tables["tb_Ccout"];
                MyAdapter.SelectCommand = new OleDbCommand(mesNomens, Conn);
                MyAdapter.Fill(dsTrait, "tb_mesNom");
                mesNom = dsTrait.Tables["tb_mesNom"];
                // strEnfant is reused as the query text for each remaining table. Each new
                // OleDbCommand starts with its own empty parameter list, so no value carries over
                // from one query to the next.
                var strEnfant = "select * from tb_Enfant where NumIdent = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(strEnfant, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.Fill(dsTrait, "tb_mesEnfant");
                mesEnfant = dsTrait.Tables["tb_mesEnfant"];
                strEnfant = "select * from tb_autreIndemEmp where NumIdent = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(strEnfant, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.Fill(dsTrait, "tb_mesAutIndEmp");
                mesAutIndEmp = dsTrait.Tables["tb_mesAutIndEmp"];
                strEnfant = "select * from tb_autreRetenuEmp where NumIdent = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(strEnfant, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.Fill(dsTrait, "tb_mesAutRetEmp");
                mesAutRetEmp = dsTrait.Tables["tb_mesAutRetEmp"];
                strEnfant = "select * from tb_DateFinRetenue where NumIdent = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(strEnfant, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.Fill(dsTrait, "tb_mesDateFin");
                mesDateFin = dsTrait.Tables["tb_mesDateFin"];
                strEnfant = "select * from tb_autreIndemParam order by NomVariable;";
                MyAdapter.SelectCommand = new OleDbCommand(strEnfant, Conn);
                MyAdapter.Fill(dsTrait, "tb_mesVarInd");
                mesVarInd = dsTrait.Tables["tb_mesVarInd"];
                // The retention parameters are grouped by isVariable first, then sorted by
                // NomVariable within each group.
                strEnfant = "select * from tb_autreRetenuParam order by isVariable, NomVariable;";
                MyAdapter.SelectCommand = new OleDbCommand(strEnfant, Conn);
                MyAdapter.Fill(dsTrait, "tb_mesVarRet");
                mesVarRet = dsTrait.Tables["tb_mesVarRet"];
                strEnfant = "select * from tb_autreIndemTrait where CodeEmp = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(strEnfant, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.Fill(dsTrait, "tb_mesAutIndTrt");
                mesAutIndTrt = dsTrait.Tables["tb_mesAutIndTrt"];
                strEnfant = "select * from tb_autreRetenuTrait where CodeEmp = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(strEnfant, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _empParam);
                MyAdapter.Fill(dsTrait, "tb_mesAutRetTrt");
                mesAutRetTrt = dsTrait.Tables["tb_mesAutRetTrt"];
                // These two calls run once every table above has been filled and while Conn is
                // still open.
                RecupAvtgAuto(_codeEmp);
                CreateAutres();
                // Only the empty-id load refreshes the variable-advantage list. Date() is the
                // database's current date, so rows with an exit date of today or later, or with no
                // exit date, are kept. The inner try shows its own message and lets the load
                // continue.
                if (string.IsNullOrEmpty(_codeEmp)) // indemnité non calculées
                {
                    try
                    {
                        // dsAvtg is cleared for the same reason as dsTrait: without it, Fill would
                        // append to the last run's rows.
                        dsAvtg.Clear();
                        MyAdapter.SelectCommand = new OleDbCommand("select * from tb_VariableData where isUsedfor=true and (DateSortieEmp >= Date() or DateSortieEmp is null) order by isUsedfor asc;", Conn);
                        MyAdapter.Fill(dsAvtg, "tb_Avtgvar");
                        varsGlobe.mesAvtgVar = dsAvtg.Tables["tb_Avtgvar"];
                    }
                    catch (Exception d)
                    { MessageBox.Show(d.Message); }
                }
                // All database reads end here; everything below works on the in-memory tables.
                Conn.Close();
                // _iterEcheance is the number of rows in _P. More than 12 rows drops _larechage to
                // 0, which both raises the reload alert further down and blocks the insert branch.
                _iterEcheance = (from _mP in mesP.AsEnumerable() select _mP).Count();
                _larechage = (_iterEcheance > 12) ? 0 : _larechage;
                // A licence name beginning with "Licence an" turns the annual flag on, and the OR
                // keeps it on once it has been set.
                _isAnnuelle = _NomLicence.StartsWith("Licence an") || _isAnnuelle;
                // In annual mode _Pasdedans starts true and becomes false only when some _P row
                // has this exact period code. Outside annual mode it is always false.
                if (_isAnnuelle)
                {
                    _Pasdedans = true;
                    foreach (var _mP in mesP.AsEnumerable())
                    {
                        if (_mP["CodePeriode"].ToString() == _codePerio)
                        {
                            _Pasdedans = false; break;
                        }
                    }
                }
                else
                {
                    _Pasdedans = false;
                }
                // Company details are copied by column position from tb_Param, so the column order
                // of that table matters. With several rows the last one wins, and an empty logo
                // column keeps the current _chLogo.
                if (_isfarko)
                {
                    foreach (var mesPara in mesParam.AsEnumerable())
                    {
                        _chLogo = (mesPara[2].ToString() != "") ? mesPara[2].ToString() : _chLogo;
                        _nomS = mesPara[0].ToString();
                        _raisonS = mesPara[1].ToString();
                        _AdressS = mesPara[3].ToString();
                        _Boite = mesPara[4].ToString();
                        // _Boite joins columns 4, 5 and 6 in the form "col4 col5 - col6".
                        _Boite = _Boite + " " + mesPara[5].ToString();
                        _Boite = _Boite + " - " + mesPara[6].ToString();
                        _TelS = mesPara[7].ToString();
                        // The fax part is appended only when column 9 is not empty, which gives
                        // "tel, Fax : fax".
                        _TelS = (mesPara[9].ToString() != "") ? _TelS + ", Fax : " + mesPara[9].ToString() : _TelS;
                        _rccm = mesPara[13].ToString();
                        _nif = mesPara[14].ToString();
                        _numSecu = mesPara[16].ToString();
                        // choix du fonctionnaire signataire
                        _whoSigne = mesPara["SignPreparePar"].ToString();
                        // ToUpper makes the check case-insensitive. A SignPreparePar value
                        // containing "rh" in any case selects the RevuPar name, status and
                        // signature; any other value selects the AprouvPar1 set.
                        _nomApv1 = (_whoSigne.ToUpper().Contains("RH")) ? mesPara["RevuPar"].ToString() : mesPara["AprouvPar1"].ToString();
                        _stApv1 = (_whoSigne.ToUpper().Contains("RH")) ? mesPara["StRevuPar"].ToString() : mesPara["StAprouvPar1"].ToString();
                        _sgnApv1 = (_whoSigne.ToUpper().Contains("RH")) ? mesPara["SignRevuPar"].ToString() : mesPara["SignAprouvPar1"].ToString();
                        // _tailSign changes only when LogoPays passes IsNumeric; otherwise the
                        // previous size stays.
                        _tailSign = IsNumeric(mesPara["LogoPays"].ToString()) ? double.Parse(mesPara["LogoPays"].ToString()) : _tailSign;
                    }
                }
                // With an employee id, the first call parses the year's configuration and binds
                // the panels. Each later call skips to copying the cached names and flags into the
                // edit boxes.
                if (!string.IsNullOrEmpty(_codeEmp))
                {
                    if (_isfarko)
                    {
                        // Clearing _isfarko also stops the company block above from running on
                        // later calls. An empty-id call leaves the flag set, so those values are
                        // read again on the next call.
                        _isfarko = false;// pour éviter le rechargement des parametres à chaque changement demployé
                        // The bindings are set only once. Because the tables are refilled in
                        // place, the panels follow each new employee without being rebound.
                        wpBoby.DataContext = mesConfig;
                        wpInfoPerso.DataContext = monEmp;
                        wrapPanel1HS.DataContext = monEmp;
                        wpAssurance.DataContext = mesNom;
                        wpFooter.DataContext = mesTrait;
                        wpobservation.DataContext = mesTrait;
                        // mesConfig holds only rows for the period's year (Exercice); with several
                        // rows the last one's values stay.
                        foreach (var _mC in mesConfig.AsEnumerable())
                        {
                            _lePays = _mC["Pays"].ToString(); 
                            _CompteSB = _mC["CompteSB"].ToString();
                            _ComptePrime = _mC["ComptePrime"].ToString();
                            _CompteIndem = _mC["CompteIndem"].ToString();
                            _CompteHeure = _mC["CompteHeure"].ToString();
                            _CompteAutreAvan = _mC["CompteAutreAvan"].ToString();
                            _CompteAvance = _mC["CompteAvance"].ToString();
                            _CompteSecu = _mC["CompteSecu"].ToString();
                            _CompteImpot = _mC["CompteImpot"].ToString();
                                                     
                            _NomSB = _mC["NomSB"].ToString();

                            _NomPrime = _mC["NomPrime"].ToString();
                            _NomIndemL = _mC["NomIndemL"].ToString();
                            _NomIndemT = _mC["NomIndemT"].ToString();
                            _NomIndemR = _mC["NomIndemR"].ToString();
                            _NomIndemI = _mC["NomIndemI"].ToString();
                            _NomIndemE = _mC["NomIndemE"].ToString();
                            _NomIndemA = _mC["NomIndemA"].ToString();
                            _NomIndemU = _mC["NomIndemU"].ToString();
                            _NomIndem3 = _mC["NomIndem3"].ToString();
                            _NomIndem4 = _mC["NomIndem4"].ToString();
                            _NomHeureSup1 = _mC["NomHeureSup1"].ToString();
                            _NomHeureSup2 = _mC["NomHeureSup2"].ToString();
                            _NomHeureSup3 = _mC["NomHeureSup3"].ToString();
                            _NomHeureSup4 = _mC["NomHeureSup4"].ToString();
                            _NomAutreAvan1 = _mC["NomAutreAvan1"].ToString();
                            _NomAutreAvan2 = _mC["NomAutreAvan2"].ToString();
                            _NomAutreAvan3 = _mC["NomAutreAvan3"].ToString();
                            _NomAvance = _mC["NomAvance"].ToString();
                            _NomAutreRetenu1 = _mC["NomAutreRetenu1"].ToString();
                            _NomAutreRetenu2 = _mC["NomAutreRetenu2"].ToString();
                            _NomAutreRetenu3 = _mC["NomAutreRetenu3"].ToString();                          
                            _NomCotiz = _mC["NomCotiz"].ToString();
                            _NomImpo = _mC["NomImpo"].ToString();
                            _NomCotiz2 = _mC["NomCotiz2"].ToString();
                            _NomCotiz3 = _mC["NomCotiz3"].ToString();
                            _NomCotiz4 = _mC["NomCotiz4"].ToString();
                            _NomImpo2 = _mC["NomImpo2"].ToString();
                            _NomImpo3 = _mC["NomImpo3"].ToString();
                                                     
                            // Each flag goes through ToString and bool.Parse, so an empty or
                            // non-boolean cell throws. The exception lands in the outer catch,
                            // which ends the load with the database error box.
                            _isPrimeAnc = bool.Parse(_mC["isPrimeAnc"].ToString());
                            // A rate of zero or below falls back to 100: 0 gives 100, and 50 stays
                            // 50. A non-integer value throws, like the flags above.
                            _TauxMajoration = int.Parse(_mC["TauxMajoration"].ToString()); // toujours créer le champs dans les tb_config
                            _TauxMajoration = (_TauxMajoration > 0)?_TauxMajoration:100;
                            _isImpPrime = bool.Parse(_mC["isImpPrime"].ToString());
                            _isImpIdemL = bool.Parse(_mC["isImpIdemL"].ToString());
                            _isImpIdemT = bool.Parse(_mC["isImpIdemT"].ToString());
                            _isImpIdemR = bool.Parse(_mC["isImpIdemR"].ToString());
                            _isImpIdemI = bool.Parse(_mC["isImpIdemI"].ToString());
                            _isImpIdemE = bool.Parse(_mC["isImpIdemE"].ToString());
                            _isImpIdemA = bool.Parse(_mC["isImpIdemA"].ToString());
                            _isImpIdemU = bool.Parse(_mC["isImpIdemU"].ToString());
                            _isImpIdem3 = bool.Parse(_mC["isImpIdem3"].ToString());
                            _isImpIdem4 = bool.Parse(_mC["isImpIdem4"].ToString());
                            _isImpHeureSup = bool.Parse(_mC["isImpHeureSup"].ToString());
                            _isImpAvan1 = bool.Parse(_mC["isImpAvan1"].ToString());
                            _isImpAvan2 = bool.Parse(_mC["isImpAvan2"].ToString());
                            _isImpAvan3 = bool.Parse(_mC["isImpAvan3"].ToString());
                            _isCtzPrime = bool.Parse(_mC["isCtzPrime"].ToString());
                            _isCtzIdemL = bool.Parse(_mC["isCtzIdemL"].ToString());
                            _isCtzIdemT = bool.Parse(_mC["isCtzIdemT"].ToString());
                            _isCtzIdemR = bool.Parse(_mC["isCtzIdemR"].ToString());
                            _isCtzIdemI = bool.Parse(_mC["isCtzIdemI"].ToString());
                            _isCtzIdemE = bool.Parse(_mC["isCtzIdemE"].ToString());
                            _isCtzIdemA = bool.Parse(_mC["isCtzIdemA"].ToString());
                            _isCtzIdemU = bool.Parse(_mC["isCtzIdemU"].ToString());
                            _isCtzIdem3 = bool.Parse(_mC["isCtzIdem3"].ToString());
                            _isCtzIdem4 = bool.Parse(_mC["isCtzIdem4"].ToString());
                            _isCtzHeureSup = bool.Parse(_mC["isCtzHeureSup"].ToString());
                            _isCtzAvan1 = bool.Parse(_mC["isCtzAvan1"].ToString());
                            _isCtzAvan2 = bool.Parse(_mC["isCtzAvan2"].ToString());
                            _isCtzAvan3 = bool.Parse(_mC["isCtzAvan3"].ToString());
                            // The point in each stored rate is turned into a comma before
                            // float.Parse, so "3.5" reaches the parser as "3,5". The _tCtz copies
                            // keep the configured rates next to the working ones.
                            _tauxCotizEmp = float.Parse(_mC["TauxCotizSal"].ToString().Replace(".", ","));
                            _tauxCotizPat = float.Parse(_mC["TauxCotizPat"].ToString().Replace(".", ","));
                            _tCtz1E = _tauxCotizEmp;
                            _tCtz1P = _tauxCotizPat;
                            // _indiceCtz is a scratch string reused for all four ceilings. Each
                            // time, an empty value becomes "0", so an unset ceiling parses as 0,
                            // and "1500.5" is parsed as "1500,5".
                            _indiceCtz = _mC["MonantCotizMax"].ToString().Replace(".", ",");

                            _isIndiceCtz1 = bool.Parse(_mC["isIndiceCtz1"].ToString());
                            _indiceCtz = string.IsNullOrEmpty(_indiceCtz) ? "0" : _indiceCtz;
                            _plafonCotiz1Bis = float.Parse(_indiceCtz);
                            isDeducCtz1 = bool.Parse(_mC["isCotiz1Deduc"].ToString());

                            _tauxCotizEmp2 = float.Parse(_mC["TauxCotizSal2"].ToString().Replace(".", ","));
                            _tauxCotizPat2 = float.Parse(_mC["TauxCotizPat2"].ToString().Replace(".", ","));
                            _tCtz2E = _tauxCotizEmp2;
                            _tCtz2P = _tauxCotizPat2;
                            _indiceCtz = _mC["MonantCotizMax2"].ToString().Replace(".", ",");

                            _isIndiceCtz2 = bool.Parse(_mC["isIndiceCtz2"].ToString());
                            _indiceCtz = string.IsNullOrEmpty(_indiceCtz) ? "0" : _indiceCtz;
                            _plafonCotiz2Bis = float.Parse(_indiceCtz);
                            isDeducCtz2 = bool.Parse(_mC["isCotiz2Deduc"].ToString());

                            _tauxCotizEmp3 = float.Parse(_mC["TauxCotizSal3"].ToString().Replace(".", ","));
                            _tauxCotizPat3 = float.Parse(_mC["TauxCotizPat3"].ToString().Replace(".", ","));
                            _tCtz3E = _tauxCotizEmp3;
                            _tCtz3P = _tauxCotizPat3;
                            _indiceCtz = _mC["MonantCotizMax3"].ToString().Replace(".", ",");

                            _isIndiceCtz3 = bool.Parse(_mC["isIndiceCtz3"].ToString());
                            _indiceCtz = string.IsNullOrEmpty(_indiceCtz) ? "0" : _indiceCtz;
                            _plafonCotiz3Bis = float.Parse(_indiceCtz);
                            isDeducCtz3 = bool.Parse(_mC["isCotiz3Deduc"].ToString());
                            // Unlike the first three contributions, an empty fourth rate yields 0
                            // instead of throwing.
                            _tauxCotizEmp4 = string.IsNullOrEmpty(_mC["TauxCotizSal4"].ToString()) ? 0f : float.Parse(_mC["TauxCotizSal4"].ToString().Replace(".", ","));
                            _tauxCotizPat4 = string.IsNullOrEmpty(_mC["TauxCotizPat4"].ToString()) ? 0f : float.Parse(_mC["TauxCotizPat4"].ToString().Replace(".", ","));
                            _tCtz4E = _tauxCotizEmp4;
                            _tCtz4P = _tauxCotizPat4;
                            _indiceCtz = _mC["MonantCotizMax4"].ToString().Replace(".", ",");

                            _isIndiceCtz4 = bool.Parse(_mC["isIndiceCtz4"].ToString());
                            _indiceCtz = string.IsNullOrEmpty(_indiceCtz)?"0":_indiceCtz;
                            _plafonCotiz4Bis = float.Parse(_indiceCtz);
                            isDeducCtz4 = bool.Parse(_mC["isCotiz4Deduc"].ToString());

                            _isImprAuto = bool.Parse(_mC["isImprAuto"].ToString());
                            PDecimal = int.Parse(_mC["PDecimal"].ToString());
                            // PDecimal picks a format suffix: 0 gives "", 1 gives ".0", 2 gives
                            // ".00", and any other value, such as 3 or 5, gives ".000".
                            _PDecimal = PDecimal == 0 ? "" : PDecimal == 1 ? ".0" : PDecimal == 2 ? ".00" : ".000";
                            _convention = _mC["Convention"].ToString();
                            // An empty Convention falls back to the default bulletin notice.
                            _convention = string.IsNullOrEmpty(_convention) ? "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits." : _convention;
                            // An empty Autre3 keeps the current _jourPaie, which BorneJourPaie
                            // uses for the absence window below.
                            _jourPaie = (string.IsNullOrEmpty(_mC["Autre3"].ToString())) ? _jourPaie : int.Parse(_mC["Autre3"].ToString());
                            // These three fields are read under a catch that ignores errors. A
                            // missing column or a bad boolean leaves the fields after the failing
                            // step unchanged. An empty isAbsOnNet means false, and an empty
                            // isProrata means true.
                            try
                            {
                                _jourToWork = _mC["JourToWork"].ToString();
                                _isAbsOnNet = !string.IsNullOrEmpty(_mC["isAbsOnNet"].ToString()) && bool.Parse(_mC["isAbsOnNet"].ToString());
                                _isProrata = string.IsNullOrEmpty(_mC["isProrata"].ToString()) || bool.Parse(_mC["isProrata"].ToString());
                            }
                            catch (Exception)
                            {
                            }
                            // Spaces and unit words are stripped so only the number remains: " 22
                            // Jrs" becomes "22jrs" and then "22". Lower-casing comes before the
                            // unit removal, so the unit words match in any case.
                            _jourToWork = _jourToWork.Replace(" ", "");
                            _jourToWork = _jourToWork.ToLower().Replace("hrs", "").Replace("jrs", "").Replace("heures", "").Replace("jours", "");
                        }
                        // The insurance label comes from the last tb_Nomenclature row; an empty
                        // value becomes "Assurance".
                        foreach (var _mN in mesNom.AsEnumerable())
                        {
                            _NomAssurance = _mN["AffAssurance"].ToString();
                            _NomAssurance = (!string.IsNullOrEmpty(_NomAssurance)) ? _NomAssurance : "Assurance";
                        }
                    }
                    else
                    {
                        // On later calls the values cached by the first call are copied into the
                        // edit boxes.
                        tbCompteSB.Text = _CompteSB;
                        tbComptePrime.Text = _ComptePrime;
                        tbCompteIndem.Text = _CompteIndem;
                        tbCompteHeure.Text = _CompteHeure;
                        tbCompteAutreAvan.Text = _CompteAutreAvan;
                        tbCompteAvance.Text = _CompteAvance;
                        tbCompteSecu.Text = _CompteSecu;
                        tbCompteImpot.Text = _CompteImpot;

                        tbNomSB.Text = _NomSB;
                        tbNomPrime.Text = _NomPrime;
                        tbNomIndemL.Text = _NomIndemL;
                        tbNomIndemT.Text = _NomIndemT;
                        tbNomIndemR.Text = _NomIndemR;
                        tbNomIndemI.Text = _NomIndemI;
                        tbNomIndemE.Text = _NomIndemE;
                        tbNomIndemA.Text = _NomIndemA;
                        tbNomIndemU.Text = _NomIndemU;
                        tbNomIndem3.Text = _NomIndem3;
                        tbNomIndem4.Text = _NomIndem4;
                        tbNomHeureSup1.Text = _NomHeureSup1;
                        tbNomHeureSup2.Text = _NomHeureSup2;
                        tbNomHeureSup3.Text = _NomHeureSup3;
                        tbNomHeureSup4.Text = _NomHeureSup4;
                        tbNomAutreAvan1.Text = _NomAutreAvan1;
                        tbNomAutreAvan2.Text = _NomAutreAvan2;
                        tbNomAutreAvan3.Text = _NomAutreAvan3;
                        tbNomAvance.Text = _NomAvance;
                        tbNomAutreRetenu1.Text = _NomAutreRetenu1;
                        tbNomAutreRetenu2.Text = _NomAutreRetenu2;
                        tbNomAutreRetenu3.Text = _NomAutreRetenu3;
                        tbAssurance.Text = _NomAssurance;
                        tbNomCotiz.Text = _NomCotiz;
                        tbNomImpo.Text = _NomImpo;
                        tbNomCotiz2.Text = _NomCotiz2;
                        tbNomImpo2.Text = _NomImpo2;
                        tbNomCotiz3.Text = _NomCotiz3;
                        tbNomCotiz4.Text = _NomCotiz4;
                        ckbisPrimeAnc.IsChecked = _isPrimeAnc;
                        ckbisImpPrime.IsChecked = _isImpPrime;
                        ckbisImpIdemL.IsChecked = _isImpIdemL;
                        ckbisImpIdemT.IsChecked = _isImpIdemT;
                        ckbisImpIdemR.IsChecked = _isImpIdemR;
                        ckbisImpIdemI.IsChecked = _isImpIdemI;
                        ckbisImpIdemE.IsChecked = _isImpIdemE;
                        ckbisImpIdemA.IsChecked = _isImpIdemA;
                        ckbisImpIdemU.IsChecked = _isImpIdemU;
                        ckbisImpIdem3.IsChecked = _isImpIdem3;
                        ckbisImpIdem4.IsChecked = _isImpIdem4;
                        ckbisImpHeureSup.IsChecked = _isImpHeureSup;
                        ckbisCtzPrime.IsChecked = _isCtzPrime;
                        ckbisCtzIdemL.IsChecked = _isCtzIdemL;
                        ckbisCtzIdemT.IsChecked = _isCtzIdemT;
                        ckbisCtzIdemR.IsChecked = _isCtzIdemR;
                        ckbisCtzIdemI.IsChecked = _isCtzIdemI;
                        ckbisCtzIdemE.IsChecked = _isCtzIdemE;
                        ckbisCtzIdemA.IsChecked = _isCtzIdemA;
                        ckbisCtzIdemU.IsChecked = _isCtzIdemU;
                        ckbisCtzIdem3.IsChecked = _isCtzIdem3;
                        ckbisCtzIdem4.IsChecked = _isCtzIdem4;
                        ckbisCtzHeureSup.IsChecked = _isCtzHeureSup;
                    }
                }
                // These resets run on every call, so the previous employee's observation,
                // insurance deduction and payment types are not shown for the next one.
                tbObservation.Text = "";
                _Assur = 0;
                tbRetenuAssuranceP.Text = _Assur.ToString();
                // The payment types are cleared before being added, so repeated loads do not
                // duplicate them.
                cbType.Items.Clear();
                cbType.Items.Add("Virement");
                cbType.Items.Add("Espèce cash");
                cbType.Items.Add("Espèce chèque");
                // An empty id always enables btNouveau; otherwise the button keeps its current
                // state.
                btNouveau.IsEnabled = string.IsNullOrEmpty(_codeEmp) || btNouveau.IsEnabled;// si nouveau est désactivé remet dans l'état
                // Recuperation des absence non justifiées + conges
                try
                {
                    // Defaults are set before the work starts so that, if it fails partway, the
                    // previous employee's leave and absence figures are not kept. acquis starts at
                    // 30 days.
                    _nbrAbsNJ = 0; _nbrAbsJ = 0; _dateConges = default(DateTime);
                    _jourConges = ""; acquis = 30; _jourDeducCong = "0"; _nbrCngP = 0;
                    // Counts the rows with CodeBrush 4 (unjustified absences) in one pay window. 1
                    // + _jourPaie is an integer sum, so with _jourPaie 25 the window runs from
                    // after the 26th of the previous month up to and including the 26th of this
                    // month. The bounds are built from the year and month directly, and a day
                    // past the end of the month is held to the month's last day.
                    _nbrAbsNJ = (from _AbsNJ in mesPlannig.AsEnumerable()
                                 where _AbsNJ.Field<byte>("CodeBrush") == 4 && _AbsNJ.Field<DateTime>("theDate") > BorneJourPaie(laDate_periode.AddMonths(-1)) && _AbsNJ.Field<DateTime>("theDate") <= BorneJourPaie(laDate_periode)
                                 select _AbsNJ).Count();

                    // Rows[0] throws when no employee row was loaded. The catch then keeps the
                    // reset leave values; the month name is set after it either way.
                    var _strConges = monEmp.Rows[0]["DateCongeEmp"].ToString();
                    // A stored leave date whose year is not after the period year is moved into
                    // the period year. If that lands before the period date, it moves one more
                    // year ahead. Example: leave on the 10th of month 6 and a period date on the
                    // 15th of month 8; the 10th of month 6 in the period year is earlier, so the
                    // next year's 10th of month 6 is used.
                    if (!string.IsNullOrEmpty(_strConges))
                    {
                        _dateConges = DateTime.Parse(_strConges);
                        if (_dateConges.Year <= laDate_periode.Year)
                        {
                            // DateTime.Parse reads this day/month/year text under the current
                            // culture.
                            _dateConges = DateTime.Parse(_dateConges.Day + "/" + _dateConges.Month + "/" + laDate_periode.Year);
                            _dateConges = (_dateConges < laDate_periode) ? _dateConges.AddYears(1) : _dateConges;
                        }
                    }
                    else
                    {
                        _dateConges = monEmp.Rows[0].Field<DateTime>("DateEntreEmp");
                        _dateConges = _dateConges.AddYears(1);
                    }
                    // An empty leave entitlement means 30 days; a non-numeric value throws and is
                    // caught below.
                    _jourConges = monEmp.Rows[0].Field<string>("JoursCongesEmp");
                    _jourConges = string.IsNullOrEmpty(_jourConges) ? "30" : _jourConges;
                    acquis = int.Parse(_jourConges);
                    // var50 is read as the count stored in _nbrCngP; empty means 0.
                    _jourDeducCong = monEmp.Rows[0].Field<string>("var50");
                    _jourDeducCong = string.IsNullOrEmpty(_jourDeducCong) ? "0" : _jourDeducCong;
                    _nbrCngP = int.Parse(_jourDeducCong);
                    // Counts planning rows coded 3 dated after one year before _dateConges and on
                    // or before the period date, which covers the leave year running up to that
                    // date.
                    _nbrAbsJ = (from _Cng in mesPlannig.AsEnumerable()
                                where _Cng.Field<DateTime>("theDate") > _dateConges.AddYears(-1) && _Cng.Field<byte>("CodeBrush") == 3 && _Cng.Field<DateTime>("theDate") <= laDate_periode
                                select _Cng).Count();
                }
                catch (Exception ex)
                {
                    // Errors are shown only for a named employee. The empty-id load, which has no
                    // employee row, stays silent.
                    if (!string.IsNullOrEmpty(_codeEmp)) MessageBox.Show(ex.Message);
                }
                // The month label is computed from the period code after the try, whatever
                // happened inside it.
                _MoisLettre = DecodeCode(_codePerio);
                // The alert text is set when _larechage is 25 or less, which includes the 0 forced
                // when _P has more than 12 rows. Nothing here clears it again.
                if (_larechage <= 25)
                {
                    msgAlerte = "\n---------------------------------------------------------\nPENSEZ A RECHARGER VOTRE LOGICIEL !!!!!!!!!!!!!!!!!!!!!!!";
                }
                // A tb_Traitment row for this period means the pay is already recorded.
                // loadEncours shows it in update mode "U", with saving and overtime editing off
                // and printing and deletion on.
                int _exist = (from _TE in mesTrait.AsEnumerable() where _TE.Field<string>("CodePeriode") == _codePerio select _TE).Count();
                if (_exist > 0)
                {
                    loadEncours();
                    codeModif = "U";
                    btEnregistrer.IsEnabled = false;
                    btHeureSup.IsEnabled = false;
                    btImprimer.IsEnabled = true;
                    btSupprimer.IsEnabled = true;
                }
                else
                {
                    // A previous employee's "I" must not carry over (reused instance, group run):
                    // without credit nothing is computed here, so nothing may be inserted.
                    codeModif = "";
                    // A new record is computed and put in insert mode "I" only when _larechage is
                    // positive and an employee is given. Otherwise the buttons keep their state
                    // and codeModif stays empty.
                    if (_larechage > 0 && !string.IsNullOrEmpty(_codeEmp))
                    {
                        loadTrait(false);
                        codeModif = "I";
                        btEnregistrer.IsEnabled = true;
                        btHeureSup.IsEnabled = true;
                        btImprimer.IsEnabled = false;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure not handled inside lands here, including parse errors in the
                // configuration. Close does nothing on a connection that is already closed, so it
                // is harmless after the earlier Close.
                Conn.Close();
                MessageBox.Show("Erreur survenue lors de la connexion à la base de données... \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            return;
        }

        /// <summary>
        /// Only the year and month of mois are used; its day and time are dropped. With _jourPaie
        /// 30 in a 28-day month the bound is the 28th, and _jourPaie 0 gives the 1st. A _jourPaie
        /// of -1 or less gives day 0 or less, so the DateTime constructor throws
        /// ArgumentOutOfRangeException, which the caller's try catches.
        /// </summary>
        private DateTime BorneJourPaie(DateTime mois)
        {
            var jour = Math.Min(1 + _jourPaie, DateTime.DaysInMonth(mois.Year, mois.Month));
            return new DateTime(mois.Year, mois.Month, jour);
        }
    }
}
