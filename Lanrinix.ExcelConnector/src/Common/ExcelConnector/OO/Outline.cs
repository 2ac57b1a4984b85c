/*
 * Wraps an outline object for IOutline; setting AutomaticStyles calls OO.Application.NotImplement
 * with the member's name and leaves the held object untouched.
 */
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.OO
{
    #region Outline

    class Outline : IOutline
    {
        object _Outline;

        public Outline(object Obj)
        {
            _Outline = Obj;
        }

        #region IOutline Members

        public bool AutomaticStyles
        {
            set
            {
                OO.Application.NotImplement("AutomaticStyles");
            }
        }

        #endregion
    }

    #endregion
}
