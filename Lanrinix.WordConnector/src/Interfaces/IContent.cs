/*
 * Contract for document content, on which only Paste is available.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Содержимое документа
	/// </summary>
	[GuidAttribute("398BB90E-FADC-478F-A231-C7AAF240B22E")]
	public interface IContent
	{
		[DispId(0)]
		void Paste();
	}
}
