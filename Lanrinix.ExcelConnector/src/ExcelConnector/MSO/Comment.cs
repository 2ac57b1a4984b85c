/*
 * Wraps an Excel cell comment. Its text is set through its Text method and visibility can only be
 * written. Each read of Shape wraps the comment's shape object anew.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class Comment : AbstractObjectClass, IComment {
        public Comment(object obj) : base(obj) { }

        public bool Visible {
            set { DynamicLink.Invoke(Object, "Visible", BindingFlags.SetProperty, new object[] { value }); }
        }

        public void Text(string text) {
            DynamicLink.Invoke(Object, "Text", BindingFlags.InvokeMethod, new object[] { text });
        }

        public IShape Shape {
            get { return new Shape(DynamicLink.Invoke(Object, "Shape", BindingFlags.GetProperty)); }
        }
    }
}
