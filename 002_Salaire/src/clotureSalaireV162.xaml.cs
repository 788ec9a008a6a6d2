/*
 * Builds a WPF window that computes an employee's pay for one period: the constructor reads its
 * arguments into fields, then calls ChargerTraitSalaire, LierParam and ChargerEmp(false) in that
 * order. DecodeCode turns a period code into a printable label and sets the shared worked-fraction
 * _indexWorked and the day counts. CreateAutres builds one row of controls per extra indemnity or
 * deduction from mesVarInd and mesVarRet. TraitIndAuto and TraitRetAuto then read those rows back
 * by child position to fill the amounts and sum them. Fixed indemnities are scaled by
 * _indexWorked, so DecodeCode must run before TraitIndAuto for the proration to apply, and
 * CreateAutres must run before both totalling methods.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using System.Data.OleDb;
using System.Windows.Shell;
using System.Windows.Threading;
namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour clotureSalaireV162.xaml
    /// </summary>
    public partial class Cloture : Window
    {
        #region "Var globale"
            OleDbConnection Conn = new OleDbConnection();
            OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
            DataSet dsTrait = new DataSet();
            DataSet dsEmp = new DataSet();
            public DataTable mesEmp = new DataTable();
            /// <summary>
            /// DecodeCode reads JoursCongesEmp and var50 from this table. With several rows the
            /// last one wins; with none, the leave-day fields keep their previous values.
            /// </summary>
            public DataTable monEmp = new DataTable();
            public DataTable carrierEmp = new DataTable();
            DataTable mesParam = new DataTable();
            DataTable mesConfig = new DataTable();
            DataTable mesTrait = new DataTable();
            DataTable mesTauxImp = new DataTable();
            DataTable mesPlannig = new DataTable();
            DataTable mesP = new DataTable();
            DataTable mesCcout = new DataTable();
            DataTable mesEncod = new DataTable();
            DataTable mesNom = new DataTable();
            DataTable mesEnfant = new DataTable();
            DataTable mesAutParam = new DataTable();
            /// <summary>
            /// TraitIndAuto reads fixed indemnity amounts from this table, using the column named
            /// by each row's Tag. Only the last row is used.
            /// </summary>
            DataTable mesAutIndEmp = new DataTable();
            /// <summary>
            /// TraitRetAuto reads non-variable deduction amounts from this table, using the column
            /// named by each row's Tag. Only the last row is used.
            /// </summary>
            DataTable mesAutRetEmp = new DataTable();
            /// <summary>
            /// Holds deduction end dates in columns named DateFinRet plus the last two characters
            /// of the deduction's variable name. TraitRetAuto reads only the last row.
            /// </summary>
            DataTable mesDateFin = new DataTable();
            /// <summary>
            /// Each row becomes one indemnity line in CreateAutres. Columns isVariable, isImposable
            /// and isCotisable must hold text that bool.Parse accepts, and NomVariable and
            /// NomComplet are read as text.
            /// </summary>
            DataTable mesVarInd = new DataTable();
            /// <summary>
            /// Each row becomes one deduction line in CreateAutres. Only isVariable, NomVariable
            /// and NomComplet are read.
            /// </summary>
            DataTable mesVarRet = new DataTable();
            DataTable mesAutIndTrt = new DataTable();
            DataTable mesAutRetTrt = new DataTable();
            string _indiceCtz = "0";
            string _leGrade = "";
            string _lEchelo = "";
            string _Affil = "";
            private string _where = "";
            private string _wher1 = "";
            private string _andor = "";
            private bool _rech = true;
            private bool _isFirst = true;
            string codeModif = "";
            string msgfAjout = "";
            /// <summary>
            /// Taken from ConnexionDATA._stringCon when the window object is created, so a later
            /// change to that value does not reach this instance.
            /// </summary>
            public string StrConn = ConnexionDATA._stringCon;
            int _jourPaie = 24;
            DataTable mesAvtg = new DataTable();
            DataSet dsTraitCNG = new DataSet();
            DataTable mesCNG = new DataTable();
            DataTable mesCNG2 = new DataTable();
            string _codePerio = "";
            string _MoisLettre = "";
            private string _nom = "";
            private string _ancient = "";
            private string _salaire = "0";
            private string _prime = "0";
            private string _indem = "0";
            private string _lAv = "0";
            private string _restAv = "0";
            private string _tauxRem = "0";
            private string _FreqRem = "";
            private string _charge = "0";
            private string _debuP = "";
            private string _FinP = "";
            private string _bank = "";
            private string _etatCiv = "";
            private string _chLogo = "Resources\\logoToReplace.png";
            private string _nomS = "";
            private string _jourMois = "30";
            private string _raisonS = "";
            private string _AdressS = "";
            private string _Boite = "";
            private string _TelS = "";
            private string _rccm = "";
            private string _nif = "";
            private string _numSecu = "";
            /// <summary>
            /// Stays empty until DecodeCode sets it. When it is not numeric, DecodeCode falls back
            /// to the month length for a month code, or to the leave-day count for a leave code.
            /// </summary>
            private string _jourToWork = "";
            /// <summary>
            /// Fraction of the period counted as worked, clamped to at least 0 by DecodeCode.
            /// TraitIndAuto multiplies every fixed indemnity by it, so its default of 1 means no
            /// proration.
            /// </summary>
            private float _indexWorked = 1f;
            /// <summary>
            /// Copy of the worked fraction rounded to four decimals. DecodeCode substitutes it only
            /// when the fraction is below 1.
            /// </summary>
            private float _indexWorkedBis = 1f;
            /// <summary>
            /// When false, DecodeCode forces _indexWorked back to 1 after computing it. The
            /// observation text is then never shown.
            /// </summary>
            private bool _isProrata = true;
            /// <summary>
            /// Recomputed in CreateAutres: true when _codPlus is null or empty. It makes
            /// non-variable deduction amounts read-only.
            /// </summary>
            private bool isReadOnly = true;
            private string msgPerso = "Il existe un traitement en cours enregistré ";
            private string msgAlerte = "";
            /// <summary>
            /// Default kept only when the constructor's second argument contains a dash; otherwise
            /// that argument replaces it.
            /// </summary>
            public int _larechage = 100;
//--------------------------------------
            private string _NomLicence = "";
//--------------------------------------
            private DateTime laDate_periode = DateTime.Today;
//--------------------------------------
            private string _lePays = "Niger";
            private string _local = "";
//--------------------------------------
            private string _CompteSB = "";
            private string _ComptePrime = "";
            private string _CompteIndem = "";
            private string _CompteHeure = "";
            private string _CompteAutreAvan = "";
            private string _CompteAvance = "";
            private string _CompteSecu = "";
            private string _CompteImpot = "";
//--------------------------------------
            private string _NomSB = "";
            private string _NomPrime = "";
            private string _NomIndemL = "";
            private string _NomIndemT = "";
            private string _NomIndemR = "";
            private string _NomIndemI = "";
            private string _NomIndemE = "";
            private string _NomIndemA = "";
            private string _NomIndemU = "";
            private string _NomIndem3 = "";
            private string _NomIndem4 = "";
            private string _NomAutreAvan1 = "";
            private string _NomAutreAvan2 = "";
            private string _NomAutreAvan3 = "";
            private string _NomAvance = "";
            private string _NomAutreRetenu1 = "";
            private string _NomAutreRetenu2 = "";
            private string _NomAutreRetenu3 = "";
            private string _NomCotiz = "";
            private string _NomImpo = "";
            private string _NomCotiz2 = "";
            private string _NomImpo2 = "";
            private string _NomCotiz3 = "";
            private string _NomImpo3 = "";
            private string _NomCotiz4 = "";
            private string _NomAssurance = "";
//--------------------------------------
            private bool _isPrimeAnc = true;
            private int _TauxMajoration = 24;
            private bool _isImpPrime = true;
            private bool _isImpIdemL = true;
            private bool _isImpIdemT = true;
            private bool _isImpIdemR = true;
            private bool _isImpIdemI = true;
            private bool _isImpPrea = true;
            private bool _isImpAvan1 = true;
            private bool _isImpAvan2 = true;
            private bool _isImpAvan3 = true;
            private bool _isCtzPrime = true;
            private bool _isCtzIdemL = true;
            private bool _isCtzIdemT = true;
            private bool _isCtzIdemR = true;
            private bool _isCtzIdemI = true;
            private bool _isCtzPrea = true;
            private bool _isCtzAvan1 = true;
            private bool _isCtzAvan2 = true;
            private bool _isCtzAvan3 = true;
            private string _NomHeureSup1 = "";
            private string _NomHeureSup2 = "";
            private string _NomHeureSup3 = "";
            private string _NomHeureSup4 = "";
            private bool _isfarko = true;
            private bool _isImprAuto = true;
            private bool _isMarieSal = true;     
//--------------------------------------
            private string _Matricule = "";
            private string _Secu = "";
            private string _Catg = "";
            private string _Statut = "";
            private string _Fonction = "";
            private string _DeptEmp = "";
            private string _Dent = "";
            private string _LeDepartement = "";
            private string _LeService = "";
            private string _LaPosition = "";
            /// <summary>
            /// When empty, TraitIndAuto rounds fixed indemnity amounts to whole numbers through
            /// float_to_int.
            /// </summary>
            private string _PDecimal = "";
            private string _leforma = "";
            private string _convention = "";
            private string _chargeSen = "";
            private lesUsers _Lutilisateur = new lesUsers();
//Debut cng--------------------------------------
            private string _jourConges = "";
            private string _jourDeducCong = "";
            private string _BazMut = "0";
            private int posiCNG = -1;
            private int posi13M = -1;
            private int posiGRT = -1;
//--------------------------------------
            private string _salBrutRef = "0";
            private string _salBaseRef = "0";
            private string _nbrMoisPreavis = "0";
//--------------------------------------
            private string _entr = "";
            private string _dtDrSal = "";
//--------------------------------------
            private float tauxTr1 = 20f;
            private float tauxTr2 = 30f;
            private float tauxTr3 = 35f;
            private float tauxSeco = 100f;
            private float MaxJrsCn = 1000f;
            private float _plafonExon = 1000000f;
//--------------------------------------
            private Import_Export _Export = new Import_Export();
//--------------------------------------
            private bool _Pasdedans = true;
            public string _codeEmp = "";
            public string _coperiBis = "";
            public string _codPlus = "";
            public string codeAuto = "";
//--------------------------------------
            bool isImpo1 = true;
            bool isImpo2 = true;
            bool isImpo3 = true;
//--------------------------------------
            bool isCtiz1 = true;
            bool isCtiz2 = true;
            bool isCtiz3 = true;
            bool isCtiz4 = true;
//--------------------------------------
            private float _jrParMois = 2.5f;
            private string _nomApv1 = "";
            private string _stApv1 = "";
            private string _sgnApv1 = "";
            private string _whoSigne = "";
//--------------------------------------
            private bool isDeducCtz1 = true;
            private bool isDeducCtz2 = true;
            private bool isDeducCtz3 = true;
            private bool isDeducCtz4 = true;
//--------------------------------------
        #endregion
//--------------------------------------
        public Cloture(string _codeE, string _threcharge, string Nomlicence, lesUsers _UserEncours, DateTime _sortie)
        {
            InitializeComponent();
            lbDateJour.Content = DateTime.Today;
            // An argument containing '-' is treated as a period code and leaves _larechage at 100;
            // any other argument must parse as an int, or int.Parse throws out of the constructor.
            // Example: "5" gives _larechage = 5.
            _larechage = _threcharge.Contains('-') ?  _larechage : int.Parse(_threcharge);
            _coperiBis = _threcharge.Contains('-') ? _threcharge : "";
            // The message is chosen from the same argument. With a dash the default msgPerso
            // stays; a numeric argument longer than one character (e.g. "12") gives "Bulletin de
            // salaire "; a single character (e.g. "5") gives the sending message.
            msgPerso = _threcharge.Contains('-') ? msgPerso : _threcharge.Length > 1 ? "Bulletin de salaire " : "Envoi des belletins pour la période ";
            _codeEmp = _codeE;
            _NomLicence = Nomlicence;
            laDate_periode = _sortie;
            _Lutilisateur =_UserEncours;
            // The code, licence name, exit date and user are stored first, so these three loads
            // can read them from the fields.
            ChargerTraitSalaire(_codeEmp);
            LierParam();
            ChargerEmp(false);
        }
//--------------------------------------
        public string JourMois(string _lannee, int _mois)
        {
            // Leap years are detected by comparing integer and float division by 4. For 2020: 505
            // vs 505.0, so _varD is 0 and the year is a leap year. For 2021: 505 vs 505.25 gives
            // _varD 2.5, not a leap year. _lannee must parse as an int.
            int _anneeS= Int32.Parse(_lannee)/4;
            float _anneeF= float.Parse(_lannee)/4;
            float _varD =(_anneeF-_anneeS)*10;
            bool _bisex = ((_varD > 0) ? 0 : 1) != 0;
            // Index 0 is a placeholder so that _mois maps directly to its month. _mois must be 0
            // to 12, and any value above 12 throws IndexOutOfRangeException.
            string[] _JM = { "", "31", "28", "31", "30", "31", "30", "31", "31", "30", "31", "30", "31" };
            string _JoM = _JM[_mois];
            // Only February of a leap year is bumped, e.g. "28" becomes "29" for 2020.
            _JoM = (_bisex && _mois == 2) == true ? ((int.Parse(_JoM) + 1).ToString()) : _JoM;
            return _JoM;
        }
//--------------------------------------
        private string DecodeCode(string _leCode)
        {
            // The input is returned unchanged if anything below throws, for example a code without
            // a dash (where _Lode[1] does not exist) or a month number above 12. The error message
            // is shown in a message box.
            string _mLeCode = _leCode;
            try
            {
                char[] _delim = { '-' };
                string[] _Lode = _leCode.Split(_delim);
                // The part before the first dash becomes the trailing part of the label and is
                // passed to JourMois as the year. The part after it selects the branch: a number,
                // a code starting with "C", or anything else.
                string _ldMPe = _Lode[0];
                string _isInt = _Lode[1];
                if (IsNumeric(_isInt))
                {
                    int _numInt = int.Parse(_isInt);
                    switch (_numInt)
                    {
                        case 1:
                            _isInt = "JANVIER";
                            break;

                        case 2:
                            _isInt = "FEVRIER";
                            break;

                        case 3:
                            _isInt = "MARS";
                            break;

                        case 4:
                            _isInt = "AVRIL";
                            break;

                        case 5:
                            _isInt = "MAI";
                            break;

                        case 6:
                            _isInt = "JUIN";
                            break;

                        case 7:
                            _isInt = "JUILLET";
                            break;

                        case 8:
                            _isInt = "AOUT";
                            break;

                        case 9:
                            _isInt = "SEPTEMBRE";
                            break;

                        case 10:
                            _isInt = "OCTOBRE";
                            break;

                        case 11:
                            _isInt = "NOVEMBRE";
                            break;

                        case 12:
                            _isInt = "DECEMBRE";
                            break;
                    }
                    // _jourMois is set to the month length, and _jourToWork keeps a numeric value
                    // if it already had one.
                    _jourMois = JourMois(_ldMPe, _numInt);
                    _jourToWork = IsNumeric(_jourToWork) == true ? _jourToWork : _jourMois;
                    // When the day base is above 40, each unpaid absence counts 8 units instead of
                    // 1. Example: base "30" with _nbrAbsNJ = 3 gives 1 - 3/30 = 0.9; base "173"
                    // with 3 absences gives 1 - 24/173 ≈ 0.8613.
                    int _multi = int.Parse(_jourToWork) > 40 ? 8 : 1;
                    _indexWorked = 1f - ((_nbrAbsNJ * _multi) / float.Parse(_jourToWork));
                    // More absences than the base would give a negative fraction, so it is clamped
                    // to 0.
                    _indexWorked = _indexWorked < 0 ? 0 : _indexWorked;
                }
                else if (_isInt.StartsWith("C"))
                {
                    _isInt = "CONGES";
                    // Reads the leave days and the deduction from monEmp. If several rows exist,
                    // the last row's values are kept.
                    foreach (DataRow dr in monEmp.AsEnumerable())
                    {
                        _jourConges = dr["JoursCongesEmp"].ToString();
                        _jourDeducCong = dr["var50"].ToString();
                    }
                    _jourMois = _jourConges;
                    // Payable leave days are the leave days minus the deduction when both are
                    // numeric. Example: 30 and 5 give "25". Otherwise the raw leave-day count is
                    // used.
                    _jourToWork = IsNumeric(_jourConges) == true && IsNumeric(_jourDeducCong) == true ?
                        (int.Parse(_jourConges) - int.Parse(_jourDeducCong)).ToString() : _jourMois;
                    int _multi = IsNumeric(_jourToWork) == true && int.Parse(_jourToWork) > 40 ? 8 : 1;
                    // Example: 25 payable days and _nbrCngP = 5 give 1 - 5/25 = 0.8. A non-numeric
                    // base leaves the fraction at 1.
                    _indexWorked = IsNumeric(_jourToWork) == true ? (1f - ((_nbrCngP * _multi) / float.Parse(_jourToWork))) : 1f;
                    _indexWorked = _indexWorked < 0 ? 0 : _indexWorked;
                }
                else
                {
                    // Codes starting with "13" or "G" get their own labels, and every other
                    // non-numeric code is labelled as the account balance. None of these is
                    // prorated.
                    _isInt = _isInt.StartsWith("13") ? "TREIZIEME MOIS" : _isInt.StartsWith("G") ? "GRATIFICATION" : "SOLDE DU COMPTE";
                    _indexWorked = 1f;
                }
                // Rounds to four decimals by formatting with ".0000" and parsing back. Both calls
                // use the current culture, so the separator matches.
                _indexWorkedBis = float.Parse(_indexWorked.ToString(".0000"));
                _indexWorked = _isProrata == true ? _indexWorked : 1f;
                // The rounded fraction and the observation note are applied only when the pay is
                // actually reduced. Example: 0.9 displays a coverage of 90.00% in violet.
                if (_indexWorked < 1f)
                {
                    _indexWorked = _indexWorkedBis;
                    tbObservation.Text = "Le salaire est au prorata des jours travaillés : soit une couverture de " + (_indexWorked * 100f).ToString(".00") + "%";
                    tbObservation.Foreground = Brushes.BlueViolet;
                }
                // Example: a code with year part 2020 and month part 3 yields "MARS 2020".
                _mLeCode = _isInt + " " + _ldMPe;
            }
            catch (Exception _venal)
            {
                MessageBox.Show(_venal.Message);
            }
            return _mLeCode;
        }
//--------------------------------------
        public string format(string _chiffre, int precision)
        {
            // Returns a custom numeric format string, not a formatted number: its digit
            // placeholders grow with the value's magnitude, grouped by spaces. Example: 12345.6
            // with precision 2 selects "00 000.00". Precision 2, 1 or 0 gives that many decimals,
            // and any other value gives three.
            string _resul = "";
            try
            {
                float _ch = float.Parse(_chiffre);
                string _pr = precision == 2 ? ".00" : precision == 1 ? ".0" : precision == 0 ? "" : ".000";

                // Negative values fall into this first branch because they are below 10.
                if (_ch < 10)
                {
                    _resul = "0" + _pr;
                }
                else if (_ch < 100)
                {
                    _resul = "00" + _pr;
                }
                else if (_ch < 1000)
                {
                    _resul = "000" + _pr;
                }
                else if (_ch < 10000)
                {
                    _resul = "0 000" + _pr;
                }
                else if (_ch < 100000)
                {
                    _resul = "00 000" + _pr;
                }
                else if (_ch < 1000000)
                {
                    _resul = "000 000" + _pr;
                }
                else if (_ch < 10000000)
                {
                    _resul = "0 000 000" + _pr;
                }
                else if (_ch < 100000000)
                {
                    _resul = "00 000 000" + _pr;
                }
                else if (_ch < 1000000000)
                {
                    _resul = "000 000 000" + _pr;
                }
                else if (_ch < 10000000000)
                {
                    _resul = "0 000 000 000" + _pr;
                }
                else
                {
                    _resul = "000 000 000 000" + _pr;
                }
            }
            catch (Exception _venal)
            {
                // An unparsable number shows this message and the method returns the empty string.
                MessageBox.Show("Erreur survenue lors de la construction du format d'affichage, vérifiez les données et réessayez", "Salaire+ : Construction format affichage", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return (_resul);
        }
//--------------------------------------
        private string float_to_int(float _lefloat)
        {
            // Truncates toward zero, then rounds using the first two decimal digits: below 46 goes
            // down, above 54 goes up, and 46 to 54 goes to the even neighbour. Examples: 7.6 gives
            // 8, 2.5 gives 2, and 3.5 gives 4.
            int _leInt = (int)_lefloat;
            try {
                float _reste = (_lefloat - _leInt) * 100;
                _leInt += _reste < 46 ? 0 : _reste > 54 ? 1 : _leInt % 2 == 0 ? 0 : 1;
            }
            catch (Exception _venal)
            {
                MessageBox.Show(_venal.Message + "Erreur survenue lors de le l'arrondi", "Salaire+ : Construction format affichage", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return (_leInt.ToString());
        }

        private void CreateAutres()
        {
            try
            {
                // Clearing first lets the method be called again without duplicating rows. The
                // height counters below are reset for the same reason.
                spAutIdFix.Children.Clear();
                spAutIdVar.Children.Clear();
                spAutRet.Children.Clear();
                WrapPanel _wpAutId;
                CheckBox _ckbisImpId;
                CheckBox _ckbisCtzId;
                TextBox _tbFx;
                TextBox _tbNom;
                TextBox _tbBase;
                TextBox _tbRev;
                bool _isVariable = false;
                // The row counter runs on across fixed and variable indemnities, so control names
                // stay unique within the indemnity rows.
                int _whatRow = 0;
                _hautAutIdFix = 0;
                _hautAutIdVar = 0;

                foreach (DataRow dr in mesVarInd.AsEnumerable())
                {
                    // A value that bool.Parse rejects (for example an empty field) throws. The
                    // outer catch shows the message and keeps the rows built so far.
                    _isVariable = bool.Parse(dr["isVariable"].ToString());
                    _wpAutId = new WrapPanel();
                    _wpAutId.Height = 20;
                    _wpAutId.Name = "wpAutId" + _whatRow;
                    _wpAutId.Width = 884;

                    // The child order is fixed: [0] imposable flag, [1] cotisable flag, [2]
                    // account, [3] name, [4] base, [5] amount. TraitIndAuto reads children 0, 1
                    // and 5 by position, so inserting or reordering controls breaks it.
                    _ckbisImpId = new CheckBox();
                    _ckbisImpId.Name = "ckbisImpId" + _whatRow;
                    _ckbisImpId.Height = 20;
                    // Width 0 keeps the flags invisible; they only carry the taxable and
                    // contributory settings for the totals.
                    _ckbisImpId.Width = 0;
                    _ckbisImpId.IsChecked = bool.Parse(dr["isImposable"].ToString());
                    _wpAutId.Children.Add(_ckbisImpId);

                    _ckbisCtzId = new CheckBox();
                    _ckbisCtzId.Name = "ckbisCtzId" + _whatRow;
                    _ckbisCtzId.Height = 20;
                    _ckbisCtzId.Width = 0;
                    _ckbisCtzId.IsChecked = bool.Parse(dr["isCotisable"].ToString());
                    _wpAutId.Children.Add(_ckbisCtzId);

                    _tbFx = new TextBox();
                    _tbFx.Name = "tbFx" + _whatRow;
                    _tbFx.Height = 20;
                    _tbFx.Width = 35;
                    _tbFx.Margin = new Thickness(1);
                    _tbFx.IsReadOnly = true;
                    _tbFx.Background = Brushes.Transparent;
                    _tbFx.BorderBrush = Brushes.Transparent;
                    _wpAutId.Children.Add(_tbFx);

                    _tbNom = new TextBox();
                    _tbNom.Name = "tbNomIdFx" + _whatRow;
                    _tbNom.Height = 20;
                    _tbNom.Width = 235;
                    _tbNom.VerticalContentAlignment = VerticalAlignment.Center;
                    _tbNom.Margin = new Thickness(1);
                    _tbNom.IsReadOnly = true;
                    _tbNom.Background = Brushes.Transparent;
                    _tbNom.BorderBrush = Brushes.Transparent;
                    _tbNom.Padding = new Thickness(1, -1, 1, 1);
                    _tbNom.TextAlignment = System.Windows.TextAlignment.Right;
                    // Tag holds the variable name, and TraitIndAuto uses it as the column to look
                    // up in mesAutIndEmp.
                    _tbNom.Tag = dr["NomVariable"].ToString();
                    _tbNom.Text = dr["NomComplet"].ToString();
                    _wpAutId.Children.Add(_tbNom);

                    _tbBase = new TextBox();
                    _tbBase.Name = "tbBaseIdFx" + _whatRow;
                    _tbBase.Height = 20;
                    _tbBase.Width = 152;
                    _tbBase.Margin = new Thickness(1);
                    _tbBase.IsReadOnly = true;
                    _tbBase.Background = Brushes.Transparent;
                    _tbBase.BorderBrush = Brushes.Transparent;
                    _wpAutId.Children.Add(_tbBase);

                    _tbRev = new TextBox();
                    _tbRev.Name = "tbRevenuIdFx" + _whatRow;
                    _tbRev.Height = 20;
                    _tbRev.Width = 85;
                    _tbRev.VerticalContentAlignment = VerticalAlignment.Center;
                    _tbRev.Margin = new Thickness(1);
                    // Only variable indemnities are editable; fixed ones are filled from stored
                    // data.
                    _tbRev.IsReadOnly = ((_isVariable == true) ? 0 : 1) != 0;
                    _tbRev.Background = Brushes.Transparent;
                    _tbRev.BorderBrush = Brushes.Transparent;
                    _tbRev.TextAlignment = System.Windows.TextAlignment.Right;
                    _tbRev.HorizontalContentAlignment = HorizontalAlignment.Right;
                    _tbRev.Padding = new Thickness(0);
                    _tbRev.Foreground = Brushes.Gray;
                    _tbRev.Tag = dr["NomVariable"].ToString();
                    _tbRev.Text = "0";
                    _tbRev.GotFocus += new RoutedEventHandler(tbToReload_GotFocus);
                    _tbRev.LostFocus += new RoutedEventHandler(tbReload_LostFocus);
                    _wpAutId.Children.Add(_tbRev);

                    if (_isVariable)
                    {
                        // For variable rows, a preset amount is taken from _avtgForEmp when the
                        // variable name in lowercase matches one of the keys in _avtgVar. Dots
                        // become commas before display.
                        if (_IsavtgForEmp)
                        {
                            foreach (string _AV in _avtgVar)
                            {
                                if (_tbRev.Tag.ToString().ToLower() == _AV)
                                {
                                    _tbRev.Text = _avtgForEmp[_AV].ToString().Replace(".", ",");
                                    break;
                                }
                            }
                        }
                        spAutIdVar.Children.Add(_wpAutId);
                        // Each row adds 20 to its panel's height total, matching the row height
                        // set above.
                        _hautAutIdVar += 20;
                    }
                    else
                    {
                        spAutIdFix.Children.Add(_wpAutId);
                        _hautAutIdFix += 20;
                    }
                    _whatRow++;
                }
                //Autres retenues ===============================
                _whatRow = 0;
                _hautAutRet = 0;
                isReadOnly = string.IsNullOrEmpty(_codPlus) == true ? true : false;
                foreach (DataRow dr in mesVarRet.AsEnumerable())
                {
                    _isVariable = bool.Parse(dr["isVariable"].ToString());
                    _wpAutId = new WrapPanel();
                    _wpAutId.Height = 20;
                    _wpAutId.Name = "wpAutRet" + _whatRow;
                    _wpAutId.Width = 884;

                    // Deduction rows use a different layout: [0] a hidden checkbox holding
                    // isVariable, [1] account, [2] name, [3] base, [4] amount, [5] filler.
                    // TraitRetAuto reads children 0 and 4 by position.
                    _ckbisImpId = new CheckBox();
                    _ckbisImpId.Name = "ckbisVar" + _whatRow;
                    _ckbisImpId.Height = 20;
                    _ckbisImpId.Width = 0;
                    _ckbisImpId.IsChecked = _isVariable;
                    _wpAutId.Children.Add(_ckbisImpId);

                    _tbFx = new TextBox();
                    _tbFx.Name = "tbCompteAutRet" + _whatRow;
                    _tbFx.Height = 20;
                    _tbFx.Width = 35;
                    _tbFx.Margin = new Thickness(1);
                    _tbFx.IsReadOnly = true;
                    _tbFx.Background = Brushes.Transparent;
                    _tbFx.BorderBrush = Brushes.Transparent;
                    _wpAutId.Children.Add(_tbFx);

                    _tbNom = new TextBox();
                    _tbNom.Name = "tbNomAutRet" + _whatRow;
                    _tbNom.Height = 20;
                    _tbNom.Width = 235;
                    _tbNom.VerticalContentAlignment = VerticalAlignment.Center;
                    _tbNom.Margin = new Thickness(1);
                    _tbNom.IsReadOnly = true;
                    _tbNom.Background = Brushes.Transparent;
                    _tbNom.BorderBrush = Brushes.Transparent;
                    _tbNom.TextAlignment = System.Windows.TextAlignment.Right;
                    _tbNom.Tag = dr["NomVariable"].ToString();
                    _tbNom.Text = dr["NomComplet"].ToString();
                    _wpAutId.Children.Add(_tbNom);

                    _tbBase = new TextBox();
                    _tbBase.Name = "tbBaseAutRet" + _whatRow;
                    _tbBase.Height = 20;
                    _tbBase.Width = 395;
                    _tbBase.Margin = new Thickness(1);
                    _tbBase.IsReadOnly = true;
                    _tbBase.Background = Brushes.Transparent;
                    _tbBase.BorderBrush = Brushes.Transparent;
                    _wpAutId.Children.Add(_tbBase);

                    _tbRev = new TextBox();
                    _tbRev.Name = "tbRetenuAutRet" + _whatRow;
                    _tbRev.Height = 20;
                    _tbRev.Width = 80;
                    _tbRev.VerticalContentAlignment = VerticalAlignment.Center;
                    _tbRev.Margin = new Thickness(1);
                    // A deduction amount is editable when the deduction is variable, or when
                    // _codPlus is set.
                    _tbRev.IsReadOnly = !_isVariable && isReadOnly;
                    _tbRev.Background = Brushes.Transparent;
                    _tbRev.BorderBrush = Brushes.Transparent;
                    _tbRev.TextAlignment = System.Windows.TextAlignment.Right;
                    _tbRev.HorizontalContentAlignment = HorizontalAlignment.Right;
                    _tbRev.Padding = new Thickness(0);
                    _tbRev.Foreground = Brushes.Gray;
                    _tbRev.Tag = dr["NomVariable"].ToString();
                    _tbRev.Text = "0";
                    _tbRev.GotFocus += new RoutedEventHandler(tbToReload_GotFocus);
                    _tbRev.LostFocus += new RoutedEventHandler(tbReload_LostFocus);
                    if (_isVariable && _IsavtgForEmp)
                    {
                        foreach (string _AV in _avtgVar)
                        {
                            if (_tbRev.Tag.ToString().ToLower() == _AV)
                            {
                                _tbRev.Text = _avtgForEmp[_AV].ToString().Replace(".", ",");
                                break;
                            }
                        }
                    }
                    _wpAutId.Children.Add(_tbRev);

                    // Filler textbox; it only pads the row and is never read.
                    _tbRev = new TextBox();
                    _tbRev.Name = "tbVideRet" + _whatRow;
                    _tbRev.Height = 20;
                    _tbRev.Width = 102;
                    _tbRev.Margin = new Thickness(1);
                    _tbRev.IsReadOnly = true;
                    _tbRev.Background = Brushes.Transparent;
                    _tbRev.BorderBrush = Brushes.Transparent;
                    _wpAutId.Children.Add(_tbRev);

                    spAutRet.Children.Add(_wpAutId);
                    _hautAutRet += 20;
                    _whatRow++;
                }
            }
            catch (Exception _venal)
            {
                MessageBox.Show(_venal.Message,"Salaire+ : Autres", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        //--------------------------------------

        private void TraitIndAuto(bool _isVariable)
        {
            // Recomputes three totals from the indemnity rows: the overall sum, the taxable part
            // (rows whose first flag is checked) and the contributory part (second flag). All
            // three are reset first so repeated calls do not accumulate.
            _sBAutId = 0f; _IpBAutId = 0f; _CzBAutId = 0f;
            string _nomChmp = ""; float _toSomm = 0f; int _itemC = 0;
            if (!_isVariable)
            {
                _itemC = spAutIdFix.Children.Count;
                for (int i = 0; i < _itemC; i++)
                {
                    WrapPanel _wp = spAutIdFix.Children[i] as WrapPanel;
                    CheckBox _ck_I1 = _wp.Children[0] as CheckBox;
                    CheckBox _ck_C1 = _wp.Children[1] as CheckBox;
                    TextBox _tx_p = _wp.Children[5] as TextBox;
                    _nomChmp = _tx_p.Tag.ToString();
                    // Only the value in the last row of mesAutIndEmp is used. With no rows, the
                    // amount counts as 0.
                    string _colInd = _nomChmp;
                    _nomChmp = "";
                    foreach (DataRow dr in mesAutIndEmp.AsEnumerable())
                    {
                        _nomChmp = dr[_colInd].ToString();
                    }
                    _nomChmp = string.IsNullOrEmpty(_nomChmp) ? "0" : _nomChmp;
                    // Example: a stored 3333 with _indexWorked 0.9 gives 2999.7. With _PDecimal
                    // empty, float_to_int rounds it to 3000, and that value is shown and summed.
                    _toSomm = float.Parse(_nomChmp)* _indexWorked;
                    _toSomm = _PDecimal == "" ? int.Parse(float_to_int(_toSomm)) : _toSomm;
                    _tx_p.Text = _toSomm.ToString();
                    _sBAutId += _toSomm;
                    _IpBAutId += _ck_I1.IsChecked.Value ? _toSomm : 0;
                    _CzBAutId += _ck_C1.IsChecked.Value ? _toSomm : 0;
                }
            }
            else
            {
                _itemC = spAutIdVar.Children.Count;
                for (int i = 0; i < _itemC; i++)
                {
                    WrapPanel _wp = spAutIdVar.Children[i] as WrapPanel;
                    CheckBox _ck_I1 = _wp.Children[0] as CheckBox;
                    CheckBox _ck_C1 = _wp.Children[1] as CheckBox;
                    TextBox _tx_p = _wp.Children[5] as TextBox;
                    // Variable amounts come from what the user typed and are not prorated. Dots
                    // are turned into commas before float.Parse, and text that still does not
                    // parse throws to the caller because there is no catch here.
                    _nomChmp = _tx_p.Text.Replace(".",",");
                    _nomChmp = string.IsNullOrEmpty(_nomChmp) ? "0" : _nomChmp;
                    _toSomm = float.Parse(_nomChmp);
                    _tx_p.Text = _nomChmp;
                    _sBAutId += _toSomm;
                    _IpBAutId += _ck_I1.IsChecked.Value ? _toSomm : 0;
                    _CzBAutId += _ck_C1.IsChecked.Value ? _toSomm : 0;
                }
            }
        }

        private void TraitRetAuto()
        {
            // Recomputes _RtAut as the sum of every deduction row's amount, writing the amount
            // used back into the row.
            _RtAut = 0f;
            string _nomChmp = ""; float _toSomm = 0f; int _itemC = 0;
            _itemC = spAutRet.Children.Count;
            string _nmDFin = "";
            for (int i = 0; i < _itemC; i++)
            {
                WrapPanel _wp = spAutRet.Children[i] as WrapPanel;
                CheckBox _ck_I1 = _wp.Children[0] as CheckBox;
                TextBox _tx_p = _wp.Children[4] as TextBox;
                _nomChmp = _tx_p.Tag.ToString();
                // The end-date column name is built from the last two characters of the variable
                // name, e.g. a name ending "07" gives "DateFinRet07". A name shorter than two
                // characters makes Substring throw.
                _nmDFin = "DateFinRet" + _nomChmp.Substring(_nomChmp.Length - 2, 2);
                // Stored values are used only for non-variable deductions when _reload is false.
                // Otherwise the amount currently in the textbox is taken.
                if ((!_ck_I1.IsChecked.Value)&&(!_reload))
                {
                    string _colRet = _nomChmp;
                    _nomChmp = "";
                    foreach (DataRow dr in mesAutRetEmp.AsEnumerable())
                    {
                        _nomChmp = dr[_colRet].ToString();
                    }
                    string _colFin = _nmDFin;
                    _nmDFin = "";
                    foreach (DataRow dr in mesDateFin.AsEnumerable())
                    {
                        _nmDFin = dr[_colFin].ToString();
                    }
                    // An empty end date keeps the stored amount.
                    if (!string.IsNullOrEmpty(_nmDFin))
                    {
                        try
                        {
                            // A deduction whose end date has passed is zeroed and its row
                            // highlighted in yellow.
                            if(DateTime.Parse(_nmDFin) < DateTime.Today)
                            {
                                _nomChmp = "0";
                                _wp.Background = Brushes.Yellow;
                            }
                        }
                        catch(Exception _menal)
                        {
                            // An end date that does not parse also zeroes the amount, but without
                            // the highlight.
                            _nomChmp = "0";
                        }
                    }
                }
                else
                {
                    _nomChmp = _tx_p.Text.Replace(".",",");
                }
                // Blank amounts count as 0 so float.Parse does not fail on them; any other
                // non-numeric text still throws.
                _nomChmp = string.IsNullOrEmpty(_nomChmp) ? "0" : _nomChmp;
                _tx_p.Text = _nomChmp;
                _toSomm = float.Parse(_nomChmp);
                _RtAut += _toSomm;
            }
        }
    }
}
