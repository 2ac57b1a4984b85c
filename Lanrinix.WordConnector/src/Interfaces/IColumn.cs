/*
 * Contract for a table column, which exposes only its cells.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Столбец таблицы
	/// </summary>
	[GuidAttribute("5EA68B23-D4A3-4624-B36F-84168802C460")]
	public interface IColumn
	{
		[DispId(0)]
		ICells Cells { get; }
	}
}
