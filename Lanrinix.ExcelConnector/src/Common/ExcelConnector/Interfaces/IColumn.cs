/*
 * Contract for one column: auto-fitting, inserting, reading or setting its width, and copying it
 * onto another column.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("B7AFC8E9-F878-3354-A22D-92013316D582")]
    public interface IColumn
    {
        [DispId(1)]
		void AutoFit();
        [DispId(2)]
		void Insert();
        [DispId(3)]
        double ColumnWidth { get; set; }
        [DispId(4)]
		void Copy(IColumn destination);
    }
}
