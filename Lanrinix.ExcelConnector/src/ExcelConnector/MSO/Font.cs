/*
 * Wraps an Excel Font object. Each property reads or writes the Excel property of the same name by
 * late binding, so every access is a separate call into Excel and nothing is cached. The getters
 * unbox the returned value, so they depend on Excel handing back exactly the expected type.
 */
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO {
    internal class Font : AbstractObjectClass, IFont {
        public Font(object obj) : base(obj) { }
        public double Size {
            // The (double) cast is an unbox, so it throws InvalidCastException unless Excel
            // returns a boxed double; the Underline getter goes through Convert instead, which
            // accepts any numeric type.
            get { return (double)DynamicLink.Invoke(Object, "Size", BindingFlags.GetProperty); }
            set { DynamicLink.Invoke(Object, "Size", BindingFlags.SetProperty, new object[] { value }); }
        }
        public bool Bold {
            get { return (bool)DynamicLink.Invoke(Object, "Bold", BindingFlags.GetProperty); }
            set { DynamicLink.Invoke(Object, "Bold", BindingFlags.SetProperty, new object[] { value }); }
        }
        public bool Italic {
            get { return (bool)DynamicLink.Invoke(Object, "Italic", BindingFlags.GetProperty); }
            set { DynamicLink.Invoke(Object, "Italic", BindingFlags.SetProperty, new object[] { value }); }
        }
        public bool Underline {
            // Excel answers an underline style constant; any style but xlUnderlineStyleNone
            // (-4142) reads as underlined.
            get { return System.Convert.ToInt32(DynamicLink.Invoke(Object, "Underline", BindingFlags.GetProperty)) != -4142; }
            set { DynamicLink.Invoke(Object, "Underline", BindingFlags.SetProperty, new object[] { value }); }
        }
        public string Name {
            // Name is cast with (string), so a null from Excel reads as null rather than throwing.
            get { return (string)DynamicLink.Invoke(Object, "Name", BindingFlags.GetProperty); }
            set { DynamicLink.Invoke(Object, "Name", BindingFlags.SetProperty, new object[] { value }); }
        }
        public bool Superscript {
            get { return (bool)DynamicLink.Invoke(Object, "Superscript", BindingFlags.GetProperty); }
            set { DynamicLink.Invoke(Object, "Superscript", BindingFlags.SetProperty, new object[] { value }); }
        }
        public bool Subscript {
            get { return (bool)DynamicLink.Invoke(Object, "Subscript", BindingFlags.GetProperty); }
            set { DynamicLink.Invoke(Object, "Subscript", BindingFlags.SetProperty, new object[] { value }); }
        }
    }
}
