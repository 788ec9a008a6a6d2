/*
 * Shows one employee's identity card and the grid of cost-centre allocation rows stored for that
 * employee, and saves edits to those rows. The constructor runs ChargerCcout, which fills three
 * tables into one DataSet over a shared connection, shows the last employee row read, binds the
 * grid and names its columns from the nomenclature table or from licence defaults. A toolbar
 * button records a mode ("n", "m" or "s") in _manip and unlocks the grid. The save handler then
 * sends only the rows whose state matches that mode through MyAdapter, and requires new or
 * modified data to total 100 percent.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Data.OleDb;
using System.Data;
using Microsoft.Win32;

namespace Salaire_
{
    /// Interaction logic for Ccout.xaml
    /// <summary>
    /// Logique d'interaction pour Ccout.xaml
    /// </summary>
    public partial class Ccout : Window
    {
        /// <summary>
        /// Opened and closed inside ChargerCcout; the save handler never opens it and leaves
        /// MyAdapter.Update to handle the connection.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        /// <summary>
        /// Reused for both the employee query and the nomenclature query, while MyAdapter alone
        /// keeps the cost-centre select so the command builder can derive write commands from it.
        /// </summary>
        OleDbDataAdapter MyAdapter0 = new OleDbDataAdapter();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        DataSet dsCC = new DataSet();
        public DataTable monEmp = new DataTable();
        public DataTable mesCC = new DataTable();
        /// <summary>
        /// Holds the changed rows handed to MyAdapter.Update on each save; GetChanges may leave it
        /// null.
        /// </summary>
        DataTable tbL_change = new DataTable();
        DataTable mesNomCC = new DataTable();
        public string StrConn = ConnexionDATA._stringCon;
       
        private string _themp = "";
        private string _manip = "";
        private string _code ="";
        /// <summary>
        /// Makes the info panel's DataContext be set on the first load only.
        /// </summary>
        private bool _isFirst = true;
        /// <summary>
        /// Grid row index found by the focus handler; it is kept between calls, so it still points
        /// at the previous row when nothing is selected.
        /// </summary>
        private int le_row;
        
        /// <summary>
        /// Column header labels; these literals survive only if neither the nomenclature row nor a
        /// licence branch replaces them.
        /// </summary>
        private string Code1 = "Code1";
        private string Code2 = "Code2";
        private string Code3 = "Code3";
        private string Code4 = "Code4";
        private string Code5 = "Code5";
        private string Code6 = "Code6";
        private string Code7 = "Code7";
        private string Code8 = "Code8";
        private string Code9 = "Code9";
        private string Code10 = "Code10";
        private string Projet = "[Financement]";
        private string Pourcentage = "Pourcentage";
        private bool _alerte;

        /// <summary>
        /// lemploye is the NumIdent used as the parameter of both employee-filtered queries.
        /// </summary>
        public Ccout(string lemploye)
        {
            InitializeComponent();
            _themp = lemploye;
            lbDateJour.Content = DateTime.Today;
            ChargerCcout();
        }
        public void ChargerCcout()
        {
            try
            {
                // The ? markers are positional OLE DB parameters: values bind by order, and the
                // names passed to AddWithValue play no part in matching.
                string sql0 = "select * from tb_Emp where NumIdent = ?;";
                string sql = "select * from t_ccout where NumIdent = ? order by Pourcentage desc;";
                string sql1 = "select * from tb_ccoutNomenc; ";

                Conn.ConnectionString = StrConn;
                Conn.Open();

                // Clear empties rows left by an earlier load but keeps the tables, so each Fill
                // refills them instead of appending duplicates.
                dsCC.Clear();
                //------------------- INFO EMP  ---------------------
                MyAdapter0.SelectCommand = new OleDbCommand(sql0, Conn);
                MyAdapter0.SelectCommand.Parameters.AddWithValue("@NumIdent", _themp ?? "");
                MyAdapter0.Fill(dsCC, "tb_Employe");
                monEmp = dsCC.Tables["tb_Employe"];

                //------------------- CENTRES DES COUTS  ---------------------
                MyAdapter.SelectCommand = new OleDbCommand(sql, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", _themp ?? "");
                MyAdapter.Fill(dsCC, "tb_CC");
                mesCC = dsCC.Tables["tb_CC"];

                //------------------- NOMENCLATURE  ---------------------
                MyAdapter0.SelectCommand = new OleDbCommand(sql1, Conn);
                // This query has no filter, so every nomenclature row is read, but only the last
                // one affects the labels below.
                MyAdapter0.Fill(dsCC, "tb_ccoutNomenc");
                mesNomCC = dsCC.Tables["tb_ccoutNomenc"];
                Conn.Close();

                //--------- INFO TEXT BOX  ---------------
                if (_isFirst)
                {
                    wpInfoPerso.DataContext = monEmp;
                    _isFirst = false;
                }
               
                // If several employee rows come back, the last one wins; with none, the boxes keep
                // their earlier text and _code is unchanged.
                foreach (DataRow dr in monEmp.AsEnumerable())
                {
                    tbNomN.Text = dr["NomEmp"].ToString();
                    tbNomP.Text = dr["PrenomEmp"].ToString();
                    tbNomS.Text = dr["EtatCivilEmp"].ToString();
                    tbSex.Text = dr["SexeEmp"].ToString();
                    tbPhoto.Text = dr["PhotoEmp"].ToString();
                    _code = dr["NumIdent"].ToString();
                }

                // Example: SexeEmp "F" with EtatCivilEmp "Célibataire" gives "Mlle ", "F" with any
                // other state gives "Mme ", and an empty SexeEmp gives "Aucun employé".
                string sexe = (tbSex.Text != "") ? (tbSex.Text == "M") ? "Mr " : (tbNomS.Text == "Célibataire") ? "Mlle " : "Mme " : "Aucun employé";
                tbNom.Text = sexe + tbNomN.Text + " " + tbNomP.Text;

                // If building the image from the stored path throws, the bundled placeholder photo
                // is shown instead.
                try
                {
                    imgPhotoEmploye.Source = new BitmapImage(new Uri(tbPhoto.Text, UriKind.RelativeOrAbsolute));
                }
                catch (Exception)
                {
                    imgPhotoEmploye.Source = new BitmapImage(new Uri(@"Resources\photoEmploye.png", UriKind.RelativeOrAbsolute));
                }
                dgCC.ItemsSource = mesCC.AsDataView();

                // Database columns Code0 to Code9 map onto labels Code1 to Code10, one position
                // apart.
                foreach (DataRow dr in mesNomCC.AsEnumerable())
                {
                    Code1 = dr["Code0"].ToString();
                    Code2 = dr["Code1"].ToString();
                    Code3 = dr["Code2"].ToString();
                    Code4 = dr["Code3"].ToString();
                    Code5 = dr["Code4"].ToString();
                    Code6 = dr["Code5"].ToString();
                    Code7 = dr["Code6"].ToString();
                    Code8 = dr["Code7"].ToString();
                    Code9 = dr["Code8"].ToString();
                    Code10 = dr["Code9"].ToString();
                    Projet = dr["Projet"].ToString();
                    Pourcentage = dr["Pourcentage"].ToString();                    
                }
                //---selon licence----
                if (String.IsNullOrEmpty(Code1) || Code1.ToLower() == "code1")
                {
                    if (varsGlobe._TcodeLicence.Contains("VISION"))
                    {
                        Code1 = "T0";
                        Code2 = "T1";
                        Code3 = "T2";
                        Code4 = "T3";
                        Code5 = "T4";
                        Code6 = "T5";
                        Code7 = "T6";
                        Code8 = "T7";
                        Code9 = "T8";
                        Code10 = "T9";
                        Projet = "Projet Département";
                    }
                    else if (varsGlobe._TcodeLicence.Contains("SCI"))
                    {
                        Code1 = "Cost center";
                        Code2 = "Project";
                        Code3 = "SOF";
                        Code4 = "DEA";
                        Code5 = "Analysis";
                        Code6 = "Local COA";
                        Code7 = "Country";
                        Code8 = "Code8";
                        Code9 = "Code9";
                        Code10 = "Code10";
                        Projet = "Financement";
                    }
                }

                // Grid column 0 keeps its own header; fewer than 13 grid columns make an index
                // throw, which the catch below reports with the same database message.
                dgCC.Columns[1].Header = Projet;
                dgCC.Columns[2].Header = Pourcentage;
                dgCC.Columns[3].Header = Code1;
                dgCC.Columns[4].Header = Code2;
                dgCC.Columns[5].Header = Code3;
                dgCC.Columns[6].Header = Code4;
                dgCC.Columns[7].Header = Code5;
                dgCC.Columns[8].Header = Code6;
                dgCC.Columns[9].Header = Code7;
                dgCC.Columns[10].Header = Code8;
                dgCC.Columns[11].Header = Code9;
                dgCC.Columns[12].Header = Code10;
            }
            catch (Exception)
            {
                // Every exception in the load, including header assignment, ends in this database
                // message after the connection is closed.
                Conn.Close();
                MessageBox.Show("Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        private void btNouveau_Click(object sender, RoutedEventArgs e)
        {
            // Mode "n" limits the next save to added rows; edits of other kinds stay pending until
            // saved in their own mode.
            _manip = "n";
            dgCC.IsReadOnly = false;
            _alerte = true;
        }

        private void btModifer_Click(object sender, RoutedEventArgs e)
        {
            _manip = "m";
            dgCC.IsReadOnly = false;
            _alerte = true;
        }

        private void btSupprimer_Click(object sender, RoutedEventArgs e)
        {
            // Delete mode is the only one that skips the percentage check at save time.
            _manip = "s";
            dgCC.IsReadOnly = false;
        }

        /// <summary>
        /// Nothing happens until a mode has been chosen; the user must then confirm before any row
        /// is written.
        /// </summary>
        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_manip))
            {
                string msg = "Voulez vous valider ces données ?";
                MessageBoxResult reponse = MessageBox.Show(msg, "GRH-Salaire+ : centre des coûts", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (reponse == MessageBoxResult.Yes)
                {
                    try
                    {

                        // The builder derives insert, update and delete commands from MyAdapter's
                        // select, so t_ccout's result must expose a key column for updates and
                        // deletes.
                        OleDbCommandBuilder Builder = new OleDbCommandBuilder(MyAdapter);
                        if (tbL_change != null) tbL_change.Clear();
                        if (_manip == "n")
                        {
                            // GetChanges returns a copy; when no row has the requested state it
                            // returns null, so the HasErrors check throws and the catch shows the
                            // exception text.
                            tbL_change = mesCC.GetChanges(DataRowState.Added);
                        }
                        else if (_manip == "s")
                        {
                            tbL_change = mesCC.GetChanges(DataRowState.Deleted);
                        }
                        else
                        {
                            tbL_change = mesCC.GetChanges(DataRowState.Modified);
                        }
                        // controlPoucentage shows its own warning before this generic refusal, so
                        // a bad total produces two messages.
                        if (tbL_change.HasErrors || (!controlPoucentage() && _manip!="s"))
                        {
                            string msg1 = "Impossible de valider ces données";
                            MessageBox.Show(msg1, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            // Update accepts changes on the copied rows only, so the matching rows
                            // of mesCC are accepted below; otherwise they would be sent again by
                            // the next save.
                            MyAdapter.Update(tbL_change);
                            // Accepting a deleted row removes it from mesCC; ModifiedCurrent
                            // selects edited rows by their current version.
                            DataViewRowState etat = (_manip == "n") ? DataViewRowState.Added : (_manip == "s") ? DataViewRowState.Deleted : DataViewRowState.ModifiedCurrent;
                            foreach (DataRow dr in mesCC.Select(null, null, etat))
                            {
                                dr.AcceptChanges();
                            }
                            MessageBox.Show("Données validées avec succès !!!", "GRH-Salaire+ : centre des coûts", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            // The mode is cleared only after success, so a refused or failed save
                            // can be retried without choosing the mode again.
                            _manip = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }
        
        /// <summary>
        /// For any cell outside the percentage column, finds the first selected row's index and
        /// writes the employee id into data column 0, so new rows carry the NumIdent the load
        /// filters on. The header is compared with literal text, so a renamed percentage header
        /// also triggers this. Exceptions, such as no current column, are ignored.
        /// </summary>
        private void DgCell_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                if (dgCC.CurrentColumn.Header.ToString() != "Pourcentage")
                {
                    foreach (DataRowView dr in dgCC.SelectedItems)
                    {
                        DataGridRow drv = (DataGridRow)dgCC.ItemContainerGenerator.ContainerFromItem(dr);
                        le_row = dgCC.ItemContainerGenerator.IndexFromContainer(drv);
                        break;
                    }
                    SetCellValue(le_row, 0, _code);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Sums Pourcentage over the rows in the grid's view, counting blanks as 0, and accepts
        /// only exactly 100: 60 and 40 pass, three rows of 33.3 give about 99.9 and fail. Parsing
        /// uses the current culture; a value that fails to parse lands in the catch and the method
        /// returns true.
        /// </summary>
        private Boolean controlPoucentage()
        {
            Boolean fin = true;
            try
            {
                float totalP = 0;
                foreach (DataRowView drv in dgCC.ItemsSource)
                {
                    totalP += (String.IsNullOrEmpty(drv["Pourcentage"].ToString())) ? 0: float.Parse(drv["Pourcentage"].ToString());
                }
                if (totalP > 100 || totalP < 100)
                {
                    fin = false;
                    MessageBox.Show("La somme des poucentage doit être egale à 100", "GRH-Salaire+ : Avertissement", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception) { }
            
            return fin;
        }
        /// <summary>
        /// row indexes the grid's items; when that row has no generated container, as for rows
        /// scrolled out of view, reading its Item throws and nothing is written.
        /// </summary>
        public void SetCellValue(int row, int col, string valeur)
        {
            try
            {

                //get row type
                DataGridRow datarow = (DataGridRow)dgCC.ItemContainerGenerator.ContainerFromItem(dgCC.Items[row]);
                //get datarowview
                DataRowView datarowview = (DataRowView)datarow.Item;
                //Set value
                datarowview[col] = valeur;
            }
            catch (Exception) { }
        }
    }
}
