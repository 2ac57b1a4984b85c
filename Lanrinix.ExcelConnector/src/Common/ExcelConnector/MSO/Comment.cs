/*
 * Wraps a host comment object and forwards each member by late binding to Object through
 * Application.Invoke. Visible is a property set, Text is a method call and Shape is a property
 * get.
 */
#region

using System.Reflection;
using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.MSO
{
    internal class Comment : AbstractObjectClass, IComment
    {
        public Comment(object Obj) : base(Obj)
        {
        }

        #region IComment Members

        public bool Visible
        {
            set { Application.Invoke(Object, "Visible", BindingFlags.SetProperty, value); }
        }

        public void Text(string text)
        {
            Application.Invoke(Object, "Text", BindingFlags.InvokeMethod, text);
        }

        public IShape Shape
        {
            // A new Shape wrapper is built on every read.
            get { return new Shape(Application.Invoke(Object, "Shape", BindingFlags.GetProperty, null)); }
        }

        #endregion
    }
}
