/*
 * Loads one employee's closing into the Cloture window and moves the other allowances and
 * deductions between data tables, three panels and string arrays. The closing's period code is the
 * year of laDate_periode followed by "-SLD". ChargerTraitSalaire opens Conn, refills the dsTrait
 * tables, looks up the employee's automatic advance row and calls CreateAutres before closing the
 * connection, then copies parameter and configuration values into window fields. It then calls
 * loadEncours when a closing row for the period already exists, or prepares a new one with
 * RestaurerTauxCotiz and loadTrait. LoadAutresEncours copies mesAutIndTrt and mesAutRetTrt, which
 * ChargerTraitSalaire fills, into the panel TextBoxes and totals; ReccupereData reads those
 * TextBoxes back into parallel value and column-name arrays.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.OleDb;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.Security.Cryptography;
using System.DirectoryServices;
using System.Security.Principal;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour Cloture.xaml
    /// </summary>
    public partial class Cloture : Window
    {
        /// <summary>
        /// Code section permettant la jointure avec la variable.
        ///
        /// La methode permet d'audit des autres indemnités et de reccupérer les montant de celles qui sont bloquées en cours...
        /// </summary>
        /// <summary>
        /// Each row in the three panels has a TextBox whose Tag holds a column name. The amount is
        /// read from that column in the rows of the given period, and the panel total is rebuilt
        /// from zero on each call.
        /// </summary>
        private void LoadAutresEncours(string _codePeri)
        {
            _sBAutIdFix   = 0;
            _sBAutIdVar   = 0;
            _RtAutAll     = 0;

            string montant = "";
            float  monta   = 0;
            int    nbr     = 0;


            // These are deferred queries, so each foreach below runs the period filter again over
            // the whole table. Both allowance panels read from the same mesAutIndTrt rows, and the
            // deduction panel reads from mesAutRetTrt.
            EnumerableRowCollection<DataRow> _aut2 = mesAutIndTrt.AsEnumerable().Where(_info => _info.Field<string>("CodePeriode") == _codePeri);
            EnumerableRowCollection<DataRow> _aut3 = mesAutRetTrt.AsEnumerable().Where(_info => _info.Field<string>("CodePeriode") == _codePeri);


            // Every child of the panel must be a WrapPanel holding a TextBox at index 5 whose Tag
            // is set. Otherwise a NullReferenceException escapes this method, which has no catch
            // of its own.
            nbr = spAutIdFix.Children.Count; WrapPanel wp; TextBox tb;

            for (int x = 0; x < nbr; x++)
            {
                wp      = spAutIdFix.Children[x] as WrapPanel;
                tb      = wp.Children[5] as TextBox;
                string colonne = tb.Tag.ToString();
                montant = "";

                // Every matching row overwrites montant, so the last row of the period wins. For
                // example, two rows holding 1500 and 2000 in the column leave 2000 in the TextBox
                // and add 2000 to the total.
                foreach (DataRow info in _aut2)
                {
                    montant = info[colonne].ToString();
                }

                // No row for the period, or an empty cell (DBNull prints as ""), gives "0".
                // float.Parse reads the text in the current culture, and a non-numeric value
                // throws to the caller.
                montant   = string.IsNullOrEmpty(montant) ? "0" : montant;
                tb.Text   = montant;
                monta     = float.Parse(montant);
                _sBAutIdFix   += monta;
            }


            nbr = spAutIdVar.Children.Count; monta = 0;

            for (int x = 0; x < nbr; x++)
            {
                wp      = spAutIdVar.Children[x] as WrapPanel;
                tb      = wp.Children[5] as TextBox;
                string colonne = tb.Tag.ToString();
                montant = "";

                // The variable allowances use the same layout and source table as the fixed ones,
                // so a Tag naming a column absent from mesAutIndTrt throws here.
                foreach (DataRow info in _aut2)
                {
                    montant = info[colonne].ToString();
                }

                montant   = string.IsNullOrEmpty(montant) ? "0" : montant;
                tb.Text   = montant;
                monta     = float.Parse(montant);
                _sBAutIdVar   += monta;
            }


            nbr = spAutRet.Children.Count; monta = 0;

            for (int x = 0; x < nbr; x++)
            {
                wp      = spAutRet.Children[x] as WrapPanel;
                // Deduction rows keep their amount TextBox one position earlier, at index 4, and
                // are read from the deduction rows of the period.
                tb      = wp.Children[4] as TextBox;
                string colonne = tb.Tag.ToString();
                montant = "";

                foreach (DataRow info in _aut3)
                {
                    montant = info[colonne].ToString();
                }

                montant   = string.IsNullOrEmpty(montant) ? "0" : montant;
                tb.Text   = montant;
                monta     = float.Parse(montant);
                _RtAutAll     += monta;
            }
        }

        /// <summary>
        /// Flattens the three panels into parallel arrays: for any index, the value array holds the
        /// typed amount and the matching var array holds the column name taken from the TextBox
        /// Tag. It also records where some variable allowances sit in those arrays.
        /// </summary>
        private void ReccupereData()
        {
            try
            {
                int varIFix = spAutIdFix.Children.Count;
                int varIVar = spAutIdVar.Children.Count;
                int varR   = spAutRet.Children.Count;
                // Fixed and variable allowances share one pair of arrays, sized to their combined
                // count. The arrays are replaced on each call, so they always match the panels as
                // they are now.
                _autresIndem = new string[varIFix + varIVar];
                _varIndem    = new string[varIFix + varIVar];
                _autresRetenu = new string[varR];
                _varRetenu    = new string[varR];


                WrapPanel wp; TextBox tb;
                // incre keeps counting across both allowance loops. With 3 fixed and 2 variable
                // allowances, the variable ones land at indices 3 and 4.
                int incre = 0;

                for (int x = 0; x < varIFix; x++)
                {
                    wp = spAutIdFix.Children[x] as WrapPanel;
                    tb = wp.Children[5] as TextBox;

                    // Commas become dots, so a typed "1250,5" is stored as "1250.5".
                    _autresIndem[incre] = tb.Text.Replace(",", ".");
                    _varIndem[incre]    = tb.Tag.ToString();
                    incre++;
                }

                for (int x = 0; x < varIVar; x++)
                {
                    wp = spAutIdVar.Children[x] as WrapPanel;
                    tb = wp.Children[5] as TextBox;

                    _autresIndem[incre] = tb.Text.Replace(",", ".");
                    _varIndem[incre]    = tb.Tag.ToString();


                    // The label TextBox at index 3 is matched on its upper-cased text. "Prime de
                    // congé" contains "CONG", so with the example above it sets posiCNG to 3 or 4.
                    // When several labels match, the last one wins, and a position with no
                    // matching label keeps the value it had before this call.
                    tb = wp.Children[3] as TextBox;
                    if (tb.Text.ToUpper().Contains("CONG")) { posiCNG = incre; }
                    if (tb.Text.ToUpper().Contains("TREIZ")) { posi13M = incre; }
                    if (tb.Text.ToUpper().Contains("GRATIFI")) { posiGRT = incre; }


                    incre++;
                }

                // Deductions have their own arrays, so the loop index x is used directly.
                for (int x = 0; x < varR; x++)
                {
                    wp = spAutRet.Children[x] as WrapPanel;
                    tb = wp.Children[4] as TextBox;

                    _autresRetenu[x] = tb.Text.Replace(",", ".");
                    _varRetenu[x]    = tb.Tag.ToString();
                }
            }
            catch (Exception ex)
            {
                // A failure stops the copy where it happened: the arrays keep the entries written
                // so far and nulls after them.
                MessageBox.Show(ex.Message, "Salaire+ : Autres", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Fin section
        /// </summary>


        private void RecupAvtgAuto(string _codeEmp)
        {
            // Only runs when _IsavtgAuto is set. When it is not, _IsavtgForEmp and _avtgForEmp
            // keep whatever values they already had.
            try
            {
                if (_IsavtgAuto)
                {                    
                    // The employee is matched on the column named "3" of mesAvtg, compared as text
                    // against the employee code.
                    EnumerableRowCollection<DataRow> avtC = mesAvtg.AsEnumerable().Where(_avtg => _avtg.Field<object>("3").ToString() == _codeEmp);
                    _IsavtgForEmp = avtC.Count() > 0 ? true : false;

                    // Only the last matching row is kept in _avtgForEmp. With no match, the flag
                    // becomes false and _avtgForEmp is left unchanged.
                    if (_IsavtgForEmp)
                    {
                        foreach (DataRow avt in avtC)
                        {
                            _avtgForEmp = avt;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Loads everything one employee's closing needs and sets the window's mode: codeModif "U"
        /// with printing enabled for an existing closing, "I" with saving enabled for a new one, or
        /// "" with both buttons off. Any exception in the body, including a parse error after the
        /// connection has closed, ends in the connection error message.
        /// </summary>
        public void ChargerTraitSalaire(string _codeEmp)
        {
            try
            {
                string _text1 = "'"; 
                // The configuration, the period code and the planning all use the closing's
                // year, laDate_periode.Year, also when a past year is closed.
                string _text2 = _text1 + laDate_periode.Year + "'"; 
                // For a closing dated in 2023, the period code is "2023-SLD".
                _codePerio = laDate_periode.Year + "-SLD";

                lbCodePeriode.Content = _codePerio;

                string lesemploy = "select * from tb_Emp where NumIdent = ?";
                string myparam = "select * from tb_Param; ";
                string myconfig = "select * from tb_Config_GRH where Exercice =" + _text2;
                string mytrait = "select * from tb_Traitment where CodeEmp = ? order by NumControle;";
                string taux = "select * from tb_TauxImpot; ";
                string p = "select * from _P; ";
                // Planning rows are kept when the text of theDate contains the year. The year is
                // joined into the SQL, while the employee code goes through a parameter.
                string pla = "select * from tb_Planning where CodeEmp = ? and theDate like '%" + laDate_periode.Year + "%';";
                string nom = "select * from tb_Nomenclature; ";
                string autparam = "select * from tb_AutresParam; ";
                // The employee code is bound to an OleDb parameter, and a null parameter value
                // leaves the query without a value. With an empty string, the queries run with an
                // empty key instead.
                string codeEmpParam = _codeEmp ?? "";

                Conn.ConnectionString = StrConn;
                Conn.Open();
                // Clear empties the rows of every table already in dsTrait. Without it, each Fill
                // below would add this employee's rows to those of the previous call.
                dsTrait.Clear();

                // OleDb matches "?" placeholders by position, not by the names given to
                // AddWithValue. Parameters must therefore be added in the order their "?" appear
                // in the SQL.
                MyAdapter.SelectCommand = new OleDbCommand(lesemploy, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_Employe");
                monEmp = dsTrait.Tables["tb_Employe"];

                MyAdapter.SelectCommand = new OleDbCommand(pla, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@CodeEmp", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_Planning");
                mesPlannig = dsTrait.Tables["tb_Planning"];

                MyAdapter.SelectCommand = new OleDbCommand(p, Conn);
                MyAdapter.Fill(dsTrait, "tb_P");
                mesP = dsTrait.Tables["tb_P"];


                MyAdapter.SelectCommand = new OleDbCommand(myparam, Conn);
                MyAdapter.Fill(dsTrait, "tb_Param");
                mesParam = dsTrait.Tables["tb_Param"];

                MyAdapter.SelectCommand = new OleDbCommand(myconfig, Conn);
                MyAdapter.Fill(dsTrait, "tb_Config");
                mesConfig = dsTrait.Tables["tb_Config"];

                MyAdapter.SelectCommand = new OleDbCommand(mytrait, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@CodeEmp", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_Trait");
                mesTrait = dsTrait.Tables["tb_Trait"];

                MyAdapter.SelectCommand = new OleDbCommand(taux, Conn);
                MyAdapter.Fill(dsTrait, "tb_Taux");
                mesTauxImp = dsTrait.Tables["tb_Taux"];

                MyAdapter.SelectCommand = new OleDbCommand(nom, Conn);
                MyAdapter.Fill(dsTrait, "tb_mesNom");
                mesNom = dsTrait.Tables["tb_mesNom"];

                string enfant = "select * from tb_Enfant where NumIdent = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(enfant, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_mesEnfant");
                mesEnfant = dsTrait.Tables["tb_mesEnfant"];

                string varret = "select * from tb_autreRetenuEmp where NumIdent = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(varret, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_mesAutRetEmp");
                mesAutRetEmp = dsTrait.Tables["tb_mesAutRetEmp"];

                string datefin = "select * from tb_DateFinRetenue where NumIdent = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(datefin, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_mesDateFin");
                mesDateFin = dsTrait.Tables["tb_mesDateFin"];

                string varInd = "select * from tb_autreIndemParam order by NomVariable;";
                MyAdapter.SelectCommand = new OleDbCommand(varInd, Conn);
                MyAdapter.Fill(dsTrait, "tb_mesVarInd");
                mesVarInd = dsTrait.Tables["tb_mesVarInd"];

                string varRetP = "select * from tb_autreRetenuParam order by isVariable, NomVariable;";
                MyAdapter.SelectCommand = new OleDbCommand(varRetP, Conn);
                MyAdapter.Fill(dsTrait, "tb_mesVarRet");
                mesVarRet = dsTrait.Tables["tb_mesVarRet"];

                MyAdapter.SelectCommand = new OleDbCommand(autparam, Conn);
                MyAdapter.Fill(dsTrait, "tb_AutParam");
                mesAutParam = dsTrait.Tables["tb_AutParam"];

                // The saved other allowances and deductions (read back by LoadAutresEncours), the
                // career line and the cost-centre split of this closing (read by loadEncours and
                // ManipTrait), and the employee's own allowances (TraitIndAuto).
                string autIndTrt = "select * from tb_autreIndemTrait where CodeEmp = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(autIndTrt, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@CodeEmp", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_mesAutIndTrt");
                mesAutIndTrt = dsTrait.Tables["tb_mesAutIndTrt"];

                string autRetTrt = "select * from tb_autreRetenuTrait where CodeEmp = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(autRetTrt, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@CodeEmp", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_mesAutRetTrt");
                mesAutRetTrt = dsTrait.Tables["tb_mesAutRetTrt"];

                string carriere = "select * from tb_CarriereEmp where NumIdent = ? and CodePeriode = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(carriere, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", codeEmpParam);
                // The second "?" is the period, so the employee code must be added first, as it is
                // here.
                MyAdapter.SelectCommand.Parameters.AddWithValue("@CodePeriode", _codePerio);
                MyAdapter.Fill(dsTrait, "tb_Cr");
                carrierEmp = dsTrait.Tables["tb_Cr"];

                // Only the cost-centre split rows flagged Encoder for this employee and period are
                // kept.
                string encod = "select * from t_Rapart_ccout where NumIdent = ? and Periode = ? and Encoder = true;";
                MyAdapter.SelectCommand = new OleDbCommand(encod, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", codeEmpParam);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@Periode", _codePerio);
                MyAdapter.Fill(dsTrait, "tb_Encod");
                mesEncod = dsTrait.Tables["tb_Encod"];

                // Cost centres come back with the largest percentage first.
                string ccout = "select * from t_ccout where NumIdent = ? order by Pourcentage desc;";
                MyAdapter.SelectCommand = new OleDbCommand(ccout, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_Ccout");
                mesCcout = dsTrait.Tables["tb_Ccout"];

                string autIndEmp = "select * from tb_autreIndemEmp where NumIdent = ?;";
                MyAdapter.SelectCommand = new OleDbCommand(autIndEmp, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", codeEmpParam);
                MyAdapter.Fill(dsTrait, "tb_mesAutIndEmp");
                mesAutIndEmp = dsTrait.Tables["tb_mesAutIndEmp"];

                //Avance AUto
                RecupAvtgAuto(_codeEmp);
                // CreateAutres runs while Conn is still open, after every table it could read has
                // been filled.
                CreateAutres();


                Conn.Close();


                // _iterEcheance is simply the row count of mesP. With 13 rows, _larechage drops to
                // 0; the alert below is then raised and no new closing can be prepared.
                _iterEcheance = mesP.AsEnumerable().Select(_mP => _mP).Count();
                _larechage    = _iterEcheance > 12 ? 0 : _larechage;

                // The assignment inside the condition makes _isAnnuelle sticky: once true, it
                // stays true on later calls whatever the licence name.
                if (_isAnnuelle = _NomLicence.StartsWith("Licence an") || _isAnnuelle)
                {
                    _Pasdedans = true;
                    foreach (DataRow dmyP in mesP.AsEnumerable())
                    {
                        // For an annual licence, _Pasdedans stays true unless a row of mesP
                        // carries exactly this period code.
                        if (dmyP["CodePeriode"].ToString() == _codePerio) { _Pasdedans = false; break; }
                    }
                }
                else { _Pasdedans = false; }

                // The company parameters are reread on every call while _isfarko is true. The flag
                // is cleared only further down, in the branch that needs a non-empty employee
                // code, so calls without an employee keep rereading them.
                if (_isfarko)
                {
                    foreach (DataRow info in mesParam.AsEnumerable())
                    {
                        // Each row of tb_Param overwrites the fields, so the last row wins. An
                        // empty logo path keeps the previous _chLogo.
                        _chLogo         = info[2].ToString() != "" ? info[2].ToString() : _chLogo;
                        _nomS           = info[0].ToString();
                        _raisonS        = info[1].ToString();
                        _AdressS        = info[3].ToString();
                        _Boite          = info[4].ToString();
                        _Boite          = _Boite + " " + info[5].ToString();
                        _Boite          = _Boite + " - " + info[6].ToString();
                        _TelS           = info[7].ToString();
                        // ", Fax : " and the number are appended only when column 9 holds
                        // something.
                        _TelS           = info[9].ToString() != "" ? _TelS + ", Fax : " + info[9].ToString() : _TelS;
                        _rccm           = info[13].ToString();
                        _nif            = info[14].ToString();
                        _numSecu        = info[16].ToString();

                        _whoSigne       = info["SignPreparePar"].ToString();

                        // When the preparer signature contains "RH", the first approver's name,
                        // status and signature come from the RevuPar columns; otherwise they come
                        // from the AprouvPar1 columns.
                        _nomApv1        = _whoSigne.ToUpper().Contains("RH") ? info["RevuPar"].ToString()     : info["AprouvPar1"].ToString();
                        _stApv1         = _whoSigne.ToUpper().Contains("RH") ? info["StRevuPar"].ToString()   : info["StAprouvPar1"].ToString();
                        _sgnApv1        = _whoSigne.ToUpper().Contains("RH") ? info["SignRevuPar"].ToString() : info["SignAprouvPar1"].ToString();

                        // An empty cell keeps the current value. A non-empty one goes through
                        // float.Parse in the current culture and throws into the outer catch if it
                        // does not parse.
                        _plafonExon     = !string.IsNullOrEmpty(info["plafondExonLicen"].ToString()) ? float.Parse(info["plafondExonLicen"].ToString()) : _plafonExon;
                        _jrParMois      = !string.IsNullOrEmpty(info["JrCongMois"].ToString()) ? float.Parse(info["JrCongMois"].ToString()) : _jrParMois;
                    }
                }

                if (!string.IsNullOrEmpty(_codeEmp))
                {
                    if (_isfarko)
                    {
                        // The flag is cleared before binding, so later calls skip the binding and
                        // keep the configuration already read.
                        _isfarko = false;

                        wpBoby.DataContext            = mesAutParam;
                        spRetenue.DataContext         = mesConfig;
                        ckbSBrutUsed.DataContext      = mesAutParam;

                        wpInfoPerso.DataContext       = monEmp;
                        wpLicenciement.DataContext    = monEmp;

                        wpAssurance.DataContext       = mesNom;
                        wpFooter.DataContext          = mesTrait;
                        wpobservation.DataContext     = mesTrait;


                        // Only configuration rows for the closing's year were loaded, and the last
                        // one wins. With no row for that year, every field below keeps its
                        // previous value.
                        foreach (DataRow config in mesConfig.AsEnumerable())
                        {
                            _lePays = config["Pays"].ToString();

                            _NomPrime = config["NomPrime"].ToString();
                            _NomAutreAvan1 = config["NomAutreAvan1"].ToString();
                            _NomAvance = config["NomAvance"].ToString();
                            _NomAutreRetenu1 = config["NomAutreRetenu1"].ToString();
                            _NomAutreRetenu2 = config["NomAutreRetenu2"].ToString();
                            _NomAutreRetenu3 = config["NomAutreRetenu3"].ToString();

                            _NomCotiz = config["NomCotiz"].ToString();
                            _NomImpo = config["NomImpo"].ToString();
                            _NomCotiz2 = config["NomCotiz2"].ToString();
                            _NomCotiz3 = config["NomCotiz3"].ToString();
                            _NomCotiz4 = config["NomCotiz4"].ToString();
                            _NomImpo2 = config["NomImpo2"].ToString();
                            _NomImpo3 = config["NomImpo3"].ToString();
                            // bool.Parse needs "True" or "False". An empty cell throws, which ends
                            // the whole load in the connection error message.
                            _isPrimeAnc = bool.Parse(config["isPrimeAnc"].ToString());
                            _TauxMajoration = int.Parse(config["TauxMajoration"].ToString());
                            // A multiplier of 0 or less falls back to 100. For example, a stored 0
                            // gives 100 and a stored 150 stays 150.
                            _TauxMajoration = _TauxMajoration > 0 ? _TauxMajoration : 100;

                            // Dots are turned into commas before parsing, so float.Parse relies on
                            // a current culture that uses the comma as decimal separator. Under
                            // such a culture, "5.25" is read as 5.25.
                            _tauxCotizEmp = float.Parse(config["TauxCotizSal"].ToString().Replace(".", ","));
                            _tauxCotizPat = float.Parse(config["TauxCotizPat"].ToString().Replace(".", ","));
                            // The _tCtz fields keep a second copy of the configured rates, taken
                            // when the configuration is read.
                            _tCtz1E       = _tauxCotizEmp;
                            _tCtz1P       = _tauxCotizPat;
                            _indiceCtz = (config["MonantCotizMax"].ToString()).Replace(".", ",");
                            _isIndiceCtz1 = bool.Parse(config["isIndiceCtz1"].ToString());
                            // An empty ceiling is read as "0". For example, "1500.5" becomes
                            // "1500,5" and then 1500.5.
                            _indiceCtz = string.IsNullOrEmpty(_indiceCtz) ? "0" : _indiceCtz;
                            _plafonCotiz1Bis = float.Parse(_indiceCtz);
                            isDeducCtz1 = bool.Parse(config["isCotiz1Deduc"].ToString());


                            _tauxCotizEmp2 = float.Parse(config["TauxCotizSal2"].ToString().Replace(".", ","));
                            _tauxCotizPat2 = float.Parse(config["TauxCotizPat2"].ToString().Replace(".", ","));
                            _tCtz2E        = _tauxCotizEmp2;
                            _tCtz2P        = _tauxCotizPat2;
                            _indiceCtz = (config["MonantCotizMax2"].ToString()).Replace(".", ",");
                            _isIndiceCtz2 = bool.Parse(config["isIndiceCtz2"].ToString());
                            _indiceCtz = string.IsNullOrEmpty(_indiceCtz) ? "0" : _indiceCtz;
                            _plafonCotiz2Bis = float.Parse(_indiceCtz);
                            isDeducCtz2 = bool.Parse(config["isCotiz2Deduc"].ToString());


                            _tauxCotizEmp3 = float.Parse(config["TauxCotizSal3"].ToString().Replace(".", ","));
                            _tauxCotizPat3 = float.Parse(config["TauxCotizPat3"].ToString().Replace(".", ","));
                            _tCtz3E        = _tauxCotizEmp3;
                            _tCtz3P        = _tauxCotizPat3;
                            _indiceCtz = (config["MonantCotizMax3"].ToString()).Replace(".", ",");
                            _isIndiceCtz3 = bool.Parse(config["isIndiceCtz3"].ToString());
                            _indiceCtz = string.IsNullOrEmpty(_indiceCtz) ? "0" : _indiceCtz;
                            _plafonCotiz3Bis = float.Parse(_indiceCtz);
                            isDeducCtz3 = bool.Parse(config["isCotiz3Deduc"].ToString());


                            // Only the fourth contribution accepts empty rates, which become 0.
                            // Empty rates for the first three throw.
                            _tauxCotizEmp4 = string.IsNullOrEmpty(config["TauxCotizSal4"].ToString()) ? 0 : float.Parse(config["TauxCotizSal4"].ToString().Replace(".", ","));
                            _tauxCotizPat4 = string.IsNullOrEmpty(config["TauxCotizPat4"].ToString()) ? 0 : float.Parse(config["TauxCotizPat4"].ToString().Replace(".", ","));
                            _tCtz4E        = _tauxCotizEmp4;
                            _tCtz4P        = _tauxCotizPat4;
                            _indiceCtz = (config["MonantCotizMax4"].ToString()).Replace(".", ",");
                            _isIndiceCtz4 = bool.Parse(config["isIndiceCtz4"].ToString());
                            _indiceCtz = string.IsNullOrEmpty(_indiceCtz) ? "0" : _indiceCtz;
                            _plafonCotiz4Bis = float.Parse(_indiceCtz);
                            isDeducCtz4 = bool.Parse(config["isCotiz4Deduc"].ToString());


                            _isImprAuto = bool.Parse(config["isImprAuto"].ToString());

                            PDecimal  = int.Parse(config["PDecimal"].ToString());
                            // 0 decimals gives "", 1 gives ".0", 2 gives ".00", and any other
                            // value, such as 5, gives ".000".
                            _PDecimal = PDecimal == 0 ? "" : PDecimal == 1 ? ".0" : PDecimal == 2 ? ".00" : ".000";
                            _convention = config["Convention"].ToString();
                            // An empty convention text is replaced by the default notice.
                            _convention = string.IsNullOrEmpty(_convention) ? "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits." : _convention;
                        }

                        foreach (DataRow _nomRow in mesNom.AsEnumerable())
                        {
                            // The last nomenclature row sets the name, and an empty one falls back
                            // to "Assurance".
                            _NomAssurance = _nomRow["AffAssurance"].ToString(); _NomAssurance = !string.IsNullOrEmpty(_NomAssurance) ? _NomAssurance : "Assurance";
                        }

                        try
                        {
                            // Any parse failure stops this block with no message. The fields
                            // already assigned keep their new values, and the later ones keep
                            // their old ones.
                            foreach (DataRow _AutParam in mesAutParam.AsEnumerable())
                            {
                                _nbrMoisPreavis = _AutParam["DefautPreavis"].ToString();
                                tauxTr1 = float.Parse(_AutParam["Taux0a5ans"].ToString());
                                tauxTr2 = float.Parse(_AutParam["Taux5a10ans"].ToString());
                                tauxTr3 = float.Parse(_AutParam["TauxSup10ans"].ToString());
                                tauxSeco = float.Parse(_AutParam["TauxSpecialEco"].ToString());

                                MaxJrsCn = float.Parse(_AutParam["MaxJrsCong"].ToString());
                                MaxPdepr = float.Parse(_AutParam["MaxPrimeDepart"].ToString());
                                MaxBdepr = float.Parse(_AutParam["MaxBonusDepart"].ToString());
                                MaxNdepr = float.Parse(_AutParam["MaxAvNatDepart"].ToString());

                                _isImpPrea     = bool.Parse(_AutParam["isImpPreavis"].ToString());
                                _isCtzPrea     = bool.Parse(_AutParam["isCtzPreavis"].ToString());

                                _isImpPrime    = bool.Parse(_AutParam["isImpCongesNonPris"].ToString());
                                _isCtzPrime    = bool.Parse(_AutParam["isCtzCongesNonPris"].ToString());

                                _isImpIdemL    = bool.Parse(_AutParam["isImp0a5ans"].ToString());
                                _isCtzIdemL    = bool.Parse(_AutParam["isCtz0a5ans"].ToString());

                                _isImpIdemT    = bool.Parse(_AutParam["isImp5a10ans"].ToString());
                                _isCtzIdemT    = bool.Parse(_AutParam["isCtz5a10ans"].ToString());

                                _isImpIdemR    = bool.Parse(_AutParam["isImpSup10ans"].ToString());
                                _isCtzIdemR    = bool.Parse(_AutParam["isCtzSup10ans"].ToString());

                                _isImpIdemI    = bool.Parse(_AutParam["isImpSpecialEco"].ToString());
                                _isCtzIdemI    = bool.Parse(_AutParam["isCtzSpecialEco"].ToString());
                           
                                _isImpAvan1    = bool.Parse(_AutParam["isImpPrimeDepart"].ToString());
                                _isCtzAvan1    = bool.Parse(_AutParam["isCtzPrimeDepart"].ToString());

                                _isImpAvan2    = bool.Parse(_AutParam["isImpAvNatDepart"].ToString());
                                _isCtzAvan2    = bool.Parse(_AutParam["isCtzAvNatDepart"].ToString());

                                _isImpAvan3    = bool.Parse(_AutParam["isImpBonusDepart"].ToString());
                                _isCtzAvan3    = bool.Parse(_AutParam["isCtzBonusDepart"].ToString()); 


                            }
                        }
                        catch (Exception) { }//La table existe pas... on supprime le bloc dans les MAJ  1.2.1  à 1.2.1.2
                    }
                    // The names of the configuration are copied on every load: the contribution
                    // and tax names sit in wpBoby, whose context is tb_AutresParam, so no binding
                    // reaches them.
                    {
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
                        tbNomImpo3.Text = _NomImpo3;
                    }
                }

                //----------- Par défaut
                tbObservation.Text = "";

                // The insurance deduction starts at 0 on every load.
                _Assur = 0;
                tbRetenuAssuranceP.Text = _Assur.ToString();

                // The payment types are rebuilt on each call, so the list never holds duplicates.
                cbType.Items.Clear();
                cbType.Items.Add("Virement");
                cbType.Items.Add("Espèce cash");
                cbType.Items.Add("Espèce chèque");

                //Periode Cloturer...
                try
                {
                    // Code 2 rows are counted from January up to and including the closing month,
                    // while codes 3 and 4 count only that month. For a June closing, code 2 days
                    // in March and June count and a July one does not. Only rows whose date text
                    // contains the closing year were loaded. If theDate or CodeBrush is not of the
                    // expected type, the empty catch below skips the remaining counts and the
                    // month name.
                    _nbrCngP = mesPlannig.AsEnumerable().Where(_CngP => _CngP.Field<byte>("CodeBrush") == 2 && _CngP.Field<DateTime>("theDate").Month <= laDate_periode.Month).Count();
                    _nbrAbsJ = mesPlannig.AsEnumerable().Where(_AbsJ => _AbsJ.Field<byte>("CodeBrush") == 3 && _AbsJ.Field<DateTime>("theDate").Month == laDate_periode.Month).Count();
                    _nbrAbsNJ = mesPlannig.AsEnumerable().Where(_AbsNJ => _AbsNJ.Field<byte>("CodeBrush") == 4 && _AbsNJ.Field<DateTime>("theDate").Month == laDate_periode.Month).Count();
                    _MoisLettre = DecodeCode(this._codePerio);
                }
                catch (Exception) { }

                // The alert text is set whenever _larechage is 25 or less, including the 0 forced
                // above.
                if (_larechage <= 25) { msgAlerte = "\n---------------------------------------------------------\nPENSEZ A RECHARGER VOTRE LOGICIEL !!!!!!!!!!!!!!!!!!!!!!!"; }

                // An existing closing is detected by at least one tb_Traitment row of this
                // employee carrying the period code.
                int cltr = mesTrait.AsEnumerable().Where(_TE => _TE.Field<string>("CodePeriode") == _codePerio).Count();

                //Si Traitement existe faut recharger sinon on l'init
                if (cltr > 0)
                {
                    // An existing closing is reloaded for viewing and printing, and saving stays
                    // off.
                    loadEncours();

                    codeModif = "U";
                    btEnregistrer.IsEnabled = false;
                    btImprimer.IsEnabled = true;
                }
                else if (_larechage>0 && !string.IsNullOrEmpty(_codeEmp))
                {
                    // A new closing is prepared only when _larechage is above 0 and an employee
                    // code was given. RestaurerTauxCotiz runs before loadTrait(false).
                    RestaurerTauxCotiz();

                    loadTrait(false);
                    
                    codeModif = "I";

                    btEnregistrer.IsEnabled = true;
                    btImprimer.IsEnabled = false;
                }
                else
                {
                    // No closing loaded nor prepared: nothing of the previous employee may be saved, printed or deleted.
                    codeModif = "";
                    btEnregistrer.IsEnabled = false;
                    btImprimer.IsEnabled = false;
                }
            }
            catch (Exception)
            {
                // Close does nothing on a connection that is already closed, so this also covers
                // failures after the normal Close. Both buttons are turned off and codeModif is
                // emptied, so no half-loaded closing can be saved or printed.
                Conn.Close();
                codeModif = "";
                btEnregistrer.IsEnabled = false;
                btImprimer.IsEnabled = false;
                MessageBox.Show("Erreur survenue lors de la connexion à la base de données... " + "\nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

    }
}
