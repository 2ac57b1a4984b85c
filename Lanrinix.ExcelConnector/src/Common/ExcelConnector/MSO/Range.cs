/*
 * Wraps an Excel range and forwards most members by name through Application.Invoke to the wrapped
 * Object. Members that return sub-objects build a new wrapper on each read. The object given to
 * the constructor stays in _WS and is what every address lookup resolves against, so a Range built
 * over a worksheet can be re-aimed at any cells of that sheet. The indexers do this by replacing
 * Object and returning this same instance. FormulaR1C1 retries with rewritten separators before an
 * error escapes, and RoundValue writes through it.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO {
	internal class Range : AbstractObjectClass, IRange {
		/// <summary>
		/// Assigned only in the constructor, unlike Object, so lookups keep resolving against the
		/// original object however often the indexers repoint this instance.
		/// </summary>
		private Object _WS;

		public Range(Object Obj) : base(Obj) { _WS = Obj; }

		#region IRange Members

		public object Value { get { return Application.Invoke(Object, "Value", System.Reflection.BindingFlags.GetProperty, null); } set { Application.Invoke(Object, "Value", System.Reflection.BindingFlags.SetProperty, value); } }

		public void Merge() {
			Application.Invoke(Object, "Merge", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		public IColumns Columns { get { return new Columns(Application.Invoke(Object, "Columns", System.Reflection.BindingFlags.GetProperty, null)); } }

		public IRows Rows { get { return new Rows(Application.Invoke(Object, "Rows", System.Reflection.BindingFlags.GetProperty, null)); } }

		/// <summary>
		/// Top is the row number and Left the column number where the range starts, read from
		/// Excel's Row and Column, not positions in points.
		/// </summary>
		public int Top { get { return (int)Application.Invoke(Object, "Row", System.Reflection.BindingFlags.GetProperty, null); } }
		public int Left { get { return (int)Application.Invoke(Object, "Column",System.Reflection.BindingFlags.GetProperty, null); } }

		public string NumberFormat { set { Application.Invoke(Object, "NumberFormat", System.Reflection.BindingFlags.SetProperty, value); } }

		public int VerticalAlignment { set { Application.Invoke(Object, "VerticalAlignment", System.Reflection.BindingFlags.SetProperty, value); } }

		public int HorizontalAlignment { set { Application.Invoke(Object, "HorizontalAlignment", System.Reflection.BindingFlags.SetProperty, value); } }

		public bool WrapText { set { Application.Invoke(Object, "WrapText", System.Reflection.BindingFlags.SetProperty, value); } }

		public IFont Font { get { return new Font(Application.Invoke(Object, "Font", System.Reflection.BindingFlags.GetProperty, null)); } }

		public IInterior Interior { get { return new Interior(Application.Invoke(Object, "Interior", System.Reflection.BindingFlags.GetProperty, null)); } }

		/// <summary>
		/// Builds the address from row and col with Strings.MakeAddress; Missing.Value leaves
		/// Range's optional second argument out. Any earlier result taken from this same wrapper
		/// now refers to the new cells too.
		/// </summary>
		private IRange this[int row, int col] {
			get {
                Object = Application.Invoke(_WS, "Range", System.Reflection.BindingFlags.GetProperty, Strings.MakeAddress(row, col), System.Reflection.Missing.Value);
				return this;
			}
		}

		/// <summary>
		/// If the lookup throws, for example on a name Excel does not accept, the exception is
		/// swallowed, Object stays unchanged and null is returned.
		/// </summary>
		private IRange this[string name] {
			get {
				try {
                    Object = Application.Invoke(_WS, "Range", System.Reflection.BindingFlags.GetProperty, name, System.Reflection.Missing.Value);
					return this;
				} catch { return null; }
			}
		}

		/// <summary>
		/// Reads the width of the first column only, while the setter applies to every column of
		/// the range; RowHeight splits the same way.
		/// </summary>
		public double ColumnWidth { get { return Columns[1].ColumnWidth; } set { Application.Invoke(Object, "ColumnWidth", System.Reflection.BindingFlags.SetProperty, value); } }

		public double RowHeight { get { return Rows[1].RowHeight; } set { Application.Invoke(Object, "RowHeight", System.Reflection.BindingFlags.SetProperty, value); } }

		/// <summary>
		/// Reads Value twice; an empty cell gives null, anything else its ToString. Setting Text
		/// writes the string straight into Value.
		/// </summary>
		public string Text {
			get {
				if (Value == null) return null;
				return Value.ToString();
			}
			set { Value = value; }
		}

		/// <summary>
		/// Spans from cell1 to cell2 by passing their wrapped objects as Range's two arguments,
		/// again repointing this instance.
		/// </summary>
		private IRange this[AbstractObjectClass cell1, AbstractObjectClass cell2] {
			get {
                Object = Application.Invoke(_WS, "Range", System.Reflection.BindingFlags.GetProperty, cell1.Object, cell2.Object);
				return this;
			}
		}

		public IBorders Borders {
			get { return new Borders(Application.Invoke(Object, "Borders", System.Reflection.BindingFlags.GetProperty, null)); }
		}

		/// <summary>
		/// Tries the formula as given, then with every ';' turned into ',', then the original text
		/// with every ',' turned into '.'; only the third failure escapes. Example: '=1,5*2' has no
		/// ';', so the second try sends the same text and the third sends '=1.5*2'.
		/// </summary>
		public string FormulaR1C1 {
			set {
				try {
                    Application.Invoke(Object, "FormulaR1C1", System.Reflection.BindingFlags.SetProperty, new object[] { value }, new System.Globalization.CultureInfo("en-US"));
				} catch (Exception) {
					try {
                        Application.Invoke(Object, "FormulaR1C1", System.Reflection.BindingFlags.SetProperty, new object[] { Strings.Replace(value, ';', ',') }, new System.Globalization.CultureInfo("en-US"));
					} catch (Exception) {
                        Application.Invoke(Object, "FormulaR1C1", System.Reflection.BindingFlags.SetProperty, new object[] { Strings.Replace(value, ',', '.') }, new System.Globalization.CultureInfo("en-US"));
					}
				}
			}
		}

		/// <summary>
		/// Range must be this back end's Range, or the cast yields null and .Object throws; both
		/// Sort overloads need the same.
		/// </summary>
		public void Copy(IRange Range) {
			Application.Invoke(Object, "Copy", System.Reflection.BindingFlags.InvokeMethod, (Range as Range).Object);
		}

		/// <summary>
		/// Dispatches on argument types: a null arg2 allows only a string name, two boxed ints
		/// address row and column, and two wrappers give the span between them. Any other mix, such
		/// as a long or one int with one wrapper, returns null.
		/// </summary>
		public IRange this[object arg1, object arg2] {
			get {
				if (arg2 == null) {
					if (arg1 is string) {
						return this[arg1 as string];
					} else {
						return null;
					}
				}
				if (arg1 is int && arg2 is int) {
					return this[(int)arg1, (int)arg2];
				} else if (arg1 is AbstractObjectClass && arg2 is AbstractObjectClass) {
					return this[(AbstractObjectClass)arg1, (AbstractObjectClass)arg2];

				}
				return null;
			}

		}
		public IRange this[object arg1] { get { return this[arg1, null]; } }

		/// <summary>
		/// Удаление ячейки со сдвигом не знаю куда.
		/// </summary>
		public void Delete(int Param) {
			Application.Invoke(Object, "Delete", System.Reflection.BindingFlags.InvokeMethod, Param);
		}

		public void Delete() {
			Application.Invoke(Object, "Delete", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		public void BorderAround(int Param) {
			Application.Invoke(Object, "BorderAround", System.Reflection.BindingFlags.InvokeMethod, Param);
		}

		public ICharacters Characters(int Start, int Length) {
			return new Characters(Application.Invoke(Object, "Characters", System.Reflection.BindingFlags.GetProperty, Start, Length));
		}

		public void Sort(IRange Range) {
			Application.Invoke(Object, "Sort", System.Reflection.BindingFlags.InvokeMethod, (Range as Range).Object);
		}
		public void Sort(IRange Range, int Order) {
			Application.Invoke(Object, "Sort", System.Reflection.BindingFlags.InvokeMethod, (Range as Range).Object, Order);
		}

		public bool Hidden { set { Application.Invoke(Object, "Hidden", System.Reflection.BindingFlags.SetProperty, value); } }

		public void AutoOutline() {
			Application.Invoke(Object, "AutoOutline", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		public void ClearOutline() {
			Application.Invoke(Object, "ClearOutline", System.Reflection.BindingFlags.InvokeMethod, null); ;
		}
		public void ClearContents() {
			Application.Invoke(Object, "ClearContents", System.Reflection.BindingFlags.InvokeMethod, null); ;
		}
		public void AddComment() {
			Application.Invoke(Object, "AddComment", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		public IComment Comment { get { return new Comment(Application.Invoke(Object, "Comment", System.Reflection.BindingFlags.GetProperty, null)); } }

		public void Insert(int Param) {
			Application.Invoke(Object, "Insert", System.Reflection.BindingFlags.InvokeMethod, Param);
		}

		public void Clear() { Application.Invoke(Object, "Clear", System.Reflection.BindingFlags.InvokeMethod, null); }

		public int Orientation { set { Application.Invoke(Object, "Orientation", System.Reflection.BindingFlags.SetProperty, value); } }

		public void Select() { Application.Invoke(Object, "Select", System.Reflection.BindingFlags.InvokeMethod, null); }

		public IWorkSheet WorkSheet { get { return new WorkSheet(Application.Invoke(Object, "Worksheet", System.Reflection.BindingFlags.GetProperty, null)); } }

		/// <summary>
		/// The new Range's _WS is the object Cells returns, so its indexers resolve addresses
		/// through that object instead of the worksheet.
		/// </summary>
		public IRange Cells { get { return new Range(Application.Invoke(Object, "Cells", System.Reflection.BindingFlags.GetProperty, null)); } }

		/// <summary>
		/// Записывает в ячейку формулу, округляющую значение <paramref name="Value"/> до количества цифр <paramref name="Digits"/>.
		/// </summary>
		/// <param name="Digits">Количество цифр которые останутся после округления.</param>
		public void RoundValue(Object Value, int Digits) {
			// The parameter Value hides the Value property here. Example: a value whose text is
			// '3,14159' with Digits 2 yields '=ROUND(3.14159,2)'; a null Value throws before
			// anything is written.
			FormulaR1C1 = "=ROUND(" + Strings.Replace(Value.ToString(), ',', '.') + "," + Digits.ToString() + ")";
		}
        #endregion
    }
}
