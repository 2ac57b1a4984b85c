/*
 * Word sections wrapper. Last reads the collection's Last property, and the indexer passes its
 * number unchanged to Item, where Word counts from 1. Both build a new Section wrapper on each
 * access.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Sections : BaseObjectContainer, Interfaces.ISections
    {
        public Sections(object sections) : base(sections) { }
        #region Implementation of Lanrinix.WordConnector.Interfaces.ISections
        public Interfaces.ISection Last
        {
            get
            {
                return new Section(Utils.DynamicLink.InvokeGetProperty(list, "Last"));
            }
        }

        public Interfaces.ISection this[int index]
        {
            get
            {
                return new Section(GetByIndex(index));
            }
        }
        #endregion
    }
}
