/*
 * Signs a user in from the login and password boxes. It then loads the user's rights and the
 * session settings from the database into lesUsers and the static varsGlobe, and swaps the login
 * panel for the door buttons. Every query goes through Charger, which shares one connection, one
 * adapter and one DataSet. Each caller therefore opens Conn, clears dsAccueil, reads, and closes
 * before the next caller opens it again. ChargerLicence rereads the credit and licence name before
 * each door opens its window with them and the signed-in user.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Windows;

namespace Salaire_
{
    /// <summary>
    /// Home window: signs the user in against tb_Employe, fills the session values, then opens the
    /// employees window or the medical fees.
    /// </summary>
    public partial class Accueil : Window
    {
        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        /// <summary>
        /// Receives every table Charger fills, each under its own table name. Fill appends rows to
        /// a table that is already there, so callers clear the DataSet first.
        /// </summary>
        DataSet dsAccueil = new DataSet();
        public string StrConn = ConnexionDATA._stringCon;
        lesUsers _Lutilisateur = new lesUsers();
        lesFonctions _getFonct = new lesFonctions();
        /// <summary>
        /// Credit read from tb_galdevelLicence and handed to the window a door opens.
        /// </summary>
        int _larechage;
        string _NomLicence = "";

        public Accueil()
        {
            InitializeComponent();
        }

        private DataTable Charger(string sql, string nom, params object[] valeurs)
        {
            // OleDb binds "?" placeholders by position, so the values must come in the order the
            // placeholders appear in sql. The name given here plays no part.
            MyAdapter.SelectCommand = new OleDbCommand(sql, Conn);
            foreach (object v in valeurs)
                MyAdapter.SelectCommand.Parameters.AddWithValue("?", v);
            MyAdapter.Fill(dsAccueil, nom);
            return dsAccueil.Tables[nom];
        }

        private void btConnexion_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(tbLogin.Text) || string.IsNullOrEmpty(pbPasse.Password))
            {
                MessageBox.Show("Saisissez votre login et votre mot de passe", "GRH-Salaire+ : Connexion", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            try
            {
                // Passwords are kept as the upper-case hex MD5 of their bytes, as the configuration saves them.
                string passe = pbPasse.Password.Length < 30 ? BitConverter.ToString(MD5.HashData(System.Text.Encoding.Default.GetBytes(pbPasse.Password))).Replace("-", "") : pbPasse.Password;
                Conn.ConnectionString = StrConn;
                Conn.Open();
                // Drops the rows of an earlier attempt. Without this, a second sign-in would still
                // find the first user's rows in tb_Employe and would read row 0 from them.
                dsAccueil.Clear();
                DataTable user = Charger("select * from tb_Employe where LoginEmploye = ? and PassEmploye = ?", "tb_Employe", tbLogin.Text, passe);
                // No row means the login and hash matched nobody. The connection is closed here
                // because this return does not pass through the catch.
                if (user.Rows.Count < 1)
                {
                    Conn.Close();
                    MessageBox.Show("Login ou mot de passe incorrect", "GRH-Salaire+ : Connexion", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                DataRow u = user.Rows[0];
                _Lutilisateur = new lesUsers
                {
                    _AcesConf = Droit(u, "AcesConf"), _AcesTraitS = Droit(u, "AcesTraitS"), _AcesContrat = Droit(u, "AcesContrat"),
                    _AcesCV = Droit(u, "AcesCV"), _AcesSuivi = Droit(u, "AcesSuivi"), _AcesSalaire = Droit(u, "AcesSalaire"),
                    _AcesAvantage = Droit(u, "AcesAvantage"), _AcesFraisEcri = Droit(u, "AcesFraisEcri"), _AcesAjoutP = Droit(u, "AcesAjoutP"),
                    _AcesModifP = Droit(u, "AcesModifP"), _AcesAvance = Droit(u, "AcesAvance"),
                    _nomUser = u["NomEmploye"].ToString(), _prenomUser = u["PrenomEmploye"].ToString()
                };
                varsGlobe.l_nomUser = _Lutilisateur._nomUser;
                varsGlobe.l_preUser = _Lutilisateur._prenomUser;
                // Sticker1 holds the condition on tb_Emp of the employees the user covers; empty covers all.
                varsGlobe._CovEmp = !string.IsNullOrEmpty(u["Sticker1"].ToString()) ? u["Sticker1"].ToString() : "NumIdent like '%'";

                // Only the configuration rows of the current calendar year are read. With several
                // rows, the last one's sort order wins, and a non-numeric autParam leaves
                // _lsortData as it was.
                foreach (DataRow dr in Charger("select * from tb_Config_GRH where Exercice = ?", "tb_Config_GRH", DateTime.Today.Year.ToString()).Rows)
                {
                    _getFonct.QuelDevise(dr["Pays"].ToString());
                    if (int.TryParse(dr["autParam"].ToString(), out int tri))
                        varsGlobe._lsortData = _getFonct.OrdreRHdata(tri);
                }
                // _ccAfter and _normSal are set only when their parameter row exists; otherwise
                // they keep their earlier values.
                foreach (DataRow dr in Charger("select isDetayRubrq from tb_AutresParam where CodeNewParam = ?", "tb_AutresParam", "NYB").Rows)
                    varsGlobe._ccAfter = Droit(dr, "isDetayRubrq");
                foreach (DataRow dr in Charger("select AutreVar1 from tb_Param where FactureInitiale = ?", "tb_Param", "FC000").Rows)
                    varsGlobe._normSal = dr["AutreVar1"].ToString() == "1";
                // Closed before ChargerLicence, which opens the same connection again; opening a
                // connection that is already open throws.
                Conn.Close();
                ChargerLicence();

                lbUtilisateur.Content = "Bienvenue " + _Lutilisateur._prenomUser + " " + _Lutilisateur._nomUser;
                // The door buttons become reachable only after a sign-in that got this far.
                spConnexion.Visibility = Visibility.Collapsed;
                spPortes.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                Conn.Close();
                MessageBox.Show(ex.Message + "Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private static bool Droit(DataRow dr, string colonne)
        {
            // DBNull gives false; otherwise Convert.ToBoolean decides. A numeric 0 is false, and
            // -1 or 1 is true. Text other than a boolean word throws, and the exception lands in
            // the caller's catch.
            return dr[colonne] != DBNull.Value && Convert.ToBoolean(dr[colonne]);
        }

        /// <summary>
        /// The credit and the licence as the database holds them; read again at each door, since
        /// the payslips spend the credit.
        /// </summary>
        private void ChargerLicence()
        {
            try
            {
                Conn.ConnectionString = StrConn;
                Conn.Open();
                dsAccueil.Clear();
                // Reset first so that a missing credit row gives 0 rather than the credit of the
                // previous read.
                _larechage = 0;
                foreach (DataRow dr in Charger("select Credit from tb_galdevelLicence where NumControle = ?", "tb_galdevelLicence", "galdevel").Rows)
                    _larechage = Convert.ToInt32(dr["Credit"]);
                DataTable licence = Charger("select * from tb_ybnLicence", "tb_ybnLicence");
                foreach (DataRow dr in licence.Rows)
                {
                    // A column the table lacks gives an empty value instead of an exception. With
                    // no row at all, both values keep what they held before.
                    varsGlobe.ForfaitSMS = licence.Columns.Contains("ForfaitSMS") ? dr["ForfaitSMS"].ToString() : "";
                    _NomLicence = licence.Columns.Contains("NomLicence") ? dr["NomLicence"].ToString() : "";
                }
                Conn.Close();
            }
            catch (Exception ex)
            {
                Conn.Close();
                MessageBox.Show(ex.Message, "Salaire+ : Licence", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btSalaire_Click(object sender, RoutedEventArgs e)
        {
            ChargerLicence();
            // The home window stays open with only its taskbar button removed, and each click
            // opens another window.
            this.ShowInTaskbar = false;
            new Window1(_larechage, _Lutilisateur, _NomLicence).Show();
        }

        private void btFraisMedoc_Click(object sender, RoutedEventArgs e)
        {
            ChargerLicence();
            this.ShowInTaskbar = false;
            new FraisMedoc(_larechage, _Lutilisateur, _NomLicence).Show();
        }

        private void btQuitter_Click(object sender, RoutedEventArgs e)
        {
            // Ends the program whatever windows are open, hidden ones included.
            Application.Current.Shutdown();
        }
    }
}
