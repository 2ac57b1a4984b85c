/*
 * Declares the dispatch contract for the spreadsheet application: workbooks, active workbook and
 * window, write-only display switches and Disconnect, each bound to a fixed DispId.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Provides IDispatch functionality for utilizing MSO.Excel
	/// </summary>
	[GuidAttribute("01911EC4-8D87-34FD-B374-AA6F24871D45")]
	public interface IApplication
	{
		[DispId(1)]
		IWorkBooks WorkBooks
		{
			get;
		}
		[DispId(2)]
		bool Visible
		{
			set;
		}

		[DispId(3)]
		bool ScreenUpdating
		{
			set;
		}

		[DispId(4)]
		IWorkBook ActiveWorkbook
		{
			get;
		}

		[DispId(5)]
		bool DisplayAlerts
		{
			set;
		}

		[DispId(6)]
		IWindow ActiveWindow
		{
			get;
		}

		[DispId(7)]
		void Disconnect();
	}
}
