/*
 * Contract for a run of characters in a cell, exposing only its font.
 */
using System.Runtime.InteropServices;
using System.Drawing;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("EA6AA791-2635-316E-87C8-78561CD2D075")]
    public interface ICharacters
    {
        [DispId(1)]
        IFont Font { get; }

    }
}
