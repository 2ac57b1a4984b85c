/*
 * Placeholder with no wrapped object; Add only calls Application.NotImplement.
 */
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO {
    internal class Names : INames {
        public Names() { }
        public void Add(string name, IRange range) {
            Application.NotImplement("Add");
        }
    }
}
