/*
 * Builds the medical-expense tracking window entirely in code. It creates every control, attaches
 * its event handlers, nests controls into panels and three tabs, and sets captions, sizes and
 * starting visibility. It also binds fields to named columns of whatever DataContext they inherit.
 * Controls must exist before the local Placer and Lier helpers use them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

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
        /// Makes InitializeComponent run once; a second call returns at once instead of rebuilding
        /// controls and attaching every handler twice.
        /// </summary>
        bool _contentLoaded;
        FraisMedoc _theFraisMedoc;
        /// <summary>
        /// Three rows: header (auto), employee strip (auto), then the remaining space. The tabs and
        /// the collapsed entry form share that last row. The form is added after the tabs, so it
        /// draws over them when shown.
        /// </summary>
        Grid laGrid;
        TabControl tbContFrais;
        Border border1, _blocFormation;
        WrapPanel wPanelFournisseur, wpPerso, wpInfoPerso, wpAnnee, wpPlan1, wpPlan10, wpBouton1, wpPlan2, wpPlan20, wpBouton2, wptot, wpbudg, wpFiltre, wpBouton3, wpFormation;
        StackPanel wpSuiviInd, wpPlan11, wpSuiviGlob, wpPlan21, wpPlan31;
        Image imgLogoS, imgLogoImpression, imgLogoLog, imgPhotoEmploye;
        System.Windows.Controls.DataGrid dgListe, dgRembours, dgLocal, dgParPerso, dgAllForRapport;
        System.Windows.Controls.DatePicker dpDateRembours;
        CheckBox ckbisValide;
        ComboBox cbVariableFiltre, cbVariableFiltre1, cbVariableFiltre2, tbNatureRembours, tbBeneficiaire, tbPrestataire;
        /// <summary>
        /// Some buttons share one Click handler: btPrecedent and btSuivant, the three edit buttons,
        /// and btImpRapport with btImprimer1.
        /// </summary>
        Button btPrecedent, lbPrecSuiv, btSuivant, btChercher, btNouveau, btModifer, btSupprimer, btImpRapport, btImprimer1, btImprimer2, btExporter2, btFiltrer, btImprimer3, btExporter3, btQuitF, btValider;
        TextBox tbNom, tbNumID, tbNomN, tbNomP, tbNomS, tbSex, tbPhoto, tbDateEntree, tbFonction, tbMatricule, tbSecu, tbAnnee, tbGradeEmp, tbProvisionInd, tbCreditRestant, tbChercher,
            tbValeurFiltre, tbValeurFiltre1, tbValeurFiltre2, tbLien, tbcleAnne, tbcleMatr, tbReference, tbTaux, tbMontantFacture, tbMontantARembours, tbProvisionPresta, tbMontantRembours, tbObservations;
        Label lbNomSociete, lbAdresse, lbContact, lbRCCM, lbNIF, lbNumSSS, lbDateJour, lbEmploye, lbMatricle, lbSecu, lbAnnee, labelx1, label1, label2,
            lbtotal, lbLeTotalFacture, lbLeTotal, lbLeTotalRembour, lbLeTotalvid, lbLocalisation, lbcumul2, lbLetotcum, lbtotal2, lblebud, lbLetot, lblereliq,
            lbtotalbudg2, lblebudPrev, lbLetotRemb, lblereliqPrevi, lbFiltre, lbFiltre1, lbFiltre2, lbEnreg, lbLeTotalFactureRap, lbLeTotalRap, lbLeTotalRembourRap, lbLeTotalvidRap,
            lbTitre, lbTitreBis, lbLannee, lbtrait, lbRef, lbDateRembours, lbNatureRembours, lbTaux, lbMontantFacture, lbMontantARembours, lbBeneficiaire, lbMontantRembours,
            lbPrestataire, lbisValide, lbObservations, lbtrait1, lbvide;

        /// <summary>
        /// lbTitreBis is bound to the same LaReference column as tbReference, so the form heading
        /// repeats the current reference.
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

            // Placement, names, captions, bindings and starting states of the view
            Title = "Salaire+ : Suivi frais médicaux"; Width = 1100; Height = 780; WindowStartupLocation = WindowStartupLocation.CenterScreen;
            laGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto }); laGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto }); laGrid.RowDefinitions.Add(new RowDefinition());
            Placer(laGrid, wPanelFournisseur, border1, tbContFrais, _blocFormation);
            Grid.SetRow(border1, 1); Grid.SetRow(tbContFrais, 2); Grid.SetRow(_blocFormation, 2);

            //en-tête de la société
            StackPanel _spSociete = new StackPanel { Width = 420 }, _spNumeros = new StackPanel { Width = 250 }, _spJour = new StackPanel();
            Placer(_spSociete, lbNomSociete, lbAdresse, lbContact); Placer(_spNumeros, lbRCCM, lbNIF, lbNumSSS); Placer(_spJour, lbDateJour, lbEmploye);
            Placer(wPanelFournisseur, imgLogoS, _spSociete, imgLogoImpression, _spNumeros, imgLogoLog, _spJour);
            imgLogoS.Width = 80; imgLogoS.Height = 60; imgLogoS.Margin = new Thickness(5); imgLogoLog.Width = 40; imgLogoLog.Height = 40; imgLogoLog.Margin = new Thickness(5);
            imgLogoImpression.Width = 65; imgLogoImpression.Height = 19; imgLogoImpression.Margin = new Thickness(5);
            imgLogoImpression.Source = new BitmapImage(new System.Uri("Resources\\logoToReplace.png", System.UriKind.RelativeOrAbsolute));
            lbNomSociete.FontWeight = FontWeights.Bold; lbNIF.Content = "NIF : "; lbNumSSS.Content = "N° SS : "; lbEmploye.Content = "Suivi frais médicaux"; lbEmploye.FontWeight = FontWeights.Bold;

            //informations de l'employé
            border1.BorderBrush = Brushes.CadetBlue; border1.BorderThickness = new Thickness(1); border1.Margin = new Thickness(5, 0, 5, 5); border1.Child = wpPerso;
            Placer(wpPerso, imgPhotoEmploye, wpInfoPerso, wpAnnee);
            imgPhotoEmploye.Width = 90; imgPhotoEmploye.Height = 100; imgPhotoEmploye.Margin = new Thickness(5); wpInfoPerso.Width = 780; wpInfoPerso.Margin = new Thickness(5);
            Placer(wpInfoPerso, tbNom, tbNumID, tbNomN, tbNomP, tbNomS, tbSex, tbPhoto, tbDateEntree, tbFonction, lbMatricle, tbMatricule, lbSecu, tbSecu, lbAnnee, tbAnnee, labelx1, tbGradeEmp, label1, tbProvisionInd, label2, tbCreditRestant);
            foreach (TextBox _tb in new TextBox[] { tbNumID, tbNomN, tbNomP, tbNomS, tbSex, tbPhoto, tbDateEntree, tbFonction }) _tb.Visibility = Visibility.Collapsed;
            foreach (TextBox _tb in new TextBox[] { tbMatricule, tbSecu, tbAnnee, tbGradeEmp, tbProvisionInd, tbCreditRestant }) { _tb.IsReadOnly = true; _tb.Width = 160; _tb.Margin = new Thickness(0, 2, 10, 2); }
            tbNom.IsReadOnly = true; tbNom.Width = 760; tbNom.FontWeight = FontWeights.Bold; tbNom.FontSize = 14; tbNom.BorderThickness = new Thickness(0);
            lbMatricle.Content = "Matricule :"; lbSecu.Content = "N° SS :"; lbAnnee.Content = "Année :"; labelx1.Content = "Local :"; label1.Content = "Provision :"; label2.Content = "Crédit :";
            foreach (Label _lb in new Label[] { lbMatricle, lbSecu, lbAnnee, labelx1, label1, label2 }) _lb.Width = 90;
            Lier(tbNumID, TextBox.TextProperty, "NumIdent"); Lier(tbNomN, TextBox.TextProperty, "NomEmp"); Lier(tbNomP, TextBox.TextProperty, "PrenomEmp"); Lier(tbNomS, TextBox.TextProperty, "EtatCivilEmp");
            Lier(tbSex, TextBox.TextProperty, "SexeEmp"); Lier(tbPhoto, TextBox.TextProperty, "PhotoEmp"); Lier(tbDateEntree, TextBox.TextProperty, "DateEntreEmp"); Lier(tbFonction, TextBox.TextProperty, "FonctionEmp");
            Lier(tbMatricule, TextBox.TextProperty, "NumMatricule"); Lier(tbSecu, TextBox.TextProperty, "NumSecu"); Lier(tbGradeEmp, TextBox.TextProperty, "GradeEmp");
            Placer(wpAnnee, btPrecedent, lbPrecSuiv, btSuivant); wpAnnee.VerticalAlignment = VerticalAlignment.Center;
            btPrecedent.Name = "btPrecedent"; btPrecedent.Content = "<<"; btPrecedent.Width = 30; lbPrecSuiv.Width = 60; btSuivant.Name = "btSuivant"; btSuivant.Content = ">>"; btSuivant.Width = 30;

            //les onglets
            tbContFrais.Margin = new Thickness(5);
            tbContFrais.Items.Add(new TabItem { Header = "Suivi frais", Content = wpSuiviInd });
            tbContFrais.Items.Add(new TabItem { Header = "Suivi global", Content = wpSuiviGlob });
            tbContFrais.Items.Add(new TabItem { Header = "Rapport frais", Content = wpPlan31 });
            foreach (System.Windows.Controls.DataGrid _dg in new System.Windows.Controls.DataGrid[] { dgListe, dgRembours, dgLocal, dgParPerso, dgAllForRapport }) { _dg.IsReadOnly = true; _dg.Height = 350; _dg.Margin = new Thickness(0, 2, 0, 2); }
            foreach (Button _bt in new Button[] { btNouveau, btModifer, btSupprimer, btImpRapport, btImprimer1, btImprimer2, btExporter2, btImprimer3, btExporter3, btFiltrer, btChercher, btValider }) { _bt.MinWidth = 80; _bt.Margin = new Thickness(3); }

            //suivi individuel
            Placer(wpSuiviInd, wpPlan1); Placer(wpPlan1, wpPlan10, wpPlan11);
            wpPlan10.Width = 330; Placer(wpPlan10, tbChercher, btChercher, dgListe);
            tbChercher.Width = 230; tbChercher.Margin = new Thickness(0, 3, 0, 3); tbChercher.Text = "Nom ou matricule à chercher ici !!!"; btChercher.Content = "Chercher"; dgListe.Width = 320;
            WrapPanel _wpTotaux = new WrapPanel();
            wpPlan11.Width = 720; Placer(wpPlan11, wpBouton1, dgRembours, _wpTotaux);
            Placer(wpBouton1, btNouveau, btModifer, btSupprimer, btImpRapport, btImprimer1);
            btNouveau.Name = "btNouveau"; btNouveau.Content = "Nouveau"; btModifer.Name = "btModifer"; btModifer.Content = "Modifier"; btSupprimer.Name = "btSupprimer"; btSupprimer.Content = "Supprimer";
            btImpRapport.Name = "btImpRapport"; btImpRapport.Content = "Demande de remboursement"; btImprimer1.Name = "btImprimer1"; btImprimer1.Content = "Imprimer";
            Placer(_wpTotaux, lbtotal, lbLeTotalFacture, lbLeTotal, lbLeTotalRembour, lbLeTotalvid);
            lbtotal.Content = "Totaux des montants : "; lbtotal.Width = 200; lbLeTotalFacture.Width = 120; lbLeTotal.Width = 30; lbLeTotalRembour.Width = 120;

            //suivi global
            Placer(wpSuiviGlob, wpPlan2); Placer(wpPlan2, wpPlan20, wpPlan21);
            wpPlan20.Width = 330; Placer(wpPlan20, lbLocalisation, dgLocal, lbcumul2, lbLetotcum);
            lbLocalisation.Content = "Localisation"; lbLocalisation.FontWeight = FontWeights.Bold; lbLocalisation.Width = 320; dgLocal.Width = 320; lbcumul2.Content = "Cumul remboursé :";
            wpPlan21.Width = 720; Placer(wpPlan21, wpBouton2, dgParPerso, wptot, wpbudg);
            Placer(wpBouton2, btImprimer2, btExporter2); btImprimer2.Content = "Imprimer"; btExporter2.Content = "Exporter";
            Placer(wptot, lbtotal2, lblebud, lbLetot, lblereliq); Placer(wpbudg, lbtotalbudg2, lblebudPrev, lbLetotRemb, lblereliqPrevi);
            lbtotal2.Content = "Totaux des montants : "; lbtotalbudg2.Content = "Budget :";
            foreach (Label _lb in new Label[] { lbtotal2, lbtotalbudg2 }) _lb.Width = 200;
            foreach (Label _lb in new Label[] { lblebud, lbLetot, lblereliq, lblebudPrev, lbLetotRemb, lblereliqPrevi }) _lb.Width = 120;

            //rapport
            WrapPanel _wpTotauxRap = new WrapPanel();
            Placer(wpPlan31, wpFiltre, wpBouton3, dgAllForRapport, _wpTotauxRap);
            Placer(wpFiltre, lbFiltre, cbVariableFiltre, tbValeurFiltre, lbFiltre1, cbVariableFiltre1, tbValeurFiltre1, lbFiltre2, cbVariableFiltre2, tbValeurFiltre2, btFiltrer);
            lbFiltre.Content = "Filtre 1 :"; lbFiltre1.Content = "Filtre 2 :"; lbFiltre2.Content = "Filtre 3 :"; btFiltrer.Content = "Filtrer";
            foreach (Control _ct in new Control[] { cbVariableFiltre, tbValeurFiltre, cbVariableFiltre1, tbValeurFiltre1, cbVariableFiltre2, tbValeurFiltre2 }) { _ct.Width = 120; _ct.Margin = new Thickness(0, 3, 3, 3); }
            Placer(wpBouton3, btImprimer3, btExporter3); btImprimer3.Content = "Imprimer"; btExporter3.Content = "Exporter";
            Placer(_wpTotauxRap, lbEnreg, lbLeTotalFactureRap, lbLeTotalRap, lbLeTotalRembourRap, lbLeTotalvidRap);
            lbEnreg.Width = 200; lbLeTotalFactureRap.Width = 120; lbLeTotalRap.Width = 30; lbLeTotalRembourRap.Width = 120;

            //formulaire d'ajout, modification et suppression, caché au départ
            _blocFormation.Visibility = Visibility.Collapsed; _blocFormation.Background = Brushes.White; _blocFormation.BorderBrush = Brushes.CadetBlue; _blocFormation.BorderThickness = new Thickness(1);
            _blocFormation.Width = 560; _blocFormation.HorizontalAlignment = HorizontalAlignment.Center; _blocFormation.VerticalAlignment = VerticalAlignment.Top; _blocFormation.Child = wpFormation; wpFormation.Margin = new Thickness(5);
            Placer(wpFormation, lbTitre, lbTitreBis, lbLannee, btQuitF, lbtrait, tbLien, tbcleAnne, tbcleMatr, lbRef, tbReference, lbDateRembours, dpDateRembours, lbNatureRembours, tbNatureRembours,
                lbTaux, tbTaux, lbMontantFacture, tbMontantFacture, lbMontantARembours, tbMontantARembours, tbProvisionPresta, lbBeneficiaire, tbBeneficiaire, lbMontantRembours, tbMontantRembours,
                lbPrestataire, tbPrestataire, lbisValide, ckbisValide, lbObservations, tbObservations, lbtrait1, lbvide, btValider);
            lbTitre.Width = 290; lbTitre.FontWeight = FontWeights.Bold; lbTitreBis.Width = 110; lbTitreBis.FontWeight = FontWeights.Bold; lbLannee.Width = 60; btQuitF.Content = "Fermer"; btQuitF.Width = 70;
            foreach (Label _lb in new Label[] { lbtrait, lbtrait1 }) { _lb.Width = 540; _lb.Height = 2; _lb.Background = Brushes.Gray; _lb.Margin = new Thickness(0, 3, 0, 3); }
            foreach (TextBox _tb in new TextBox[] { tbLien, tbcleAnne, tbcleMatr, tbProvisionPresta }) _tb.Visibility = Visibility.Collapsed;
            lbRef.Content = "Référence :"; lbDateRembours.Content = "Date :"; lbNatureRembours.Content = "Nature :"; lbTaux.Content = "Taux(%) :"; lbMontantFacture.Content = "Facture :";
            lbMontantARembours.Content = "Mont. à rembourser :"; lbBeneficiaire.Content = "Bénéficiaire :"; lbMontantRembours.Content = "Remboursé :"; lbPrestataire.Content = "Prestataire :"; lbisValide.Content = "Payé :"; lbObservations.Content = "Observations :";
            foreach (Label _lb in new Label[] { lbRef, lbDateRembours, lbNatureRembours, lbTaux, lbMontantFacture, lbMontantARembours, lbBeneficiaire, lbMontantRembours, lbPrestataire, lbisValide, lbObservations }) _lb.Width = 150;
            foreach (Control _ct in new Control[] { tbReference, dpDateRembours, tbNatureRembours, tbTaux, tbMontantFacture, tbMontantARembours, tbBeneficiaire, tbMontantRembours, tbPrestataire, ckbisValide, tbObservations }) { _ct.Width = 370; _ct.Margin = new Thickness(0, 2, 0, 2); }
            tbNatureRembours.Name = "tbNatureRembours"; tbBeneficiaire.Name = "tbBeneficiaire"; tbPrestataire.Name = "tbPrestataire";
            tbNatureRembours.IsEditable = true; tbBeneficiaire.IsEditable = true; tbPrestataire.IsEditable = true;
            tbMontantARembours.IsReadOnly = true; ckbisValide.VerticalAlignment = VerticalAlignment.Center; tbObservations.Height = 60; tbObservations.TextWrapping = TextWrapping.Wrap;
            lbvide.Width = 440; btValider.Content = "Valider";
            Lier(tbReference, TextBox.TextProperty, "LaReference"); Lier(lbTitreBis, ContentControl.ContentProperty, "LaReference"); Lier(dpDateRembours, System.Windows.Controls.DatePicker.SelectedDateProperty, "DateRembours");
            Lier(tbNatureRembours, ComboBox.TextProperty, "NatureRembours"); Lier(tbTaux, TextBox.TextProperty, "LeTaux"); Lier(tbMontantFacture, TextBox.TextProperty, "MontantFacture");
            Lier(tbMontantRembours, TextBox.TextProperty, "MontantRembours"); Lier(tbProvisionPresta, TextBox.TextProperty, "ProvisionInd"); Lier(tbBeneficiaire, ComboBox.TextProperty, "Beneficiaire");
            Lier(tbLien, TextBox.TextProperty, "LienEmploye"); Lier(tbPrestataire, ComboBox.TextProperty, "Prestataire"); Lier(ckbisValide, CheckBox.IsCheckedProperty, "isValide");
            Lier(tbObservations, TextBox.TextProperty, "Observations"); Lier(tbcleAnne, TextBox.TextProperty, "AnneeSuivi"); Lier(tbcleMatr, TextBox.TextProperty, "NumIdent");

            Content = laGrid;

            void Placer(Panel _parent, params UIElement[] _enfants)
            {
                foreach (UIElement _enfant in _enfants) _parent.Children.Add(_enfant);
            }
            // The boxes follow the current row of their DataContext (myNav, myNav2). Nothing is written back
            // through them: claims are written by ManipSuivi, and the code's own Text settings keep the binding.
            void Lier(FrameworkElement _element, DependencyProperty _propriete, string _colonne)
            {
                _element.SetBinding(_propriete, new Binding(_colonne) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.Explicit, ConverterCulture = System.Globalization.CultureInfo.CurrentCulture });
            }
        }
    }
}
