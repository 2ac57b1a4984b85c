/*
 * Wraps a Word paragraph. Range reads the paragraph's range and returns it in a new Range wrapper
 * with no parent, built afresh on each read.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Paragraph :
        AbstractObjectClass, Interfaces.IParagraph
    {
        public Paragraph(object paragraph)
            : base(paragraph)
        {
        }

        #region Implementation of Lanrinix.WordConnector.Interfaces.IParagraph
        public Interfaces.IRange Range
        {
            get
            { return new Range(Utils.DynamicLink.InvokeGetProperty(Object, "Range")); }
        }
        #endregion
    }
}
