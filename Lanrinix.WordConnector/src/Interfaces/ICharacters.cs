/*
 * Contract for a run of characters, which exposes its Font and a Last range, both read-only.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Выделенные символы
	/// </summary>
	[GuidAttribute("ACBEC284-0F4C-4DBC-9C1E-C560484D0EB5")]
	public interface ICharacters
	{
		[DispId(0)]
		IFont Font { get; }

		[DispId(1)]
		IRange Last { get; }
	}
}
