using System;

namespace Lanrinix.ExcelConnector.OO
{
	using Interfaces;
	using Utils;
	using System.Reflection;

	internal class Column : HasIndex, IColumn
	{
		object column = null;
		object columns = null;
		Columns parent = null;

		public Column(object obj, Columns parent)
		{
			column = obj;
			this.parent = parent;
		}
		public Column(object obj, int index, Columns parent) : this(obj, parent)
		{
			// Callers pass a one-based index; it is kept zero-based here for UNO calls.
			Index = index - 1;
		}
		// конструктор для ситуации, когда этот класс нужен как IColumn
		public Column(object obj, int index, object columns, Columns parent) : this(obj, index, parent)
		{
			this.columns = columns;
		}

		public Columns Parent
		{
			get
			{
				return parent;
			}
		}

		// Устанавливает ширину в расчете по ширене в ОО
		public void AutoFit()
		{
			DynamicLink.Invoke(column, "optimalWidth", BindingFlags.SetProperty, true);
		}
		
		// вставка текущей колонки
		public void Insert()
		{
			// Needs the four-argument constructor; otherwise columns is null and the call fails.
			DynamicLink.Invoke(columns, "insertByIndex", BindingFlags.InvokeMethod, Index, 1);
		}
		
		/// <summary>
		/// Определяет ширину колонки
		/// </summary>
		public double ColumnWidth
		{
			get
			{
				// Interfaces interpret column width in characters and we convert to cm by multipling
				// into 0.1864, also the returned value from OO is in hundreths of mm
				// http://api.openoffice.org/docs/DevelopersGuide/Spreadsheet/Spreadsheet.xhtml#1_1_6_4_1_Column_and_Row_Properties
				return Convert.ToDouble(DynamicLink.Invoke(column, "width", BindingFlags.GetProperty, null)) / 1000 / Consts.CoefCol;
			}
			set
			{
				// The inverse of the getter, truncated to whole hundredths of a millimetre: 20
				// characters gives 3728.
				DynamicLink.Invoke(column, "width", BindingFlags.SetProperty, (int)(value * 1000 * Consts.CoefCol));
			}
		}
		
		public void Copy(IColumn column)
		{
			object ws = parent.ParentWS.Object;
			object rows = DynamicLink.Invoke(ws, "getRows", BindingFlags.InvokeMethod, null);
			int rowsCount = (int)DynamicLink.Invoke(rows, "Count", BindingFlags.GetProperty, null);
			// The source spans every row of this column, from row 0 to Count - 1.
			object sourceRange = DynamicLink.Invoke(ws, "getCellRangeByPosition", BindingFlags.InvokeMethod, Index, 0, Index, rowsCount - 1);
			object sourceAddress = DynamicLink.Invoke(sourceRange, "getRangeAddress", BindingFlags.InvokeMethod, null);

			// The target must be a Column from this library; any other IColumn makes the cast null
			// and the call throws.
			object targetCell = DynamicLink.Invoke(ws, "getCellByPosition", BindingFlags.InvokeMethod, (column as Column).Index, 0);
			object targetAddress = DynamicLink.Invoke(targetCell, "getCellAddress", BindingFlags.InvokeMethod, null);
			
			// copyRange takes the target address first and the source second.
			DynamicLink.Invoke(ws, "copyRange", BindingFlags.InvokeMethod, targetAddress, sourceAddress);
		}
	}
}
