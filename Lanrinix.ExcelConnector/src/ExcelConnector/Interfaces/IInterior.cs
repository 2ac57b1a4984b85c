using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Внутреннее оформление
	/// </summary>
	[GuidAttribute("B493153D-1F23-399B-AC07-21A59C625812")]
	public interface IInterior
	{
		/// <summary>
		/// Цвет ячейки из XlColorIndex
		/// </summary>
		[DispId(1)]
		int ColorIndex { set;}
		/// <summary>
		/// Заливка ячейки из XlPattern
		/// </summary>
		[DispId(2)]
		int Pattern { set;}
	}
}
