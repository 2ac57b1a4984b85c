using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Globalization;
using Lanrinix.Common.ExcelConnector.Interfaces;
using Lanrinix.Common.ExcelConnector.Properties;

namespace Lanrinix.Common.ExcelConnector.MSO
{

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1041E4DA-A4B6-3955-8E0F-4FB82CEFB15B")]
    public class Application : AbstractObjectClass, IApplication, IDisposable
    {
        #region Private methods

        private Type objClassType;
        private WorkBooks _WorkBooks;
        
        public Application()
            : base(null)
        {
            try
            {
                String progId = "Excel.Application";

                try
                {
                    // Attaches to an Excel instance already registered as running. If none is
                    // registered this throws, and a new instance is started instead.
                    base.Object = Marshal.GetActiveObject(progId);
                }
                catch (Exception)
                {
                    objClassType = Type.GetTypeFromProgID(progId);
                    base.Object = Activator.CreateInstance(objClassType);
                }

                try
                {
                    this.Visible = true;
                }
                catch (Exception)
                {
                    // If setting Visible fails on the attached instance, a fresh instance replaces
                    // it, so the wrapper may point at a different Excel than the one found
                    // running.
                    objClassType = Type.GetTypeFromProgID(progId);
                    base.Object = Activator.CreateInstance(objClassType);
                }
                // Set again outside the inner try so that a failure on the replacement instance
                // reaches the outer catch.
                this.Visible = true;
                // Read once here and returned by every later WorkBooks call.
                _WorkBooks = new WorkBooks(Invoke(Object, "Workbooks", BindingFlags.GetProperty, null), this);

            }
            catch (Exception exc)
            {
                // Every startup failure, including the Workbooks lookup, surfaces as ExcelNotFound
                // with the cause kept as the inner exception.
                throw new Exception(Resource.ExcelNotFound, exc);
            }
        }

        public IWorkBooks WorkBooks
        {
            get
            {
                return _WorkBooks;
            }
        }

        /// <summary>
        /// Shows or hides Excel window
        /// </summary>
        public bool Visible
        {
            set
            {
                Invoke(this.Object, "Visible", BindingFlags.SetProperty, new Object[] { value });
            }
        }

        #region Invoke
        /// <summary>
        /// Invoke method
        /// </summary>
        public static Object Invoke(object obj, string method, BindingFlags binding, object[] par, CultureInfo culture)
        {
            try
            {
                return obj.GetType().InvokeMember(method, binding, null, obj, par, culture);
            }
            catch (Exception exc)
            {
                // InvokeMember wraps errors from the called member in an outer exception, so the
                // inner message is preferred.
                throw new Exception(Resource.ErExcel + method + "\n (" + (exc.InnerException != null ? exc.InnerException.Message : exc.Message) + ")", exc);
            }
        }
        #endregion
        #region Invoke
        /// <summary>
        /// Invoke method
        /// </summary>
        public static Object Invoke(object obj, string method, BindingFlags binding, params object[] par)
        {
            try
            {
                return obj.GetType().InvokeMember(method, binding, null, obj, par);
            }
            catch (Exception exc)
            {
                throw new Exception(Resource.ErExcel + method + "\n (" + (exc.InnerException != null ? exc.InnerException.Message : exc.Message) + ")", exc);
            }
        }
        #endregion
        #endregion

        #region IApplication
        /// <summary>
        /// DisableScreenUpdating when work with many cells. This method should be called with "true" first and with "false" as the last.
        /// (sets the Excel Application.ScreenUpdating property, which is suitable for many updates). This can really help.
        /// </summary>
        public bool ScreenUpdating
        {
            set
            {
                Invoke(this.Object, "ScreenUpdating", BindingFlags.SetProperty, new Object[] { value });
            }
        }
        /// <summary>
        /// Управление встроеным в Excel свойством Application.ActiveWorkbok
        /// </summary>
        public IWorkBook ActiveWorkbook
        {
            get
            {
                // Each read wraps whichever workbook is active at that moment.
                return new WorkBook(Invoke(this.Object, "ActiveWorkbook", BindingFlags.GetProperty, null), this);
            }
        }
        /// <summary>
        /// Display all alerts if to Excel.
        /// </summary>
        public bool DisplayAlerts
        {
            set
            {
                Invoke(this.Object, "DisplayAlerts", BindingFlags.SetProperty, new Object[] { value });
            }
        }
        /// <summary>
        /// Управление свойством Excel Application.Window
        /// </summary>
        public IWindow ActiveWindow
        {
            get
            {
                return new Window(Invoke(this.Object, "ActiveWindow", BindingFlags.GetProperty, null));
            }
        }
        public void Close()
        {
        }
        /// <summary>
        /// Quit Excel. !ATTENTION! Closed Excel can not be started later again!!!
        /// </summary>
        public void Quit()
        {
            Invoke(this.Object, "Quit", BindingFlags.InvokeMethod, null);
        }
        #endregion

        #region IDisposable

        public void Dispose()
        {
            if (this.Object != null)
            {
                // Releases this wrapper's reference only. Excel keeps running unless Quit was
                // called. Cleared so that the finalizer's Dispose does not release it again.
                Marshal.ReleaseComObject(this.Object);
                this.Object = null;
            }
            // Passing true makes GetTotalMemory force a collection before returning.
            GC.GetTotalMemory(true);
            GC.Collect(0);
        }

        ~Application()
        {
            Dispose();
        }
        #endregion
    }

}
