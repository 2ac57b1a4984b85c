using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Все параметры печати, связанные с документом.
	/// </summary>
	[GuidAttribute("226E0DD4-32FA-3BFA-9DB5-948FF70E7EA7")]
	public interface IPageSetup
	{
		/// <summary>
		/// Левая граница
		/// </summary>
		[DispId(1)]
		Double LeftMargin { get;set;}
		/// <summary>
		/// Строки, печатаемые вверху каждой страницы.
		/// </summary>
		[DispId(2)]
		String PrintTitleRows { set;}
		/// <summary>
		/// Ориентация листа или диаграммы из XlPageOrientation
		/// </summary>
		[DispId(3)]
		int Orientation{ set;}
	}
}
