/*
 * Placeholder: Add ignores its arguments and reports itself through Application.NotImplement.
 */
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO {
    internal class Hyperlinks : AbstractObjectClass, IHyperlinks {
        public Hyperlinks(object obj) : base(obj) { }

        public void Add(IRange anchor, string address, string subAddress) {
            Application.NotImplement("Add");
        }
    }
}
