/*
 * Contract for the table collection, with Count and an integer index; Program.cs reads Tables[1]
 * after SaveToWord.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция таблиц
	/// </summary>
	[GuidAttribute("644288BA-E887-40CB-ADD6-87B3C72A69B1")]
	public interface ITables
	{
		[DispId(0)]
		ITable this[int index] { get; }

		[DispId(1)]
		int Count { get; }
	}
}
