/*
 * Holds the state of a WPF Window subclass in fields only: float amounts and rates, bool flags,
 * int counters, string arrays, a DataRow and a DateTime, all left at their language defaults
 * except one flag set explicitly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using Microsoft.Win32;

namespace Salaire_
{
    public partial class TraitSalaire : System.Windows.Window
    {

        #region Variables
        private bool isReche;
        private bool _okMarieMali;
        /// <summary>
        /// Set to false explicitly, though every other bool here also starts false by default.
        /// </summary>
        private bool _reload = false;
        /// <summary>
        /// Each float declared on one of these shared lines starts at 0 until it is assigned.
        /// </summary>
        private float _Assur, _cRisk, _cResp, _cLog, _roulage, _avNature, _Absence;
        private float _indemAt1, _indemAt2, _indemAt3, _indemAt4, _ann;
        private float _payementAvance;
        private float _cou, _chargP, _salBrut, _chargE, _impotS, _heurSup, _salNet, _idemExpat;
        /// <summary>
        /// These three counters are public, so code outside the class can read and write them; each
        /// starts at 0.
        /// </summary>
        public int _nbrCngP;
        public int _nbrAbsJ;
        public int _nbrAbsNJ;

        private bool _isImpIdemT;
        private bool _isImpAvan1;
        private bool _isImpAvan2;
        private bool _isImpAvan3;

        private bool _isCtzIdemT;
        private bool _isCtzAvan1;
        private bool _isCtzAvan2;
        private bool _isCtzAvan3;

        //Cotization Sociale            
        private float _tauxCotizEmp;
        /// <summary>
        /// The four rate groups share one pattern: two rates and a ceiling, with no suffix or the
        /// suffix 2, 3 or 4.
        /// </summary>
        private float _tauxCotizPat;
        private float _plafonCotiz;
        //Cotization Complementaire            
        private float _tauxCotizEmp2;
        private float _tauxCotizPat2;
        private float _plafonCotiz2;
        //Cotization Complementaire 2            
        private float _tauxCotizEmp3;
        private float _tauxCotizPat3;
        private float _plafonCotiz3;
        //Cotization Complementaire 3            
        private float _tauxCotizEmp4;
        private float _tauxCotizPat4;
        private float _plafonCotiz4;

        private float _HS1, _HS2, _HS3, _HS4, _CoutHS1, _CoutHS2, _CoutHS3, _CoutHS4;
        private float _ImposableBrut, _CotisableBrut;

        private int PDecimal;
        private int _iterEcheance;
        private float _laValeur;
        private float _impot2_f, _impot3_f, _ubi, _lanc;

        private bool _isAnnuelle;
        private bool isCadre;
        /// <summary>
        /// This reference starts null, so any use needs an assignment first or it throws
        /// NullReferenceException.
        /// </summary>
        private gestion_imprimante _limprimante;

        private float dfImpo1, dfImpo2, dfImpo3;
        private float dfCtiz1, dfCtiz2, dfCtiz3, dfCtiz4;
        private float dfCtizP1, dfCtizP2, dfCtizP3, dfCtizP4;

        //Nbr Enfant
        private int _nbrEnf;
        private int _chrgMut;

        private int _hautAutIdFix;
        private int _hautAutIdVar;
        private int _hautAutRet;

        private float _sBAutId, _IpBAutId, _CzBAutId;
        private float _RtAut;
        private float _sBAutIdVar, _sBAutIdFix, _RtAutAll;

        /// <summary>
        /// All four arrays start null, not empty, so reading a length or an element before
        /// assignment throws NullReferenceException.
        /// </summary>
        private string[] _autresIndem;
        private string[] _varIndem;
        private string[] _autresRetenu;
        private string[] _varRetenu;

        private bool _isIndiceCtz1, _isIndiceCtz2, _isIndiceCtz3, _isIndiceCtz4;

        private float _plafonCotiz1Bis, _plafonCotiz2Bis, _plafonCotiz3Bis, _plafonCotiz4Bis;

        private float _abatPro;

        /// <summary>
        /// Starts null until a row is assigned, so reading a column before then throws
        /// NullReferenceException.
        /// </summary>
        private DataRow _avtgForEmp;
        private string[] _avtgVar;
        private bool _IsavtgAuto;
        private bool _IsavtgForEmp;

        private bool _isAbsOnNet;

        private float _tCtz1E, _tCtz1P, _tCtz2E, _tCtz2P, _tCtz3E, _tCtz3P, _tCtz4E, _tCtz4P;
        /// <summary>
        /// Starts at DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _dateConges;

        #endregion

    }
}
