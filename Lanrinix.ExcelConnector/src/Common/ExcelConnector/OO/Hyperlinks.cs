/*
 * Calc-side hyperlink collection; it keeps the given object, and Add only reports itself through
 * Application.NotImplement.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.OO {
	class Hyperlinks : IHyperlinks {
		private object _Hyperlinks;
		public Hyperlinks(Object Obj) {
			_Hyperlinks = Obj;
		}

		#region IHyperlinks Members

		public void Add(IRange Anchor, string Address, string SubAddress) {
            Application.NotImplement("Add");
        }

        #endregion
    }
}
