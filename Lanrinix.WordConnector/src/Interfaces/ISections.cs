/*
 * Contract for the section collection, with Count, an integer index and a Last shortcut.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция разделов
	/// </summary>
	[GuidAttribute("04FBA93A-A4FB-4C97-9A63-E17F4B624535")]
	public interface ISections
	{
		[DispId(0)]
		ISection Last { get; }

		[DispId(1)]
		ISection this[int index] { get; }

		[DispId(2)]
		int Count { get; }
	}
}
