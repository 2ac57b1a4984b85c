/*
 * Wraps an object that has a Rows property, such as the sheet that WorkSheet passes in. The Rows
 * collection is fetched once in the constructor and reused by Group, Count and AutoFit. Each
 * indexer instead asks the wrapped object for Rows(index) afresh and wraps the result in a Row.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class Rows : AbstractObjectClass, IRows {
        private object rows;
        public Rows(object obj) : base(obj) {
            rows = DynamicLink.Invoke(Object, "Rows", BindingFlags.GetProperty);
        }

        public IRow this[object index] {
            get { return new Row(DynamicLink.Invoke(Object, "Rows", BindingFlags.GetProperty, new object[] { index })); }
        }

        public IRow this[string index] {
            get { return new Row(DynamicLink.Invoke(Object, "Rows", BindingFlags.GetProperty, new object[] { index })); }
        }

        public void Group() {
            DynamicLink.Invoke(rows, "Group", BindingFlags.InvokeMethod);
        }

        public int Count {
            get { return (int)DynamicLink.Invoke(rows, "Count", BindingFlags.GetProperty); }
        }

        public void AutoFit() {
            DynamicLink.Invoke(rows, "AutoFit", BindingFlags.InvokeMethod);
        }

    }
}
