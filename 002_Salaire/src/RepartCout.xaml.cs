/*
 * Shows one period's payroll cost split across cost centres, read over OleDb, and lets the user
 * flag stored rows as encoded, store a freshly computed split, or export the grid. The constructor
 * keeps the deduction captions, then ChargerCcout loads the column captions that ChargerTrait uses
 * as SQL aliases, so that order is required. ChargerTrait fills mesTrait (the grid) and mesReten;
 * when varsGlobe._ccAfter is set and t_Rapart_ccout has no rows for the period, it computes the
 * split from tb_Traitment joined to t_ccout and switches to insert mode. btEnregistrer_Click then
 * either updates Encoder flags or inserts the grid rows in one transaction, and the export
 * handlers hand mesTrait to Import_Export.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.OleDb;
using System.Globalization;

namespace Salaire_
{
    /// <summary>
    /// Interaction logic for RepartCout.xaml
    /// </summary>
    public partial class RepartCout : Window
    {
        /// <summary>
        /// Single connection shared by every method; each one sets the string, opens it and closes
        /// it again, including inside its catch block.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        /// <summary>
        /// Fills dsTrait three times per load: the existence probe, the grid rows and the deduction
        /// rows.
        /// </summary>
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();

        /// <summary>
        /// Fills dsCC with the caption table read by ChargerCcout.
        /// </summary>
        OleDbDataAdapter MyAdapter0 = new OleDbDataAdapter();
        OleDbDataAdapter MyAdapter1 = new OleDbDataAdapter();
        /// <summary>
        /// Holds tb_TraitTest, tb_Trait and tb_Retenue; in encode mode its HasChanges(Modified)
        /// decides whether a save runs at all.
        /// </summary>
        DataSet dsTrait = new DataSet();
        DataSet dsCC = new DataSet();

        /// <summary>
        /// Grid source and the source of every export and insert; its column names are the aliases
        /// built in ChargerTrait, so lookups by name must use the same text.
        /// </summary>
        DataTable mesTrait = new DataTable();
        /// <summary>
        /// Per-employee deductions for the period; passed only to the CRS export.
        /// </summary>
        DataTable mesReten = new DataTable();

        DataTable mesExport = new DataTable();

        /// <summary>
        /// Caption rows from tb_ccoutNomenc; only the last row's values are kept.
        /// </summary>
        DataTable mesNomCC = new DataTable();
        DataTable tbL_change = new DataTable();

        /// <summary>
        /// Copied once when the window is built.
        /// </summary>
        public string StrConn = ConnexionDATA._stringCon;
        Import_Export _Export = new Import_Export();
        /// <summary>
        /// SQL fragments adding a Terminal grant column; both stay empty unless the licence code
        /// contains SCI.
        /// </summary>
        string _sci = "", _sciAfter = "";
        /// <summary>
        /// Grid column indices, as strings, picked for the Excel export.
        /// </summary>
        string[] _codColonne;
        #region Declaration code 1
        /// <summary>
        /// Aliases used for T0..T9 in both selects; ChargerCcout replaces these defaults, and the
        /// insert strips the brackets to find the same columns again in mesTrait.
        /// </summary>
        string Code1 = "Code1", Code2 = "Code2";
        string Code3 = "Code3", Code4 = "Code4";
        string Code5 = "Code5", Code6 = "Code6";
        string Code7 = "Code7", Code8 = "Code8";
        string Code9 = "Code9", Code10 = "Code10";
        /// <summary>
        /// Aliases of the project and percentage columns; the insert also reads the grid through
        /// these names with brackets removed.
        /// </summary>
        string Projet = "[Financement]", Pourcentage = "Pourcentage";
        /// <summary>
        /// _period and _typ keep the load arguments for the reload after an insert; _prctAfrer
        /// scales each amount by the row's share, e.g. CoutTotalP 1 000 000 with Pourcentage 40
        /// gives round(1 000 000*40/100,0) = 400 000.
        /// </summary>
        string _period = "", _typ = "", _prctAfrer = "*cc.Pourcentage/100";
        /// <summary>
        /// True when the grid shows stored rows whose Encodé flag can be saved; false when the grid
        /// holds a computed split that the save button inserts.
        /// </summary>
        bool isEncodable = true;
        #endregion

        #region Declaration retenue
        /// <summary>
        /// Deduction aliases taken from lesRet[0..4] and placed as they are in the deduction
        /// select, so each must be valid alias text.
        /// </summary>
        string Ret_Avance = "";
        string Autre_Ret1 = "";
        string Autre_Ret2 = "";
        string Autre_Ret3 = "";
        string Assurance = "";
        string _autrReten="";
        /// <summary>
        /// Replaced by the constructor argument; indices 0..4 name deductions and 5..8 caption the
        /// employer contribution, Anpe, employee contribution and tax columns, so at least nine
        /// entries are needed.
        /// </summary>
        string[] lesRet = new string[10];
        #endregion

        /// <summary>
        /// When _type contains "riod", lapriod is matched as a period code; otherwise it is read as
        /// year and month. autrReten goes raw into the deduction select just before the insurance
        /// column, so a non-empty value must end with a comma.
        /// </summary>
        public RepartCout(string _type, string lapriod, string autrReten,string[] _lesRet)
        {
            InitializeComponent();
            lesRet = _lesRet;
            _autrReten = autrReten;

            Ret_Avance = lesRet[0];
            Autre_Ret1 = lesRet[1];
            Autre_Ret2 = lesRet[2];
            Autre_Ret3 = lesRet[3];
            Assurance = lesRet[4];

            // Must run first: ChargerTrait builds its aliases from the captions set here.
            ChargerCcout();
            ChargerTrait(_type, lapriod);
        }

        /// <summary>
        /// Each row overwrites all captions, so with several rows the last wins. A row always
        /// yields a bracketed Code1, so the fallback below only runs when the table is empty,
        /// choosing defaults by licence code; with neither VISION nor SCI the CodeN defaults
        /// remain.
        /// </summary>
        public void ChargerCcout()
        {
            try
            {
                string request = "select * from tb_ccoutNomenc; ";

                Conn.ConnectionString = StrConn;
                Conn.Open();
                dsCC.Clear();

                MyAdapter0.SelectCommand = new OleDbCommand(request, Conn);
                MyAdapter0.Fill(dsCC, "tb_ccoutNomenc");
                mesNomCC = dsCC.Tables["tb_ccoutNomenc"];

                Conn.Close();

                foreach (DataRow item in mesNomCC.AsEnumerable())
                {
                    Code1 = "[" + item["Code0"] + "]";
                    Code2 = "[" + item["Code1"] + "]";
                    Code3 = "[" + item["Code2"] + "]";
                    Code4 = "[" + item["Code3"] + "]";
                    Code5 = "[" + item["Code4"] + "]";
                    Code6 = "[" + item["Code5"] + "]";
                    Code7 = "[" + item["Code6"] + "]";
                    Code8 = "[" + item["Code7"] + "]";
                    Code9 = "[" + item["Code8"] + "]";
                    Code10 = "[" + item["Code9"] + "]";
                    Projet = "[" + item["Projet"] + "]";
                    Pourcentage = "[" + item["Pourcentage"] + "]";
                }

                if (string.IsNullOrEmpty(Code1) || Code1.ToLower() == "code1")
                {
                    if (varsGlobe._TcodeLicence.Contains("VISION"))
                    {
                        // These VISION captions have no brackets, so the aliases are plain T0..T9
                        // and Pourcentage keeps its default.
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
                        Projet = "[Projet Département]";
                    }
                    else if (varsGlobe._TcodeLicence.Contains("SCI"))
                    {
                        Code1 = "[Cost center]";
                        Code2 = "[Project]";
                        Code3 = "[SOF]";
                        Code4 = "[DEA]";
                        Code5 = "[Analysis]";
                        Code6 = "[Local COA]";
                        Code7 = "[Country]";
                        Code8 = "Code8";
                        Code9 = "Code9";
                        Code10 = "Code10";
                        Projet = "[Financement]";
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception text is not shown; captions keep whatever values they had reached.
                Conn.Close();
                MessageBox.Show("Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// Builds the period filter, probes t_Rapart_ccout for stored rows, picks the stored or the
        /// computed select, then fills the grid and the deduction table. Called by the constructor
        /// and again after a successful insert.
        /// </summary>
        public void ChargerTrait(string _type, string _laperiode)
        {
            try
            {
                // The SAM export button is only visible under an SCI licence.
                btExportSAM.Visibility = (varsGlobe._TcodeLicence.Contains("SCI"))? Visibility.Visible : Visibility.Hidden;
                // Terminal grant is the total cost over twelve, e.g. 900 000 + 150 000 + 30 000 =
                // 1 080 000, giving 90 000.
                _sci = (varsGlobe._TcodeLicence.Contains("SCI")) ? "round((SalaireBrut + Cotisation_Patronale + Anpe_Patronale)/12, 0) as [Terminal grant], " : "";

                
                // Every load starts in encode mode; the probe below may switch to insert mode.
                isEncodable = true;
                btModifier.Visibility = Visibility.Visible;
                btEnregistrer.IsEnabled = false;

                // Default filters match the period code exactly, with quotes doubled for the SQL
                // literal.
                string _laPrd = "where Periode ='" + (_laperiode ?? "").Replace("'", "''") + "'";
                string _laPrd2 = "where tr.CodePeriode ='" + (_laperiode ?? "").Replace("'", "''") + "'";

                // Other types turn the text into month and year: "year/07" becomes "year-07", the
                // year is its first four characters and the month the two after the last dash, 7.
                // Empty text uses today's year and month, zero-padded.
                if (!_type.Contains("riod"))
                {
                    var _moi = DateTime.Today.Year.ToString(); var _mois = DateTime.Today.Month.ToString();
                    _mois = (_mois.Length == 1) ? "0" + _mois : _mois;

                    if (!string.IsNullOrEmpty(_laperiode))
                    {
                        _laperiode = _laperiode.Replace("/", "-");
                        _moi = (_laperiode.Length > 3) ? _laperiode.Substring(0, 4) : _moi;
                        // Without a dash the whole text is taken as the month, while the year
                        // still comes from its first four characters when it is longer than three.
                        _mois = (_laperiode.Contains("-")) ? _laperiode.Substring(_laperiode.LastIndexOf("-") + 1, 2) : _laperiode;
                    }

                    // Non-numeric parts throw here; the catch below reports it and the grid is not
                    // rebound.
                    int _numMois = int.Parse(_mois, CultureInfo.InvariantCulture);
                    int _numAnnee = int.Parse(_moi, CultureInfo.InvariantCulture);

                    _laPrd = "where Month(LaDate) =" + _numMois.ToString(CultureInfo.InvariantCulture) + " and Year(LaDate) =" + _numAnnee.ToString(CultureInfo.InvariantCulture) + "";
                    _laPrd2 = "where Month(tr.DebutP) =" + _numMois.ToString(CultureInfo.InvariantCulture) + " and Year(tr.DebutP) =" + _numAnnee.ToString(CultureInfo.InvariantCulture) + "";

                    _laperiode = _moi + "-" + _mois;
                }
                // Kept so the insert path can reload with the same arguments.
                _period = _laperiode; _typ = _type;

                // Both filters also restrict rows to employees matching the varsGlobe._CovEmp
                // condition.
                string _covEmp = "NumIdent in (select NumIdent from tb_Emp where " + varsGlobe._CovEmp + ")";
                string _covEmp2 = "tr.CodeEmp in (select NumIdent from tb_Emp where " + varsGlobe._CovEmp + ")";

                // "where " is six characters long, so Insert(6, "(") wraps the period test, e.g.
                // "where (Periode ='x') and NumIdent in (...)".
                _laPrd = _laPrd.Insert(6, "(") + ")";
                _laPrd = _laPrd + " and " + _covEmp;

                _laPrd2 = _laPrd2.Insert(6, "(") + ")";
                _laPrd2 = _laPrd2 + " and " + _covEmp2;

                // Column positions matter: the insert reads items 8, 9, 13 and 14 by index, which
                // here are the lesRet[5], lesRet[6], lesRet[8] and lesRet[7] columns; the computed
                // select below keeps the same order. Coût total and Indemnités are derived from
                // stored columns, not stored themselves.
                string _select = "select Matricule, Nom_Prenom as Employé, Format(LaDate,'dd/mm/yyyy') as [La date], Periode as Période, Projet_Depart as " + Projet
                    + ", Pourcentage as " + Pourcentage + ", Description as Fonction, (SalaireBrut + Cotisation_Patronale + Anpe_Patronale) as [Coût total], "
                    + "(Cotisation_Patronale) as [" + lesRet[5] + "], Anpe_Patronale as [" + lesRet[6] + "], "
                    + "Cout_total as [Salaire base contractuel], (SalaireBrut - Cout_total) as [Indemnités et avantages], SalaireBrut as [Salaire brut], "
                    + "Impot as [" + lesRet[8] + "], "
                    + "Cotisation as [" + lesRet[7] + "], RetenuEmployeur as [Retenue employeur], SalaireNet as [Salaire net], " + _sci + "T0 as " + Code1 + ", T1 as " + Code2 + ", T2 as " + Code3
                    + ", T3 as " + Code4 + ", T4 as " + Code5 + ", T5 as " + Code6 + ", T6 as " + Code7 + ", T7 as " + Code8 + ", T8 as " + Code9 + ", T9 as " + Code10 + ", Encoder as Encodé"
                    + ", NumIdent as Code from t_Rapart_ccout " + _laPrd + " order by Matricule, Projet_Depart, Pourcentage desc";

                Conn.ConnectionString = StrConn;
                Conn.Open();
                dsTrait.Clear();

                // Probe only: its row count tells whether the split for this period is already
                // stored.
                MyAdapter.SelectCommand = new OleDbCommand("select * from t_Rapart_ccout " + _laPrd, Conn);
                MyAdapter.Fill(dsTrait, "tb_TraitTest");

                // Nothing stored and _ccAfter set: one row per cost-centre line of each employee,
                // every amount scaled by that line's percentage; save is enabled at once and the
                // encode button hidden. This select has no Encodé column.
                if (varsGlobe._ccAfter && dsTrait.Tables["tb_TraitTest"].Rows.Count < 1)
                {
                    isEncodable = false;
                    btModifier.Visibility = Visibility.Hidden;
                    btEnregistrer.IsEnabled = true;

                    // Rounds the monthly twelfth before applying the share, e.g. 1 200 000/12 =
                    // 100 000, then times 25/100 gives 25 000.
                    _sciAfter = (varsGlobe._TcodeLicence.Contains("SCI")) ? "round(round((tr.CoutTotalP)/12, 0)" + _prctAfrer + ",0) as [Terminal grant], " : "";

                    _select = "select tr.NumMatricule AS Matricule, tr.NomEmp AS Employé, Format(tr.FinP,'dd/mm/yyyy') as [La date], tr.CodePeriode as Période, "
                    + "cc.Projet_Depart as " + Projet + ", cc.Pourcentage as " + Pourcentage + ", tr.LaFonction as Fonction, round(tr.CoutTotalP" + _prctAfrer + ",0) as [Coût total], round((tr.CRetenuPatP+tr.CRetenuPatP2)" + _prctAfrer + ",0) as [" + lesRet[5] + "], round(tr.CRetenuPatP3" + _prctAfrer + ",0) as [" + lesRet[6] + "], "
                    + "round((tr.SBaseP + tr.PRevenuP)" + _prctAfrer + ",0) as [Salaire base contractuel], round((tr.SalaireBrutP - (tr.SBaseP + tr.PRevenuP))" + _prctAfrer + ",0) as [Indemnités et avantages], round(tr.SalaireBrutP" + _prctAfrer + ",0) as [Salaire brut], "
                    + "round(tr.ImpotEmpP" + _prctAfrer + ",0) as [" + lesRet[8] + "], round(tr.ChargeEmpP" + _prctAfrer + ",0) as [" + lesRet[7] + "], round(tr.HeureSupP" + _prctAfrer + ",0) as [Retenue employeur], "
                    + "round(tr.NetPaieP" + _prctAfrer + ",0) as [Salaire net], " + _sciAfter + "cc.T0 as " + Code1 + ", cc.T1 as " + Code2 + ", cc.T2 as " + Code3
                    + ", cc.T3 as " + Code4 + ", cc.T4 as " + Code5 + ", cc.T5 as " + Code6 + ", cc.T6 as " + Code7 + ", cc.T7 as " + Code8 + ", cc.T8 as " + Code9 + ", cc.T9 as " + Code10 + ", tr.CodeEmp as Code from tb_Traitment tr inner join t_ccout cc on tr.CodeEmp = cc.NumIdent "
                    + _laPrd2 + " order by tr.NumMatricule, cc.Projet_Depart, cc.Pourcentage desc";
                }

                // Same adapter, now with the chosen select; tb_Trait becomes the grid.
                MyAdapter.SelectCommand = new OleDbCommand(_select, Conn);
                MyAdapter.Fill(dsTrait, "tb_Trait");
                mesTrait = dsTrait.Tables["tb_Trait"];


                // Joins each employee's payroll row with tb_autreRetenuTrait on employee and
                // period, so an employee missing there has no deduction row.
                string _SelRetenue = "select tr.CodeEmp as Code, tr.ARetenuP AS " + Ret_Avance + ", tr.Autre1RetenuP AS " + Autre_Ret1 + ", tr.Autre2RetenuP AS " + Autre_Ret2
                    + ", tr.AutreRetenu3 AS " + Autre_Ret3 + ", tr.RetNature AS [Retenue Avtg Nature], tr.RetAbsence AS Absence, " + _autrReten
                    + " tr.AssurRetenuP AS " + Assurance + " from tb_Traitment tr inner join tb_autreRetenuTrait ar on (tr.CodeEmp = ar.CodeEmp and tr.CodePeriode = ar.CodePeriode) " + _laPrd2 + " order by tr.NumMatricule desc";

                MyAdapter.SelectCommand = new OleDbCommand(_SelRetenue, Conn);
                MyAdapter.Fill(dsTrait, "tb_Retenue");
                mesReten = dsTrait.Tables["tb_Retenue"];

                Conn.Close();

                dGPaie.ItemsSource = mesTrait.AsDataView();
                
            }
            catch (Exception exc)
            {
                // The exception text precedes the connection message; tables filled before the
                // failure stay in dsTrait.
                Conn.Close();
                MessageBox.Show(exc.Message + "Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Under a CRS licence exports directly with the deduction table; otherwise lists the grid
        /// columns in order, so a list position equals a column index, and shows the selection
        /// panel.
        /// </summary>
        private void btCompta_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (varsGlobe._TcodeLicence.Contains("CRS"))
                {
                    _Export.Exporter_CRS(mesTrait, mesReten,_period);
                }
                else
                {
                    int n = mesTrait.Columns.Count;
                    lstb_choix.Items.Clear();
                    for (int i = 0; i < n; i++)
                    {
                        lstb_choix.Items.Add(mesTrait.Columns[i].ColumnName);
                    }

                    _blocListExport.Visibility = Visibility.Visible;
                }
       
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Salaire+ : Choix colonne export",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Encode mode writes Encodé flags to stored rows; insert mode stores the computed split.
        /// Each mode asks for confirmation and runs inside one transaction.
        /// </summary>
        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEncodable)
                {
                    // With no modified row the click does nothing and shows no message.
                    if (dsTrait.HasChanges(DataRowState.Modified))
                    {
                        string message = "Voulez vous valider l'encodage ?";
                        MessageBoxResult result = MessageBox.Show(message, "Salaire+ : Encodage",
                            MessageBoxButton.YesNo, MessageBoxImage.Question);

                        if (result == MessageBoxResult.Yes)
                        {

                            Conn.ConnectionString = StrConn;
                            Conn.Open();
                            // All updates of this save commit together or not at all.
                            OleDbTransaction trans = Conn.BeginTransaction();
                            try
                            {
                                string req = "", CodeEmp = "", _lesoldCode = "";

                                // Rows arrive ordered by Matricule, so an employee's lines are
                                // consecutive. The update runs once per employee and period, when
                                // either changes. Only the Encodé value of the first such line is
                                // written, and it applies to all that employee's rows of that
                                // period in t_Rapart_ccout.
                                foreach (DataRow item in mesTrait.AsEnumerable())
                                {

                                    CodeEmp = "'" + item["Code"].ToString() + "'" + item["Période"];

                                    if (CodeEmp != _lesoldCode)
                                    {
                                        _lesoldCode = (string.IsNullOrEmpty(item["Encodé"].ToString())) ? "1" : item["Encodé"].ToString();
                                        // The column's text is parsed as a boolean and written
                                        // into the SQL as 1 or 0.
                                        _lesoldCode = bool.Parse(_lesoldCode) ? "1" : "0";

                                        // OleDb binds ? placeholders by position, not by name, so
                                        // the parameters must be added in this order.
                                        req = "update t_Rapart_ccout set Encoder= " + _lesoldCode + " where NumIdent = ? and Periode = ?";
                                        OleDbCommand cmd = new OleDbCommand(req, Conn, trans);
                                        cmd.Parameters.AddWithValue("@NumIdent", item["Code"].ToString());
                                        cmd.Parameters.AddWithValue("@Periode", item["Période"].ToString());
                                        cmd.ExecuteNonQuery();
                                        
                                    }
                                    // The same variable first carries the flag, then the key, so
                                    // the next row's comparison sees the previous key.
                                    _lesoldCode = CodeEmp;
                                }

                                trans.Commit();
                                Conn.Close();

                                string message2 = "Données encodées avec succès !!!";
                                MessageBox.Show(message2, "Salaire+ : Encodage",
                                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                // Disabled until the encode button marks rows again.
                                btEnregistrer.IsEnabled = false;
                            }
                            catch (Exception exc)
                            {
                                // Undoes every update made by this save.
                                trans.Rollback(); Conn.Close();
                                MessageBox.Show(exc.Message, "GRH-Salaire+ : Encodage",
                                    MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }
                else
                {
                    // Insert mode: each grid row becomes one t_Rapart_ccout row, all in one
                    // transaction.
                    string message = "Voulez vous valider la répartition du salaire selon le centre de coût ?";
                    MessageBoxResult result = MessageBox.Show(message, "Salaire+ : centre de coût",
                        MessageBoxButton.YesNo, MessageBoxImage.Question);

                    if (result == MessageBoxResult.Yes)
                    {
                        Conn.ConnectionString = StrConn;
                        Conn.Open();
                        OleDbTransaction trans = Conn.BeginTransaction();

                        string req= "", CodeEmp = "", _laPeriode = "", _projet = "", _prcAloc = "", _laFonc = "", _nameEmp ="",
                        _C1 = "", _C2 = "", _C3 = "", _C4 = "",_C5 = "", _C6 = "", _C7 = "", _C8 = "",_C9 = "", _C10 = "",_dtP="";
                        
                        // Amount defaults; each is overwritten for every row before it is used.
                        string _Base = "0", _Impot = "0", _Cotiz = "0", _SBrut = "0", _Tm = "0", _Cn = "0", _Rm = "0", _Re = "0", _Nt = "0";

                        try
                        {
                            foreach (DataRow item in mesTrait.AsEnumerable())
                            {

                                // Text values are wrapped in quotes with embedded quotes doubled
                                // to form SQL literals.
                                CodeEmp = "'" + item["Code"].ToString().Replace("'", "''") + "'"; _laPeriode = "'" + item["Période"].ToString().Replace("'", "''") + "'";
                                _Tm = "'" + item["Matricule"].ToString().Replace("'", "''") + "'"; _dtP = "'" + item["La date"].ToString().Replace("'", "''") + "'";

                                
                                // Brackets are stripped to get the grid column name, e.g.
                                // "[Financement]" gives "Financement"; unbracketed captions such
                                // as T0 pass unchanged.
                                _projet = "'" + item[Projet.Replace("[","").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _prcAloc = NombreSql(item[Pourcentage.Replace("[", "").Replace("]", "")]);

                                _laFonc = "'" + item["Fonction"].ToString().Replace("'","''") + "'";
                                _nameEmp = "'" + item["Employé"].ToString().Replace("'", "''") + "'";

                                _C1 = "'" + item[Code1.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _C2 = "'" + item[Code2.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _C3 = "'" + item[Code3.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _C4 = "'" + item[Code4.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _C5 = "'" + item[Code5.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _C6 = "'" + item[Code6.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _C7 = "'" + item[Code7.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _C8 = "'" + item[Code8.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _C9 = "'" + item[Code9.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";
                                _C10 = "'" + item[Code10.Replace("[", "").Replace("]", "")].ToString().Replace("'", "''") + "'";

                                // Salaire base contractuel goes to Cout_total, which the stored
                                // select shows under that same caption.
                                _Base = NombreSql(item["Salaire base contractuel"]);
                                // By position, items 8 and 9 go to Cotisation_Patronale and
                                // Anpe_Patronale, items 13 and 14 to Impot and Cotisation,
                                // matching the value order in the insert below.
                                _Impot = NombreSql(item[8]);
                                _Cotiz = NombreSql(item[9]);
                                _SBrut = NombreSql(item["Salaire brut"]);
                                _Rm = NombreSql(item[13]);
                                _Cn = NombreSql(item[14]);
                                _Re = NombreSql(item["Retenue employeur"]);

                                _Nt = NombreSql(item["Salaire net"]);


                                req = "insert into t_Rapart_ccout (NumIdent,Matricule,Nom_Prenom,LaDate,Periode,Description,Projet_Depart,Pourcentage,Cout_total,"
                                + "Cotisation_Patronale,Anpe_Patronale,SalaireBrut,Impot,Cotisation,RetenuEmployeur,SalaireNet,T0,T1,T2,T3,T4,T5,T6,T7,T8,T9"
                                + ") values ("
                                + "" + CodeEmp + ", " + _Tm + ", " + _nameEmp + ", " + _dtP + ", " + _laPeriode + ", " + _laFonc + ", "
                                + "" + _projet + ", " + _prcAloc + ", " + _Base + ", " + _Impot + ", " + _Cotiz + ", " + _SBrut + ", " + _Rm + ", " + _Cn + ", " + _Re + ", " + _Nt + ", "
                                + "" + _C1 + ", " + _C2 + ", " + _C3 + ", " + _C4 + ", " + _C5 + ", " + _C6 + ", " + _C7 + ", " + _C8 + ", " + _C9 + ", " + _C10 + ")";

                                // Every row uses the same transaction, so a failure on any row
                                // rolls back all rows already inserted.
                                OleDbCommand cmd = new OleDbCommand(req, Conn, trans);
                                cmd.ExecuteNonQuery();

                            }

                            trans.Commit();
                            Conn.Close();


                            MessageBox.Show("Répartition du salaire selon le centre de coût validé avec succès !!!", "GRH-Salaire+ : centre de coût",
                                MessageBoxButton.OK, MessageBoxImage.Asterisk);

                            // Rows now exist for the period, so the reload shows them in encode
                            // mode.
                            ChargerTrait(_typ, _period);

                        }
                        catch (Exception exc)
                        {
                            trans.Rollback(); Conn.Close();
                            MessageBox.Show(exc.Message, "GRH-Salaire+ : centre de coût",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Catches failures outside the inner handlers, such as a failure while opening the
                // connection.
                MessageBox.Show(exc.Message + "Erreur lors de l'encodage des données, vérifier la région ou langue de votre PC", "Salaire+ : Encodage",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Turns a cell value into an invariant SQL number: commas become dots, so "12,5" gives
        /// "12.5", and exponents are accepted, "1E3" giving "1000". A DBNull cell yields empty text
        /// and throws, which the caller's handler catches.
        /// </summary>
        private static string NombreSql(object valeur)
        {
            decimal nombre = decimal.Parse(valeur.ToString().Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture);
            return nombre.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets Encodé on every grid row, which marks them modified so the save's HasChanges check
        /// passes, then enables save. Exceptions are ignored.
        /// </summary>
        private void btModifier_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (DataRowView item in dGPaie.ItemsSource as DataView)
                {
                    item["Encodé"] = true;
                }

                btEnregistrer.IsEnabled = true;
            }
            catch (Exception exc)
            {
               
            }
        }

        /// <summary>
        /// With "all" unchecked, passes the indices of the selected column names; with it checked,
        /// passes the whole table. ckbEntete sets the header flag of the export.
        /// </summary>
        private void btValiderExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (bool.Parse(ckbTous.IsChecked.ToString()) == false)
                {
                    int nomb = lstb_choix.SelectedItems.Count;
                    if (nomb > 0)
                    {
                        _codColonne = new string[nomb];
                        int i = 0, j = 0;
                        // Walks the list in order and matches each item against the selection by
                        // object, so the indices come out ascending, e.g. selecting Employé and
                        // Salaire net gives "1" and "16".
                        foreach (var item in lstb_choix.Items)
                        {
                            foreach (var item2 in lstb_choix.SelectedItems)
                            {
                                if (item == item2)
                                {
                                    _codColonne[j] = i.ToString();
                                    j++; break;
                                }
                            }
                            i++;
                        }

                        _Export.Exporter_Exl(mesTrait, false, bool.Parse(ckbEntete.IsChecked.ToString()), _codColonne);

                    }
                    else
                    {
                        // Nothing is exported when no column is selected.
                        MessageBox.Show("Vous devriez selectionner au moins une colonne ou cocher sur toutes !!! ", "GRH-Salaire+ : Exportation données",
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                else
                {
                    _Export.Exporter_Exl(mesTrait, false, bool.Parse(ckbEntete.IsChecked.ToString()));
                }

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        private void btQuitF_Click(object sender, RoutedEventArgs e)
        {
            // Hides the column panel without exporting.
            _blocListExport.Visibility = Visibility.Collapsed;
        }

        private void ckb_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checking the box selects every listed column.
                lstb_choix.SelectAll();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        private void btExportSAM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the period stored by the last load.
                _Export.Exporter_SCI(mesTrait, _period);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }
    }
}
