using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour ConfigParam.xaml
    /// </summary>
    public partial class ConfigParam : Window
    {
        #region Mise en page

        Grid grdPrincipal;
        DockPanel dkpContenu;
        WrapPanel wpBoutons;

        TabControl tbContParam, tbContFraisMedoc;
        TabItem itPrivilege;
        WrapPanel wpInfoSociete, wpComptabilite, wpParmaLog, wplistDeroulANC, wplistDeroulNEW, wpPrivilege,
            wpAutres, wpCcout, wpFrais, wpCloture, wpNumCompte;
        Border _blocNumCompte;
        Image imgLoaderLogo, imgLoaderSign;
        System.Windows.Controls.DatePicker dPDebutExo, dPFinExo;
        System.Windows.Controls.DataGrid dgListeTypeRembours, dgListePrestataires, dgComptes;

        Button btLoaderLogo, btLoaderSign, btUnSign, btAjoutImdemnite, btAjoutRetenue, btAjoutCompte,
            btDrFonction, btDrDepartmn, btDrStatut, btDrCategori, tbShowPass, btEnregister, btNewOn,
            btSuivant, btPrecedent, btQuitF, btValiderCompte;

        PasswordBox tbPasseWord, tbPassConfirm, pbPassSender, tbConfimPassSender;

        ComboBox cbRaisonSociale, cbPays, cbJourToWork, cbDataSort, cbTypeList, cbPrivilege, tbQuelBulletin, tbQuelEtat;

        CheckBox ckbisverifUsed, ckbisRHUsed, ckbisFinanceUsed, ckbisAprovUsed, ckbisDRHsign,
            ckbisPrimeAnc, ckbisImpPrime, ckbisCtzPrime, ckbisImpIdemL, ckbisCtzIdemL, ckbisImpIdemT, ckbisCtzIdemT,
            ckbisImpIdemR, ckbisCtzIdemR, ckbisImpIdemI, ckbisCtzIdemI, ckbisImpIdemE, ckbisCtzIdemE,
            ckbisImpIdemA, ckbisCtzIdemA, ckbisImpIdemU, ckbisCtzIdemU, ckbisImpIdem3, ckbisCtzIdem3,
            ckbisImpIdem4, ckbisCtzIdem4, ckbisImpAvan1, ckbisCtzAvan1, ckbisImpAvan2, ckbisCtzAvan2,
            ckbisImpAvan3, ckbisCtzAvan3, ckbisImpHeureSup, ckbisCtzHeureSup,
            ckbisIndiceCtz1, ckbisCotiz1Deduc, ckbisIndiceCtz2, ckbisCotiz2Deduc, ckbisIndiceCtz3, ckbisCotiz3Deduc,
            ckbisIndiceCtz4, ckbisCotiz4Deduc, ckbisImprAuto, ckbisSalCatg, ckbisProrata, ckbisAbsOnNet, ckbaffichData,
            ckbConf, ckbPrivi, ckbGesPaie, ckbTraitS, ckbContrat, ckbCV, ckbSuivi, ckbSalaire, ckbAvantage, ckbAvance,
            ckbAjout, ckbModif, ckbToast, ckbFraisEcri, ckbFraisLect, ckbisBenefReel,
            ckbisImpPreavis, ckbisCtzPreavis, ckbisImpCongesNonPris, ckbisCtzCongesNonPris,
            ckbisImp0a5ans, ckbisCtz0a5ans, ckbisImp5a10ans, ckbisCtz5a10ans, ckbisImpSup10ans, ckbisCtzSup10ans,
            ckbisImpSpecialEco, ckbisCtzSpecialEco, ckbisImpPrimeDepart, ckbisCtzPrimeDepart,
            ckbisImpAvNatDepart, ckbisCtzAvNatDepart, ckbisImpBonusDepart, ckbisCtzBonusDepart,
            ckbisRefBrut, ckbisDetayRubrq, ckbisNormSal;

        TextBox tbNomSociete, tbAdresse, tbBP, tbVille, tbPays, tbTel1, tbTel2, tbFax, tbGSM, tbEmail, tbSite,
            tbRCCM, tbNif, tbSecu, tbCompteBank, tbCompteBank2, tbCompteBank3, tbCompteBank4, tbTextVirement,
            tbPreparePar, tbStPreparePar, tbSignPreparePar, tbRevuPar, tbStRevuPar, tbSignRevuPar,
            tbAprouvPar2, tbStAprouvPar2, tbSignAprouvPar2, tbAprouvPar1, tbStAprouvPar1, tbSignAprouvPar1,
            tbSignataire, tbLogoPays, tblogoDGI, tbLogoCNSS, tbCheminLogo;

        TextBox tbExercice, tbDureeExo, tbDatePaie, tbNomSB, tbTauxMajoration, tbNomPrime,
            tbNomIndemL, tbNomIndemT, tbNomIndemR, tbNomIndemI, tbNomIndemE, tbNomIndemA, tbNomIndemU,
            tbNomIndem3, tbNomIndem4, tbNomAutreAvan1, tbNomAutreAvan2, tbNomAutreAvan3,
            tbNomHeureSup1, tbNomHeureSup2, tbNomHeureSup3, tbNomHeureSup4, tbNomAvance,
            tbNomAutreRetenu1, tbNomAutreRetenu2, tbNomAutreRetenu3,
            tbNomCotiz, tbTauxCotizSal, tbTauxCotizPat, tbMonantCotizMax,
            tbNomCotiz2, tbTauxCotizSal2, tbTauxCotizPat2, tbMonantCotizMax2,
            tbNomCotiz3, tbTauxCotizSal3, tbTauxCotizPat3, tbMonantCotizMax3,
            tbNomCotiz4, tbTauxCotizSal4, tbTauxCotizPat4, tbMonantCotizMax4,
            tbNomImpo, tbChargeProf, tbAbatExpat, tbNomImpo2, tbNomImpo3,
            tbCompteSB, tbComptePrime, tbCompteIndem, tbCompteHeure, tbCompteAutreAvan, tbCompteAvance,
            tbCompteSecu, tbCompteImpot;

        TextBox tbDT1, tbFT1, tbTT1, tbDT2, tbFT2, tbTT2, tbDT3, tbFT3, tbTT3, tbDT4, tbFT4, tbTT4,
            tbDT5, tbFT5, tbTT5, tbDT6, tbFT6, tbTT6, tbDT7, tbFT7, tbTT7, tbDT8, tbFT8, tbTT8,
            tbDT9, tbFT9, tbTT9, tbDT10, tbFT10, tbTT10,
            tbAbatCharge0, tbAbatCharge1, tbAbatCharge2, tbAbatCharge3, tbAbatCharge4, tbAbatCharge5,
            tbAbatCharge6, tbAbatCharge7, tbAbatCharge8, tbAbatCharge9, tbAbatCharge10, tbAbatCharge11,
            tbDecimal, tbRetraite, tbNomListAb, tbNomListCp;

        TextBox tbLogin, tbNomUtilisateur, tbPrenom, tbPass, tbTypeData;

        TextBox tbAffSecu, tbAffPrime, tbAffIndemL, tbAffIndemT, tbAffIndemR, tbAffIndemI, tbAffIndemE,
            tbAffIndemA, tbAffIndemU, tbAffIndem3, tbAffIndem4, tbAffAutreAvan1, tbAffAutreAvan2, tbAffAutreAvan3,
            tbAffHeureSup1, tbAffHeureSup2, tbAffHeureSup3, tbAffHeureSup4, tbAffAvance, tbAffAssurance,
            tbAffAutreRetenu1, tbAffAutreRetenu2, tbAffAutreRetenu3, tbAffAutreRetenu4,
            tbAffCRetenuEmpP1, tbAffCTauxEmpP1, tbAffCRetenuEmpP2, tbAffCTauxEmpP2,
            tbAffCRetenuEmpP3, tbAffCTauxEmpP3, tbAffCRetenuEmpP4, tbAffCTauxEmpP4,
            tbAffCRetenuPatP1, tbAffCTauxPatP1, tbAffCRetenuPatP2, tbAffCTauxPatP2,
            tbAffCRetenuPatP3, tbAffCTauxPatP3, tbAffCRetenuPatP4, tbAffCTauxPatP4,
            tbAffITSRetenuEmpP1, tbAffITSTauxP1, tbAffITSRetenuEmpP2, tbAffITSTauxP2,
            tbAffITSRetenuEmpP3, tbAffITSTauxP3, tbConvention;

        TextBox tbProjet, tbPourcentage, tbCode0, tbCode1, tbCode2, tbCode3, tbCode4, tbCode5, tbCode6,
            tbCode7, tbCode8, tbCode9, tbCodeAnnee, tbBudgetAnnee, tbProvisionIndAnneeP, tbProvisionIndAnneeM;

        TextBox tbNomPreavis, tbDefautPreavis, tbNomCongesNonPris, tbMaxJrsCong, tbNom0a5ans, tbTaux0a5ans,
            tbNom5a10ans, tbTaux5a10ans, tbNomSup10ans, tbTauxSup10ans, tbNomSpecialEco, tbTauxSpecialEco,
            tbNomPrimeDepart, tbMaxPrimeDepart, tbNomAvNatDepart, tbMaxAvNatDepart, tbNomBonusDepart,
            tbMaxBonusDepart, tbplafondExonLicen, tbJrCongMois, tbSvrSMTP, tbPortSMTP, tbMailSender,
            tbNomSender, tbPassSender, tbCCMailSender, tbReplayMailSender, tbPathAttach;

        TextBox tbCode, tbCodeN4, tbCodeCongesNonPris, tbCode0a5ans, tbCode5a10ans, tbCodeSup10ans, tbCodeSpecialEco,
            tbCodePrimeDepart, tbCodeBonusDepart, tbCodeAvNatDepart, tbCodePreavis;

        Label lbNom, lbraisonsocial, lbAdresse, lbBoite, lbVille, lbPays, label1, label4, label6, label7, label8,
            label9, label10, label11, label13, label12, label12B2, label10B3, label11B4, label12x, label10Pre1,
            label11Pre2, label10Revu1, label11Revu2, label10App3, label11App4, label10App1, label11App2,
            label10sign, label10haut;

        Label label2, lbDuree, lbDurxee, label14, label15, label15XS, label22, labxel24, label2x1, label23, label24,
            label25, label26, label25x, label26x, label25y, label26y, label25z, label26z, label25t, label26t,
            label25s, label26s, label25q, label26q, label25qv, label26qv, label25qs, label26qs,
            labelAvantageVariables, label29, labxel26q, label30y, labtel26q, label30z, labtel26z, labelVid,
            labeltrait01, label25h, label26h, label28, label29x, label30x, label29y, labeltrait02, label30,
            label30xy, labelx30, labels30, labelVidXw, labeltrait03, label31, label35, label36, label36cv,
            label31x, label35x, label36x, label36xcv, label3y1, label35y, label36y, label36ycv,
            label3z1, label35z, label36z, label36zcv, labeltrait04, label32, lbChargeProf, lbExpat, label32X,
            label323X, labeltrait05, label19, label20, label3, label5, label16, label17, label18, label21, labelVidxr;

        Label lbTitre, lbNomxd, label37, label38, label57, label59, label60, label61, label62, label63, label64,
            label65, label66, label67, label68, label69, label70, label71, label72, label73, label74, label75,
            label76, label77, label78, label79, label80, label81, label82, label83, label84, lbMRO,
            label40, label41, label42, label43, label44, label45, label46, label47, label48, label49, label50,
            labelycfd8, lbDecimal, lbRetraite, lbDureeLegal, lbTrie, lbListe, labelx83, lbvid0, labelx8, labely8,
            labelycf8;

        Label labepl5, labelp43, labelp44, labelp45, labelp46, lbtraitN1, labelp48, labelp49, labelp50, label51,
            label52, label53, label54, label55, label56, label58, labeltrait0, labelAjout, labelModif, labelToast,
            labeltrait, labelfrais1, labelfrais2, lbtraitN2, labelp47, lbtraitN3;

        Label lbNomenTitre, lbSecu, label23y, label25tx, label25xx, label25xy, label25xz, label25xt, label25xs,
            label25xq, label25xfq, label25xfs, label2x9, label3x0y, label3x0d, label25xh, label2x9x, label30xx,
            label29xy, labelxx30, labeltx30X, label3x0xy, labeltx30, labeltx30x, labeltx30xq,
            lb00, lb01, lb02, lb03, lb032, lb033, lb032x, lb033x, lb04, lb05, lb06, lb07, lb036, lb037, lb036x,
            lb037x, lb08, lb09, lb10, lb11, lb10igr, lb11igr;

        Label lbccx1, lbcc1, lbcc2, lbc01, lbc02, lbc03, lbc04, lbc05, lbc06, lbc07, lbc08, lbc09, lbc10,
            lbLibelleAnnee, lbBudgetAnnee, lbProvisionIndAnneeP, lbProvisionIndAnneeM, labelbenef;

        Label lbClot1, lbClot2, lbClot3, lbClot4, lbClot5, lbClot6, lbClot7, lbClot8, lbClot9, lbClo10, lbClo11,
            lbClo12, lbClo13, lbClo14, lbClo15, lbClo16, lbClo17, lbClo18, lbClo19, lbClo20, lbClo20x, lbClo20y,
            lbClo20z, lbMail1, lbMail2, lbMail3, lbMail5, lbMail6, lbMail7, lbMail7x, lbMail8, lbMail9, lbMai10;

        Label lbTitre2, lbNbrCarc, lbForfait, lbtrait2, lbtrait12, lbvidecs2f;

        /// <summary>
        /// Returns the element it added, so each control can be created, placed and kept in a field
        /// in one statement. The order of calls sets the order in which the WrapPanel lays the
        /// controls out.
        /// </summary>
        private static T Ajouter<T>(Panel parent, T element) where T : UIElement
        {
            parent.Children.Add(element);
            return element;
        }

        /// <summary>
        /// Construit les controles de la fenetre et branche leurs evenements
        /// </summary>
        private void InitializeComponent()
        {
            Panel p;
            Unloaded += Window_Unloaded;

            tbContParam = new TabControl();
            tbContParam.SelectionChanged += tbContParam_SelectionChanged;

            //Raison sociale
            wpInfoSociete = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Content = wpInfoSociete });
            p = wpInfoSociete;
            lbNom = Ajouter(p, new Label());
            tbNomSociete = Ajouter(p, new TextBox());
            lbraisonsocial = Ajouter(p, new Label());
            cbRaisonSociale = Ajouter(p, new ComboBox());
            cbRaisonSociale.GotFocus += cbRaisonSociale_GotFocus;
            btLoaderLogo = Ajouter(p, new Button());
            btLoaderLogo.Click += btLoaderLogo_Click;
            imgLoaderLogo = Ajouter(p, new Image());
            lbAdresse = Ajouter(p, new Label());
            tbAdresse = Ajouter(p, new TextBox());
            lbBoite = Ajouter(p, new Label());
            tbBP = Ajouter(p, new TextBox());
            lbVille = Ajouter(p, new Label());
            tbVille = Ajouter(p, new TextBox());
            lbPays = Ajouter(p, new Label());
            tbPays = Ajouter(p, new TextBox());
            label1 = Ajouter(p, new Label());
            tbTel1 = Ajouter(p, new TextBox());
            label4 = Ajouter(p, new Label());
            tbTel2 = Ajouter(p, new TextBox());
            label6 = Ajouter(p, new Label());
            tbFax = Ajouter(p, new TextBox());
            label7 = Ajouter(p, new Label());
            tbGSM = Ajouter(p, new TextBox());
            label8 = Ajouter(p, new Label());
            tbEmail = Ajouter(p, new TextBox());
            label9 = Ajouter(p, new Label());
            tbSite = Ajouter(p, new TextBox());
            label10 = Ajouter(p, new Label());
            tbRCCM = Ajouter(p, new TextBox());
            label11 = Ajouter(p, new Label());
            tbNif = Ajouter(p, new TextBox());
            label13 = Ajouter(p, new Label());
            tbSecu = Ajouter(p, new TextBox());
            label12 = Ajouter(p, new Label());
            tbCompteBank = Ajouter(p, new TextBox());
            label12B2 = Ajouter(p, new Label());
            tbCompteBank2 = Ajouter(p, new TextBox());
            label10B3 = Ajouter(p, new Label());
            tbCompteBank3 = Ajouter(p, new TextBox());
            label11B4 = Ajouter(p, new Label());
            tbCompteBank4 = Ajouter(p, new TextBox());
            label12x = Ajouter(p, new Label());
            tbTextVirement = Ajouter(p, new TextBox());
            label10Pre1 = Ajouter(p, new Label());
            tbPreparePar = Ajouter(p, new TextBox());
            label11Pre2 = Ajouter(p, new Label());
            tbStPreparePar = Ajouter(p, new TextBox());
            tbSignPreparePar = Ajouter(p, new TextBox());
            tbSignPreparePar.TextChanged += tbSignPreparePar_TextChanged;
            ckbisverifUsed = Ajouter(p, new CheckBox());
            ckbisverifUsed.Checked += ckbisverifUsed_Checked;
            ckbisverifUsed.Unchecked += ckbisverifUsed_Unchecked;
            label10Revu1 = Ajouter(p, new Label());
            tbRevuPar = Ajouter(p, new TextBox());
            label11Revu2 = Ajouter(p, new Label());
            tbStRevuPar = Ajouter(p, new TextBox());
            tbSignRevuPar = Ajouter(p, new TextBox());
            tbSignRevuPar.TextChanged += tbSignRevuPar_TextChanged;
            ckbisRHUsed = Ajouter(p, new CheckBox());
            ckbisRHUsed.Checked += ckbisRHUsed_Checked;
            ckbisRHUsed.Unchecked += ckbisRHUsed_Unchecked;
            label10App3 = Ajouter(p, new Label());
            tbAprouvPar2 = Ajouter(p, new TextBox());
            label11App4 = Ajouter(p, new Label());
            tbStAprouvPar2 = Ajouter(p, new TextBox());
            tbSignAprouvPar2 = Ajouter(p, new TextBox());
            tbSignAprouvPar2.TextChanged += tbSignAprouvPar2_TextChanged;
            ckbisFinanceUsed = Ajouter(p, new CheckBox());
            ckbisFinanceUsed.Checked += ckbisFinanceUsed_Checked;
            ckbisFinanceUsed.Unchecked += ckbisFinanceUsed_Unchecked;
            label10App1 = Ajouter(p, new Label());
            tbAprouvPar1 = Ajouter(p, new TextBox());
            label11App2 = Ajouter(p, new Label());
            tbStAprouvPar1 = Ajouter(p, new TextBox());
            tbSignAprouvPar1 = Ajouter(p, new TextBox());
            tbSignAprouvPar1.TextChanged += tbSignAprouvPar1_TextChanged;
            ckbisAprovUsed = Ajouter(p, new CheckBox());
            ckbisAprovUsed.Checked += ckbisAprovUsed_Checked;
            ckbisAprovUsed.Unchecked += ckbisAprovUsed_Unchecked;
            label10sign = Ajouter(p, new Label());
            tbSignataire = Ajouter(p, new TextBox());
            tbSignataire.TextChanged += tbSignataire_TextChanged;
            ckbisDRHsign = Ajouter(p, new CheckBox());
            ckbisDRHsign.Checked += ckbisDRHsign_Checked;
            ckbisDRHsign.Unchecked += ckbisDRHsign_Unchecked;
            btLoaderSign = Ajouter(p, new Button());
            btLoaderSign.Click += btLoaderSign_Click;
            imgLoaderSign = Ajouter(p, new Image());
            label10haut = Ajouter(p, new Label());
            tbLogoPays = Ajouter(p, new TextBox());
            btUnSign = Ajouter(p, new Button());
            btUnSign.Click += btUnSign_Click;
            tblogoDGI = Ajouter(p, new TextBox());
            tbLogoCNSS = Ajouter(p, new TextBox());
            tbCheminLogo = Ajouter(p, new TextBox());

            //Comptabilite
            wpComptabilite = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Content = wpComptabilite });
            p = wpComptabilite;
            label2 = Ajouter(p, new Label());
            tbExercice = Ajouter(p, new TextBox());
            tbExercice.LostFocus += tbExercice_LostFocus;
            tbExercice.GotFocus += tbExercice_GotFocus;
            lbDuree = Ajouter(p, new Label());
            tbDureeExo = Ajouter(p, new TextBox());
            lbDurxee = Ajouter(p, new Label());
            cbPays = Ajouter(p, new ComboBox());
            cbPays.GotFocus += cbPays_GotFocus;
            cbPays.LostFocus += cbPays_LostFocus;
            label14 = Ajouter(p, new Label());
            dPDebutExo = Ajouter(p, new System.Windows.Controls.DatePicker());
            label15 = Ajouter(p, new Label());
            dPFinExo = Ajouter(p, new System.Windows.Controls.DatePicker());
            dPFinExo.LostFocus += dpFinExercice_LostFocus;
            label15XS = Ajouter(p, new Label());
            tbDatePaie = Ajouter(p, new TextBox());
            label22 = Ajouter(p, new Label());
            tbNomSB = Ajouter(p, new TextBox());
            labxel24 = Ajouter(p, new Label());
            ckbisPrimeAnc = Ajouter(p, new CheckBox());
            label2x1 = Ajouter(p, new Label());
            tbTauxMajoration = Ajouter(p, new TextBox());
            label23 = Ajouter(p, new Label());
            tbNomPrime = Ajouter(p, new TextBox());
            label24 = Ajouter(p, new Label());
            ckbisImpPrime = Ajouter(p, new CheckBox());
            ckbisCtzPrime = Ajouter(p, new CheckBox());
            label25 = Ajouter(p, new Label());
            tbNomIndemL = Ajouter(p, new TextBox());
            label26 = Ajouter(p, new Label());
            ckbisImpIdemL = Ajouter(p, new CheckBox());
            ckbisCtzIdemL = Ajouter(p, new CheckBox());
            label25x = Ajouter(p, new Label());
            tbNomIndemT = Ajouter(p, new TextBox());
            label26x = Ajouter(p, new Label());
            ckbisImpIdemT = Ajouter(p, new CheckBox());
            ckbisCtzIdemT = Ajouter(p, new CheckBox());
            label25y = Ajouter(p, new Label());
            tbNomIndemR = Ajouter(p, new TextBox());
            label26y = Ajouter(p, new Label());
            ckbisImpIdemR = Ajouter(p, new CheckBox());
            ckbisCtzIdemR = Ajouter(p, new CheckBox());
            label25z = Ajouter(p, new Label());
            tbNomIndemI = Ajouter(p, new TextBox());
            label26z = Ajouter(p, new Label());
            ckbisImpIdemI = Ajouter(p, new CheckBox());
            ckbisCtzIdemI = Ajouter(p, new CheckBox());
            label25t = Ajouter(p, new Label());
            tbNomIndemE = Ajouter(p, new TextBox());
            label26t = Ajouter(p, new Label());
            ckbisImpIdemE = Ajouter(p, new CheckBox());
            ckbisCtzIdemE = Ajouter(p, new CheckBox());
            label25s = Ajouter(p, new Label());
            tbNomIndemA = Ajouter(p, new TextBox());
            label26s = Ajouter(p, new Label());
            ckbisImpIdemA = Ajouter(p, new CheckBox());
            ckbisCtzIdemA = Ajouter(p, new CheckBox());
            label25q = Ajouter(p, new Label());
            tbNomIndemU = Ajouter(p, new TextBox());
            label26q = Ajouter(p, new Label());
            ckbisImpIdemU = Ajouter(p, new CheckBox());
            ckbisCtzIdemU = Ajouter(p, new CheckBox());
            label25qv = Ajouter(p, new Label());
            tbNomIndem3 = Ajouter(p, new TextBox());
            label26qv = Ajouter(p, new Label());
            ckbisImpIdem3 = Ajouter(p, new CheckBox());
            ckbisCtzIdem3 = Ajouter(p, new CheckBox());
            label25qs = Ajouter(p, new Label());
            tbNomIndem4 = Ajouter(p, new TextBox());
            label26qs = Ajouter(p, new Label());
            ckbisImpIdem4 = Ajouter(p, new CheckBox());
            ckbisCtzIdem4 = Ajouter(p, new CheckBox());
            labelAvantageVariables = Ajouter(p, new Label());
            label29 = Ajouter(p, new Label());
            tbNomAutreAvan1 = Ajouter(p, new TextBox());
            labxel26q = Ajouter(p, new Label());
            ckbisImpAvan1 = Ajouter(p, new CheckBox());
            ckbisCtzAvan1 = Ajouter(p, new CheckBox());
            label30y = Ajouter(p, new Label());
            tbNomAutreAvan2 = Ajouter(p, new TextBox());
            labtel26q = Ajouter(p, new Label());
            ckbisImpAvan2 = Ajouter(p, new CheckBox());
            ckbisCtzAvan2 = Ajouter(p, new CheckBox());
            label30z = Ajouter(p, new Label());
            tbNomAutreAvan3 = Ajouter(p, new TextBox());
            labtel26z = Ajouter(p, new Label());
            ckbisImpAvan3 = Ajouter(p, new CheckBox());
            ckbisCtzAvan3 = Ajouter(p, new CheckBox());
            labelVid = Ajouter(p, new Label());
            btAjoutImdemnite = Ajouter(p, new Button());
            btAjoutImdemnite.Click += btAjoutImdemnite_Click;
            labeltrait01 = Ajouter(p, new Label());
            label25h = Ajouter(p, new Label());
            tbNomHeureSup1 = Ajouter(p, new TextBox());
            label26h = Ajouter(p, new Label());
            ckbisImpHeureSup = Ajouter(p, new CheckBox());
            ckbisCtzHeureSup = Ajouter(p, new CheckBox());
            label28 = Ajouter(p, new Label());
            label29x = Ajouter(p, new Label());
            tbNomHeureSup2 = Ajouter(p, new TextBox());
            label30x = Ajouter(p, new Label());
            tbNomHeureSup3 = Ajouter(p, new TextBox());
            label29y = Ajouter(p, new Label());
            tbNomHeureSup4 = Ajouter(p, new TextBox());
            labeltrait02 = Ajouter(p, new Label());
            label30 = Ajouter(p, new Label());
            tbNomAvance = Ajouter(p, new TextBox());
            label30xy = Ajouter(p, new Label());
            tbNomAutreRetenu1 = Ajouter(p, new TextBox());
            labelx30 = Ajouter(p, new Label());
            tbNomAutreRetenu2 = Ajouter(p, new TextBox());
            labels30 = Ajouter(p, new Label());
            tbNomAutreRetenu3 = Ajouter(p, new TextBox());
            labelVidXw = Ajouter(p, new Label());
            btAjoutRetenue = Ajouter(p, new Button());
            btAjoutRetenue.Click += btAjoutRetenue_Click;
            labeltrait03 = Ajouter(p, new Label());
            label31 = Ajouter(p, new Label());
            tbNomCotiz = Ajouter(p, new TextBox());
            label35 = Ajouter(p, new Label());
            tbTauxCotizSal = Ajouter(p, new TextBox());
            label36 = Ajouter(p, new Label());
            tbTauxCotizPat = Ajouter(p, new TextBox());
            label36cv = Ajouter(p, new Label());
            tbMonantCotizMax = Ajouter(p, new TextBox());
            ckbisIndiceCtz1 = Ajouter(p, new CheckBox());
            ckbisCotiz1Deduc = Ajouter(p, new CheckBox());
            label31x = Ajouter(p, new Label());
            tbNomCotiz2 = Ajouter(p, new TextBox());
            label35x = Ajouter(p, new Label());
            tbTauxCotizSal2 = Ajouter(p, new TextBox());
            label36x = Ajouter(p, new Label());
            tbTauxCotizPat2 = Ajouter(p, new TextBox());
            label36xcv = Ajouter(p, new Label());
            tbMonantCotizMax2 = Ajouter(p, new TextBox());
            ckbisIndiceCtz2 = Ajouter(p, new CheckBox());
            ckbisCotiz2Deduc = Ajouter(p, new CheckBox());
            label3y1 = Ajouter(p, new Label());
            tbNomCotiz3 = Ajouter(p, new TextBox());
            label35y = Ajouter(p, new Label());
            tbTauxCotizSal3 = Ajouter(p, new TextBox());
            label36y = Ajouter(p, new Label());
            tbTauxCotizPat3 = Ajouter(p, new TextBox());
            label36ycv = Ajouter(p, new Label());
            tbMonantCotizMax3 = Ajouter(p, new TextBox());
            ckbisIndiceCtz3 = Ajouter(p, new CheckBox());
            ckbisCotiz3Deduc = Ajouter(p, new CheckBox());
            label3z1 = Ajouter(p, new Label());
            tbNomCotiz4 = Ajouter(p, new TextBox());
            label35z = Ajouter(p, new Label());
            tbTauxCotizSal4 = Ajouter(p, new TextBox());
            label36z = Ajouter(p, new Label());
            tbTauxCotizPat4 = Ajouter(p, new TextBox());
            label36zcv = Ajouter(p, new Label());
            tbMonantCotizMax4 = Ajouter(p, new TextBox());
            ckbisIndiceCtz4 = Ajouter(p, new CheckBox());
            ckbisCotiz4Deduc = Ajouter(p, new CheckBox());
            labeltrait04 = Ajouter(p, new Label());
            label32 = Ajouter(p, new Label());
            tbNomImpo = Ajouter(p, new TextBox());
            lbChargeProf = Ajouter(p, new Label());
            tbChargeProf = Ajouter(p, new TextBox());
            lbExpat = Ajouter(p, new Label());
            tbAbatExpat = Ajouter(p, new TextBox());
            label32X = Ajouter(p, new Label());
            tbNomImpo2 = Ajouter(p, new TextBox());
            label323X = Ajouter(p, new Label());
            tbNomImpo3 = Ajouter(p, new TextBox());
            labeltrait05 = Ajouter(p, new Label());
            label19 = Ajouter(p, new Label());
            tbCompteSB = Ajouter(p, new TextBox());
            label20 = Ajouter(p, new Label());
            tbComptePrime = Ajouter(p, new TextBox());
            label3 = Ajouter(p, new Label());
            tbCompteIndem = Ajouter(p, new TextBox());
            label5 = Ajouter(p, new Label());
            tbCompteHeure = Ajouter(p, new TextBox());
            label16 = Ajouter(p, new Label());
            tbCompteAutreAvan = Ajouter(p, new TextBox());
            label17 = Ajouter(p, new Label());
            tbCompteAvance = Ajouter(p, new TextBox());
            label18 = Ajouter(p, new Label());
            tbCompteSecu = Ajouter(p, new TextBox());
            label21 = Ajouter(p, new Label());
            tbCompteImpot = Ajouter(p, new TextBox());
            labelVidxr = Ajouter(p, new Label());
            btAjoutCompte = Ajouter(p, new Button());
            btAjoutCompte.Click += btAjoutCompte_Click;

            //Parametres de calcul
            wpParmaLog = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Content = wpParmaLog });
            p = wpParmaLog;
            lbTitre = Ajouter(p, new Label());
            lbNomxd = Ajouter(p, new Label());
            tbDT1 = Ajouter(p, new TextBox());
            label37 = Ajouter(p, new Label());
            tbFT1 = Ajouter(p, new TextBox());
            label38 = Ajouter(p, new Label());
            tbTT1 = Ajouter(p, new TextBox());
            label57 = Ajouter(p, new Label());
            tbDT2 = Ajouter(p, new TextBox());
            label59 = Ajouter(p, new Label());
            tbFT2 = Ajouter(p, new TextBox());
            label60 = Ajouter(p, new Label());
            tbTT2 = Ajouter(p, new TextBox());
            label61 = Ajouter(p, new Label());
            tbDT3 = Ajouter(p, new TextBox());
            label62 = Ajouter(p, new Label());
            tbFT3 = Ajouter(p, new TextBox());
            label63 = Ajouter(p, new Label());
            tbTT3 = Ajouter(p, new TextBox());
            label64 = Ajouter(p, new Label());
            tbDT4 = Ajouter(p, new TextBox());
            label65 = Ajouter(p, new Label());
            tbFT4 = Ajouter(p, new TextBox());
            label66 = Ajouter(p, new Label());
            tbTT4 = Ajouter(p, new TextBox());
            label67 = Ajouter(p, new Label());
            tbDT5 = Ajouter(p, new TextBox());
            label68 = Ajouter(p, new Label());
            tbFT5 = Ajouter(p, new TextBox());
            label69 = Ajouter(p, new Label());
            tbTT5 = Ajouter(p, new TextBox());
            label70 = Ajouter(p, new Label());
            tbDT6 = Ajouter(p, new TextBox());
            label71 = Ajouter(p, new Label());
            tbFT6 = Ajouter(p, new TextBox());
            label72 = Ajouter(p, new Label());
            tbTT6 = Ajouter(p, new TextBox());
            label73 = Ajouter(p, new Label());
            tbDT7 = Ajouter(p, new TextBox());
            label74 = Ajouter(p, new Label());
            tbFT7 = Ajouter(p, new TextBox());
            label75 = Ajouter(p, new Label());
            tbTT7 = Ajouter(p, new TextBox());
            label76 = Ajouter(p, new Label());
            tbDT8 = Ajouter(p, new TextBox());
            label77 = Ajouter(p, new Label());
            tbFT8 = Ajouter(p, new TextBox());
            label78 = Ajouter(p, new Label());
            tbTT8 = Ajouter(p, new TextBox());
            label79 = Ajouter(p, new Label());
            tbDT9 = Ajouter(p, new TextBox());
            label80 = Ajouter(p, new Label());
            tbFT9 = Ajouter(p, new TextBox());
            label81 = Ajouter(p, new Label());
            tbTT9 = Ajouter(p, new TextBox());
            label82 = Ajouter(p, new Label());
            tbDT10 = Ajouter(p, new TextBox());
            label83 = Ajouter(p, new Label());
            tbFT10 = Ajouter(p, new TextBox());
            label84 = Ajouter(p, new Label());
            tbTT10 = Ajouter(p, new TextBox());
            lbMRO = Ajouter(p, new Label());
            tbAbatCharge0 = Ajouter(p, new TextBox());
            label40 = Ajouter(p, new Label());
            tbAbatCharge1 = Ajouter(p, new TextBox());
            label41 = Ajouter(p, new Label());
            tbAbatCharge2 = Ajouter(p, new TextBox());
            label42 = Ajouter(p, new Label());
            tbAbatCharge3 = Ajouter(p, new TextBox());
            label43 = Ajouter(p, new Label());
            tbAbatCharge4 = Ajouter(p, new TextBox());
            label44 = Ajouter(p, new Label());
            tbAbatCharge5 = Ajouter(p, new TextBox());
            label45 = Ajouter(p, new Label());
            tbAbatCharge6 = Ajouter(p, new TextBox());
            label46 = Ajouter(p, new Label());
            tbAbatCharge7 = Ajouter(p, new TextBox());
            label47 = Ajouter(p, new Label());
            tbAbatCharge8 = Ajouter(p, new TextBox());
            label48 = Ajouter(p, new Label());
            tbAbatCharge9 = Ajouter(p, new TextBox());
            label49 = Ajouter(p, new Label());
            tbAbatCharge10 = Ajouter(p, new TextBox());
            label50 = Ajouter(p, new Label());
            tbAbatCharge11 = Ajouter(p, new TextBox());
            labelycfd8 = Ajouter(p, new Label());
            ckbisImprAuto = Ajouter(p, new CheckBox());
            ckbisSalCatg = Ajouter(p, new CheckBox());
            lbDecimal = Ajouter(p, new Label());
            tbDecimal = Ajouter(p, new TextBox());
            lbRetraite = Ajouter(p, new Label());
            tbRetraite = Ajouter(p, new TextBox());
            ckbisProrata = Ajouter(p, new CheckBox());
            ckbisAbsOnNet = Ajouter(p, new CheckBox());
            lbDureeLegal = Ajouter(p, new Label());
            cbJourToWork = Ajouter(p, new ComboBox());
            cbJourToWork.GotFocus += cbJourToWork_GotFocus;
            ckbaffichData = Ajouter(p, new CheckBox());
            lbTrie = Ajouter(p, new Label());
            cbDataSort = Ajouter(p, new ComboBox());
            cbDataSort.GotFocus += cbDataSort_GotFocus;
            lbListe = Ajouter(p, new Label());

            wplistDeroulANC = Ajouter(wpParmaLog, new WrapPanel());
            p = wplistDeroulANC;
            labelx83 = Ajouter(p, new Label());
            tbNomListAb = Ajouter(p, new TextBox());
            lbvid0 = Ajouter(p, new Label());
            labelx8 = Ajouter(p, new Label());
            tbNomListCp = Ajouter(p, new TextBox());
            labely8 = Ajouter(p, new Label());
            cbTypeList = Ajouter(p, new ComboBox());
            cbTypeList.GotFocus += cbTypeList_GotFocus;

            wplistDeroulNEW = Ajouter(wpParmaLog, new WrapPanel());
            p = wplistDeroulNEW;
            labelycf8 = Ajouter(p, new Label());
            btDrFonction = Ajouter(p, new Button());
            btDrFonction.Click += btListDeroulant_Click;
            btDrDepartmn = Ajouter(p, new Button());
            btDrDepartmn.Click += btListDeroulant_Click;
            btDrStatut = Ajouter(p, new Button());
            btDrStatut.Click += btListDeroulant_Click;
            btDrCategori = Ajouter(p, new Button());
            btDrCategori.Click += btListDeroulant_Click;

            //Privilege
            wpPrivilege = new WrapPanel();
            itPrivilege = new TabItem { Content = wpPrivilege };
            tbContParam.Items.Add(itPrivilege);
            p = wpPrivilege;
            labepl5 = Ajouter(p, new Label());
            tbLogin = Ajouter(p, new TextBox());
            labelp43 = Ajouter(p, new Label());
            tbNomUtilisateur = Ajouter(p, new TextBox());
            labelp44 = Ajouter(p, new Label());
            tbPrenom = Ajouter(p, new TextBox());
            labelp45 = Ajouter(p, new Label());
            tbPass = Ajouter(p, new TextBox());
            tbPasseWord = Ajouter(p, new PasswordBox());
            labelp46 = Ajouter(p, new Label());
            tbPassConfirm = Ajouter(p, new PasswordBox());
            tbPassConfirm.PreviewKeyUp += Passer_PreviewKeyUp;
            tbPassConfirm.LostFocus += tbPassConfirm_LostFocus;
            tbShowPass = Ajouter(p, new Button());
            tbShowPass.LostFocus += tbShowPass_LostFocus;
            tbShowPass.Click += tbShowPass_Click;
            lbtraitN1 = Ajouter(p, new Label());
            labelp48 = Ajouter(p, new Label());
            ckbConf = Ajouter(p, new CheckBox());
            labelp49 = Ajouter(p, new Label());
            ckbPrivi = Ajouter(p, new CheckBox());
            labelp50 = Ajouter(p, new Label());
            ckbGesPaie = Ajouter(p, new CheckBox());
            label51 = Ajouter(p, new Label());
            ckbTraitS = Ajouter(p, new CheckBox());
            label52 = Ajouter(p, new Label());
            ckbContrat = Ajouter(p, new CheckBox());
            label53 = Ajouter(p, new Label());
            ckbCV = Ajouter(p, new CheckBox());
            label54 = Ajouter(p, new Label());
            ckbSuivi = Ajouter(p, new CheckBox());
            label55 = Ajouter(p, new Label());
            ckbSalaire = Ajouter(p, new CheckBox());
            label56 = Ajouter(p, new Label());
            ckbAvantage = Ajouter(p, new CheckBox());
            label58 = Ajouter(p, new Label());
            ckbAvance = Ajouter(p, new CheckBox());
            labeltrait0 = Ajouter(p, new Label());
            labelAjout = Ajouter(p, new Label());
            ckbAjout = Ajouter(p, new CheckBox());
            labelModif = Ajouter(p, new Label());
            ckbModif = Ajouter(p, new CheckBox());
            labelToast = Ajouter(p, new Label());
            ckbToast = Ajouter(p, new CheckBox());
            labeltrait = Ajouter(p, new Label());
            labelfrais1 = Ajouter(p, new Label());
            ckbFraisEcri = Ajouter(p, new CheckBox());
            labelfrais2 = Ajouter(p, new Label());
            ckbFraisLect = Ajouter(p, new CheckBox());
            lbtraitN2 = Ajouter(p, new Label());
            labelp47 = Ajouter(p, new Label());
            cbPrivilege = Ajouter(p, new ComboBox());
            cbPrivilege.GotFocus += cbPrivilege_GotFocus;
            tbTypeData = Ajouter(p, new TextBox());
            lbtraitN3 = Ajouter(p, new Label());

            //Affichage bulletin
            wpAutres = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Content = wpAutres });
            p = wpAutres;
            lbNomenTitre = Ajouter(p, new Label());
            lbSecu = Ajouter(p, new Label());
            tbAffSecu = Ajouter(p, new TextBox());
            label23y = Ajouter(p, new Label());
            tbAffPrime = Ajouter(p, new TextBox());
            label25tx = Ajouter(p, new Label());
            tbAffIndemL = Ajouter(p, new TextBox());
            label25xx = Ajouter(p, new Label());
            tbAffIndemT = Ajouter(p, new TextBox());
            label25xy = Ajouter(p, new Label());
            tbAffIndemR = Ajouter(p, new TextBox());
            label25xz = Ajouter(p, new Label());
            tbAffIndemI = Ajouter(p, new TextBox());
            label25xt = Ajouter(p, new Label());
            tbAffIndemE = Ajouter(p, new TextBox());
            label25xs = Ajouter(p, new Label());
            tbAffIndemA = Ajouter(p, new TextBox());
            label25xq = Ajouter(p, new Label());
            tbAffIndemU = Ajouter(p, new TextBox());
            label25xfq = Ajouter(p, new Label());
            tbAffIndem3 = Ajouter(p, new TextBox());
            label25xfs = Ajouter(p, new Label());
            tbAffIndem4 = Ajouter(p, new TextBox());
            label2x9 = Ajouter(p, new Label());
            tbAffAutreAvan1 = Ajouter(p, new TextBox());
            label3x0y = Ajouter(p, new Label());
            tbAffAutreAvan2 = Ajouter(p, new TextBox());
            label3x0d = Ajouter(p, new Label());
            tbAffAutreAvan3 = Ajouter(p, new TextBox());
            label25xh = Ajouter(p, new Label());
            tbAffHeureSup1 = Ajouter(p, new TextBox());
            label2x9x = Ajouter(p, new Label());
            tbAffHeureSup2 = Ajouter(p, new TextBox());
            label30xx = Ajouter(p, new Label());
            tbAffHeureSup3 = Ajouter(p, new TextBox());
            label29xy = Ajouter(p, new Label());
            tbAffHeureSup4 = Ajouter(p, new TextBox());
            labelxx30 = Ajouter(p, new Label());
            tbAffAvance = Ajouter(p, new TextBox());
            labeltx30X = Ajouter(p, new Label());
            tbAffAssurance = Ajouter(p, new TextBox());
            label3x0xy = Ajouter(p, new Label());
            tbAffAutreRetenu1 = Ajouter(p, new TextBox());
            labeltx30 = Ajouter(p, new Label());
            tbAffAutreRetenu2 = Ajouter(p, new TextBox());
            labeltx30x = Ajouter(p, new Label());
            tbAffAutreRetenu3 = Ajouter(p, new TextBox());
            labeltx30xq = Ajouter(p, new Label());
            tbAffAutreRetenu4 = Ajouter(p, new TextBox());
            lb00 = Ajouter(p, new Label());
            tbAffCRetenuEmpP1 = Ajouter(p, new TextBox());
            lb01 = Ajouter(p, new Label());
            tbAffCTauxEmpP1 = Ajouter(p, new TextBox());
            lb02 = Ajouter(p, new Label());
            tbAffCRetenuEmpP2 = Ajouter(p, new TextBox());
            lb03 = Ajouter(p, new Label());
            tbAffCTauxEmpP2 = Ajouter(p, new TextBox());
            lb032 = Ajouter(p, new Label());
            tbAffCRetenuEmpP3 = Ajouter(p, new TextBox());
            lb033 = Ajouter(p, new Label());
            tbAffCTauxEmpP3 = Ajouter(p, new TextBox());
            lb032x = Ajouter(p, new Label());
            tbAffCRetenuEmpP4 = Ajouter(p, new TextBox());
            lb033x = Ajouter(p, new Label());
            tbAffCTauxEmpP4 = Ajouter(p, new TextBox());
            lb04 = Ajouter(p, new Label());
            tbAffCRetenuPatP1 = Ajouter(p, new TextBox());
            lb05 = Ajouter(p, new Label());
            tbAffCTauxPatP1 = Ajouter(p, new TextBox());
            lb06 = Ajouter(p, new Label());
            tbAffCRetenuPatP2 = Ajouter(p, new TextBox());
            lb07 = Ajouter(p, new Label());
            tbAffCTauxPatP2 = Ajouter(p, new TextBox());
            lb036 = Ajouter(p, new Label());
            tbAffCRetenuPatP3 = Ajouter(p, new TextBox());
            lb037 = Ajouter(p, new Label());
            tbAffCTauxPatP3 = Ajouter(p, new TextBox());
            lb036x = Ajouter(p, new Label());
            tbAffCRetenuPatP4 = Ajouter(p, new TextBox());
            lb037x = Ajouter(p, new Label());
            tbAffCTauxPatP4 = Ajouter(p, new TextBox());
            lb08 = Ajouter(p, new Label());
            tbAffITSRetenuEmpP1 = Ajouter(p, new TextBox());
            lb09 = Ajouter(p, new Label());
            tbAffITSTauxP1 = Ajouter(p, new TextBox());
            lb10 = Ajouter(p, new Label());
            tbAffITSRetenuEmpP2 = Ajouter(p, new TextBox());
            lb11 = Ajouter(p, new Label());
            tbAffITSTauxP2 = Ajouter(p, new TextBox());
            lb10igr = Ajouter(p, new Label());
            tbAffITSRetenuEmpP3 = Ajouter(p, new TextBox());
            lb11igr = Ajouter(p, new Label());
            tbAffITSTauxP3 = Ajouter(p, new TextBox());
            tbConvention = Ajouter(p, new TextBox());

            //Centres de cout
            wpCcout = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Content = wpCcout });
            p = wpCcout;
            lbccx1 = Ajouter(p, new Label());
            lbcc1 = Ajouter(p, new Label());
            tbProjet = Ajouter(p, new TextBox());
            lbcc2 = Ajouter(p, new Label());
            tbPourcentage = Ajouter(p, new TextBox());
            lbc01 = Ajouter(p, new Label());
            tbCode0 = Ajouter(p, new TextBox());
            lbc02 = Ajouter(p, new Label());
            tbCode1 = Ajouter(p, new TextBox());
            lbc03 = Ajouter(p, new Label());
            tbCode2 = Ajouter(p, new TextBox());
            lbc04 = Ajouter(p, new Label());
            tbCode3 = Ajouter(p, new TextBox());
            lbc05 = Ajouter(p, new Label());
            tbCode4 = Ajouter(p, new TextBox());
            lbc06 = Ajouter(p, new Label());
            tbCode5 = Ajouter(p, new TextBox());
            lbc07 = Ajouter(p, new Label());
            tbCode6 = Ajouter(p, new TextBox());
            lbc08 = Ajouter(p, new Label());
            tbCode7 = Ajouter(p, new TextBox());
            lbc09 = Ajouter(p, new Label());
            tbCode8 = Ajouter(p, new TextBox());
            lbc10 = Ajouter(p, new Label());
            tbCode9 = Ajouter(p, new TextBox());

            //Frais medicaux
            wpFrais = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Content = wpFrais });
            p = wpFrais;
            lbLibelleAnnee = Ajouter(p, new Label());
            tbCodeAnnee = Ajouter(p, new TextBox());
            lbBudgetAnnee = Ajouter(p, new Label());
            tbBudgetAnnee = Ajouter(p, new TextBox());
            lbProvisionIndAnneeP = Ajouter(p, new Label());
            tbProvisionIndAnneeP = Ajouter(p, new TextBox());
            tbProvisionIndAnneeP.LostFocus += tbProvisionIndAnneeP_LostFocus;
            lbProvisionIndAnneeM = Ajouter(p, new Label());
            tbProvisionIndAnneeM = Ajouter(p, new TextBox());
            labelbenef = Ajouter(p, new Label());
            ckbisBenefReel = Ajouter(p, new CheckBox());
            tbContFraisMedoc = Ajouter(p, new TabControl());
            tbContFraisMedoc.SelectionChanged += tbContFraisMedoc_SelectionChanged;
            dgListeTypeRembours = new System.Windows.Controls.DataGrid();
            tbContFraisMedoc.Items.Add(new TabItem { Content = dgListeTypeRembours });
            dgListePrestataires = new System.Windows.Controls.DataGrid();
            tbContFraisMedoc.Items.Add(new TabItem { Content = dgListePrestataires });

            //Cloture et mail
            wpCloture = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Content = wpCloture });
            p = wpCloture;
            lbClot1 = Ajouter(p, new Label());
            lbClot2 = Ajouter(p, new Label());
            tbNomPreavis = Ajouter(p, new TextBox());
            lbClot3 = Ajouter(p, new Label());
            tbDefautPreavis = Ajouter(p, new TextBox());
            ckbisImpPreavis = Ajouter(p, new CheckBox());
            ckbisCtzPreavis = Ajouter(p, new CheckBox());
            lbClot4 = Ajouter(p, new Label());
            tbNomCongesNonPris = Ajouter(p, new TextBox());
            lbClot5 = Ajouter(p, new Label());
            tbMaxJrsCong = Ajouter(p, new TextBox());
            ckbisImpCongesNonPris = Ajouter(p, new CheckBox());
            ckbisCtzCongesNonPris = Ajouter(p, new CheckBox());
            lbClot6 = Ajouter(p, new Label());
            tbNom0a5ans = Ajouter(p, new TextBox());
            lbClot7 = Ajouter(p, new Label());
            tbTaux0a5ans = Ajouter(p, new TextBox());
            ckbisImp0a5ans = Ajouter(p, new CheckBox());
            ckbisCtz0a5ans = Ajouter(p, new CheckBox());
            lbClot8 = Ajouter(p, new Label());
            tbNom5a10ans = Ajouter(p, new TextBox());
            lbClot9 = Ajouter(p, new Label());
            tbTaux5a10ans = Ajouter(p, new TextBox());
            ckbisImp5a10ans = Ajouter(p, new CheckBox());
            ckbisCtz5a10ans = Ajouter(p, new CheckBox());
            lbClo10 = Ajouter(p, new Label());
            tbNomSup10ans = Ajouter(p, new TextBox());
            lbClo11 = Ajouter(p, new Label());
            tbTauxSup10ans = Ajouter(p, new TextBox());
            ckbisImpSup10ans = Ajouter(p, new CheckBox());
            ckbisCtzSup10ans = Ajouter(p, new CheckBox());
            lbClo12 = Ajouter(p, new Label());
            tbNomSpecialEco = Ajouter(p, new TextBox());
            lbClo13 = Ajouter(p, new Label());
            tbTauxSpecialEco = Ajouter(p, new TextBox());
            ckbisImpSpecialEco = Ajouter(p, new CheckBox());
            ckbisCtzSpecialEco = Ajouter(p, new CheckBox());
            lbClo14 = Ajouter(p, new Label());
            tbNomPrimeDepart = Ajouter(p, new TextBox());
            lbClo15 = Ajouter(p, new Label());
            tbMaxPrimeDepart = Ajouter(p, new TextBox());
            ckbisImpPrimeDepart = Ajouter(p, new CheckBox());
            ckbisCtzPrimeDepart = Ajouter(p, new CheckBox());
            lbClo18 = Ajouter(p, new Label());
            tbNomAvNatDepart = Ajouter(p, new TextBox());
            lbClo19 = Ajouter(p, new Label());
            tbMaxAvNatDepart = Ajouter(p, new TextBox());
            ckbisImpAvNatDepart = Ajouter(p, new CheckBox());
            ckbisCtzAvNatDepart = Ajouter(p, new CheckBox());
            lbClo16 = Ajouter(p, new Label());
            tbNomBonusDepart = Ajouter(p, new TextBox());
            lbClo17 = Ajouter(p, new Label());
            tbMaxBonusDepart = Ajouter(p, new TextBox());
            ckbisImpBonusDepart = Ajouter(p, new CheckBox());
            ckbisCtzBonusDepart = Ajouter(p, new CheckBox());
            lbClo20 = Ajouter(p, new Label());
            tbplafondExonLicen = Ajouter(p, new TextBox());
            lbClo20x = Ajouter(p, new Label());
            tbJrCongMois = Ajouter(p, new TextBox());
            ckbisRefBrut = Ajouter(p, new CheckBox());
            ckbisDetayRubrq = Ajouter(p, new CheckBox());
            lbClo20y = Ajouter(p, new Label());
            tbQuelBulletin = Ajouter(p, new ComboBox());
            lbClo20z = Ajouter(p, new Label());
            tbQuelEtat = Ajouter(p, new ComboBox());
            ckbisNormSal = Ajouter(p, new CheckBox());
            lbMail1 = Ajouter(p, new Label());
            lbMail2 = Ajouter(p, new Label());
            tbSvrSMTP = Ajouter(p, new TextBox());
            lbMail3 = Ajouter(p, new Label());
            tbPortSMTP = Ajouter(p, new TextBox());
            lbMail5 = Ajouter(p, new Label());
            tbMailSender = Ajouter(p, new TextBox());
            lbMail6 = Ajouter(p, new Label());
            tbNomSender = Ajouter(p, new TextBox());
            lbMail7 = Ajouter(p, new Label());
            pbPassSender = Ajouter(p, new PasswordBox());
            tbPassSender = Ajouter(p, new TextBox());
            lbMail7x = Ajouter(p, new Label());
            tbConfimPassSender = Ajouter(p, new PasswordBox());
            tbConfimPassSender.LostFocus += tbConfimPassSender_LostFocus;
            lbMail8 = Ajouter(p, new Label());
            tbCCMailSender = Ajouter(p, new TextBox());
            lbMail9 = Ajouter(p, new Label());
            tbReplayMailSender = Ajouter(p, new TextBox());
            lbMai10 = Ajouter(p, new Label());
            tbPathAttach = Ajouter(p, new TextBox());

            //Boutons de navigation
            wpBoutons = new WrapPanel();
            p = wpBoutons;
            btEnregister = Ajouter(p, new Button());
            btEnregister.Click += btEnregistrer_Click;
            btNewOn = Ajouter(p, new Button());
            btNewOn.Click += btNewOn_Click;
            btSuivant = Ajouter(p, new Button());
            btSuivant.Click += btSuivant_Click;
            btPrecedent = Ajouter(p, new Button());
            btPrecedent.Click += btPrecedent_Click;

            //Bloc des numeros de compte
            _blocNumCompte = new Border();
            _blocNumCompte.Visibility = Visibility.Collapsed;
            wpNumCompte = new WrapPanel();
            _blocNumCompte.Child = wpNumCompte;
            p = wpNumCompte;
            lbTitre2 = Ajouter(p, new Label());
            lbNbrCarc = Ajouter(p, new Label());
            lbForfait = Ajouter(p, new Label());
            btQuitF = Ajouter(p, new Button());
            btQuitF.Click += btQuitF_Click;
            lbtrait2 = Ajouter(p, new Label());
            dgComptes = Ajouter(p, new System.Windows.Controls.DataGrid());
            lbtrait12 = Ajouter(p, new Label());
            lbvidecs2f = Ajouter(p, new Label());
            btValiderCompte = Ajouter(p, new Button());
            btValiderCompte.Click += btValiderCompte_Click;

            dkpContenu = new DockPanel();
            DockPanel.SetDock(wpBoutons, Dock.Bottom);
            dkpContenu.Children.Add(wpBoutons);
            dkpContenu.Children.Add(tbContParam);

            grdPrincipal = new Grid();
            grdPrincipal.Children.Add(dkpContenu);
            grdPrincipal.Children.Add(_blocNumCompte);
            Content = grdPrincipal;
        }

        #endregion

        #region gestion menu

        #endregion

        #region RAISON SOCIAL
        DataTable structtbInfoSocie;
        DataTable structtbLivreDePaie;
        DataRow RwInfoSocie;
        /// <summary>
        /// Builds an empty company row. Indexes 0 to 43 must follow the column order of
        /// structtbInfoSocie, because the Get and Set methods address columns by position only.
        /// </summary>
        private DataRow AddNouvInfoSocie()
        {            
            DataRow rw;
            rw = structtbInfoSocie.NewRow();
            //Code
            rw[0] = "";           
            //NomSociete
            rw[1] = "";
            //RaisonSociale:
            rw[2] = "";  
            //Adresse
            rw[3] = "";
            //BP
            rw[4] = "";
            //Ville
            rw[5] = "";
            //PAYS
            rw[6] = "";
            //tel
            rw[7] = "";
            //tel2
            rw[8] = "";
            //Fax
            rw[9] = "";
            //GSM
            rw[10] = "";
            //Email
            rw[11] = "";
            //Site
            rw[12] = "";
            //RCCM
            rw[13] = "";
            //NIF
            rw[14] = "";
            //SecuSocial
            rw[15] = "";
            //Compte1
            rw[16] = "";
            //Compte2
            rw[17] = "";
            //Compte3
            rw[18] = "";
            //Compte4
            rw[19] = "";

            //textevirement
            rw[20] = "";
            //Preparer par
            rw[21] = "";
            //studePreParePar
            rw[22] = "";
            //SignPreparePar
            rw[23] = "";
            //isVerifier
            rw[24] = false.ToString();

            //Revuepar
            rw[25] = "";
            //StudeRevuPar
            rw[26] = "";
            //SginRevuPar
            rw[27] = "";
            //isRevu
            rw[28] = false.ToString();

            //Aprouvepar2
            rw[29] = "";
            //StudeAprouvPar2
            rw[30] = "";
            //SginAprouvPar2
            rw[31] = "";
            //isAppro2
            rw[32] = false.ToString();

            //Aprouvepar1
            rw[33] = "";
            //StudeAprouvPar1
            rw[34] = "";
            //SginAprouvPar1
            rw[35] = "";
            //isAppro1
            rw[36] = false.ToString();

            //Sgnature
            rw[37] = "";
            //isSignataireDRH
            rw[38] = false.ToString();
            //Siglogo1
            rw[39] = "";
            //Siglogo2
            rw[40] = "";
            //LogoDGI
            rw[41] = "";
            //LogoCNSS
            rw[42] = "";
            //CheminLogo
            rw[43] = "";

            // Flag columns hold the text "False" rather than a bool, so SetInfoSocieteToContro can
            // read them back with Convert.ToBoolean.
            return rw;
        }
        private DataRow GetInfoSocieteToDataRow()
        {
            // Starting from the blank row means any column not assigned below, such as the code in
            // column 0, keeps its empty default.
            DataRow rw = AddNouvInfoSocie();
            //NomSociete
            rw[1] = tbNomSociete.Text;
            // Stores the visible combo text, so a legal form typed by hand is kept as well as one
            // picked from the list.
            rw[2] = cbRaisonSociale.Text;
            //Adresse
            rw[3] = tbAdresse.Text;
            //BP
            rw[4] = tbBP.Text;
            //Ville
            rw[5] = tbVille.Text;
            //Pays
            rw[6] = tbPays.Text;
            //tel
            rw[7] = tbTel1.Text;
            //tel2
            rw[8] = tbTel2.Text;
            //Fax
            rw[9] = tbFax.Text;
            //GSM
            rw[10] = tbGSM.Text;
            //Email
            rw[11] = tbEmail.Text;
            //Site
            rw[12] = tbSite.Text;
            //RCCM
            rw[13] = tbRCCM.Text;
            //NIF
            rw[14] = tbNif.Text;
            //SecuSocial
            rw[15] = tbSecu.Text;
            //Compte1
            rw[16] = tbCompteBank.Text;
            //Compte2
            rw[17] = tbCompteBank2.Text;
            //Compte3
            rw[18] = tbCompteBank3.Text;
            //Compte4
            rw[19] = tbCompteBank4.Text;


            //textevirement
            rw[20] = tbTextVirement.Text;
            //Preparer par
            rw[21] = tbPreparePar.Text;
            //studePreParePar
            rw[22] = tbStPreparePar.Text;
            //SignPreparePar
            rw[23] = tbSignPreparePar.Text;
            //isVerifier
            rw[24] = ckbisverifUsed.IsChecked.ToString();

            //Revuepar
            rw[25] = tbRevuPar.Text;
            //StudeRevuPar
            rw[26] = tbStRevuPar.Text;
            //SginRevuPar
            rw[27] = tbSignRevuPar.Text;
            //isRevu
            rw[28] = ckbisRHUsed.IsChecked.ToString();

            //Aprouvepar2
            rw[29] = tbAprouvPar2.Text;
            //StudeAprouvPar2
            rw[30] = tbStAprouvPar2.Text;
            //SginAprouvPar2
            rw[31] = tbSignAprouvPar2.Text;
            //isAppro2
            rw[32] = ckbisFinanceUsed.IsChecked.ToString();

            //Aprouvepar1
            rw[33] = tbAprouvPar1.Text;
            //StudeAprouvPar1
            rw[34] = tbStAprouvPar1.Text;
            //SginAprouvPar1
            rw[35] = tbSignAprouvPar1.Text;
            //isAppro1
            rw[36] = ckbisAprovUsed.IsChecked.ToString();

            //Sgnature
            rw[37] = tbSignataire.Text;
            //isSignataireDRH
            rw[38] = ckbisDRHsign.IsChecked.ToString();
            //Sig1
            rw[39] = imgLoaderSign.Source is null ? ControleMedote.ImageToByte(new BitmapImage(new Uri("/Salaire+;component/Resources/unknown_u.png", UriKind.Relative))) : ControleMedote.ImageToByte((BitmapImage)imgLoaderSign.Source);
            //Siglogo2
            rw[40] = imgLoaderLogo.Source is null ? ControleMedote.ImageToByte(new BitmapImage(new Uri("/Salaire+;component/Resources/logo_image.jpg", UriKind.Relative))) : ControleMedote.ImageToByte((BitmapImage)imgLoaderLogo.Source) ;
            //LogoDGI
            rw[41] = tblogoDGI.Text;
            //LogoCNSS
            rw[42] = tbLogoCNSS.Text;
            //CheminLogo
            rw[43] = tbCheminLogo.Text;
            // With no picture loaded, columns 39 and 40 receive the bytes of a bundled default
            // image, so neither image column is left empty after a save.
            return rw;
        }
        /// <summary>
        /// Reverse of GetInfoSocieteToDataRow. Each index must name the same field in both methods,
        /// or values land in the wrong control when loaded.
        /// </summary>
        private DataRow SetInfoSocieteToContro(DataRow rw)
        {
            tbCode.Text = rw[0].ToString();
            //NomSociete
            tbNomSociete.Text = rw[1].ToString();
            //RaisonSociale:
            cbRaisonSociale.Text = rw[2].ToString();
            //Adresse
            tbAdresse.Text = rw[3].ToString();
            //BP
            tbBP.Text = rw[4].ToString();
            //Ville
            tbVille.Text = rw[5].ToString();
            //PAYS
            tbPays.Text = rw[6].ToString();
            //tel
            tbTel1.Text = rw[7].ToString();
            //tel2
            tbTel2.Text = rw[8].ToString();
            //Fax
            tbFax.Text = rw[9].ToString();
            //GSM
            tbGSM.Text = rw[10].ToString();
            //Email
            tbEmail.Text = rw[11].ToString();
            //Site
            tbSite.Text = rw[12].ToString();
            //RCCM
            tbRCCM.Text = rw[13].ToString();
            //NIF
            tbNif.Text = rw[14].ToString();
            //SecuSocial
            tbSecu.Text = rw[15].ToString();
            //Compte1
            tbCompteBank.Text = rw[16].ToString();
            //Compte2
            tbCompteBank2.Text = rw[17].ToString();
            //Compte3
            tbCompteBank3.Text = rw[18].ToString();
            //Compte4
            tbCompteBank4.Text = rw[19].ToString();


            //textevirement
            tbTextVirement.Text = rw[20].ToString();
            //Preparer par
            tbPreparePar.Text = rw[21].ToString();
            //studePreParePar
            tbStPreparePar.Text = rw[22].ToString();
            //SignPreparePar
            tbSignPreparePar.Text= rw[23].ToString();
            //isVerifier
            ckbisverifUsed.IsChecked = Convert.ToBoolean(rw[24].ToString());

            //Revuepar
            tbRevuPar.Text = rw[25].ToString();
            //StudeRevuPar
            tbStRevuPar.Text = rw[26].ToString();
            //SginRevuPar
            tbSignRevuPar.Text = rw[27].ToString();
            //isRevu
            ckbisRHUsed.IsChecked = Convert.ToBoolean(rw[28].ToString());

            //Aprouvepar2
            tbAprouvPar2.Text = rw[29].ToString();
            //StudeAprouvPar2
            tbStAprouvPar2.Text = rw[30].ToString();
            //SginAprouvPar2
            tbSignAprouvPar2.Text = rw[31].ToString();
            //isAppro2
            ckbisFinanceUsed.IsChecked = Convert.ToBoolean(rw[32].ToString());

            //Aprouvepar1
            tbAprouvPar1.Text = rw[33].ToString();
            //StudeAprouvPar1
            tbStAprouvPar1.Text = rw[34].ToString();
            //SginAprouvPar1
            tbSignAprouvPar1.Text = rw[35].ToString();
            //isAppro1
            ckbisAprovUsed.IsChecked = Convert.ToBoolean(rw[36].ToString());

            //Sgnature
            tbSignataire.Text = rw[37].ToString() ;
            //isSignataireDRH
            ckbisDRHsign.IsChecked = Convert.ToBoolean(rw[38].ToString());
            //Sig1
            imgLoaderSign.Source = ControleMedote.ToImageBitmap(rw[39]);
            //Siglogo2
                imgLoaderLogo.Source = ControleMedote.ToImageBitmap(rw[40]);

            //LogoDGI
            tblogoDGI.Text = rw[41].ToString();
            //LogoCNSS
            tbLogoCNSS.Text = rw[42].ToString();
            //CheminLogo
            tbCheminLogo.Text = rw[43].ToString();
            return rw;
        }

        /// <summary>
        /// Foction quinitialise la liste FormeJuridiq
        /// </summary>
        List<RadiusList> raisons = new List<RadiusList>();
        /// <summary>
        /// Foction qui initialise la liste
        /// </summary>
        /// <param name="cb">liste deroulante</param>
        /// <param name="textx">prend deux valeurs : "RaisonSocial" c'est qu'il faut initialiser la liste RaisonSocial ou "Autres" c'est que le controle son tablename donne l'information necessaire pour initialiser le bon contenu</param>
        private void InitialiseList(System.Windows.Controls.ComboBox cb, string textx)
        {
                // Whatever cb is passed, the legal-form list is rebuilt from scratch on every
                // focus, so it is cleared first to keep the nine entries from piling up.
                cbRaisonSociale.IsDropDownOpen = true;
                raisons.Clear();
                RadiusList rad;
                // Codes run from "0" to "8" in this order. The combo text, not the code, is what
                // GetInfoSocieteToDataRow stores in column 2.
                rad = new RadiusList();
                rad.Code = "0";
                rad.Libelle = "Société Anonyme";
                raisons.Add(rad);

                rad = new RadiusList();
                rad.Code = "1";
                rad.Libelle = "Groupement d'Intérêt Economique";
                raisons.Add(rad);

                rad = new RadiusList();
                rad.Code = "2";
                rad.Libelle = "Société en Participation";
                raisons.Add(rad);

                rad = new RadiusList();
                rad.Code = "3";
                rad.Libelle = "Société à Responsabilité Limitée";
                raisons.Add(rad);

                rad = new RadiusList();
                rad.Code = "4";
                rad.Libelle = "Société en Nom Collectif";
                raisons.Add(rad);

                rad = new RadiusList();
                rad.Code = "5";
                rad.Libelle = "ONG";
                raisons.Add(rad);

                rad = new RadiusList();
                rad.Code = "6";
                rad.Libelle = "Entreprise Individuel";
                raisons.Add(rad);

                rad = new RadiusList();
                rad.Code = "7";
                rad.Libelle = "Société Simplifiée Unipersonelle";
                raisons.Add(rad);

                rad = new RadiusList();
                rad.Code = "8";
                rad.Libelle = "Société en Commandite Simple";
                raisons.Add(rad);

                // Only "RaisonSocial" gets this list as its source. Any other key only closes cb's
                // drop-down and leaves its items as they were.
                if (textx == "RaisonSocial")
                {                 
                    if (raisons.Count > 0)
                    {
                        cb.ItemsSource = raisons;
                    }            
                }
                else
                {
                    cb.IsDropDownOpen = false;
                }            
        }

        //-----Recuperation chemin du logo signature
        OpenFileDialog fileOpen;
        #endregion


        #region Variables de Bulletin 
        private void dpFinExercice_LostFocus(object sender, RoutedEventArgs e)
        {
            if (dPFinExo.SelectedDate != null)
            {
                // Uses the 30-day month count from NbrMois, so a year of 365 or 366 days still
                // passes as 12 months.
                if (NbrMois(dPDebutExo.SelectedDate.Value, dPFinExo.SelectedDate.Value) > 12)
                {
                    MessageBox.Show("un exercice ne peut pas faire plus de 12mois", "BELVODOR Soft", MessageBoxButton.OK, MessageBoxImage.Information);
                    // On refusal the end date is reset relative to today, not to the start date,
                    // and tbDureeExo is left unchanged.
                    dPFinExo.SelectedDate = DateTime.Now.AddMonths(12).AddDays(-1); ;
                }
                else
                {
                    // The duration is only written when the span is accepted.
                    tbDureeExo.Text = NbrMois(dPDebutExo.SelectedDate.Value, dPFinExo.SelectedDate.Value).ToString();
                }
            }
        }        


        #endregion

        #region Vriables de Cloture

        #endregion


        #region Fonction Autres
        /// <summary>
        /// Fonction qui cree un message a mettre a gauche d'une messagebox
        /// </summary>
        byte coels = 8;
        string strfill2 = "";
        /// <summary>
        /// With coels at 8 the loop runs for i = 1 to 7, so strfill2 ends up holding seven line
        /// breaks.
        /// </summary>
        void CreatemessageCol()
        {
            strfill2 = "";
            for (int i = 1; i < coels; i++)
            {
                strfill2 = strfill2 + Environment.NewLine;
            }
        }

        /// <summary>
        /// Fonction qui renvoi le nombre de mois entre 2 dates
        /// </summary>
        /// <param name="date1"></param>
        /// <param name="date2"></param>
        /// <returns></returns>
        int NbrMois(DateTime date1, DateTime date2)
        {
            // Counts months as 30-day blocks of the inclusive day span, using integer division.
            // For example, 1 Jan to 31 Dec of a common year is 364 days, plus 1 gives 365, and 365
            // / 30 = 12. A span needs at least 390 inclusive days to reach 13.
            TimeSpan t = date2.Subtract(date1);
            return (t.Days + 1) / 30;
        }
        #endregion

        #region Variables pour Affichage Bulletin


        #endregion

        #region Variables de remuneration

        /// <summary>
        /// Both the tax and contribution options for the seniority bonus depend on it being
        /// enabled.
        /// </summary>
        private void ckbisPrimeAnc_Checked(object sender, RoutedEventArgs e)
        {
            tbTauxMajoration.IsEnabled = true;
            ckbisImpPrime.IsEnabled = true;
            ckbisCtzPrime.IsEnabled = true;
        }
        private void ckbisPrimeAnc_Unchecked(object sender, RoutedEventArgs e)
        {
            tbTauxMajoration.IsEnabled = false;
            ckbisImpPrime.IsEnabled = false;
            ckbisCtzPrime.IsEnabled = false;
        }
        /// <summary>
        /// Each allowance checkbox switches the availability of its own tax and contribution pair.
        /// Unchecking disables the pair without changing their checked state.
        /// </summary>
        private void ckbisIndemLicen_Checked(object sender, RoutedEventArgs e)
        {          
            ckbisImpIdemL.IsEnabled = true;
            ckbisCtzIdemL.IsEnabled = true;
        }
        private void ckbisIndemLicen_Unchecked(object sender, RoutedEventArgs e)
        {           
            ckbisImpIdemL.IsEnabled = false;
            ckbisCtzIdemL.IsEnabled = false;
        }
        private void ckbisIndemTransp_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdemT.IsEnabled = true;
            ckbisCtzIdemT.IsEnabled = true;
        }
        private void ckbisIndemTransp_Unchecked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdemT.IsEnabled = false;
            ckbisCtzIdemT.IsEnabled = false;
        }
        private void ckbisIndemDTransp_Checked(object sender, RoutedEventArgs e)
        {
            
            ckbisImpIdemR.IsEnabled = true;
            ckbisCtzIdemR.IsEnabled = true;
        }
        private void ckbisIndemDTransp_Unchecked(object sender, RoutedEventArgs e)
        {           
            ckbisImpIdemR.IsEnabled = false;
            ckbisCtzIdemR.IsEnabled = false;
        }
        private void ckbisIndemTechn_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdemI.IsEnabled = true;
            ckbisCtzIdemI.IsEnabled = true;
        }
        private void ckbisIndemTechn_Unchecked(object sender, RoutedEventArgs e)
        {           
            ckbisImpIdemI.IsEnabled = false;
            ckbisCtzIdemI.IsEnabled = false;
        }
        private void ckbisIndemExpa_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdemE.IsEnabled = true;
            ckbisCtzIdemE.IsEnabled = true;
        }
        private void ckbisIndemExpa_Unchecked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdemE.IsEnabled = false;
            ckbisCtzIdemE.IsEnabled = false;
        }
        private void ckbisIndemDanger_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdemA.IsEnabled = true;
            ckbisCtzIdemA.IsEnabled = true;
        }
        private void ckbisIndemDanger_Unchecked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdemA.IsEnabled = false;
            ckbisCtzIdemA.IsEnabled = false;
        }
        private void ckbisIndemUSalissant_Checked(object sender, RoutedEventArgs e)
        {
            
            ckbisImpIdemU.IsEnabled = true;
            ckbisCtzIdemU.IsEnabled = true;
        }
        private void ckbisIndemUSalissant_Unchecked(object sender, RoutedEventArgs e)
        {
          
            ckbisImpIdemU.IsEnabled = false;
            ckbisCtzIdemU.IsEnabled = false;
        }
        private void ckbisIndemTypeSpecifi3_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdem3.IsEnabled = true;
            ckbisCtzIdem3.IsEnabled = true;
        }
        private void ckbisIndemTypeSpecifi3_Unchecked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdem3.IsEnabled = false;
            ckbisCtzIdem3.IsEnabled = false;
        }
        private void ckbisIndemTypeSpecifi4_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdem4.IsEnabled = true;
            ckbisCtzIdem4.IsEnabled = true;
        }
        private void ckbisIndemTypeSpecifi4_Unchecked(object sender, RoutedEventArgs e)
        {            
            ckbisImpIdem4.IsEnabled = false;
            ckbisCtzIdem4.IsEnabled = false;
        }
        private void ckbisAutreAvantageVariable1_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpAvan1.IsEnabled = true;
            ckbisCtzAvan1.IsEnabled = true;
        }
        private void ckbisAutreAvantageVariable1_Unchecked(object sender, RoutedEventArgs e)
        {            
            ckbisImpAvan1.IsEnabled = false;
            ckbisCtzAvan1.IsEnabled = false;
        }
        private void ckbisAutreAvantageVariable2_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpAvan2.IsEnabled = true;
            ckbisCtzAvan2.IsEnabled = true;
        }
        private void ckbisAutreAvantageVariable2_Unchecked(object sender, RoutedEventArgs e)
        {            
            ckbisImpAvan2.IsEnabled = false;
            ckbisCtzAvan2.IsEnabled = false;
        }
        private void ckbisAutreAvantageVariable3_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpAvan3.IsEnabled = true;
            ckbisCtzAvan3.IsEnabled = true;
        }
        private void ckbisAutreAvantageVariable3_Unchecked(object sender, RoutedEventArgs e)
        {           
            ckbisImpAvan3.IsEnabled = false;
            ckbisCtzAvan3.IsEnabled = false;
        }
        private void ckbisHeuresSup_Checked(object sender, RoutedEventArgs e)
        {            
            ckbisImpHeureSup.IsEnabled = true;
            ckbisCtzHeureSup.IsEnabled = true;
        }
        private void ckbisHeuresSup_Unchecked(object sender, RoutedEventArgs e)
        {           
            ckbisImpHeureSup.IsEnabled = false;
            ckbisCtzHeureSup.IsEnabled = false;
        }
        #endregion

        #region Variables de Imposition
        /// <summary>
        /// The twelve allowance boxes, numbered 0 to 11, are only editable while the category-based
        /// salary option is checked.
        /// </summary>
        private void ckbisSalCatg_Checked(object sender, RoutedEventArgs e)
        {
            tbAbatCharge0.IsEnabled = true;
            tbAbatCharge1.IsEnabled = true;
            tbAbatCharge2.IsEnabled = true;
            tbAbatCharge3.IsEnabled = true;
            tbAbatCharge4.IsEnabled = true;
            tbAbatCharge5.IsEnabled = true;
            tbAbatCharge6.IsEnabled = true;
            tbAbatCharge7.IsEnabled = true;
            tbAbatCharge8.IsEnabled = true;
            tbAbatCharge9.IsEnabled = true;
            tbAbatCharge10.IsEnabled = true;
            tbAbatCharge11.IsEnabled = true;
        }
        private void ckbisSalCatg_Unchecked(object sender, RoutedEventArgs e)
        {
            tbAbatCharge0.IsEnabled = false;
            tbAbatCharge1.IsEnabled = false;
            tbAbatCharge2.IsEnabled = false;
            tbAbatCharge3.IsEnabled = false;
            tbAbatCharge4.IsEnabled = false;
            tbAbatCharge5.IsEnabled = false;
            tbAbatCharge6.IsEnabled = false;
            tbAbatCharge7.IsEnabled = false;
            tbAbatCharge8.IsEnabled = false;
            tbAbatCharge9.IsEnabled = false;
            tbAbatCharge10.IsEnabled = false;
            tbAbatCharge11.IsEnabled = false;          
        }
        #endregion

        #region COMPTE BANCAIRE-----
                     
        /// <summary>
        /// Fills a row of structtbLivreDePaie by position. Its ten columns must keep the order set
        /// in AddNouvNumCompte.
        /// </summary>
        private DataRow GetNumCompteToDataRow()
        {
            DataRow rw = AddNouvNumCompte();
            //Code
            rw[0] = tbCodeN4.Text;
            //Designation
            rw[1] = tbNomSB.Text;
            //Code
            rw[2] = tbCompteSB.Text;
            //Code
            rw[3] = tbComptePrime.Text;
            //Designation
            rw[4] = tbCompteIndem.Text;
            //Code
            rw[5] = tbCompteHeure.Text;
            //Designation
            rw[6] = tbCompteAutreAvan.Text;
            //Code
            rw[7] = tbCompteAvance.Text;
            //Designation
            rw[8] = tbCompteSecu.Text;
            //Code
            rw[9] = tbCompteImpot.Text;
            return rw;
        }
       
        /// <summary>
        /// Blank template for the account-number row. All ten columns start as empty text.
        /// </summary>
        private DataRow AddNouvNumCompte()
        {
            
            DataRow rw;
            rw = structtbLivreDePaie.NewRow();
            //Code
            rw[0] = "";
            //Designation
            rw[1] = "";
            //Code
            rw[2] = "";
            //Code
            rw[3] = "";
            //Designation
            rw[4] = "";
            //Code
            rw[5] = "";
            //Designation
            rw[6] = "";
            //Code
            rw[7] = "";
            //Designation
            rw[8] = "";
            //Code
            rw[9] = "";

            return rw;
        }
       
        #endregion

        #region Variables de Affiche les Retenues sur les employeurs
     
        #endregion
        #region Variables d'impots
       
        #endregion
        #region Variables d'autres
    
        #endregion
        #region Privilege
  

        #endregion

        #region création de compte

        #endregion

        #region Variables de Cloture
        /// <summary>
        /// Checking assigns a fixed item code: 899 here, and 500 to 507 for the other
        /// end-of-contract items. Unchecking empties the code box so that no code stays attached to
        /// a disabled item.
        /// </summary>
        private void ckbisImpCongesNonPris_Checked(object sender, RoutedEventArgs e)
        {
            tbCodeCongesNonPris.IsEnabled = true;
            tbCodeCongesNonPris.Text = "899";
        }

        private void ckbisImpCongesNonPris_Unchecked(object sender, RoutedEventArgs e)
        {
            tbCodeCongesNonPris.IsEnabled = false;
            
            tbCodeCongesNonPris.Text = "";
        }

        private void ckbisImp0a5ans_Checked(object sender, RoutedEventArgs e)
        {
            tbCode0a5ans.IsEnabled = true;
            tbCode0a5ans.Text = "500";
        }

        private void ckbisImp0a5ans_Unchecked(object sender, RoutedEventArgs e)
        {
            tbCode0a5ans.IsEnabled = false;
            
            tbCode0a5ans.Text = "";
        }

        private void ckbisImp5a10ans_Checked(object sender, RoutedEventArgs e)
        {
            tbCode5a10ans.IsEnabled = true;
            tbCode5a10ans.Text = "501";
        }

        private void ckbisImp5a10ans_Unchecked(object sender, RoutedEventArgs e)
        {
            tbCode5a10ans.IsEnabled = false;
            
            tbCode5a10ans.Text = "";
        }

        private void ckbisImpSup10ans_Checked(object sender, RoutedEventArgs e)
        {
            tbCodeSup10ans.IsEnabled = true;
            tbCodeSup10ans.Text = "502";
        }

        private void ckbisImpSup10ans_Unchecked(object sender, RoutedEventArgs e)
        {
            tbCodeSup10ans.IsEnabled = false;
            
            tbCodeSup10ans.Text = "";
        }

        private void ckbisImpSpecialEco_Checked(object sender, RoutedEventArgs e)
        {
            tbCodeSpecialEco.IsEnabled = true;
            tbCodeSpecialEco.Text = "503";
        }

        private void ckbisImpSpecialEco_Unchecked(object sender, RoutedEventArgs e)
        {
            tbCodeSpecialEco.IsEnabled = false;
           
            tbCodeSpecialEco.Text = "";
        }

        private void ckbisImpPrimeDepart_Checked(object sender, RoutedEventArgs e)
        {
            tbCodePrimeDepart.IsEnabled = true;
            tbCodePrimeDepart.Text = "504";
        }

        private void ckbisImpPrimeDepart_Unchecked(object sender, RoutedEventArgs e)
        {
            tbCodePrimeDepart.IsEnabled = false;
            
            tbCodePrimeDepart.Text = "";
        }

        private void ckbisImpBonusDepart_Checked(object sender, RoutedEventArgs e)
        {
            tbCodeBonusDepart.IsEnabled = true;
            tbCodeBonusDepart.Text = "505";
        }

        private void ckbisImpBonusDepart_Unchecked(object sender, RoutedEventArgs e)
        {
            tbCodeBonusDepart.IsEnabled = false;
            tbCodeBonusDepart.Text = "";
        }

        private void ckbisImpAvNatDepart_Checked(object sender, RoutedEventArgs e)
        {
            tbCodeAvNatDepart.IsEnabled = true;
            tbCodeAvNatDepart.Text = "506";
        }

        private void ckbisImpAvNatDepart_Unchecked(object sender, RoutedEventArgs e)
        {
            tbCodeAvNatDepart.IsEnabled = false;
            tbCodeAvNatDepart.Text = "";
        }
        #endregion

        #region variables Divers
        /// <summary>
        /// The notice item also controls its default-duration box, which is disabled together with
        /// the code when unchecked.
        /// </summary>
        private void ckbisImpPreavis_Checked(object sender, RoutedEventArgs e)
        {
            tbDefautPreavis.IsEnabled = true;
            tbCodePreavis.IsEnabled = true;
            tbCodePreavis.Text = "507";
        }

        private void ckbisImpPreavis_Unchecked(object sender, RoutedEventArgs e)
        {
            tbDefautPreavis.IsEnabled = false;
            tbCodePreavis.IsEnabled = false;           
            tbCodePreavis.Text = "";
        }
        #endregion

              
                      
        #region Variables de Mail 
      
        #endregion



    }
}
