/*
 * Wraps Writer document content. Paste delegates to the owning Document's ClipboardPaste, so the
 * held content object is not used.
 */
namespace Lanrinix.WordConnector.OO
{
    internal class Content :
        MSO.AbstractObjectClass, Interfaces.IContent
    {
        private Document parent;

        public Content(object content, Document parent)
            : base(content)
        {
            this.parent = parent;
        }

        public void Paste()
        {
            parent.ClipboardPaste();
        }
    }
}
