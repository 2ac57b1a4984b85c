/*
 * Wraps a Calc cell annotation. The constructor fetches it from the parent range's object with
 * getAnnotation. Visible and Text then write its IsVisible and String properties. Shape is
 * reported through Application.NotImplement and returns a Shape wrapping null.
 */
using Lanrinix.Common.ExcelConnector.Interfaces;
using System;

namespace Lanrinix.Common.ExcelConnector.OO {
	internal class Comment : IComment {
		private object _Comment;
		private Range _Parent;

		public Comment(Range Parent) {
			_Parent = Parent;
			_Comment = Application.Invoke(_Parent.Object, "getAnnotation", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		#region IComment Members
		public object Object { get { return _Comment; } set { _Comment = value; } }

		public bool Visible { set { Application.Invoke(_Comment, "IsVisible", System.Reflection.BindingFlags.SetProperty, value); } }

		public void Text(string text) {
			Application.Invoke(_Comment, "String", System.Reflection.BindingFlags.SetProperty, text);
		}

		public IShape Shape {
			get { Application.NotImplement("Shape"); return new Shape(null); }
		}
        #endregion
    }
}
