/*
 * Contract for a document section, which exposes its page setup and its headers.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Раздел
	/// </summary>
	[GuidAttribute("738720A5-FA3B-460E-AEF9-70D7C0CE40E5")]
	public interface ISection
	{
		[DispId(0)]
		IPageSetup PageSetup { get; }

		[DispId(1)]
		IHeaders Headers { get; }
	}
}
