/*
 * Calc-side cell interior. ColorIndex converts the index with Colors.Item and writes it to
 * cellBackColor. Without a wrapped object it goes to Application.NotImplement instead, as Pattern
 * always does.
 */
using Lanrinix.Common.ExcelConnector.Interfaces;
using System;

namespace Lanrinix.Common.ExcelConnector.OO {
	class Interior : IInterior {
		private Object _Interior;

		public Interior(Object Obj) {
			_Interior = Obj;
		}

		#region IInterior Members

		public int ColorIndex {
			set {
				if (_Interior != null) {
                    Application.Invoke(_Interior, "cellBackColor", System.Reflection.BindingFlags.SetProperty, Colors.Item(value));
					return;
				}
                Application.NotImplement("ColorIndex");
            }
		}

		public int Pattern {
			set {
                Application.NotImplement("Pattern");
			}
		}
        #endregion
    }
}
