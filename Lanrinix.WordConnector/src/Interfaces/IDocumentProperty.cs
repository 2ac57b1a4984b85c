/*
 * Contract for one custom document property: its name, its value as an object, its Type as a
 * System.Type, and Delete.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Пользовательское свойство документа
	/// </summary>
	[GuidAttribute("51B87CAF-91FC-4074-95DE-DA5250F716D9")]
	public interface IDocumentProperty
	{
		[DispId(0)]
		string Name { get; set; }

		[DispId(1)]
		object Value { get; set; }

		[DispId(2)]
		void Delete();

		[DispId(3)]
		System.Type Type { get; set; }
	}
}
