/*
 * Shows one employee's identity card and the grid of competence-profile rows stored for that
 * employee, and saves edits to them. ChargerCompetence fills the employee and competence tables
 * into one DataSet over a shared connection, shows the last employee row read and binds the grid.
 * A toolbar button records a mode in _manip and unlocks the grid, and the save handler sends only
 * rows whose state matches that mode through MyAdapter. The focus handler writes the employee id
 * into data column 0 of the current row so new rows belong to this employee.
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
    /// Interaction logic for Competence.xaml
    /// <summary>
    /// Logique d'interaction pour Competence.xaml
    /// </summary>
    public partial class Competence : Window
    {

        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter0 = new OleDbDataAdapter();
        /// <summary>
        /// Keeps the competence select so the command builder can derive write commands; MyAdapter0
        /// serves only the employee query.
        /// </summary>
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        DataSet dsEmp = new DataSet();
        public DataTable monEmp = new DataTable();
        public DataTable mesCompetence = new DataTable();
       DataTable tbL_change = new DataTable();
        public string StrConn = ConnexionDATA._stringCon;
       
        private string _themp = "";
        private string _manip = "";
        private string _code ="";
        private bool _isFirst = true;
        /// <summary>
        /// Holds the last row index found by the focus handler and is reused when nothing is
        /// selected.
        /// </summary>
        private int le_row;
        private bool _alerte;

        public Competence(string lemploye)
        {
            InitializeComponent();
            _themp = lemploye;
            lbDateJour.Content = DateTime.Today;
            ChargerCompetence();
        }
        /// <summary>
        /// Any failure in the load only closes the connection: no message is shown and the controls
        /// keep their previous content.
        /// </summary>
        public void ChargerCompetence()
        {
            try
            {
                string sql0 = "select * from tb_Emp where NumIdent = ?;";
                // The ? parameter is bound by position, not by the name given to AddWithValue.
                string sql = "select * from t_competenceProfile where NumIdent = ?;"; 

                Conn.ConnectionString = StrConn;
                Conn.Open();
                // Clearing keeps the tables but drops old rows, so a reload does not duplicate
                // them.
                dsEmp.Clear();
                //------------------- INFO EMP  ---------------------
                MyAdapter0.SelectCommand = new OleDbCommand(sql0, Conn);
                MyAdapter0.SelectCommand.Parameters.AddWithValue("@NumIdent", _themp ?? "");
                MyAdapter0.Fill(dsEmp, "tb_Employe");
                monEmp = dsEmp.Tables["tb_Employe"];

                //------------------- COMPETENCES  ---------------------
                MyAdapter.SelectCommand = new OleDbCommand(sql, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@NumIdent", _themp ?? "");
                MyAdapter.Fill(dsEmp, "tb_CompEmp");
                mesCompetence = dsEmp.Tables["tb_CompEmp"];

                Conn.Close();

                //--------- INFO TEXT BOX  ---------------
                if (_isFirst)
                {
                    wpInfoPerso.DataContext = monEmp;
                    _isFirst = false;
                }
               
                // The last employee row read fills the boxes; with no row they keep their earlier
                // text.
                foreach (DataRow dr in monEmp.AsEnumerable())
                {
                    tbNomN.Text = dr["NomEmp"].ToString();
                    tbNomP.Text = dr["PrenomEmp"].ToString();
                    tbNomS.Text = dr["EtatCivilEmp"].ToString();
                    tbSex.Text = dr["SexeEmp"].ToString();
                    tbPhoto.Text = dr["PhotoEmp"].ToString();
                    _code = dr["NumIdent"].ToString();
                }

                // Example: "M" gives "Mr "; otherwise "Célibataire" gives "Mlle " and any other
                // state "Mme "; empty SexeEmp gives "Aucun employé".
                string sexe = (tbSex.Text != "") ? (tbSex.Text == "M") ? "Mr " : (tbNomS.Text == "Célibataire") ? "Mlle " : "Mme " : "Aucun employé";
                tbNom.Text = sexe + " " + tbNomN.Text + " " + tbNomP.Text; ;

                // An unusable photo path falls back to the bundled placeholder image.
                try
                {
                    imgPhotoEmploye.Source = new BitmapImage(new Uri(tbPhoto.Text, UriKind.RelativeOrAbsolute));
                }
                catch (Exception)
                {
                    imgPhotoEmploye.Source = new BitmapImage(new Uri(@"Resources\photoEmploye.png", UriKind.RelativeOrAbsolute));
                }

                dgCompetence.ItemsSource = mesCompetence.AsDataView();
            }
            catch (Exception)
            { Conn.Close(); }
        }
        private void btNouveau_Click(object sender, RoutedEventArgs e)
        {
            // Mode "n" restricts the next save to added rows.
            _manip = "n";
            dgCompetence.IsReadOnly = false;
            _alerte = true;
        }

        private void btModifer_Click(object sender, RoutedEventArgs e)
        {
            _manip = "m";
            dgCompetence.IsReadOnly = false;
            _alerte = true;
        }

        private void btSupprimer_Click(object sender, RoutedEventArgs e)
        {
            _manip = "s";
            dgCompetence.IsReadOnly = false;
        }

        /// <summary>
        /// Acts only after a mode is chosen and the user confirms.
        /// </summary>
        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_manip))
            {
                string msg = "Voulez vous valider ces données ?";
                MessageBoxResult reponse = MessageBox.Show(msg, "GRH-Salaire+ : Enregistremnt des compétences", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (reponse == MessageBoxResult.Yes)
                {
                    try
                    {

                        // Update and delete commands from the builder need a key column in the
                        // competence select.
                        OleDbCommandBuilder Builder = new OleDbCommandBuilder(MyAdapter);
                        if (tbL_change != null) tbL_change.Clear();
                        if (_manip == "n")
                        {
                            // With no row in the requested state GetChanges returns null, so the
                            // check below throws and the catch shows the exception text.
                            tbL_change = mesCompetence.GetChanges(DataRowState.Added);
                        }
                        else if (_manip == "s")
                        {
                            tbL_change = mesCompetence.GetChanges(DataRowState.Deleted);
                        }
                        else
                        {
                            tbL_change = mesCompetence.GetChanges(DataRowState.Modified);
                        }
                        // Only row errors block the save; competence values get no further check.
                        if (tbL_change.HasErrors )
                        {
                            string msg1 = "Impossible de valider ces données";
                            MessageBox.Show(msg1, "GRH-Salaire+ : Avertissement", MessageBoxButton.OK, MessageBoxImage.Stop);
                        }
                        else
                        {
                            // Update accepts the copied rows only, so the matching rows of
                            // mesCompetence are accepted next to avoid resending them.
                            MyAdapter.Update(tbL_change);
                            // Accepting deleted rows removes them from the table; ModifiedCurrent
                            // picks edited rows by their current values.
                            DataViewRowState etat = _manip == "n" ? DataViewRowState.Added : _manip == "s" ? DataViewRowState.Deleted : DataViewRowState.ModifiedCurrent;
                            foreach (DataRow r in mesCompetence.Select("", "", etat)) r.AcceptChanges();
                            MessageBox.Show("Données validées avec succès !!!", "GRH-Salaire+ : Enregistremnt des compétences", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            // The mode is reset only on success, allowing a retry after a failure.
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
        /// Except in the column headed "Compétences", stamps the employee id into data column 0 of
        /// the first selected row; all exceptions are ignored.
        /// </summary>
        private void DgCell_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                if (dgCompetence.CurrentColumn.Header.ToString() != "Compétences")
                {
                    foreach (DataRowView dr in dgCompetence.SelectedItems)
                    {
                        DataGridRow drv = (DataGridRow)dgCompetence.ItemContainerGenerator.ContainerFromItem(dr);
                        le_row = dgCompetence.ItemContainerGenerator.IndexFromContainer(drv);
                        break;
                    }
                    SetCellValue(le_row, 0, _code);
                }
            }
            catch (Exception) { }

           
        }
        
        /// <summary>
        /// Writes into the row's DataRowView; a row without a generated container, such as one
        /// scrolled out of view, throws and is silently skipped.
        /// </summary>
        public void SetCellValue(int row, int col, string valeur)
        {
            try
            {

                //get row type
                DataGridRow datarow = (DataGridRow)dgCompetence.ItemContainerGenerator.ContainerFromItem(dgCompetence.Items[row]);
                //get datarowview
                DataRowView datarowview = (DataRowView)datarow.Item;
                //Set value
                datarowview[col] = valeur;
            }
            catch (Exception) { }
        }
    }
}
