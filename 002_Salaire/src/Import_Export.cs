using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Salaire_
{
    /// <summary>
    /// Exports grids to Excel workbooks (.xlsx, written with Open XML) in the data folder, then
    /// opens them with the shell.
    /// </summary>
    public class Import_Export
    {
        /// <summary>
        /// The rows of t on one sheet; the column names first when avecEntete; colonnes holds the
        /// indexes (as text, in grid order) of the columns to write, null for all of them.
        /// </summary>
        public void Exporter_Exl(DataTable t, bool b, bool avecEntete, string[] colonnes = null)
        {
            int[] cols = colonnes == null ? null : colonnes.Select(int.Parse).ToArray();
            Ouvrir(Ecrire("Export", new[] { t }, new[] { "Export" }, avecEntete, cols));
        }

        /// <summary>
        /// The cost split of the period and the deductions of its employees, one sheet each.
        /// </summary>
        public void Exporter_CRS(DataTable traitements, DataTable retenues, string periode)
        {
            Ouvrir(Ecrire("CRS_" + periode, new[] { traitements, retenues }, new[] { "Repartition", "Retenues" }, true, null));
        }

        /// <summary>
        /// The cost split of the period, for the accounting program.
        /// </summary>
        public void Exporter_SCI(DataTable t, string periode)
        {
            Ouvrir(Ecrire("SCI_" + periode, new[] { t }, new[] { "Repartition" }, true, null));
        }

        private string Ecrire(string nom, DataTable[] tables, string[] feuilles, bool avecEntete, int[] cols)
        {
            foreach (char c in Path.GetInvalidFileNameChars().Concat(new[] { '/', '\\', ':' }))
                nom = nom.Replace(c, '-');
            string fichier = Path.Combine(ConnexionDATA._dirPath, nom + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xlsx");
            using (SpreadsheetDocument doc = SpreadsheetDocument.Create(fichier, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart wb = doc.AddWorkbookPart();
                wb.Workbook = new Workbook();
                Sheets sheets = wb.Workbook.AppendChild(new Sheets());
                for (int n = 0; n < tables.Length; n++)
                {
                    DataTable t = tables[n];
                    int[] lesCols = cols ?? Enumerable.Range(0, t.Columns.Count).ToArray();
                    SheetData data = new SheetData();
                    if (avecEntete)
                        data.AppendChild(new Row(lesCols.Select(i => Cellule(t.Columns[i].ColumnName))));
                    foreach (DataRow dr in t.Rows)
                        data.AppendChild(new Row(lesCols.Select(i => Cellule(dr[i]))));
                    WorksheetPart ws = wb.AddNewPart<WorksheetPart>();
                    ws.Worksheet = new Worksheet(data);
                    sheets.AppendChild(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = (uint)(n + 1), Name = feuilles[n] });
                }
            }
            return fichier;
        }

        private static Cell Cellule(object valeur)
        {
            if (valeur is DateTime d)
                valeur = d.ToString("dd/MM/yyyy");
            if (valeur is IConvertible && !(valeur is string) && !(valeur is bool) && !(valeur is DBNull))
                return new Cell { DataType = CellValues.Number, CellValue = new CellValue(Convert.ToDouble(valeur).ToString(CultureInfo.InvariantCulture)) };
            return new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(Convert.ToString(valeur))) };
        }

        private static void Ouvrir(string fichier)
        {
            if (OperatingSystem.IsWindows())
                Process.Start(new ProcessStartInfo(fichier) { UseShellExecute = true });
        }
    }
}
