/*
 * Contract for a cell comment: showing or hiding it, setting its text, and reaching its drawing
 * shape.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("007C7DB3-7430-3793-A3DF-ED325FDA2710")]
    public interface IComment
    {
        [DispId(1)]
        bool Visible { set; }
        [DispId(2)]
		void Text(string text);
        [DispId(3)]
        IShape Shape { get; }

    }
}
