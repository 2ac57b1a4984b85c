/*
 * Word column wrapper. Cells builds a new Cells collection wrapper from a fresh late-bound read on
 * every access.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Column :
        AbstractObjectClass, Interfaces.IColumn
    {
        public Column(object Column) : base(Column) { }

        public Interfaces.ICells Cells
        {
            get { return new Cells(Utils.DynamicLink.InvokeGetProperty(Object, "Cells")); }
        }
    }
}
