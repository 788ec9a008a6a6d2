/*
 * Handles the window's search, tab, filter, export and print events. The search walks the shared
 * navigator myNav row by row, because the bound text boxes only show the current row. It then
 * syncs dgListe through the dgListeSelectedIndex field, which also marks where to return when
 * nothing matches. The tab handler and the filter both go through ChargerSuiviForSuivi, and
 * _isGlob decides whether the second tab's data is reloaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Printing;
using System.Windows.Documents;
using System.Windows.Input;

namespace Salaire_
{
    /// <summary>
    /// Interaction logic for FraisMedoc.xaml
    /// </summary>
    public partial class FraisMedoc : Window
    {
        #region Boutons principaux
        /// <summary>
        /// Finds the first employee row matching the search box by moving the navigator and reading
        /// the bound text boxes, then selects that row in dgListe; any exception is swallowed.
        /// </summary>
        private void btChercher_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // n is the last row moved to, and -1 means no move was made. feu records that the
                // first pass ran past the last row.
                int n = -1; bool feu = false;
                int nmax = mesEmp.Rows.Count;
                string texteAct = "";
                string texteR = tbChercher.Text.ToUpper();
                if (!string.IsNullOrEmpty(texteR))
                {
                    // The current row is tested before any move, so if the displayed employee
                    // already matches, n stays -1 and the selection is kept. A row matches on an
                    // exact field value, or when its two name fields joined start with the search
                    // text minus spaces: "DUPONT JEAN" becomes "DUPONTJEAN", which matches
                    // "DUPONT" + "JEAN".
                    while (tbNomN.Text.ToUpper() != texteR && tbNomP.Text.ToUpper() != texteR &&
                           tbMatricule.Text.ToUpper() != texteR && tbNumID.Text.ToUpper() != texteR &&
                          (texteAct.StartsWith(texteR.Replace(" ", "")) == false) &&
                          tbSecu.Text.ToUpper() != texteR)
                    {// BoucleRecherche
                        // texteAct is empty until the first move, so the joined-name test only
                        // counts from row 0 on, unless the search text is only spaces, which
                        // matches at once.
                        n++;
                        if (n >= nmax)
                        {
                            feu = true;
                            break;
                        }
                        // Moving the navigator refreshes the bound text boxes, so the next loop
                        // test reads the new row's values.
                        myNav.MoveCurrentToPosition(n);
                        texteAct = tbNomN.Text.ToUpper() + tbNomP.Text.ToUpper();
                    }
                    // The second pass uses a looser rule: the first row, counting from 0, whose
                    // tbNomP value starts with the search text.
                    if (feu == true)
                    {
                        n = -1;
                        while ((tbNomP.Text.ToUpper().StartsWith(texteR)) != true)
                        {
                            n++;
                            // Past the last row nothing matched. The navigator returns to the
                            // previous selection before the warning is shown.
                            if (n >= nmax)
                            {
                                n = -1;
                                myNav.MoveCurrentToPosition(dgListeSelectedIndex);
                                MessageBox.Show("Aucun employé ne correspond à vos données de recherche !!!", "Salaire+ : Recherche", MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            }
                            myNav.MoveCurrentToPosition(n);
                        }
                    }
                    // A real row index replaces the stored selection; -1 keeps the earlier one,
                    // whether that is the current match or the fallback after a failed search.
                    dgListeSelectedIndex = n == -1 ? dgListeSelectedIndex : n;
                    dgListe.SelectedIndex = dgListeSelectedIndex;
                }
                else
                    MessageBox.Show("Saisissez un nom d'employé, un numéro de matricule ou un indentifiant d'abord !!!", "Salaire+ : Recherche", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tab 0 shows border1; tabs 1 and 2 hide it. Tabs 0 and 2 clear _isGlob, so the next visit
        /// to tab 1 calls ReLoadGlobal again.
        /// </summary>
        private void tbContFrais_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                if (tbContFrais.SelectedIndex == 0)
                {
                    _isGlob = false;
                    border1.Visibility = System.Windows.Visibility.Visible;
                }
                if (tbContFrais.SelectedIndex == 1)
                {
                    border1.Visibility = System.Windows.Visibility.Hidden;
                    if (_isGlob == false)
                        ReLoadGlobal();
                }
                if (tbContFrais.SelectedIndex == 2)
                {
                    _isGlob = false;
                    border1.Visibility = System.Windows.Visibility.Hidden;
                    // The follow-up list is reloaded unfiltered only while _frTime is true.
                    if (_frTime)

                        ChargerSuiviForSuivi(false);
                }
            }
            catch (Exception) { }
        }

        #endregion
        private void tbValeurFiltre_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the filter value box runs the same path as the filter button.
            if (e.Key == Key.Enter)
            {
                btFiltrer_Click(sender, e);
            }
        }

        private void btFiltrer_Click(object sender, RoutedEventArgs e)
        {
            // "Tous" in the variable box means no filter, so the list is loaded with false; any
            // other choice applies the filter.
            if (cbVariableFiltre.Text != "Tous")
                ChargerSuiviForSuivi(true);
            else ChargerSuiviForSuivi(false);
        }


        private void btExporter2_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Sends the mesParEmp table to _Export.Exporter_Exl; a failure is reported with
                // its message rather than swallowed.
                _Export.Exporter_Exl(mesParEmp, false, true);
            }
            catch (Exception err)
            { MessageBox.Show(err.Message); }

        }

        private void btExporter3_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Same export path as the previous button, for the mesRapports table.
                _Export.Exporter_Exl(mesRapports, false, true);
            }
            catch (Exception err)
            { MessageBox.Show(err.Message); }

        }

        private void btImprimer1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Printing is skipped with a notice when dgRembours is empty, even though the
                // document is built elsewhere.
                if (dgRembours.Items.Count > 0)
                {
                    // Create the print dialog object
                    System.Windows.Controls.PrintDialog pDialog = new System.Windows.Controls.PrintDialog();

                    // Display the dialog. This returns true if the user presses the Print button.
                    Nullable<Boolean> print = pDialog.ShowDialog();
                    if (print == true)
                    {
                        System.Windows.Controls.Button bt = sender as System.Windows.Controls.Button;
                        // One handler serves more than one button: a sender whose name ends in
                        // "Rapport" builds the document with true, any other with false.
                        FlowDocument doc = bt.Name.EndsWith("Rapport") ? documentImpression(true) : documentImpression(false);
                        doc.Name = "ImpotImprime";
                        IDocumentPaginatorSource idpSource = doc;
                        pDialog.PrintDocument(idpSource.DocumentPaginator, "Impression suivi frais");
                    }
                }
                else
                    MessageBox.Show("Il n'y a rien à imprimer!!!", "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception) { }
        }

        private void btImprimer2_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The global document is printed only when dgParPerso has rows.
                if (dgParPerso.Items.Count > 0)
                {
                    // Create the print dialog object
                    System.Windows.Controls.PrintDialog pDialog = new System.Windows.Controls.PrintDialog();

                    // Display the dialog. This returns true if the user presses the Print button.
                    Nullable<Boolean> print = pDialog.ShowDialog();
                    if (print == true)
                    {
                        FlowDocument doc = documentImpressionGlobal();
                        doc.Name = "ImpotImprime";
                        IDocumentPaginatorSource idpSource = doc;
                        pDialog.PrintDocument(idpSource.DocumentPaginator, "Impression suivi global");
                    }
                }
                else
                    MessageBox.Show("Il n'y a rien à imprimer!!!", "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception) { }
        }

        private void btImprimer3_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            try
            {
                if (dgAllForRapport.Items.Count > 0)
                {
                    // Create the print dialog object and set options
                    System.Windows.Controls.PrintDialog pDialog = new System.Windows.Controls.PrintDialog();
                    // Landscape is set on the print ticket before the dialog opens, so the dialog
                    // starts with that orientation and the wide report uses it unless the user
                    // changes it.
                    pDialog.PrintTicket.PageOrientation = PageOrientation.Landscape;

                    // Display the dialog. This returns true if the user presses the Print button.
                    Nullable<Boolean> print = pDialog.ShowDialog();
                    if (print == true)
                    {
                        FlowDocument doc = documentImpressionRapport();
                        doc.Name = "ImpotImprime";
                        IDocumentPaginatorSource idpSource = doc;
                        pDialog.PrintDocument(idpSource.DocumentPaginator, "Impression rapport frais");
                    }
                }
                else
                    MessageBox.Show("Il n'y a rien à imprimer!!!", "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Asterisk);

            }
            catch (Exception) { }
        }

    }
}
