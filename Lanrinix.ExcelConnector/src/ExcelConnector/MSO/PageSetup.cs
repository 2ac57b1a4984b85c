/*
 * Wraps an Excel PageSetup. LeftMargin can be read and written, while PrintTitleRows and
 * Orientation can only be set, and each value goes unchanged to the Excel property of that name.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class PageSetup : AbstractObjectClass, IPageSetup {
        public PageSetup(object obj) : base(obj) { }

        public double LeftMargin {
            // The getter needs a boxed double back, because the cast is an unbox.
            get { return (double)DynamicLink.Invoke(Object, "LeftMargin", BindingFlags.GetProperty); }
            set { DynamicLink.Invoke(Object, "LeftMargin", BindingFlags.SetProperty, new object[] { value }); }
        }
        public string PrintTitleRows {
            set { DynamicLink.Invoke(Object, "PrintTitleRows", BindingFlags.SetProperty, new object[] { value }); }
        }
        public int Orientation {
            set { DynamicLink.Invoke(Object, "Orientation", BindingFlags.SetProperty, new object[] { value }); }
        }
    }
}
