/*
 * Declares the COM-facing contract for a spreadsheet application: workbooks, the active workbook
 * and window, write-only display switches, and Close.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("01911EC4-8D87-34FD-B374-AA6F24871D45")]
    public interface IApplication
    {
        [DispId(1)]
        IWorkBooks WorkBooks { get; }
        [DispId(2)]
        bool Visible { set; }
        [DispId(3)]
        bool ScreenUpdating { set; }
        [DispId(4)]
        IWorkBook ActiveWorkbook { get; }
        [DispId(5)]
        bool DisplayAlerts { set; }
        [DispId(6)]
        IWindow ActiveWindow { get; }
        [DispId(7)]
        void Close();
    }
}
