/*
 * Contract for a cell collection, reached only by integer index.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция ячеек
	/// </summary>
	[GuidAttribute("60E1FBE5-AA7F-4B98-884E-F0445CFDD0EE")]
	public interface ICells
	{
		[DispId(0)]
		ICell this[int index] { get; }
	}
}
