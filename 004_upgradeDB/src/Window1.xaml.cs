/*
 * Upgrades an Access (ACE OLEDB) database file in place when the window is constructed. It runs a
 * long, fixed sequence of table changes and data moves over one shared connection, then reports
 * the outcome in the lbInfo text block. Most blocks sit in their own try/catch that discards
 * errors, so the first statement that fails in a block (typically because its table or column
 * already exists) skips the rest of that block while later blocks still run; this is what keeps
 * the data moves from repeating on a file that is already upgraded. Table snapshots are read into
 * one shared DataSet through one adapter, and their rows drive the parameterised inserts and
 * updates that follow, while TableSansDonnees decides whether a table may be dropped and rebuilt.
 * Only the last block can show the green success message; failures that escape the inner catches
 * show a red message chosen from the exception text.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.OleDb;
using System.Data;
using System.Security.Cryptography;

namespace upgradeDB
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        #region Declaration

        /// <summary>
        /// Single connection shared by every statement and by TableSansDonnees; AlterAdd opens it
        /// once and closes it either on success or in one of its two catches.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        /// <summary>
        /// Reused adapter: each read replaces SelectCommand before Fill, so only the most recent
        /// query is attached.
        /// </summary>
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        /// <summary>
        /// Shared DataSet that receives each snapshot under the name passed to Fill; Clear()
        /// empties the rows of all its tables before most refills, so a loop does not see rows left
        /// over from an earlier read.
        /// </summary>
        DataSet dsInit = new DataSet();
        /// <summary>
        /// Current working snapshot, reassigned after each new read, so a loop over it sees the
        /// last table filled before that loop.
        /// </summary>
        DataTable maTable = new DataTable();
        /// <summary>
        /// Snapshot of tb_Traitment used to seed the two per-period tables in the 28.01.2019 block.
        /// </summary>
        DataTable maTable2 = new DataTable();
        DataTable mesSerie = new DataTable();

        /// <summary>
        /// Scratch buffers for password hashing: the password text as bytes and its MD5 digest.
        /// </summary>
        byte[] originalBytes, encodedBytes;
        MD5 md5;

        /// <summary>
        /// Opens the file bdfbz in the application's base directory through the ACE OLEDB provider,
        /// with a database password.
        /// </summary>
        string StrConn = "Provider=Microsoft.ACE.OLEDB.12.0;Data source=" + AppDomain.CurrentDomain.BaseDirectory + @"\bdfbz; Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
        /// <summary>
        /// Shown in green when the whole sequence finishes.
        /// </summary>
        string msgOk = "Votre mise à jour a été effectuée avec succès !!!";
        /// <summary>
        /// Prefix for the red message when an error is neither the wrong-directory case nor the
        /// already-exists case; the exception text is appended to it.
        /// </summary>
        string msgErreur1 = ("Impossible d’effectuer la mise jour de votre copie.\n");
        
        #endregion

        public Window1()
        {
            InitializeComponent();

            // InitializeComponent must run first because AlterAdd writes to lbInfo, which it
            // creates; the whole upgrade runs synchronously during construction.
            AlterAdd();
        }
        
        /// <summary>
        /// Runs every upgrade block in order over Conn. On a second run most blocks stop at their
        /// first statement, because it fails once its change is present. The blocks guarded by
        /// TableSansDonnees, or by the tb_Param null check, instead rebuild their tables or columns
        /// while those hold no data.
        /// </summary>
        private void AlterAdd()
        {
            try
            {
                // First block: four new tables, two access flags on tb_Employe, then the primary
                // keys. Each key is added by a separate ALTER once its table exists, so the keys
                // come last.
                string qry1 = "create table tb_ConfFMedoc (AnneeSuivi varchar(25), BudgetAnnee double, ProvisionIndAnneeP real, ProvisionIndAnneeM real, isBenefReel bit not null default 0); ";
                string qry2 = "create table tb_NatureRembours (NomAbrege varchar(100), NomComplet varchar(255), LePourcentage real, PlafondPresta real, PlafondAnnuel real, Observations varchar(255)); ";
                string qry3 = "create table tb_Prestataire (CodePresta varchar(25), NomAbregePresta varchar(100), NomCompletPresta varchar(255), LocalisationPresta varchar(50), AdressePresta varchar(255), ContactPresta varchar(255)); ";
                string qry4 = "create table tb_SuiviFraisMedoc (NumIdent varchar(25), NumMatricule varchar(25), NomEmp varchar(150), AnneeSuivi varchar(25), GradeEmp varchar(100), ProvisionInd real, BudgetAnnInd real, NumOrdre varchar(3), LaReference varchar(50), DateRembours Datetime, NatureRembours varchar(255), MontantFacture real, LeTaux real, MontantRembours real, Beneficiaire varchar(150), LienEmploye varchar(50), Prestataire varchar(255), isValide yesno, Observations Memo, DateCreation Datetime, NumControle AUTOINCREMENT); ";
                // Adds columns to tb_Employe, which must already exist; if it does not, the
                // primary keys below are never added.
                string qry5 = "alter table tb_Employe add AcesFraisEcri yesno, AcesFraisLect yesno; ";
                string qry6 = "alter table tb_ConfFMedoc add constraint PrimaryKey1 primary key(AnneeSuivi); ";
                string qry7 = "alter table tb_NatureRembours add constraint PrimaryKey2 primary key(NomAbrege); ";
                string qry8 = "alter table tb_Prestataire add constraint PrimaryKey3 primary key(CodePresta); ";
                // Composite key: a tracking row is unique per NumIdent, AnneeSuivi and
                // LaReference.
                string qry9 = "alter table tb_SuiviFraisMedoc add constraint PrimaryKey4 primary key(NumIdent, AnneeSuivi, LaReference); ";
                #region Add fraismedoc table
                // A failure to open the connection, such as a missing file, skips every block and
                // lands in the outer catch.
                Conn.ConnectionString = StrConn;
                Conn.Open();
                OleDbCommand cmd;
                // Runs in order; the first failure, usually because tb_ConfFMedoc already exists,
                // skips the remaining statements and the error is discarded.
                try
                {
                    cmd = new OleDbCommand(qry1, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry2, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry3, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry4, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry5, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry6, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry7, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry8, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry9, Conn);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {

                }
                #endregion

                #region Version 27.01.2019
                // qry20 is only assigned later, in the 28.01.2019 block.
                string qry16, qry17, qry18, qry19, qry20;
                try
                {
                    // Adds columns to four tables; if this first ALTER fails because the columns
                    // exist, the other three are skipped too.
                    qry16 = "alter table tb_Config_GRH add NomIndem3 varchar(120), isImpIdem3 yesno, isCtzIdem3 yesno, NomIndem4 varchar(120), isImpIdem4 yesno, isCtzIdem4 yesno, NomAutreAvan3 varchar(120), isImpAvan3 yesno, isCtzAvan3 yesno, NomAutreRetenu3 varchar(120), isCotiz1Deduc yesno, isCotiz2Deduc yesno, isCotiz3Deduc yesno, NomCotiz4 varchar(120), TauxCotizSal4 real, TauxCotizPat4 real, MonantCotizMax4 real, isCotiz4Deduc yesno";

                    qry17 = "alter table tb_Nomenclature add AffIndem3 varchar(120), AffIndem4 varchar(120), AffAutreAvan3 varchar(120), AffAutreRetenu3 varchar(120), AffAutreRetenu4 varchar(120), AffCRetenuEmpP4 varchar(120), AffCTauxEmpP4 varchar(120), AffCRetenuPatP4 varchar(120), AffCTauxPatP4 varchar(120)";

                    qry18 = "alter table tb_Emp add AutreInd4 real, AutreInd5 real, isCotiz4Soumi yesno, DefautCotiz4 real, DefautCotizP4 real";
                    
                    qry19 = "alter table tb_Traitment add AutreInd4 real, AutreInd5 real, AutreAvan3 real, AutreRetenu3 real, CotizSal4 real, TauxCotizSal4 real, CotizPat4 real, TauxCotizPat4 real";
                    
                    cmd = new OleDbCommand(qry16, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry17, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry18, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry19, Conn);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {

                }
                #endregion
                
                #region Version 28.01.2019
                string qry20x;
                string sqry20x, sqry20b, sqry20c, sqry22, sqry23, sqry24, sqry25, sqry26, sqry27, sqry28, sqry29, sqry30, sqry31, sqry32, sqry33, sqry34, sqry35;
                string identify, segNum;
                int counter;
                int k;
                try
                {
                    // This ALTER guards the whole block: on a file that already has these columns
                    // it throws, so the grade move, child migration and table seeding below are
                    // not repeated.
                    qry20x = "alter table tb_Emp add NationEmp varchar(100), ServiceEmp varchar(100), NatServiceEmp varchar(100), LocalEmp varchar(100), EchelonEmp varchar(100), PositionEmp varchar(100), DatePositionEmp Datetime, DateAvancementEmp Datetime, DateReclassementEmp Datetime, FormationEmp varchar(255), EcoleFormationEmp varchar(255), DiplomeFormationEmp varchar(255), RangEmp varchar(100), MedailleEmp varchar(10), JoursCongesEmp varchar(10), DateCongeEmp Datetime, CmptBank1Emp varchar(150), CmptBank2Emp varchar(150), CmptBank3Emp varchar(150), AffiliationEmp varchar(100), SyndicatEmp varchar(255), IndiceSB varchar(10), PrenomConjoint2Emp varchar(150), DateMariage2 Datetime, ActeMariage2 varchar(255), ConjointSalarie2 yesno, PrenomConjoint3Emp varchar(150), DateMariage3 Datetime, ActeMariage3 varchar(255), ConjointSalarie3 yesno, PrenomConjoint4Emp varchar(150), DateMariage4 Datetime, ActeMariage4 varchar(255), ConjointSalarie4 yesno;";
                    cmd = new OleDbCommand(qry20x, Conn);
                    cmd.ExecuteNonQuery();

                    // Snapshot taken after the new columns exist but before the child columns are
                    // dropped, so it still holds PrenomEnf1 to AdopteEnf10 when the migration loop
                    // reads them.
                    sqry20x = "select * from tb_Emp";
                    dsInit.Clear();
                    MyAdapter.SelectCommand = new OleDbCommand(sqry20x, Conn);
                    MyAdapter.Fill(dsInit, "tb_Emp");
                    maTable = dsInit.Tables["tb_Emp"];
                    // Kept in maTable2 because maTable is reused later in the block.
                    sqry20c = "select * from tb_Traitment";
                    MyAdapter.SelectCommand = new OleDbCommand(sqry20c, Conn);
                    MyAdapter.Fill(dsInit, "tb_Trait");
                    maTable2 = dsInit.Tables["tb_Trait"];

                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {
                        // Copies each employee's GradeEmp value into the new LocalEmp column and
                        // empties GradeEmp, matching the row by NumIdent.
                        sqry20x = @"update tb_Emp set LocalEmp = GradeEmp, GradeEmp = '' where NumIdent = ?";

                        cmd = new OleDbCommand(sqry20x, Conn);
                        // OLEDB binds ? markers by position; the parameter name serves only as a
                        // label.
                        cmd.Parameters.AddWithValue("@NumIdent", ligne["NumIdent"].ToString());
                        cmd.ExecuteNonQuery();
                    }
                    // Child records move from ten column groups on tb_Emp into this table, keyed
                    // by employee and a generated child code.
                    sqry20c = "create table tb_Enfant (NumIdent varchar(25) not null, CodeEnf varchar(25) not null, NumOrdre varchar(25), PrenomEnf varchar(50), DateNaissEnf Datetime, CelibataireEnf yesno, EtudiantEnf yesno, InfirmeEnf yesno, AdopteEnf yesno);";
                    sqry22 = "alter table tb_Enfant add constraint PrimaryKeyEnf primary key(NumIdent, CodeEnf);";

                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry22, Conn);
                    cmd.ExecuteNonQuery();

                    sqry23 = "";
                    sqry24 = "";
                    sqry25 = "";
                    sqry26 = "";
                    sqry27 = "";
                    sqry28 = "";
                    sqry29 = "";
                    sqry30 = "";
                    sqry31 = "";
                    sqry32 = "";
                    sqry33 = "";
                    
                    // For each employee, slot k reads the six columns ending in k. A slot is
                    // copied only when its birth date is present, because DBNull converts to an
                    // empty string.
                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {
                        sqry24 = ligne["NumIdent"].ToString();
                        sqry26 = "''";
                        for (k = 1; k <= 10; k++)
                        {
                            // Child code: the slot number followed by the current tick count,
                            // quoted as a literal. For slot 3 and tick count T it is '3T'. The
                            // leading slot number keeps an employee's slots apart even if two
                            // clock reads return the same count.
                            sqry25 = "'" + k + DateTime.Now.Ticks.ToString() + "'";
                            // Column names are built from the slot number (PrenomEnf1 to
                            // PrenomEnf10). Each must exist in the snapshot or the lookup throws
                            // and the rest of the block is skipped.
                            sqry27 = ligne["PrenomEnf" + k].ToString();
                            sqry28 = ligne["DateNaissEnf" + k].ToString();
                            sqry29 = ligne["CelibataireEnf" + k].ToString();
                            sqry30 = ligne["EtudiantEnf" + k].ToString();
                            sqry31 = ligne["InfirmeEnf" + k].ToString();
                            sqry32 = ligne["AdopteEnf" + k].ToString();
                            
                            if (!string.IsNullOrEmpty(sqry28))
                            {
                                // The four flags are spliced in as their ToString text (True or
                                // False for Boolean values) rather than bound. A null flag leaves
                                // an empty value, the insert fails and the block stops. The three
                                // ? markers bind in the order NumIdent, PrenomEnf, DateNaissEnf.
                                sqry23 = @"insert into tb_Enfant values(?," + sqry25 + "," + sqry26 + ",?,?," + sqry29 + "," + sqry30 + "," + sqry31 + "," + sqry32 + ")";

                                cmd = new OleDbCommand(sqry23, Conn);
                                cmd.Parameters.AddWithValue("@NumIdent", sqry24);
                                cmd.Parameters.AddWithValue("@PrenomEnf", sqry27);
                                // The raw column value is passed instead of its string, so the
                                // date keeps its type.
                                cmd.Parameters.AddWithValue("@DateNaissEnf", ligne["DateNaissEnf" + k]);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    // Drops the six child columns of each slot only after every child has been
                    // copied; the in-memory snapshot keeps them.
                    for (k = 1; k <= 10; k++)
                    {
                        sqry33 = "PrenomEnf" + k + ", DateNaissEnf" + k + ", CelibataireEnf" + k + ", EtudiantEnf" + k + ", InfirmeEnf" + k + ", AdopteEnf" + k;

                        sqry34 = "alter table tb_Emp drop " + sqry33;
                        
                        cmd = new OleDbCommand(sqry34, Conn);
                        cmd.ExecuteNonQuery();
                    }
                    
                    // More tb_Traitment columns, added only after the child migration succeeded.
                    sqry34 = "alter table tb_Traitment add CBaseP4 real, LeDepartement varchar(150), LeService varchar(150), LaPosition varchar(150), LaFonction varchar(150), Affiliation varchar(100), AbatPro real;";

                    cmd = new OleDbCommand(sqry34, Conn);
                    cmd.ExecuteNonQuery();

                    // Parameter tables and per-employee tables for extra allowances and
                    // deductions; each is created and then given its key.
                    sqry35 = "create table tb_autreIndemParam (NomVariable varchar(25) not null, NomAbrege varchar(25), NomComplet varchar(255), isVariable yesno, isImposable yesno, isCotisable yesno)";
                    qry20 = "alter table tb_autreIndemParam add constraint PrimaryKeyindP primary key(NomVariable);";

                    cmd = new OleDbCommand(sqry35, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(qry20, Conn);
                    cmd.ExecuteNonQuery();

                    sqry35 = "create table tb_autreRetenuParam (NomVariable varchar(25) not null, NomAbrege varchar(25), NomComplet varchar(255), isVariable yesno, isImposable yesno, isCotisable yesno)";
                    sqry22 = "alter table tb_autreRetenuParam add constraint PrimaryKeyretP primary key(NomVariable);";

                    cmd = new OleDbCommand(sqry35, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry22, Conn);
                    cmd.ExecuteNonQuery();

                    sqry35 = "create table tb_autreIndemEmp (NumIdent varchar(25) not null)";
                    sqry22 = "alter table tb_autreIndemEmp add constraint PrimaryKeyempP primary key(NumIdent);";

                    cmd = new OleDbCommand(sqry35, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry22, Conn);
                    cmd.ExecuteNonQuery();

                    // The per-period tables are keyed by employee code and period code; seeding
                    // waits until the second of them exists further down.
                    sqry35 = "create table tb_autreIndemTrait (CodeEmp varchar(25) not null, CodePeriode varchar(10) not null)";
                    sqry22 = "alter table tb_autreIndemTrait add constraint PrimaryKeytrtP primary key(CodeEmp, CodePeriode);";

                    cmd = new OleDbCommand(sqry35, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry22, Conn);
                    cmd.ExecuteNonQuery();

                    sqry35 = "create table tb_autreRetenuEmp (NumIdent varchar(25) not null)";
                    sqry22 = "alter table tb_autreRetenuEmp add constraint PrimaryKeyempRP primary key(NumIdent);";

                    cmd = new OleDbCommand(sqry35, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry22, Conn);
                    cmd.ExecuteNonQuery();

                    // Seeds one row per employee in both per-employee tables from the tb_Emp
                    // snapshot. A NumIdent repeated across rows breaks the key, and the rest of
                    // the block is skipped.
                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {
                        sqry24 = ligne["NumIdent"].ToString();

                        sqry27 = "insert into tb_autreIndemEmp(NumIdent) values (?)";
                        cmd = new OleDbCommand(sqry27, Conn);
                        cmd.Parameters.AddWithValue("@NumIdent", sqry24);
                        cmd.ExecuteNonQuery();

                        sqry27 = "insert into tb_autreRetenuEmp(NumIdent) values (?)";
                        cmd = new OleDbCommand(sqry27, Conn);
                        cmd.Parameters.AddWithValue("@NumIdent", sqry24);
                        cmd.ExecuteNonQuery();
                    }

                    sqry35 = "create table tb_autreRetenuTrait (CodeEmp varchar(25) not null, CodePeriode varchar(10) not null)";
                    sqry22 = "alter table tb_autreRetenuTrait add constraint PrimaryKeytrtRP primary key(CodeEmp, CodePeriode);";

                    cmd = new OleDbCommand(sqry35, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry22, Conn);
                    cmd.ExecuteNonQuery();

                    // One row per tb_Traitment row in both per-period tables, copying CodeEmp and
                    // CodePeriode.
                    foreach (DataRow ligne in maTable2.AsEnumerable())
                    {
                        sqry24 = ligne["CodeEmp"].ToString();
                        sqry25 = ligne["CodePeriode"].ToString();
                                                
                        sqry27 = @"insert into tb_autreIndemTrait(CodeEmp, CodePeriode) values (?, ?)";
                        cmd = new OleDbCommand(sqry27, Conn);
                        cmd.Parameters.AddWithValue("@CodeEmp", sqry24);
                        cmd.Parameters.AddWithValue("@CodePeriode", sqry25);
                        cmd.ExecuteNonQuery();
                        
                        sqry27 = @"insert into tb_autreRetenuTrait(CodeEmp, CodePeriode) values (?, ?)";
                        cmd = new OleDbCommand(sqry27, Conn);
                        cmd.Parameters.AddWithValue("@CodeEmp", sqry24);
                        cmd.Parameters.AddWithValue("@CodePeriode", sqry25);
                        cmd.ExecuteNonQuery();
                        
                    }

                    // Career and configuration columns; they come after the seeding, so a seeding
                    // failure leaves them unadded.
                    sqry22 = "alter table tb_CarriereEmp add LeService varchar(150), LaPosition varchar(150), leGrade varchar(150), lEchelon varchar(150);";

                    cmd = new OleDbCommand(sqry22, Conn);
                    cmd.ExecuteNonQuery();

                    sqry22 = "alter table tb_Config_GRH add isIndiceCtz1 yesno, isIndiceCtz2 yesno, isIndiceCtz3 yesno, isIndiceCtz4 yesno;";

                    cmd = new OleDbCommand(sqry22, Conn);
                    cmd.ExecuteNonQuery();

                    // Report definitions table, created last in this block.
                    sqry20b = "create table tb_Rapport (NomRapport varchar(100) not null, TitreRapport varchar(255), ChampsRapport varchar(255), Filtre1 varchar(50), Valeur1 varchar(100), Filtre2 varchar(50), Valeur2 varchar(100), Filtre3 varchar(50), Valeur3 varchar(100))";
                    sqry32 = "alter table tb_Rapport add constraint PrimaryKeytrtRP primary key(NomRapport);";

                    cmd = new OleDbCommand(sqry20b, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry32, Conn);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {

                }
                #endregion

                #region Version 29.08.2019
                try
                {
                    // Password migration: reads every tb_Employe row and replaces each short
                    // password with its MD5 digest written in hexadecimal.
                    sqry20c = "select * from tb_Employe";
                    dsInit.Clear();
                    MyAdapter.SelectCommand = new OleDbCommand(sqry20c, Conn);
                    MyAdapter.Fill(dsInit, "tb_Employe");
                    maTable = dsInit.Tables["tb_Employe"];
                    
                    sqry25 = "";
                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {
                        sqry25 = ligne["PassEmploye"].ToString();
                                                
                        // An MD5 digest written as hex is 32 characters, so values shorter than 25
                        // are taken as not yet hashed; this lets the block run again without
                        // hashing a hash. Example: "abc" (3 characters) is stored as 32 uppercase
                        // hex digits, which the next run skips.
                        if (sqry25.Length < 25)
                        {
                            //The MD5 Service Provider
                            md5 = new MD5CryptoServiceProvider();

                            // Encoding.Default depends on the runtime and, on .NET Framework, on
                            // the system code page; any code that checks these hashes must encode
                            // the text the same way.
                            originalBytes = System.Text.Encoding.Default.GetBytes(sqry25);
                            encodedBytes = md5.ComputeHash(originalBytes);

                            // BitConverter produces pairs joined by dashes; removing the dashes
                            // leaves 32 uppercase hex characters.
                            sqry25 = BitConverter.ToString(encodedBytes).Replace("-", "");

                            // Rows are matched by login, so the hash is written to every row that
                            // has that login.
                            sqry20c = "update tb_Employe set PassEmploye = ? where LoginEmploye = ?";

                            cmd = new OleDbCommand(sqry20c, Conn);
                            cmd.Parameters.AddWithValue("@PassEmploye", sqry25);
                            cmd.Parameters.AddWithValue("@LoginEmploye", ligne["LoginEmploye"].ToString());
                            cmd.ExecuteNonQuery();
                        }                        
                    }

                    // Builds tb_DateFinRetenue from the current columns of tb_autreRetenuEmp: the
                    // first column becomes the key, and each other column gets a matching end-date
                    // column.
                    sqry20c = "select * from tb_autreRetenuEmp";
                    dsInit.Clear();
                    MyAdapter.SelectCommand = new OleDbCommand(sqry20c, Conn);
                    MyAdapter.Fill(dsInit, "tb_AutRet");
                    maTable = dsInit.Tables["tb_AutRet"];

                    counter = 0;
                    sqry23 = "";
                    identify = "";
                    foreach (DataColumn column in maTable.Columns)
                    {
                        // Column order follows the table definition, so the first column becomes
                        // the not-null key, and its name is kept in identify.
                        if (counter == 0)
                        {
                            identify = column.ToString();
                            // identify holds the bare column name for the key constraint and for
                            // the inserts below.
                            sqry23 += column + " varchar(25) not null";
                        }
                        else
                        {
                            // Keeps only the last two characters of the source column name, so a
                            // column ending in 01 gives DateFinRet01. A name shorter than two
                            // characters throws, and two names with the same ending give duplicate
                            // columns, so the create fails.
                            sqry23 += "DateFinRet" + column.ToString().Substring(column.ToString().Length - 2, 2) + " varchar(25)";
                        }
                                                
                        // No separator after the last column. With columns NumIdent and X01 the
                        // list becomes NumIdent varchar(25) not null, DateFinRet01 varchar(25).
                        sqry23 += counter == maTable.Columns.Count - 1 ? "" : ", ";
                      
                        counter++;                        
                    }

                    sqry20c = "create table tb_DateFinRetenue (" + sqry23 + ")";
                    // The key is the first column alone.
                    sqry24 = "alter table tb_DateFinRetenue add constraint PrimaryKeyDateFin primary key(" + identify + ")";

                    // Dropped and rebuilt only when the table is missing or empty, so saved end
                    // dates survive later runs; the error from dropping a missing table is
                    // discarded.
                    if (TableSansDonnees("tb_DateFinRetenue"))
                    {
                    try
                    {
                        cmd = new OleDbCommand("drop table tb_DateFinRetenue ", Conn);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ee) { }

                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry24, Conn);
                    cmd.ExecuteNonQuery();

                    // Copies only the key of each tb_autreRetenuEmp row; the end-date columns
                    // start empty.
                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {
                        // identify is spliced in as a column name, while the value itself is bound
                        // as a parameter.
                        sqry20c = "insert into tb_DateFinRetenue(" + identify + ") values (?)";
                        cmd = new OleDbCommand(sqry20c, Conn);
                        cmd.Parameters.AddWithValue("@Ident", ligne[identify].ToString());
                        cmd.ExecuteNonQuery();
                    }
                    }

                    // This ALTER also guards the rest of the block: once the columns exist it
                    // fails, so the flag updates below run only once.
                    sqry20c = "alter table tb_Emp add isFemme1Mut yesno default 1, isFemme2Mut yesno default 1, isFemme3Mut yesno default 1, isFemme4Mut yesno default 1 ";
                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();

                    sqry20c = "select * from tb_Emp";
                    dsInit.Clear();
                    MyAdapter.SelectCommand = new OleDbCommand(sqry20c, Conn);
                    MyAdapter.Fill(dsInit, "tb_Emp");
                    maTable = dsInit.Tables["tb_Emp"];

                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {                        
                        // Each pass sets the four flags on every row whose NumIdent is not empty;
                        // if tb_Emp has no rows, nothing is updated.
                        sqry20c = "update tb_Emp set isFemme1Mut = 1, isFemme2Mut = 1, isFemme3Mut = 1, isFemme4Mut = 1 where NumIdent not like ''";
                        cmd = new OleDbCommand(sqry20c, Conn);
                        cmd.ExecuteNonQuery();
                    }

                    // Same pattern for children: both new flags become true on every child row
                    // with a non-empty NumIdent.
                    sqry20c = "alter table tb_Enfant add ChargeEnf yesno default 1, MutuelleEnf yesno default 1";
                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();

                    sqry20c = "select * from tb_Enfant";
                    dsInit.Clear();
                    MyAdapter.SelectCommand = new OleDbCommand(sqry20c, Conn);
                    MyAdapter.Fill(dsInit, "tb_Enf");
                    maTable = dsInit.Tables["tb_Enf"];

                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {                        
                        sqry20c = "update tb_Enfant set ChargeEnf = 1, MutuelleEnf = 1 where NumIdent not like ''";
                        cmd = new OleDbCommand(sqry20c, Conn);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {

                }
                #endregion
                                
                #region Version 10.10.2019
                try
                {
                    // Adds identity, licence, retirement and pay-period columns, then fills
                    // configuration defaults. If this first ALTER fails, everything in the block
                    // is skipped, including the account table.
                    sqry20c = "alter table tb_Emp add IdentiteEmp varchar(100), DateVilidID Datetime";
                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();

                    sqry20c = "alter table tb_ybnLicence add ForfaitSMS varchar(10)";
                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();

                    sqry20c = "alter table tb_Config_GRH add AnneeRetraite varchar(10), JourToWork varchar(15), isProrata yesno, isAbsOnNet yesno";
                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();

                    sqry20c = "alter table tb_Traitment add TempsApaier varchar(10), CouvertureTemps varchar(15)";
                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();

                    // No WHERE clause, so every tb_Config_GRH row gets these defaults.
                    sqry20c = "update tb_Config_GRH set AnneeRetraite ='60', JourToWork ='Selon le mois', isProrata =true, isAbsOnNet=false";
                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();                                

                    //Nomenclature Compatable 10.10.2019
                    sqry20c = "create table tb_NumCompte (NumeroOrdre int, CodeRubrique varchar(100) not null, LibelleRubrique varchar(250), CompteDebit varchar(25), CompteCredit varchar(25), isUsed yesno default true)";
                    // Creates the chart of payslip lines: one row per payslip field, with debit
                    // and credit account columns left empty.
                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();

                    // Key on CodeRubrique, so inserting the same code twice fails.
                    sqry20c = "alter table tb_NumCompte add constraint PrimaryKeyNumCompte primary key(CodeRubrique)";
                    cmd = new OleDbCommand(sqry20c, Conn);
                    cmd.ExecuteNonQuery();

                    // Field codes and their labels are parallel arrays of 38 entries each;
                    // position i of one matches position i of the other.
                    string[] bulletins =
                        {
                        "tr.SBaseP" ,
                        "tr.STauxP" ,
                        "tr.PRevenuP" ,
                        "tr.ILRevenuP" ,
                        "tr.ITRevenuP" ,
                        "tr.IRRevenuP" ,
                        "tr.IIRevenuP" ,
                        "tr.IERevenuP" ,
                        "tr.IARevenuP" ,
                        "tr.IURevenuP" ,
                        "tr.AutreInd4" ,
                        "tr.AutreInd5" ,
                        "tr.AvNature" ,
                        "tr.HS1RevenuP" ,
                        "tr.HS2RevenuP" ,
                        "tr.HS3RevenuP" ,
                        "tr.HS4RevenuP" ,
                        "tr.Av1RevenuP" ,
                        "tr.Av2RevenuP" ,
                        "tr.AutreAvan3" ,
                        "tr.CRetenuEmpP" ,
                        "tr.CRetenuEmpP2" ,
                        "tr.CRetenuEmpP3" ,
                        "tr.CotizSal4" ,
                        "tr.CRetenuPatP" ,
                        "tr.CRetenuPatP2" ,
                        "tr.CRetenuPatP3" ,
                        "tr.CotizPat4" ,
                        "tr.ITSRetenuEmpP" ,
                        "tr.ITSRetenuEmpP2" ,
                        "tr.ARetenuP" ,
                        "tr.Autre1RetenuP" ,
                        "tr.Autre2RetenuP" ,
                        "tr.AutreRetenu3" ,
                        "tr.RetNature" ,
                        "tr.RetAbsence" ,
                        "tr.AssurRetenuP" ,
                        "tr.NetPaieP"};
                    string[] libelles = 
                        { 
                        "Salaire de base" ,
                        "Prime ancienneté" ,
                        "Prime de fonction ou sursalaire" ,
                        "Indemnité de logement" ,
                        "Indemnité de transport" ,
                        "Indemnité de responsqbilité" ,
                        "Indemnité de risque" ,
                        "Indemnité de depaysement" ,
                        "Indemnité Autre 1" ,
                        "Indemnité Autre 2" ,
                        "Indemnité Autre 3" ,
                        "Indemnité Autre 4" ,
                        "Avantage en nature" ,
                        "Heure supplémentaire type 1" ,
                        "Heure supplémentaire type 2" ,
                        "Heure supplémentaire type 3" ,
                        "Heure supplémentaire type 4" ,
                        "Autres Avantages 1" ,
                        "Autres Avantages 2" ,
                        "Autres Avantages 3" ,
                        "Cotisation employé 1" ,
                        "Cotisation employé 2" ,
                        "Cotisation employé 3" ,
                        "Cotisation employé 4" ,
                        "Cotisation patronale 1" ,
                        "Cotisation patronale 2" ,
                        "Cotisation patronale 3" ,
                        "Cotisation patronale 4" ,
                        "Impôt 1" ,
                        "Impôt 2" ,
                        "Retenue Avance" ,
                        "Autre retenue 1" ,
                        "Autre retenue 2" ,
                        "Autre retenue 3" ,
                        "Retenue avantage en nature" ,
                        "Retenue absence" ,
                        "Retenue assurance" ,
                        "Salaire net à payer" };


                    counter = 0;

                    sqry23 = "";
                    foreach (string ste in bulletins)
                    {
                        // counter indexes both arrays, and NumeroOrdre is counter + 1, so the
                        // first pass inserts (1, 'tr.SBaseP', 'Salaire de base'). The values are
                        // spliced in as quoted literals.
                        sqry23 = "insert into tb_NumCompte(NumeroOrdre, CodeRubrique, LibelleRubrique) values (" + (counter + 1) + ",'" + bulletins[counter] + "','" + libelles[counter] + "')";
                        cmd = new OleDbCommand(sqry23, Conn);
                        cmd.ExecuteNonQuery();

                        counter++;
                    }
                }
                catch (Exception e)
                {

                }

                // Has its own try, so these columns are still attempted when the previous block
                // stopped early.
                try
                {
                    sqry23 = "alter table tb_Nomenclature add AffITSRetenuEmpP3 varchar(50), AffITSTauxP3 varchar(50)";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();

                    sqry23 = "alter table tb_Traitment add ITSBaseP3 real, ITSTauxP3 real, ITSRetenuEmpP3 real";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {

                }

                // Grouping columns on tb_NumCompte and display settings on tb_Config_GRH;
                // affichData is then set on every configuration row.
                try
                {
                    sqry23 = "alter table tb_NumCompte add isGrouped yesno default no, typeGroupage varchar(50)";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                    sqry23 = "alter table tb_Config_GRH add affichData yesno default yes, autParam varchar(50)";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                    sqry23 = "update tb_Config_GRH set affichData = true";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {

                }

                try
                {
                    sqry23 = "alter table tb_Emp add ContactUrgence varchar(250), PersoUrgence varchar(250)";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {

                }

                // Creates tb_AutresParam with its key and one seed row keyed NYB, whose values
                // follow the column order of the create statement.
                sqry23 = "create table tb_AutresParam (CodeNewParam varchar(25) not null,NomPreavis varchar(100), DefautPreavis real, isImpPreavis yesno, isCtzPreavis yesno, NomCongesNonPris varchar(100), MaxJrsCong real, isImpCongesNonPris yesno, isCtzCongesNonPris yesno, Nom0a5ans varchar(100), Taux0a5ans real, isImp0a5ans yesno, isCtz0a5ans yesno, Nom5a10ans varchar(100), Taux5a10ans real, isImp5a10ans yesno, isCtz5a10ans yesno, NomSup10ans varchar(100), TauxSup10ans real, isImpSup10ans yesno, isCtzSup10ans yesno, NomSpecialEco varchar(100), TauxSpecialEco real, isImpSpecialEco yesno, isCtzSpecialEco yesno, NomPrimeDepart varchar(100), MaxPrimeDepart real, isImpPrimeDepart yesno, isCtzPrimeDepart yesno, NomBonusDepart varchar(100), MaxBonusDepart real, isImpBonusDepart yesno, isCtzBonusDepart yesno, NomAvNatDepart varchar(100), MaxAvNatDepart real, isImpAvNatDepart yesno, isCtzAvNatDepart yesno, isRefBrut yesno, isDetayRubrq yesno, SvrSMTP varchar(100), PortSMTP real, MailSender varchar(100), NomSender varchar(100), PassSender varchar(100),CCMailSender varchar(100), ReplayMailSender varchar(100), PathAttach varchar(250))";
                sqry25 = "alter table tb_AutresParam add constraint PrimaryKeyAutresParam primary key(CodeNewParam)";

                sqry24 = "insert into tb_AutresParam values ('NYB','A1. Indemnité de préavis', 1, 1, 1, 'A2. Indemnité de congés non pris', 90, 1, 1, '0 à 5 ans : 20% du salaire réf. par an', 20, 1, 1, '5 à 10 ans : 30% du salaire réf. par an', 30, 1, 1, 'Plus de 10 ans : 35% du salaire réf. par an', 35, 1, 1, 'Spéciale licenciement économique', 100, 0, 0, 'B1. Prime de départ', 0, 1, 1, 'B3. Autres bonus', 0, 1, 1, 'B2. Avantage en nature', 0, 1, 1, 1, 0, 'mail.payroll-mailer.example', 587, 'noreply@payroll-mailer.example', 'noreply@payroll-mailer.example', 'SMTP_PASSWORD','', '', '')";

                // Becomes true only when the create, the key and the seed all succeed.
                bool autresParamCree = false;
                try
                {
                    // Dropped only when missing or empty. A populated table is kept, so the create
                    // below fails and autresParamCree stays false.
                    if (TableSansDonnees("tb_AutresParam"))
                    {
                        cmd = new OleDbCommand("drop table tb_AutresParam ", Conn);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ee) { }

                try
                {
                    // Create, key and seed run as one unit; a failure in any of them is discarded
                    // and leaves autresParamCree false.
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry25, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry24, Conn);
                    cmd.ExecuteNonQuery();
                    autresParamCree = true;
                }
                catch (Exception ee) { }

                // Resets the access fields of every employee with a non-empty login, but only on
                // the run that built tb_AutresParam. This update has no catch of its own: a
                // failure goes to the outer catch, and the 11.10.2019 block never runs.
                if (autresParamCree)
                {
                    cmd = new OleDbCommand("update tb_Employe set AcesCA = 0, PrivilegeEmploye = '', Sticker1 ='', Sticker2 ='' where LoginEmploye <> '';", Conn);
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region Maj datas 11.10.2019
                //Creation nouvelle table tb_ccoutNomenc
                //******Maj Base de donnes pour la nouvelle table des comptes ccoutance 10.10.2019
                //Create new table tb_ccoutNomenc
                //Modify base database.
                try
                {
                    // The six tb_Param columns are dropped only when no row holds a value in any
                    // of them, then added back with the types below. If they hold data, the drop
                    // is skipped and the add fails; if they are missing, the count fails and only
                    // the add runs.
                    sqry23 = "alter table tb_Param drop column JrCongMois, plafondExonLicen, QuelEtat, QuelBulletin, AutreVar1, AutreVar2";
                    
                    try
                    {
                        // Counts rows where any of the six columns is non-null; zero means
                        // dropping them loses nothing.
                        cmd = new OleDbCommand("select count(*) from tb_Param where JrCongMois is not null or plafondExonLicen is not null or QuelEtat is not null or QuelBulletin is not null or AutreVar1 is not null or AutreVar2 is not null", Conn);
                        if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                        {
                            cmd = new OleDbCommand(sqry23, Conn);
                            cmd.ExecuteNonQuery(); 
                        }
                    }
                    catch (Exception w)
                    { }

                    sqry23 = "alter table tb_Param add JrCongMois real, plafondExonLicen real, QuelEtat varchar(25), QuelBulletin varchar(25), AutreVar1 varchar(25), AutreVar2 varchar(50)";
                    try
                    {
                        cmd = new OleDbCommand(sqry23, Conn);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception w)
                    { }

                    // Rebuilt with its seed row only while missing or empty.
                    if (TableSansDonnees("tb_ccoutNomenc"))
                    {
                    try
                    {
                        cmd = new OleDbCommand("drop table tb_ccoutNomenc ", Conn);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e) { }

                    sqry23 = "create table tb_ccoutNomenc (CodeNomenc varchar(25) not null,Projet varchar(50), Pourcentage varchar(25), Code0 varchar(25), Code1 varchar(25), Code2 varchar(25), Code3 varchar(25), Code4 varchar(25), Code5 varchar(25), Code6 varchar(25), Code7 varchar(25), Code8 varchar(25), Code9 varchar(25)) ";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                    sqry23 = "alter table tb_ccoutNomenc add constraint PrimaryKeyccoutNomenc primary key(CodeNomenc)";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                    sqry23 = "insert into tb_ccoutNomenc values ('NYB','Financement', 'Pourcentage', 'Code1', 'Code2', 'Code3', 'Code4', 'Code5', 'Code6', 'Code7', 'Code8', 'Code9', 'Code10') ";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                    }
                    
                    if (TableSansDonnees("tb_VariableData"))
                    {
                    try
                    {
                        cmd = new OleDbCommand("drop table tb_VariableData ", Conn);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e) { }

                    // Column lists for tb_VariableData come from the variable allowances and
                    // deductions. identify collects entries of the form name real plus a comma,
                    // placed before HSupp1; segNum collects entries of the form comma plus name
                    // real, placed after Retenue3.
                    identify = "";
                    segNum = "";
                    sqry23 = "select NomVariable from tb_autreIndemParam where isVariable=true";
                    MyAdapter.SelectCommand = new OleDbCommand(sqry23, Conn);
                    // Filled under a new DataSet name, so the table starts empty even without
                    // Clear.
                    MyAdapter.Fill(dsInit, "tb_NomIndemVar");
                    maTable = dsInit.Tables["tb_NomIndemVar"];

                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {
                        identify = identify + ligne["NomVariable"] + " real, ";
                    }

                    sqry23 = "select NomVariable from tb_autreRetenuParam where isVariable=true";
                    MyAdapter.SelectCommand = new OleDbCommand(sqry23, Conn);
                    MyAdapter.Fill(dsInit, "tb_NomRetVar");
                    maTable = dsInit.Tables["tb_NomRetVar"];

                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {
                        segNum = segNum + ", " + ligne["NomVariable"] + " real";
                    }

                    // Example: allowances A and B with deduction R give Avantage3 real, A real, B
                    // real, HSupp1 real, and so on up to Retenue3 real, R real. With none of
                    // either, both strings are empty and the statement is still complete.
                    sqry23 = "create table tb_VariableData (CodeEmp varchar(25) not null, NomEmp varchar(150), DateSortieEmp Datetime, isUsedfor yesno default 0, Avantage1 real, Avantage2 real, Avantage3 real, " + identify + 
                        "HSupp1 real, HSupp2 real, HSupp3 real, HSupp4 real, Retenue1 real, Retenue2 real, Retenue3 real" + segNum + ")";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();
                    sqry23 = "alter table tb_VariableData add constraint PrimaryKeyVariableData primary key(CodeEmp)";
                    cmd = new OleDbCommand(sqry23, Conn);
                    cmd.ExecuteNonQuery();

                    identify = "";
                    sqry23 = "select * from tb_Emp";
                    MyAdapter.SelectCommand = new OleDbCommand(sqry23, Conn);
                    MyAdapter.Fill(dsInit, "tb_LesEmp");
                    maTable = dsInit.Tables["tb_LesEmp"];

                    // One row per employee: CodeEmp from NumIdent, NomEmp as NomEmp and PrenomEmp
                    // joined by a space, and DateSortieEmp from the employee row.
                    sqry24 = "";
                    foreach (DataRow ligne in maTable.AsEnumerable())
                    {
                        // identify and segNum are reused here as scratch values for each row's
                        // name and exit date.
                        identify = ligne["NomEmp"] + " " + ligne["PrenomEmp"];
                        segNum = ligne["DateSortieEmp"].ToString();

                        sqry24 = "insert into tb_VariableData(CodeEmp, NomEmp, DateSortieEmp) values (?, ?, ?); ";
                        cmd = new OleDbCommand(sqry24, Conn);
                        cmd.Parameters.AddWithValue("@CodeEmp", ligne["NumIdent"].ToString());
                        cmd.Parameters.AddWithValue("@NomEmp", identify);
                        // An empty string means the source value was null, so DBNull is passed;
                        // otherwise the original date object is passed.
                        cmd.Parameters.AddWithValue("@DateSortieEmp", string.IsNullOrEmpty(segNum) ? DBNull.Value : ligne["DateSortieEmp"]);
                        cmd.ExecuteNonQuery();

                    }
                    }

                    #region 11.12.2019
                    // Change-tracking table, rebuilt only while missing or empty.
                    if (TableSansDonnees("tb_SuiviModif"))
                    {
                    try
                    {
                        cmd = new OleDbCommand("drop table tb_SuiviModif ", Conn);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e) { }
                    // isNewEntry and the five controleur flags are declared not null, so inserts
                    // must supply them.
                    sqry24 = "create table tb_SuiviModif (CodeSuiviModif varchar(125) not null,Modifiedby varchar(100), DateModified Datetime, NomEmpModified varchar(150), NomRubrique varchar(25), ValeurInit varchar(100), ValeurFini varchar(100), isNewEntry yesno not null, controleur1 yesno not null, controleur2 yesno not null, controleur3 yesno not null, controleur4 yesno not null, controleur5 yesno not null, Observation varchar(250))";
                    sqry25 = "alter table tb_SuiviModif add constraint PrimaryKeySuiviModif primary key(CodeSuiviModif)";
                    cmd = new OleDbCommand(sqry24, Conn);
                    cmd.ExecuteNonQuery();
                    cmd = new OleDbCommand(sqry25, Conn);
                    cmd.ExecuteNonQuery();
                    }
                    #endregion

                    #region 16.10.2020
                    // Reached only if nothing above in this try threw; the connection is closed
                    // before success is reported.
                    Conn.Close();

                    lbInfo.Foreground = Brushes.Green;
                    lbInfo.Text = msgOk;


                }
                catch (Exception erreur)
                {
                    Conn.Close();
                    lbInfo.Foreground = Brushes.Red;
                    // Chooses the message from the error text: text starting with Fichier gives
                    // the wrong-directory message, text containing exist gives the
                    // already-up-to-date message, and anything else is shown after msgErreur1.
                    lbInfo.Text = (erreur.Message.StartsWith("Fichier")) ? "Le repertoire de GRH-Salaire+ n'est pas correct" : (erreur.Message.Contains("exist")) ? "Cette version de GRH-Salaire+ semble être à niveau et à jour!" : msgErreur1 + erreur.Message;
                }
                #endregion                
                #endregion
            }
            catch (Exception erreur)
            {
                // Catches failures from opening the connection, from the employee reset, and from
                // anything else not caught above; it uses the same message mapping.
                Conn.Close();
                lbInfo.Foreground = Brushes.Red;
                lbInfo.Text = (erreur.Message.StartsWith("Fichier")) ? "Le repertoire de GRH-Salaire+ n'est pas correct" : (erreur.Message.Contains("exist")) ? "Cette version de GRH-Salaire+ semble être à niveau et à jour!" : msgErreur1 + erreur.Message;
            }

        }

        /// <summary>
        /// Tells whether a table can be rebuilt without losing rows. It returns true when count(*)
        /// is zero, and also when the query fails, as it does for a table that does not exist. The
        /// table name is spliced into the SQL.
        /// </summary>
        private bool TableSansDonnees(string nomTable)
        {
            try
            {
                OleDbCommand cmdCompte = new OleDbCommand("select count(*) from " + nomTable, Conn);
                return Convert.ToInt32(cmdCompte.ExecuteScalar()) == 0;
            }
            catch (Exception)
            {
                return true;
            }
        }

    }//END CLASS
}
