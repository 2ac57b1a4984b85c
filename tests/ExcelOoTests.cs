/*
 * Runs the OpenOffice Calc connector against in-process Stubs objects. The constructor installs
 * the stub COM activation, starts an Application, adds one workbook and keeps its first sheet.
 * Each test drives the connector's Excel-style interfaces, then checks the Stubs objects
 * underneath, reached by casting a wrapper to AbstractObjectClass and reading Object. The
 * connector's Cells, Rows and Columns take one-based positions, while Find takes zero-based row
 * then column and getCellByPosition takes zero-based column then row, so each assertion shifts by
 * one. xUnit builds a new instance for each test, so every test starts with a fresh workbook.
 */
using System;
using System.IO;
using System.Reflection;
using Lanrinix.ExcelConnector;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.ExcelConnector.OO;
using Stubs;
using Stubs.OpenOffice;
using Xunit;

namespace Lanrinix.Tests
{
    public class ExcelOoTests
    {
        /// <summary>
        /// Shared by all tests in an instance; sheet is the first worksheet of book, and Raw and
        /// Doc unwrap these two.
        /// </summary>
        private readonly Application app;
        private readonly IWorkBook book;
        private readonly IWorkSheet sheet;

        public ExcelOoTests()
        {
            ComActivation.Install();
            app = new Application();
            book = app.WorkBooks.Add();
            sheet = book.WorkSheets[1];
        }

        /// <summary>
        /// Unwraps the workbook wrapper to the stub Calc document, exposing frames, controller and
        /// sheet list for direct checks.
        /// </summary>
        private CalcDocument Doc { get { return (CalcDocument)((AbstractObjectClass)book).Object; } }
        private Spreadsheet Raw { get { return (Spreadsheet)((AbstractObjectClass)sheet).Object; } }
        /// <summary>
        /// Reads a stored cell property by zero-based position, so Prop(1, 1, ...) is cell B2 and
        /// Prop(0, 3, ...) is D1.
        /// </summary>
        private object Prop(int row, int column, string name) { return Raw.Find(row, column).Properties[name]; }

        [Fact]
        public void StartsWithVisibleWorkbooksAndFreezesPanes()
        {
            // A freshly added workbook starts with a visible window.
            Assert.True(Doc.Frame.Window.Visible);
            // Setting Visible on the application also hides windows of workbooks that are already
            // open.
            app.Visible = false;
            Assert.False(Doc.Frame.Window.Visible);
            // Workbooks added after Visible was cleared start hidden as well.
            var second = (CalcDocument)((AbstractObjectClass)app.WorkBooks.Add()).Object;
            Assert.False(second.Frame.Window.Visible);
            Assert.Equal(2, app.WorkBooks.Count);
            // ActiveWorkbook is still the first document after a second one is added.
            Assert.Same(Doc, ((AbstractObjectClass)app.ActiveWorkbook).Object);
            // Workbook indexing is one-based; with two books, 0 and 3 are out of range and return
            // null instead of throwing.
            Assert.Null(app.WorkBooks[0]);
            Assert.Null(app.WorkBooks[3]);

            // The controller records the pair the connector passes on for arguments 2 and 3, which
            // the next line pins as 2, 1.
            app.ActiveWindow.FreezePanes(2, 3);
            Assert.Equal(new[] { 2, 1 }, Doc.Controller.FrozenAt);
            app.Dispose();
        }

        [Fact]
        public void CalcNotInstalledGivesLibraryError()
        {
            // Removing the ServiceManager registration makes Application construction fail; the
            // finally block restores it so later tests in the same process can still start Calc.
            ComActivation.Unregister("com.sun.star.ServiceManager");
            try
            {
                // Throws<Exception> demands exactly System.Exception, not a subclass; the message
                // is fixed text and the activation failure is kept as InnerException.
                var ex = Assert.Throws<Exception>(() => new Application());
                Assert.Equal("Список вычислителей пуст.", ex.Message);
                Assert.NotNull(ex.InnerException);
            }
            finally { ComActivation.Register("com.sun.star.ServiceManager"); }
        }

        [Fact]
        public void AddsWorkbookFromTemplateFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "lanrinix oo template.txt");
            // In the template format used here, a bracketed line names a sheet, each further line
            // is a row and tabs split columns, so 1.5 lands in A1, Name in B1 and the formula in
            // A2.
            File.WriteAllText(path, "[Data]\n1.5\tName\n=A1*2\n");
            var copy = app.WorkBooks.Add(path);
            var data = copy.WorkSheets["Data"];
            Assert.Equal(1.5, data.Cells[1, 1].Value);
            Assert.Equal("Name", data.Cells[1, 2].Value);
            Assert.Equal("=A1*2", data.Cells[2, 1].Value);
            // The new workbook's Url is empty, so it is not bound to the template's path.
            Assert.Equal("", ((CalcDocument)((AbstractObjectClass)copy).Object).Url);
            File.Delete(path);
        }

        [Fact]
        public void AddsCopiesNamesAndDeletesWorksheets()
        {
            var sheets = book.WorkSheets;
            // Add with no arguments appends at the end of the sheet list.
            Assert.Equal("new3", sheets.Add().Name);
            // A first argument inserts the new sheet before that sheet; Type.Missing in that slot
            // with a second argument inserts after the given sheet instead.
            Assert.Equal("new4", sheets.Add(sheets["Sheet2"]).Name);
            Assert.Equal("new5", sheets.Add(Type.Missing, sheets["Sheet1"]).Name);
            // Order after the three adds: new5 sits right after Sheet1, new4 right before Sheet2,
            // new3 at the end.
            Assert.Equal(new[] { "Sheet1", "new5", "new4", "Sheet2", "Sheet3", "new3" }, Doc.Sheets.Items.ConvertAll(s => s.Name).ToArray());
            // Index is one-based, so new5 in second place reports 2, and indexing the collection
            // by that number returns the same sheet.
            Assert.Equal(2, sheets["new5"].Index);
            Assert.Equal("new5", sheets[sheets[2].Index].Name);
            Assert.Equal("new4", sheets["new5"].Next.Name);
            Assert.Equal("Sheet2", sheets["new5"].Next.Next.Name);
            // Next on the last sheet returns null.
            Assert.Null(sheets["new3"].Next);
            // sheets[5] is Sheet3, so its Next, new3, is deleted; the following Add is then named
            // new6, not new3 again.
            sheets[5].Next.Delete();
            Assert.Equal("new6", sheets.Add().Name);

            sheet.Cells[1, 1].Value = 4.0;
            // Copy with both targets null adds a copy named Sheet1_6 that carries A1's value,
            // raising the count from 6 to 7.
            sheet.Copy(null, null);
            Assert.Equal(4.0, sheets["Sheet1_6"].Cells[1, 1].Value);
            Assert.Equal(7, sheets.Count);

            sheets["Sheet2"].Name = "Q1_2024";
            // The lookup written with a hyphen finds the sheet renamed with an underscore, so name
            // matching treats the two alike here.
            Assert.Equal("Q1_2024", sheets["Q1-2024"].Name);
            sheets["Q1_2024"].Delete();
            Assert.Equal(6, sheets.Count);
            // Looking up a deleted sheet name throws, unlike Range with an invalid address, which
            // returns null.
            Assert.ThrowsAny<Exception>(() => sheets["Q1_2024"]);
        }

        [Fact]
        public void WritesAndReadsValuesTextAndFormulas()
        {
            sheet.Cells[1, 1].Value = 2.5;
            // An int is stored as a number and reads back as the double 7.0.
            sheet.Cells[2, 1].Value = 7;
            sheet.Cells[3, 1].Value = "total";
            // Text starting with = is stored as a formula, and Value returns the formula text
            // rather than a result.
            sheet.Cells[4, 1].Text = "=A1+A2";
            sheet.Cells[5, 1].Value = "x";
            // Assigning null clears the cell; an empty cell reads back as an empty string, not
            // null.
            sheet.Cells[5, 1].Value = null;
            Assert.Equal(2.5, sheet.Cells[1, 1].Value);
            Assert.Equal(7.0, sheet.Cells[2, 1].Value);
            Assert.Equal("total", sheet.Range["A3"].Text);
            Assert.Equal("=A1+A2", sheet.Cells[4, 1].Value);
            Assert.Equal("", sheet.Cells[5, 1].Value);
            Assert.Null(sheet.Range["not a cell"]);
        }

        [Fact]
        public void AddressesRangesByNameCornersAndRelativeCells()
        {
            // Two cell wrappers as corners give C2:E4, whose Top and Left are the one-based row 2
            // and column 3 and which spans 3 columns.
            var block = sheet.Range[sheet.Cells[2, 3], sheet.Cells[4, 5]];
            Assert.Equal(2, block.Top);
            Assert.Equal(3, block.Left);
            Assert.Equal(3, block.Columns.Count);
            // Cells on a range is relative to its top-left corner: from C2, row 2 and column 3
            // land on row 3, column 5 (E3), zero-based (2, 4).
            sheet.Cells[2, 3].Cells[2, 3].Value = 9.0;
            Assert.Equal(9.0, Raw.Find(2, 4).Value);
            // Column 300 reports Left 256, the column limit this connector uses, as Columns.Count
            // shows later.
            Assert.Equal(256, sheet.Cells[1, 300].Left);
        }

        [Fact]
        public void SetsR1C1FormulasAndRoundedValues()
        {
            // From B3, R[-2]C and R[-1]C become B1:B2 and RC[-1] becomes A3; argument commas turn
            // into semicolons in the stored formula.
            sheet.Cells[3, 2].FormulaR1C1 = "=SUM(R[-2]C:R[-1]C,RC[-1])";
            Assert.Equal("=SUM(B1:B2;A3)", Raw.Find(2, 1).Formula);
            // RoundValue turns the comma decimal in the string into a dot and wraps it in ROUND
            // with a semicolon separator.
            sheet.Cells[1, 1].RoundValue("3,14159", 2);
            Assert.Equal("=ROUND(3.14159;2)", Raw.Find(0, 0).Formula);
            sheet.Range["B3"].FormulaR1C1 = "=ROUND(R1C1;0)+ROUND(R2C1;0)";
            Assert.Equal("=ROUND(A1;0)+ROUND(A2;0)", Raw.Find(2, 1).Formula);
            // Cells[2, 2] inside B3:C4 is C4, zero-based (3, 2), so the ROUND formula goes there.
            sheet.Range["B3:C4"].Cells[2, 2].RoundValue(1.5, 0);
            Assert.Equal("=ROUND(1.5;0)", Raw.Find(3, 2).Formula);
            // Absolute row numbers are copied as-is even past 65536, semicolons already in the
            // text stay and ROW() without arguments is left untouched.
            sheet.Cells[1, 2].FormulaR1C1 = "=IF(TRUE;R100000C1;0)+ROW()";
            Assert.Equal("=IF(TRUE;A100000;0)+ROW()", Raw.Find(0, 1).Formula);
        }

        [Fact]
        public void FormatsAlignsAndWrapsCells()
        {
            var range = sheet.Range["A1:B2"];
            // Setting formats on A1:B2 reaches every cell; the checks read B2 via Prop(1, 1).
            range.NumberFormat = "0.00";
            range.HorizontalAlignment = (int)Consts.HorizontalAlignment.Right;
            range.VerticalAlignment = -4160;
            range.WrapText = true;
            sheet.Cells[1, 1].Value = 2.5;
            // getCellByPosition takes column then row; its string shows the value rendered with
            // the 0.00 format.
            Assert.Equal("2.50", Raw.getCellByPosition(0, 0).getString());
            // The format string is stored as a number key (2 for 0.00), Right maps to horiJustify
            // 3 and -4160 maps to vertJustify 1.
            Assert.Equal(2, Prop(1, 1, "NumberFormat"));
            Assert.Equal(3, Prop(1, 1, "horiJustify"));
            Assert.Equal(1, Prop(1, 1, "vertJustify"));
            Assert.True(sheet.Range["B2"].WrapText);
            sheet.Range["C1"].HorizontalAlignment = -4108;
            sheet.Range["C1"].VerticalAlignment = 1;
            // Here -4108 maps to horiJustify 2, and vertical value 1 maps to vertJustify 0.
            Assert.Equal(2, Prop(0, 2, "horiJustify"));
            Assert.Equal(0, Prop(0, 2, "vertJustify"));
            sheet.Range["D1"].NumberFormat = "#,##0.00$";
            sheet.Range["D2"].NumberFormat = "#,##0.00$";
            sheet.Range["D1"].Value = 1234.5;
            Assert.Equal("1,234.50$", Raw.getCellByPosition(3, 0).getString());
            // The same custom format string set on two cells resolves to one key, and renders
            // 1234.5 as 1,234.50$.
            Assert.Equal(Prop(0, 3, "NumberFormat"), Prop(1, 3, "NumberFormat"));
        }

        [Fact]
        public void SetsAndReadsFont()
        {
            // The Font object fetched once keeps reading the cell's current settings after each
            // assignment, and a newly fetched Font sees them too.
            var font = sheet.Range["A1"].Font;
            font.Size = 14;
            font.Bold = true;
            font.Italic = true;
            font.Underline = true;
            font.Name = "Courier";
            Assert.Equal(14, font.Size);
            Assert.True(font.Bold);
            Assert.True(font.Italic);
            Assert.True(font.Underline);
            Assert.Equal("Courier", sheet.Range["A1"].Font.Name);
            font.Underline = false;
            font.Bold = false;
            font.Italic = false;
            Assert.False(font.Underline || font.Bold || font.Italic);
        }

        [Fact]
        public void ColorsInteriorsByExcelColorIndex()
        {
            // Excel palette indexes are converted to RGB: 3 gives 0xFF0000, 5 gives 0x0000FF and
            // 56 gives 0x333333.
            sheet.Range["A1"].Interior.ColorIndex = 3;
            sheet.Range["A2"].Interior.ColorIndex = 5;
            sheet.Range["A3"].Interior.ColorIndex = 56;
            Assert.Equal(0xFF0000, Prop(0, 0, "cellBackColor"));
            Assert.Equal(0x0000FF, Prop(1, 0, "cellBackColor"));
            Assert.Equal(0x333333, Prop(2, 0, "cellBackColor"));
        }

        [Fact]
        public void DrawsBordersWithWeightAndColor()
        {
            var borders = sheet.Range["A1:B2"].Borders;
            borders.Weight = 4;
            borders[9].ColorIndex = 3;
            borders.ColorIndex = -4105;
            var a1 = Raw.Find(0, 0).Lines;
            var b2 = Raw.Find(1, 1).Lines;
            Assert.Equal(200, a1[0].innerLineWidth);
            Assert.Equal(200, b2[3].innerLineWidth);
            Assert.Equal(0, b2[3].color);
            sheet.Range["C1"].Borders[10].Weight = -4138;
            Assert.Equal(100, Raw.Find(0, 2).Lines[2].innerLineWidth);
            Assert.Equal(0, Raw.Find(0, 2).Lines[0].innerLineWidth);
        }

        [Fact]
        public void ConvertsColumnWidthsAndRowHeights()
        {
            var range = sheet.Range["B2:C3"];
            // Width 20 becomes 3728 (186.4 per unit) on each column of B:C; height 15 becomes 532
            // on rows 2 and 3.
            range.ColumnWidth = 20;
            range.RowHeight = 15;
            Assert.Equal(3728, Raw.Widths[2]);
            Assert.Equal(532, Raw.Heights[1]);
            Assert.Equal(20, range.ColumnWidth, 2);
            // Heights read back as stored value divided by 35.5, so 532 gives about 14.986, hence
            // the tolerance of 6 decimals.
            Assert.Equal(532 / 35.5, sheet.Rows[3].RowHeight, 6);
            // Columns by number and by letter reach the same column; D is zero-based width 3, and
            // 10 gives 1864.
            sheet.Columns[4].ColumnWidth = 10;
            Assert.Equal(1864, Raw.Widths[3]);
            Assert.Equal(10, sheet.Columns["D"].ColumnWidth, 6);
        }

        [Fact]
        public void MergesCopiesInsertsAndDeletesCells()
        {
            sheet.Range["A1:B1"].Merge();
            // The four numbers match A1:B1 read as start column, start row, end column, end row,
            // all zero-based.
            Assert.Equal(new[] { 0, 0, 1, 0 }, Raw.MergedAreas[0]);

            sheet.Cells[1, 1].Value = 1.0;
            sheet.Cells[2, 1].Value = 2.0;
            sheet.Range["A1"].Copy(sheet.Range["C5"]);
            Assert.Equal(1.0, sheet.Cells[5, 3].Value);

            // Trace with A1 = 1 and A2 = 2: -4121 on A1 pushes cells down (A2 = 1, A3 = 2); -4161
            // on A2 pushes it right (B2 = 1); Delete with no argument pulls A3 up into A2; -4159
            // pulls B2 left into A2.
            sheet.Range["A1"].Insert(-4121);
            Assert.Equal(1.0, sheet.Cells[2, 1].Value);
            sheet.Range["A2"].Insert(-4161);
            Assert.Equal(1.0, sheet.Cells[2, 2].Value);
            sheet.Range["A2"].Delete();
            Assert.Equal(2.0, sheet.Cells[2, 1].Value);
            sheet.Range["A2"].Delete(-4159);
            Assert.Equal(1.0, sheet.Cells[2, 1].Value);
        }

        [Fact]
        public void AddsVisibleCommentsWithText()
        {
            var cell = sheet.Range["B3"];
            // AddComment must run before Comment is used; the single annotation is the same object
            // attached to B3, zero-based (2, 1).
            cell.AddComment();
            cell.Comment.Text("check this");
            cell.Comment.Visible = true;
            var note = Raw.getAnnotations().getByIndex(0);
            Assert.Equal("check this", note.String);
            Assert.True(note.IsVisible);
            Assert.Same(note, Raw.Find(2, 1).Annotation);
        }

        [Fact]
        public void WorksWithColumns()
        {
            sheet.Cells[1, 1].Value = "a fairly long text";
            sheet.Cells[1, 2].Value = "b";
            sheet.Columns[1].AutoFit();
            // AutoFit gives 200 per character plus 100: the 18-character text in A1 yields 3700.
            Assert.Equal(18 * 200 + 100, Raw.Widths[0]);
            sheet.Columns[1].Copy(sheet.Columns[3]);
            Assert.Equal("a fairly long text", sheet.Cells[1, 3].Value);
            // Inserting column B moves b from B1 to C1 and the copied text from C1 to D1.
            sheet.Columns[2].Insert();
            Assert.Equal("b", sheet.Cells[1, 3].Value);
            sheet.Range["B1:C1"].Columns.Group();
            // Grouping B1:C1 raises the outline level recorded at zero-based index 2, column C.
            Assert.Equal(1, Raw.ColumnLevels[2]);
            sheet.Columns.AutoFit();
            // AutoFit on all columns sizes column C, now holding the one-character b, to 1 × 200 +
            // 100 = 300.
            Assert.Equal(1 * 200 + 100, Raw.Widths[2]);
            Assert.Equal(256, sheet.Columns.Count);
            sheet.Columns["C"].Insert();
            Assert.Equal("b", sheet.Cells[1, 4].Value);
            sheet.Columns["D"].Copy(sheet.Columns["J"]);
            Assert.Equal("b", sheet.Cells[1, 10].Value);
        }

        [Fact]
        public void WorksWithRows()
        {
            sheet.Cells[1, 1].Value = 1.0;
            sheet.Cells[2, 1].Value = 2.0;
            sheet.Cells[4, 1].Value = 4.0;
            // Trace with A1 = 1, A2 = 2, A4 = 4: copying rows 1:2 to row 6 fills A6 and A7;
            // inserting row 1 shifts to A2 = 1, A3 = 2, A5 = 4; deleting rows 2:3 brings 4 up to
            // A3; inserting and then deleting three rows at 2 moves it to A6 and back.
            var two = sheet.Rows["1:2"];
            two.RowHeight = 20;
            // Height 20 becomes 709 on both rows of the range.
            Assert.Equal(709, Raw.Heights[0]);
            Assert.Equal(709, Raw.Heights[1]);
            two.NumberFormat = "0.00";
            // A row-wide number format reaches the last column, zero-based 255.
            Assert.Equal(2, Prop(1, 255, "NumberFormat"));
            two.Copy(sheet.Rows[6]);
            Assert.Equal(2.0, sheet.Cells[7, 1].Value);
            sheet.Rows[1].Insert();
            Assert.Equal(1.0, sheet.Cells[2, 1].Value);
            sheet.Rows["2:3"].Delete();
            Assert.Equal(4.0, sheet.Cells[3, 1].Value);
            sheet.Rows["2:4"].Insert();
            Assert.Equal(4.0, sheet.Cells[6, 1].Value);
            sheet.Rows["2:4"].Delete();
            sheet.Rows[3].ClearContents();
            Assert.Equal("", sheet.Cells[3, 1].Value);
            sheet.Cells[5, 1].Value = 5.0;
            sheet.Cells[6, 1].Value = 6.0;
            sheet.Cells[7, 1].Value = 7.0;
            // ClearContents on rows 5:6 empties only those rows; row 7 keeps its value.
            sheet.Rows["5:6"].ClearContents();
            Assert.Equal("", sheet.Cells[5, 1].Value);
            Assert.Equal("", sheet.Cells[6, 1].Value);
            Assert.Equal(7.0, sheet.Cells[7, 1].Value);
            sheet.Range["A1:A2"].Rows.Group();
            Assert.Equal(1, Raw.RowLevels[1]);
            // AutoFit on a row resets it to Spreadsheet.DefaultHeight, as Rows.AutoFit then does
            // for row 1 after it was set to 30.
            sheet.Rows[5].AutoFit();
            Assert.Equal(Spreadsheet.DefaultHeight, Raw.getRows().getByIndex(4).height);
            sheet.Rows[1].RowHeight = 30;
            sheet.Rows.AutoFit();
            Assert.Equal(Spreadsheet.DefaultHeight, Raw.getRows().getByIndex(0).height);
            Assert.Equal(65536, sheet.Rows.Count);
        }

        [Fact]
        public void MembersWithoutCalcCounterpartDoNothing()
        {
            // Every call here runs without throwing; getters with no Calc counterpart return -1 or
            // false, and A1's value of 1.0 survives Clear and ClearContents on the range.
            var range = sheet.Range["A1"];
            range.Value = 1.0;
            app.ScreenUpdating = false;
            app.DisplayAlerts = false;
            book.Saved = true;
            book.Names.Add("first", range);
            book.RunMacro("Macro1");
            sheet.PageSetup.LeftMargin = 10;
            Assert.Equal(-1, sheet.PageSetup.LeftMargin);
            sheet.HPagebreaks.Add(range);
            sheet.Outline.AutomaticStyles = true;
            sheet.Hyperlinks.Add(range, "http://localhost/", "");
            sheet.Protect("secret");
            sheet.Select();
            sheet.Activate();
            range.Sort(range, 1);
            range.Clear();
            range.ClearContents();
            range.Hidden = true;
            Assert.False(range.Hidden);
            Assert.Equal(-1, range.Orientation);
            Assert.Equal(-1, range.Characters(1, 1).Font.Size);
            range.Comment.Shape.TextFrame.AutoSize = true;
            // Bold set on the whole row does not write charWeight onto A1.
            sheet.Rows[1].Font.Bold = true;
            sheet.Rows[1].Interior.ColorIndex = 3;
            Assert.Equal(1.0, range.Value);
            Assert.False(Raw.Find(0, 0).Properties.ContainsKey("charWeight"));
            Assert.False(sheet.SaveToWord(null));
        }
    }
}
