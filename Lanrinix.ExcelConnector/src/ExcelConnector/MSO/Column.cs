/*
 * Wraps one Excel column and forwards each member by name through DynamicLink, choosing
 * InvokeMethod, GetProperty or SetProperty to match the call.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class Column : AbstractObjectClass, IColumn {
        public Column(object obj) : base(obj) { }

        public void AutoFit() {
            DynamicLink.Invoke(Object, "AutoFit", BindingFlags.InvokeMethod);
        }

        public void Insert() {
            DynamicLink.Invoke(Object, "Insert", BindingFlags.InvokeMethod);
        }

        public double ColumnWidth {
            get { return (double)DynamicLink.Invoke(Object, "ColumnWidth", BindingFlags.GetProperty); }
            set { DynamicLink.Invoke(Object, "ColumnWidth", BindingFlags.SetProperty, new object[] { value }); }
        }

        public void Copy(IColumn column) {
            // Copy needs another MSO Column: for any other IColumn the as cast gives null, and
            // reading Object from it throws NullReferenceException.
            DynamicLink.Invoke(Object, "Copy", BindingFlags.InvokeMethod, new object[] { (column as Column).Object });
        }
    }
}
