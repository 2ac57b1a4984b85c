/*
 * Contract for a row collection: Add a row, and set an Alignment that cannot be read back.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Коллекция строк таблицы
	/// </summary>
	[GuidAttribute("9661918A-0E8E-4878-818B-F81ECE8000C7")]
	public interface IRows
	{
		[DispId(0)]
		IRow Add();

		[DispId(1)]
		int Alignment { set; }
	}
}
