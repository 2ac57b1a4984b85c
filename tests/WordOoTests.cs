/*
 * xUnit tests that drive the OpenOffice-backed Word connector against stub OpenOffice objects and
 * compare what the wrappers report with the stub state. xUnit builds a new instance for each test,
 * so each test gets its own Application, one new document and a temporary folder. The constructor
 * installs the stub COM activation before anything is created, and Dispose deletes the folder. Raw
 * reaches the stub Writer document behind a wrapper so that assertions can check the stub's state
 * directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Lanrinix.Utils;
using Lanrinix.WordConnector.Interfaces;
using Lanrinix.WordConnector.OO;
using Stubs;
using Stubs.OpenOffice;
using Xunit;
using MsoObject = Lanrinix.WordConnector.MSO.AbstractObjectClass;

namespace Lanrinix.Tests
{
    public class WordOoTests : IDisposable
    {
        private readonly Application app;
        private readonly IDocument doc;
        /// <summary>
        /// The GUID in "N" form gives each test instance its own folder, so files written by one
        /// test never show up in another.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lanrinix-writer-" + Guid.NewGuid().ToString("N"));

        public WordOoTests()
        {
            ComActivation.Install();
            Directory.CreateDirectory(folder);
            app = new Application();
            doc = app.Documents.Add();
        }

        public void Dispose() { Directory.Delete(folder, true); }

        /// <summary>
        /// This cast throws InvalidCastException if the wrapper does not hold a WriterDocument.
        /// </summary>
        private static WriterDocument Raw(IDocument document) { return (WriterDocument)((MsoObject)document).Object; }
        /// <summary>
        /// The helper is named File, so inside this class System.IO.File must be written out in
        /// full.
        /// </summary>
        private string File(string name, string content) { string path = Path.Combine(folder, name); System.IO.File.WriteAllText(path, content); return path; }

        [Fact]
        public void StartsShowsActivatesAndQuits()
        {
            var second = app.Documents.Add();
            Assert.True(app.Visible && Raw(doc).Frame.Window.Visible);
            app.Visible = false;
            app.ScreenUpdating = false;
            app.DisplayAlerts = false;
            // Setting Visible to false hides the frame window of every open document, not just the
            // first one.
            Assert.False(Raw(doc).Frame.Window.Visible || Raw(second).Frame.Window.Visible);
            // The most recently added document is the active one.
            Assert.Same(Raw(second), ((MsoObject)app.ActiveDocument).Object);

            // Closing the current component through the desktop makes the earlier document active
            // again.
            Desktop.Current.getCurrentComponent().close(true);
            Assert.Same(Raw(doc), ((MsoObject)app.ActiveDocument).Object);
            app.Activate();
            Assert.True(Raw(doc).Frame.Active);
            // The desktop is captured before Quit, so the test can afterwards check that Quit
            // terminated it.
            var desktop = Desktop.Current;
            app.Quit();
            Assert.True(desktop.Terminated);
            app.Dispose();
        }

        [Fact]
        public void OpenOfficeNotInstalledAndDynamicLinkRules()
        {
            // Reflection clears the cached static service manager, so the next Application must
            // look up the unregistered COM class. The finally block restores both the registration
            // and the cached value for the tests that follow.
            var cached = typeof(DynamicLink).GetField("serviceManager", BindingFlags.NonPublic | BindingFlags.Static);
            var manager = cached.GetValue(null);
            cached.SetValue(null, null);
            ComActivation.Unregister("com.sun.star.ServiceManager");
            try { Assert.ThrowsAny<Exception>(() => new Application()); }
            finally { ComActivation.Register("com.sun.star.ServiceManager"); cached.SetValue(null, manager); }
            // Collecting here runs the finalizers of the Application whose constructor just
            // failed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The test host swallows a finalizer's exception, so the failed start's Dispose, which
            // its finalizer runs, is called here on an Application in the state the failed
            // constructor leaves it: no desktop.
            ((Application)FormatterServices.GetUninitializedObject(typeof(Application))).Dispose();

            var value = (PropertyValue)DynamicLink.AddPropertyValues("Hidden", true);
            Assert.Equal("Hidden", value.Name);
            Assert.Equal(true, value.Value);
            // An unknown member name throws a plain Exception whose message is ErrorInvoke
            // followed by the getField text and the name.
            Assert.Equal(2, DynamicLink.GetEnumValue("com.sun.star.awt.FontSlant", "ITALIC"));
            var ex = Assert.Throws<Exception>(() => DynamicLink.GetEnumValue("com.sun.star.awt.FontSlant", "BOLD"));
            Assert.Equal(DynamicLink.ErrorInvoke + "getField. Unknown field: BOLD", ex.Message);
        }

        [Fact]
        public void AddsFindsAndEnumeratesDocuments()
        {
            // Each newline in the template starts a new paragraph, and a trailing empty paragraph
            // follows. The Url stays empty because the template is loaded into a new, unsaved
            // document.
            var fromTemplate = app.Documents.Add(File("letter.txt", "Dear Sir,\nThanks."));
            Assert.Equal(new[] { "Dear Sir,", "Thanks.", "" }, Raw(fromTemplate).Paragraphs);
            Assert.Equal("", Raw(fromTemplate).Url);
            Assert.Equal(2, app.Documents.Count);
            // The Documents indexer is 1-based, so index 2 is the second document added.
            Assert.Same(Raw(fromTemplate), ((MsoObject)app.Documents[2]).Object);
            // A lookup by the template's file name finds nothing, because the document took no
            // name from it.
            Assert.Null(app.Documents["letter.txt"]);
            Assert.Equal(new[] { Raw(doc), Raw(fromTemplate) }, app.Documents.Cast<IDocument>().Select(Raw));
            Assert.Same(app, doc.Parent);
        }

        [Fact]
        public void PastesAndInsertsFilesWithTables()
        {
            Stubs.Word.Clipboard.Text = "Pasted text";
            doc.Content.Paste();
            Assert.Equal("Pasted text", Raw(doc).Text);
            // Text from the inserted HTML joins the current paragraph, giving "Pasted textPrices",
            // and its table becomes one Writer table with 2 rows.
            doc.InsertFile(File("prices.htm", "<p>Prices</p><table><tr><td>Tea</td><td>3</td></tr><tr><td>Milk</td><td>1</td></tr></table>"));
            Assert.Equal(1, doc.Tables.Count);
            var table = Raw(doc).Tables.Items[0];
            Assert.Equal(2, table.RowCount);
            Assert.Equal("Pasted textPrices", Raw(doc).Paragraphs[0]);

            // Column 2, cell 2 in the 1-based wrapper is position (1, 1) in the stub's zero-based
            // (column, row) call. Writing Text reaches the stub, but reading Text back returns "".
            var cell = doc.Tables[1].Range.Columns[2].Cells[2].Range;
            cell.Text = "2";
            Assert.Equal("2", table.getCellByPosition(1, 1).getString());
            Assert.Equal("", cell.Text);
            // The two-int indexer returns the same range, while a string index returns null.
            Assert.Same(cell, cell[1, 2]);
            Assert.Null(cell["a", 1]);
            Assert.Throws<Exception>(() => doc.Tables[2]);
        }

        [Fact]
        public void AddsParagraphBreaksAndHasNoSections()
        {
            Stubs.Word.Clipboard.Text = "One";
            doc.Content.Paste();
            // Add returns null but still appends a newline to the text.
            Assert.Null(doc.Paragraphs.Add());
            Assert.Equal("One\n", Raw(doc).Text);
            Assert.Equal(0, doc.Sections.Count);
            Assert.Throws<Exception>(() => doc.Sections.Last);
        }

        [Fact]
        public void MembersWithoutWriterCounterpartAnswerNothing()
        {
            // None of these calls writes a file or closes the document.
            doc.Saved = true;
            doc.Save(Path.Combine(folder, "x.odt"));
            doc.SaveAs(Path.Combine(folder, "x.odt"));
            doc.Close();
            doc.Close(true);
            Assert.False(System.IO.File.Exists(Path.Combine(folder, "x.odt")));
            Assert.Null(doc.Bookmarks);
            Assert.Null(doc.Sentences);
            Assert.Null(doc.Words);
            Assert.Null(doc.Names);
            Assert.Null(doc.Range());
            Assert.Null(doc.Range(0, 1));
            Assert.Null(doc.CustomDocumentProperties);
            Assert.Null(doc.Fields);
            Assert.Null(doc.Characters);
            Assert.Null(doc.PageSetup);
            Assert.Null(doc.ActiveWindow);
            Assert.Equal(-1, doc.ComputeStatistics(0));
            Assert.False(Raw(doc).Closed);
        }

        [Fact]
        public void CalcSheetsGoIntoWriterDocuments()
        {
            // Only sheet 2 is passed to SaveToWord, so the text in sheet 1 must not appear in the
            // document. Single checks that exactly one table was created.
            var calc = new Lanrinix.ExcelConnector.OO.Application();
            var book = calc.WorkBooks.Add();
            book.WorkSheets[1].Cells[1, 1].Value = "first sheet";
            var sheet = book.WorkSheets[2];
            sheet.Cells[1, 1].Value = "Item";
            sheet.Cells[2, 2].Value = 4.5;
            Assert.True(sheet.SaveToWord(doc));
            var table = Raw(doc).Tables.Items.Single();
            Assert.Equal("Item", table.getCellByPosition(0, 0).getString());
            Assert.Equal("4.5", table.getCellByPosition(1, 1).getString());
            // A cell that was never set comes through as an empty string.
            Assert.Equal("", table.getCellByPosition(0, 1).getString());
        }
    }
}
