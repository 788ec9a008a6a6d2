/*
 * Shows the employees selected by varsGlobe._CovEmp in a grid and prints them. The constructor
 * calls ChargerListe once, which fills mesEmp from tb_Emp and binds the grid to it. The sort
 * column is varsGlobe._lsortData when it is set, otherwise NumIdent. Printing asks for
 * confirmation, opens a landscape print dialog and builds a FlowDocument from dgListe's column
 * headers and binding paths. The rows come from mesEmp, so the printout matches what the grid
 * shows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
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
        /// <summary>
        /// One connection shared by every load. ChargerListe sets the string, opens it and closes
        /// it on each call, and closes it again in its catch.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        /// <summary>
        /// Public. Filled by ChargerListe, and read both by the grid (through DefaultView) and by
        /// documentListe, so printing lists the rows the grid shows.
        /// </summary>
        public DataTable mesEmp = new DataTable();
        public string StrConn = ConnexionDATA._stringCon;
        /// <summary>
        /// The default sort column. It is replaced by varsGlobe._lsortData whenever that is
        /// non-empty, and otherwise keeps its last value.
        /// </summary>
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
                // The filter and the sort are spliced into the SQL text as they stand. _CovEmp
                // must therefore be a complete where condition and _sortData valid column names;
                // otherwise Fill throws and the catch shows the message.
                string sql = "select NumIdent, NumMatricule, NomEmp, PrenomEmp, FonctionEmp, DepartementEmp, StatutEmp, DateEntreEmp, DateSortieEmp from tb_Emp where "
                    + varsGlobe._CovEmp + " order by " + _sortData;

                Conn.ConnectionString = StrConn;
                Conn.Open();
                // Clear before Fill keeps a second call from appending the same employees again.
                // The columns stay, and Fill only adds those that are missing.
                mesEmp.Clear();
                MyAdapter.SelectCommand = new OleDbCommand(sql, Conn);
                MyAdapter.Fill(mesEmp);
                Conn.Close();

                dgListe.ItemsSource = mesEmp.DefaultView;
            }
            catch (Exception ex)
            {
                // Close does nothing on a connection that is already closed, so the catch can call
                // it whichever step failed.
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
                    // Set before ShowDialog so the dialog opens in landscape. The user can still
                    // change it, and documentListe sizes the pages from the printable area the
                    // dialog then reports.
                    dialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
                    if (dialog.ShowDialog() == true)
                    {
                        dialog.PrintDocument(((IDocumentPaginatorSource)documentListe(dialog)).DocumentPaginator, "Liste des employés");
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Every listed employee, one table row each, under the grid's column headers.
        /// </summary>
        private FlowDocument documentListe(PrintDialog dialog)
        {
            // A ColumnWidth equal to the page width stops the FlowDocument from splitting each
            // page into several text columns.
            FlowDocument doc = new FlowDocument { FontFamily = new FontFamily("Arial"), FontSize = 10, PagePadding = new Thickness(30),
                PageWidth = dialog.PrintableAreaWidth, PageHeight = dialog.PrintableAreaHeight, ColumnWidth = dialog.PrintableAreaWidth };
            doc.Blocks.Add(new Paragraph(new Run("Liste des employés au " + DateTime.Today.ToString("dd/MM/yyyy"))) { FontSize = 14, FontWeight = FontWeights.Bold });
            Table table = new Table { CellSpacing = 0 };
            TableRowGroup trg = new TableRowGroup();
            table.RowGroups.Add(trg);
            TableRow tete = new TableRow { FontWeight = FontWeights.Bold };
            trg.Rows.Add(tete);
            foreach (DataGridColumn col in dgListe.Columns)
            {
                // One TableColumn per grid column keeps the header and data cells aligned; widths
                // are left to the table.
                table.Columns.Add(new TableColumn());
                tete.Cells.Add(new TableCell(new Paragraph(new Run(col.Header.ToString()))));
            }
            foreach (DataRow emp in mesEmp.Rows)
            {
                TableRow tr = new TableRow();
                trg.Rows.Add(tr);
                // Each column is cast to DataGridTextColumn and its binding to Binding. Every grid
                // column must therefore be a text column whose Path names a column of mesEmp;
                // otherwise the cast or the lookup throws and btImprimer_Click's catch ends the
                // print.
                foreach (DataGridTextColumn col in dgListe.Columns)
                {
                    object val = emp[((Binding)col.Binding).Path.Path];
                    // Dates print as dd/MM/yyyy. A DBNull prints as empty text, so an employee
                    // with no exit date gets a blank cell.
                    tr.Cells.Add(new TableCell(new Paragraph(new Run(val is DateTime d ? d.ToString("dd/MM/yyyy") : val.ToString()))));
                }
            }
            doc.Blocks.Add(table);
            return doc;
        }

        private void btQuitter_Click(object sender, RoutedEventArgs e)
        { this.Close(); }
    }
}
