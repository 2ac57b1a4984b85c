/*
 * Entry point for Word automation. It either attaches to a running Word instance or starts a new
 * one by ProgID, then exposes application properties, the Documents collection and the active
 * document through late-bound calls. The Word COM object held in application is shared by every
 * wrapper created here. The disposed flag decides whether Dispose calls Quit; it starts true when
 * attaching, so disposing an attached wrapper releases the COM reference without closing Word.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Представляет собой объект Application для использования в Microsoft Word.
	/// </summary>
	[Guid("C7471666-ADFA-31AA-B9C9-007D312719E0")]
	[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class Application : Interfaces.IApplication
	{
		private object application;
		private Lanrinix.WordConnector.MSO.Documents documents;
	
		private bool disposed = false;

		/// <summary>
		/// Создает новый объект Application
		/// </summary>
		public Application() : this(false) {}

		public Application(bool connectToExisting)
		{
			if (connectToExisting)
			{
				string application = "Word.Application";
				// GetActiveObject throws a COMException if no Word instance is registered as
				// running.
				this.application = Marshal.GetActiveObject(application);
				this.documents = new Lanrinix.WordConnector.MSO.Documents(DynamicLink.Invoke(this.application, "Documents", System.Reflection.BindingFlags.GetProperty, null), this);
				// Marked as disposed so that Dispose does not quit a Word session this object did
				// not start.
				disposed = true;
			}
			else
			{
				string application = "Word.Application";
				Type appType = Type.GetTypeFromProgID(application);
				// Starts a new Word process, which stays hidden until Visible is set to true.
				this.application = Activator.CreateInstance(appType);
				this.documents = new Lanrinix.WordConnector.MSO.Documents(DynamicLink.Invoke(this.application, "Documents", System.Reflection.BindingFlags.GetProperty, null), this);
			}
		}

		public bool Visible { 
			get 
			{ 
				return (bool)application.GetType().InvokeMember("Visible",
					System.Reflection.BindingFlags.GetProperty,
					null, application, null);
			}
			set 
			{ 
					application.GetType().InvokeMember("Visible", 
						System.Reflection.BindingFlags.SetProperty, 
						null, application, new object[]{value});
			}
		}
		public bool ScreenUpdating
        {
            set{DynamicLink.InvokeSetProperty(application, "ScreenUpdating", value);}
        }

		public Interfaces.IDocument ActiveDocument
		{get{return new Lanrinix.WordConnector.MSO.Document(
			DynamicLink.InvokeGetProperty(application, "ActiveDocument"), this);}}

		public bool DisplayAlerts
		{
			set{DynamicLink.InvokeSetProperty(application, "DisplayAlerts", value);}
		}

		public Interfaces.IDocuments Documents 
		{
			get 
			{
				object documents = application.GetType().InvokeMember("Documents",
					System.Reflection.BindingFlags.GetProperty,
					null, application, null);
				return new Documents(documents, this);
			}
		}

		public void Quit()
		{
			DynamicLink.InvokeMethod(application, "Quit", null);
			// After Quit, Dispose skips a second Quit and only releases the COM reference.
			this.disposed = true;
		}
		
		public void Activate()
		{
			DynamicLink.InvokeMethod(application, "Activate", null);
		}

		public void Dispose()
		{
			if(!disposed)
			{
				Quit();
				disposed = true;
			}
			// Decrements the runtime callable wrapper's reference count on the Word object,
			// whether or not Quit ran.
			Marshal.ReleaseComObject(this.application);
			// A forced full collection followed by a generation-0 collection lets unreferenced
			// wrappers release their COM objects.
			GC.GetTotalMemory(true);
			GC.Collect(0);
		}
	}
}
