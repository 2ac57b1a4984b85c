/*
 * Holds a Word table row in the shared base and adds no members of its own.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Row : AbstractObjectClass, Interfaces.IRow
    {
        public Row(object Row) : base(Row) { }
    }
}
