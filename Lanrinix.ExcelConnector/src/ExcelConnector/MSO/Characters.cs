/*
 * Wraps an Excel character run. Each read of Font fetches its Font property by late binding and
 * wraps the result in a new Font.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class Characters : AbstractObjectClass, ICharacters {
        public Characters(object obj) : base(obj) { }

        public IFont Font {
            get { return new Font(DynamicLink.Invoke(Object, "Font", BindingFlags.GetProperty)); }
        }
    }
}
