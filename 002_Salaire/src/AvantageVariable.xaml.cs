/*
 * Loads per-employee variable pay data (extra benefits, overtime, allowances and deductions) from
 * an OLE DB database into the editable grid dgAvtg, with column headers renamed from a
 * nomenclature table, and writes modified rows back. ChargerVar builds an aliased SELECT from the
 * variable-parameter tables and fills mesAvtg. Saving pushes modified rows through MyAdapter and
 * then calls FillVarGob. FillVarGob reloads the raw rows into varsGlobe.mesAvtgVar, which
 * btSysteme can show instead of mesAvtg. ChargerVar must run before FillVarGob because it sets the
 * shared _CovEmpForVar filter, and the constructor calls it first.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using DataGridRow = System.Windows.Controls.DataGridRow;
namespace Salaire_
{	
	public partial class AvantageVar :Window 
	{		 
		/// <summary>
		/// Shared by both load methods: each sets the connection string, opens, and closes both on
		/// success and in its catch.
		/// </summary>
		OleDbConnection Conn = new OleDbConnection();
        /// <summary>
        /// After ChargerVar its SelectCommand is the last query run, the aliased grid query, and
        /// the save's OleDbCommandBuilder derives its update commands from it.
        /// </summary>
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();		
        DataSet dsAvtg = new DataSet();
		
		/// <summary>
		/// A separate adapter and DataSet for FillVarGob, so clearing them leaves the grid's data
		/// alone.
		/// </summary>
		OleDbDataAdapter My2Adapter = new OleDbDataAdapter();		
        DataSet ds2Avtg = new DataSet();

        /// <summary>
        /// The grid's source; its column names are the display aliases, not the database field
        /// names.
        /// </summary>
        public DataTable mesAvtg = new DataTable();
        DataTable tbL_change = new DataTable();

        DataTable mesNom = new DataTable();
        DataTable mesParaIn = new DataTable();
        DataTable mesParaRt = new DataTable();

        public string StrConn = ConnexionDATA._stringCon;
        string _code = "";
        /// <summary>
        /// SQL fragment starting with "and", built in ChargerVar and appended unchanged to the
        /// FillVarGob query.
        /// </summary>
        string _CovEmpForVar = "";
        public AvantageVar()
		{     
			this.InitializeComponent();
            lbDateJour.Content = DateTime.Today;          
            ChargerVar();
		}

        //charger les variables
        public void ChargerVar()
        {
            try
            {
                string cnBD = "select * from tb_Nomenclature; ";
                // Only parameters flagged isVariable become grid columns, in NomVariable order.
                string cnBDinc = "select * from tb_autreIndemParam where isVariable=true order by NomVariable;";
                string cnBDret = "select * from tb_autreRetenuParam where isVariable=true order by NomVariable;";
                Conn.ConnectionString = StrConn;
                Conn.Open();

                // Removes rows from a previous load so refilling the same named tables does not
                // stack them.
                dsAvtg.Clear();
                MyAdapter.SelectCommand = new OleDbCommand(cnBD, Conn);
                MyAdapter.Fill(dsAvtg, "tb_mesNom");
                mesNom = dsAvtg.Tables["tb_mesNom"];

                MyAdapter.SelectCommand = new OleDbCommand(cnBDinc, Conn);
                MyAdapter.Fill(dsAvtg, "tb_mesParaIn");
                mesParaIn = dsAvtg.Tables["tb_mesParaIn"];

                MyAdapter.SelectCommand = new OleDbCommand(cnBDret, Conn);
                MyAdapter.Fill(dsAvtg, "tb_mesParaRt");
                mesParaRt = dsAvtg.Tables["tb_mesParaRt"];


                // Stays "*" if building the aliased list throws (for example when tb_Nomenclature
                // has no rows and Rows[0] fails), so the grid query still runs with raw field
                // names after the message.
                string defColonne = "*";
                try
                {
                    var colIndem = "";
                    foreach (DataRow dr in mesParaIn.AsEnumerable())
                    {
                        // Each entry ends with ", " because the list is inserted mid-SELECT before
                        // HSupp1; rows A/a and B/b give "A as [a], B as [b], ".
                        colIndem += dr["NomVariable"]  + " as [" + dr["NomAbrege"] + "], ";
                    }

                    var colRetenu = "";
                    foreach (DataRow dr in mesParaRt.AsEnumerable())
                    {
                        // Here the separator comes first because the list is appended after
                        // Retenue3; the same two rows give ", A as [a], B as [b]".
                        colRetenu += ", " + dr["NomVariable"] + " as [" + dr["NomAbrege"] + "]";
                    }



                    // Labels come from the first nomenclature row only; a null or empty label
                    // falls back to the field's own name, and dots are stripped from the rest.
                    var hs1 = mesNom.Rows[0].Field<string>("AffAutreAvan1");                    
                    hs1 = String.IsNullOrEmpty(hs1) ? "Avantage1" : hs1.Replace(".", "");


                    var hs2 = mesNom.Rows[0].Field<string>("AffAutreAvan2");
                    hs2 = String.IsNullOrEmpty(hs2) ? "Avantage2" : hs2.Replace(".", "");

                    var hs3 = mesNom.Rows[0].Field<string>("AffAutreAvan3");
                    hs3 = String.IsNullOrEmpty(hs3) ? "Avantage3" : hs3.Replace(".", "");

                    var hs5 = mesNom.Rows[0].Field<string>("AffHeureSup1");
                    hs5 = String.IsNullOrEmpty(hs5) ? "HeureSup1" : hs5.Replace(".", "");

                    var hs6 = mesNom.Rows[0].Field<string>("AffHeureSup2");
                    hs6 = String.IsNullOrEmpty(hs6) ? "HeureSup2" : hs6.Replace(".", "");

                    var hs7 = mesNom.Rows[0].Field<string>("AffHeureSup3");
                    hs7 = String.IsNullOrEmpty(hs7) ? "HeureSup3" : hs7.Replace(".", "");

                    var hs8 = mesNom.Rows[0].Field<string>("AffHeureSup4");
                    hs8 = String.IsNullOrEmpty(hs8) ? "HeureSup4" : hs8.Replace(".", "");


                    var hs9 = mesNom.Rows[0].Field<string>("AffAutreRetenu1");
                    hs9 = String.IsNullOrEmpty(hs9) ? "Retenue1" : hs9.Replace(".", "");

                    var hs10 = mesNom.Rows[0].Field<string>("AffAutreRetenu2");
                    hs10 = String.IsNullOrEmpty(hs10) ? "Retenue2" : hs10.Replace(".", "");

                    var hs11 = mesNom.Rows[0].Field<string>("AffAutreRetenu3");
                    hs11 = String.IsNullOrEmpty(hs11) ? "Retenue3" : hs11.Replace(".", "");

                    // The Replace calls act on the whole fragments, so dots are removed from the
                    // NomVariable expressions as well as from their aliases.
                    defColonne = "CodeEmp, NomEmp as [Nom employé], DateSortieEmp as [Date fin contrat], isUsedfor as [Utilisé], Avantage1 as [" + hs1 + "], Avantage2 as [" + hs2 + "], Avantage3 as [" + hs3 + "], " + colIndem.Replace(".", "") + "HSupp1 as [" + hs5 + "], HSupp2 as [" + hs6 + "], HSupp3 as [" + hs7 + "], HSupp4 as [" + hs8 + "], Retenue1 as [" + hs9 + "], Retenue2 as [" + hs10 + "], Retenue3 as [" + hs11 + "]" + colRetenu.Replace(".", "");
                }
                catch (Exception rt)
                {
                    MessageBox.Show(rt.Message);
                }

                // Restricts the grid to employees whose NumIdent in tb_Emp matches the condition
                // held in varsGlobe._CovEmp.
                _CovEmpForVar = "and CodeEmp in (select NumIdent from tb_Emp where " + varsGlobe._CovEmp + ")";               
                // Keeps employees with no end date or one not before the database's current date,
                // ordered by isUsedfor ascending.
                string cnBD1 = "select " + defColonne + " from tb_VariableData where (DateSortieEmp >= Date() or DateSortieEmp is null) " + _CovEmpForVar + " order by isUsedfor asc;";
                MyAdapter.SelectCommand = new OleDbCommand(cnBD1, Conn);
                MyAdapter.Fill(dsAvtg, "tb_Avtg");
                mesAvtg = dsAvtg.Tables["tb_Avtg"];

                Conn.Close();
                dgAvtg.ItemsSource = mesAvtg.AsDataView();
                
            }
            catch (Exception u)
            {
                // Also reached when Open itself fails; Close on a connection that is not open does
                // not throw.
                Conn.Close();
                MessageBox.Show(u.Message + "Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        public void FillVarGob()
        {
            try
            {
                // Same filters as the grid query but with raw field names and only rows where
                // isUsedfor is true.
                string cnBD = "select * from tb_VariableData where isUsedfor=true and (DateSortieEmp >= Date() or DateSortieEmp is null) " + _CovEmpForVar +" order by isUsedfor asc;";
                Conn.ConnectionString = StrConn;
                Conn.Open();

                ds2Avtg.Clear();
                My2Adapter.SelectCommand = new OleDbCommand(cnBD, Conn);
                My2Adapter.Fill(ds2Avtg, "tb_AvtgVar");
                varsGlobe.mesAvtgVar = ds2Avtg.Tables["tb_AvtgVar"];

                Conn.Close();
            }
            catch (Exception u)
            {
                Conn.Close();
                MessageBox.Show(u.Message, "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        
        /// <summary>
        /// Finds the index of the first selected row (0 if nothing is selected) and writes _code
        /// into column 2 of it; any exception is ignored.
        /// </summary>
        private void DgCell_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            try
            {
                int rowIndex = 0;
                foreach (DataRowView item in dgAvtg.SelectedItems)
                {
                    var myrow = (DataGridRow)dgAvtg.ItemContainerGenerator.ContainerFromItem(item);
                    rowIndex = dgAvtg.ItemContainerGenerator.IndexFromContainer(myrow);
                    break;
                }
                SetCellValue(rowIndex, 2, _code);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes by column ordinal through the row's DataRowView. ContainerFromItem returns null
        /// for rows not currently generated, and the resulting exception is swallowed, so such a
        /// write is silently skipped.
        /// </summary>
        public void SetCellValue(int row, int col, string valeur)
        {
            try
            {
                DataGridRow rowdg = (DataGridRow)dgAvtg.ItemContainerGenerator.ContainerFromItem(dgAvtg.Items[row]);
                DataRowView viewAvtg = (DataRowView)rowdg.Item;
                viewAvtg[col] = valeur;
            }
            catch (Exception)
            {
            }
        }

        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            string msg = "Voulez vous valider ces données ?";
            MessageBoxResult result = MessageBox.Show(msg, "GRH-Salaire+ : Avantages variables", MessageBoxButton.YesNo, MessageBoxImage.Question);
            // The else branch runs both when the user answers No and when nothing changed, showing
            // the same message.
            if (result == MessageBoxResult.Yes && dsAvtg.HasChanges())
            {
                try
                {
                    OleDbCommandBuilder cmdBr = new OleDbCommandBuilder(MyAdapter);
                    tbL_change.Clear();
                    // GetChanges returns null when no rows are modified; Clone supplies an empty
                    // table with the same schema. Added or deleted rows are not included.
                    tbL_change = mesAvtg.GetChanges(DataRowState.Modified) ?? mesAvtg.Clone();

                    if (tbL_change.HasErrors)
                    {
                        MessageBox.Show("Impossible de valider ces données", "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        //Mise à jour
                        MyAdapter.Update(tbL_change);
                        //mise à jour de la source de donnée
                        mesAvtg.AcceptChanges();
                        //message de réussite
                        MessageBox.Show("Données validées avec succès !!!", "GRH-Salaire+ : Avantages variables", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Refreshes the raw table so the System View reflects the save.
                        FillVarGob();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show("Aucune autre mofication n'a été portée sur les données!!!", "GRH-Salaire+ : enregistrement", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void btSysteme_Click(object sender, RoutedEventArgs e)
        {            
            // The button's text doubles as the view state: text containing "ystem" means the
            // display view is showing, so the raw varsGlobe table is swapped in.
            if (btSysteme.Content.ToString().Contains("ystem"))
            {
                btSysteme.Content = "Human View";
                dgAvtg.ItemsSource = varsGlobe.mesAvtgVar.AsDataView();
                btSysteme.ToolTip = "Données tel que vous les voyez";
            }
            else
            {
                btSysteme.Content = "System View";
                dgAvtg.ItemsSource = mesAvtg.AsDataView();
                btSysteme.ToolTip = "Données tel que le système les voie";
            }
        }
	}
}
