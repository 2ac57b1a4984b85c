/*
 * Wraps a view controller whose FreezePanes converts the 1-based row and column to zero-based and
 * passes the column first: FreezePanes(3, 2) calls freezeAtPosition(1, 2).
 */
using System;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
    class Window : AbstractObjectClass, IWindow
    {
        public Window(object obj)
            : base(obj)
        {
        }

        #region IWindow Members

        public void FreezePanes(int row, int column)
        {
            DynamicLink.Invoke(Object, "freezeAtPosition", BindingFlags.InvokeMethod, column - 1, row - 1);
        }

        #endregion
    }
}
