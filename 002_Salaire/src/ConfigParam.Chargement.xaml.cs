/*
 * Loads the payroll configuration tables from an OLE DB database into in-memory DataTables, binds
 * them to the window's panels and grids, and writes grid edits for two of those tables back to the
 * database. ChargerConfig opens the shared connection, fills three DataSets through separate
 * adapters, closes the connection, then sets DataContext and ItemsSource and copies some tb_Param
 * values into text boxes. ManipPresta reuses MyAdapterFM1 or MyAdapterFM2, whose select commands
 * are set while loading, so it needs a successful ChargerConfig first. It sends added rows, then
 * modified rows, then deleted rows. GoodJourPaie and IsFloat are small input checks.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour ConfigParam.xaml
    /// </summary>
    public partial class ConfigParam : Window
    {
        /// <summary>
        /// One connection shared by every adapter in the window; its connection string is set just
        /// before opening in ChargerConfig.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        /// <summary>
        /// Receives most configuration tables under DataSet names that can differ from the database
        /// names, such as tb_Config for tb_Config_GRH.
        /// </summary>
        DataSet dsConfig = new DataSet();
        /// <summary>
        /// Reassigned in ChargerConfig to the tb_Employe table of dsConfig, so the initial empty
        /// table is replaced on a successful load.
        /// </summary>
        public DataTable mesUsers = new DataTable();
        DataTable mesParam = new DataTable();
        DataTable mesConfig = new DataTable();
        DataTable mesTauxImp = new DataTable();
        DataTable mesCombo = new DataTable();
        DataTable mesNom = new DataTable();
        DataTable mesAutParam = new DataTable();
        DataTable mesNomCC = new DataTable();
        /******** FRAIS Medicaux *******/
        OleDbDataAdapter MyAdapterFM1 = new OleDbDataAdapter();
        /// <summary>
        /// Each medical-expense table has its own adapter so that its SelectCommand stays on that
        /// table, which is what the command builder in ManipPresta uses to produce insert, update
        /// and delete commands.
        /// </summary>
        OleDbDataAdapter MyAdapterFM2 = new OleDbDataAdapter();
        DataSet dsConfigFM = new DataSet();
        DataTable mesConfFM = new DataTable();
        DataTable mesPresta = new DataTable();
        DataTable mesTypeRembours = new DataTable();
        /// <summary>
        /// Scratch table that holds the GetChanges copy currently being sent.
        /// </summary>
        DataTable tbL_change = new DataTable();

        /******** COMPTES *******/
        OleDbDataAdapter MyAdapterCpt = new OleDbDataAdapter();
        DataSet dsConfigCpt = new DataSet();
        DataTable mesComptes = new DataTable();
        /// <summary>
        /// Read once when the window is created, from ConnexionDATA.
        /// </summary>
        public string StrConn = ConnexionDATA._stringCon;
        string _dossierFichier = ConnexionDATA._dirPath + @"\dossierFichier";
        bool reT = true;
        /******** /COMPTES *******/
        string msgfAjout = "";
        /// <summary>
        /// Set in ChargerConfig to the Exercice of the last tb_Config_GRH row; since that query
        /// sorts by DebutExo ascending, this is the year with the latest start date, and it stays
        /// empty when the table has no rows.
        /// </summary>
        string _Exo = "";
        lesFonctions _getFonct = new lesFonctions(); 

        public ConfigParam()
        {
            // InitializeComponent must run first because ChargerConfig writes to named XAML
            // elements, which are null before it.
            InitializeComponent();
            ChargerConfig();
        }

        //--------------------------
        public bool IsFloat(string leString)
        {
            try
            {
                // float.Parse uses the current culture, so whether "12,5" or "12.5" counts as a
                // number depends on it; empty, null or non-numeric input throws and yields false.
                float t = float.Parse(leString);

                return true;
            }
            catch (Exception er)
            {
                return false;
            }
        }//

        //--------------------------
        public void ChargerConfig()
        {
            try
            {
                string sql, sqln, sqlp, sqltx, sqlc, sqln2, sqln3, sqlpri, sqltcc, sqlcpt, sqlaut, sqlncc;
                sql = "select * from tb_Employe ";
                sqln = "select * from tb_Param; ";
                // The ascending order by DebutExo is what makes the last row read into _Exo the
                // latest exercise.
                sqlp = "select * from tb_Config_GRH order by DebutExo asc; ";
                sqltx = "select * from tb_TauxImpot; ";
                sqlc = "select * from tb_bazarCombo order by Specifique desc; ";
                sqln2 = "select * from tb_Nomenclature; ";
                sqln3 = "select * from tb_ConfFMedoc; ";
                //frais medic.
                sqlpri = "select * from tb_NatureRembours; ";
                sqltcc = "select * from tb_Prestataire; ";
                //compte
                sqlcpt = "select * from tb_NumCompte order by isUsed desc, NumeroOrdre asc, CompteDebit asc, CompteCredit asc; ";
                //autres nomenc
                sqlaut = "select * from tb_AutresParam; ";
                sqlncc = "select * from tb_ccoutNomenc; ";
                Conn.ConnectionString = StrConn;
                // The connection stays open across all the Fill calls below and is closed once at
                // the end.
                Conn.Open();
                // Clearing the rows first keeps a second load from appending the same rows again
                // to tables already in the DataSet.
                dsConfig.Clear();
                // MyAdapter is reused for each query; its SelectCommand is replaced every time, so
                // only the last query, on tb_ccoutNomenc, stays on it.
                MyAdapter.SelectCommand = new OleDbCommand(sql, Conn);
                MyAdapter.Fill(dsConfig, "tb_Employe");
                mesUsers = dsConfig.Tables["tb_Employe"];

                MyAdapter.SelectCommand = new OleDbCommand(sqln, Conn);
                MyAdapter.Fill(dsConfig, "tb_Param");
                mesParam = dsConfig.Tables["tb_Param"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlp, Conn);
                MyAdapter.Fill(dsConfig, "tb_Config");
                mesConfig = dsConfig.Tables["tb_Config"];

                MyAdapter.SelectCommand = new OleDbCommand(sqltx, Conn);
                MyAdapter.Fill(dsConfig, "tb_Taux");
                mesTauxImp = dsConfig.Tables["tb_Taux"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlc, Conn);
                MyAdapter.Fill(dsConfig, "tb_Combo");
                mesCombo = dsConfig.Tables["tb_Combo"];

                MyAdapter.SelectCommand = new OleDbCommand(sqln2, Conn);
                MyAdapter.Fill(dsConfig, "tb_mesNom");
                mesNom = dsConfig.Tables["tb_mesNom"];

                MyAdapter.SelectCommand = new OleDbCommand(sqln3, Conn);
                MyAdapter.Fill(dsConfig, "tb_mesCfigFM");
                mesConfFM = dsConfig.Tables["tb_mesCfigFM"];

                MyAdapter.SelectCommand = new OleDbCommand(sqlaut, Conn);
                MyAdapter.Fill(dsConfig, "tb_AutParam");
                mesAutParam = dsConfig.Tables["tb_AutParam"];
                MyAdapter.SelectCommand = new OleDbCommand(sqlncc, Conn);
                MyAdapter.Fill(dsConfig, "tb_ccoutNomenc");
                mesNomCC = dsConfig.Tables["tb_ccoutNomenc"];

                // The medical-expense tables go into their own DataSet through their own adapters
                // so ManipPresta can save them separately.
                dsConfigFM.Clear();
                MyAdapterFM1.SelectCommand = new OleDbCommand(sqlpri, Conn);
                MyAdapterFM1.Fill(dsConfigFM, "tb_TypeRembours");
                mesTypeRembours = dsConfigFM.Tables["tb_TypeRembours"];

                MyAdapterFM2.SelectCommand = new OleDbCommand(sqltcc, Conn);
                MyAdapterFM2.Fill(dsConfigFM, "tb_mesPresta");
                mesPresta = dsConfigFM.Tables["tb_mesPresta"];

                //comptes
                try
                {
                    // A failure here is swallowed by the inner catch so the rest of the window
                    // still loads; mesComptes then keeps the table it held before.
                    dsConfigCpt.Clear();
                    MyAdapterCpt.SelectCommand = new OleDbCommand(sqlcpt, Conn);
                    MyAdapterCpt.Fill(dsConfigCpt, "tb_Comptes");
                    mesComptes = dsConfigCpt.Tables["tb_Comptes"];
                }
                catch (Exception er) { }
                
            // Reached only when every Fill outside the inner try succeeded; otherwise the outer
            // catch closes the connection.
            Conn.Close();
            //wpInfoSociete
            wpComptabilite.DataContext = mesConfig;
            // The panels bind to whole tables; mesConfig feeds two panels.
            wpInfoSociete.DataContext = mesParam;
            wpPrivilege.DataContext = mesUsers;
            wpParmaLog.DataContext = mesConfig;
            wpAutres.DataContext = mesNom;
            wpFrais.DataContext = mesConfFM;

            //frais medi
            dgListeTypeRembours.ItemsSource = mesTypeRembours.AsDataView();
            // AsDataView gives the grids a view over the same DataTables, so grid edits mark rows
            // as Added, Modified or Deleted for ManipPresta.
            dgListePrestataires.ItemsSource = mesPresta.AsDataView();

            dgComptes.ItemsSource = mesComptes.AsDataView();


            // recupere l'exercice en cours
            foreach (DataRow b in mesConfig.AsEnumerable())
            {
                // Each row overwrites _Exo, so the last row wins.
                _Exo = b["Exercice"].ToString();
            }

            foreach (DataRow a in mesParam.AsEnumerable())
            {
                // tb_Param is read row by row; with several rows the text boxes show the last one,
                // and with none they keep their previous text.
                tbJrCongMois.Text = a["JrCongMois"].ToString();
                tbplafondExonLicen.Text = a["plafondExonLicen"].ToString();
                tbQuelBulletin.Text = a["QuelBulletin"].ToString();
                tbQuelEtat.Text = a["QuelEtat"].ToString();
                // Checked only when AutreVar1 reads exactly "1"; "0", "true" or a database null
                // (which gives an empty string) leave it unchecked.
                ckbisNormSal.IsChecked = a["AutreVar1"].ToString() == "1" ? true : false;
            }

                wpCloture.DataContext = mesAutParam;

                //nomenclature des codes centre de cout
                wpCcout.DataContext = mesNomCC;
            }
            catch (Exception er)
            {
                // Closing an already closed connection does nothing, so this is harmless whichever
                // Fill failed.
                Conn.Close();
                MessageBox.Show("Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }//)

                //---------------------------------------------------------------
        public string GoodJourPaie(string leString)
        {
            // Parses the day; below 1 or above 31 gives "31", a value in range returns the input
            // string unchanged, and text that is not an integer, including empty, null or out of
            // int range, gives "24". Examples: "0" gives "31", "45" gives "31", "15" gives "15",
            // "abc" gives "24".
            try
            {
                int nt = int.Parse(leString);
                if (nt < 1)
                    leString = "31";
                else if (nt > 31)
                    leString = "31";
                else
                    leString = leString;

                return leString;
            }
            catch (Exception)
            {

                return "24";
            }
        }

        //---------------------------------------------------------------

        private void ManipPresta(int _tab)
        {
            // _tab 0 saves the reimbursement types through MyAdapterFM1, _tab 1 saves the
            // providers through MyAdapterFM2, and any other value saves nothing. An exception
            // stops the sequence: rows already sent stay saved and the rest stay pending.
            try
            {
                //Type de remboursement
                if (_tab == 0)
                {
                    //Si on veut ajouter des lignes
                    if (mesTypeRembours.GetChanges(DataRowState.Added) != null)
                    {
                        // The builder attaches to the adapter and produces the write commands from
                        // its select on tb_NatureRembours; the update and delete commands need a
                        // key column in that select.
                        new OleDbCommandBuilder(MyAdapterFM1);
                        // GetChanges returns a separate copy, so clearing the previous copy does
                        // not touch the rows of mesTypeRembours.
                        tbL_change.Clear();
                        tbL_change = mesTypeRembours.GetChanges(DataRowState.Added);
                        //Si des erreurs se sont produites
                        if (tbL_change.HasErrors)
                        {
                            // HasErrors is true when any copied row carries a row error; then
                            // nothing is sent and the rows stay pending, so they are tried again
                            // on the next save.
                            string validMessage = "Impossible de valider";
                            MessageBox.Show(validMessage, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            // Only the rows copied by GetChanges are sent to the database.
                            // AcceptChanges then clears the pending state of those added rows in the
                            // source table, so the grid no longer shows those rows as pending.
                            MyAdapterFM1.Update(tbL_change);
                            foreach (DataRow r in mesTypeRembours.Select("", "", DataViewRowState.Added))
                                r.AcceptChanges();
                        }

                    }

                    //Si on veut modifier des lignes
                    if (mesTypeRembours.GetChanges(DataRowState.Modified) != null)
                    {
                        new OleDbCommandBuilder(MyAdapterFM1);
                        tbL_change.Clear();
                        tbL_change = mesTypeRembours.GetChanges(DataRowState.Modified);
                        //Si des erreurs se sont produites
                        if (tbL_change.HasErrors)
                        {
                            string validMessage = "Impossible de valider";
                            MessageBox.Show(validMessage, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            // Update writes the copied rows; the source rows still show as
                            // modified until the loop accepts them.
                            MyAdapterFM1.Update(tbL_change);
                            foreach (DataRow r in mesTypeRembours.Select("", "", DataViewRowState.ModifiedCurrent))
                                r.AcceptChanges();
                        }
                    }

                    //Si on veut effacer des lignes
                    if (mesTypeRembours.GetChanges(DataRowState.Deleted) != null)
                    {
                        new OleDbCommandBuilder(MyAdapterFM1);
                        tbL_change.Clear();
                        tbL_change = mesTypeRembours.GetChanges(DataRowState.Deleted);
                        //Si des erreurs se sont produites
                        if (tbL_change.HasErrors)
                        {
                            string validMessage = "Impossible de valider";
                            MessageBox.Show(validMessage, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            MyAdapterFM1.Update(tbL_change);
                            // Accepting a deleted row removes it from mesTypeRembours for good, so
                            // it is not sent again.
                            foreach (DataRow r in mesTypeRembours.Select("", "", DataViewRowState.Deleted))
                                r.AcceptChanges();
                        }

                    }

                }//fin Type de remboursement


                //Prestataire
                if (_tab == 1)
                {
                    //Si on veut ajouter des lignes
                    if (mesPresta.GetChanges(DataRowState.Added) != null)
                    {
                        // Same sequence as for the reimbursement types, on mesPresta through
                        // MyAdapterFM2, whose select targets tb_Prestataire.
                        new OleDbCommandBuilder(MyAdapterFM2);
                        tbL_change.Clear();
                        tbL_change = mesPresta.GetChanges(DataRowState.Added);
                        //Si des erreurs se sont produites
                        if (tbL_change.HasErrors)
                        {
                            string validMessage = "Impossible de valider";
                            MessageBox.Show(validMessage, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            MyAdapterFM2.Update(tbL_change);
                            foreach (DataRow r in mesPresta.Select("", "", DataViewRowState.Added))
                                r.AcceptChanges();
                        }

                    }

                    //Si on veut modifier des lignes
                    if (mesPresta.GetChanges(DataRowState.Modified) != null)
                    {
                        new OleDbCommandBuilder(MyAdapterFM2);
                        tbL_change.Clear();
                        tbL_change = mesPresta.GetChanges(DataRowState.Modified);
                        //Si des erreurs se sont produites
                        if (tbL_change.HasErrors)
                        {
                            string validMessage = "Impossible de valider";
                            MessageBox.Show(validMessage, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            MyAdapterFM2.Update(tbL_change);
                            foreach (DataRow r in mesPresta.Select("", "", DataViewRowState.ModifiedCurrent))
                                r.AcceptChanges();
                        }
                    }

                    //Si on veut effacer des lignes
                    if (mesPresta.GetChanges(DataRowState.Deleted) != null)
                    {
                        new OleDbCommandBuilder(MyAdapterFM2);
                        tbL_change.Clear();
                        tbL_change = mesPresta.GetChanges(DataRowState.Deleted);
                        //Si des erreurs se sont produites
                        if (tbL_change.HasErrors)
                        {
                            string validMessage = "Impossible de valider";
                            MessageBox.Show(validMessage, "GRH-Salaire+ : Erreur d'enregistrement", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            MyAdapterFM2.Update(tbL_change);
                            // As above, accepting the deleted provider rows removes them from
                            // mesPresta and from the grid's view.
                            foreach (DataRow r in mesPresta.Select("", "", DataViewRowState.Deleted))
                                r.AcceptChanges();
                        }

                    }
                } //fin Prestataire

            }
            catch (Exception er)
            {
                // Only the message is kept; no box is shown, and the rows that were not sent stay
                // pending.
                msgfAjout = er.Message;
            }
        }
    }
}
