/*
 * Holds the suite page object without reading it. Each member passes its own name to the empty
 * Application.NotImplement, so the setters change nothing and LeftMargin reads as -1.
 */
#region

using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.OO
{
    internal class PageSetup : IPageSetup
    {
        private object _PageSetup;

        public PageSetup(object Obj)
        {
            _PageSetup = Obj;
        }

        #region IPageSetup Members

        public double LeftMargin
        {
            get
            {
                Application.NotImplement("LeftMargin");
                // -1 is the only value this getter returns.
                return -1;
            }
            set { Application.NotImplement("LeftMargin"); }
        }

        public string PrintTitleRows
        {
            set { Application.NotImplement("PrintTitleRows"); }
        }

        public int Orientation
        {
            set { Application.NotImplement("Orientation"); }
        }

        #endregion
    }
}
