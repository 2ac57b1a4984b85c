/*
 * Contract for a table, which exposes only its range; in the OO connector that range wraps the
 * table object itself.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Таблица
	/// </summary>
	[GuidAttribute("61122075-04CF-485E-A762-D96192819548")]
	public interface ITable
	{
		[DispId(0)]
		IRange Range { get; }
	}
}
