/*
 * Contract for the collection of custom document properties: enumerable, counted and indexed by
 * number, with Add taking type, value and link source as plain objects.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция пользовательских свойств документа
	/// </summary>
	[GuidAttribute("2609FE55-D176-4231-9832-0138A0D623F6")]
	public interface IDocumentProperties : System.Collections.IEnumerable
	{
		[DispId(0)]
		IDocumentProperty Add(string name, bool linkToContent, object type, object value, object linkSource);

		[DispId(1)]
		IDocumentProperty this[int index] { get; }

		[DispId(2)]
		int Count { get; }
	}
}
