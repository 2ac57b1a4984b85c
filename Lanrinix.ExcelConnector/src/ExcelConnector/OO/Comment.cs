/*
 * Wraps a cell annotation, which is fetched from the parent Range once, in the constructor.
 * Visible and Text write its IsVisible and String properties, while Shape is reported through
 * Application.NotImplement and wraps null.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.OO {
    internal class Comment : IComment {
        private object comment;
        private Range parent;
        public Comment(Range parent) {
            this.parent = parent;
            comment = DynamicLink.Invoke(this.parent.Object, "getAnnotation", BindingFlags.InvokeMethod);
        }
        public object Object { get { return comment; } set { comment = value; } }

        public bool Visible {
            set { DynamicLink.Invoke(comment, "IsVisible", BindingFlags.SetProperty, new object[] { value }); }
        }

        public void Text(string text) {
            DynamicLink.Invoke(comment, "String", BindingFlags.SetProperty, new object[] { text });
        }

        public IShape Shape {
            get { Application.NotImplement("Shape"); return new Shape(null); }        
        }
    }
}
