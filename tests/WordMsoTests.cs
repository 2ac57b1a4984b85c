/*
 * Runs the Word connector against in-process Stubs objects. Each instance installs stub COM
 * activation, makes a uniquely named temp folder, starts an Application and adds one document;
 * xUnit calls Dispose after each test and deletes that folder with its contents. Assertions look
 * beneath the wrappers by casting to AbstractObjectClass and reading Object, or, for the
 * Application, by reading its private field application through reflection. Call invokes connector
 * methods by name through DynamicLink.InvokeMethod. Range positions are zero-based character
 * offsets into the document text, in which each paragraph ends with \r.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Lanrinix.Utils;
using Lanrinix.WordConnector;
using Lanrinix.WordConnector.Interfaces;
using Lanrinix.WordConnector.MSO;
using Stubs;
using Xunit;
using Word = Stubs.Word;

namespace Lanrinix.Tests
{
    public class WordMsoTests : IDisposable
    {
        private readonly Application app;
        private readonly IDocument doc;
        /// <summary>
        /// The Guid suffix keeps each test's files apart from other tests and runs.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lanrinix-word-" + Guid.NewGuid().ToString("N"));

        public WordMsoTests()
        {
            ComActivation.Install();
            Directory.CreateDirectory(folder);
            app = new Application();
            doc = app.Documents.Add();
        }

        public void Dispose() { Directory.Delete(folder, true); }

        /// <summary>
        /// Reads the private field application by reflection to reach the stub Word host behind the
        /// connector.
        /// </summary>
        private Word.Application Host { get { return (Word.Application)typeof(Application).GetField("application", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app); } }
        private Word.Document Raw { get { return (Word.Document)((AbstractObjectClass)doc).Object; } }
        /// <summary>
        /// Writes content to a file in the test folder and returns its full path for use as a
        /// template or insert source.
        /// </summary>
        private string File(string name, string content) { string path = Path.Combine(folder, name); System.IO.File.WriteAllText(path, content); return path; }
        private static object Call(object wrapper, string method, params object[] args) { return DynamicLink.InvokeMethod(wrapper, method, args); }

        [Fact]
        public void StartsAttachesActivatesAndQuits()
        {
            app.Visible = true;
            app.ScreenUpdating = false;
            app.DisplayAlerts = false;
            app.Activate();
            // Activate and Visible reach the host, and turning off ScreenUpdating and
            // DisplayAlerts clears both flags there.
            Assert.True(app.Visible && Host.Activated);
            Assert.False(Host.ScreenUpdating || Host.DisplayAlerts);
            Assert.Same(Raw, ((AbstractObjectClass)app.ActiveDocument).Object);

            // Passing true attaches to the running host and sees its one document; disposing that
            // wrapper leaves the host running, while disposing the one that started it quits the
            // host.
            var attached = new Application(true);
            Assert.Equal(1, attached.Documents.Count);
            attached.Dispose();
            Assert.False(Host.HasQuit);
            app.Dispose();
            Assert.True(Host.HasQuit);
            // Once the host has quit, attaching throws.
            Assert.ThrowsAny<Exception>(() => new Application(true));
        }

        [Fact]
        public void WordNotInstalledAndMissingMembersFail()
        {
            ComActivation.Unregister("Word.Application");
            try { Assert.ThrowsAny<Exception>(() => new Application()); }
            finally { ComActivation.Register("Word.Application"); }

            // A missing bookmark name raises a plain Exception whose message is a fixed prefix
            // followed by the host's error text.
            var ex = Assert.Throws<Exception>(() => doc.Bookmarks["nowhere"]);
            Assert.Equal("Ошибка при вызове метода Item. The requested member of the collection does not exist.", ex.Message);
            // Adding a document from a path that does not exist throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => app.Documents.Add(Path.Combine(folder, "none.txt")));
        }

        [Fact]
        public void AddsFindsAndEnumeratesDocuments()
        {
            var second = app.Documents.Add(File("letter.txt", "Dear Sir,\nThanks."));
            Assert.Equal(2, app.Documents.Count);
            // Lines of a plain-text template become paragraphs: \n turns into \r and the text ends
            // with two \r.
            Assert.Equal("Dear Sir,\rThanks.\r\r", second.Range().Text);
            Assert.Same(Raw, ((AbstractObjectClass)app.Documents["Document1"]).Object);
            Assert.Same(((AbstractObjectClass)second).Object, ((AbstractObjectClass)app.Documents[2]).Object);
            // Documents can be enumerated, and names follow creation order.
            Assert.Equal(new[] { "Document1", "Document2" }, app.Documents.Cast<IDocument>().Select(d => ((Word.Document)((AbstractObjectClass)d).Object).Name));
        }

        [Fact]
        public void EditsTextThroughRanges()
        {
            // InsertAfter on the whole-document range keeps extending it; the result is Hello
            // world.\rSecond line\r.
            var all = doc.Range();
            all.InsertAfter("Hello world.");
            all.InsertParagraphAfter();
            all.InsertAfter("Second line");
            Assert.Equal("Hello world.\rSecond line\r", doc.Range().Text);
            Assert.Equal("Hello", doc.Range(0, 5).Text);
            // The range indexer takes start and end offsets, a null end runs to the end of the
            // range, and a non-numeric start returns null.
            Assert.Equal("world", doc.Range()[6, 11].Text);
            Assert.Equal("Second line\r", doc.Range()[13, null].Text);
            Assert.Null(doc.Range()["x", 1]);
            // Previous on the range over the \r at 12 is the period at 11.
            Assert.Equal(".", doc.Range(12, 13).Previous.Text);
            // Deleting 5 to 11 removes the space and world, leaving Hello.; then replacing 0 to 5
            // gives Bye.\rSecond line\r.
            doc.Range(5, 11).Delete();
            Assert.Equal("Hello.", doc.Range(0, 6).Text);
            doc.Range(0, 5).Text = "Bye";
            Assert.Equal("Bye.\rSecond line\r", doc.Range().Text);
            // GoToNext by line lands at 5, just after Bye.\r.
            Assert.Equal(5, ((Word.Range)((AbstractObjectClass)doc.Range().GoToNext(Consts.WdGoToItem.wdGoToLine)).Object).Start);
            // Characters(3, 1) on Bye. is the one-based third character, e.
            Assert.Equal("e", doc.Range(0, 4).Characters(3, 1).Last.Text);
        }

        [Fact]
        public void FormatsFontsParagraphsAndLists()
        {
            doc.Range().Text = "Title\rBody text";
            var font = doc.Range(0, 5).Font;
            font.Size = 16;
            font.Bold = true;
            font.Italic = true;
            font.Underline = 1;
            font.Name = "Arial";
            font.Color = 255;
            Assert.Equal(16, font.Size);
            Assert.True(font.Bold && font.Italic);
            Assert.Equal("Arial", font.Name);
            Assert.Equal(255, font.Color);
            // Formats holds per-character settings, so index 4 (the e in Title) carries underline
            // 1.
            Assert.Equal(1, Raw.Formats[4].Underline);
            Assert.False(doc.Range(6, 10).Font.Bold);
            // Characters(6, 4) on Body text picks text, offsets 11 to 15 of the document.
            doc.Range(6, 15).Characters(6, 4).Font.Italic = true;
            Assert.True(doc.Range(11, 15).Font.Italic);
            Assert.False(doc.Characters.Last.Font.Italic);

            var title = doc.Range(0, 2);
            // Alignment set on part of a paragraph applies to the whole Title paragraph and leaves
            // the body paragraph at 0.
            title.ParagraphFormat.Alignment = 1;
            Assert.Equal(1, doc.Range(3, 4).ParagraphFormat.Alignment);
            Assert.Equal(0, doc.Range(7, 8).ParagraphFormat.Alignment);
            var body = doc.Range(7, 8);
            // Number default gives list type 3; applying the bullet default twice leaves the
            // paragraph with list type 0.
            body.ListFormat.ApplyNumberDefault();
            Assert.Equal(3, ((Word.ListFormat)DynamicLink.InvokeGetProperty(((AbstractObjectClass)body).Object, "ListFormat")).ListType);
            body.ListFormat.ApplyBulletDefault();
            body.ListFormat.ApplyBulletDefault();
            Assert.Equal(0, Raw.Range(7, 8).ListFormat.ListType);
        }

        [Fact]
        public void CountsSentencesWordsParagraphsAndStatistics()
        {
            doc.Range().Text = "One two. Three!\rFour";
            // Sentences split after the space following a period or at a paragraph mark: One two.
            // , Three!\r, Four\r.
            Assert.Equal("One two. ", doc.Sentences[1].Text);
            Assert.Equal("Four\r", doc.Sentences[3].Text);
            Assert.Equal("two", doc.Words[2].Text.Trim());
            var added = doc.Paragraphs.Add();
            added.Range.InsertAfter("Five");
            Assert.Equal("One two. Three!\rFour\rFive\r", doc.Range().Text);
            // The expected values match this text: 5 words, 3 paragraphs, 1 page and 21 characters
            // when spaces and paragraph marks are not counted.
            Assert.Equal(5, doc.ComputeStatistics(0));
            Assert.Equal(3, doc.ComputeStatistics(4));
            Assert.Equal(1, doc.ComputeStatistics(2));
            Assert.Equal(21, doc.ComputeStatistics(3));
        }

        [Fact]
        public void WorksWithTablesRowsColumnsAndCells()
        {
            // Inserting an HTML file turns its table into a document table and keeps the paragraph
            // before it at the start.
            doc.Range().InsertFile(File("table.htm", "<p>Prices</p><table><tr><td>Tea</td><td>3</td></tr><tr><td>Milk</td><td>1</td></tr></table>"));
            Assert.Equal(1, doc.Tables.Count);
            var table = doc.Tables[1].Range;
            // Table cells are numbered row by row, so in a 2 × 2 table cell 3 is Milk and column
            // 2's cell 2 is 1.
            Assert.Equal("Milk", table.Cells[3].Range.Text);
            Assert.Equal("1", table.Columns[2].Cells[2].Range.Text);
            table.Cells[4].Range.Text = "2";
            // Rows.Add grows the table to 3 rows, and Rows.Alignment is stored on the table
            // itself.
            table.Rows.Add();
            table.Rows.Alignment = 1;
            var raw = Raw.Tables.Item(1);
            Assert.Equal(3, raw.RowCount);
            Assert.Equal(1, raw.Alignment);
            Assert.Equal("2", raw.Range.Cells.Item(4).Range.Text);
            Assert.Equal("Prices", doc.Range(0, 6).Text);
        }

        [Fact]
        public void AddsFindsAndGoesToBookmarksAndNames()
        {
            doc.Range().Text = "Name: John";
            var mark = doc.Bookmarks.Add("Person", doc.Range(6, 10));
            doc.Bookmarks.Add("Start", doc.Range(0, 0));
            doc.Bookmarks.ShowHidden = true;
            Assert.True(doc.Bookmarks.ShowHidden);
            // Exists matches names regardless of case, and bookmarks are indexed one-based in
            // insertion order.
            Assert.True(doc.Bookmarks.Exists("person"));
            Assert.Equal(2, doc.Bookmarks.Count);
            Assert.Equal("John", doc.Bookmarks["Person"].Range.Text);
            Assert.Equal("Start", doc.Bookmarks[2].Name);
            Assert.Equal(1, mark.Index);
            Assert.True(doc.Bookmarks["Start"].Empty);
            Assert.Equal("John", doc.Names["Person"].RefersToBookmark.Range.Text);
            // Inserting My at the start shifts the Person bookmark, which still covers John, and
            // moves the empty Start mark to 3, which GoToNext then finds.
            doc.Range(0, 0).Text = "My ";
            Assert.Equal("John", mark.Range.Text);

            // GoToBookMark selects the bookmark's range in the active window.
            Call(doc, "GoToBookMark", mark);
            var selection = Raw.ActiveWindow.Selection;
            Assert.Equal("John", selection.Range.Text);
            Assert.Equal(3, ((Word.Range)((AbstractObjectClass)doc.Range(0, 1).GoToNext(Consts.WdGoToItem.wdGoToBookmark)).Object).Start);
        }

        [Fact]
        public void InsertsOtherFilesIntoTheDocument()
        {
            doc.Range().Text = "Top";
            string part = File("part.txt", "Inserted");
            // AddInDocument returns the inserted range and switches the window view type to 3.
            Assert.Equal("Inserted\r", Call(doc, "AddInDocument", part) is IRange r ? r.Text : null);
            Assert.Equal(3, Raw.ActiveWindow.View.Type);
            Call(doc, "AddInDocumentEnd", part);
            // After AddInDocumentEnd appends a second copy, the text is TopInserted\rInserted\r\r;
            // InsertFile adds a third, counted by splitting on the word.
            Assert.Equal("TopInserted\rInserted\r\r", doc.Range().Text);
            doc.InsertFile(part);
            Assert.Equal(3, doc.Range().Text.Split(new[] { "Inserted" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void WorksWithSectionsHeadersPicturesAndWindow()
        {
            doc.Range().Text = "Part one";
            // A break of type 2 at offset 8 starts a second section and a second page.
            doc.Range(8, 8).InsertBreak(2);
            Assert.Equal(2, doc.Sections.Count);
            doc.Sections.Last.Headers[1].Range.Text = "Chapter 2";
            // Header stories are keyed by section and header index, here section 2, header 1.
            Assert.Equal("Chapter 2", Raw.HeaderStories[(2, 1)].Chars.TrimEnd('\r'));
            Assert.NotNull(doc.Sections[1].PageSetup);
            Assert.NotNull(doc.PageSetup);
            Assert.Equal(2, doc.ComputeStatistics(2));

            doc.Range(0, 0).InlineShapes.AddPicture(File("logo.png", "png"), false, true);
            Assert.Equal(1, Raw.Content.InlineShapes.Count);
            // AddPicture on a missing file throws a plain Exception.
            Assert.Throws<Exception>(() => doc.Range(0, 0).InlineShapes.AddPicture(Path.Combine(folder, "none.png"), false, true));
            Assert.Equal(0, doc.Fields.Count);

            // The window caption starts as the document name and writes through to the host
            // window.
            Assert.Equal("Document1", doc.ActiveWindow.Caption);
            doc.ActiveWindow.Caption = "Report";
            Assert.Equal("Report", Raw.ActiveWindow.Caption);
        }

        [Fact]
        public void AddsReadsAndEnumeratesCustomProperties()
        {
            var properties = doc.CustomDocumentProperties;
            // Properties are read back one-based in insertion order; type 1 with text 12 reads
            // back as the integer 12.
            properties.Add("Client", false, 4, "Acme", null);
            properties.Add("Pages", false, 1, "12", null);
            Assert.Equal(2, properties.Count);
            Assert.Equal(12, properties[2].Value);
            Assert.Equal(typeof(int), properties[1].Type);
            Assert.Equal(new[] { "Client", "Pages" }, properties.Cast<IDocumentProperty>().Select(p => p.Name));
            properties[1].Value = "Initech";
            // After one property is deleted and the other reassigned, exactly one remains with the
            // new value.
            properties[2].Delete();
            Assert.Equal("Initech", properties.Cast<IDocumentProperty>().Single().Value);
        }

        [Fact]
        public void SavesClosesAndReadsDocumentsBack()
        {
            doc.Range().Text = "Saved <text>";
            doc.Range().InsertParagraphAfter();
            doc.Range(13, 13).InsertFile(File("t.htm", "<table><tr><td>a</td><td>b</td></tr></table>"));
            doc.Saved = false;
            string path = Path.Combine(folder, "out.doc");
            // SaveAs marks the document saved even though Saved was cleared first; Close then
            // leaves no documents.
            doc.SaveAs(path);
            Assert.True(Raw.Saved);
            doc.Close();
            Assert.Equal(0, app.Documents.Count);

            // Reopening the saved file restores its table, and Close(true) after Save leaves the
            // appended text in the file.
            var back = app.Documents.Add(path);
            Assert.Equal(1, back.Tables.Count);
            Assert.Equal("b", back.Tables[1].Range.Cells[2].Range.Text);
            back.Range().InsertAfter(" more");
            back.Save(path);
            back.Close(true);
            Assert.Contains("more", System.IO.File.ReadAllText(path));

            var pasted = app.Documents.Add();
            Word.Clipboard.Text = "From clipboard";
            // Paste takes the clipboard text and ends it with a paragraph mark.
            pasted.Content.Paste();
            Assert.Equal("From clipboard\r", pasted.Range().Text);
        }

        [Fact]
        public void ExcelSheetsGoIntoWordDocuments()
        {
            // The Excel MSO connector runs beside Word; SaveToWord returns false while the sheet
            // is empty.
            var excel = new Lanrinix.ExcelConnector.MSO.Application();
            var sheet = excel.WorkBooks.Add().WorkSheets[1];
            Assert.False(sheet.SaveToWord(doc));
            doc.Range().InsertAfter("Report");
            sheet.Cells[1, 1].Value = "Item";
            sheet.Cells[2, 2].Value = 4.5;
            // With data, SaveToWord builds a 2 × 2 table after the existing text, so cell 4 is
            // B2's 4.5 and Report stays at the start.
            Assert.True(sheet.SaveToWord(doc));
            var cells = doc.Tables[1].Range.Cells;
            Assert.Equal("Item", cells[1].Range.Text);
            Assert.Equal("4.5", cells[4].Range.Text);
            Assert.Equal("Report\r", doc.Range(0, 7).Text);
            excel.Quit();
        }
    }
}
