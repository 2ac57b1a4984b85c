/*
 * Wraps a Word range and forwards each member as a late-bound call on the held object. Child
 * objects such as the font, cells, rows and list format come back in new wrapper instances on
 * every access. The indexer works differently: it asks the parent object for a new range and
 * points this same instance at it. The old range is then gone, and every holder of this instance
 * sees the change.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Range :
        AbstractObjectClass, Interfaces.IRange
    {
        /// <summary>
        /// Source of sub-ranges for the indexer. The one-argument constructor leaves it null, and
        /// so do the ranges returned by GoToNext and Previous, so their indexer passes null on as
        /// the parent.
        /// </summary>
        private object parent;

        #region Constructors
        public Range(object range, object parent)
            : base(range)
        {
            this.parent = parent;
        }

        public Range(object range)
            : base(range)
        {
            parent = null;
        }
        #endregion

        #region Implementation of Lanrinix.WordConnector.Interfaces.IRange
        public string Text
        {
            // Text is read and written by reflection on the runtime COM type instead of through
            // DynamicLink, and the read result is unboxed straight to string.
            get { return (string)this.Object.GetType().InvokeMember("Text", System.Reflection.BindingFlags.GetProperty, null, innerObject, null); }
            set { this.Object.GetType().InvokeMember("Text", System.Reflection.BindingFlags.SetProperty, null, innerObject, new object[] { value }); }
        }

        #region Implementation of Lanrinix.WordConnector.Interfaces.IApplication

        #region Implementation of Lanrinix.WordConnector.Interfaces.IApplication.IRange this[...]
        private Interfaces.IRange this[int start, int end]
        {
            get
            {
                // The two-number form reads Range as a property of the parent with start and end,
                // so (0, 10) on a document spans its first ten characters.
                Object = Utils.DynamicLink.Invoke(parent, "Range", System.Reflection.BindingFlags.GetProperty, new object[] { start, end });
                return this;
            }
        }

        private Interfaces.IRange this[int Index]
        {
            get
            {
                // The one-number form calls Range as a method with a single argument instead of
                // reading a property.
                Object = Utils.DynamicLink.Invoke(parent, "Range", System.Reflection.BindingFlags.InvokeMethod, new object[] { Index });
                return this;
            }
        }

        public Interfaces.IRange this[object arg1, object arg2]
        {
            get
            {
                // Dispatch rules: a null arg2 with an int arg1 goes to the one-number form, and
                // two ints go to the pair form. Anything else gives null, including a null arg1 or
                // a boxed long. For example, [5, null] gives the single form, and [5, "x"] gives
                // null.
                if (arg2 == null)
                {
                    if (arg1 is int)
                        return this[(int)arg1];
                    else
                        return null;
                }
                else if (arg1 is int && arg2 is int)
                    return this[(int)arg1, (int)arg2];
                else
                    return null;
            }
        }
        #endregion
        #endregion

        public Interfaces.IFont Font
        {
            get { return new Font(Utils.DynamicLink.InvokeGetProperty(Object, "Font")); }
        }

        public void Delete()
        {
            Utils.DynamicLink.InvokeMethod(Object, "Delete", null);
        }

        public Interfaces.ICharacters Characters(int start, int length)
        {
            // Start and length are passed through unchanged, and the held object decides how to
            // read them.
            return new Characters(Utils.DynamicLink.Invoke(Object, "Characters", System.Reflection.BindingFlags.InvokeMethod, new object[] { start, length }));
        }

        public Interfaces.IListFormat ListFormat
        {
            get { return new ListFormat(Utils.DynamicLink.InvokeGetProperty(Object, "ListFormat")); }
        }

        public Interfaces.IRange GoToNext(Consts.WdGoToItem what)
        {
            // The range found by GoToNext is wrapped without a parent.
            return new Range(Utils.DynamicLink.InvokeMethod(Object, "GoToNext", new object[] { what }));
        }

        public void InsertParagraphAfter()
        {
            // An empty argument array is passed here, while Delete above passes null.
            Utils.DynamicLink.InvokeMethod(Object, "InsertParagraphAfter", new object[] { });
        }

        public void InsertBreak(int Type)
        {
            // The break kind goes through unchanged as the only argument.
            Utils.DynamicLink.InvokeMethod(Object, "InsertBreak", new object[] { Type });
        }

        public Interfaces.ICells Cells
        {
            get { return new Cells(Utils.DynamicLink.InvokeGetProperty(Object, "Cells")); }
        }

        public void InsertFile(string FileName)
        {
            // The file name is the only argument, so any other options are left to the held
            // object.
            Utils.DynamicLink.InvokeMethod(Object, "InsertFile", new object[] { FileName });
        }

        public Interfaces.IRange Previous
        {
            // Previous is called as a method with no arguments, and its result is wrapped without
            // a parent.
            get { return new Range(Utils.DynamicLink.InvokeMethod(Object, "Previous", new object[] { })); }
        }

        public Interfaces.IParagraphFormat ParagraphFormat
        {
            get { return new ParagraphFormat(Utils.DynamicLink.InvokeGetProperty(Object, "ParagraphFormat")); }
        }

        public void InsertAfter(string Text)
        {
            Utils.DynamicLink.InvokeMethod(Object, "InsertAfter", new object[] { Text });
        }

        public Interfaces.IRows Rows
        {
            get { return new Rows(Utils.DynamicLink.InvokeGetProperty(Object, "Rows")); }
        }

        public Interfaces.IInlineShapes InlineShapes
        {
            get { return new InlineShapes(Utils.DynamicLink.InvokeGetProperty(Object, "InlineShapes")); }
        }

        public Interfaces.IColumns Columns
        {
            get { return new Columns(Utils.DynamicLink.InvokeGetProperty(Object, "Columns")); }
        }

        #endregion
    }
}
