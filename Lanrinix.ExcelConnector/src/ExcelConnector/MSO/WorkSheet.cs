/*
 * Wraps one Excel worksheet and keeps the WorkBook it belongs to, which Next and SaveToWord need.
 * Rows, columns, ranges, page setup and similar sub-objects are wrapped anew on every read, so
 * nothing is cached. SaveToWord works in three steps: it reads the used range address, publishes
 * that range from the workbook to a temporary HTML file, and inserts that file into the given
 * document object.
 */
using System;
using System.IO;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class WorkSheet : AbstractObjectClass, IWorkSheet {
        /// <summary>
        /// Excel's XlSourceType value for publishing a range, passed as the first argument to
        /// PublishObjects.Add.
        /// </summary>
        private const int xlSourceRange = 4;
        private WorkBook workBook;
        private WorkSheet(object Obj) : base(Obj) { }

        public WorkSheet(object Obj, WorkBook workBook) : this(Obj) {
            this.workBook = workBook;
        }

        public IColumns Columns {
            get { return new Columns(Object); }
        }
        public IRows Rows {
            get { return new Rows(Object); }
        }
        /// <summary>
        /// Cells and Range both wrap the sheet itself with this as owner, so they give the same
        /// kind of object.
        /// </summary>
        public IRange Cells {
            get { return new Range(Object, this); }
        }
        public IRange Range {
            get { return new Range(Object, this); }
        }
        public void Copy(object before, IWorkSheet workSheet) {
            // workSheet must be an MSO WorkSheet, because the as cast gives null for other types
            // and .Object then throws. before goes positionally as the first argument to Excel
            // Copy.
            DynamicLink.Invoke(Object, "Copy", BindingFlags.InvokeMethod, new object[] { before, (workSheet as WorkSheet).Object });
        }
        public IWorkSheet Next {
            // On the last sheet Excel returns nothing, and so does this.
            get { object next = DynamicLink.Invoke(Object, "Next", BindingFlags.GetProperty); return next == null ? null : new WorkSheet(next, workBook); }
        }
        public string Name {
            get { return (string)DynamicLink.Invoke(Object, "Name", BindingFlags.GetProperty); }
            set { DynamicLink.Invoke(Object, "Name", BindingFlags.SetProperty, new object[] { value }); }
        }
        public IPageSetup PageSetup {
            get { return new PageSetup(DynamicLink.Invoke(Object, "PageSetup", BindingFlags.GetProperty)); }
        }
        public IHPagebreaks HPagebreaks {
            get { return new HPagebreaks(DynamicLink.Invoke(Object, "HPagebreaks", BindingFlags.GetProperty)); }
        }
        public void Delete() {
            DynamicLink.Invoke(Object, "Delete", BindingFlags.InvokeMethod);
        }
        public IOutline Outline {
            get { return new Outline(DynamicLink.Invoke(Object, "Outline", BindingFlags.GetProperty)); }
        }
        public Int32 Index {
            get { return (Int32)DynamicLink.Invoke(Object, "Index", BindingFlags.GetProperty); }
        }
        public IHyperlinks Hyperlinks {
            get { return new Hyperlinks(DynamicLink.Invoke(Object, "Hyperlinks", BindingFlags.GetProperty)); }
        }
        public void Protect() {
            DynamicLink.Invoke(Object, "Protect", BindingFlags.InvokeMethod);
        }
        public void Protect(string password) {
            DynamicLink.Invoke(Object, "Protect", BindingFlags.InvokeMethod, new object[] { password });
        }
        public void Select() {
            DynamicLink.Invoke(Object, "Select", BindingFlags.InvokeMethod);
        }
        public void Activate() {
            DynamicLink.Invoke(Object, "Activate", BindingFlags.InvokeMethod);
        }
        /// <summary>
        /// Returns the used range's Address as text, for example "$A$1:$C$10" for data in A1 to
        /// C10; an untouched sheet still has a one-cell used range, "$A$1".
        /// </summary>
        private string GetUsedRange() {
            object usedRange = DynamicLink.Invoke(Object, "UsedRange", BindingFlags.GetProperty);
            return DynamicLink.Invoke(usedRange, "Address", BindingFlags.GetProperty).ToString();
        }
        public bool SaveToWord(object Doc) {
            string printRange = GetUsedRange();
            // "$A$1" counts as nothing to export, so the method returns false without touching
            // Doc; a sheet whose only data is in A1 is skipped the same way.
            if (printRange != "$A$1") {
                // GetTempFileName creates an empty file; ".htm" is appended for the publish
                // target, so both files are deleted afterwards, also when a step fails.
                string fileNameTemp = Path.GetTempFileName();
                string file = fileNameTemp + ".htm";
                try {
                    object publishObjects = DynamicLink.Invoke(workBook.Object, "PublishObjects", BindingFlags.GetProperty);
                    // The arguments go positionally to PublishObjects.Add: source type, target
                    // file, this sheet's name, the range address and a final 0.
                    object publishObject = DynamicLink.Invoke(publishObjects, "Add", BindingFlags.InvokeMethod, new object[] { xlSourceRange, file, Name, printRange, 0 });
                    DynamicLink.Invoke(publishObject, "Publish", BindingFlags.InvokeMethod, new object[] { true });
                    // Doc is late-bound as well, so any object with an InsertFile method that
                    // takes a path works; the file must still exist at this point, before the
                    // finally removes it.
                    DynamicLink.Invoke(Doc, "InsertFile", BindingFlags.InvokeMethod, new object[] { file });
                } finally {
                    File.Delete(file);
                    File.Delete(fileNameTemp);
                }
                return true;
            } else
                return false;
        }
    }
}
