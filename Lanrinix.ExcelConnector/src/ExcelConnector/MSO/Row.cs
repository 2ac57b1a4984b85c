/*
 * Wraps an Excel row COM object and forwards each member as a late-bound DynamicLink call on the
 * object held by AbstractObjectClass. Font and Interior create a new wrapper on every read.
 */
using System;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;
using System.Reflection;

namespace Lanrinix.ExcelConnector.MSO
{
	/// <summary>
	/// Summary description for Row.
	/// </summary>
	internal class Row:AbstractObjectClass, IRow
	{
		public Row(object obj) : base(obj){
		}

		public void AutoFit()
		{
			DynamicLink.Invoke(this.Object, "AutoFit", BindingFlags.InvokeMethod);
		}

		public void Insert()
		{
			DynamicLink.Invoke(this.Object, "Insert", BindingFlags.InvokeMethod);
		}
		
		public double RowHeight
		{
			get
			{
				// Read RowHight (in points)
				return (double)DynamicLink.Invoke(this.Object, "RowHeight", BindingFlags.GetProperty);
			}
			set
			{
				// Set RowHeight (in points)
				DynamicLink.Invoke(this.Object, "RowHeight", BindingFlags.SetProperty, value);
			}			
		}
		
		/// <summary>
		/// Both private overloads cast to the MSO Row or Range type and pass that wrapper's raw
		/// object to Copy as the paste destination; they are reached only through the public Copy.
		/// </summary>
		private void Copy(IRow row)
		{
			// Copy Row to another Row (Paste)
			DynamicLink.Invoke(this.Object, "Copy", BindingFlags.InvokeMethod, ((Row)row).Object);
		}

		private void Copy(IRange range)
		{
			// Copy Row to a Range (Paste)
			DynamicLink.Invoke(this.Object, "Copy", BindingFlags.InvokeMethod, ((Range)range).Object);
		}

		/// <summary>
		/// Dispatches on the destination's runtime type: an MSO Row is tried first, then an MSO
		/// Range. Any other value, null included, is ignored and nothing is copied.
		/// </summary>
		public void Copy(object destination)
		{
			if (destination is Row) Copy((IRow)(destination as Row));
			else if (destination is Range) Copy((IRange)(destination as Range));
		}

		public void Delete()
		{
			// Delete Row (rows are shifted)
			DynamicLink.Invoke(this.Object, "Delete", BindingFlags.InvokeMethod);
		}

		public void ClearContents()
		{
			DynamicLink.Invoke(this.Object, "ClearContents", BindingFlags.InvokeMethod);
		}

		public string NumberFormat
		{
			set
			{
				DynamicLink.Invoke(this.Object, "NumberFormat", BindingFlags.SetProperty, value);
			}
		}

		public int HorizontalAlignment
		{
			set
			{
				DynamicLink.Invoke(this.Object, "HorizontalAlignment", BindingFlags.SetProperty, value);
			}
		}

		public IFont Font
		{
			get
			{
				return new Font(DynamicLink.Invoke(this.Object, "Font", BindingFlags.GetProperty));
			}
		}
		public IInterior Interior
		{
			get
			{
				return new Interior(DynamicLink.Invoke(this.Object, "Interior", BindingFlags.GetProperty));
			}
		}
	}
}
