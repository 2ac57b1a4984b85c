/*
 * Wraps a Word list format. Its two methods apply Word's default numbering or default bullets to
 * the paragraphs of that format. Each is a late-bound call with an empty argument array and takes
 * effect at once.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class ListFormat :
        AbstractObjectClass, Interfaces.IListFormat
    {
        public ListFormat(object listFormat)
            : base(listFormat)
        {
        }

        #region Implementation of Lanrinix.WordConnector.Interfaces.IListFormat
        public void ApplyNumberDefault()
        {
            Utils.DynamicLink.InvokeMethod(innerObject, "ApplyNumberDefault", new object[] { });
        }

        public void ApplyBulletDefault()
        {
            Utils.DynamicLink.InvokeMethod(innerObject, "ApplyBulletDefault", new object[] { });
        }
        #endregion
    }
}
