/*
 * Declares the COM-visible contract for a cell range, covering content (Value, Text, FormulaR1C1),
 * formatting, sizing, structural edits, sorting, outlining and comments, plus links to its
 * columns, rows, font, interior, borders and owning worksheet. InterfaceIsDual exposes it both
 * through IDispatch, by the fixed DispIds, and through an early-bound vtable. Several members
 * return IRange again, so callers chain from a range into sub-ranges through the indexers or
 * Cells.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    /// <summary>
    /// The Guid fixes the interface identity for COM, so changing it or any DispId breaks clients
    /// already bound to the old values.
    /// </summary>
    [Guid("C4057E44-87CF-3F57-86B6-2FD8E97CD5F9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRange
    {
        [DispId(1)]
        void Merge();
        
        [DispId(2)]
        IColumns Columns { get; }
        
        [DispId(3)]
        IRows Rows { get; }
        
        [DispId(4)]
        object Value { get; set; }
        
        [DispId(5)]
        string FormulaR1C1 { set; }
        
        [DispId(6)]
        int Top { get; }
        
        [DispId(7)]
        int Left { get; }
        
        [DispId(8)]
        String NumberFormat { set; }

        [DispId(9)]
        int VerticalAlignment { set; }

        [DispId(10)]
        int HorizontalAlignment { set; }

        [DispId(11)]
        bool WrapText { get; set; }

        [DispId(12)]
        IFont Font { get; }

        [DispId(13)]
        IInterior Interior { get; }

        [DispId(14)]
        double ColumnWidth { get; set; }

        [DispId(15)]
        double RowHeight { get; set; }

        [DispId(16)]
        string Text { get; set; }

        [DispId(17)]
        IBorders Borders { get; }

        [DispId(18)]
        void Copy(IRange destination);

        /// <summary>
        /// DispId 0 makes this two-argument indexer the default member, so late-bound callers reach
        /// it without naming it; the one-argument indexer has its own DispId.
        /// </summary>
        [DispId(0)]
        new IRange this[object arg1, object arg2] { get; }

        [DispId(19)]
        IRange this[object arg1] { get; }

        /// <summary>
        /// Each overload gets a separate DispId because IDispatch tells members apart by number,
        /// not by signature.
        /// </summary>
        [DispId(20)]
        void Delete(int deleteShift);
        
        [DispId(21)]
        void Delete();

        [DispId(22)]
        void BorderAround(int lineStyle);

        [DispId(23)]
        ICharacters Characters(int start, int length);

        [DispId(24)]
        void Sort(IRange range);

        [DispId(25)]
        void Sort(IRange range, int order);

        [DispId(26)]
        bool Hidden { get; set; }

        [DispId(27)]
        void AutoOutline();

        [DispId(28)]
        void ClearOutline();

        [DispId(29)]
        void ClearContents();

        [DispId(30)]
        void AddComment();

        [DispId(31)]
        IComment Comment { get; }

        [DispId(32)]
        void Insert(int insertShift);

        [DispId(33)]
        void Clear();

        [DispId(34)]
        int Orientation { get; set; }

        [DispId(35)]
        void Select();
        [DispId(36)]
        IWorkSheet WorkSheet { get; }

        [DispId(37)]
        IRange Cells { get; }

        [DispId(38)]
        void RoundValue(object value, int digits);
    }
}
