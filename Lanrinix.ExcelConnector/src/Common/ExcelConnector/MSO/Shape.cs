/*
 * Wraps an Excel shape; each read of TextFrame fetches it by name and returns a new TextFrame
 * wrapper.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO {
	internal partial class Shape : AbstractObjectClass, IShape {
		public Shape(Object Obj) : base(Obj) { }

		#region IShape Members

		public ITextFrame TextFrame {
			get { return new TextFrame(Application.Invoke(Object, "TextFrame", System.Reflection.BindingFlags.GetProperty, null)); }
		}
		#endregion
    }
}
