/*
 * Keeps a local list of the OpenOffice Writer documents opened through this wrapper, and serves
 * positional lookup and Count from that list. Both Add overloads build a loadComponentFromURL
 * argument array and pass it to AddFunc. AddFunc loads the component, wraps it, records it in the
 * list and shows or hides its window to match the application's Visible flag. SetVisible() later
 * reapplies that flag to every recorded document.
 */
using System;
using System.Collections;
using System.Reflection;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.OO
{
	/// <summary>
	/// Summary description for Documents.
	/// </summary>
	internal class Documents : MSO.AbstractObjectClass, Interfaces.IDocuments
	{
        private Lanrinix.WordConnector.Interfaces.IApplication parent;
        private object missing = System.Reflection.Missing.Value;
        /// <summary>
        /// Holds Document wrappers in the order they were added; the indexer and Count read only
        /// this list.
        /// </summary>
        IList docsList = new ArrayList();
        
		public Documents(object documents, Lanrinix.WordConnector.Interfaces.IApplication parent) : base(documents) 
        {
            this.parent = parent;
        }

        public void SetVisible()
        {
            if (docsList.Count > 0)
            {
                for (int i = 0; i < docsList.Count; i++)
                {
                    SetVisible((docsList[i] as Document).Object);
                }
            }            
        } 
        
        private void SetVisible(object Doc)
        {
            // The window is reached through controller, then frame, then container window, because
            // the visibility switch lives on the frame's container window.
            object ctrlr = DynamicLink.Invoke(Doc, "getCurrentController", System.Reflection.BindingFlags.InvokeMethod, null);
            object frame = DynamicLink.Invoke(ctrlr, "getFrame", System.Reflection.BindingFlags.InvokeMethod, null);
            object win = DynamicLink.Invoke(frame, "getContainerWindow", System.Reflection.BindingFlags.InvokeMethod, null);
            DynamicLink.Invoke(win, "setVisible", System.Reflection.BindingFlags.InvokeMethod, parent.Visible);    
        }
        
		public Interfaces.IDocument Add(string template)
		{
            // Arguments follow loadComponentFromURL: file URL, target frame _blank for a new
            // frame, search flags 0, and a PropertyValue array with AsTemplate set to true, so the
            // file opens as a new untitled document based on it.
            object[] paramList = { PathConverter(template), "_blank", 0, new object[] { DynamicLink.AddPropertyValues("AsTemplate", true) } };
            return AddFunc(this.Object, paramList);
        }
        
        private Document AddFunc(object Docs, object[] arg)
		{   
            object document = DynamicLink.InvokeMethod(innerObject, "loadComponentFromUrl", arg);
            Document oDoc = new Document(document, parent);
            docsList.Add(oDoc);            
            SetVisible(document);
            return oDoc;
        }	
        
		public Interfaces.IDocument Add()
        {
            // The private:factory/swriter URL creates an empty Writer document instead of loading
            // a file.
            object[] paramList = {"private:factory/swriter", "_blank", 0, new object[0]};
            return AddFunc(innerObject, paramList);
        }
		

        public Interfaces.IDocument this[int index]
		{
			get 
			{
                  // The index is 1-based: index 1 returns the first document added through this
                  // wrapper.
                  return (Interfaces.IDocument)docsList[index - 1];
            }
        }

		public Interfaces.IDocument this[string name]
		{
			get 
			{			            					
			    return null;
			}
        }		
        
        public int Count
        {
            get
            {
                return this.docsList.Count;
            }
        }
        #region IEnumerable Members
        public System.Collections.IEnumerator GetEnumerator()
        {
            return docsList.GetEnumerator();
        }
		#endregion

		private static string PathConverter(string file)
        {
            file = file.Replace(@"\", "/");
            return "file:///" + file;
        }
    }
}
