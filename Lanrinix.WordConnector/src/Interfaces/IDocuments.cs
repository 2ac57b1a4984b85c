/*
 * Contract for the open documents: enumerable, counted, indexed by number or name, with Add with
 * or without a template.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция документов
	/// </summary>
	[GuidAttribute("30EE85B2-EBDB-4F11-B634-4AF20C26D80B")]
	public interface IDocuments : System.Collections.IEnumerable
	{
		[DispId(0)]
		IDocument this[int index] { get; }

		[DispId(1)]
		IDocument this[string name] { get; }

		/// <summary>
		/// Program.cs passes a text file path here for the Writer connector.
		/// </summary>
		[DispId(2)]
		IDocument Add(string template);

		[DispId(3)]
		IDocument Add();

		[DispId(4)]
		int Count { get; }
	}
}
