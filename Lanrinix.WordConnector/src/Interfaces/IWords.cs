/*
 * Contract for the words of a document, each returned as a range by integer index.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция слов
	/// </summary>
	[GuidAttribute("8C739CC3-9CA9-4A3A-BEE9-DCBBD2626867")]
	public interface IWords
	{
		[DispId(0)]
		IRange this[int index] { get; }
	}
}
