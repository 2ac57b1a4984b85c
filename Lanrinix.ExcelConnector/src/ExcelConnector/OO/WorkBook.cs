/*
 * Wraps a document and builds one WorkSheets from getSheets in its constructor, returning that
 * same instance from both WorkSheets and Sheets. Saved and RunMacro only call
 * Application.NotImplement, and Names gives a new Names on each read.
 */
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.OO {
    internal class WorkBook : AbstractObjectClass, IWorkBook {
        WorkSheets workSheets;
        IApplication parent;
        public WorkBook(object obj, IApplication parent) : base(obj) {
            workSheets = new WorkSheets(DynamicLink.Invoke(Object, "getSheets", System.Reflection.BindingFlags.InvokeMethod), this);
            // parent is set after WorkSheets is built, so Parent is still null while that runs.
            this.parent = parent;
        }

        public IWorkSheets WorkSheets {
            get { return workSheets; }
        }

        public IWorkSheets Sheets {
            get { return workSheets; }
        }

        public bool Saved {
            set { Application.NotImplement("Saved"); }
        }

        public IApplication Parent { get { return parent; } }

        public IWorkSheet ActiveSheet {
            get {
                // Returns WorkSheets[1] on each read, without asking the document which sheet is
                // active.
                return WorkSheets[1];
            }
        }

        public INames Names {
            get { return new Names(); }
        }

        public void RunMacro(string Script, params object[] par) {
            Application.NotImplement("RunMacro");
        }
    }
}
