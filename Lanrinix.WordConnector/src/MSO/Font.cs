/*
 * Wraps a Word font object kept in its own field rather than in the shared base. Each property
 * maps to a late-bound get or set of the same name. Size, Bold and Italic convert the returned
 * object, so any boxed numeric or boolean type reads.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Font :
        Interfaces.IFont
    {
        private object font;

        public Font(object font)
        {
            this.font = font;
        }

        #region Implementation of Lanrinix.WordConnector.Interfaces.IFont
        public int Size
        {
            get { return System.Convert.ToInt32(Utils.DynamicLink.InvokeGetProperty(font, "Size")); }
            set { Utils.DynamicLink.InvokeSetProperty(font, "Size", value); }
        }

        public bool Bold
        {
            get { return System.Convert.ToBoolean(Utils.DynamicLink.InvokeGetProperty(font, "Bold")); }
            set { Utils.DynamicLink.InvokeSetProperty(font, "Bold", value); }
        }

        public bool Italic
        {
            get { return System.Convert.ToBoolean(Utils.DynamicLink.InvokeGetProperty(font, "Italic")); }
            set { Utils.DynamicLink.InvokeSetProperty(font, "Italic", value); }
        }

        /// <summary>
        /// Underline can only be set, and it takes any object, which is forwarded as it is.
        /// </summary>
        public object Underline
        {
            set { Utils.DynamicLink.InvokeSetProperty(font, "Underline", value); }
        }

        public string Name
        {
            get { return (string)Utils.DynamicLink.InvokeGetProperty(font, "Name"); }
            set { Utils.DynamicLink.InvokeSetProperty(font, "Name", value); }
        }

        public object Color
        {
            get { return Utils.DynamicLink.InvokeGetProperty(font, "Color"); }
            set { Utils.DynamicLink.InvokeSetProperty(font, "Color", value); }
        }
        #endregion
    }
}
