/*
 * Placeholder: setting AutoSize only calls Application.NotImplement, and the wrapped object is
 * never used.
 */
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO {
    internal class TextFrame : AbstractObjectClass, ITextFrame {
        public TextFrame(object obj) : base(obj) { }

        public bool AutoSize {
            set { Application.NotImplement("AutoSize"); }
        }
    }
}
