/*
 * Contract for a sheet outline that exposes only a write-only automatic-styles switch.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("3517D2E3-D26F-3595-BE14-01620938CAC9")]
    public interface IOutline
    {
        [DispId(1)]
        bool AutomaticStyles { set; }
    }
}
