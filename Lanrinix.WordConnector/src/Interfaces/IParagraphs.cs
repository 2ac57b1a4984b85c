/*
 * Contract for the paragraph collection, which only supports adding a paragraph.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция абзацев
	/// </summary>
	[GuidAttribute("BD77C41C-A328-47E9-8A9B-A64A3CC00C53")]
	public interface IParagraphs
	{
		[DispId(0)]
		IParagraph Add();
	}
}
