/*
 * Builds and drives a WPF window for editing payroll configuration: company identity, accounting
 * items, tax brackets, user privileges, payslip labels, medical costs, contract closure and mail
 * settings. InitializeComponent creates every control in code, one WrapPanel per tab, and most
 * inputs are bound through Lier to a column name, so values flow to and from whatever DataContext
 * the panels receive. Check-box handlers enable or disable dependent fields and, for closure
 * items, write fixed codes into read-only boxes. Separate helpers copy company data between
 * controls and DataRows made from structtbInfoSocie and structtbLivreDePaie, so those tables must
 * be set before any row is built. The end-of-year date handler checks the fiscal year's length and
 * derives its duration in months.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour ConfigParam.xaml
    /// </summary>
    public partial class ConfigParam : Window
    {
        #region Mise en page

        /// <summary>
        /// Root grid holding dkpContenu and, added after it in the same cell, the account-number
        /// overlay, which therefore draws on top once it is made visible.
        /// </summary>
        Grid grdPrincipal;
        /// <summary>
        /// The button bar is docked at the bottom and added first, so the tab control added last
        /// fills the remaining space.
        /// </summary>
        DockPanel dkpContenu;
        WrapPanel wpBoutons;

        /// <summary>
        /// tbContParam holds the seven main tabs; tbContFraisMedoc is nested in the medical-costs
        /// tab and holds the two medical data grids.
        /// </summary>
        TabControl tbContParam, tbContFraisMedoc;
        /// <summary>
        /// The privileges tab is the only main TabItem kept in a field; the other tabs are created
        /// inline and reached only through their panels.
        /// </summary>
        TabItem itPrivilege;
        /// <summary>
        /// One panel per tab, plus nested ones: wplistDeroulANC and wplistDeroulNEW sit inside
        /// wpParmaLog, wpCcout inside wpAutres, and wpNumCompte inside _blocNumCompte.
        /// </summary>
        WrapPanel wpInfoSociete, wpComptabilite, wpParmaLog, wplistDeroulANC, wplistDeroulNEW, wpPrivilege,
            wpAutres, wpCcout, wpFrais, wpCloture, wpNumCompte;
        /// <summary>
        /// White overlay holding the account-number editor; it starts collapsed and covers the tabs
        /// when shown because it is the grid's last child.
        /// </summary>
        Border _blocNumCompte;
        /// <summary>
        /// These images are not bound; GetInfoSocieteToDataRow and SetInfoSocieteToContro move
        /// their content through columns 39 and 40.
        /// </summary>
        Image imgLoaderLogo, imgLoaderSign;
        /// <summary>
        /// Bound to DebutExo and FinExo; losing focus on the end picker triggers the length check
        /// in dpFinExercice_LostFocus.
        /// </summary>
        System.Windows.Controls.DatePicker dPDebutExo, dPFinExo;
        System.Windows.Controls.DataGrid dgListeTypeRembours, dgListePrestataires, dgComptes;

        /// <summary>
        /// The four btDr buttons carry a Name and share one Click handler, btListDeroulant_Click;
        /// btNewOn, btSuivant and btPrecedent start disabled.
        /// </summary>
        Button btLoaderLogo, btLoaderSign, btUnSign, btAjoutImdemnite, btAjoutRetenue, btAjoutCompte,
            btDrFonction, btDrDepartmn, btDrStatut, btDrCategori, tbShowPass, btEnregister, btNewOn,
            btSuivant, btPrecedent, btQuitF, btValiderCompte, ButSelectSign, ButSelectCNSS;

        /// <summary>
        /// None of these password boxes goes through Lier, so nothing typed into them reaches the
        /// bound row by binding; tbPass, a TextBox, is the bound password field.
        /// </summary>
        PasswordBox tbPasseWord, tbPassConfirm, pbPassSender, tbConfimPassSender;

        /// <summary>
        /// cbDataSort is filled by its GotFocus handler before its SelectedIndex is bound to
        /// autParam; tbQuelBulletin and tbQuelEtat are not bound, and tbQuelEtat has a fixed list
        /// of four entries.
        /// </summary>
        ComboBox cbRaisonSociale, cbPays, cbJourToWork, cbDataSort, cbTypeList, cbPrivilege, tbQuelBulletin, tbQuelEtat;

        /// <summary>
        /// Three kinds of boxes are mixed here: bound Imposable, Cotisable and option flags;
        /// unbound "Actif" boxes that start checked and toggle their item's flags; and unbound
        /// "Utilisé" boxes for the four approval roles.
        /// </summary>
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
            ckbisRefBrut, ckbisDetayRubrq, ckbisNormSal,
            ckbisPrimeAnc1, ckbisIndemL, ckbisIndemT, ckbisIndemR, ckbisIndemI, ckbisIndemE, ckbisIndemA, ckbisIndemU,
            ckbisIndem3, ckbisIndem4, ckbisAvan1, ckbisAvan2, ckbisAvan3, ckbisHeureSup,
            ckbisCotiz1, ckbisCotiz2, ckbisCotiz3, ckbisCotiz4, ckbisAvantage3;

        /// <summary>
        /// Company identity fields, each bound to its own column except tbSignataire, which is
        /// unbound and has a TextChanged handler.
        /// </summary>
        TextBox tbNomSociete, tbAdresse, tbBP, tbVille, tbPays, tbTel1, tbTel2, tbFax, tbGSM, tbEmail, tbSite,
            tbRCCM, tbNif, tbSecu, tbCompteBank, tbCompteBank2, tbCompteBank3, tbCompteBank4, tbTextVirement,
            tbPreparePar, tbStPreparePar, tbSignPreparePar, tbRevuPar, tbStRevuPar, tbSignRevuPar,
            tbAprouvPar2, tbStAprouvPar2, tbSignAprouvPar2, tbAprouvPar1, tbStAprouvPar1, tbSignAprouvPar1,
            tbSignataire, tbLogoPays, tblogoDGI, tbLogoCNSS, tbCheminLogo;

        /// <summary>
        /// Accounting fields for pay items, contributions, taxes and ledger accounts;
        /// tbTauxMajoration starts disabled and is enabled only while ckbisPrimeAnc is checked.
        /// </summary>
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

        /// <summary>
        /// The thirty bracket boxes (start, end and rate for brackets 1 to 10) are not bound; the
        /// twelve AbatCharge boxes are bound but disabled until ckbisSalCatg is checked.
        /// </summary>
        TextBox tbDT1, tbFT1, tbTT1, tbDT2, tbFT2, tbTT2, tbDT3, tbFT3, tbTT3, tbDT4, tbFT4, tbTT4,
            tbDT5, tbFT5, tbTT5, tbDT6, tbFT6, tbTT6, tbDT7, tbFT7, tbTT7, tbDT8, tbFT8, tbTT8,
            tbDT9, tbFT9, tbTT9, tbDT10, tbFT10, tbTT10,
            tbAbatCharge0, tbAbatCharge1, tbAbatCharge2, tbAbatCharge3, tbAbatCharge4, tbAbatCharge5,
            tbAbatCharge6, tbAbatCharge7, tbAbatCharge8, tbAbatCharge9, tbAbatCharge10, tbAbatCharge11,
            tbDecimal, tbRetraite, tbNomListAb, tbNomListCp;

        TextBox tbLogin, tbNomUtilisateur, tbPrenom, tbPass, tbTypeData;

        /// <summary>
        /// Payslip display labels, all bound to Aff columns except tbConvention, which is created
        /// without a binding.
        /// </summary>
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

        /// <summary>
        /// The closure code boxes are read-only and unbound; the Imposable check handlers fill and
        /// clear them.
        /// </summary>
        TextBox tbCode, tbCodeN4, tbCodeCongesNonPris, tbCode0a5ans, tbCode5a10ans, tbCodeSup10ans, tbCodeSpecialEco,
            tbCodePrimeDepart, tbCodeBonusDepart, tbCodeAvNatDepart, tbCodePreavis;

        /// <summary>
        /// The label fields only receive fixed captions, or none, when created; nothing in this
        /// file reads them back.
        /// </summary>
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
        /// Appends the element to the panel and returns it with its own type, so a call can feed
        /// straight into Lier; the order of calls decides the order in which a WrapPanel lays the
        /// controls out.
        /// </summary>
        private static T Ajouter<T>(Panel parent, T element) where T : UIElement
        {
            parent.Children.Add(element);
            return element;
        }

        /// <summary>
        /// Lie le controle a la colonne de la ligne courante du DataContext de son panneau
        /// (texte, case a cocher, texte de liste ou date).
        /// </summary>
        private static T Lier<T>(T element, string colonne) where T : Control
        {
            // Picks the property to bind from the runtime type: CheckBox binds IsChecked, ComboBox
            // binds its editable Text, DatePicker binds SelectedDate, and any other control falls
            // back to TextBox.TextProperty.
            DependencyProperty dp = element is CheckBox ? CheckBox.IsCheckedProperty : element is ComboBox ? ComboBox.TextProperty
                : element is System.Windows.Controls.DatePicker ? System.Windows.Controls.DatePicker.SelectedDateProperty : TextBox.TextProperty;
            // The string overload binds to the named path on the inherited DataContext, so the
            // control stays empty until an ancestor gets one; WPF binds all four chosen properties
            // two-way by default, so edits are written back to that column.
            element.SetBinding(dp, colonne);
            return element;
        }

        /// <summary>
        /// Construit les controles de la fenetre et branche leurs evenements
        /// </summary>
        private void InitializeComponent()
        {
            Panel p;
            Title = "Paramètres de configuration";
            Width = 1000; Height = 700;
            Resources.Add(typeof(TextBox), new Style(typeof(TextBox)) { Setters = { new Setter(MinWidthProperty, 120.0) } });
            Resources.Add(typeof(PasswordBox), new Style(typeof(PasswordBox)) { Setters = { new Setter(MinWidthProperty, 120.0) } });
            Resources.Add(typeof(ComboBox), new Style(typeof(ComboBox)) { Setters = { new Setter(MinWidthProperty, 120.0) } });
            Unloaded += Window_Unloaded;

            tbContParam = new TabControl();
            tbContParam.SelectionChanged += tbContParam_SelectionChanged;

            //Raison sociale
            wpInfoSociete = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Header = "Raison sociale", Content = new ScrollViewer { Content = wpInfoSociete } });
            p = wpInfoSociete;
            lbNom = Ajouter(p, new Label { Content = "Nom de la société :" });
            tbNomSociete = Lier(Ajouter(p, new TextBox()), "NomSociete");
            lbraisonsocial = Ajouter(p, new Label { Content = "Raison sociale :" });
            cbRaisonSociale = Lier(Ajouter(p, new ComboBox { IsEditable = true }), "RaisonSocial");
            cbRaisonSociale.GotFocus += cbRaisonSociale_GotFocus;
            btLoaderLogo = Ajouter(p, new Button { Content = "Logo" });
            btLoaderLogo.Click += btLoaderLogo_Click;
            imgLoaderLogo = Ajouter(p, new Image());
            lbAdresse = Ajouter(p, new Label { Content = "Adresse :" });
            tbAdresse = Lier(Ajouter(p, new TextBox()), "AdresseSociete");
            lbBoite = Ajouter(p, new Label { Content = "Boîte postale :" });
            tbBP = Lier(Ajouter(p, new TextBox()), "BPSociete");
            lbVille = Ajouter(p, new Label { Content = "Ville :" });
            tbVille = Lier(Ajouter(p, new TextBox()), "VilleSociete");
            lbPays = Ajouter(p, new Label { Content = "Pays :" });
            tbPays = Lier(Ajouter(p, new TextBox()), "PaysSociete");
            label1 = Ajouter(p, new Label { Content = "Téléphone 1 :" });
            tbTel1 = Lier(Ajouter(p, new TextBox()), "Tel1Societe");
            label4 = Ajouter(p, new Label { Content = "Téléphone 2 :" });
            tbTel2 = Lier(Ajouter(p, new TextBox()), "Tel2Societe");
            label6 = Ajouter(p, new Label { Content = "Fax :" });
            tbFax = Lier(Ajouter(p, new TextBox()), "FaxSociete");
            label7 = Ajouter(p, new Label { Content = "GSM :" });
            tbGSM = Lier(Ajouter(p, new TextBox()), "GSMSociete");
            label8 = Ajouter(p, new Label { Content = "Email :" });
            tbEmail = Lier(Ajouter(p, new TextBox()), "EmailSociete");
            label9 = Ajouter(p, new Label { Content = "Site web :" });
            tbSite = Lier(Ajouter(p, new TextBox()), "SiteWebSociete");
            label10 = Ajouter(p, new Label { Content = "RCCM :" });
            tbRCCM = Lier(Ajouter(p, new TextBox()), "RegistreComSociete");
            label11 = Ajouter(p, new Label { Content = "NIF :" });
            tbNif = Lier(Ajouter(p, new TextBox()), "NifSociete");
            label13 = Ajouter(p, new Label { Content = "N° sécurité sociale :" });
            tbSecu = Lier(Ajouter(p, new TextBox()), "SecuSociete");
            label12 = Ajouter(p, new Label { Content = "Compte bancaire 1 :" });
            tbCompteBank = Lier(Ajouter(p, new TextBox()), "CompteBankSociete");
            label12B2 = Ajouter(p, new Label { Content = "Compte bancaire 2 :" });
            tbCompteBank2 = Lier(Ajouter(p, new TextBox()), "CompteBank2");
            label10B3 = Ajouter(p, new Label { Content = "Compte bancaire 3 :" });
            tbCompteBank3 = Lier(Ajouter(p, new TextBox()), "CompteBank3");
            label11B4 = Ajouter(p, new Label { Content = "Compte bancaire 4 :" });
            tbCompteBank4 = Lier(Ajouter(p, new TextBox()), "CompteBank4");
            label12x = Ajouter(p, new Label { Content = "Texte de virement :" });
            tbTextVirement = Lier(Ajouter(p, new TextBox()), "TextVirement");
            label10Pre1 = Ajouter(p, new Label { Content = "Préparé par :" });
            tbPreparePar = Lier(Ajouter(p, new TextBox()), "PreparePar");
            label11Pre2 = Ajouter(p, new Label { Content = "Titre :" });
            tbStPreparePar = Lier(Ajouter(p, new TextBox()), "StPreparePar");
            tbSignPreparePar = Lier(Ajouter(p, new TextBox()), "SignPreparePar");
            tbSignPreparePar.TextChanged += tbSignPreparePar_TextChanged;
            ckbisverifUsed = Ajouter(p, new CheckBox { Content = "Utilisé", IsChecked = true });
            ckbisverifUsed.Checked += ckbisverifUsed_Checked;
            ckbisverifUsed.Unchecked += ckbisverifUsed_Unchecked;
            label10Revu1 = Ajouter(p, new Label { Content = "Revu par :" });
            tbRevuPar = Lier(Ajouter(p, new TextBox()), "RevuPar");
            label11Revu2 = Ajouter(p, new Label { Content = "Titre :" });
            tbStRevuPar = Lier(Ajouter(p, new TextBox()), "StRevuPar");
            tbSignRevuPar = Lier(Ajouter(p, new TextBox()), "SignRevuPar");
            tbSignRevuPar.TextChanged += tbSignRevuPar_TextChanged;
            ckbisRHUsed = Ajouter(p, new CheckBox { Content = "Utilisé", IsChecked = true });
            ckbisRHUsed.Checked += ckbisRHUsed_Checked;
            ckbisRHUsed.Unchecked += ckbisRHUsed_Unchecked;
            label10App3 = Ajouter(p, new Label { Content = "Approuvé par (2) :" });
            tbAprouvPar2 = Lier(Ajouter(p, new TextBox()), "AprouvPar2");
            label11App4 = Ajouter(p, new Label { Content = "Titre :" });
            tbStAprouvPar2 = Lier(Ajouter(p, new TextBox()), "StAprouvPar2");
            tbSignAprouvPar2 = Lier(Ajouter(p, new TextBox()), "SignAprouvPar2");
            tbSignAprouvPar2.TextChanged += tbSignAprouvPar2_TextChanged;
            ckbisFinanceUsed = Ajouter(p, new CheckBox { Content = "Utilisé", IsChecked = true });
            ckbisFinanceUsed.Checked += ckbisFinanceUsed_Checked;
            ckbisFinanceUsed.Unchecked += ckbisFinanceUsed_Unchecked;
            label10App1 = Ajouter(p, new Label { Content = "Approuvé par (1) :" });
            tbAprouvPar1 = Lier(Ajouter(p, new TextBox()), "AprouvPar1");
            label11App2 = Ajouter(p, new Label { Content = "Titre :" });
            tbStAprouvPar1 = Lier(Ajouter(p, new TextBox()), "StAprouvPar1");
            tbSignAprouvPar1 = Lier(Ajouter(p, new TextBox()), "SignAprouvPar1");
            tbSignAprouvPar1.TextChanged += tbSignAprouvPar1_TextChanged;
            ckbisAprovUsed = Ajouter(p, new CheckBox { Content = "Utilisé", IsChecked = true });
            ckbisAprovUsed.Checked += ckbisAprovUsed_Checked;
            ckbisAprovUsed.Unchecked += ckbisAprovUsed_Unchecked;
            label10sign = Ajouter(p, new Label { Content = "Signataire :" });
            tbSignataire = Ajouter(p, new TextBox());
            tbSignataire.TextChanged += tbSignataire_TextChanged;
            ckbisDRHsign = Ajouter(p, new CheckBox { Content = "Signataire DRH" });
            ckbisDRHsign.Checked += ckbisDRHsign_Checked;
            ckbisDRHsign.Unchecked += ckbisDRHsign_Unchecked;
            btLoaderSign = Ajouter(p, new Button { Content = "Signature" });
            btLoaderSign.Click += btLoaderSign_Click;
            imgLoaderSign = Ajouter(p, new Image());
            label10haut = Ajouter(p, new Label { Content = "Logos (pays, DGI, CNSS) et chemin du logo :" });
            tbLogoPays = Lier(Ajouter(p, new TextBox()), "LogoPays");
            btUnSign = Ajouter(p, new Button { Content = "Annuler la signature" });
            btUnSign.Click += btUnSign_Click;
            tblogoDGI = Lier(Ajouter(p, new TextBox()), "logoDGI");
            ButSelectSign = Ajouter(p, new Button { Content = "Logo DGI" });
            ButSelectSign.Click += ButSelectSign_Click;
            tbLogoCNSS = Lier(Ajouter(p, new TextBox()), "LogoCNSS");
            ButSelectCNSS = Ajouter(p, new Button { Content = "Logo CNSS" });
            ButSelectCNSS.Click += ButSelectCNSS_Click;
            tbCheminLogo = Lier(Ajouter(p, new TextBox()), "LogoSociete");

            //Comptabilite
            wpComptabilite = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Header = "Comptabilité", Content = new ScrollViewer { Content = wpComptabilite } });
            p = wpComptabilite;
            label2 = Ajouter(p, new Label { Content = "Exercice :" });
            tbExercice = Lier(Ajouter(p, new TextBox()), "Exercice");
            tbExercice.LostFocus += tbExercice_LostFocus;
            tbExercice.GotFocus += tbExercice_GotFocus;
            lbDuree = Ajouter(p, new Label { Content = "Durée (mois) :" });
            tbDureeExo = Lier(Ajouter(p, new TextBox()), "DureeExo");
            lbDurxee = Ajouter(p, new Label { Content = "Pays :" });
            cbPays = Lier(Ajouter(p, new ComboBox { IsEditable = true }), "Pays");
            cbPays.GotFocus += cbPays_GotFocus;
            cbPays.LostFocus += cbPays_LostFocus;
            label14 = Ajouter(p, new Label { Content = "Début d'exercice :" });
            dPDebutExo = Lier(Ajouter(p, new System.Windows.Controls.DatePicker()), "DebutExo");
            label15 = Ajouter(p, new Label { Content = "Fin d'exercice :" });
            dPFinExo = Lier(Ajouter(p, new System.Windows.Controls.DatePicker()), "FinExo");
            dPFinExo.LostFocus += dpFinExercice_LostFocus;
            label15XS = Ajouter(p, new Label { Content = "Jour de paie :" });
            tbDatePaie = Lier(Ajouter(p, new TextBox()), "Autre3");
            label22 = Ajouter(p, new Label { Content = "Salaire de base :" });
            tbNomSB = Lier(Ajouter(p, new TextBox()), "NomSB");
            labxel24 = Ajouter(p, new Label { Content = "Prime d'ancienneté :" });
            ckbisPrimeAnc = Lier(Ajouter(p, new CheckBox()), "isPrimeAnc");
            ckbisPrimeAnc.Checked += ckbisPrimeAnc_Checked;
            ckbisPrimeAnc.Unchecked += ckbisPrimeAnc_Unchecked;
            label2x1 = Ajouter(p, new Label { Content = "Taux de majoration :" });
            tbTauxMajoration = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "TauxMajoration");
            label23 = Ajouter(p, new Label { Content = "Prime :" });
            ckbisPrimeAnc1 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisPrimeAnc1.Checked += ckbisPrimeAnc1_Checked;
            ckbisPrimeAnc1.Unchecked += ckbisPrimeAnc1_Unchecked;
            tbNomPrime = Lier(Ajouter(p, new TextBox()), "NomPrime");
            label24 = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpPrime = Lier(Ajouter(p, new CheckBox { Content = "Imposable", IsEnabled = false }), "isImpPrime");
            ckbisCtzPrime = Lier(Ajouter(p, new CheckBox { Content = "Cotisable", IsEnabled = false }), "isCtzPrime");
            label25 = Ajouter(p, new Label { Content = "Indemnité de logement :" });
            ckbisIndemL = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisIndemL.Checked += ckbisIndemL_Checked;
            ckbisIndemL.Checked += ckbisIndemL_Checked1;
            ckbisIndemL.Unchecked += ckbisCtzIdemL_Unchecked1;
            tbNomIndemL = Lier(Ajouter(p, new TextBox()), "NomIndemL");
            label26 = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpIdemL = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpIdemL");
            ckbisCtzIdemL = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzIdemL");
            label25x = Ajouter(p, new Label { Content = "Indemnité de transport :" });
            ckbisIndemT = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisIndemT.Checked += ckbisIndemT_Checked;
            ckbisIndemT.Checked += ckbisIndemT_Checked1;
            ckbisIndemT.Unchecked += ckbisCtzIdemT_Unchecked1;
            tbNomIndemT = Lier(Ajouter(p, new TextBox()), "NomIndemT");
            label26x = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpIdemT = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpIdemT");
            ckbisCtzIdemT = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzIdemT");
            label25y = Ajouter(p, new Label { Content = "Indemnité de déplacement :" });
            ckbisIndemR = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisIndemR.Checked += ckbisIndemR_Checked;
            ckbisIndemR.Checked += ckbisIndemR_Checked1;
            ckbisIndemR.Unchecked += ckbisCtzIdemR_Unchecked1;
            tbNomIndemR = Lier(Ajouter(p, new TextBox()), "NomIndemR");
            label26y = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpIdemR = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpIdemR");
            ckbisCtzIdemR = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzIdemR");
            label25z = Ajouter(p, new Label { Content = "Indemnité de technicité :" });
            ckbisIndemI = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisIndemI.Checked += ckbisIndemI_Checked;
            ckbisIndemI.Checked += ckbisIndemI_Checked1;
            ckbisIndemI.Unchecked += ckbisCtzIdemI_Unchecked1;
            tbNomIndemI = Lier(Ajouter(p, new TextBox()), "NomIndemI");
            label26z = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpIdemI = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpIdemI");
            ckbisCtzIdemI = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzIdemI");
            label25t = Ajouter(p, new Label { Content = "Indemnité d'expatriation :" });
            ckbisIndemE = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisIndemE.Checked += ckbisIndemE_Checked;
            ckbisIndemE.Checked += ckbisIndemE_Checked1;
            ckbisIndemE.Unchecked += ckbisCtzIdemE_Unchecked1;
            tbNomIndemE = Lier(Ajouter(p, new TextBox()), "NomIndemE");
            label26t = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpIdemE = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpIdemE");
            ckbisCtzIdemE = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzIdemE");
            label25s = Ajouter(p, new Label { Content = "Indemnité de danger :" });
            ckbisIndemA = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisIndemA.Checked += ckbisIndemA_Checked;
            ckbisIndemA.Checked += ckbisIndemA_Checked1;
            ckbisIndemA.Unchecked += ckbisCtzIdemA_Unchecked1;
            tbNomIndemA = Lier(Ajouter(p, new TextBox()), "NomIndemA");
            label26s = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpIdemA = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpIdemA");
            ckbisCtzIdemA = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzIdemA");
            label25q = Ajouter(p, new Label { Content = "Indemnité de salissure :" });
            ckbisIndemU = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisIndemU.Checked += ckbisIndemU_Checked;
            ckbisIndemU.Checked += ckbisIndemU_Checked1;
            ckbisIndemU.Unchecked += ckbisCtzIdemU_Unchecked1;
            tbNomIndemU = Lier(Ajouter(p, new TextBox()), "NomIndemU");
            label26q = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpIdemU = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpIdemU");
            ckbisCtzIdemU = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzIdemU");
            label25qv = Ajouter(p, new Label { Content = "Autre indemnité 3 :" });
            ckbisIndem3 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisIndem3.Checked += ckbisIndemTypeSpecifi3_Checked;
            ckbisIndem3.Checked += ckbisIndem3_Checked1;
            ckbisIndem3.Unchecked += ckbisCtzIdem3_Unchecked1;
            tbNomIndem3 = Lier(Ajouter(p, new TextBox()), "NomIndem3");
            label26qv = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpIdem3 = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpIdem3");
            ckbisCtzIdem3 = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzIdem3");
            label25qs = Ajouter(p, new Label { Content = "Autre indemnité 4 :" });
            ckbisIndem4 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisIndem4.Checked += ckbisIndemTypeSpecifi4_Checked;
            ckbisIndem4.Checked += ckbisIndem4_Checked1;
            ckbisIndem4.Unchecked += ckbisCtzIdem4_Unchecked1;
            tbNomIndem4 = Lier(Ajouter(p, new TextBox()), "NomIndem4");
            label26qs = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpIdem4 = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpIdem4");
            ckbisCtzIdem4 = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzIdem4");
            labelAvantageVariables = Ajouter(p, new Label { Content = "Avantages variables" });
            label29 = Ajouter(p, new Label { Content = "Autre avantage 1 :" });
            ckbisAvan1 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisAvan1.Checked += ckbisAvan1_Checked;
            ckbisAvan1.Checked += ckbisAvantage4_Checked;
            ckbisAvan1.Unchecked += ckbisCtzAvantage4_Unchecked;
            tbNomAutreAvan1 = Lier(Ajouter(p, new TextBox()), "NomAutreAvan1");
            labxel26q = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpAvan1 = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpAvan1");
            ckbisCtzAvan1 = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzAvan1");
            label30y = Ajouter(p, new Label { Content = "Autre avantage 2 :" });
            ckbisAvan2 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisAvan2.Checked += ckbisAvan2_Checked;
            ckbisAvan2.Checked += ckbisAvantage5_Checked;
            ckbisAvan2.Unchecked += ckbisCtzAvantage5_Unchecked;
            tbNomAutreAvan2 = Lier(Ajouter(p, new TextBox()), "NomAutreAvan2");
            labtel26q = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpAvan2 = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpAvan2");
            ckbisCtzAvan2 = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzAvan2");
            label30z = Ajouter(p, new Label { Content = "Autre avantage 3 :" });
            ckbisAvan3 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisAvan3.Checked += ckbisIndem6_Checked1;
            ckbisAvan3.Unchecked += ckbisCtzIdem6_Unchecked1;
            tbNomAutreAvan3 = Lier(Ajouter(p, new TextBox()), "NomAutreAvan3");
            labtel26z = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpAvan3 = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpAvan3");
            ckbisCtzAvan3 = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzAvan3");
            labelVid = Ajouter(p, new Label());
            btAjoutImdemnite = Ajouter(p, new Button { Content = "Autres indemnités" });
            btAjoutImdemnite.Click += btAjoutImdemnite_Click;
            labeltrait01 = Ajouter(p, new Label());
            label25h = Ajouter(p, new Label { Content = "Heures supplémentaires 1 :" });
            ckbisHeureSup = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisHeureSup.Checked += ckbisHeureSup_Checked;
            ckbisHeureSup.Unchecked += ckbisCtzHeureSup_Unchecked;
            tbNomHeureSup1 = Lier(Ajouter(p, new TextBox()), "NomHeureSup1");
            label26h = Ajouter(p, new Label { Content = "Soumis à :" });
            ckbisImpHeureSup = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpHeureSup");
            ckbisCtzHeureSup = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzHeureSup");
            label28 = Ajouter(p, new Label { Content = "Autres heures supplémentaires" });
            label29x = Ajouter(p, new Label { Content = "Heures supplémentaires 2 :" });
            tbNomHeureSup2 = Lier(Ajouter(p, new TextBox()), "NomHeureSup2");
            label30x = Ajouter(p, new Label { Content = "Heures supplémentaires 3 :" });
            tbNomHeureSup3 = Lier(Ajouter(p, new TextBox()), "NomHeureSup3");
            label29y = Ajouter(p, new Label { Content = "Heures supplémentaires 4 :" });
            tbNomHeureSup4 = Lier(Ajouter(p, new TextBox()), "NomHeureSup4");
            labeltrait02 = Ajouter(p, new Label());
            label30 = Ajouter(p, new Label { Content = "Avance :" });
            tbNomAvance = Lier(Ajouter(p, new TextBox()), "NomAvance");
            label30xy = Ajouter(p, new Label { Content = "Autre retenue 1 :" });
            tbNomAutreRetenu1 = Lier(Ajouter(p, new TextBox()), "NomAutreRetenu1");
            labelx30 = Ajouter(p, new Label { Content = "Autre retenue 2 :" });
            tbNomAutreRetenu2 = Lier(Ajouter(p, new TextBox()), "NomAutreRetenu2");
            labels30 = Ajouter(p, new Label { Content = "Autre retenue 3 :" });
            tbNomAutreRetenu3 = Lier(Ajouter(p, new TextBox()), "NomAutreRetenu3");
            labelVidXw = Ajouter(p, new Label());
            btAjoutRetenue = Ajouter(p, new Button { Content = "Autres retenues" });
            btAjoutRetenue.Click += btAjoutRetenue_Click;
            labeltrait03 = Ajouter(p, new Label());
            label31 = Ajouter(p, new Label { Content = "Cotisation 1 :" });
            ckbisCotiz1 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisCotiz1.Checked += ckbisCotiz1_Checked;
            ckbisCotiz1.Unchecked += ckbisCotiz1_Unchecked;
            tbNomCotiz = Lier(Ajouter(p, new TextBox()), "NomCotiz");
            label35 = Ajouter(p, new Label { Content = "Taux salarial :" });
            tbTauxCotizSal = Lier(Ajouter(p, new TextBox()), "TauxCotizSal");
            label36 = Ajouter(p, new Label { Content = "Taux patronal :" });
            tbTauxCotizPat = Lier(Ajouter(p, new TextBox()), "TauxCotizPat");
            label36cv = Ajouter(p, new Label { Content = "Montant plafond :" });
            tbMonantCotizMax = Lier(Ajouter(p, new TextBox()), "MonantCotizMax");
            ckbisIndiceCtz1 = Lier(Ajouter(p, new CheckBox { Content = "Indice" }), "isIndiceCtz1");
            ckbisCotiz1Deduc = Lier(Ajouter(p, new CheckBox { Content = "Déductible" }), "isCotiz1Deduc");
            label31x = Ajouter(p, new Label { Content = "Cotisation 2 :" });
            ckbisCotiz2 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisCotiz2.Checked += ckbisCotiz2_Checked;
            ckbisCotiz2.Unchecked += ckbisCotiz2_Unchecked;
            tbNomCotiz2 = Lier(Ajouter(p, new TextBox()), "NomCotiz2");
            label35x = Ajouter(p, new Label { Content = "Taux salarial :" });
            tbTauxCotizSal2 = Lier(Ajouter(p, new TextBox()), "TauxCotizSal2");
            label36x = Ajouter(p, new Label { Content = "Taux patronal :" });
            tbTauxCotizPat2 = Lier(Ajouter(p, new TextBox()), "TauxCotizPat2");
            label36xcv = Ajouter(p, new Label { Content = "Montant plafond :" });
            tbMonantCotizMax2 = Lier(Ajouter(p, new TextBox()), "MonantCotizMax2");
            ckbisIndiceCtz2 = Lier(Ajouter(p, new CheckBox { Content = "Indice" }), "isIndiceCtz2");
            ckbisCotiz2Deduc = Lier(Ajouter(p, new CheckBox { Content = "Déductible" }), "isCotiz2Deduc");
            label3y1 = Ajouter(p, new Label { Content = "Cotisation 3 :" });
            ckbisCotiz3 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisCotiz3.Checked += ckbisCotiz3_Checked;
            ckbisCotiz3.Unchecked += ckbisCotiz3_Unchecked;
            tbNomCotiz3 = Lier(Ajouter(p, new TextBox()), "NomCotiz3");
            label35y = Ajouter(p, new Label { Content = "Taux salarial :" });
            tbTauxCotizSal3 = Lier(Ajouter(p, new TextBox()), "TauxCotizSal3");
            label36y = Ajouter(p, new Label { Content = "Taux patronal :" });
            tbTauxCotizPat3 = Lier(Ajouter(p, new TextBox()), "TauxCotizPat3");
            label36ycv = Ajouter(p, new Label { Content = "Montant plafond :" });
            tbMonantCotizMax3 = Lier(Ajouter(p, new TextBox()), "MonantCotizMax3");
            ckbisIndiceCtz3 = Lier(Ajouter(p, new CheckBox { Content = "Indice" }), "isIndiceCtz3");
            ckbisCotiz3Deduc = Lier(Ajouter(p, new CheckBox { Content = "Déductible" }), "isCotiz3Deduc");
            label3z1 = Ajouter(p, new Label { Content = "Cotisation 4 :" });
            ckbisCotiz4 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisCotiz4.Checked += ckbisCotiz4_Checked;
            ckbisCotiz4.Unchecked += ckbisCotiz4_Unchecked;
            tbNomCotiz4 = Lier(Ajouter(p, new TextBox()), "NomCotiz4");
            label35z = Ajouter(p, new Label { Content = "Taux salarial :" });
            tbTauxCotizSal4 = Lier(Ajouter(p, new TextBox()), "TauxCotizSal4");
            label36z = Ajouter(p, new Label { Content = "Taux patronal :" });
            tbTauxCotizPat4 = Lier(Ajouter(p, new TextBox()), "TauxCotizPat4");
            label36zcv = Ajouter(p, new Label { Content = "Montant plafond :" });
            tbMonantCotizMax4 = Lier(Ajouter(p, new TextBox()), "MonantCotizMax4");
            ckbisIndiceCtz4 = Lier(Ajouter(p, new CheckBox { Content = "Indice" }), "isIndiceCtz4");
            ckbisCotiz4Deduc = Lier(Ajouter(p, new CheckBox { Content = "Déductible" }), "isCotiz4Deduc");
            labeltrait04 = Ajouter(p, new Label());
            label32 = Ajouter(p, new Label { Content = "Impôt 1 :" });
            tbNomImpo = Lier(Ajouter(p, new TextBox()), "NomImpo");
            lbChargeProf = Ajouter(p, new Label { Content = "Charge professionnelle :" });
            tbChargeProf = Lier(Ajouter(p, new TextBox()), "ChargeProf");
            lbExpat = Ajouter(p, new Label { Content = "Taux Expat. :" });
            tbAbatExpat = Lier(Ajouter(p, new TextBox()), "AbatExpat");
            label32X = Ajouter(p, new Label { Content = "Impôt 2 :" });
            tbNomImpo2 = Lier(Ajouter(p, new TextBox()), "NomImpo2");
            label323X = Ajouter(p, new Label { Content = "Impôt 3 :" });
            tbNomImpo3 = Lier(Ajouter(p, new TextBox()), "NomImpo3");
            labeltrait05 = Ajouter(p, new Label());
            label19 = Ajouter(p, new Label { Content = "Compte salaire de base :" });
            tbCompteSB = Lier(Ajouter(p, new TextBox()), "CompteSB");
            label20 = Ajouter(p, new Label { Content = "Compte prime :" });
            tbComptePrime = Lier(Ajouter(p, new TextBox()), "ComptePrime");
            label3 = Ajouter(p, new Label { Content = "Compte indemnités :" });
            tbCompteIndem = Lier(Ajouter(p, new TextBox()), "CompteIndem");
            label5 = Ajouter(p, new Label { Content = "Compte heures supplémentaires :" });
            tbCompteHeure = Lier(Ajouter(p, new TextBox()), "CompteHeure");
            label16 = Ajouter(p, new Label { Content = "Compte autres avantages :" });
            tbCompteAutreAvan = Lier(Ajouter(p, new TextBox()), "CompteAutreAvan");
            label17 = Ajouter(p, new Label { Content = "Compte avance :" });
            tbCompteAvance = Lier(Ajouter(p, new TextBox()), "CompteAvance");
            label18 = Ajouter(p, new Label { Content = "Compte sécurité sociale :" });
            tbCompteSecu = Lier(Ajouter(p, new TextBox()), "CompteSecu");
            label21 = Ajouter(p, new Label { Content = "Compte impôt :" });
            tbCompteImpot = Lier(Ajouter(p, new TextBox()), "CompteImpot");
            labelVidxr = Ajouter(p, new Label());
            btAjoutCompte = Ajouter(p, new Button { Content = "Comptes" });
            btAjoutCompte.Click += btAjoutCompte_Click;

            //Parametres de calcul
            wpParmaLog = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Header = "Paramètres de calcul", Content = new ScrollViewer { Content = wpParmaLog } });
            p = wpParmaLog;
            lbTitre = Ajouter(p, new Label { Content = "Les taux progressifs des impôts par tranche" });
            lbNomxd = Ajouter(p, new Label { Content = "Tranche 1 : de" });
            tbDT1 = Ajouter(p, new TextBox());
            label37 = Ajouter(p, new Label { Content = "à" });
            tbFT1 = Ajouter(p, new TextBox());
            label38 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT1 = Ajouter(p, new TextBox());
            label57 = Ajouter(p, new Label { Content = "Tranche 2 : de" });
            tbDT2 = Ajouter(p, new TextBox());
            label59 = Ajouter(p, new Label { Content = "à" });
            tbFT2 = Ajouter(p, new TextBox());
            label60 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT2 = Ajouter(p, new TextBox());
            label61 = Ajouter(p, new Label { Content = "Tranche 3 : de" });
            tbDT3 = Ajouter(p, new TextBox());
            label62 = Ajouter(p, new Label { Content = "à" });
            tbFT3 = Ajouter(p, new TextBox());
            label63 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT3 = Ajouter(p, new TextBox());
            label64 = Ajouter(p, new Label { Content = "Tranche 4 : de" });
            tbDT4 = Ajouter(p, new TextBox());
            label65 = Ajouter(p, new Label { Content = "à" });
            tbFT4 = Ajouter(p, new TextBox());
            label66 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT4 = Ajouter(p, new TextBox());
            label67 = Ajouter(p, new Label { Content = "Tranche 5 : de" });
            tbDT5 = Ajouter(p, new TextBox());
            label68 = Ajouter(p, new Label { Content = "à" });
            tbFT5 = Ajouter(p, new TextBox());
            label69 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT5 = Ajouter(p, new TextBox());
            label70 = Ajouter(p, new Label { Content = "Tranche 6 : de" });
            tbDT6 = Ajouter(p, new TextBox());
            label71 = Ajouter(p, new Label { Content = "à" });
            tbFT6 = Ajouter(p, new TextBox());
            label72 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT6 = Ajouter(p, new TextBox());
            label73 = Ajouter(p, new Label { Content = "Tranche 7 : de" });
            tbDT7 = Ajouter(p, new TextBox());
            label74 = Ajouter(p, new Label { Content = "à" });
            tbFT7 = Ajouter(p, new TextBox());
            label75 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT7 = Ajouter(p, new TextBox());
            label76 = Ajouter(p, new Label { Content = "Tranche 8 : de" });
            tbDT8 = Ajouter(p, new TextBox());
            label77 = Ajouter(p, new Label { Content = "à" });
            tbFT8 = Ajouter(p, new TextBox());
            label78 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT8 = Ajouter(p, new TextBox());
            label79 = Ajouter(p, new Label { Content = "Tranche 9 : de" });
            tbDT9 = Ajouter(p, new TextBox());
            label80 = Ajouter(p, new Label { Content = "à" });
            tbFT9 = Ajouter(p, new TextBox());
            label81 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT9 = Ajouter(p, new TextBox());
            label82 = Ajouter(p, new Label { Content = "Tranche 10 : de" });
            tbDT10 = Ajouter(p, new TextBox());
            label83 = Ajouter(p, new Label { Content = "à" });
            tbFT10 = Ajouter(p, new TextBox());
            label84 = Ajouter(p, new Label { Content = "taux (%) :" });
            tbTT10 = Ajouter(p, new TextBox());
            lbMRO = Ajouter(p, new Label { Content = "Abattement pour charges 0 :" });
            tbAbatCharge0 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge0");
            label40 = Ajouter(p, new Label { Content = "1 :" });
            tbAbatCharge1 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge1");
            label41 = Ajouter(p, new Label { Content = "2 :" });
            tbAbatCharge2 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge2");
            label42 = Ajouter(p, new Label { Content = "3 :" });
            tbAbatCharge3 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge3");
            label43 = Ajouter(p, new Label { Content = "4 :" });
            tbAbatCharge4 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge4");
            label44 = Ajouter(p, new Label { Content = "5 :" });
            tbAbatCharge5 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge5");
            label45 = Ajouter(p, new Label { Content = "6 :" });
            tbAbatCharge6 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge6");
            label46 = Ajouter(p, new Label { Content = "7 :" });
            tbAbatCharge7 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge7");
            label47 = Ajouter(p, new Label { Content = "8 :" });
            tbAbatCharge8 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge8");
            label48 = Ajouter(p, new Label { Content = "9 :" });
            tbAbatCharge9 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge9");
            label49 = Ajouter(p, new Label { Content = "10 :" });
            tbAbatCharge10 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge10");
            label50 = Ajouter(p, new Label { Content = "11 :" });
            tbAbatCharge11 = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "AbatCharge11");
            labelycfd8 = Ajouter(p, new Label { Content = "Options :" });
            ckbisImprAuto = Lier(Ajouter(p, new CheckBox { Content = "Impression automatique" }), "isImprAuto");
            ckbisSalCatg = Lier(Ajouter(p, new CheckBox { Content = "Salaire par catégorie" }), "isSalCatg");
            ckbisSalCatg.Checked += ckbisSalCatg_Checked;
            ckbisSalCatg.Unchecked += ckbisSalCatg_Unchecked;
            lbDecimal = Ajouter(p, new Label { Content = "Décimales :" });
            tbDecimal = Lier(Ajouter(p, new TextBox()), "PDecimal");
            lbRetraite = Ajouter(p, new Label { Content = "Âge de la retraite :" });
            tbRetraite = Lier(Ajouter(p, new TextBox()), "AnneeRetraite");
            ckbisProrata = Lier(Ajouter(p, new CheckBox { Content = "Prorata" }), "isProrata");
            ckbisAbsOnNet = Lier(Ajouter(p, new CheckBox { Content = "Absences sur le net" }), "isAbsOnNet");
            lbDureeLegal = Ajouter(p, new Label { Content = "Durée légale de travail :" });
            cbJourToWork = Lier(Ajouter(p, new ComboBox { IsEditable = true }), "JourToWork");
            cbJourToWork.GotFocus += cbJourToWork_GotFocus;
            ckbaffichData = Lier(Ajouter(p, new CheckBox { Content = "Afficher les données" }), "affichData");
            lbTrie = Ajouter(p, new Label { Content = "Tri des données :" });
            cbDataSort = Ajouter(p, new ComboBox());
            cbDataSort.GotFocus += cbDataSort_GotFocus;
            cbDataSort_GotFocus(cbDataSort, null);
            cbDataSort.SetBinding(ComboBox.SelectedIndexProperty, "autParam");
            lbListe = Ajouter(p, new Label { Content = "Listes déroulantes" });

            wplistDeroulANC = Ajouter(wpParmaLog, new WrapPanel());
            p = wplistDeroulANC;
            labelx83 = Ajouter(p, new Label { Content = "Libellé abrégé :" });
            tbNomListAb = Ajouter(p, new TextBox());
            lbvid0 = Ajouter(p, new Label());
            labelx8 = Ajouter(p, new Label { Content = "Libellé complet :" });
            tbNomListCp = Ajouter(p, new TextBox());
            labely8 = Ajouter(p, new Label { Content = "Type de liste :" });
            cbTypeList = Ajouter(p, new ComboBox());
            cbTypeList.GotFocus += cbTypeList_GotFocus;

            wplistDeroulNEW = Ajouter(wpParmaLog, new WrapPanel());
            p = wplistDeroulNEW;
            labelycf8 = Ajouter(p, new Label { Content = "Gérer la liste :" });
            btDrFonction = Ajouter(p, new Button { Name = "btDrFonction", Content = "Fonction" });
            btDrFonction.Click += btListDeroulant_Click;
            btDrDepartmn = Ajouter(p, new Button { Name = "btDrDepartmn", Content = "Département ou service" });
            btDrDepartmn.Click += btListDeroulant_Click;
            btDrStatut = Ajouter(p, new Button { Name = "btDrStatut", Content = "Statut" });
            btDrStatut.Click += btListDeroulant_Click;
            btDrCategori = Ajouter(p, new Button { Name = "btDrCategori", Content = "Catégorie" });
            btDrCategori.Click += btListDeroulant_Click;

            //Privilege
            wpPrivilege = new WrapPanel();
            itPrivilege = new TabItem { Header = "Privilèges", Content = new ScrollViewer { Content = wpPrivilege } };
            tbContParam.Items.Add(itPrivilege);
            p = wpPrivilege;
            labepl5 = Ajouter(p, new Label { Content = "Login :" });
            tbLogin = Lier(Ajouter(p, new TextBox()), "LoginEmploye");
            labelp43 = Ajouter(p, new Label { Content = "Nom :" });
            tbNomUtilisateur = Lier(Ajouter(p, new TextBox()), "NomEmploye");
            labelp44 = Ajouter(p, new Label { Content = "Prénom :" });
            tbPrenom = Lier(Ajouter(p, new TextBox()), "PrenomEmploye");
            labelp45 = Ajouter(p, new Label { Content = "Mot de passe :" });
            tbPass = Lier(Ajouter(p, new TextBox { Foreground = Brushes.White }), "PassEmploye");
            tbPasseWord = Ajouter(p, new PasswordBox());
            labelp46 = Ajouter(p, new Label { Content = "Confirmation :" });
            tbPassConfirm = Ajouter(p, new PasswordBox());
            tbPassConfirm.PreviewKeyUp += Passer_PreviewKeyUp;
            tbPassConfirm.LostFocus += tbPassConfirm_LostFocus;
            tbShowPass = Ajouter(p, new Button { Content = "Afficher" });
            tbShowPass.LostFocus += tbShowPass_LostFocus;
            tbShowPass.Click += tbShowPass_Click;
            lbtraitN1 = Ajouter(p, new Label());
            labelp48 = Ajouter(p, new Label { Content = "Configuration :" });
            ckbConf = Lier(Ajouter(p, new CheckBox()), "AcesConf");
            labelp49 = Ajouter(p, new Label { Content = "Privilèges :" });
            ckbPrivi = Lier(Ajouter(p, new CheckBox()), "AcesPriv");
            labelp50 = Ajouter(p, new Label { Content = "Gestion de la paie :" });
            ckbGesPaie = Lier(Ajouter(p, new CheckBox()), "AcesGesP");
            label51 = Ajouter(p, new Label { Content = "Traitement des salaires :" });
            ckbTraitS = Lier(Ajouter(p, new CheckBox()), "AcesTraitS");
            label52 = Ajouter(p, new Label { Content = "Contrats :" });
            ckbContrat = Lier(Ajouter(p, new CheckBox()), "AcesContrat");
            label53 = Ajouter(p, new Label { Content = "CV :" });
            ckbCV = Lier(Ajouter(p, new CheckBox()), "AcesCV");
            label54 = Ajouter(p, new Label { Content = "Suivi :" });
            ckbSuivi = Lier(Ajouter(p, new CheckBox()), "AcesSuivi");
            label55 = Ajouter(p, new Label { Content = "Salaires :" });
            ckbSalaire = Lier(Ajouter(p, new CheckBox()), "AcesSalaire");
            label56 = Ajouter(p, new Label { Content = "Avantages :" });
            ckbAvantage = Lier(Ajouter(p, new CheckBox()), "AcesAvantage");
            label58 = Ajouter(p, new Label { Content = "Avances :" });
            ckbAvance = Lier(Ajouter(p, new CheckBox()), "AcesAvance");
            labeltrait0 = Ajouter(p, new Label());
            labelAjout = Ajouter(p, new Label { Content = "Ajout du personnel :" });
            ckbAjout = Lier(Ajouter(p, new CheckBox()), "AcesAjoutP");
            labelModif = Ajouter(p, new Label { Content = "Modification du personnel :" });
            ckbModif = Lier(Ajouter(p, new CheckBox()), "AcesModifP");
            labelToast = Ajouter(p, new Label { Content = "Alertes :" });
            ckbToast = Lier(Ajouter(p, new CheckBox()), "AcesCA");
            labeltrait = Ajouter(p, new Label());
            labelfrais1 = Ajouter(p, new Label { Content = "Frais médicaux (écriture) :" });
            ckbFraisEcri = Lier(Ajouter(p, new CheckBox()), "AcesFraisEcri");
            labelfrais2 = Ajouter(p, new Label { Content = "Frais médicaux (lecture) :" });
            ckbFraisLect = Lier(Ajouter(p, new CheckBox()), "AcesFraisLect");
            lbtraitN2 = Ajouter(p, new Label());
            labelp47 = Ajouter(p, new Label { Content = "Filtre des données :" });
            cbPrivilege = Lier(Ajouter(p, new ComboBox { IsEditable = true }), "PrivilegeEmploye");
            cbPrivilege.GotFocus += cbPrivilege_GotFocus;
            cbPrivilege.LostFocus += cbPrivilege_LostFocus;
            tbTypeData = Lier(Ajouter(p, new TextBox()), "Sticker2");
            lbtraitN3 = Ajouter(p, new Label());

            //Affichage bulletin
            wpAutres = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Header = "Affichage bulletin", Content = new ScrollViewer { Content = wpAutres } });
            p = wpAutres;
            lbNomenTitre = Ajouter(p, new Label { Content = "Libellés du bulletin" });
            lbSecu = Ajouter(p, new Label { Content = "N° sécurité sociale :" });
            tbAffSecu = Lier(Ajouter(p, new TextBox()), "AffSecu");
            label23y = Ajouter(p, new Label { Content = "Prime :" });
            tbAffPrime = Lier(Ajouter(p, new TextBox()), "AffPrime");
            label25tx = Ajouter(p, new Label { Content = "Indemnité de logement :" });
            tbAffIndemL = Lier(Ajouter(p, new TextBox()), "AffIndemL");
            label25xx = Ajouter(p, new Label { Content = "Indemnité de transport :" });
            tbAffIndemT = Lier(Ajouter(p, new TextBox()), "AffIndemT");
            label25xy = Ajouter(p, new Label { Content = "Indemnité de déplacement :" });
            tbAffIndemR = Lier(Ajouter(p, new TextBox()), "AffIndemR");
            label25xz = Ajouter(p, new Label { Content = "Indemnité de technicité :" });
            tbAffIndemI = Lier(Ajouter(p, new TextBox()), "AffIndemI");
            label25xt = Ajouter(p, new Label { Content = "Indemnité d'expatriation :" });
            tbAffIndemE = Lier(Ajouter(p, new TextBox()), "AffIndemE");
            label25xs = Ajouter(p, new Label { Content = "Indemnité de danger :" });
            tbAffIndemA = Lier(Ajouter(p, new TextBox()), "AffIndemA");
            label25xq = Ajouter(p, new Label { Content = "Indemnité de salissure :" });
            tbAffIndemU = Lier(Ajouter(p, new TextBox()), "AffIndemU");
            label25xfq = Ajouter(p, new Label { Content = "Autre indemnité 3 :" });
            tbAffIndem3 = Lier(Ajouter(p, new TextBox()), "AffIndem3");
            label25xfs = Ajouter(p, new Label { Content = "Autre indemnité 4 :" });
            tbAffIndem4 = Lier(Ajouter(p, new TextBox()), "AffIndem4");
            label2x9 = Ajouter(p, new Label { Content = "Autre avantage 1 :" });
            tbAffAutreAvan1 = Lier(Ajouter(p, new TextBox()), "AffAutreAvan1");
            label3x0y = Ajouter(p, new Label { Content = "Autre avantage 2 :" });
            tbAffAutreAvan2 = Lier(Ajouter(p, new TextBox()), "AffAutreAvan2");
            label3x0d = Ajouter(p, new Label { Content = "Autre avantage 3 :" });
            ckbisAvantage3 = Ajouter(p, new CheckBox { Content = "Actif", IsChecked = true });
            ckbisAvantage3.Checked += ckbisAvantage3_Checked;
            ckbisAvantage3.Unchecked += ckbisCtzAvantage3_Unchecked;
            tbAffAutreAvan3 = Lier(Ajouter(p, new TextBox()), "AffAutreAvan3");
            label25xh = Ajouter(p, new Label { Content = "Heures supplémentaires 1 :" });
            tbAffHeureSup1 = Lier(Ajouter(p, new TextBox()), "AffHeureSup1");
            label2x9x = Ajouter(p, new Label { Content = "Heures supplémentaires 2 :" });
            tbAffHeureSup2 = Lier(Ajouter(p, new TextBox()), "AffHeureSup2");
            label30xx = Ajouter(p, new Label { Content = "Heures supplémentaires 3 :" });
            tbAffHeureSup3 = Lier(Ajouter(p, new TextBox()), "AffHeureSup3");
            label29xy = Ajouter(p, new Label { Content = "Heures supplémentaires 4 :" });
            tbAffHeureSup4 = Lier(Ajouter(p, new TextBox()), "AffHeureSup4");
            labelxx30 = Ajouter(p, new Label { Content = "Avance :" });
            tbAffAvance = Lier(Ajouter(p, new TextBox()), "AffAvance");
            labeltx30X = Ajouter(p, new Label { Content = "Assurance :" });
            tbAffAssurance = Lier(Ajouter(p, new TextBox()), "AffAssurance");
            label3x0xy = Ajouter(p, new Label { Content = "Autre retenue 1 :" });
            tbAffAutreRetenu1 = Lier(Ajouter(p, new TextBox()), "AffAutreRetenu1");
            labeltx30 = Ajouter(p, new Label { Content = "Autre retenue 2 :" });
            tbAffAutreRetenu2 = Lier(Ajouter(p, new TextBox()), "AffAutreRetenu2");
            labeltx30x = Ajouter(p, new Label { Content = "Autre retenue 3 :" });
            tbAffAutreRetenu3 = Lier(Ajouter(p, new TextBox()), "AffAutreRetenu3");
            labeltx30xq = Ajouter(p, new Label { Content = "Autre retenue 4 :" });
            tbAffAutreRetenu4 = Lier(Ajouter(p, new TextBox()), "AffAutreRetenu4");
            lb00 = Ajouter(p, new Label { Content = "Cotisation 1 employé :" });
            tbAffCRetenuEmpP1 = Lier(Ajouter(p, new TextBox()), "AffCRetenuEmpP1");
            lb01 = Ajouter(p, new Label { Content = "Taux cotisation 1 employé :" });
            tbAffCTauxEmpP1 = Lier(Ajouter(p, new TextBox()), "AffCTauxEmpP1");
            lb02 = Ajouter(p, new Label { Content = "Cotisation 2 employé :" });
            tbAffCRetenuEmpP2 = Lier(Ajouter(p, new TextBox()), "AffCRetenuEmpP2");
            lb03 = Ajouter(p, new Label { Content = "Taux cotisation 2 employé :" });
            tbAffCTauxEmpP2 = Lier(Ajouter(p, new TextBox()), "AffCTauxEmpP2");
            lb032 = Ajouter(p, new Label { Content = "Cotisation 3 employé :" });
            tbAffCRetenuEmpP3 = Lier(Ajouter(p, new TextBox()), "AffCRetenuEmpP3");
            lb033 = Ajouter(p, new Label { Content = "Taux cotisation 3 employé :" });
            tbAffCTauxEmpP3 = Lier(Ajouter(p, new TextBox()), "AffCTauxEmpP3");
            lb032x = Ajouter(p, new Label { Content = "Cotisation 4 employé :" });
            tbAffCRetenuEmpP4 = Lier(Ajouter(p, new TextBox()), "AffCRetenuEmpP4");
            lb033x = Ajouter(p, new Label { Content = "Taux cotisation 4 employé :" });
            tbAffCTauxEmpP4 = Lier(Ajouter(p, new TextBox()), "AffCTauxEmpP4");
            lb04 = Ajouter(p, new Label { Content = "Cotisation 1 patronale :" });
            tbAffCRetenuPatP1 = Lier(Ajouter(p, new TextBox()), "AffCRetenuPatP1");
            lb05 = Ajouter(p, new Label { Content = "Taux cotisation 1 patronale :" });
            tbAffCTauxPatP1 = Lier(Ajouter(p, new TextBox()), "AffCTauxPatP1");
            lb06 = Ajouter(p, new Label { Content = "Cotisation 2 patronale :" });
            tbAffCRetenuPatP2 = Lier(Ajouter(p, new TextBox()), "AffCRetenuPatP2");
            lb07 = Ajouter(p, new Label { Content = "Taux cotisation 2 patronale :" });
            tbAffCTauxPatP2 = Lier(Ajouter(p, new TextBox()), "AffCTauxPatP2");
            lb036 = Ajouter(p, new Label { Content = "Cotisation 3 patronale :" });
            tbAffCRetenuPatP3 = Lier(Ajouter(p, new TextBox()), "AffCRetenuPatP3");
            lb037 = Ajouter(p, new Label { Content = "Taux cotisation 3 patronale :" });
            tbAffCTauxPatP3 = Lier(Ajouter(p, new TextBox()), "AffCTauxPatP3");
            lb036x = Ajouter(p, new Label { Content = "Cotisation 4 patronale :" });
            tbAffCRetenuPatP4 = Lier(Ajouter(p, new TextBox()), "AffCRetenuPatP4");
            lb037x = Ajouter(p, new Label { Content = "Taux cotisation 4 patronale :" });
            tbAffCTauxPatP4 = Lier(Ajouter(p, new TextBox()), "AffCTauxPatP4");
            lb08 = Ajouter(p, new Label { Content = "Impôt 1 :" });
            tbAffITSRetenuEmpP1 = Lier(Ajouter(p, new TextBox()), "AffITSRetenuEmpP1");
            lb09 = Ajouter(p, new Label { Content = "Taux impôt 1 :" });
            tbAffITSTauxP1 = Lier(Ajouter(p, new TextBox()), "AffITSTauxP1");
            lb10 = Ajouter(p, new Label { Content = "Impôt 2 :" });
            tbAffITSRetenuEmpP2 = Lier(Ajouter(p, new TextBox()), "AffITSRetenuEmpP2");
            lb11 = Ajouter(p, new Label { Content = "Taux impôt 2 :" });
            tbAffITSTauxP2 = Lier(Ajouter(p, new TextBox()), "AffITSTauxP2");
            lb10igr = Ajouter(p, new Label { Content = "Impôt 3 :" });
            tbAffITSRetenuEmpP3 = Lier(Ajouter(p, new TextBox()), "AffITSRetenuEmpP3");
            lb11igr = Ajouter(p, new Label { Content = "Taux impôt 3 :" });
            tbAffITSTauxP3 = Lier(Ajouter(p, new TextBox()), "AffITSTauxP3");
            tbConvention = Ajouter(p, new TextBox());

            //Centres de cout
            wpCcout = Ajouter(wpAutres, new WrapPanel());
            p = wpCcout;
            lbccx1 = Ajouter(p, new Label { Content = "Centres de coût" });
            lbcc1 = Ajouter(p, new Label { Content = "Projet :" });
            tbProjet = Lier(Ajouter(p, new TextBox()), "Projet");
            lbcc2 = Ajouter(p, new Label { Content = "Pourcentage :" });
            tbPourcentage = Lier(Ajouter(p, new TextBox()), "Pourcentage");
            lbc01 = Ajouter(p, new Label { Content = "Code 0 :" });
            tbCode0 = Lier(Ajouter(p, new TextBox()), "Code0");
            lbc02 = Ajouter(p, new Label { Content = "Code 1 :" });
            tbCode1 = Lier(Ajouter(p, new TextBox()), "Code1");
            lbc03 = Ajouter(p, new Label { Content = "Code 2 :" });
            tbCode2 = Lier(Ajouter(p, new TextBox()), "Code2");
            lbc04 = Ajouter(p, new Label { Content = "Code 3 :" });
            tbCode3 = Lier(Ajouter(p, new TextBox()), "Code3");
            lbc05 = Ajouter(p, new Label { Content = "Code 4 :" });
            tbCode4 = Lier(Ajouter(p, new TextBox()), "Code4");
            lbc06 = Ajouter(p, new Label { Content = "Code 5 :" });
            tbCode5 = Lier(Ajouter(p, new TextBox()), "Code5");
            lbc07 = Ajouter(p, new Label { Content = "Code 6 :" });
            tbCode6 = Lier(Ajouter(p, new TextBox()), "Code6");
            lbc08 = Ajouter(p, new Label { Content = "Code 7 :" });
            tbCode7 = Lier(Ajouter(p, new TextBox()), "Code7");
            lbc09 = Ajouter(p, new Label { Content = "Code 8 :" });
            tbCode8 = Lier(Ajouter(p, new TextBox()), "Code8");
            lbc10 = Ajouter(p, new Label { Content = "Code 9 :" });
            tbCode9 = Lier(Ajouter(p, new TextBox()), "Code9");

            //Frais medicaux
            wpFrais = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Header = "Frais médicaux", Content = new ScrollViewer { Content = wpFrais } });
            p = wpFrais;
            lbLibelleAnnee = Ajouter(p, new Label { Content = "Année :" });
            tbCodeAnnee = Lier(Ajouter(p, new TextBox()), "AnneeSuivi");
            lbBudgetAnnee = Ajouter(p, new Label { Content = "Budget annuel :" });
            tbBudgetAnnee = Lier(Ajouter(p, new TextBox()), "BudgetAnnee");
            lbProvisionIndAnneeP = Ajouter(p, new Label { Content = "Provision annuelle :" });
            tbProvisionIndAnneeP = Lier(Ajouter(p, new TextBox()), "ProvisionIndAnneeP");
            tbProvisionIndAnneeP.LostFocus += tbProvisionIndAnneeP_LostFocus;
            lbProvisionIndAnneeM = Ajouter(p, new Label { Content = "Provision mensuelle :" });
            tbProvisionIndAnneeM = Lier(Ajouter(p, new TextBox()), "ProvisionIndAnneeM");
            labelbenef = Ajouter(p, new Label { Content = "Bénéfice réel :" });
            ckbisBenefReel = Lier(Ajouter(p, new CheckBox()), "isBenefReel");
            tbContFraisMedoc = Ajouter(p, new TabControl());
            tbContFraisMedoc.SelectionChanged += tbContFraisMedoc_SelectionChanged;
            dgListeTypeRembours = new System.Windows.Controls.DataGrid();
            tbContFraisMedoc.Items.Add(new TabItem { Header = "Type de remboursement", Content = dgListeTypeRembours });
            dgListePrestataires = new System.Windows.Controls.DataGrid();
            tbContFraisMedoc.Items.Add(new TabItem { Header = "Prestataire", Content = dgListePrestataires });

            //Cloture et mail
            wpCloture = new WrapPanel();
            tbContParam.Items.Add(new TabItem { Header = "Clôture et mail", Content = new ScrollViewer { Content = wpCloture } });
            p = wpCloture;
            lbClot1 = Ajouter(p, new Label { Content = "Clôture de contrat" });
            lbClot2 = Ajouter(p, new Label { Content = "Préavis :" });
            tbNomPreavis = Lier(Ajouter(p, new TextBox()), "NomPreavis");
            lbClot3 = Ajouter(p, new Label { Content = "Durée par défaut :" });
            tbDefautPreavis = Lier(Ajouter(p, new TextBox { IsEnabled = false }), "DefautPreavis");
            ckbisImpPreavis = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpPreavis");
            ckbisCtzPreavis = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzPreavis");
            tbCodePreavis = Ajouter(p, new TextBox { IsEnabled = false });
            ckbisImpPreavis.Checked += ckbisImpPreavis_Checked;
            ckbisImpPreavis.Unchecked += ckbisImpPreavis_Unchecked;
            lbClot4 = Ajouter(p, new Label { Content = "Congés non pris :" });
            tbNomCongesNonPris = Lier(Ajouter(p, new TextBox()), "NomCongesNonPris");
            lbClot5 = Ajouter(p, new Label { Content = "Maximum de jours de congé :" });
            tbMaxJrsCong = Lier(Ajouter(p, new TextBox()), "MaxJrsCong");
            ckbisImpCongesNonPris = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpCongesNonPris");
            ckbisCtzCongesNonPris = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzCongesNonPris");
            tbCodeCongesNonPris = Ajouter(p, new TextBox { IsEnabled = false });
            ckbisImpCongesNonPris.Checked += ckbisImpCongesNonPris_Checked;
            ckbisImpCongesNonPris.Unchecked += ckbisImpCongesNonPris_Unchecked;
            lbClot6 = Ajouter(p, new Label { Content = "Indemnité de 0 à 5 ans :" });
            tbNom0a5ans = Lier(Ajouter(p, new TextBox()), "Nom0a5ans");
            lbClot7 = Ajouter(p, new Label { Content = "Taux :" });
            tbTaux0a5ans = Lier(Ajouter(p, new TextBox()), "Taux0a5ans");
            ckbisImp0a5ans = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImp0a5ans");
            ckbisCtz0a5ans = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtz0a5ans");
            tbCode0a5ans = Ajouter(p, new TextBox { IsEnabled = false });
            ckbisImp0a5ans.Checked += ckbisImp0a5ans_Checked;
            ckbisImp0a5ans.Unchecked += ckbisImp0a5ans_Unchecked;
            lbClot8 = Ajouter(p, new Label { Content = "Indemnité de 5 à 10 ans :" });
            tbNom5a10ans = Lier(Ajouter(p, new TextBox()), "Nom5a10ans");
            lbClot9 = Ajouter(p, new Label { Content = "Taux :" });
            tbTaux5a10ans = Lier(Ajouter(p, new TextBox()), "Taux5a10ans");
            ckbisImp5a10ans = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImp5a10ans");
            ckbisCtz5a10ans = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtz5a10ans");
            tbCode5a10ans = Ajouter(p, new TextBox { IsEnabled = false });
            ckbisImp5a10ans.Checked += ckbisImp5a10ans_Checked;
            ckbisImp5a10ans.Unchecked += ckbisImp5a10ans_Unchecked;
            lbClo10 = Ajouter(p, new Label { Content = "Indemnité de plus de 10 ans :" });
            tbNomSup10ans = Lier(Ajouter(p, new TextBox()), "NomSup10ans");
            lbClo11 = Ajouter(p, new Label { Content = "Taux :" });
            tbTauxSup10ans = Lier(Ajouter(p, new TextBox()), "TauxSup10ans");
            ckbisImpSup10ans = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpSup10ans");
            ckbisCtzSup10ans = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzSup10ans");
            tbCodeSup10ans = Ajouter(p, new TextBox { IsEnabled = false });
            ckbisImpSup10ans.Checked += ckbisImpSup10ans_Checked;
            ckbisImpSup10ans.Unchecked += ckbisImpSup10ans_Unchecked;
            lbClo12 = Ajouter(p, new Label { Content = "Indemnité spéciale économique :" });
            tbNomSpecialEco = Lier(Ajouter(p, new TextBox()), "NomSpecialEco");
            lbClo13 = Ajouter(p, new Label { Content = "Taux :" });
            tbTauxSpecialEco = Lier(Ajouter(p, new TextBox()), "TauxSpecialEco");
            ckbisImpSpecialEco = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpSpecialEco");
            ckbisCtzSpecialEco = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzSpecialEco");
            tbCodeSpecialEco = Ajouter(p, new TextBox { IsEnabled = false });
            ckbisImpSpecialEco.Checked += ckbisImpSpecialEco_Checked;
            ckbisImpSpecialEco.Unchecked += ckbisImpSpecialEco_Unchecked;
            lbClo14 = Ajouter(p, new Label { Content = "Prime de départ :" });
            tbNomPrimeDepart = Lier(Ajouter(p, new TextBox()), "NomPrimeDepart");
            lbClo15 = Ajouter(p, new Label { Content = "Maximum :" });
            tbMaxPrimeDepart = Lier(Ajouter(p, new TextBox()), "MaxPrimeDepart");
            ckbisImpPrimeDepart = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpPrimeDepart");
            ckbisCtzPrimeDepart = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzPrimeDepart");
            tbCodePrimeDepart = Ajouter(p, new TextBox { IsEnabled = false });
            ckbisImpPrimeDepart.Checked += ckbisImpPrimeDepart_Checked;
            ckbisImpPrimeDepart.Unchecked += ckbisImpPrimeDepart_Unchecked;
            lbClo18 = Ajouter(p, new Label { Content = "Avantage en nature de départ :" });
            tbNomAvNatDepart = Lier(Ajouter(p, new TextBox()), "NomAvNatDepart");
            lbClo19 = Ajouter(p, new Label { Content = "Maximum :" });
            tbMaxAvNatDepart = Lier(Ajouter(p, new TextBox()), "MaxAvNatDepart");
            ckbisImpAvNatDepart = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpAvNatDepart");
            ckbisCtzAvNatDepart = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzAvNatDepart");
            tbCodeAvNatDepart = Ajouter(p, new TextBox { IsEnabled = false });
            ckbisImpAvNatDepart.Checked += ckbisImpAvNatDepart_Checked;
            ckbisImpAvNatDepart.Unchecked += ckbisImpAvNatDepart_Unchecked;
            lbClo16 = Ajouter(p, new Label { Content = "Bonus de départ :" });
            tbNomBonusDepart = Lier(Ajouter(p, new TextBox()), "NomBonusDepart");
            lbClo17 = Ajouter(p, new Label { Content = "Maximum :" });
            tbMaxBonusDepart = Lier(Ajouter(p, new TextBox()), "MaxBonusDepart");
            ckbisImpBonusDepart = Lier(Ajouter(p, new CheckBox { Content = "Imposable" }), "isImpBonusDepart");
            ckbisCtzBonusDepart = Lier(Ajouter(p, new CheckBox { Content = "Cotisable" }), "isCtzBonusDepart");
            tbCodeBonusDepart = Ajouter(p, new TextBox { IsEnabled = false });
            ckbisImpBonusDepart.Checked += ckbisImpBonusDepart_Checked;
            ckbisImpBonusDepart.Unchecked += ckbisImpBonusDepart_Unchecked;
            lbClo20 = Ajouter(p, new Label { Content = "Plafond d'exonération du licenciement :" });
            tbplafondExonLicen = Ajouter(p, new TextBox());
            lbClo20x = Ajouter(p, new Label { Content = "Jours de congé par mois :" });
            tbJrCongMois = Ajouter(p, new TextBox());
            ckbisRefBrut = Lier(Ajouter(p, new CheckBox { Content = "Référence au brut" }), "isRefBrut");
            ckbisDetayRubrq = Lier(Ajouter(p, new CheckBox { Content = "Détailler les rubriques par centre de coût" }), "isDetayRubrq");
            lbClo20y = Ajouter(p, new Label { Content = "Bulletin :" });
            tbQuelBulletin = Ajouter(p, new ComboBox { IsEditable = true });
            lbClo20z = Ajouter(p, new Label { Content = "État :" });
            tbQuelEtat = Ajouter(p, new ComboBox { IsEditable = true, ItemsSource = new[] { "Standard", "SAM", "WVMRT", "WORLD" } });
            ckbisNormSal = Ajouter(p, new CheckBox { Content = "Salaire normal" });
            lbMail1 = Ajouter(p, new Label { Content = "Mail" });
            lbMail2 = Ajouter(p, new Label { Content = "Serveur SMTP :" });
            tbSvrSMTP = Lier(Ajouter(p, new TextBox()), "SvrSMTP");
            lbMail3 = Ajouter(p, new Label { Content = "Port SMTP :" });
            tbPortSMTP = Lier(Ajouter(p, new TextBox()), "PortSMTP");
            lbMail5 = Ajouter(p, new Label { Content = "Adresse de l'expéditeur :" });
            tbMailSender = Lier(Ajouter(p, new TextBox()), "MailSender");
            lbMail6 = Ajouter(p, new Label { Content = "Nom de l'expéditeur :" });
            tbNomSender = Lier(Ajouter(p, new TextBox()), "NomSender");
            lbMail7 = Ajouter(p, new Label { Content = "Mot de passe :" });
            pbPassSender = Ajouter(p, new PasswordBox());
            tbPassSender = Lier(Ajouter(p, new TextBox()), "PassSender");
            lbMail7x = Ajouter(p, new Label { Content = "Confirmation :" });
            tbConfimPassSender = Ajouter(p, new PasswordBox());
            tbConfimPassSender.LostFocus += tbConfimPassSender_LostFocus;
            lbMail8 = Ajouter(p, new Label { Content = "Copie à :" });
            tbCCMailSender = Lier(Ajouter(p, new TextBox()), "CCMailSender");
            lbMail9 = Ajouter(p, new Label { Content = "Répondre à :" });
            tbReplayMailSender = Lier(Ajouter(p, new TextBox()), "ReplayMailSender");
            lbMai10 = Ajouter(p, new Label { Content = "Dossier des pièces jointes :" });
            tbPathAttach = Lier(Ajouter(p, new TextBox()), "PathAttach");

            //Boutons de navigation
            wpBoutons = new WrapPanel();
            p = wpBoutons;
            btEnregister = Ajouter(p, new Button { Content = "Enregistrer" });
            btEnregister.Click += btEnregistrer_Click;
            btNewOn = Ajouter(p, new Button { Content = "Nouveau", IsEnabled = false });
            btNewOn.Click += btNewOn_Click;
            btSuivant = Ajouter(p, new Button { Content = "Suivant", IsEnabled = false });
            btSuivant.Click += btSuivant_Click;
            btPrecedent = Ajouter(p, new Button { Content = "Précédent", IsEnabled = false });
            btPrecedent.Click += btPrecedent_Click;

            //Bloc des numeros de compte
            _blocNumCompte = new Border { Background = Brushes.White };
            _blocNumCompte.Visibility = Visibility.Collapsed;
            wpNumCompte = new WrapPanel();
            _blocNumCompte.Child = wpNumCompte;
            p = wpNumCompte;
            lbTitre2 = Ajouter(p, new Label { Content = "Numéros de compte" });
            lbNbrCarc = Ajouter(p, new Label());
            lbForfait = Ajouter(p, new Label());
            btQuitF = Ajouter(p, new Button { Content = "Quitter" });
            btQuitF.Click += btQuitF_Click;
            lbtrait2 = Ajouter(p, new Label());
            dgComptes = Ajouter(p, new System.Windows.Controls.DataGrid());
            lbtrait12 = Ajouter(p, new Label());
            lbvidecs2f = Ajouter(p, new Label());
            btValiderCompte = Ajouter(p, new Button { Content = "Valider" });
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
        /// <summary>
        /// Schema source for AddNouvInfoSocie; it must already hold a table with at least 44
        /// columns, indexed 0 to 43, before any company row is built.
        /// </summary>
        DataTable structtbInfoSocie;
        /// <summary>
        /// Schema source for AddNouvNumCompte; it needs at least 10 columns, indexed 0 to 9.
        /// </summary>
        DataTable structtbLivreDePaie;
        DataRow RwInfoSocie;
        /// <summary>
        /// Produces a blank company row: each text column 0 to 43 gets an empty string, and the
        /// five flag columns (24, 28, 32, 36, 38) get the text "False" rather than a boolean.
        /// </summary>
        private DataRow AddNouvInfoSocie()
        {            
            DataRow rw;
            // NewRow returns a row with the table's schema that is not yet in Rows; a caller must
            // add it to the table to keep it.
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

            return rw;
        }
        /// <summary>
        /// Starts from the blank row of AddNouvInfoSocie and overwrites columns 1 to 43 from the
        /// controls, so column 0 (the code) always leaves here as an empty string.
        /// </summary>
        private DataRow GetInfoSocieteToDataRow()
        {
            DataRow rw = AddNouvInfoSocie();
            //NomSociete
            rw[1] = tbNomSociete.Text;
            // The editable combo's Text is taken, so a legal form typed by hand and not in the
            // list is stored exactly as typed.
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
            return rw;
        }
        /// <summary>
        /// Reverse of GetInfoSocieteToDataRow: it copies each column back into its control and
        /// returns the same row untouched. Flag columns go through Convert.ToBoolean, which accepts
        /// "True" or "False" in any case but throws FormatException on empty text or a DBNull
        /// column. Setting the texts and IsChecked raises the TextChanged, Checked and Unchecked
        /// handlers wired in InitializeComponent, but only where the value actually changes.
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
                // Opens the legal-form drop-down on cbRaisonSociale itself, whichever combo is
                // passed as cb.
                cbRaisonSociale.IsDropDownOpen = true;
                // The list is rebuilt on each call; clearing it first keeps the nine entries from
                // piling up on repeated focus.
                raisons.Clear();
                // Entries get codes "0" to "8" in the order they are added, and that order is the
                // order shown in the drop-down.
                RadiusList rad;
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

                // Only the value "RaisonSocial" attaches the list; any other value only closes
                // cb's drop-down.
                if (textx == "RaisonSocial")
                {                 
                    // The list was just refilled with nine entries, so this test always passes
                    // here.
                    if (raisons.Count > 0)
                    {
                        // List<T> raises no change notifications, so ItemsSource is set only after
                        // the list is filled.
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
        /// <summary>
        /// Runs when the end-date picker loses focus. It warns if the start comes after the end,
        /// then, when both dates are set, either resets an over-long year or writes the month count
        /// into tbDureeExo. Any exception raised along the way is caught and nothing further is
        /// shown.
        /// </summary>
        private void dpFinExercice_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                DateTime? deDebutE = dPDebutExo.SelectedDate;
                DateTime? deFinE = dPFinExo.SelectedDate;
                // Comparing two nullable dates gives false when either is null, so an empty picker
                // never shows this warning; after the warning the method carries on.
                if (deDebutE > deFinE) MessageBox.Show("La date de fin d'exercice doit être forcement supérieur à celle du début d'exercice", "Salaire+: Date non logique");
            if (dPFinExo.SelectedDate != null && dPDebutExo.SelectedDate != null)
            {
                // NbrMois counts whole 30-day blocks; for example, 1 January to 31 January of the
                // next year spans 396 days, 396 / 30 = 13, which is over 12.
                if (NbrMois(dPDebutExo.SelectedDate.Value, dPFinExo.SelectedDate.Value) > 12)
                {
                    MessageBox.Show("un exercice ne peut pas faire plus de 12mois", "BELVODOR Soft", MessageBoxButton.OK, MessageBoxImage.Information);
                    // The new end date is today plus twelve months minus one day, whatever the
                    // start date is; for example, a change made on 15 March gives 14 March of the
                    // next year. tbDureeExo is not updated in this branch.
                    dPFinExo.SelectedDate = DateTime.Now.AddMonths(12).AddDays(-1); ;
                }
                else
                {
                    // For example, 1 January to 31 December of a non-leap year gives 364 + 1 = 365
                    // days, and 365 / 30 = 12 with integer division.
                    tbDureeExo.Text = NbrMois(dPDebutExo.SelectedDate.Value, dPFinExo.SelectedDate.Value).ToString();
                }
            }
            }
            catch (Exception)
            {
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
        /// <summary>
        /// Filled by CreatemessageCol with line breaks for placing text in a message box.
        /// </summary>
        string strfill2 = "";
        /// <summary>
        /// With coels at 8, the loop runs for i = 1 to 7, leaving strfill2 as seven consecutive
        /// newlines.
        /// </summary>
        void CreatemessageCol()
        {
            // Reset first so that repeated calls rebuild seven newlines instead of appending more.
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
            // Subtract gives the difference without an absolute value, so a start later than the
            // end yields negative days.
            TimeSpan t = date2.Subtract(date1);
            // The +1 counts both end dates as included, and integer division drops any partial
            // month: 59 days gives (59+1)/30 = 2, and 58 days gives 59/30 = 1.
            return (t.Days + 1) / 30;
        }
        #endregion

        #region Variables pour Affichage Bulletin


        #endregion

        #region Variables de remuneration

        /// <summary>
        /// Prime flags and the increase rate start disabled; checking the seniority bonus box
        /// enables all three.
        /// </summary>
        private void ckbisPrimeAnc_Checked(object sender, RoutedEventArgs e)
        {
            tbTauxMajoration.IsEnabled = true;
            ckbisImpPrime.IsEnabled = true;
            ckbisCtzPrime.IsEnabled = true;
        }
        /// <summary>
        /// Disabling only locks the fields; their bound values stay as they are and are still
        /// carried in the row.
        /// </summary>
        private void ckbisPrimeAnc_Unchecked(object sender, RoutedEventArgs e)
        {
            tbTauxMajoration.IsEnabled = false;
            ckbisImpPrime.IsEnabled = false;
            ckbisCtzPrime.IsEnabled = false;
        }
        /// <summary>
        /// Each Checked/Unchecked pair from here to ckbisHeuresSup enables or disables the
        /// Imposable and Cotisable boxes of a single pay item, leaving their checked state and
        /// bound value unchanged.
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
        /// <summary>
        /// Wired to ckbisIndem3's Checked event together with ckbisIndem3_Checked1, so checking
        /// "Actif" on extra allowance 3 re-enables its two flag boxes.
        /// </summary>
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
        /// <summary>
        /// Same role for extra allowance 4, through ckbisIndem4's Checked event.
        /// </summary>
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
        /// ckbisSalCatg is bound to isSalCatg, so loading a row whose value is true raises Checked
        /// and unlocks all twelve deduction boxes, 0 to 11, just as a click would.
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
        /// <summary>
        /// Relocks the same twelve boxes; the values already entered stay in the bound columns.
        /// </summary>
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
        /// Builds a ledger row from AddNouvNumCompte's blank template: column 0 from tbCodeN4,
        /// column 1 from the base-salary name tbNomSB, and columns 2 to 9 from the eight account
        /// boxes in their on-screen order.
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
        /// Returns a detached row from structtbLivreDePaie with columns 0 to 9 set to empty
        /// strings; the caller fills it and must add it to the table to keep it.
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
        /// Each closure item follows one pattern: checking Imposable unlocks its code box and
        /// writes that item's fixed code, and unchecking locks the box and clears it. These boxes
        /// are unbound, so the codes live only in the controls.
        /// </summary>
        private void ckbisImpCongesNonPris_Checked(object sender, RoutedEventArgs e)
        {
            tbCodeCongesNonPris.IsEnabled = true;
            // The code is rewritten on every check, so a manual edit is lost when the box is
            // unchecked and checked again; because the Imposable box is bound, loading a row with
            // true triggers the same write.
            tbCodeCongesNonPris.Text = "899";
        }

        private void ckbisImpCongesNonPris_Unchecked(object sender, RoutedEventArgs e)
        {
            tbCodeCongesNonPris.IsEnabled = false;
            
            tbCodeCongesNonPris.Text = "";
        }

        /// <summary>
        /// Codes 500 to 507 go, in turn, to the 0–5 years, 5–10 years, over 10 years, special
        /// economic, departure bonus, departure extra, departure benefit-in-kind and notice items.
        /// </summary>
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
        /// Unlike the other closure items, notice also unlocks tbDefautPreavis, which starts
        /// disabled, alongside its code box.
        /// </summary>
        private void ckbisImpPreavis_Checked(object sender, RoutedEventArgs e)
        {
            tbDefautPreavis.IsEnabled = true;
            tbCodePreavis.IsEnabled = true;
            tbCodePreavis.Text = "507";
        }

        /// <summary>
        /// Locks both notice boxes and clears only the code; the default notice length stays in its
        /// bound column.
        /// </summary>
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
