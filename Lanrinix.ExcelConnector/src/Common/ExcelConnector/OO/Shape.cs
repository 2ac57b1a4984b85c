/*
 * Keeps the suite shape object. TextFrame passes its name to the empty NotImplement and returns a
 * fresh TextFrame around null, so nothing reaches the suite through it.
 */
#region

using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.OO
{
    internal class Shape : IShape
    {
        private object _Shape;
        private Comment _Comment;

        public Shape(object Obj)
        {
            _Shape = Obj;
        }

        #region IShape Members

        public ITextFrame TextFrame
        {
            get
            {
                Application.NotImplement("TextFrame");
                return new TextFrame(null);
            }
        }

        #endregion
    }
}
