/*
 * Loads the payroll window's settings from an OleDb database into a shared DataSet. It then turns
 * them into the labels, SQL column aliases and flags that the rest of the window reads, and it
 * also supplies small formatting helpers. LoaderAlias opens the connection, fills ten tables and
 * closes it. It then walks the configuration, company, nomenclature and variable tables in a fixed
 * order, so that each label is captured raw, stripped of dots and wrapped in brackets before other
 * fields are derived from it. All results live in instance fields shared with the rest of the
 * partial class; ArreterMontant depends on PDecimal, which LoaderAlias sets.
 */
#pragma warning disable 1591

using System.Data;

namespace Salaire_ {
    
    
    /// <summary>
    /// GestionPaie
    /// </summary>
    public partial class GestionPaie : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Fills dsAlias and the mes* table fields, then derives display labels, bracketed aliases,
        /// signatory flags and select-list fragments. Any exception not caught by an inner block
        /// lands in the outer catch, which closes the connection and shows one message. Fields
        /// assigned before the failure keep their new values, and every later step is skipped.
        /// </summary>
        private void LoaderAlias() {
            try {
                string lEmpl = "select * from tb_Nomenclature; ";
                // Only configuration rows whose Exercice equals the current calendar year are
                // read, so a year with no row leaves every configuration field at its previous
                // value.
                string lConf = "select * from tb_Config_GRH where Exercice ='" + System.DateTime.Today.Year + "';";
                string lEmpo = "select * from tb_Emp order by NumControle; ";
                string lPara = "select * from tb_Param; ";
                string lCode = "select * from t_Rapart_ccout; ";
                string lPlan = "select * from tb_Planning ;";
                string lVaIn = "select * from tb_autreIndemParam order by NomVariable; ";
                string lVaRe = "select * from tb_autreRetenuParam order by NomVariable;";
                string lParE = "select * from tb_Enfant;";
                // Keeps only used accounts that have a debit or a credit account, sorted so that
                // the rubric list built below follows NumeroOrdre.
                string lComp = "select * from tb_NumCompte where isUsed = true and (CompteDebit <>'' or CompteCredit <>'') order by NumeroOrdre asc, CompteDebit asc, CompteCredit asc; ";
                // The connection string is applied before Open on every call. The same Conn and
                // MyAdapter serve each query, and only SelectCommand is swapped between fills.
                this.Conn.ConnectionString = this.StrConn;
                this.Conn.Open();
                this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lEmpl, this.Conn);
                // Each Fill stores its rows in dsAlias under a name of its own that can differ
                // from the database table (tb_Nomenclature is read back as tb_mesNom), and the
                // matching field keeps a reference to that DataTable.
                this.MyAdapter.Fill(this.dsAlias, "tb_mesNom");
                this.mesNom = this.dsAlias.Tables["tb_mesNom"];
                this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lConf, this.Conn);
                this.MyAdapter.Fill(this.dsAlias, "tb_Config");
                this.mesConfig = this.dsAlias.Tables["tb_Config"];
                this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lEmpo, this.Conn);
                this.MyAdapter.Fill(this.dsAlias, "tb_Employe");
                this.mesEmp = this.dsAlias.Tables["tb_Employe"];
                this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lPara, this.Conn);
                this.MyAdapter.Fill(this.dsAlias, "tb_Param");
                this.mesParam = this.dsAlias.Tables["tb_Param"];
                this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lCode, this.Conn);
                this.MyAdapter.Fill(this.dsAlias, "tb_Codes");
                this.mesCodes = this.dsAlias.Tables["tb_Codes"];
                this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lPlan, this.Conn);
                this.MyAdapter.Fill(this.dsAlias, "tb_Planning");
                this.mesPlannig = this.dsAlias.Tables["tb_Planning"];
                this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lVaIn, this.Conn);
                this.MyAdapter.Fill(this.dsAlias, "tb_VarInd");
                this.mesVarInd = this.dsAlias.Tables["tb_VarInd"];
                this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lVaRe, this.Conn);
                this.MyAdapter.Fill(this.dsAlias, "tb_VarRet");
                this.mesVarRet = this.dsAlias.Tables["tb_VarRet"];
                this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lParE, this.Conn);
                this.MyAdapter.Fill(this.dsAlias, "tb_Enfant");
                this.mesEnfant = this.dsAlias.Tables["tb_Enfant"];
                // index counts rows so that the loop below can tell when it reaches the last
                // account.
                int index = 0;
                // The account query has its own try, so a failure here leaves mesComptes, _nbrCode
                // and lesData as they were while loading goes on.
                try {
                    this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lComp, this.Conn);
                    this.MyAdapter.Fill(this.dsAlias, "tb_Comptes");
                    this.mesComptes = this.dsAlias.Tables["tb_Comptes"];
                    index = 0;
                    // The total row count is stored so the separator test below can recognise the
                    // final row.
                    _nbrCode = this.mesComptes.Rows.Count;
                    // Appends every CodeRubrique to lesData, separated by ", " except after the
                    // last row. With three rows A, B and C, the text "A, B, C" is added after
                    // whatever lesData already held; it is not reset first.
                    foreach (System.Data.DataRow mesLignesx in this.mesComptes.AsEnumerable()) {
                        index = index + 1;
                        lesData = lesData + mesLignesx["CodeRubrique"];
                        lesData = lesData + ((index == _nbrCode) ? "" : ", ");
                    }
                }
                catch (System.Exception) {
                }
                {
                    string lcout;
                    // If tb_ccoutNomenc has no rows, Rows[0] throws and is caught, leaving
                    // _Service unchanged.
                    try {
                        lcout = "select * from tb_ccoutNomenc; ";
                        this.MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(lcout, this.Conn);
                        this.MyAdapter.Fill(this.dsAlias, "tb_ccoutNomenc");
                        _Service = this.dsAlias.Tables["tb_ccoutNomenc"].Rows[0]["Projet"].ToString();
                    }
                    catch (System.Exception) {
                    }
                    // Every query has run by this point; everything below works on the filled
                    // DataTables only.
                    this.Conn.Close();
                    // When the year has more than one row, the last row's values win. int.Parse
                    // and bool.Parse throw on empty or non-matching text, which sends the whole
                    // method to the outer catch.
                    foreach (System.Data.DataRow mesLignes in this.mesConfig.AsEnumerable()) {
                        PDecimal = int.Parse(mesLignes["PDecimal"].ToString());
                        _lePays = mesLignes["Pays"].ToString();
                        _abatExpt = mesLignes["AbatExpat"].ToString();
                        // An empty abatement is stored as "0", so later numeric parsing of
                        // _abatExpt and _abatPro always gets a number.
                        _abatExpt = string.IsNullOrEmpty(_abatExpt) ? "0" : _abatExpt;
                        _abatPro = mesLignes["ChargeProf"].ToString();
                        _abatPro = string.IsNullOrEmpty(_abatPro) ? "0" : _abatPro;
                        _exoEncours = mesLignes["Exercice"].ToString();
                        isDeducCtz1 = bool.Parse(mesLignes["isCotiz1Deduc"].ToString());
                        isDeducCtz2 = bool.Parse(mesLignes["isCotiz2Deduc"].ToString());
                        isDeducCtz3 = bool.Parse(mesLignes["isCotiz3Deduc"].ToString());
                        isDeducCtz4 = bool.Parse(mesLignes["isCotiz4Deduc"].ToString());
                        // affichData is parsed separately, so a missing column or unreadable value
                        // only leaves isLoadData unchanged instead of aborting the load.
                        try {
                            isLoadData = bool.Parse(mesLignes["affichData"].ToString());
                        }
                        catch (System.Exception) {
                        }
                    }
                    foreach (System.Data.DataRow mesLignes in this.mesParam.AsEnumerable()) {
                        // Parameter columns 0 to 16 are read by position, so their order in
                        // tb_Param matters. The logo path is replaced only when column 2 is
                        // non-empty.
                        _chLogo = (mesLignes[2].ToString() != "") ? mesLignes[2].ToString() : _chLogo;
                        // Cette partie de code est pour la partie paramétrage
                        nom = mesLignes[0].ToString();
                        adresse = mesLignes[4].ToString();
                        // The address joins columns 4, 5 and 6 as "col4 col5 - col6"; _Boite below
                        // is built the same way from the same columns.
                        adresse = adresse + " " + mesLignes[5];
                        adresse = adresse + " - " + mesLignes[6];
                        _raison = mesLignes[1].ToString();
                        _email = mesLignes[11].ToString();
                        _adress = mesLignes[3].ToString();
                        tel = mesLignes[7].ToString();
                        rccm = mesLignes[13].ToString();
                        cnss = mesLignes[16].ToString();
                        nif = mesLignes[14].ToString();
                        _laVille = mesLignes[5].ToString();
                        _Boite = mesLignes[4].ToString();
                        _Boite = _Boite + " " + mesLignes[5];
                        _Boite = _Boite + " - " + mesLignes[6];
                        _TelS = mesLignes[7].ToString();
                        // The fax from column 9 is appended only when present, giving for example
                        // "220000, Fax : 220001".
                        _TelS = (mesLignes[9].ToString() != "") ? _TelS + ", Fax : " + mesLignes[9] : _TelS;
                        // The main bank account goes into both the combo text and its items.
                        // Accounts 2 to 4 are added only when non-empty, so each row read adds one
                        // to four entries, and several parameter rows add several sets.
                        tbCompteBank.Text = mesLignes["CompteBankSociete"].ToString();
                        _compteBank = tbCompteBank.Text;
                        tbCompteBank.Items.Add(_compteBank);
                        string lesC = mesLignes["CompteBank2"].ToString();
                        if (!string.IsNullOrEmpty(lesC)) {
                            tbCompteBank.Items.Add(lesC);
                        }
                        lesC = mesLignes["CompteBank3"].ToString();
                        if (!string.IsNullOrEmpty(lesC)) {
                            tbCompteBank.Items.Add(lesC);
                        }
                        lesC = mesLignes["CompteBank4"].ToString();
                        if (!string.IsNullOrEmpty(lesC)) {
                            tbCompteBank.Items.Add(lesC);
                        }
                        _ordreVir = mesLignes["TextVirement"].ToString();
                        // Pour la préparation
                        this._nomPrpa = mesLignes["PreparePar"].ToString();
                        this._stPrpa = mesLignes["StPreparePar"].ToString();
                        this._nomRevu = mesLignes["RevuPar"].ToString();
                        this._stRevu = mesLignes["StRevuPar"].ToString();
                        this._nomApv1 = mesLignes["AprouvPar1"].ToString();
                        this._stApv1 = mesLignes["StAprouvPar1"].ToString();
                        this._nomApv2 = mesLignes["AprouvPar2"].ToString();
                        this._stApv2 = mesLignes["StAprouvPar2"].ToString();
                        // A signatory flag is false when its signature text contains "NO#N" and
                        // true otherwise, including when the text is empty.
                        this.isVrRH = ((mesLignes["SignPreparePar"].ToString().Contains("NO#N")) ? 0 : 1) != 0;
                        this.isVsRH = ((mesLignes["SignRevuPar"].ToString().Contains("NO#N")) ? 0 : 1) != 0;
                        this.isVrFN = ((mesLignes["SignAprouvPar2"].ToString().Contains("NO#N")) ? 0 : 1) != 0;
                        this.isAprv = ((mesLignes["SignAprouvPar1"].ToString().Contains("NO#N")) ? 0 : 1) != 0;
                        // isVsFN needs both the reviewer and the first approver to be active;
                        // isPrep is true as soon as any one of the four signatures is active.
                        this.isVsFN = this.isVsRH && this.isAprv;
                        this.isPrep = (this.isVrRH || this.isVsRH || this.isVrFN || this.isAprv) ;
                    }
                    try {
                        // Any failure while building the logo image, whether from the URI or the
                        // bitmap, falls back to the packaged resource path.
                        this.imgLogoS.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(_chLogo, System.UriKind.RelativeOrAbsolute));
                    }
                    catch (System.Exception erx) {
                        this.imgLogoS.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("Resources\\logoToReplace.png", System.UriKind.RelativeOrAbsolute));
                    }
                    
                    // Cette partie de code sert à renommer les champs de la nomenclature.
                    foreach (System.Data.DataRow mesLignes in this.mesNom.AsEnumerable()) {
                        Numero_Secu = (!string.IsNullOrEmpty(mesLignes["AffSecu"].ToString())) ? mesLignes["AffSecu"].ToString() : Numero_Secu;
                        Prime_Fnct = (!string.IsNullOrEmpty(mesLignes["AffPrime"].ToString())) ? mesLignes["AffPrime"].ToString() : Prime_Fnct;
                        Idem_Log = (!string.IsNullOrEmpty(mesLignes["AffIndemL"].ToString())) ? mesLignes["AffIndemL"].ToString() : Idem_Log;
                        Idem_Trans = (!string.IsNullOrEmpty(mesLignes["AffIndemT"].ToString())) ? mesLignes["AffIndemT"].ToString() : Idem_Trans;
                        Idem_Resp = (!string.IsNullOrEmpty(mesLignes["AffIndemR"].ToString())) ? mesLignes["AffIndemR"].ToString() : Idem_Resp;
                        Idem_Risq = (!string.IsNullOrEmpty(mesLignes["AffIndemI"].ToString())) ? mesLignes["AffIndemI"].ToString() : Idem_Risq;
                        Idem_Expat = (!string.IsNullOrEmpty(mesLignes["AffIndemE"].ToString())) ? mesLignes["AffIndemE"].ToString() : Idem_Expat;
                        Idem_Autre1 = (!string.IsNullOrEmpty(mesLignes["AffIndemA"].ToString())) ? mesLignes["AffIndemA"].ToString() : Idem_Autre1;
                        Idem_Autre2 = (!string.IsNullOrEmpty(mesLignes["AffIndemU"].ToString())) ? mesLignes["AffIndemU"].ToString() : Idem_Autre2;
                        Idem_Autre3 = (!string.IsNullOrEmpty(mesLignes["AffIndem3"].ToString())) ? mesLignes["AffIndem3"].ToString() : Idem_Autre3;
                        Idem_Autre4 = (!string.IsNullOrEmpty(mesLignes["AffIndem4"].ToString())) ? mesLignes["AffIndem4"].ToString() : Idem_Autre4;
                        Heure_supp1 = (!string.IsNullOrEmpty(mesLignes["AffHeureSup1"].ToString())) ? mesLignes["AffHeureSup1"].ToString() : Heure_supp1;
                        Heure_supp2 = (!string.IsNullOrEmpty(mesLignes["AffHeureSup2"].ToString())) ? mesLignes["AffHeureSup2"].ToString() : Heure_supp2;
                        Heure_supp3 = (!string.IsNullOrEmpty(mesLignes["AffHeureSup3"].ToString())) ? mesLignes["AffHeureSup3"].ToString() : Heure_supp3;
                        Heure_supp4 = (!string.IsNullOrEmpty(mesLignes["AffHeureSup4"].ToString())) ? mesLignes["AffHeureSup4"].ToString() : Heure_supp4;
                        Autre_Avant1 = (!string.IsNullOrEmpty(mesLignes["AffAutreAvan1"].ToString())) ? mesLignes["AffAutreAvan1"].ToString() : Autre_Avant1;
                        Autre_Avant2 = (!string.IsNullOrEmpty(mesLignes["AffAutreAvan2"].ToString())) ? mesLignes["AffAutreAvan2"].ToString() : Autre_Avant2;
                        Autre_Avant3 = (!string.IsNullOrEmpty(mesLignes["AffAutreAvan3"].ToString())) ? mesLignes["AffAutreAvan3"].ToString() : Autre_Avant3;
                        Ret_Avance = (!string.IsNullOrEmpty(mesLignes["AffAvance"].ToString())) ? mesLignes["AffAvance"].ToString() : Ret_Avance;
                        Autre_Ret1 = (!string.IsNullOrEmpty(mesLignes["AffAutreRetenu1"].ToString())) ? mesLignes["AffAutreRetenu1"].ToString() : Autre_Ret1;
                        Autre_Ret2 = (!string.IsNullOrEmpty(mesLignes["AffAutreRetenu2"].ToString())) ? mesLignes["AffAutreRetenu2"].ToString() : Autre_Ret2;
                        Autre_Ret3 = (!string.IsNullOrEmpty(mesLignes["AffAutreRetenu3"].ToString())) ? mesLignes["AffAutreRetenu3"].ToString() : Autre_Ret3;
                        NomAssurance = (!string.IsNullOrEmpty(mesLignes["AffAssurance"].ToString())) ? mesLignes["AffAssurance"].ToString() : NomAssurance;
                        CTauxEmpP1 = (!string.IsNullOrEmpty(mesLignes["AffCTauxEmpP1"].ToString())) ? mesLignes["AffCTauxEmpP1"].ToString() : CTauxEmpP1;
                        CTauxEmpP2 = (!string.IsNullOrEmpty(mesLignes["AffCTauxEmpP2"].ToString())) ? mesLignes["AffCTauxEmpP2"].ToString() : CTauxEmpP2;
                        CTauxEmpP3 = (!string.IsNullOrEmpty(mesLignes["AffCTauxEmpP3"].ToString())) ? mesLignes["AffCTauxEmpP3"].ToString() : CTauxEmpP3;
                        CTauxEmpP4 = (!string.IsNullOrEmpty(mesLignes["AffCTauxEmpP4"].ToString())) ? mesLignes["AffCTauxEmpP4"].ToString() : CTauxEmpP4;
                        CRetenuEmpP1 = (!string.IsNullOrEmpty(mesLignes["AffCRetenuEmpP1"].ToString())) ? mesLignes["AffCRetenuEmpP1"].ToString() : CRetenuEmpP1;
                        CRetenuEmpP2 = (!string.IsNullOrEmpty(mesLignes["AffCRetenuEmpP2"].ToString())) ? mesLignes["AffCRetenuEmpP2"].ToString() : CRetenuEmpP2;
                        CRetenuEmpP3 = (!string.IsNullOrEmpty(mesLignes["AffCRetenuEmpP3"].ToString())) ? mesLignes["AffCRetenuEmpP3"].ToString() : CRetenuEmpP3;
                        CRetenuEmpP4 = (!string.IsNullOrEmpty(mesLignes["AffCRetenuEmpP4"].ToString())) ? mesLignes["AffCRetenuEmpP4"].ToString() : CRetenuEmpP4;
                        CTauxPatP1 = (!string.IsNullOrEmpty(mesLignes["AffCTauxPatP1"].ToString())) ? mesLignes["AffCTauxPatP1"].ToString() : CTauxPatP1;
                        CTauxPatP2 = (!string.IsNullOrEmpty(mesLignes["AffCTauxPatP2"].ToString())) ? mesLignes["AffCTauxPatP2"].ToString() : CTauxPatP2;
                        CTauxPatP3 = (!string.IsNullOrEmpty(mesLignes["AffCTauxPatP3"].ToString())) ? mesLignes["AffCTauxPatP3"].ToString() : CTauxPatP3;
                        CTauxPatP4 = (!string.IsNullOrEmpty(mesLignes["AffCTauxPatP4"].ToString())) ? mesLignes["AffCTauxPatP4"].ToString() : CTauxPatP4;
                        CRetenuPatP1 = (!string.IsNullOrEmpty(mesLignes["AffCRetenuPatP1"].ToString())) ? mesLignes["AffCRetenuPatP1"].ToString() : CRetenuPatP1;
                        CRetenuPatP2 = (!string.IsNullOrEmpty(mesLignes["AffCRetenuPatP2"].ToString())) ? mesLignes["AffCRetenuPatP2"].ToString() : CRetenuPatP2;
                        CRetenuPatP3 = (!string.IsNullOrEmpty(mesLignes["AffCRetenuPatP3"].ToString())) ? mesLignes["AffCRetenuPatP3"].ToString() : CRetenuPatP3;
                        CRetenuPatP4 = (!string.IsNullOrEmpty(mesLignes["AffCRetenuPatP4"].ToString())) ? mesLignes["AffCRetenuPatP4"].ToString() : CRetenuPatP4;
                        ITSTauxP1 = (!string.IsNullOrEmpty(mesLignes["AffITSTauxP1"].ToString())) ? mesLignes["AffITSTauxP1"].ToString() : ITSTauxP1;
                        ITSRetenuEmpP1 = (!string.IsNullOrEmpty(mesLignes["AffITSRetenuEmpP1"].ToString())) ? mesLignes["AffITSRetenuEmpP1"].ToString() : ITSRetenuEmpP1;
                        ITSTauxP2 = (!string.IsNullOrEmpty(mesLignes["AffITSTauxP2"].ToString())) ? mesLignes["AffITSTauxP2"].ToString() : ITSTauxP2;
                        ITSRetenuEmpP2 = (!string.IsNullOrEmpty(mesLignes["AffITSRetenuEmpP2"].ToString())) ? mesLignes["AffITSRetenuEmpP2"].ToString() : ITSRetenuEmpP2;
                        ITSTauxP3 = (!string.IsNullOrEmpty(mesLignes["AffITSTauxP3"].ToString())) ? mesLignes["AffITSTauxP3"].ToString() : ITSTauxP3;
                        ITSRetenuEmpP3 = (!string.IsNullOrEmpty(mesLignes["AffITSRetenuEmpP3"].ToString())) ? mesLignes["AffITSRetenuEmpP3"].ToString() : ITSRetenuEmpP3;
                    }
                    // Preparation nom et critères modifiables
                    this._nomModified = new string[30];
                    this._nomModified[0] = "Base salaire";
                    this._nomModified[1] = "Prime Anc";
                    this._nomModified[2] = Prime_Fnct;
                    this._nomModified[3] = Idem_Log;
                    this._nomModified[4] = Idem_Trans;
                    this._nomModified[5] = Idem_Expat;
                    this._nomModified[6] = Idem_Resp;
                    this._nomModified[7] = "Avg Nature";
                    this._nomModified[8] = Idem_Risq;
                    this._nomModified[9] = Idem_Autre1;
                    this._nomModified[10] = Idem_Autre2;
                    this._nomModified[11] = Idem_Autre3;
                    this._nomModified[12] = Idem_Autre4;
                    this._nomModified[13] = Heure_supp1;
                    this._nomModified[14] = Autre_Avant1;
                    this._nomModified[15] = Autre_Avant2;
                    this._nomModified[16] = Autre_Avant3;
                    this._nomModified[17] = Ret_Avance;
                    this._nomModified[18] = Autre_Ret1;
                    this._nomModified[19] = Autre_Ret2;
                    this._nomModified[20] = Autre_Ret3;
                    this._nomModified[21] = "Salaire brut";
                    this._nomModified[22] = CRetenuEmpP1;
                    this._nomModified[23] = ITSRetenuEmpP1;
                    this._nomModified[24] = "Charge";
                    this._nomModified[25] = "Salaire Net";
                    this._nomModified[26] = CRetenuPatP1;
                    
                    this._critereSystem = new string[30];
                    this._critereSystem[0] = "SBaseP";
                    this._critereSystem[1] = "STauxP";
                    this._critereSystem[2] = "PRevenuP";
                    this._critereSystem[3] = "ILRevenuP";
                    this._critereSystem[4] = "ITRevenuP";
                    this._critereSystem[5] = "IERevenuP";
                    this._critereSystem[6] = "IRRevenuP";
                    this._critereSystem[7] = "AvNature";
                    this._critereSystem[8] = "IIRevenuP";
                    this._critereSystem[9] = "IARevenuP";
                    this._critereSystem[10] = "IURevenuP";
                    this._critereSystem[11] = "AutreInd4";
                    this._critereSystem[12] = "AutreInd5";
                    this._critereSystem[13] = "HS1RevenuP";
                    this._critereSystem[14] = "Av1RevenuP";
                    this._critereSystem[15] = "Av2RevenuP";
                    this._critereSystem[16] = "AutreAvan3";
                    this._critereSystem[17] = "ARetenuP";
                    this._critereSystem[18] = "Autre1RetenuP";
                    this._critereSystem[19] = "Autre2RetenuP";
                    this._critereSystem[20] = "AutreRetenu3";
                    this._critereSystem[21] = "SalaireBrutP";
                    this._critereSystem[22] = "CRetenuEmpP";
                    this._critereSystem[23] = "ITSRetenuEmpP";
                    this._critereSystem[24] = "NbrCharge";
                    this._critereSystem[25] = "NetPaieP";
                    this._critereSystem[26] = "CRetenuPatP";

                    // _Secu keeps the raw security-number label before Numero_Secu is rewritten
                    // into bracketed form.
                    this._Secu = Numero_Secu;

                    // Each label becomes a bracketed identifier by removing every dot and wrapping
                    // it, so "Ind. Log" becomes "[Ind Log]". This is the same bracket style used
                    // by the "as [..]" aliases built further down.
                    Numero_Secu = "[" + Numero_Secu.Replace(".", "") + "]";
                    Idem_Log = "[" + Idem_Log.Replace(".", "") + "]";
                    Idem_Trans = "[" + Idem_Trans.Replace(".", "") + "]";
                    Idem_Resp = "[" + Idem_Resp.Replace(".", "") + "]";
                    Idem_Risq = "[" + Idem_Risq.Replace(".", "") + "]";
                    Idem_Autre1 = "[" + Idem_Autre1.Replace(".", "") + "]";
                    Idem_Autre2 = "[" + Idem_Autre2.Replace(".", "") + "]";
                    Idem_Autre3 = "[" + Idem_Autre3.Replace(".", "") + "]";
                    Idem_Autre4 = "[" + Idem_Autre4.Replace(".", "") + "]";

                    Heure_supp1 = "[" + Heure_supp1.Replace(".", "") + "]";
                    Heure_supp2 = "[" + Heure_supp2.Replace(".", "") + "]";
                    Heure_supp3 = "[" + Heure_supp3.Replace(".", "") + "]";
                    Heure_supp4 = "[" + Heure_supp4.Replace(".", "") + "]";

                    Autre_Avant2 = "[" + Autre_Avant2.Replace(".", "") + "]";
                    Autre_Avant3 = "[" + Autre_Avant3.Replace(".", "") + "]";

                    // The NomSecu, NomSecuP, NomImpot and NomRetenu fields hold the dot-free name
                    // without brackets. They must be taken before the matching label fields are
                    // overwritten with bracketed text below, or they would contain the brackets.
                    NomSecu1 = CRetenuEmpP1.Replace(".", "");
                    NomSecu2 = CRetenuEmpP2.Replace(".", "");
                    NomSecu3 = CRetenuEmpP3.Replace(".", "");
                    NomSecu4 = CRetenuEmpP4.Replace(".", "");
                    
                    NomSecuP1 = CRetenuPatP1.Replace(".", "");
                    NomSecuP2 = CRetenuPatP2.Replace(".", "");
                    NomSecuP3 = CRetenuPatP3.Replace(".", "");
                    NomSecuP4 = CRetenuPatP4.Replace(".", "");


                    NomImpot1 = ITSRetenuEmpP1.Replace(".", "");
                    NomImpot2 = ITSRetenuEmpP2.Replace(".", "");
                    NomImpot3 = ITSRetenuEmpP3.Replace(".", "");

                    // The four retention names come from the advance label and the three
                    // other-retention labels, in that order.
                    NomRetenu1 = Ret_Avance.Replace(".", "");
                    NomRetenu2 = Autre_Ret1.Replace(".", "");
                    NomRetenu3 = Autre_Ret2.Replace(".", "");
                    NomRetenu4 = Autre_Ret3.Replace(".", "");
                    NomAssurance = NomAssurance.Replace(".", "");

                    // NomDepays, NomAvantNat and NomPrime_Fnct are derived first and then reused
                    // to build the bracketed form, so the plain and bracketed variants always
                    // match.
                    NomDepays = Idem_Expat.Replace(".", "");
                    Idem_Expat = "[" + NomDepays + "]";

                    NomAvantNat = Autre_Avant1.Replace(".", "");
                    Autre_Avant1 = "[" + NomAvantNat + "]";

                    NomPrime_Fnct = Prime_Fnct.Replace(".", "");
                    Prime_Fnct = "[" + NomPrime_Fnct + "]";

                    // The bracketed retention labels are rebuilt from the NomRetenu values taken
                    // above instead of from the already-changed fields.
                    Ret_Avance = "[" + NomRetenu1 + "]";
                    Autre_Ret1 = "[" + NomRetenu2 + "]";
                    Autre_Ret2 = "[" + NomRetenu3 + "]";
                    Autre_Ret3 = "[" + NomRetenu4 + "]";
                    Assurance = "[" + NomAssurance + "]";

                    // lesRet mixes two forms: slots 0 to 4 hold bracketed labels, and slots 5 to 8
                    // hold dot-free names without brackets. Slot 6 takes NomSecuP3. The array must
                    // have at least nine slots or this block throws into the outer catch.
                    lesRet[0] = Ret_Avance;
                    lesRet[1] = Autre_Ret1;
                    lesRet[2] = Autre_Ret2;
                    lesRet[3] = Autre_Ret3;
                    lesRet[4] = Assurance;
                    lesRet[5] = NomSecuP1;
                    lesRet[6] = NomSecuP3;
                    lesRet[7] = NomSecu1;
                    lesRet[8] = NomImpot1;

                    // BaseCotiz and the BaseImpot fields are not read from the database in this
                    // method; they are bracketed from whatever value they already hold.
                    BaseCotiz = "[" + BaseCotiz.Replace(".", "") + "]";
                    CTauxEmpP1 = "[" + CTauxEmpP1.Replace(".", "") + "]";
                    CTauxEmpP2 = "[" + CTauxEmpP2.Replace(".", "") + "]";
                    CTauxEmpP3 = "[" + CTauxEmpP3.Replace(".", "") + "]";
                    CTauxEmpP4 = "[" + CTauxEmpP4.Replace(".", "") + "]";
                    // The CRetenuEmp and CRetenuPat labels are rebuilt from the plain names saved
                    // earlier, not from their own current text.
                    CRetenuEmpP1 = "[" + NomSecu1 + "]";
                    CRetenuEmpP2 = "[" + NomSecu2 + "]";
                    CRetenuEmpP3 = "[" + NomSecu3 + "]";
                    CRetenuEmpP4 = "[" + NomSecu4 + "]";

                    CTauxPatP1 = "[" + CTauxPatP1.Replace(".", "") + "]";
                    CTauxPatP2 = "[" + CTauxPatP2.Replace(".", "") + "]";
                    CTauxPatP3 = "[" + CTauxPatP3.Replace(".", "") + "]";
                    CTauxPatP4 = "[" + CTauxPatP4.Replace(".", "") + "]";

                    CRetenuPatP1 = "[" + NomSecuP1 + "]";
                    CRetenuPatP2 = "[" + NomSecuP2 + "]";
                    CRetenuPatP3 = "[" + NomSecuP3 + "]";
                    CRetenuPatP4 = "[" + NomSecuP4 + "]";

                    // NomBaseImpot keeps the dot-free first tax base before BaseImpot1 is wrapped.
                    NomBaseImpot = BaseImpot1.Replace(".", "");
                    BaseImpot1 = "[" + NomBaseImpot + "]";
                    ITSTauxP1 = "[" + ITSTauxP1.Replace(".", "") + "]";
                    ITSRetenuEmpP1 = "[" + NomImpot1 + "]";
                    
                    BaseImpot2 = "[" + BaseImpot2.Replace(".", "") + "]";
                    ITSTauxP2 = "[" + ITSTauxP2.Replace(".", "") + "]";
                    ITSRetenuEmpP2 = "[" + NomImpot2 + "]";
                    
                    BaseImpot3 = "[" + BaseImpot3.Replace(".", "") + "]";
                    ITSTauxP3 = "[" + ITSTauxP3.Replace(".", "") + "]";
                    ITSRetenuEmpP3 = "[" + NomImpot3 + "]";

                    // Falls back to the current year as text when the configuration gave no
                    // Exercice.
                    _exoEncours = string.IsNullOrEmpty(_exoEncours) ? System.DateTime.Today.Year.ToString() : _exoEncours;
                    // Préparation pour les mes Indemnités Fixes/Variable
                    foreach (System.Data.DataRow mesLignes in this.mesVarInd.AsEnumerable()) { 
                        // bool.Parse accepts only "True" or "False" in any case, and other text
                        // ends the method in the outer catch. Variable and fixed allowances go
                        // into separate fragments, each with its own counter. Each fragment piece
                        // looks like "ai.Ind1 as [Pan], ", always ending with a comma and a space.
                        if (bool.Parse(mesLignes["isVariable"].ToString())) {
                            // Si isVariable
                            this._autrIdVar = this._autrIdVar + "ai." + mesLignes["NomVariable"] + " as [" + mesLignes["NomAbrege"] + "], ";
                            _nbrIv++;
                        }
                        else {
                            // Si isFixe
                            this._autrIdFix = this._autrIdFix + "ai." + mesLignes["NomVariable"] + " as [" + mesLignes["NomAbrege"] + "], ";
                            _nbrIf++;
                        }
                    }
                    // Préparation pour les Retenues
                    foreach (System.Data.DataRow mesLignes in this.mesVarRet.AsEnumerable()) {
                        // Each retention adds "ar.<NomVariable> as [<NomAbrege>], " with a
                        // trailing comma and space, for example "ar.Ret1 as [Pret], ", and _nbrRt
                        // counts the entries.
                        this._autrReten = this._autrReten + "ar." + mesLignes["NomVariable"] + " as [" + mesLignes["NomAbrege"] + "], ";
                        _nbrRt++;
                    }

                    // Copies the shared varsGlobe._CovEmp text, renaming NumIdent to CodeEmp and
                    // DepartementEmp to LeDepartement. Replace changes every occurrence, including
                    // inside longer words.
                    _CovEmpForTrait = varsGlobe._CovEmp.Replace("NumIdent", "CodeEmp");
                    _CovEmpForTrait = _CovEmpForTrait.Replace("DepartementEmp", "LeDepartement");
                }
            }
            catch (System.Exception ert) {
                // Closing here covers failures that happen before the normal close after the
                // queries.
                this.Conn.Close();
                System.Windows.MessageBox.Show("Erreur dans votre nomenclature, vérifiez dans les paramètres svp", "Salaire+ : Gestion de payement", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            } 
        }
        /// <summary>
        /// Returns a digit-group pattern, not the formatted number: the count of zeros follows the
        /// magnitude of the value, and the suffix follows precision.
        /// </summary>
        public string format(string _chiffre, int precision) {
            string _reponse = "";
            try {
                float lechiffre = float.Parse(_chiffre);
                // precision 2 gives ".00", 1 gives ".0" and 0 gives nothing; any other value,
                // negative ones included, gives ".000".
                string lesDecim = (precision == 2) ? ".00" : (precision == 1) ? ".0" : (precision == 0) ? "" : ".000" ;
                // 10 ^ 1
                if (lechiffre < 10) {
                    _reponse = "0" + lesDecim;
                }
                // 10 ^ 2
                else if (lechiffre < 100) {
                    _reponse = "00" + lesDecim;
                }
                // 10 ^ 3
                else if (lechiffre < 1000) {
                    _reponse = "000" + lesDecim;
                }
                // 10 ^ 4
                else if (lechiffre < 10000) {
                    _reponse = "0 000" + lesDecim;
                }
                // 10 ^ 5
                else if (lechiffre < 100000) {
                    _reponse = "00 000" + lesDecim;
                }
                // 10 ^ 6
                else if (lechiffre < 1000000) {
                    _reponse = "000 000" + lesDecim;
                }
                // 10 ^ 7
                else if (lechiffre < 10000000) {
                    _reponse = "0 000 000" + lesDecim;
                }
                // 10 ^ 8
                else if (lechiffre < 100000000) {
                    _reponse = "00 000 000" + lesDecim;
                }
                // 10 ^ 9
                else if (lechiffre < 1000000000) {
                    _reponse = "000 000 000" + lesDecim;
                }
                // 10 ^ 10
                else if (lechiffre < 10000000000) {
                    _reponse = "0 000 000 000" + lesDecim;
                }
                else {
                    // Every value from 10^10 upward shares this largest pattern.
                    _reponse = "000 000 000 000" + lesDecim;
                }

            }
            catch (System.Exception) {
                // For unparsable input, a message box is shown and the method returns the empty
                // string set at the start.
                System.Windows.MessageBox.Show("Erreur survenue lors de la construction du format d'affichage, vérifiez les données et réessayez", "Salaire+ : Construction format affichage", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            return _reponse;
        }
        /// <summary>
        /// Writes an amount in words as "Arrêté le total à : " followed by the whole part from
        /// _getFonct.MontantLettre and, when present, " virgule " and the decimal part.
        /// </summary>
        public string ArreterMontant(string lemArrt) {
            string imessage = "";
            try {
                double OLemont = double.Parse(lemArrt);
                // With PDecimal above 0 the whole part is truncated; with PDecimal 0 it is rounded
                // with Math.Round's default to-even rule, so 125.6 gives 126 and 126.5 gives 126.
                // In the 125.6 case the fraction that follows is negative, so no decimal wording
                // is produced.
                long mPL = (PDecimal > 0) ? (long)(OLemont) : System.Convert.ToInt64(System.Math.Round(OLemont));
                // The fraction is scaled to PDecimal digits. Example: 125.47 with PDecimal 2 gives
                // 12547 - 12500 = 47. The fraction is computed in decimal so that it does not fall
                // just below the whole number before the int cast that follows truncates it.
                double mPLd = (double)(((decimal)OLemont - mPL) * (decimal)System.Math.Pow(10, PDecimal));
                // The int cast drops any digits beyond PDecimal, so a scaled fraction of 47.9
                // becomes 47.
                int Re = (int)mPLd;
                // Decimal wording is added only when both the scaled fraction and PDecimal are
                // positive; a fraction of zero writes no " virgule " part.
                string Dcm = (Re > 0 && PDecimal > 0) ? " virgule " + this._getFonct.MontantLettre(Re.ToString()) : "";
                string Adnl = _getFonct.MontantLettre(mPL.ToString());
                // An empty wording for the whole part, as for 0.47, is written as "zero ".
                Adnl = Adnl != "" ? Adnl : "zero ";
                imessage = "Arrêté le total à : " + Adnl + Dcm;
            }
            catch (System.Exception) {

            }
            // If parsing or wording throws, the empty message is returned.
            return imessage;
        }
        /// <summary>
        /// Returns true only for text that int.Parse reads as an Int32 under the current culture.
        /// "42" and "-7" give true, while "12.5", "", null and values beyond the Int32 range give
        /// false.
        /// </summary>
        public bool IsNumeric(string leString) {
            try {
                int _x = int.Parse(leString);
                return true;
            }
            catch (System.Exception) {
                return false;
            }
        }
        /// <summary>
        /// Maps 1 to 11 to French month names; every other value, including 0, 13 and negatives,
        /// reaches the default branch and yields "Décembre".
        /// </summary>
        private string MoisLettre(int MoisChiffre) {
            string _nMois = "";
            try {  
                switch (MoisChiffre) {
                    case 1: _nMois = "Janvier";
                        break;
                    case 2: _nMois = "Février";
                        break;
                    case 3: _nMois = "Mars";
                        break;
                    case 4: _nMois = "Avril";
                        break;
                    case 5: _nMois = "Mai";
                        break;
                    case 6: _nMois = "Juin";
                        break;
                    case 7: _nMois = "Juillet";
                        break;
                    case 8: _nMois = "Août";
                        break;
                    case 9: _nMois = "Septembre";
                        break;
                    case 10: _nMois = "Octobre";
                        break;
                    case 11: _nMois = "Novembre";
                        break;
                    default: _nMois = "Décembre";
                        break;
                    
                }
            }
            catch (System.Exception) {
                _nMois = "Janvier";
            }
            return _nMois;
        }
    }
}

#pragma warning restore 1591
