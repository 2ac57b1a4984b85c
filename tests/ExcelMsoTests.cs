/*
 * Exercises the Excel side of the connector against the Excel objects that ComActivation
 * registers, reaching each wrapper's Excel object through AbstractObjectClass.Object. Each fact
 * starts a new Application with one workbook and keeps its first sheet. ComActivation is static,
 * and one fact removes and restores the Excel registration. The assembly attribute below therefore
 * disables parallel runs for every test class in the assembly. Values, constants and formats pass
 * to Excel unchanged, so assertions compare the raw Excel objects with what was set.
 */
using System;
using System.IO;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.ExcelConnector.MSO;
using Stubs;
using Xunit;
using Excel = Stubs.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lanrinix.Tests
{
    public class ExcelMsoTests
    {
        private readonly Application app;
        private readonly IWorkBook book;
        private readonly IWorkSheet sheet;

        public ExcelMsoTests()
        {
            ComActivation.Install();
            app = new Application();
            book = app.WorkBooks.Add();
            sheet = book.WorkSheets[1];
        }

        /// <summary>
        /// The cast requires the wrapper to derive from AbstractObjectClass; its Object is the
        /// Excel range.
        /// </summary>
        private static Excel.CellRange Raw(IRange range) { return (Excel.CellRange)((AbstractObjectClass)range).Object; }
        private Excel.Application Host { get { return (Excel.Application)app.Object; } }

        [Fact]
        public void StartsAttachesAndQuits()
        {
            // Each flag set on the wrapper is forwarded to the Excel application.
            app.Visible = true;
            app.ScreenUpdating = false;
            app.DisplayAlerts = false;
            Assert.True(Host.Visible);
            Assert.False(Host.ScreenUpdating);
            Assert.False(Host.DisplayAlerts);

            // true attaches to the running instance instead of starting one, so both wrappers
            // share one Excel object and its single workbook.
            var attached = new Application(true);
            Assert.Same(app.Object, attached.Object);
            Assert.Equal(1, attached.WorkBooks.Count);
            attached.Disconnect();

            // Once Excel has quit there is nothing to attach to, so the constructor throws the
            // library message.
            app.Quit();
            var ex = Assert.Throws<Exception>(() => new Application(true));
            Assert.Equal("Excel не запущен.", ex.Message);
        }

        [Fact]
        public void ExcelNotInstalledGivesLibraryError()
        {
            // Unregistered Excel fails with the same message as attaching when none is running,
            // and the COM error is kept as InnerException. The finally block restores the
            // registration.
            ComActivation.Unregister("Excel.Application");
            try
            {
                var ex = Assert.Throws<Exception>(() => new Application());
                Assert.Equal("Excel не запущен.", ex.Message);
                Assert.NotNull(ex.InnerException);
            }
            finally { ComActivation.Register("Excel.Application"); }
        }

        [Fact]
        public void WorkbooksAddFromTemplateAndCount()
        {
            string template = Path.GetTempFileName();
            // A bracketed sheet name is followed by tab-separated rows, so B2 holds =B1*2, which
            // is 6 from B1's 3.
            File.WriteAllText(template, "[Prices]\nApple\t3\nPear\t=B1*2\n");
            try
            {
                // The workbook added from a template becomes active with its template sheet, while
                // the first workbook keeps Sheet1.
                var fromTemplate = app.WorkBooks.Add(template);
                Assert.Equal(2, app.WorkBooks.Count);
                Assert.Equal("Prices", fromTemplate.ActiveSheet.Name);
                Assert.Equal(6.0, fromTemplate.WorkSheets["Prices"].Cells[2, 2].Value);
                Assert.Equal("Prices", app.ActiveWorkbook.ActiveSheet.Name);
                Assert.Equal("Sheet1", app.WorkBooks[1].Sheets[1].Name);
                // Saved reaches the Excel workbook at 1-based position 2.
                fromTemplate.Saved = true;
                Assert.True(Host.Workbooks[2].Saved);
            }
            finally { File.Delete(template); }
            // The template is deleted by now, so adding from the same path throws.
            Assert.Throws<Exception>(() => app.WorkBooks.Add(template));
        }

        [Fact]
        public void WorksheetsAddCopyDeleteAndSelect()
        {
            var sheets = book.WorkSheets;
            // Add with no position puts the sheet first, as index 1, named Sheet4 after the three
            // existing sheets.
            var first = sheets.Add();
            Assert.Equal(4, sheets.Count);
            Assert.Equal(1, first.Index);
            Assert.Equal("Sheet4", first.Name);

            // Missing.Value skips the Before argument, so the sheet goes after Sheet2. The order
            // becomes Sheet4, Sheet1, Sheet2, the new sheet, Sheet3.
            var after = sheets.Add(Missing.Value, sheets["Sheet2"]);
            Assert.Equal(4, after.Index);
            // A single argument inserts before Sheet3, so the new sheet takes the index just below
            // Sheet3's shifted one.
            var before = sheets.Add(sheets["Sheet3"]);
            Assert.Equal(sheets["Sheet3"].Index - 1, before.Index);
            Assert.Equal("Sheet2", sheets[2].Next.Name);

            first.Name = "Summary";
            // A copy placed after Sheet1 gets " (2)" appended to the source name.
            sheets["Summary"].Copy(Missing.Value, sheets["Sheet1"]);
            Assert.Equal("Summary (2)", sheets["Sheet1"].Next.Name);
            sheets["Summary (2)"].Delete();
            // Three original sheets plus three added gives 6, after the copy is deleted.
            Assert.Equal(6, sheets.Count);

            // Activate and Select both make the sheet the workbook's active sheet.
            sheets["Sheet3"].Activate();
            Assert.Equal("Sheet3", book.ActiveSheet.Name);
            sheets["Sheet2"].Select();
            Assert.Equal("Sheet2", book.ActiveSheet.Name);
        }

        [Fact]
        public void ProtectedSheetRefusesChanges()
        {
            // The password is handed to the Excel sheet, and writing a cell then throws. Protect
            // without a password still sets ProtectContents.
            sheet.Protect("secret");
            Assert.Equal("secret", ((Excel.Worksheet)((AbstractObjectClass)sheet).Object).Password);
            Assert.Throws<Exception>(() => sheet.Cells[1, 1].Value = 1);
            var other = book.WorkSheets[2];
            other.Protect();
            Assert.True(((Excel.Worksheet)((AbstractObjectClass)other).Object).ProtectContents);
        }

        [Fact]
        public void CellsValuesTextAndFormulas()
        {
            // The Text "3" is summed as a number, so the R1C1 formula with a semicolon separator
            // gives 5.
            sheet.Cells[1, 1].Value = 2;
            sheet.Cells[2, 1].Text = "3";
            sheet.Range["A3"].FormulaR1C1 = "=SUM(R[-2]C;R[-1]C)";
            Assert.Equal(5.0, sheet.Range["A3"].Value);
            Assert.Equal("5", sheet.Cells[3, 1].Text);
            // RoundValue takes a string with a comma as the decimal mark: "3,14159" at 2 digits
            // reads back as 3.14.
            sheet.Cells[1, 2].RoundValue("3,14159", 2);
            Assert.Equal(3.14, sheet.Cells[1, 2].Value);
            // A multi-cell Value is an object[,] indexed from 1, so [1, 1] is A1.
            var block = (object[,])sheet.Range["A1:B1"].Value;
            Assert.Equal(2.0, block[1, 1]);
            Assert.Equal(1, sheet.Range["B2"].Top - 1);
            Assert.Equal(2, sheet.Range["B2"].Left);
            // An unparsable address gives null, and an empty cell's Text is null.
            Assert.Null(sheet.Range["not an address"]);
            Assert.Null(sheet.Cells[5, 5].Text);
        }

        [Fact]
        public void FormatsFontInteriorAndBorders()
        {
            // Number format, font and interior reach every cell of A1:B2; C3, outside the range,
            // stays plain.
            var range = sheet.Range["A1:B2"];
            range.NumberFormat = "0.00";
            range.HorizontalAlignment = -4108;
            range.VerticalAlignment = -4160;
            range.WrapText = true;
            range.Orientation = 90;
            range.Font.Bold = true;
            range.Font.Size = 14;
            range.Font.Name = "Courier";
            range.Font.Italic = true;
            range.Font.Underline = true;
            range.Interior.ColorIndex = 6;
            range.Interior.Pattern = 1;
            // An edge border applies only along that edge of the range. Left (7) reaches A2 but
            // not B2, top (8) reaches B1, and bottom (9) reaches B2.
            range.Borders[7].LineStyle = 1;
            var borders = range.Borders;
            borders[8].Weight = 4;
            borders[9].ColorIndex = 3;
            // BorderAround draws only the outer edges. E5 gets right (10) and bottom (9), while
            // E4's bottom stays -4142 (none).
            sheet.Range["D4:E5"].BorderAround(1);

            Assert.True(range.WrapText);
            Assert.Equal(90, range.Orientation);
            var font = sheet.Range["B2"].Font;
            Assert.True(font.Bold && font.Italic && font.Underline);
            Assert.Equal(14.0, font.Size);
            Assert.Equal("Courier", font.Name);
            Assert.False(sheet.Range["C3"].Font.Bold);
            var raw = Raw(sheet.Range["B2"]);
            Assert.Equal("0.00", raw.NumberFormat);
            Assert.Equal(-4108, raw.HorizontalAlignment);
            Assert.Equal(-4160, raw.VerticalAlignment);
            Assert.Equal(6, raw.Interior.ColorIndex);
            Assert.Equal(1, Raw(sheet.Range["A2"]).Borders[7].LineStyle);
            Assert.Equal(-4142, raw.Borders[7].LineStyle);
            Assert.Equal(4, Raw(sheet.Range["B1"]).Borders[8].Weight);
            Assert.Equal(3, raw.Borders[9].ColorIndex);
            Assert.Equal(1, Raw(sheet.Range["E5"]).Borders[10].LineStyle);
            Assert.Equal(1, Raw(sheet.Range["E5"]).Borders[9].LineStyle);
            Assert.Equal(-4142, Raw(sheet.Range["E4"]).Borders[9].LineStyle);
        }

        [Fact]
        public void WidthsHeightsAndAutoFit()
        {
            // Width belongs to whole columns, so setting it on B1:C1 shows on C5; height likewise
            // belongs to whole rows.
            sheet.Range["B1:C1"].ColumnWidth = 20;
            sheet.Range["A2"].RowHeight = 30;
            Assert.Equal(20.0, sheet.Range["C5"].ColumnWidth);
            Assert.Equal(30.0, sheet.Rows[2].RowHeight);
            Assert.Equal(20.0, sheet.Columns["B"].ColumnWidth);
            sheet.Columns[4].ColumnWidth = 5;
            Assert.Equal(5.0, sheet.Range["D1"].ColumnWidth);

            sheet.Cells[1, 5].Value = "a rather long text";
            // "a rather long text" has 18 characters, and AutoFit is expected to give 19.
            sheet.Columns[5].AutoFit();
            Assert.Equal(19.0, sheet.Range["E1"].ColumnWidth);
            sheet.Cells[3, 1].Value = "one\ntwo";
            // Two lines give a height of 30, twice the 15 that Rows.AutoFit then sets for row 2.
            sheet.Rows[3].AutoFit();
            Assert.Equal(30.0, sheet.Range["A3"].RowHeight);
            sheet.Rows.AutoFit();
            Assert.Equal(15.0, sheet.Range["A2"].RowHeight);
        }

        [Fact]
        public void MergeCopyClearDeleteAndInsert()
        {
            sheet.Cells[1, 1].Value = "x";
            sheet.Cells[1, 2].Value = "y";
            sheet.Range["A1"].Font.Bold = true;
            // A1 is bolded before the merge, and D5 is expected bold after the copy, so Copy
            // carries formats as well as values.
            sheet.Range["A1:B1"].Merge();
            Assert.Equal(true, Raw(sheet.Range["A1:B1"]).MergeCells);

            sheet.Range["A1:B1"].Copy(sheet.Range["D5"]);
            Assert.Equal("y", sheet.Cells[5, 5].Value);
            Assert.True(sheet.Range["D5"].Font.Bold);

            // -4159 shifts left, moving y from E5 to D5. -4121 at D4 shifts down, moving it to D6.
            // The default Delete shifts up and leaves D6 empty.
            sheet.Range["D5"].Delete(-4159);
            Assert.Equal("y", sheet.Cells[5, 4].Value);
            sheet.Range["D4"].Insert(-4121);
            Assert.Equal("y", sheet.Cells[6, 4].Value);
            sheet.Range["D6"].Delete();
            Assert.Null(sheet.Cells[6, 4].Value);

            // ClearContents keeps the formatting, while Clear removes values and formats, B1's
            // value included.
            sheet.Range["A1"].ClearContents();
            Assert.Null(sheet.Cells[1, 1].Value);
            Assert.True(sheet.Range["A1"].Font.Bold);
            sheet.Range["A1:B1"].Clear();
            Assert.False(sheet.Range["A1"].Font.Bold);
            Assert.Null(sheet.Cells[1, 2].Value);
        }

        [Fact]
        public void SortsByKeyColumn()
        {
            // The rows start as (b, 2), (c, 3), (a, 1). Sorting on B ascending gives a, b, c;
            // sorting on A with order 2 (descending) gives c, b, a, leaving a's 1 in B3.
            string[] names = { "b", "c", "a" };
            double[] sizes = { 2, 3, 1 };
            for (int i = 0; i < 3; i++)
            {
                sheet.Cells[i + 1, 1].Value = names[i];
                sheet.Cells[i + 1, 2].Value = sizes[i];
            }
            sheet.Range["A1:B3"].Sort(sheet.Range["B1"]);
            Assert.Equal("a", sheet.Cells[1, 1].Value);
            Assert.Equal("c", sheet.Cells[3, 1].Value);
            sheet.Range["A1:B3"].Sort(sheet.Range["A1"], 2);
            Assert.Equal("c", sheet.Cells[1, 1].Value);
            Assert.Equal(1.0, sheet.Cells[3, 2].Value);
        }

        [Fact]
        public void HiddenRowsColumnsAndOutline()
        {
            // Hidden applies only to whole rows or columns: "3:4" hides both rows, and a single
            // cell throws.
            var rows = sheet.Range["3:4"];
            rows.Hidden = true;
            Assert.True(sheet.Range["4:4"].Hidden);
            Assert.False(sheet.Range["5:5"].Hidden);
            sheet.Range["B:B"].Hidden = true;
            Assert.True(sheet.Range["B:B"].Hidden);
            Assert.Throws<Exception>(() => sheet.Range["A1"].Hidden = true);

            var stub = (Excel.Worksheet)((AbstractObjectClass)sheet).Object;
            // Outline levels are keyed by 1-based row or column: rows 6:7 set level 1 at 7, and
            // columns C:D set it at 4.
            sheet.Range["6:7"].Rows.Group();
            Assert.Equal(1, stub.RowLevels[7]);
            sheet.Range["C:D"].Columns.Group();
            Assert.Equal(1, stub.ColumnLevels[4]);
            for (int i = 1; i <= 3; i++) sheet.Cells[10 + i, 1].Value = i;
            sheet.Cells[14, 1].FormulaR1C1 = "=SUM(R[-3]C:R[-1]C)";
            // AutoOutline groups A11:A13, the rows summed by A14, at level 1 and leaves summary
            // row 14 out.
            sheet.Range["A11:A14"].AutoOutline();
            Assert.Equal(1, stub.RowLevels[12]);
            Assert.False(stub.RowLevels.ContainsKey(14));
            sheet.Range["A1:D20"].ClearOutline();
            Assert.Empty(stub.RowLevels);
            sheet.Outline.AutomaticStyles = true;
            Assert.True(stub.Outline.AutomaticStyles);
        }

        [Fact]
        public void CommentsAndCharacters()
        {
            var cell = sheet.Range["C3"];
            cell.Value = "Total sum";
            cell.AddComment();
            cell.Comment.Text("checked");
            cell.Comment.Visible = true;
            cell.Comment.Shape.TextFrame.AutoSize = true;
            var comment = Raw(sheet.Range["C3"]).Comment;
            Assert.Equal("checked", comment.Text());
            Assert.True(comment.Visible && comment.Shape.TextFrame.AutoSize);
            // A second AddComment on a cell that already has a comment throws.
            Assert.Throws<Exception>(() => cell.AddComment());

            // Characters uses 1-based text positions. Bold on 1..5 ("Total") covers 2..3 but not
            // 7..9 ("sum"), and the cell font as a whole stays not bold.
            cell.Characters(1, 5).Font.Bold = true;
            Assert.True(cell.Characters(1, 5).Font.Bold);
            Assert.True(cell.Characters(2, 2).Font.Bold);
            Assert.False(cell.Characters(7, 3).Font.Bold);
            Assert.False(cell.Font.Bold);
        }

        [Fact]
        public void RowsAndColumnsCollections()
        {
            sheet.Cells[2, 1].Value = "second";
            sheet.Cells[1, 2].Value = "B";
            Assert.Equal(65536, sheet.Rows.Count);
            Assert.Equal(2, sheet.Range["A1:C2"].Rows.Count);
            Assert.Equal(3, sheet.Range["A1:C2"].Columns.Count);

            sheet.Rows[2].Copy(sheet.Rows[5]);
            Assert.Equal("second", sheet.Cells[5, 1].Value);
            // A row can be copied to a whole row or to a single start cell.
            sheet.Rows[2].Copy(sheet.Range["A7"]);
            Assert.Equal("second", sheet.Cells[7, 1].Value);
            sheet.Rows[1].Insert();
            Assert.Equal("second", sheet.Cells[3, 1].Value);
            sheet.Rows["1:1"].Delete();
            Assert.Equal("second", sheet.Cells[2, 1].Value);
            sheet.Rows[2].ClearContents();
            Assert.Null(sheet.Cells[2, 1].Value);
            // Settings on a row reach every cell in it, here Z3 and A3.
            sheet.Rows[3].NumberFormat = "@";
            sheet.Rows[3].HorizontalAlignment = -4152;
            sheet.Rows[3].Font.Italic = true;
            sheet.Rows[3].Interior.ColorIndex = 4;
            Assert.True(sheet.Range["Z3"].Font.Italic);
            Assert.Equal("@", Raw(sheet.Range["Z3"]).NumberFormat);
            Assert.Equal(4, Raw(sheet.Range["A3"]).Interior.ColorIndex);

            sheet.Columns["B"].Copy(sheet.Columns[4]);
            Assert.Equal("B", sheet.Cells[1, 4].Value);
            // The copy is already in D, so inserting before A moves B's content to C.
            sheet.Columns[1].Insert();
            Assert.Equal("B", sheet.Cells[1, 3].Value);
            Assert.Equal(256, sheet.Columns.Count);
        }

        [Fact]
        public void PageSetupBreaksLinksNamesAndWindow()
        {
            sheet.PageSetup.LeftMargin = 20;
            sheet.PageSetup.PrintTitleRows = "$1:$2";
            sheet.PageSetup.Orientation = 2;
            Assert.Equal(20.0, sheet.PageSetup.LeftMargin);
            var stub = (Excel.Worksheet)((AbstractObjectClass)sheet).Object;
            Assert.Equal("$1:$2", stub.PageSetup.PrintTitleRows);
            Assert.Equal(2, stub.PageSetup.Orientation);

            // The break at A10 is at row 10, and the hyperlink puts its address into the cell's
            // value.
            sheet.HPagebreaks.Add(sheet.Range["A10"]);
            Assert.Equal(10, stub.HPagebreaks[1].Location.Row);
            sheet.Hyperlinks.Add(sheet.Range["B2"], "http://example.org", "");
            Assert.Equal("http://example.org", sheet.Cells[2, 2].Value);
            Assert.Equal("http://example.org", stub.Hyperlinks[1].Address);

            sheet.Cells[4, 3].Value = 42;
            // Once the workbook name exists, Range accepts "Answer" in place of C4.
            book.Names.Add("Answer", sheet.Range["C4"]);
            Assert.Equal(42.0, sheet.Range["Answer"].Value);

            // Each argument less one: (3, 2) gives 2 split rows and 1 split column.
            app.ActiveWindow.FreezePanes(3, 2);
            var window = Host.ActiveWindow;
            Assert.True(window.FreezePanes);
            Assert.Equal(2, window.SplitRow);
            Assert.Equal(1, window.SplitColumn);
        }

        [Fact]
        public void RunMacroRunsTheMacroOfTheScript()
        {
            // A script whose sub is Other throws. A script declaring Test runs it by the name
            // "Test" with the arguments in order.
            Assert.Throws<Exception>(() => book.RunMacro("Sub Other()\nEnd Sub"));
            book.RunMacro("Sub Test(a, b)\nEnd Sub", 1, "two");
            Assert.Equal(new object[] { "Test", 1, "two" }, Host.MacrosRun[0]);
        }

        [Fact]
        public void EmptySheetIsNotSavedToWord()
        {
            // SaveToWord on a sheet with no content returns false.
            Assert.False(sheet.SaveToWord(null));
        }
    }
}
