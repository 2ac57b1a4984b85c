using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Столбец активного листа
	/// </summary>
	[GuidAttribute("B7AFC8E9-F878-3354-A22D-92013316D582")]
	public interface IColumn
	{
		/// <summary>
		/// Автоподбор ширины столбца
		/// </summary>
		[DispId(1)]
		void AutoFit();
		/// <summary>
		/// Добовляет столбец
		/// </summary>
		[DispId(2)]
		void Insert();
		/// <summary>
		/// Ширина столбца
		/// </summary>
		[DispId(3)]
		double ColumnWidth { get;set;}
		/// <summary>
		/// Копирует столбец
		/// </summary>
		/// <param name="destination">Столбец для размещения копии</param>
		[DispId(4)]
		void Copy(IColumn destination);
	}
}
