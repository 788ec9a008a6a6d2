/*
 * A WPF window class that keeps its data-access objects (an OleDb connection, two adapters,
 * datasets and tables) and its working state as instance fields, so all of its handlers share
 * them. The constructor records the values passed in, shows today's date, and then calls
 * ChargerSuiviFrais before LierParam. Two helpers work on numbers held as strings: format builds a
 * digit-grouped display pattern sized to a value, and DecrementNum lowers a numeric code by one
 * while keeping its width and any letter prefix.
 */
namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour FraisMedoc.xaml
    /// </summary>
    public partial class FraisMedoc : System.Windows.Window
    {
      
        /// <summary>
        /// The connection is created without a connection string here; StrConn holds the one read
        /// from ConnexionDATA._stringCon when the window is constructed.
        /// </summary>
        System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection();
        System.Data.OleDb.OleDbDataAdapter MyAdapter = new System.Data.OleDb.OleDbDataAdapter();
        System.Data.OleDb.OleDbDataAdapter MyAdapter1 = new System.Data.OleDb.OleDbDataAdapter();
        System.Data.DataSet dsEmp = new System.Data.DataSet();
        System.Data.DataSet dsSuivi = new System.Data.DataSet();
        System.Data.DataSet dsGlobe = new System.Data.DataSet();
        System.Data.DataSet dsRapp = new System.Data.DataSet();
        System.Data.DataTable mesEmp = new System.Data.DataTable();
        System.Data.DataTable mesParam = new System.Data.DataTable();
        System.Data.DataTable mesSuiviFrais = new System.Data.DataTable();
        System.Data.DataTable mesLocal = new System.Data.DataTable();
        System.Data.DataTable mesParEmp = new System.Data.DataTable();
        System.Data.DataTable mesRapports = new System.Data.DataTable();
        System.Data.DataTable mesTypeRemb = new System.Data.DataTable();
        System.Data.DataTable mesPresta = new System.Data.DataTable();
        System.Data.DataTable mesCfigFM = new System.Data.DataTable();
        System.Data.DataTable mesEnf = new System.Data.DataTable();
        System.ComponentModel.ICollectionView myNav;
        System.ComponentModel.ICollectionView myNav2;
        public string StrConn = ConnexionDATA._stringCon;
        int _larechage = 0;
        lesUsers _Lutilisateur = new lesUsers();
        string _NomLicence = "";
        string msgfAjout = "";
        string _typOp = "";
        string _ProvMens = "";
        string _AnnSuivi = "";
        string _ProvAnn = "";
        string _budget = "";
        string _chLogo = @"Resources\logoToReplace.png";
        string _nomS = "";
        string _raisonS = "";
        string _AdressS = "";
        string _Boite = "";
        string _TelS = "";
        string _rccm = "";
        string _nif = "";
        string _numSecu = "";
        bool _isFirst = true;
        bool _frTime = true;
        int dgListeSelectedIndex = -1;
        int dgRembSelIndex = -1;
        int _nbrRow = -1;
        string _luiElle = "";
        string _conjoint = "";
        int _bnfSelIndex = -1;
        string leformat = "";
        Import_Export _Export = new Import_Export();
        bool isBenefReel = false;
        string _CovEmpForFrais = "";
        bool _isReadOnly = false;
        bool _isGlob = false;
        /// <summary>
        /// These four-slot arrays, like _charge and the four _isFemm flags, start zeroed, empty or
        /// false for each new window.
        /// </summary>
        float[] _RembTaux = { 0, 0, 0, 0 };
        float[] _RembPlaR = { 0, 0, 0, 0 };
        float[] _RembPlaA = { 0, 0, 0, 0 };
        float _plafonPrestaR = 0, _plafonPrestaA = 0, _ancMontant = 0, _leMontant = 0;
        string[] _charge = { "", "", "", "" };
        bool _isFemm1 = false, _isFemm2 = false, _isFemm3 = false, _isFemm4 = false;
        int _tail = 0;
        /// <summary>
        /// The three arguments are stored before ChargerSuiviFrais and LierParam run, so those
        /// calls can already read them.
        /// </summary>
        public FraisMedoc(int _threcharge, lesUsers _UserEncours, string Nomlicence)
        {
            InitializeComponent();
          
            _larechage = _threcharge;
            _Lutilisateur = _UserEncours;
            _NomLicence = Nomlicence;

            lbDateJour.Content = System.DateTime.Today;
            ChargerSuiviFrais();
            LierParam();
            
        }
        /// <summary>
        /// Returns a pattern, not a formatted number: one zero per digit of the integer part,
        /// grouped by three with spaces, plus a decimal part set by precision. For example,
        /// "12345.6" with precision 2 gives "00 000.00".
        /// </summary>
        public string format(string _chiffre, int precision = 0)
        {
            string _golo = "";          //1 234 567 889
            try
            {
                float _gol = float.Parse(_chiffre);
                string _chprec;
                // A precision of 2, 1 or 0 gives that many decimal zeros, and any other value
                // gives three.
                switch(precision){
                    case 2:
                        _chprec = ".00";
                        break;
                    case 1:
                        _chprec = ".0";
                        break;
                    case 0:
                        _chprec = "";
                        break;
                    default:
                        _chprec = ".000";
                        break;
                }
                // Values below 10, including negative ones, all get the single-digit pattern, and
                // anything from 10^11 up gets the twelve-digit pattern.
                if (_gol < 10) { _golo = "0" + _chprec; }
                else
                    if (_gol < 100) { _golo = "00" + _chprec; }
                    else
                        if (_gol < 1000) { _golo = "000" + _chprec; }
                        else
                            if (_gol < 10000) { _golo = "0 000" + _chprec; }
                            else
                                if (_gol < 100000) { _golo = "00 000" + _chprec; }
                                else
                                    if (_gol < 1000000) { _golo = "000 000" + _chprec; }
                                    else
                                        if (_gol < 10000000) { _golo = "0 000 000" + _chprec; }
                                        else
                                            if (_gol < 100000000) { _golo = "00 000 000" + _chprec; }
                                            else
                                                if (_gol < 1000000000) { _golo = "000 000 000" + _chprec; }
                                                else
                                                    if (_gol < 10000000000) { _golo = "0 000 000 000" + _chprec; }
                                                    else
                                                        _golo = "000 000 000 000" + _chprec;
            }
                        
            catch (System.Exception) { System.Windows.MessageBox.Show("Erreur survenue lors de la construction du format d'affichage, vérifiez les données et réessayez", "Salaire+ : Construction format affichage", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error); }
            // If parsing fails, a message box is shown and the empty string is returned.
            return _golo;
        }
        /// <summary>
        /// Returns the empty string after showing a message box when the digit part cannot be
        /// parsed as an int, for example when it overflows.
        /// </summary>
        public string DecrementNum(string lenum)
        {
            string _result = "";
            string _ref = "";
            try
            {
                if (IsNumeric(lenum))
                {
                    for (int i = 0; i < lenum.Length; i++)
                    {
                        _ref += "0";
                    }
                    // The pattern has one zero per input character, so leading zeros survive:
                    // "007" becomes "006".
                    _result = (int.Parse(lenum) - 1).ToString(_ref);
                    // A one-character "0" would format as "-1", so it is kept at "0".
                    _result = _result != "-1" ? _result : "0";
                }
                else
                {
                    // Every non-digit character is counted, and that many characters are then cut
                    // from the front as the prefix. The rule therefore holds only when all
                    // non-digits lead the string.
                    int bxc = 0, barh = lenum.Length;
                    foreach (char car in lenum)
                    {
                        if (!(char.IsDigit(car))) { bxc++; }
                    }
                    for (int i = 0; i < lenum.Length - bxc; i++)
                    {
                        _ref += "0";
                    }
                    // For "FM0042", bxc is 2, the pattern is "0000", and 42 - 1 formats as "0041",
                    // giving "FM0041".
                    _result = lenum.Substring(0, bxc) + (int.Parse(lenum.Substring(bxc, barh - bxc)) - 1).ToString(_ref);
                }
            }
            catch (System.Exception) { System.Windows.MessageBox.Show("Vous ne pouvez pas avoir des numéros automatiques avec ce type de numéro...\n--------------\nDésactivez cela dans les paramètres", "Salaire+ : Numéro automatique", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error); ; }
            return _result;
        }

    }
}
