/*
 * Writer version of the range wrapper, built on the Writer base class. Text is written through the
 * held object's setFormula and reads back as an empty string. Columns fetches the held object's
 * columns with getColumns and wraps them, giving the held object as their parent. The indexer
 * accepts the same argument shapes as the Word range.
 */
namespace Lanrinix.WordConnector.OO
{
    internal class Range :
        AbstractObjectClass, Interfaces.IRange
    {
        #region Constructors
        public Range(object range) : base(range) { }
        #endregion

        #region Implementation of Lanrinix.WordConnector.Interfaces.IRange
        public string Text
        {
            get { return ""; }
            // The value goes to setFormula on the held object, so only objects that have that
            // method accept it, such as the table cell that Cell.Range wraps.
            set { Utils.DynamicLink.InvokeMethod(Object, "setFormula", new object[] { value }); }
        }

        #region Implementation of Lanrinix.WordConnector.Interfaces.IApplication

        #region Implementation of Lanrinix.WordConnector.Interfaces.IApplication.IRange this[...]
        private Interfaces.IRange this[int start, int end]
        {
            get
            {
                return this;
            }
        }

        private Interfaces.IRange this[int Index]
        {
            get
            {
                return this;
            }
        }

        public Interfaces.IRange this[object arg1, object arg2]
        {
            get
            {
                // Same dispatch as the Word range: an int with a null second argument takes the
                // one-number form, and two ints take the pair form. Anything else gives null. Both
                // forms return this instance unchanged, so valid arguments give back the same
                // range.
                if (arg2 == null)
                    if (arg1 is int)
                        return this[(int)arg1];
                    else
                        return null;
                else if (arg1 is int && arg2 is int)
                    return this[(int)arg1, (int)arg2];
                else
                    return null;
            }
        }
        #endregion
        #endregion

        #endregion

        #region Implementation of Lanrinix.WordConnector.Interfaces.IRange

        // Interfaces.IFont Font { get; }
        public Interfaces.IFont Font
        {
            get { return null; }
        }

        // void Delete();
        public void Delete()
        {
        }

        public Interfaces.ICharacters Characters(int start, int length)
        {
            return null;
        }

        // IListFormat ListFormat { get; }
        public Interfaces.IListFormat ListFormat
        {
            get { return null; }
        }

        public Interfaces.IRange GoToNext(Consts.WdGoToItem what)
        {
            return null;
        }

        // void InsertParagraphAfter();
        public void InsertParagraphAfter()
        {
        }

        public void InsertBreak(int Type)
        {
        }

        // void InsertFile(string FileName);
        public void InsertFile(string FileName)
        {
        }

        // Interfaces.IRange Previous { get; }
        public Interfaces.IRange Previous
        {
            get { return null; }
        }

        // Interfaces.IParagraphFormat ParagraphFormat { get; }
        public Interfaces.IParagraphFormat ParagraphFormat
        {
            get { return null; }
        }

        // void InsertAfter(string Text);
        public void InsertAfter(string Text)
        {
        }

        // Interfaces.IRows Rows { get; }
        public Interfaces.IRows Rows
        {
            get { return null; }
        }

        // Interfaces.IInlineShapes InlineShapes { get; }
        public Interfaces.IInlineShapes InlineShapes
        {
            get { return null; }
        }

        // Interfaces.Cells Cells { get; }
        public Interfaces.ICells Cells
        {
            get { return null; }
        }

        public Interfaces.IColumns Columns
        {
            // getColumns is called as a method with no arguments. The Columns wrapper receives the
            // held object as parent and takes 1-based indexes, so Columns[1] reads UNO item 0.
            get { return new Columns(Utils.DynamicLink.InvokeMethod(Object, "getColumns", new object[] { }), Object); }
        }
        #endregion
    }
}
