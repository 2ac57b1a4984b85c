/*
 * Contract for inline pictures, with AddPicture taking a file path plus link and
 * save-with-document flags.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция встроенных рисунков
	/// </summary>
	[GuidAttribute("59FC6DAE-6DC2-484F-94B2-015F0BADFA2F")]
	public interface IInlineShapes
	{
		[DispId(0)]
		IInlineShape AddPicture(string FileName, bool LinkToFile, bool SaveWithDocument);
	}
}
