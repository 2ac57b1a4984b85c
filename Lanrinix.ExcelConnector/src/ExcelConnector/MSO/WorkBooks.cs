/*
 * Wraps Excel's Workbooks collection and hands the owning application to every WorkBook it
 * creates, so each workbook can report its parent. Items come back as new wrappers on each call,
 * and Item uses Excel's own indexing, which starts at 1.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class WorkBooks : AbstractObjectClass, IWorkBooks {
        private IApplication parent;

        /// <summary>
        /// parent is only stored and passed on; nothing here calls it.
        /// </summary>
        public WorkBooks(object obj, IApplication parent) : base(obj) { this.parent = parent; }

        public IWorkBook Add(string template) {
            // Template is passed straight to Excel Add.
            object workBook = DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod, new object[] { template });
            return new WorkBook(workBook, parent);
        }
        public IWorkBook Add() {
            return new WorkBook(DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod), parent);
        }

        public IWorkBook this[int index] {
            get { return new WorkBook(DynamicLink.Invoke(Object, "Item", BindingFlags.GetProperty, new object[] { index }), parent); }
        }

        public int Count {
            get { return (int)DynamicLink.Invoke(Object, "Count", BindingFlags.GetProperty); }
        }
    }
}
