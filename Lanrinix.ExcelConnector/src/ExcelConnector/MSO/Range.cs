/*
 * Wraps one Excel range COM object and reaches it by late binding through DynamicLink.Invoke. Each
 * property get or set and each method maps to the same-named member of Object. Child objects such
 * as Font, Interior, Borders, Columns, Rows, Comment and Characters are fetched again on every
 * access and wrapped in a new wrapper, so nothing is cached. The indexers build no new wrapper:
 * they replace Object with the looked-up range and return this same instance, so every holder of
 * this Range sees it move. Ranges passed in as arguments must be this Range class, whose Object is
 * handed to Excel.
 */
using System;
using System.Reflection;

using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO
{
    internal class Range : AbstractObjectClass, IRange
    {
        /// <summary>
        /// Holds the COM object given to the constructor, not the worksheet. It never changes
        /// afterwards, so every indexer lookup goes through Excel's Range property of that first
        /// object, even after Object has moved.
        /// </summary>
        object workSheet;
        /// <summary>
        /// Only returned by WorkSheet and handed on to the ranges built by Cells.
        /// </summary>
        IWorkSheet ws;

        public Range(object obj, IWorkSheet workSheet)
            : base(obj)
        {
            this.workSheet = obj;
            ws = workSheet;
        }

        #region IRange Members

        public object Value
        {
            get
            {
                // Returns whatever Excel gives back, which is null for an empty cell; Text relies
                // on that.
                return DynamicLink.Invoke(Object, "Value",
                                          BindingFlags.GetProperty, null);
            }
            set
            {
                DynamicLink.Invoke(Object, "Value",
                                   BindingFlags.SetProperty,
                                   new object[] { value });
            }
        }

        public void Merge()
        {
            DynamicLink.Invoke(Object, "Merge",
                                         BindingFlags.InvokeMethod, null);
        }

        public IColumns Columns
        {
            get
            {
                return
                    new Columns(DynamicLink.Invoke(Object, "Columns",
                    BindingFlags.GetProperty, null));
            }
        }

        public IRows Rows
        {
            get
            {
                return
                    new Rows(DynamicLink.Invoke(Object, "Rows", BindingFlags.GetProperty, null));
            }
        }


        public int Top
        {
            get
            {
                // Excel's Row property gives the number of the range's first row. The direct cast
                // needs a boxed int and throws InvalidCastException for any other boxed type.
                return (int)DynamicLink.Invoke(Object, "Row", BindingFlags.GetProperty, null);
            }
        }

        public int Left
        {
            get
            {
                // Same as Top, but for the first column, with the same cast rule.
                return (int)DynamicLink.Invoke(Object, "Column",
                                BindingFlags.GetProperty, null);
            }
        }

        public string NumberFormat
        {
            set
            {
                DynamicLink.Invoke(Object, "NumberFormat",
                BindingFlags.SetProperty, new object[] { value });
            }
        }

        public int VerticalAlignment
        {
            set
            {
                DynamicLink.Invoke(Object, "VerticalAlignment",
                BindingFlags.SetProperty, new object[] { value });
            }
        }

        public int HorizontalAlignment
        {
            set
            {
                DynamicLink.Invoke(Object, "HorizontalAlignment",
                BindingFlags.SetProperty, new object[] { value });
            }
        }

        public bool WrapText
        {
            get
            {
                // Convert.ToBoolean turns a null result into false.
                return Convert.ToBoolean(DynamicLink.Invoke(Object, "WrapText",
                    BindingFlags.GetProperty, null));
            }
            set
            {
                DynamicLink.Invoke(Object, "WrapText",
                BindingFlags.SetProperty, new object[] { value });
            }
        }

        public IFont Font
        {
            get
            {
                return new Font(
                    DynamicLink.Invoke(Object, "Font",
                    BindingFlags.GetProperty, null));
            }
        }

        public IInterior Interior
        {
            get
            {
                return new Interior(
                    DynamicLink.Invoke(Object, "Interior",
                        System.Reflection.BindingFlags.GetProperty, null));
            }
        }

        /// <summary>
        /// Builds an A1 address with MakeAddress and points Object at that range of workSheet. For
        /// example, row 3 and column 28 give AB3.
        /// </summary>
        IRange this[int row, int col]
        {
            get
            {
                try
                {
                    // Missing.Value fills Excel's optional second Range argument, so only one
                    // address is passed.
                    Object = DynamicLink.Invoke(workSheet, "Range",
                                                BindingFlags.GetProperty,
                                                new object[] {
                                                    Strings.MakeAddress(row, col), 
                                                    System.Reflection.Missing.Value });
                    return this;
                }
                catch (Exception)
                {
                    // If the first lookup throws, this retries at column 256 of the same row,
                    // which MakeAddress writes as IV plus the row. An exception here is not caught
                    // and reaches the caller.
                    Object = DynamicLink.Invoke(workSheet, "Range",
                                                BindingFlags.GetProperty,
                                                new object[] {
                                                    Strings.MakeAddress(row, 256), 
                                                    System.Reflection.Missing.Value });
                    return this;

                }
            }
        }

        IRange this[string name]
        {
            get
            {
                // A name or address that Excel rejects gives null and leaves Object where it was,
                // since the assignment is skipped when Invoke throws.
                try
                {
                    Object = DynamicLink.Invoke(workSheet, "Range",
                                                BindingFlags.GetProperty,
                                                new object[] {
                                                    name, 
                                                    System.Reflection.Missing.Value });
                    return this;
                }
                catch
                {
                    return null;
                }
            }
        }

        public double ColumnWidth
        {
            get
            {
                // Reads the width of the first column only, through a fresh Columns wrapper, while
                // the setter writes to the whole range.
                return Columns[1].ColumnWidth;
            }
            set
            {

                DynamicLink.Invoke(Object, "ColumnWidth",
                BindingFlags.SetProperty, new object[] { value });
            }
        }

        public double RowHeight
        {
            get
            {
                // Same pattern as ColumnWidth: the first row for reading, the whole range for
                // writing.
                return Rows[1].RowHeight;
            }
            set
            {
                DynamicLink.Invoke(Object, "RowHeight",
                BindingFlags.SetProperty, new object[] { value });
            }
        }

        #endregion

        public string Text
        {
            get
            {
                // A null Value gives null Text. Otherwise Value is fetched a second time for
                // ToString, so two calls reach Excel.
                if (Value == null)
                {
                    return null;
                }
                else
                {
                    return Value.ToString();
                }
            }
            set
            {
                this.Value = value;
            }
        }

        IRange this[AbstractObjectClass cell1, AbstractObjectClass cell2]
        {
            get
            {
                // Passes both wrapped COM objects to Range, which yields the block spanning the
                // two corners. Unlike the other indexers, a failure here is not caught.
                Object = DynamicLink.Invoke(workSheet, "Range",
                                            BindingFlags.GetProperty,
                                            new object[] { cell1.Object, cell2.Object }
                                            );

                return this;
            }
        }

        #region IRange Members

        public IBorders Borders
        {
            get
            {
                return new Borders(
                    DynamicLink.Invoke(Object, "Borders", BindingFlags.GetProperty, null));
            }
        }

        /// <summary>
        /// Задать формулу R1C1
        /// </summary>
        public string FormulaR1C1
        {
            // Makes up to three attempts, each under the en-US culture. The first sends the
            // formula as given, the second turns every ';' into ',', and the third turns every ','
            // into '.'. For example, =ROUND(R1C1;2) that fails first is sent again as
            // =ROUND(R1C1,2). Only the last attempt's exception reaches the caller.
            set
            {
                // Под XP может возникнуть исключение из-за того, что..
                try
                {
                    DynamicLink.Invoke(Object, "FormulaR1C1",
                                   BindingFlags.SetProperty,
                                   new object[] { value },
                                   new System.Globalization.CultureInfo("en-US"));
                }
                catch (Exception)
                {
                    try
                    {
                        DynamicLink.Invoke(Object, "FormulaR1C1",
                                                          BindingFlags.SetProperty,
                                                          new object[] 
                        { Strings.Replace(value,';',',') },
                                                          new 
                        System.Globalization.CultureInfo("en-US"));
                    }
                    catch (Exception)
                    {
                        // Starts again from value, not from the second attempt's text, so any ';'
                        // is still present here.
                        DynamicLink.Invoke(Object, "FormulaR1C1",
                                                          BindingFlags.SetProperty,
                                                          new object[] 
                        { Strings.Replace(value,',','.') },
                                                          new 
                        System.Globalization.CultureInfo("en-US"));
                    }
                }
            }
        }

        #endregion

        public void Copy(IRange range)
        {
            // The argument must be this Range class. For any other IRange the cast gives null, and
            // reading r.Object throws NullReferenceException.
            Range r = range as Range;
            DynamicLink.Invoke(Object, "Copy",
                       System.Reflection.BindingFlags.InvokeMethod,
                       new object[] { r.Object }
                       );
        }

        public IRange this[object arg1, object arg2]
        {
            get
            {
                // Chooses a lookup by runtime type. A string alone goes to the name indexer, two
                // boxed ints to the row and column indexer, and two AbstractObjectClass values to
                // the span indexer. Every other mix, such as a lone int or a pair of longs, gives
                // null. For example, this[2, 3] points at C2 and this["B2:D4"] at that block.
                if (arg2 == null)
                {
                    if (arg1 is string)
                        return this[arg1 as string];
                    else
                        return null;
                }

                if (arg1 is Int32 && arg2 is Int32)
                    return this[(int)arg1, (int)arg2];
                if (arg1 is AbstractObjectClass && arg2 is AbstractObjectClass)
                    return this[(AbstractObjectClass)arg1, (AbstractObjectClass)arg2];

                return null;
            }
        }

        public IRange this[object arg1]
        {
            // The null second argument means only a string is accepted here; anything else gives
            // null.
            get { return this[arg1, null]; }
        }

        public void Delete(int deleteShift)
        {
            // deleteShift goes to Excel as is and chooses how the neighbouring cells move in.
            DynamicLink.Invoke(Object, "Delete",
                       System.Reflection.BindingFlags.InvokeMethod,
                       new object[] { deleteShift }
                       );
        }

        public void Delete()
        {
            DynamicLink.Invoke(Object, "Delete",
                       System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public void BorderAround(int lineStyle)
        {
            DynamicLink.Invoke(Object, "BorderAround",
                       System.Reflection.BindingFlags.InvokeMethod,
                       new object[] { lineStyle }
                       );
        }

        public ICharacters Characters(int start, int length)
        {
            // start and length are passed to Excel's Characters and counted by Excel.
            return
                new Characters(
                DynamicLink.Invoke(Object, "Characters",
                System.Reflection.BindingFlags.GetProperty,
                new object[] { start, length }
                ));
        }

        public void Sort(IRange range)
        {
            Range r = range as Range;
            // Same cast rule as Copy; r.Object becomes the sort key.
            DynamicLink.Invoke(Object, "Sort",
                       System.Reflection.BindingFlags.InvokeMethod,
                       new object[] { r.Object }
                       );
        }

        public void Sort(IRange range, int order)
        {
            Range r = range as Range;
            // r.Object is the first sort key, and order is passed as that key's order.
            DynamicLink.Invoke(Object, "Sort",
                       System.Reflection.BindingFlags.InvokeMethod,
                       new object[] { r.Object, order }
                       );
        }

        public bool Hidden
        {
            get
            {
                return Convert.ToBoolean(DynamicLink.Invoke(Object, "Hidden",
                    BindingFlags.GetProperty, null));
            }
            set
            {
                DynamicLink.Invoke(Object, "Hidden",
                BindingFlags.SetProperty, new object[] { value });
            }
        }

        public void AutoOutline()
        {
            DynamicLink.Invoke(Object, "AutoOutline",
                       System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public void ClearOutline()
        {
            DynamicLink.Invoke(Object, "ClearOutline",
                       System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public void ClearContents()
        {
            DynamicLink.Invoke(Object, "ClearContents",
                        System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public void AddComment()
        {
            DynamicLink.Invoke(Object, "AddComment",
                        System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public IComment Comment
        {
            get
            {
                return new Comment(
                    DynamicLink.Invoke(Object, "Comment",
                    BindingFlags.GetProperty, null));
            }
        }

        public void Insert(int insertShift)
        {
            DynamicLink.Invoke(Object, "Insert",
                       System.Reflection.BindingFlags.InvokeMethod,
                       new object[] { insertShift }
                       );
        }

        public void Clear()
        {
            DynamicLink.Invoke(Object, "Clear",
                       System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public int Orientation
        {
            get
            {
                // Convert.ToInt32 maps a null result to 0.
                return Convert.ToInt32(
                    DynamicLink.Invoke(Object, "Orientation", BindingFlags.GetProperty, null));
            }
            set
            {
                DynamicLink.Invoke(Object, "Orientation",
                                   BindingFlags.SetProperty,
                                   new object[] { value });
            }
        }

        public void Select()
        {
            DynamicLink.Invoke(Object, "Select", System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public IWorkSheet WorkSheet
        {
            // Returns the sheet given to the constructor, which the indexers never change.
            get { return ws; }
        }

        public IRange Cells
        {
            get
            {
                // The new Range shares ws, and its own indexer lookups run through this Cells
                // object.
                return
                    new Range(DynamicLink.Invoke(Object, "Cells",
                    BindingFlags.GetProperty, null), ws);
            }
        }

        public void RoundValue(object value, int digits)
        {
            // ToString can give a decimal comma, so commas become dots before the text goes
            // through FormulaR1C1 and its fallbacks. For example, 3,14 with 1 digit becomes
            // =ROUND(3.14,1). A null value throws NullReferenceException.
            this.FormulaR1C1 = "=ROUND(" + Strings.Replace(value.ToString(), ',', '.')
                + "," + digits.ToString()
                + ")";
        }
    }
}
