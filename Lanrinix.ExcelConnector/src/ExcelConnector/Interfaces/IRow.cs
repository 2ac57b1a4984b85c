/*
 * COM contract for a single row: sizing, insertion, copying, deletion, clearing and formatting,
 * with Font and Interior as sub-objects. NumberFormat and HorizontalAlignment can be set but not
 * read.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("86D14EB0-E8EB-3C1E-BCE2-584F2572D135")]
    public interface IRow
    {
        [DispId(1)]
        void AutoFit();
        [DispId(2)]
        void Insert();
        [DispId(3)]
        double RowHeight { get; set; }
        /// <summary>
        /// The destination is typed as object, unlike IRange.Copy, so the interface itself accepts
        /// any value here.
        /// </summary>
        [DispId(4)]
        void Copy(object destination);
        [DispId(5)]
        void Delete();
        [DispId(6)]
        void ClearContents();
        [DispId(7)]
        String NumberFormat { set; }
        [DispId(8)]
        int HorizontalAlignment { set; }
        [DispId(9)]
        IFont Font { get; }
        [DispId(10)]
        IInterior Interior { get; }
    }
}
