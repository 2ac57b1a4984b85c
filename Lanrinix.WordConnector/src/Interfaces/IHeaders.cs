/*
 * Contract for a section's headers, reached only by integer index.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция колонтитулов
	/// </summary>
	[GuidAttribute("01057502-D547-4BB9-B49E-4F9D7FC8BC51")]
	public interface IHeaders
	{
		[DispId(0)]
		IHeader this[int index] { get; }
	}
}
