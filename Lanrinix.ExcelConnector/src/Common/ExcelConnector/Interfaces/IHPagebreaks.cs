/*
 * Contract for a sheet's horizontal page breaks, where Add places a break at the given cell.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("7C750203-73C2-355D-A9DA-9E50E5FED70F")]
    public interface IHPagebreaks
    {
        [DispId(1)]
		void Add(IRange Cell);
    }
}
