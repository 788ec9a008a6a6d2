/*
 * Handles the buttons and rate boxes of the salary-slip window: saving, editing, deleting,
 * stepping between periods and printing one pay slip. Saving and deleting go through ManipTrait
 * with a one-letter code ('I', 'U' or 'D'), chosen from codeAuto and codeModif. Editing and rate
 * changes re-run loadTrait(true). Deletion is refused while mesEncod holds rows, and the bulk path
 * calls ChargerTraitSalaire for each active employee before checking mesTrait. The rate boxes
 * share the _reload flag, which is set on focus and cleared on leaving, so they recompute only
 * while one of them is being edited and _isFirst is set.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data.SqlClient;
using System.Windows.Threading;
using System.Security.AccessControl;
using System.Windows.Markup;
using System.Printing;
using System.Windows.Xps.Serialization;


namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour Cloture.xaml
    /// </summary>
    public partial class TraitSalaire : Window
    {
        public void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With codeAuto "AI" and codeModif "I", the slip is inserted straight away, with
                // no confirmation, no success message and no change to the buttons.
                if (codeAuto == "AI" && codeModif == "I")
                {
                    ManipTrait('I');
                }
                else
                {
                    // An update is offered only when codeAuto is not "AI", so with codeAuto "AI"
                    // and codeModif "U" neither branch runs and nothing is saved.
                    if (codeModif == "U" && codeAuto != "AI")
                    {
                        string msg = "Voulez vous porter les modifications sur cet bulletin de salaire ?";
                        MessageBoxResult result = MessageBox.Show(msg, "Salaire+ : Modification bulletin de salaire", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            ManipTrait('U');
                            MessageBox.Show(msgfAjout, "Salaire+ : Modification bulletin de salaire", MessageBoxButton.OK, MessageBoxImage.Information);
                            // The buttons change only after ManipTrait returns, so a save that
                            // throws leaves saving enabled and printing unchanged.
                            btEnregistrer.IsEnabled = false;
                            btImprimer.IsEnabled = true;
                        }
                    }
                    if (codeModif == "I")
                    {
                        string msg = "Voulez vous enregistrer cet bulletin de salaire ?";
                        MessageBoxResult result = MessageBox.Show(msg, "Salaire+ : Nouveau bulletin de salaire", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            ManipTrait('I');
                            MessageBox.Show(msgfAjout, "Salaire+ : Nouveau bulletin de salaire", MessageBoxButton.OK, MessageBoxImage.Information);
                            btEnregistrer.IsEnabled = false;
                            btImprimer.IsEnabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from ManipTrait or the dialogs end up here and are shown with their
                // message only.
                MessageBox.Show(ex.Message, "Salaire+ : Enregistrement bulletin de salaire", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btModifer_Click(object sender, RoutedEventArgs e)
        {
            // Recomputes the slip through loadTrait(true) and allows it to be saved again.
            loadTrait(true);
            btEnregistrer.IsEnabled = true;
        }

        public void btSupprimer_Click(object sender, RoutedEventArgs e)
        {
            string msg = "Voulez vous supprimer les bulletins du mois sélectionné de tous les employés dans la liste déroulante ?";
            MessageBoxResult result = MessageBox.Show(msg, "Salaire+ : Suppression bulettin", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // A single row in mesEncod blocks every deletion, the bulk one included, and
                // nothing is deleted.
                if (mesEncod.Rows.Count > 0)
                {
                    MessageBox.Show("Désolé, vous ne pouvez pas supprimer les bulletins encodés", "Salaire+ : Suppression bulettin", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // The bulk path needs the box ticked and more than one entry in cbEmploye;
                // otherwise only the slip shown is considered.
                if (ckbTousAtOne.IsChecked == true && cbEmploye.Items.Count > 1)
                {
                    // Every employee of the list, for the period and salary type chosen in the
                    // new-slip panel (the period code is built as in btvaliderNT_Click).
                    _codPlus = cbTypeSalaire.Text.StartsWith("T") ? "-13M" : cbTypeSalaire.Text.StartsWith("C") ? "-CNG" : cbTypeSalaire.Text.StartsWith("G") ? "-GRT" : "";
                    // The month is padded to two digits, so month 3 gives "03" and the code
                    // becomes the year, "-", "03". A salary type starting with "T" gives the year
                    // followed by "-13M" instead.
                    String _periode = laDate_periode.Month.ToString(); _periode = _periode.Length == 1 ? "0" + _periode : _periode;
                    _coperiBis = string.IsNullOrEmpty(_codPlus) ? laDate_periode.Year + "-" + _periode : laDate_periode.Year + _codPlus;
                    // The employees come from mesEmp, not from the items of cbEmploye. They are
                    // those active on laDate_periode: no exit date or one strictly after it, and
                    // an entry date on or before it.
                    var mesCA = (from emp in mesEmp.AsEnumerable() where (emp.Field<DateTime?>("DateSortieEmp") == null || emp.Field<DateTime>("DateSortieEmp") > laDate_periode) && emp.Field<DateTime>("DateEntreEmp") <= laDate_periode select emp.Field<String>("NumIdent")).ToList();
                    foreach (String _cEmp in mesCA)
                    {
                        // _codeEmp is left holding the last employee processed once the loop ends.
                        _codeEmp = _cEmp;
                        // The check below reads mesEncod and mesTrait after this call, each time
                        // for the employee just loaded.
                        ChargerTraitSalaire(_codeEmp);
                        // Only a saved slip that is not encoded is deleted.
                        if (mesEncod.Rows.Count == 0 && mesTrait.AsEnumerable().Any(_TE => _TE.Field<string>("CodePeriode") == _coperiBis))
                            ManipTrait('D');
                    }
                }
                else if (mesTrait.AsEnumerable().Any(_TE => _TE.Field<string>("CodePeriode") == Convert.ToString(lbCodePeriode.Content)))
                {
                    // A single slip is deleted only if mesTrait has a row whose period matches the
                    // code shown in lbCodePeriode.
                    ManipTrait('D');
                }
                else
                {
                    MessageBox.Show("Il n'y a aucun bulletin enregistré à supprimer", "Salaire+ : Suppression bulettin", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // After the bulk path this message appears even when no employee had a slip to
                // delete.
                string msgs = "Bulettin supprimé avec succès...";
                MessageBox.Show(msgs, "Salaire+ : Suppression bulettin", MessageBoxButton.OK, MessageBoxImage.Information);
                
                btImprimer.IsEnabled = false;
                btSupprimer.IsEnabled = false;
            }
        }

        private void btPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // The first part of the period code lands in mois and the second in jr, for example
            // "2023-07" gives "2023" and "07".
            string[] listP = lbCodePeriode.Content.ToString().Split('-');
            string mois = listP[0];
            string jr = listP[1];

            // When the decremented second part comes back as "0", it wraps to "12" and the first
            // part is decremented, so the first month steps back to the twelfth of the part
            // before.
            jr = DecrementNum(jr);
            if (jr == "0")
            {
                jr = "12";
                mois = DecrementNum(mois);
            }

            // A one-digit result such as "9" is padded to "09" so the code keeps the two-digit
            // form used when periods are built.
            jr = (jr.Length == 1) ? "0" + jr : jr;
            string lbMois = mois + "-" + jr;
            // msgPerso is set before Recherche is called and names the direction of the step.
            msgPerso = "Il existe un bulletin enregistré precedent ";
            Recherche(lbMois);
        }

        private void btSuivant_Click(object sender, RoutedEventArgs e)
        {
            string[] listP = lbCodePeriode.Content.ToString().Split('-');
            string mois = listP[0];
            string jr = listP[1];

            jr = IncrementNum(jr);
            // "13" wraps to "01" and the first part is incremented, so the twelfth month steps to
            // the first of the next part.
            if (jr == "13")
            {
                jr = "01";
                mois =IncrementNum(mois);
            }

            jr = (jr.Length == 1) ? "0" + jr : jr;
            string lbMois = mois + "-" + jr;
            msgPerso = "Il existe un bulletin enregistré suivant ";
            Recherche(lbMois);
        }
        private void tbTauxMajoration_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The slip is recomputed on each keystroke only while a rate box has focus (_reload)
            // and _isFirst is set.
            if (_reload && _isFirst)
            {
                loadTrait(true);

            }
        }

        private void tbTauxPrime_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_reload && _isFirst)
            {
                loadTrait(true);

            }
        }
        private void tbToReload_GotFocus(object sender, RoutedEventArgs e)
        {
            // The flag that lets the TextChanged handlers recompute is raised here.
            _reload = true;
        }

        private void tbReload_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_reload)
            {

                if (_isFirst)
                {
                    // One last recompute on leaving the box, then the flag is cleared so that
                    // later text changes do nothing.
                    loadTrait(true);

                }
                _reload = false;
            }
        }

        private void btValider_Click(object sender, RoutedEventArgs e)
        {
        }

        public void btImprimer_Click(object sender, RoutedEventArgs e)
        {
            // Any exception while building or sending the document is caught and dropped, so a
            // failed print shows no message.
            try
            {
                System.Windows.Controls.PrintDialog printDlg = new System.Windows.Controls.PrintDialog();
                // With _isImprAuto set there is no question and no dialog; the document goes to
                // the printer that PrintDialog holds by default.
                if (!_isImprAuto)
                {
                    string msg = "Voulez vous imprimer ce bulletin ?";
                    MessageBoxResult result = MessageBox.Show(msg, "Salaire+ : Impression bulletin", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        if (printDlg.ShowDialog() == true)
                        {
                            FlowDocument doc = documentImpression();
                            doc.Name = "BulletinImprime";
                            IDocumentPaginatorSource idpSource = doc;
                            // The print job is named "Bulletin_" followed by the period code, "-"
                            // and the employee code.
                            printDlg.PrintDocument(idpSource.DocumentPaginator, "Bulletin" + "_" + lbCodePeriode.Content + "-" + _codeEmp);
                        }
                    }
                }
                else
                {
                    FlowDocument doc = documentImpression();
                    doc.Name = "BulletinImprime";
                    IDocumentPaginatorSource idpSource = doc;
                    printDlg.PrintDocument(idpSource.DocumentPaginator, "Bulletin" + "_" + lbCodePeriode.Content + "-" + _codeEmp);
                }
            }
            catch (Exception) { }
        }

    }
}
