/*
 * Wraps a Word document. Bookmarks, Sentences and Words are read once in the constructor, and the
 * same wrappers are returned after that. Every other child property builds a new wrapper from a
 * fresh late-bound read on each access. Files are inserted by three routes: two go through master
 * view and a subdocument, and the third inserts at the window selection. GoToBookMark,
 * AddInDocumentEnd and InsertFile all work through the active window's selection, so they move the
 * cursor.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Document :
        AbstractObjectClass, Interfaces.IDocument
    {
        private Interfaces.IApplication parent;
        private Bookmarks marks;
        private Sentences sentences;
        private Words words;
        /// <summary>
        /// Missing.Value stands for an omitted optional argument in the late-bound calls below.
        /// </summary>
        private object missing = System.Reflection.Missing.Value;

        #region Constructors
        public Document(object document, Interfaces.IApplication parent)
            : base(document)
        {
            // These three wrappers are created only here, so their properties always return the
            // same instances.
            marks = new Bookmarks(Utils.DynamicLink.InvokeGetProperty(document, "Bookmarks"));
            sentences = new Sentences(Utils.DynamicLink.InvokeGetProperty(document, "Sentences"));
            words = new Words(Utils.DynamicLink.InvokeGetProperty(document, "Words"));
            this.parent = parent;
        }
        #endregion

        #region Implementation of Lanrinix.WordConnector.Interfaces.IDocument
        public Interfaces.IBookmarks Bookmarks
        {
            get { return marks; }
        }

        public Interfaces.ISentences Sentences
        {
            get { return sentences; }
        }

        public Interfaces.IWords Words
        {
            get { return words; }
        }

        public bool Saved
        {
            // Saved can only be set, and the value is forwarded to the document as it is.
            set { Utils.DynamicLink.InvokeSetProperty(innerObject, "Saved", value); }
        }

        public Interfaces.IApplication Parent
        {
            get { return parent; }
        }

        public Interfaces.INames Names
        {
            get 
            {
                // The Names wrapper gets this Document wrapper as its owner.
                return new Names(Utils.DynamicLink.InvokeGetProperty(innerObject, "Names"), this);
            }
        }

        public Interfaces.IRange Range()
        {
            // Both Range arguments are omitted, so Word returns the whole document. The new range
            // gets this document's Word object as its parent, which its indexer asks for ranges.
            return new Range(Utils.DynamicLink.InvokeMethod(innerObject, "Range", new object[] { missing, missing }), innerObject);
        }

        public Interfaces.IRange Range(int start, int end)
        {
            // Start and end are character positions, so Range(0, 5) covers the first five
            // characters.
            return new Range(Utils.DynamicLink.InvokeMethod(innerObject, "Range", new object[] { start, end }), innerObject);
        }

        // Interfaces.DocumentProperties CustomDocumentProperties { get; }
        public Interfaces.IDocumentProperties CustomDocumentProperties
        {
            get 
            { 
                return new CustomDocumentProperties(
                    Utils.DynamicLink.InvokeGetProperty(innerObject, "CustomDocumentProperties")); 
            }
        }

        // Interfaces.IFields Fields { get; }
        public Interfaces.IFields Fields
        {
            get 
            { 
                return new Fields(Utils.DynamicLink.InvokeGetProperty(innerObject, "Fields"));
            }
        }

        public void Save(string path)
        {
            // Only the path is passed to SaveAs, so every other save option keeps Word's default.
            // SaveAs below simply calls Save.
            Utils.DynamicLink.InvokeMethod(innerObject, "SaveAs", new object[] { path });
        }

        public void SaveAs(string FileName)
        {
            Save(FileName);
        }

        public void Close()
        {
            // Close with no arguments leaves the choice about unsaved changes to Word, while
            // Close(bool) further down passes it.
            Utils.DynamicLink.InvokeMethod(innerObject, "Close", new object[] { });
        }

        public Interfaces.IContent Content
        {
            get { return new Content(Utils.DynamicLink.InvokeGetProperty(innerObject, "Content")); }
        }

        public Interfaces.IRange AddInDocument(string path)
        {
            // Subdocuments are handled in master view, so the view is switched before AddFromFile.
            object _ActiveWindow = Utils.DynamicLink.InvokeGetProperty(innerObject, "ActiveWindow");
            object _View = Utils.DynamicLink.InvokeGetProperty(_ActiveWindow, "View");
            Utils.DynamicLink.InvokeSetProperty(_View, "Type", Consts.WdViewType.wdMasterView);
            object _SubDocuments = Utils.DynamicLink.InvokeGetProperty(innerObject, "Subdocuments");
            object _Subdocument = Utils.DynamicLink.InvokeMethod(_SubDocuments, "AddFromFile", new object[] { path });
            Utils.DynamicLink.InvokeSetProperty(_SubDocuments, "Expanded", true);

            // The range is read before the subdocuments are deleted, while the subdocument that
            // was just added still exists.
            object _range = Utils.DynamicLink.InvokeGetProperty(_Subdocument, "Range");
            Utils.DynamicLink.InvokeMethod(_SubDocuments, "Delete", null);
            // The view is set to print view afterwards, whatever it was before the call.
            Utils.DynamicLink.InvokeSetProperty(_View, "Type", Consts.WdViewType.wdPrintView);
            // The range found here is returned without a parent.
            return new Range(_range);
        }

        public void AddInDocumentEnd(string path)
        {
            object _ActiveWindow = Utils.DynamicLink.InvokeGetProperty(innerObject, "ActiveWindow");
            object _View = Utils.DynamicLink.InvokeGetProperty(_ActiveWindow, "View");
            Utils.DynamicLink.InvokeSetProperty(_View, "Type", Consts.WdViewType.wdMasterView);
            object _SubDocuments = Utils.DynamicLink.InvokeGetProperty(innerObject, "Subdocuments");

            object _Selection = Utils.DynamicLink.InvokeGetProperty(_ActiveWindow, "Selection");

            // EndKey with the story unit moves the selection to the end of the document, so the
            // file is added there.
            Utils.DynamicLink.InvokeMethod(_Selection, "EndKey", new object[] { Consts.WdUnits.wdStory });

            Utils.DynamicLink.InvokeMethod(_SubDocuments, "AddFromFile", new object[] { path });
            Utils.DynamicLink.InvokeSetProperty(_SubDocuments, "Expanded", true);
            Utils.DynamicLink.InvokeMethod(_SubDocuments, "Delete", null);

            Utils.DynamicLink.InvokeSetProperty(_View, "Type", Consts.WdViewType.wdPrintView);
        }

        public void GoToBookMark(Interfaces.IBookmark bm)
        {
            object _ActiveWindow = Utils.DynamicLink.InvokeGetProperty(innerObject, "ActiveWindow");
            object _Selection = Utils.DynamicLink.InvokeGetProperty(_ActiveWindow, "Selection");
            // Goto takes What, Which, Count and Name in that order. Which and Count are omitted,
            // and the bookmark is found by bm.Name alone.
            Utils.DynamicLink.InvokeMethod(_Selection, "Goto", new object[] { Consts.WdGoToItem.wdGoToBookmark, System.Reflection.Missing.Value, System.Reflection.Missing.Value, bm.Name });
        }

        public Interfaces.ICharacters Characters
        {
            get { return new Characters(Utils.DynamicLink.InvokeGetProperty(innerObject, "Characters")); }
        }

        public Interfaces.ISections Sections
        {
            get { return new Sections(Utils.DynamicLink.InvokeGetProperty(innerObject, "Sections")); }
        }

        public Interfaces.IPageSetup PageSetup
        {
            get { return new PageSetup(Utils.DynamicLink.InvokeGetProperty(innerObject, "PageSetup")); }
        }

        public Interfaces.ITables Tables
        {
            get { return new Tables(Utils.DynamicLink.InvokeGetProperty(innerObject, "Tables")); }
        }

        public Interfaces.IParagraphs Paragraphs
        {
            get { return new Paragraphs(Utils.DynamicLink.InvokeGetProperty(innerObject, "Paragraphs")); }
        }

        public Interfaces.IWindow ActiveWindow
        {
            get
            {
                return new Window(Utils.DynamicLink.InvokeGetProperty(innerObject, "ActiveWindow"));
            }
        }

        public long ComputeStatistics(int Statistic)
        {
            // Convert.ToInt64 accepts whatever numeric boxed type the call returns.
            return System.Convert.ToInt64(Utils.DynamicLink.InvokeMethod(innerObject, "ComputeStatistics", new object[] { Statistic }));
        }


        public void Close(bool SaveChanges)
        {
            Utils.DynamicLink.InvokeMethod(innerObject, "Close", new object[] { SaveChanges });
        }

        public void InsertFile(string FileName)
        {
            // ActiveWindow builds a new Window each time, so the as-cast yields it, and the file
            // is inserted at that window's selection.
            object selection = Utils.DynamicLink.InvokeGetProperty((ActiveWindow as Window).Object, "Selection");
            Utils.DynamicLink.InvokeMethod(selection, "InsertFile", new object[] { FileName });
        }
        #endregion
    }
}
