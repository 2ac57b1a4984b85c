/*
 * Two Word collection wrappers. Rows adds a row and sets the alignment of the whole collection.
 * Tables wraps the item at the given index, which is passed unchanged to Item.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Rows :
        BaseObjectContainer, Interfaces.IRows
    {
        public Rows(object Rows)
            : base(Rows)
        {
        }

        #region Interfaces.IRows Members

        public Interfaces.IRow Add()
        {
            // Add is called with no arguments, and the new row comes back in a new Row wrapper.
            return new Row(Utils.DynamicLink.InvokeMethod(list, "Add", new object[] { }));
        }

        public int Alignment
        {
            set { Utils.DynamicLink.InvokeSetProperty(list, "Alignment", value); }
        }
        #endregion
    }

    internal class Tables :
        BaseObjectContainer, Interfaces.ITables
    {
        public Tables(object tables)
            : base(tables)
        { }

        public Interfaces.ITable this[int index]
        {
            get { return new Table(GetByIndex(index)); }
        }
    }
}
