/*
 * A WPF window edits the rows of tb_bazarCombo whose Specifique equals the code given to its
 * constructor. The constructor loads those rows through ChargerLD into mesLD, which is bound to
 * the grid. The Nouveau, Modifier and Supprimer buttons store a one-letter mode in _manip and
 * unlock the grid. The save button then confirms, writes the pending changes that match that mode
 * through the shared adapter, and clears the mode. When a cell loses keyboard focus, column index
 * 2 of the selected row is filled with the constructor's code.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using System.Data.OleDb;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour ListeDeroulante.xaml
    /// </summary>
    public partial class ListeDeroulante : Window
    {
        #region Declaration
        OleDbConnection Conn = new OleDbConnection();
        /// <summary>
        /// Load and save share this adapter. The command builder at save time derives its write
        /// commands from the SelectCommand set here, so ChargerLD must have run first.
        /// </summary>
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        DataSet dsLD = new DataSet();
        public DataTable mesLD = new DataTable();
        DataTable tbL_change = new DataTable();
        public string StrConn = ConnexionDATA._stringCon;
        /// <summary>
        /// An empty mode means no button was chosen, so the save click does nothing.
        /// </summary>
        string _manip = "";
        string _code = "";
        #endregion
        #region Initialisation\Chargement
        public ListeDeroulante(string specifique)
        {
            InitializeComponent();
            lbDateJour.Content = DateTime.Today;
            _code = specifique;
            ChargerLD();
        }

        public void ChargerLD()
        {
            try
            {
                // OleDb binds "?" placeholders by position, so the name given to AddWithValue
                // below does not matter. A null code is sent as an empty string.
                string strSelectcmd = "select * from tb_bazarCombo where Specifique = ?;";
                Conn.ConnectionString = StrConn;
                Conn.Open();
                // Clearing first keeps a reload from appending the same rows a second time.
                dsLD.Clear();

                MyAdapter.SelectCommand = new OleDbCommand(strSelectcmd, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("@Specifique", _code ?? "");
                MyAdapter.Fill(dsLD, "tb_LD");
                mesLD = dsLD.Tables["tb_LD"];
                // The connection is closed right after Fill. Update at save time works with the
                // closed connection, since the adapter opens and closes it around the call.
                Conn.Close();
                dgLD.ItemsSource = mesLD.AsDataView();
            }
            catch (Exception)
            {
                // Closing here lets a later call to Open succeed after a failed load.
                Conn.Close();
                MessageBox.Show("Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        #endregion
        #region Clic Boutons
        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_manip))
            {
                string messageBoxText = "Voulez vous valider ces données ?";
                MessageBoxResult rep = MessageBox.Show(messageBoxText, "GRH-Salaire+ : Liste déroulante", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (rep == MessageBoxResult.Yes)
                {
                    try
                    {
                        // The builder generates insert, update and delete commands from the
                        // adapter's select. This needs the selected rows to carry a key or unique
                        // column.
                        OleDbCommandBuilder MyBuilder = new OleDbCommandBuilder(MyAdapter);
                        if (tbL_change != null)
                            tbL_change.Clear();
                        // Only rows whose state matches the last chosen mode are saved: after
                        // "Nouveau" only added rows, after "Supprimer" only deleted rows,
                        // otherwise only modified rows. Other pending changes stay pending.
                        if (_manip == "n")
                            tbL_change = mesLD.GetChanges(DataRowState.Added);
                        else if (_manip == "s")
                            tbL_change = mesLD.GetChanges(DataRowState.Deleted);
                        else
                            tbL_change = mesLD.GetChanges(DataRowState.Modified);
                        if (tbL_change.HasErrors)
                        {
                            string text = "Impossible de valider ces données";
                            MessageBox.Show(text, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            // Update works on the GetChanges copy, so the matching rows in mesLD
                            // keep their pending state until the loop below.
                            MyAdapter.Update(tbL_change);
                            // Marks the rows sent unchanged so the next save does not resend them.
                            DataViewRowState etat = (_manip == "n") ? DataViewRowState.Added : (_manip == "s") ? DataViewRowState.Deleted : DataViewRowState.ModifiedCurrent;
                            // Select with a row state returns only rows in that state. Calling
                            // AcceptChanges on a deleted row removes it from mesLD for good.
                            foreach (DataRow dr in mesLD.Select(null, null, etat))
                            {
                                dr.AcceptChanges();
                            }
                            MessageBox.Show("Données validées avec succès !!!", "GRH-Salaire+ : Liste déroulante", MessageBoxButton.OK, MessageBoxImage.Information);
                            // Clearing the mode makes the user pick a mode again before the next
                            // save.
                            _manip = "";
                        }
                    }
                    catch (Exception ets)
                    {
                        MessageBox.Show(ets.Message, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                }
            }
        }

        private void btNouveau_Click(object sender, RoutedEventArgs e)
        {
            _manip = "n";
            dgLD.IsReadOnly = false;
        }

        private void btModifer_Click(object sender, RoutedEventArgs e)
        {
            _manip = "m";
            dgLD.IsReadOnly = false;

        }

        private void btSupprimer_Click(object sender, RoutedEventArgs e)
        {
            _manip = "s";
            dgLD.IsReadOnly = false;
        }
        #endregion

        private void DgCell_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                int idx = 0;
                // Only the first selected item is used. With no selection, idx stays 0 and row 0
                // gets the code.
                foreach (DataRowView row in dgLD.SelectedItems)
                {
                    // ContainerFromItem gives null for a row that has no generated container. The
                    // exception that follows is swallowed by the empty catch.
                    var rw = (DataGridRow)dgLD.ItemContainerGenerator.ContainerFromItem(row);
                    idx = dgLD.ItemContainerGenerator.IndexFromContainer(rw);
                    break;
                }
                SetCellValue(idx, 2, _code);
            }
            catch (Exception)
            {
            }
        }

        public void SetCellValue(int row, int col, string valeur)
        {
            try
            {
                // The value is written through the row's bound DataRowView, so it reaches the
                // matching row in mesLD and not just the displayed cell. Any failure, such as an
                // index past the last item, is ignored.
                DataGridRow rw = (DataGridRow)dgLD.ItemContainerGenerator.ContainerFromItem(dgLD.Items[row]);
                DataRowView r = (DataRowView)rw.Item;
                r[col] = valeur;
            }
            catch (Exception)
            {
            }
        }

    }
}
