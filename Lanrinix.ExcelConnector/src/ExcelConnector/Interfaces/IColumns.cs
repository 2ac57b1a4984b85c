using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Коллекция столбцов
	/// </summary>
	[GuidAttribute("5571C83C-1C72-3202-BD45-68A2E66C09D6")]
	public interface IColumns
	{
		/// <summary>
		/// Возвращает единичный объект "Столбец"
		/// </summary>
		/// <param name="index">Номер столбца</param>
		/// <returns>Объект "Столбец"</returns>
		[DispId(0)]
		IColumn this[int index] { get; }

		/// <summary>
		/// Возвращает единичный объект "Столбец"
		/// </summary>
		/// <param name="name">Именованный столбец</param>
		/// <returns>Объект "Столбец"</returns>
		[DispId(1)]
		IColumn this[string name] { get; }
		/// <summary>
		/// Автоподбор ширины для столбцов с новой шириной
		/// </summary>
		[DispId(2)]
		void AutoFit();
		/// <summary>
		/// Группирует объекты
		/// </summary>
		[DispId(3)]
		void Group();
		/// <summary>
		/// Количество столбцов в коллекции
		/// </summary>
		[DispId(4)]
		int Count
		{
			get;
		}
	}
}
