/*
 * COM contract for the workbook collection, with Add, with or without a template, lookup by index,
 * and Count.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("8564DF1D-8C8D-3345-8B43-14683CC41924")]
    public interface IWorkBooks
    {
        [DispId(1)]
        IWorkBook Add(String template);
        [DispId(2)]
        IWorkBook Add();

        /// <summary>
        /// DispId 0 makes this indexer the default member for late-bound callers.
        /// </summary>
        [DispId(0)]
        IWorkBook this[Int32 index] { get; }

        [DispId(3)]
        int Count { get; }
    }
}
