/*
 * Wraps a Word InlineShapes collection; AddPicture passes the file name and the link and save
 * flags straight to Word's AddPicture and wraps the resulting shape.
 */
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	internal class InlineShapes : BaseObjectContainer, Interfaces.IInlineShapes
	{
		public InlineShapes(object InlineShapes) : base(InlineShapes) { }

		public Interfaces.IInlineShape AddPicture(string FileName, bool LinkToFile, bool SaveWithDocument)
		{
			return new InlineShape(DynamicLink.InvokeMethod(this.list, "AddPicture", new object[] {FileName, LinkToFile, SaveWithDocument  }));
		}
	}
}
