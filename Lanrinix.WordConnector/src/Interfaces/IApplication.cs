/*
 * Contract for the application object: its visibility, screen updating and alerts, the active
 * document, the open documents, and Quit and Activate.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Приложение
	/// </summary>
	[GuidAttribute("000F9CB3-FAB7-4CE4-838B-D04BF05C1D61")]
	public interface IApplication
	{
		[DispId(0)]
		bool Visible { get; set; }

		/// <summary>
		/// ScreenUpdating is set-only, as is DisplayAlerts, so neither can be read back.
		/// </summary>
		[DispId(1)]
		bool ScreenUpdating { set; }

		[DispId(2)]
		IDocument ActiveDocument { get; }

		[DispId(3)]
		bool DisplayAlerts { set; }

		[DispId(4)]
		IDocuments Documents { get; }

		[DispId(5)]
		void Quit();

		[DispId(6)]
		void Activate();
	}
}
