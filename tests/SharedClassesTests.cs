/*
 * xUnit tests for the shared helpers. They check sort clauses, currency labels, e-mail checks, the
 * reading of connexion_data.xml and the Excel exports. The last two classes both use the static
 * fields of ConnexionDATA. Each test gets its own temporary folder, removed in Dispose, and export
 * results are read back from the single .xlsx with the OpenXml SDK.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace Salaire_.Tests
{
    public class LesFonctionsTests
    {
        /// <summary>
        /// The expected clauses show the rule in the test name: index 0 sorts ascending, index 5
        /// descending, and 20 is expected to fall back to "DateSortieEmp desc".
        /// </summary>
        [Theory]
        [InlineData(0, "NumIdent asc")]
        [InlineData(5, "DateEntreEmp desc")]
        [InlineData(20, "DateSortieEmp desc")]
        public void OrdreRHdata_even_is_ascending_odd_descending_and_unknown_falls_back(int index, string ordre)
        {
            Assert.Equal(ordre, new lesFonctions().OrdreRHdata(index));
        }

        [Theory]
        [InlineData("Maroc", " [EN MAD]")]
        [InlineData("Tunisie", " [EN TND]")]
        [InlineData("Niger", " [EN FCFA]")]
        [InlineData("", "")]
        public void QuelDevise_sets_the_currency_label_of_the_country(string pays, string devise)
        {
            // QuelDevise returns nothing, so the result is read from the static varsGlobe._devise
            // it sets.
            new lesFonctions().QuelDevise(pays);
            Assert.Equal(devise, varsGlobe._devise);
        }
    }

    public class RegexUtilitiesTests
    {
        [Theory]
        [InlineData("paie@societe.ne", true)]
        [InlineData("", false)]
        [InlineData("paie.societe.ne", false)]
        public void IsValidEmail_refuses_empty_and_malformed_addresses(string adresse, bool valide)
        {
            Assert.Equal(valide, new RegexUtilities().IsValidEmail(adresse));
        }
    }

    /// <summary>
    /// Sharing one collection with ImportExportTests keeps xUnit from running these classes in
    /// parallel while they rewrite ConnexionDATA's static fields.
    /// </summary>
    [Collection("ConnexionDATA")]
    public class ConnexionDATATests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// Writes a connexion_data.xml whose host is always "srv". Any extra raw XML in autre goes
        /// inside parametres, and the method returns the file's path.
        /// </summary>
        private string Fichier(string dirpath, string version = "2.0", string autre = "")
        {
            string f = Path.Combine(_dir, "connexion_data.xml");
            File.WriteAllText(f, "<configuration><GRH-SALAIRE><parametres><hotesvr>srv</hotesvr><theversion>" + version
                + "</theversion><dirpath>" + dirpath + "</dirpath>" + autre + "</parametres></GRH-SALAIRE></configuration>");
            return f;
        }

        [Fact]
        public void Reads_the_data_folder_into_the_connection_string()
        {
            ConnexionDATA.ChargerParametres(Fichier(@"D:\Paie", autre: "<smsgateway>http://localhost:8080/sms</smsgateway>"));
            Assert.Equal(@"D:\Paie", ConnexionDATA._dirPath);
            Assert.Equal("http://localhost:8080/sms", ConnexionDATA._smsGateway);
            Assert.Equal(@"Provider=Microsoft.ACE.OLEDB.12.0;Data source=D:\Paie\bdfbz; Jet OLEDB:Database Password=YOUR_DB_PASSWORD;", ConnexionDATA._stringCon);
        }

        [Fact]
        public void Empty_or_relative_folder_and_missing_file()
        {
            // An empty dirpath and an empty version give the expected UNC path built from the host
            // "srv", and an absent smsgateway gives "". Then "." is expected to resolve to the XML
            // file's own folder. Last, a missing file leaves that previous _dirPath unchanged.
            ConnexionDATA.ChargerParametres(Fichier("", ""));
            Assert.Equal(@"\\srv\Quatetor\GRH-Salaire+1.9", ConnexionDATA._dirPath);
            Assert.Equal("", ConnexionDATA._smsGateway);
            ConnexionDATA.ChargerParametres(Fichier("."));
            Assert.Equal(_dir.TrimEnd('/'), ConnexionDATA._dirPath);
            ConnexionDATA.ChargerParametres(Path.Combine(_dir, "absent.xml"));
            Assert.Equal(_dir.TrimEnd('/'), ConnexionDATA._dirPath);
        }

        public void Dispose() => Directory.Delete(_dir, true);
    }

    [Collection("ConnexionDATA")]
    public class ImportExportTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// Points the exports at this test's temporary folder before any export runs.
        /// </summary>
        public ImportExportTests() { ConnexionDATA._dirPath = _dir; }

        /// <summary>
        /// Two rows and three columns. "Salaire net" is a double, so 150000.5 is expected back as
        /// the text "150000.5".
        /// </summary>
        private static DataTable Grille()
        {
            DataTable t = new DataTable();
            t.Columns.Add("Matricule"); t.Columns.Add("Employé"); t.Columns.Add("Salaire net", typeof(double));
            t.Rows.Add("M01", "Ali Moussa", 150000.5);
            t.Rows.Add("M02", "Awa Diallo", 98000d);
            return t;
        }

        /// <summary>
        /// Single() fails unless the folder holds exactly one .xlsx. The method then returns the
        /// cell texts of each row of sheet number feuille.
        /// </summary>
        private string[][] Lire(out int feuilles, int feuille = 0)
        {
            string f = Directory.GetFiles(_dir, "*.xlsx").Single();
            using SpreadsheetDocument doc = SpreadsheetDocument.Open(f, false);
            WorkbookPart wb = doc.WorkbookPart;
            feuilles = wb.Workbook.Sheets.Count();
            WorksheetPart ws = (WorksheetPart)wb.GetPartById(wb.Workbook.Sheets.Elements<Sheet>().ElementAt(feuille).Id);
            return ws.Worksheet.Descendants<Row>().Select(r => r.Elements<Cell>().Select(c => c.InnerText).ToArray()).ToArray();
        }

        [Fact]
        public void Exporter_Exl_writes_the_header_and_the_chosen_columns_only()
        {
            // The column indexes are given as strings. "0" and "2" keep Matricule and Salaire net,
            // so the sheet has a header row plus two data rows.
            new Import_Export().Exporter_Exl(Grille(), false, true, new[] { "0", "2" });
            string[][] lignes = Lire(out int feuilles);
            Assert.Equal(1, feuilles);
            Assert.Equal(new[] { "Matricule", "Salaire net" }, lignes[0]);
            Assert.Equal(new[] { "M01", "150000.5" }, lignes[1]);
            Assert.Equal(3, lignes.Length);
        }

        [Fact]
        public void Exporter_Exl_without_header_writes_every_column()
        {
            // Without a header, row 0 is already the first employee and all three columns are
            // written.
            new Import_Export().Exporter_Exl(Grille(), false, false);
            string[][] lignes = Lire(out _);
            Assert.Equal(new[] { "M01", "Ali Moussa", "150000.5" }, lignes[0]);
            Assert.Equal(2, lignes.Length);
        }

        [Fact]
        public void Exporter_CRS_writes_one_sheet_per_table()
        {
            DataTable retenues = new DataTable();
            retenues.Columns.Add("Code"); retenues.Rows.Add("E1");
            new Import_Export().Exporter_CRS(Grille(), retenues, "2026/11");
            // Sheet 1 holds the second table, and its row 1 is "E1", so row 0 is the header.
            Assert.Equal(new[] { "E1" }, Lire(out int feuilles, 1)[1]);
            Assert.Equal(2, feuilles);
        }

        public void Dispose() => Directory.Delete(_dir, true);
    }
}
