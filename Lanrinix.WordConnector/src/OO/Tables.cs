/*
 * Wraps an OpenOffice text tables container; the indexer takes a 1-based index and subtracts one
 * for the zero-based container.
 */
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.OO
{
	/// <summary>
	/// Summary description for Tables.
	/// </summary>
	internal class Tables : BaseObjectContainer,Interfaces.ITables
	{
		public Tables(object tables) : base(tables){}

		public Interfaces.ITable this[int index]
		{
			get { return new Table(GetByIndex(index - 1)); }
		}
	}
}
