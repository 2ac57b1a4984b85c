/*
 * Wraps Excel's Worksheets collection for one workbook. Every sheet it returns, whether added or
 * looked up, is wrapped with the same WorkBook passed in here, which those sheets need for Next
 * and SaveToWord. Lookups go through Excel's Item, either by 1-based position or by sheet name.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class WorkSheets : AbstractObjectClass, IWorkSheets {
        private WorkBook workBook;
        public WorkSheets(object obj, WorkBook workBook) : base(obj) {
            this.workBook = workBook;
        }

        public IWorkSheet Add() {
            object workSheet = DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod);
            return new WorkSheet(workSheet, workBook);
        }
        public IWorkSheet Add(object after, IWorkSheet workSheet) {
            // after and the sheet's COM object go to Excel Add positionally as its first two
            // arguments; workSheet must be an MSO WorkSheet, or the cast gives null and .Object
            // throws.
            object worksh = DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod, new object[] { after, (workSheet as WorkSheet).Object });
            return new WorkSheet(worksh, workBook);
        }

        public IWorkSheet this[int index] {
            get {
                object workSheet = DynamicLink.Invoke(Object, "Item", BindingFlags.GetProperty, new object[] { index });
                return new WorkSheet(workSheet, workBook);
            }
        }

        public IWorkSheet Add(IWorkSheet workSheet) {
            // Here the given sheet's COM object is the only argument, so it fills Add's first
            // position.
            object worksh = DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod, new object[] { (workSheet as WorkSheet).Object });
            return new WorkSheet(worksh, workBook);
        }

        public IWorkSheet this[string name] {
            get {
                object workSheet = DynamicLink.Invoke(Object, "Item", BindingFlags.GetProperty, new object[] { name });
                return new WorkSheet(workSheet, workBook);
            }
        }

        public int Count {
            get { return (int)DynamicLink.Invoke(Object, "Count", BindingFlags.GetProperty); }
        }
    }
}
