/*
 * Event handlers for the pay-slip window. They start a slip for one employee or for every employee
 * active on the chosen date, total overtime from hours and rates, switch tax entry between manual
 * and computed, open and close detail panels, and print the slip. laDate_periode comes from the
 * date picker and must be set by cbEmploye_GotFocus or ckbTousAtOne_Checked before
 * btvaliderNT_Click runs. btvaliderNT_Click then sets _codeEmp, _codPlus and the period label,
 * which ChargerTraitSalaire and the print handlers read. The two overtime handlers share _HS1 to
 * _HS4 and use the _reload flag to trigger one recalculation through tbRevenuHeureSup_TextChanged.
 */
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Input;
using Microsoft.Win32;

namespace Salaire_
{
    public partial class TraitSalaire : Window
    {
        /// <summary>
        /// Pressing Enter in the search box runs the same search as the button. Other keys do
        /// nothing here.
        /// </summary>
        private void tbChercher_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) btChercher_Click(sender, e);
        }

        /// <summary>
        /// The text is trimmed, so stray spaces typed around the code do not stop a match.
        /// </summary>
        private void btChercher_Click(object sender, RoutedEventArgs e)
        {
            // The search box takes a period code as shown in lbCodePeriode, e.g. "2024-03".
            Recherche(tbChercher.Text.Trim());
        }

        /// <summary>
        /// Switches tax entry between manual and automatic, using tbRetenuImpot.IsReadOnly as the
        /// mode flag. Going manual unlocks the three tax lines and the absence deduction. It also
        /// parks the current _lePays in the button's Tag and sets _lePays to "Autres". Going back
        /// relocks the fields, restores _lePays and recomputes the slip.
        /// </summary>
        private void btManuelle_Click(object sender, RoutedEventArgs e)
        {
            if (tbRetenuImpot.IsReadOnly)
            {
                tbRetenuImpot.IsReadOnly = false;
                tbBaseImpot.IsReadOnly = false;
                tbTauxAbatCharge.IsReadOnly = false;
                tbRetenuImpot2.IsReadOnly = false;
                tbBaseImpot2.IsReadOnly = false;
                tbTauxAbatCharge2.IsReadOnly = false;
                tbRetenuImpot3.IsReadOnly = false;
                tbBaseImpot3.IsReadOnly = false;
                tbTauxAbatCharge3.IsReadOnly = false;
                tbRetenuRetAbsence.IsReadOnly = false;
                // Tag has to be written before _lePays is overwritten two lines below, or the
                // country would be lost.
                btManuelle.Tag = _lePays;
                btManuelle.ToolTip = "Vous êtes en mode saisie des impôts manuel";
                btManuelle.Content = "Passer à l'auto.";
                _lePays = "Autres";
                tbRetenuImpot.Focus();
            }
            else
            {
                tbRetenuImpot.IsReadOnly = true;
                tbBaseImpot.IsReadOnly = true;
                tbTauxAbatCharge.IsReadOnly = true;
                tbRetenuImpot2.IsReadOnly = true;
                tbBaseImpot2.IsReadOnly = true;
                tbTauxAbatCharge2.IsReadOnly = true;
                tbRetenuImpot3.IsReadOnly = true;
                tbBaseImpot3.IsReadOnly = true;
                tbTauxAbatCharge3.IsReadOnly = true;
                tbRetenuRetAbsence.IsReadOnly = true;
                // If Tag was never set, "Autres" is used so that _lePays is never null.
                _lePays = btManuelle.Tag != null ? btManuelle.Tag.ToString() : "Autres";
                btManuelle.Content = "";
                btManuelle.ToolTip = "Passer la saisie des impôts en mode manuel";
                // The recalculation runs after _lePays is restored, so the computed tax values
                // replace whatever was typed by hand.
                loadTrait(true);
                btEnregistrer.Focus();
            }
        }

        /// <summary>
        /// Prints the slip to the XPS writer. It reads the default printer name, switches to the
        /// XPS writer through gestion_imprimante, prints, and switches back to the saved name. If
        /// anything throws, only the error box is shown.
        /// </summary>
        public void tbListing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.PrintDialog buletin = new System.Windows.Controls.PrintDialog();

                System.Drawing.Printing.PrintDocument prndoc = new System.Drawing.Printing.PrintDocument();
                // The default printer name is captured before the switch so it can be handed back
                // once PrintDocument returns.
                String Lnimp = prndoc.PrinterSettings.PrinterName;

                _limprimante = new gestion_imprimante("Microsoft XPS Document Writer");

                // Job name, e.g. period label "2024-03" and employee code "E01" give
                // "Bulletin_2024-03-E01".
                String _nomBulletin = "Bulletin_" + lbCodePeriode.Content + "-" + _codeEmp;

                FlowDocument document = documentImpression();
                document.Name = "BulletinImprime";
                buletin.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, _nomBulletin);
                _limprimante = new gestion_imprimante(Lnimp);
            }
            catch (Exception)
            {
                MessageBox.Show("Erreur d'imprission d'un XPS", "Impression XPS", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Hides the new-slip panel without clearing any of its inputs.
        /// </summary>
        private void btQuitterT_Click(object sender, RoutedEventArgs e)
        {
            grNewTraitement.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Restores the full 375 height, because batch mode shrinks the panel to 30. Also hides the
        /// overtime panel.
        /// </summary>
        private void btNouveau_Click(object sender, RoutedEventArgs e)
        {
            grNewTraitement.Height = 375;
            CalculHS.Visibility = Visibility.Hidden;
            grNewTraitement.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Starts a new slip. It filters mesEmp to employees active on laDate_periode and derives
        /// the type suffix and period code. It then either loops over all of them (batch) or loads
        /// the one picked in cbEmploye. Any exception, such as no employee selected, ends in the
        /// outer warning that a date and an employee are required.
        /// </summary>
        private void btvaliderNT_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                tbSalaireBase.Text = "0"; tbRevenuPR.Text = "0";
                String _dateCA = "";
                // An employee is active when there is no exit date or the exit is after the period
                // date, and the entry date is on or before it. This is the same filter
                // cbEmploye_GotFocus uses, so a combo index matches a position in mesCA. The query
                // is deferred and is re-evaluated on each Count or ElementAt.
                var mesCA = from emp in mesEmp.AsEnumerable() where (emp.Field<DateTime?>("DateSortieEmp") == null || emp.Field<DateTime>("DateSortieEmp") > laDate_periode) && emp.Field<DateTime>("DateEntreEmp") <= laDate_periode select emp;

                _codPlus = cbTypeSalaire.Text;
                // Chosen by first letter: "Treizième mois" gives "-13M", "Congés payés" gives
                // "-CNG", "Gratification" gives "-GRT", and "Normal" gives "".
                _codPlus = _codPlus.StartsWith("T") ? "-13M" : _codPlus.StartsWith("C") ? "-CNG" : _codPlus.StartsWith("G") ? "-GRT" : "";
                // Pads the month to two digits, e.g. March becomes "03".
                String _periode = laDate_periode.Month.ToString() ?? ""; _periode = _periode.Length == 1 ? "0" + _periode : _periode;  
                // A normal slip gets year and month, e.g. "2024-03". The other types get year plus
                // suffix, e.g. "2024-13M", with no month.
                _coperiBis = string.IsNullOrEmpty(_codPlus) ? laDate_periode.Year + "-" + _periode : laDate_periode.Year + _codPlus;
                lbCodePeriode.Content = _coperiBis;
                if (ckbTousAtOne.IsChecked == true)
                {
                    // Batch processing needs a licence name starting with "Licence permanente" and
                    // is refused for the leave-pay type.
                    if (_NomLicence.StartsWith("Licence permanente"))
                    {
                        if (_codPlus != "-CNG")
                        {
                            string messageBoxText = "Voulez vous traiter les salaires de tous les employés du listing d'un coup ?";

                            MessageBoxResult resultatM = MessageBox.Show(messageBoxText, "Salaire+ : Traitement bulletin de salaire", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (resultatM == MessageBoxResult.Yes)
                            {
                                border9NT.Visibility = Visibility.Hidden;
                                lbNomCadre1NT.Visibility = Visibility.Hidden;
                                // The panel shrinks to 30 so that mainly the progress bar shows
                                // during the batch.
                                grNewTraitement.Height = 30;
                                codeAuto = "AI";
                                int nbrEmp = mesCA.Count();
                                wpProgress.Visibility = Visibility.Visible; pgbTraitment.Value = 0;
                                pgbTraitment.Maximum = nbrEmp;
                                // Each step calls ElementAt on the deferred query, which walks the
                                // filtered rows again up to that position.
                                for (int pos = 0; pos < nbrEmp; pos++)
                                {
                                    pgbTraitment.Value += 1;
                                    lbProgrssNbr.Content = pgbTraitment.Value + "/" + nbrEmp;
                                    _codeEmp = mesCA.ElementAt(pos).Field<String>("NumIdent");
                                    DateTime? _cd = mesCA.ElementAt(pos).Field<DateTime?>("DateCongeEmp");
                                    _dateCA = _cd.ToString();
                                    tbSalaireBase.Text = "0";
                                    tbRevenuPR.Text = "0";
                                    // With no leave date, or for any non-normal type, the leave
                                    // date is set to the next month. That month always differs
                                    // from the period month, so the employee is processed.
                                    _dateCA = (string.IsNullOrEmpty(_dateCA) || !string.IsNullOrEmpty(_codPlus)) ? laDate_periode.AddMonths(1).ToString() : _dateCA;
                                    // When ckbCongInclus is checked, every employee gets the
                                    // next-month date, so those on leave this month are also
                                    // processed.
                                    _dateCA = ckbCongInclus.IsChecked.Value ? laDate_periode.AddMonths(1).ToString() : _dateCA;
                                    // Only the month is compared, not the year. Period 15/03/2024
                                    // with leave on 10/03/2023 gives 3 == 3, so the employee is
                                    // skipped. The string round-trip through DateTime.Parse
                                    // depends on the current culture.
                                    if (laDate_periode.Month != DateTime.Parse(_dateCA).Month)
                                    {
                                        ChargerTraitSalaire(_codeEmp);
                                        codeAuto = "AI";
                                        // codeAuto is set again right after ChargerTraitSalaire,
                                        // just before each save. _larechage counts the slips saved
                                        // in this batch.
                                        btEnregistrer_Click(sender, e); _larechage++;
                                    }
                                }
                                // After the batch, opens the payroll management window, which
                                // closes this one.
                                btGestionPaie_Click(sender, e);
                            }
                        }
                        else 
                        { 
                            MessageBox.Show("C'est impossible de faire des traitements de salaires groupés pour les congés!!", "Salaire+ : Traitement groupé", MessageBoxButton.OK, MessageBoxImage.Warning); 
                        }
                    }
                    else { MessageBox.Show("Il vous faut une licence permanente pour faire des traitements de salaires groupés!!", "Salaire+ : Traitement groupé", MessageBoxButton.OK, MessageBoxImage.Warning); }
                }
                else
                {
                    // Single mode: the combo's SelectedIndex is used as a position in mesCA. With
                    // nothing selected the index is -1, ElementAt throws, and the outer warning
                    // appears.
                    _codeEmp = mesCA.ElementAt(cbEmploye.SelectedIndex).Field<String>("NumIdent");
                    var _cd = mesCA.ElementAt(cbEmploye.SelectedIndex).Field<DateTime?>("DateCongeEmp");
                    _dateCA = _cd != null ? _cd.ToString() : "";
                    grNewTraitement.Visibility = Visibility.Hidden;
                    // A normal slip locks editing. If the employee's leave month equals the period
                    // month, only a note is written in the observation field.
                    if (string.IsNullOrEmpty(_codPlus))
                    {
                        btModifer.IsEnabled = false;
                        _dateCA = string.IsNullOrEmpty(_dateCA) ? laDate_periode.AddMonths(1).ToString() : _dateCA;
                        if (laDate_periode.Month == DateTime.Parse(_dateCA).Month)
                        {
                            tbObservation.Text = "LES CONGES DE L'EMPLOYE SONT PROGRAMMES POUR CE MOIS";
                        }
                    }
                    else
                    {
                        // Leave pay: the base is the average gross pay over the twelve months
                        // before the period month.
                        if (_codPlus == "-CNG")
                        {
                            try
                            {
                                // Both dates are set to the first of the month by parsing
                                // "01/M/YYYY", which relies on a day-first culture.
                                DateTime prevYear = laDate_periode.AddMonths(-12);
                                prevYear = DateTime.Parse("01" + "/" + prevYear.Month + "/" + prevYear.Year);
                                DateTime dd = DateTime.Parse("01" + "/" + laDate_periode.Month + "/" + laDate_periode.Year);
                                // Access date literals as #M/01/YYYY#. For period 15/03/2024 the
                                // window is #3/01/2023# up to, but excluding, #3/01/2024#.
                                String d11 = "#" + prevYear.Month + "/01/" + prevYear.Year + "#";
                                String d22 = "#" + dd.Month + "/01/" + dd.Year + "#";
                                // OleDb fills "?" placeholders by position, not by parameter name.
                                // That is why chainecng2 gets the employee code twice, once for
                                // each "?".
                                String chainecng = " select * from tb_Traitment where CodeEmp = ? and (DebutP >= " + d11 + " and DebutP < " + d22 + ")";
                                String chainecng2 = " select * from tb_autreIndemTrait where CodeEmp = ? and CodePeriode in (select CodePeriode from tb_Traitment where CodeEmp = ? and (DebutP >= " + d11 + " and DebutP < " + d22 + "))";
                                String valeurCNG = "";
                                float _Revenu = 0; float _RevenuAdd = 0; int _nbrMois = 0;
                                Conn.ConnectionString = StrConn;
                                Conn.Open();
                                // Clearing the DataSet stops rows from an earlier leave
                                // calculation from being added to this one.
                                dsTraitCNG.Clear();
                                OleDbCommand cmdCng = new OleDbCommand(chainecng, Conn);
                                cmdCng.Parameters.AddWithValue("@CodeEmp", _codeEmp ?? "");
                                MyAdapter.SelectCommand = cmdCng;
                                MyAdapter.Fill(dsTraitCNG, "tb_CNG");
                                mesCNG = dsTraitCNG.Tables["tb_CNG"];
                                OleDbCommand cmdCng2 = new OleDbCommand(chainecng2, Conn);
                                cmdCng2.Parameters.AddWithValue("@CodeEmp1", _codeEmp ?? "");
                                cmdCng2.Parameters.AddWithValue("@CodeEmp2", _codeEmp ?? "");
                                MyAdapter.SelectCommand = cmdCng2;
                                MyAdapter.Fill(dsTraitCNG, "tb_CNG2");
                                mesCNG2 = dsTraitCNG.Tables["tb_CNG2"];
                                Conn.Close();
                                try
                                {
                                    // Only when the licence name contains a given word, the
                                    // IndemDivers10 and IndemDivers11 amounts from the window are
                                    // added to _RevenuAdd and later subtracted from gross. Any
                                    // error here is ignored, and _RevenuAdd keeps what was summed
                                    // so far.
                                    if (_NomLicence.ToLower().Contains("belnevia"))
                                    {
                                        String[] mesTI = { "IndemDivers10", "IndemDivers11" };
                                        foreach (DataRow resultCNG2 in mesCNG2.AsEnumerable())
                                        {
                                            foreach (string _ta in mesTI)
                                            {
                                                // The dot is turned into a comma before IsFloat and
                                                // float.Parse. Any value IsFloat rejects counts as
                                                // 0.
                                                valeurCNG = resultCNG2[_ta].ToString().Replace(".", ",");
                                                _RevenuAdd += IsFloat(valeurCNG) ? float.Parse(valeurCNG) : 0;
                                            }
                                        }
                                    }
                                }
                                catch (Exception) {}
                                foreach (DataRow resultCNG in mesCNG.AsEnumerable())
                                {
                                    valeurCNG = resultCNG["SalaireBrutP"].ToString().Replace(".", ",");
                                    _Revenu += IsFloat(valeurCNG) ? float.Parse(valeurCNG) : 0;
                                    // When the first other-benefit label contains "avance", each
                                    // month's Av1RevenuP is also taken out of the average.
                                    if (tbNomAutreAvan1.Text.ToLower().Contains("avance"))
                                    {
                                        valeurCNG = resultCNG["Av1RevenuP"].ToString().Replace(".", ",");
                                        _RevenuAdd += IsFloat(valeurCNG) ? float.Parse(valeurCNG) : 0;
                                    }
                                    _nbrMois++;
                                }
                                // The divisor is kept between 1 and 12, so no rows cannot divide
                                // by zero. Example: gross 300000, 310000 and 290000 with nothing
                                // deducted gives 900000 / 3 = 300000 as the base.
                                _nbrMois = _nbrMois == 0 ? 1 : _nbrMois;
                                _nbrMois = _nbrMois > 12 ? 12 : _nbrMois;
                                tbSalaireBase.Text = ((_Revenu - _RevenuAdd) / _nbrMois).ToString();
                                tbRevenuPR.Text = "0";
                            }
                            catch (Exception e1)
                            {
                                // The connection is closed again before the message, since Close
                                // on an already closed OleDbConnection does nothing.
                                Conn.Close(); MessageBox.Show("Erreur : " + e1.Message);
                            }
                        }
                        // Every non-normal type unlocks the base, allowance and contribution
                        // fields and zeroes them, so the amounts for this special slip are typed
                        // in.
                        tbSalaireBase.IsReadOnly = false; tbTauxMajoration.IsReadOnly = false; tbRevenuPR.IsReadOnly = false;
                        tbRevenuIdL.IsReadOnly = false; tbRevenuIdT.IsReadOnly = false; tbRevenuIdR.IsReadOnly = false;
                        tbRevenuIdI.IsReadOnly = false; tbRevenuIdE.IsReadOnly = false;
                        tbRevenuIdA.IsReadOnly = false; tbRevenuIdU.IsReadOnly = false;
                        tbTauxCotizEmp.IsReadOnly = false; tbTauxCotizPat.IsReadOnly = false;
                        tbTauxCotizEmp2.IsReadOnly = false; tbTauxCotizPat2.IsReadOnly = false;
                        tbTauxCotizEmp3.IsReadOnly = false; tbTauxCotizPat3.IsReadOnly = false;
                        tbRetenuAssuranceP.IsReadOnly = false;
                        tbTauxMajoration.Text = "0";
                        tbRevenuIdL.Text = "0";
                        tbRevenuIdT.Text = "0"; tbRevenuIdR.Text = "0";
                        tbRevenuIdI.Text = "0"; tbRevenuIdE.Text = "0";
                        tbRevenuIdA.Text = "0"; tbRevenuIdU.Text = "0";
                        tbRevenuId3.Text = "0"; tbRevenuId4.Text = "0";
                        tbRetenuAssuranceP.Text = "0";
                        btModifer.IsEnabled = true;
                        tbSalaireBase.Focus();
                    }
                    // Both single-slip branches end by loading the slip for _codeEmp and then
                    // calling LierParam.
                    ChargerTraitSalaire(_codeEmp);
                    LierParam();
                }
            }
            catch (Exception) { MessageBox.Show("Une date du mois et un employé sont obligatoires", "Salaire+: Traitement de salaire", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        /// <summary>
        /// Fills the employee combo from mesEmp using the date picker's value, but only while the
        /// combo is empty. Later focus events keep the list built for the first date. With no date
        /// chosen, .Value throws, the catch leaves the list empty, and the next focus tries again.
        /// </summary>
        private void cbEmploye_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                laDate_periode = dpDateDuNT.SelectedDate.Value;
                if (cbEmploye.Items.Count <= 0)
                {
                    cbEmploye.ItemsSource = null; cbEmploye.Items.Clear();

                    var Result = from emp in mesEmp.AsEnumerable() where (emp.Field<DateTime?>("DateSortieEmp") == null || emp.Field<DateTime>("DateSortieEmp") > laDate_periode) && emp.Field<DateTime>("DateEntreEmp") <= laDate_periode select emp;
                    cbEmploye.ItemsSource = Result.AsDataView();
                    // Counts of 0 and 1 both use the singular label, e.g. "[1 employé]". 2 gives
                    // "[2 employés]".
                    lbEnregistrement.Content = Result.Count() > 1 ? "[" + Result.Count() + " employés]" : "[" + Result.Count() + " employé]";
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens the overtime panel at a fixed 350 height.
        /// </summary>
        private void btHeureSup_Click(object sender, RoutedEventArgs e)
        {
            CalculHS.Height = 350;
            CalculHS.Visibility = Visibility.Visible;
        }

        private void btQuitterHS_Click(object sender, RoutedEventArgs e)
        {
            CalculHS.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Recomputes one overtime part as hours times rate for whichever count box lost focus,
        /// then rewrites the total. A non-numeric count or rate keeps the earlier value of that
        /// part.
        /// </summary>
        private void tbHS_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Even when the text is not numeric, the total below is still rewritten from the
            // stored parts.
            if (!string.IsNullOrEmpty(tb.Text) && IsFloat(tb.Text))
            {
                // Example: 10 hours at 1500 gives _HS1 = 15000. When _PDecimal is empty the
                // product is made whole through float_to_int.
                if (tb.Name == "tbNbrHS1")
                { _HS1 = IsFloat(tbCoutHS1.Text) ? float.Parse(tbNbrHS1.Text) * float.Parse(tbCoutHS1.Text) : _HS1;
                    _HS1 = _PDecimal == "" ? int.Parse(float_to_int(_HS1)) : _HS1;
                }
                if (tb.Name == "tbNbrHS2")
                { _HS2 = IsFloat(tbCoutHS2.Text) ? float.Parse(tbNbrHS2.Text) * float.Parse(tbCoutHS2.Text) : _HS2;
                    _HS2 = _PDecimal == "" ? int.Parse(float_to_int(_HS2)) : _HS2;
                }
                if (tb.Name == "tbNbrHS3")
                { _HS3 = IsFloat(tbCoutHS3.Text) ? float.Parse(tbNbrHS3.Text) * float.Parse(tbCoutHS3.Text) : _HS3;
                    _HS3 = _PDecimal == "" ? int.Parse(float_to_int(_HS3)) : _HS3;
                }
                if (tb.Name == "tbNbrHS4")
                { _HS4 = IsFloat(tbCoutHS4.Text) ? float.Parse(tbNbrHS4.Text) * float.Parse(tbCoutHS4.Text) : _HS4;
                    _HS4 = _PDecimal == "" ? int.Parse(float_to_int(_HS4)) : _HS4;
                }
            }
            double total = _HS1 + _HS2 + _HS3 + _HS4;
            tbNom3HS.Text = total.ToString(format(total.ToString(), PDecimal));
            // The total feeds the overtime box that loadTrait adds to gross pay; with _reload set,
            // its TextChanged recomputes the slip once.
            _reload = true; tbRevenuHeureSup.Text = total.ToString(); _reload = false;
        }

        /// <summary>
        /// The same as the count handler, but triggered from a rate box. A rate written with "%" is
        /// first replaced by a computed hourly rate.
        /// </summary>
        private void tbCoutHS_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (!string.IsNullOrEmpty(tb.Text))
            {
                if (tb.Text.Contains("%"))
                { string _pourCH = tb.Text.Replace("%", ""); float _pCH = IsFloat(_pourCH) ? float.Parse(_pourCH) : 0;
                    // Rate = (salary plus _prime when the prime label starts with "Sur") / 173.33
                    // × (100 + p) / 100. Example: salary 173330, no prime, "25%" gives 1000 × 1.25
                    // = 1250, which replaces the box text.
                    float _spc = tbNomPrime.Text.StartsWith("Sur") ? float.Parse(_prime) : 0; double _spc2 = ((float.Parse(_salaire) + _spc) / 173.33) * ((100 + _pCH) / 100);
                    tb.Text = _spc2.ToString(format(_spc2.ToString(), PDecimal));
                }
                // This check runs after the "%" conversion, so a converted rate feeds straight
                // into the part calculation.
                if (IsFloat(tb.Text))
                {
                    if (tb.Name == "tbCoutHS1")
                    {
                        _HS1 = IsFloat(tbNbrHS1.Text) ? float.Parse(tbNbrHS1.Text) * float.Parse(tbCoutHS1.Text) : _HS1;
                        _HS1 = _PDecimal == "" ? int.Parse(float_to_int(_HS1)) : _HS1;
                    }
                    if (tb.Name == "tbCoutHS2")
                    {
                        _HS2 = IsFloat(tbNbrHS2.Text) ? float.Parse(tbNbrHS2.Text) * float.Parse(tbCoutHS2.Text) : _HS2;
                        _HS2 = _PDecimal == "" ? int.Parse(float_to_int(_HS2)) : _HS2;
                    }
                    if (tb.Name == "tbCoutHS3")
                    {
                        _HS3 = IsFloat(tbNbrHS3.Text) ? float.Parse(tbNbrHS3.Text) * float.Parse(tbCoutHS3.Text) : _HS3;
                        _HS3 = _PDecimal == "" ? int.Parse(float_to_int(_HS3)) : _HS3;
                    }
                    if (tb.Name == "tbCoutHS4")
                    {
                        _HS4 = IsFloat(tbNbrHS4.Text) ? float.Parse(tbNbrHS4.Text) * float.Parse(tbCoutHS4.Text) : _HS4;
                        _HS4 = _PDecimal == "" ? int.Parse(float_to_int(_HS4)) : _HS4;
                    }
                }
            }
            double total = _HS1 + _HS2 + _HS3 + _HS4;
            tbNom3HS.Text = total.ToString(format(total.ToString(), PDecimal));
            // The total feeds the overtime box that loadTrait adds to gross pay; with _reload set,
            // its TextChanged recomputes the slip once.
            _reload = true; tbRevenuHeureSup.Text = total.ToString(); _reload = false;
        }

        /// <summary>
        /// Height 0 marks the panel as closed. Opening grows both wpBoby and spIndem by
        /// _hautAutIdFix, hides the one-line summary row wp2, and adds a colon to the label.
        /// </summary>
        private void btDetIndem_Click(object sender, RoutedEventArgs e)
        {
            if (spIndem.Height != 0)
            {
                wpBoby.Height = 240; spIndem.Height = 0; wp2.Height = 30;
                btDetIndem.Content = "+";
                tbIndemnite.Text = "Total des indemnités";
                laLigne.Stroke = Brushes.LightGreen;
            }
            else
            {
                wp2.Height = 0; wpBoby.Height = 240 + _hautAutIdFix; spIndem.Height = 180 + _hautAutIdFix;
                btDetIndem.Content = "-";
                tbIndemnite.Text = "Total des indemnités :";
                laLigne.Stroke = Brushes.Transparent;
            }
        }

        /// <summary>
        /// Opening the overtime detail collapses the benefits and allowance panels so only one
        /// stays open.
        /// </summary>
        private void btDetHeureSup_Click(object sender, RoutedEventArgs e)
        {
            if (spHeureSup.Height != 0)
            {
                spHeureSup.Height = 0;
                tbHeureSup.Text = "Total des heures supplémentaires";
                btDetHeureSup.Content = "+";
            }
            else
            {
                spHeureSup.Height = 80; spAutreAvan.Height = 0; spIndem.Height = 0;
                btDetHeureSup.Content = "-";
                tbHeureSup.Text = "Total des heures supplémentaires :";
            }
        }

        /// <summary>
        /// Same toggle for other benefits. The extra height comes from _hautAutIdVar, and the
        /// overtime and allowance panels are collapsed.
        /// </summary>
        private void btDetAutreAvan_Click(object sender, RoutedEventArgs e)
        {
            if (spAutreAvan.Height != 0)
            {
                wpBoby.Height = 240; spAutreAvan.Height = 0;
                btDetAutreAvan.Content = "+";
                tbAutreAvan.Text = "Total des autres avantages";
                laLigne.Stroke = Brushes.LightGreen;
            }
            else
            {
                wpBoby.Height = 240 + _hautAutIdVar; spAutreAvan.Height = 85 + _hautAutIdVar;
                spHeureSup.Height = 0; spIndem.Height = 0;
                btDetAutreAvan.Content = "-";
                tbAutreAvan.Text = "Total des autres avantages :";
                laLigne.Stroke = Brushes.Transparent;
            }
        }

        /// <summary>
        /// Opening contributions hides the summary row wp8 and collapses the three panels above it.
        /// </summary>
        private void btDetCotiz_Click(object sender, RoutedEventArgs e)
        {
            if (spCotization.Height != 0)
            {
                spCotization.Height = 0; wp8.Height = 30;
                btDetCotiz.Content = "+"; tbTotalCotiz.Text = "Total des cotisations sociales";
            }
            else
            {
                spCotization.Height = 85; wp8.Height = 0;
                spAutreAvan.Height = 0; spHeureSup.Height = 0; spIndem.Height = 0;
                btDetCotiz.Content = "-"; tbTotalCotiz.Text = "Total des cotisations sociales :";
            }
        }

        /// <summary>
        /// Opening taxes collapses contributions and every panel above it, and hides the wpTCotiz
        /// row.
        /// </summary>
        private void btDetImpot_Click(object sender, RoutedEventArgs e)
        {
            if (spImpot.Height != 0)
            {
                spImpot.Height = 0; wpTCotiz.Height = 30;
                btDetImpot.Content = "+"; tbTotalImpot.Text = "Total des impôts";
            }
            else
            {
                spImpot.Height = 60; wpTCotiz.Height = 0; spCotization.Height = 0; spAutreAvan.Height = 0; spHeureSup.Height = 0; spIndem.Height = 0;
                btDetImpot.Content = "-"; tbTotalImpot.Text = "Total des impôts :";
            }
        }

        /// <summary>
        /// Opening deductions collapses all the other panels and hides their five summary rows.
        /// Closing puts those rows back at 30.
        /// </summary>
        private void btDetRetenue_Click(object sender, RoutedEventArgs e)
        {
            if (spRetenue.Height != 0)
            {
                wpBoby.Height = 240; wp3.Height = 30; wp4.Height = 30; wp8.Height = 30; wpTCotiz.Height = 30; wpTotImpot.Height = 30;
                spRetenue.Height = 0; btDetRetenue.Content = "+"; tbRetenue.Text = "Total des retenues par l'employeur";
                laLigne.Stroke = Brushes.LightGreen;
            }
            else
            {
                wpBoby.Height = 240 + _hautAutRet; spRetenue.Height = 140 + _hautAutRet;
                wp3.Height = 0; wp4.Height = 0; wp8.Height = 0; wpTCotiz.Height = 0; wpTotImpot.Height = 0;
                spImpot.Height = 0; spCotization.Height = 0; spAutreAvan.Height = 0; spHeureSup.Height = 0; spIndem.Height = 0;
                btDetRetenue.Content = "-"; tbRetenue.Text = "Total des retenues par l'employeur :";
                laLigne.Stroke = Brushes.Transparent;
            }
        }

        /// <summary>
        /// Recalculates only while _reload is set by the overtime handlers and _isFirst is true.
        /// Other edits to this box do not trigger loadTrait.
        /// </summary>
        private void tbRevenuHeureSup_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_reload && _isFirst) loadTrait(true);
        }

        /// <summary>
        /// Same steps as the XPS print, but the printer switched to is the installed PDF writer
        /// driver.
        /// </summary>
        public void tbPDF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.PrintDialog buletin = new System.Windows.Controls.PrintDialog();

                System.Drawing.Printing.PrintDocument prndoc = new System.Drawing.Printing.PrintDocument();
                String Lnimp = prndoc.PrinterSettings.PrinterName;


                _limprimante = new gestion_imprimante("CutePDF Writer");

                String _nomBulletin = "Bulletin_" + lbCodePeriode.Content + "-" + _codeEmp;

                FlowDocument document = documentImpression();
                document.Name = "BulletinImprime";
                buletin.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, _nomBulletin);
                _limprimante = new gestion_imprimante(Lnimp);
            }
            catch (Exception)
            {
                MessageBox.Show("Erreur d'imprission d'un PDF", "Impression PDF", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The list is filled once. btvaliderNT_Click picks the suffix from each entry's first
        /// letter, so new entries need distinct initials.
        /// </summary>
        private void cbTypeSalaire_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbTypeSalaire.Items.Count <= 0)
                {
                    cbTypeSalaire.Items.Clear();
                    cbTypeSalaire.Items.Add("Normal"); cbTypeSalaire.Items.Add("Congés payés");
                    cbTypeSalaire.Items.Add("Treizième mois"); cbTypeSalaire.Items.Add("Gratification");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Passes the licence name to the management window, then closes this one.
        /// </summary>
        private void btGestionPaie_Click(object sender, RoutedEventArgs e)
        {
            GestionPaie GeTraitement = new GestionPaie(_NomLicence);
            GeTraitement.Show();
            this.Close();
        }

        /// <summary>
        /// Reads the date as soon as batch mode is ticked, so laDate_periode is set even if the
        /// employee combo never gets focus. With no date, the warning shows and the box stays
        /// ticked.
        /// </summary>
        private void ckbTousAtOne_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                laDate_periode = dpDateDuNT.SelectedDate.Value;
            }
            catch (Exception)
            {
                MessageBox.Show("Une Date est obligatoire pour faire un traitement groupé", "Salaire+: Traitement salaire", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Enter applies the filter. F5 and F4 set _andor to " or " or " and " for the conditions
        /// combined afterwards.
        /// </summary>
        private void tbValeurFiltre_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) btFiltrer_Click(sender, e);
            if (e.Key == Key.F5) _andor = " or ";
            if (e.Key == Key.F4) _andor = " and ";
        }

        /// <summary>
        /// The filter variables are added only while the list is empty, with "Tous" first.
        /// </summary>
        private void cbVariableFiltre_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbVariableFiltre.Items.Count <= 0)
                {
                    cbVariableFiltre.Items.Clear();
                    cbVariableFiltre.Items.Add("Tous"); cbVariableFiltre.Items.Add("Employé"); cbVariableFiltre.Items.Add("Sexe");
                    cbVariableFiltre.Items.Add("Ville"); cbVariableFiltre.Items.Add("Pays");
                    cbVariableFiltre.Items.Add("Nationalité");
                    cbVariableFiltre.Items.Add("Etat civil");
                    cbVariableFiltre.Items.Add("Adresse");
                    cbVariableFiltre.Items.Add("Contact");
                    cbVariableFiltre.Items.Add("Email");
                    cbVariableFiltre.Items.Add("Motif départ"); cbVariableFiltre.Items.Add("Fonction");
                    cbVariableFiltre.Items.Add("Service"); cbVariableFiltre.Items.Add("Position");
                    cbVariableFiltre.Items.Add("Département"); cbVariableFiltre.Items.Add("Localisation"); cbVariableFiltre.Items.Add("Groupe"); cbVariableFiltre.Items.Add("Catégorie");
                    cbVariableFiltre.Items.Add("Date Naissance"); cbVariableFiltre.Items.Add("Date Entrée");
                    cbVariableFiltre.Items.Add("Date Sortie"); cbVariableFiltre.Items.Add("Date Position");
                    cbVariableFiltre.Items.Add("Date Avancement");
                    cbVariableFiltre.Items.Add("Date Reclassement");
                    cbVariableFiltre.Items.Add("Date Congés");
                    cbVariableFiltre.Items.Add("Formation");
                    cbVariableFiltre.Items.Add("Ecole");
                    cbVariableFiltre.Items.Add("Diplôme");
                    cbVariableFiltre.Items.Add("Médaille");
                    cbVariableFiltre.Items.Add("Affiliation"); cbVariableFiltre.Items.Add("Syndicat");
                    cbVariableFiltre.Items.Add("Bank principale");
                    cbVariableFiltre.Items.Add("Sans Bulletin Mois");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// "Tous" loads employees with ChargerEmp(false). Any other choice, including empty text,
        /// calls ChargerEmp(true).
        /// </summary>
        private void btFiltrer_Click(object sender, RoutedEventArgs e)
        {
            if (cbVariableFiltre.Text != "Tous")
            {
                ChargerEmp(true);
            }
            else { ChargerEmp(false); }
        }
        /// <summary>
        /// Pressing Enter in the employee combo validates just like the button.
        /// </summary>
        private void cbEmploye_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) btvaliderNT_Click(sender, e);
        }
    }
}
