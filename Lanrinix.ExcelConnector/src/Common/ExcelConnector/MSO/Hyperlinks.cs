/*
 * Forwards hyperlink creation to Excel's Hyperlinks collection.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO {
	internal class Hyperlinks : AbstractObjectClass , IHyperlinks {
		public Hyperlinks(Object Obj) : base(Obj) { }

		#region IHyperlinks Members

		/// <summary>
		/// Anchor must be this back end's Range; other IRange types give null from the cast and a
		/// NullReferenceException.
		/// </summary>
		public void Add(IRange Anchor, String Address, String SubAddress) {
			Application.Invoke(Object, "Add", System.Reflection.BindingFlags.InvokeMethod, (Anchor as Range).Object, Address, SubAddress);
		}

        #endregion
    }
}
