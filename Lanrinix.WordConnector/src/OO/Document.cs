/*
 * Wraps an OpenOffice Writer document component behind the same document interface as the Word
 * wrapper. Members reach the UNO model in two ways. Direct late-bound calls such as getText,
 * getTextSections and getTextTables have their results wrapped in the OO Content, Sections and
 * Tables classes. Dispatch commands go through DynamicLink.DispatchHelper against the document's
 * current frame, as for paste and file insertion. The application parent from construction is
 * returned by Parent, while Content and Paragraphs receive this document itself.
 */
using System;
using System.Reflection;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.OO
{
	/// <summary>
	/// Summary description for Document.
	/// </summary>
	internal class Document : Lanrinix.WordConnector.MSO.AbstractObjectClass, Interfaces.IDocument
	{
		private Lanrinix.WordConnector.Interfaces.IApplication parent;
		private object missing = System.Reflection.Missing.Value;
		 
		public Document(object document, Lanrinix.WordConnector.Interfaces.IApplication parent) : base(document) 
        {
            this.parent = parent;
        }

		public void ClipboardPaste()
        {
            // Runs the .uno:Paste dispatch command on the document's frame, which pastes the
            // clipboard at the current selection of that view.
            DynamicLink.DispatchHelper(innerObject, ".uno:Paste");
        }
		
		/// <summary>
		/// Позволяет получить объект Bookmark из коллекции Bookmarks по имени или положению.
		/// </summary>
		public Interfaces.IBookmarks Bookmarks
		{
			get { return null; }
		}
		/// <summary>
		/// Позволяет получить объект Sentence из коллекции Sentences.
		/// </summary>
		public Interfaces.ISentences Sentences
		{
			get { return null; }
		}

		public Interfaces.IWords Words
		{
			get { return null; }
		}
		/// <summary>
		/// Устанавливает сохранение документа.
		/// </summary>
		public bool Saved { set { ; } }
		
		/// <summary>
		/// Представляет объект Application .
		/// </summary>
		public Interfaces.IApplication Parent { get { return parent; } }

		public Interfaces.INames Names
		{
			get { return null; }
		}

		public Interfaces.IRange Range()
		{
            return null;
		}

		public Interfaces.IRange Range(int start, int end)
		{
            return null;
        }

		public Interfaces.IDocumentProperties  CustomDocumentProperties
		{
            get { return null; }
		}

		/// <summary>
		/// Представляет коллекцию информационных полей данного документа.
		/// </summary>
		public Interfaces.IFields Fields
		{
			get { return null; }
		}

		public void Save(string path)
		{
		}

		public void SaveAs(string FileName)
		{
			// SaveAs forwards to Save, so both behave the same.
			Save(FileName);
		}
		/// <summary>
		/// Закрывает документ
		/// </summary>		
		public void Close()
		{
		}

		public  Interfaces.IContent Content 
		{
            get
            {
                // getText returns the document's main text object; a new Content wrapper is built
                // on every access.
                return new Content(DynamicLink.InvokeMethod(innerObject, "getText"), this);
            }
        }

		public Interfaces.ICharacters Characters
		{
		  	get { return null; }
		}

        /// <summary>
        /// Представляет собой коллекцию разборов в текущем документе.
        /// </summary>
        public Interfaces.ISections Sections
        {
            get 
            { 
                // Wraps the getTextSections container, which the OO Sections class indexes from 1.
                return new Sections(DynamicLink.InvokeMethod(innerObject, "getTextSections"));
            }
        }

        public Interfaces.IPageSetup PageSetup
        {
            get { return null; }
        }

        public Interfaces.ITables Tables
        {
            // Wraps the getTextTables container, which the OO Tables class indexes from 1.
            get { return new Tables(DynamicLink.InvokeMethod(innerObject, "getTextTables"));}
        }

        public Interfaces.IParagraphs Paragraphs
        {
            // The OO Paragraphs wrapper gets no UNO container object, only this document.
            get { return new Paragraphs(null, this); }
        }

        public Interfaces.IWindow ActiveWindow
        {
            get { return null; }
        }

        public long ComputeStatistics(int Statistic)
        {
            return -1;
        }

        public void Close(bool SaveChanges)
        {
            
        }

        public void InsertFile(string FileName)
        {
            // Inserts another file through the .uno:InsertDoc dispatch, passing the file URL and a
            // fixed filter name as PropertyValue structs.
            DynamicLink.DispatchHelper(innerObject, ".uno:InsertDoc",
                 DynamicLink.AddPropertyValues("Name", PathConverter(FileName)),
                 DynamicLink.AddPropertyValues("FilterName", "HTML (StarCalc)"));
        }
        
        private static string PathConverter(string file)
        {
            file = file.Replace(@"\", "/");
            return "file:///" + file;
        }
    }
}
