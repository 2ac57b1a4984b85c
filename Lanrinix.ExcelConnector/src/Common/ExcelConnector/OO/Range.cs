/*
 * Implements IRange over a sheet object through late-bound calls. One instance works as a cursor:
 * each indexer overwrites _Range, and most also overwrite _Cell, with what they resolve and then
 * return this, so any member used afterwards acts on the latest selection, and earlier references
 * to the instance see the change. _WS is the sheet every lookup, copy, insert and removal runs on,
 * and _Parent is the WorkSheet wrapper used to reach the document and annotations. _RowShift and
 * _ColShift offset integer positions so that Cells can index relative to the current cell. Public
 * indexers choose private typed ones by the runtime types of their arguments.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.OO
{
    #region Range
    class Range : IRange
    {

        object _WS;
        object _Range;
        /// <summary>
        /// The current cell, stored with 0-based row and column and set by the int, name and
        /// two-Range indexers; the Column and Row pair indexers leave it unchanged.
        /// </summary>
        Cell _Cell;
        WorkSheet _Parent;
        /// <summary>
        /// Added to the 1-based row and column of the int indexer; zero unless the four-argument
        /// constructor supplies them.
        /// </summary>
        int _RowShift = 0;
        int _ColShift = 0;


        #region Obj Members

        public object Object
        {
            get { return _Range; }
            set { _Range = value; }
        }

        /// <summary>
        /// Stores only the sheet; _Range stays null until an indexer runs.
        /// </summary>
        private Range(object Obj)
        {
            _WS = Obj;
        }

        public Range(object Obj, WorkSheet Parent)
            : this(Obj)
        {
            _Parent = Parent;
        }

        public Range(object Obj, WorkSheet Parent, int RowShift, int ColShift)
            : this(Obj, Parent)
        {
            _RowShift = RowShift;
            _ColShift = ColShift;
        }
        #endregion  Obj Members


        #region IRange Members

        /// <summary>
        /// Takes the sheet object from the wrapper, so Parent.Object must already be set.
        /// </summary>
        public Range(WorkSheet Parent)
        {
            _Parent = Parent;
            _WS = _Parent.Object;
        }

        public WorkSheet Parent
        {
            get
            {
                return _Parent;
            }
        }

        public Cell Cell
        {
            get
            {
                return _Cell;
            }
        }

        public int Top
        {
            get
            {
                return -1;
            }
        }

        public int Left
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// getType codes 1, 2 and 3 select getValue, getString and getFormula; any other code, such
        /// as an empty cell's 0, yields an empty string rather than null.
        /// </summary>
        public object Value
        {
            get
            {
                int val = (int)OO.Application.Invoke(_Range, "getType", System.Reflection.BindingFlags.InvokeMethod, null);
                switch (val)
                {
                    case 1: return OO.Application.Invoke(_Range, "getValue", System.Reflection.BindingFlags.InvokeMethod, null);
                    case 2: return OO.Application.Invoke(_Range, "getString", System.Reflection.BindingFlags.InvokeMethod, null);
                    case 3: return OO.Application.Invoke(_Range, "getFormula", System.Reflection.BindingFlags.InvokeMethod, null);
                    default: return "";
                }
            }
            set
            {
                // Only a boxed double goes through setValue; any other value, an int included, is
                // passed to setFormula.
                if (value is double)
                    OO.Application.Invoke(_Range, "setValue", System.Reflection.BindingFlags.InvokeMethod, value);
                else
                    OO.Application.Invoke(_Range, "setFormula", System.Reflection.BindingFlags.InvokeMethod, value);
            }
        }

        IRange this[int row, int col]
        {
            get
            {
                // getCellByPosition takes the column first and counts from 0: row 1, col 1 with no
                // shift gives (0, 0).
                _Range = OO.Application.Invoke(_WS, "getCellByPosition", System.Reflection.BindingFlags.InvokeMethod, col - 1 + _ColShift, row - 1 + _RowShift);
                // Cell takes the 1-based shifted position and keeps it 0-based, as the two-cell
                // indexer and Cells read it.
                _Cell = new Cell(_WS, row + _RowShift, col + _ColShift);
                return this;
            }
        }

        IRange this[string name]
        {
            get
            {
                // If any step fails, for example on an unknown name, the indexer returns null
                // instead of throwing; _Range may already have been replaced by then.
                try
                {
                    _Range = OO.Application.Invoke(_WS, "getCellRangeByName", System.Reflection.BindingFlags.InvokeMethod, name);
                    // The current cell is the range's top-left cell; the address is 0-based.
                    object address = OO.Application.Invoke(_Range, "getRangeAddress", System.Reflection.BindingFlags.InvokeMethod, null);
                    _Cell = new Cell(_WS, (int)OO.Application.Invoke(address, "StartRow", System.Reflection.BindingFlags.GetProperty, null) + 1,
                                     (int)OO.Application.Invoke(address, "StartColumn", System.Reflection.BindingFlags.GetProperty, null) + 1);
                    return this;
                }
                catch
                {
                    return null;
                }
            }
        }

        public string Text
        {
            get
            {
                // Each read of Value queries the engine, so this getter makes that round trip
                // twice.
                return Value == null ? null : Value.ToString();
            }
            set
            {
                // A string is never a double, so text always goes through setFormula.
                Value = value;
            }
        }

        IRange this[IRange cell1, IRange cell2]
        {
            get
            {
                // Both arguments must be Range instances whose _Cell was set by an earlier
                // indexer; the new current cell is cell1's, and the positions go column first,
                // start then end.
                _Cell = (cell1 as Range)._Cell;
                _Range = OO.Application.Invoke(_WS, "getCellRangeByPosition", System.Reflection.BindingFlags.InvokeMethod,
                                (cell1 as Range)._Cell.Col, (cell1 as Range)._Cell.Row, (cell2 as Range)._Cell.Col, (cell2 as Range)._Cell.Row);
                return this;
            }
        }

        public void Merge()
        {
            OO.Application.Invoke(_Range, "Merge", System.Reflection.BindingFlags.InvokeMethod, true);
        }

        public IColumns Columns
        {
            get
            {
                // The wrapper gets the current range, sheet and parent as they stand at the time
                // of the call.
                return new Columns(_Range, _WS, _Parent);
            }
        }

        public IRows Rows
        {
            get
            {
                return new Rows(_Range, _WS, _Parent);
            }
        }

        public string NumberFormat
        {
            set
            {
                // Walks from the WorkSheet wrapper up to the workbook's document, which holds the
                // locale and the format table; _Parent must be linked all the way up.
                object doc = Parent.Parent.Parent.Object;
                object locale = OO.Application.Invoke(doc, "CharLocale", System.Reflection.BindingFlags.GetProperty, null);
                object formats = OO.Application.Invoke(doc, "getNumberFormats", System.Reflection.BindingFlags.InvokeMethod, null);
                // queryKey looks up the format string for the document locale and returns the
                // numeric key that the cell's NumberFormat property takes; a format the document
                // lacks (-1) is added with addNew, which answers its key.
                int key = (int)OO.Application.Invoke(formats, "queryKey", System.Reflection.BindingFlags.InvokeMethod, value, locale, true);
                if (key == -1)
                    key = (int)OO.Application.Invoke(formats, "addNew", System.Reflection.BindingFlags.InvokeMethod, value, locale);
                OO.Application.Invoke(_Range, "NumberFormat", System.Reflection.BindingFlags.SetProperty, key);
            }
        }

        public int VerticalAlignment
        {
            set
            {
                int res;
                // Any value other than Top, Bottom or Center falls back to STANDARD.
                switch (value)
                {
                    case (int)Consts.VerticalAlignment.Top:
                        res = (int)OO.Application.GetEnumValue("com.sun.star.table.CellVertJustify", "TOP");
                        break;

                    case (int)Consts.VerticalAlignment.Bottom:
                        res = (int)OO.Application.GetEnumValue("com.sun.star.table.CellVertJustify", "BOTTOM");
                        break;

                    case (int)Consts.VerticalAlignment.Center:
                        res = (int)OO.Application.GetEnumValue("com.sun.star.table.CellVertJustify", "CENTER");
                        break;

                    default:
                        res = (int)OO.Application.GetEnumValue("com.sun.star.table.CellVertJustify", "STANDARD");
                        break;
                }
                OO.Application.Invoke(_Range, "vertJustify", System.Reflection.BindingFlags.SetProperty, res);
            }
        }

        public int HorizontalAlignment
        {
            set
            {
                int res;
                // Any value other than Right, Left or Center falls back to STANDARD.
                switch (value)
                {
                    case (int)Consts.HorizontalAlignment.Right:
                        res = (int)OO.Application.GetEnumValue("com.sun.star.table.CellHoriJustify", "RIGHT");
                        break;

                    case (int)Consts.HorizontalAlignment.Left:
                        res = (int)OO.Application.GetEnumValue("com.sun.star.table.CellHoriJustify", "LEFT");
                        break;

                    case (int)Consts.HorizontalAlignment.Center:
                        res = (int)OO.Application.GetEnumValue("com.sun.star.table.CellHoriJustify", "CENTER");
                        break;

                    default:
                        res = (int)OO.Application.GetEnumValue("com.sun.star.table.CellHoriJustify", "STANDARD");
                        break;
                }
                OO.Application.Invoke(_Range, "horiJustify", System.Reflection.BindingFlags.SetProperty, res);
            }
        }

        public bool WrapText
        {
            set
            {
                // The flag is sent as 0 or 1, not as a bool.
                OO.Application.Invoke(_Range, "isTextWrapped", System.Reflection.BindingFlags.SetProperty, Convert.ToInt32(value));

            }
        }

        public IFont Font
        {
            get
            {
                // Wraps the current _Range directly, so the font acts on whatever was last
                // selected.
                return new Font(_Range);
            }
        }

        public IInterior Interior
        {
            get
            {
                return new Interior(_Range);
            }
        }

        public double ColumnWidth
        {
            get
            {
                object col = OO.Application.Invoke(_Range, "getColumns", System.Reflection.BindingFlags.InvokeMethod, null);
                object column = OO.Application.Invoke(col, "getByIndex", System.Reflection.BindingFlags.InvokeMethod, 0);
                // Only the first column is read; its engine width is divided by 1000 and then by
                // Consts.CoefCol.
                return Convert.ToDouble(OO.Application.Invoke(column, "width", System.Reflection.BindingFlags.GetProperty, null)) / 1000.0 / Consts.CoefCol;
            }
            set
            {
                object col = OO.Application.Invoke(_Range, "getColumns", System.Reflection.BindingFlags.InvokeMethod, null);
                int count = (int)OO.Application.Invoke(col, "getCount", System.Reflection.BindingFlags.InvokeMethod, null);
                for (int i = 0; i < count; i++)
                {
                    object column = OO.Application.Invoke(col, "getByIndex", System.Reflection.BindingFlags.InvokeMethod, i);
                    // Every column in the range gets the same width: the value times 1000 times
                    // Consts.CoefCol, cut to an int, so 10 becomes (int)(10000 * CoefCol).
                    OO.Application.Invoke(column, "width", System.Reflection.BindingFlags.SetProperty, (int)(value * 1000.0 * Consts.CoefCol));
                }
            }
        }

        public double RowHeight
        {
            get
            {
                object rows = OO.Application.Invoke(_Range, "getRows", System.Reflection.BindingFlags.InvokeMethod, null);
                object row = OO.Application.Invoke(rows, "getByIndex", System.Reflection.BindingFlags.InvokeMethod, 0);
                // Reads only the first row, scaled back by 1000 and Consts.CoefRow in the same way
                // ColumnWidth uses CoefCol.
                return Convert.ToDouble(OO.Application.Invoke(row, "height", System.Reflection.BindingFlags.GetProperty, null)) / 1000.0 / Consts.CoefRow;
            }
            set
            {
                object rows = OO.Application.Invoke(_Range, "getRows", System.Reflection.BindingFlags.InvokeMethod, null);
                int count = (int)OO.Application.Invoke(rows, "getCount", System.Reflection.BindingFlags.InvokeMethod, null);
                for (int i = 0; i < count; i++)
                {
                    object row = OO.Application.Invoke(rows, "getByIndex", System.Reflection.BindingFlags.InvokeMethod, i);
                    OO.Application.Invoke(row, "height", System.Reflection.BindingFlags.SetProperty, (int)(value * 1000.0 * Consts.CoefRow));
                }
            }
        }

        public IBorders Borders
        {
            get
            {
                // The range is passed along so that Borders can assign the edited struct back to
                // its tableBorder property.
                return new Borders(OO.Application.Invoke(_Range, "tableBorder", System.Reflection.BindingFlags.GetProperty, null), _Range);
            }
        }

        public string FormulaR1C1
        {
            set
            {
                // Writes through _Cell, so an int, name or two-Range indexer must have set a cell
                // first; after the two-Range indexer this is the top-left cell.
                _Cell.FormulaR1C1 = value;
            }
        }

        public void Copy(IRange Range)
        {
            // The source is this range's address, and the destination is only the target object's
            // cell address, so the copy is placed with its top-left corner there; copyRange takes
            // the destination first.
            object sourceAddress = OO.Application.Invoke(Object, "getRangeAddress", System.Reflection.BindingFlags.InvokeMethod, null);
            object destinationAddress = OO.Application.Invoke((Range as Range).Object, "getCellAddress", System.Reflection.BindingFlags.InvokeMethod, null);
            OO.Application.Invoke(_WS, "copyRange", System.Reflection.BindingFlags.InvokeMethod, destinationAddress, sourceAddress);
        }

        IRange this[Column cell1, Column cell2]
        {
            get
            {
                // Spans rows 0 to 65535 of the given columns; the Index values are passed as
                // given, and _Cell is not updated.
                _Range = OO.Application.Invoke(_WS, "getCellRangeByPosition", System.Reflection.BindingFlags.InvokeMethod, cell1.Index, 0, cell2.Index, 65535);
                return this;
            }
        }

        IRange this[Row cell1, Row cell2]
        {
            get
            {
                // Spans columns 0 to 255 of the given rows; _Cell is not updated.
                _Range = OO.Application.Invoke(_WS, "getCellRangeByPosition", System.Reflection.BindingFlags.InvokeMethod, 0, cell1.Index, 255, cell2.Index);
                return this;
            }
        }

        public IRange this[object arg1, object arg2]
        {
            get
            {
                // With one argument only a string name is accepted, so this["A1:B2"] resolves by
                // name and anything else gives null.
                if (arg2 == null)
                {
                    if (arg1 is string)
                        return this[arg1 as string];
                    else
                        return null;
                }
                else
                {
                    // Both arguments must have the same supported type (boxed int, Column, Row or
                    // Range); mixed or other types, such as a boxed long, fall through to null.
                    if (arg1 is int && arg2 is int)
                        return this[(int)arg1, (int)arg2];
                    if (arg1 is Column && arg2 is Column)
                        return this[(Column)arg1, (Column)arg2];
                    if (arg1 is Row && arg2 is Row)
                        return this[(Row)arg1, (Row)arg2];
                    if (arg1 is Range && arg2 is Range)
                        return this[(arg1 as Range), (arg2 as Range)];
                }
                return null;
            }
        }

        public IRange this[object arg1]
        {
            get
            {
                return this[arg1, null];
            }
        }

        public void Delete(int Param)
        {
            int mode = Param;
            // Up and Left map to CellDeleteMode values; any other Param is passed to removeRange
            // as the raw mode.
            switch (Param)
            {
                case (int)Consts.DeleteShift.Up:
                    mode = (int)OO.Application.GetEnumValue("com.sun.star.sheet.CellDeleteMode", "UP");
                    break;

                case (int)Consts.DeleteShift.Left:
                    mode = (int)OO.Application.GetEnumValue("com.sun.star.sheet.CellDeleteMode", "LEFT");
                    break;
            }

            object address = OO.Application.Invoke(Object, "getRangeAddress", System.Reflection.BindingFlags.InvokeMethod, null);
            OO.Application.Invoke(_WS, "removeRange", System.Reflection.BindingFlags.InvokeMethod, address, mode);
        }

        public void Delete()
        {
            // Deleting without a direction shifts the remaining cells up.
            Delete((int)Consts.DeleteShift.Up);
        }

        public void BorderAround(int Param)
        {
            OO.Application.NotImplement("BorderAround");
        }

        public ICharacters Characters(int Start, int Length)
        {
            OO.Application.NotImplement("Characters");
            return new Characters(null);
        }

        public void Sort(IRange Range)
        {
            OO.Application.NotImplement("Sort");
        }

        public void Sort(IRange Range, int Order)
        {
            OO.Application.NotImplement("Sort");
        }

        public bool Hidden
        {
            set
            {
                OO.Application.NotImplement("Hidden");
            }
        }

        public void AutoOutline()
        {
            OO.Application.NotImplement("AutoOutline");
        }

        public void ClearOutline()
        {
            OO.Application.NotImplement("ClearOutline");
        }

        public void ClearContents()
        {
            OO.Application.NotImplement("ClearContents");
        }


        public void AddComment()
        {
            // Uses the current object's cell address and adds an annotation with empty text
            // through the sheet's annotation collection.
            object address = OO.Application.Invoke(Object, "getCellAddress", System.Reflection.BindingFlags.InvokeMethod, null);
            object annotations = OO.Application.Invoke(Parent.Object, "getAnnotations", System.Reflection.BindingFlags.InvokeMethod, null);
            OO.Application.Invoke(annotations, "insertNew", System.Reflection.BindingFlags.InvokeMethod, address, "");
        }

        public IComment Comment
        {
            get
            {
                return new Comment(this);
            }
        }

        public void Insert(int Param)
        {
            int mode = Param;
            // Right and Down map to CellInsertMode values; any other Param is passed to
            // insertCells as the raw mode.
            switch (Param)
            {
                case (int)Consts.InsertShift.Right:
                    mode = (int)OO.Application.GetEnumValue("com.sun.star.sheet.CellInsertMode", "RIGHT");
                    break;

                case (int)Consts.InsertShift.Down:
                    mode = (int)OO.Application.GetEnumValue("com.sun.star.sheet.CellInsertMode", "DOWN");
                    break;

            }
            object address = OO.Application.Invoke(Object, "getRangeAddress", System.Reflection.BindingFlags.InvokeMethod, null);
            OO.Application.Invoke(_WS, "insertCells", System.Reflection.BindingFlags.InvokeMethod, address, mode);
        }

        public void Clear()
        {
            OO.Application.NotImplement("Clear");
        }

        public int Orientation
        {
            set
            {
                OO.Application.NotImplement("Orientation");
            }
        }

        public void Select()
        {
            OO.Application.NotImplement("Select");
        }

        public IWorkSheet WorkSheet
        {
            // Returns the same wrapper as Parent, typed as IWorkSheet.
            get { return _Parent; }
        }

        public IRange Cells
        {
            get
            {
                // The current cell's 0-based row and column become the shifts, so [1,1] on the
                // result is the current cell. For example, with the current cell at B3 (row 2, col
                // 1), Cells[2,3] calls getCellByPosition(3, 3), which is D4.
                return new Range(_WS, _Parent, _Cell.Row, _Cell.Col);
            }
        }

        public void RoundValue(object Value, int Digits)
        {
            // Commas in the value's text become dots and the arguments are separated by ';'. A
            // value that prints as 3,14159 with Digits 2 gives "=ROUND(3.14159;2)", written
            // through FormulaR1C1 and so through _Cell.
            FormulaR1C1 = "=ROUND(" + Value.ToString().Replace(',', '.') + ";" + Digits.ToString() + ")";
        }

        #endregion
    }
    #endregion
}
