/*
 * Wraps a Writer text table. Range wraps the table itself, so its Columns read the table's
 * columns and their cells are fetched from this table by position.
 */
namespace Lanrinix.WordConnector.OO
{
    internal class Table : AbstractObjectClass, Interfaces.ITable
    {
        public Table(object table) : base(table) { }

        public Interfaces.IRange Range
        {
            get { return new Range(Object); }
        }
    }
}
