/*
 * Stand-in of Excel for machines without it: a plain in-memory spreadsheet reached by late binding
 * through the COM activation stand-in. It has only the members the library calls, spelled as it
 * calls them, and computes every answer from its state: a value written into a cell reads back, a
 * formula is worked out when its value is read, a font set on a range reads back. Workbooks.Add
 * with a template reads a plain text workbook: a line "[Sheet name]" starts a sheet and each
 * following line is a row of tab-separated cell texts (a text starting with "=" is a formula).
 * PublishObject.Publish writes the published range as an HTML table. Macros are kept as text and
 * Run checks that the macro is there; no VBA runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace Stubs.Excel
{
    [ProgId("Excel.Application")]
    public class Application : ComObject
    {
        public const string ProgId = "Excel.Application";

        public Application()
        {
            Workbooks = new Workbooks(this);
            ComActivation.Started(ProgId, this);
        }

        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public bool HasQuit { get; private set; }
        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook { get { return Workbooks.Active; } }
        public Window ActiveWindow { get { return ActiveWorkbook == null ? null : ActiveWorkbook.Window; } }
        public List<object[]> MacrosRun { get; } = new List<object[]>();

        public void Quit()
        {
            HasQuit = true;
            ComActivation.Stopped(ProgId, this);
        }

        /// <summary>Runs a macro by name; it must stand in a module of a workbook.</summary>
        public object Run(params object[] args)
        {
            string name = (string)args[0];
            bool found = Workbooks.Items.SelectMany(b => b.VBProject.VBComponents.Items)
                .Any(m => m.CodeModule.Declares(name));
            if (!found)
                throw new COMException("Cannot run the macro '" + name + "'.");
            MacrosRun.Add(args.Where(a => a != Type.Missing).ToArray());
            return null;
        }
    }

    public class Workbooks : ComObject
    {
        private readonly Application application;
        internal readonly List<Workbook> Items = new List<Workbook>();

        internal Workbooks(Application application) { this.application = application; }

        internal Workbook Active { get; set; }

        public int Count { get { return Items.Count; } }

        /// <summary>
        /// Only a 1-based number is accepted, and a bad one throws the list's
        /// ArgumentOutOfRangeException; Excel's Workbooks also accepts a workbook name and reports
        /// a bad index as a COM error.
        /// </summary>
        public Workbook this[int index] { get { return Items[index - 1]; } }

        public Workbook Add()
        {
            var book = new Workbook(application, "Book" + (Items.Count + 1));
            // Every new workbook gets exactly three sheets here, whereas Excel takes the count
            // from its SheetsInNewWorkbook setting.
            for (int i = 1; i <= 3; i++) book.Worksheets.Append("Sheet" + i);
            return Open(book);
        }

        public Workbook Add(object template)
        {
            if (template == null || template == Type.Missing) return Add();
            string path = template.ToString();
            if (!File.Exists(path))
                throw new COMException("'" + path + "' could not be found.");
            var book = new Workbook(application, Path.GetFileNameWithoutExtension(path) + (Items.Count + 1));
            Worksheet sheet = null;
            int row = 0;
            foreach (var line in File.ReadAllLines(path))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    sheet = book.Worksheets.Append(line.Substring(1, line.Length - 2));
                    row = 0;
                    continue;
                }
                if (sheet == null) sheet = book.Worksheets.Append("Sheet1");
                row++;
                var texts = line.Split('\t');
                for (int col = 1; col <= texts.Length; col++)
                    if (texts[col - 1].Length > 0) sheet.Cell(row, col).Enter(texts[col - 1]);
            }
            if (book.Worksheets.Count == 0) book.Worksheets.Append("Sheet1");
            return Open(book);
        }

        private Workbook Open(Workbook book)
        {
            Items.Add(book);
            Active = book;
            return book;
        }
    }

    public class Workbook : ComObject
    {
        internal Workbook(Application application, string name)
        {
            Application = application;
            Name = name;
            Worksheets = new Sheets(this);
            Names = new Names(this);
            Window = new Window(this);
            PublishObjects = new PublishObjects(this);
            VBProject = new VBProject();
        }

        public Application Application { get; }
        public string Name { get; set; }
        public bool Saved { get; set; }
        public Sheets Worksheets { get; }
        public Sheets Sheets { get { return Worksheets; } }
        public Names Names { get; }
        public Window Window { get; }
        public PublishObjects PublishObjects { get; }
        public VBProject VBProject { get; }
        public Worksheet ActiveSheet { get; internal set; }
    }

    public class Sheets : ComObject
    {
        private readonly Workbook book;
        internal readonly List<Worksheet> Items = new List<Worksheet>();

        internal Sheets(Workbook book) { this.book = book; }

        public int Count { get { return Items.Count; } }

        public Worksheet this[object index]
        {
            get
            {
                if (index is string name)
                {
                    var found = Items.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (found == null) throw new COMException("Subscript out of range");
                    return found;
                }
                int i = Convert.ToInt32(index);
                if (i < 1 || i > Items.Count) throw new COMException("Subscript out of range");
                return Items[i - 1];
            }
        }

        internal Worksheet Append(string name)
        {
            var sheet = new Worksheet(book, name);
            Items.Add(sheet);
            if (book.ActiveSheet == null) book.ActiveSheet = sheet;
            return sheet;
        }

        /// <summary>A new sheet goes before Before, after After, or else before the active sheet.</summary>
        public Worksheet Add() { return Add(Type.Missing, Type.Missing); }

        public Worksheet Add(object before) { return Add(before, Type.Missing); }

        public Worksheet Add(object before, object after)
        {
            int number = 1;
            while (Items.Any(s => s.Name == "Sheet" + number)) number++;
            var sheet = new Worksheet(book, "Sheet" + number);
            Insert(sheet, before, after);
            return sheet;
        }

        internal void Insert(Worksheet sheet, object before, object after)
        {
            int at;
            if (before is Worksheet b) at = Items.IndexOf(b);
            else if (after is Worksheet a) at = Items.IndexOf(a) + 1;
            else at = book.ActiveSheet == null ? Items.Count : Items.IndexOf(book.ActiveSheet);
            Items.Insert(Math.Max(0, at), sheet);
            book.ActiveSheet = sheet;
        }
    }

    public class Worksheet : ComObject
    {
        /// <summary>
        /// The grid is limited to the .xls size of 65536 rows by 256 columns, so addresses that an
        /// .xlsx workbook in Excel allows, up to 1,048,576 rows and 16,384 columns, throw here.
        /// </summary>
        public const int MaxRow = 65536;
        public const int MaxColumn = 256;
        internal readonly Dictionary<long, Cell> Store = new Dictionary<long, Cell>();
        internal readonly Dictionary<int, double> Heights = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> Widths = new Dictionary<int, double>();
        internal readonly HashSet<int> HiddenRows = new HashSet<int>();
        internal readonly HashSet<int> HiddenColumns = new HashSet<int>();
        public readonly Dictionary<int, int> RowLevels = new Dictionary<int, int>();
        public readonly Dictionary<int, int> ColumnLevels = new Dictionary<int, int>();
        public readonly List<int[]> MergedAreas = new List<int[]>();

        internal Worksheet(Workbook book, string name)
        {
            Workbook = book;
            Name = name;
            PageSetup = new PageSetup();
            HPagebreaks = new HPageBreaks(this);
            Outline = new Outline();
            Hyperlinks = new Hyperlinks(this);
        }

        public Workbook Workbook { get; }
        public string Name { get; set; }
        public bool ProtectContents { get; private set; }
        public string Password { get; private set; }
        public PageSetup PageSetup { get; }
        public HPageBreaks HPagebreaks { get; }
        public HPageBreaks HPageBreaks { get { return HPagebreaks; } }
        public Outline Outline { get; }
        public Hyperlinks Hyperlinks { get; }
        public CellRange Selection { get; internal set; }

        public int Index { get { return Workbook.Worksheets.Items.IndexOf(this) + 1; } }

        public Worksheet Next
        {
            get
            {
                var items = Workbook.Worksheets.Items;
                int i = items.IndexOf(this);
                return i + 1 < items.Count ? items[i + 1] : null;
            }
        }

        internal Cell Cell(int row, int col)
        {
            Cell cell;
            long key = (long)row << 16 | (uint)col;
            if (!Store.TryGetValue(key, out cell)) Store[key] = cell = new Cell(this, row, col);
            return cell;
        }

        internal Cell Find(int row, int col)
        {
            Cell cell;
            Store.TryGetValue((long)row << 16 | (uint)col, out cell);
            return cell;
        }

        /// <summary>
        /// Moving a cell leaves the text of every formula unchanged, whereas Excel rewrites
        /// references to cells that inserting or deleting shifts.
        /// </summary>
        internal void Move(Cell cell, int row, int col)
        {
            Store.Remove((long)cell.Row << 16 | (uint)cell.Column);
            cell.Row = row;
            cell.Column = col;
            if (row >= 1 && row <= MaxRow && col >= 1 && col <= MaxColumn)
                Store[(long)row << 16 | (uint)col] = cell;
        }

        public CellRange Range(object cell1) { return Range(cell1, Type.Missing); }

        public CellRange Range(object cell1, object cell2) { return Whole.Range(cell1, cell2); }

        internal CellRange Whole { get { return new CellRange(this, 1, 1, MaxRow, MaxColumn); } }

        public CellRange Cells { get { return Whole; } }

        public CellRange Rows() { return Whole.Rows(); }
        public CellRange Rows(object index) { return Whole.Rows(index); }
        public CellRange Columns() { return Whole.Columns(); }
        public CellRange Columns(object index) { return Whole.Columns(index); }

        public CellRange UsedRange
        {
            get
            {
                var used = Store.Values.Where(c => c.HasContent).ToList();
                if (used.Count == 0) return new CellRange(this, 1, 1, 1, 1);
                return new CellRange(this, used.Min(c => c.Row), used.Min(c => c.Column), used.Max(c => c.Row), used.Max(c => c.Column));
            }
        }

        public void Copy(object before, object after)
        {
            // Only cell contents, cell formats, row heights and column widths are copied; hidden
            // rows and columns, merged areas, outline levels, comments, character fonts,
            // hyperlinks and protection stay behind, unlike Excel. With neither Before nor After,
            // the copy goes into this workbook before the active sheet, whereas Excel puts it in a
            // new workbook.
            var copy = new Worksheet(Workbook, Name + " (2)");
            foreach (var cell in Store.Values) copy.Cell(cell.Row, cell.Column).CopyFrom(cell);
            foreach (var h in Heights) copy.Heights[h.Key] = h.Value;
            foreach (var w in Widths) copy.Widths[w.Key] = w.Value;
            Workbook.Worksheets.Insert(copy, before, after);
        }

        public void Delete()
        {
            var items = Workbook.Worksheets.Items;
            if (items.Count == 1) throw new COMException("A workbook must contain at least one visible worksheet.");
            int i = items.IndexOf(this);
            items.Remove(this);
            if (Workbook.ActiveSheet == this) Workbook.ActiveSheet = items[Math.Min(i, items.Count - 1)];
        }

        public void Protect() { Protect(null); }

        /// <summary>
        /// Protection blocks only the writes that call CheckUnprotected, so formats, fonts, sizes
        /// and hiding still change, whereas Excel also blocks formatting on a protected sheet
        /// unless allowed; there is no Unprotect.
        /// </summary>
        public void Protect(object password)
        {
            ProtectContents = true;
            Password = password as string;
        }

        public void Select() { Workbook.ActiveSheet = this; }
        public void Activate() { Workbook.ActiveSheet = this; }

        internal void CheckUnprotected()
        {
            if (ProtectContents) throw new COMException("The cell or chart that you are trying to change is protected.");
        }
    }

    /// <summary>One cell: its content and its formats.</summary>
    public class Cell
    {
        internal Cell(Worksheet sheet, int row, int col) { Sheet = sheet; Row = row; Column = col; }

        public Worksheet Sheet { get; }
        public int Row { get; internal set; }
        public int Column { get; internal set; }
        public object Constant { get; set; }
        /// <summary>The formula as entered; R1C1 tells which notation it is in.</summary>
        public string Formula { get; set; }
        public bool R1C1 { get; set; }
        public string NumberFormat { get; set; } = "General";
        public int HorizontalAlignment { get; set; } = 1;
        public int VerticalAlignment { get; set; } = -4107;
        public bool WrapText { get; set; }
        public int Orientation { get; set; } = -4128;
        public Dictionary<string, object> Font { get; } = Excel.Font.Defaults();
        public List<KeyValuePair<int[], Dictionary<string, object>>> CharacterFonts { get; } = new List<KeyValuePair<int[], Dictionary<string, object>>>();
        public Dictionary<string, object> Interior { get; } = new Dictionary<string, object> { { "ColorIndex", -4142 }, { "Pattern", 1 } };
        public Dictionary<int, Dictionary<string, object>> Borders { get; } = new Dictionary<int, Dictionary<string, object>>();
        public Comment Comment { get; set; }

        internal bool HasContent { get { return Constant != null || Formula != null; } }

        internal void Enter(object value)
        {
            Formula = null;
            Constant = null;
            if (value == null || value == Type.Missing) return;
            if (value is string text && text.StartsWith("=") && text.Length > 1) { Formula = text; R1C1 = false; return; }
            if (value is string s && s.Length == 0) return;
            double number;
            if (value is string digits && double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) { Constant = number; return; }
            Constant = value is string || value is bool || value is DateTime ? value : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        internal object Value
        {
            get { return Formula == null ? Constant : new FormulaEngine(Sheet, Row, Column).Evaluate(Formula, R1C1); }
        }

        internal void CopyFrom(Cell source)
        {
            Constant = source.Constant;
            Formula = source.Formula;
            R1C1 = source.R1C1;
            CopyFormats(source);
        }

        internal void CopyFormats(Cell source)
        {
            NumberFormat = source.NumberFormat;
            HorizontalAlignment = source.HorizontalAlignment;
            VerticalAlignment = source.VerticalAlignment;
            WrapText = source.WrapText;
            Orientation = source.Orientation;
            foreach (var f in source.Font) Font[f.Key] = f.Value;
            foreach (var i in source.Interior) Interior[i.Key] = i.Value;
            Borders.Clear();
            foreach (var b in source.Borders) Borders[b.Key] = new Dictionary<string, object>(b.Value);
        }

        internal string Text
        {
            get
            {
                var value = Value;
                if (value is double d) return d.ToString(CultureInfo.InvariantCulture);
                return value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// A rectangle of cells. Kind tells what Count and an index count: cells, rows or columns.
    /// </summary>
    public class CellRange : ComObject
    {
        internal enum Kind { Cells, Rows, Columns }
        internal readonly Worksheet sheet;
        internal readonly int r1, c1, r2, c2;
        internal readonly Kind kind;

        internal CellRange(Worksheet sheet, int r1, int c1, int r2, int c2, Kind kind = Kind.Cells)
        {
            this.sheet = sheet;
            this.r1 = Math.Min(r1, r2); this.r2 = Math.Max(r1, r2);
            this.c1 = Math.Min(c1, c2); this.c2 = Math.Max(c1, c2);
            this.kind = kind;
            if (this.r1 < 1 || this.c1 < 1 || this.r2 > Worksheet.MaxRow || this.c2 > Worksheet.MaxColumn)
                throw new COMException("Application-defined or object-defined error");
        }

        internal bool WholeRows { get { return c1 == 1 && c2 == Worksheet.MaxColumn; } }
        internal bool WholeColumns { get { return r1 == 1 && r2 == Worksheet.MaxRow; } }

        internal IEnumerable<Cell> EachCell()
        {
            for (int r = r1; r <= r2; r++)
                for (int c = c1; c <= c2; c++)
                    yield return sheet.Cell(r, c);
        }

        /// <summary>Cells of the range that hold anything, without creating the others.</summary>
        internal IEnumerable<Cell> Existing()
        {
            return sheet.Store.Values.Where(c => c.Row >= r1 && c.Row <= r2 && c.Column >= c1 && c.Column <= c2).ToList();
        }

        internal Cell First { get { return sheet.Cell(r1, c1); } }

        public Worksheet Worksheet { get { return sheet; } }
        public Worksheet Parent { get { return sheet; } }
        public int Row { get { return r1; } }
        public int Column { get { return c1; } }

        public int Count
        {
            get { return kind == Kind.Rows ? r2 - r1 + 1 : kind == Kind.Columns ? c2 - c1 + 1 : (r2 - r1 + 1) * (c2 - c1 + 1); }
        }

        public string Address
        {
            get
            {
                string first = "$" + Addresses.ColumnName(c1) + "$" + r1;
                return r1 == r2 && c1 == c2 ? first : first + ":$" + Addresses.ColumnName(c2) + "$" + r2;
            }
        }

        public object Value
        {
            get
            {
                if (r1 == r2 && c1 == c2) return sheet.Find(r1, c1)?.Value;
                var values = Array.CreateInstance(typeof(object), new[] { r2 - r1 + 1, c2 - c1 + 1 }, new[] { 1, 1 });
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++)
                        values.SetValue(sheet.Find(r, c)?.Value, r - r1 + 1, c - c1 + 1);
                return values;
            }
            set
            {
                sheet.CheckUnprotected();
                // A 2D array smaller than the range leaves the extra cells as they were, where
                // Excel fills them with #N/A. A one-dimensional array is not spread across a row
                // as in Excel; it reaches Enter whole and fails there.
                if (value is Array array && array.Rank == 2)
                {
                    int lr = array.GetLowerBound(0), lc = array.GetLowerBound(1);
                    for (int r = 0; r < array.GetLength(0) && r1 + r <= r2; r++)
                        for (int c = 0; c < array.GetLength(1) && c1 + c <= c2; c++)
                            sheet.Cell(r1 + r, c1 + c).Enter(array.GetValue(lr + r, lc + c));
                    return;
                }
                foreach (var cell in EachCell()) cell.Enter(value);
            }
        }

        public object Value2 { get { return Value; } set { Value = value; } }

        /// <summary>
        /// Text is the value in invariant form, ignoring NumberFormat and column width, whereas
        /// Excel returns the displayed text: 0.5 formatted as 0% reads 50% in Excel but 0.5 here.
        /// </summary>
        public string Text { get { return sheet.Find(r1, c1)?.Text ?? ""; } }

        /// <summary>
        /// Both getters return the formula exactly as entered, in whichever notation it was
        /// written, whereas Excel converts it, so that Formula gives A1 notation and FormulaR1C1
        /// gives R1C1.
        /// </summary>
        public string Formula
        {
            get { var cell = sheet.Find(r1, c1); return cell == null ? "" : cell.Formula ?? cell.Text; }
            set { Value = value; }
        }

        public string FormulaR1C1
        {
            get { var cell = sheet.Find(r1, c1); return cell == null ? "" : cell.Formula ?? cell.Text; }
            set
            {
                sheet.CheckUnprotected();
                if (value != null && value.StartsWith("="))
                    FormulaEngine.Check(value, r1, c1);
                foreach (var cell in EachCell())
                {
                    cell.Enter(value);
                    if (cell.Formula != null) cell.R1C1 = true;
                }
            }
        }

        public object NumberFormat
        {
            get { return Same(c => c.NumberFormat); }
            set { foreach (var cell in EachCell()) cell.NumberFormat = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        public object HorizontalAlignment
        {
            get { return Same(c => (object)c.HorizontalAlignment); }
            set { foreach (var cell in EachCell()) cell.HorizontalAlignment = Convert.ToInt32(value); }
        }

        public object VerticalAlignment
        {
            get { return Same(c => (object)c.VerticalAlignment); }
            set { foreach (var cell in EachCell()) cell.VerticalAlignment = Convert.ToInt32(value); }
        }

        public object WrapText
        {
            get { return Same(c => (object)c.WrapText); }
            set { foreach (var cell in EachCell()) cell.WrapText = Convert.ToBoolean(value); }
        }

        public object Orientation
        {
            get { return Same(c => (object)c.Orientation); }
            set { foreach (var cell in EachCell()) cell.Orientation = Convert.ToInt32(value); }
        }

        /// <summary>The value every cell shares, or null where they differ, as Excel answers.</summary>
        private object Same(Func<Cell, object> read)
        {
            object first = null;
            bool any = false;
            foreach (var cell in EachCell())
            {
                var value = read(cell);
                if (!any) { first = value; any = true; }
                else if (!Equals(first, value)) return null;
            }
            return first;
        }

        public Font Font { get { return new Font(EachCell, null); } }
        public Interior Interior { get { return new Interior(this); } }
        public Borders Borders { get { return new Borders(this); } }

        public Characters Characters(object start, object length)
        {
            int from = start == null || start == Type.Missing ? 1 : Convert.ToInt32(start);
            int count = length == null || length == Type.Missing ? First.Text.Length - from + 1 : Convert.ToInt32(length);
            return new Characters(First, from, count);
        }

        public CellRange Range(object cell1) { return Range(cell1, Type.Missing); }

        /// <summary>An address is read relative to this range's top-left cell.</summary>
        public CellRange Range(object cell1, object cell2)
        {
            var first = Resolve(cell1);
            if (cell2 == null || cell2 == Type.Missing) return first;
            var second = Resolve(cell2);
            return new CellRange(sheet, Math.Min(first.r1, second.r1), Math.Min(first.c1, second.c1), Math.Max(first.r2, second.r2), Math.Max(first.c2, second.c2));
        }

        private CellRange Resolve(object reference)
        {
            if (reference is CellRange range) return range;
            string text = Convert.ToString(reference, CultureInfo.InvariantCulture);
            var name = sheet.Workbook.Names.Find(text);
            if (name != null) return name.RefersToRange;
            int[] area = Addresses.Parse(text);
            if (area == null) throw new COMException("Method 'Range' of object '_Worksheet' failed");
            return new CellRange(sheet, r1 + area[0] - 1, c1 + area[1] - 1, r1 + area[2] - 1, c1 + area[3] - 1);
        }

        public CellRange Cells { get { return new CellRange(sheet, r1, c1, r2, c2); } }

        public CellRange Rows() { return new CellRange(sheet, r1, c1, r2, c2, Kind.Rows); }

        public CellRange Rows(object index)
        {
            if (index is string text)
            {
                var parts = text.Split(':');
                int from = int.Parse(parts[0]), to = int.Parse(parts[parts.Length - 1]);
                return new CellRange(sheet, r1 + from - 1, c1, r1 + to - 1, c2, Kind.Rows);
            }
            int i = Convert.ToInt32(index);
            return new CellRange(sheet, r1 + i - 1, c1, r1 + i - 1, c2, Kind.Rows);
        }

        public CellRange Columns() { return new CellRange(sheet, r1, c1, r2, c2, Kind.Columns); }

        public CellRange Columns(object index)
        {
            if (index is string text)
            {
                var parts = text.Split(':');
                int from = Addresses.ColumnNumber(parts[0]), to = Addresses.ColumnNumber(parts[parts.Length - 1]);
                if (from == 0 || to == 0) throw new COMException("Unable to get the Columns property");
                return new CellRange(sheet, r1, c1 + from - 1, r2, c1 + to - 1, Kind.Columns);
            }
            int i = Convert.ToInt32(index);
            return new CellRange(sheet, r1, c1 + i - 1, r2, c1 + i - 1, Kind.Columns);
        }

        public CellRange EntireRow { get { return new CellRange(sheet, r1, 1, r2, Worksheet.MaxColumn, Kind.Rows); } }
        public CellRange EntireColumn { get { return new CellRange(sheet, 1, c1, Worksheet.MaxRow, c2, Kind.Columns); } }

        public object ColumnWidth
        {
            get { return SameOver(c1, c2, i => sheet.Widths.TryGetValue(i, out var w) ? w : 8.43); }
            set { for (int c = c1; c <= c2; c++) sheet.Widths[c] = Convert.ToDouble(value); }
        }

        public object RowHeight
        {
            get { return SameOver(r1, r2, i => sheet.Heights.TryGetValue(i, out var h) ? h : 15.0); }
            set { for (int r = r1; r <= r2; r++) sheet.Heights[r] = Convert.ToDouble(value); }
        }

        private static object SameOver(int from, int to, Func<int, double> read)
        {
            double first = read(from);
            for (int i = from + 1; i <= to; i++)
                if (read(i) != first) return null;
            return first;
        }

        public object Hidden
        {
            get
            {
                if (WholeRows) return Enumerable.Range(r1, r2 - r1 + 1).All(sheet.HiddenRows.Contains);
                if (WholeColumns) return Enumerable.Range(c1, c2 - c1 + 1).All(sheet.HiddenColumns.Contains);
                throw new COMException("Unable to get the Hidden property of the Range class");
            }
            set
            {
                bool hide = Convert.ToBoolean(value);
                HashSet<int> set;
                int from, to;
                if (WholeRows) { set = sheet.HiddenRows; from = r1; to = r2; }
                else if (WholeColumns) { set = sheet.HiddenColumns; from = c1; to = c2; }
                else throw new COMException("Unable to set the Hidden property of the Range class");
                for (int i = from; i <= to; i++)
                    if (hide) set.Add(i); else set.Remove(i);
            }
        }

        public object MergeCells
        {
            // This is true only when a merged area matches the range exactly, so a single cell
            // inside a merge reads false, whereas Excel reads true for it.
            get { return sheet.MergedAreas.Any(a => a[0] == r1 && a[1] == c1 && a[2] == r2 && a[3] == c2); }
        }

        public void Merge()
        {
            // Overlapping merges are dropped and the new area is recorded, but every cell keeps
            // its value, whereas Excel keeps only the upper-left value.
            sheet.MergedAreas.RemoveAll(a => a[0] <= r2 && a[2] >= r1 && a[1] <= c2 && a[3] >= c1);
            sheet.MergedAreas.Add(new[] { r1, c1, r2, c2 });
        }

        public void Select()
        {
            if (sheet.Workbook.ActiveSheet != sheet) throw new COMException("Select method of Range class failed");
            sheet.Selection = this;
        }

        /// <summary>
        /// A destination is required; there is no argument-less form that copies to the clipboard,
        /// as Excel's Copy has.
        /// </summary>
        public void Copy(object destination)
        {
            var target = (CellRange)destination;
            target.sheet.CheckUnprotected();
            var sources = Existing().Select(c => new { c.Row, c.Column, Cell = c }).ToList();
            foreach (var cell in new CellRange(target.sheet, target.r1, target.c1, target.r1 + r2 - r1, target.c1 + c2 - c1).Existing())
                target.sheet.Move(cell, 0, 0);
            // Formulas are copied as text, so relative A1 references are not adjusted to the new
            // position as Excel adjusts them.
            foreach (var s in sources)
                target.sheet.Cell(target.r1 + s.Row - r1, target.c1 + s.Column - c1).CopyFrom(s.Cell);
        }

        public void Clear()
        {
            sheet.CheckUnprotected();
            foreach (var cell in Existing()) sheet.Move(cell, 0, 0);
        }

        public void ClearContents()
        {
            sheet.CheckUnprotected();
            foreach (var cell in Existing()) cell.Enter(null);
        }

        public const int ShiftUp = -4162, ShiftToLeft = -4159, ShiftDown = -4121, ShiftToRight = -4161;

        public void Delete() { Delete(Type.Missing); }

        public void Delete(object shift)
        {
            sheet.CheckUnprotected();
            // When no shift is given, cells move up unless whole columns are deleted, whereas
            // Excel chooses the direction from the shape of the range.
            bool up = WholeRows || (!WholeColumns && (shift == null || shift == Type.Missing || Convert.ToInt32(shift) == ShiftUp));
            foreach (var cell in Existing()) sheet.Move(cell, 0, 0);
            if (up)
            {
                int n = r2 - r1 + 1;
                foreach (var cell in sheet.Store.Values.Where(c => c.Row > r2 && c.Column >= c1 && c.Column <= c2).OrderBy(c => c.Row).ToList())
                    sheet.Move(cell, cell.Row - n, cell.Column);
                if (WholeRows) Shift(sheet.Heights, r2, -n);
            }
            else
            {
                int n = c2 - c1 + 1;
                foreach (var cell in sheet.Store.Values.Where(c => c.Column > c2 && c.Row >= r1 && c.Row <= r2).OrderBy(c => c.Column).ToList())
                    sheet.Move(cell, cell.Row, cell.Column - n);
                if (WholeColumns) Shift(sheet.Widths, c2, -n);
            }
        }

        public void Insert() { Insert(Type.Missing); }

        public void Insert(object shift)
        {
            sheet.CheckUnprotected();
            // When no shift is given, cells move down unless whole columns are inserted, whereas
            // Excel chooses from the shape of the range. Cells pushed past the last row or column
            // are dropped by Move, where Excel refuses the insert. Only sizes are shifted, not
            // hidden rows, merges or outline levels.
            bool down = WholeRows || (!WholeColumns && (shift == null || shift == Type.Missing || Convert.ToInt32(shift) == ShiftDown));
            if (down)
            {
                int n = r2 - r1 + 1;
                foreach (var cell in sheet.Store.Values.Where(c => c.Row >= r1 && c.Column >= c1 && c.Column <= c2).OrderByDescending(c => c.Row).ToList())
                    sheet.Move(cell, cell.Row + n, cell.Column);
                if (WholeRows) Shift(sheet.Heights, r1 - 1, n);
            }
            else
            {
                int n = c2 - c1 + 1;
                foreach (var cell in sheet.Store.Values.Where(c => c.Column >= c1 && c.Row >= r1 && c.Row <= r2).OrderByDescending(c => c.Column).ToList())
                    sheet.Move(cell, cell.Row, cell.Column + n);
                if (WholeColumns) Shift(sheet.Widths, c1 - 1, n);
            }
        }

        private static void Shift(Dictionary<int, double> sizes, int after, int by)
        {
            foreach (var key in sizes.Keys.Where(k => k > after).OrderBy(k => by > 0 ? -k : k).ToList())
            {
                var size = sizes[key];
                sizes.Remove(key);
                if (key + by > after) sizes[key + by] = size;
            }
        }

        public void BorderAround(object lineStyle)
        {
            // Only a line style is taken, so a late-bound call that also passes weight or color,
            // as Excel's BorderAround allows, finds no member.
            foreach (int edge in new[] { Borders_.EdgeLeft, Borders_.EdgeTop, Borders_.EdgeBottom, Borders_.EdgeRight })
                new Border(this, edge).LineStyle = lineStyle;
        }

        public const int Ascending = 1, Descending = 2;

        public void Sort(object key) { Sort(key, Ascending); }

        /// <summary>Sorts the rows of the range by the column of the key; numbers before texts, blanks last.</summary>
        public void Sort(object key, object order)
        {
            sheet.CheckUnprotected();
            int column = ((CellRange)key).c1;
            var rows = Enumerable.Range(r1, r2 - r1 + 1)
                .Select(r => new { Cells = Existing().Where(c => c.Row == r).ToList(), Key = sheet.Find(r, column)?.Value })
                .ToList();
            var sorted = rows.Where(r => r.Key != null).OrderBy(r => r.Key, Comparer<object>.Create(CompareValues)).ToList();
            if (Convert.ToInt32(order) == Descending) sorted.Reverse();
            sorted.AddRange(rows.Where(r => r.Key == null));
            var moves = new List<Tuple<Cell, int, int>>();
            for (int i = 0; i < sorted.Count; i++)
                foreach (var cell in sorted[i].Cells) moves.Add(Tuple.Create(cell, r1 + i, cell.Column));
            foreach (var move in moves) sheet.Move(move.Item1, 0, 0);
            foreach (var move in moves) sheet.Move(move.Item1, move.Item2, move.Item3);
        }

        private static int CompareValues(object a, object b)
        {
            bool an = a is double, bn = b is double;
            if (an && bn) return ((double)a).CompareTo((double)b);
            if (an != bn) return an ? -1 : 1;
            return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Widths come from the character count plus one and heights from 15 a line, whatever the
        /// font, whereas Excel measures the text as it renders.
        /// </summary>
        public void AutoFit()
        {
            if (kind == Kind.Columns || (kind == Kind.Cells && WholeColumns))
                for (int c = c1; c <= c2; c++)
                {
                    var texts = sheet.Store.Values.Where(x => x.Column == c && x.HasContent).Select(x => x.Text.Length).ToList();
                    if (texts.Count > 0) sheet.Widths[c] = texts.Max() + 1.0;
                }
            else
                for (int r = r1; r <= r2; r++)
                {
                    var lines = sheet.Store.Values.Where(x => x.Row == r && x.HasContent).Select(x => x.Text.Split('\n').Length).ToList();
                    sheet.Heights[r] = 15.0 * (lines.Count > 0 ? lines.Max() : 1);
                }
        }

        public void Group()
        {
            var levels = kind == Kind.Columns || (kind == Kind.Cells && WholeColumns) ? sheet.ColumnLevels : sheet.RowLevels;
            int from = levels == sheet.ColumnLevels ? c1 : r1, to = levels == sheet.ColumnLevels ? c2 : r2;
            for (int i = from; i <= to; i++)
                levels[i] = Math.Min(8, (levels.TryGetValue(i, out var l) ? l : 0) + 1);
        }

        /// <summary>Groups the rows that the formulas of the range sum up.</summary>
        public void AutoOutline()
        {
            foreach (var cell in Existing().Where(c => c.Formula != null))
                foreach (var area in new FormulaEngine(sheet, cell.Row, cell.Column).Areas(cell.Formula, cell.R1C1))
                    if (area[1] == cell.Column && area[3] == cell.Column && area[2] < cell.Row)
                        new CellRange(sheet, area[0], 1, area[2], Worksheet.MaxColumn, Kind.Rows).Group();
        }

        public void ClearOutline()
        {
            for (int r = r1; r <= r2; r++) sheet.RowLevels.Remove(r);
            for (int c = c1; c <= c2; c++) sheet.ColumnLevels.Remove(c);
        }

        public Comment AddComment() { return AddComment(Type.Missing); }

        public Comment AddComment(object text)
        {
            var cell = First;
            if (cell.Comment != null) throw new COMException("Application-defined or object-defined error");
            cell.Comment = new Comment();
            if (text is string s) cell.Comment.Text(s);
            return cell.Comment;
        }

        public Comment Comment { get { return sheet.Find(r1, c1)?.Comment; } }
    }

    public static class Borders_
    {
        public const int DiagonalDown = 5, DiagonalUp = 6, EdgeLeft = 7, EdgeTop = 8, EdgeBottom = 9, EdgeRight = 10, InsideVertical = 11, InsideHorizontal = 12;
    }

    public class Borders : ComObject
    {
        private readonly CellRange range;
        internal Borders(CellRange range) { this.range = range; }

        public Border this[int index] { get { return new Border(range, index); } }
        public object LineStyle { get { return this[Borders_.EdgeTop].LineStyle; } set { All(b => b.LineStyle = value); } }
        public object Weight { get { return this[Borders_.EdgeTop].Weight; } set { All(b => b.Weight = value); } }
        public object ColorIndex { get { return this[Borders_.EdgeTop].ColorIndex; } set { All(b => b.ColorIndex = value); } }

        private void All(Action<Border> set)
        {
            for (int edge = Borders_.EdgeLeft; edge <= Borders_.InsideHorizontal; edge++) set(this[edge]);
        }
    }

    /// <summary>One edge of a range: set on every cell side it stands for, read from the first.</summary>
    public class Border : ComObject
    {
        private readonly CellRange range;
        private readonly int index;
        internal Border(CellRange range, int index)
        {
            if (index < Borders_.DiagonalDown || index > Borders_.InsideHorizontal) throw new COMException("Unable to get the Item property of the Borders class");
            this.range = range;
            this.index = index;
        }

        private IEnumerable<KeyValuePair<Cell, int>> Sides()
        {
            for (int r = range.r1; r <= range.r2; r++)
                for (int c = range.c1; c <= range.c2; c++)
                {
                    int side = index;
                    if (index == Borders_.EdgeLeft && c != range.c1) continue;
                    if (index == Borders_.EdgeRight && c != range.c2) continue;
                    if (index == Borders_.EdgeTop && r != range.r1) continue;
                    if (index == Borders_.EdgeBottom && r != range.r2) continue;
                    if (index == Borders_.InsideVertical) { if (c == range.c2) continue; side = Borders_.EdgeRight; }
                    if (index == Borders_.InsideHorizontal) { if (r == range.r2) continue; side = Borders_.EdgeBottom; }
                    yield return new KeyValuePair<Cell, int>(range.sheet.Cell(r, c), side);
                }
        }

        private object Get(string property)
        {
            foreach (var side in Sides())
                return side.Key.Borders.TryGetValue(side.Value, out var format) && format.TryGetValue(property, out var v) ? v : null;
            return null;
        }

        private void Set(string property, object value)
        {
            foreach (var side in Sides())
            {
                if (!side.Key.Borders.TryGetValue(side.Value, out var format)) side.Key.Borders[side.Value] = format = new Dictionary<string, object>();
                format[property] = Convert.ToInt32(value);
            }
        }

        public object LineStyle { get { return Get("LineStyle") ?? -4142; } set { Set("LineStyle", value); } }
        public object Weight { get { return Get("Weight") ?? 2; } set { Set("Weight", value); } }
        public object ColorIndex { get { return Get("ColorIndex") ?? -4105; } set { Set("ColorIndex", value); } }
    }

    /// <summary>The font of a range's cells or of a run of characters in one cell.</summary>
    public class Font : ComObject
    {
        private readonly Func<IEnumerable<Cell>> cells;
        private readonly Characters characters;

        internal Font(Func<IEnumerable<Cell>> cells, Characters characters)
        {
            this.cells = cells;
            this.characters = characters;
        }

        internal static Dictionary<string, object> Defaults()
        {
            return new Dictionary<string, object>
            {
                { "Name", "Arial" }, { "Size", 10.0 }, { "Bold", false }, { "Italic", false },
                { "Underline", -4142 }, { "Superscript", false }, { "Subscript", false }, { "ColorIndex", -4105 }
            };
        }

        private object Get(string property)
        {
            if (characters != null) return characters.Get(property);
            object first = null;
            bool any = false;
            foreach (var cell in cells())
            {
                if (!any) { first = cell.Font[property]; any = true; }
                else if (!Equals(first, cell.Font[property])) return null;
            }
            return first;
        }

        private void Set(string property, object value)
        {
            if (characters != null) { characters.Set(property, value); return; }
            foreach (var cell in cells()) cell.Font[property] = value;
        }

        public object Name { get { return Get("Name"); } set { Set("Name", Convert.ToString(value)); } }
        public object Size { get { return Get("Size"); } set { Set("Size", Convert.ToDouble(value)); } }
        public object Bold { get { return Get("Bold"); } set { Set("Bold", Convert.ToBoolean(value)); } }
        public object Italic { get { return Get("Italic"); } set { Set("Italic", Convert.ToBoolean(value)); } }
        public object Underline { get { return Get("Underline"); } set { Set("Underline", value is bool ? ((bool)value ? 2 : -4142) : Convert.ToInt32(value)); } }
        public object Superscript { get { return Get("Superscript"); } set { Set("Superscript", Convert.ToBoolean(value)); } }
        public object Subscript { get { return Get("Subscript"); } set { Set("Subscript", Convert.ToBoolean(value)); } }
        public object ColorIndex { get { return Get("ColorIndex"); } set { Set("ColorIndex", Convert.ToInt32(value)); } }
    }

    /// <summary>A run of characters in a cell; its font lays over the cell's font.</summary>
    public class Characters : ComObject
    {
        private readonly Cell cell;
        private readonly int start, length;

        internal Characters(Cell cell, int start, int length)
        {
            this.cell = cell;
            this.start = start;
            this.length = length;
        }

        public string Text { get { var t = cell.Text; return start - 1 >= t.Length ? "" : t.Substring(start - 1, Math.Min(length, t.Length - start + 1)); } }
        public Font Font { get { return new Font(null, this); } }

        internal object Get(string property)
        {
            // Only runs that cover the whole requested span count, and a later run overrides an
            // earlier one; a span that partly overlaps a run reads the cell's font, where Excel
            // answers null for mixed formatting.
            object value = cell.Font[property];
            foreach (var run in cell.CharacterFonts)
                if (run.Key[0] <= start && run.Key[0] + run.Key[1] >= start + length && run.Value.TryGetValue(property, out var v)) value = v;
            return value;
        }

        internal void Set(string property, object value)
        {
            var run = cell.CharacterFonts.FirstOrDefault(r => r.Key[0] == start && r.Key[1] == length);
            if (run.Key == null)
            {
                run = new KeyValuePair<int[], Dictionary<string, object>>(new[] { start, length }, new Dictionary<string, object>());
                cell.CharacterFonts.Add(run);
            }
            run.Value[property] = value;
        }
    }

    public class Interior : ComObject
    {
        private readonly CellRange range;
        internal Interior(CellRange range) { this.range = range; }

        public object ColorIndex
        {
            get { return range.First.Interior["ColorIndex"]; }
            set { foreach (var cell in range.EachCell()) cell.Interior["ColorIndex"] = Convert.ToInt32(value); }
        }

        public object Pattern
        {
            get { return range.First.Interior["Pattern"]; }
            set { foreach (var cell in range.EachCell()) cell.Interior["Pattern"] = Convert.ToInt32(value); }
        }
    }

    public class Comment : ComObject
    {
        private string text = "";
        public bool Visible { get; set; }
        public Shape Shape { get; } = new Shape();

        public string Text() { return text; }

        public string Text(object value)
        {
            if (value is string s) text = s;
            return text;
        }
    }

    public class Shape : ComObject
    {
        public TextFrame TextFrame { get; } = new TextFrame();
    }

    public class TextFrame : ComObject
    {
        public bool AutoSize { get; set; }
    }

    public class PageSetup : ComObject
    {
        public double LeftMargin { get; set; } = 54;
        public string PrintTitleRows { get; set; } = "";
        public int Orientation { get; set; } = 1;
    }

    public class HPageBreaks : ComObject
    {
        private readonly Worksheet sheet;
        internal readonly List<int> Rows = new List<int>();
        internal HPageBreaks(Worksheet sheet) { this.sheet = sheet; }

        public int Count { get { return Rows.Count; } }
        public HPageBreak this[int index] { get { return new HPageBreak(new CellRange(sheet, Rows[index - 1], 1, Rows[index - 1], 1)); } }

        public HPageBreak Add(object before)
        {
            var range = (CellRange)before;
            if (!Rows.Contains(range.Row)) { Rows.Add(range.Row); Rows.Sort(); }
            return new HPageBreak(range);
        }
    }

    public class HPageBreak : ComObject
    {
        internal HPageBreak(CellRange location) { Location = location; }
        public CellRange Location { get; }
    }

    public class Outline : ComObject
    {
        public bool AutomaticStyles { get; set; }
    }

    public class Hyperlinks : ComObject
    {
        private readonly Worksheet sheet;
        internal readonly List<Hyperlink> Items = new List<Hyperlink>();
        internal Hyperlinks(Worksheet sheet) { this.sheet = sheet; }

        public int Count { get { return Items.Count; } }
        public Hyperlink this[int index] { get { return Items[index - 1]; } }

        /// <summary>An empty anchor cell shows the address.</summary>
        public Hyperlink Add(object anchor, object address, object subAddress)
        {
            var range = (CellRange)anchor;
            var link = new Hyperlink(range, address as string ?? "", subAddress as string ?? "");
            Items.Add(link);
            if (!range.First.HasContent) range.First.Enter(link.Address.Length > 0 ? link.Address : link.SubAddress);
            return link;
        }
    }

    public class Hyperlink : ComObject
    {
        internal Hyperlink(CellRange range, string address, string subAddress) { Range = range; Address = address; SubAddress = subAddress; }
        public CellRange Range { get; }
        public string Address { get; }
        public string SubAddress { get; }
    }

    public class Names : ComObject
    {
        private readonly Workbook book;
        internal readonly List<DefinedName> Items = new List<DefinedName>();
        internal Names(Workbook book) { this.book = book; }

        public int Count { get { return Items.Count; } }
        /// <summary>
        /// A name that is not defined gives null here, whereas Excel's Names raises an error for
        /// it.
        /// </summary>
        public DefinedName this[object index] { get { return index is string s ? Find(s) : Items[Convert.ToInt32(index) - 1]; } }

        internal DefinedName Find(string name) { return Items.FirstOrDefault(n => string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase)); }

        public DefinedName Add(object name, object refersTo)
        {
            string text = (string)name;
            if (string.IsNullOrEmpty(text) || char.IsDigit(text[0]) || text.Contains(" ") || Addresses.Parse(text) != null)
                throw new COMException("The name that you entered is not valid.");
            Items.RemoveAll(n => string.Equals(n.Name, text, StringComparison.OrdinalIgnoreCase));
            // refersTo must be a range object; a formula text such as =Sheet1!$A$1, which Excel
            // accepts, fails this cast.
            var item = new DefinedName(text, (CellRange)refersTo);
            Items.Add(item);
            return item;
        }
    }

    public class DefinedName : ComObject
    {
        internal DefinedName(string name, CellRange range) { Name = name; RefersToRange = range; }
        public string Name { get; }
        public CellRange RefersToRange { get; }
        /// <summary>
        /// The sheet name is never quoted, so a sheet named My Sheet gives =My Sheet!$A$1, where
        /// Excel writes ='My Sheet'!$A$1.
        /// </summary>
        public string RefersTo { get { return "=" + RefersToRange.sheet.Name + "!" + RefersToRange.Address; } }
    }

    public class Window : ComObject
    {
        private readonly Workbook book;
        private bool frozen;
        internal Window(Workbook book) { this.book = book; }

        public Worksheet ActiveSheet { get { return book.ActiveSheet; } }
        public CellRange ActiveCell { get { var s = book.ActiveSheet; return s.Selection ?? new CellRange(s, 1, 1, 1, 1); } }
        public int SplitRow { get; private set; }
        public int SplitColumn { get; private set; }
        public string Caption { get { return book.Name; } }

        /// <summary>Freezing splits the window above and left of the active cell.</summary>
        public bool FreezePanes
        {
            get { return frozen; }
            set
            {
                frozen = value;
                SplitRow = value ? ActiveCell.Row - 1 : 0;
                SplitColumn = value ? ActiveCell.Column - 1 : 0;
            }
        }
    }

    public class PublishObjects : ComObject
    {
        private readonly Workbook book;
        internal PublishObjects(Workbook book) { this.book = book; }

        public const int SourceRange = 4;

        public PublishObject Add(object sourceType, object filename, object sheet, object source, object htmlType)
        {
            if (Convert.ToInt32(sourceType) != SourceRange) throw new COMException("Only a range can be published here.");
            var range = book.Worksheets[sheet].Range(source);
            return new PublishObject(range, (string)filename);
        }
    }

    public class PublishObject : ComObject
    {
        private readonly CellRange range;
        private readonly string file;
        internal PublishObject(CellRange range, string file) { this.range = range; this.file = file; }

        /// <summary>Writes the range as an HTML table, one tr a row and one td a cell.</summary>
        public void Publish(object create)
        {
            var html = new StringBuilder("<html><body><table>\n");
            for (int r = range.r1; r <= range.r2; r++)
            {
                html.Append("<tr>");
                for (int c = range.c1; c <= range.c2; c++)
                    html.Append("<td>").Append(WebUtility.HtmlEncode(range.sheet.Find(r, c)?.Text ?? "")).Append("</td>");
                html.Append("</tr>\n");
            }
            html.Append("</table></body></html>\n");
            File.WriteAllText(file, html.ToString());
        }
    }

    public class VBProject : ComObject
    {
        public VBComponents VBComponents { get; } = new VBComponents();
    }

    public class VBComponents : ComObject
    {
        internal readonly List<VBComponent> Items = new List<VBComponent>();
        public int Count { get { return Items.Count; } }

        public VBComponent Add(object type)
        {
            // The type argument is ignored, and every component is named ModuleN whatever type is
            // asked for, whereas Excel creates the kind of component the type names.
            int n = 1;
            while (Items.Any(m => m.Name == "Module" + n)) n++;
            var module = new VBComponent(this) { Name = "Module" + n };
            Items.Add(module);
            return module;
        }

        public void Remove(object component) { Items.Remove((VBComponent)component); }
    }

    public class VBComponent : ComObject
    {
        private readonly VBComponents components;
        private string name;
        internal VBComponent(VBComponents components) { this.components = components; }

        public string Name
        {
            get { return name; }
            set
            {
                if (components.Items.Any(m => m != this && string.Equals(m.Name, value, StringComparison.OrdinalIgnoreCase)))
                    throw new COMException("Name conflicts with existing module, project, or object library");
                name = value;
            }
        }
        public CodeModule CodeModule { get; } = new CodeModule();
    }

    public class CodeModule : ComObject
    {
        private readonly StringBuilder code = new StringBuilder();
        public string Code { get { return code.ToString(); } }

        public void AddFromString(object text) { code.Append(text).Append('\n'); }

        internal bool Declares(string name)
        {
            foreach (var line in Code.Split('\n'))
            {
                var words = line.Trim().Split(new[] { ' ', '(' }, StringSplitOptions.RemoveEmptyEntries);
                int i = words.Length > 0 && (words[0] == "Public" || words[0] == "Private") ? 1 : 0;
                if (words.Length > i + 1 && (words[i] == "Sub" || words[i] == "Function") && string.Equals(words[i + 1], name, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }

    /// <summary>A1 addresses and column letters.</summary>
    public static class Addresses
    {
        public static string ColumnName(int column)
        {
            var name = "";
            for (; column > 0; column = (column - 1) / 26) name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        public static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.Trim().Replace("$", "").ToUpperInvariant())
            {
                if (ch < 'A' || ch > 'Z') return 0;
                n = n * 26 + ch - 'A' + 1;
            }
            return n > Worksheet.MaxColumn ? 0 : n;
        }

        /// <summary>"B2", "$B$2", "A1:C3", "A:C" or "2:5" as {row1, col1, row2, col2}; null if it is none.</summary>
        public static int[] Parse(string address)
        {
            if (string.IsNullOrWhiteSpace(address)) return null;
            // Unions that Excel's Range accepts give null here: A1:B2,C3 splits into A1 and B2,C3,
            // and the second part does not parse, so Range throws for it.
            var parts = address.Replace("$", "").Split(':');
            if (parts.Length > 2) return null;
            var first = Part(parts[0]);
            var last = parts.Length == 2 ? Part(parts[1]) : first;
            if (first == null || last == null) return null;
            if (parts.Length == 1 && (first[0] == 0 || first[1] == 0)) return null;
            int r1 = first[0] == 0 ? 1 : first[0], c1 = first[1] == 0 ? 1 : first[1];
            int r2 = last[0] == 0 ? Worksheet.MaxRow : last[0], c2 = last[1] == 0 ? Worksheet.MaxColumn : last[1];
            if ((first[0] == 0) != (last[0] == 0) || (first[1] == 0) != (last[1] == 0)) return null;
            return new[] { r1, c1, r2, c2 };
        }

        private static int[] Part(string text)
        {
            int i = 0;
            while (i < text.Length && char.IsLetter(text[i])) i++;
            string letters = text.Substring(0, i), digits = text.Substring(i);
            int col = letters.Length == 0 ? 0 : ColumnNumber(letters);
            int row = 0;
            if (letters.Length > 0 && col == 0) return null;
            if (digits.Length > 0 && (!int.TryParse(digits, out row) || row < 1 || row > Worksheet.MaxRow)) return null;
            if (letters.Length == 0 && digits.Length == 0) return null;
            return new[] { row, col };
        }
    }
}
