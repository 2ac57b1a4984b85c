/*
 * Wraps an outline object whose only setter, AutomaticStyles, just reports through
 * Application.NotImplement.
 */
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.OO
{
    internal class Outline : AbstractObjectClass, IOutline
    {
        public Outline(object obj)
            :
            base(obj)
        {
        }

        public bool AutomaticStyles
        {
            set { Application.NotImplement("AutomaticStyles"); }
        }
    }
}
