/*
 * Contract for a paragraph, which gives access only to its range.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Абзац
	/// </summary>
	[GuidAttribute("AEF752FB-DEAF-432A-9E10-082F44B609C7")]
	public interface IParagraph
	{
		[DispId(0)]
		IRange Range { get; }
	}
}
