// Tries the library end to end on the stand-ins of stubs/: installs the COM stand-in, then works
// through each connector's own Application as a caller would and prints what it read back.
using System;
using System.IO;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Install runs first, so the patched COM activation is in place before any connector is
        /// created below.
        /// </summary>
        public static void Main()
        {
            Stubs.ComActivation.Install();
            // The folder holds the saved Word report and the notes file used by WordOo;
            // CreateDirectory does nothing when the folder already exists, so repeated runs reuse
            // it.
            string folder = Path.Combine(Path.GetTempPath(), "lanrinix-example");
            Directory.CreateDirectory(folder);
            ExcelMso();
            CommonExcelMso();
            ExcelOo();
            CommonExcelOo();
            WordMso(folder);
            WordOo(folder);
        }

        private static void ExcelMso()
        {
            var app = new Lanrinix.ExcelConnector.MSO.Application();
            var sheet = app.WorkBooks.Add().WorkSheets[1];
            sheet.Cells[1, 1].Value = 12.5;
            sheet.Cells[2, 1].Value = 7.5;
            // In R1C1 notation, R[-2]C:R[-1]C written in row 3 means the two cells above it in the
            // same column, A1:A2, so A3 sums 12.5 + 7.5 = 20.
            sheet.Cells[3, 1].FormulaR1C1 = "=SUM(R[-2]C:R[-1]C)";
            sheet.Range["A3"].Font.Bold = true;
            sheet.Range["A1:A3"].NumberFormat = "0.00";
            Console.WriteLine("Excel (MSO): A3 = {0}, bold = {1}", sheet.Cells[3, 1].Value, sheet.Range["A3"].Font.Bold);
            app.Quit();
        }

        private static void CommonExcelMso()
        {
            var app = new Lanrinix.Common.ExcelConnector.MSO.Application();
            var sheet = app.WorkBooks.Add().WorkSheets[1];
            sheet.Name = "Prices";
            sheet.Cells[1, 1].Value = 3;
            sheet.Cells[2, 1].Value = 1;
            // The range A1:A2 is sorted with A1 as its key, so the values in column A decide the
            // order of the two rows.
            sheet.Range["A1:A2"].Sort(sheet.Range["A1"]);
            sheet.Cells[3, 1].RoundValue("2,71828", 2);
            // Column A is addressed by the letter "A" to set the width and by the number 1 to read
            // it back.
            sheet.Columns["A"].ColumnWidth = 15;
            Console.WriteLine("Excel (Common MSO): {0} A1 = {1}, A3 = {2}, width = {3}", sheet.Name,
                sheet.Cells[1, 1].Value, sheet.Cells[3, 1].Value, sheet.Columns[1].ColumnWidth);
            app.Quit();
        }

        private static void ExcelOo()
        {
            var app = new Lanrinix.ExcelConnector.OO.Application();
            var sheet = app.WorkBooks.Add().WorkSheets[1];
            sheet.Cells[1, 1].Value = 2.0;
            // R[-1]C written into A2 refers to A1, so A2 works out to 2.0 * 2 = 4.
            sheet.Cells[2, 1].FormulaR1C1 = "=R[-1]C*2";
            sheet.Range["A1"].Font.Bold = true;
            Console.WriteLine("Calc (OO): A1 = {0}, A2 = {1}, bold = {2}, sheets = {3}", sheet.Cells[1, 1].Value,
                sheet.Cells[2, 1].Value, sheet.Range["A1"].Font.Bold, app.ActiveWorkbook.WorkSheets.Count);
            app.Dispose();
        }

        private static void CommonExcelOo()
        {
            var app = new Lanrinix.Common.ExcelConnector.OO.Application();
            var sheet = app.WorkBooks.Add().WorkSheets[1];
            sheet.Name = "Stock";
            sheet.Cells[1, 1].Value = 0.5;
            sheet.Range["A1"].NumberFormat = "0%";
            sheet.Range["A1"].Font.Size = 12;
            Console.WriteLine("Calc (Common OO): {0} A1 = {1}, size = {2}", sheet.Name, sheet.Cells[1, 1].Value,
                sheet.Range["A1"].Font.Size);
            app.Close();
        }

        private static void WordMso(string folder)
        {
            var word = new Lanrinix.WordConnector.MSO.Application();
            var doc = word.Documents.Add();
            // The text is appended to the range of the whole document; Range(0, 5) on the next
            // line spans character positions 0 to 5 of the document.
            doc.Range().InsertAfter("Stock report");
            doc.Range(0, 5).Font.Bold = true;
            var excel = new Lanrinix.ExcelConnector.MSO.Application();
            var sheet = excel.WorkBooks.Add().WorkSheets[1];
            sheet.Cells[1, 1].Value = "Tea";
            sheet.Cells[1, 2].Value = 3;
            // SaveToWord runs before SaveAs, so whatever it writes into the document is in the
            // saved file.
            sheet.SaveToWord(doc);
            excel.Quit();
            string path = Path.Combine(folder, "report.doc");
            doc.SaveAs(path);
            // Newlines in the saved file are replaced with spaces so its whole text prints on one
            // console line; the result of ComputeStatistics(0) is printed as the word count.
            Console.WriteLine("Word (MSO): {0} tables, words = {1}, saved to {2}: {3}", doc.Tables.Count, doc.ComputeStatistics(0),
                path, File.ReadAllText(path).Replace("\n", " "));
            word.Quit();
        }

        private static void WordOo(string folder)
        {
            var writer = new Lanrinix.WordConnector.OO.Application();
            string notes = Path.Combine(folder, "notes.txt");
            // The notes file has to exist before Documents.Add, which receives its path as the
            // template.
            File.WriteAllText(notes, "Stock notes");
            var doc = writer.Documents.Add(notes);
            var calc = new Lanrinix.ExcelConnector.OO.Application();
            var sheet = calc.WorkBooks.Add().WorkSheets[1];
            sheet.Cells[1, 1].Value = "Milk";
            sheet.Cells[1, 2].Value = 2.0;
            sheet.SaveToWord(doc);
            // Indexes are 1-based: Tables[1] is the first table and Columns[2].Cells[1] is the
            // first cell of its second column, so the document needs at least one table by this
            // point.
            doc.Tables[1].Range.Columns[2].Cells[1].Range.Text = "3";
            Console.WriteLine("Writer (OO): {0} documents, {1} tables", writer.Documents.Count, doc.Tables.Count);
            writer.Quit();
        }
    }
}
