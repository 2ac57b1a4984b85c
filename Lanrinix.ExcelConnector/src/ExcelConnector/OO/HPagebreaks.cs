/*
 * Placeholder: Add reports itself through Application.NotImplement and leaves the wrapped object
 * untouched.
 */
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO {
    internal class HPagebreaks : AbstractObjectClass, IHPagebreaks {
        public HPagebreaks(object obj) : base(obj) { }
        public void Add(IRange cell) {
            Application.NotImplement("Add");
        }
    }
}
