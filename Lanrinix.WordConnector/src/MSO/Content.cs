/*
 * Wraps a Word content range; Paste calls the object's Paste method with an empty argument list,
 * placing the clipboard contents into that range.
 */
using System.Reflection;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Summary description for Content.
	/// </summary>
	internal class Content : AbstractObjectClass, Interfaces.IContent
	{
		public Content(object document) : base(document) {}

		public void Paste()
        {
            DynamicLink.Invoke(this.innerObject, "Paste",
                           System.Reflection.BindingFlags.InvokeMethod,
                           new object[] {});
        }
    }
}
