/*
 * Contract for a name entry, which resolves to the bookmark it refers to.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Имя
	/// </summary>
	[GuidAttribute("BE93AB0A-8D9E-44B5-95BF-428944E69167")]
	public interface IName
	{
		[DispId(0)]
		IBookmark RefersToBookmark { get; }
	}
}
