/*
 * Stand-in of OpenOffice Writer, the text documents of the OpenOffice stand-in (OpenOffice.cs):
 * in memory, with only the members the library calls. A text document is a list of paragraphs
 * with its text tables between them, and a view cursor where pasted and inserted content goes. A
 * file it reads (a template, or one inserted with .uno:InsertDoc) is plain text in the form the
 * Word stand-in reads: "<p>" paragraphs and "<table>" tables, as the HTML the spreadsheet
 * stand-ins write, or a line a paragraph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Stubs.Word;

namespace Stubs.OpenOffice
{
    public class WriterDocument : OfficeDocument
    {
        public List<string> Paragraphs { get; } = new List<string> { "" };
        public TextTables Tables { get; } = new TextTables();
        public TextSections Sections { get; } = new TextSections();
        /// <summary>The view cursor: the paragraph it is in and its place there.</summary>
        public int CursorParagraph { get; private set; }
        public int CursorOffset { get; private set; }

        public string Text { get { return string.Join("\n", Paragraphs); } }

        public Text getText() { return new Text(); }
        public TextTables getTextTables() { return Tables; }
        public TextSections getTextSections() { return Sections; }

        internal static WriterDocument Read(string path)
        {
            var document = new WriterDocument();
            document.Insert(Story.Read(path));
            document.CursorParagraph = document.CursorOffset = 0;
            return document;
        }

        /// <summary>Puts text in the Word stand-in's marked form at the view cursor: '\r' ends a paragraph, '\a' a cell, '\u001E' a row.</summary>
        private void Insert(string marked)
        {
            string rest = Paragraphs[CursorParagraph].Substring(CursorOffset);
            Paragraphs[CursorParagraph] = Paragraphs[CursorParagraph].Substring(0, CursorOffset);
            var rows = new List<string[]>();
            var cells = new List<string>();
            int start = 0;
            for (int i = 0; i < marked.Length; i++)
            {
                char c = marked[i];
                if (c != Story.Paragraph && c != Story.CellEnd && c != Story.RowEnd) continue;
                string piece = marked.Substring(start, i - start);
                start = i + 1;
                if (c == Story.CellEnd) cells.Add(piece);
                else if (c == Story.RowEnd) { rows.Add(cells.ToArray()); cells.Clear(); }
                else { AddTable(rows); Paragraphs[CursorParagraph] += piece; Paragraphs.Insert(++CursorParagraph, ""); }
            }
            AddTable(rows);
            Paragraphs[CursorParagraph] += marked.Substring(start);
            CursorOffset = Paragraphs[CursorParagraph].Length;
            Paragraphs[CursorParagraph] += rest;
        }

        /// <summary>The rows read so far make a table after the cursor's paragraph, which then ends.</summary>
        private void AddTable(List<string[]> rows)
        {
            if (rows.Count == 0) return;
            Tables.Items.Add(new TextTable("Table" + (Tables.Items.Count + 1), rows.ToList()));
            Paragraphs.Insert(++CursorParagraph, "");
            rows.Clear();
        }

        internal override void Execute(string command, object[] args)
        {
            switch (command)
            {
                case ".uno:Paste":
                    Insert((Clipboard.Text ?? "").Replace("\n", "\r"));
                    break;
                case ".uno:InsertDoc":
                    Insert(Story.Read(Desktop.FromUrl((string)PropertyValue.Find(args, "Name"))));
                    break;
                case ".uno:InsertBreak":
                    // Kind: 1 a line break, which stays in the paragraph; 3 a page break, which starts a paragraph.
                    if (Convert.ToInt32(PropertyValue.Find(args, "Kind")) == 3) Insert("\r");
                    else Insert("\n");
                    break;
            }
        }
    }

    /// <summary>The document's text; the library reaches it only to hand it on.</summary>
    public class Text : ComObject
    {
    }

    public class TextTables : ComObject
    {
        public readonly List<TextTable> Items = new List<TextTable>();
        public int getCount() { return Items.Count; }
        public TextTable getByIndex(int index) { return index >= 0 && index < Items.Count ? Items[index] : throw new COMException("IndexOutOfBoundsException"); }
        public TextTable getByName(string name) { return Items.FirstOrDefault(t => t.Name == name) ?? throw new COMException("NoSuchElementException: " + name); }
    }

    public class TextSections : ComObject
    {
        public readonly List<object> Items = new List<object>();
        public int getCount() { return Items.Count; }
        public object getByIndex(int index) { return index >= 0 && index < Items.Count ? Items[index] : throw new COMException("IndexOutOfBoundsException"); }
    }

    public class TextTable : ComObject
    {
        private readonly List<string[]> rows;
        internal TextTable(string name, List<string[]> rows) { Name = name; this.rows = rows; }

        public string Name { get; }
        public int RowCount { get { return rows.Count; } }

        public TableColumnsOfText getColumns() { return new TableColumnsOfText(rows[0].Length); }

        public TextTableCell getCellByPosition(int column, int row)
        {
            if (row < 0 || row >= rows.Count || column < 0 || column >= rows[row].Length) throw new COMException("IndexOutOfBoundsException");
            return new TextTableCell(rows[row], column);
        }
    }

    public class TableColumnsOfText : ComObject
    {
        internal TableColumnsOfText(int count) { Count = count; }
        public int Count { get; }
        public int getCount() { return Count; }
        public object getByIndex(int index) { return index >= 0 && index < Count ? new ComColumn() : throw new COMException("IndexOutOfBoundsException"); }

        public class ComColumn : ComObject { }
    }

    public class TextTableCell : ComObject
    {
        private readonly string[] row;
        private readonly int column;
        internal TextTableCell(string[] row, int column) { this.row = row; this.column = column; }

        public string getString() { return row[column]; }
        public void setFormula(string formula) { row[column] = formula; }
    }
}
