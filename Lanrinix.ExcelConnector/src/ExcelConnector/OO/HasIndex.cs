/*
 * Base that holds one integer index; Row keeps its 0-based starting row number in it.
 */
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO {
    internal class HasIndex {
        private int index;
        public int Index {
            get { return index; }
            set { index = value; }
        }
        public HasIndex() {
        }
        public HasIndex(int obj) {
            index = obj;
        }
    }
}
