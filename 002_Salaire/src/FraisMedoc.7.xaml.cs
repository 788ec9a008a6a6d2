using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;
using System.Windows.Media.Animation;


namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour FraisMedoc.xaml
    /// </summary>
    public partial class FraisMedoc : Window
    {
        /// <summary>
        /// Runs once per window; several buttons share one Click handler.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            _theFraisMedoc = this;
            laGrid = new Grid();
            wPanelFournisseur = new WrapPanel();
            imgLogoS = new Image();
            lbNomSociete = new Label();
            lbAdresse = new Label();
            lbContact = new Label();
            imgLogoImpression = new Image();
            lbRCCM = new Label();
            lbNIF = new Label();
            lbNumSSS = new Label();
            imgLogoLog = new Image();
            lbDateJour = new Label();
            lbEmploye = new Label();
            border1 = new Border();
            wpPerso = new WrapPanel();
            imgPhotoEmploye = new Image();
            wpInfoPerso = new WrapPanel();
            tbNom = new TextBox();
            tbNumID = new TextBox();
            tbNomN = new TextBox();
            tbNomP = new TextBox();
            tbNomS = new TextBox();
            tbSex = new TextBox();
            tbPhoto = new TextBox();
            tbDateEntree = new TextBox();
            tbFonction = new TextBox();
            lbMatricle = new Label();
            tbMatricule = new TextBox();
            lbSecu = new Label();
            tbSecu = new TextBox();
            lbAnnee = new Label();
            tbAnnee = new TextBox();
            labelx1 = new Label();
            tbGradeEmp = new TextBox();
            label1 = new Label();
            tbProvisionInd = new TextBox();
            label2 = new Label();
            tbCreditRestant = new TextBox();
            wpAnnee = new WrapPanel();

            btPrecedent = new Button();
            btPrecedent.Click += btPrecSuivant_Click;
            lbPrecSuiv = new Button();
            btSuivant = new Button();
            btSuivant.Click += btPrecSuivant_Click;

            tbContFrais = new TabControl();
            tbContFrais.SelectionChanged += tbContFrais_SelectionChanged;

            wpSuiviInd = new StackPanel();
            wpPlan1 = new WrapPanel();
            wpPlan10 = new WrapPanel();

            tbChercher = new TextBox();
            tbChercher.PreviewKeyUp += tbChercher_PreviewKeyUp;
            tbChercher.GotFocus += tbChercher_GotFocus;
            btChercher = new Button();
            btChercher.Click += btChercher_Click;

            dgListe = new System.Windows.Controls.DataGrid();
            dgListe.SelectionChanged += dgListe_SelectionChanged;

            wpPlan11 = new StackPanel();
            wpBouton1 = new WrapPanel();
            btNouveau = new Button();
            btNouveau.Click += btManip_Click;
            btModifer = new Button();
            btModifer.Click += btManip_Click;
            btSupprimer = new Button();
            btSupprimer.Click += btManip_Click;
            btImpRapport = new Button();
            btImpRapport.Click += btImprimer1_Click;
            btImprimer1 = new Button();
            btImprimer1.Click += btImprimer1_Click;

            dgRembours = new System.Windows.Controls.DataGrid();
            dgRembours.SelectionChanged += dgRembours_SelectionChanged;

            lbtotal = new Label();
            lbLeTotalFacture = new Label();
            lbLeTotal = new Label();
            lbLeTotalRembour = new Label();
            lbLeTotalvid = new Label();
            wpSuiviGlob = new StackPanel();
            wpPlan2 = new WrapPanel();
            wpPlan20 = new WrapPanel();
            lbLocalisation = new Label();
            dgLocal = new System.Windows.Controls.DataGrid();
            lbcumul2 = new Label();
            lbLetotcum = new Label();
            wpPlan21 = new StackPanel();
            wpBouton2 = new WrapPanel();
            btImprimer2 = new Button();
            btImprimer2.Click += btImprimer2_Click;
            btExporter2 = new Button();
            btExporter2.Click += btExporter2_Click;
            dgParPerso = new System.Windows.Controls.DataGrid();
            wptot = new WrapPanel();
            lbtotal2 = new Label();
            lblebud = new Label();
            lbLetot = new Label();
            lblereliq = new Label();
            wpbudg = new WrapPanel();
            lbtotalbudg2 = new Label();
            lblebudPrev = new Label();
            lbLetotRemb = new Label();
            lblereliqPrevi = new Label();
            wpPlan31 = new StackPanel();
            wpFiltre = new WrapPanel();

            lbFiltre = new Label();
            cbVariableFiltre = new ComboBox();
            tbValeurFiltre = new TextBox();
            tbValeurFiltre.PreviewKeyUp += tbValeurFiltre_PreviewKeyUp;
            lbFiltre1 = new Label();
            cbVariableFiltre1 = new ComboBox();
            tbValeurFiltre1 = new TextBox();
            tbValeurFiltre1.PreviewKeyUp += tbValeurFiltre_PreviewKeyUp;
            lbFiltre2 = new Label();
            cbVariableFiltre2 = new ComboBox();
            tbValeurFiltre2 = new TextBox();
            tbValeurFiltre2.PreviewKeyUp += tbValeurFiltre_PreviewKeyUp;
            btFiltrer = new Button();
            btFiltrer.Click += btFiltrer_Click;

            wpBouton3 = new WrapPanel();
            btImprimer3 = new Button();
            btImprimer3.Click += btImprimer3_Click;
            btExporter3 = new Button();
            btExporter3.Click += btExporter3_Click;
            dgAllForRapport = new System.Windows.Controls.DataGrid();
            lbEnreg = new Label();
            lbLeTotalFactureRap = new Label();
            lbLeTotalRap = new Label();
            lbLeTotalRembourRap = new Label();
            lbLeTotalvidRap = new Label();

            _blocFormation = new Border();
            wpFormation = new WrapPanel();
            lbTitre = new Label();
            lbTitreBis = new Label();
            lbLannee = new Label();
            btQuitF = new Button();
            btQuitF.Click += btQuitF_Click;
            lbtrait = new Label();
            tbLien = new TextBox();
            tbcleAnne = new TextBox();
            tbcleMatr = new TextBox();

            lbRef = new Label();
            tbReference = new TextBox();
            tbReference.LostFocus += tbReference_LostFocus;
            lbDateRembours = new Label();
            dpDateRembours = new System.Windows.Controls.DatePicker();
            lbNatureRembours = new Label();
            tbNatureRembours = new ComboBox();
            tbNatureRembours.SelectionChanged += tbNatureRembours_SelectionChanged;
            tbNatureRembours.LostFocus += tbNatureRembours_LostFocus;
            tbNatureRembours.GotFocus += tbRempli_GotFocus;
            lbTaux = new Label();
            tbTaux = new TextBox();
            lbMontantFacture = new Label();
            tbMontantFacture = new TextBox();
            tbMontantFacture.GotFocus += tbMontantFacture_GotFocus;
            tbMontantFacture.LostFocus += tbMontantFacture_LostFocus;
            lbMontantARembours = new Label();
            tbMontantARembours = new TextBox();
            tbProvisionPresta = new TextBox();
            lbBeneficiaire = new Label();
            tbBeneficiaire = new ComboBox();
            tbBeneficiaire.GotFocus += tbRempli_GotFocus;
            tbBeneficiaire.LostFocus += tbBeneficiaire_LostFocus;
            lbMontantRembours = new Label();
            tbMontantRembours = new TextBox();
            tbMontantRembours.GotFocus += tbMontantRembours_GotFocus;
            tbMontantRembours.LostFocus += tbMontantRembours_LostFocus;
            lbPrestataire = new Label();
            tbPrestataire = new ComboBox();
            tbPrestataire.GotFocus += tbRempli_GotFocus;
            lbisValide = new Label();
            ckbisValide = new CheckBox();
            lbObservations = new Label();
            tbObservations = new TextBox();
            lbtrait1 = new Label();
            lbvide = new Label();
            btValider = new Button();
            btValider.Click += btValider_Click;

            Content = laGrid;
        }
    }
}
