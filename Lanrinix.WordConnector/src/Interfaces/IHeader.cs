/*
 * Contract for a header, which gives access only to its range.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Колонтитул
	/// </summary>
	[GuidAttribute("4152CB89-439D-4B33-B619-34500226AB8A")]
	public interface IHeader
	{
		[DispId(0)]
		IRange Range { get; }
	}
}
