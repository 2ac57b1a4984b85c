/*
 * Wraps a suite text frame object. Its AutoSize setter only hands its name to the empty
 * NotImplement, so the flag is dropped.
 */
#region

using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.OO
{
    internal class TextFrame : ITextFrame
    {
        private object _TextFrame;

        public TextFrame(object Obj)
        {
            _TextFrame = Obj;
        }

        public bool AutoSize
        {
            set { Application.NotImplement("AutoSize"); }
        }
    }
}
