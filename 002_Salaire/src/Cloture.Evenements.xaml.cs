/*
 * Handles one employee's account closing in the Cloture window: it lists the employees present on
 * the period date, computes a closing for the selected one, and lays out, previews and prints the
 * settlement. ChargerEmp must fill mesEmp and cbEmploye before btvaliderNT_Click, because both
 * filter the rows the same way and the selected index is used on that filtered sequence. The
 * shared Conn, MyAdapter and data sets are opened, filled and closed inside each loader.
 * updateDate sets _dtDrSal, the start date that SalaireRef reads before it averages the last
 * twelve months into _salBrutRef and _salBaseRef. The reference-salary check box then copies one
 * of those two values into tbSalaireRef. The "+"/"-" buttons set panel heights so that opening one
 * detail block collapses the others.
 */
#region Directives Using

using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Clipboard = System.Windows.Clipboard;
using MessageBox = System.Windows.MessageBox;
using Microsoft.Win32;
using System.Windows.Documents;
using KdI = System.Windows.Input.Key;
using KdM = System.Windows.Input.Keyboard;

#endregion

namespace Salaire_
{
    public partial class Cloture : Window
    {
        private void tbChercher_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            Key kCode = e.Key;
        }



        #region gestion des montants autres que salaires

        private void btManuelle_Click(object sender, RoutedEventArgs e)
        {
            // The read-only state of tbRetenuImpot is the mode flag. All thirteen tax fields are
            // switched together so that they are always in the same mode.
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
                tbRetenuImpot4.IsReadOnly = false;
                tbBaseImpot4.IsReadOnly = false;
                tbTauxAbatCharge4.IsReadOnly = false;
                tbRetenuRetAbsence.IsReadOnly = false;
                
                // The current _lePays is kept in the button's Tag before it is overwritten on the
                // next lines, so that leaving manual mode can restore it.
                btManuelle.Tag = _lePays;
                btManuelle.ToolTip = "Vous êtes en mode saisie des impôts manuel";
                btManuelle.Content = "Passer à l'auto.";
                _lePays = "Autres";
                tbRetenuImpot.Focus();
                return;
            }
            tbRetenuImpot.IsReadOnly = true;
            tbBaseImpot.IsReadOnly = true;
            tbTauxAbatCharge.IsReadOnly = true;
            tbRetenuImpot2.IsReadOnly = true;
            tbBaseImpot2.IsReadOnly = true;
            tbTauxAbatCharge2.IsReadOnly = true;
            tbRetenuImpot3.IsReadOnly = true;
            tbBaseImpot3.IsReadOnly = true;
            tbTauxAbatCharge3.IsReadOnly = true;
            tbRetenuImpot4.IsReadOnly = true;
            tbBaseImpot4.IsReadOnly = true;
            tbTauxAbatCharge4.IsReadOnly = true;
            tbRetenuRetAbsence.IsReadOnly = true;
            // If the Tag was never set, "Autres" is kept, which is the same value manual mode
            // used.
            _lePays = btManuelle.Tag != null ? btManuelle.Tag.ToString() : "Autres";
            btManuelle.Content = "";
            btManuelle.ToolTip = "Passer la saisie des impôts en mode manuel";
            // The tax fields are read-only again at this point, so loadTrait(true) runs with the
            // restored _lePays.
            loadTrait(true);
            btEnregistrer.Focus();
        }
        #endregion


        #region Gestion du Traitement

        private void tbListing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A PrintDialog is used to print the FlowDocument, while the PrintDocument only
                // supplies the current printer name.
                var pd = new PrintDialog();
                var pd1 = new PrintDocument();
                //------------------------------------------------
                var sprinter = pd1.PrinterSettings.PrinterName;
                // The printer name in use is saved first. After the document is sent to the XPS
                // writer, a gestion_imprimante is built with the saved name again.
                _limprimante = new gestion_imprimante("Microsoft XPS Document Writer");
                //------------------------------------------------
                FlowDocument fs = documentImpression();
                fs.Name = "BulletinImprime";
                // The job is named "Bulletin_", then the period code shown in lbCodePeriode, a
                // dash and the employee code.
                pd.PrintDocument(((IDocumentPaginatorSource)fs).DocumentPaginator, "Bulletin_" + lbCodePeriode.Content + "-" + _codeEmp);
                _limprimante = new gestion_imprimante(sprinter);
            }
            catch (Exception) 
            { 
                MessageBox.Show("Erreur d'imprission d'un XPS", "Impression XPS", MessageBoxButton.OK, MessageBoxImage.Hand); 
            }
            
        }

        
        private void btQuitterT_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btNouveau_Click(object sender, RoutedEventArgs e)
        {
            // Starts the closing again from the stored data: the values loadTrait would keep as
            // user entries are cleared, then the employee is loaded as on opening (a saved
            // closing of the year is reopened instead).
            tbSalaireBase.Text = "";
            tbSalaireRef.Text = "";
            tbBasePrime.Text = "";
            tbTI.Text = "";
            // With _reload false, tbRevenuHeureSup_TextChanged does not call loadTrait while
            // ChargerTraitSalaire refills the fields.
            _reload = false;
            ChargerTraitSalaire(_codeEmp);
            LierParam();
        }

        private void btvaliderNT_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The values loadTrait keeps as user entries are cleared, so the chosen employee's
                // closing is computed from his own data (a "0" base would give A1 = 0).
                tbSalaireBase.Text = "";
                tbSalaireRef.Text = "";
                tbBasePrime.Text = "";
                tbTI.Text = "";
                // tbRevenuPR starts at "0". For leave periods the computed branch below sets it to
                // "0" again after the average is written.
                tbRevenuPR.Text = "0";
                string _lADate = "";
                // The employee is taken as active on the period date: entered on or before it, and
                // either with no exit date or an exit date after it. The employee chosen in
                // cbEmploye (listed with the same filter by ChargerEmp) is taken; with none chosen
                // ElementAt throws, which the outer catch reports as a missing date or employee.
                var ddrEmp = from emp in mesEmp.AsEnumerable()
                             where (emp.Field<object>("DateSortieEmp") == null || emp.Field<DateTime>("DateSortieEmp") > laDate_periode) && emp.Field<DateTime>("DateEntreEmp") <= laDate_periode
                             select emp;
                _codPlus = "";
                // A leading T, C or G is mapped to the suffix "-13M", "-CNG" or "-GRT". Any other
                // value gives no suffix, which means an ordinary monthly period.
                _codPlus = _codPlus.StartsWith("T") ? "-13M" : _codPlus.StartsWith("C") ? "-CNG" : _codPlus.StartsWith("G") ? "-GRT" : "";
                string cop = laDate_periode.Month.ToString();
                cop = cop.Length == 1 ? "0" + cop : cop;
                // The month is padded to two digits, so month 7 gives the code year + "-07". A
                // suffixed period uses year + suffix instead, for example year + "-CNG".
                _coperiBis = string.IsNullOrEmpty(_codPlus) ? laDate_periode.Year + "-" + cop : laDate_periode.Year + _codPlus;
                lbCodePeriode.Content = _coperiBis;
                _codeEmp = ddrEmp.ElementAt(cbEmploye.SelectedIndex).Field<string>("NumIdent");
                var t = ddrEmp.ElementAt(cbEmploye.SelectedIndex).Field<object>("DateCongeEmp");
                // Field<object> returns null for a DBNull leave date, so an employee with no leave
                // date gets an empty _lADate.
                _lADate = t != null ? t.ToString() : "";
                if (string.IsNullOrEmpty(_codPlus))
                {
                    // Without a leave date, a date one month after the period is used. Its month
                    // always differs from the period month, so no leave notice is written.
                    _lADate = string.IsNullOrEmpty(_lADate) ? laDate_periode.AddMonths(1).ToString() : _lADate;
                    // Only the month is compared, not the year. A leave date in the same month of
                    // any year triggers the notice.
                    if (laDate_periode.Month == DateTime.Parse(_lADate).Month)
                    {
                        tbObservation.Text = "LES CONGES DE L'EMPLOYE SONT PROGRAMMES POUR CE MOIS";
                    }
                }
                else
                {
                    // For a leave period, the base salary becomes the average gross salary over
                    // the closings that are found, with listed bonuses taken off.
                    if (_codPlus == "-CNG")
                    {
                        try
                        {
                            DateTime dt = ddrEmp.ElementAt(cbEmploye.SelectedIndex).Field<DateTime>("DateEntreEmp");
                            int nbAn = laDate_periode.Year - dt.Year;
                            // nbr is 1 when the employee entered in an earlier year, so the window
                            // starts in the previous year.
                            int nbr = nbAn > 0 ? 1 : 0;
                            int nbmoi = laDate_periode.Month - dt.Month;
                            // Example: entry in month 4 of an earlier year with period month 9
                            // gives nbr 1 and nbmoi 4, a window of twelve months. Entry in month 2
                            // of the same year with period month 6 gives nbr 0 and nbmoi 6, so
                            // months 2 to 5.
                            nbmoi = nbmoi >= 0 && nbr == 0 ? laDate_periode.Month : dt.Month;
                            // These strings are built day first, so the parse depends on a
                            // day/month/year culture.
                            DateTime d1 = DateTime.Parse("01/" + dt.Month + "/" + (laDate_periode.Year - nbr));
                            DateTime d2 = DateTime.Parse("01/" + nbmoi + "/" + laDate_periode.Year);
                            // The database date literals are written month first between # signs,
                            // independent of the culture used above.
                            var c1 = "#" + d1.Month + "/01/" + d1.Year + "#";
                            var c2 = "#" + d2.Month + "/01/" + d2.Year + "#";
                            // The window includes the start month d1 and excludes d2.
                            var codCNG = " select * from tb_Traitment where CodeEmp = ? and (DebutP >= " + c1 + " and DebutP < " + c2 + ")";
                            // The second query reads the other indemnities of the same closings.
                            // OleDb parameters are positional, so both ? receive the employee code
                            // in the order they are added.
                            var codCNG2 = " select * from tb_autreIndemTrait where CodeEmp = ? and CodePeriode in (select CodePeriode from tb_Traitment where CodeEmp = ? and (DebutP >= " + c1 + " and DebutP < " + c2 + "))";
                            var ss = "";
                            var slaire = 0f;
                            var bonus = 0f;
                            var cpst = 0;
                            Conn.ConnectionString = StrConn;
                            Conn.Open();
                            // Fill appends rows to existing tables, so the data set is cleared
                            // first to drop the rows of an earlier call.
                            dsTraitCNG.Clear();
                            MyAdapter.SelectCommand = new OleDbCommand(codCNG, Conn);
                            MyAdapter.SelectCommand.Parameters.AddWithValue("@CodeEmp", _codeEmp ?? "");
                            MyAdapter.Fill(dsTraitCNG, "tb_CNG");
                            mesCNG = dsTraitCNG.Tables["tb_CNG"];
                            MyAdapter.SelectCommand = new OleDbCommand(codCNG2, Conn);
                            MyAdapter.SelectCommand.Parameters.AddWithValue("@CodeEmp", _codeEmp ?? "");
                            MyAdapter.SelectCommand.Parameters.AddWithValue("@CodeEmp2", _codeEmp ?? "");
                            MyAdapter.Fill(dsTraitCNG, "tb_CNG2");
                            mesCNG2 = dsTraitCNG.Tables["tb_CNG2"];
                            Conn.Close();

                            //----------------------------------------------
                            #region Indeminité pour Belnevia
                            try
                            {
                                // Only for a licence whose name contains "belnevia" are
                                // IndemDivers10 and IndemDivers11 counted as bonus and taken off
                                // the average. Parse errors there are ignored.
                                if (_NomLicence.ToLower().Contains("belnevia"))
                                {
                                    var InLst = new string[] { "IndemDivers10", "IndemDivers11" };
                                    foreach (DataRow r in mesCNG2.AsEnumerable())
                                    {
                                        foreach (var il in InLst)
                                        {
                                            // Each value is rewritten with a comma as decimal
                                            // separator before IsFloat and float.Parse read it.
                                            // Values that cannot be read count as 0.
                                            ss = r[il].ToString().Replace(".", ",");
                                            bonus += IsFloat(ss) ? float.Parse(ss) : 0;
                                        }
                                    }
                                }
                            }
                            catch (Exception) { }
                            #endregion
                            //--------------------------------------------

                            foreach (DataRow r in mesCNG.AsEnumerable())
                            {
                                ss = r["SalaireBrutP"].ToString().Replace(".", ",");   //Tbase Brut
                                slaire += IsFloat(ss) ? float.Parse(ss) : 0;
                                // Av1RevenuP counts as bonus only while the label of the first
                                // other advantage contains "avance".
                                if (tbNomAutreAvan1.Text.ToLower().Contains("avance"))
                                {
                                    ss = r["Av1RevenuP"].ToString().Replace(".", ",");
                                    bonus += IsFloat(ss) ? float.Parse(ss) : 0;
                                }
                                cpst += 1;
                            }
                                // The divisor is kept between 1 and 12. With no rows the base is
                                // 0/1 = 0. With three rows of 1000, 1100 and 1200 and no bonus, it
                                // is 3300/3 = 1100.
                                cpst = cpst == 0 ? 1 : cpst;
                                cpst = cpst > 12 ? 12 : cpst;
                                tbSalaireBase.Text = ((slaire - bonus) / cpst).ToString();
                                tbRevenuPR.Text = "0";
                        }
                        catch (Exception ew) 
                        {
                            // The connection is closed here because the exception can come after
                            // Conn.Open. The error is shown and the rest of the validation still
                            // runs.
                            Conn.Close();
                            MessageBox.Show("Erreur : " + ew.Message); 
                        }
                        //-----------------------------------------------
                    }
                    // For every special period, not only leave, the salary, rate and allowance
                    // fields become editable, and the allowances below are reset to "0" for manual
                    // entry.
                    tbSalaireBase.IsReadOnly = false;
                    tbTauxMajoration.IsReadOnly = false;
                    tbRevenuPR.IsReadOnly = false;
                    tbRevenuIdL.IsReadOnly = false;
                    tbRevenuIdT.IsReadOnly = false;
                    tbRevenuIdR.IsReadOnly = false;
                    tbTauxCotizEmp.IsReadOnly = false;
                    tbTauxCotizPat.IsReadOnly = false;
                    tbTauxCotizEmp2.IsReadOnly = false;
                    tbTauxCotizPat2.IsReadOnly = false;
                    tbTauxCotizEmp3.IsReadOnly = false;
                    tbTauxCotizPat3.IsReadOnly = false;
                    tbRetenuAssuranceP.IsReadOnly = false;
                    //--------------------------------------------                    
                    tbTauxMajoration.Text = "0";
                    tbRevenuIdL.Text = "0";
                    tbRevenuIdT.Text = "0";
                    tbRevenuIdR.Text = "0";
                    tbRetenuAssuranceP.Text = "0";
                    tbSalaireBase.Focus();
                }

                // The stored closing data of the chosen employee are loaded only after the period
                // code and the leave branch have set the fields.
                ChargerTraitSalaire(_codeEmp);
                LierParam();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + "\nUne date du mois et un employé sont obligatoires", "Salaire+: Traitement de salaire", MessageBoxButton.OK, MessageBoxImage.Exclamation); }
        }

        private void cbEmploye_GotFocus(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region gestion des Heures Supp

        private void btHeureSup_Click(object sender, RoutedEventArgs e)
        {
            // Shows or hides the overtime lines, the only overtime view of this window.
            btDetHeureSup_Click(sender, e);
        }


        private void btQuitterHS_Click(object sender, RoutedEventArgs e)
        {
        }

        private void tbHS_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void tbCoutHS_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only text containing "%" is converted. Other text, such as an amount entered
            // directly, is left unchanged.
            TextBox tb = sender as TextBox;
            if (!string.IsNullOrEmpty(tb.Text) && tb.Text.Contains("%"))
            {
                var pr = tb.Text.Replace("%", "");
                // A percentage that cannot be read counts as 0, which gives the plain rate.
                var pp = IsFloat(pr) ? float.Parse(pr) : 0;
                // The prime is added to the salary only when the prime label starts with "Sur".
                float prime = tbNomPrime.Text.StartsWith("Sur") ? float.Parse(_prime) : 0;
                // Example: with _salaire 1733.3, no prime and "25%", the rate is 1733.3 / 173.33 =
                // 10, times 125/100, which gives 12.5.
                double x = (float.Parse(_salaire) + prime) / 173.33 * ((100 + pp) / 100);
                tb.Text = x.ToString(format(x.ToString(), PDecimal));
            }
        }
        #endregion


        #region Gestion du pdf

        private void btDetIndem_Click(object sender, RoutedEventArgs e)
        {
            // A panel height of 0 means the block is collapsed. While a block is open, its title
            // gets a trailing colon and the separator line laLigne is made transparent.
            if (spIndem.Height != 0)
            {
                wpBoby.Height = 240; 
                spIndem.Height = 0; 
                btDetIndem.Content = "+";
                tbIndemnite.Text = "A3. Indemnité de licenciement";
                laLigne.Stroke = Brushes.LightGreen;
                return;
            }
            wpBoby.Height = 240; 
            spIndem.Height = 100; 
            btDetIndem.Content = "-";
            tbIndemnite.Text = "A3. Indemnité de licenciement :";
            laLigne.Stroke = Brushes.Transparent;
        }

        private void btDetHeureSup_Click(object sender, RoutedEventArgs e)
        {
            if (spHeureSup.Height != 0) { spHeureSup.Height = 0; tbHeureSup.Text = "A. Total indemnités légales"; return; }
            // Opening the overtime lines collapses the other-advantage and indemnity panels.
            spHeureSup.Height = 80; spAutreAvan.Height = 0; spIndem.Height = 0;
            tbHeureSup.Text = "A. Total indemnités légales";
        }

        private void btDetAutreAvan_Click(object sender, RoutedEventArgs e)
        {
            if (spAutreAvan.Height != 0)
            {
                wpBoby.Height = 240; 
                spAutreAvan.Height = 0; 
                btDetAutreAvan.Content = "+";
                tbAutreAvan.Text = "B. Total bonus extra-legales"; 
                laLigne.Stroke = Brushes.LightGreen; 
                return; 
            }
            wpBoby.Height = 240; 
            // Opening the bonus block collapses the overtime and indemnity blocks, so only one of
            // the three is open at a time.
            spAutreAvan.Height = 85; 
            spHeureSup.Height = 0; 
            spIndem.Height = 0;
            btDetAutreAvan.Content = "-";
            tbAutreAvan.Text = "B. Total bonus extra-legales :";
            laLigne.Stroke = Brushes.Transparent;
        }

        private void btDetCotiz_Click(object sender, RoutedEventArgs e)
        {
            if (spCotization.Height != 0) { spCotization.Height = 0; wp8.Height = 30; btDetCotiz.Content = "+"; tbTotalCotiz.Text = "Total des cotisations sociales"; return; }
            // The cotisation detail replaces the summary row wp8 and collapses the bonus, overtime
            // and indemnity blocks. Closing it shows wp8 again at height 30.
            spCotization.Height = 85; wp8.Height = 0; spAutreAvan.Height = 0; spHeureSup.Height = 0; spIndem.Height = 0; 
            btDetCotiz.Content = "-";
            tbTotalCotiz.Text = "Total des cotisations sociales :";
        }

        private void btDetImpot_Click(object sender, RoutedEventArgs e)
        {
            if (spImpot.Height != 0) { spImpot.Height = 0; wpTCotiz.Height = 30; wp8.Height = 30; btDetImpot.Content = "+"; tbTotalImpot.Text = "Total des impôts"; return; }
            // The tax detail hides both summary rows wp8 and wpTCotiz and every lower detail
            // panel. Closing it sets both rows back to 30.
            spImpot.Height = 85; wp8.Height = 0; wpTCotiz.Height = 0; spCotization.Height = 0; spAutreAvan.Height = 0; spHeureSup.Height = 0; spIndem.Height = 0; btDetImpot.Content = "-";
            tbTotalImpot.Text = "Total des impôts :";
        }

        private void btDetRetenue_Click(object sender, RoutedEventArgs e)
        {
            if (spRetenue.Height != 0)
            {
                wpBoby.Height = 240; 
                wp3.Height = 30; 
                wp4.Height = 30; 
                wp8.Height = 30; 
                wpTCotiz.Height = 30; 
                wpTotImpot.Height = 30; 
                spRetenue.Height = 0; 
                btDetRetenue.Content = "+";
                tbRetenue.Text = "Total des retenues par l'employeur"; 
                laLigne.Stroke = Brushes.LightGreen; 
                return; 
            }
            // The retenue detail and the body grow by _hautAutRet, so the extra retenue lines fit.
            // The five summary rows are hidden while it is open and set back to 30 when it closes.
            wpBoby.Height = 240 + _hautAutRet; 
            spRetenue.Height = 140 + _hautAutRet; 
            wp3.Height = 0; 
            wp4.Height = 0; 
            wp8.Height = 0; 
            wpTCotiz.Height = 0; 
            wpTotImpot.Height = 0; 
            spImpot.Height = 0; 
            spCotization.Height = 0; 
            spAutreAvan.Height = 0; 
            spHeureSup.Height = 0; 
            spIndem.Height = 0; 
            btDetRetenue.Content = "-";
            tbRetenue.Text = "Total des retenues par l'employeur :";
            laLigne.Stroke = Brushes.Transparent;
        }
        #endregion

        #region gestion des montants autres que salaires

        private void tbRevenuHeureSup_TextChanged(object sender, TextChangedEventArgs e)
        {
            // loadTrait runs on a text change only when both _reload and _isFirst are set, so
            // changes made while the data are being loaded do not trigger it.
            if (_reload && _isFirst) loadTrait(true);
        }
        private void tbPDF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var pd = new PrintDialog();
                var pd1 = new PrintDocument();
                //------------------------------------------------
                var sprinter = pd1.PrinterSettings.PrinterName;
                // This handler works like tbListing_Click, but it targets the PDF writer printer
                // name instead of the XPS writer.
                _limprimante = new gestion_imprimante("CutePDF Writer");
                //------------------------------------------------
                FlowDocument fs = documentImpression();
                fs.Name = "BulletinImprime";
                pd.PrintDocument(((IDocumentPaginatorSource)fs).DocumentPaginator, "Bulletin_" + lbCodePeriode.Content + "-" + _codeEmp);
                _limprimante = new gestion_imprimante(sprinter);
            }
            catch (Exception) 
            { 
                MessageBox.Show("Erreur d'imprission d'un XPS", "Impression XPS", MessageBoxButton.OK, MessageBoxImage.Hand); 
            }
        }
        private void cbTypeSalaire_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        private void btGestionPaie_Click(object sender, RoutedEventArgs e)
        {
            // The payroll window receives the licence name, and this window closes once that
            // window is shown.
            var wind = new GestionPaie(_NomLicence);
            wind.Show();
            Close();
        }

        private void ckbTousAtOne_Checked(object sender, RoutedEventArgs e)
        {
        }
        private void tbValeurFiltre_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Return runs the filter. F5 and F4 store " or " and " and " in _andor.
            if (e.Key == KdI.Return) btFiltrer_Click(sender, e);
            if (e.Key == KdI.F5 ) _andor = " or ";
            if (e.Key == KdI.F4) _andor = " and ";
        }

        private void cbVariableFiltre_GotFocus(object sender, RoutedEventArgs e)
        {


        }
        private void btFiltrer_Click(object sender, RoutedEventArgs e)
        {
            ChargerEmp(true);
        }
        private void cbEmploye_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Return in the employee list validates the selection the same way the validation
            // button does.
            if (e.Key == KdI.Return) btvaliderNT_Click(sender, e);            
        }
        #endregion

        #region Gestion des Salairés
        public void ChargerEmp(bool _filtr)
        {
            // Loads the employees that btvaliderNT_Click reads, and lists in cbEmploye those
            // present on the period date (same filter as btvaliderNT_Click, so the selected index
            // matches), among the user's covered employees. With _filtr, only those whose number,
            // identifier or names contain the text of tbValeurFiltre are loaded.
            try
            {
                string _qwery = "select NumIdent, (PrenomEmp+' '+NomEmp) as leNom, DateSortieEmp, DateEntreEmp, DateCongeEmp from tb_Emp";
                // The coverage condition varsGlobe._CovEmp is inserted as raw SQL. The filter adds
                // four ? parameters that are compared with LIKE.
                _qwery += " where (" + varsGlobe._CovEmp + ")" + (_filtr ? " and (NumMatricule like ? or NumIdent like ? or NomEmp like ? or PrenomEmp like ?)" : "");
                _qwery += " order by NumIdent;";
                Conn.ConnectionString = this.StrConn;
                Conn.Open();
                dsEmp.Clear();
                MyAdapter.SelectCommand = new OleDbCommand(_qwery, Conn);
                if (_filtr)
                {
                    // Each of the four parameters receives "%" + text + "%", so a match anywhere
                    // in the field counts. Empty text gives "%%".
                    for (int i = 0; i < 4; i++) MyAdapter.SelectCommand.Parameters.AddWithValue("@Valeur" + i, "%" + tbValeurFiltre.Text + "%");
                }
                MyAdapter.Fill(dsEmp, "tb_mploye");
                mesEmp = dsEmp.Tables["tb_mploye"];
                Conn.Close();
                var ddrEmp = from emp in mesEmp.AsEnumerable()
                             where (emp.Field<object>("DateSortieEmp") == null || emp.Field<DateTime>("DateSortieEmp") > laDate_periode) && emp.Field<DateTime>("DateEntreEmp") <= laDate_periode
                             select emp;
                // The combo box gets a view of the same filtered rows in NumIdent order, so an
                // index chosen there points to the same row in btvaliderNT_Click.
                cbEmploye.ItemsSource = ddrEmp.AsDataView();
            }
            catch (Exception es)
            {
                Conn.Close();
                MessageBox.Show(es.Message, "Salaire+ : Chargement employés", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region Gestion des avantages
        #endregion

        #region Gestion des avantages

        private void btChargerExcel_Click(object sender, RoutedEventArgs e)
        {
            OleDbConnection conn = new OleDbConnection();
            string fileName = "Autres données variables...";
            try
            {
                #region Remplissage des valeurs dans un tableau
                OpenFileDialog op = new OpenFileDialog();
                op.Filter = "Image Files(*.xls;*.xlsx)|*.xls;*.xlsx";
                if (op.ShowDialog() == true)
                {
                    fileName = op.FileName;
                    // This local adapter and connection hide the window's shared ones, so reading
                    // the spreadsheet leaves Conn and MyAdapter untouched.
                    OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
                    DataSet Myds = new DataSet();
                    string HDR = "Yes";
                    // A .xlsx file is opened with the ACE provider and any other file with the Jet
                    // provider. HDR=Yes makes the first row supply the column names.
                    string conString = fileName.EndsWith(".xlsx") ?
                        @"Provider=Microsoft.ACE.OleDb.12.0;Data Source=" + fileName + ";Extended Properties=\"Excel 12.0;HDR=" + HDR + ";IMEX=0\"" :
                    "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + fileName + ";Extended Properties=\"Excel 8.0;HDR=" + HDR + ";IMEX=0\""; ;
                    // Only the sheet named "Feuil1" is read.
                    string tbName = "Feuil1";
                    string strSql = "select * from [" + tbName + "$]";
                    conn.ConnectionString = conString;
                    conn.Open();
                    Myds.Clear();
                    MyAdapter.SelectCommand = new OleDbCommand(strSql, conn);
                    MyAdapter.Fill(Myds, "tb_Avtg");
                    mesAvtg = Myds.Tables["tb_Avtg"];
                    conn.Close();
                    int cpt=mesAvtg.Rows.Count;
                    // An empty sheet sets _IsavtgAuto to false, and _avtgVar keeps whatever it
                    // held before.
                    _IsavtgAuto = cpt>0 ? true : false;
                    bool chang = false;
                    if (_IsavtgAuto)
                    {
                        cpt = mesAvtg.Columns.Count;
                        _avtgVar = new string[cpt];
                        cpt = 0;
                        // The column names are stored in lower case, and the check below uses
                        // those lower-case names.
                        foreach (DataColumn col in mesAvtg.Columns) { _avtgVar[cpt] = col.ToString().ToLower(); cpt++; }

                        foreach (DataRow r in mesAvtg.AsEnumerable())
                        {
                            foreach (string v in _avtgVar) 
                            { 
                                // Every cell except those in the column named "3" must pass
                                // IsFloat. A failing cell is replaced by "0" in mesAvtg, and the
                                // message is shown once.
                                if(v!="3" && !IsFloat(r[v].ToString()))
                                {
                                    r[v] = "0";
                                    chang = true;
                                }
                            }
                        }
                    }
                    if (chang) MessageBox.Show("Votre fichier a été corrigé : Des données NON numériques ont été remplacé par la valeur zéro (0)!!!", "Salaire+ : Upload Data", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // This closes the local spreadsheet connection, which may still be open when
                // reading fails.
                conn.Close();
                MessageBox.Show(ex.Message + "Erreur dans vos données", "Salaire+ : Upload Data", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        private void btSprBul_Click(object sender, RoutedEventArgs e)
        {
        }
        private void dpDateDuNT_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void cbTypeSalaire_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void ckbSBrutUsed_Checked(object sender, RoutedEventArgs e)
        {
            lbSalaireBrutRef.Content = "Salaire mensuel de référence (Brut) :";
            // _salBrutRef and _salBaseRef are the two averages that SalaireRef computes. The check
            // box chooses which one is shown as the reference salary.
            tbSalaireRef.Text = _salBrutRef;
            ckbSBrutUsed.ToolTip = "Décochez si vous voulez utiliser le salaire principal comme salaire de réference!!!";
        }

        private void ckbSBrutUsed_Unchecked(object sender, RoutedEventArgs e)
        {
            lbSalaireBrutRef.Content = "Salaire mensuel de référence (Principal) :";
            tbSalaireRef.Text = _salBaseRef;
            ckbSBrutUsed.ToolTip = "Cochez si vous voulez utiliser le salaire brut comme salaire de réference!!!";
        }

        private void ResteJoursConges()
        {
            try
            {
                // Nothing is computed while no return date is entered. A missing end date throws,
                // and the error is shown by the catch below.
                if (!string.IsNullOrEmpty(dpDateRetCong.Text))
                {
                    // The days from the return-of-leave date to the end date are turned into
                    // months of 30 days and multiplied by _jrParMois, with the result capped at
                    // MaxJrsCn.
                    var dt = (dpDateFin.SelectedDate.Value - dpDateRetCong.SelectedDate.Value).TotalDays;
                    float dtt = float.Parse((dt / 30).ToString());
                    float nbj = dtt * _jrParMois;
                    nbj = nbj > MaxJrsCn ? MaxJrsCn : nbj;
                    // Example: 90 days with _jrParMois 2.5 gives 3 months and 7.5 days, and a
                    // _jourDeducCong of "2" leaves 5.5. A return date on or after the end date
                    // gives 0 and a warning.
                    if (nbj > 0)
                    {
                        tbJourCong.Text = (nbj - int.Parse(_jourDeducCong)).ToString();
                        // When a decimal format is set, this overwrite shows the capped accrual
                        // less the _jourDeducCong deduction in that format.
                        if (_PDecimal != "") { var fo = format(nbj.ToString(), PDecimal); tbJourCong.Text = (nbj - int.Parse(_jourDeducCong)).ToString(fo); }
                    }
                    else
                    {
                        tbJourCong.Text = "0";
                        MessageBox.Show("Date retour de congès incorrect par rapport à la date de fin de travail!", "Salaire+ : Clôture compte", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void dpDateFin_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void updateDate()
        {
            try
            {
                // When tbJoursCongesEmp is not a number, the yearly entitlement _jrParMois × 12 is
                // used. For example, 2.5 gives 30 days.
                int nb = IsNumeric(tbJoursCongesEmp.Text) ? int.Parse(tbJoursCongesEmp.Text) : (int)(_jrParMois * 12);
                // The _nbrCngP days are removed before the remaining days are added to the leave
                // start date. With 30 and 5 taken, the return date is 25 days after
                // dpDateCongeEmp.
                nb -= _nbrCngP;
                dpDateRetCong.SelectedDate = dpDateCongeEmp.SelectedDate.Value.AddDays(nb);
                // The notice count is 3 for a cadre and 1 otherwise. It becomes 0 unless the end
                // reason contains "licen". It is applied with AddMonths to get the last-salary date.
                _nbrMoisPreavis = isCadre ? "3" : "1";
                _nbrMoisPreavis = tbMotifFin.Text.ToLower().Contains("licen") ? _nbrMoisPreavis : "0";
                nb = int.Parse(_nbrMoisPreavis);
                dpDateDerSal.SelectedDate = dpDateFin.SelectedDate.Value.AddMonths(-nb);
                // The last-salary date is kept as text in _dtDrSal, which SalaireRef parses back
                // as its starting date.
                _dtDrSal = dpDateDerSal.SelectedDate.Value.ToString();
                ResteJoursConges();
                // The overtime button follows the enabled state of btNouveau.
                btHeureSup.IsEnabled = btNouveau.IsEnabled;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
        private void dpDateRetCong_LostFocus(object sender, RoutedEventArgs e)
        {
            ResteJoursConges();
        }

        private void tbMotifFin_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void tbAutreIndemDivers_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void tbAutreDeducDivers_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void btAjouter_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btOther_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SalaireRef()
        {
            try
            {
                DateTime dt1 = DateTime.Parse(_dtDrSal);
                // The latest DatePaieP in mesTrait replaces the start date. With no rows, Max
                // throws, a notice is shown and the date from _dtDrSal is kept.
                try { dt1 = (DateTime)(from _dat in mesTrait.AsEnumerable() select _dat.Field<DateTime>("DatePaieP")).Max(); }
                catch (Exception) { MessageBox.Show("Erreur : Aucune archive de données de traitement pour cet employé", "Salaire+ : Solde tout compte", MessageBoxButton.OK, MessageBoxImage.Asterisk); }
                DateTime.Parse(_entr);

                _dtDrSal = dt1.ToString();
                dpDateDerSal.SelectedDate = dt1;
                DateTime dt0 = dt1.AddMonths(-12);
                // The window runs from the first day of the month twelve months back to the first
                // day of the last-pay month, built day first as in btvaliderNT_Click.
                dt0 = DateTime.Parse("01/" + dt0.Month + "/" + dt0.Year);
                DateTime d2 = DateTime.Parse("01/" + dt1.Month + "/" + dt1.Year);
                var c1 = "#" + dt0.Month + "/01/" + dt0.Year + "#";
                var c2 = "#" + d2.Month + "/01/" + d2.Year + "#";
                // The lower bound is excluded and the upper one included. For a last pay in month
                // 6, the window covers month 7 of the previous year through month 6, twelve
                // monthly starts.
                var codCNG = " select * from tb_Traitment where CodeEmp = ? and (DebutP > " + c1 + " and DebutP <= " + c2 + ")";
                var ss = "";
                var slaire = 0f;
                var sbase = 0f;
                var bonus = 0f;
                int nb = 0;
                Conn.ConnectionString = StrConn;
                Conn.Open();
                dsTraitCNG.Clear();
                MyAdapter.SelectCommand = new OleDbCommand(codCNG, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@CodeEmp", _codeEmp ?? "");
                MyAdapter.Fill(dsTraitCNG, "tb_CNG");
                mesCNG = dsTraitCNG.Tables["tb_CNG"];
                Conn.Close();

                foreach (DataRow r in mesCNG.AsEnumerable())
                {
                    ss = r["SalaireBrutP"].ToString().Replace(".", ",");   //Tbase Brut
                    slaire += IsFloat(ss) ? float.Parse(ss) : 0;
                    ss = r["SBaseP"].ToString().Replace(".", ",");         //Tbase Principal
                    sbase += IsFloat(ss) ? float.Parse(ss) : 0;
                    //-----------------------------------------------------
                    if (_NomPrime.ToLower().Contains("sursa"))
                    {
                        ss = r["PRevenuP"].ToString().Replace(".", ",");   //Indemn div            
                        sbase += IsFloat(ss) ? float.Parse(ss) : 0; 
                    }
                    // Av1RevenuP is subtracted from the gross total only, when the first advantage
                    // name contains "avance".
                    if (_NomAutreAvan1.ToLower().Contains("avance"))
                    {
                        ss = r["Av1RevenuP"].ToString().Replace(".", ","); //Avance            
                        bonus += IsFloat(ss) ? float.Parse(ss) : 0;  
                    }

                    nb += 1;
                }
                // The divisor is kept between 1 and 12. For example, a gross total of 24000 over
                // 12 rows with no advance gives 2000.
                nb = nb == 0 ? 1 : nb;
                nb = nb > 12 ? 12 : nb;
                var il = (slaire - bonus) / nb;
                // Without a decimal format, the average goes through float_to_int. Otherwise its
                // plain ToString text is stored.
                _salBrutRef = _PDecimal == "" ? float_to_int(il) : il.ToString();
                il = sbase / nb;
                _salBaseRef = _PDecimal == "" ? float_to_int(il) : il.ToString();
            }
            catch (Exception ex) 
            { 
                MessageBox.Show(ex.Message); 
            }
        }

        private void btApercu_Click(object sender, RoutedEventArgs e)
        {
            // The preview shows the same FlowDocument that the print handlers build, in a window
            // fixed at 900 by 750.
            FlowDocument fs = documentImpression();
            var ww = new Apercu(fs);
            ww.MaxWidth = 900;
            ww.MinWidth = 900;
            ww.MinHeight = 750;
            ww.MaxHeight = 750;
            ww.Show();
        }
    }
}
