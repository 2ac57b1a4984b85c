/*
 * Wraps an Excel character span; each read of Font fetches the span's Font by name and returns it
 * in a new Font wrapper.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO {
	internal class Characters : AbstractObjectClass, ICharacters {
		public Characters(Object Obj) : base(Obj) { }
		#region ICharacters Members

		public IFont Font {
			get { return new Font(Application.Invoke(Object, "Font", System.Reflection.BindingFlags.GetProperty, null)); }
		}

		#endregion
    }
}
