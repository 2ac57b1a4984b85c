/*
 * Word cells wrapper. The index goes to Item unchanged, so the first cell is 1, and each access
 * builds a new Cell wrapper.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Cells : BaseObjectContainer, Interfaces.ICells
    {
        public Cells(object cells)
            : base(cells)
        {
        }

        public Interfaces.ICell this[int index]
        {
            get { return new Cell(GetByIndex(index)); }
        }
    }
}
