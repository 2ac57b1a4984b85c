/*
 * Wraps one entry of a Names collection and keeps both the Names wrapper and its raw object.
 * RefersToBookmark builds an empty Bookmark and then sets its object to the referenced bookmark.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Name :
        AbstractObjectClass, Interfaces.IName
    {
        object names;           // Объект Names
        Names parent;           // Класс Names

        private Name(object name)
            : base(name)
        {
        }

        public Name(object obj, Names names)
            : this(obj)
        {
            parent = names;
            // The raw collection is taken from parent.Object once, here. Pointing the Names
            // wrapper at another object later does not change it.
            this.names = parent.Object;
        }

        public Names Parent
        {
            get { return parent; }
        }

        #region Implementation of Interfaces.IName

        public Interfaces.IBookmark RefersToBookmark
        {
            get
            {
                Bookmark bookmark = new Bookmark(null);
                bookmark.Object = Utils.DynamicLink.InvokeGetProperty(innerObject, "RefersToBookmark");
                return bookmark;
            }
        }

        #endregion
    }
}
