/*
 * Adds a page break at the given cell to the wrapped Excel collection by late binding; a cell that
 * is not this MSO Range makes r null, and r.Object throws.
 */
using System;

using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO
{
    internal class HPagebreaks : AbstractObjectClass, IHPagebreaks
    {
        public HPagebreaks(object obj)
            :
            base(obj)
        {
        }

        public void Add(IRange cell)
        {
            Range r = cell as Range;
            DynamicLink.Invoke(Object, "Add",
                       System.Reflection.BindingFlags.InvokeMethod,
                       new object[] { r.Object }
                       );
        }
    }
}
