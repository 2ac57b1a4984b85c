/*
 * Wraps a Word Window object and reads or writes its Caption, the title-bar text, through
 * late-bound property access on the underlying object.
 */
using System;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Summary description for Window.
	/// </summary>
	internal class Window : AbstractObjectClass, Interfaces.IWindow
	{
        public Window(object Window): base(Window) 
        { }

        public string Caption
        {
            get { return  (string)DynamicLink.InvokeGetProperty(this.Object, "Caption"); }
            set { DynamicLink.InvokeSetProperty(this.Object, "Caption", value); }
        }
    }
}
