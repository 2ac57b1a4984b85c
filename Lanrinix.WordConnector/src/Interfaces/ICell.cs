/*
 * Contract for a table cell, which gives access only to its range.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Ячейка таблицы
	/// </summary>
	[GuidAttribute("71965B2B-A337-43BA-AC89-B408B1F71B5F")]
	public interface ICell
	{
		[DispId(0)]
		IRange Range { get; }
	}
}
