/*
 * Calc window wrapper. FreezePanes takes row then column, 1-based, and passes column then row,
 * 0-based: FreezePanes(2, 3) calls freezeAtPosition(2, 1).
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.OO {
	class Window : IWindow {
		private object _Window;

		public Window(Object Obj) {
			_Window = Obj;
		}
		#region IWindow Members

		public void FreezePanes(int Row, int Column) {
			Application.Invoke(_Window, "freezeAtPosition", System.Reflection.BindingFlags.InvokeMethod, Column -1 , Row - 1);
		}

        #endregion
    }
}
