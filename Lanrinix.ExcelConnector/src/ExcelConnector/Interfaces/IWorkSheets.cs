/*
 * COM contract for the worksheet collection, with three Add overloads, lookup by index or by name,
 * and Count.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("609B3617-BC4E-39B6-89E4-81ED52207EDA")]
    public interface IWorkSheets
    {
        [DispId(1)]
        IWorkSheet Add(Object after, IWorkSheet workSheet);
        [DispId(2)]
        IWorkSheet Add();
        [DispId(3)]
        IWorkSheet Add(IWorkSheet workSheet);

        [DispId(0)]
        IWorkSheet this[Int32 index] { get; }

        /// <summary>
        /// The name lookup needs its own DispId because IDispatch distinguishes members by number,
        /// not by parameter type.
        /// </summary>
        [DispId(4)]
        IWorkSheet this[String name] { get; }

        [DispId(5)]
        int Count { get; }
    }
}
