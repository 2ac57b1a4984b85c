/*
 * Starts or attaches to Excel over COM: the "Excel.Application" ProgID is resolved, and the
 * constructor either takes the running instance through Marshal.GetActiveObject or creates a new
 * one. Excel members are then reached late-bound through DynamicLink on the held object. The
 * Workbooks collection is wrapped once at construction, while ActiveWorkbook and ActiveWindow
 * build a fresh wrapper on each read. Close, Disconnect and Dispose all release the COM reference,
 * and Quit only sends Quit to Excel without releasing it.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using Lanrinix.Utils;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.ExcelConnector.Properties;

namespace Lanrinix.ExcelConnector.MSO
{
	/// <summary>
	/// Summary description for Application.
	/// </summary>
	[Guid("1041E4DA-A4B6-3955-8E0F-4FB82CEFB15B"), ProgId("Lanrinix_ExcelConnector_MSO_Application")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Application : IApplication
	{
		private object application;
		private WorkBooks workBooks;

		public Application() : this(false)
		{		}

		public Application(bool connectToExisting)
		{
			try
			{
				string progId = "Excel.Application";
				Type type = Type.GetTypeFromProgID(progId);
				
				if (connectToExisting)
					application = Marshal.GetActiveObject(progId);
				else
					application = Activator.CreateInstance(type);

				workBooks = new WorkBooks(DynamicLink.Invoke(application, "Workbooks", BindingFlags.GetProperty), this);
			}
			catch (Exception e)
			{
				// Any failure, including GetActiveObject when no Excel instance is running,
				// surfaces as one Exception with the ExcelNotFound message and the original
				// exception inside it.
				throw new Exception(Resource.ExcelNotFound, e);
			}
		}

		public IWorkBooks WorkBooks
		{
			get
			{
				return workBooks;
			}
		}

		public bool Visible
		{
			set
			{
				DynamicLink.Invoke(application, "Visible", BindingFlags.SetProperty, value);
			}
		}

		public bool ScreenUpdating
		{
			set
			{
				DynamicLink.Invoke(application, "ScreenUpdating", BindingFlags.SetProperty, value);
			}
		}

		public IWorkBook ActiveWorkbook
		{
			get
			{
				return new WorkBook(DynamicLink.Invoke(application, "ActiveWorkbook", BindingFlags.GetProperty), this);
			}
		}

		public bool DisplayAlerts
		{
			set
			{
				DynamicLink.Invoke(application, "DisplayAlerts", BindingFlags.SetProperty, value);
			}
		}

		public IWindow ActiveWindow
		{
			get
			{
				return new Window(DynamicLink.Invoke(application, "ActiveWindow", BindingFlags.GetProperty));
			}
		}

		public void Close()
		{
			Dispose();
		}

		public void Quit()
		{
			// Quit Excel Application
			DynamicLink.InvokeMethod(application, "Quit");
		}

		public object Object
		{
			get
			{
				return application;
			}
		}

		public void Disconnect()
		{
			Dispose();
		}

		/// <summary>
		/// Releases the COM reference first, then forces a full collection through
		/// GetTotalMemory(true) and finally collects generation 0.
		/// </summary>
		public void Dispose()
		{

			Marshal.ReleaseComObject(application);
			GC.GetTotalMemory(true);
			GC.Collect(0);
		}
	}
}
