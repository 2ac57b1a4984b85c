using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Структура листа
	/// </summary>
	[GuidAttribute("3517D2E3-D26F-3595-BE14-01620938CAC9")]
	public interface IOutline
	{
		/// <summary>
		/// Задает или возвращает значение true, если Microsoft Excel автоматически определяет стиль, 
		/// применяемый объекту(Outline) при изменении структуры рабочего листа.
		/// </summary>
		[DispId(1)]
		bool AutomaticStyles { set;}
	}
}
