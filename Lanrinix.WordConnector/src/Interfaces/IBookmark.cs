/*
 * Contract for a bookmark: its range, name, index and Empty flag, all readable and writable.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Закладка
	/// </summary>
	[GuidAttribute("D761B772-D1CD-448B-8851-EA6E4F31F01D")]
	public interface IBookmark
	{
		[DispId(0)]
		IRange Range { get; set; }

		[DispId(1)]
		string Name { get; set; }

		[DispId(2)]
		int Index { get; set; }

		[DispId(3)]
		bool Empty { get; set; }
	}
}
