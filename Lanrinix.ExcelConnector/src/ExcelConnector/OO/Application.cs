/*
 * Starts the spreadsheet backend through COM by creating the com.sun.star.ServiceManager object,
 * asks it for a frame Desktop and wraps that desktop in the WorkBooks collection behind every
 * workbook lookup. The service manager lives in a static field shared by all instances, and each
 * constructor replaces it. Disconnect, Dispose and the finalizer all end in the same release of
 * the desktop reference.
 */
using System;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;
using System.Reflection;
using Lanrinix.ExcelConnector.Properties;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.OO
{
	[Guid("C65C033B-1B8B-389C-853A-CD7D6CA49C79")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Application : IApplication, IDisposable
	{
		private object desktop;
        private Type objClassType;
        private WorkBooks workBooks;
        private static object serviceManager;

		#region IApplication Members

		public Application()
		{
            try
            {
                // With true, an unregistered ProgID throws here, and the catch rethrows it wrapped
                // under the CalcNotFound message with the original error as the inner exception.
                Type t = Type.GetTypeFromProgID("com.sun.star.ServiceManager", true);
                serviceManager = Activator.CreateInstance(t);

                desktop = DynamicLink.Invoke(ServiceManager, "createinstance", BindingFlags.InvokeMethod, "com.sun.star.frame.Desktop");
                workBooks = new WorkBooks(desktop, this);
  				// Sets the field, not the property, so workBooks.SetVisible is not called during
  				// construction.
  				visible = true;
            }
            catch (Exception ex)
            {
                throw new Exception(Resource.CalcNotFound, ex);
            }
		}

		public static object ServiceManager
		{
			get {
				// Creates the shared manager on first use when no constructor has run yet.
				if (serviceManager == null)
				{
					Type t = Type.GetTypeFromProgID("com.sun.star.ServiceManager", true);
					serviceManager = Activator.CreateInstance(t);
				}
				return serviceManager;
			}
		}
		
	

		public IWorkBooks WorkBooks
		{
			get { return workBooks; }
		}

		private bool visible;
		public bool Visible
		{
			get { return visible; }
			set {
				visible = value;
				workBooks.SetVisible();
			}
		}

        public static void NotImplement(string name)
        {
        }

        private void ScreenUpd(object doc, bool value)
        {

            object oController = DynamicLink.Invoke(doc, "getCurrentController", BindingFlags.InvokeMethod);
            object oFrame = DynamicLink.Invoke(oController, "getFrame", BindingFlags.InvokeMethod);
            object oWindow = DynamicLink.Invoke(oFrame, "getContainerWindow", BindingFlags.InvokeMethod);
            DynamicLink.Invoke(oWindow, "Enable", BindingFlags.PutDispProperty, value);
        }


		public bool ScreenUpdating
		{
			set { NotImplement("ScreenUpdating"); }
		}



		public IWorkBook ActiveWorkbook
		{
			// Always the first workbook, because the collection index is 1-based.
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
                return new Window(DynamicLink.Invoke((ActiveWorkbook as WorkBook).Object, "getCurrentController", BindingFlags.InvokeMethod));
			}
		}

		public void Disconnect()
		{
            Dispose();
		}

		#endregion
		#region IDisposable Members

		public void Dispose()
		{
			if (desktop != null)
			{
				Marshal.ReleaseComObject(desktop);
				// Nulling the field makes a second Dispose, such as one from the finalizer after
				// Disconnect, skip the release.
				desktop = null;
			}
			GC.GetTotalMemory(true);
			GC.Collect(0);
		}

		#endregion

		~Application()
		{
			Dispose();
		}
	}
}
