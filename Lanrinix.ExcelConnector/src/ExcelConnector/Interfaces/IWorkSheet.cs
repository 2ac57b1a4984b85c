using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("28FF6F57-B833-315B-A8C6-8A931A900FCA")]
    public interface IWorkSheet
    {
        [DispId(1)]
        IColumns Columns { get; }

        [DispId(2)]
        IRows Rows { get; }

        [DispId(3)]
        IRange Cells { get; }

        /// <summary>
        /// Returned without arguments; addressing a sub-range goes through the IRange indexers.
        /// </summary>
        [DispId(4)]
        IRange Range { get; }

        /// <summary>
        /// Two overloads would collide on one DispId, so placement and the sheet share a single
        /// call.
        /// </summary>
        [DispId(5)]
        void Copy(Object before, IWorkSheet workSheet);

        [DispId(6)]
        IWorkSheet Next { get; }

        /// <summary>
        /// Returns or sets the name of the specified object.
        /// </summary>
        [DispId(7)]
        string Name { get; set; }

        /// <summary>
        /// Returns a PageSetup instance with which you can set
        /// margins, orientation, service fields (header and footer), etc
        /// </summary>
        [DispId(8)]
        IPageSetup PageSetup { get; }

        [DispId(9)]
        IHPagebreaks HPagebreaks { get; }

        /// <summary>
        /// Removes the sheet itself; references to it held elsewhere should not be used afterwards.
        /// </summary>
        [DispId(10)]
        void Delete();

        [DispId(11)]
        IOutline Outline { get; }

        /// <summary>
        /// return the index of the sheet in the worksheets collection of the
        /// parent worksheets
        /// </summary>
        [DispId(12)]
        Int32 Index { get; }

        [DispId(13)]
        IHyperlinks Hyperlinks { get; }

        [DispId(14)]
        void Protect();

        /// <summary>
        /// Overload with a password under its own DispId; the parameterless form has DispId 14.
        /// </summary>
        [DispId(15)]
        void Protect(String password);

        [DispId(16)]
        void Select();

        /// <summary>
        /// This function activates the worksheet
        /// </summary>
        [DispId(17)]
        void Activate();

        /// <summary>
        /// Saves the sheet to the given Word document
        /// </summary>
        [DispId(18)]
        bool SaveToWord(Object Doc);
    }
}
