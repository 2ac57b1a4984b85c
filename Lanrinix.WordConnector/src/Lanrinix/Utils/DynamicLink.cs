/*
 * Central late-binding helper: most calls into Word or OpenOffice in the library go through
 * InvokeMember here. Failures are rethrown as a plain Exception whose message joins ErrorInvoke,
 * the member name and the innermost available message, with the original kept as InnerException.
 * On top of that sit OpenOffice helpers that share one lazily created UNO ServiceManager. They
 * build PropertyValue structs, resolve UNO enum values by name and run dispatch commands against a
 * document's frame.
 */
using System;
using System.Reflection;
using System.Globalization;

namespace Lanrinix.Utils
{
    public static class DynamicLink
    {
        public static object Invoke(object obj, string method, BindingFlags binding, params object[] par)
        {
            try 
            {
                return obj.GetType().InvokeMember(method, binding, null, obj, par);
            }
            catch(Exception ex)          
            {
                // InvokeMember wraps errors raised by the target in TargetInvocationException, so
                // the inner message is preferred; a failed Add call reads as ErrorInvoke, then
                // "Add. ", then the COM error text.
                throw new Exception(ErrorInvoke + method + ". " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
            }
        }

        public static object Invoke(object obj, string method, BindingFlags binding, object[] par, CultureInfo culture)
        {
            try
            {
                return obj.GetType().InvokeMember(method, binding, null, obj, par, culture);
            }
            catch (Exception ex)
            {
                throw new Exception(ErrorInvoke + method + ". " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
            }
        }
        
        public static object InvokeGetProperty(object obj, String propertyName)
        {
            // Null arguments read the property with no index.
            return Invoke(obj, propertyName, BindingFlags.GetProperty, null);
        }

        public static void InvokeSetProperty(object obj, String propertyName, object value)
        {
            Invoke(obj, propertyName, BindingFlags.SetProperty, new object[] {value});
        }

        public static object InvokeMethod(object obj, String methodName, params object[] prms)
        {
            return Invoke(obj, methodName, BindingFlags.InvokeMethod, prms);
        }
         
        /// <summary>
        /// Created on first use and then reused by every OpenOffice helper for the rest of the
        /// process.
        /// </summary>
        static object serviceManager;

        public static void DispatchHelper(object obj, string command)
        {
            DispatchHelper(obj, command, new object[] { });
        }

        public static void DispatchHelper(object obj, string command, params object[] par)
        {
            // A new DispatchHelper service is created on each call.
            object dispatcher = DynamicLink.InvokeMethod(DynamicLink.ServiceManager, "createinstance", "com.sun.star.frame.DispatchHelper");
            // executeDispatch takes the frame, the command URL, an empty target frame name, search
            // flags 0 and the PropertyValue arguments, in that order.
            object[] prop = { DynamicLink.Frame(obj), command, "", 0, par };
            DynamicLink.InvokeMethod(dispatcher, "executeDispatch", prop);
        }

        public static object Frame(object document)
        {
            // Dispatch commands act on the frame of the document's current controller, so the
            // document must have a view.
            var currentController = DynamicLink.InvokeMethod(document, "getCurrentController", new object[0]);
            return DynamicLink.InvokeMethod(currentController, "getFrame", new object[0]);
        }

        public static object ServiceManager
        {
            get
            {
                if (serviceManager == null)
                {
                    // Passing true makes GetTypeFromProgID throw if the OpenOffice ServiceManager
                    // is not registered, instead of returning null.
                    Type type = Type.GetTypeFromProgID("com.sun.star.ServiceManager", true);
                    serviceManager = Activator.CreateInstance(type);
                }
                return serviceManager;
            }
        }

        public static object AddPropertyValues(string name, object _value)
        {
            object objValue = InitiateAPropertyValue();
            DynamicLink.InvokeSetProperty(objValue, "Name", name);
            DynamicLink.InvokeSetProperty(objValue, "Value", _value);
            return objValue;
        }

        private static object InitiateAPropertyValue()
        {
           // Bridge_GetStruct creates an empty UNO struct through the automation bridge;
           // AddPropertyValues then sets its Name and Value.
           return DynamicLink.InvokeMethod(DynamicLink.ServiceManager, "Bridge_GetStruct", "com.sun.star.beans.PropertyValue");
        }

        public static object GetEnumValue(string enumName, string fieldName)
        {
            // Resolves an enum constant by reflection: CoreReflection finds the type by its full
            // name, getField finds the constant, and get reads its value with Missing passed as
            // the object argument.
            object coreReflection = Invoke(ServiceManager, "createinstance", BindingFlags.InvokeMethod, "com.sun.star.reflection.CoreReflection");            
            object objType = Invoke(coreReflection, "forName", BindingFlags.InvokeMethod, enumName);
            object objField = Invoke(objType, "getField", BindingFlags.InvokeMethod, fieldName);
            return Invoke(objField, "get", BindingFlags.InvokeMethod, System.Reflection.Missing.Value);
        }
        public static string PathConverter(string file)
        {
            file = file.Replace(@"\", "/");
            return "file:///" + file;
        }
        public static string ErrorInvoke
        {
            get { return "Ошибка при вызове метода "; }
        }
    }
}
