/*
 * Contract for paragraph formatting, with only an integer Alignment, readable and writable.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Формат абзаца
	/// </summary>
	[GuidAttribute("3707FFF4-2C98-4AA4-A33D-CA25611A327E")]
	public interface IParagraphFormat
	{
		[DispId(0)]
		int Alignment { get; set; }
	}
}
