/*
 * Write-only wrapper over an Excel Interior: setting ColorIndex or Pattern passes the integer
 * straight to the Excel property of that name, with no range check here.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class Interior : AbstractObjectClass, IInterior {
        public Interior(object obj) : base(obj) { }
        public int ColorIndex {
            set { DynamicLink.Invoke(Object, "ColorIndex", BindingFlags.SetProperty, new object[] { value }); }
        }
        public int Pattern {
            set { DynamicLink.Invoke(Object, "Pattern", BindingFlags.SetProperty, new object[] { value }); }
        }
    }
}
