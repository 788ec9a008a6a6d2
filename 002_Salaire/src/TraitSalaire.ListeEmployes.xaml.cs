/*
 * Loads the payroll window's employee list from an OleDb database and imports per-employee
 * variable amounts into the window. The list is loaded by building a filtered SQL WHERE clause
 * from the filter controls, and the amounts come from an Excel sheet or from the shared table in
 * varsGlobe. _where and _andor carry a previous filter into the next ChargerEmp call so that
 * filters can be chained. Both import paths fill mesAvtg, _avtgVar, _nomCol and _IsavtgAuto, which
 * are read elsewhere in the class. The remaining handlers wire buttons and controls to other
 * members of the window.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Salaire_
{
    /// <summary>
    /// Interaction logic for TraitSalaire.xaml
    /// </summary>
    public partial class TraitSalaire : Window
    {
        /// <summary>
        /// With _filtr false, only the varsGlobe._CovEmp condition applies; with _filtr true, the
        /// list is further narrowed in memory to employees active on the chosen date.
        /// </summary>
        public void ChargerEmp(Boolean _filtr)
        {
           
            try
            {
                // When a connector is pending in _andor, the previous clause is kept without its
                // "where" keyword so it can be chained. The "|" placeholder in the Bulletin
                // subquery stops this Replace from removing the subquery's own where.
                _wher1 = string.IsNullOrEmpty(_andor) ? "" : _where.Replace("where", "");
                _where = "";
                if (!_filtr)
                {
                    _where = "";
                    tbValeurFiltre.Text = "";
                }
                else
                {
                    // Maps the displayed filter label to its tb_Emp column. Any label containing
                    // "Bulletin" maps to SansBulletin, and an unrecognised label falls through to
                    // "exo".
                    String variable_ = cbVariableFiltre.Text == "Employé" ? "NumMatricule" : 
                        cbVariableFiltre.Text == "Sexe" ? "SexeEmp" : cbVariableFiltre.Text == "Ville" ? "VilleEmp" :
                        cbVariableFiltre.Text == "Nationalité" ? "NationEmp" :
                        cbVariableFiltre.Text == "Etat civil" ? "EtatCivilEmp" :
                        cbVariableFiltre.Text == "Adresse" ? "AdresseEmp" :
                        cbVariableFiltre.Text == "Contact" ? "ContactEmp" :
                        cbVariableFiltre.Text == "Email" ? "EmailEmp" :
                        cbVariableFiltre.Text == "Motif départ" ? "MotifSortieEmp" :
                        cbVariableFiltre.Text == "Fonction" ? "FonctionEmp" :
                        cbVariableFiltre.Text == "Service" ? "ServiceEmp" :
                        cbVariableFiltre.Text == "Position" ? "PositionEmp" :
                        cbVariableFiltre.Text == "Département" ? "DepartementEmp" :
                        cbVariableFiltre.Text == "Localisation" ? "LocalEmp" :
                        cbVariableFiltre.Text == "Groupe" ? "StatutEmp" :
                        cbVariableFiltre.Text == "Catégorie" ? "CategorieEmp" :
                        cbVariableFiltre.Text == "Date Naissance" ? "DateNaissEmp" :
                        cbVariableFiltre.Text == "Date Entrée" ? "DateEntreEmp" :
                        cbVariableFiltre.Text == "Date Sortie" ? "DateSortieEmp" :
                        cbVariableFiltre.Text == "Date Position" ? "DatePositionEmp" :
                        cbVariableFiltre.Text == "Date Avancement" ? "DateAvancementEmp" :
                        cbVariableFiltre.Text == "Date Reclassement" ? "DateReclassementEmp" :
                        cbVariableFiltre.Text == "Date Congés" ? "DateCongeEmp" :
                        cbVariableFiltre.Text == "Formation" ? "FormationEmp" :
                        cbVariableFiltre.Text == "Ecole" ? "EcoleFormationEmp" :
                        cbVariableFiltre.Text == "Diplôme" ? "DiplomeFormationEmp" :
                        cbVariableFiltre.Text == "Médaille" ? "MedailleEmp" :
                        cbVariableFiltre.Text == "Affiliation" ? "AffiliationEmp" :
                        cbVariableFiltre.Text == "Syndicat" ? "SyndicatEmp" :
                        cbVariableFiltre.Text == "Bank principale" ? "CmptBank1Emp" :
                        cbVariableFiltre.Text.Contains("Bulletin") ? "SansBulletin" : "exo";

                    string valeur__ = tbValeurFiltre.Text.ToLower();
                    // A short Bulletin value is read as a month of the current year: "3" gives
                    // year-03, "11" gives year-11, and an empty value gives the current month,
                    // zero-padded below 10.
                    if (variable_.Contains("Bulletin") && tbValeurFiltre.Text.Length < 3)
                        valeur__ = tbValeurFiltre.Text.Length == 2 ? DateTime.Today.Year + "-" + tbValeurFiltre.Text :
                            tbValeurFiltre.Text.Length == 1 ? DateTime.Today.Year + "-0" + tbValeurFiltre.Text :
                            DateTime.Today.Month <= 9 ? DateTime.Today.Year + "-0" + DateTime.Today.Month :
                            DateTime.Today.Year + "-" + DateTime.Today.Month;

                    // val_ keeps the comparison signs the user typed, so the operator can be
                    // detected after valeur__ is stripped.
                    string val_ = valeur__;

                    // Date filters become a #month/day/year# literal. A value of one or two
                    // characters is a month of the current year with day 01, so "<=3" gives
                    // #3/01/year#. Longer text is parsed, and today's date is used if parsing
                    // fails. Empty text gives today's month and day.
                    if (cbVariableFiltre.Text.StartsWith("Date"))
                    {
                        DateTime maDateTest = DateTime.Today;
                        valeur__ = val_.Replace("=", "").Replace("<", "").Replace(">", "");
                        string _mois = valeur__;
                        if (valeur__.Length > 2)
                        {
                            try
                            {
                                maDateTest = DateTime.Parse(valeur__);
                            }
                            catch (Exception) { }
                            _mois = maDateTest.Month.ToString();
                        }

                        _mois = !string.IsNullOrEmpty(_mois) ? _mois : maDateTest.Month.ToString();
                        string _jour = !string.IsNullOrEmpty(valeur__) && valeur__.Length <= 2 ? "01" : maDateTest.Day.ToString();
                        valeur__ = "#" + _mois + "/" + _jour + "/" + maDateTest.Year + "#";
                    }
                    else
                    {
                        // Non-date values are quoted, with embedded apostrophes doubled.
                        valeur__ = "'" + valeur__.Replace("'", "''") + "'";
                    }
                    string val__ = valeur__;
                    // The operator defaults to "=". If both signs appear, ">" wins, and "=" is
                    // appended when present: ">=5" gives ">=", while "<5" gives "<".
                    string ineg = "=";
                    if (val_.Contains("<") || val_.Contains(">"))
                    {
                        ineg = val_.Contains("<") ? "<" : "";
                        ineg = val_.Contains(">") ? ">" : ineg;
                        ineg = ineg + (val_.Contains("=") ? "=" : "");
                    }
                    // The default clause is a substring LIKE on the raw text, not the lowercased
                    // value. Date, matricule and Bulletin filters replace it on the following
                    // lines.
                    _where = variable_ + " like '%" + tbValeurFiltre.Text.Replace("'", "''") + "%'";
                    _where = !variable_.Contains("Date") ? _where : variable_ + ineg + val__;
                    // The employee filter matches the text against the matricule, identifier, last
                    // name or first name.
                    _where = variable_ != "NumMatricule" ? _where :
                        "(NumMatricule like '%" + tbValeurFiltre.Text.Replace("'", "''") + "%'" +
                        " or NumIdent like '%" + tbValeurFiltre.Text.Replace("'", "''") + "%'" +
                        " or NomEmp like '%" + tbValeurFiltre.Text.Replace("'", "''") + "%'" +
                        " or PrenomEmp like '%" + tbValeurFiltre.Text.Replace("'", "''") + "%')";
                    // Selects employees with no tb_Traitment row for the period. "|" stands for
                    // "where" until just before the query runs.
                    _where = !variable_.Contains("Bulletin") ? _where : "NumIdent not in (select CodeEmp from tb_Traitment | CodePeriode = " + val__ + ")";
                }

                // Chains the previous clause, the connector and the new condition.
                _where = " where " + (_wher1) + (_andor) + (_where);
                // An unfiltered call, or a blank or "Tous" variable, discards the built clause and
                // keeps only the coverage condition.
                _where = _filtr && cbVariableFiltre.Text != "" && cbVariableFiltre.Text != "Tous" ? _where : " where " + varsGlobe._CovEmp;

                _where = _where.Replace("|", "where");
                // Clears the connector so it is used for one load only.
                _andor = "";
                // Insert(7, "(") opens a parenthesis right after " where " (seven characters). The
                // whole filter is thereby grouped before being ANDed with the coverage condition.
                string _qwery = "select NumIdent, (PrenomEmp+' '+NomEmp) as leNom, DateSortieEmp, DateEntreEmp, DateCongeEmp from tb_Emp " + _where.Insert(7, "(") + ") and " + varsGlobe._CovEmp + " order by NumIdent;";
                Conn.ConnectionString = this.StrConn;
                Conn.Open();
                dsEmp.Clear();
                MyAdapter.SelectCommand = new OleDbCommand(_qwery, Conn);

                MyAdapter.Fill(dsEmp, "tb_mploye");
                mesEmp = dsEmp.Tables["tb_mploye"];
                // Restores the "|" placeholder in the stored _where, so the next call's
                // where-removal leaves the subquery intact.
                _where = _where.Replace("tb_Traitment where", "tb_Traitment |");
                Conn.Close();

                int compteEmp = 0;
                // The in-memory step keeps rows whose exit date is empty or after the period date
                // and whose entry date is on or before it.
                if (_filtr)
                {

                    try
                    {
                        // SelectedDate.Value throws when no date is chosen, which leads to the
                        // message in the catch below.
                        laDate_periode = dpDateDuNT.SelectedDate.Value;

                        var maTrch = from emp in mesEmp.AsEnumerable()
                                     where (emp.Field<object>("DateSortieEmp") == null || emp.Field<DateTime>("DateSortieEmp") > laDate_periode)
                                         && emp.Field<DateTime>("DateEntreEmp") <= laDate_periode
                                     select emp;
                        cbEmploye.ItemsSource = maTrch.AsDataView();
                        compteEmp = maTrch.Count();
                        lbEnregistrement.Content = compteEmp > 1 ? "[" + compteEmp + " employés]" : "[" + compteEmp + " employé]";
                    }
                    catch (Exception)
                    {
                        if (_filtr)
                            MessageBox.Show("Veuillez choisir une date du mois!!!", "Salaire+ : Filtre", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                else
                {
                    // The unfiltered path does not rebind cbEmploye; it reports the count of items
                    // the combo box already holds.
                    compteEmp = cbEmploye.Items.Count;
                    lbEnregistrement.Content = compteEmp > 1 ? "[" + compteEmp + " employés]" : "[" + compteEmp + " employé]";
                }

            }
            catch (Exception es)
            {
                // Closes the connection on any failure, including a failure during Open or Fill.
                Conn.Close();
                MessageBox.Show(es.Message + "Erreur dans vos données", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reads sheet Feuil1 of the chosen workbook into mesAvtg, with the first row as column
        /// names (HDR=Yes). Non-numeric cells are then replaced by "0".
        /// </summary>
        private void btChargerExcel_Click(object sender, RoutedEventArgs e)
        {
            OleDbConnection _Conn = new OleDbConnection();
            String _file = "Autres données variables...";
            try
            {
                var opnF = new Microsoft.Win32.OpenFileDialog();
                opnF.Filter = "Image Files(*.xls;*.xlsx)|*.xls;*.xlsx";

                if (opnF.ShowDialog() == true)
                {
                    _file = opnF.FileName;

                    OleDbDataAdapter MyAdapter1 = new OleDbDataAdapter();
                    string _Hdr = "Yes";
                    // .xlsx files use the ACE provider with Excel 12.0; any other chosen file uses
                    // Jet 4.0 with Excel 8.0.
                    string StrConn1 = _file.EndsWith(".xlsx") ? "Provider=Microsoft.ACE.OleDb.12.0;Data Source=" + _file + ";Extended Properties=\"Excel 12.0;" + "HDR=" + _Hdr + ";IMEX=0\"" :
                        "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + _file + ";Extended Properties=\"Excel 8.0;" + "HDR=" + _Hdr + ";IMEX=0\"";
                    string sheet_ = "Feuil1";
                    string _qwery = "select * from [" + sheet_ + "$]";
                    // The column named "3" is treated as the key column and is exempt from the
                    // numeric check below.
                    _nomCol = "3";
                    _Conn.ConnectionString = StrConn1;
                    _Conn.Open();
                    dsAvtg.Clear();
                    MyAdapter1.SelectCommand = new OleDbCommand(_qwery, _Conn);
                    MyAdapter1.Fill(dsAvtg, "tb_Avtg");
                    mesAvtg = dsAvtg.Tables["tb_Avtg"];
                    _Conn.Close();
                    int col_ = mesAvtg.Rows.Count;
                    // The imported data is marked for automatic use only when the sheet has at
                    // least one row.
                    _IsavtgAuto = (col_ > 0) ? true : false;

                    //Nettoyage et contrôle de données
                    //isolation des variables bulletin
                    Boolean isModif = false;
                    if (_IsavtgAuto)
                    {
                        col_ = mesAvtg.Columns.Count;
                        _avtgVar = new string[col_];
                        col_ = 0;
                        foreach (DataColumn col in mesAvtg.Columns)
                        {
                            // Column names are stored lowercased and used to index each row.
                            _avtgVar[col_] = col.ToString().ToLower();
                            col_++;
                        }

                        foreach (DataRow row in mesAvtg.AsEnumerable())
                        {
                            foreach (String i in _avtgVar)
                            {
                                // Every cell outside column "3" that IsFloat rejects is
                                // overwritten with "0", and the user is warned once afterwards.
                                if (i != "3" && !IsFloat(row[i].ToString()))
                                {
                                    row[i] = "0";
                                    isModif = true;
                                }
                            }
                        }
                    }
                    if (isModif)
                    {
                        MessageBox.Show("Votre fichier a été corrigé : Des données NON numériques ont été remplacé par la valeur zéro (0)!!!", "Salaire+ : Upload Data", MessageBoxButton.OK, MessageBoxImage.Warning);

                    }
                    // The file path is shown only after a successful load.
                    tbExcel.Text = _file;
                }
            }
            catch (Exception es)
            {
                _Conn.Close();
                MessageBox.Show(es.Message + "Erreur dans vos données", "Salaire+ : Upload Data", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// With several employees listed and "all at once" checked, only the delete runs. Otherwise
        /// validation runs before the delete.
        /// </summary>
        private void btSprBul_Click(object sender, RoutedEventArgs e)
        {
            if (cbEmploye.Items.Count > 1)
            {
                if (ckbTousAtOne.IsChecked.Value)
                {
                    btSupprimer_Click(sender, e);
                }
                else
                {
                    btvaliderNT_Click(sender, e);
                    btSupprimer_Click(sender, e);
                }
            }
            else
            {
                btvaliderNT_Click(sender, e);
                btSupprimer_Click(sender, e);
            }
        }
        private void dpDateDuNT_LostFocus(object sender, RoutedEventArgs e)
        {
            // The period date is captured only when the picker has text, so clearing the picker
            // keeps the previous date.
            if (!string.IsNullOrEmpty(dpDateDuNT.Text))
            {
                laDate_periode = dpDateDuNT.SelectedDate.Value;
            }
        }
        private void cbTypeSalaire_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The CNSS option is enabled only when a salary type is chosen and it does not
                // start with "N".
                ckbisCNSS.IsEnabled = (string.IsNullOrEmpty(cbTypeSalaire.Text) || cbTypeSalaire.Text.StartsWith("N")) ? false : true;
            }
            catch (Exception) { }
        }
        private void btApercu_Click(object sender, RoutedEventArgs e)
        {
            // Opens the print preview of documentImpression() in a window fixed at 900 by 750.
            var lafenetre = new Apercu(documentImpression()) { MaxWidth = 900, MinWidth = 900, MinHeight = 750, MaxHeight = 750 };
            lafenetre.Show();
        }
        private void btTableVar_Click(object sender, RoutedEventArgs e)
        {
            AvantageVar avtgVar_ = new AvantageVar();
            avtgVar_.Show();
            // Opening the table editor turns off use of the shared table until the box is checked
            // again.
            ckbuseTable.IsChecked = false;
            _IsavtgAuto = false;
        }
        /// <summary>
        /// Uses the shared table varsGlobe.mesAvtgVar as the variable-amount source, keyed on
        /// CodeEmp.
        /// </summary>
        private void ckbuseTable_Checked(object sender, RoutedEventArgs e)
        {
            mesAvtg = varsGlobe.mesAvtgVar;
            _IsavtgAuto = (mesAvtg.Rows.Count > 0) ? true : false;

            //Nettoyage et contrôle de données
            //isolation des variables bulletin
            if (_IsavtgAuto)
            {
                _nomCol = "CodeEmp";
                int col_ = mesAvtg.Columns.Count;
                // Sized for every column except NomEmp, DateSortieEmp and isUsedfor, which are
                // skipped in the loop below.
                _avtgVar = new string[col_ - 3];
                col_ = 0;
                foreach (DataColumn col in mesAvtg.Columns)
                {
                    if (col.ToString() != "NomEmp" && col.ToString() != "DateSortieEmp" && col.ToString() != "isUsedfor")
                    {
                        _avtgVar[col_] = col.ToString().ToLower();
                        col_++;
                    }
                }

                foreach (DataRow row in mesAvtg.AsEnumerable())
                {
                    foreach (String i in _avtgVar)
                    {
                        // Non-numeric values outside codeemp are set to "0". Unlike the Excel
                        // import, no warning is shown.
                        if (i != "codeemp" && !IsFloat(row[i].ToString()))
                            row[i] = "0";
                    }
                }
            }
        }

        private void ckbuseTable_Unchecked(object sender, RoutedEventArgs e)
        {
            _IsavtgAuto = false;
        }
}
}
