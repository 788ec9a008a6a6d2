/*
 * Lists, adds, edits and deletes the parameter rows for either extra allowances or extra
 * deductions, chosen by the constructor flag, in an OleDb database. LoadAutres fills a DataTable
 * from the parameter table and binds it to the grid and to the form panel through one shared
 * collection view, so moving that view's current item changes what the form shows. The add, edit
 * and delete buttons record the pending operation in _typOp and open the form. The validate button
 * then calls ManipSuivi, which runs the changes under one transaction and reloads the grid. Adding
 * a variable also adds columns named after it to related tables and a row in tb_NumCompte;
 * deleting one drops them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data.OleDb;
using System.Data;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour AutresIdemRetenu.xaml
    /// </summary>
    public partial class AutresIdemRetenu : Window
    {
        /// <summary>
        /// Default view over the grid's items source, shared with the form panel; it is reassigned
        /// on every LoadAutres and stays null if the first load fails before binding.
        /// </summary>
        private System.ComponentModel.ICollectionView myNav;

        /// <summary>
        /// The same connection object is opened and closed again for each load and each change.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        DataSet dsAutres = new DataSet();
        /// <summary>
        /// Rows last loaded; ManipSuivi scans them to find the highest existing NomVariable before
        /// an insert.
        /// </summary>
        public DataTable mesAutres = new DataTable();
        public String StrConn = ConnexionDATA._stringCon;

        /// <summary>
        /// Pending operation: "new", "upd", "del" or empty. btManip_Click sets it, btQuitF_Click
        /// clears it, and btValider_Click passes it to ManipSuivi.
        /// </summary>
        string _typOp = "";
        /// <summary>
        /// Set by ManipSuivi on both success and failure and shown by btValider_Click after the
        /// call.
        /// </summary>
        string msgfAjout = "";
        /// <summary>
        /// Parameter table name, concatenated straight into every SQL statement built here.
        /// </summary>
        string the_table = "";
        bool isIdem = true;
        /// <summary>
        /// Last grid selection, restored after each reload so the form stays on the same row
        /// position.
        /// </summary>
        int dgIdemRetSelIndex;

        public AutresIdemRetenu(bool _isIdem)
        {
            InitializeComponent();

            // true selects the allowance table, false the deduction table; the header label
            // follows the same flag.
            the_table = _isIdem == true ? "tb_autreIndemParam" : "tb_autreRetenuParam";

            isIdem = _isIdem;

            lbEmploye.Content = _isIdem == true ? "GRH | AUTRES INDEMNITES" : "GRH | AUTRES RETENUES";
            lbDateJour.Content = DateTime.Today;

            LoadAutres();
        }

        /// <summary>
        /// Returns true only when the whole string parses as an Int32; a value beyond the int range
        /// also returns false.
        /// </summary>
        public Boolean IsNumeric(String leString)
        {
            try
            {
                int test = int.Parse(leString);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one to the numeric part of a name and keeps its zero padding. Example: "007" uses
        /// format "000" and gives "008"; "99" gives "100", because the format only sets a minimum
        /// width.
        /// </summary>
        public String IncrementNum(String lenum)
        {
            String result = "";
            String format = "";

            try
            {
                if (IsNumeric(lenum))
                {
                    for (int i = 0; i < lenum.Length; i++)
                    {
                        format += "0";
                    }
                    String f = (int.Parse(lenum) + 1).ToString(format);
                    result = f;
                }
                else
                {
                    // Counts every non-digit anywhere in the string and treats that count as the
                    // length of the text prefix, so the digits must come last.
                    int nbrsCar = 0;
                    int i_len = lenum.Length;
                    foreach (char c in lenum)
                    {
                        if (char.IsDigit(c) == false)
                        {
                            nbrsCar = nbrsCar + 1;
                        }
                    }
                    for (int i = 0; i < lenum.Length - nbrsCar; i++)
                    {
                        format += "0";
                    }
                    // Example: "IndemDivers05" has 11 non-digits, so the prefix is "IndemDivers"
                    // and "05" becomes 6 formatted "00", which gives "IndemDivers06". A name with
                    // no digits, such as "ABC", parses an empty string and lands in the catch.
                    result = lenum.Substring(0, nbrsCar) + ((int.Parse(lenum.Substring(nbrsCar, i_len - nbrsCar)) + 1).ToString(format));
                }
            }
            catch (Exception)
            {
                // On any parse failure the user sees this message and the method returns an empty
                // string.
                MessageBox.Show("Vous ne pouvez pas avoir des numéros automatiques avec ce type de numéro...\n" +
                                "--------------\n" +
                                "Désactivez cela dans les paramètres", "Salaire+ : Numéro automatique", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return result;
        }

        private void LoadAutres()
        {
            try
            {
                String strReq = "";
                // Rows come back sorted by NomVariable, which is the order the grid shows.
                strReq = "select * from " + the_table + " order by NomVariable";
                //--------------------------
                Conn.ConnectionString = StrConn;
                Conn.Open();
                // Clearing first keeps a refill from adding the same rows a second time to the
                // "tb_Autres" table.
                dsAutres.Clear();
                MyAdapter.SelectCommand = new OleDbCommand(strReq, Conn);
                MyAdapter.Fill(dsAutres, "tb_Autres");
                mesAutres = dsAutres.Tables["tb_Autres"];
                Conn.Close();
                //-------------------------

                dgIdemRet.ItemsSource = mesAutres.AsDataView();
                // The form panel binds to the same source as the grid, so its fields follow the
                // view's current row.
                wpFormation.DataContext = dgIdemRet.ItemsSource;
                myNav = CollectionViewSource.GetDefaultView(dgIdemRet.ItemsSource);
                // Restores the remembered position, so after an add, edit or delete the form shows
                // the same index again.
                myNav.MoveCurrentToPosition(dgIdemRetSelIndex);
            }
            catch (Exception)
            {
                // On failure the connection is closed and the grid keeps whatever source it had
                // before.
                Conn.Close();
                MessageBox.Show("Erreur survenue lors de la connexion à la base de données. \n" +
                                "Vérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Hand);

            }
        }

        /// <summary>
        /// Runs the side statements for the chosen operation first, then the main statement on the
        /// parameter table, then commits, closes and reloads. Every command is tied to myTrans. Any
        /// exception closes the connection without a commit and replaces msgfAjout with a data-type
        /// hint.
        /// </summary>
        private void ManipSuivi(String _manip)
        {
            try
            {
                Conn.ConnectionString = StrConn;
                Conn.Open();
                OleDbTransaction myTrans = Conn.BeginTransaction();

                String strReq = "";
                String strRequ = "";
                String nomvar = tbNomVariable.Text;

                String nn_nomvar = nomvar;
                String nn_nomabrege = tbNomAbrege.Text;
                String nn_nomcomplet = tbNomComplet.Text;
                // The three flags are spliced into the SQL as literal 1 or 0, while the text
                // fields travel as parameters.
                String nn_isvariable = ckbisVariable.IsChecked == true ? "1" : "0";
                String nn_isimposable = ckbisImposable.IsChecked == true ? "1" : "0";
                String nn_iscotisable = ckbisCotisable.IsChecked == true ? "1" : "0";

                String req_numcpt = "";
                String req_alter = "";
                // Values for the main statement's ? placeholders; OleDb binds by position, so the
                // adding order must match the order of the placeholders.
                List<object> reqParams = new List<object>();

                if (_manip == "new")
                {
                    strRequ = "";
                    // Sorts names in descending order and keeps only the first, i.e. the greatest
                    // name. Example: with "IndemDivers03" and "IndemDivers04", it picks
                    // "IndemDivers04".
                    var r = (from DataRow _info in mesAutres.AsEnumerable()
                             orderby _info.Field<String>("NomVariable") descending
                             select _info);
                    foreach (DataRow r_1 in r)
                    {
                        strRequ = r_1["NomVariable"].ToString();
                        break;
                    }

                    // An empty table seeds "IndemDivers00" or "RetenDivers00" without
                    // incrementing; otherwise the greatest name is incremented, e.g.
                    // "RetenDivers04" gives "RetenDivers05".
                    strRequ = (String.IsNullOrEmpty(strRequ) == true) ? (isIdem == true ? "IndemDivers00" : "RetenDivers00") : IncrementNum(strRequ);
                    nomvar = strRequ;
                    nn_nomvar = nomvar;

                    strReq = "insert into " + the_table + "(NomVariable,NomAbrege,NomComplet,isVariable,isImposable,isCotisable) values (?,?,?," + nn_isvariable + "," + nn_isimposable + "," + nn_iscotisable + ")";
                    reqParams.Add(nn_nomvar);
                    reqParams.Add(nn_nomabrege);
                    reqParams.Add(nn_nomcomplet);

                    // Allowances get a real column named after the variable in tb_autreIndemTrait,
                    // plus one in tb_autreIndemEmp when fixed or in tb_VariableData when variable.
                    if (isIdem == true)
                    {
                        req_alter = "alter table tb_autreIndemTrait add " + strRequ + " real;";
                        OleDbCommand mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                        mySelectQuery_1.ExecuteNonQuery();

                        if (ckbisVariable.IsChecked == false)
                        {
                            req_alter = "alter table tb_autreIndemEmp add " + strRequ + " real;";
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                        }
                        else
                        {
                            req_alter = "alter table tb_VariableData add " + strRequ + " real;";
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                        }
                        // Account codes carry an "ai." prefix for allowances and "ar." for
                        // deductions, which is how the same name stays apart in tb_NumCompte.
                        nomvar = "ai." + nomvar;
                    }
                    else
                    {
                        req_alter = "alter table tb_autreRetenuTrait add " + strRequ + " real;";
                        OleDbCommand mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                        mySelectQuery_1.ExecuteNonQuery();

                        if (ckbisVariable.IsChecked == false)
                        {
                            req_alter = "alter table tb_autreRetenuEmp add " + strRequ + " real;";
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                            // Fixed deductions also get an end-date column named from the last two
                            // characters of the name, e.g. "RetenDivers07" gives "DateFinRet07";
                            // this assumes a name of at least two characters.
                            req_alter = "alter table tb_DateFinRetenue add DateFinRet" + strRequ.Substring(strRequ.Length - 2, 2) + " varchar(25);";
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                        }
                        else
                        {
                            req_alter = "alter table tb_VariableData add " + strRequ + " real;";
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                        }
                        nomvar = "ar." + nomvar;
                    }
                    // Registers the prefixed code with the full name as its label.
                    req_numcpt = "insert into tb_NumCompte (CodeRubrique, LibelleRubrique) values (?,?)";
                    OleDbCommand mySelectQuery_2 = new OleDbCommand(req_numcpt, Conn, myTrans);
                    mySelectQuery_2.Parameters.AddWithValue("?", nomvar);
                    mySelectQuery_2.Parameters.AddWithValue("?", nn_nomcomplet);
                    mySelectQuery_2.ExecuteNonQuery();

                    msgfAjout = "variable creé et ajouté avec succès...";
                }
                if (_manip == "upd")
                {
                    // isVariable is not updated, so the columns created at insert time keep
                    // matching the stored flag; the name from the text box is the key.
                    strReq = "update " + the_table + " set NomAbrege=?, NomComplet=?, isImposable=" + nn_isimposable + ", isCotisable=" + nn_iscotisable + " where NomVariable =?";
                    reqParams.Add(nn_nomabrege);
                    reqParams.Add(nn_nomcomplet);
                    reqParams.Add(nn_nomvar);

                    nomvar = (isIdem == true ? "ai." + nomvar : "ar." + nomvar);
                    // Keeps the account label in step with the new full name, found by the same
                    // prefixed code.
                    req_numcpt = "update tb_NumCompte set LibelleRubrique =? where CodeRubrique = ?";
                    OleDbCommand mySelectQuery_1 = new OleDbCommand(req_numcpt, Conn, myTrans);
                    mySelectQuery_1.Parameters.AddWithValue("?", nn_nomcomplet);
                    mySelectQuery_1.Parameters.AddWithValue("?", nomvar);
                    mySelectQuery_1.ExecuteNonQuery();

                    msgfAjout = "Modification effectuée avec succès...";
                }
                if (_manip == "del")
                {
                    strReq = "delete from " + the_table + " where NomVariable =?";
                    reqParams.Add(nn_nomvar);

                    // Drops the columns built at insert. Whether the Emp table or tb_VariableData
                    // is touched depends on the checkbox as it stands now, so it has to match how
                    // the variable was created.
                    strRequ = tbNomVariable.Text;
                    if (isIdem == true)
                    {
                        req_alter = "alter table tb_autreIndemTrait drop column " + strRequ;
                        OleDbCommand mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                        mySelectQuery_1.ExecuteNonQuery();

                        if (ckbisVariable.IsChecked == false)
                        {
                            req_alter = "alter table tb_autreIndemEmp drop column " + strRequ;
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                        }
                        else
                        {
                            req_alter = "alter table tb_VariableData drop column " + strRequ;
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                        }
                        nomvar = "ai." + nomvar;
                    }
                    else
                    {
                        req_alter = "alter table tb_autreRetenuTrait drop column " + strRequ;
                        OleDbCommand mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                        mySelectQuery_1.ExecuteNonQuery();

                        if (ckbisVariable.IsChecked == false)
                        {
                            req_alter = "alter table tb_autreRetenuEmp drop column " + strRequ;
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                            // Same two-character suffix rule as at insert, so the right DateFinRet
                            // column is found.
                            req_alter = "alter table tb_DateFinRetenue drop column DateFinRet" + strRequ.Substring(strRequ.Length - 2, 2);
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                        }
                        else
                        {
                            req_alter = "alter table tb_VariableData drop column " + strRequ;
                            mySelectQuery_1 = new OleDbCommand(req_alter, Conn, myTrans);
                            mySelectQuery_1.ExecuteNonQuery();
                        }
                        nomvar = "ar." + nomvar;
                    }
                    req_numcpt = "delete from tb_NumCompte where CodeRubrique = ?";
                    OleDbCommand mySelectQuery_2 = new OleDbCommand(req_numcpt, Conn, myTrans);
                    mySelectQuery_2.Parameters.AddWithValue("?", nomvar);
                    mySelectQuery_2.ExecuteNonQuery();

                    msgfAjout = "Suppression effectuée avec succès...";
                }
                //----------------------
                OleDbCommand mySelectQuery = new OleDbCommand(strReq, Conn, myTrans);
                foreach (object p in reqParams)
                {
                    mySelectQuery.Parameters.AddWithValue("?", p);
                }
                mySelectQuery.ExecuteNonQuery();

                // Commit happens only when every statement above has run without an exception.
                myTrans.Commit();

                Conn.Close();

                // Reloads to show the change and to restore the selection index.
                LoadAutres();
            }
            catch (Exception ex)
            {
                Conn.Close();
                // This hint becomes msgfAjout, so btValider_Click shows it after the error box.
                msgfAjout = "Cela peut arriver si un type de données n'est pas correct..\n" +
                            "Un caractère à la place d'un entier par exemple";
                MessageBox.Show(ex.Message + "Erreur survenue lors de la mise jour de la base de données. \n" +
                                "Vérifiez vos données...", "Salaire+ : Mise à jour base", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Stores the index and moves the shared view so the form follows the grid; exceptions are
        /// ignored, including the case where myNav is still null after a failed load.
        /// </summary>
        private void dgIdemRet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                dgIdemRetSelIndex = dgIdemRet.SelectedIndex;
                myNav.MoveCurrentToPosition(dgIdemRetSelIndex);
            }
            catch (Exception)
            {

            }
        }

        private void btValider_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both names are required for add and edit; empty fields are turned red and
                // nothing is saved.
                if (!String.IsNullOrEmpty(tbNomAbrege.Text) && !String.IsNullOrEmpty(tbNomComplet.Text))
                {
                    tbNomAbrege.Background = Brushes.Transparent;
                    tbNomComplet.Background = Brushes.Transparent;
                    if (_typOp == "new")
                    {
                        MessageBoxResult result = MessageBox.Show("Voulez vous enregistrer les données encours ?", "Salaire+ : Ajout", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            ManipSuivi(_typOp);
                            // Shown after ManipSuivi whether it succeeded or failed, since
                            // msgfAjout holds either outcome.
                            MessageBox.Show(msgfAjout, "Salaire+ : Ajout", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                    if (_typOp == "upd")
                    {
                        MessageBoxResult result = MessageBox.Show("Voulez vous porter les modifications ?", "Salaire+ : Modification", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            ManipSuivi(_typOp);
                            MessageBox.Show(msgfAjout, "Salaire+ : Modification", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                }
                else
                {
                    tbNomAbrege.Background = Brushes.Red;
                    tbNomComplet.Background = Brushes.Red;
                    MessageBox.Show("Les noms sont obligatoires !!", "Salaire+ : Autres paramètres", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                // Deletion is checked after the name test and on its own, so it still goes ahead
                // when the names are empty.
                if (_typOp == "del")
                {
                    MessageBoxResult result = MessageBox.Show("Voulez vous supprimer les données encours ?", "Salaire+ : Suppression", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        ManipSuivi(_typOp);
                        MessageBox.Show(msgfAjout, "Salaire+ : Autres paramètres", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Autres paramètres", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #region FENETRE FORMATION
        /// <summary>
        /// Hides the form and clears the pending operation, so a later validate does nothing.
        /// </summary>
        private void btQuitF_Click(object sender, RoutedEventArgs e)
        {
            _blocFormation.Visibility = Visibility.Hidden;
            _typOp = "";
        }
        /// <summary>
        /// The operation comes from the clicked button's name: containing "Nouv" means add, "Supp"
        /// means delete, anything else means edit. Imposable and cotisable are editable only for
        /// allowances.
        /// </summary>
        private void btManip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                tbNomAbrege.Background = Brushes.Transparent;
                tbNomComplet.Background = Brushes.Transparent;

                Button b = sender as Button;

                ckbisImposable.IsEnabled = isIdem == true ? true : false;
                ckbisCotisable.IsEnabled = isIdem == true ? true : false;

                if (b.Name.Contains("Nouv") == true)
                {
                    lbTitre.Content = "Ajout : ";
                    lbTitre.Foreground = Brushes.Green;
                    _typOp = "new";
                    tbNomAbrege.Text = "";
                    tbNomComplet.Text = "";
                    // Add defaults: allowances start fixed, imposable and cotisable; deductions
                    // start variable with neither flag. Edit and delete keep the bound row's
                    // values.
                    ckbisVariable.IsChecked = isIdem == true ? false : true;
                    ckbisImposable.IsChecked = isIdem == true ? true : false;
                    ckbisCotisable.IsChecked = isIdem == true ? true : false;
                }
                else if (b.Name.Contains("Supp") == true)
                {
                    lbTitre.Content = "Suppression : ";
                    lbTitre.Foreground = Brushes.Red;
                    _typOp = "del";
                }
                else
                {
                    lbTitre.Content = "Modification : ";
                    lbTitre.Foreground = Brushes.Blue;
                    _typOp = "upd";
                }
                _blocFormation.Visibility = Visibility.Visible;
                tbNomAbrege.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erreur", MessageBoxButton.OK);
            }
        }
        #endregion
    }
}
