/*
 * Event handlers of the employee window. They fill the category combo from the shared mesCombo
 * table, keep the photo, leave balance and exemption fields in step, and derive expatriate bonuses
 * and a gross-from-net estimate. They also open the other windows (payroll processing, planning,
 * closing, career, skills) when the credit counter _larechage allows it. _larechage is shared with
 * TraitSalaire and Cloture, so credit used in those windows comes back here. The handlers that
 * open GestionPaie or ConfigParam set caloer before closing, which tells Window_Unloaded not to
 * reactivate the main window as well.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Printing;

namespace Salaire_
{
    public partial class Window1 : Window
    {
        #region Lescombos
        /// <summary>
        /// Fills the category list the first time the combo gets focus and it is empty. The typed
        /// or shown text is saved first and written back afterwards, so it survives the rebinding.
        /// </summary>
        private void cbCatg_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                string recupText = cbCatg.Text;
                if (cbCatg.Items.Count <= 0)
                {
                    // Categories are the mesCombo rows whose Specifique is "ctg", ordered by
                    // CodeBazar. cbCatg_LostFocus runs the same query and relies on this order to
                    // map SelectedIndex back to a row.
                    var queryCatg = from _ctg in mesCombo.AsEnumerable()
                                    where _ctg.Field<string>("Specifique") == "ctg"
                                    orderby _ctg.Field<string>("CodeBazar")
                                    select _ctg;

                    // ItemsSource can only be set while Items holds no direct entries, hence the
                    // clear first.
                    cbCatg.Items.Clear();
                    cbCatg.ItemsSource = queryCatg.AsDataView();
                }
                cbCatg.Text = recupText;
            }
            catch (Exception) { }
        }
        #endregion

        /// <summary>
        /// Reloads the photo whenever the path text changes. If building the image throws, the
        /// bundled placeholder is shown with a warning that the file was moved and must be linked
        /// again.
        /// </summary>
        private void tbPhotoEmp_TextChanged(object sender, TextChangedEventArgs e)
        {
            try { imgPhotoEmploye.Source = new BitmapImage(new Uri(tbPhotoEmp.Text, UriKind.RelativeOrAbsolute)); }
            catch (Exception)
            {
                imgPhotoEmploye.Source = new BitmapImage(new Uri(@"Resources\photoEmploye.png", UriKind.RelativeOrAbsolute));
                MessageBox.Show("La photo de l'employé a été deplacée, vous devez indiquer le nouvel emplacement pour la liaison", "Salaire+ : Photo employé", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// With more than one grid row selected, runs a batch payroll for the selection. This needs
        /// a permanent licence and a confirmation. Otherwise it opens TraitSalaire on the employee
        /// shown in tbCode.
        /// </summary>
        private void btTraitSalaire_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Once a TraitSalaire window has been shown, its credit counter is taken as the
                // current one, so a batch starts from the value reached there.
                _larechage = _isShowTrait ? _newTraitSalaire._larechage : _larechage;
                if (dgListe.SelectedItems.Count > 1)
                {
                    // Batch processing is allowed only when the licence name starts with "Licence
                    // permanente"; any other licence gets a warning.
                    if (_NomLicence.StartsWith("Licence permanente"))
                    {
                        string quest = "Voulez vous traiter les salaires des employés sélectionnés ?";
                        MessageBoxResult result = MessageBox.Show(quest, "Salaire+ : Traitement bulletin de salaire", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            string code = "",
                                datDernConge;
                            // One TraitSalaire instance is created with an empty code and never
                            // shown. Each selected employee is loaded into it in turn, and it is
                            // closed at the end.
                            _newTraitSalaire = new TraitSalaire(code, _larechage.ToString(), _NomLicence);
                            _newTraitSalaire.codeAuto = "AI";
                            foreach (DataRowView unPaie in dgListe.SelectedItems)
                            {
                                code = unPaie["NumIdent"].ToString();
                                datDernConge = unPaie["DateCongeEmp"].ToString();
                                // A missing leave date is replaced by one month from today. Its
                                // month number always differs from today's, so employees with no
                                // recorded leave are processed.
                                datDernConge = string.IsNullOrEmpty(datDernConge) ? DateTime.Today.AddMonths(1).ToString() : datDernConge;
                                // Only the month number is compared, so an employee whose last
                                // leave falls in the current month of any year is skipped. Parsing
                                // uses the same culture as the ToString above.
                                if (DateTime.Today.Month != DateTime.Parse(datDernConge).Month)
                                {
                                    _newTraitSalaire._codeEmp = code;
                                    _newTraitSalaire.ChargerTraitSalaire(code);
                                    // codeAuto is set again after ChargerTraitSalaire, so it is
                                    // "AI" at save time whatever the load changed.
                                    _newTraitSalaire.codeAuto = "AI";

                                    // Saving goes through the window's own save handler. The
                                    // hidden window's counter then advances once per saved
                                    // employee.
                                    _newTraitSalaire.btEnregistrer_Click(sender, e);
                                    _newTraitSalaire._larechage++;
                                }
                            }
                            _newTraitSalaire.Close();
                            // After the batch, the hidden window is closed and the flow moves to
                            // GestionPaie, which also closes this window.
                            btGestionPaie_Click(sender, e);
                        }
                    }
                    else { MessageBox.Show("Il vous faut une licence permanente pour faire des traitements de salaires groupés!!", "Salaire+ : Traitement groupé", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
                }
                else
                {
                    // Single-employee path. _isShowTrait makes the next call read the counter back
                    // from this window, and the counter is also copied right away.
                    _newTraitSalaire = new TraitSalaire(tbCode.Text, _larechage.ToString(), _NomLicence);
                    _newTraitSalaire.Show();
                    _isShowTrait = true;
                    _larechage = _newTraitSalaire._larechage;
                }
            }
            catch (Exception an) { MessageBox.Show(an.Message); }
        }

        #region negoc
        /// <summary>
        /// Opens the net-to-gross panel. The checkbox is relabelled "Marié(e)" for Mali and hidden
        /// for Burkina, and the remark warns that the result is an approximation to be checked.
        /// </summary>
        private void btNetToBrut_Click(object sender, RoutedEventArgs e)
        {
            Calcul.Height = 330;
            Calcul.Visibility = Visibility.Visible;
            ckbisExpat.Content = _lePays == "Mali" ? "Marié(e)" : ckbisExpat.Content;
            ckbisExpat.Visibility = _lePays == "Burkina" ? Visibility.Hidden : Visibility.Visible;
            lbRemarque.Content = "Ce calcul suit un algorithme de rapprochement, il n'est donc\npas à tous les coups exact. Testez le brut avant de l'utiliser\n-------------------------------------------------------------------\nLe brut est la somme du salaire de base plus les indemnités et\nles autres avantages";
        }

        private void btQuitNetBrut_Click(object sender, RoutedEventArgs e)
        {
            Calcul.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Estimates a gross pay from a net amount. tbNom1x is taken off the net, NetToBrut is run
        /// on the rest, and tbNom1x is added back. For example, net 150000 and tbNom1x 20000 give
        /// NetToBrut(130000, …) = X and show X + 20000. An empty tbNom1 does nothing, and any parse
        /// failure writes "0".
        /// </summary>
        private void btValider_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (tbNom1.Text != "")
                {
                    // An empty tbNom2 is treated as 0 before it is parsed as an integer.
                    tbNom2.Text = tbNom2.Text != "" ? tbNom2.Text : "0";
                    // Dots are turned into commas before float.Parse, which suits a culture whose
                    // decimal separator is a comma.
                    float indem = tbNom1x.Text != "" ? float.Parse(tbNom1x.Text.Replace(".", ",")) : 0,
                          net = float.Parse(tbNom1.Text.Replace(".", ",")) - indem;
                    float brutCal = NetToBrut(net, int.Parse(tbNom2.Text.Replace(".", ",")), ckbisExpat.IsChecked.Value, _tauxSecu);
                    // The ".00" format gives two decimals and drops the leading zero for values
                    // below 1.
                    tbNom3.Text = (brutCal + indem).ToString(".00");
                    // The taxable gross is shown separately only when tbNom1x is above zero.
                    lbvide.Content = indem > 0 ? "Brut imposable : " + brutCal.ToString(".00") : "";
                    // For Niger with the box checked, 40% of the computed gross is appended to the
                    // label; a gross of 100000 adds 40000.
                    lbvide.Content = ckbisExpat.IsChecked.Value && _lePays == "Niger" ? lbvide.Content.ToString() + " | Indem. Expatrié 40% : " + (brutCal * 40 / 100) : lbvide.Content;
                }

            }
            catch (Exception) { tbNom3.Text = "0"; }

        }
        #endregion

        /// <summary>
        /// Unloading without caloer set, for instance when the window is closed directly, brings
        /// the main window back through btAcceuil_Click.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        { if (!caloer) { btAcceuil_Click(sender, e); } }

        #region checkReste
        /// <summary>
        /// tbReste and ckbSolde mirror each other: a text of exactly "0" checks the box and any
        /// other text unchecks it. Checking the box writes "0", which raises TextChanged and keeps
        /// the box checked.
        /// </summary>
        private void tbReste_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tbReste.Text == "0")
            { ckbSolde.IsChecked = true; }
            else { ckbSolde.IsChecked = false; }
        }
        private void ckbSolde_Checked(object sender, RoutedEventArgs e)
        { tbReste.Text = "0"; }
        #endregion

        #region les boutons navbars
        #region Navbleu
        #region formtest
        /// <summary>
        /// Planning opens only while the credit counter is above zero. The same gate guards
        /// Carriere, Competence and Planification.
        /// </summary>
        private void btPlannig_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_larechage > 0)
                {
                    Planning _plannig = new Planning(tbCode.Text, this._Lutilisateur);
                    _plannig.Show();
                }
                else { MessageBox.Show("Vous n'avez plus de crédit, veuillez recharger votre logiciel", "Salaire+ : Recharge", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            }
            catch (Exception) { }
        }
        #endregion
        #region form1
        private void btGestionPaie_Click(object sender, RoutedEventArgs e)
        {
            GestionPaie _gestionPaie = new GestionPaie(_NomLicence);
            _gestionPaie.Show();
            // caloer is set before Close so that Window_Unloaded does not also reactivate the main
            // window.
            this.caloer = true;
            this.Close();

        }
        #endregion

        private void btConfiguration_Click(object sender, RoutedEventArgs e)
        {
            ConfigParam _config = new ConfigParam();
            _config.Show();
            this.caloer = true;
            this.Close();
        }
        /// <summary>
        /// Puts the main window back in the taskbar and activates it before closing this one.
        /// </summary>
        private void btAcceuil_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.ShowInTaskbar = true;
            Application.Current.MainWindow.Activate();
            this.Close();
        }
        #endregion

        #region InfoEnfant
        /// <summary>
        /// Shared by the add, delete and modify buttons of the children form. The action is picked
        /// by a substring of the button name ("Ajou", "Supp", otherwise modify) and stored in
        /// _typOp as "new", "del" or "upd" for ManipSuivi.
        /// </summary>
        private void btManip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                dpDateNaissEnf.Background = Brushes.Transparent;
                Button bt = sender as Button;
                if (bt.Name.Contains("Ajou"))
                {
                    lbTitre.Content = "Ajout Enfant pour : " + lblemploye.Content;
                    lbTitre.Foreground = Brushes.Green;
                    // Adding clears the first name and birth date, checks ckbisCelibataireEnf,
                    // ckbisChargeEnf and ckbisMutuelleEnf, and clears the other three boxes.
                    // Delete and modify keep the fields already loaded.
                    _typOp = "new"; tbPrenomEnf.Text = "";
                    dpDateNaissEnf.Text = ""; ckbisCelibataireEnf.IsChecked = true;
                    ckbisEtudiantEnf.IsChecked = ckbisInfirmeEnf.IsChecked = ckbisAdopteEnf.IsChecked = false;
                    ckbisChargeEnf.IsChecked = ckbisMutuelleEnf.IsChecked = true;

                }
                else if (bt.Name.Contains("Supp"))
                { lbTitre.Content = "Suppression Enfant Code : "; lbTitre.Foreground = Brushes.Red; _typOp = "del"; }
                else { lbTitre.Content = "Modification Enfant Code : "; lbTitre.Foreground = Brushes.Blue; _typOp = "upd"; }

                _blocFormation.Visibility = Visibility.Visible;
                tbPrenomEnf.Focus();

            }
            catch (Exception un) { MessageBox.Show(un.Message, "Erreur", MessageBoxButton.OK); };
        }
        #endregion

        /// <summary>
        /// Clears _typOp so that validating after a cancel passes an empty operation to ManipSuivi.
        /// </summary>
        private void btQuitF_Click(object sender, RoutedEventArgs e)
        { _blocFormation.Visibility = Visibility.Hidden; _typOp = ""; }

        private void btValiderEnf_Click(object sender, RoutedEventArgs e)
        { ManipSuivi(_typOp); }

        #region LesListes
        private void tbListing_Click(object sender, RoutedEventArgs e)
        { ListEmp _list = new ListEmp(); _list.Show(); }
        #endregion
        #endregion
        #region Recherche
        private void tbRecherche_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the search box runs the same search as the button.
            if (e.Key == Key.Return) { btChercher_Click(sender, e); }
        }
        #endregion

        #region Impression
        /// <summary>
        /// Hides the alert, the salary panel and the list while printing so they are left out of
        /// the printed visual. apresImprime shows only the last two again, so the alert stays
        /// hidden.
        /// </summary>
        private void cacheImprime()
        {
            spAlerte.Visibility = wpLesSalaires.Visibility = dgListe.Visibility = Visibility.Hidden;
        }
        private void apresImprime()
        {
            wpLesSalaires.Visibility = dgListe.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Prints wpToImp in landscape after a confirmation and the print dialog. The panels are
        /// hidden only once the dialog is accepted, and they are restored even if printing throws.
        /// </summary>
        private void btImprimer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string quest = "Voulez vous imprimer ce visuel de cet employé ?";
                MessageBoxResult result = MessageBox.Show(quest, "Salaire+ : Impression employé", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    PrintDialog dialog = new PrintDialog();
                    dialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
                    if (dialog.ShowDialog() == true)
                        {
                        cacheImprime();
                        dialog.PrintVisual(wpToImp, "Employé : " + tbNom.Text);
                        apresImprime();
                    }
                }
            }
            catch (Exception) { apresImprime(); }

        }
        #endregion

        #region clotures
        private void btCloture_Click(object sender, RoutedEventArgs e)
        { _newCcout = new Ccout(tbCode.Text); _newCcout.Show(); }
        #endregion

        #region CarriereEmp
        private void btCarriere_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_larechage > 0)
                { _newCarriere = new Carriere(tbCode.Text); _newCarriere.Show(); }
                else { MessageBox.Show("Vous n'avez plus de crédit, veuillez recharger votre logiciel", "Salaire+ : Recharge", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            }
            catch (Exception) { }
        }
        #endregion

        #region Cloture, competences, planification
        private void btClotureEmp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The final settlement is computed at the employee's exit date.
                if (dpDateSortie.SelectedDate.HasValue)
                {
                    // A negative credit would read as a period code and leave Cloture its default credit.
                    _newCloture = new Cloture(tbCode.Text, Math.Max(0, _larechage).ToString(), _NomLicence, _Lutilisateur, dpDateSortie.SelectedDate.Value);
                    // What the closing spent comes back here when its window closes.
                    _newCloture.Closed += (s, a) => _larechage = ((Cloture)s)._larechage;
                    // Show is non-modal, so this handler returns at once and the credit is updated
                    // only later by the Closed handler.
                    _newCloture.Show();
                }
                else { MessageBox.Show("Indiquez d'abord la date de sortie de l'employé", "Salaire+ : Clôture", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            }
            catch (Exception an) { MessageBox.Show(an.Message); }
        }

        private void btCompetence_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_larechage > 0)
                { Competence _competence = new Competence(tbCode.Text); _competence.Show(); }
                else { MessageBox.Show("Vous n'avez plus de crédit, veuillez recharger votre logiciel", "Salaire+ : Recharge", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            }
            catch (Exception) { }
        }

        private void btPlanification_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The leave plan of every covered employee, for the current year.
                if (_larechage > 0)
                { Planification _planif = new Planification(mesEmp, DateTime.Today, _chLogo); _planif.Show(); }
                else { MessageBox.Show("Vous n'avez plus de crédit, veuillez recharger votre logiciel", "Salaire+ : Recharge", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            }
            catch (Exception) { }
        }
        #endregion

        #region contrat
        /// <summary>
        /// Dependants are handled by the contract screen, so this simply forwards to
        /// btContrat_Click.
        /// </summary>
        private void btPersCharge_Click(object sender, RoutedEventArgs e)
        { btContrat_Click(sender, e); }
        #endregion

        #region selectionneEmp
        /// <summary>
        /// Keeps myNav's current position on the selected grid row so the bound detail fields
        /// follow the selection. A cleared selection gives -1, which is passed through as is.
        /// </summary>
        private void dgListe_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                dgListeSelectedIndex = dgListe.SelectedIndex;
                myNav.MoveCurrentToPosition(dgListeSelectedIndex);
            }
            catch (Exception) { }
        }
        #endregion

        #region validation indemnités
        /// <summary>
        /// In mode "I", when an expatriate bonus is already set, recomputes it as 40% of the base
        /// salary. tbPrime is added first when lbPrime starts with "Sur". For example, base 200000
        /// and prime 50000 in "Sur" mode give 100000.
        /// </summary>
        private void tbSalaireBase_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (codeModif == "I" && float.Parse(tbPrimeExpat.Text) > 0)
                {
                    float f1 = float.Parse(tbSalaireBase.Text);
                    f1 = lbPrime.Content.ToString().StartsWith("Sur") ? f1 += float.Parse(tbPrime.Text) : f1;
                    float tauxexpat = 40;
                    f1 *= tauxexpat / 100;
                    tbPrimeExpat.Text = float_to_int(f1);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Repeats the 40% expatriate recalculation when the bonus changes, but only in "Sur" mode.
        /// </summary>
        private void tbPrime_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (codeModif == "I" && lbPrime.Content.ToString().StartsWith("Sur") && float.Parse(tbPrimeExpat.Text) > 0)
                {
                    float f1 = float.Parse(tbSalaireBase.Text);
                    f1 += float.Parse(tbPrime.Text);
                    float tauxexpat = 40;
                    f1 *= tauxexpat / 100;
                    tbPrimeExpat.Text = float_to_int(f1);
                }
                // When the bonus is a family allowance, warns if it exceeds a fifth of the base.
                // With a base of 250000 the cap is 50000, so 60000 warns. The value is kept either
                // way.
                if (lbPrime.Content.ToString().ToLower().Contains("fam"))
                {
                    float allo = float.Parse(tbPrime.Text), salaireB = float.Parse(tbSalaireBase.Text);
                    salaireB /= 5;
                    if (allo > salaireB)
                    { MessageBox.Show("L'allocation familiale doit être inferieure ou égale à 1/5 du salaire de base soit au maximum : " + salaireB, "Salaire+ : Allo familiale", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// A value typed as a percentage becomes that share of the base, plus tbPrime in "Sur"
        /// mode; "35%" on a base of 200000 gives 70000.
        /// </summary>
        private void tbPrimeExpat_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tbPrimeExpat.Text.EndsWith("%"))
                {
                    float f1 = float.Parse(tbSalaireBase.Text);
                    f1 = lbPrime.Content.ToString().StartsWith("Sur") ? f1 += float.Parse(tbPrime.Text) : f1;
                    f1 *= float.Parse(tbPrimeExpat.Text.Replace("%", "")) / 100;
                    tbPrimeExpat.Text = float_to_int(f1);
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region Bulletins
        /// <summary>
        /// Opens a bulletin for the shown employee. The button's Tag text goes where other callers
        /// pass the credit counter. A missing Tag throws and is reported as no employee selected.
        /// </summary>
        private void btBulletin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button b1 = sender as Button;
                _newTraitSalaire = new TraitSalaire(tbCode.Text, b1.Tag.ToString(), _NomLicence);
                _newTraitSalaire.Show();
            }
            catch (Exception) { MessageBox.Show("Aucun employé selectinné !!!", "Salaire+: Bulletin", MessageBoxButton.OK, MessageBoxImage.Hand); }
        }
        #endregion

        /// <summary>
        /// Each change of the displayed code reloads the bulletin state, the contract-end alert,
        /// the children and the other data, in this order.
        /// </summary>
        private void tbCode_TextChanged(object sender, TextChangedEventArgs e)
        { GestionBulletin(tbCode.Text); AlerteFinContrat(tbCode.Text); LoadInfoEnf(tbCode.Text); LoadAutres(tbCode.Text); }

        /// <summary>
        /// When _isSalCatg is set, copies the selected category's Avantage1 to Avantage5 into
        /// tbSalaireBase, tbPrime, tbPrimeLog, tbPrimeTransp and tbPrimeResp. An empty value keeps
        /// the field's current text. With no selection, ElementAt(-1) throws and every field stays
        /// unchanged.
        /// </summary>
        private void cbCatg_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_isSalCatg)
                {
                    var queryCatg = from _ctg in mesCombo.AsEnumerable()
                                    where _ctg.Field<string>("Specifique") == "ctg"
                                    orderby _ctg.Field<string>("CodeBazar")
                                    select _ctg;
                    string avantage1 = queryCatg.ElementAt(cbCatg.SelectedIndex).Field<string>("Avantage1");
                    avantage1 = !string.IsNullOrEmpty(avantage1) ? avantage1 : tbSalaireBase.Text;
                    string avantage2 = queryCatg.ElementAt(cbCatg.SelectedIndex).Field<string>("Avantage2");
                    avantage2 = !string.IsNullOrEmpty(avantage2) ? avantage2 : tbPrime.Text;
                    string avantage3 = queryCatg.ElementAt(cbCatg.SelectedIndex).Field<string>("Avantage3");
                    avantage3 = !string.IsNullOrEmpty(avantage3) ? avantage3 : tbPrimeLog.Text;
                    string avantage4 = queryCatg.ElementAt(cbCatg.SelectedIndex).Field<string>("Avantage4");
                    avantage4 = !string.IsNullOrEmpty(avantage4) ? avantage4 : tbPrimeTransp.Text;
                    string avantage5 = queryCatg.ElementAt(cbCatg.SelectedIndex).Field<string>("Avantage5");
                    avantage5 = !string.IsNullOrEmpty(avantage5) ? avantage5 : tbPrimeResp.Text;

                    tbSalaireBase.Text = avantage1;
                    tbPrime.Text = avantage2;
                    tbPrimeLog.Text = avantage3;
                    tbPrimeTransp.Text = avantage4;
                    tbPrimeResp.Text = avantage5;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Leaves the event unhandled, so the grid sorts as it normally would.
        /// </summary>
        private void dgListe_Sorting(object sender, System.Windows.Controls.DataGridSortingEventArgs e)
        {
        }

        private void btFermerAlerte_Click(object sender, RoutedEventArgs e)
        { spAlerte.Visibility = Visibility.Hidden; }

        /// <summary>
        /// Toggles the alert panel between a 25-pixel bar and its full 452-pixel height. The
        /// current height of 25 is what marks the collapsed state, and the close button's colours
        /// swap with it.
        /// </summary>
        private void btReduireAlerte_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (spAlerte.Height != 25)
                {
                    spAlerte.Height = 25;
                    btReduireAlerte.Content = "+";
                    btReduireAlerte.ToolTip = "Restaurer";
                    spAlerte.Background = Brushes.Transparent;
                    btFermerAlerte.Background = Brushes.Red;
                    btFermerAlerte.Foreground = Brushes.White;
                    btFermerAlerte.BorderBrush = Brushes.Red;
                }
                else
                {
                    spAlerte.Height = 452;
                    btReduireAlerte.Content = "-";
                    btReduireAlerte.ToolTip = "Réduire";
                    spAlerte.Background = Brushes.White;
                    btFermerAlerte.Background = Brushes.Transparent;
                    btFermerAlerte.Foreground = Brushes.Red;
                    btFermerAlerte.BorderBrush = Brushes.Transparent;
                }
            }
            catch (Exception) { }
        }

        #region transvarSoumis
        /// <summary>
        /// Each checkbox is paired with its default fields by the digit in its name. Checking it
        /// disables those fields and the Unchecked handlers enable them again. A name holding
        /// several digits would affect several groups.
        /// </summary>
        private void ckbisImpotSoumi_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox ck1 = sender as CheckBox;

                if (ck1.Name.Contains("1")) { tbDefautImpot1.IsEnabled = false; }
                if (ck1.Name.Contains("2")) { tbDefautImpot2.IsEnabled = false; }
                if (ck1.Name.Contains("3")) { tbDefautImpot3.IsEnabled = false; }
            }
            catch (Exception) { }
        }
        private void ckbisCotizSoumi_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox ck1 = sender as CheckBox;

                if (ck1.Name.Contains("1")) { tbDefautCotizP1.IsEnabled = tbDefautCotiz1.IsEnabled = false; }
                if (ck1.Name.Contains("2")) { tbDefautCotizP2.IsEnabled = tbDefautCotiz2.IsEnabled = false; }
                if (ck1.Name.Contains("3")) { tbDefautCotizP3.IsEnabled = tbDefautCotiz3.IsEnabled = false; }
                if (ck1.Name.Contains("4")) { tbDefautCotizP4.IsEnabled = tbDefautCotiz4.IsEnabled = false; }
            }
            catch (Exception) { }
        }
        private void ckbisImpotSoumi_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox ck1 = sender as CheckBox;

                if (ck1.Name.Contains("1")) { tbDefautImpot1.IsEnabled = true; }
                if (ck1.Name.Contains("2")) { tbDefautImpot2.IsEnabled = true; }
                if (ck1.Name.Contains("3")) { tbDefautImpot3.IsEnabled = true; }
            }
            catch (Exception) { }
        }
        private void ckbisCotizSoumi_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox ck1 = sender as CheckBox;

                if (ck1.Name.Contains("1")) { tbDefautCotizP1.IsEnabled = tbDefautCotiz1.IsEnabled = true; }
                if (ck1.Name.Contains("2")) { tbDefautCotizP2.IsEnabled = tbDefautCotiz2.IsEnabled = true; }
                if (ck1.Name.Contains("3")) { tbDefautCotizP3.IsEnabled = tbDefautCotiz3.IsEnabled = true; }
                if (ck1.Name.Contains("4")) { tbDefautCotizP4.IsEnabled = tbDefautCotiz4.IsEnabled = true; }
            }
            catch (Exception) { }
        }
        private void btSoumission_Click(object sender, RoutedEventArgs e)
        { Soumission.Visibility = Visibility.Visible; }

        private void btQuitSoumission_Click(object sender, RoutedEventArgs e)
        { Soumission.Visibility = Visibility.Hidden; }

        /// <summary>
        /// Saves the shown employee's exemption flags and default values in one transaction. The
        /// flags go into the SQL text as 1 or 0 literals, and the numbers are passed as parameters.
        /// </summary>
        private void btvaliderSoumi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string quest = "Voulez vous valider les données de cette personalisation ?";
                MessageBoxResult result = MessageBox.Show(quest, "Salaire+ : mise à jour personalisation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    Conn.ConnectionString = StrConn;
                    Conn.Open();
                    OleDbTransaction ot = Conn.BeginTransaction();
                    string code = tbCode.Text;
                    string i1 = ckbisImpot1Soumi.IsChecked.Value ? "1" : "0",
                    i2 = ckbisImpot2Soumi.IsChecked.Value ? "1" : "0",
                    i3 = ckbisImpot3Soumi.IsChecked.Value ? "1" : "0",
                    c1 = ckbisCotiz1Soumi.IsChecked.Value ? "1" : "0",
                    c2 = ckbisCotiz2Soumi.IsChecked.Value ? "1" : "0",
                    c3 = ckbisCotiz3Soumi.IsChecked.Value ? "1" : "0",
                    c4 = ckbisCotiz4Soumi.IsChecked.Value ? "1" : "0",
                    V1 = tbDefautImpot1.Text.Replace(",", "."),
                    V2 = tbDefautImpot2.Text.Replace(",", "."),
                    V3 = tbDefautImpot3.Text.Replace(",", "."),
                    v1 = tbDefautCotiz1.Text.Replace(",", "."),
                    v2 = tbDefautCotiz2.Text.Replace(",", "."),
                    v3 = tbDefautCotiz3.Text.Replace(",", "."),
                    v4 = tbDefautCotiz4.Text.Replace(",", ".");
                    // Empty fields are stored as 0. Commas were turned into dots so that the
                    // invariant parse below reads both "12,5" and "12.5" as 12.5.
                    V1 = V1 != "" ? V1 : "0";
                    V2 = V2 != "" ? V2 : "0";
                    V3 = V3 != "" ? V3 : "0";
                    v1 = v1 != "" ? v1 : "0";
                    v2 = v2 != "" ? v2 : "0";
                    v3 = v3 != "" ? v3 : "0";
                    v4 = v4 != "" ? v4 : "0";
                    string p1 = tbDefautCotizP1.Text.Replace(",", "."),
                         p2 = tbDefautCotizP2.Text.Replace(",", "."),
                         p3 = tbDefautCotizP3.Text.Replace(",", "."),
                         p4 = tbDefautCotizP4.Text.Replace(",", ".");
                    p1 = p1 != "" ? p1 : "0";
                    p2 = p2 != "" ? p2 : "0";
                    p3 = p3 != "" ? p3 : "0";
                    p4 = p4 != "" ? p4 : "0";
                    string sQ1 = "update tb_Emp set isImpot1Soumi = " + i1 + ", DefautImpot1 = ?, isImpot2Soumi = " + i2 + ", DefautImpot2 = ?, isImpot3Soumi = " + i3 + ", DefautImpot3 = ?"
                        + ", isCotiz1Soumi = " + c1 + ", DefautCotiz1 = ?, DefautCotizP1 = ?, isCotiz2Soumi = " + c2 + ", DefautCotiz2 = ?, DefautCotizP2 = ?"
                        + ", isCotiz3Soumi = " + c3 + ", DefautCotiz3 = ?, DefautCotizP3 = ?, isCotiz4Soumi = " + c4 + ", DefautCotiz4 = ?, DefautCotizP4 = ? where NumIdent=?";
                    OleDbCommand myCmd = new OleDbCommand(sQ1, Conn, ot);
                    // OleDb parameters are positional, so this order must match the placeholders:
                    // V1, V2, V3, then each v and p pair, with the code last for NumIdent. Any
                    // non-numeric text throws here before the update runs.
                    foreach (string valeur in new string[] { V1, V2, V3, v1, p1, v2, p2, v3, p3, v4, p4 })
                    { myCmd.Parameters.AddWithValue("?", double.Parse(valeur, NumberStyles.Float, CultureInfo.InvariantCulture)); }
                    myCmd.Parameters.AddWithValue("?", code);
                    myCmd.ExecuteNonQuery();
                    ot.Commit();
                    Conn.Close();
                    MessageBox.Show("Données validées avec succès!!!", "Salaire+ : mise à jour personalisation", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception er) { Conn.Close(); MessageBox.Show(er.Message, "Salaire+ : mise à jour personalisation", MessageBoxButton.OK, MessageBoxImage.Hand); }
        }

        /// <summary>
        /// Turns a percentage typed into a field into a fraction, for example "15%" into 0.15
        /// written in the current culture. Text without "%" is left as is.
        /// </summary>
        private void texBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tx1 = sender as TextBox;
                tx1.Text = tx1.Text.EndsWith("%") ? (float.Parse(tx1.Text.Replace("%", "")) / 100).ToString() : tx1.Text;
            }
            catch (Exception) { }
        }
        #endregion
    }
}
