/*
 * Wraps one Excel column and forwards each member by name through Application.Invoke to the
 * wrapped object.
 */
using Lanrinix.Common.ExcelConnector.Interfaces;
using System;

namespace Lanrinix.Common.ExcelConnector.MSO {
	internal class Column : AbstractObjectClass, IColumn {
		public Column(Object Obj) : base(Obj) { }

		#region IColumn Members

		public void AutoFit() {
			Application.Invoke(Object, "AutoFit", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		public void Insert() {
			Application.Invoke(Object, "Insert", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		/// <summary>
		/// The width comes back boxed and is unboxed straight to double, so Excel must return a
		/// double here or the cast throws.
		/// </summary>
		public double ColumnWidth { get { return (double)Application.Invoke(Object, "ColumnWidth", System.Reflection.BindingFlags.GetProperty, null); } set { Application.Invoke(Object, "ColumnWidth", System.Reflection.BindingFlags.SetProperty, value); } }

		/// <summary>
		/// The destination must be this back end's Column: any other IColumn gives null from the
		/// cast and a NullReferenceException.
		/// </summary>
		public void Copy(IColumn Column) {
			Application.Invoke(Object, "Copy", System.Reflection.BindingFlags.InvokeMethod, (Column as Lanrinix.Common.ExcelConnector.MSO.Column).Object);
		}

        #endregion
    }
}
