using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Строка таблицы
	/// </summary>
	[GuidAttribute("845B272B-8F96-4A7E-B2D7-260E5B2C3B41")]
	public interface IRow
	{
	}
}
