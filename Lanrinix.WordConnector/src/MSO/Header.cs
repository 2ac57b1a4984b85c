/*
 * Wraps a Word header. Each Range read wraps the header's own range in a new Range without a
 * parent, so text set there goes into the header.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Header :
        AbstractObjectClass, Interfaces.IHeader
    {
        public Header(object header) : base(header) { }

        #region Implementation of Lanrinix.WordConnector.Interfaces.IHeader
        public Interfaces.IRange Range
        {
            get { return new Range(Utils.DynamicLink.InvokeGetProperty(Object, "Range")); }
        }
        #endregion
    }
}
