using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Коллекция объектов, описывающих горизонтальный разрыв страницы
	/// </summary>
	[GuidAttribute("7C750203-73C2-355D-A9DA-9E50E5FED70F")]
	public interface IHPagebreaks{
		/// <summary>
		/// Добавление горизонтального разрыва страницы
		/// </summary>
		[DispId(1)]
		void Add(IRange cell);
	}
}
