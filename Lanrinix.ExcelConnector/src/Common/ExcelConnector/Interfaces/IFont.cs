/*
 * Contract for font formatting: size and face name, plus bold, italic, underline, superscript and
 * subscript as flags, each readable and writable.
 */
using System.Runtime.InteropServices;
using System.Drawing;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    [Guid("D16B0C30-3246-3242-86BD-95C2BC887F4A")]
    public interface IFont
    {
        [DispId(1)]
        double Size { get; set; }
        [DispId(2)]
        bool Bold { get; set; }
        [DispId(3)]
        bool Italic { get; set; }
        [DispId(4)]
        bool Underline { get; set; }
        [DispId(5)]
        string Name { get; set; }
        [DispId(6)]
        bool Superscript { get; set; }
        [DispId(7)]
        bool Subscript { get; set; }

    }
}
