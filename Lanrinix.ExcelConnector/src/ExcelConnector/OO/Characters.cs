/*
 * Placeholder: reading Font reports it through Application.NotImplement and returns a Font that
 * wraps null.
 */
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO {
    internal class Characters : AbstractObjectClass, ICharacters {
        public Characters(object obj) : base(obj) { }

        public IFont Font {
            get { Application.NotImplement("Font"); return new Font(null); }
        }
    }
}
