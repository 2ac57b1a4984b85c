/*
 * Contract for a range fill, with a write-only integer colour index and pattern.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("B493153D-1F23-399B-AC07-21A59C625812")]
    public interface IInterior
    {
        [DispId(1)]
        int ColorIndex { set; }
        [DispId(2)]
        int Pattern { set; }


    }
}
