/*
 * Lets the user view, add and remove the planning days of the one employee passed to the
 * constructor. ChargerPlanning reads the employee's name from tb_Emp and the entries from
 * tb_Planning in date order. It then adds a Nature text column from CodeBrush and binds the grid
 * to it. Adding and deleting each run one command and then call ChargerPlanning again so the grid
 * follows the table. The combo box index 0–3 maps to CodeBrush 1–4 through _natures. All three
 * actions share one connection, which each opens and closes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using System.Data;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour Planning.xaml
    /// </summary>
    public partial class Planning : Window
    {
        /// <summary>
        /// Shared by ChargerPlanning, btAjouter_Click and btSupprimer_Click. Each sets the string,
        /// opens the connection and closes it, also in its catch.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        public DataTable mesPlannig = new DataTable();
        public string StrConn = ConnexionDATA._stringCon;
        public lesUsers _Lutilisateur;
        /// <summary>
        /// The employee key. It is matched against tb_Emp.NumIdent and tb_Planning.CodeEmp, and a
        /// null is sent as "".
        /// </summary>
        private string _themp = "";
        // CodeBrush 1 to 4, as payroll and closing count them: 2 paid leave, 3 justified absence,
        // 4 unjustified absence, all four days not worked.
        private string[] _natures = { "Jour non travaillé", "Congé payé", "Absence justifiée", "Absence non justifiée" };

        public Planning(string codeEmp, lesUsers user)
        {
            InitializeComponent();
            _themp = codeEmp;
            _Lutilisateur = user;
            lbDateJour.Content = DateTime.Today;
            cbCodeBrush.ItemsSource = _natures;
            // Index 1 is stored as CodeBrush 2, so paid leave is the default nature.
            cbCodeBrush.SelectedIndex = 1;
            dpDate.SelectedDate = DateTime.Today;
            ChargerPlanning();
        }

        public void ChargerPlanning()
        {
            try
            {
                string sql0 = "select NomEmp, PrenomEmp from tb_Emp where NumIdent = ?;";
                string sql = "select CodeEmp, theDate, CodeBrush from tb_Planning where CodeEmp = ? order by theDate;";

                Conn.ConnectionString = StrConn;
                Conn.Open();
                DataTable monEmp = new DataTable();
                MyAdapter.SelectCommand = new OleDbCommand(sql0, Conn);
                // OleDb binds parameters by position, not by name, so the "?" names do not matter
                // but the order does.
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _themp ?? "");
                MyAdapter.Fill(monEmp);

                // A new table on each load, rather than Clear. Nature is added after Fill, so a
                // reused table would already hold it and Columns.Add would throw on the second
                // load.
                mesPlannig = new DataTable();
                MyAdapter.SelectCommand = new OleDbCommand(sql, Conn);
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", _themp ?? "");
                MyAdapter.Fill(mesPlannig);
                Conn.Close();

                lbEmploye.Content = "Employé : " + _themp;
                // If no employee matches, the label stays "Employé : " followed by the code.
                foreach (DataRow dr in monEmp.AsEnumerable())
                { lbEmploye.Content += " " + dr["NomEmp"] + " " + dr["PrenomEmp"]; }

                mesPlannig.Columns.Add("Nature");
                foreach (DataRow dr in mesPlannig.Rows)
                { dr["Nature"] = _natures.ElementAtOrDefault(dr.Field<byte>("CodeBrush") - 1); }
                dgPlanning.ItemsSource = mesPlannig.DefaultView;
            }
            catch (Exception ex)
            {
                Conn.Close();
                MessageBox.Show(ex.Message, "GRH-Salaire+ : Planning", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void btAjouter_Click(object sender, RoutedEventArgs e)
        {
            // The date is checked before the database is touched, so Value below cannot be null.
            if (dpDate.SelectedDate == null)
            {
                MessageBox.Show("Veuillez choisir une date.", "GRH-Salaire+ : Planning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            try
            {
                string sql = "insert into tb_Planning (CodeEmp, theDate, CodeBrush) values (?, ?, ?);";
                Conn.ConnectionString = StrConn;
                Conn.Open();
                OleDbCommand cmd = new OleDbCommand(sql, Conn);
                cmd.Parameters.AddWithValue("?", _themp ?? "");
                // .Date drops any time part so that the delete's equality test on theDate finds
                // the row.
                cmd.Parameters.AddWithValue("?", dpDate.SelectedDate.Value.Date);
                // Index + 1: choosing "Congé payé" (index 1) stores CodeBrush 2.
                cmd.Parameters.AddWithValue("?", (byte)(cbCodeBrush.SelectedIndex + 1));
                cmd.ExecuteNonQuery();
                Conn.Close();
                // Reloads so the new entry appears in date order with its Nature text.
                ChargerPlanning();
            }
            catch (Exception ex)
            {
                Conn.Close();
                MessageBox.Show(ex.Message, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void btSupprimer_Click(object sender, RoutedEventArgs e)
        {
            DataRowView drv = dgPlanning.SelectedItem as DataRowView;
            // With no row selected, the click does nothing.
            if (drv == null) { return; }
            MessageBoxResult reponse = MessageBox.Show("Voulez vous supprimer cette date ?", "GRH-Salaire+ : Suppression", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (reponse == MessageBoxResult.Yes)
            {
                try
                {
                    // The key is employee and date, so if the same date was added twice, both
                    // entries are removed.
                    string sql = "delete from tb_Planning where CodeEmp = ? and theDate = ?;";
                    Conn.ConnectionString = StrConn;
                    Conn.Open();
                    OleDbCommand cmd = new OleDbCommand(sql, Conn);
                    cmd.Parameters.AddWithValue("?", _themp ?? "");
                    // The date is read from the underlying DataRow, not from the grid's displayed
                    // text.
                    cmd.Parameters.AddWithValue("?", drv.Row.Field<DateTime>("theDate"));
                    cmd.ExecuteNonQuery();
                    Conn.Close();
                    ChargerPlanning();
                }
                catch (Exception ex)
                {
                    Conn.Close();
                    MessageBox.Show(ex.Message, "GRH-Salaire+ : Erreur de suppression", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void btQuitter_Click(object sender, RoutedEventArgs e)
        { this.Close(); }
    }
}
