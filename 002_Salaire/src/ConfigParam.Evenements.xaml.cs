/*
 * Event handlers for the configuration window, a partial class. They fill combo boxes when they
 * get focus, keep the fiscal-year dates, logo and signature images, and "used" checkboxes in step
 * with their text boxes, and move the shared myNav view between tables as the tab changes. They
 * also save the edited account rows through MyAdapterCpt. Several handlers lean on state set
 * elsewhere, such as myNav, navig, reT, _newOn and msgfAjout. Several checkbox and text box pairs
 * update each other through their Checked, Unchecked and TextChanged events.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Microsoft.Win32;
using System.Data;
using System.Data.OleDb;


namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour ConfigParam.xaml
    /// </summary>
    public partial class ConfigParam : Window
    {

        private void tbExercice_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty box after editing falls back to the current year, so the date pickers below
            // always get a year to work with.
            if (tbExercice.Text == "")
            {
                tbExercice.Text = DateTime.Now.Year.ToString();
            }
            try
            {
                // The fiscal year always runs from the first to the last day of the calendar year:
                // an exercise of N gives 01/01/N and 31/12/N. Text the pickers cannot parse is
                // ignored by the empty catch.
                dPDebutExo.Text = "01/01/" + tbExercice.Text;
                dPFinExo.Text = "31/12/" + tbExercice.Text;
            }
            catch (Exception)
            {
            }

        }

        private void tbExercice_GotFocus(object sender, RoutedEventArgs e)
        {
            // Keeps the value the box had on entry in _Exo before it may be cleared below.
            _Exo = tbExercice.Text;
            // A box still showing the current year default is emptied for typing. If the user
            // leaves it empty, LostFocus puts the year back.
            if (tbExercice.Text == DateTime.Now.Year.ToString())
            {
                tbExercice.Text = "";
            }
        }

        private void btLoaderLogo_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // Any path other than the placeholder image means a logo is already set, so the
                // user must confirm before it is replaced.
                if (tbCheminLogo.Text != "Resources\\logoToReplace.png")
                {
                    string nameRemp = "Voulez vous changer votre logo ?";
                    MessageBoxResult resNamRemp = MessageBox.Show(nameRemp, "Salaire+ : Logo société", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (resNamRemp == MessageBoxResult.Yes)
                    {
                        OpenFileDialog ab = new OpenFileDialog();
                        ab.Filter = "Image Files(*.png;*.jpg; *.jpeg; *.gif; *.bmp)|*.png;*.jpg; *.jpeg; *.gif; *.bmp";
                        ab.Title = "Choisissez un logo pour votre entreprise";

                        if ((bool)ab.ShowDialog() == true)
                        {
                            // The company folder is created on first use so that File.Copy has
                            // somewhere to write.
                            if (!Directory.Exists(_dossierFichier))
                            {
                                Directory.CreateDirectory(_dossierFichier);

                            }
                            string aut = ab.FileName;
                            string dofig = ab.SafeFileName;
                            // The chosen image is copied into _dossierFichier under its own file
                            // name. Overwrite is true, so a file already there with that name is
                            // replaced. The text box then points at the copy, not the source.
                            string actF = System.IO.Path.Combine(_dossierFichier, dofig);
                            File.Copy(ab.FileName, actF, true);
                            tbCheminLogo.Text = actF;
                            // RelativeOrAbsolute lets the preview load both the absolute copy path
                            // and a relative placeholder path.
                            imgLoaderLogo.Source = new BitmapImage(new Uri(tbCheminLogo.Text, UriKind.RelativeOrAbsolute));
                        }
                    }
                }
                else
                {
                    // With the placeholder still in place, the chosen file path is stored as is.
                    // Nothing is copied and the preview is not refreshed.
                    OpenFileDialog ab = new OpenFileDialog();
                    ab.Filter = "Image Files(*.png;*.jpg; *.jpeg; *.gif; *.bmp)|*.png;*.jpg; *.jpeg; *.gif; *.bmp";
                    ab.Title = "Choisissez un logo pour votre entreprise";

                    if ((bool)ab.ShowDialog() == true)
                    {
                        tbCheminLogo.Text = ab.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a copy error or an image that cannot be decoded, is shown
                // with the exception text in front of the fixed message.
                MessageBox.Show(ex.Message + "Erreur survenue lors du chargement du logo", "Salaire+ : Chargement logo", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {

            string ValiderCompte = "Voulez vous validez ces données ?";
            MessageBoxResult resultConfig = MessageBox.Show(ValiderCompte, "Salaire+ : Paramètres de configuration", MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (resultConfig == MessageBoxResult.Yes)
            {
                // msgfAjout is reset before the save calls, so the box shown afterwards holds only
                // what this save put there.
                msgfAjout="";
                // On tab 5, the selected sub-tab of tbContFraisMedoc is handled by ManipPresta
                // first. ManipConfig then always runs for the main tab index.
                if(tbContParam.SelectedIndex ==5){
                    ManipPresta(tbContFraisMedoc.SelectedIndex);
                }
                ManipConfig(tbContParam.SelectedIndex);
                MessageBox.Show(msgfAjout, "Salaire+ : Paramètres de configuration", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            return;


        }

        private void tbShowPass_Click(object sender, RoutedEventArgs e)
        {
            // The password text turns green while the show button has focus and goes back to white
            // when it loses focus.
            tbPass.Foreground = new SolidColorBrush(Colors.Green);
        }

        private void ValiderPriv_PreviewKeyUp(object sender, KeyEventArgs e)
        {

        }

        private void Passer_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Tab)
            {
                string osem = e.Key.ToString();
            }
        }

        private void tbShowPass_LostFocus(object sender, RoutedEventArgs e)
        {
            tbPass.Foreground = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// The list is cleared and rebuilt on every focus, so it always holds exactly these five
        /// entries.
        /// </summary>
        private void cbPrivilege_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                cbPrivilege.Items.Clear();
                cbPrivilege.Items.Add("Code");
                cbPrivilege.Items.Add("Matricule");
                cbPrivilege.Items.Add("Localisation");
                cbPrivilege.Items.Add("Departement");
                cbPrivilege.Items.Add("Autre");

            }
            catch (Exception)
            { }
        }

        private void cbPrivilege_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Four specific text values each set all ten permission checkboxes. The first
                // checks every one, the second every one except ckbPrivi, the third clears
                // ckbConf, ckbPrivi, ckbContrat and ckbAvance, and the fourth leaves only ckbSuivi
                // checked. Any other text leaves the checkboxes as they are.
                if (cbPrivilege.Text == "maiguida")
                {
                    ckbConf.IsChecked = true; ckbPrivi.IsChecked = true; ckbGesPaie.IsChecked = true; ckbTraitS.IsChecked = true; ckbContrat.IsChecked = true; ckbCV.IsChecked = true; ckbSuivi.IsChecked = true;
                    ckbSalaire.IsChecked = true; ckbAvantage.IsChecked = true; ckbAvance.IsChecked = true;
                }
                if (cbPrivilege.Text == "aboki")
                {
                    ckbConf.IsChecked = true; ckbPrivi.IsChecked = false; ckbGesPaie.IsChecked = true; ckbTraitS.IsChecked = true; ckbContrat.IsChecked = true; ckbCV.IsChecked = true; ckbSuivi.IsChecked = true;
                    ckbSalaire.IsChecked = true; ckbAvantage.IsChecked = true; ckbAvance.IsChecked = true;
                }
                if (cbPrivilege.Text == "yaro")
                {
                    ckbConf.IsChecked = false; ckbPrivi.IsChecked = false; ckbGesPaie.IsChecked = true; ckbTraitS.IsChecked = true; ckbContrat.IsChecked = false; ckbCV.IsChecked = true; ckbSuivi.IsChecked = true;
                    ckbSalaire.IsChecked = true; ckbAvantage.IsChecked = true; ckbAvance.IsChecked = false;
                }
                if (cbPrivilege.Text == "bara")
                {
                    ckbConf.IsChecked = false; ckbPrivi.IsChecked = false; ckbGesPaie.IsChecked = false; ckbTraitS.IsChecked = false; ckbContrat.IsChecked = false; ckbCV.IsChecked = false; ckbSuivi.IsChecked = true;
                    ckbSalaire.IsChecked = false; ckbAvantage.IsChecked = false; ckbAvance.IsChecked = false;
                }
            }
            catch (Exception)
            {
            }
        }

        private void tbPassConfirm_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The password and its confirmation are compared when the confirm box loses focus.
                // On a mismatch, focus moves to tbPass and a warning is shown.
                if (tbPasseWord.Password != tbPassConfirm.Password)
                {
                    tbPass.Focus();
                    MessageBox.Show("Le mot de passe doit être conforme", "GRH-Salaire+ : Conformité de mot de passe", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception)
            {

            }

        }

        private void tbContParam_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Tab 2 works on mesConfig. Focusing cbDataSort runs its GotFocus handler, which
                // fills the sort list if it is empty, and focus then ends on cbPays. The default
                // view is moved to the last row, and the tranche data is reloaded only when reT is
                // set.
                if (tbContParam.SelectedIndex == 2)
                {
                    btSuivant.IsEnabled = true; btPrecedent.IsEnabled = true; btNewOn.IsEnabled = true;
                    cbDataSort.Focus();
                    cbPays.Focus();
                    myNav = CollectionViewSource.GetDefaultView(mesConfig);
                    myNav.MoveCurrentToLast();
                    if (reT)
                    {
                        rempliTranche(true); 
                    }
                }
                // The first selection change only sets navig, so the logo button and navigation
                // state stay untouched for that first call. After that, tab 0 shows the logo
                // button and disables navigation, and any other tab hides the button.
                if (navig)
                {
                    if (tbContParam.SelectedIndex == 0)
                    {
                        btLoaderLogo.Visibility = Visibility.Visible;
                        btSuivant.IsEnabled = false; btPrecedent.IsEnabled = false; btNewOn.IsEnabled = false;
                             
                    }
                    else
                    {btLoaderLogo.Visibility = Visibility.Hidden;

                    }
                }
                else
                {
                    navig = true;
                }
                // Tabs 1 and 2 share the default view of mesConfig and both start on its last row.
                // Tab 3 switches myNav to mesUsers and does not move its current position.
                if (tbContParam.SelectedIndex == 1)
                {
                    cbDataSort.Focus();
                    btSuivant.IsEnabled = true; btPrecedent.IsEnabled = true; btNewOn.IsEnabled = true; myNav = CollectionViewSource.GetDefaultView(mesConfig); myNav.MoveCurrentToLast();
                }
                if (tbContParam.SelectedIndex == 3)
                {
                    btSuivant.IsEnabled = true; btPrecedent.IsEnabled = true; btNewOn.IsEnabled = true; myNav = CollectionViewSource.GetDefaultView(mesUsers);
                }

                if (tbContParam.SelectedIndex == 4)
                {
                    // The tranche tab reloads with false, while tab 2 passes true. Record
                    // navigation is off here because this tab is not driven by myNav.
                    rempliTranche(false);
                    btSuivant.IsEnabled = false; btPrecedent.IsEnabled = false; btNewOn.IsEnabled = false;

                }
                if (tbContParam.SelectedIndex == 5)
                {
                    // On tab 5 only the New button stays enabled, since that tab does not browse
                    // records through myNav.
                    btSuivant.IsEnabled = false; btPrecedent.IsEnabled = false; btNewOn.IsEnabled = true;
                }
                    

            }
            catch (Exception)
            {
            }
        }

        private void btSuivant_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // After moving forward, an empty login or exercise box sends the view to its last
                // item.
                myNav.MoveCurrentToNext();
                if (tbLogin.Text == "" || tbExercice.Text == "")
                {
                    myNav.MoveCurrentToLast();
                }
                // Browsing to a record ends any new-entry mode started by btNewOn.
                _newOn = false;
            }
            catch (Exception)
            {
            }
        }

        private void btPrecedent_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same rule as the Next button, but going backward: with an empty login or
                // exercise box the view goes to its first item.
                myNav.MoveCurrentToPrevious();
                if (tbLogin.Text == "" || tbExercice.Text == "")
                {
                    myNav.MoveCurrentToFirst();
                }
                _newOn = false;
            }
            catch (Exception)
            {
            }
        }

        private void btNewOn_Click(object sender, RoutedEventArgs e)
        {
            // _newOn is set on every tab. Only the users tab also clears its entry fields and puts
            // focus on the login box.
            _newOn = true;
            if (tbContParam.SelectedIndex == 3)
            {
                tbLogin.Text = ""; tbNomUtilisateur.Text = ""; tbPrenom.Text = ""; tbPass.Text = "";
                tbLogin.Focus();
            }
        }

        private void cbTypeList_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Rebuilt on every focus, like cbPrivilege, so the four list types always appear
                // in this order.
                cbTypeList.Items.Clear();              
                cbTypeList.Items.Add("Fonction");
                cbTypeList.Items.Add("Département ou service");
                cbTypeList.Items.Add("Statut");
                cbTypeList.Items.Add("Catégorie");
              
            }
            catch (Exception)
            { }
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // When this window unloads, the main window is shown in the taskbar again and brought
            // to the front.
            App.Current.MainWindow.ShowInTaskbar = true;
            App.Current.MainWindow.Activate();
            this.Close();
        }

        private void btListDeroulant_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // One handler serves several buttons. The list kind comes from the button's name
                // prefix: btDrF gives "fct", btDrD gives "dpt", btDrS gives "stt", and any other
                // name gives "ctg".
                Button btAff = sender as Button;
                string kindL = btAff.Name.StartsWith("btDrF") ? "fct" : (btAff.Name.StartsWith("btDrD") ? "dpt" : (btAff.Name.StartsWith("btDrS") ? "stt" : "ctg"));
                // The list window is kept in _newLD and opened without blocking, so this window
                // stays usable while it is open.
                _newLD = new ListeDeroulante(kindL);
            _newLD.Show();

            }
            catch (Exception ex)
            {
             MessageBox.Show(ex.Message);   
            }
            
        }

        private void btAjoutImdemnite_Click(object sender, RoutedEventArgs e)
        {
            // The same dialog class serves both kinds of entry: true here for allowances, and
            // false in btAjoutRetenue_Click for deductions.
            AutresIdemRetenu ajout = new AutresIdemRetenu(true);
            ajout.Show();
        }

        private void tbContFraisMedoc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void tbProvisionIndAnneeP_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The monthly provision is the yearly amount divided by 12, for example 1200 gives
                // 100. It is computed only when IsFloat accepts the text.
                if (IsFloat(tbProvisionIndAnneeP.Text))
                {
                    tbProvisionIndAnneeM.Text = (float.Parse(tbProvisionIndAnneeP.Text) / 12).ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);             
            }
        }

        private void btAjoutRetenue_Click(object sender, RoutedEventArgs e)
        {
            AutresIdemRetenu ajout = new AutresIdemRetenu(false);
            ajout.Show();
        }

        private void cbJourToWork_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike cbPrivilege, this list is filled only while it is empty, so the user's
                // earlier choice stays after later focus changes.
                if (cbJourToWork.Items.Count <= 0)
                {
                    cbJourToWork.Items.Clear();
                    cbJourToWork.Items.Add("Selon le mois");
                    cbJourToWork.Items.Add("30 Jrs");
                    cbJourToWork.Items.Add("22 Jrs");
                    cbJourToWork.Items.Add("240 Hrs");
                    cbJourToWork.Items.Add("176 Hrs");
                }
            }
            catch (Exception)
            { }
        }

        private void btAjoutCompte_Click(object sender, RoutedEventArgs e)
        {
            // The account panel is shown with Visible and hidden with Collapsed by btQuitF_Click,
            // so it takes no layout space while closed.
            _blocNumCompte.Visibility = Visibility.Visible;
        }

        private void btQuitF_Click(object sender, RoutedEventArgs e)
        {
            _blocNumCompte.Visibility = Visibility.Collapsed;
        }

        private void btValiderCompte_Click(object sender, RoutedEventArgs e)
        {
            // Saving starts only when a row is modified. Rows added or deleted in mesComptes are
            // then sent to the database together with the modified ones.
            if (dsConfigCpt.HasChanges(DataRowState.Modified))
            {                
                string ValiderCompte = "Voulez vous validez ces données de comptes?";
                MessageBoxResult resultConfig = MessageBox.Show(ValiderCompte, "Salaire+ : Paramètres de configuration", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (resultConfig == MessageBoxResult.Yes)
                {
                    try
                    {
                        // The command builder attaches to MyAdapterCpt so that Update can generate
                        // the insert, update and delete commands for the rows of mesComptes.
                        OleDbCommandBuilder commandBuilderdsConfigCpt = new OleDbCommandBuilder(MyAdapterCpt);
                        tbL_change.Clear();
                        // GetChanges returns a copy holding only the added, modified and deleted
                        // rows, so only those go to the database.
                        tbL_change = mesComptes.GetChanges();
                        if (tbL_change.HasErrors)
                        {
                            MessageBox.Show("Impossible de valider les comptes", "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            // After the copy is written, AcceptChanges on mesComptes marks its
                            // rows as unchanged. Without it, the same changes would be sent again
                            // on the next validation.
                            MyAdapterCpt.Update(tbL_change);
                            mesComptes.AcceptChanges();
                            MessageBox.Show("Données de comptes validées avec succès !!!", "GRH-Salaire+ : Paramètres de configuration", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Salaire+ : Paramètres de configuration", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                

            }
        }

        private void btLoaderSign_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                string nameRemp = "Voulez vous charger une signature ?";
                MessageBoxResult resNamRemp = MessageBox.Show(nameRemp, "Salaire+ : Signature", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (resNamRemp == MessageBoxResult.Yes)
                {


                    OpenFileDialog ab = new OpenFileDialog();
                    ab.Filter = "Image Files(*.png;*.jpg; *.jpeg; *.gif; *.bmp)|*.png;*.jpg; *.jpeg; *.gif; *.bmp";
                    ab.Title = "Chargement d'une image";

                    if ((bool)ab.ShowDialog() == true)
                    {
                        // Signatures go into a ConfDir subfolder of the company folder. The folder
                        // is marked hidden when it is first created.
                        string personDir = _dossierFichier + @"\ConfDir";
                        if (!Directory.Exists(personDir))
                        {
                            Directory.CreateDirectory(personDir).Attributes = FileAttributes.Hidden;
                        }

                        string aut = ab.FileName;
                        string dofig = ab.SafeFileName;
                        string actF = System.IO.Path.Combine(personDir, dofig);
                        File.Copy(aut, actF, true);
                        // The DRH checkbox decides which field gets the copied path: tbSignRevuPar
                        // when checked, tbSignAprouvPar1 otherwise.
                        if (ckbisDRHsign.IsChecked==true)
                        {
                            tbSignRevuPar.Text = actF;
                        }
                        else
                        {
                            tbSignAprouvPar1.Text = actF;
                        }
                                                
                        imgLoaderSign.Source = new BitmapImage(new Uri(actF, UriKind.RelativeOrAbsolute));

                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "Erreur survenue lors du chargement de la signature", "Salaire+ : Chargement signature", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void tbSignataire_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Any signatory text containing "DRH" checks the DRH box. Any other text unchecks
                // it, which fires the Unchecked handler below.
                ckbisDRHsign.IsChecked = tbSignataire.Text.Contains("DRH") ? true : false;
            }
            catch (Exception)
            {
            }
        }

        private void ckbisDRHsign_Checked(object sender, RoutedEventArgs e)
        {
            // Setting "DRH" fires tbSignataire_TextChanged, which sets the box to checked again.
            // The box is already checked, so no further event follows. Copying the text into
            // tbSignPreparePar also fires its TextChanged, which checks ckbisverifUsed because the
            // text has no NO#N marker.
            tbSignataire.Text = "DRH"; tbSignPreparePar.Text = tbSignataire.Text;
        }

        private void ckbisDRHsign_Unchecked(object sender, RoutedEventArgs e)
        {
            // The reverse of the Checked handler: "BOSS" makes tbSignataire_TextChanged set the
            // box to false, which it already is. tbSignPreparePar also gets "BOSS", which checks
            // ckbisverifUsed.
            tbSignataire.Text = "BOSS"; tbSignPreparePar.Text = tbSignataire.Text;
        }

        private void btUnSign_Click(object sender, RoutedEventArgs e)
        {
            // The role named in the message comes from the matching title box. When that box is
            // empty, it falls back to "DRH" for the reviewer slot or "directeur" for the approver
            // slot.
            string resRevu = tbStAprouvPar1.Text;
            if (ckbisDRHsign.IsChecked==true)
            {
                tbSignRevuPar.Text = "";
                resRevu = tbStRevuPar.Text;
                resRevu = resRevu == ""? "DRH":resRevu;
            }
            else
            {
                tbSignAprouvPar1.Text = "";resRevu = resRevu == "" ? "directeur" : resRevu;
            }
            // Only the path text box is cleared here. The message tells the user to validate so
            // the cleared signature is taken into account on documents.
            MessageBox.Show("La signature du " + resRevu + " est annulée. \nIl faut valider pour que cela prenne effet sur les documents!", "Salaire+ : Annulation signature", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void cbDataSort_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Filled only once, while empty, so the sort option the user chose stays selected.
                if (cbDataSort.Items.Count <= 0)
                {
                    cbDataSort.Items.Clear();
                    cbDataSort.Items.Add("Code croissant");
                    cbDataSort.Items.Add("Code décroissant");
                    cbDataSort.Items.Add("Matricule croissant");
                    cbDataSort.Items.Add("Matricule décroissant");
                    cbDataSort.Items.Add("Date d'embauche croissant");
                    cbDataSort.Items.Add("Date d'embauche décroissant");
                    cbDataSort.Items.Add("Date de fin croissant");
                    cbDataSort.Items.Add("Date de fin décroissant");
                    cbDataSort.Items.Add("Localisation croissant");
                    cbDataSort.Items.Add("Localisation décroissant");
                    cbDataSort.Items.Add("Département croissant");
                    cbDataSort.Items.Add("Département décroissant");
                    cbDataSort.Items.Add("Catégorie croissant");
                    cbDataSort.Items.Add("Catégorie décroissant");
                    cbDataSort.Items.Add("Sexe croissant");
                    cbDataSort.Items.Add("Sexe décroissant");
                    cbDataSort.Items.Add("Nom croissant");
                    cbDataSort.Items.Add("Nom décroissant");
                    cbDataSort.Items.Add("Prénom croissant");
                    cbDataSort.Items.Add("Prénom décroissant");
                }
            }
            catch (Exception)
            { }
        }

        private void tbConfimPassSender_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same check as tbPassConfirm_LostFocus, applied to the sender password pair.
                if (pbPassSender.Password != tbConfimPassSender.Password)
                {
                    tbPassSender.Focus();
                    MessageBox.Show("Le mot de passe doit être conforme", "GRH-Salaire+ : Conformité de mot de passe", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception)
            {

            }
        }

        private void ckbisverifUsed_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the box puts "OK" only when the field holds the NO#N marker, so an existing
            // signature path is kept. Setting "OK" fires the TextChanged handler, which sets the
            // box to checked, a value it already has, so the exchange ends there.
            if (tbSignPreparePar.Text.Contains("NO#N")) tbSignPreparePar.Text = "OK";
        }

        private void ckbisverifUsed_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking writes the NO#N marker into the field. The field's TextChanged handler
            // then sets the box to false again, which it already is.
            tbSignPreparePar.Text = "NO#N";
        }

        private void ckbisRHUsed_Checked(object sender, RoutedEventArgs e)
        {
            // Same marker rule as the verification pair, applied to the reviewer field
            // tbSignRevuPar.
            if (tbSignRevuPar.Text.Contains("NO#N")) tbSignRevuPar.Text = "OK";
        }

        private void ckbisRHUsed_Unchecked(object sender, RoutedEventArgs e)
        {
            tbSignRevuPar.Text = "NO#N";
        }

        private void ckbisFinanceUsed_Checked(object sender, RoutedEventArgs e)
        {
            // Same marker rule, applied to the finance approval field tbSignAprouvPar2.
            if (tbSignAprouvPar2.Text.Contains("NO#N")) tbSignAprouvPar2.Text = "OK";
        }

        private void ckbisFinanceUsed_Unchecked(object sender, RoutedEventArgs e)
        {
            tbSignAprouvPar2.Text = "NO#N";
        }

        private void ckbisAprovUsed_Checked(object sender, RoutedEventArgs e)
        {
            // Same marker rule, applied to the main approval field tbSignAprouvPar1. That field
            // also receives signature paths from btLoaderSign_Click.
            if (tbSignAprouvPar1.Text.Contains("NO#N")) tbSignAprouvPar1.Text = "OK";
        }

        private void ckbisAprovUsed_Unchecked(object sender, RoutedEventArgs e)
        {
            tbSignAprouvPar1.Text = "NO#N";
        }

        private void tbSignPreparePar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any text without the NO#N marker checks the box, including an empty field, "OK", a
            // role name or a file path. Only text containing the marker unchecks it.
            ckbisverifUsed.IsChecked = tbSignPreparePar.Text.Contains("NO#N") ? false : true;
        }

        private void tbSignRevuPar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps ckbisRHUsed matching tbSignRevuPar. Loading a signature path into this field
            // therefore checks it, and unchecking writes the marker back.
            ckbisRHUsed.IsChecked = tbSignRevuPar.Text.Contains("NO#N") ? false : true;
        }

        private void tbSignAprouvPar2_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps ckbisFinanceUsed matching the NO#N marker in tbSignAprouvPar2.
            ckbisFinanceUsed.IsChecked = tbSignAprouvPar2.Text.Contains("NO#N") ? false : true;
        }

        private void tbSignAprouvPar1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps ckbisAprovUsed matching tbSignAprouvPar1. The btUnSign_Click clear leaves the
            // field empty, which still counts as used because it has no marker.
            ckbisAprovUsed.IsChecked = tbSignAprouvPar1.Text.Contains("NO#N") ? false : true;
        }

        
    }
}
