/*
 * Wraps the columns of an Excel worksheet or range. The constructor fetches the parent's Columns
 * collection once into _Columns, which AutoFit, Group and Count act on. Both indexers instead ask
 * the parent Object for Columns again with the index and build a fresh Column wrapper on every
 * access.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO {
	internal class Columns : AbstractObjectClass, IColumns {
		private Object _Columns;

		public Columns(Object Obj) : base(Obj) {
			_Columns = Application.Invoke(Object, "Columns", System.Reflection.BindingFlags.GetProperty, null);
		}
		#region IColumns Members

		public IColumn this[int Index] { get { return new Column(Application.Invoke(Object, "Columns", System.Reflection.BindingFlags.GetProperty, Index)); } }
		public IColumn this[String Index] { get { return new Column(Application.Invoke(Object, "Columns", System.Reflection.BindingFlags.GetProperty, Index)); } }

		public void AutoFit() {
			Application.Invoke(_Columns, "AutoFit", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		public void Group() {
			Application.Invoke(_Columns, "Group", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		/// <summary>
		/// Unboxed straight to int.
		/// </summary>
		public int Count { get { return (int)Application.Invoke(_Columns, "Count", System.Reflection.BindingFlags.GetProperty, null); } }

		#endregion
    }
}
