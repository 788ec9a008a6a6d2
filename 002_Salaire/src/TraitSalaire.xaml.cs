/*
 * Code-behind for a WPF payroll window. It turns a period code into a readable label, a day count
 * and a worked-time ratio (`_indexWorked`), and formats and rounds amounts. It also builds one row
 * of controls for each extra allowance (`mesVarInd`) and each extra deduction (`mesVarRet`), then
 * totals those rows. `CreateAutres` must run before `TraitIndAuto`, `TraitRetAuto` and
 * `LoadAutresEncours`, because those three find each amount box by its fixed child position inside
 * the rows it builds. `DecodeCode` should run before `TraitIndAuto`, because fixed allowances are
 * multiplied by the `_indexWorked` it leaves behind.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Windows.Threading;

namespace Salaire_
{
    public partial class TraitSalaire : Window
    {
        private OleDbConnection Conn = new OleDbConnection();
        private OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        private DataSet dsTrait = new DataSet();
        private DataSet dsEmp = new DataSet();
        private DataSet dsAvtg = new DataSet();
        public DataTable mesEmp = new DataTable();
        public DataTable monEmp = new DataTable();
        public DataTable carrierEmp = new DataTable();
        private DataTable mesParam = new DataTable();
        private DataTable mesConfig = new DataTable();
        private DataTable mesTrait = new DataTable();
        private DataTable mesTauxImp = new DataTable();
        private DataTable mesPlannig = new DataTable();
        private DataTable mesP = new DataTable();
        private DataTable mesCcout = new DataTable();
        private DataTable mesEncod = new DataTable();
        private DataTable mesNom = new DataTable();
        /// <summary>
        /// The static connection string is read once, when the window is built, so later changes to
        /// `ConnexionDATA._stringCon` do not reach this instance.
        /// </summary>
        public string StrConn = ConnexionDATA._stringCon;
        private bool _rech = true;
        private bool _isFirst = true;
        /// <summary>
        /// `msgPerso` keeps this default only when the constructor's second argument contains no
        /// '-'.
        /// </summary>
        private string codeModif = "", msgfAjout = "", _codePerio = "", _nom = "", _ancient = "", _salaire = "0", _prime = "0", _indem = "0",
            _lAv = "0", _restAv = "0", _tauxRem = "0", _FreqRem = "", _charge = "0", _debuP = "", _FinP = "", _bank = "", _etatCiv = "",
            _chLogo = "Resources\\logoToReplace.png", _nomS = "", _raisonS = "", _AdressS = "", _Boite = "", _TelS = "", _rccm = "",
            _nif = "", _numSecu = "", msgPerso = "Il existe un traitement en cours enregistré ", msgAlerte = "";
        /// <summary>
        /// Stays 100 unless the constructor receives a purely numeric second argument.
        /// </summary>
        public int _larechage = 100;

        private string _NomLicence = "";

        /// <summary>
        /// `_threcharge` carries one of two things: a number, stored in `_larechage`, or a value
        /// containing '-', stored in `_coperiBis`, which also chooses the message text.
        /// </summary>
        public TraitSalaire(string _codeE, string _threcharge, string Nomlicence)
        {
            InitializeComponent();
            lbDateJour.Content = DateTime.Today;
            // With no '-', the text must parse as an integer: "250" sets `_larechage` to 250,
            // while "" or "abc" throws `FormatException` and the window is never built.
            _larechage = !_threcharge.Contains('-') ? int.Parse(_threcharge) : _larechage;
            _coperiBis = !_threcharge.Contains('-') ? "" : _threcharge;
            // A value containing '-' that is longer than one character gives "Bulletin de salaire
            // "; a lone "-" gives the sending message instead.
            msgPerso = !_threcharge.Contains('-') ? msgPerso : _threcharge.Length > 1 ? "Bulletin de salaire " : "Envoi des belletins pour la période ";
            // `_codeEmp` is set before `ChargerTraitSalaire` runs, because that call receives it.
            _codeEmp = _codeE;
            _NomLicence = Nomlicence;
            ChargerTraitSalaire(_codeEmp);
            LierParam();
            ChargerEmp(false);
         }

        DateTime laDate_periode = DateTime.Today;
        private string _lePays = "Niger", _local = "";

        //Compte et nom du poste de paie
        private string _CompteSB = "", _ComptePrime = "", _CompteIndem = "", _CompteHeure = "", _CompteAutreAvan = "", _CompteAvance = "", _CompteSecu = "", _CompteImpot = "";
        private string _NomSB = "", _NomPrime = "", _NomIndemL = "", _NomIndemT = "", _NomIndemR = "", _NomIndemI = "", _NomIndemE = "", 
            _NomIndemA = "", _NomIndemU = "", _NomIndem3 = "", _NomIndem4 = "", _NomAutreAvan1 = "", _NomAutreAvan2 = "", _NomAutreAvan3 = "", _NomAvance = "",
            _NomAutreRetenu1 = "", _NomAutreRetenu2 = "", _NomAutreRetenu3 = "", _NomCotiz = "", _NomImpo = "", _NomCotiz2 = "", _NomImpo2 = "",
         _NomCotiz3 = "", _NomImpo3 = "", _NomCotiz4 = "", _NomAssurance = "";
        //Impostable indemnité
        private bool _isPrimeAnc = true, _isImpPrime = true, _isImpIdemL = true, _isImpIdemR = true, _isImpIdemI = true, _isImpIdemE = true, 
            _isImpIdemA = true, _isImpIdemU = true, _isImpIdem3 = true, _isImpIdem4 = true, _isImpHeureSup = true,
       _isCtzPrime = true, _isCtzIdemL = true, _isCtzIdemR = true, _isCtzIdemI = true, _isCtzIdemE = true, _isCtzIdemA = true,
            _isCtzIdemU = true, _isCtzIdem3 = true, _isCtzIdem4 = true, _isCtzHeureSup = true;

        //autres Param0
        private int _TauxMajoration = 24;
        private string _NomHeureSup1 = "", _NomHeureSup2 = "", _NomHeureSup3 = "", _NomHeureSup4 = "";
        private bool _isfarko = true, _isImprAuto = true, _isMarieSal = true;

        //Param employé
        private string _Matricule = "", _Secu = "", _Catg = "", _Statut = "", _Fonction = "", _DeptEmp = "", _Dent = "", _LeDepartement = "", _LeService = "", _LaPosition = "",
            _PDecimal = "", _leforma = "";
        private string _convention = "";
        //Nbr enfants en charge
        private string _chargeSen = "";
        private bool _Pasdedans = true;
        private Import_Export _Export = new Import_Export();
        public string _codeEmp = "";
        public string _coperiBis = "";
        public string _codPlus = "";
        public string codeAuto = "";

        bool isImpo1 = true, isImpo2 = true, isImpo3 = true, isCtiz1 = true, isCtiz2 = true, isCtiz3 = true, isCtiz4 = true;//Imposable
       
        string _nomApv1 = "", _stApv1 = "", _sgnApv1 = "";
   
        string _whoSigne = "";

        bool isDeducCtz1 = true, isDeducCtz2 = true, isDeducCtz3 = true, isDeducCtz4 = true;

        DataTable mesEnfant = new DataTable();
        DataTable mesAutIndEmp = new DataTable();//(autre indem)
        DataTable mesAutRetEmp = new DataTable();
        DataTable mesDateFin = new DataTable();
        DataTable mesVarInd = new DataTable();
        DataTable mesVarRet = new DataTable();

        DataTable mesAutIndTrt = new DataTable();//(autre indem)
        DataTable mesAutRetTrt = new DataTable();
        string _indiceCtz = "0";
        string _leGrade = "", _lEchelo = "", _Affil = "";
        string _where = "";
        string _wher1 = "";
        string _andor = "";

        int _jourPaie = 24;
        DataTable mesAvtg = new DataTable();
        DataSet dsTraitCNG = new DataSet();
        DataTable mesCNG = new DataTable();
        DataTable mesCNG2 = new DataTable();

        /// <summary>
        /// `_jourMois` and `_jourToWork` are numeric strings that `DecodeCode` rewrites; if
        /// `_jourToWork` already holds a number, that number is kept over the month length.
        /// </summary>
        string _MoisLettre = "", _jourMois = "30", _jourToWork = "", _jourConges = "", _jourDeducCong = "";
        /// <summary>
        /// `_indexWorked` is the share of the period counted as worked (1 means full pay) and
        /// multiplies every fixed allowance in `TraitIndAuto`; `_indexWorkedBis` is the same value
        /// rounded to four decimals.
        /// </summary>
        float _indexWorked = 1f, _indexWorkedBis = 1f;
        /// <summary>
        /// When `_isProrata` is false, `DecodeCode` forces `_indexWorked` to 1; `isReadOnly` is
        /// recomputed in `CreateAutres` from `_codPlus`.
        /// </summary>
        bool _isProrata = true, isReadOnly = true;
        int posiCNG = -1, posi13M = -1, posiGRT = -1;
        /// <summary>
        /// `_dossierFichier` is built once from `ConnexionDATA._dirPath` with a "dossierFichier"
        /// subfolder appended.
        /// </summary>
        private string _BazMut = "0", _dossierFichier = ConnexionDATA._dirPath + "\\dossierFichier";
        int acquis = 30;
        private string _nomCol = "CodeEmp", strAssur = "";
        double _tailSign = 100d;

        /// <summary>
        /// Returns the day count of month `_mois` as a string. A year non-numeric text makes
        /// `int.Parse` throw here, and callers must catch it.
        /// </summary>
        public string JourMois(string _lannee, int _mois)
        {
            int _vvtdMod = int.Parse(_lannee) / 4;
            float _vfltMod = (float.Parse(_lannee) / 4);
            // A leap year here means a year divisible by 4, and nothing else. A year of 12 gives 3
            // and 3.0, a difference of 0, so it counts as leap. A year of 10 gives 2 and 2.5, so
            // (0.5)*10 = 5 > 0 and it does not.
            float _vmod = (_vfltMod - _vvtdMod) * 10;
            bool _visBisextil = _vmod > 0 ? false : true;



            // Index 0 is a blank entry so that months 1 to 12 index directly. Month 0 returns "",
            // and a month above 12 throws `IndexOutOfRangeException`.
            string[] _jourem = new string[] { "", "31", "28", "31", "30", "31", "30", "31", "31", "30", "31", "30", "31" };
            string _njmois = _jourem[_mois];
            // Only February changes, going from "28" to "29" in a leap year.
            _njmois = _visBisextil && _mois == 2 ? (int.Parse(_njmois) + 1).ToString() /*el bissextil plus jour-fev */ : _njmois;


            return _njmois;
        }

        /// <summary>
        /// Splits a "year-part" code on '-' and returns "LABEL year". As side effects it sets
        /// `_jourMois`, `_jourToWork`, `_indexWorked`, `_indexWorkedBis` and possibly
        /// `tbObservation`. If anything fails (for example a code with no '-'), the error is shown
        /// and the input comes back unchanged.
        /// </summary>
        private string DecodeCode(string _leCode)
        {
            string res = _leCode;
            try
            {
                char[] cts = new[] { '-' };
                var sp = _leCode.Split(cts);
                string s_annee = sp[0];
                string s_code = sp[1];
                // A numeric second part is read as a month number; other parts are read by their
                // leading letters further down.
                if (IsNumeric(s_code))
                {
                    int mois = int.Parse(s_code);
                    // A month above 12 keeps its digits, but the `JourMois` call below then
                    // throws, so the catch returns the code unchanged.
                    switch (mois)
                    {
                        case 1: s_code = "JANVIER"; break;
                        case 2: s_code = "FEVRIER"; break;
                        case 3: s_code = "MARS"; break;
                        case 4: s_code = "AVRIL"; break;
                        case 5: s_code = "MAI"; break;
                        case 6: s_code = "JUIN"; break;
                        case 7: s_code = "JUILLET"; break;
                        case 8: s_code = "AOUT"; break;
                        case 9: s_code = "SEPTEMBRE"; break;
                        case 10: s_code = "OCTOBRE"; break;
                        case 11: s_code = "NOVEMBRE"; break;
                        case 12: s_code = "DECEMBRE"; break;
                        default: break;

                    }
                    _jourMois = JourMois(s_annee, mois);
                    // Keeps a `_jourToWork` set earlier if it is numeric; otherwise uses the month
                    // length from `JourMois`.
                    _jourToWork = IsNumeric(_jourToWork) ? _jourToWork : _jourMois;        
                    // When more than 40 units are to be worked, each count in `_nbrAbsNJ` weighs 8
                    // units instead of 1.
                    int _jourReduction = int.Parse(_jourToWork) > 40 ? 8 : 1;
                    // Worked example: `_jourToWork` "30" with `_nbrAbsNJ` 3 gives 1 - 3/30 = 0.9.
                    // With "173" and 2, the result is 1 - 16/173 ≈ 0.9075.
                    _indexWorked = (1 - ((_nbrAbsNJ * _jourReduction) / float.Parse(_jourToWork)));
                    // If the reduction is larger than the days to work, the ratio is clamped to 0
                    // and never goes negative.
                    _indexWorked = _indexWorked < 0 ? 0 : _indexWorked;
                }
                else if (s_code.StartsWith("C"))
                {
                    // Leave periods use `_jourConges` as the day count.
                    s_code = "CONGES";
                    _jourMois = _jourConges;
                    // Days to work are leave days minus deducted days when both are numeric: 30
                    // and 5 give "25". Otherwise they fall back to `_jourMois`.
                    _jourToWork = (IsNumeric(_jourConges) && IsNumeric(_jourDeducCong)) ? (int.Parse(_jourConges) - int.Parse(_jourDeducCong)).ToString() : _jourMois;
                    int _jourToWork2 = IsNumeric(_jourToWork) ? int.Parse(_jourToWork) : 0;
                    // Leave periods are never prorated, so the ratio is fixed at 1.
                    _indexWorked = 1;
                    _indexWorked = _indexWorked < 0 ? 0 : _indexWorked;
                }
                else
                {
                    // A second part starting with "13" or "G" gets its own label; anything else is
                    // labelled as an account settlement.
                    s_code = s_code.StartsWith("13") ? "TREIZIEME MOIS" :
                        s_code.StartsWith("G") ? "GRATIFICATION" : "SOLDE DU COMPTE";
                    _indexWorked = 1;
                    // Uses the month of the date picked in `dpDateDuNT`. With no date selected,
                    // `.Value` throws, and the catch shows the message.
                    _jourToWork = !IsNumeric(_jourToWork) ? JourMois(dpDateDuNT.SelectedDate.Value.Year.ToString(), dpDateDuNT.SelectedDate.Value.Month) : _jourToWork;
                }
                // Rounds to four decimals through a text round trip; `ToString` and `float.Parse`
                // both use the current culture, so the separator matches. For example, 0.90751
                // becomes 0.9075.
                _indexWorkedBis = float.Parse(_indexWorked.ToString(".0000"));
                _indexWorked = _isProrata ? _indexWorked : 1f;
                // The notice is shown only for a real prorata. For example, 0.9075 displays a
                // coverage of 90.75% in violet.
                if (_indexWorked < 1)
                {
                    _indexWorked = _indexWorkedBis;
                    tbObservation.Text = "Le salaire est au prorata des jours travaillés : soit une couverture de " + (_indexWorked * 100).ToString(".00") + "%";
                    tbObservation.Foreground = Brushes.BlueViolet;
                }

                res = s_code + " " + s_annee;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return res;
        }

        /// <summary>
        /// Builds a zero-digit pattern sized to the value, not the formatted value itself. The
        /// digits are grouped in threes with spaces, and a decimal suffix follows: precision 2
        /// gives ".00", 1 gives ".0", 0 gives "", and any other value gives ".000".
        /// </summary>
        public string format(string _chiffre, int precision)//precision correspond au note après la virgule
        {
            string _return = "";
            try
            {
                float _val = float.Parse(_chiffre);
                string _f = precision == 2 ? ".00" : precision == 1 ? ".0" : precision == 0 ? "" : ".000";
                // Anything below 10, negatives included, takes the shortest pattern. For example,
                // "1234.5" with precision 2 falls in the `< 10000` branch and returns "0 000.00".
                if (_val < 10)
                {
                    _return = "0" + _f;
                }
                else if (_val < 100)
                {
                    _return = "00" + _f;
                }
                else if (_val < 1000)
                {
                    _return = "000" + _f;
                }
                else if (_val < 10000)
                {
                    _return = "0 000" + _f;
                }
                else if (_val < 100000)
                {
                    _return = "00 000" + _f;
                }
                else if (_val < 1000000)
                {
                    _return = "000 000" + _f;
                }
                else if (_val < 10000000)
                {
                    _return = "0 000 000" + _f;
                }
                else if (_val < 100000000)
                {
                    _return = "00 000 000" + _f;
                }
                else if (_val < 1000000000)
                {
                    _return = "000 000 000" + _f;
                }
                else if (_val < 10000000000)
                {
                    _return = "0 000 000 000" + _f;
                }
                else
                {
                    _return = "000 000 000 000" + _f;
                }
            }
            catch (Exception)
            {
                #region 
                // Text that does not parse as a float lands here, and the method returns "".
                MessageBoxResult _result = MessageBox.Show("Erreur survenue lors de la construction du format d'affichage, vérifiez les données et réessayez", "Salaire+ : Construction format affichage",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                #endregion
            }
            return _return;
        }

        /// <summary>
        /// Rounds to a whole number using the fraction in hundredths and returns it as text;
        /// `TraitIndAuto` parses the result back into an int.
        /// </summary>
        private string float_to_int(float _lefloat)
        {
            int _a = (int)_lefloat;
            try
            {
                float _decimal = (_lefloat - _a) * 100;
                // A fraction below 0.46 rounds down and one above 0.54 rounds up. Between them,
                // inclusive, the result goes to the even integer. So 12.50 gives 12, 13.50 gives
                // 14, 13.47 gives 14 and 12.53 gives 12.
                if (_decimal < 46)
                    _a = _a + 0;
                else if (_decimal > 54)
                    _a = _a + 1;
                else if (_a % 2 == 0)
                    _a = _a + 0;
                else
                    _a = _a + 1;
            }
            catch (Exception exs)
            {
                #region
                MessageBoxResult result = MessageBox.Show(exs.Message + "Erreur survenue lors de le l'arrondi", "Salaire+ : Construction format affichage",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                #endregion
            }
            return _a.ToString();
        }

        /// <summary>
        /// Rebuilds the allowance and deduction rows from `mesVarInd` and `mesVarRet`. Clearing
        /// first means repeated calls do not stack duplicate rows. A row flag that is not "True" or
        /// "False" makes `bool.Parse` throw, and the panels stay partly built.
        /// </summary>
        private void CreateAutres()
        {
            try
            {
                spAutIdFix.Children.Clear();
                spAutIdVar.Children.Clear();
                spAutRet.Children.Clear();
                WrapPanel wpB;
                CheckBox ckbin, ckbCtz;
                TextBox tbin, tb;
                bool _isVariable = false;
                int i = 0;
                _hautAutIdFix = 0;
                _hautAutIdVar = 0;
                // Each allowance row holds, in order: [0] a hidden taxable checkbox, [1] a hidden
                // contribution checkbox, [2] a blank box, [3] the name, [4] a blank base box and
                // [5] the amount box. `TraitIndAuto` and `LoadAutresEncours` read positions 0, 1
                // and 5.
                foreach (DataRow dr in mesVarInd.AsEnumerable())
                {
                    _isVariable = bool.Parse(dr["isVariable"].ToString());
                    wpB = new WrapPanel(); wpB.Height = 20; wpB.Name = "wpAutId" + i; wpB.Width = 884;
                    ckbin = new CheckBox(); ckbin.Name = "ckbisImpId" + i; ckbin.Height = 20; ckbin.Width = 0; ckbin.IsChecked = bool.Parse(dr["isImposable"].ToString());
                    wpB.Children.Add(ckbin);
                    ckbCtz = new CheckBox(); ckbCtz.Name = "ckbisCtzId" + i; ckbCtz.Height = 20; ckbCtz.Width = 0; ckbCtz.IsChecked = bool.Parse(dr["isCotisable"].ToString());
                    wpB.Children.Add(ckbCtz);
                    tbin = new TextBox(); tbin.Name = "tbFx" + i; tbin.Height = 20; tbin.Width = 35; tbin.Margin = new Thickness(1); tbin.IsReadOnly = true; tbin.Background = Brushes.Transparent;
                    tbin.BorderBrush = Brushes.Transparent;
                    wpB.Children.Add(tbin);
                    tb = new TextBox(); tb.Name = "tbNomIdFx" + i; tb.Height = 20; tb.Width = 235; tb.VerticalContentAlignment = VerticalAlignment.Center; tb.Margin = new Thickness(1); tb.IsReadOnly = true;
                    tb.Background = Brushes.Transparent; tb.BorderBrush = Brushes.Transparent; tb.Padding = new Thickness(1, -1, 1, 1); tb.TextAlignment = TextAlignment.Right;
                    tb.Tag = dr["NomVariable"].ToString();
                    tb.Text = dr["NomComplet"].ToString();
                    wpB.Children.Add(tb);
                    tbin = new TextBox(); tbin.Name = "tbBaseIdFx" + i; tbin.Height = 20; tbin.Width = 152; tbin.Margin = new Thickness(1); tbin.IsReadOnly = true; tbin.Background = Brushes.Transparent;
                    tbin.BorderBrush = Brushes.Transparent;
                    wpB.Children.Add(tbin);
                    // Only variable allowances can be typed into; fixed ones are filled by
                    // `TraitIndAuto` from employee data.
                    tb = new TextBox(); tb.Name = "tbRevenuIdFx" + i; tb.Height = 20; tb.Width = 85; tb.VerticalContentAlignment = VerticalAlignment.Center; tb.Margin = new Thickness(1); tb.IsReadOnly = _isVariable ? false : true; tb.Background = Brushes.Transparent;
                    tb.BorderBrush = Brushes.Transparent; tb.TextAlignment = TextAlignment.Right; tb.HorizontalContentAlignment = HorizontalAlignment.Right; tb.Padding = new Thickness(0); tb.Foreground = Brushes.Gray;
                    tb.Tag = dr["NomVariable"].ToString();
                    tb.Text = "0";
                    tb.GotFocus += new RoutedEventHandler(tbToReload_GotFocus);
                    tb.LostFocus += tbReload_LostFocus;
                    // The pre-fill from `_avtgForEmp` matches the lowercased tag against each
                    // `_avtgVar` entry by exact comparison, so only lowercase entries can match.
                    // The '.' in the stored value becomes ','.
                    if (_isVariable)
                        if (_IsavtgForEmp)
                            foreach (string col in _avtgVar)
                            {
                                if (tb.Tag.ToString().ToLower() == col)
                                {
                                    tb.Text = _avtgForEmp[col].ToString().Replace(".", ",");
                                    break;
                                }
                            }
                    wpB.Children.Add(tb);
                    // Each row adds 20 to the height total of the panel that receives it.
                    if (_isVariable)
                    {
                        spAutIdVar.Children.Add(wpB);
                        _hautAutIdVar += 20;
                    }
                    else
                    {
                        spAutIdFix.Children.Add(wpB);
                        _hautAutIdFix += 20;
                    }
                    i++;
                }
                i = 0;
                _hautAutRet = 0;
                // Fixed deduction amounts can be edited only when `_codPlus` is non-empty;
                // variable ones can always be edited.
                isReadOnly = string.IsNullOrEmpty(_codPlus) ? true : false;
                // Each deduction row holds, in order: [0] a hidden checkbox marking the row as
                // variable, [1] a blank box, [2] the name, [3] a blank base box, [4] the amount
                // box and [5] a blank box. `TraitRetAuto` reads positions 0 and 4.
                foreach (DataRow dr in mesVarRet.AsEnumerable())
                {
                    _isVariable = bool.Parse(dr["isVariable"].ToString());
                    wpB = new WrapPanel(); wpB.Height = 20; wpB.Name = "wpAutRet" + i; wpB.Width = 884;
                    ckbin = new CheckBox(); ckbin.Name = "ckbisVar" + i; ckbin.Height = 20; ckbin.Width = 0; ckbin.IsChecked = _isVariable;
                    wpB.Children.Add(ckbin);
                    tbin = new TextBox(); tbin.Name = "tbCompteAutRet" + i; tbin.Height = 20; tbin.Width = 35; tbin.Margin = new Thickness(1); tbin.IsReadOnly = true; tbin.Background = Brushes.Transparent;
                    tbin.BorderBrush = Brushes.Transparent;
                    wpB.Children.Add(tbin);
                    tb = new TextBox(); tb.Name = "tbNomAutRet" + i; tb.Height = 20; tb.Width = 235; tb.VerticalContentAlignment = VerticalAlignment.Center; tb.Margin = new Thickness(1); tb.IsReadOnly = true;
                    tb.Background = Brushes.Transparent; tb.BorderBrush = Brushes.Transparent; tb.TextAlignment = TextAlignment.Right;
                    tb.Tag = dr["NomVariable"].ToString();
                    tb.Text = dr["NomComplet"].ToString();
                    wpB.Children.Add(tb);
                    tbin = new TextBox(); tbin.Name = "tbBaseAutRet" + i; tbin.Height = 20; tbin.Width = 395; tbin.Margin = new Thickness(1); tbin.IsReadOnly = true; tbin.Background = Brushes.Transparent;
                    tbin.BorderBrush = Brushes.Transparent;
                    wpB.Children.Add(tbin);
                    tb = new TextBox(); tb.Name = "tbRetenuAutRet" + i; tb.Height = 20; tb.Width = 80; tb.VerticalContentAlignment = VerticalAlignment.Center; tb.Margin = new Thickness(1);
                    tb.IsReadOnly = _isVariable ? false : isReadOnly;
                    tb.Background = Brushes.Transparent; tb.BorderBrush = Brushes.Transparent; tb.TextAlignment = TextAlignment.Right;
                    tb.HorizontalContentAlignment = HorizontalAlignment.Right; tb.Padding = new Thickness(0); tb.Foreground = Brushes.Gray;
                    tb.Tag = dr["NomVariable"].ToString();
                    tb.Text = "0";
                    tb.GotFocus += new RoutedEventHandler(tbToReload_GotFocus);
                    tb.LostFocus += tbReload_LostFocus;
                    if (_isVariable)
                        if (_IsavtgForEmp)
                            foreach (string col in _avtgVar)
                            {
                                if (tb.Tag.ToString().ToLower() == col)
                                {
                                    tb.Text = _avtgForEmp[col].ToString().Replace(".", ",");
                                    break;
                                }
                            }
                    wpB.Children.Add(tb);
                    tbin = new TextBox(); tbin.Name = "tbVideRet" + i; tbin.Height = 20; tbin.Width = 102; tbin.Margin = new Thickness(1); tbin.IsReadOnly = true; tbin.Background = Brushes.Transparent;
                    tbin.BorderBrush = Brushes.Transparent;
                    wpB.Children.Add(tbin);
                    spAutRet.Children.Add(wpB);
                    _hautAutRet += 20;
                    i++;
                }
            }
            catch (Exception exz)
            {
                MessageBox.Show(exz.Message, "Salaire+ : Autres", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Sets each allowance row's amount and totals them into `_sBAutId`. The taxable share goes
        /// to `_IpBAutId` when checkbox 0 is ticked, and the contributable share goes to
        /// `_CzBAutId` when checkbox 1 is ticked. A non-numeric amount throws out of this method,
        /// because nothing here catches it.
        /// </summary>
        private void TraitIndAuto(bool _isVariable)
        {
            _sBAutId = 0; _IpBAutId = 0; _CzBAutId = 0;
            string code = "";
            float _val = 0f;
            int i = 0;
            WrapPanel wp;
            TextBox tb;
            CheckBox ckb, ckbCtz;
            if (!_isVariable)//fixe
            {
                i = spAutIdFix.Children.Count;
                for (int j = 0; j < i; j++)
                {
                    wp = spAutIdFix.Children[j] as WrapPanel;
                    ckb = wp.Children[0] as CheckBox;
                    ckbCtz = wp.Children[1] as CheckBox;
                    tb = wp.Children[5] as TextBox;
                    code = "";
                    // After this loop code holds the value from the last employee row, or stays
                    // empty when the table is empty.
                    foreach (DataRow dr in mesAutIndEmp.AsEnumerable())
                    {
                        code = dr[tb.Tag.ToString()].ToString();
                    }
                    code = string.IsNullOrEmpty(code) ? "0" : code;
                    // Fixed amounts are prorated. For example, 15000 at `_indexWorked` 0.9 becomes
                    // 13500.
                    _val = float.Parse(code) * _indexWorked;
                    // When `_PDecimal` is empty, the amount is rounded with `float_to_int`: 1234.5
                    // × 0.9 = 1111.05 has a fraction of 5 hundredths, which gives 1111.
                    _val = _PDecimal == "" ? int.Parse(float_to_int(_val)) : _val;
                    tb.Text = _val.ToString();
                    _sBAutId += _val;
                    _IpBAutId += ckb.IsChecked.Value ? _val : 0f;
                    _CzBAutId += ckbCtz.IsChecked.Value ? _val : 0f;
                }
            }
            else
            {
                i = spAutIdVar.Children.Count;
                for (int j = 0; j < i; j++)
                {
                    wp = spAutIdVar.Children[j] as WrapPanel;
                    ckb = wp.Children[0] as CheckBox;
                    ckbCtz = wp.Children[1] as CheckBox;
                    tb = wp.Children[5] as TextBox;
                    // Variable amounts are taken as typed, with no prorata. Swapping '.' for ','
                    // lets a point-typed decimal parse under a comma-separator culture.
                    code = tb.Text.Replace(".", ",");
                    code = string.IsNullOrEmpty(code) ? "0" : code;
                    _val = float.Parse(code);
                    tb.Text = code;
                    _sBAutId += _val;
                    _IpBAutId += ckb.IsChecked.Value ? _val : 0f;
                    _CzBAutId += ckbCtz.IsChecked.Value ? _val : 0f;
                }
            }
        }

        /// <summary>
        /// Totals the deduction rows into `_RtAut`. Fixed rows are refilled from employee data
        /// unless `_reload` is set; variable rows, and every row during a reload, keep the typed
        /// text.
        /// </summary>
        private void TraitRetAuto()
        {
            _RtAut = 0;
            string code = "";
            float _val = 0;
            int i = spAutRet.Children.Count;
            WrapPanel wp;
            TextBox tb;
            CheckBox ckbisVar;
            string code2 = "";
            for (int j = 0; j < i; j++)
            {
                wp = spAutRet.Children[j] as WrapPanel;
                ckbisVar = wp.Children[0] as CheckBox;
                tb = wp.Children[4] as TextBox;
                code = tb.Tag.ToString();
                // The end-date column pairs with the amount column by the tag's last two
                // characters: a tag ending "01" reads "DateFinRet01". A tag shorter than two
                // characters makes `Substring` throw.
                code2 = "DateFinRet" + code.Substring(code.Length - 2, 2);
                if (!ckbisVar.IsChecked.Value && !_reload)
                {
                    string colonne = code, colonneFin = code2;
                    code = ""; code2 = "";
                    // Each loop leaves the value from the last row of its table, or "" when the
                    // table is empty.
                    foreach (DataRow dr in mesAutRetEmp.AsEnumerable())
                    {
                        code = dr[colonne].ToString();
                    }
                    foreach (DataRow dr in mesDateFin.AsEnumerable())
                    {
                        code2 = dr[colonneFin].ToString();
                    }
                    if (!String.IsNullOrEmpty(code2))
                    {
                        try
                        {
                            // A deduction whose end date has already passed counts as 0, and its
                            // row is painted yellow.
                            if (DateTime.Parse(code2) < DateTime.Today)//l'échéum de l'avance est inférrieur à aujord'hui
                            {
                                code = "0";
                                wp.Background = Brushes.Yellow;
                            }
                        }
                        catch (Exception)
                        {
                            // An end date that cannot be parsed also zeroes the amount, but the
                            // row is not highlighted.
                            code = "0";
                        }
                    }
                }
                else
                    code = tb.Text.Replace(".", ",");
                // Empty text becomes "0" before parsing, so blank boxes add nothing to the total.
                code = string.IsNullOrEmpty(code) ? "0" : code;
                tb.Text = code;
                _val = float.Parse(code);
                _RtAut += _val;
            }
        }

        /// <summary>
        /// Fills the rows with amounts already saved for period `_codePeri`, with no prorata or
        /// rounding. It totals fixed allowances into `_sBAutIdFix`, variable allowances into
        /// `_sBAutIdVar` and deductions into `_RtAutAll`.
        /// </summary>
        private void LoadAutresEncours(string _codePeri)
        {            
            _sBAutIdFix = 0; _sBAutIdVar = 0; _RtAutAll = 0;
            string code = "";
            float _val = 0;int i = 0;
            WrapPanel wp;
            TextBox tb;
            // These queries are deferred and are re-run for every row. When several saved rows
            // share the period, the last one wins; when none matches, the amount is "0".
            EnumerableRowCollection<DataRow> query1 = from _info in mesAutIndTrt.AsEnumerable()
                                                                   where _info.Field<string>("CodePeriode") == _codePeri
                                                                   select _info;
            EnumerableRowCollection<DataRow> query2 = from _info in mesAutRetTrt.AsEnumerable()
                                                                   where _info.Field<string>("CodePeriode") == _codePeri
                                                                   select _info;
            i = spAutIdFix.Children.Count;
            for (int j = 0; j < i; j++)
            {
                wp = spAutIdFix.Children[j] as WrapPanel;
                tb = wp.Children[5] as TextBox;
                code = "";
                foreach (DataRow dr in query1)
                {
                    code = dr[tb.Tag.ToString()].ToString();
                }
                code = string.IsNullOrEmpty(code) ? "0" : code;
                tb.Text = code;
                _val = float.Parse(code);
                _sBAutIdFix += _val;
            }
            i = spAutIdVar.Children.Count;
            _val = 0;
            for (int j = 0; j < i; j++)
            {
                wp = spAutIdVar.Children[j] as WrapPanel;
                tb = wp.Children[5] as TextBox;
                code = "";
                // Fixed and variable allowances read the same saved rows and differ only in which
                // panel's boxes they fill.
                foreach (DataRow dr in query1)
                {
                    code = dr[tb.Tag.ToString()].ToString();
                }
                code = string.IsNullOrEmpty(code) ? "0" : code;
                tb.Text = code;
                _val = float.Parse(code);
                _sBAutIdVar += _val;
            }
            i = spAutRet.Children.Count;
            _val = 0;
            for (int j = 0; j < i; j++)
            {
                wp = spAutRet.Children[j] as WrapPanel;
                // Position 4 is the deduction amount box laid out by `CreateAutres`.
                tb = wp.Children[4] as TextBox;
                code = "";
                foreach (DataRow dr in query2)
                {
                    code = dr[tb.Tag.ToString()].ToString();
                }
                code = string.IsNullOrEmpty(code) ? "0" : code;
                tb.Text = code;
                _val = float.Parse(code);
                _RtAutAll += _val;
            }
        }
    }
}
