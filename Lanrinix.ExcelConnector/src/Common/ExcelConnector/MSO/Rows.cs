/*
 * Wraps a host object together with its Rows collection. The constructor fetches that collection
 * once into _Rows, which Group, Count, Copy and AutoFit act on. The two indexers instead ask the
 * wrapped object for Rows with the index on every read and wrap the answer in a new Row.
 */
#region

using System.Reflection;
using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.MSO
{
    internal class Rows : AbstractObjectClass, IRows
    {
        private object _Rows;

        public Rows(object Obj) : base(Obj)
        {
            _Rows = Application.Invoke(Object, "Rows", BindingFlags.GetProperty, null);
        }


        #region IRows Members

        public IRow this[object Index]
        {
            get { return new Row(Application.Invoke(Object, "Rows", BindingFlags.GetProperty, new object[] {Index})); }
        }

        public IRow this[string Index]
        {
            get { return new Row(Application.Invoke(Object, "Rows", BindingFlags.GetProperty, new object[] {Index})); }
        }


        public void Group()
        {
            Application.Invoke(_Rows, "Group", BindingFlags.InvokeMethod, null);
        }

        public int Count
        {
            // This is an unboxing cast, so the host must return a boxed int.
            get { return (int) Application.Invoke(_Rows, "Count", BindingFlags.GetProperty, null); }
        }


        /// <summary>
        /// Excel takes the destination's rows range, not the wrapper.
        /// </summary>
        public void Copy(IRows Rows)
        {
            // An IRows of any other class makes the as-cast null, and reading _Rows then throws
            // NullReferenceException.
            Application.Invoke(_Rows, "Copy", BindingFlags.InvokeMethod, new object[] {(Rows as Lanrinix.Common.ExcelConnector.MSO.Rows)._Rows});
        }

        public void AutoFit()
        {
            Application.Invoke(_Rows, "AutoFit", BindingFlags.InvokeMethod, null);
        }

        #endregion
    }
}
