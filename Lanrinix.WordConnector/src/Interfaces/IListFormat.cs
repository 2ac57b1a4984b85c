/*
 * Contract for a range's list format, which applies the default numbered or bulleted list.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Формат списка
	/// </summary>
	[GuidAttribute("B6FD1691-968F-4BAB-9655-BC295849DE41")]
	public interface IListFormat
	{
		[DispId(0)]
		void ApplyNumberDefault();

		[DispId(1)]
		void ApplyBulletDefault();
	}
}
