/*
 * Exercises the OpenOffice Calc side of the Excel-style connector by checking both what the
 * wrappers return and what they write into the Calc document they wrap. xUnit builds a fresh
 * instance for each fact, so the constructor registers COM activation, starts an Application, adds
 * one workbook and keeps its first sheet. The Doc, Raw and Prop helpers reach through a wrapper's
 * public Object property to the Calc object behind it. That lets assertions read Calc-side state
 * such as justification codes, widths in Calc units and formula text. Excel constants and 1-based
 * indexes go in, and Calc values and 0-based positions come out.
 */
using System;
using System.IO;
using Lanrinix.Common.ExcelConnector.Interfaces;
using Lanrinix.Common.ExcelConnector.OO;
using Stubs;
using Stubs.OpenOffice;
using Xunit;

namespace Lanrinix.Tests
{
    public class CommonExcelOoTests
    {
        private readonly Application app;
        private readonly IWorkBook book;
        private readonly IWorkSheet sheet;

        /// <summary>
        /// Install has to run before the Application is built, because the constructor activates
        /// Calc through COM. WorkSheets is 1-based, so [1] is the first sheet.
        /// </summary>
        public CommonExcelOoTests()
        {
            ComActivation.Install();
            app = new Application();
            book = app.WorkBooks.Add();
            sheet = book.WorkSheets[1];
        }

        /// <summary>
        /// Reads the public Object property by reflection, so any wrapper type works. On a type
        /// without that property GetProperty returns null and the call throws
        /// NullReferenceException.
        /// </summary>
        private static object Host(object wrapper) { return wrapper.GetType().GetProperty("Object").GetValue(wrapper); }
        private CalcDocument Doc { get { return (CalcDocument)Host(book); } }
        private Spreadsheet Raw { get { return (Spreadsheet)Host(sheet); } }
        /// <summary>
        /// Find takes a 0-based row and then a column, so Prop(1, 1, ...) reads B2.
        /// getCellByPosition, used elsewhere, takes the column first.
        /// </summary>
        private object Prop(int row, int column, string name) { return Raw.Find(row, column).Properties[name]; }

        [Fact]
        public void StartsShowsWorkbooksFreezesPanesAndCloses()
        {
            Assert.True(app.Visible);
            Assert.True(Doc.Frame.Window.Visible);
            // Setting Visible to false hides the window of a workbook that is already open and of
            // one added afterwards.
            app.Visible = false;
            app.ScreenUpdating = false;
            app.DisplayAlerts = false;
            Assert.False(Doc.Frame.Window.Visible);
            Assert.False(((CalcDocument)Host(app.WorkBooks.Add())).Frame.Window.Visible);
            // Adding a second workbook leaves ActiveWorkbook on the first one.
            Assert.Same(Doc, Host(app.ActiveWorkbook));
            // The collection is 1-based and holds two workbooks, so both 0 and 3 are out of range
            // and give null instead of throwing.
            Assert.NotNull(app.WorkBooks[2]);
            Assert.Null(app.WorkBooks[3]);
            Assert.Null(app.WorkBooks[0]);
            Assert.Same(app, book.Parent);
            Assert.Equal("Sheet1", book.ActiveSheet.Name);

            // The arguments (2, 1) are stored as {1 - 1, 2 - 1}: each is reduced by one and the
            // order is swapped.
            app.ActiveWindow.FreezePanes(2, 1);
            Assert.Equal(new[] { 0, 1 }, Doc.Controller.FrozenAt);
            app.Close();
        }

        [Fact]
        public void CalcNotInstalledAndFailedCallsGiveLibraryErrors()
        {
            // With the service manager unregistered the constructor fails. The finally block
            // registers it again so that later facts can start Calc.
            ComActivation.Unregister("com.sun.star.ServiceManager");
            try
            {
                // Assert.Throws needs the exact Exception type, so the wrapper raises a plain
                // Exception with the library key and keeps the COM failure as InnerException.
                var ex = Assert.Throws<Exception>(() => new Application());
                Assert.Equal("CalcNotFound", ex.Message);
                Assert.NotNull(ex.InnerException);
            }
            finally { ComActivation.Register("com.sun.star.ServiceManager"); }

            var missing = Assert.Throws<Exception>(() => book.WorkSheets["Missing"]);
            // The message joins the error key with the Calc method that failed, then a newline and
            // the Calc exception type and message in parentheses.
            Assert.Equal("ErCalcgetByName\n (NoSuchElementException: Missing)", missing.Message);
        }

        [Fact]
        public void AddsWorkbookFromTemplateFile()
        {
            // The file holds a bracketed sheet name followed by cell values, the form the hosted
            // Calc loads: one sheet Prices with 2.5 in A1.
            string path = Path.Combine(Path.GetTempPath(), "lanrinix common template.txt");
            File.WriteAllText(path, "[Prices]\n2.5\n");
            var copy = app.WorkBooks.Add(path);
            Assert.Equal(2.5, copy.Sheets["Prices"].Cells[1, 1].Value);
            // An empty Url shows that the new document is not bound to the template path.
            Assert.Equal("", ((CalcDocument)Host(copy)).Url);
            File.Delete(path);
        }

        [Fact]
        public void AddsCopiesNamesAndDeletesWorksheets()
        {
            var sheets = book.WorkSheets;
            // Add with no arguments appends at the end. Each expected name is "new" plus the sheet
            // count before the add: 3, 4, then 5.
            Assert.Equal("new3", sheets.Add().Name);
            // A single argument is the sheet to insert before. A null first argument with a second
            // one inserts after that sheet.
            Assert.Equal("new4", sheets.Add(sheets["Sheet2"]).Name);
            Assert.Equal("new5", sheets.Add(null, sheets["Sheet1"]).Name);
            // Add(null, Sheet1) places new5 directly after Sheet1, ahead of new4, which was
            // inserted before Sheet2.
            Assert.Equal(new[] { "Sheet1", "new5", "new4", "Sheet2", "Sheet3", "new3" }, Doc.Sheets.Items.ConvertAll(s => s.Name).ToArray());
            // Index is 1-based over that order, and the indexer accepts an index as well as a
            // name.
            Assert.Equal(3, sheets["new4"].Index);
            Assert.Equal("new4", sheets[sheets[3].Index].Name);
            Assert.Equal("Sheet2", sheets["new4"].Next.Name);
            Assert.Equal("Sheet3", sheets["new4"].Next.Next.Name);
            Assert.Null(sheets["new3"].Next);
            // sheets[5] is Sheet3, whose Next is new3. Deleting new3 leaves five sheets, yet the
            // expected name is new6, because new5 is still in use.
            sheets[5].Next.Delete();
            Assert.Equal("new6", sheets.Add().Name);

            sheet.Cells[1, 1].Value = 4.0;
            // Copy with neither a before nor an after sheet. The copy is expected as Sheet1_6,
            // where 6 is the sheet count at that moment, and it carries A1's value.
            sheet.Copy(null, null);
            Assert.Equal(4.0, sheets["Sheet1_6"].Cells[1, 1].Value);
            sheets["Sheet3"].Name = "Totals";
            sheets["Totals"].Delete();
            // Six sheets before the copy and seven after it; deleting the renamed Sheet3 leaves 6.
            // hasByName confirms Calc no longer holds the new name.
            Assert.Equal(6, sheets.Count);
            Assert.False(Doc.Sheets.hasByName("Totals"));
        }

        [Fact]
        public void WritesAndReadsValuesTextAndFormulas()
        {
            // Integers read back as doubles, and a formula written through Value reads back as
            // formula text. Writing null clears the cell, so Text returns "".
            sheet.Cells[1, 1].Value = 2.5;
            sheet.Cells[2, 1].Value = 7;
            sheet.Cells[3, 1].Text = "total";
            sheet.Cells[4, 1].Value = "=A1+A2";
            sheet.Cells[5, 1].Value = "x";
            sheet.Cells[5, 1].Value = null;
            Assert.Equal(2.5, sheet.Cells[1, 1].Value);
            Assert.Equal(7.0, sheet.Cells[2, 1].Value);
            Assert.Equal("total", sheet.Range["A3"].Text);
            Assert.Equal("=A1+A2", sheet.Cells[4, 1].Value);
            Assert.Equal("", sheet.Cells[5, 1].Text);
            // An address with more than two parts, or an argument that is neither a string nor a
            // range, yields null rather than an exception.
            Assert.Null(sheet.Range["A1:B2:C3"]);
            Assert.Null(sheet.Range[1]);
        }

        [Fact]
        public void AddressesRangesByCornersAndRelativeCells()
        {
            // Two corner cells span C2:E4, so both counts are 3. Top and Left have no Calc value
            // and return -1.
            var block = sheet.Range[sheet.Cells[2, 3], sheet.Cells[4, 5]];
            Assert.Equal(3, block.Columns.Count);
            Assert.Equal(3, block.Rows.Count);
            Assert.Equal(-1, block.Top);
            Assert.Equal(-1, block.Left);
            // Cells on a range is relative to its top-left cell. From C2, [2, 3] is row 2+2-1 = 3
            // and column 3+3-1 = 5, which is E3, or 0-based (2, 4).
            sheet.Cells[2, 3].Cells[2, 3].Value = 9.0;
            Assert.Equal(9.0, Raw.Find(2, 4).Value);
            Assert.Same(sheet, block.WorkSheet);
        }

        [Fact]
        public void SetsR1C1FormulasAndRoundedValues()
        {
            // Relative R1C1 references resolve against the target cell: from B3, R[-2]C is B1 and
            // R[-1]C is B2. Calc separates arguments with semicolons.
            sheet.Cells[3, 2].FormulaR1C1 = "=SUM(R[-2]C:R[-1]C)";
            Assert.Equal("=SUM(B1:B2)", Raw.Find(2, 1).Formula);
            // RoundValue writes a ROUND formula rather than a number, with the digits as its
            // second argument.
            sheet.Cells[1, 1].RoundValue(2.5, 0);
            Assert.Equal("=ROUND(2.5;0)", Raw.Find(0, 0).Formula);
            sheet.Range["B3"].FormulaR1C1 = "=ROUND(R1C1;0)+ROUND(R2C1;0)";
            Assert.Equal("=ROUND(A1;0)+ROUND(A2;0)", Raw.Find(2, 1).Formula);
            // [2, 2] of B3:C4 is C4, which is 0-based (3, 2).
            sheet.Range["B3:C4"].Cells[2, 2].RoundValue(1.5, 0);
            Assert.Equal("=ROUND(1.5;0)", Raw.Find(3, 2).Formula);
            // Only R/C references are rewritten. TRUE and ROW() stay unchanged, and row 100000 is
            // kept even though Rows.Count reports 65536.
            sheet.Cells[1, 2].FormulaR1C1 = "=IF(TRUE;R100000C1;0)+ROW()";
            Assert.Equal("=IF(TRUE;A100000;0)+ROW()", Raw.Find(0, 1).Formula);
        }

        [Fact]
        public void FormatsAlignsAndWrapsCells()
        {
            var range = sheet.Range["A1:B2"];
            // The format is set before the value, so B2 still shows 0.25 as 25%.
            range.NumberFormat = "0%";
            // Excel constants map to Calc justify codes: -4131 (left) gives 1, -4107 (bottom)
            // gives 3, 1 (general) gives 0, -4108 (center) gives 2, and Right gives 3.
            range.HorizontalAlignment = -4131;
            range.VerticalAlignment = -4107;
            range.WrapText = true;
            sheet.Cells[2, 2].Value = 0.25;
            Assert.Equal("25%", Raw.getCellByPosition(1, 1).getString());
            Assert.Equal(1, Prop(1, 1, "horiJustify"));
            Assert.Equal(3, Prop(1, 1, "vertJustify"));
            Assert.Equal(true, Prop(1, 1, "isTextWrapped"));
            sheet.Range["C1"].HorizontalAlignment = 1;
            sheet.Range["C1"].VerticalAlignment = -4108;
            Assert.Equal(0, Prop(0, 2, "horiJustify"));
            Assert.Equal(2, Prop(0, 2, "vertJustify"));
            sheet.Range["D1"].HorizontalAlignment = (int)Lanrinix.Common.ExcelConnector.Consts.HorizontalAlignment.Right;
            Assert.Equal(3, Prop(0, 3, "horiJustify"));
            sheet.Range["D1"].NumberFormat = "0.000";
            sheet.Range["D2"].NumberFormat = "0.000";
            sheet.Range["D1"].Value = 2.5;
            Assert.Equal("2.500", Raw.getCellByPosition(3, 0).getString());
            // The same format string on two cells gives both the same Calc number format key.
            Assert.Equal(Prop(0, 3, "NumberFormat"), Prop(1, 3, "NumberFormat"));
        }

        [Fact]
        public void SetsAndReadsFont()
        {
            var font = sheet.Range["B1"].Font;
            font.Size = 12;
            font.Bold = true;
            font.Italic = true;
            font.Underline = true;
            font.Name = "Times";
            Assert.Equal(12, font.Size);
            Assert.True(font.Bold && font.Italic && font.Underline);
            Assert.Equal("Times", font.Name);
            font.Bold = false;
            font.Italic = false;
            font.Underline = false;
            Assert.False(font.Bold || font.Italic || font.Underline);
        }

        [Fact]
        public void ColorsInteriorsAndBordersByExcelColorIndex()
        {
            // ColorIndex follows the Excel palette: 4 gives 0x00FF00, 56 gives 0x333333 and 3
            // gives 0xFF0000.
            sheet.Range["A1"].Interior.ColorIndex = 4;
            sheet.Range["A2"].Interior.ColorIndex = 56;
            Assert.Equal(0x00FF00, Prop(0, 0, "cellBackColor"));
            Assert.Equal(0x333333, Prop(1, 0, "cellBackColor"));

            var borders = sheet.Range["A1:B2"].Borders;
            // LineStyle 1 on the whole range sets a line width of 100, checked here on B2.
            borders.LineStyle = 1;
            Assert.Equal(100, Raw.Find(1, 1).Lines[3].innerLineWidth);
            sheet.Range["A1:B2"].Borders.ColorIndex = 3;
            Assert.Equal(0xFF0000, Raw.Find(0, 0).Lines[0].color);
            // Borders[8] changes only one line of C1: weight 2 sets Lines[1] to 20 while Lines[3]
            // stays 0.
            sheet.Range["C1"].Borders[8].Weight = 2;
            Assert.Equal(20, Raw.Find(0, 2).Lines[1].innerLineWidth);
            Assert.Equal(0, Raw.Find(0, 2).Lines[3].innerLineWidth);
        }

        [Fact]
        public void ConvertsColumnWidthsAndRowHeights()
        {
            var range = sheet.Range["A1:B1"];
            // Widths convert at 186.4 Calc units per width unit, so 10 gives 1864 and 5 gives 932,
            // and reading back divides by the same factor.
            range.ColumnWidth = 10;
            // Heights do not round-trip: 10 is stored as 354 and reads back as 354 / 35.5, about
            // 9.972.
            range.RowHeight = 10;
            Assert.Equal(1864, Raw.Widths[1]);
            Assert.Equal(354, Raw.Heights[0]);
            Assert.Equal(10, range.ColumnWidth, 6);
            Assert.Equal(354 / 35.5, range.RowHeight, 6);
            // Columns accepts a letter or a 1-based number, so "C" and 3 are Calc column 2.
            sheet.Columns["C"].ColumnWidth = 5;
            Assert.Equal(932, Raw.Widths[2]);
            Assert.Equal(5, sheet.Columns[3].ColumnWidth, 6);
        }

        [Fact]
        public void MergesCopiesInsertsAndDeletesCells()
        {
            sheet.Range["B2:C3"].Merge();
            // The merged area is kept as 0-based corners, from B2 (1, 1) to C3 (2, 2).
            Assert.Equal(new[] { 1, 1, 2, 2 }, Raw.MergedAreas[0]);

            sheet.Cells[1, 1].Value = 1.0;
            sheet.Cells[2, 1].Value = 2.0;
            sheet.Range["A1:A2"].Copy(sheet.Range["D1"]);
            Assert.Equal(2.0, sheet.Cells[2, 4].Value);
            // -4121 shifts down: A1's 1.0 moves to A2 and the 2.0 from A2 moves to A3.
            sheet.Range["A1"].Insert(-4121);
            Assert.Equal(1.0, sheet.Cells[2, 1].Value);
            // -4161 shifts right: 1.0 moves from A2 to B2, leaving A2 empty.
            sheet.Range["A2"].Insert(-4161);
            Assert.Equal(1.0, sheet.Cells[2, 2].Value);
            // Delete with no argument shifts up, bringing 2.0 from A3 into A2.
            sheet.Range["A2"].Delete();
            Assert.Equal(2.0, sheet.Cells[2, 1].Value);
            // -4159 shifts left, pulling 1.0 from B2 into A2.
            sheet.Range["A2"].Delete(-4159);
            Assert.Equal(1.0, sheet.Cells[2, 1].Value);
        }

        [Fact]
        public void AddsVisibleCommentsWithText()
        {
            var cell = sheet.Range["C4"];
            // AddComment creates the Calc annotation that Text and Visible then write, and it is
            // the sheet's only annotation.
            cell.AddComment();
            cell.Comment.Text("see note");
            cell.Comment.Visible = true;
            var note = Raw.Find(3, 2).Annotation;
            Assert.Equal("see note", note.String);
            Assert.True(note.IsVisible);
            Assert.Equal(1, Raw.getAnnotations().getCount());
        }

        [Fact]
        public void WorksWithColumns()
        {
            sheet.Cells[1, 1].Value = "wide text";
            // AutoFit is expected to give 200 per character plus 100, so the 9 characters of "wide
            // text" give 1900.
            sheet.Columns[1].AutoFit();
            Assert.Equal(9 * 200 + 100, Raw.Widths[0]);
            sheet.Columns[1].Copy(sheet.Columns[2]);
            Assert.Equal("wide text", sheet.Cells[1, 2].Value);
            // The copy is already in column B, so inserting before A moves the two texts to
            // columns B and C.
            sheet.Columns[1].Insert();
            Assert.Equal("wide text", sheet.Cells[1, 3].Value);
            // The grouping is checked on 0-based column 1, which is B.
            sheet.Range["A1:B1"].Columns.Group();
            Assert.Equal(1, Raw.ColumnLevels[1]);
            sheet.Columns.AutoFit();
            Assert.Equal(9 * 200 + 100, Raw.Widths[2]);
            Assert.Equal(256, sheet.Columns.Count);
            // Letters work for Insert and Copy too: C moves to D, then D is copied to J, column
            // 10.
            sheet.Columns["C"].Insert();
            Assert.Equal("wide text", sheet.Cells[1, 4].Value);
            sheet.Columns["D"].Copy(sheet.Columns["J"]);
            Assert.Equal("wide text", sheet.Cells[1, 10].Value);
        }

        [Fact]
        public void WorksWithRows()
        {
            sheet.Cells[1, 1].Value = 1.0;
            sheet.Cells[2, 1].Value = 2.0;
            sheet.Cells[4, 1].Value = 4.0;
            var two = sheet.Rows["1:2"];
            // Each row of the range is set, so row 2 (0-based 1) stores 354.
            two.RowHeight = 10;
            Assert.Equal(354, Raw.Heights[1]);
            two.NumberFormat = "0.00";
            // Calc keeps NumberFormat as a format key, not as the format string.
            Assert.Equal(2, Prop(1, 0, "NumberFormat"));
            two.Copy(sheet.Rows[6]);
            Assert.Equal(2.0, sheet.Cells[7, 1].Value);
            // Column A after the copy: inserting row 1 moves 1.0, 2.0 and 4.0 to rows 2, 3 and 5.
            // Deleting 2:3 brings 4.0 to row 3, inserting 2:4 pushes it to row 6, and deleting 2:4
            // brings it back to row 3.
            sheet.Rows[1].Insert();
            Assert.Equal(1.0, sheet.Cells[2, 1].Value);
            sheet.Rows["2:3"].Delete();
            Assert.Equal(4.0, sheet.Cells[3, 1].Value);
            sheet.Rows["2:4"].Insert();
            Assert.Equal(4.0, sheet.Cells[6, 1].Value);
            sheet.Rows["2:4"].Delete();
            // The row grouping is checked on 0-based row 2.
            sheet.Range["A1:A3"].Rows.Group();
            Assert.Equal(1, Raw.RowLevels[2]);
            sheet.Rows[3].RowHeight = 30;
            // AutoFit, on one row or on all of them, resets a row set to 30 to Calc's default
            // height.
            sheet.Rows[3].AutoFit();
            Assert.Equal(Spreadsheet.DefaultHeight, Raw.Heights[2]);
            // A boxed int selects the same row as the plain number.
            sheet.Rows[(object)3].RowHeight = 30;
            sheet.Rows.AutoFit();
            Assert.Equal(Spreadsheet.DefaultHeight, Raw.Heights[2]);
            Assert.Equal(65536, sheet.Rows.Count);
        }

        [Fact]
        public void MembersWithoutCalcCounterpartDoNothing()
        {
            // None of the calls below has a Calc counterpart, and none may throw or change the
            // sheet. Numeric getters return -1.
            var range = sheet.Range["A1"];
            range.Value = 1.0;
            book.Saved = true;
            sheet.PageSetup.PrintTitleRows = "$1:$1";
            Assert.Equal(-1, sheet.PageSetup.LeftMargin);
            sheet.HPagebreaks.Add(range);
            sheet.Outline.AutomaticStyles = true;
            sheet.Hyperlinks.Add(range, "http://localhost/", "");
            sheet.Protect();
            sheet.Select();
            sheet.Activate();
            range.Sort(range);
            range.Hidden = true;
            range.AutoOutline();
            range.ClearOutline();
            range.ClearContents();
            range.Clear();
            range.BorderAround(1);
            range.Orientation = 90;
            range.Select();
            range.Interior.Pattern = 1;
            Assert.Equal(-1, range.Characters(1, 1).Font.Size);
            range.Comment.Shape.TextFrame.AutoSize = true;
            // On a whole row, alignment, font and interior do nothing as well, although the same
            // settings act on a range.
            var row = sheet.Rows[1];
            row.ClearContents();
            row.HorizontalAlignment = -4108;
            row.Font.Bold = true;
            row.Interior.ColorIndex = 3;
            // The value survives ClearContents and Clear, and no Calc property was set on A1.
            Assert.Equal(1.0, range.Value);
            Assert.Empty(Raw.Find(0, 0).Properties);
        }
    }
}
