/*
 * Maps the IFont properties onto character properties of a wrapped text object through dispatch
 * calls: size to charHeight, bold to charWeight, italic to charPosture, underline to charUnderline
 * and name to charFontName. Each accessor first checks that a wrapped object exists. Without one,
 * it calls Application.NotImplement, and a getter returns a fixed default of -1, false or an empty
 * string. Superscript and Subscript never touch the object. Getters report true only for one exact
 * value, so other weights, slants and underline kinds read as false.
 */
using System;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
    class Font : AbstractObjectClass, IFont
    {
        public Font(object obj):base(obj){;}
        #region IFont Members

        public double Size
        {
            get
            {
                if (Object != null)
                {
                    // charHeight comes back boxed as a float and must be unboxed as float before
                    // it widens to double; a direct cast to double would throw
                    // InvalidCastException.
                    return (float)DynamicLink.Invoke(Object, "charHeight", BindingFlags.GetProperty);
                }
                Application.NotImplement("Size");
				return -1;
            }
            set
            {
                if (Object != null)
                {
                    DynamicLink.Invoke(Object, "charHeight", BindingFlags.PutDispProperty, value);
                    return;
                }
                Application.NotImplement("Size");
            }
        }

        public bool Bold
        {
            get
            {
                if (Object != null)
                {
                    float res = (float)DynamicLink.Invoke(Object, "charWeight", BindingFlags.GetProperty);
                    // Only exactly 150 counts as bold; any other weight, such as 110 or 175,
                    // returns false.
                    if (res == 150)
                        return true;
                    return false;
                }
                Application.NotImplement("Bold");
                return false;
            }
            set
            {
                if (Object != null)
                {
                    // The setter writes 150 for bold and 100 for normal as a float, the same type
                    // the getter unboxes, so setting true and then false stores 150 and then 100.
                    float val;
                    if (value)val = 150;
                    else
                        val = 100;
                    DynamicLink.Invoke(Object, "charWeight", BindingFlags.PutDispProperty, val);
                    return;
                }
                Application.NotImplement("Bold");
           }
        }

        public bool Italic
        {
            get
            {
                if (Object != null)
                {
                    int val = (int)DynamicLink.Invoke(Object, "charPosture", BindingFlags.GetProperty);
                    // The enum value is fetched by name on each call. Any slant other than ITALIC,
                    // such as OBLIQUE, reads as not italic, and setting false writes NONE.
                    if (val == (int)DynamicLink.GetEnumValue("com.sun.star.awt.FontSlant", "ITALIC"))
                        return true;
                    return false;
                }
                Application.NotImplement("Italic");
                return false;
            }
            set
            {
                if (Object != null)
                {
                    int val;
                    if (value)
                        val = (int)DynamicLink.GetEnumValue("com.sun.star.awt.FontSlant", "ITALIC");
                    else
                        val = (int)DynamicLink.GetEnumValue("com.sun.star.awt.FontSlant", "NONE");
                    DynamicLink.Invoke(Object, "charPosture", BindingFlags.PutDispProperty, val);
                    return;
                }
                Application.NotImplement("Italic");
            }
        }

        public bool Underline
        {
            get
            {
                if (Object != null)
                {
                    // charUnderline is a short, and only 1 reads as underlined, so a stored 2
                    // gives false; the setter writes only 1 or 0.
                    short val = (short)DynamicLink.Invoke(Object, "charUnderline", BindingFlags.GetProperty);
                    if (val == 1)
                        return true;
                    return false;
                }
                Application.NotImplement("Underline");
                return false;
            }
            set
            {
                if (Object != null)
                {
                    short val;
                    if (value)
                        val = 1;
                    else
                        val = 0;
                    DynamicLink.Invoke(Object, "charUnderline", BindingFlags.PutDispProperty, val);
                    return;
                }
                Application.NotImplement("Underline");
            }
        }

        public string Name
        {
            get
            {
                if (Object != null)
                {
                    return (string)DynamicLink.Invoke(Object, "charFontName", BindingFlags.GetProperty);
                }
                Application.NotImplement("Name");
                return "";
            }
            set
            {
                if (Object != null)
                {
                    DynamicLink.Invoke(Object, "charFontName", BindingFlags.PutDispProperty, value);
                    return;
                }
                Application.NotImplement("Name");
            }
        }

        public bool Superscript
        {
            get
            {
                // No character property is read here; the getter returns false after the
                // NotImplement call.
                Application.NotImplement("Superscript");
                return false;
            }
            set
            {
                Application.NotImplement("Superscript");
            }
        }

        public bool Subscript
        {
            get
            {
                Application.NotImplement("Subscript");
                return false;
            }
            set
            {
                Application.NotImplement("Subscript");
            }
        }

        #endregion
    }
}
