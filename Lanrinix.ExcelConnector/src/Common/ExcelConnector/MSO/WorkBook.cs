/*
 * Wraps an Excel workbook together with the application wrapper it belongs to. The constructor
 * fetches Worksheets once and caches the wrapper, so WorkSheets and Sheets both return that same
 * instance. ActiveSheet is fetched anew on every read.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO {
	internal class WorkBook : AbstractObjectClass, IWorkBook {
		private WorkSheets _WSs;
		private IApplication _Parent;
		public WorkBook(Object Obj, IApplication Parent)
			: base(Obj) {
				_WSs = new WorkSheets(Application.Invoke(Object, "Worksheets", System.Reflection.BindingFlags.GetProperty, null));
				_Parent = Parent;
		}

		#region IWorkBook Members

		public IWorkSheets WorkSheets {
			get { return _WSs; }
		}

		public IWorkSheets Sheets {
			get { return _WSs; }
		}


		/// <summary>
		/// Write-only; the value is passed to Excel's Saved property unchanged.
		/// </summary>
		public bool Saved { set { Application.Invoke(Object, "Saved", System.Reflection.BindingFlags.SetProperty, value); } }

		public IApplication Parent {
			get {
				return _Parent;
			}
		}

		public IWorkSheet ActiveSheet { get { return new WorkSheet(Application.Invoke(Object, "ActiveSheet", System.Reflection.BindingFlags.GetProperty, null)); } }

		#endregion
	}
}
