/*
 * Part of the OpenOffice stand-in: Calc spreadsheet documents kept in memory. A sheet is a cell
 * range that holds its cells; cells keep their content (number, text or formula) and their
 * properties, and every answer is computed from them. Positions are 0-based as in UNO. Formulas are
 * kept as written and are not worked out: getString of a formula cell answers the formula.
 * The dispatcher's ".uno:GoToCell" selects a range of the sheet that its "$Name.A1:B3" address names
 * (of the first sheet where it names none), and ".uno:SaveAs" writes an
 * HTML table of the selection (FilterName with "HTML" and SelectionOnly) or of the first sheet's
 * used area, or else the plain text form: a line "[Sheet name]" starts a sheet and each following
 * line is a row of tab-separated cell contents, which loadComponentFromURL reads back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace Stubs.OpenOffice
{
    public class CalcDocument : OfficeDocument
    {
        public const int MaxColumns = 256, MaxRows = 65536;

        public CalcDocument() { Sheets = new Sheets(this); }

        public Sheets Sheets { get; }
        public Locale CharLocale { get; } = new Locale { Language = "en", Country = "US" };
        public NumberFormats NumberFormats { get; } = new NumberFormats();
        public Spreadsheet ActiveSheet { get { return Sheets.Items[0]; } }

        public Sheets getSheets() { return Sheets; }
        public NumberFormats getNumberFormats() { return NumberFormats; }

        internal static CalcDocument New()
        {
            var document = new CalcDocument();
            for (int i = 1; i <= 3; i++) document.Sheets.Insert("Sheet" + i, i - 1);
            return document;
        }

        internal static CalcDocument Read(string[] lines)
        {
            var document = new CalcDocument();
            Spreadsheet sheet = null;
            int row = 0;
            foreach (var line in lines)
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    sheet = document.Sheets.Insert(line.Substring(1, line.Length - 2), document.Sheets.Items.Count);
                    row = 0;
                    continue;
                }
                var texts = line.Split('\t');
                for (int col = 0; col < texts.Length; col++)
                    if (texts[col].Length > 0) sheet.getCellByPosition(col, row).setFormula(texts[col]);
                row++;
            }
            return document;
        }

        internal override void Execute(string command, object[] args)
        {
            if (command == ".uno:GoToCell")
            {
                string point = (string)PropertyValue.Find(args, "ToPoint");
                int dot = point.LastIndexOf('.');
                var sheet = dot < 0 ? ActiveSheet : Sheets.getByName(point.Substring(0, dot).TrimStart('$'));
                Controller.Selection = sheet.getCellRangeByName(point.Substring(dot + 1));
            }
            else if (command == ".uno:SaveAs")
            {
                string path = Desktop.FromUrl((string)PropertyValue.Find(args, "URL"));
                string filter = (string)PropertyValue.Find(args, "FilterName") ?? "";
                // Any filter without "HTML" in its name, for example a spreadsheet or CSV filter,
                // gets the stub's own bracketed plain text form here. Calc writes the format that
                // the filter names.
                if (!filter.Contains("HTML")) { File.WriteAllText(path, Text()); return; }
                var range = Convert.ToBoolean(PropertyValue.Find(args, "SelectionOnly") ?? false) && Controller.Selection != null
                    ? (CellRange)Controller.Selection : ActiveSheet.UsedArea();
                // The HTML is a bare table of getString results with no styles. Calc's HTML filter
                // also writes the cells' formatting.
                File.WriteAllText(path, range.Html());
            }
        }

        internal string Text()
        {
            var text = new StringBuilder();
            foreach (var sheet in Sheets.Items)
            {
                text.Append('[').Append(sheet.Name).Append("]\n");
                var used = sheet.UsedArea();
                if (sheet.Cells.Count == 0) continue;
                for (int r = used.r1; r <= used.r2; r++)
                {
                    var cells = Enumerable.Range(used.c1, used.c2 - used.c1 + 1).Select(c => sheet.Find(r, c)?.FormulaText ?? "");
                    text.Append(string.Join("\t", cells)).Append('\n');
                }
            }
            return text.ToString();
        }
    }

    public class Locale : ComObject
    {
        public string Language { get; set; }
        public string Country { get; set; }
    }

    /// <summary>The document's number formats: the built-in ones and those added, by key.</summary>
    public class NumberFormats : ComObject
    {
        internal readonly Dictionary<int, string> Codes = new Dictionary<int, string>
        {
            { 0, "General" }, { 1, "0" }, { 2, "0.00" }, { 3, "#,##0" }, { 4, "#,##0.00" }, { 10, "0%" }, { 11, "0.00%" }, { 36, "DD.MM.YYYY" }, { 100, "@" },
        };

        /// <summary>The key of a format code, or -1 where there is none.</summary>
        public int queryKey(string code, Locale locale, bool scan)
        {
            foreach (var entry in Codes)
                if (string.Equals(entry.Value, code, StringComparison.OrdinalIgnoreCase)) return entry.Key;
            return -1;
        }

        /// <summary>Keeps a new format code under the next free key and answers that key.</summary>
        public int addNew(string code, Locale locale)
        {
            if (queryKey(code, locale, false) != -1) throw new COMException("ElementExistException: " + code);
            int key = Codes.Keys.Max() + 1;
            Codes[key] = code;
            return key;
        }
    }

    public class Sheets : ComObject
    {
        private readonly CalcDocument document;
        public readonly List<Spreadsheet> Items = new List<Spreadsheet>();
        internal Sheets(CalcDocument document) { this.document = document; }

        public int Count { get { return Items.Count; } }

        public int getCount() { return Items.Count; }

        public Spreadsheet getByIndex(int index)
        {
            if (index < 0 || index >= Items.Count) throw new COMException("IndexOutOfBoundsException");
            return Items[index];
        }

        public Spreadsheet getByName(string name)
        {
            var sheet = Find(name);
            if (sheet == null) throw new COMException("NoSuchElementException: " + name);
            return sheet;
        }

        public bool hasByName(string name) { return Find(name) != null; }

        public void insertNewByName(string name, short position) { Insert(name, position); }

        /// <summary>
        /// Only cell contents, properties and lines are copied, because Clone leaves out the note.
        /// Column widths, row heights, merged areas and outline levels stay behind. Calc's
        /// copyByName copies the whole sheet with these.
        /// </summary>
        public void copyByName(string source, string name, short position)
        {
            var copy = Insert(name, position);
            foreach (var cell in getByName(source).Cells.Values) copy.Put(cell.Clone(cell.Row, cell.Column));
        }

        public void removeByName(string name) { Items.Remove(getByName(name)); }

        internal Spreadsheet Find(string name) { return Items.FirstOrDefault(s => s.Name == name); }

        internal Spreadsheet Insert(string name, int position)
        {
            if (Find(name) != null) throw new COMException("ElementExistException: " + name);
            var sheet = new Spreadsheet(document, name);
            Items.Insert(Math.Max(0, Math.Min(position, Items.Count)), sheet);
            return sheet;
        }
    }

    public class RangeAddress : ComObject
    {
        public short Sheet { get; set; }
        public int StartColumn { get; set; }
        public int StartRow { get; set; }
        public int EndColumn { get; set; }
        public int EndRow { get; set; }
    }

    public class CellAddress : ComObject
    {
        public short Sheet { get; set; }
        public int Column { get; set; }
        public int Row { get; set; }
    }

    /// <summary>
    /// UNO's BorderLine also has OuterLineWidth and LineDistance. This stub has only the colour and
    /// the inner width.
    /// </summary>
    public class BorderLine : ComObject
    {
        public int color { get; set; }
        public int innerLineWidth { get; set; }

        internal BorderLine Copy() { return new BorderLine { color = color, innerLineWidth = innerLineWidth }; }
    }

    /// <summary>
    /// UNO's TableBorder also has an Is...LineValid flag for each line and a Distance. This stub
    /// has neither.
    /// </summary>
    public class TableBorder : ComObject
    {
        public BorderLine leftLine { get; set; } = new BorderLine();
        public BorderLine topLine { get; set; } = new BorderLine();
        public BorderLine rightLine { get; set; } = new BorderLine();
        public BorderLine bottomLine { get; set; } = new BorderLine();
        public BorderLine verticalLine { get; set; } = new BorderLine();
        public BorderLine horizontalLine { get; set; } = new BorderLine();
    }

    public class CalcCell
    {
        internal CalcCell(int row, int column) { Row = row; Column = column; }

        public int Row { get; internal set; }
        public int Column { get; internal set; }
        public double? Value { get; internal set; }
        public string Text { get; internal set; }
        public string Formula { get; internal set; }
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        /// <summary>The lines around the cell: left, top, right, bottom.</summary>
        public BorderLine[] Lines { get; } = { new BorderLine(), new BorderLine(), new BorderLine(), new BorderLine() };
        public Annotation Annotation { get; internal set; }

        internal bool HasContent { get { return Value != null || Text != null || Formula != null; } }

        internal string FormulaText
        {
            get { return Formula ?? Text ?? (Value == null ? "" : Value.Value.ToString("R", CultureInfo.InvariantCulture)); }
        }

        internal void Enter(string text)
        {
            Value = null; Text = null; Formula = null;
            double number;
            if (string.IsNullOrEmpty(text)) return;
            if (text.StartsWith("=")) Formula = text;
            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) Value = number;
            else Text = text;
        }

        internal CalcCell Clone(int row, int column)
        {
            var copy = new CalcCell(row, column) { Value = Value, Text = Text, Formula = Formula };
            foreach (var p in Properties) copy.Properties[p.Key] = p.Value;
            for (int i = 0; i < 4; i++) copy.Lines[i] = Lines[i].Copy();
            return copy;
        }
    }

    /// <summary>A rectangle of cells on a sheet, 0-based; a single cell is a range of one.</summary>
    public class CellRange : ComObject
    {
        internal Spreadsheet sheet;
        internal int c1, r1, c2, r2;

        protected CellRange() { }

        internal CellRange(Spreadsheet sheet, int c1, int r1, int c2, int r2)
        {
            if (c1 < 0 || r1 < 0 || c2 >= CalcDocument.MaxColumns || r2 >= CalcDocument.MaxRows || c1 > c2 || r1 > r2)
                throw new COMException("IndexOutOfBoundsException");
            this.sheet = sheet; this.c1 = c1; this.r1 = r1; this.c2 = c2; this.r2 = r2;
        }

        internal CalcCell First { get { return sheet.Cell(r1, c1); } }

        internal IEnumerable<CalcCell> EachCell()
        {
            for (int r = r1; r <= r2; r++)
                for (int c = c1; c <= c2; c++)
                    yield return sheet.Cell(r, c);
        }

        public CellRange getCellByPosition(int column, int row) { return getCellRangeByPosition(column, row, column, row); }

        public CellRange getCellRangeByPosition(int left, int top, int right, int bottom)
        {
            if (c1 + right > c2 || r1 + bottom > r2) throw new COMException("IndexOutOfBoundsException");
            return new CellRange(sheet, c1 + left, r1 + top, c1 + right, r1 + bottom);
        }

        /// <summary>"B2" or "A1:C3", with or without '$'.</summary>
        public CellRange getCellRangeByName(string name)
        {
            var parts = name.Replace("$", "").Split(':');
            var from = Addresses.Parse(parts[0]);
            var to = parts.Length > 1 ? Addresses.Parse(parts[1]) : from;
            if (from == null || to == null || parts.Length > 2) throw new COMException("RuntimeException: " + name);
            return new CellRange(sheet, Math.Min(from[0], to[0]), Math.Min(from[1], to[1]), Math.Max(from[0], to[0]), Math.Max(from[1], to[1]));
        }

        public RangeAddress getRangeAddress()
        {
            return new RangeAddress { Sheet = (short)sheet.Index, StartColumn = c1, StartRow = r1, EndColumn = c2, EndRow = r2 };
        }

        public CellAddress getCellAddress() { return new CellAddress { Sheet = (short)sheet.Index, Column = c1, Row = r1 }; }

        public string Address { get { return Addresses.ColumnName(c1) + (r1 + 1) + (c1 == c2 && r1 == r2 ? "" : ":" + Addresses.ColumnName(c2) + (r2 + 1)); } }

        /// <summary>CellContentType: EMPTY 0, VALUE 1, TEXT 2, FORMULA 3.</summary>
        public int getType()
        {
            var cell = sheet.Find(r1, c1);
            if (cell == null || !cell.HasContent) return 0;
            return cell.Formula != null ? 3 : cell.Text != null ? 2 : 1;
        }

        /// <summary>
        /// A formula cell has no Value here, so this answers 0. Calc answers the formula's computed
        /// result.
        /// </summary>
        public double getValue() { return sheet.Find(r1, c1)?.Value ?? 0; }

        public string getString()
        {
            var cell = sheet.Find(r1, c1);
            if (cell == null) return "";
            // A formula cell answers its formula text here. Calc answers the formatted result of
            // the formula.
            if (cell.Value == null) return cell.Formula ?? cell.Text ?? "";
            string code = sheet.Document.NumberFormats.Codes[Convert.ToInt32(Get("NumberFormat"))];
            // Only General and text keys are formatted closely. "DD.MM.YYYY" shrinks to an empty
            // .NET format, which acts like "G", so a cell holding 45000 reads "45000" where Calc
            // shows a date.
            return cell.Value.Value.ToString(code == "General" || code == "@" ? "G15" : code.Replace("YYYY", "").Replace("DD.MM.", ""), CultureInfo.InvariantCulture);
        }

        public string getFormula() { return sheet.Find(r1, c1)?.FormulaText ?? ""; }

        public void setValue(double value) { var cell = First; cell.Enter(null); cell.Value = value; }

        public void setFormula(string formula) { First.Enter(formula); }

        public void Merge(bool merge)
        {
            sheet.MergedAreas.RemoveAll(a => a[0] <= c2 && a[2] >= c1 && a[1] <= r2 && a[3] >= r1);
            if (merge) sheet.MergedAreas.Add(new[] { c1, r1, c2, r2 });
        }

        public TableColumns getColumns() { return new TableColumns(sheet, c1, c2); }

        public TableRows getRows() { return new TableRows(sheet, r1, r2); }

        public Annotation getAnnotation() { var cell = First; return cell.Annotation ?? new Annotation(cell); }

        private static readonly Dictionary<string, object> defaults = new Dictionary<string, object>
        {
            { "charHeight", 10f }, { "charWeight", 100f }, { "charPosture", 0 }, { "charUnderline", (short)0 }, { "charFontName", "Arial" },
            { "cellBackColor", -1 }, { "horiJustify", 0 }, { "vertJustify", 0 }, { "isTextWrapped", false }, { "NumberFormat", 0 },
        };

        /// <summary>A property of the range is the one of its first cell.</summary>
        internal object Get(string name)
        {
            object value;
            var cell = sheet.Find(r1, c1);
            return cell != null && cell.Properties.TryGetValue(name, out value) ? value : defaults[name];
        }

        internal void Set(string name, object value) { foreach (var cell in EachCell()) cell.Properties[name] = value; }

        public object charHeight { get { return Get("charHeight"); } set { Set("charHeight", Convert.ToSingle(value)); } }
        public object charWeight { get { return Get("charWeight"); } set { Set("charWeight", Convert.ToSingle(value)); } }
        public object charPosture { get { return Get("charPosture"); } set { Set("charPosture", Convert.ToInt32(value)); } }
        public object charUnderline { get { return Get("charUnderline"); } set { Set("charUnderline", Convert.ToInt16(value)); } }
        public object charFontName { get { return Get("charFontName"); } set { Set("charFontName", Convert.ToString(value)); } }
        public object cellBackColor { get { return Get("cellBackColor"); } set { Set("cellBackColor", Convert.ToInt32(value)); } }
        public object horiJustify { get { return Get("horiJustify"); } set { Set("horiJustify", Convert.ToInt32(value)); } }
        public object vertJustify { get { return Get("vertJustify"); } set { Set("vertJustify", Convert.ToInt32(value)); } }
        public object isTextWrapped { get { return Get("isTextWrapped"); } set { Set("isTextWrapped", Convert.ToBoolean(value)); } }

        public object NumberFormat
        {
            get { return Get("NumberFormat"); }
            set
            {
                int key = Convert.ToInt32(value);
                if (!sheet.Document.NumberFormats.Codes.ContainsKey(key)) throw new COMException("IllegalArgumentException: number format " + key);
                Set("NumberFormat", key);
            }
        }

        /// <summary>The outer lines of the range and the lines between its cells.</summary>
        public TableBorder tableBorder
        {
            get
            {
                return new TableBorder
                {
                    leftLine = sheet.Cell(r1, c1).Lines[0].Copy(),
                    topLine = sheet.Cell(r1, c1).Lines[1].Copy(),
                    rightLine = sheet.Cell(r1, c2).Lines[2].Copy(),
                    bottomLine = sheet.Cell(r2, c1).Lines[3].Copy(),
                    verticalLine = c1 < c2 ? sheet.Cell(r1, c1).Lines[2].Copy() : new BorderLine(),
                    horizontalLine = r1 < r2 ? sheet.Cell(r1, c1).Lines[3].Copy() : new BorderLine(),
                };
            }
            set
            {
                foreach (var cell in EachCell())
                {
                    cell.Lines[0] = (cell.Column == c1 ? value.leftLine : value.verticalLine).Copy();
                    cell.Lines[1] = (cell.Row == r1 ? value.topLine : value.horizontalLine).Copy();
                    cell.Lines[2] = (cell.Column == c2 ? value.rightLine : value.verticalLine).Copy();
                    cell.Lines[3] = (cell.Row == r2 ? value.bottomLine : value.horizontalLine).Copy();
                }
            }
        }

        internal string Html()
        {
            var html = new StringBuilder("<html><body><table>\n");
            for (int r = r1; r <= r2; r++)
            {
                html.Append("<tr>");
                for (int c = c1; c <= c2; c++)
                    html.Append("<td>").Append(WebUtility.HtmlEncode(new CellRange(sheet, c, r, c, r).getString())).Append("</td>");
                html.Append("</tr>\n");
            }
            return html.Append("</table></body></html>\n").ToString();
        }
    }

    public class Spreadsheet : CellRange
    {
        public const int DefaultWidth = 2258, DefaultHeight = 452;
        private string name;

        internal Spreadsheet(CalcDocument document, string name)
        {
            sheet = this; c2 = CalcDocument.MaxColumns - 1; r2 = CalcDocument.MaxRows - 1;
            Document = document;
            this.name = name;
        }

        public CalcDocument Document { get; }
        public Dictionary<(int, int), CalcCell> Cells { get; } = new Dictionary<(int, int), CalcCell>();
        public Dictionary<int, int> Widths { get; } = new Dictionary<int, int>();
        public Dictionary<int, int> Heights { get; } = new Dictionary<int, int>();
        public Dictionary<int, int> RowLevels { get; } = new Dictionary<int, int>();
        public Dictionary<int, int> ColumnLevels { get; } = new Dictionary<int, int>();
        public List<int[]> MergedAreas { get; } = new List<int[]>();
        public int Index { get { return Document.Sheets.Items.IndexOf(this); } }

        public string Name
        {
            get { return name; }
            set
            {
                var other = Document.Sheets.Find(value);
                if (other != null && other != this) throw new COMException("RuntimeException: the name is taken: " + value);
                name = value;
            }
        }

        public CalcCell Find(int row, int column)
        {
            CalcCell cell;
            return Cells.TryGetValue((row, column), out cell) ? cell : null;
        }

        internal CalcCell Cell(int row, int column) { return Find(row, column) ?? Put(new CalcCell(row, column)); }

        internal CalcCell Put(CalcCell cell) { Cells[(cell.Row, cell.Column)] = cell; return cell; }

        /// <summary>The smallest range around every cell with content; A1 on an empty sheet.</summary>
        internal CellRange UsedArea()
        {
            var used = Cells.Values.Where(c => c.HasContent).ToList();
            if (used.Count == 0) return new CellRange(this, 0, 0, 0, 0);
            return new CellRange(this, used.Min(c => c.Column), used.Min(c => c.Row), used.Max(c => c.Column), used.Max(c => c.Row));
        }

        /// <summary>Moves the cells that match by the given rows and columns; cells moved off the sheet are gone.</summary>
        private void Move(Func<CalcCell, bool> which, int rows, int columns)
        {
            var moving = Cells.Values.Where(which).ToList();
            foreach (var cell in moving) Cells.Remove((cell.Row, cell.Column));
            foreach (var cell in moving)
            {
                cell.Row += rows; cell.Column += columns;
                if (cell.Row >= 0 && cell.Row < CalcDocument.MaxRows && cell.Column >= 0 && cell.Column < CalcDocument.MaxColumns) Put(cell);
            }
        }

        private static void Move(Dictionary<int, int> sizes, int from, int by)
        {
            var moving = sizes.Where(s => s.Key >= from).ToList();
            foreach (var s in moving) sizes.Remove(s.Key);
            foreach (var s in moving) if (s.Key + by >= from) sizes[s.Key + by] = s.Value;
        }

        /// <summary>CellInsertMode: DOWN 1, RIGHT 2, ROWS 3, COLUMNS 4.</summary>
        public void insertCells(RangeAddress a, int mode)
        {
            // Only cells move, plus row heights or column widths for whole rows or columns.
            // Formula references, merged areas and outline levels stay where they were, while Calc
            // adjusts all of them.
            int h = a.EndRow - a.StartRow + 1, w = a.EndColumn - a.StartColumn + 1;
            switch (mode)
            {
                case 1: Move(c => c.Column >= a.StartColumn && c.Column <= a.EndColumn && c.Row >= a.StartRow, h, 0); break;
                case 2: Move(c => c.Row >= a.StartRow && c.Row <= a.EndRow && c.Column >= a.StartColumn, 0, w); break;
                case 3: Move(c => c.Row >= a.StartRow, h, 0); Move(Heights, a.StartRow, h); break;
                case 4: Move(c => c.Column >= a.StartColumn, 0, w); Move(Widths, a.StartColumn, w); break;
                default: throw new COMException("IllegalArgumentException: insert mode " + mode);
            }
        }

        /// <summary>CellDeleteMode: NONE 0, UP 1, LEFT 2, ROWS 3, COLUMNS 4.</summary>
        public void removeRange(RangeAddress a, int mode)
        {
            // As with insertCells, formula references, merged areas and outline levels are not
            // shifted here. Calc updates them when cells are deleted.
            int h = a.EndRow - a.StartRow + 1, w = a.EndColumn - a.StartColumn + 1;
            bool rows = mode == 3, columns = mode == 4;
            foreach (var cell in Cells.Values.Where(c => (columns || (c.Row >= a.StartRow && c.Row <= a.EndRow)) && (rows || (c.Column >= a.StartColumn && c.Column <= a.EndColumn))).ToList())
                Cells.Remove((cell.Row, cell.Column));
            switch (mode)
            {
                case 0: break;
                case 1: Move(c => c.Column >= a.StartColumn && c.Column <= a.EndColumn && c.Row > a.EndRow, -h, 0); break;
                case 2: Move(c => c.Row >= a.StartRow && c.Row <= a.EndRow && c.Column > a.EndColumn, 0, -w); break;
                case 3: Move(c => c.Row > a.EndRow, -h, 0); Move(Heights, a.StartRow, -h); break;
                case 4: Move(c => c.Column > a.EndColumn, 0, -w); Move(Widths, a.StartColumn, -w); break;
                default: throw new COMException("IllegalArgumentException: delete mode " + mode);
            }
        }

        /// <summary>Copies the source cells, blanks included, to the block that starts at the destination.</summary>
        public void copyRange(CellAddress destination, RangeAddress source)
        {
            // Formulas are copied exactly as written. Calc shifts their relative references by the
            // same row and column offset.
            int rows = destination.Row - source.StartRow, columns = destination.Column - source.StartColumn;
            var copies = Cells.Values.Where(c => c.Row >= source.StartRow && c.Row <= source.EndRow && c.Column >= source.StartColumn && c.Column <= source.EndColumn)
                .Select(c => c.Clone(c.Row + rows, c.Column + columns)).ToList();
            foreach (var cell in Cells.Values.Where(c => c.Row >= source.StartRow + rows && c.Row <= source.EndRow + rows && c.Column >= source.StartColumn + columns && c.Column <= source.EndColumn + columns).ToList())
                Cells.Remove((cell.Row, cell.Column));
            foreach (var copy in copies)
                if (copy.Row < CalcDocument.MaxRows && copy.Column < CalcDocument.MaxColumns) Put(copy);
        }

        /// <summary>TableOrientation: ROWS 0, COLUMNS 1; each call adds an outline level.</summary>
        public void group(RangeAddress a, int orientation)
        {
            bool rows = orientation == 0;
            var levels = rows ? RowLevels : ColumnLevels;
            for (int i = rows ? a.StartRow : a.StartColumn; i <= (rows ? a.EndRow : a.EndColumn); i++)
                levels[i] = (levels.TryGetValue(i, out var level) ? level : 0) + 1;
        }

        public Annotations getAnnotations() { return new Annotations(this); }

        public SheetCursor createCursor() { return new SheetCursor(this); }

        internal int OptimalWidth(int column)
        {
            var lengths = Cells.Values.Where(c => c.Column == column && c.HasContent).Select(c => new CellRange(this, column, c.Row, column, c.Row).getString().Length).ToList();
            // Calc sizes a column from the rendered text in its font. Here each character of the
            // displayed string counts 200 plus 100 in all, so "Total" gives 5 * 200 + 100 = 1100.
            return lengths.Count == 0 ? DefaultWidth : lengths.Max() * 200 + 100;
        }

        internal int OptimalHeight(int row)
        {
            var lines = Cells.Values.Where(c => c.Row == row && c.HasContent).Select(c => c.FormulaText.Split('\n').Length).ToList();
            // Calc measures rows by font height. Here the height is the number of text lines times
            // 452, so a cell "a\nb" gives 2 * 452 = 904.
            return (lines.Count == 0 ? 1 : lines.Max()) * DefaultHeight;
        }
    }

    public class TableColumns : ComObject
    {
        private readonly Spreadsheet sheet;
        private readonly int first, last;
        internal TableColumns(Spreadsheet sheet, int first, int last) { this.sheet = sheet; this.first = first; this.last = last; }

        public int Count { get { return last - first + 1; } }

        public int getCount() { return Count; }

        public TableColumn getByIndex(int index)
        {
            if (index < 0 || index > last - first) throw new COMException("IndexOutOfBoundsException");
            return new TableColumn(sheet, first + index);
        }

        public TableColumn getByName(string name)
        {
            var cell = Addresses.Parse(name + "1");
            if (cell == null || cell[0] < first || cell[0] > last) throw new COMException("NoSuchElementException: " + name);
            return new TableColumn(sheet, cell[0]);
        }

        public void insertByIndex(int index, int count)
        {
            sheet.insertCells(new RangeAddress { StartColumn = first + index, EndColumn = first + index + count - 1, EndRow = CalcDocument.MaxRows - 1 }, 4);
        }

        public void removeByIndex(int index, int count)
        {
            sheet.removeRange(new RangeAddress { StartColumn = first + index, EndColumn = first + index + count - 1, EndRow = CalcDocument.MaxRows - 1 }, 4);
        }

        public object optimalWidth { set { if (Convert.ToBoolean(value)) for (int c = first; c <= last; c++) sheet.Widths[c] = sheet.OptimalWidth(c); } }
    }

    public class TableColumn : ComObject
    {
        private readonly Spreadsheet sheet;
        internal TableColumn(Spreadsheet sheet, int index) { this.sheet = sheet; Index = index; }

        public int Index { get; }
        public RangeAddress getRangeAddress() { return new CellRange(sheet, Index, 0, Index, CalcDocument.MaxRows - 1).getRangeAddress(); }
        public object width { get { return sheet.Widths.TryGetValue(Index, out var w) ? w : Spreadsheet.DefaultWidth; } set { sheet.Widths[Index] = Convert.ToInt32(value); } }
        public object optimalWidth { set { if (Convert.ToBoolean(value)) sheet.Widths[Index] = sheet.OptimalWidth(Index); } }
    }

    public class TableRows : ComObject
    {
        private readonly Spreadsheet sheet;
        private readonly int first, last;
        internal TableRows(Spreadsheet sheet, int first, int last) { this.sheet = sheet; this.first = first; this.last = last; }

        public int Count { get { return last - first + 1; } }

        public int getCount() { return Count; }

        public TableRow getByIndex(int index)
        {
            if (index < 0 || index > last - first) throw new COMException("IndexOutOfBoundsException");
            return new TableRow(sheet, first + index);
        }

        public void insertByIndex(int index, int count)
        {
            sheet.insertCells(new RangeAddress { StartRow = first + index, EndRow = first + index + count - 1, EndColumn = CalcDocument.MaxColumns - 1 }, 3);
        }

        public void removeByIndex(int index, int count)
        {
            sheet.removeRange(new RangeAddress { StartRow = first + index, EndRow = first + index + count - 1, EndColumn = CalcDocument.MaxColumns - 1 }, 3);
        }

        /// <summary>The height of the first row; a height set goes to every row.</summary>
        public object height
        {
            get { return getByIndex(0).height; }
            set { for (int r = first; r <= last; r++) sheet.Heights[r] = Convert.ToInt32(value); }
        }

        /// <summary>Rows without content go back to the default height.</summary>
        public object optimalHeight
        {
            set
            {
                if (!Convert.ToBoolean(value)) return;
                foreach (var r in sheet.Heights.Keys.Where(r => r >= first && r <= last).ToList()) sheet.Heights.Remove(r);
                foreach (var r in sheet.Cells.Values.Where(c => c.Row >= first && c.Row <= last).Select(c => c.Row).Distinct().ToList())
                    sheet.Heights[r] = sheet.OptimalHeight(r);
            }
        }
    }

    public class TableRow : ComObject
    {
        private readonly Spreadsheet sheet;
        internal TableRow(Spreadsheet sheet, int index) { this.sheet = sheet; Index = index; }

        public int Index { get; }
        public object height { get { return sheet.Heights.TryGetValue(Index, out var h) ? h : Spreadsheet.DefaultHeight; } set { sheet.Heights[Index] = Convert.ToInt32(value); } }
        public object optimalHeight { set { if (Convert.ToBoolean(value)) sheet.Heights[Index] = sheet.OptimalHeight(Index); } }
    }

    public class Annotations : ComObject
    {
        private readonly Spreadsheet sheet;
        internal Annotations(Spreadsheet sheet) { this.sheet = sheet; }

        private List<Annotation> Items { get { return sheet.Cells.Values.Where(c => c.Annotation != null).OrderBy(c => c.Row).ThenBy(c => c.Column).Select(c => c.Annotation).ToList(); } }

        public int getCount() { return Items.Count; }

        /// <summary>
        /// An index out of range fails in List's indexer with .NET's ArgumentOutOfRangeException.
        /// Calc raises IndexOutOfBoundsException.
        /// </summary>
        public Annotation getByIndex(int index) { return Items[index]; }

        public void insertNew(CellAddress position, string text)
        {
            var cell = sheet.Cell(position.Row, position.Column);
            cell.Annotation = new Annotation(cell) { String = text };
        }
    }

    /// <summary>A cell's note; one read from a cell without a note joins it once its text is set.</summary>
    public class Annotation : ComObject
    {
        private readonly CalcCell cell;
        private string text = "";
        internal Annotation(CalcCell cell) { this.cell = cell; }

        public string String { get { return text; } set { text = value; cell.Annotation = this; } }
        public bool IsVisible { get; set; }
    }

    public class SheetCursor : ComObject
    {
        private readonly Spreadsheet sheet;
        private CellRange range;
        internal SheetCursor(Spreadsheet sheet) { this.sheet = sheet; range = sheet; }

        public void gotoStartOfUsedArea(bool expand)
        {
            var used = sheet.UsedArea();
            range = new CellRange(sheet, used.c1, used.r1, expand ? range.c2 : used.c1, expand ? range.r2 : used.r1);
        }

        public void gotoEndOfUsedArea(bool expand)
        {
            var used = sheet.UsedArea();
            range = new CellRange(sheet, expand ? range.c1 : used.c2, expand ? range.r1 : used.r2, used.c2, used.r2);
        }

        public RangeAddress getRangeAddress() { return range.getRangeAddress(); }
    }

    public static class Addresses
    {
        public static string ColumnName(int column)
        {
            string name = "";
            for (column++; column > 0; column = (column - 1) / 26) name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        /// <summary>"B3" gives { 1, 2 } (column, row, 0-based); anything else null.</summary>
        public static int[] Parse(string address)
        {
            int i = 0, column = 0, row;
            while (i < address.Length && char.IsLetter(address[i])) column = column * 26 + char.ToUpperInvariant(address[i++]) - 'A' + 1;
            if (i == 0 || i > 3 || !int.TryParse(address.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row) || row < 1) return null;
            return new[] { column - 1, row - 1 };
        }
    }
}
