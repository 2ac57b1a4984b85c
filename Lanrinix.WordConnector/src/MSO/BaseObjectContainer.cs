/*
 * Base for Word collection wrappers. It holds the raw collection, reads Count as a late-bound
 * property, and fetches items through Item by number or by name. Each lookup first tries
 * InvokeMethod, and on any exception it retries with Invoke and explicit InvokeMethod flags. An
 * exception from the retry reaches the caller.
 */
namespace Lanrinix.WordConnector.MSO
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal abstract class BaseObjectContainer
    {
        protected object list;

        public BaseObjectContainer(object objects)
        {
            list = objects;
        }

        public int Count
        {
            get { return (int)Utils.DynamicLink.Invoke(list, "Count", System.Reflection.BindingFlags.GetProperty, null); }
        }

        protected object GetByIndex(int index)
        {
            object item;
            try
            {
                // The index is not shifted: Word collections count from 1, so index 1 is the first
                // item.
                item = Utils.DynamicLink.InvokeMethod(list, "Item", new object[] { index });
            }
            catch
            {
                item = Utils.DynamicLink.Invoke(list, "Item", System.Reflection.BindingFlags.InvokeMethod, new object[] { index });
            }

            return item;
        }

        protected object GetByName(string name)
        {
            object item;
            try
            {
                item = Utils.DynamicLink.InvokeMethod(list, "Item", new object[] { name });
            }
            catch
            {
                item = Utils.DynamicLink.Invoke(list, "Item", System.Reflection.BindingFlags.InvokeMethod, new object[] { name });
            }

            return item;
        }
    }
}
