/*
 * Declares the COM-visible contracts for a spreadsheet object model: workbook collections,
 * workbooks, worksheets, ranges, rows, shapes and windows. Callers navigate from IWorkBooks to an
 * IWorkBook, through IWorkSheets to an IWorkSheet, then to IRange and IRows objects whose members
 * format, edit and arrange cells. Each interface carries a fixed Guid and explicit DispId values,
 * so late-bound callers can dispatch by number. Changing a Guid or renumbering a DispId breaks
 * clients already bound to the old identifiers.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.Common.ExcelConnector.Interfaces
{
    /// <summary>
    /// IRange states the dual layout explicitly. The other interfaces have no InterfaceType
    /// attribute and fall back to the interop default, which is also dual. Both vtable and
    /// IDispatch callers can therefore reach every member.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("C4057E44-87CF-3F57-86B6-2FD8E97CD5F9")]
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
        /// <summary>
        /// Several properties here are setter-only, including FormulaR1C1, NumberFormat, the
        /// alignments and WrapText. Code using this interface can assign them but cannot read them
        /// back.
        /// </summary>
        [DispId(5)]
        string FormulaR1C1 { set; }
        [DispId(6)]
        int Top { get; }
        [DispId(7)]
        int Left { get; }
        [DispId(8)]
        string NumberFormat { set; }
        [DispId(9)]
        int VerticalAlignment { set; }
        [DispId(10)]
        int HorizontalAlignment { set; }
        [DispId(11)]
        bool WrapText { set; }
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
        /// <summary>
        /// Copy takes a typed IRange destination, whereas IRow.Copy accepts a plain object.
        /// </summary>
        [DispId(18)]
        void Copy(IRange destination);
        /// <summary>
        /// DispId 0 is the IDispatch default member, so a late-bound call such as range(2, 3)
        /// resolves to this two-argument indexer. The one-argument indexer needs its own id, 19.
        /// </summary>
        [DispId(0)]
        IRange this[object arg1, object arg2] { get; }
        [DispId(19)]
        IRange this[object arg1] { get; }
        /// <summary>
        /// COM has no overloading, so each Delete, Sort and Protect overload gets a distinct
        /// DispId. With two ids sharing a name, a dispatch-by-number call selects the parameterised
        /// or parameterless form exactly.
        /// </summary>
        [DispId(20)]
        void Delete(int Param);
        [DispId(21)]
        void Delete();
        [DispId(22)]
        void BorderAround(int Param);
        [DispId(23)]
        ICharacters Characters(int Start, int Length);
        [DispId(24)]
        void Sort(IRange Range);
        [DispId(25)]
        void Sort(IRange Range, int Order);
        [DispId(26)]
        bool Hidden { set; }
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
        void Insert(int Param);
        [DispId(33)]
        void Clear();
        [DispId(34)]
        int Orientation { set; }
        [DispId(35)]
        void Select();
        [DispId(36)]
        IWorkSheet WorkSheet { get; }
        [DispId(37)]
        IRange Cells { get; }
        [DispId(38)]
        void RoundValue(object Value, int Digits);
    }

    [Guid("86D14EB0-E8EB-3C1E-BCE2-584F2572D135")]
    public interface IRow
    {
        [DispId(1)]
        void AutoFit();
        [DispId(2)]
        void Insert();
        [DispId(3)]
        double RowHeight { get; set; }
        [DispId(4)]
        void Copy(object destination);
        [DispId(5)]
        void Delete();
        [DispId(6)]
        void ClearContents();
        [DispId(7)]
        string NumberFormat { set; }
        [DispId(8)]
        int HorizontalAlignment { set; }
        [DispId(9)]
        IFont Font { get; }
        [DispId(10)]
        IInterior Interior { get; }
    }

    [Guid("3B743E25-7E54-30D5-B187-478B5856A68A")]
    public interface IRows
    {
        /// <summary>
        /// This object indexer is the default member of IRows and is the one COM callers use for
        /// row lookup.
        /// </summary>
        [DispId(0)]
        IRow this[object Index] { get; }
        /// <summary>
        /// Hiding the string indexer from COM leaves IRows with a single exposed Item member. Name
        /// lookup through it works only for .NET callers.
        /// </summary>
        [ComVisible(false)]
        IRow this[string Name] { get; }
        [DispId(1)]
        void Group();
        [DispId(2)]
        int Count { get; }
        [DispId(3)]
        void AutoFit();
    }

    [Guid("5A9EA5E9-17DC-32BD-BECB-313B8C442B15")]
    public interface IShape
    {
        [DispId(1)]
        ITextFrame TextFrame { get; }
    }

    [Guid("E12CE646-DF2B-3341-AB93-F5EC22674BE2")]
    public interface ITextFrame
    {
        [DispId(1)]
        bool AutoSize { set; }
    }

    [Guid("EAFCF8F5-B6CD-3645-9AEB-F975D85BB705")]
    public interface IWindow
    {
        [DispId(1)]
        void FreezePanes(int Row, int Column);
    }

    [Guid("211A09FF-2BE1-3B99-A572-3305F035F7AB")]
    public interface IWorkBook
    {
        [DispId(1)]
        IWorkSheets WorkSheets { get; }
        [DispId(2)]
        bool Saved { set; }
        [DispId(3)]
        IWorkSheets Sheets { get; }
        [DispId(4)]
        IApplication Parent { get; }
        [DispId(5)]
        IWorkSheet ActiveSheet { get; }
    }

    [Guid("8564DF1D-8C8D-3345-8B43-14683CC41924")]
    public interface IWorkBooks
    {
        /// <summary>
        /// Add is overloaded with and without a template string, and each form has its own id, 1 or
        /// 2.
        /// </summary>
        [DispId(1)]
        IWorkBook Add(string Template);
        [DispId(2)]
        IWorkBook Add();
        [DispId(0)]
        IWorkBook this[int Index] { get; }
    }

    [Guid("28FF6F57-B833-315B-A8C6-8A931A900FCA")]
    public interface IWorkSheet
    {
        [DispId(1)]
        IColumns Columns { get; }
        [DispId(2)]
        IRows Rows { get; }
        [DispId(3)]
        IRange Cells { get; }
        [DispId(4)]
        IRange Range { get; }
        [DispId(5)]
        void Copy(object param, IWorkSheet WS);
        [DispId(6)]
        IWorkSheet Next { get; }
        [DispId(7)]
        string Name { get; set; }
        [DispId(8)]
        IPageSetup PageSetup { get; }
        [DispId(9)]
        IHPagebreaks HPagebreaks { get; }
        [DispId(10)]
        void Delete();
        [DispId(11)]
        IOutline Outline { get; }
        [DispId(12)]
        int Index { get; }
        [DispId(13)]
        IHyperlinks Hyperlinks { get; }
        [DispId(14)]
        void Protect();
        [DispId(15)]
        void Protect(string Password);
        [DispId(16)]
        void Select();
        [DispId(17)]
        void Activate();
    }

    [Guid("609B3617-BC4E-39B6-89E4-81ED52207EDA")]
    public interface IWorkSheets
    {
        [DispId(1)]
        IWorkSheet Add(object Param, IWorkSheet WS);
        [DispId(2)]
        IWorkSheet Add();
        [DispId(3)]
        IWorkSheet Add(IWorkSheet WS);
        /// <summary>
        /// Unlike IRows, both IWorkSheets indexers are COM-visible. The integer one is the default
        /// member at id 0, and lookup by sheet name is reached through id 4.
        /// </summary>
        [DispId(0)]
        IWorkSheet this[int Index] { get; }
        [DispId(4)]
        IWorkSheet this[string Name]
        {
            get;
        }
        [DispId(5)]
        int Count { get; }
    }
}
