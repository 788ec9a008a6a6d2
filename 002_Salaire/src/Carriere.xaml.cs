/*
 * Shows and edits one employee's career in a WPF window. The constructor takes the employee
 * identifier. ChargerSuiviCar loads that employee's rows and some shared lookup tables from an OLE
 * DB database into one DataSet, fills the header and tenure bar, and draws a column chart of
 * functions, years and formations. It then binds the plan, formation and evaluation panels to
 * collection views, which the navigation buttons and grid selections move in step with the grid
 * indexes. The validate and delete buttons set codeManip and call ManipCarr, ManipForm or
 * ManipEval, each of which runs one SQL statement in a transaction on the shared connection. Key
 * values used to find the row for updates and deletes are captured on focus events, before the
 * user edits them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows.Media.Imaging;

namespace Salaire_
{
    public partial class Carriere : Window
    {
        #region formats

        /// <summary>
        /// One connection is shared by every loading and writing method. Each method opens it, does
        /// its work and closes it, also in its catch block, so these calls cannot overlap on the
        /// same window.
        /// </summary>
        System.Data.OleDb.OleDbConnection Conn = new OleDbConnection();
        /// <summary>
        /// Reused for most SELECT statements: its SelectCommand is replaced before each Fill, and
        /// btValiderS_Click later points it at a parameterised succession query.
        /// </summary>
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        /// <summary>
        /// Kept only for the career history query, so the OleDbCommandBuilder in btValiderH_Click
        /// builds its UPDATE statements from the tb_CarriereEmp SELECT.
        /// </summary>
        OleDbDataAdapter MyAdapter0 = new OleDbDataAdapter();
        //Déclaration des datatables en liaison avec les dataadapters
        DataSet dsCar = new DataSet();
        /// <summary>
        /// Rows of the selected employee from tb_Emp. When several rows match, the loops that read
        /// them keep the values of the last one.
        /// </summary>
        public DataTable monEmp = new DataTable();
        /// <summary>
        /// All employees, searched by the succession lookups behind tbNumero1 to tbNumero3.
        /// </summary>
        public DataTable mesEmp = new DataTable();
        /// <summary>
        /// Career history ordered by CodePeriode. The chart walks it in that order to detect
        /// function changes.
        /// </summary>
        public DataTable maCarr = new DataTable();
        /// <summary>
        /// Career plan rows whose start date is on or after the database's current date, ordered by
        /// start date.
        /// </summary>
        public DataTable myPlan = new DataTable();
        public DataTable mesFor = new DataTable();
        /// <summary>
        /// Formations of every employee, not just this one. tbNumFormation_LostFocus copies details
        /// from it when an existing formation number is typed during an insert.
        /// </summary>
        public DataTable lesFor = new DataTable();
        public DataTable mesEval = new DataTable();
        /// <summary>
        /// Succession rows, told apart by the text value of Ordre ("1", "2" or "3").
        /// </summary>
        public DataTable mesSucc = new DataTable();
        DataTable mesParam = new DataTable();
        //recupérer le changement de données
        DataTable tbL_change = new DataTable();

        //Obtenir la chaine de connection
        public string StrConn = ConnexionDATA._stringCon;
        /// <summary>
        /// Text that the validate handlers show after a Manip call. The Manip methods set the
        /// success text before running the command and replace it with an explanation in their
        /// catch.
        /// </summary>
        string msgfAjout = "";
        /// <summary>
        /// Pending write: "I" after btAjouter_Click, "S" from the delete buttons. After a
        /// successful write it is reset to empty, and the validate handlers then treat any later
        /// validation as an update.
        /// </summary>
        string codeManip = "";

        //variables de navigation hierarchique
        string _themp = "";
        /// <summary>
        /// Function and category of the career row currently being charted.
        /// </summary>
        string _fonc = "";
        string _cat = "";
        /// <summary>
        /// Previous function and category. They start from the employee record, so a history row
        /// counts as a change only when it differs from the last value seen.
        /// </summary>
        string _foncBis = "";
        string _catBis = "";
        /// <summary>
        /// Current-item navigators over the plan, formation and evaluation views. The navigation
        /// handlers keep them aligned with the matching grid through the *SelectedIndex fields.
        /// </summary>
        ICollectionView myNav;
        ICollectionView myNav2;
        ICollectionView myNav3;
        
        /// <summary>
        /// Plan start date as it was before editing. ManipCarr uses it as the key for UPDATE and
        /// DELETE. Grid selection and a successful write clear it.
        /// </summary>
        string _dateDeb = "";
        /// <summary>
        /// Entry date, exit date and exit reason from the employee record. They feed the tenure bar
        /// and its labels.
        /// </summary>
        string _dateEnt = "";
        string _dateFin = "";
        string _Motif = "";
        /// <summary>
        /// Formation number as it was before editing, used by ManipForm as the key for update and
        /// delete.
        /// </summary>
        string _numForm = "";

        //Parametres
        string _chLogo = "Resources\\logoToReplace.png";
        /// <summary>
        /// Company details read by column position from tb_Param and displayed by LierParam.
        /// </summary>
        string _nomS = "";
        string _raisonS = "";
        string _AdressS = "";
        string _Boite = "";
        string _TelS = "";
        string _rccm = "";
        string _nif = "";
        string _numSecu = "";
        /// <summary>
        /// True until the first load has given the personal-info panel its DataContext.
        /// </summary>
        bool _isFirst = true;
        //pour graphique
        int _interF = 0;
        /// <summary>
        /// Counts category changes in the same pass that counts function changes.
        /// </summary>
        int _interC = 0;
        /// <summary>
        /// Running total of the year slots already drawn. Each function title stores it in its Tag
        /// so btGotCk_Click can place its info panel.
        /// </summary>
        int _anGraf = 0;
        /// <summary>
        /// Grid selections mirrored as integers. The previous and next buttons clamp them to the
        /// grid's row range.
        /// </summary>
        int dgPlanSelectedIndex = 0;
        int dgFormSelectedIndex = 0;
        int dgEvalSelectedIndex = 0;
        //pour la barre de niveau tps de service
        double _dureTot = 0;
        /// <summary>
        /// Total and elapsed service in days, computed in ChargerSuiviCar for the tenure bar.
        /// </summary>
        double _dureAct = 0;
        //éléments du graphique construits à l'exécution
        StackPanel _blocPanel;
        /// <summary>
        /// Chart elements created at run time. These fields hold only the most recently built
        /// instance.
        /// </summary>
        WrapPanel _blocCar;
        WrapPanel _wpInfo;
        Button leTitre;
        Button btForm;
        StackPanel lesAnnee;
        Label _lan;
        #endregion

        /// <summary>
        /// ChargerSuiviCar must run before LierParam because it fills the company fields that
        /// LierParam displays. If loading fails, LierParam shows the initial defaults.
        /// </summary>
        public Carriere(string lemploye)
        {
            // Required to initialize variables
            InitializeComponent();
            //Initialisation
            _themp = lemploye;
            lbDateJour.Content = DateTime.Today;
           
            ChargerSuiviCar();
            LierParam();
        }

        ///////////////////////
        public void ChargerSuiviCar()
        {
            // Runs all SELECTs on one open connection and closes it. It then fills the header,
            // draws the chart from history rows and then plan rows, binds the grids and views, and
            // computes the tenure bar and succession fields. Any exception before the inner try
            // (open, fill, binding) closes the connection and shows the connection error.
            // btActualiser_Click calls this again after resetting the chart counters.
            try
            {
                //declaration des variables
                string leMat = (_themp ?? "").Replace("'", "''");
                // The identifier arrives with its apostrophes doubled, so each query keeps it
                // inside the quoted literal.
                string aMat = "select * from tb_Emp where NumIdent ='" + leMat + "';";
                string toMat = "select * from tb_Emp ;";

                string uCar = "select * from tb_CarriereEmp where NumIdent ='" + leMat + "' order by CodePeriode;";
                // Date() is evaluated by the database, so past plan rows are never loaded and
                // cannot be charted or edited here.
                string aPlan = "select * from tb_CarrierePlan where NumIdent ='" + leMat + "' and DateDebutFonction >= Date() order by DateDebutFonction;";
                string uForm = "select * from tb_FormaEmp where NumIdent ='" + leMat + "';";
                string toForm = "select * from tb_FormaEmp ;";
                string uEval = "select * from tb_Evaluation where NumIdent ='" + leMat + "';";
                string aSucc = "select * from tb_Succession where NumIdent ='" + leMat + "';";
                string parm = "select * from tb_Param; ";

                // On va pouvoir supprimer tout le contenu du dataset sans perdre sa forme mais aussi ses liaisons enTETE-DETAIL donc pas besoin de tout recharger à chaque mouvement
                Conn.ConnectionString = StrConn; //chargement de la chaine de connexion
                // If the database is locked or missing, the exception here goes to the outer
                // catch, which shows the connection message.
                Conn.Open(); //ouverture

                //vider les différents Dataset avant rechargement lies aux navigations et changements
                dsCar.Clear();


                //insertion dans dataset
                MyAdapter.SelectCommand = new OleDbCommand(aMat, Conn);
                // Filling a table name that already exists in dsCar refills that same DataTable
                // after dsCar.Clear. monEmp and the other fields therefore keep pointing at the
                // objects the bindings already use.
                MyAdapter.Fill(dsCar, "tb_Employe");
                monEmp = dsCar.Tables["tb_Employe"];

                MyAdapter.SelectCommand = new OleDbCommand(toMat, Conn);
                MyAdapter.Fill(dsCar, "tb_lEmploye");
                mesEmp = dsCar.Tables["tb_lEmploye"];

                MyAdapter0.SelectCommand = new OleDbCommand(uCar, Conn);
                MyAdapter0.Fill(dsCar, "tb_Carriere");
                maCarr = dsCar.Tables["tb_Carriere"];

                MyAdapter.SelectCommand = new OleDbCommand(aPlan, Conn);
                MyAdapter.Fill(dsCar, "tb_PlanCar");
                myPlan = dsCar.Tables["tb_PlanCar"];

                MyAdapter.SelectCommand = new OleDbCommand(uForm, Conn);
                MyAdapter.Fill(dsCar, "tb_Forma");
                mesFor = dsCar.Tables["tb_Forma"];

                MyAdapter.SelectCommand = new OleDbCommand(toForm, Conn);
                MyAdapter.Fill(dsCar, "tb_lForma");
                lesFor = dsCar.Tables["tb_lForma"];

                MyAdapter.SelectCommand = new OleDbCommand(uEval, Conn);
                MyAdapter.Fill(dsCar, "tb_Eval");
                mesEval = dsCar.Tables["tb_Eval"];

                MyAdapter.SelectCommand = new OleDbCommand(aSucc, Conn);
                MyAdapter.Fill(dsCar, "tb_Succes");
                mesSucc = dsCar.Tables["tb_Succes"];

                MyAdapter.SelectCommand = new OleDbCommand(parm, Conn);
                MyAdapter.Fill(dsCar, "tb_Param");
                mesParam = dsCar.Tables["tb_Param"];

                // The connection is closed before any UI work, so the later parsing or drawing
                // errors do not leave it open.
                Conn.Close();

                ///changer la source de donées
                if (_isFirst)
                {
                    // Set only once: later reloads refill the same table, so the panel's existing
                    // binding still sees the new rows.
                    wpInfoPerso.DataContext = monEmp;
                    _isFirst = false;
                }
                // The loop copies the employee row into hidden text boxes and the fields. With no
                // matching row, every value stays as it was, and the title falls back to "Aucun
                // employé".
                foreach (DataRow dr in monEmp.AsEnumerable())
                {
                    tbNomN.Text = dr["NomEmp"].ToString();
                    tbNomP.Text = dr["PrenomEmp"].ToString();
                    tbNomS.Text = dr["EtatCivilEmp"].ToString();
                    tbSex.Text = dr["SexeEmp"].ToString();
                    tbPhoto.Text = dr["PhotoEmp"].ToString();
                    _dateEnt = dr["DateEntreEmp"].ToString();
                    lbEntre.Content = _dateEnt;
                    _foncBis = dr["FonctionEmp"].ToString();
                    _catBis = dr["CategorieEmp"].ToString();
                    _dateFin = dr["DateSortieEmp"].ToString();
                    _Motif = dr["MotifSortieEmp"].ToString();
                }
                // With several parameter rows, the last one wins. The logo path replaces the
                // default only when the column at index 2 is non-empty.
                foreach (DataRow dr in mesParam.AsEnumerable())
                {
                    _chLogo = dr[2].ToString() != "" ? dr[2].ToString() : _chLogo;
                    _nomS = dr[0].ToString();
                    _raisonS = dr[1].ToString();
                    _AdressS = dr[3].ToString();
                    _Boite = dr[4].ToString();
                    // The values at indexes 4, 5 and 6 are joined as "A B - C", which LierParam
                    // prefixes with "BP : ".
                    _Boite = _Boite + " " + dr[5].ToString();
                    _Boite = _Boite + " - " + dr[6].ToString();
                    _TelS = dr[7].ToString();
                    // The fax part is added only when index 9 holds text. Example: phone "T" and
                    // fax "F" give "T, Fax : F".
                    _TelS = dr[9].ToString() != "" ? _TelS + ", Fax : " + dr[9].ToString() : _TelS;
                    _rccm = dr[13].ToString();
                    _nif = dr[14].ToString();
                    _numSecu = dr[16].ToString();
                }

                //SEXE
                string lenom = tbSex.Text != "" ? (tbSex.Text == "M" ? "Mr " : (tbNomS.Text == "Célibataire" ? "Mlle " : "Mme ")) : "Aucun employé";
                tbNom.Text = lenom + tbNomN.Text + " " + tbNomP.Text;
                ///charger la photo
                try
                {
                    // A photo path that is empty or invalid makes the Uri or the bitmap throw, and
                    // the bundled default photo is used instead.
                    imgPhotoEmploye.Source = new BitmapImage(new Uri(tbPhoto.Text, UriKind.RelativeOrAbsolute));
                }
                catch (Exception)
                {
                    imgPhotoEmploye.Source = new BitmapImage(new Uri("Resources\\photoEmploye.png", UriKind.RelativeOrAbsolute));
                }                
                // Draws one chart column per change of function. Example: the employee record says
                // function A, and history rows are A, A, B. Row 1 is drawn because _interF is 0
                // (column 0). Row 2 matches _foncBis and is skipped. Row 3 differs and becomes
                // column 1.
                foreach (DataRow dr in maCarr.AsEnumerable())
                {
                    _fonc = dr["FonctionEmp"].ToString();
                    _cat = dr["CategorieEmp"].ToString();
                    // The _interF == 0 test forces a first column even when the first history
                    // function equals the function in the employee record.
                    if (_interF == 0 || _fonc != _foncBis)
                    {
                        PlanFonctionnel(_fonc, _interF,false);
                        _foncBis = _fonc;
                        _interF++;
                    }
                    if (_interC == 0 || _cat != _catBis)
                    {                        
                        _catBis = _cat;
                        _interC++;
                    }
                }
                // Plan rows continue the same column numbering after the history. They have no
                // first-column exception, so a plan row whose function equals the last history
                // function adds no column.
                foreach (DataRow dr in myPlan.AsEnumerable())
                {
                    _fonc = dr["FonctionEmp"].ToString();
                    _cat = dr["CategorieEmp"].ToString();
                    if (_fonc != _foncBis)
                    {
                        PlanFonctionnel(_fonc, _interF, true);
                        _foncBis = _fonc;
                        _interF++;
                    }
                    if (_cat != _catBis)
                    {                       
                        _catBis = _cat;
                        _interC++;
                    }
                }
                //////Chargement listings
                dgHistorique.ItemsSource = maCarr.AsDataView();
                //fin chargement de histo
                dgPlan.ItemsSource = myPlan.AsDataView();
                wpParam2.DataContext = myPlan.AsDataView();
                // GetDefaultView returns the view WPF shares for this DataView. Moving myNav
                // changes the current row of the panel bound to it, and the grid indexes are reset
                // to match.
                myNav = CollectionViewSource.GetDefaultView(wpParam2.DataContext);
                myNav.MoveCurrentToFirst();
                dgPlanSelectedIndex = 0;
                //fin chargement hierarchie
                dgForm.ItemsSource = mesFor.AsDataView();
                wpPlanFormation.DataContext = mesFor.AsDataView();
                myNav2 = CollectionViewSource.GetDefaultView(wpPlanFormation.DataContext);
                myNav2.MoveCurrentToFirst();
                dgFormSelectedIndex = 0;
                //fin chargement formations
                dgEval.ItemsSource = mesEval.AsDataView();
                wpEvaluations.DataContext = mesEval.AsDataView();
                myNav3 = CollectionViewSource.GetDefaultView(wpEvaluations.DataContext);
                myNav3.MoveCurrentToFirst();
                dgEvalSelectedIndex = 0;

                //fin charger evaluations

                //charger Retraite
                try
                {
                    // Everything in this inner try is skipped silently on error. For example, an
                    // empty entry date makes DateTime.Parse throw, so neither the bar nor the
                    // succession fields are filled.
                    lblaDateDebut.Content = _dateEnt;
                    lblaDateFin.Content = _dateFin;
                    lbMotifFin.Content = string.IsNullOrEmpty(_Motif) ? lbMotifFin.Content : _Motif.ToUpper();
                    DateTime d1 = DateTime.Parse(_dateEnt);
                    // Without an exit date, the horizon is the entry date plus 50 years. Example:
                    // about 18262 days in total; after 3652 days served, the bar shows 20.00 %.
                    DateTime d2 = string.IsNullOrEmpty(_dateFin) ? d1.AddYears(50) : DateTime.Parse(_dateFin);
                    _dureTot = (d2 - d1).Days;
                    _dureAct = (DateTime.Now - d1).Days;
                    double pourcentage = _dureAct / _dureTot * 100;
                    pgNiveauFin.Value = pourcentage;
                    pgNiveauFin.ToolTip = pourcentage.ToString(".00") + " %";
                    // Colour bands by elapsed share: under 20 Green, under 35 LightGreen, under 50
                    // GreenYellow, under 70 Orange, under 85 OrangeRed, else Red. The 20 % example
                    // above is LightGreen.
                    pgNiveauFin.Foreground = pourcentage < 20 ? Brushes.Green : (pourcentage < 35 ? Brushes.LightGreen : (pourcentage < 50 ? Brushes.GreenYellow : (pourcentage < 70 ? Brushes.Orange : (pourcentage < 85 ? Brushes.OrangeRed : Brushes.Red))));

                    //charger Succession
                    foreach (DataRow dr in mesSucc.AsEnumerable())
                    {
                        // Ordre is compared as text, so only the values "1", "2" and "3" fill the
                        // three rows of text boxes. A later row with the same order overwrites an
                        // earlier one.
                        if (dr["Ordre"].ToString() =="1")
                        {
                            tbNumero1.Text = dr["NumeroSucces"].ToString();
                            tbNomEpl1.Text = dr["NomSucces"].ToString();
                            tbPoste1.Text = dr["PosteSucces"].ToString();
                            tbReferce1.Text = dr["ReferencePlan"].ToString();
                        }
                        if (dr["Ordre"].ToString() == "2")
                        {
                            tbNumero2.Text = dr["NumeroSucces"].ToString();
                            tbNomEpl2.Text = dr["NomSucces"].ToString();
                            tbPoste2.Text = dr["PosteSucces"].ToString();
                            tbReferce2.Text = dr["ReferencePlan"].ToString();
                        }
                        if (dr["Ordre"].ToString() =="3")
                        {
                            tbNumero3.Text = dr["NumeroSucces"].ToString();
                            tbNomEpl3.Text = dr["NomSucces"].ToString();
                            tbPoste3.Text = dr["PosteSucces"].ToString();
                            tbReferce3.Text = dr["ReferencePlan"].ToString();
                        }
                    }
                    //fin charger succession
                }
                catch (Exception)
                {
 
                }
            }
            catch (Exception)
            {

                // Closing here lets a later reload open the connection again after a failure part
                // way through.
                Conn.Close();
                MessageBox.Show("Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base",
                MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Shows the company header from the fields filled by ChargerSuiviCar. A logo that cannot
        /// be loaded falls back to the bundled image and asks the user to set the new location.
        /// </summary>
        private void LierParam()
        {
            try
            {
                imgLogoS.Source = new BitmapImage(new Uri(_chLogo, UriKind.RelativeOrAbsolute));
            }
            catch (Exception)
            {
                imgLogoS.Source = new BitmapImage(new Uri("Resources\\logoToReplace.png", UriKind.RelativeOrAbsolute));
                MessageBox.Show("Votre logo a été deplacé, indiquez le nouvel emplacement dans les paramètres.", "Salaire+ : Paramètres",
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            try
            {
                imgLogoS.ToolTip = _nomS.ToUpper() + " " + _raisonS.ToUpper();
                // Only the first four characters of the company type are kept. Example: _nomS "X"
                // and _raisonS "ABCDEF" give "X ABCD". An empty type shows the name alone.
                lbNomSociete.Content = _raisonS != "" ? _nomS + " " + _raisonS.Substring(0, Math.Min(4, _raisonS.Length)) : _nomS;
                lbNomSociete.Content += ", " + _AdressS;
                lbAdresse.Content = ("BP : " + _Boite);
                lbContact.Content = ("Tel : " + _TelS);
                lbRCCM.Content = ("RC N° : " + _rccm);
                // These two labels append to their existing content, so calling LierParam again
                // would repeat the values. Only the constructor calls it.
                lbNIF.Content += _nif;
                lbNumSSS.Content += _numSecu;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds one chart block: a row of year slots, each a vertical stack of formation buttons
        /// sitting on a year label, with a clickable function title below. The parameters shadow
        /// the fields of the same names. _interF selects the block height and the info-panel
        /// position, and isPlan chooses plan data and colours instead of history. Any exception is
        /// shown in a message box, and the block is not added.
        /// </summary>
        private void PlanFonctionnel(string _fonc, int _interF, bool isPlan)
        {
            try
            {
                if (_interF == 0)
                {
                    // Only the first column clears earlier chart content. Later calls add to the
                    // right of it.
                    wpPlan30.Children.Clear();
                }

                _blocPanel = new StackPanel();
                _blocPanel.Name = "Panel" + _interF;
                _blocPanel.MinWidth = 120;

                _blocCar = new WrapPanel();
                _blocCar.Name = "Car" + _interF;
                // Each later column is 50 units shorter, giving a staircase. Column 0 is 350 high,
                // column 3 is 200.
                _blocCar.Height = 350 - _interF * 50;

                int _ian = 0;
                int i = 0;
                string _an = "";
                string _anBis = "";
                // Holds at most 30 year slots for one block.
                string[] _lesAn = new string[30];
                if (!isPlan)
                {
                    // History years are the first four characters of CodePeriode. The rows are
                    // sorted, so keeping only changes removes duplicates. Example: periods with
                    // prefixes P, P, Q give the slots P and Q.
                    var _lesDate = maCarr.AsEnumerable().Where(_info => _info.Field<string>("FonctionEmp") == _fonc).OrderBy(_info => _info.Field<string>("CodePeriode"));
                    foreach (DataRow dr in _lesDate.AsEnumerable())
                    {
                        _an = dr["CodePeriode"].ToString().Substring(0,4); 
                        if (_an != _anBis)
                        {
                           
                            _anBis = _an;
                            _lesAn[_ian]= _an;
                            _ian++;
                        }
                    }
                }
                else //plan hierarchique
                {
                    // Only the last matching plan row's start and end years survive the loop.
                    // Those years and every year between them become slots.
                    var _lesDate = myPlan.AsEnumerable().Where(_info => _info.Field<string>("FonctionEmp") == _fonc);
                    int _annD = 0;
                    int _annF = 0;
                    foreach (DataRow dr in _lesDate.AsEnumerable())
                    {
                        var _dateBase = DateTime.Parse(dr["DateDebutFonction"].ToString());
                        _annD = _dateBase.Year;
                        var _dateEcheance = DateTime.Parse(dr["DateFinFonction"].ToString());
                        _annF = _dateEcheance.Year;
                    }
                    _an = _annD.ToString();
                    _anBis = _annF.ToString();
                    // Inclusive range: start year N and end year N+2 give three slots. With no
                    // matching row, both years stay 0 and one slot "0" is drawn.
                    for (int _annee = _annD; _annee <= _annF; _annee++)
                    {
                        _lesAn[_ian] = _annee.ToString();
                        _ian++; 
                    }                    
                }                
                
                //Chargement des carrières par annnee               
                while (i < _ian)
                {
                    // The first year slot is shifted 3 units right of the block edge.
                    int _decalg = i == 0 ? 3 : 0;
                    lesAnnee = new StackPanel();
                    lesAnnee.Height = _blocCar.Height;
                    lesAnnee.Margin = new Thickness(_decalg, 0, 0, 0);
                    // In plan mode, formations are matched by year only, whatever their function.
                    // In history mode they must also match the charted function. Newest comes
                    // first in both.
                    var _lesForm = isPlan ? mesFor.AsEnumerable().Where(_info => _info.Field<DateTime>("DateDebutFormation").Year.ToString() == _lesAn[i]).OrderByDescending(_info => _info.Field<DateTime>("DateDebutFormation")) :
                        mesFor.AsEnumerable().Where(_info => _info.Field<string>("FonctionEmp") == _fonc && _info.Field<DateTime>("DateDebutFormation").Year.ToString() == _lesAn[i]).OrderByDescending(_info => _info.Field<DateTime>("DateDebutFormation"));

                    int j = _lesForm.Count();                   
                    _lan = new Label();
                    // A top spacer pushes the buttons to the bottom: each button is 28 high plus
                    // 0.5 margin on both sides, which is 29. Example: height 350 and 2 formations
                    // give 350 - 18 - 58 = 274.
                    _lan.Height = lesAnnee.Height - 18 - j * 29;
                    lesAnnee.Children.Add(_lan);

                    foreach (DataRow dr in _lesForm.AsEnumerable())
                    {
                        btForm = new Button();
                        // Buttons are numbered down from the count. The newest formation is drawn
                        // first, so it gets the highest label, for example F2 above F1.
                        btForm.Name = "btForma" + j;
                        btForm.Content = "F"+j;
                        btForm.ToolTip = "Du " + DateTime.Parse(dr["DateDebutFormation"].ToString()).ToShortDateString() + " au " + DateTime.Parse(dr["DateFinFormation"].ToString()).ToShortDateString() + " : "+ dr["ThemeFormation"].ToString();                        
                        btForm.Tag = dr["NumFormation"].ToString();
                        btForm.Width = 28;
                        btForm.Height = 28;
                        btForm.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                        btForm.BorderBrush = Brushes.CadetBlue;
                        btForm.BorderThickness = new Thickness(0.5);
                        btForm.Margin = new Thickness(0.5);
                        // A realised formation is LightBlue and a pending one OrangeRed. In plan
                        // mode both become PaleGreen. FormationRealise must parse as a bool, or
                        // the whole block fails.
                        btForm.Background = bool.Parse(dr["FormationRealise"].ToString())? Brushes.LightBlue : Brushes.OrangeRed;
                        btForm.Background = !isPlan? btForm.Background : Brushes.PaleGreen;
                        btForm.Foreground = Brushes.White;
                        btForm.Click += new RoutedEventHandler(btForma_Click);
                        j--;
                        lesAnnee.Children.Add(btForm);
                    }

                    _lan = new Label();
                    _lan.HorizontalContentAlignment = HorizontalAlignment.Center;
                    _lan.BorderBrush = Brushes.Gray;
                    _lan.BorderThickness = new Thickness(1, 0, 1, 1);
                    _lan.Padding = new Thickness(10, 0, 10, 0);
                    // The label shows the slot's position (0, 1, 2…) in the block, not the year
                    // string.
                    _lan.Content = i.ToString();
                    lesAnnee.Children.Add(_lan);
                    _blocCar.Children.Add(lesAnnee);
                    
                    i++;
                }

                leTitre = new Button();
                leTitre.Name = "Fonct" + _interF;
                leTitre.Content = _fonc;
                leTitre.ToolTip = _fonc;
                // The tag is "column|year slots before this block|isPlan". btGotCk_Click splits it
                // on '|' to choose the rows and the panel position.
                leTitre.Tag = _interF.ToString() + "|" + _anGraf + "|" + isPlan;
                leTitre.Width = _blocCar.Width;
                leTitre.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                leTitre.BorderBrush = Brushes.LightSkyBlue;
                leTitre.BorderThickness = new Thickness(1);
                leTitre.Background = !isPlan ? Brushes.CadetBlue : Brushes.Green;
                leTitre.Foreground = Brushes.White;
                leTitre.Click += new RoutedEventHandler(btGotCk_Click);

                _blocPanel.Children.Add(_blocCar);
                _blocPanel.Children.Add(leTitre);
                wpPlan30.Children.Add(_blocPanel);
                
                // Adds this block's slot count, so the next block's tag knows how many year
                // columns precede it.
                _anGraf = _anGraf + i;
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }


        /// <summary>
        /// Writes one tb_CarrierePlan row from the plan form: "I" inserts, "U" updates the row
        /// matching the employee and the pre-edit start date, "S" deletes that row. Text values are
        /// quoted with apostrophes doubled. The statement runs in a transaction on the shared
        /// connection, and on success codeManip and _dateDeb are cleared. It does not reload the
        /// data, and any failure shows a generic update error.
        /// </summary>
        public void ManipCarr(string laManip)
        {
            try
            {
                Conn.ConnectionString = StrConn; //chargement de la chaine de connexion
                Conn.Open(); //ouverture
                //transaction

                OleDbTransaction myTrans = Conn.BeginTransaction();
                string Mocomm = "";

                string m_Section = "'" + (_themp ?? "").Replace("'", "''") + "'";
                string m_fonction = "'" + tbFonctionEmp.Text.Replace("'", "''") + "'";
                string m_depart = "'" + tbDepartementEmp.Text.Replace("'", "''") + "'";
                string m_cat = "'" + tbCategorieEmp.Text.Replace("'", "''") + "'";
                string m_stat = "'" + tbStatutEmp.Text.Replace("'", "''") + "'";
                string m_grad = "'" + tbGradeEmp.Text.Replace("'", "''") + "'";
                string m_pays = "'" + tbPaysFonction.Text.Replace("'", "''") + "'";
                string m_ville = "'" + tbVilleFonction.Text.Replace("'", "''") + "'";
                // A null picker gives the literal '', and the date text follows the current
                // culture's format.
                string m_datedeb = "'" + dpDateDebutFonction.SelectedDate.ToString() + "'"; 
                // When no pre-edit date was captured by the GotFocus handler, the date now in the
                // picker becomes the key.
                _dateDeb = string.IsNullOrEmpty(_dateDeb) ? dpDateDebutFonction.SelectedDate.ToString() : _dateDeb;
                string m_datefin = "'" + dpDateFinFonction.SelectedDate.ToString() + "'";
                string m_motif = "'" + tbMotifFinFonction.Text.Replace("'", "''") + "'";
                string m_cond = "'" + tbConditionFonction.Text.Replace("'", "''") + "'";
                string m_objF = "'" + tbObjectifFonction.Text.Replace("'", "''") + "'";
                string m_evalF = "'" + tbEvaluationPourFonction.Text.Replace("'", "''") + "'";
                string m_occup = "'" + tbOccupePar.Text.Replace("'", "''") + "'";
                string m_poten = "'" + tbPotentielRemp.Text.Replace("'", "''") + "'";
                string m_obser1 = "'" + tbObservation1.Text.Replace("'", "''") + "'";

                if (laManip == "I")
                {
                    Mocomm = "insert into tb_CarrierePlan(NumIdent,FonctionEmp,DepartementEmp,CategorieEmp,StatutEmp,GradeEmp,PaysFonction,VilleFonction,DateDebutFonction,DateFinFonction,MotifFinFonction,ConditionFonction,ObjectifFonction,EvaluationPourFonction,OccupePar,PotentielRemp,Observation1) values (" + m_Section + "," + m_fonction + "," + m_depart + "," + m_cat + "," + m_stat + "," + m_grad + "," + m_pays + "," + m_ville + "," + m_datedeb + "," + m_datefin + "," + m_motif + "," + m_cond + "," + m_objF + "," + m_evalF + "," + m_occup + "," + m_poten + "," + m_obser1 + ")";
                    msgfAjout = "Plan de carrière creé et ajouté avec succès...";

                }
                if (laManip == "U")
                {
                    // The update leaves DateDebutFonction unchanged and finds the row by the
                    // captured start date. That date is parsed in the current culture and
                    // rewritten as the database's #MM/dd/yyyy# literal, so day 3 of month 11
                    // becomes #11/03/…#.
                    Mocomm = "update tb_CarrierePlan set FonctionEmp=" + m_fonction + ", DepartementEmp=" + m_depart + ", CategorieEmp="
                        + m_cat + ", StatutEmp=" + m_stat + ", GradeEmp=" + m_grad + ", PaysFonction=" + m_pays + ", VilleFonction=" + m_ville + ", MotifFinFonction="
                        + m_motif + ", ConditionFonction=" + m_cond + ", ObjectifFonction=" + m_objF + ", EvaluationPourFonction=" + m_evalF + ", OccupePar=" + m_occup
                        + ", PotentielRemp=" + m_poten + ", Observation1=" + m_obser1 + " where NumIdent =" + m_Section + " and DateDebutFonction =#" + DateTime.Parse(_dateDeb).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#";

                    msgfAjout = "Modification effectuée avec succès...";
                }
                if (laManip == "S")
                {
                    Mocomm = "delete from tb_CarrierePlan where NumIdent =" + m_Section + " and DateDebutFonction =#" + DateTime.Parse(_dateDeb).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#";
                }
                // With a local transaction pending, OleDbCommand needs the transaction passed in,
                // or ExecuteNonQuery throws.
                OleDbCommand cmd = new OleDbCommand(Mocomm, Conn, myTrans);
                cmd.ExecuteNonQuery();

                myTrans.Commit();

                // Clearing both values ends the pending insert, so the next validation is treated
                // as an update with a freshly captured key.
                codeManip = "";
                _dateDeb = "";
                Conn.Close();

            }
            catch (Exception)
            {
                Conn.Close();
                msgfAjout = "Cela peut arriver si un type de données n'est pas correct..\nUn caractère à la place d'un entier par exemple";
                MessageBox.Show("Erreur survenue lors de la mise jour de la base de données. \nVérifiez vos données...", "Salaire+ : Mise à jour base",
               MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// Writes one tb_FormaEmp row for this employee from the formation form. Insert, update and
        /// delete follow the same pattern as ManipCarr. The key is the formation number captured
        /// before editing (_numForm), which lets an update change NumFormation itself.
        /// </summary>
        public void ManipForm(string laManip)
        {
            try
            {
                Conn.ConnectionString = StrConn; //chargement de la chaine de connexion
                Conn.Open(); //ouverture
                //transaction

                OleDbTransaction myTrans = Conn.BeginTransaction();
                string Mocomm = "";
               
                string m_Section = "'" + (_themp ?? "").Replace("'", "''") + "'";
                string m_nform = "'" + tbNumFormation.Text.Replace("'", "''") + "'";
                // If nothing was captured on focus, the number now in the box is used as the key.
                _numForm = string.IsNullOrEmpty(_numForm) ? tbNumFormation.Text : _numForm;
                string m_fonction = "'" + tbFonctionEmpF.Text.Replace("'", "''") + "'";
                string m_cat = "'" + tbCategorieEmpF.Text.Replace("'", "''") + "'";
                string m_datedeb = "'" + dpDateDebutFormation.SelectedDate.ToString() + "'";
                string m_datefin = "'" + dpDateFinFormation.SelectedDate.ToString() + "'";
                string m_heure = "'" + tbVolumeHoraire.Text.Replace("'", "''") + "'";
                string m_type = "'" + tbTypeFormation.Text.Replace("'", "''") + "'";
                string m_nom = "'" + tbNomFormation.Text.Replace("'", "''") + "'";
                string m_theme = "'" + tbThemeFormation.Text.Replace("'", "''") + "'";
                string m_obj = "'" + tbObjectifFormation.Text.Replace("'", "''") + "'";
                string m_eval = "'" + tbEvaluationFormation.Text.Replace("'", "''") + "'";
                string m_recom1 = "'" + tbRecommandation1.Text.Replace("'", "''") + "'";
                string m_recom2 = "'" + tbRecommandation2.Text.Replace("'", "''") + "'";
                string m_recom3 = "'" + tbRecommandation3.Text.Replace("'", "''") + "'";
                string m_formateur = "'" + tbNomFormateur.Text.Replace("'", "''") + "'";
                string m_societe = "'" + tbSocieteFormatrice.Text.Replace("'", "''") + "'";
                string m_satisfac = "'" + tbSatisfactionFormation.Text.Replace("'", "''") + "'";
                // "1" only when the box is checked. Unchecked and indeterminate states both store
                // "0".
                string m_realise = ckbFormationRealise.IsChecked.GetValueOrDefault() && ckbFormationRealise.IsChecked.HasValue ? "1" : "0";

                if (laManip == "I")
                {

                    Mocomm = "insert into tb_FormaEmp(NumFormation,NumIdent,FonctionEmp,CategorieEmp,DateDebutFormation,DateFinFormation,VolumeHoraire,TypeFormation,NomFormation,ThemeFormation,ObjectifFormation,EvaluationFormation,Recommandation1,Recommandation2,Recommandation3,NomFormateur,SocieteFormatrice,SatisfactionFormation,FormationRealise) values (" + m_nform + "," + m_Section + "," + m_fonction + "," + m_cat + "," + m_datedeb + "," + m_datefin + "," + m_heure + "," + m_type + "," + m_nom + "," + m_theme + "," + m_obj + "," + m_eval + "," + m_recom1 + "," + m_recom2 + "," + m_recom3 + "," + m_formateur +  "," + m_societe + "," + m_satisfac + "," + m_realise + ")";
                    msgfAjout = "Formation creé et ajouté avec succès...";

                }
                if (laManip == "U")
                {
                    // The WHERE clause uses the old number, so renaming a formation updates the
                    // existing row rather than looking for the new number.
                    Mocomm = "update tb_FormaEmp set NumFormation=" + m_nform + ", FonctionEmp=" + m_fonction + ", CategorieEmp=" + m_cat + ", DateDebutFormation=" + m_datedeb + ", DateFinFormation=" + m_datefin + ", VolumeHoraire=" + m_heure + ", TypeFormation=" + m_type + ", NomFormation=" + m_nom + ", ThemeFormation=" + m_theme + ", ObjectifFormation=" + m_obj + ", EvaluationFormation=" + m_eval + ", Recommandation1=" + m_recom1 + ", Recommandation2=" + m_recom2 + ", Recommandation3=" + m_recom3 + ", NomFormateur=" + m_formateur + ", SocieteFormatrice=" + m_societe + ", SatisfactionFormation=" + m_satisfac + ", FormationRealise=" + m_realise + " where NumIdent =" + m_Section + " and NumFormation ='" + _numForm.Replace("'", "''") + "'";
                  
                    msgfAjout = "Modification effectuée avec succès...";
                }
                if (laManip == "S")
                {
                    Mocomm = "delete from tb_FormaEmp where NumIdent =" + m_Section + " and NumFormation ='" + _numForm.Replace("'", "''") + "'";
                }
                OleDbCommand cmd = new OleDbCommand(Mocomm, Conn, myTrans);
                cmd.ExecuteNonQuery();

                myTrans.Commit();

                codeManip = "";
                _numForm = "";
                Conn.Close();

            }
            catch (Exception)
            {
                Conn.Close();
                msgfAjout = "Cela peut arriver si un type de données n'est pas correct..\nUn caractère à la place d'un entier par exemple";
                MessageBox.Show("Erreur survenue lors de la mise jour de la base de données. \nVérifiez vos données...", "Salaire+ : Mise à jour base",
               MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// Writes one tb_Evaluation row. Inserts let the database assign the number, while updates
        /// and deletes find the row by NumeroEval parsed from tbNumeroEval. An empty or non-numeric
        /// number makes int.Parse throw, which shows the update error.
        /// </summary>
        public void ManipEval(string laManip)
        {
            try
            {
                Conn.ConnectionString = StrConn; //chargement de la chaine de connexion
                Conn.Open(); //ouverture
                //transaction

                OleDbTransaction myTrans = Conn.BeginTransaction();
                string Mocomm = "";

                // Kept unquoted because it is turned into an integer for the WHERE clause.
                string m_nEval = tbNumeroEval.Text;
                string m_Section = "'" + (_themp ?? "").Replace("'", "''") + "'";
                string m_annee = "'" + tbAnneeEval.Text.Replace("'", "''") + "'";
                // An empty year field becomes the text "''" after quoting, and is then replaced by
                // the year of the assignment date. If that picker is also empty, .Value throws and
                // the write is reported as an error.
                m_annee = m_annee != "''" ? m_annee : "'" + dpDateAssignationOb.SelectedDate.Value.Year + "'";
                string m_fonction = "'" + tbFonctionEval.Text.Replace("'", "''") + "'";
                string m_objEval = "'" + tbObjectifEval.Text.Replace("'", "''") + "'";
                string m_objAssignePar = "'" + tbObjectifAssignePar.Text.Replace("'", "''") + "'";
                string m_dateAssign = "'" + dpDateAssignationOb.SelectedDate.ToString() + "'";
                string m_dateEval = "'" + dpDateEval.SelectedDate.ToString() + "'";
                // An empty evaluation date is written as SQL null, not as an empty string.
                m_dateEval = m_dateEval != "''" ? m_dateEval : "null";
                string m_niveauObjectif = "'" + tbNiveauRealisation.Text.Replace("'", "''") + "'";
                string m_contraPrinciaple = "'" + tbContraintePrincipale.Text.Replace("'", "''") + "'";
                string m_contraSecondaire = "'" + tbContrainteSecondaire.Text.Replace("'", "''") + "'";
                string m_conduite = "'" + tbConduiteRealisation.Text.Replace("'", "''") + "'";
                string m_evalObjectif = "'" + tbEvaluationObjectif.Text.Replace("'", "''") + "'";
                string m_niveauSatisfaction = "'" + tbNiveauSatisfaction.Text.Replace("'", "''") + "'";
                string m_evaluePar = "'" + tbEvaluePar.Text.Replace("'", "''") + "'";
                string m_statutEva = "'" + tbStatutEvaluePar.Text.Replace("'", "''") + "'";
                string m_recompense = "'" + tbRecompense.Text.Replace("'", "''") + "'";
                string m_observations = "'" + tbObservations.Text.Replace("'", "''") + "'";

                if (laManip == "I")
                {
                    Mocomm = "insert into tb_Evaluation(NumIdent,AnneeEval,FonctionEval,ObjectifEval,ObjectifAssignePar,DateAssignationOb,DateEval,NiveauRealisation,ContraintePrincipale,ContrainteSecondaire,ConduiteRealisation,EvaluationObjectif,NiveauSatisfaction,EvaluePar,StatutEvaluePar,Recompense,Observations) values (" + m_Section + "," + m_annee + "," + m_fonction + "," + m_objEval + "," + m_objAssignePar + "," + m_dateAssign + "," + m_dateEval + "," + m_niveauObjectif + "," + m_contraPrinciaple + "," + m_contraSecondaire + "," + m_conduite + "," + m_evalObjectif + "," + m_niveauSatisfaction + "," + m_evaluePar + "," + m_statutEva + "," + m_recompense + "," + m_observations + ")";
                    msgfAjout = "Evaluation creé et ajouté avec succès...";

                }
                if (laManip == "U")
                {
                    Mocomm = "update tb_Evaluation set NumIdent=" + m_Section + ", AnneeEval=" + m_annee + ", FonctionEval=" + m_fonction + ", ObjectifEval=" + m_objEval + ", ObjectifAssignePar=" + m_objAssignePar + ", DateAssignationOb=" + m_dateAssign + ", DateEval=" + m_dateEval + ", NiveauRealisation=" + m_niveauObjectif + ", ContraintePrincipale=" + m_contraPrinciaple + ", ContrainteSecondaire=" + m_contraSecondaire + ", ConduiteRealisation=" + m_conduite + ", EvaluationObjectif=" + m_evalObjectif + ", NiveauSatisfaction=" + m_niveauSatisfaction + ", EvaluePar=" + m_evaluePar + ", StatutEvaluePar=" + m_statutEva + ", Recompense=" + m_recompense + ", Observations=" + m_observations + " where NumeroEval =" + int.Parse(m_nEval);

                    msgfAjout = "Modification effectuée avec succès...";
                }
                if (laManip == "S")
                {
                    Mocomm = "delete from tb_Evaluation where NumeroEval =" + int.Parse(m_nEval);
                }
                OleDbCommand cmd = new OleDbCommand(Mocomm, Conn, myTrans);
                cmd.ExecuteNonQuery();

                myTrans.Commit();

                codeManip = "";

                Conn.Close();

            }
            catch (Exception)
            {
                Conn.Close();
                msgfAjout = "Cela peut arriver si un type de données n'est pas correct..\nUn caractère à la place d'un entier par exemple";
                MessageBox.Show("Erreur survenue lors de la mise jour de la base de données. \nVérifiez vos données...", "Salaire+ : Mise à jour base",
               MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// Shows the details panel for the formation whose number is stored in the clicked button's
        /// Tag. It searches this employee's formations, and when several share the number, the last
        /// one fills the labels.
        /// </summary>
        private void btForma_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;
                var _lesForm = mesFor.AsEnumerable().Where(_info => _info.Field<string>("NumFormation") == btn.Tag.ToString() );
                foreach (DataRow dr in _lesForm.AsEnumerable())
                {
                    lbTitre.Content = dr["NomFormation"].ToString();
                    lbRealisation.Content = bool.Parse(dr["FormationRealise"].ToString()) ? "Réalisée".ToUpper() : "NON Réalisée".ToUpper();
                    // The status text takes the button's colour, so plan buttons show PaleGreen
                    // here as well.
                    lbRealisation.Foreground = btn.Background;
                    lbType.Content = dr["TypeFormation"].ToString();
                    lbPeriode.Content = "Du " + DateTime.Parse(dr["DateDebutFormation"].ToString()).ToShortDateString() + " au " + DateTime.Parse(dr["DateFinFormation"].ToString()).ToShortDateString() + "  >>>";
                    lbHeure.Content = dr["VolumeHoraire"].ToString() + " Heures";
                    lbTheme.Content = dr["ThemeFormation"].ToString();
                    lbObjectif.Content = dr["ObjectifFormation"].ToString();
                    lbEvaluation.Content = dr["EvaluationFormation"].ToString();
                    lbRecommandation.Content = dr["Recommandation1"].ToString();
                    lbFormateur.Content = dr["NomFormateur"].ToString();
                    lbSociete.Content = dr["SocieteFormatrice"].ToString();
                    lbSatisfaction.Content = dr["SatisfactionFormation"].ToString();
                }
                _blocFormation.Visibility = Visibility.Visible;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Salaire+: Raison sociale");
            }
        }

        /// <summary>
        /// Closes the function info panel. It is wired to the "X" button that btGotCk_Click
        /// creates.
        /// </summary>
        private void btQuiter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _blocInfo.Visibility = Visibility.Hidden;
            }
            catch (Exception)
            {
                
                
            }
        }
        /// <summary>
        /// Shows category, grade, status, city and department of the clicked function, taken from
        /// the last matching plan or history row. The panel is placed near the block using the
        /// numbers stored in the title's Tag. Any error, such as a malformed tag, is ignored and no
        /// panel appears.
        /// </summary>
        private void btGotCk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;
                string[] _infs = btn.Tag.ToString().Split(new char[] { '|' });
                // The third tag part chooses the source table: "True" reads plan rows, anything
                // else that parses as false reads history rows.
                var _donG = bool.Parse(_infs[2]) ? myPlan.AsEnumerable().Where(_info => _info.Field<string>("FonctionEmp") == btn.Content.ToString()) :
                    maCarr.AsEnumerable().Where(_info => _info.Field<string>("FonctionEmp") == btn.Content.ToString());
                string _cat = "";
                string _ville = "";
                string _stat = "";
                string _grade = "";
                string _dep = "";

                foreach (DataRow dr in _donG.AsEnumerable())
                {
                    _cat = dr["CategorieEmp"].ToString();
                    _ville = dr["VilleFonction"].ToString();
                    _stat = dr["StatutEmp"].ToString();
                    _grade = dr["GradeEmp"].ToString();
                    _dep = dr["DepartementEmp"].ToString();
                }
                // Example tag "2|6|False": the offset is 6 × 29 = 174, so left is 234 and bottom
                // is 140. With "1|3|…", three slots are not more than 4, so 120 × 1 gives left 180
                // and bottom 90. Column 0 stays at left 60, bottom 40.
                int _hau = int.Parse(_infs[0]);
                int _lar = int.Parse(_infs[1]);
                double _ecartHaut = 50 * _hau;
                double _ecartLarg = 0;
                if (_hau > 0)
                {
                    _ecartLarg = _lar > 4 ? _lar * 29 : 120*_hau;
                }

                // The bottom margin grows by 50 per column, matching the 50-unit height step of
                // the chart blocks.
                _blocInfo.Margin = new Thickness(60 + _ecartLarg, 0, 0, 40 +_ecartHaut);
                _wpInfo = new WrapPanel();
                Label _fLab = new Label();
                _fLab.Width = 268;
                _fLab.Height = 25;
                Button _xx = new Button();
                _xx.Width = 30;
                _xx.Height = 25;
                _xx.Content = "X";
                _xx.FontSize = 15;
                _xx.Foreground = Brushes.Red;
                _xx.Background = Brushes.White;
                _xx.BorderBrush = Brushes.Transparent;
                _xx.Cursor = System.Windows.Input.Cursors.Hand;
                // The panel is rebuilt on each click, and its close button reuses btQuiter_Click.
                _xx.Click += new RoutedEventHandler(btQuiter_Click);
                Label _cLab = new Label();                
                _cLab.Width = 300;
                _cLab.Content = "Catégorie : " + _cat;
                _cLab.Content += _grade != "" ? "  >>> Grade : " + _grade : "";
                _cLab.Background = Brushes.LightGray;
                _cLab.Padding = new Thickness(5, 1, 5, 1);
                Label _sLab = new Label();               
                _sLab.Width = 300;
                _sLab.Content = "Statut : " + _stat;
               
                _sLab.Background = Brushes.White;
                _sLab.Padding = new Thickness(5, 1, 5, 1);
                Label _vLab = new Label();
                _vLab.Width = 300;
                _vLab.Content = "Ville : " + _ville;
              
                _vLab.Background = Brushes.LightGray;
                _vLab.Padding = new Thickness(5, 1, 5, 1);
                Label _dLab = new Label();               
                _dLab.Width = 300;
                _dLab.Content = "Département : " + _dep;
              
                _dLab.Background = Brushes.White;
                _dLab.Padding = new Thickness(5, 1, 5, 1);
                _wpInfo.Children.Add(_fLab);
                _wpInfo.Children.Add(_xx);
                _wpInfo.Children.Add(_cLab);
                _wpInfo.Children.Add(_sLab);
                _wpInfo.Children.Add(_vLab);
                _wpInfo.Children.Add(_dLab);
                _blocInfo.Child = _wpInfo;                
                _blocInfo.Visibility = Visibility.Visible;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Leaving the tab at index 0 hides both chart pop-up panels, so they are not left open
        /// over other tabs.
        /// </summary>
        private void tbContCar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (tbContCar.SelectedIndex != 0)
                {
                    _blocFormation.Visibility = Visibility.Hidden;
                    _blocInfo.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception)
            {
                
               
            }
        }



        /// <summary>
        /// After confirmation and printer choice, hides the editing buttons and the formation
        /// panel, prints the whole window in landscape, then shows the buttons again, also after an
        /// error.
        /// </summary>
        private void btImprimer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string a = "Voulez vous imprimer ce visuel ?";
                MessageBoxResult rep = MessageBox.Show(a, "Salaire+ : Impression", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (rep == MessageBoxResult.Yes)
                {
                    PrintDialog printDialog = new PrintDialog();
                    printDialog.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
                    bool? choix = printDialog.ShowDialog();
                    // ShowDialog returns a nullable bool, and printing starts only when it is
                    // true.
                    if (choix.GetValueOrDefault() && choix.HasValue)
                    {
                        cacheImprime();
                        printDialog.PrintVisual(this, "Carriere : " + _themp);
                        apresImprime();
                    }
                }
            }
            catch (Exception)
            {
               
                // Restores the buttons even when printing fails part way through.
                apresImprime();
            }
        }

        /// <summary>
        /// Hides the button bars of every tab and the formation details before printing.
        /// </summary>
        void cacheImprime()
        {
            wpBouton.Visibility = Visibility.Hidden;
            wpBoutonF.Visibility = Visibility.Hidden;
            wpBoutonE.Visibility = Visibility.Hidden;
            wpBoutonS.Visibility = Visibility.Hidden;
            wpBoutonH.Visibility = Visibility.Hidden;
            wpBoutonP.Visibility = Visibility.Hidden;
            _blocFormation.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Shows the button bars again. The formation panel stays hidden until a formation button
        /// is clicked.
        /// </summary>
        void apresImprime()
        {
            wpBouton.Visibility = Visibility.Visible;
            wpBoutonF.Visibility = Visibility.Visible;
            wpBoutonE.Visibility = Visibility.Visible;
            wpBoutonS.Visibility = Visibility.Visible;
            wpBoutonH.Visibility = Visibility.Visible;
            wpBoutonP.Visibility = Visibility.Visible;
        }

        private void btActualiser_Click(object sender, RoutedEventArgs e)
        {
            // The chart is drawn again from its first column.
            _interF = 0; _interC = 0; _anGraf = 0;
            wpPlan30.Children.Clear();
            ChargerSuiviCar();
        }

        private void btQuitF_Click(object sender, RoutedEventArgs e)
        {
            _blocFormation.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Saves edits made in the history grid. Nothing happens unless some table in dsCar has
        /// modified rows. Only modified rows of maCarr are sent, through MyAdapter0.
        /// </summary>
        private void btValiderH_Click(object sender, RoutedEventArgs e)
        {
            if (dsCar.HasChanges(System.Data.DataRowState.Modified))
            {
                string m = "Voulez vous valider ces données ?";
                MessageBoxResult rep = MessageBox.Show(m, "GRH-Salaire+ : Historiques", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (rep == MessageBoxResult.Yes)
                {
                    try
                    {
                        // The builder derives UPDATE commands from MyAdapter0's tb_CarriereEmp
                        // SELECT. That query must return the table's primary key, or Update throws
                        // and the message shows the error.
                        OleDbCommandBuilder objCB = new OleDbCommandBuilder(MyAdapter0);
                        tbL_change.Clear();
                        tbL_change = maCarr.GetChanges(DataRowState.Modified) ?? new DataTable();
                        // GetChanges returns null when maCarr has no modified rows, for example when
                        // only other tables changed; an empty table is used then.
                        if (tbL_change.HasErrors)
                        {
                            string mess = "Impossible de valider l'historique";
                            System.Windows.MessageBox.Show(mess, "GRH-Salaire+ : Erreur d'enregistrement", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        }
                        else
                        {
                            // GetChanges returns a copy, so Update marks only that copy as saved.
                            // AcceptChanges on maCarr is needed, or the same rows would still
                            // count as modified and be sent again.
                            MyAdapter0.Update(tbL_change);
                            maCarr.AcceptChanges();
                            MessageBox.Show("Données validées avec succès !!!", "GRH-Salaire+ : Historiques", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message);
                    }

                }
            }
        }

        /// <summary>
        /// Moves the plan panel forward. Moving past the end leaves no current row, so the fields
        /// read empty and the view is put back on the last row.
        /// </summary>
        private void btSuivant_Click(object sender, RoutedEventArgs e)
        {
            myNav.MoveCurrentToNext();
            if (tbFonctionEmp.Text == "" || dpDateDebutFonction.Text == "")
            {
                myNav.MoveCurrentToLast();
            }
            // The grid index stops at the last row. With 3 rows, index 2 stays 2.
            dgPlanSelectedIndex = dgPlanSelectedIndex >= dgPlan.Items.Count - 1 ? dgPlanSelectedIndex : dgPlanSelectedIndex + 1;
            dgPlan.SelectedIndex = dgPlanSelectedIndex;
        }

        private void btPrecedent_Click(object sender, RoutedEventArgs e)
        {
            myNav.MoveCurrentToPrevious();
            if (tbFonctionEmp.Text == "" || dpDateDebutFonction.Text == "")
            {
                myNav.MoveCurrentToFirst();
            }
            dgPlanSelectedIndex = dgPlanSelectedIndex < 1 ? dgPlanSelectedIndex : dgPlanSelectedIndex - 1;
            dgPlan.SelectedIndex = dgPlanSelectedIndex;
        }

        /// <summary>
        /// Requires function, start date and end date. After btAjouter_Click (codeManip "I") it
        /// inserts a new plan. Otherwise it updates only when the DataSet reports modified rows, so
        /// an unchanged form shows nothing. Each write asks for confirmation first.
        /// </summary>
        private void btValider_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(tbFonctionEmp.Text) && !string.IsNullOrEmpty(dpDateDebutFonction.Text) && !string.IsNullOrEmpty(dpDateFinFonction.Text))
                {
                    if (codeManip == "I")
                    {
                        string m = "Voulez vous ajouter ce plan de carrière ?";
                        MessageBoxResult rep = MessageBox.Show(m, "GRH-Salaire+ : Plan de carrière", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (rep == MessageBoxResult.Yes)
                        {
                            ManipCarr(codeManip); // methode creer ligne
                            MessageBox.Show(msgfAjout, "GRH-Salaire+ : Plan de carrière", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                    else
                    {
                        if (dsCar.HasChanges(System.Data.DataRowState.Modified))
                        {
                            string m = "Voulez vous valider ces données ?";
                            MessageBoxResult rep = MessageBox.Show(m, "GRH-Salaire+ : Plan de carrière", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (rep == MessageBoxResult.Yes)
                            {
                                ManipCarr("U");
                                MessageBox.Show(msgfAjout, "GRH-Salaire+ : Plan de carrière", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("La fonction, la date de début et la date de fin sont obligatoires !!!", "GRH-Salaire+ : Plan de carrière", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception)
            {
               
                
            }
        }

        /// <summary>
        /// Keeps the plan panel on the selected grid row. Clearing _dateDeb makes the next write
        /// use the date captured on focus, or the picker's current date.
        /// </summary>
        private void dgPlan_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                dgPlanSelectedIndex = dgPlan.SelectedIndex;
                _dateDeb = "";
                myNav.MoveCurrentToPosition(dgPlanSelectedIndex);
            }
            catch (Exception)
            {
                
               
            }
        }

        /// <summary>
        /// Same alignment for formations. Clearing _numForm drops the key captured for the
        /// previously selected row.
        /// </summary>
        private void dgForm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                dgFormSelectedIndex = dgForm.SelectedIndex;
                _numForm = "";
                myNav2.MoveCurrentToPosition(dgFormSelectedIndex);
            }
            catch (Exception)
            {
               
                
            }
        }

        /// <summary>
        /// Starts an insert on the tab at index 6, 2 or 3. Moving after the last row leaves no
        /// current item for new input. The formation and evaluation forms are prefilled with the
        /// current function and category shown in tbFonction and tbCatg. codeManip becomes "I"
        /// whichever tab is selected.
        /// </summary>
        private void btAjouter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tbContCar.SelectedIndex == 6)
                {
                    myNav.MoveCurrentToLast();
                    myNav.MoveCurrentToNext();
                    tbFonctionEmp.Focus();
                }
                if (tbContCar.SelectedIndex == 2)
                {
                    myNav2.MoveCurrentToLast();
                    myNav2.MoveCurrentToNext();
                    tbCategorieEmpF.Text = tbCatg.Text;
                    tbFonctionEmpF.Text = tbFonction.Text;
                    tbFonctionEmpF.Focus();
                }
                if (tbContCar.SelectedIndex == 3)
                {
                    myNav3.MoveCurrentToLast();
                    myNav3.MoveCurrentToNext();
                    tbFonctionEval.Text = tbFonction.Text;
                    tbFonctionEval.Focus();
                }
                codeManip = "I";
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Deletes the plan row found by the pre-edit start date. ManipCarr reports its own errors,
        /// and the success message is shown after it returns.
        /// </summary>
        private void btSupprimerP_Click(object sender, RoutedEventArgs e)
        {
            string m = "Voulez vous supprimer ce plan ?";
            MessageBoxResult rep = MessageBox.Show(m, "Salaire+ : Suppression plan de carrière", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (rep == MessageBoxResult.Yes)
            {
                codeManip = "S";
                ManipCarr(codeManip);
                string m1 = "plan de carrière supprimé avec succès...";
                MessageBox.Show(m1, "Salaire+ : Suppression plan de carrière", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Captures the start date before the user edits it, so ManipCarr can still find the
        /// original row.
        /// </summary>
        private void dpDateDebutFonction_GotFocus(object sender, RoutedEventArgs e)
        {
            _dateDeb = dpDateDebutFonction.Text;
        }

        /// <summary>
        /// Forward navigation for formations, with the same end-of-list handling as
        /// btSuivant_Click.
        /// </summary>
        private void btSuivantF_Click(object sender, RoutedEventArgs e)
        {
            myNav2.MoveCurrentToNext();
            if (tbNumFormation.Text == "")
            {
                myNav2.MoveCurrentToLast();
            }
            dgFormSelectedIndex = dgFormSelectedIndex >= dgForm.Items.Count - 1 ? dgFormSelectedIndex : dgFormSelectedIndex + 1;
            dgForm.SelectedIndex = dgFormSelectedIndex;
        }

        /// <summary>
        /// Requires function, formation number and both dates. It inserts after btAjouter_Click,
        /// and otherwise updates only when the DataSet reports modified rows.
        /// </summary>
        private void btValiderF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(tbFonctionEmpF.Text) && !string.IsNullOrEmpty(tbNumFormation.Text) && !string.IsNullOrEmpty(dpDateDebutFormation.Text) && !string.IsNullOrEmpty(dpDateFinFormation.Text))
                {
                    if (codeManip == "I")
                    {
                        string m = "Voulez vous ajouter cette formation pour cet employé ?";
                        MessageBoxResult rep = MessageBox.Show(m, "GRH-Salaire+ : Plan de formation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (rep == MessageBoxResult.Yes)
                        {
                            ManipForm(codeManip); // methode creer ligne
                            MessageBox.Show(msgfAjout, "GRH-Salaire+ : Plan de formation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                    else
                    {
                        if (dsCar.HasChanges(System.Data.DataRowState.Modified))
                        {
                            string m = "Voulez vous valider ces données ?";
                            MessageBoxResult rep = MessageBox.Show(m, "GRH-Salaire+ : Plan de formation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (rep == MessageBoxResult.Yes)
                            {
                                ManipForm("U");
                                MessageBox.Show(msgfAjout, "GRH-Salaire+ : Plan de formation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("La fonction, la référence, la date de début et la date de fin sont obligatoires !!!", "GRH-Salaire+ : Plan de formation", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception)
            {
                
                
            }
        }

        /// <summary>
        /// Deletes the formation identified by the number captured on focus (or the current number
        /// if none was captured).
        /// </summary>
        private void btSupprimerF_Click(object sender, RoutedEventArgs e)
        {
            string m = "Voulez vous supprimer cette formation pour cet employé ?";
            MessageBoxResult rep = MessageBox.Show(m, "Salaire+ : Suppression formation", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (rep == MessageBoxResult.Yes)
            {
                codeManip = "S";
                ManipForm(codeManip);
                string m1 = "formation pour cet employé supprimé avec succès...";
                MessageBox.Show(m1, "Salaire+ : Suppression formation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

        }

        /// <summary>
        /// Backward navigation for formations: an empty number means the move went before the first
        /// row, so the view returns to the first row.
        /// </summary>
        private void btPrecedentF_Click(object sender, RoutedEventArgs e)
        {
            myNav2.MoveCurrentToPrevious();
            if (tbNumFormation.Text == "")
            {
                myNav2.MoveCurrentToFirst();
            }
            dgFormSelectedIndex = dgFormSelectedIndex < 1 ? dgFormSelectedIndex : dgFormSelectedIndex - 1;
            dgForm.SelectedIndex = dgFormSelectedIndex;
        }

        /// <summary>
        /// During an insert, typing an existing formation number copies its descriptive fields from
        /// any employee's record. The last match wins, and an unknown number leaves the form as it
        /// is.
        /// </summary>
        private void tbNumFormation_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (codeManip == "I")//ajouter
                {
                   var _lesForm = lesFor.AsEnumerable().Where(_info => _info.Field<string>("NumFormation") == tbNumFormation.Text);
                   foreach (DataRow dr in _lesForm.AsEnumerable())
                   {
                       tbNomFormation.Text = dr["NomFormation"].ToString();                      
                       tbTypeFormation.Text = dr["TypeFormation"].ToString();
                       dpDateDebutFormation.Text = dr["DateDebutFormation"].ToString();
                       dpDateFinFormation.Text = dr["DateFinFormation"].ToString();
                       tbVolumeHoraire.Text = dr["VolumeHoraire"].ToString();
                       tbThemeFormation.Text = dr["ThemeFormation"].ToString();
                       tbObjectifFormation.Text = dr["ObjectifFormation"].ToString();
                       tbNomFormateur.Text = dr["NomFormateur"].ToString();
                       tbSocieteFormatrice.Text = dr["SocieteFormatrice"].ToString();
                   }
                }
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Captures the formation number before editing, to be used as the update or delete key.
        /// </summary>
        private void tbNumFormation_GotFocus(object sender, RoutedEventArgs e)
        {
            _numForm = tbNumFormation.Text;
        }

        /// <summary>
        /// Mirrors the achievement level in the progress bar. Text that is not a number makes Parse
        /// throw, and the bar keeps its previous value.
        /// </summary>
        private void tbNiveauRealisation_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                double taux = string.IsNullOrEmpty(tbNiveauRealisation.Text) ? 0 : double.Parse(tbNiveauRealisation.Text);
                pgNiveauRealisation.Value = taux;
                // High values are green here, the reverse of the tenure bar. Example: 60 is under
                // 70, so GreenYellow; 90 gives Green.
                pgNiveauRealisation.Foreground = taux < 20 ? Brushes.Red : (taux < 35 ? Brushes.OrangeRed : (taux < 50 ? Brushes.Orange : (taux < 70 ? Brushes.GreenYellow : (taux < 85 ? Brushes.LightGreen : Brushes.Green))));
            }
            catch (Exception)
            {
 
            }
        }

        /// <summary>
        /// Same display rule for the satisfaction level.
        /// </summary>
        private void tbNiveauSatisfaction_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                double taux = string.IsNullOrEmpty(tbNiveauSatisfaction.Text) ? 0 : double.Parse(tbNiveauSatisfaction.Text);
                pgNiveauSatisfaction.Value = taux;
                pgNiveauSatisfaction.Foreground = taux < 20 ? Brushes.Red : (taux < 35 ? Brushes.OrangeRed : (taux < 50 ? Brushes.Orange : (taux < 70 ? Brushes.GreenYellow : (taux < 85 ? Brushes.LightGreen : Brushes.Green))));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Keeps the evaluation panel on the selected grid row.
        /// </summary>
        private void dgEval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                dgEvalSelectedIndex = dgEval.SelectedIndex;
                myNav3.MoveCurrentToPosition(dgEvalSelectedIndex);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Forward navigation for evaluations. An empty number means there is no current row.
        /// </summary>
        private void btSuivantE_Click(object sender, RoutedEventArgs e)
        {
            myNav3.MoveCurrentToNext();
            if (tbNumeroEval.Text == "")
            {
                myNav3.MoveCurrentToLast();
            }
            dgEvalSelectedIndex = dgEvalSelectedIndex >= dgEval.Items.Count - 1 ? dgEvalSelectedIndex : dgEvalSelectedIndex + 1;
            dgEval.SelectedIndex = dgEvalSelectedIndex;
        }

        private void btPrecedentE_Click(object sender, RoutedEventArgs e)
        {
            myNav3.MoveCurrentToPrevious();
            if (tbNumeroEval.Text == "")
            {
                myNav3.MoveCurrentToFirst();
            }
            dgEvalSelectedIndex = dgEvalSelectedIndex < 1 ? dgEvalSelectedIndex : dgEvalSelectedIndex - 1;
            dgEval.SelectedIndex = dgEvalSelectedIndex;
        }

        /// <summary>
        /// Deletes the evaluation whose number is in tbNumeroEval.
        /// </summary>
        private void btSupprimerE_Click(object sender, RoutedEventArgs e)
        {
            string m = "Voulez vous supprimer cette évaluation ?";
            MessageBoxResult rep = MessageBox.Show(m, "Salaire+ : Suppression de l'évaluation", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (rep == MessageBoxResult.Yes)
            {
                codeManip = "S";
                ManipEval(codeManip);
                string m1 = "Evaluation supprimé avec succès...";
                MessageBox.Show(m1, "Salaire+ : Suppression de l'évaluation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Requires function, objective and assignment date. It inserts after btAjouter_Click, and
        /// otherwise updates only when the DataSet reports modified rows.
        /// </summary>
        private void btValiderE_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(tbFonctionEval.Text) && !string.IsNullOrEmpty(tbObjectifEval.Text) && !string.IsNullOrEmpty(dpDateAssignationOb.Text))
                {
                    if (codeManip == "I")
                    {
                        string m = "Voulez vous ajouter cette évaluation pour cet employé ?";
                        MessageBoxResult rep = MessageBox.Show(m, "GRH-Salaire+ : Evalaution", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (rep == MessageBoxResult.Yes)
                        {
                            ManipEval(codeManip); // methode creer ligne
                            MessageBox.Show(msgfAjout, "GRH-Salaire+ : Evaluation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                    else
                    {
                        if (dsCar.HasChanges(System.Data.DataRowState.Modified))
                        {
                            string m = "Voulez vous valider ces données ?";
                            MessageBoxResult rep = MessageBox.Show(m, "GRH-Salaire+ : Evaluation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (rep == MessageBoxResult.Yes)
                            {
                                ManipEval("U");
                                MessageBox.Show(msgfAjout, "GRH-Salaire+ : Evaluation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("La fonction, la référence, la date de début et la date de fin sont obligatoires !!!", "GRH-Salaire+ : Evaluation", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception)
            {
                
                
            }
        }

        /// <summary>
        /// Saves the three successor slots in one transaction. Each slot updates its existing Ordre
        /// row or inserts a new one. After the commit, mesSucc is reloaded so the next save sees
        /// the rows just inserted and updates them instead of inserting them again.
        /// </summary>
        private void btValiderS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string m = "Voulez valider cette succession ?";
                MessageBoxResult rep = MessageBox.Show(m, "Salaire+ : Succession", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (rep == MessageBoxResult.Yes)
                {
                    Conn.ConnectionString = StrConn; //chargement de la chaine de connexion
                    Conn.Open(); //ouverture
                    //transaction

                    OleDbTransaction myTrans = Conn.BeginTransaction();
                    //ajout
                    string Mocomm = "";
                    string _numS = "";
                    // This local variable shadows the company-name field, so the header name is
                    // not changed here.
                    string _nomS = "";
                    string _postS = "";
                    string _refOr = "";
                    string _emp = (_themp ?? "").Replace("'", "''");

                    // An existing row with that order in mesSucc is updated, otherwise a row is
                    // inserted. mesSucc is reloaded after each successful save.
                    for (int i = 1; i < 4; i++)
                    {
                        var _lesSucc = mesSucc.AsEnumerable().Where(_info => _info.Field<string>("Ordre") == i.ToString());
                        _numS = i == 1 ? tbNumero1.Text : (i == 2 ? tbNumero2.Text : tbNumero3.Text);
                        _numS = _numS.Replace("'", "''");
                        _nomS = i == 1 ? tbNomEpl1.Text : (i == 2 ? tbNomEpl2.Text : tbNomEpl3.Text);
                        _nomS = _nomS.Replace("'", "''");
                        _postS = i == 1 ? tbPoste1.Text : (i == 2 ? tbPoste2.Text : tbPoste3.Text);
                        _postS = _postS.Replace("'", "''");
                        _refOr = i == 1 ? tbReferce1.Text : (i == 2 ? tbReferce2.Text : tbReferce3.Text);
                        _refOr = _refOr.Replace("'", "''");
                        // A slot with no successor number is stored with empty name, post and
                        // reference, which clears it.
                        if (string.IsNullOrEmpty(_numS))
                        {
                            _refOr = _postS = _nomS = "";
                        }
                        if (_lesSucc.Count() > 0)
                        {
                            Mocomm = "update tb_Succession set NumeroSucces ='" + _numS + "', NomSucces='" + _nomS + "', PosteSucces='" + _postS + "', ReferencePlan ='" + _refOr + "' where NumIdent ='" + _emp + "' and Ordre='"+i.ToString()+"'";                            
                        }
                        else
                        {
                            // The insert gives no column list, so the values must follow the
                            // table's column order: employee, order, number, name, post,
                            // reference.
                            Mocomm = "insert into tb_Succession values('" + _emp + "', '" + i.ToString() + "', '" + _numS + "', '" + _nomS + "', '" + _postS + "', '" + _refOr + "')";                           
                        }
                        OleDbCommand cmd = new OleDbCommand(Mocomm, Conn, myTrans);
                        cmd.ExecuteNonQuery();
                    }

                    myTrans.Commit();
                    // The reload uses an OleDb positional parameter, whose value is bound by
                    // position, not by the "@NumIdent" name.
                    mesSucc.Clear();
                    MyAdapter.SelectCommand = new OleDbCommand("select * from tb_Succession where NumIdent = ?", Conn);
                    MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", _themp ?? "");
                    MyAdapter.Fill(mesSucc);

                    Conn.Close();
                    string m1 = "Succession validée avec succès...";
                    MessageBox.Show(m1, "Salaire+ : Succession", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception)
            {
                Conn.Close();
                MessageBox.Show("Erreur survenue lors de la mise jour de la base de données. \nVérifiez vos données...", "Salaire+ : Mise à jour base",
               MessageBoxButton.OK, MessageBoxImage.Hand);
            }



        }

        /// <summary>
        /// When a successor number is entered, fills name and post from the matching employee in
        /// mesEmp. An unknown number leaves both fields unchanged.
        /// </summary>
        private void tbNumero1_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(tbNumero1.Text))
            {
                var _lesInfo = mesEmp.AsEnumerable().Where(_info => _info.Field<string>("NumIdent") == tbNumero1.Text);
                foreach (DataRow dr in _lesInfo.AsEnumerable())
                {
                    // Same title rule as the window header: "Mr ", "Mlle " or "Mme ", or "Aucun
                    // employé" when the sex is empty.
                    string _genre = dr["SexeEmp"].ToString() != "" ? (dr["SexeEmp"].ToString() == "M" ? "Mr " : (dr["EtatCivilEmp"].ToString() == "Célibataire" ? "Mlle " : "Mme ")) : "Aucun employé";
                    tbNomEpl1.Text = _genre + dr["NomEmp"].ToString() + " " + dr["PrenomEmp"].ToString();
                    tbPoste1.Text = dr["FonctionEmp"].ToString();
                }
            }
        }

        /// <summary>
        /// Same lookup for the second successor slot.
        /// </summary>
        private void tbNumero2_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(tbNumero2.Text))
            {
                var _lesInfo = mesEmp.AsEnumerable().Where(_info => _info.Field<string>("NumIdent") == tbNumero2.Text);
                foreach (DataRow dr in _lesInfo.AsEnumerable())
                {
                    string _genre = dr["SexeEmp"].ToString() != "" ? (dr["SexeEmp"].ToString() == "M" ? "Mr " : (dr["EtatCivilEmp"].ToString() == "Célibataire" ? "Mlle " : "Mme ")) : "Aucun employé";
                    tbNomEpl2.Text = _genre + dr["NomEmp"].ToString() + " " + dr["PrenomEmp"].ToString();
                    tbPoste2.Text = dr["FonctionEmp"].ToString();
                }
            }
        }

        /// <summary>
        /// Same lookup for the third successor slot.
        /// </summary>
        private void tbNumero3_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(tbNumero3.Text))
            {
                var _lesInfo = mesEmp.AsEnumerable().Where(_info => _info.Field<string>("NumIdent") == tbNumero3.Text);
                foreach (DataRow dr in _lesInfo.AsEnumerable())
                {
                    string _genre = dr["SexeEmp"].ToString() != "" ? (dr["SexeEmp"].ToString() == "M" ? "Mr " : (dr["EtatCivilEmp"].ToString() == "Célibataire" ? "Mlle " : "Mme ")) : "Aucun employé";
                    tbNomEpl3.Text = _genre + dr["NomEmp"].ToString() + " " + dr["PrenomEmp"].ToString();
                    tbPoste3.Text = dr["FonctionEmp"].ToString();
                }
            }
        }
    }
}
