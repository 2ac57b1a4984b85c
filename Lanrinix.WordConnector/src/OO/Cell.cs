/*
 * Wraps a Writer table cell. Range wraps this same cell object, so setting Range.Text calls
 * setFormula on the cell.
 */
namespace Lanrinix.WordConnector.OO
{
    internal class Cell :
        AbstractObjectClass, Interfaces.ICell
    {
        public Cell(object cell) : base(cell) { }

        public Interfaces.IRange Range
        {
            get { return new Range(Object); }
        }
    }
}
