/*
 * Partial WPF window class that declares the shared state for its screen and starts loading it.
 * That state is an OleDb connection with data adapters, DataSets and DataTables for loaded rows,
 * text labels for contribution and tax columns, running totals, company and approver details, and
 * per-column arrays. The constructor builds the XAML elements, stores the licence name and calls
 * LoaderAlias. It then takes one of two loading paths, depending on isLoadData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Data.SqlClient;
using System.Windows.Controls;
using System.Printing;
using Microsoft.Win32;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Media.TextFormatting;

namespace Salaire_
{
    public partial class GestionPaie : Window
    {
        /// <summary>
        /// Created with no connection string set, so it has nothing to connect to until one is
        /// assigned.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        DataSet dsTrait = new DataSet();
        DataSet dsAlias = new DataSet();
        DataTable mesTrait = new DataTable();
        DataTable tbL_change = new DataTable();
        DataTable mesNom = new DataTable();
        DataTable mesConfig = new DataTable();
        public DataTable mesEmp = new DataTable();
        DataTable mesParam = new DataTable();
        DataTable mesCodes = new DataTable();
        DataTable mesPlannig = new DataTable();
        /// <summary>
        /// The field initializer copies the static value when the window is constructed, so a later
        /// change to ConnexionDATA._stringCon does not reach this instance.
        /// </summary>
        public string StrConn = ConnexionDATA._stringCon;
        bool isObmeLixOnly = true;
        /// <summary>
        /// Display labels for the fixed allowance, overtime, benefit and deduction columns, held as
        /// field values. They start with fixed text, and two of them use an underscore where the
        /// others use a space.
        /// </summary>
        string Numero_Secu = "Numero Secu", Prime_Fnct = "Prime", Idem_Log = "Idem Log", Idem_Trans = "Idem Trans",
            Idem_Resp = "Idem Resp", Idem_Risq = "Idem Risq", Idem_Expat = "Idem Expat",
            Idem_Autre1 = "Idem Autre1", Idem_Autre2 = "Idem Autre2", Idem_Autre3 = "Idem Autre3", Idem_Autre4 = "Idem Autre4",
            Heure_supp1 = "Heure supp1", Heure_supp2 = "Heure supp2", Heure_supp3 = "Heure supp3", Heure_supp4 = "Heure supp4",
            Autre_Avant1 = "Autre Avant1", Autre_Avant2 = "Autre_Avant2", Autre_Avant3 = "Autre_Avant3",
            Ret_Avance = "Ret Avance", Autre_Ret1 = "Autre Ret1", Autre_Ret2 = "Autre Ret2", Autre_Ret3 = "Autre Ret3";
        /// <summary>
        /// This label and the rate, contribution and tax labels below are numbered 1 to 4 for
        /// contributions and 1 to 3 for taxes, one label for each rate or amount.
        /// </summary>
        string BaseCotiz = "Base cotisation";
        string CTauxEmpP1 = "Taux cotisation salariale 1", CTauxEmpP2 = "Taux cotisation salariale 2", CTauxEmpP3 = "Taux cotisation salariale 3", CTauxEmpP4 = "Taux cotisation salariale 4";
        string CRetenuEmpP1 = "Cotisation salariale 1", CRetenuEmpP2 = "Cotisation salariale 2", CRetenuEmpP3 = "Cotisation salariale 3", CRetenuEmpP4 = "Cotisation salariale 4";
        string CTauxPatP1 = "Taux cotisation patronale 1", CTauxPatP2 = "Taux cotisation patronale 2", CTauxPatP3 = "Taux cotisation patronale 3", CTauxPatP4 = "Taux cotisation patronale 4";
        string CRetenuPatP1 = "Cotisation patronale 1", CRetenuPatP2 = "Cotisation patronale 2", CRetenuPatP3 = "Cotisation patronale 3", CRetenuPatP4 = "Cotisation patronale 4";
        string BaseImpot1 = "Base imposable 1";
        string ITSTauxP1 = "Abattement Impôt 1";
        string ITSRetenuEmpP1 = "Retenue Impôt 1";
        string BaseImpot2 = "Base imposable 2";
        string ITSTauxP2 = "Abattement Impôt 2";
        string ITSRetenuEmpP2 = "Retenue Impôt 2";
        string BaseImpot3 = "Base imposable 3";
        string ITSTauxP3 = "Abattement Impôt 3";
        string ITSRetenuEmpP3 = "Retenue Impôt 3";
        /// <summary>
        /// These name fields start empty, so any text built from them is blank until they are
        /// assigned.
        /// </summary>
        string NomSecu1 = "", NomSecu2 = "", NomSecu3 = "", NomSecu4 = "";
        string NomSecuP1 = "", NomSecuP2 = "", NomSecuP3 = "", NomSecuP4 = "";
        string NomImpot1 = "", NomImpot2 = "", NomImpot3 = "";
        string NomRetenu1 = "", NomRetenu2 = "", NomRetenu3 = "", NomRetenu4 = "",
            NomDepays = "", NomBaseImpot = "", NomAvantNat = "";
        string NomPrime_Fnct = "";
        private string _Secu = "";
        string _NomLicence = "";
        string NomAssurance = "Assurance", Assurance = "";
        string _Service = "Service";
        /// <summary>
        /// Accumulators start at zero for each new window; nothing in the constructor resets them.
        /// </summary>
        double _totSecu = 0, _totSecuBis = 0, _totImpot = 0, _totCash = 0, _totBank = 0;
        double _totSecu1 = 0, _totSecu2 = 0, _totSecu3 = 0, _totSecu4 = 0;
        int PDecimal = 2;
        string _lePays = "", _laVille = "";
        string _raison = "", _email = "";
        string nom = "", rccm = "", _adress = "", adresse = "", tel = "", cnss = "", nif = "";
        string _abatExpt = "0", _abatPro = "0";
        bool isLoaded = false;
        /// <summary>
        /// A relative path, resolved against the process's current directory rather than a fixed
        /// location.
        /// </summary>
        string _chLogo = @"Resources\logoToReplace.png", _Boite = "", _TelS = "";

        string _compteBank = "", _ordreVir = "";
        string _nomPrpa = "", _stPrpa = "", _nomRevu = "", _stRevu = "", _nomApv1 = "", _stApv1 = "", _nomApv2 = "", _stApv2 = "";
        Import_Export _Export = new Import_Export();
        lesFonctions _getFonct = new lesFonctions();
        /// <summary>
        /// Rates are kept as text with a comma as the decimal separator, so converting them to
        /// numbers gives the intended values only under a culture that reads a comma as the decimal
        /// point.
        /// </summary>
        string tauxANPE = "0,5", tauxCC = "21,65", tauxAPP = "12,5", tauxFD = "10,15", _exoEncours = "";
        bool _frTime = true;
        /// <summary>
        /// The four flags, one per contribution slot 1 to 4, all start true.
        /// </summary>
        bool isDeducCtz1 = true, isDeducCtz2 = true, isDeducCtz3 = true, isDeducCtz4 = true;

        #region tableau global
        /// <summary>
        /// These arrays have no initializer, so they stay null until assigned, and indexing them
        /// first would throw a NullReferenceException.
        /// </summary>
        String[] _codColonne, _lesMat, _lesNom, _lesSec, _lesSit, _lesEnf, _lesFct;
        double[] _lesImpD, _lesImpP;
        DataTable mesVarInd = new DataTable(), mesVarRet = new DataTable();
        DataTable mesEnfant = new DataTable();
        RepartCout _newRepartCout;
        gestion_imprimante _limprimante;
        TraitSalaire _impBulletin;

        DataTable mesRapport = new DataTable();
        OleDbDataAdapter MyAdapterR = new OleDbDataAdapter();
        String _autrIdFix = "", _autrIdVar = "", _autrReten = "", _leschpRap = "";
        int _allindex = -1;
        OleDbDataAdapter MyAdapterCpt = new OleDbDataAdapter();
        DataSet dsConfigCpt = new DataSet();
        DataTable mesComptes = new DataTable();
        DataTable mesDataComptes = new DataTable(), mesDataClusa = new DataTable();
        string leWhere = "", lesData = "";
        string Affil = "Affiliation";
        #endregion
        bool isLoadData = true;

        string[] lesChamp, lesTitre;
        string[] lesFilt1, lesValr1, lesFilt2, lesValr2, lesFilt3, lesValr3;
        bool _slechange = false;
        /// <summary>
        /// Counters start at zero.
        /// </summary>
        int _nbrIf = 0, _nbrIv = 0, _nbrRt = 0;
        int _nbrCode = 0;
        bool isPrep = true, isVrRH = true, isVsRH = true, isVrFN = true, isVsFN = true, isAprv = true;
        string _CovEmpForTrait = "";
        /// <summary>
        /// The year the WORLD summary is asked for (tbAnnee, set before each report).
        /// </summary>
        int _whichYear = 0;
        /// <summary>
        /// Fixed at ten slots, so valid indexes run from 0 to 9, and each slot holds null until it
        /// is set.
        /// </summary>
        string[] lesRet = new string[10];
        List<string> listBank = new List<string>();
        List<string> listLocl = new List<string>();
        string[] _nomModified;
        string[] _critereSystem;
        /// <summary>
        /// The constructor's order matters: the elements must exist and the licence name must be
        /// stored before any loading runs.
        /// </summary>
        public GestionPaie(string Nomlicence)
        {
            // This must come first, because it creates the named XAML elements that any later call
            // reaching the controls needs.
            InitializeComponent();

            // Stored before LoaderAlias runs, so code called from that point on can read the
            // licence name.
            _NomLicence = Nomlicence;
            LoaderAlias();
            // The test reads isLoadData as it stands after LoaderAlias returns. The field starts
            // true, so unless LoaderAlias changes it, ChargerTrait(false) and NonPayerMJ run and
            // isLoaded is not set here. Only the else path fills the combos and sets isLoaded to
            // true.
            if (isLoadData) { ChargerTrait(false); NonPayerMJ(); }
            else { fillLesCombo(); isLoaded = true; }
        }
    }
}
