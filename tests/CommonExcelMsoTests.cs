/*
 * xUnit tests that drive the connector's Application, workbook, worksheet and range wrappers and
 * then check the results on the Excel objects from the Stubs namespace that each wrapper holds in
 * its Object property. xUnit builds a new instance of the class for each test. The constructor
 * installs COM activation, starts or attaches to Excel, adds a workbook and takes its first sheet.
 * The Raw helpers and Host reach those underlying objects, so assertions read state the wrapper
 * wrote instead of reading it back through the same wrapper.
 */
using System;
using System.IO;
using System.Reflection;
using Lanrinix.Common.ExcelConnector.Interfaces;
using Lanrinix.Common.ExcelConnector.MSO;
using Stubs;
using Xunit;
using Excel = Stubs.Excel;

namespace Lanrinix.Tests
{
    /// <summary>
    /// xUnit calls Dispose after each test, so the Excel started in the constructor is quit even
    /// when an assertion fails.
    /// </summary>
    public class CommonExcelMsoTests : IDisposable
    {
        /// <summary>
        /// sheet is the first worksheet of book, and book was added through app.
        /// </summary>
        private readonly Application app;
        private readonly IWorkBook book;
        private readonly IWorkSheet sheet;

        public CommonExcelMsoTests()
        {
            // Install runs before any Application is created; ExcelNotFoundKeepsTheCause shows
            // that creation fails once the Excel.Application class is unregistered.
            ComActivation.Install();
            app = new Application();
            book = app.WorkBooks.Add();
            // Worksheet collections are indexed from 1.
            sheet = book.WorkSheets[1];
        }

        public void Dispose() { app.Quit(); }

        /// <summary>
        /// The cast to AbstractObjectClass throws InvalidCastException if a wrapper is not of that
        /// class.
        /// </summary>
        private static Excel.CellRange Raw(IRange range) { return (Excel.CellRange)((AbstractObjectClass)range).Object; }
        private static Excel.Worksheet Raw(IWorkSheet ws) { return (Excel.Worksheet)((AbstractObjectClass)ws).Object; }
        /// <summary>
        /// Reference comparisons against this object tell attaching to a running Excel apart from
        /// starting a new one.
        /// </summary>
        private Excel.Application Host { get { return (Excel.Application)app.Object; } }

        [Fact]
        public void StartsAttachesToRunningExcelAndQuits()
        {
            app.Visible = false;
            app.ScreenUpdating = false;
            app.DisplayAlerts = false;
            Assert.False(Host.ScreenUpdating);
            Assert.False(Host.DisplayAlerts);

            // A second Application created while the first still runs attaches to the same Excel,
            // so both wrap one object.
            var attached = new Application();
            Assert.Same(app.Object, attached.Object);
            // Visible was set false above, so reading true here shows that attaching turned it
            // back on in the shared instance.
            Assert.True(Host.Visible);
            // Closing the attached wrapper leaves Excel running, and its active sheet is still the
            // first workbook's sheet.
            attached.Close();
            Assert.Same(Raw(sheet), Raw(attached.ActiveWorkbook.ActiveSheet));
            // A workbook's Parent is the same Application wrapper that added it, not a new
            // wrapper.
            Assert.Same(book.Parent, app);

            // With no instance running after Quit, the next Application starts a new Excel and
            // gets a different object.
            app.Quit();
            var fresh = new Application();
            Assert.NotSame(app.Object, fresh.Object);
            fresh.Dispose();
        }

        [Fact]
        public void ExcelNotFoundKeepsTheCause()
        {
            // Excel is quit first so that creation cannot attach to a running instance and has to
            // activate the class.
            app.Quit();
            ComActivation.Unregister("Excel.Application");
            // Re-registering in finally lets the next tests start Excel even when an assertion
            // fails.
            try
            {
                // The error is a plain Exception whose message is the key ExcelNotFound, with the
                // activation error kept as InnerException.
                var ex = Assert.Throws<Exception>(() => new Application());
                Assert.Equal("ExcelNotFound", ex.Message);
                Assert.NotNull(ex.InnerException);
            }
            finally { ComActivation.Register("Excel.Application"); }
        }

        [Fact]
        public void FailedCallNamesTheMember()
        {
            var ex = Assert.Throws<Exception>(() => Application.Invoke(app.Object, "NoSuchMember", BindingFlags.GetProperty, null));
            // The message starts with ErExcel and the member name, followed by a newline and " ("
            // before further detail.
            Assert.StartsWith("ErExcelNoSuchMember\n (", ex.Message);
        }

        [Fact]
        public void WorkbooksAddFromTemplateAndItem()
        {
            // GetTempFileName creates an empty file, which is overwritten with the template text;
            // finally deletes it on every path.
            string template = Path.GetTempFileName();
            File.WriteAllText(template, "[Prices]\nApple\t3\nPear\t=B1*2\n");
            try
            {
                var fromTemplate = app.WorkBooks.Add(template);
                // The expected 6.0 is the second row's =B1*2 with B1 = 3.
                Assert.Equal(6.0, fromTemplate.Sheets["Prices"].Cells[2, 2].Value);
                // The workbook added from the template becomes active with its Prices sheet
                // active, while the first book keeps Sheet1.
                Assert.Equal("Prices", app.ActiveWorkbook.ActiveSheet.Name);
                Assert.Equal("Sheet1", app.WorkBooks[1].WorkSheets[1].Name);
                fromTemplate.Saved = true;
                // Workbook 2 of the host is the one just added from the template.
                Assert.True(Host.Workbooks[2].Saved);
            }
            finally { File.Delete(template); }
        }

        [Fact]
        public void WorksheetsAddCopyRenameDeleteAndActivate()
        {
            // The three Add calls raise the total by three; the copy made below is deleted again,
            // so the total stays count + 3.
            int count = book.WorkSheets.Count;
            // A sheet given as the first argument is the Before position, so the new sheet takes
            // index 1.
            var first = book.WorkSheets.Add(sheet);
            Assert.Equal(1, first.Index);
            // Missing.Value skips Before, so sheet is the After position and the new sheet lands
            // right behind it.
            var last = book.WorkSheets.Add(Missing.Value, sheet);
            Assert.Equal(sheet.Index + 1, last.Index);
            last.Name = "Totals";
            Assert.Equal("Totals", sheet.Next.Name);
            book.WorkSheets.Add();
            Assert.Equal(count + 3, book.WorkSheets.Count);

            sheet.Cells[1, 1].Value = 5;
            // Copying after Totals puts the copy directly behind it, so Totals.Next is the copy,
            // and its A1 holds 5, read back as 5.0.
            sheet.Copy(Missing.Value, book.WorkSheets["Totals"]);
            var copy = book.WorkSheets["Totals"].Next;
            Assert.Equal(5.0, copy.Cells[1, 1].Value);
            copy.Delete();
            Assert.Equal(count + 3, book.WorkSheets.Count);

            last.Activate();
            Assert.Equal("Totals", book.ActiveSheet.Name);
            sheet.Select();
            Assert.Equal(sheet.Name, book.ActiveSheet.Name);

            // The password is stored on the raw sheet, and writing to a cell of a protected sheet
            // throws; Protect without a password still sets ProtectContents.
            sheet.Protect("pw");
            Assert.Equal("pw", Raw(sheet).Password);
            Assert.Throws<Exception>(() => sheet.Cells[1, 1].ClearContents());
            last.Protect();
            Assert.True(Raw(last).ProtectContents);
        }

        [Fact]
        public void RangesByCellsAddressAndCorners()
        {
            // Cells takes the row and then the column, so [2, 3] is C2.
            sheet.Cells[2, 3].Value = "x";
            Assert.Equal("x", sheet.Range["C2"].Text);
            var corner = sheet.Range["B2"];
            // Two corner cells give the block between them, A1 to D3, reported as an absolute
            // address.
            var block = sheet.Range[sheet.Cells[1, 1], sheet.Cells[3, 4]];
            Assert.Equal("$A$1:$D$3", Raw(block).Address);
            Assert.Equal(2, corner.Top);
            Assert.Equal(2, corner.Left);
            // Cells on a range counts from its top-left cell; since the block starts at A1, [2, 3]
            // is the sheet's C2.
            Assert.Equal("x", block.Cells[2, 3].Text);
            // Setting Text to "7" stores the number 7, read back as 7.0.
            block.Cells[1, 1].Text = "7";
            Assert.Equal(7.0, Raw(sheet.Range["A1"]).Value);
            Assert.Same(Raw(sheet), Raw(block.WorkSheet));

            // A bad address, a non-string range key or a non-integer Cells argument gives null
            // instead of throwing, and an empty cell's Text is null too.
            Assert.Null(sheet.Range["not an address"]);
            Assert.Null(sheet.Range[1.5]);
            Assert.Null(sheet.Cells["A1", 2]);
            Assert.Null(sheet.Cells[4, 4].Text);
        }

        [Fact]
        public void FormulasTakeLocalSeparatorsAndRound()
        {
            sheet.Cells[1, 1].Value = 2;
            sheet.Cells[1, 2].Value = 3;
            var sum = sheet.Cells[1, 3];
            // The formula uses ";" between arguments and "," as decimal mark; RC[-2] and RC[-1]
            // are A1 and B1 as seen from C1, so the sum is 2 + 3 = 5.
            sum.FormulaR1C1 = "=SUM(RC[-2];RC[-1])";
            Assert.Equal(5.0, sum.Value);
            // Here 1,5 means 1.5, so the result is 2 * 1.5 = 3.
            sum.FormulaR1C1 = "=RC[-2]*1,5";
            Assert.Equal(3.0, sum.Value);
            // RoundValue takes a value string in local format and a digit count, so "3,14159" with
            // 2 is stored as =ROUND(3.14159,2), which gives 3.14.
            sum.RoundValue("3,14159", 2);
            Assert.Equal(3.14, sum.Value);
            Assert.Equal("=ROUND(3.14159,2)", Raw(sum).FormulaR1C1);
        }

        [Fact]
        public void FormatsFontInteriorBordersAndCharacters()
        {
            var cell = sheet.Cells[1, 1];
            cell.Value = "Header";
            cell.NumberFormat = "0.00";
            // The alignment numbers go to the raw cell unchanged, as the checks below show.
            cell.HorizontalAlignment = -4108;
            cell.VerticalAlignment = -4160;
            cell.WrapText = true;
            cell.Orientation = 90;
            var raw = Raw(cell);
            Assert.Equal("0.00", raw.NumberFormat);
            Assert.Equal(-4108, raw.HorizontalAlignment);
            Assert.Equal(-4160, raw.VerticalAlignment);
            Assert.Equal(true, raw.WrapText);
            Assert.Equal(90, raw.Orientation);

            var font = cell.Font;
            font.Size = 14; font.Bold = true; font.Italic = true; font.Underline = true; font.Name = "Arial";
            Assert.True(cell.Font.Bold && cell.Font.Italic && cell.Font.Underline);
            Assert.Equal(14.0, cell.Font.Size);
            Assert.Equal("Arial", cell.Font.Name);
            // Characters counts from 1, so (2, 3) covers "ead" of "Header", which leaves character
            // 1 plain, and (6, 1) is the final "r".
            var part = cell.Characters(2, 3);
            part.Font.Superscript = true;
            Assert.True(part.Font.Superscript);
            Assert.False(cell.Characters(1, 1).Font.Superscript);
            cell.Characters(6, 1).Font.Subscript = true;
            Assert.True(cell.Characters(6, 1).Font.Subscript);

            cell.Interior.ColorIndex = 6;
            cell.Interior.Pattern = 1;
            Assert.Equal(6, raw.Interior.ColorIndex);

            var borders = cell.Borders;
            // Setting the bottom edge leaves the top edge at its default line style, as checked
            // below.
            borders[Excel.Borders_.EdgeBottom].LineStyle = 1;
            borders[Excel.Borders_.EdgeBottom].Weight = -4138;
            Assert.Equal(1, raw.Borders[Excel.Borders_.EdgeBottom].LineStyle);
            Assert.Equal(-4142, raw.Borders[Excel.Borders_.EdgeTop].LineStyle);
            var around = sheet.Range["B2:C3"];
            // BorderAround outlines the whole B2:C3 block, and ColorIndex set on the Borders
            // collection reaches its edges, here checked on EdgeTop.
            around.BorderAround(1);
            around.Borders.ColorIndex = 3;
            Assert.Equal(1, Raw(around).Borders[Excel.Borders_.EdgeLeft].LineStyle);
            Assert.Equal(3, Raw(around).Borders[Excel.Borders_.EdgeTop].ColorIndex);

            cell.ColumnWidth = 20;
            cell.RowHeight = 30;
            Assert.Equal(20.0, cell.ColumnWidth);
            Assert.Equal(30.0, cell.RowHeight);
        }

        [Fact]
        public void MergeCopyInsertDeleteClearSortAndHide()
        {
            sheet.Range["A1:B1"].Merge();
            Assert.Equal(true, Raw(sheet.Range["A1:B1"]).MergeCells);

            sheet.Cells[2, 1].Value = 3; sheet.Cells[3, 1].Value = 1; sheet.Cells[4, 1].Value = 2;
            var data = sheet.Range["A2:A4"];
            // With only a key the sort is ascending, so 3, 1, 2 becomes 1, 2, 3; the order
            // argument 2 below reverses it and puts 3 first.
            data.Sort(sheet.Range["A2"]);
            Assert.Equal(1.0, sheet.Cells[2, 1].Value);
            data.Sort(sheet.Range["A2"], 2);
            Assert.Equal(3.0, sheet.Cells[2, 1].Value);

            // The copy puts the sorted 3, 2, 1 into C2:C4, so C4 holds 1.
            data.Copy(sheet.Range["C2"]);
            Assert.Equal(1.0, sheet.Cells[4, 3].Value);
            // This Insert pushes C2 down and moves the 3 to C3; the Delete with an argument pulls
            // it back to C2, and the Delete without one also shifts up and brings the 2 in.
            sheet.Range["C2"].Insert(-4121);
            Assert.Equal(3.0, sheet.Cells[3, 3].Value);
            sheet.Range["C2"].Delete(-4162);
            Assert.Equal(3.0, sheet.Cells[2, 3].Value);
            sheet.Range["C2"].Delete();
            Assert.Equal(2.0, sheet.Cells[2, 3].Value);

            // ClearContents removes the value but keeps formatting, while Clear removes both, as
            // the Bold checks show.
            sheet.Cells[2, 3].Font.Bold = true;
            sheet.Cells[2, 3].ClearContents();
            Assert.Null(sheet.Cells[2, 3].Value);
            Assert.True(sheet.Cells[2, 3].Font.Bold);
            sheet.Cells[3, 3].Font.Bold = true;
            sheet.Cells[3, 3].Clear();
            Assert.Null(sheet.Cells[3, 3].Value);
            Assert.False(sheet.Cells[3, 3].Font.Bold);

            // Addresses such as "3:4" and "B:B" name whole rows or columns; hiding rows 3 to 4 is
            // checked on row 4 read alone.
            sheet.Range["3:4"].Hidden = true;
            Assert.Equal(true, Raw(sheet.Range["4:4"]).Hidden);
            sheet.Range["B:B"].Hidden = true;
            Assert.Equal(true, Raw(sheet.Range["B:B"]).Hidden);
        }

        [Fact]
        public void OutlineGroupsAndClears()
        {
            sheet.Cells[1, 1].Value = 1; sheet.Cells[2, 1].Value = 2;
            sheet.Cells[3, 1].FormulaR1C1 = "=SUM(R1C1:R2C1)";
            var used = sheet.Range["A1:A3"];
            // AutoOutline gives level 1 to the rows that the SUM in A3 adds up, checked on row 2,
            // and ClearOutline empties RowLevels again.
            used.AutoOutline();
            Assert.Equal(1, Raw(sheet).RowLevels[2]);
            used.ClearOutline();
            Assert.Empty(Raw(sheet).RowLevels);
            // Group sets level 1 on each row or column of the range, checked on the last one: row
            // 6 and column D, which is 4.
            sheet.Range["A5:A6"].Rows.Group();
            Assert.Equal(1, Raw(sheet).RowLevels[6]);
            sheet.Range["C1:D1"].Columns.Group();
            Assert.Equal(1, Raw(sheet).ColumnLevels[4]);
            sheet.Outline.AutomaticStyles = true;
            Assert.True(Raw(sheet).Outline.AutomaticStyles);
        }

        [Fact]
        public void CommentsWithTextAndShape()
        {
            var cell = sheet.Range["B2"];
            // AddComment creates the comment that the Comment property then returns; the text,
            // visibility and AutoSize are checked on a freshly fetched raw B2.
            cell.AddComment();
            var comment = cell.Comment;
            comment.Text("Check this");
            comment.Visible = true;
            comment.Shape.TextFrame.AutoSize = true;
            var raw = Raw(sheet.Range["B2"]).Comment;
            Assert.Equal("Check this", raw.Text());
            Assert.True(raw.Visible);
            Assert.True(raw.Shape.TextFrame.AutoSize);
        }

        [Fact]
        public void ColumnsByIndexAndLetter()
        {
            // An index, a letter and a letter span all reach the same column here.
            var columns = sheet.Columns;
            columns[2].ColumnWidth = 12;
            Assert.Equal(12.0, columns["B"].ColumnWidth);
            Assert.Equal(12.0, columns["B:B"].ColumnWidth);
            sheet.Cells[1, 1].Value = "wide text";
            // Widths from AutoFit are the host's own measure of the text: 10 for "wide text" and
            // 18 for the longer text in column E.
            columns[1].AutoFit();
            Assert.Equal(10.0, columns[1].ColumnWidth);
            columns[1].Copy(columns[3]);
            Assert.Equal("wide text", sheet.Cells[1, 3].Text);
            // Inserting at column A moves column A's text one column right, into B1.
            columns[1].Insert();
            Assert.Equal("wide text", sheet.Cells[1, 2].Text);
            sheet.Cells[1, 5].Value = "a much wider text";
            sheet.Columns.AutoFit();
            Assert.Equal(18.0, columns[5].ColumnWidth);
            // The collection counts the sheet's full 256 columns, but a range's Columns counts
            // only its own, 2 for A1:B3.
            Assert.Equal(256, columns.Count);
            Assert.Equal(2, sheet.Range["A1:B3"].Columns.Count);
        }

        [Fact]
        public void RowsFormatCopyAndDelete()
        {
            var rows = sheet.Rows;
            rows[1].RowHeight = 25;
            Assert.Equal(25.0, rows["1:1"].RowHeight);
            sheet.Cells[1, 1].Value = 4;
            rows[1].NumberFormat = "0.0";
            // Formatting set on a whole row shows on every cell of it, checked here on B1.
            rows[1].HorizontalAlignment = -4152;
            rows[1].Font.Italic = true;
            rows[1].Interior.ColorIndex = 4;
            Assert.Equal("0.0", Raw(sheet.Cells[1, 2]).NumberFormat);
            Assert.True(sheet.Cells[1, 2].Font.Italic);

            // Copying a row to another row or to a single cell both fill the target row from
            // column A.
            rows[1].Copy(rows[3]);
            Assert.Equal(4.0, sheet.Cells[3, 1].Value);
            rows[1].Copy(sheet.Range["A5"]);
            Assert.Equal(4.0, sheet.Cells[5, 1].Value);
            // Inserting at row 3 moves the copies from rows 3 and 5 to rows 4 and 6; after row 4
            // is cleared, deleting row 1 brings the row-6 copy up to row 5.
            rows[3].Insert();
            Assert.Equal(4.0, sheet.Cells[4, 1].Value);
            rows[4].ClearContents();
            Assert.Null(sheet.Cells[4, 1].Value);
            rows[1].Delete();
            Assert.Equal(4.0, sheet.Cells[5, 1].Value);
            sheet.Cells[1, 1].Value = "two\nlines";
            rows[1].AutoFit();
            // A cell holding two lines makes AutoFit set the row height to 30.
            Assert.Equal(30.0, rows[1].RowHeight);
            rows.AutoFit();
            Assert.Equal(65536, rows.Count);
        }

        [Fact]
        public void PageSetupBreaksHyperlinksAndFreezePanes()
        {
            var setup = sheet.PageSetup;
            // PageSetup values are checked on the raw sheet's PageSetup, apart from LeftMargin,
            // which is read back through the wrapper.
            setup.LeftMargin = 20;
            setup.PrintTitleRows = "$1:$1";
            setup.Orientation = 2;
            Assert.Equal(20.0, sheet.PageSetup.LeftMargin);
            Assert.Equal("$1:$1", Raw(sheet).PageSetup.PrintTitleRows);
            Assert.Equal(2, Raw(sheet).PageSetup.Orientation);

            sheet.HPagebreaks.Add(sheet.Range["A10"]);
            Assert.Equal(10, Raw(sheet).HPagebreaks[1].Location.Row);

            // With empty display text, the cell's text is the link address itself.
            sheet.Hyperlinks.Add(sheet.Range["A1"], "http://localhost/", "");
            Assert.Equal("http://localhost/", sheet.Cells[1, 1].Text);

            // FreezePanes(3, 2) freezes above row 3 and left of column 2, so the split falls after
            // row 2 and column 1.
            app.ActiveWindow.FreezePanes(3, 2);
            var window = Host.ActiveWindow;
            Assert.True(window.FreezePanes);
            Assert.Equal(2, window.SplitRow);
            Assert.Equal(1, window.SplitColumn);
        }
    }
}
