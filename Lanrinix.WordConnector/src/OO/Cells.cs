/*
 * Gives access to the cells of one OpenOffice table column, addressed through the parent table
 * rather than a container.
 */
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.OO
{
	/// <summary>
	/// Summary description for cells.
	/// </summary>
	internal class Cells : BaseObjectContainer, Interfaces.ICells
    {
        private object parent;
        private int colIndex;

        public Cells(object cells, int colIndex, object parent) : base(cells) 
        {
            this.parent = parent;
            this.colIndex = colIndex;
        }

		public Interfaces.ICell this[int index]
		{
			get
            {
                // The cell is fetched from the parent table by column and row position, with the
                // 1-based row index made zero-based; index 1 reads row 0.
                return new Cell(DynamicLink.InvokeMethod(parent, "getCellByPosition", colIndex, index - 1));
            }
        }
    }
}
