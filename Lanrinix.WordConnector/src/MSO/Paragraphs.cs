/*
 * Wraps a Word Paragraphs collection; Add calls the collection's Add with an empty argument list
 * and wraps the new paragraph.
 */
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Summary description for Paragraphs.
	/// </summary>
	internal class Paragraphs : BaseObjectContainer, Interfaces.IParagraphs
	{
		public Paragraphs(object paragraphs) : base(paragraphs) { }

		public Interfaces.IParagraph Add()
		{
			return new Paragraph(DynamicLink.InvokeMethod(this.list, "Add",new object[]{}));
		}
	}
}
