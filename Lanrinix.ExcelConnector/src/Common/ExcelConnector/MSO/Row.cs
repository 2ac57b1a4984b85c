/*
 * Adapts one row object to IRow by forwarding each member by name through MSO.Application.Invoke,
 * either as a method call or as a property get or set on the held object. Font and Interior make a
 * new Font or Interior wrapper around the returned object on every read. Copy chooses an overload
 * by the runtime type of its destination.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO
{
    #region Row
    class Row : AbstractObjectClass, IRow
    {
        #region  Constructors

        public Row(Object Obj)
            : base(Obj)
        {
        }

        #endregion   Constructors

        #region IRow Members

        public void AutoFit()
        {
            MSO.Application.Invoke(Object, "AutoFit", System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public void Insert()
        {
            MSO.Application.Invoke(Object, "Insert", System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public Double RowHeight
        {
            get
            {
                // The unbox needs a boxed double from the engine; any other boxed numeric type
                // makes the cast throw.
                return ((Double)MSO.Application.Invoke(Object, "RowHeight", System.Reflection.BindingFlags.GetProperty, null));
            }
            set
            {
                MSO.Application.Invoke(Object, "RowHeight", System.Reflection.BindingFlags.SetProperty, value);
            }
        }

        private void Copy(IRow Row)
        {
            // The destination's inner object is passed as the only argument to the row's Copy
            // method.
            MSO.Application.Invoke(Object, "Copy", System.Reflection.BindingFlags.InvokeMethod, (Row as Row).Object);
        }

        private void Copy(IRange Range)
        {
            MSO.Application.Invoke(Object, "Copy", System.Reflection.BindingFlags.InvokeMethod, (Range as Range).Object);
        }

        public void Copy(Object destination)
        {
            // Only Row and Range destinations reach the engine; any other object, null included,
            // does nothing.
            if (destination is Row)
                Copy(destination as Row);
            else if (destination is Range)
                Copy(destination as Range);
        }

        public void Delete()
        {
            MSO.Application.Invoke(Object, "Delete", System.Reflection.BindingFlags.InvokeMethod, null);
        }

        public void ClearContents()
        {
            MSO.Application.Invoke(Object, "ClearContents", System.Reflection.BindingFlags.InvokeMethod, null);
        }

        /// <summary>
        /// Write-only: the string is passed to the row's NumberFormat property as given.
        /// </summary>
        public string NumberFormat
        {
            set
            {
                MSO.Application.Invoke(Object, "NumberFormat", System.Reflection.BindingFlags.SetProperty, value);
            }
        }

        public int HorizontalAlignment
        {
            set
            {
                MSO.Application.Invoke(Object, "HorizontalAlignment", System.Reflection.BindingFlags.SetProperty, value);
            }
        }

        public IFont Font
        {
            get
            {
                // Each read fetches the Font object again, so two reads give two separate
                // wrappers.
                return new Font(MSO.Application.Invoke(Object, "Font", System.Reflection.BindingFlags.GetProperty, null));
            }
        }

        public IInterior Interior
        {
            get
            {
                return new Interior(MSO.Application.Invoke(Object, "Interior", System.Reflection.BindingFlags.GetProperty, null));
            }
        }

        #endregion
    }
    #endregion
}
