/*
 * Stores the suite object it wraps. Add only passes its own name to Application.NotImplement,
 * whose body is empty, so adding a break here changes nothing.
 */
#region

using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.OO
{
    internal class HPagebreaks : IHPagebreaks
    {
        private object _HPagebreaks;

        public HPagebreaks(object Obj)
        {
            _HPagebreaks = Obj;
        }

        #region IHPagebreaks Members

        public void Add(IRange Cell)
        {
            Application.NotImplement("Add");
        }

        #endregion
    }
}
