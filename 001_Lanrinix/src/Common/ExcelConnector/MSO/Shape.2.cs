#region

using System.Reflection;
using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.MSO
{
    /// <summary>
    /// Excel shape wrapper.
    /// </summary>
    internal class Shape : IShape
    {
        private object _Shape;
        private readonly Comment _Comment;

        public Shape(object Obj)
        {
            _Shape = Obj;
        }

        #region IShape Members

        public ITextFrame TextFrame
        {
            // Reads the frame each time, returning a new wrapper on every access.
            get { return new TextFrame(Application.Invoke(_Shape, "TextFrame", BindingFlags.GetProperty, null)); }
        }

        #endregion
    }
}
