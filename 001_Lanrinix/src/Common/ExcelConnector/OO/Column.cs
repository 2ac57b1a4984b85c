using Lanrinix.Common.ExcelConnector.Interfaces;
using System;

namespace Lanrinix.Common.ExcelConnector.OO {
	/// <summary>
	/// Calc-side column wrapper; only AutoFit reaches the document, the other members either report
	/// through NotImplement or stay local.
	/// </summary>
	internal class Column : IColumn {
		private Object _Column;
		private WorkSheet _ParentWS;

		public Column(Object Obj, Object WS, WorkSheet ParentWS) {
			_Column = Obj;
			_ParentWS = ParentWS;
		}

		#region IColumn Members

		public void AutoFit() {
			// Calc has no AutoFit call, so setting OptimalWidth to true gets the same effect.
			Application.Invoke(_Column, "OptimalWidth", System.Reflection.BindingFlags.SetProperty, true);
		}

		public void Insert() {
            Application.NotImplement();
		}

		/// <summary>
		/// Kept only in this object; nothing here passes the width to the Calc column.
		/// </summary>
		public double ColumnWidth { get; set; }

		public void Copy(IColumn Column) {
			Application.NotImplement();
		}

        #endregion
    }
}
