/*
 * Contract for a set of columns, looked up by number through the default member or by name, with
 * auto-fit, grouping and a count.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("5571C83C-1C72-3202-BD45-68A2E66C09D6")]
    public interface IColumns
    {
        [DispId(0)]
        IColumn this[int Index] { get; }
        [DispId(1)]
        IColumn this[string Name] { get; }
        [DispId(2)]
		void AutoFit();
        [DispId(3)]
        void Group();
        [DispId(4)]
        int Count { get; }

    }
}
