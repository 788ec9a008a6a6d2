using System;
using System.Windows;
using System.Windows.Controls;
using System.Printing;
using System.Data.OleDb;
using System.Data;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour ListEmp.xaml
    /// </summary>
    public partial class ListEmp : Window
    {
        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        public DataTable mesEmp = new DataTable();
        public string StrConn = ConnexionDATA._stringCon;
        private string _sortData = "NumIdent";

        public ListEmp()
        {
            InitializeComponent();
            lbDateJour.Content = DateTime.Today;
            ChargerListe();
        }

        public void ChargerListe()
        {
            try
            {
                // The covered employees, in the order Window1 loads them.
                _sortData = !string.IsNullOrEmpty(varsGlobe._lsortData) ? varsGlobe._lsortData : _sortData;
                string sql = "select NumIdent, NumMatricule, NomEmp, PrenomEmp, FonctionEmp, DepartementEmp, StatutEmp, DateEntreEmp, DateSortieEmp from tb_Emp where "
                    + varsGlobe._CovEmp + " order by " + _sortData;

                Conn.ConnectionString = StrConn;
                Conn.Open();
                mesEmp.Clear();
                MyAdapter.SelectCommand = new OleDbCommand(sql, Conn);
                MyAdapter.Fill(mesEmp);
                Conn.Close();

                dgListe.ItemsSource = mesEmp.DefaultView;
            }
            catch (Exception ex)
            {
                Conn.Close();
                MessageBox.Show(ex.Message, "GRH-Salaire+ : Liste des employés", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void btImprimer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string quest = "Voulez vous imprimer la liste des employés ?";
                MessageBoxResult result = MessageBox.Show(quest, "GRH-Salaire+ : Impression liste", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    PrintDialog dialog = new PrintDialog();
                    dialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
                    if (dialog.ShowDialog() == true)
                    {
                        dialog.PrintVisual(wpToImp, "Liste des employés");
                    }
                }
            }
            catch (Exception) { }
        }

        private void btQuitter_Click(object sender, RoutedEventArgs e)
        { this.Close(); }
    }
}
