/*
 * COM contract for a workbook: two sheet collections, defined names, the active sheet, the owning
 * application, and a Saved flag that can only be written.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("211A09FF-2BE1-3B99-A572-3305F035F7AB")]
    public interface IWorkBook
    {
        [DispId(1)]
        IWorkSheets WorkSheets { get; }

        [DispId(2)]
        Boolean Saved { set; }

        [DispId(3)]
        IWorkSheets Sheets { get; }

        [DispId(4)]
        IApplication Parent { get; }

        [DispId(5)]
        IWorkSheet ActiveSheet { get; }

        [DispId(6)]
        INames Names { get; }

        /// <summary>
        /// Any number of trailing arguments are packed into the params object array after Script.
        /// </summary>
        [DispId(7)]
        void RunMacro(string Script, params object[] par);
    }
}
