/*
 * Placeholder: every member calls Application.NotImplement with its name and does nothing else.
 * The LeftMargin getter then returns -1, so callers get -1 instead of a margin.
 */
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO {
    internal class PageSetup : AbstractObjectClass, IPageSetup {
        public PageSetup(object obj) : base(obj) { }
        public double LeftMargin {
            get { Application.NotImplement("LeftMargin"); return -1; }
            set { Application.NotImplement("LeftMargin"); }
        }
        public string PrintTitleRows {
            set { Application.NotImplement("PrintTitleRows"); }
        }
        public int Orientation {
            set { Application.NotImplement("Orientation"); }
        }
    }
}
