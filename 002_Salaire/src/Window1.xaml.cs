/*
 * Loads a payroll window's data from an OLE DB database into in-memory DataTables, builds input
 * controls for the variable allowance and deduction parameters, and later reads those controls
 * back. The constructor calls ChargerEmploye. ChargerEmploye fills every lookup table in one open
 * connection, closes it, builds the dynamic controls with CreateAutres, shows the employees,
 * copies configuration, company and mail settings into fields, and then calls LoadEnfant.
 * LoadInfoEnf and LoadAutres filter the loaded tables by one employee code and hand the results to
 * the grid and panels as data sources. ReccupereData relies on the label/text-box pairs that
 * CreateAutres added, so CreateAutres must run first.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Data;
using System.Data.OleDb;
using System.Globalization;


using System.Media;
using System.ComponentModel;


using System.Xml.XPath;
using System.Xml.Xsl;







namespace Salaire_
{
    public partial class Window1 : Window 
    {

        #region Initialisations
                
        /// <summary>
        /// One connection object is shared by ChargerEmploye and LoadEnfant. Each call opens it and
        /// closes it again, so it must be closed before the next call begins.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        /// <summary>
        /// dsEmp holds the lookup and parameter tables and dsEmpBis holds only the employee table.
        /// Both are cleared at the start of each ChargerEmploye so that reloading does not pile up
        /// rows.
        /// </summary>
        DataSet dsEmp = new DataSet();
        DataSet dsEmpBis = new DataSet();

        /// <summary>
        /// Filled from tb_Emp using the filter in varsGlobe._CovEmp and sorted by _sortData.
        /// </summary>
        public DataTable mesEmp = new DataTable();
        DataTable mesParam = new DataTable();
        DataTable mesConfig = new DataTable();
        DataTable mesCombo = new DataTable();
        DataTable mesTauxImp = new DataTable();
        DataTable mesNom = new DataTable();
        DataTable mesTrait = new DataTable();
        DataTable mesAutParam = new DataTable();

        public string StrConn = ConnexionDATA._stringCon;

         /// <summary>
         /// Base folder under ConnexionDATA._dirPath. When no attachment path is configured, its
         /// "Bulletins" subfolder becomes the attachment folder.
         /// </summary>
         string _dossierFichier = ConnexionDATA._dirPath + "\\dossierFichier";

        bool _rech = true;
         string codeModif = "";
         string msgfAjout = "";
         string msgFich = "";
         /// <summary>
         /// Replaced by the Pays column of each configuration row. Only the exact text "Sénégal"
         /// disables btNetToBrut.
         /// </summary>
         string _lePays = "Niger";
         string msgFich1 = "Vous avez rompu la liaison en déplaçant le fichier ou en le renommant, sinon le fichier est peut être corrompu";
         string msgFich2 = "Vérifiez que le fichier n'est pas corrompu ou que le chemin d'accès n'est pas trop long ";

        /// <summary>
        /// Relative default logo path. It is kept unless column 2 of tb_Param is non-empty.
        /// </summary>
        string _chLogo = @"Resources\logoToReplace.png";
         /// <summary>
         /// These company fields are filled by column position from tb_Param in ChargerEmploye. If
         /// there are several rows, the last row wins.
         /// </summary>
         string _nomS = "";
         string _raisonS = "";
         string _AdressS = "";
         string _Boite = "";
         string _TelS = ""; 
         string _rccm = "";
         string _nif = "";
         string _numSecu = "";
         lesUsers _Lutilisateur = new lesUsers();

        string _NomLicence = "";
        #endregion

        #region var info Enfant 

        OleDbDataAdapter MyAdapterEnf = new OleDbDataAdapter();
        DataSet dsEnf = new DataSet();
        DataTable mesEnfEmp = new DataTable();
        DataTable mesParaIn = new DataTable();
        DataTable mesAutrIn = new DataTable();
        DataTable mesParaRt = new DataTable();
        DataTable mesAutrRt = new DataTable();
        DataTable mesDatFin = new DataTable();
        private int dgEnfantSelIndex = -1;
        private string _typOp = "";
        private string _where = "";
        private string _wher1 = "";
        private string _andor = "";

        /// <summary>
        /// Example: an AnneeRetraite of "62 ans" becomes "62" after spaces and "ans" are removed,
        /// which sets 62. Empty or non-numeric text keeps the current value.
        /// </summary>
        private int _retraite = 60; // annnee de retraite par defaut, si dans config Annee retraire
        private  Random _aleat = new Random();
        private int _forfait = 100;
        private string _indicatif = "227";
        private int _nbrSMS =1;
        /// <summary>
        /// ORDER BY column for the employee query. varsGlobe._lsortData replaces it when that value
        /// is non-empty.
        /// </summary>
        private string _sortData = "NumIdent";

        /// <summary>
        /// The sender address is replaced only by a value from tb_AutresParam that _valMail accepts
        /// as an e-mail address. Name, password, host and port are replaced only by non-empty
        /// values. CC, reply-to and the attachment path are always overwritten.
        /// </summary>
        private string _adressSender = "payroll@sender.example";
        private string _nomAdressSender = "payroll@sender.example";
        private string _pasAdressSender = "<SMTP_PASSWORD>";
        private string _adressCC = "";
        private string _adressRepaly = "";
        private string _hostSmtp = "mail.sender.example";
        private string _hostport ="587";
        private string _dossierFileAttach = "";
        private string _staffEnours = "";
        private RegexUtilities _valMail = new RegexUtilities();
        
        
         /// <summary>
         /// Stores the reload value, the current user and the licence name, then loads all data
         /// before LierParam runs, so LierParam sees tables and settings that are already filled.
         /// </summary>
         public Window1(int _threcharge,lesUsers _UserEncours,string Nomlicence)
        {
           
            InitializeComponent();
            // DateTime.Today carries a midnight time part, so the label shows that time as well
            // unless its template formats it away.
            lbDateJour.Content = DateTime.Today;
            
            this._larechage = _threcharge;
            _Lutilisateur = _UserEncours;
            _NomLicence = Nomlicence;
            
            ChargerEmploye();

            LierParam();
        }


        

        /// <summary>
        /// Public so it can be called again to reload. Any exception shows one database error box
        /// and leaves the remaining steps undone; tables filled before the failure keep their rows.
        /// </summary>
        public void ChargerEmploye()
        {

            try
            {

                // The current year wrapped in single quotes. It is a string literal for Exercice,
                // and with the quotes stripped it becomes a prefix for CodePeriode.
                string cond = "'" + DateTime.Today.Year.ToString() + "'";
                _sortData = !string.IsNullOrEmpty(varsGlobe._lsortData) ? varsGlobe._lsortData : _sortData;

                string sqlEmploye = "select * from tb_Emp where " + varsGlobe._CovEmp + " order by " + _sortData;
                string sqlParam = "select * from tb_Param; ";
                string sqlCombo = "select * from tb_bazarCombo; ";
                string sqlConfig = "select * from tb_Config_GRH where Exercice =" + cond;
                string sqlQryTaux = "select * from tb_TauxImpot; ";
                string sqlmesNom = "select * from tb_Nomenclature; ";
                
                // The employee filter is reused on tb_Traitment by renaming its columns as plain
                // text: every "NumIdent" becomes "CodeEmp" and every "DepartementEmp" becomes
                // "LeDepartement". For example, "NumIdent = 'A1'" becomes "CodeEmp = 'A1'".
                string traitQry = varsGlobe._CovEmp.Replace("NumIdent", "CodeEmp");
                traitQry = traitQry.Replace("DepartementEmp", "LeDepartement");

                // Keeps only the current year's periods, because CodePeriode must start with the
                // four-digit year, and sorts them by NumControle.
                string sqlmesTrait = "select * from tb_Traitment where " + traitQry +" and CodePeriode like '" + cond.Replace("'","") + "%' order by NumControle;";

                string sqlAutParam= "select * from tb_AutresParam; ";

                // ADO.NET allows ConnectionString to be set only while the connection is closed,
                // which is one reason every path closes Conn.
                Conn.ConnectionString = StrConn;
                Conn.Open();
                // DataSet.Clear removes rows but keeps the tables. Without it, the following Fill
                // calls would append a second copy of every row.
                dsEmp.Clear();
                dsEmpBis.Clear();

                // One adapter is reused for each query with a new SelectCommand. The table name
                // passed to Fill names the DataTable inside dsEmp, and the matching field then
                // points at that table.
                MyAdapter.SelectCommand = new OleDbCommand(sqlCombo, Conn);
                MyAdapter.Fill(dsEmp, "tb_Combo");
                mesCombo = dsEmp.Tables["tb_Combo"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlConfig, Conn);
                MyAdapter.Fill(dsEmp, "tb_Config");
                mesConfig = dsEmp.Tables["tb_Config"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlQryTaux, Conn);
                MyAdapter.Fill(dsEmp, "tb_Taux");
                mesTauxImp = dsEmp.Tables["tb_Taux"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlParam, Conn);
                MyAdapter.Fill(dsEmp, "tb_Param");
                mesParam = dsEmp.Tables["tb_Param"];

                // The employee table goes into its own DataSet, dsEmpBis, not dsEmp.
                MyAdapter.SelectCommand = new OleDbCommand(sqlEmploye, Conn);
                MyAdapter.Fill(dsEmpBis, "tb_Employe");
                mesEmp = dsEmpBis.Tables["tb_Employe"];


                MyAdapter.SelectCommand = new OleDbCommand(sqlmesNom, Conn);
                MyAdapter.Fill(dsEmp, "tb_mesNom");
                mesNom = dsEmp.Tables["tb_mesNom"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlmesTrait, Conn);
                MyAdapter.Fill(dsEmp, "tb_mesTrait");
                mesTrait = dsEmp.Tables["tb_mesTrait"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlAutParam, Conn);
                MyAdapter.Fill(dsEmp, "tb_AutParam");
                mesAutParam = dsEmp.Tables["tb_AutParam"];

                // variabe pour les autres
                string sqlParamIn = "select * from tb_autreIndemParam where isVariable = 0 order by NomVariable;";
                string sqlPartrIn = "select * from tb_autreIndemEmp;";

                // Only non-variable parameters (isVariable = 0) are loaded, sorted by NomVariable.
                // This row order becomes the order of the generated controls and of the arrays
                // built by ReccupereData.
                string sqlParamRt = "select * from tb_autreRetenuParam where isVariable = 0 order by NomVariable;";
                string sqlPartrRt = "select * from tb_autreRetenuEmp;";

                string sqlDatFin = "select * from tb_DateFinRetenue;";
                string sqlCoutNom = "select * from tb_ccoutNomenc; ";// cout suppl. annexe

                MyAdapter.SelectCommand = new OleDbCommand(sqlParamIn, Conn);
                MyAdapter.Fill(dsEmp, "tb_mesParaIn");
                mesParaIn = dsEmp.Tables["tb_mesParaIn"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlPartrIn, Conn);
                MyAdapter.Fill(dsEmp, "tb_mesAutrIn");
                mesAutrIn = dsEmp.Tables["tb_mesAutrIn"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlParamRt, Conn);
                MyAdapter.Fill(dsEmp, "tb_mesParaRt");
                mesParaRt = dsEmp.Tables["tb_mesParaRt"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlPartrRt, Conn);
                MyAdapter.Fill(dsEmp, "tb_mesAutrRt");
                mesAutrRt = dsEmp.Tables["tb_mesAutrRt"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlDatFin, Conn);
                MyAdapter.Fill(dsEmp, "tb_mesDatFin");
                mesDatFin = dsEmp.Tables["tb_mesDatFin"];

                // This table has no field of its own and is reached through
                // dsEmp.Tables["tb_ccoutNomenc"].
                MyAdapter.SelectCommand = new OleDbCommand(sqlCoutNom, Conn);
                MyAdapter.Fill(dsEmp, "tb_ccoutNomenc");

                // Closed here because LoadEnfant opens the same connection, and opening an already
                // open connection throws. Every later step works only on the in-memory tables.
                Conn.Close();

                // Must follow the fills of mesParaIn and mesParaRt, because those rows define the
                // controls.
                CreateAutres();
                              
                AfficherEmployes(mesEmp.AsDataView());

                // Every configuration row for the year overwrites the fields, so the last row
                // wins. With no row, the defaults stay.
                foreach (DataRow lignConfig in mesConfig.AsEnumerable())
                {

                    _lePays = lignConfig["Pays"].ToString();

                    // An empty value means false. Any text other than True or False makes
                    // bool.Parse throw, which jumps to the outer catch.
                    _isSalCatg = !string.IsNullOrEmpty(lignConfig["isSalCatg"].ToString()) ? bool.Parse(lignConfig["isSalCatg"].ToString()) : false;

                    


                    // This inner try keeps a bad retirement value, including one too large for
                    // int, from stopping the rest of the load.
                    try
                    {
                        
                        string _tstRetr = lignConfig["AnneeRetraite"].ToString().Replace(" ", "").Replace("ans", "");

                        _retraite = IsNumeric(_tstRetr) ? int.Parse(_tstRetr) : _retraite;
                    }
                    catch (Exception)
                    {
                    }
                    
                }

                foreach (DataRow lignParam in mesParam.Rows)
                {
                    // Columns are read by position: 0 name, 1 company name, 2 logo, 3 address, 4
                    // to 6 postal line, 7 phone, 9 fax, 13, 14 and 16 registration numbers.
                    _chLogo = lignParam[2].ToString() != "" ? lignParam[2].ToString(): _chLogo;

                    _nomS = lignParam[0].ToString();
                    _raisonS = lignParam[1].ToString();
                    _AdressS = lignParam[3].ToString();
                    _Boite = lignParam[4].ToString();
                    _Boite = _Boite + " " + lignParam[5].ToString();
                    // Example: columns 4, 5 and 6 with values "BP 12", "Centre" and "Ville" give
                    // "BP 12 Centre - Ville".
                    _Boite = _Boite + " - " + lignParam[6].ToString();
                    _TelS = lignParam[7].ToString();
                    // The fax is appended only when column 9 is non-empty, giving "phone, Fax :
                    // fax".
                    _TelS = (lignParam[9].ToString() != "") ? _TelS + ", Fax : " + lignParam[9].ToString() : _TelS;

                    _rccm = lignParam[13].ToString();
                    _nif = lignParam[14].ToString();
                    _numSecu = lignParam[16].ToString();
                }

                btNetToBrut.IsEnabled = (_lePays != "Sénégal" );

                // Runs after Conn.Close, because LoadEnfant opens the shared connection itself.
                LoadEnfant();

                foreach (DataRow autrParam in mesAutParam.AsEnumerable())
                {

                    _adressSender = !_valMail.IsValidEmail(autrParam["MailSender"].ToString())? _adressSender : autrParam["MailSender"].ToString();
                    _nomAdressSender = !string.IsNullOrEmpty(autrParam["NomSender"].ToString()) ? autrParam["NomSender"].ToString() :_nomAdressSender;
                    _pasAdressSender = !string.IsNullOrEmpty(autrParam["PassSender"].ToString()) ? autrParam["PassSender"].ToString() :_pasAdressSender;
                    _adressCC = autrParam["CCMailSender"].ToString() ;
                    _adressRepaly =autrParam["ReplayMailSender"].ToString() ;

                    _hostSmtp = !string.IsNullOrEmpty(autrParam["SvrSMTP"].ToString()) ? autrParam["SvrSMTP"].ToString() :_hostSmtp;
                    _hostport = !string.IsNullOrEmpty(autrParam["PortSMTP"].ToString()) ? autrParam["PortSMTP"].ToString() :_hostport;
                    _dossierFileAttach = autrParam["PathAttach"].ToString() ;
                }

                // When no attachment folder is configured, it falls back to
                // _dossierFichier\Bulletins, built with Path.Combine.
                _dossierFileAttach = !string.IsNullOrEmpty(_dossierFileAttach) ? _dossierFileAttach : System.IO.Path.Combine (_dossierFichier,"Bulletins");

            }
            catch (Exception ex)
            {
                // Closing here lets a later load reopen the connection. Close on a connection that
                // is already closed does nothing.
                Conn.Close();
                System.Windows.MessageBox.Show(ex.Message + "\nErreur survenue lors de la connexion à la base de données. \n" +
                    "Vérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Loads every row of tb_Enfant with its own adapter and DataSet, separate from dsEmp.
        /// LoadInfoEnf later filters these rows per employee in memory.
        /// </summary>
        private void LoadEnfant()
        {

            try
            {

                string sqlEnfant = "select * from tb_Enfant";
                Conn.ConnectionString = StrConn;
                Conn.Open();
                dsEnf.Clear();

                MyAdapterEnf.SelectCommand = new OleDbCommand(sqlEnfant, Conn);
                MyAdapterEnf.Fill(dsEnf, "tb_Enfant");
                mesEnfEmp = dsEnf.Tables["tb_Enfant"];

                Conn.Close();

            }
            catch (Exception )
            {
                Conn.Close();
                System.Windows.MessageBox.Show("Erreur survenue lors de la connexion à la base de données. \n" +
                    "Vérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        /// <summary>
        /// For each mesParaIn row, adds a label/text-box pair to wpIdemDivers. For each mesParaRt
        /// row, adds a pair to wpRetenuesDivers and a "Date Fin" pair to wpDateFinRet. Each panel's
        /// children therefore alternate label then text box, and the two deduction panels always
        /// have the same child count, which ReccupereData depends on.
        /// </summary>
        private void CreateAutres()
        {

            try
            {
                
                #region Created autres
                // Clearing first stops a reload from adding a second set of controls.
                wpIdemDivers.Children.Clear();
                wpRetenuesDivers.Children.Clear();
                wpDateFinRet.Children.Clear();
               

                Label aLabel;
                TextBox aText;
                Binding aBinding;
                int i = 0;
                 
                foreach (DataRow res in mesParaIn.AsEnumerable())
                {
                    aLabel = new Label();
                    aLabel.Name = "lbType" + i;
                    aLabel.Width = 70;
                    aLabel.Height = 26;
                    aLabel.HorizontalContentAlignment = HorizontalAlignment.Right;
                    aLabel.Padding = new Thickness(3);
                    aLabel.Margin = new Thickness(0, .5, 0, .5);
                    aLabel.Foreground = System.Windows.Media.Brushes.Gray;
                    aLabel.Content = res["NomAbrege"].ToString() + " :";

                    aText = new TextBox();
                    aText.Name = "tbType" + i;
                    aText.Width = 60;
                    aText.Height = 26;
                    aText.BorderBrush = System.Windows.Media.Brushes.LightGray;
                    aText.VerticalContentAlignment = VerticalAlignment.Center;
                    aText.Margin = new Thickness(0, .5, 0, .5);
                    // The Tag holds the column name, so ReccupereData can pair each value with its
                    // column.
                    aText.Tag = res["NomVariable"].ToString();
                    // The binding path is the column name. It resolves against the panel's
                    // DataContext, which LoadAutres sets to the employee's filtered rows.
                    aBinding = new Binding(res["NomVariable"].ToString());
                    aText.SetBinding(TextBox.TextProperty, aBinding);

                    wpIdemDivers.Children.Add(aLabel);
                    wpIdemDivers.Children.Add(aText);

                    i++;
                }
                i = 0;
                string _DateFinRet = "";
                foreach (DataRow res in mesParaRt.AsEnumerable())
                {
                    aLabel = new Label();
                    aLabel.Name = "lbRet" + i;
                    aLabel.Width = 90;
                    aLabel.Height = 26;
                    aLabel.HorizontalContentAlignment = HorizontalAlignment.Right;
                    aLabel.Padding = new Thickness(3);
                    aLabel.Margin = new Thickness(0, .5, 0, .5);
                    aLabel.Foreground = System.Windows.Media.Brushes.Gray;
                    aLabel.Content = res["NomAbrege"].ToString() + " :";

                    aText = new TextBox();
                    aText.Name = "tbRet" + i;
                    aText.Width = 60;
                    aText.Height = 26;
                    aText.BorderBrush = System.Windows.Media.Brushes.LightGray;
                    aText.VerticalContentAlignment = VerticalAlignment.Center;
                    aText.Margin = new Thickness(0, .5, 0, .5);
                    aText.Tag = res["NomVariable"].ToString();
                    aBinding = new Binding(res["NomVariable"].ToString());
                    aText.SetBinding(TextBox.TextProperty, aBinding);

                    wpRetenuesDivers.Children.Add(aLabel);
                    wpRetenuesDivers.Children.Add(aText);

                    aLabel = new Label();
                    aLabel.Name = "lbDfinRet" + i;
                    aLabel.Width = 65;
                    aLabel.Height = 26;
                    aLabel.HorizontalContentAlignment = HorizontalAlignment.Right;
                    aLabel.Padding = new Thickness(3);
                    aLabel.Margin = new Thickness(0, .5, 0, .5);
                    aLabel.Foreground = System.Windows.Media.Brushes.Gray;
                    aLabel.Content = "Date Fin :";

                    aText = new TextBox();
                    aText.Name = "tbDfinRet" + i;
                    aText.Width = 75;
                    aText.Height = 26;

                    aText.BorderBrush = System.Windows.Media.Brushes.LightGray;
                    aText.VerticalContentAlignment = VerticalAlignment.Center;
                    aText.Margin = new Thickness(0, .5, 0, .5);
                    _DateFinRet = res["NomVariable"].ToString();
                    // The date column name is built from the last two characters of NomVariable.
                    // For example, "Retenue03" gives "DateFinRet03". A NomVariable shorter than
                    // two characters throws here, and the controls for the remaining rows are not
                    // created.
                    _DateFinRet = "DateFinRet" + _DateFinRet.Substring(_DateFinRet.Length-2, 2);
                    aText.Tag = _DateFinRet;
                    aBinding = new Binding(_DateFinRet);
                    aText.SetBinding(TextBox.TextProperty, aBinding);

                    wpDateFinRet.Children.Add(aLabel);
                    wpDateFinRet.Children.Add(aText);

                    i++;
                }
                #endregion
                
            }
            catch (Exception ex)
            {
                // Controls added before the error stay in the panels.
                System.Windows.MessageBox.Show(ex.Message , "Salaire+ : Autres", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        #region Informations Enfant
        /// <summary>
        /// Shows the children whose NumIdent equals the code. Field&lt;string&gt; returns null for
        /// a DBNull value, so those rows never match a non-null code. Modify and delete are enabled
        /// only when at least one child is listed.
        /// </summary>
        private void LoadInfoEnf(string _codeEmp )
        {

            try
            {

                var vesEnf = from _info in mesEnfEmp.AsEnumerable()
                             where _info.Field<string>("NumIdent") == _codeEmp
                             select _info;

                dgEnfant.ItemsSource = vesEnf.AsDataView<DataRow>();
                // Count runs the query again over mesEnfEmp.
                int dgEnfCount = vesEnf.Count<DataRow>();
                btModifEnf.IsEnabled = (dgEnfCount > 0);
                btSuppEnf.IsEnabled = (dgEnfCount > 0);

                // myNav2 gets the default collection view of the grid's source, so navigating
                // through it follows the same rows the grid shows.
                myNav2 = (ICollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(dgEnfant.ItemsSource);
     

                // wpFormation shares the grid's source, so its bindings show the same rows.
                wpFormation.DataContext = dgEnfant.ItemsSource;
                int i = 1;

                // Renumbers the listed children 1, 2, 3 and so on in view order. It writes
                // NumOrdre into the matching rows of mesEnfEmp, so three children always get 1, 2
                // and 3 whatever was stored before.
                foreach (DataRowView enf in dgEnfant.ItemsSource)
                {
                    enf["NumOrdre"] = i; i++;
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Salaire+ : Info Enfant", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Sets each panel's DataContext to the employee's rows from the matching table. The
        /// bindings created in CreateAutres then show that employee's values.
        /// </summary>
        private void LoadAutres(string _codeEmp)
        {

            try
            {

                var vesAutInd = from _info in mesAutrIn.AsEnumerable()
                                where _info.Field<string>("NumIdent") == _codeEmp
                                select _info;

                wpIdemDivers.DataContext = vesAutInd.AsDataView<DataRow>();

                var vesAutRet = from _info in mesAutrRt.AsEnumerable()
                                where _info.Field<string>("NumIdent") == _codeEmp
                                select _info;

                wpRetenuesDivers.DataContext = vesAutRet.AsDataView<DataRow>();

                var vesAutDatFn = from _info in mesDatFin.AsEnumerable()
                                  where _info.Field<string>("NumIdent") == _codeEmp
                                  select _info;
                
                wpDateFinRet.DataContext = vesAutDatFn.AsDataView<DataRow>();
                

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Salaire+ : Autres", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        /// <summary>
        /// Walks each panel two children at a time and takes the text box that follows each label.
        /// Example: three parameter rows give six children, arrays of length 3, and text boxes at
        /// indexes 1, 3 and 5. The values and their Tag column names are stored in parallel arrays
        /// with the same index.
        /// </summary>
        private void ReccupereData()
        {

            try
            {
                int nbrContIndem = wpIdemDivers.Children.Count ;
                _autresIndem = new string[nbrContIndem / 2];
                _varIndem = new string[nbrContIndem / 2];
                TextBox tbtext;

                int j = 0;
                for (int i = 0; i < nbrContIndem; i++)
                {
                    // True for even i, the label positions, so i + 1 is always the text box that
                    // follows.
                    if ((i + 1) % 2 != 0)
                    {
                        tbtext = (TextBox)wpIdemDivers.Children[i + 1];
                        // The normalized number is written back into the box and also stored, so
                        // an empty or invalid entry becomes "0".
                        tbtext.Text = ValeurNumerique(tbtext.Text);
                        _autresIndem[j] = tbtext.Text;
                        _varIndem[j] = tbtext.Tag.ToString();
                        j++;
                    }
                }


                nbrContIndem = wpRetenuesDivers.Children.Count;
                _autresRetenu = new string[nbrContIndem / 2];
                _varRetenu = new string[nbrContIndem / 2];
                _autresDatFin = new string[nbrContIndem / 2];
                _varDatFin = new string[nbrContIndem / 2];
                j = 0;
                for (int i = 0; i < nbrContIndem; i++)
                {
                    if ((i + 1) % 2 != 0)
                    {
                        tbtext = (TextBox)wpRetenuesDivers.Children[i + 1];
                        tbtext.Text = ValeurNumerique(tbtext.Text);
                        _autresRetenu[j] = tbtext.Text;
                        _varRetenu[j] = tbtext.Tag.ToString();

                        // The same index i works in wpDateFinRet because CreateAutres adds one
                        // date pair for each deduction pair.
                        tbtext = (TextBox)wpDateFinRet.Children[i+1];
                        if (!string.IsNullOrEmpty(tbtext.Text))
                        {
                            try
                            {
                                // The date is parsed with the current culture. Text that cannot be
                                // parsed is cleared.
                                DateTime.Parse(tbtext.Text);
                            }
                            catch (Exception )
                            {          
                                tbtext.Text = "";
                            }

                        }

                        
                        // Each date value is wrapped in single quotes, and an empty date becomes
                        // ''.
                        _autresDatFin[j] = !string.IsNullOrEmpty(tbtext.Text) ? "'" + tbtext.Text + "'" : "'" + tbtext.Text + "'";
                        _varDatFin[j] = tbtext.Tag.ToString();

                        j++;
                    }
                }


            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Salaire+ : Autres", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Returns the normalized text, not a parsed number. Null or empty input gives "0". A comma
        /// becomes a dot before an invariant-culture parse, so " 12,5 " gives "12.5" and "abc"
        /// gives "0". NumberStyles.Float allows a sign and an exponent but not thousands
        /// separators, so "1,234.5" becomes "1.234.5", fails to parse, and returns "0".
        /// </summary>
        private static string ValeurNumerique(string texte)
        {
            if (string.IsNullOrEmpty(texte))
                return "0";
            string valeur = texte.Trim().Replace(",", ".");
            double nombre;
            return double.TryParse(valeur, NumberStyles.Float, CultureInfo.InvariantCulture, out nombre) ? valeur : "0";
        }

    }
}
