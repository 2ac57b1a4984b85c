/*
 * Adds a paragraph in Writer by dispatching the InsertBreak command against the owning document,
 * with a Kind property value of 1. It returns no paragraph object.
 */
namespace Lanrinix.WordConnector.OO
{
    internal class Paragraphs : MSO.AbstractObjectClass, Interfaces.IParagraphs
    {
        private Document parent;

        public Paragraphs(object paragraphs, Document parent)
            : base(paragraphs)
        {
            this.parent = parent;
        }

        #region Interfaces.IParagraphs Members
        public Interfaces.IParagraph Add()
        {
            Utils.DynamicLink.DispatchHelper(parent.Object, ".uno:InsertBreak", new object[] { Utils.DynamicLink.AddPropertyValues("Kind", 1) });
            return null;
        }
        #endregion
    }
}
