/*
 * Contract for a document window, with a readable and writable Caption.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Окно
	/// </summary>
	[GuidAttribute("D19EBC0A-D969-4AC5-AEBF-0F079107984A")]
	public interface IWindow
	{
		[DispId(0)]
		string Caption { get; set; }
	}
}
