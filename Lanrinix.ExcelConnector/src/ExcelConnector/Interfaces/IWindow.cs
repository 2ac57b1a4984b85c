/*
 * COM contract for a window, exposing only FreezePanes by row and column.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("EAFCF8F5-B6CD-3645-9AEB-F975D85BB705")]
    public interface IWindow
    {
        [DispId(1)]
        void FreezePanes(int row, int column);
    }
}
