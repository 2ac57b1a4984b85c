using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Коллекция граней диапазона ячеек
	/// </summary>
	[GuidAttribute("934CE11E-708F-3ECE-89B0-92556BF38CA2")]
	public interface IBorders
	{
		/// <summary>
		/// Коллекция единичных объектов граней.
		/// </summary>
		/// <param name="index">Задает индекс грани. 
		/// Может принимать значения из перечисления Consts.Borders 
		/// или Значения XlBordersIndex </param>
		/// <returns></returns>
		[DispId(0)]
		IBorders this[int index] { get; }

		/// <summary>
		/// Takes a Consts.LineStyle code.
		/// </summary>
		[DispId(1)]
		int LineStyle{set;}
		/// <summary>
		/// Толщина грани
		/// </summary>
		[DispId(2)]
		int Weight { set; }

        /// <summary>
        /// Takes a palette index or a Consts.ColorIndex code.
        /// </summary>
        [DispId(3)]
		int ColorIndex { set; }
	}
}
