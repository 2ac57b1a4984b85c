/*
 * Calc-side counterpart of the character span: it only keeps the given object and exposes it
 * through Object.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.OO {
	internal class Characters : ICharacters {
		private object _Characters;
		public Characters(object Obj) {
			_Characters = Obj;
		}
		#region ICharacters Members

		public object Object { get { return _Characters; } }

		public IFont Font {
			// Reports Font through Application.NotImplement, then returns a Font wrapping null.
			get { Application.NotImplement("Font"); return new Font(null); }
		}
		#endregion
    }
}
