/*
 * Contract for a document: its collections of bookmarks, sentences, words, fields, sections,
 * tables and paragraphs, whole or partial ranges, custom properties, and saving, closing and
 * inserting files.
 */
using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector.Interfaces
{
	/// <summary>
	/// Документ
	/// </summary>
	[GuidAttribute("C760AC0E-4061-4AFA-B010-8CD22762213F")]
	public interface IDocument
	{
		[DispId(0)]
		IBookmarks Bookmarks { get; }

		[DispId(1)]
		ISentences Sentences { get; }

		[DispId(2)]
		IWords Words { get; }

		/// <summary>
		/// Saved can only be assigned, never read.
		/// </summary>
		[DispId(3)]
		bool Saved { set; }

		[DispId(4)]
		IApplication Parent { get; }

		[DispId(5)]
		INames Names { get; }

		/// <summary>
		/// Program.cs uses Range() to append text and Range(0, 5) to bold its start.
		/// </summary>
		[DispId(6)]
		IRange Range();

		[DispId(7)]
		IRange Range(int start, int end);

		[DispId(8)]
		IDocumentProperties CustomDocumentProperties { get; }

		[DispId(9)]
		IFields Fields { get; }

		[DispId(10)]
		void Save(string path);

		[DispId(11)]
		void SaveAs(string FileName);

		/// <summary>
		/// Close and Close(SaveChanges) are separate overloads, each with its own dispatch id.
		/// </summary>
		[DispId(12)]
		void Close();

		[DispId(13)]
		void Close(bool SaveChanges);

		[DispId(14)]
		IContent Content { get; }

		[DispId(15)]
		ICharacters Characters { get; }

		[DispId(16)]
		ISections Sections { get; }

		[DispId(17)]
		IPageSetup PageSetup { get; }

		[DispId(18)]
		ITables Tables { get; }

		[DispId(19)]
		IParagraphs Paragraphs { get; }

		[DispId(20)]
		IWindow ActiveWindow { get; }

		/// <summary>
		/// Program.cs passes 0 here and prints the result as the word count.
		/// </summary>
		[DispId(21)]
		long ComputeStatistics(int Statistic);

		[DispId(22)]
		void InsertFile(string FileName);
	}
}
