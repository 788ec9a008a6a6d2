/*
 * Handles the final settlement window's buttons for saving, reopening for changes, deleting and
 * printing, plus the text-box events that rerun the calculation. codeModif drives the buttons: "I"
 * marks a settlement prepared but not saved, "U" one that is saved, and anything else means none.
 * A save switches it from "I" to "U", and a delete clears it. Writing is left to ManipTrait and
 * computing to loadTrait; msgfAjout carries ManipTrait's outcome back, while _reload and _isFirst
 * decide when an edit recomputes. Printing builds a FlowDocument from the values the window shows
 * at that moment and sends it through a PrintDialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour Cloture.xaml : enregistrement, modification, suppression et
    /// impression du solde de tout compte (période "année-SLD").
    /// </summary>
    public partial class Cloture : Window
    {
        /// <summary>
        /// Puts back the contribution rates of the configuration before a new calculation.
        /// </summary>
        private void RestaurerTauxCotiz()
        {
            // Each of the four contributions has an employee rate and an employer rate. They are
            // copied pair by pair from the _tCtz fields, which this method never changes.
            _tauxCotizEmp  = _tCtz1E;
            _tauxCotizPat  =  _tCtz1P;

            _tauxCotizEmp2 =  _tCtz2E; 
            _tauxCotizPat2 =  _tCtz2P;

            _tauxCotizEmp3 =  _tCtz3E;
            _tauxCotizPat3 =  _tCtz3P;

            _tauxCotizEmp4 =  _tCtz4E;
            _tauxCotizPat4 =  _tCtz4P;
        }

        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // codeModif is "I" when ChargerTraitSalaire prepared a new closing (credit left) and
                // "U" when it reopened the saved one; otherwise there is nothing to save.
                if (codeModif == "I")
                {
                    // ManipTrait writes DatePaieP from dpDatePaie and cuts the cost-centre date
                    // from it, so a new closing needs it.
                    if (dpDatePaie.SelectedDate == null)
                    {
                        MessageBox.Show("Veuillez indiquer la date de paie du solde de tout compte", "Salaire+ : Nouveau solde de tout compte", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        dpDatePaie.Focus();
                        return;
                    }
                    string msg = "Voulez vous enregistrer ce solde de tout compte ?";
                    MessageBoxResult result = MessageBox.Show(msg, "Salaire+ : Nouveau solde de tout compte", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    // Answering No leaves codeModif, the buttons and the database as they were.
                    if (result == MessageBoxResult.Yes)
                    {
                        // Emptied before the call so that only this call's message is tested.
                        msgfAjout = "";
                        ManipTrait('I');
                        // ManipTrait shows its own error and leaves "Cela peut arriver..." in msgfAjout.
                        if (!msgfAjout.StartsWith("Cela"))
                        {
                            // On success, msgfAjout holds ManipTrait's confirmation, which is
                            // shown as it is.
                            MessageBox.Show(msgfAjout, "Salaire+ : Nouveau solde de tout compte", MessageBoxButton.OK, MessageBoxImage.Information);
                            // The closing now exists: a later save updates it instead of inserting
                            // a second row for the same period.
                            codeModif = "U";
                            // Save stays off until Modifier recomputes, and printing is offered
                            // only for a saved settlement.
                            btEnregistrer.IsEnabled = false;
                            btImprimer.IsEnabled = true;
                        }
                    }
                }
                else if (codeModif == "U")
                {
                    string msg = "Voulez vous porter les modifications sur ce solde de tout compte ?";
                    MessageBoxResult result = MessageBox.Show(msg, "Salaire+ : Modification solde de tout compte", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        msgfAjout = "";
                        ManipTrait('U');
                        if (!msgfAjout.StartsWith("Cela"))
                        {
                            MessageBox.Show(msgfAjout, "Salaire+ : Modification solde de tout compte", MessageBoxButton.OK, MessageBoxImage.Information);
                            btEnregistrer.IsEnabled = false;
                            btImprimer.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    // Reached when codeModif is neither "I" nor "U", so no settlement is open for
                    // this employee.
                    MessageBox.Show("Aucun solde de tout compte à enregistrer pour cet employé", "Salaire+ : Solde tout compte", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Solde tout compte", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btModifer_Click(object sender, RoutedEventArgs e)
        {
            // A settlement not yet saved is simply recomputed from the values on screen and can
            // then be saved.
            if (codeModif == "I")
            {
                loadTrait(true);
                btEnregistrer.IsEnabled = true;
            }
            else if (codeModif == "U")
            {
                // A reopened closing only holds the saved figures: the first pass of loadTrait
                // (dates, reference salary, seniority) is run again from the employee's data. That
                // pass resets the bonuses and deductions, so the saved ones are put back and the
                // calculation is run once more with them.
                string[] avan = { tbRevenuAutreAvan1.Text, tbRevenuAutreAvan2.Text, tbRevenuAutreAvan3.Text };
                string[] ret = { tbRetenuAutreRetenu1.Text, tbRetenuAutreRetenu2.Text, tbRetenuAutreRetenu3.Text };

                // Rates go back to the configuration values before loadTrait(false) recomputes
                // from the employee's data.
                RestaurerTauxCotiz();
                loadTrait(false);

                tbRevenuAutreAvan1.Text = avan[0];
                tbRevenuAutreAvan2.Text = avan[1];
                tbRevenuAutreAvan3.Text = avan[2];
                tbRetenuAutreRetenu1.Text = ret[0];
                tbRetenuAutreRetenu2.Text = ret[1];
                tbRetenuAutreRetenu3.Text = ret[2];
                // _reload is held true only for this pass. While it and _isFirst are both true, a
                // text change in tbTauxMajoration or tbTauxPrime also runs loadTrait(true). It is
                // cleared afterwards so later changes do not.
                _reload = true;
                loadTrait(true);
                _reload = false;
                btEnregistrer.IsEnabled = true;
            }
            else
            {
                MessageBox.Show("Aucun solde de tout compte à modifier pour cet employé", "Salaire+ : Solde tout compte", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void btSupprimer_Click(object sender, RoutedEventArgs e)
        {
            // Only a saved closing (reopened, or saved in this window) can be deleted.
            if (codeModif != "U")
            {
                MessageBox.Show("Aucun solde de tout compte enregistré pour cet employé", "Salaire+ : Suppression solde de tout compte", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            string msg = "Voulez vous supprimer le solde de tout compte " + lbCodePeriode.Content + " de " + tbNom.Text + " ?";
            MessageBoxResult result = MessageBox.Show(msg, "Salaire+ : Suppression solde de tout compte", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // mesEncod holds the rows marking this settlement as encoded. A single row is
                // enough to refuse the delete before anything is written.
                if (mesEncod.Rows.Count > 0)
                {
                    MessageBox.Show("Désolé, vous ne pouvez pas supprimer un solde de tout compte encodé", "Salaire+ : Suppression solde de tout compte", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                msgfAjout = "";
                // "D" removes the saved settlement. On failure, msgfAjout starts with "Cela", so
                // the buttons and codeModif stay unchanged.
                ManipTrait('D');
                if (!msgfAjout.StartsWith("Cela"))
                {
                    MessageBox.Show("Solde de tout compte supprimé avec succès...", "Salaire+ : Suppression solde de tout compte", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Nothing saved is left to print. codeModif is cleared so that Enregistrer,
                    // Modifier and Supprimer report nothing to do unless ChargerTraitSalaire
                    // prepares a new settlement.
                    btImprimer.IsEnabled = false;
                    codeModif = "";
                    // Reloads the employee: a new closing is prepared when credit is left.
                    ChargerTraitSalaire(_codeEmp);
                }
            }
        }

        /// <summary>
        /// Recomputes on every text change of the rate, but only while both flags are true. With
        /// _reload false, text set into the box causes no recalculation.
        /// </summary>
        private void tbTauxMajoration_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_reload && _isFirst)
            {
                loadTrait(true);
            }
        }

        /// <summary>
        /// Same rule as for tbTauxMajoration, applied to the bonus rate.
        /// </summary>
        private void tbTauxPrime_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_reload && _isFirst)
            {
                loadTrait(true);
            }
        }

        /// <summary>
        /// Entering a box wired to this handler arms the recalculation that the TextChanged or
        /// LostFocus handlers perform.
        /// </summary>
        private void tbToReload_GotFocus(object sender, RoutedEventArgs e)
        {
            _reload = true;
        }

        /// <summary>
        /// Leaving the box recomputes once when armed and _isFirst holds, then disarms. Leaving
        /// another box without entering it again does nothing.
        /// </summary>
        private void tbReload_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_reload)
            {
                if (_isFirst)
                {
                    loadTrait(true);
                }
                _reload = false;
            }
        }

        /// <summary>
        /// With _isImprAuto set, printing starts without any question. In both cases the document
        /// is rebuilt from the current values.
        /// </summary>
        private void btImprimer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Created before the check so that automatic printing can use it without
                // ShowDialog, which means the default printer with default settings.
                PrintDialog printDlg = new PrintDialog();
                if (!_isImprAuto)
                {
                    string msg = "Voulez vous imprimer ce solde de tout compte ?";
                    MessageBoxResult result = MessageBox.Show(msg, "Salaire+ : Impression solde de tout compte", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    // Declining the question or cancelling the print dialog returns before the
                    // document is built.
                    if (result != MessageBoxResult.Yes || printDlg.ShowDialog() != true) return;
                }
                FlowDocument doc = documentImpression();
                doc.Name = "BulletinImprime";
                IDocumentPaginatorSource idpSource = doc;
                // The job is named Bulletin_ followed by the period code, a dash and the employee
                // code.
                printDlg.PrintDocument(idpSource.DocumentPaginator, "Bulletin_" + lbCodePeriode.Content + "-" + _codeEmp);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Impression solde de tout compte", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // IMPRESSION
        FlowDocument documentImpression()
        {
            // Builds the printable settlement slip from what the window shows: company header,
            // title and employee, one line per amount of the window (label, base, rate, gain,
            // employee deduction, employer rate and share), the period and yearly totals, the net
            // in words, the notes and the signatures. Lines whose amounts are empty or zero are
            // left out.
            FlowDocument fd = new FlowDocument();
            try
            {
                fd.Name = "flowDoc";
                fd.FontFamily = new FontFamily("Arial");
                fd.FontSize = 11.5;
                // A column width this large keeps the whole page in a single column.
                fd.ColumnWidth = 850;
                // Minimum page height in device-independent units of 1/96 inch, about 11.7 inches.
                fd.MinPageHeight = 1120;
                fd.Foreground = Brushes.Black;
                fd.FontWeight = FontWeights.ExtraLight;

                #region ENTETE
                // A borderless two-column header: logo and company details on the left; date,
                // title and employee on the right.
                Table te = new Table();
                te.Margin = new Thickness(20, 0, 30, 0);
                te.CellSpacing = 0;
                fd.Blocks.Add(te);
                te.Columns.Add(new TableColumn());
                te.Columns.Add(new TableColumn());
                TableRowGroup trEnt = new TableRowGroup();
                te.RowGroups.Add(trEnt);
                TableRow rEnt = new TableRow();
                trEnt.Rows.Add(rEnt);

                // NOM LOGO + INFO
                TableCell tc1 = new TableCell();
                Paragraph logE = new Paragraph();
                // With no logo in the window, the paragraph stays empty and the company name
                // follows directly.
                if (imgLogoS.Source != null)
                {
                    Image monLogo = new Image();
                    monLogo.Height = 75;
                    monLogo.Source = imgLogoS.Source;
                    logE.Inlines.Add(monLogo);
                }
                tc1.Blocks.Add(logE);
                Paragraph infS = new Paragraph(new Run(Convert.ToString(lbSocieteImp.Content)));
                infS.FontSize = 14;
                infS.FontWeight = FontWeights.Bold;
                tc1.Blocks.Add(infS);
                // Each label prints one line with no spacing, empty when the label is.
                foreach (Label lb in new Label[] { lbAdresse, lbContact, lbRCCM, lbNIF, lbNumSSS })
                {
                    Paragraph pS = new Paragraph(new Run(Convert.ToString(lb.Content)));
                    pS.Margin = new Thickness(0);
                    tc1.Blocks.Add(pS);
                }
                rEnt.Cells.Add(tc1);

                // TITRE + EMPLOYE
                TableCell tc2 = new TableCell();
                tc2.TextAlignment = TextAlignment.Right;
                // Today's date is printed here, not the pay date, which appears with the employee
                // lines.
                tc2.Blocks.Add(new Paragraph(new Run(DateTime.Today.ToShortDateString())));
                Paragraph titre = new Paragraph(new Run("SOLDE DE TOUT COMPTE"));
                titre.FontSize = 20;
                titre.Foreground = Brushes.CadetBlue;
                titre.FontFamily = new FontFamily("Segoe UI");
                titre.Margin = new Thickness(0);
                tc2.Blocks.Add(titre);
                tc2.Blocks.Add(new Paragraph(new Run("Période : " + lbCodePeriode.Content + " " + _MoisLettre)));
                Paragraph pNom = new Paragraph(new Run(tbNom.Text));
                pNom.FontSize = 14;
                pNom.FontWeight = FontWeights.Bold;
                pNom.Margin = new Thickness(0);
                tc2.Blocks.Add(pNom);
                // Label and value lines from the employee boxes. An unset date prints as nothing
                // after its label.
                string[] infoEmp = {
                    "Matricule : " + tbMatricule.Text + "    " + lbSecu.Content + " " + tbSecu.Text,
                    "Catégorie : " + tbCatg.Text + "    Statut : " + tbStatut.Text,
                    "Fonction : " + tbFonction.Text,
                    "Département : " + tbDeptEmp.Text,
                    "Ancienneté : " + tbAnciennete.Text + "    Charges : " + tbNbrCharge.Text,
                    "Date d'entrée : " + (dpDateEntree.SelectedDate.HasValue ? dpDateEntree.SelectedDate.Value.ToShortDateString() : "") +
                    "    Date de fin : " + (dpDateFin.SelectedDate.HasValue ? dpDateFin.SelectedDate.Value.ToShortDateString() : ""),
                    "Motif : " + tbMotifFin.Text,
                    lbSalaireBrutRef.Content + " " + tbSalaireRef.Text + "    Jours de congé : " + tbJourCong.Text,
                    "Paiement : " + cbType.Text + " " + tbNumBank.Text + "    Date de paie : " + (dpDatePaie.SelectedDate.HasValue ? dpDatePaie.SelectedDate.Value.ToShortDateString() : "")
                };
                foreach (string s in infoEmp)
                {
                    Paragraph pE = new Paragraph(new Run(s));
                    pE.Margin = new Thickness(0);
                    tc2.Blocks.Add(pE);
                }
                rEnt.Cells.Add(tc2);
                #endregion

                #region LIGNES
                Table t = new Table();
                t.Margin = new Thickness(20, 10, 30, 0);
                t.CellSpacing = 0;
                t.BorderBrush = Brushes.Green;
                t.BorderThickness = new Thickness(1);
                fd.Blocks.Add(t);
                // Désignation, Base, Taux, Gain, Retenue, Taux pat., Part patronale
                double[] largeur = { 250, 90, 60, 95, 95, 60, 95 };
                // The fixed widths total 745 units (250+90+60+95+95+60+95). With the 20 and 30
                // margins, that fits inside the 850 column width.
                foreach (double l in largeur) t.Columns.Add(new TableColumn() { Width = new GridLength(l) });
                TableRowGroup trgroup = new TableRowGroup();
                t.RowGroups.Add(trgroup);

                // Adds one row of seven cells, and any entry beyond the array's end is blank, so a
                // five-entry array leaves both employer columns empty. Bold rows get a grey
                // background; they serve as the header and the group totals.
                Action<string[], bool> ligne = (val, gras) =>
                {
                    TableRow r = new TableRow();
                    if (gras) { r.FontWeight = FontWeights.Bold; r.Background = Brushes.WhiteSmoke; }
                    for (int i = 0; i < largeur.Length; i++)
                    {
                        TableCell c = new TableCell(new Paragraph(new Run(i < val.Length ? val[i] : "")));
                        c.TextAlignment = i == 0 ? TextAlignment.Left : TextAlignment.Right;
                        c.Padding = new Thickness(3, 1, 3, 1);
                        c.BorderBrush = Brushes.LightGray;
                        c.BorderThickness = new Thickness(0, 0, 1, 1);
                        r.Cells.Add(c);
                    }
                    trgroup.Rows.Add(r);
                };
                // A line is printed only when one of its amounts is set.
                Func<string, bool> vide = s => string.IsNullOrEmpty(s) || s == "0";
                // Looks only at gain (index 3), deduction (4) and, for seven-entry arrays,
                // employer share (6), so base and rate alone never print a line. Example: a
                // contribution with an empty gain, a deduction of "0" and an employer share of
                // "1500" is printed.
                Action<string[]> detail = val =>
                {
                    if (!vide(val[3]) || !vide(val[4]) || (val.Length > 6 && !vide(val[6]))) ligne(val, false);
                };
                // The rows CreateAutres adds: allowance rows keep the label at child 3 and the
                // amount at child 5, deduction rows the label at child 2 and the amount at child 4.
                Action<StackPanel, int, int, bool> autres = (sp, iNom, iMont, isRetenue) =>
                {
                    foreach (UIElement el in sp.Children)
                    {
                        Panel w = el as Panel;
                        // Children that are not panels, or that have too few children to reach the
                        // amount, are skipped.
                        if (w == null || w.Children.Count <= iMont) continue;
                        TextBox tNom = w.Children[iNom] as TextBox;
                        TextBox tMont = w.Children[iMont] as TextBox;
                        if (tNom == null || tMont == null) continue;
                        // A deduction's amount goes in the deduction column and an allowance's in
                        // the gain column; base and rate stay empty.
                        detail(isRetenue ? new[] { tNom.Text, "", "", "", tMont.Text } : new[] { tNom.Text, "", "", tMont.Text, "" });
                    }
                };

                // Column heads, printed bold whatever the amounts.
                ligne(new[] { "Désignation", "Base", "Taux", "Gain", "Retenue", "Taux", "Part pat." }, true);

                // A. Indemnités légales
                detail(new[] { tbNomSB.Text, tbSalaireBase.Text, tbTauxMajoration.Text, tbRevenuSB.Text, "" });
                detail(new[] { tbNomPrime.Text, tbBasePrime.Text, tbTauxPrime.Text, tbRevenuPR.Text, "" });
                detail(new[] { tbNomIndemL.Text, tbBaseL.Text, tbTL.Text, tbRevenuIdL.Text, "" });
                detail(new[] { tbNomIndemT.Text, tbBaseT.Text, tbTT.Text, tbRevenuIdT.Text, "" });
                detail(new[] { tbNomIndemR.Text, tbBaseR.Text, tbTR.Text, tbRevenuIdR.Text, "" });
                detail(new[] { tbNomIndemI.Text, tbBaseI.Text, tbTI.Text, tbRevenuIdI.Text, "" });
                // Rows added to spAutIdFix follow the fixed allowances and come before the
                // overtime lines.
                autres(spAutIdFix, 3, 5, false);
                detail(new[] { tbNomHeureSup1.Text, tbBaseHS1.Text, tbTHS1.Text, tbRevenuIdHS1.Text, "" });
                detail(new[] { tbNomHeureSup2.Text, tbBaseHS2.Text, tbTHS2.Text, tbRevenuIdHS2.Text, "" });
                detail(new[] { tbNomHeureSup3.Text, tbBaseHS3.Text, tbTHS3.Text, tbRevenuIdHS3.Text, "" });
                detail(new[] { tbNomHeureSup4.Text, tbBaseHS4.Text, tbTHS4.Text, tbRevenuIdHS4.Text, "" });
                // Group totals go through ligne rather than detail, so they print even when zero.
                ligne(new[] { tbHeureSup.Text, "", "", tbRevenuHeureSup.Text, "" }, true);

                // B. Bonus extra-légaux
                detail(new[] { tbNomAutreAvan1.Text, tbBaseAutreAvan1.Text, tbTAutreAvan1.Text, tbRevenuAutreAvan1.Text, "" });
                detail(new[] { tbNomAutreAvan2.Text, tbBaseAutreAvan2.Text, tbTAutreAvan2.Text, tbRevenuAutreAvan2.Text, "" });
                detail(new[] { tbNomAutreAvan3.Text, tbBaseAutreAvan3.Text, tbTAutreAvan3.Text, tbRevenuAutreAvan3.Text, "" });
                autres(spAutIdVar, 3, 5, false);
                ligne(new[] { tbAutreAvan.Text, "", "", tbRevenuAutreAvan.Text, "" }, true);

                // Cotisations sociales
                detail(new[] { tbNomCotiz.Text, tbBaseCotiz.Text, tbTauxCotizEmp.Text, "", tbRetenuCotizEmp.Text, tbTauxCotizPat.Text, tbRetenuCotizPat.Text });
                detail(new[] { tbNomCotiz2.Text, tbBaseCotiz2.Text, tbTauxCotizEmp2.Text, "", tbRetenuCotizEmp2.Text, tbTauxCotizPat2.Text, tbRetenuCotizPat2.Text });
                detail(new[] { tbNomCotiz3.Text, tbBaseCotiz3.Text, tbTauxCotizEmp3.Text, "", tbRetenuCotizEmp3.Text, tbTauxCotizPat3.Text, tbRetenuCotizPat3.Text });
                detail(new[] { tbNomCotiz4.Text, tbBaseCotiz4.Text, tbTauxCotizEmp4.Text, "", tbRetenuCotizEmp4.Text, tbTauxCotizPat4.Text, tbRetenuCotizPat4.Text });
                ligne(new[] { tbTotalCotiz.Text, "", "", "", tbRetenuCotizEmpTot.Text, "", tbRetenuCotizPatTot.Text }, true);

                // Impôts
                detail(new[] { tbNomImpo.Text, tbBaseImpot.Text, tbTauxAbatCharge.Text, "", tbRetenuImpot.Text });
                detail(new[] { tbNomImpo2.Text, tbBaseImpot2.Text, tbTauxAbatCharge2.Text, "", tbRetenuImpot2.Text });
                detail(new[] { tbNomImpo3.Text, tbBaseImpot3.Text, tbTauxAbatCharge3.Text, "", tbRetenuImpot3.Text });
                detail(new[] { tbNomImpo4.Text, tbBaseImpot4.Text, tbTauxAbatCharge4.Text, "", tbRetenuImpot4.Text });
                ligne(new[] { tbTotalImpot.Text, "", "", "", tbRetenuImpotTot.Text }, true);

                // Retenues de l'employeur
                detail(new[] { tbNomAvance.Text, tbBaseAvance.Text, tbTauxRemAvance.Text, "", tbRetenuAvance.Text });
                detail(new[] { tbNomAutreRetenu1.Text, tbBaseAutreRetenu1.Text, tbTauxAutreRetenu1.Text, "", tbRetenuAutreRetenu1.Text });
                detail(new[] { tbNomAutreRetenu2.Text, tbBaseAutreRetenu2.Text, tbTauxAutreRetenu2.Text, "", tbRetenuAutreRetenu2.Text });
                detail(new[] { tbNomAutreRetenu3.Text, tbBaseAutreRetenu3.Text, tbTauxAutreRetenu3.Text, "", tbRetenuAutreRetenu3.Text });
                detail(new[] { tbAssurance.Text, tbBaseAssurance.Text, tbTauxAssuranceP.Text, "", tbRetenuAssuranceP.Text });
                detail(new[] { tbNomRetNature.Text, tbBaseRetNature.Text, tbTauxRetNature.Text, "", tbRetenuRetNature.Text });
                detail(new[] { tbNomRetAbsence.Text, tbBaseRetAbsence.Text, tbTauxRetAbsence.Text, "", tbRetenuRetAbsence.Text });
                // Added deduction rows come after the fixed ones and before their total.
                autres(spAutRet, 2, 4, true);
                ligne(new[] { tbRetenue.Text, "", "", "", tbTRetenue.Text }, true);
                #endregion

                #region TOTAUX
                Table tt = new Table();
                tt.Margin = new Thickness(20, 10, 30, 0);
                tt.CellSpacing = 0;
                tt.BorderBrush = Brushes.Green;
                tt.BorderThickness = new Thickness(1);
                fd.Blocks.Add(tt);
                // Eight columns with no set width share the table's width equally.
                for (int i = 0; i < 8; i++) tt.Columns.Add(new TableColumn());
                TableRowGroup trTot = new TableRowGroup();
                tt.RowGroups.Add(trTot);
                // Header, period and yearly rows. Every cell prints whether empty or not, unlike
                // the detail lines.
                string[][] totaux = {
                    new[] { "Cumuls", "Coût total", "Charges pat.", "Salaire brut", "Charges sal.", "Impôts", "Retenues", "Net à payer" },
                    new[] { "Période", tbCoutTotalP.Text, tbChargePatP.Text, tbSalaireBruteP.Text, tbChargeEmpP.Text, tbImpotP.Text, tbHeureSupP.Text, tbNetP.Text },
                    new[] { "Annuel", tbCoutTotalC.Text, tbChargePatC.Text, tbSalaireBruteC.Text, tbChargeEmpC.Text, tbImpotC.Text, tbHeureSupC.Text, tbNetC.Text }
                };
                for (int j = 0; j < totaux.Length; j++)
                {
                    TableRow r = new TableRow();
                    if (j == 0) r.FontWeight = FontWeights.Bold;
                    for (int i = 0; i < 8; i++)
                    {
                        TableCell c = new TableCell(new Paragraph(new Run(totaux[j][i])));
                        c.TextAlignment = i == 0 ? TextAlignment.Left : TextAlignment.Right;
                        c.Padding = new Thickness(3, 1, 3, 1);
                        c.BorderBrush = Brushes.LightGray;
                        c.BorderThickness = new Thickness(0, 0, 1, 1);
                        // The net of the period is the amount paid out.
                        if (j == 1 && i == 7) { c.FontWeight = FontWeights.Bold; c.FontSize = 13; }
                        r.Cells.Add(c);
                    }
                    trTot.Rows.Add(r);
                }
                #endregion

                #region PIED
                // Net in words: the whole part, and the decimals after "virgule" when the
                // configuration keeps decimals (PDecimal), as in the payroll reports.
                lesFonctions _getFonct = new lesFonctions();
                double net = 0;
                // A net that does not parse in the current culture gives 0.
                double.TryParse(tbNetP.Text, out net);
                // With decimals kept, the cast truncates (1234.56 gives 1234). Without them,
                // Math.Round rounds half to even (1234.5 gives 1234, 1235.5 gives 1236).
                long netEntier = PDecimal > 0 ? (long)net : Convert.ToInt64(Math.Round(net));
                // With PDecimal 2 and a net of 1234.56, 0.56 × 100 rounds to 56, which is printed
                // after "virgule". With PDecimal 0 the factor is 1 and no decimals are printed. A
                // negative net gives decimals that are not above 0, so they are left out.
                int netDecim = (int)Math.Round((net - netEntier) * Math.Pow(10, PDecimal));
                string enLettre = _getFonct.MontantLettre(netEntier.ToString());
                enLettre = enLettre != "" ? enLettre : "zero ";
                enLettre += netDecim > 0 && PDecimal > 0 ? " virgule " + _getFonct.MontantLettre(netDecim.ToString()) : "";
                Paragraph pLettre = new Paragraph(new Run("Arrêté le présent solde de tout compte à la somme de : " + enLettre));
                pLettre.Margin = new Thickness(20, 10, 30, 0);
                pLettre.FontWeight = FontWeights.Bold;
                fd.Blocks.Add(pLettre);

                // The note prints only when tbObservation has text.
                if (!string.IsNullOrEmpty(tbObservation.Text))
                {
                    Paragraph pObs = new Paragraph(new Run("Observation : " + tbObservation.Text));
                    pObs.Margin = new Thickness(20, 5, 30, 0);
                    fd.Blocks.Add(pObs);
                }

                // Signatures: the approver named in the parameters, with his signature image, and
                // the employee.
                Table ts = new Table();
                ts.Margin = new Thickness(20, 15, 30, 0);
                fd.Blocks.Add(ts);
                ts.Columns.Add(new TableColumn());
                ts.Columns.Add(new TableColumn());
                TableRowGroup trSig = new TableRowGroup();
                ts.RowGroups.Add(trSig);
                TableRow rSig = new TableRow();
                trSig.Rows.Add(rSig);
                // Employee on the left; the approver's title and name on the right.
                TableCell cEmp = new TableCell(new Paragraph(new Run("L'employé(e)\nLu et approuvé")));
                rSig.Cells.Add(cEmp);
                TableCell cApv = new TableCell(new Paragraph(new Run(_stApv1 + "\n" + _nomApv1)));
                cApv.TextAlignment = TextAlignment.Right;
                // The signature image is added below the approver only when the window shows one.
                if (imgSign.Source != null)
                {
                    Image maSign = new Image();
                    maSign.Height = 60;
                    maSign.Source = imgSign.Source;
                    cApv.Blocks.Add(new Paragraph(new InlineUIContainer(maSign)));
                }
                rSig.Cells.Add(cApv);

                // The contents of lbConventionC and lbLicence close the page in size 9 type, the
                // licence in grey.
                Paragraph pConv = new Paragraph(new Run(Convert.ToString(lbConventionC.Content)));
                pConv.Margin = new Thickness(20, 15, 30, 0);
                pConv.FontSize = 9;
                fd.Blocks.Add(pConv);
                Paragraph pLic = new Paragraph(new Run(Convert.ToString(lbLicence.Content)));
                pLic.Margin = new Thickness(20, 0, 30, 0);
                pLic.FontSize = 9;
                pLic.Foreground = Brushes.Gray;
                fd.Blocks.Add(pLic);
                #endregion
            }
            catch (Exception ex)
            {
                // On error the message is shown and the document built so far is returned, and
                // btImprimer prints it as it stands.
                MessageBox.Show(ex.Message + "\nErreur survenue lors de la construction du solde de tout compte à imprimer", "Salaire+ : Impression solde de tout compte", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return fd;
        }
    }
}
