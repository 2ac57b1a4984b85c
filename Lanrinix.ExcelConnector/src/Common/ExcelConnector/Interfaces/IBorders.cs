/*
 * Contract for range borders: the default member picks one edge by integer index, and write-only
 * integer setters style it.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("934CE11E-708F-3ECE-89B0-92556BF38CA2")]
    public interface IBorders
    {
        [DispId(0)]
        IBorders this[int index] { get; }
        [DispId(1)]
        int LineStyle { set; }
        [DispId(2)]
        int Weight { set; }
        [DispId(3)]
        int ColorIndex { set; }

    }
}
