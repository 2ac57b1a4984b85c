/*
 * Contract for a bookmark collection, looked up by name or by index, with Add, an Exists test and
 * a Count.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция закладок
	/// </summary>
	[GuidAttribute("4A0445FB-E99C-49E7-B7DF-8B31C6B613C4")]
	public interface IBookmarks
	{
		/// <summary>
		/// The two indexers differ only in key type, so a string argument picks this one.
		/// </summary>
		[DispId(0)]
		IBookmark this[string name] { get; }

		[DispId(1)]
		IBookmark this[int index] { get; }

		[DispId(2)]
		bool ShowHidden { get; set; }

		[DispId(3)]
		IBookmark Add(string name, IRange range);

		[DispId(4)]
		bool Exists(string name);

		[DispId(5)]
		int Count { get; }
	}
}
