/*
 * Contract for the sentences of a document, each returned as a range by integer index.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция предложений
	/// </summary>
	[GuidAttribute("BE67EFFC-B1FA-48A5-9453-E58A5875FBEF")]
	public interface ISentences
	{
		[DispId(0)]
		IRange this[int index] { get; }
	}
}
