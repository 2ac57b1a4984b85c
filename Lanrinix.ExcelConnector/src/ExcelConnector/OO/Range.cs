/*
 * Implements IRange over a sheet object by issuing late-bound DynamicLink calls to sheet members
 * such as getCellByPosition, getCellRangeByName and removeRange. Each indexer lookup stores the
 * found cell or range in this instance and returns that same instance, so every later property or
 * method works on the most recent lookup and all callers share that state. Integer positions
 * arrive 1-based, are shifted by rowShift and colShift, and are reduced by one for the sheet
 * calls, while Top and Left add one back. Several members only call Application.NotImplement.
 */
using System;

using Lanrinix.Utils;
using Lanrinix.ExcelConnector.Interfaces;
using System.Reflection;
using Lanrinix.ExcelConnector.Properties;

namespace Lanrinix.ExcelConnector.OO
{
	internal class Range : IRange
	{
		/// <summary>
		/// Raw sheet object that every position and name lookup runs against. It comes from the
		/// constructor argument or from the parent's Object.
		/// </summary>
		private object workSheet = null;
		/// <summary>
		/// Raw cell or range from the last lookup, or whatever was assigned through Object; most
		/// members act on it.
		/// </summary>
		private object range = null;
		/// <summary>
		/// Set by the single-cell, name and cell-pair lookups and left untouched by the column-pair
		/// and row-pair lookups. It stays null until one of those lookups runs, and FormulaR1C1,
		/// Cells and RoundValue all need it.
		/// </summary>
		private Cell cell = null;
		private WorkSheet parent;
		/// <summary>
		/// Offsets added to the row and column of the integer indexer; Cells sets them from the
		/// current cell, so that positions count from there.
		/// </summary>
		private int rowShift = 0;
		private int colShift = 0;

		public object Object 
		{
			get { return this.range; }
			set { this.range = value; }
		}

		private Range (object obj)
		{
			this.workSheet = obj;
		}
		public Range (object obj, WorkSheet parent) : this (obj)
		{
			this.parent = parent;
		}
		public Range (object obj, WorkSheet parent, int rowShift, int colShift) : this (obj, parent)
		{
			this.rowShift = rowShift;
			this.colShift = colShift;
		}
		/// <summary>
		/// Takes the sheet from parent.Object, so parent must not be null here.
		/// </summary>
		public Range(WorkSheet parent)
		{
			this.parent = parent;
			this.workSheet = this.parent.Object;
        }

		public WorkSheet Parent
		{
			get
			{
				return parent;
			}
		}
		public Cell Cell
		{
			get
			{
				return cell;
			}
		}

		/// <summary>
		/// Adds 1 to the start row of the range address, so a range starting at row 0 reports Top
		/// 1; Left does the same with the start column.
		/// </summary>
		public int Top
		{
			get
			{
				object address = DynamicLink.Invoke(this.Object, "getRangeAddress", BindingFlags.InvokeMethod);
				return (int) DynamicLink.Invoke(address, "StartRow", BindingFlags.GetProperty) + 1;
			}
		}
		public int Left
		{
			get
			{
				object address = DynamicLink.Invoke(this.Object, "getRangeAddress", BindingFlags.InvokeMethod);
				return (int) DynamicLink.Invoke(address, "StartColumn", BindingFlags.GetProperty) + 1;
			}
		}
		
		public object Value
		{
			get
			{
				// Examine first value of cell range, that shows the datatype
				int nType = (int)DynamicLink.Invoke(range, "getType", BindingFlags.InvokeMethod);

				// Any type code other than 1, 2 or 3 returns an empty string rather than null.
				switch(nType)
				{
					case 1: //Double Value
						return DynamicLink.Invoke(range, "getValue", BindingFlags.InvokeMethod);
					case 2:	//String Value
						return DynamicLink.Invoke(range, "getString", BindingFlags.InvokeMethod);
					case 3: //Formula
						return DynamicLink.Invoke(range, "getFormula", BindingFlags.InvokeMethod);
					default:
						return "";
				}
			}
			set
			{
				// Only a boxed double goes through setValue. Every other non-null value, ints and
				// strings included, is written with setFormula, and null writes an empty formula.
				if (value != null)
				{
					if (value is double)
					{
						DynamicLink.Invoke(range, "setValue", BindingFlags.InvokeMethod, (double)value);				
					} 
					else
					{
						DynamicLink.Invoke(range, "setFormula", BindingFlags.InvokeMethod, value);
					}
				} 
				else
				{
					DynamicLink.Invoke(range, "setFormula", BindingFlags.InvokeMethod, "");
				}
			}
		}

		private IRange this[int row, int col]
		{
			get
			{
				// Get object
				try
				{
					// Column goes before row: for row 2, column 3 and no shifts, this calls
					// getCellByPosition(2, 1). A second lookup on the same Range replaces what
					// earlier callers received.
					this.range = DynamicLink.Invoke(this.workSheet, "getCellByPosition", BindingFlags.InvokeMethod,(col - 1 + this.colShift), (row - 1 + this.rowShift)); 
					// Cell takes the 1-based, shifted position and keeps it 0-based, as the
					// two-cell indexer and Cells read it.
					cell = new Cell(this.workSheet, row + this.rowShift, col + this.colShift);
					return this;
				}
				catch (Exception)
				{
					// can't set size of cell (out of range)
					this.range = DynamicLink.Invoke(this.workSheet, "getCellByPosition", BindingFlags.InvokeMethod, 255, (row - 1 + this.rowShift)); 
					// The fallback keeps the requested row, retries at column index 255 and
					// records the Cell at column 256, whatever column was asked for.
					cell = new Cell(this.workSheet, row + this.rowShift, 256);
					return this;
				}
			}
		}
		private IRange this[string name]
		{
			get
			{
				// Any failure returns null instead of throwing. If Top or Left is the call that
				// fails, this.range has already been replaced.
				try
				{
					// Set Object
					this.range = DynamicLink.Invoke(this.workSheet, "getCellRangeByName", BindingFlags.InvokeMethod, name);
					// The current cell is the range's top-left cell, as Top and Left report it.
					cell = new Cell(this.workSheet, Top, Left);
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
				// Value is read twice, so two type and value calls reach the sheet. The setter
				// hands the string to Value, which writes it through setFormula.
				if (this.Value == null)
					return null;
				return this.Value.ToString();
			}
			set
			{
				this.Value = value;
			}
		}
		/// <summary>
		/// Both arguments must be Range instances whose cell was set by an earlier lookup; for any
		/// other IRange, "as Range" yields null and the property reads throw.
		/// </summary>
		private IRange this[IRange cell1, IRange cell2] 
		{
			get 
			{
				// The range takes its start cell from cell1; the cells keep 0-based positions, as
				// getCellRangeByPosition takes them.
				this.cell = (cell1 as Range).cell;
				this.range = DynamicLink.Invoke(this.workSheet, "getCellRangeByPosition", BindingFlags.InvokeMethod, 
					(cell1 as Range).cell.Col
					,(cell1 as Range).cell.Row
					,(cell2 as Range).cell.Col
					,(cell2 as Range).cell.Row);
				return this;
			}
		}

		public void Merge() 
		{
			DynamicLink.Invoke(this.range, "Merge", BindingFlags.InvokeMethod, true);
		}

		/// <summary>
		/// Columns and Rows each build a new wrapper from the current range, the raw sheet and the
		/// parent on every read.
		/// </summary>
		public IColumns Columns
		{
			get
			{
				// Get the columns associated with this range
				return new Columns(range, workSheet, parent);
			}

		}
		public IRows Rows
		{
			get
			{
				// Get the rows associated with this range
				return new Rows(range, workSheet, parent);
			}

		}
		public string NumberFormat
		{
			set
			{
				// The workbook is reached through three Parent hops from this range; the format
				// string is looked up in the workbook's number formats under its CharLocale, added
				// there when it is missing (queryKey answers -1), and the resulting key is applied.
				object book = this.Parent.Parent.Parent.Object;

				object locale = DynamicLink.Invoke(book, "CharLocale", BindingFlags.GetProperty);
				object formats = DynamicLink.Invoke(book, "getNumberFormats", BindingFlags.InvokeMethod);
				int code = (int)DynamicLink.Invoke(formats, "queryKey", BindingFlags.InvokeMethod, value, locale, true);
				if (code == -1)
					code = (int)DynamicLink.Invoke(formats, "addNew", BindingFlags.InvokeMethod, value, locale);

				DynamicLink.Invoke(this.range, "NumberFormat", BindingFlags.SetProperty, code);


			}
		}
		public int VerticalAlignment
		{
			set
			{
				int sValue;
				// Maps the Consts alignment codes to CellVertJustify values looked up by name; any
				// other code falls back to STANDARD. HorizontalAlignment follows the same scheme
				// with CellHoriJustify.
				switch (value)
				{
					case (int)Consts.VerticalAlignment.Top:
						sValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellVertJustify", "TOP");
						break;
					case (int)Consts.VerticalAlignment.Bottom:
						sValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellVertJustify", "BOTTOM");
						break;
					case (int)Consts.VerticalAlignment.Center:
						sValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellVertJustify", "CENTER");
						break;
					default:
						sValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellVertJustify", "STANDARD");
						break;
				}
				DynamicLink.Invoke(this.range, "vertJustify", BindingFlags.SetProperty, sValue);
			}
		}
		public int HorizontalAlignment
		{
			set
			{
				int sValue;
				switch (value)
				{
					case (int)Consts.HorizontalAlignment.Left:
						sValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "LEFT");
						break;
					case (int)Consts.HorizontalAlignment.Right:
						sValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "RIGHT");
						break;
					case (int)Consts.HorizontalAlignment.Center:
						sValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "CENTER");
						break;
					default:
						sValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "STANDARD");
						break;
				}
				DynamicLink.Invoke(this.range, "horiJustify", BindingFlags.SetProperty, sValue);
			}
		}
		public bool WrapText
		{
			get
			{
				// The setter stores 1 or 0 rather than a bool, and Convert.ToBoolean turns any
				// non-zero number back into true.
				return Convert.ToBoolean(DynamicLink.Invoke(this.range, "isTextWrapped", BindingFlags.GetProperty));
			}
			set
			{
				DynamicLink.Invoke(this.range, "isTextWrapped", BindingFlags.SetProperty, Convert.ToInt32(value));
			}
		}
		public IFont Font
		{
			get
			{
				// Get Font class
				return new Font(this.range);
			}
		}
		public IInterior Interior
		{
			get
			{
				// get Interior class
				return new Interior(this.range);
			}
		}
		/// <summary>
		/// The getter reads only the first column and divides its width by 1000 and Consts.CoefCol.
		/// The setter multiplies by the same factors, truncates the result to int and writes it to
		/// every column, so with CoefCol at c, setting 10 stores (int)(10000 * c).
		/// </summary>
		public double ColumnWidth
		{
			get
			{
				object columns = DynamicLink.Invoke(this.range, "getColumns", BindingFlags.InvokeMethod);
				object column = DynamicLink.Invoke(columns, "getByIndex", BindingFlags.InvokeMethod, 0);
				return Convert.ToDouble(DynamicLink.Invoke(column, "width", BindingFlags.GetProperty)) / 1000 / Consts.CoefCol;
			}
			set
			{
				object columns = DynamicLink.Invoke(this.range, "getColumns", BindingFlags.InvokeMethod);
				int nCol = (int)DynamicLink.Invoke(columns, "getCount", BindingFlags.InvokeMethod);
				for (int i = 0; i < nCol; i++)
				{
					object column = DynamicLink.Invoke(columns, "getByIndex", BindingFlags.InvokeMethod, i);
					DynamicLink.Invoke(column, "width", BindingFlags.SetProperty, (int) (value * 1000 * Consts.CoefCol));
				}
			}
		}
		/// <summary>
		/// Same scheme as ColumnWidth, using height and Consts.CoefRow: the value is read from the
		/// first row and written to all rows.
		/// </summary>
		public double RowHeight
		{
			get
			{
				// Read RowHight
				object rows = DynamicLink.Invoke(this.range, "getRows", BindingFlags.InvokeMethod);
				object row = DynamicLink.Invoke(rows, "getByIndex", BindingFlags.InvokeMethod, 0);
				return Convert.ToDouble(DynamicLink.Invoke(row, "height", BindingFlags.GetProperty)) / 1000 / Consts.CoefRow;
			}
			set
			{
				// Set RowHeight
				object rows = DynamicLink.Invoke(this.range, "getRows", BindingFlags.InvokeMethod);
				int nRow = (int)DynamicLink.Invoke(rows, "getCount", BindingFlags.InvokeMethod);
				for (int i = 0; i < nRow; i++)
				{
					object row = DynamicLink.Invoke(rows, "getByIndex", BindingFlags.InvokeMethod, i);
					DynamicLink.Invoke(row, "height", BindingFlags.SetProperty, (int) (value * 1000* Consts.CoefRow));
				}
			}
		}
		public IBorders Borders
		{
			get
			{
				// get Borders of Table
				object border = DynamicLink.Invoke(range, "tableBorder", BindingFlags.GetProperty);
				// The wrapper receives both the tableBorder value, read once, and the range it
				// came from.
				return new Borders(border, range);
			}
		}
		public string FormulaR1C1
		{
			set
			{
				// Writes to the stored cell, not to this.range, so it targets the cell of the last
				// lookup that set one. It throws while no such lookup has run.
				this.cell.FormulaR1C1 = value;
			}
		}
		public void Copy(IRange range)
		{
			object sourceAddress = DynamicLink.Invoke(this.Object, "getRangeAddress", BindingFlags.InvokeMethod);
			// The destination must be a single cell, since getCellAddress is read from it; this
			// range's content is copied there on the same sheet.
			object destinationAddress = DynamicLink.Invoke((range as Range).Object, "getCellAddress", BindingFlags.InvokeMethod);
			// The argument must be a Range. The destination address is passed first and the source
			// address second.
			DynamicLink.Invoke(this.workSheet, "copyRange", BindingFlags.InvokeMethod, destinationAddress, sourceAddress);
		}

		private IRange this[Column cell1, Column cell2] 
		{
			get 
			{
				// Spans rows 0 to 65535 between the two column indexes, which are used as they
				// are, without subtracting 1.
				this.range = DynamicLink.Invoke(this.workSheet, "getCellRangeByPosition", BindingFlags.InvokeMethod, cell1.Index, 0, cell2.Index, 65535);
				return this;
			}
		}

		private IRange this[Row cell1, Row cell2] 
		{
			get 
			{
				// Spans columns 0 to 255 between the two row indexes, which are used as they are,
				// without subtracting 1.
				this.range = DynamicLink.Invoke(this.workSheet, "getCellRangeByPosition", BindingFlags.InvokeMethod, 0, cell1.Index, 255, cell2.Index);
				return this;
			}
		}

		public IRange this[object arg1, object arg2] 
		{
			get
			{
				// Tried in order: a string with a null second argument goes to the name lookup,
				// then int, Column, Row and Range pairs go to their indexers. Any other mix,
				// including an int paired with null, gives null.
				if (arg2 == null)
				{
					if (arg1 is string)
					{
						return this[(string)arg1];
					}
				}
				else
				{
					if ((arg1 is int) && (arg2 is int))
					{
						return this[(int)arg1, (int)arg2];
					}
					if ((arg1 is Column) && (arg2 is Column))
					{
						return this[(Column)arg1, (Column)arg2];
					}
					if ((arg1 is Row) && (arg2 is Row))
					{
						return this[(Row)arg1, (Row)arg2];
					}
					if ((arg1 is Range) && (arg2 is Range))
					{
						return this[(Range)arg1, (Range)arg2];
					}
				}

				return null;
			}
		}		
        public IRange this[object arg1] 
		{
			get
			{
				// Only a string argument yields a range, since it becomes a name lookup with a
				// null second argument.
				return this[arg1, null];
			}
		}       

		//-4162 xlShiftUp
		//-4121 xlShiftDown
		//-4159 xlShiftToLeft
		//-4161 EShiftToRight
		public void Delete(int deleteShift)
		{
			// Up and Left are translated to CellDeleteMode values; any other code is passed to
			// removeRange unchanged.
			int delShift = deleteShift;
			switch (deleteShift)
			{
				case (int)Consts.DeleteShift.Up:
					delShift= (int)DynamicLink.GetEnumValue("com.sun.star.sheet.CellDeleteMode", "UP");
					break;
				case (int)Consts.DeleteShift.Left:
					delShift = (int)DynamicLink.GetEnumValue("com.sun.star.sheet.CellDeleteMode", "LEFT");
					break;
                default:
					break;
			}

			object addr = DynamicLink.Invoke(this.Object, "getRangeAddress", BindingFlags.InvokeMethod);
			DynamicLink.Invoke(this.workSheet, "removeRange", BindingFlags.InvokeMethod, addr, delShift);
		}
		public void Delete()
		{
			// Use default for OO.org: xlUp
			this.Delete((int)Consts.DeleteShift.Up);
		}		
		public void BorderAround(int lineStyle)
		{
			// This and the other stub members below only call Application.NotImplement with their
			// name. Characters then returns a wrapper over null, the Hidden getter returns false
			// and the Orientation getter returns -1.
			Application.NotImplement("BorderAround");
		}
		public ICharacters Characters(int start, int length)
		{
			Application.NotImplement("Characters");
			return new Characters(null);
		}

		public void Sort(IRange range)
		{
			Application.NotImplement("Sort");
		}

		public void Sort(IRange range, int order)
		{
			Application.NotImplement("Sort");
		}

		public bool Hidden
		{
			get
			{
				Application.NotImplement("Hidden");
				return false;
			}
			set
			{
				Application.NotImplement("Hidden");
			}
		}

		public void AutoOutline()
		{
			Application.NotImplement("AutoOutline");
		}

		public void ClearOutline()
		{
			Application.NotImplement("ClearOutline");
		}

		public void ClearContents()
		{
			Application.NotImplement("ClearContents");
		}

		public void AddComment()
		{
			// Get active cell address
			object addr = DynamicLink.Invoke(this.Object, "getCellAddress", BindingFlags.InvokeMethod);

			// Get instance of the annotations of the current sheet
			object annotations = DynamicLink.Invoke(this.Parent.Object, "getAnnotations", BindingFlags.InvokeMethod);

			// Add a new empty annotation
			DynamicLink.Invoke(annotations, "insertNew", BindingFlags.InvokeMethod, addr, "");
		}

		public IComment Comment
		{
			get
			{
				// Passes this instance itself, which other lookups on the same Range keep
				// changing.
				return new Comment(this);
			}
		}

		//-4161 xlToRight
		//-4121 xlDown
		public void Insert(int insertShift)
		{
			// Right and Down are translated to CellInsertMode values; any other code is passed
			// through unchanged, and the cells are inserted over the whole address of the current
			// range.
			int insShift = insertShift;
			switch (insertShift)
			{
				case (int)Consts.InsertShift.Right:
					insShift= (int)DynamicLink.GetEnumValue("com.sun.star.sheet.CellInsertMode", "RIGHT");
					break;

				case (int)Consts.InsertShift.Down:
					insShift = (int)DynamicLink.GetEnumValue("com.sun.star.sheet.CellInsertMode", "DOWN");
					break;

				default:
					break;
			}
			object addr = DynamicLink.Invoke(this.Object, "getRangeAddress", BindingFlags.InvokeMethod);
			DynamicLink.Invoke(this.workSheet, "insertCells", BindingFlags.InvokeMethod, addr, insShift);
		}

		public void Clear()
		{
			Application.NotImplement("Clear");
		}

		public int Orientation
		{
			get
			{
				Application.NotImplement("Orientation");
				return -1;
			}
			set
			{
				Application.NotImplement("Orientation");
			}
		}

		public void Select()
		{
			Application.NotImplement("Select");
		}

		public IWorkSheet WorkSheet
		{
			get
			{
				// Returns the same parent as Parent, typed as IWorkSheet.
				return parent;
			}
		}

		public IRange Cells
		{
			get 
			{
				// Needs the stored cell. The new Range uses that cell's Row and Col as its shifts,
				// so with Row 4 and Col 2 stored, an integer lookup of (1, 1) on the result calls
				// getCellByPosition(2, 4).
				return new Range( workSheet, parent, cell.Row, cell.Col);
			}
		}

		public void RoundValue(object value, int digits)
		{
			// Every comma in the value's text becomes a period, and a semicolon separates the
			// digit count, so "3,14" with 1 digit gives =ROUND(3.14;1). The value must not be
			// null, and the formula lands on the stored cell through FormulaR1C1.
			this.FormulaR1C1 = "=ROUND(" + value.ToString().Replace(',', '.') + ";" + digits.ToString() + ")";		
		}
	}
}
