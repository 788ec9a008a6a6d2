/*
 * Declares a WPF window whose state is a large set of numeric, boolean, string-array and DataRow
 * fields, each starting at zero, false, null or an array of null strings; the only behaviour shown
 * is the constructor, which builds the window from its XAML markup.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Salaire_
{
    public partial class Cloture : Window
    {
		// booleens utilisés
        private bool _okMarieMali = false;
        private bool _reload = false;
		float _Assur = 0.0f;
		float _cRisk = 0.0f;
		float _cResp = 0.0f;
		float _cLog=0.0f;
		float _roulage=0.0f;
		float _avNature=0.0f;
		float _Absence=0.0f;
		float _indemAt1=0.0f;
		float _indemAt2=0.0f;
		float _indemAt3=0.0f;
		float _indemAt4=0.0f;
		float _ann=0.0f;
		float _payementAvance=0.0f;
		float _cou=0.0f;
		float _chargP=0.0f;
		float _salBrut=0.0f;
		float _chargE=0.0f;
		float _impotS=0.0f;
		float _heurSup=0.0f;
		float _salNet=0.0f;
		float _idemExpat=0.0f;
		/// <summary>
		/// These three counters are the only public fields, so code outside the class can read or
		/// set them directly.
		/// </summary>
		public int _nbrCngP=0;
		public int _nbrAbsJ = 0;
		public int _nbrAbsNJ = 0;

		/// <summary>
		/// Four groups of employee rate, employer rate and ceiling follow the same shape; the first
		/// group has no numeric suffix and the others end in 2 to 4.
		/// </summary>
		float _tauxCotizEmp = 0.0f;
		float _tauxCotizPat = 0.0f;
		float _plafonCotiz = 0.0f;

		float _tauxCotizEmp2 = 0.0f;
		float _tauxCotizPat2 = 0.0f;
		float _plafonCotiz2 = 0.0f;

		float _tauxCotizEmp3 = 0.0f;
		float _tauxCotizPat3 = 0.0f;
		float _plafonCotiz3 = 0.0f;

		float _tauxCotizEmp4 = 0.0f;
		float _tauxCotizPat4 = 0.0f;
		float _plafonCotiz4 = 0.0f;

		float _HS1 = 0.0f;
		float _HS2 = 0.0f;
		float _HS3 = 0.0f;
		float _HS4 = 0.0f;


		float _CoutHS1=0.0f;
		float _CoutHS2=0.0f;
		float _CoutHS3=0.0f;
		float _CoutHS4=0.0f;

		float _ImposableBrut = 0.0f;
		float _CotisableBrut = 0.0f;
		int PDecimal=0;
		int _iterEcheance = 0;
        float _laValeur = 0.0f;
        float _impot2_f = 0.0f;
        float _impot3_f = 0.0f;
        float _impot4_f = 0.0f;
        float _ubi = 0.0f;
        float _lanc = 0.0f;
        bool _isAnnuelle = false;
        bool isCadre = false;
        /// <summary>
        /// No initializer, so this reference stays null until something assigns it.
        /// </summary>
        gestion_imprimante _limprimante;


		// variables utilisées

		float dfImpo1 = 0.0f;
		float dfImpo2 = 0.0f;
		float dfImpo3 = 0.0f;

		float dfCtiz1 = 0.0f;
		float dfCtiz2 = 0.0f;
		float dfCtiz3 = 0.0f;
		float dfCtiz4 = 0.0f;

		float dfCtizP1 = 0.0f;
		float dfCtizP2 = 0.0f;
		float dfCtizP3 = 0.0f;
		float dfCtizP4 = 0.0f;

		
		int _nbrEnf = 0;
		int _chrgMut = 0;
		int _hautAutIdFix = 0;
		int _hautAutIdVar = 0;
		int _hautAutRet = 0;
		float _sBAutId = 0.0f;
		float _IpBAutId = 0.0f;
		float _CzBAutId = 0.0f;		
		float _RtAut = 0.0f;
		float _sBAutIdVar = 0.0f;
		float _sBAutIdFix = 0.0f;
		float _RtAutAll = 0.0f;

		// traitement des indemnités

		string[]  _autresIndem= new string[5];
		/// <summary>
		/// Each array is fixed at five entries, valid indexes 0 to 4, and every entry is null until
		/// filled.
		/// </summary>
		string[]  _varIndem = new string[5];

		// traitement des retenues

		string[] _autresRetenu = new string[5];
		string[] _varRetenu = new string[5];

		// traitement des autres variables

		bool _isIndiceCtz1 = false;
		bool _isIndiceCtz2 = false;
		bool _isIndiceCtz3 = false;
		bool _isIndiceCtz4 = false;

		/// <summary>
		/// One ceiling per group, held apart from the _plafonCotiz fields so both values can
		/// coexist.
		/// </summary>
		float _plafonCotiz1Bis = 0.0f;
		float _plafonCotiz2Bis = 0.0f;
		float _plafonCotiz3Bis = 0.0f;
		float _plafonCotiz4Bis = 0.0f;

		float _abatPro = 0.0f;
		/// <summary>
		/// Null until assigned; DataRow comes from System.Data, the reason for the first using
		/// directive.
		/// </summary>
		DataRow _avtgForEmp;
		/// <summary>
		/// Six entries here, one more than the indemnity and deduction arrays.
		/// </summary>
		string[] _avtgVar = new string[6];
		bool _IsavtgAuto = false;
		bool _IsavtgForEmp = false;
		bool _isAbsOnNet = false;
		float _tCtz1E = 0.0f, _tCtz1P = 0.0f;
		float _tCtz2E = 0.0f, _tCtz2P = 0.0f;
		float _tCtz3E = 0.0f, _tCtz3P = 0.0f;
		float _tCtz4E = 0.0f, _tCtz4P = 0.0f;
		float MaxPdepr = 0.0f;
		float MaxBdepr = 0.0f;
		float MaxNdepr = 0.0f;
		#region Construction de la classe
		public Cloture()
        {
            // Field initializers run before this call, so every default above is already set when
            // the XAML-defined controls are created.
            InitializeComponent();
             
        }
        #endregion
    }
}
