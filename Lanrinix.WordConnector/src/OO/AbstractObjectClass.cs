/*
 * Same holder as the Word-side base, used by the Writer wrappers: one late-bound object that can
 * be read and replaced through Object.
 */
namespace Lanrinix.WordConnector.OO
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class AbstractObjectClass
    {
        protected object innerObject;

        public AbstractObjectClass(object obj)
        {
            innerObject = obj;
        }

        public object Object
        {
            get { return innerObject; }
            set { innerObject = value; }
        }
    }
}
