/*
 * Sets a cell's background colour by writing the Colors.Item value for a palette index to
 * cellBackColor by late binding. With a null Object, and always for Pattern, it calls
 * Application.NotImplement with the property name instead.
 */
using System;
using System.Reflection;

using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.OO
{
    internal class Interior : AbstractObjectClass, IInterior
    {
        public Interior(object obj)
            :
            base(obj)
        {
        }

        public int ColorIndex
        {
            set
            {
                if (Object != null)
                    DynamicLink.Invoke(Object, "cellBackColor",
                                      BindingFlags.SetProperty,
                                      new object[] { Colors.Item(value) }
                                      );
                else
                    Application.NotImplement("ColorIndex");
            }
        }

        public int Pattern
        {
            set
            {
                Application.NotImplement("Pattern");
            }
        }
    }
}
