/*
 * Represents one OpenOffice table column by its index and parent table.
 */
using Lanrinix.WordConnector.Interfaces;

namespace Lanrinix.WordConnector.OO
{
    class Column : MSO.AbstractObjectClass, IColumn
    {        
        private int index;
        private object parent;
        public Column(object Column, int index, object parent): base(Column)
        {
            this.index = index;
            this.parent = parent;
        }
        #region IColumn Members

        public ICells Cells
        {
            // Needs no container object: each cell is fetched from the parent table by this
            // column's index.
            get { return new Cells(null, index, parent); }
        }

        #endregion
    }
}
