using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Встроенный рисунок
	/// </summary>
	[GuidAttribute("B1590FD8-9725-41D2-96B1-8B0B8B9F2B52")]
	public interface IInlineShape
	{
	}
}
