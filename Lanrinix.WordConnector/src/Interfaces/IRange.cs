/*
 * Contract for a text range: its text and font, paragraph and list formats, table cells, rows and
 * columns, inline pictures, and edits such as Delete, InsertAfter, InsertBreak and InsertFile.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Диапазон текста
	/// </summary>
	[GuidAttribute("8F6BFDA7-C740-42F4-90E7-ED68E7126AF0")]
	public interface IRange
	{
		[DispId(0)]
		string Text { get; set; }

		[DispId(1)]
		IRange this[object arg1, object arg2] { get; }

		[DispId(2)]
		IFont Font { get; }

		[DispId(3)]
		void Delete();

		/// <summary>
		/// Characters takes a start and a length.
		/// </summary>
		[DispId(4)]
		ICharacters Characters(int start, int length);

		[DispId(5)]
		IListFormat ListFormat { get; }

		[DispId(6)]
		IRange GoToNext(Consts.WdGoToItem what);

		[DispId(7)]
		void InsertParagraphAfter();

		/// <summary>
		/// The break type is a plain int, unlike GoToNext, which takes a Consts enum.
		/// </summary>
		[DispId(8)]
		void InsertBreak(int Type);

		[DispId(9)]
		ICells Cells { get; }

		[DispId(10)]
		void InsertFile(string FileName);

		[DispId(11)]
		IRange Previous { get; }

		[DispId(12)]
		IParagraphFormat ParagraphFormat { get; }

		[DispId(13)]
		void InsertAfter(string Text);

		[DispId(14)]
		IRows Rows { get; }

		[DispId(15)]
		IInlineShapes InlineShapes { get; }

		[DispId(16)]
		IColumns Columns { get; }
	}
}
