/*
 * Base for the wrappers: it holds the late-bound object they forward calls to, which the
 * constructor sets and Object can replace.
 */
namespace Lanrinix.ExcelConnector {
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class AbstractObjectClass {
        protected object innerObject;
        public AbstractObjectClass(object obj) {
            innerObject = obj;
        }
        public object Object {
            get { return innerObject; }
            set { innerObject = value; }
        }
    }
}
