/*
 * Contract for font settings: size, bold, italic, name and color, readable and writable, plus
 * Underline, which can only be set.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Шрифт
	/// </summary>
	[GuidAttribute("52879408-3B4B-4F28-817A-224E01F3AA7B")]
	public interface IFont
	{
		[DispId(0)]
		int Size { get; set; }

		[DispId(1)]
		bool Bold { get; set; }

		[DispId(2)]
		bool Italic { get; set; }

		[DispId(3)]
		object Underline { set; }

		[DispId(4)]
		string Name { get; set; }

		[DispId(5)]
		object Color { get; set; }
	}
}
