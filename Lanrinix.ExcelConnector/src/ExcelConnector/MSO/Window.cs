/*
 * Holds three thin wrappers over Excel COM objects: a window, a hyperlinks collection and a
 * columns collection. Each of them calls its members late-bound through DynamicLink.
 */
using System;
using System.Reflection;
using Lanrinix.Utils;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.MSO
{
	/// <summary>
	/// Summary description for Window.
	/// </summary>
	internal class Window : AbstractObjectClass, IWindow
	{
		public Window(object obj) : base(obj)
		{
		}

		/// <summary>
		/// The cell at (row, column) on the window's active sheet is selected first, because Excel
		/// freezes panes relative to the selected cell. The WorkSheet wrapper gets a null parent
		/// and serves only for this selection.
		/// </summary>
		public void FreezePanes(int row, int column)
		{
			WorkSheet ws = new WorkSheet(DynamicLink.Invoke(this.Object, "ActiveSheet", BindingFlags.GetProperty), null);
			ws.Range[row, column].Select();
			DynamicLink.Invoke(this.Object, "FreezePanes", BindingFlags.SetProperty, true);
		}
	}


	/// <summary>
	/// Summary description for Hyperlinks.
	/// </summary>
	internal class Hyperlinks : AbstractObjectClass, IHyperlinks
	{
		public Hyperlinks(object obj) : base(obj)
		{
		}

		//Add (Anchor, Address, SubAddress, ScreenTip, TextToDisplay)
		public void Add(IRange anchor, string address, string subAddress)
		{
			DynamicLink.Invoke(Object,"Add",BindingFlags.InvokeMethod, ((Range)anchor).Object, address, subAddress);
		}
	}


	/// <summary>
	/// Summary description for Columns.
	/// </summary>
	internal class Columns : AbstractObjectClass, IColumns
	{
		private object columns;
		/// <summary>
		/// Reads the Columns property once and keeps it for AutoFit, Group and Count, while both
		/// indexers query Columns again with the given index on every read.
		/// </summary>
		public Columns(object obj):base(obj)
		{
			columns = DynamicLink.Invoke(Object, "Columns", BindingFlags.GetProperty);
		}

		public IColumn this[int index]
		{
			get
			{
				return new Column(DynamicLink.Invoke(Object, "Columns", BindingFlags.GetProperty, index));
			}
		}

		public IColumn this[string index]
		{
			get
			{
				return new Column(DynamicLink.Invoke(Object, "Columns", BindingFlags.GetProperty, index));
			}
		}

		public void AutoFit()
		{
			DynamicLink.Invoke(columns,"AutoFit", BindingFlags.InvokeMethod);
		}

		public void Group()
		{
			DynamicLink.Invoke(columns,"Group", BindingFlags.InvokeMethod);
		}

		public int Count
		{
			get
			{
				return (int)DynamicLink.Invoke(columns, "Count", BindingFlags.GetProperty);
			}
		}
	}
}
