/*
 * COM contract for a row collection; its DispId 0 indexer is the default member and returns one
 * IRow.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("3B743E25-7E54-30D5-B187-478B5856A68A")]
    public interface IRows
    {
        [DispId(0)]
        IRow this[object index] { get; }
        [DispId(1)]
        void Group();
        [DispId(2)]
        int Count { get; }
        [DispId(3)]
        void AutoFit();
    }
}
