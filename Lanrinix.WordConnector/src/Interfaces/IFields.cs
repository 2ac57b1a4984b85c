/*
 * Contract for a field collection, which exposes only its Count.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция полей
	/// </summary>
	[GuidAttribute("A90C79DC-D05B-4C24-A76F-B4143DC048D5")]
	public interface IFields
	{
		[DispId(0)]
		int Count { get; }
	}
}
