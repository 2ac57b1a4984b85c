using Lanrinix.Common.ExcelConnector.Interfaces;
using System;

namespace Lanrinix.Common.ExcelConnector.OO {
	/// <summary>
	/// Calc-side column wrapper: the constructor that takes the owning worksheet. The column's
	/// members are in OpenOfficeOrg.cs.
	/// </summary>
	internal partial class Column : IColumn {
		private WorkSheet _ParentWS;

		public Column(Object Obj, Object WS, WorkSheet ParentWS) {
			_Column = Obj;
			_ParentWS = ParentWS;
		}
    }
}
