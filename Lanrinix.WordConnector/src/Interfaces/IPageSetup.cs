using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Параметры страницы
	/// </summary>
	[GuidAttribute("E26A15CA-E446-4BD0-8ECF-5D1388A9877B")]
	public interface IPageSetup
	{
	}
}
