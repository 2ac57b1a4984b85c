/*
 * Wraps a host fill object. Both write-only properties pass the integer unchanged to the
 * same-named host property by a late-bound set.
 */
#region

using System.Reflection;
using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.MSO
{
    internal class Interior : AbstractObjectClass, IInterior
    {
        public Interior(object Obj) : base(Obj)
        {
        }

        #region IInterior Members

        public int ColorIndex
        {
            set
            {
                // There is no range check here; for example, (int)Consts.ColorIndex.None reaches
                // the host as -4142.
                Application.Invoke(Object, "ColorIndex", BindingFlags.SetProperty,
                                   new object[] {value});
            }
        }

        public int Pattern
        {
            set
            {
                Application.Invoke(Object, "Pattern", BindingFlags.SetProperty,
                                   new object[] {value});
            }
        }

        #endregion
    }
}
