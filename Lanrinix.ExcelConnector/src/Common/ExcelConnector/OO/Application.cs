/*
 * Connects to an office suite through the com.sun.star.ServiceManager COM ProgID. The constructor
 * creates the service manager, asks it for a Desktop, and hands that to a WorkBooks collection,
 * which the workbook and window members then read from. Every late-bound call goes through the
 * static Invoke, which rewraps failures with the member name. AddPropertyValues and GetEnumValue
 * build the property structs and enum values the suite's calls take.
 */
#region

using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Lanrinix.Common.ExcelConnector.Interfaces;
using Lanrinix.Common.ExcelConnector.Properties;

#endregion

namespace Lanrinix.Common.ExcelConnector.OO
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C65C033B-1B8B-389C-853A-CD7D6CA49C79")]
    public class Application : IApplication
    {
        private object _Desktop;
        private Type objClassType;
        private WorkBooks _WorkBooks;
        /// <summary>
        /// This field is static and shared by all instances, and every constructor call replaces
        /// it.
        /// </summary>
        private static object _ServiceManager;
        private bool _Visible;

        public Application()
        {
            try
            {
                // With throwOnError set to true, an unregistered ProgID throws here. The catch
                // turns that, or any later failure in this block, into an Exception carrying
                // Resource.CalcNotFound, with the cause as InnerException.
                Type type = Type.GetTypeFromProgID("com.sun.star.ServiceManager", true);
                _ServiceManager = Activator.CreateInstance(type);
                _Desktop =
                    Invoke(_ServiceManager, "createinstance", BindingFlags.InvokeMethod,
                           new object[] {"com.sun.star.frame.Desktop"});


                _WorkBooks = new WorkBooks(_Desktop, this);
                _Visible = true;
            }
            catch (Exception e)
            {
                throw new Exception(Resource.CalcNotFound, e);
            }
        }


        public static object ServiceManager
        {
            get
            {
                // The service manager is created lazily for static callers that run before any
                // constructor.
                if (_ServiceManager == null)
                {
                    _ServiceManager =
                        Activator.CreateInstance(Type.GetTypeFromProgID("com.sun.star.ServiceManager", true));
                }
                return _ServiceManager;
            }
        }


        #region IApplication Members

        public IWorkBooks WorkBooks
        {
            get { return _WorkBooks; }
        }


        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                _WorkBooks.SetVisible();
            }
        }

        #endregion

        public static object Invoke(object obj, string method, BindingFlags binding, params object[] par)
        {
            try
            {
                return obj.GetType().InvokeMember(method, binding, null, obj, par);
            }
            catch (Exception e)
            {
                // For example, a failing getFrame whose inner message is X gives ErCalc +
                // "getFrame\n (X)" and keeps the original as InnerException. InvokeMember wraps
                // errors thrown by the called member, hence the InnerException message is used
                // first.
                throw new Exception(Lanrinix.Common.ExcelConnector.Properties.Resource.ErCalc + method + "\n (" +
                                    (e.InnerException != null ? e.InnerException.Message : e.Message) + ")", e);
            }
        }

        public static object AddPropertyValues(string name, object _value)
        {
            object oPropertyValue = InitiateAPropertyValue();
            Invoke(oPropertyValue, "Name", BindingFlags.SetProperty, new object[] {name});
            Invoke(oPropertyValue, "Value", BindingFlags.SetProperty, new object[] {_value});

            return oPropertyValue;
        }


        private static object InitiateAPropertyValue()
        {
            // This reads _ServiceManager directly, so the constructor or the ServiceManager getter
            // must already have set it. If it is null, the call fails as an Invoke error for
            // Bridge_GetStruct.
            return Invoke(_ServiceManager, "Bridge_GetStruct", BindingFlags.InvokeMethod,
                          new object[] {"com.sun.star.beans.PropertyValue"});
        }

        public static object GetEnumValue(string enumName, string fieldName)
        {
            object oSM = ServiceManager;

            object oCoreReflection = Invoke(oSM, "createinstance", BindingFlags.InvokeMethod,
                                            new object[] {"com.sun.star.reflection.CoreReflection"});
            object oEnum = Invoke(oCoreReflection, "forName", BindingFlags.InvokeMethod, new object[] {enumName});
            object oField = Invoke(oEnum, "getField", BindingFlags.InvokeMethod, new object[] {fieldName});
            // get reads the enum member with Missing.Value as the instance, since no object owns
            // the member.
            return Invoke(oField, "get", BindingFlags.InvokeMethod, new object[] {Missing.Value});
        }

        public static void NotImplement(string Name)
        {
        }

        private void ScreenUpd(object Doc, bool val)
        {
            object LoController = Invoke(Doc, "getCurrentController", BindingFlags.InvokeMethod, null);
            object LoFrame = Invoke(LoController, "getFrame", BindingFlags.InvokeMethod, null);
            object LoWindow = Invoke(LoFrame, "getContainerWindow", BindingFlags.InvokeMethod, null);
            Invoke(LoWindow, "Enable", BindingFlags.SetProperty, val);
        }

        #region IApplication Members


        public bool ScreenUpdating
        {
            set { NotImplement("ScreenUpdating"); }
        }

        public IWorkBook ActiveWorkbook
        {
            // This is always index 1 of the collection, whichever document has focus.
            get { return WorkBooks[1]; }
        }

        public bool DisplayAlerts
        {
            set { NotImplement("DisplayAlerts"); }
        }

        public IWindow ActiveWindow
        {
            get
            {
                // Each read builds a new Window wrapper around the first workbook's current
                // controller.
                return new Window(Invoke(((ActiveWorkbook as WorkBook).Object), "getCurrentController",
                                         BindingFlags.InvokeMethod, null));
            }
        }

        public void Close()
        {
            // Once released, _Desktop and the workbooks built on it are unusable, so Close must be
            // the last call; the static _ServiceManager stays alive.
            Marshal.ReleaseComObject(_Desktop);
            GC.GetTotalMemory(true);
            GC.Collect(0);
        }

        #endregion
    }
}
