/*
 * Contract for a column collection, reached by integer index, as in Program.cs's Columns[2].
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция столбцов таблицы
	/// </summary>
	[GuidAttribute("BC53B0D3-C967-4A1A-AB17-FACAA83D7F33")]
	public interface IColumns
	{
		[DispId(0)]
		IColumn this[int index] { get; }
	}
}
