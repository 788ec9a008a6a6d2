/*
 * Loads configuration values from in-memory DataTables into the window's text boxes and check
 * boxes, and rebuilds two fixed combo box lists. rempliTranche finds the config rows whose
 * Exercice matches the typed exercise, or _Exo when the box is empty. With its flag true it fills
 * ten bracket rows from mesTauxImp plus the deduction and option fields; with it false it fills
 * only the general options. The two GotFocus handlers rebuild their combo box list each time it
 * gets focus and put back the item that was selected before.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.SqlClient;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour ConfigParam.xaml
    /// </summary>
    public partial class ConfigParam : System.Windows.Window
    {
        /// <summary>
        /// _istabT picks which group of controls is filled. Controls outside the chosen group are
        /// left as they are.
        /// </summary>
        private void rempliTranche(bool _istabT)
        {
            // An empty tbExercice falls back to _Exo, so the window can fill itself before the
            // user has typed an exercise.
            string _value = string.IsNullOrEmpty(tbExercice.Text) ? _Exo : tbExercice.Text;
            // The query is deferred and runs when a loop enumerates it. If several rows share the
            // exercise, each one overwrites the controls in turn, so the last match is what stays
            // on screen. If none match, the controls keep their current contents.
            var configValues = (from _conf in mesConfig.AsEnumerable()
            where _conf.Field<string>("Exercice") == _value
            select _conf);

            //TEXTBOX des Taux Imp
            if (_istabT == true)
            {
                // The counter i is 1-based and maps the i-th row of mesTauxImp to the boxes
                // numbered i. For example, the third row puts column 0 in tbDT3, column 1 in tbFT3
                // and column 2 in tbTT3. Rows past the tenth are read but change nothing. With
                // fewer than ten rows, the higher boxes keep their old text.
                int i = 1;
                foreach (DataRow _row in mesTauxImp.AsEnumerable())
                {
                    // Each line sets its box from the row only when i matches its number;
                    // otherwise it writes the box's own text back unchanged.
                    tbDT1.Text  = i == 1 ? _row[0].ToString() : tbDT1.Text;
                    tbFT1.Text  = i == 1 ? _row[1].ToString() : tbFT1.Text;
                    tbTT1.Text  = i == 1 ? _row[2].ToString() : tbTT1.Text;

                    tbDT2.Text  = i == 2 ? _row[0].ToString() : tbDT2.Text;
                    tbFT2.Text  = i == 2 ? _row[1].ToString() : tbFT2.Text;
                    tbTT2.Text  = i == 2 ? _row[2].ToString() : tbTT2.Text;
                    
                    tbDT3.Text  = i == 3 ? _row[0].ToString() : tbDT3.Text;
                    tbFT3.Text  = i == 3 ? _row[1].ToString() : tbFT3.Text;
                    tbTT3.Text  = i == 3 ? _row[2].ToString() : tbTT3.Text;
                    
                    tbDT4.Text  = i == 4 ? _row[0].ToString() : tbDT4.Text;
                    tbFT4.Text  = i == 4 ? _row[1].ToString() : tbFT4.Text;
                    tbTT4.Text  = i == 4 ? _row[2].ToString() : tbTT4.Text;
                    
                    tbDT5.Text  = i == 5 ? _row[0].ToString() : tbDT5.Text;
                    tbFT5.Text  = i == 5 ? _row[1].ToString() : tbFT5.Text;
                    tbTT5.Text  = i == 5 ? _row[2].ToString() : tbTT5.Text;
                    
                    tbDT6.Text  = i == 6 ? _row[0].ToString() : tbDT6.Text;
                    tbFT6.Text  = i == 6 ? _row[1].ToString() : tbFT6.Text;
                    tbTT6.Text  = i == 6 ? _row[2].ToString() : tbTT6.Text;
                    
                    tbDT7.Text  = i == 7 ? _row[0].ToString() : tbDT7.Text;
                    tbFT7.Text  = i == 7 ? _row[1].ToString() : tbFT7.Text;
                    tbTT7.Text  = i == 7 ? _row[2].ToString() : tbTT7.Text;
                    
                    tbDT8.Text  = i == 8 ? _row[0].ToString() : tbDT8.Text;
                    tbFT8.Text  = i == 8 ? _row[1].ToString() : tbFT8.Text;
                    tbTT8.Text  = i == 8 ? _row[2].ToString() : tbTT8.Text;

                    tbDT9.Text  = i == 9 ? _row[0].ToString() : tbDT9.Text;
                    tbFT9.Text  = i == 9 ? _row[1].ToString() : tbFT9.Text;
                    tbTT9.Text  = i == 9 ? _row[2].ToString() : tbTT9.Text;

                    tbDT10.Text  = i == 10 ? _row[0].ToString() : tbDT10.Text;
                    tbFT10.Text  = i == 10 ? _row[1].ToString() : tbFT10.Text;
                    tbTT10.Text  = i == 10 ? _row[2].ToString() : tbTT10.Text;

                    // The counter advances once per row, whatever the row holds, so numbering
                    // follows row order in the table.
                    i++;  
                }

                //TEXBOX des AbatCharges
                foreach (DataRow _rows in configValues)
                {
                    tbAbatCharge0.Text  = _rows["AbatCharge0"].ToString();
                    tbAbatCharge1.Text  = _rows["AbatCharge1"].ToString();
                    tbAbatCharge2.Text  = _rows["AbatCharge2"].ToString();
                    tbAbatCharge3.Text  = _rows["AbatCharge3"].ToString();
                    tbAbatCharge4.Text  = _rows["AbatCharge4"].ToString();
                    tbAbatCharge5.Text  = _rows["AbatCharge5"].ToString();
                    tbAbatCharge6.Text  = _rows["AbatCharge6"].ToString();
                    tbAbatCharge7.Text  = _rows["AbatCharge7"].ToString();
                    tbAbatCharge8.Text  = _rows["AbatCharge8"].ToString();
                    tbAbatCharge9.Text  = _rows["AbatCharge9"].ToString();
                    tbAbatCharge10.Text = _rows["AbatCharge10"].ToString();
                    tbAbatCharge11.Text = _rows["AbatCharge11"].ToString();
                    // Boolean.Parse accepts only "True" or "False", ignoring case and surrounding
                    // spaces. A DBNull column gives an empty string and throws a FormatException.
                    // Nothing here catches it, so it reaches the caller.
                    ckbisImprAuto.IsChecked = Boolean.Parse(_rows["isImprAuto"].ToString());
                    ckbisSalCatg.IsChecked  = Boolean.Parse(_rows["isSalCatg"].ToString());
                    // PDecimal is copied as text, with no check on its value.
                    tbDecimal.Text          = _rows["PDecimal"].ToString();
                }
            }
            //TEXTBOX generaux
            else
            {
                // The general branch sets only the four advance check boxes and the convention
                // text, under the same parsing rule as above.
                foreach (DataRow _rows in configValues)
                {
                    ckbisImpAvan1.IsChecked = Boolean.Parse(_rows["isImpAvan1"].ToString());
                    ckbisCtzAvan1.IsChecked = Boolean.Parse(_rows["isCtzAvan1"].ToString());
                    ckbisImpAvan2.IsChecked = Boolean.Parse(_rows["isImpAvan2"].ToString());
                    ckbisCtzAvan2.IsChecked = Boolean.Parse(_rows["isCtzAvan2"].ToString());
                    tbConvention.Text       = _rows["Convention"].ToString();
                }
            }
        }

        private void cbRaisonSociale_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The item selected before clearing is selected again once the list is filled.
                object _selRaison = cbRaisonSociale.SelectedItem;
                // If the combo box were bound through ItemsSource, Items.Clear would throw. The
                // empty catch would then leave the list as it was.
                cbRaisonSociale.Items.Clear();
                cbRaisonSociale.Items.Add("EI  : Entreprise Individuelle");
                cbRaisonSociale.Items.Add("EURL: Entreprise Unipersonnelle à Responsabilité Limitée");
                cbRaisonSociale.Items.Add("SARL: Société Anonyme à Responsabilité Limitée");
                cbRaisonSociale.Items.Add("SA  : Société Anonyme");
                cbRaisonSociale.Items.Add("GIE : Groupement d'Intérêt Economique");
                cbRaisonSociale.Items.Add("SEM : Société d'Economie Mixte");
                cbRaisonSociale.Items.Add("ONG : Organisation Non Gouvernementale");
                cbRaisonSociale.Items.Add("SCP : Société Civile Professionnelle");
                cbRaisonSociale.Items.Add("SAS : Société par Action Simplifiée");
                cbRaisonSociale.Items.Add("SCA : Société en Commandite par Action");
                cbRaisonSociale.Items.Add("SEL : Société d'Exercice Libéral");
                // The saved item is a string, so WPF finds the equal string among the new items
                // and selects it again. A null or unknown value leaves nothing selected.
                cbRaisonSociale.SelectedItem = _selRaison;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses the same rebuild-and-reselect pattern as cbRaisonSociale_GotFocus. The list is
        /// rebuilt on every focus, so it always ends with exactly these sixteen entries.
        /// </summary>
        private void cbPays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                object _selPays = cbPays.SelectedItem;
                cbPays.Items.Clear();
                cbPays.Items.Add("Algérie");
                cbPays.Items.Add("Benin");
                cbPays.Items.Add("Burkina");
                cbPays.Items.Add("Cameroun");
                cbPays.Items.Add("Centrafrique");
                cbPays.Items.Add("Congo");
                cbPays.Items.Add("Côte d'ivoire");
                cbPays.Items.Add("Mali");
                cbPays.Items.Add("Maroc");
                cbPays.Items.Add("Mauritanie");
                cbPays.Items.Add("Niger");
                cbPays.Items.Add("Sénégal");
                cbPays.Items.Add("Tchad");
                cbPays.Items.Add("Togo");
                cbPays.Items.Add("Tunisie");
                cbPays.Items.Add("Autre");
                cbPays.SelectedItem = _selPays;
            }
            catch (Exception)
            {
            }
        }
    }
}
