/*
 * Stand-in of Word for machines without it: a plain in-memory word processor reached by late
 * binding through the COM activation stand-in. It has only the members the library calls, spelled
 * as it calls them, and computes every answer from its state. A document is one string of text in
 * which '\r' ends a paragraph, '\f' is a page break, '\u000E' a section break, '\u0001' an inline
 * picture, '\a' ends a table cell and '\u001E' a table row; tables are found from these marks, and
 * every character carries its font and paragraph format. A saved document, and a file read by InsertFile or used as a template,
 * is plain text: "<p>text</p>" paragraphs and "<table><tr><td>text</td></tr></table>" tables, as
 * the HTML the spreadsheet stand-ins write; a file without tags is read a line a paragraph.
 * There is no layout: a line is a paragraph and a page ends at a page or section break.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs.Word
{
    /// <summary>
    /// Models Word's object model over in-memory text. Application registers itself with
    /// ComActivation when it is constructed and reports stopping on Quit; Documents creates each
    /// Document, tracks them and keeps the active one. A Document is a Story whose text changes
    /// only through Replace. Ranges, fonts, paragraph formats, tables, cells, sections and headers
    /// hold only a story and character offsets, so each call reads the current text again, and
    /// tables are rebuilt from their cell and row marks on every access. After each Replace,
    /// Document.Shift moves bookmark, subdocument and selection positions that come after the
    /// edited span by its change in length, and pulls positions inside the span back to its start.
    /// </summary>
    [ProgId("Word.Application")]
    public class Application : ComObject
    {
        public const string ProgId = "Word.Application";
        /// <summary>Word's error for an index or name that no member of a collection has.</summary>
        internal const string NoSuchMember = "The requested member of the collection does not exist.";

        public Application()
        {
            Documents = new Documents();
            ComActivation.Started(ProgId, this);
        }

        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public bool HasQuit { get; private set; }
        public bool Activated { get; private set; }
        public Documents Documents { get; }

        public Document ActiveDocument
        {
            get { return Documents.Active ?? throw new COMException("This command is not available because no document is open."); }
        }

        public void Quit()
        {
            // Quit here only sets HasQuit and reports the stop. Its documents stay open and the
            // object can still be used, unlike Word, whose Quit closes the documents and ends the
            // application.
            HasQuit = true;
            ComActivation.Stopped(ProgId, this);
        }

        public void Activate() { Activated = true; }
    }

    public class Documents : ComObject
    {
        internal readonly List<Document> Items = new List<Document>();
        private int created;
        internal Document Active { get; set; }

        public int Count { get { return Items.Count; } }

        public Document Item(object index)
        {
            var found = index is string ? Items.FirstOrDefault(d => d.Name == (string)index || d.FullName == (string)index)
                : Items.ElementAtOrDefault(Convert.ToInt32(index) - 1);
            return found ?? throw new COMException(Application.NoSuchMember);
        }

        public Document Add() { return Add(null); }

        /// <summary>A new document, holding the template's content where one is given.</summary>
        public Document Add(object template)
        {
            var document = new Document(this, "Document" + ++created);
            if (template != null) document.Replace(0, 0, Story.Read((string)template));
            document.Saved = template == null;
            Items.Add(document);
            Active = document;
            return document;
        }
    }

    /// <summary>The format of one character; the paragraph format is the one of its paragraph mark.</summary>
    public class CharFormat
    {
        public float Size = 12;
        public int Bold, Italic, Underline;
        public string Name = "Times New Roman";
        public int Color = -16777216;
        public int Alignment, ListType, RowAlignment;
        public CharFormat Copy() { return (CharFormat)MemberwiseClone(); }
    }

    /// <summary>A run of text with its formats: the document's main text or a header.</summary>
    public class Story : ComObject
    {
        public const char Paragraph = '\r', PageBreak = '\f', SectionBreak = '\u000E', Picture = '\u0001', CellEnd = '\a', RowEnd = '\u001E';
        internal readonly StringBuilder Text = new StringBuilder("\r");
        public readonly List<CharFormat> Formats = new List<CharFormat> { new CharFormat() };

        public string Chars { get { return Text.ToString(); } }
        public int Length { get { return Text.Length; } }

        /// <summary>Replaces the text from start to end; the story always ends with a paragraph mark.</summary>
        internal virtual int Replace(int start, int end, string value)
        {
            start = Math.Min(start, Text.Length - 1);
            end = Math.Max(start, Math.Min(end, Text.Length - 1));
            var format = Formats[start < end || start == 0 ? start : start - 1].Copy();
            Text.Remove(start, end - start).Insert(start, value);
            Formats.RemoveRange(start, end - start);
            Formats.InsertRange(start, value.Select(c => format.Copy()));
            Shift(start, end, value.Length - (end - start));
            return start;
        }

        /// <summary>Whether a table row starts at from: the next row end comes before the next paragraph mark.</summary>
        internal static bool RowStarts(string text, int from)
        {
            int row = text.IndexOf(RowEnd, from), paragraph = text.IndexOf(Paragraph, from);
            return row >= 0 && (paragraph < 0 || row < paragraph);
        }

        /// <summary>Moves what is anchored in the text after an edit.</summary>
        protected virtual void Shift(int start, int end, int delta) { }

        internal IEnumerable<(int Start, int End)> ParagraphSpans()
        {
            for (int start = 0, i = 0; i < Text.Length; i++)
                if (Text[i] == Paragraph) { yield return (start, i + 1); start = i + 1; }
        }

        /// <summary>A file as text to insert: paragraphs end with '\r', table cells with '\a'.</summary>
        internal static string Read(string path)
        {
            if (!File.Exists(path)) throw new COMException("This file could not be found: " + path);
            string content = File.ReadAllText(path);
            var text = new StringBuilder();
            if (!content.Contains("<p>") && !content.Contains("<table"))
            {
                foreach (var line in content.Replace("\r\n", "\n").TrimEnd('\n').Split('\n')) text.Append(line).Append(Paragraph);
                return text.ToString();
            }
            foreach (Match block in Regex.Matches(content, @"<p>(.*?)</p>|<table>(.*?)</table>", RegexOptions.Singleline))
            {
                if (block.Groups[1].Success) { text.Append(WebUtility.HtmlDecode(block.Groups[1].Value)).Append(Paragraph); continue; }
                var rows = Regex.Matches(block.Groups[2].Value, @"<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                    .Select(r => Regex.Matches(r.Groups[1].Value, @"<td>(.*?)</td>", RegexOptions.Singleline).Cast<Match>().Select(c => WebUtility.HtmlDecode(c.Groups[1].Value)).ToList()).ToList();
                int columns = rows.Max(r => r.Count);
                foreach (var row in rows) text.Append(string.Concat(Enumerable.Range(0, columns).Select(c => (c < row.Count ? row[c] : "") + CellEnd))).Append(RowEnd);
            }
            return text.ToString();
        }
    }

    public class Document : Story
    {
        private readonly Documents documents;
        internal readonly List<Bookmark> BookmarkList = new List<Bookmark>();
        internal readonly List<Subdocument> SubdocumentList = new List<Subdocument>();
        public readonly Dictionary<(int, int), Story> HeaderStories = new Dictionary<(int, int), Story>();

        internal Document(Documents documents, string name)
        {
            this.documents = documents;
            Name = name;
            ActiveWindow = new Window(this);
            CustomDocumentProperties = new DocumentProperties();
        }

        public string Name { get; private set; }
        public string FullName { get; private set; } = "";
        public bool Saved { get; set; }
        public Window ActiveWindow { get; }
        public DocumentProperties CustomDocumentProperties { get; }
        public Bookmarks Bookmarks { get { return new Bookmarks(this); } }
        public Names Names { get { return new Names(this); } }
        public Parts Sentences { get { return new Parts(() => Split(@"[^.!?\r]*(?:[.!?]+ *\r?|\r)")); } }
        public Parts Words { get { return new Parts(() => Split(@"[\p{L}\p{N}_']+ *|[^\p{L}\p{N}_' ] *")); } }
        public Parts Paragraphs { get { return new Parts(() => ParagraphSpans().Select(p => new Range(this, p.Start, p.End)).ToList(), this); } }
        public Characters Characters { get { return new Characters(this, 0, Length); } }
        public Tables Tables { get { return new Tables(TableList); } }
        public Sections Sections { get { return new Sections(this); } }
        public PageSetup PageSetup { get; } = new PageSetup();
        public Range Content { get { return new Range(this, 0, Length); } }
        public Subdocuments Subdocuments { get { return new Subdocuments(this); } }
        public Fields Fields { get { return new Fields(Chars.Count(c => c == '\u0013')); } }

        public Range Range(object start) { return Range(start, null); }

        /// <summary>Start and end are character positions; an omitted end is the end of the document.</summary>
        public Range Range(object start, object end)
        {
            int s = start == null ? 0 : Convert.ToInt32(start), e = end == null ? Length : Convert.ToInt32(end);
            if (s < 0 || e > Length || s > e) throw new COMException("Value out of range");
            return new Range(this, s, e);
        }

        /// <summary>The tables, found from the marks: a table is a run of rows, each ending with '\u001E'.</summary>
        internal List<Table> TableList
        {
            get
            {
                var tables = new List<Table>();
                string text = Chars;
                for (int i = 0; i < text.Length;)
                {
                    if (!RowStarts(text, i)) { i = text.IndexOf(Paragraph, i) + 1; continue; }
                    var table = new Table(this, i);
                    tables.Add(table);
                    i = table.End;
                }
                return tables;
            }
        }

        protected override void Shift(int start, int end, int delta)
        {
            int Move(int p) { return p >= end ? p + delta : p > start ? start : p; }
            foreach (var b in BookmarkList) { b.Start = Move(b.Start); b.End = Math.Max(b.Start, Move(b.End)); }
            foreach (var s in SubdocumentList) { s.Start = Move(s.Start); s.End = Math.Max(s.Start, Move(s.End)); }
            ActiveWindow.Selection.Start = Move(ActiveWindow.Selection.Start);
            ActiveWindow.Selection.End = Math.Max(ActiveWindow.Selection.Start, Move(ActiveWindow.Selection.End));
        }

        private List<Range> Split(string pattern)
        {
            return Regex.Matches(Chars, pattern).Cast<Match>().Where(m => m.Length > 0).Select(m => new Range(this, m.Index, m.Index + m.Length)).ToList();
        }

        /// <summary>WdStatistic: words 0, lines 1, pages 2, characters 3, paragraphs 4, characters with spaces 5.</summary>
        public int ComputeStatistics(int statistic)
        {
            string text = Chars;
            switch (statistic)
            {
                case 0: return Regex.Matches(text, @"[\p{L}\p{N}_']+").Count;
                case 1:
                case 4: return ParagraphSpans().Count(p => p.End - p.Start > 1);
                case 2: return 1 + text.Count(c => c == PageBreak || c == SectionBreak);
                case 3: return text.Count(c => !char.IsWhiteSpace(c) && !char.IsControl(c));
                case 5: return text.Count(c => !char.IsControl(c) || c == '\t');
                default: throw new COMException("Value out of range");
            }
        }

        public void SaveAs(object fileName)
        {
            var html = new StringBuilder();
            string text = Chars;
            var tables = TableList;
            for (int i = 0; i < text.Length;)
            {
                var table = tables.FirstOrDefault(t => t.Start == i);
                if (table != null)
                {
                    html.Append("<table>");
                    for (int r = 1; r <= table.RowCount; r++)
                        html.Append("<tr>").Append(string.Concat(Enumerable.Range(1, table.ColumnCount).Select(c => "<td>" + WebUtility.HtmlEncode(table.Cell(r, c).Text) + "</td>"))).Append("</tr>");
                    html.Append("</table>\n");
                    i = table.End;
                    continue;
                }
                int end = text.IndexOf(Paragraph, i);
                html.Append("<p>").Append(WebUtility.HtmlEncode(text.Substring(i, end - i))).Append("</p>\n");
                i = end + 1;
            }
            File.WriteAllText((string)fileName, html.ToString());
            FullName = (string)fileName;
            Name = Path.GetFileName(FullName);
            Saved = true;
        }

        /// <summary>
        /// Close with no argument never saves here, and Close(true) saves only a document that
        /// already has a file name. In Word, omitting SaveChanges prompts to save changes, and an
        /// unnamed document is asked for a name.
        /// </summary>
        public void Close() { Close(false); }

        public void Close(object saveChanges)
        {
            if (Convert.ToBoolean(saveChanges ?? false) && FullName != "") SaveAs(FullName);
            documents.Items.Remove(this);
            if (documents.Active == this) documents.Active = documents.Items.LastOrDefault();
        }

        internal Story Header(int section, int kind)
        {
            if (!HeaderStories.TryGetValue((section, kind), out var story)) HeaderStories[(section, kind)] = story = new Story();
            return story;
        }
    }

    public class Range : ComObject
    {
        internal readonly Story story;

        internal Range(Story story, int start, int end) { this.story = story; Start = start; End = end; }

        public int Start { get; internal set; }
        public int End { get; internal set; }
        private Document Doc { get { return story as Document ?? throw new COMException("This is not available in a header."); } }

        public string Text
        {
            get { return story.Chars.Substring(Start, End - Start); }
            set { Start = story.Replace(Start, End, value); End = Start + value.Length; }
        }

        public Font Font { get { return new Font(story, Start, Math.Max(End, Start + 1)); } }
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(story, Start, End); } }
        public ListFormat ListFormat { get { return new ListFormat(story, Start, End); } }
        public Cells Cells { get { return new Cells(Tables().SelectMany(t => t.Cells()).Where(c => c.Range.End >= Start && c.Range.Start <= End).ToList()); } }
        public Rows Rows { get { return new Rows(Tables().First()); } }
        public Columns Columns { get { return new Columns(Tables().First()); } }
        public InlineShapes InlineShapes { get { return new InlineShapes(this); } }

        private IEnumerable<Table> Tables()
        {
            var tables = Doc.TableList.Where(t => t.End > Start && t.Start <= End).ToList();
            return tables.Count > 0 ? tables : throw new COMException(Application.NoSuchMember);
        }

        public void Delete() { Text = ""; }

        /// <summary>The characters from the start-th (1-based) of this range, length of them.</summary>
        public Characters Characters(int start, int length)
        {
            if (start < 1 || length < 0 || Start + start - 1 + length > End) throw new COMException("Value out of range");
            return new Characters(story, Start + start - 1, Start + start - 1 + length);
        }

        public void InsertAfter(string text)
        {
            int at = story.Replace(End, End, text);
            if (at < Start) Start = at;
            End = at + text.Length;
        }

        public void InsertParagraphAfter() { InsertAfter("\r"); }

        /// <summary>WdBreakType: page 7; section breaks 2 (next page) to 5.</summary>
        public void InsertBreak(int type)
        {
            // Only a page break (7) and the section breaks (2 to 5) are accepted, and every other
            // type throws here. Word also accepts other break types, such as a line break (6) or a
            // column break (8).
            if (type == 7) Text = Story.PageBreak.ToString();
            else if (type >= 2 && type <= 5) Text = Story.SectionBreak.ToString();
            else throw new COMException("Value out of range");
        }

        /// <summary>Puts the file's content in place of this range; a table starts a new paragraph, as Word splits it.</summary>
        public void InsertFile(string fileName)
        {
            string content = Story.Read(fileName);
            if (Story.RowStarts(content, 0) && Start > 0 && story.Chars[Start - 1] != Story.Paragraph && story.Chars[Start - 1] != Story.RowEnd)
                content = Story.Paragraph + content;
            Start = story.Replace(Start, End, content);
            End = Start + content.Length;
        }

        /// <summary>The character before this range, or null at the start of the story.</summary>
        public Range Previous() { return Start == 0 ? null : new Range(story, Start - 1, Start); }

        /// <summary>WdGoToItem: bookmark -1, section 0, page 1, table 2, line 3; where there is none, this start.</summary>
        public Range GoToNext(int what)
        {
            string text = story.Chars;
            int? next;
            switch (what)
            {
                case -1: next = Doc.BookmarkList.Where(b => b.Start > Start).Select(b => (int?)b.Start).Min(); break;
                case 0: next = Find(text, c => c == Story.SectionBreak); break;
                case 1: next = Find(text, c => c == Story.PageBreak || c == Story.SectionBreak); break;
                case 2: next = Doc.TableList.Where(t => t.Start > Start).Select(t => (int?)t.Start).Min(); break;
                case 3: next = Find(text, c => c == Story.Paragraph); break;
                default: throw new COMException("Value out of range");
            }
            int at = next ?? Start;
            return new Range(story, at, at);
        }

        private int? Find(string text, Func<char, bool> mark)
        {
            for (int i = Start; i < text.Length - 1; i++) if (mark(text[i])) return i + 1;
            return null;
        }

        /// <summary>Puts the clipboard's text in place of this range.</summary>
        public void Paste() { Text = Clipboard.Text ?? throw new COMException("The clipboard is empty."); }
    }

    /// <summary>The system clipboard, as far as the stand-ins paste from it.</summary>
    public static class Clipboard
    {
        public static string Text { get; set; }
    }

    public class Font : ComObject
    {
        private readonly Story story;
        private readonly int start, end;
        internal Font(Story story, int start, int end) { this.story = story; this.start = start; this.end = Math.Min(end, story.Length); }

        /// <summary>
        /// The getters report the first character's format even when the range mixes formats. Word
        /// returns wdUndefined (9999999) for a mixed value instead.
        /// </summary>
        private CharFormat First { get { return story.Formats[Math.Min(start, story.Length - 1)]; } }
        private void Set(Action<CharFormat> change) { for (int i = start; i < end; i++) change(story.Formats[i]); }

        public float Size { get { return First.Size; } set { Set(f => f.Size = value); } }
        /// <summary>True is -1 and false 0, as Word's Long values.</summary>
        public int Bold { get { return First.Bold; } set { Set(f => f.Bold = value != 0 ? -1 : 0); } }
        public int Italic { get { return First.Italic; } set { Set(f => f.Italic = value != 0 ? -1 : 0); } }
        public object Underline { get { return First.Underline; } set { int u = value is bool ? ((bool)value ? 1 : 0) : Convert.ToInt32(value); Set(f => f.Underline = u); } }
        public string Name { get { return First.Name; } set { Set(f => f.Name = value); } }
        public int Color { get { return First.Color; } set { Set(f => f.Color = value); } }
    }

    /// <summary>The paragraphs a range touches, through their paragraph marks.</summary>
    public class ParagraphFormat : ComObject
    {
        protected readonly Story story;
        protected readonly int start, end;
        internal ParagraphFormat(Story story, int start, int end) { this.story = story; this.start = start; this.end = end; }

        protected List<CharFormat> Marks
        {
            get { return story.ParagraphSpans().Where(p => p.End > start && (p.Start < end || p.Start == start)).Select(p => story.Formats[p.End - 1]).ToList(); }
        }

        /// <summary>WdParagraphAlignment: left 0, center 1, right 2, justify 3.</summary>
        public int Alignment { get { return Marks[0].Alignment; } set { foreach (var m in Marks) m.Alignment = value; } }
    }

    public class ListFormat : ParagraphFormat
    {
        internal ListFormat(Story story, int start, int end) : base(story, start, end) { }

        /// <summary>WdListType: none 0, bullet 2, simple numbering 3.</summary>
        public int ListType { get { return Marks[0].ListType; } }

        public void ApplyBulletDefault() { Apply(2); }
        public void ApplyNumberDefault() { Apply(3); }

        /// <summary>As in Word, applying the list the paragraphs already have takes it off again.</summary>
        private void Apply(int type)
        {
            var marks = Marks;
            int value = marks.All(m => m.ListType == type) ? 0 : type;
            foreach (var m in marks) m.ListType = value;
        }
    }

    public class Characters : ComObject
    {
        private readonly Story story;
        private readonly int start, end;
        internal Characters(Story story, int start, int end) { this.story = story; this.start = start; this.end = end; }

        public Font Font { get { return new Font(story, start, end); } }
        public Range Last { get { return new Range(story, end - 1, end); } }
    }

    /// <summary>Sentences, words or paragraphs, found again from the text at each call: ranges by 1-based index.</summary>
    public class Parts : ComObject
    {
        private readonly Func<List<Range>> items;
        private readonly Document document;
        internal Parts(Func<List<Range>> items, Document document = null) { this.items = items; this.document = document; }

        public int Count { get { return items().Count; } }
        public Range Item(int index) { return items().ElementAtOrDefault(index - 1) ?? throw new COMException(Application.NoSuchMember); }

        /// <summary>For paragraphs: a new empty paragraph at the end of the document.</summary>
        public Paragraph Add()
        {
            int at = document.Replace(document.Length - 1, document.Length - 1, "\r") + 1;
            return new Paragraph(new Range(document, at, at + 1));
        }
    }

    public class Paragraph : ComObject
    {
        internal Paragraph(Range range) { Range = range; }
        public Range Range { get; }
    }

    public class Table : ComObject
    {
        private readonly Document document;
        internal Table(Document document, int start) { this.document = document; Start = start; }

        internal readonly int Start;

        /// <summary>The cells of each row, as (start, end) of their content.</summary>
        private List<List<(int Start, int End)>> Grid()
        {
            var rows = new List<List<(int, int)>>();
            string text = document.Chars;
            for (int p = Start; ;)
            {
                if (!Story.RowStarts(text, p)) return rows;
                int row = text.IndexOf(Story.RowEnd, p);
                var cells = new List<(int, int)>();
                for (int c = p; c < row;)
                {
                    int e = text.IndexOf(Story.CellEnd, c, row - c);
                    cells.Add((c, e < 0 ? row : e));
                    c = (e < 0 ? row : e) + 1;
                }
                rows.Add(cells);
                p = row + 1;
            }
        }

        public int RowCount { get { return Grid().Count; } }
        public int ColumnCount { get { return Grid()[0].Count; } }
        public int End { get { return document.Chars.IndexOf(Story.RowEnd, Grid().Last().Last().End) + 1; } }
        public Range Range { get { return new Range(document, Start, End); } }
        public int Alignment { get { return document.Formats[Start].RowAlignment; } internal set { document.Formats[Start].RowAlignment = value; } }

        /// <summary>The content of a cell (1-based), without its end mark.</summary>
        internal Range Cell(int row, int column)
        {
            var cell = Grid()[row - 1][column - 1];
            return new Range(document, cell.Start, cell.End);
        }

        internal IEnumerable<Cell> Cells()
        {
            var grid = Grid();
            for (int r = 1; r <= grid.Count; r++)
                for (int c = 1; c <= grid[r - 1].Count; c++) yield return new Cell(this, r, c);
        }

        internal void AddRow() { document.Replace(End, End, new string(Story.CellEnd, ColumnCount) + Story.RowEnd); }
    }

    public class Tables : ComObject
    {
        private readonly List<Table> items;
        internal Tables(List<Table> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public Table Item(int index) { return items.ElementAtOrDefault(index - 1) ?? throw new COMException(Application.NoSuchMember); }
    }

    public class Cell : ComObject
    {
        private readonly Table table;
        internal Cell(Table table, int row, int column) { this.table = table; RowIndex = row; ColumnIndex = column; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
        public Range Range { get { return table.Cell(RowIndex, ColumnIndex); } }
    }

    public class Cells : ComObject
    {
        private readonly List<Cell> items;
        internal Cells(List<Cell> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public Cell Item(int index) { return items.ElementAtOrDefault(index - 1) ?? throw new COMException(Application.NoSuchMember); }
    }

    public class Rows : ComObject
    {
        private readonly Table table;
        internal Rows(Table table) { this.table = table; }
        /// <summary>WdRowAlignment: left 0, center 1, right 2.</summary>
        public int Alignment { get { return table.Alignment; } set { table.Alignment = value; } }
        /// <summary>
        /// The Row returned here has no members, unlike Word's Row object for the added row.
        /// </summary>
        public Row Add() { table.AddRow(); return new Row(); }
    }

    public class Row : ComObject
    {
    }

    public class Columns : ComObject
    {
        private readonly Table table;
        internal Columns(Table table) { this.table = table; }
        public Column Item(int index)
        {
            if (index < 1 || index > table.ColumnCount) throw new COMException(Application.NoSuchMember);
            return new Column(table.Cells().Where(c => c.ColumnIndex == index).ToList());
        }
    }

    public class Column : ComObject
    {
        internal Column(List<Cell> cells) { Cells = new Cells(cells); }
        public Cells Cells { get; }
    }

    public class Bookmark : ComObject
    {
        private readonly Document document;
        internal Bookmark(Document document, string name, int start, int end) { this.document = document; Name = name; Start = start; End = end; }

        public string Name { get; set; }
        public int Start { get; internal set; }
        public int End { get; internal set; }
        public Range Range { get { return new Range(document, Start, End); } }
        public bool Empty { get { return Start == End; } }
        public int Index { get { return document.BookmarkList.OrderBy(b => b.Name).ToList().IndexOf(this) + 1; } }
    }

    public class Bookmarks : ComObject
    {
        private readonly Document document;
        internal Bookmarks(Document document) { this.document = document; }

        private List<Bookmark> Items { get { return document.BookmarkList.OrderBy(b => b.Name, StringComparer.OrdinalIgnoreCase).ToList(); } }
        public int Count { get { return Items.Count; } }
        public bool ShowHidden { get; set; }

        public Bookmark Item(object index)
        {
            var found = index is string ? Items.FirstOrDefault(b => string.Equals(b.Name, (string)index, StringComparison.OrdinalIgnoreCase)) : Items.ElementAtOrDefault(Convert.ToInt32(index) - 1);
            return found ?? throw new COMException(Application.NoSuchMember);
        }

        public bool Exists(string name) { return Items.Any(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase)); }

        /// <summary>A bookmark name starts with a letter and has letters, digits and '_'; adding one again moves it.</summary>
        public Bookmark Add(string name, Range range)
        {
            if (!Regex.IsMatch(name, @"^\p{L}[\p{L}\p{N}_]{0,39}$")) throw new COMException("Bad bookmark name.");
            document.BookmarkList.RemoveAll(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
            var bookmark = new Bookmark(document, name, range.Start, range.End);
            document.BookmarkList.Add(bookmark);
            return bookmark;
        }
    }

    /// <summary>The document's names: each bookmark is a name that refers to it.</summary>
    public class Names : ComObject
    {
        private readonly Document document;
        internal Names(Document document) { this.document = document; }
        public Name Item(string name) { return new Name(new Bookmarks(document).Item(name)); }
    }

    public class Name : ComObject
    {
        internal Name(Bookmark bookmark) { RefersToBookmark = bookmark; }
        public Bookmark RefersToBookmark { get; }
    }

    public class DocumentProperties : ComObject
    {
        internal readonly List<DocumentProperty> Items = new List<DocumentProperty>();
        public int Count { get { return Items.Count; } }

        public DocumentProperty Item(object index)
        {
            var found = index is string ? Items.FirstOrDefault(p => p.Name == (string)index) : Items.ElementAtOrDefault(Convert.ToInt32(index) - 1);
            return found ?? throw new COMException("Invalid procedure call or argument");
        }

        /// <summary>MsoDocProperties: number 1, boolean 2, date 3, string 4, float 5; the value takes that type.</summary>
        public DocumentProperty Add(string name, bool linkToContent, object type, object value, object linkSource)
        {
            if (Items.Any(p => p.Name == name)) throw new COMException("Invalid procedure call or argument");
            var property = new DocumentProperty(this, name, Convert.ToInt32(type)) { Value = value };
            Items.Add(property);
            return property;
        }
    }

    public class DocumentProperty : ComObject
    {
        private readonly DocumentProperties owner;
        private object value;
        internal DocumentProperty(DocumentProperties owner, string name, int type) { this.owner = owner; Name = name; Type = type; }

        public string Name { get; set; }
        public int Type { get; }

        public object Value
        {
            get { return value; }
            set
            {
                var types = new[] { typeof(int), typeof(bool), typeof(DateTime), typeof(string), typeof(double) };
                if (Type < 1 || Type > 5) throw new COMException("Invalid procedure call or argument");
                this.value = Convert.ChangeType(value, types[Type - 1], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public void Delete() { owner.Items.Remove(this); }
    }

    public class Fields : ComObject
    {
        internal Fields(int count) { Count = count; }
        public int Count { get; }
    }

    /// <summary>Sections end at section breaks; each has its headers and page setup.</summary>
    public class Sections : ComObject
    {
        private readonly Document document;
        internal Sections(Document document) { this.document = document; }
        public int Count { get { return 1 + document.Chars.Count(c => c == Story.SectionBreak); } }
        public Section Last { get { return Item(Count); } }

        public Section Item(int index)
        {
            if (index < 1 || index > Count) throw new COMException(Application.NoSuchMember);
            return new Section(document, index);
        }
    }

    public class Section : ComObject
    {
        private readonly Document document;
        internal Section(Document document, int index) { this.document = document; Index = index; }
        public int Index { get; }
        /// <summary>
        /// Every section returns the document's single PageSetup, which has no members here. In
        /// Word, each section has its own page setup.
        /// </summary>
        public PageSetup PageSetup { get { return document.PageSetup; } }
        public Headers Headers { get { return new Headers(document, Index); } }
    }

    public class PageSetup : ComObject
    {
    }

    /// <summary>WdHeaderFooterIndex: primary 1, first page 2, even pages 3.</summary>
    public class Headers : ComObject
    {
        private readonly Document document;
        private readonly int section;
        internal Headers(Document document, int section) { this.document = document; this.section = section; }

        public Header Item(int index)
        {
            if (index < 1 || index > 3) throw new COMException(Application.NoSuchMember);
            return new Header(document.Header(section, index));
        }
    }

    public class Header : ComObject
    {
        private readonly Story story;
        internal Header(Story story) { this.story = story; }
        public Range Range { get { return new Range(story, 0, story.Length - 1); } }
    }

    public class InlineShapes : ComObject
    {
        private readonly Range range;
        internal InlineShapes(Range range) { this.range = range; }
        public int Count { get { return range.Text.Count(c => c == Story.Picture); } }

        /// <summary>The picture goes in at the start of the range, as one character.</summary>
        public InlineShape AddPicture(string fileName, bool linkToFile, bool saveWithDocument)
        {
            if (!File.Exists(fileName)) throw new COMException("This file could not be found: " + fileName);
            range.InsertAfter("");
            new Range(range.story, range.Start, range.Start).Text = Story.Picture.ToString();
            range.End++;
            return new InlineShape(fileName);
        }
    }

    public class InlineShape : ComObject
    {
        internal InlineShape(string fileName) { FileName = fileName; }
        public string FileName { get; }
    }

    public class Window : ComObject
    {
        private readonly Document document;
        internal Window(Document document) { this.document = document; Selection = new Selection(document); }
        private string caption;
        public string Caption { get { return caption ?? document.Name; } set { caption = value; } }
        public View View { get; } = new View();
        public Selection Selection { get; }
    }

    /// <summary>WdViewType: print 3, master 5.</summary>
    public class View : ComObject
    {
        public int Type { get; set; } = 3;
    }

    public class Selection : ComObject
    {
        private readonly Document document;
        internal Selection(Document document) { this.document = document; }
        public int Start { get; internal set; }
        public int End { get; internal set; }
        public Range Range { get { return new Range(document, Start, End); } }

        /// <summary>With wdStory (6), to the end of the document, before its last paragraph mark.</summary>
        public void EndKey(int unit)
        {
            // Only wdStory is accepted, and every other unit throws here. Word's EndKey also takes
            // units such as a line, a column or a table row.
            if (unit != 6) throw new COMException("Value out of range");
            Start = End = document.Length - 1;
        }

        /// <summary>With wdGoToBookmark (-1), selects the bookmark of that name.</summary>
        public Range Goto(object what, object which, object count, object name)
        {
            // Only wdGoToBookmark is accepted, and which and count are ignored. Word's Goto also
            // moves to pages, sections, tables, lines and other items.
            if (Convert.ToInt32(what) != -1) throw new COMException("Value out of range");
            var bookmark = new Bookmarks(document).Item((string)name);
            Start = bookmark.Start;
            End = bookmark.End;
            return Range;
        }

        public void InsertFile(string fileName)
        {
            var range = Range;
            range.InsertFile(fileName);
            Start = End = range.End;
        }
    }

    /// <summary>Files added in master view; deleting the subdocuments keeps their text in the document.</summary>
    public class Subdocuments : ComObject
    {
        private readonly Document document;
        internal Subdocuments(Document document) { this.document = document; }
        public bool Expanded { get; set; }

        public Subdocument AddFromFile(string name)
        {
            if (document.ActiveWindow.View.Type != 5) throw new COMException("This command is available only in Outline view or Master Document view.");
            var selection = document.ActiveWindow.Selection;
            var range = selection.Range;
            range.InsertFile(name);
            var subdocument = new Subdocument(document, range.Start, range.End);
            document.SubdocumentList.Add(subdocument);
            selection.Start = selection.End = range.End;
            return subdocument;
        }

        public void Delete() { document.SubdocumentList.Clear(); }
    }

    public class Subdocument : ComObject
    {
        private readonly Document document;
        internal Subdocument(Document document, int start, int end) { this.document = document; Start = start; End = end; }
        internal int Start, End;
        public Range Range { get { return new Range(document, Start, End); } }
    }
}
