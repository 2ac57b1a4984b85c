/*
 * Adds a horizontal page break at a cell by passing on the host range held by the Range wrapper.
 * Any other IRange class makes the as-cast null, and reading Object then throws.
 */
#region

using System.Reflection;
using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.MSO
{
    internal class HPagebreaks : AbstractObjectClass, IHPagebreaks
    {
        public HPagebreaks(object Obj) : base(Obj)
        {
        }

        #region IHPagebreaks Members

        public void Add(IRange Cell)
        {
            Application.Invoke(Object, "Add", BindingFlags.InvokeMethod, new object[] {(Cell as Range).Object});
        }

        #endregion
    }
}
