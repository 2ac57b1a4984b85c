/*
 * Base for Writer collection wrappers over UNO containers, using getCount, getByIndex and
 * getByName. Every access tries one late-bound call form first and, on any exception, retries with
 * another. A failure in the retry reaches the caller.
 */
namespace Lanrinix.WordConnector.OO
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal abstract class BaseObjectContainer
    {
        protected object list;

        public int Count
        {
            get
            {
                try
                {
                    // getCount is first tried as a property read, then as a method call, and the
                    // result is unboxed to int.
                    return (int)Utils.DynamicLink.Invoke(list, "getCount", System.Reflection.BindingFlags.GetProperty, null);
                }
                catch
                {
                    return (int)Utils.DynamicLink.InvokeMethod(list, "getCount", null);
                }
            }
        }

        public BaseObjectContainer(object objects)
        {
            list = objects;
        }

        protected object GetByIndex(int index)
        {
            object item;
            try
            {
                // UNO index access counts from 0, so callers that use 1-based numbers must shift
                // the index themselves, as Columns does.
                item = Utils.DynamicLink.InvokeMethod(list, "getByIndex", new object[] { index });
            }
            catch
            {
                item = Utils.DynamicLink.Invoke(list, "getByIndex", System.Reflection.BindingFlags.InvokeMethod, new object[] { index });
            }

            return item;
        }

        protected object GetByName(string name)
        {
            object item;
            try
            {
                item = Utils.DynamicLink.InvokeMethod(list, "getByName", new object[] { name });
            }
            catch
            {
                item = Utils.DynamicLink.Invoke(list, "getByName", System.Reflection.BindingFlags.InvokeMethod, new object[] { name });
            }

            return item;
        }
    }

    internal class Columns : BaseObjectContainer, Interfaces.IColumns
    {
        /// <summary>
        /// This raw object is handed unchanged to every Column the indexer builds.
        /// </summary>
        private object parent;

        public Columns(object Columns, object parent) : base(Columns) 
        {
            this.parent = parent;
        }

        public Interfaces.IColumn this[int index]
        {
            // Callers count from 1 and UNO counts from 0, so [1] fetches item 0. The same 0-based
            // position goes to the Column along with the parent.
            get { return new Column(GetByIndex(index - 1), index - 1, parent); }
        }
    }
}
