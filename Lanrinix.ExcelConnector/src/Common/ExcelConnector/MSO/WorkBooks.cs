/*
 * Wraps Excel's Workbooks collection. Add, with or without a template, and the Item indexer each
 * wrap the returned workbook in a new WorkBook that shares this collection's parent application
 * wrapper.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO {
	internal class WorkBooks : AbstractObjectClass , IWorkBooks {
		private IApplication _Parent;

		public WorkBooks(Object Obj, IApplication Parent) : base(Obj) { _Parent = Parent; }
		#region IWorkBooks Members

		/// <summary>
		/// Template is passed to Excel's Add as given.
		/// </summary>
		public IWorkBook Add(string Template) {			
			Object obj = Application.Invoke(Object, "Add", System.Reflection.BindingFlags.InvokeMethod, Template);
			return new WorkBook(obj, _Parent);
		}

		public IWorkBook Add() {
			return new WorkBook(Application.Invoke(Object, "Add", System.Reflection.BindingFlags.InvokeMethod, null), _Parent);
		}

		public IWorkBook this[int Index] {
			get {
                return new WorkBook(Application.Invoke(Object, "Item", System.Reflection.BindingFlags.GetProperty, Index), _Parent);
			}
		}

        #endregion
    }
}
