/*
 * Starts a Writer desktop through the UNO service manager and exposes its document list.
 * Visibility is kept in a local field and pushed to the documents through Documents.SetVisible
 * each time it is set. Dispose releases the COM desktop, when there is one, and then forces garbage
 * collection, and the finalizer runs the same Dispose.
 */
namespace Lanrinix.WordConnector.OO
{
    /// <summary>
    /// Реализация доступа к OpenOffice.org Writer
    /// через OLE и UNO
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("4A5D93FB-C096-35F0-A816-B01A86D8A595")]
    public class Application : Interfaces.IApplication, System.IDisposable
    {
        object application;

        Documents documents;                // список документов

        private bool visible;
    
        /// <summary>
        /// Конструктор. Запускает OpenOffice.
        /// </summary>
        public Application()
        {
            // The desktop service is created by name through the shared service manager, and
            // Documents receives both the desktop and this application.
            application = Utils.DynamicLink.InvokeMethod(Utils.DynamicLink.ServiceManager, "createinstance", new object[] { "com.sun.star.frame.Desktop" });
            documents = new Documents(application, this);
            // The field starts as true without calling SetVisible, so nothing is pushed to the
            // documents at construction.
            visible = true;
        }

        #region Implementation of Lanrinix.WordConnector.IApplication
        // Видимость приложения
        public bool Visible
        {
            get { return visible; }
            set
            {
                // The field is set before SetVisible, so any read of Visible during that call
                // already sees the new value.
                visible = value;
                documents.SetVisible();
            }
        }

        public bool ScreenUpdating
        {
            set { }
        }

        public Interfaces.IDocument ActiveDocument
        {
            get
            {
                // The Desktop's current component, wrapped as this connector's document.
                return new Document(Utils.DynamicLink.InvokeMethod(application, "getCurrentComponent"), this);
            }
        }

        public bool DisplayAlerts
        {
            set { }
        }

        public Interfaces.IDocuments Documents
        {
            get { return documents; }
        }

        public void Quit()
        {
            Utils.DynamicLink.InvokeMethod(application, "terminate");
        }

        public void Activate()
        {
            Utils.DynamicLink.InvokeMethod(Utils.DynamicLink.InvokeMethod(application, "getCurrentFrame"), "activate");
        }
        #endregion

        #region Implementation of IDispose
        public void Dispose()
        {
            // A start that failed leaves no desktop to release.
            if (application != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(application);
                application = null;
            }
            // Passing true makes GetTotalMemory wait for a full collection before it returns, and
            // a generation-0 collection follows.
            System.GC.GetTotalMemory(true);
            System.GC.Collect(0);
        }

        ~Application()
        {
            Dispose();
        }
        #endregion
    }
}
