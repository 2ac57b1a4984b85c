/*
 * FreezePanes first selects the given cell on the window's active sheet, then sets the window's
 * FreezePanes to true, so the freeze lands at that selection. Swapping the two steps would freeze
 * at whatever cell was selected before.
 */
#region

using System.Reflection;
using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.MSO
{
    internal class Window : AbstractObjectClass, IWindow
    {
        public Window(object Obj) : base(Obj)
        {
        }

        #region IWindow Members

        public void FreezePanes(int Row, int Column)
        {
            WorkSheet workSheet = new WorkSheet(Application.Invoke(Object, "ActiveSheet", BindingFlags.GetProperty,
                                                                    null));
            workSheet.Range[Row, Column].Select();
            Application.Invoke(Object, "FreezePanes", BindingFlags.SetProperty,
                               new object[] {true});
        }

        #endregion
    }
}
