/*
 * Wraps a host font object and maps each IFont property onto a late-bound get or set of the
 * same-named host property through Application.Invoke. Nothing is cached, so every read asks the
 * host again. Getters convert the returned object by a direct cast, except Underline, which turns
 * a numeric style into a flag.
 */
#region

using System.Drawing;
using System.Reflection;
using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.MSO
{
    internal class Font : AbstractObjectClass, IFont
    {
        public Font(object Obj) : base(Obj)
        {
        }

        #region IFont Members

        public double Size
        {
            // This is an unboxing cast, so only a boxed double passes. An int result throws
            // InvalidCastException, and a null result throws NullReferenceException.
            get { return (double) Application.Invoke(Object, "Size", BindingFlags.GetProperty, null); }
            set
            {
                // The new size travels as the sole element of the argument array.
                Application.Invoke(Object, "Size", BindingFlags.SetProperty, new object[]
                                                                                                              {
                                                                                                                  value
                                                                                                              });
            }
        }


        public bool Bold
        {
            // The same unboxing rule as Size applies, here for a boxed bool.
            get { return (bool) Application.Invoke(Object, "Bold", BindingFlags.GetProperty, null); }
            set
            {
                Application.Invoke(Object, "Bold", BindingFlags.SetProperty, new object[]
                                                                                                           {
                                                                                                               value
                                                                                                           });
            }
        }


        public bool Italic
        {
            // The same bool unboxing as Bold applies.
            get { return (bool) Application.Invoke(Object, "Italic", BindingFlags.GetProperty, null); }
            set
            {
                Application.Invoke(Object, "Italic", BindingFlags.SetProperty, new object[]
                                                                                                            {
                                                                                                                value
                                                                                                            });
            }
        }


        /// <summary>
        /// Excel answers an underline style constant; any style but xlUnderlineStyleNone (-4142)
        /// reads as underlined.
        /// </summary>
        public bool Underline
        {
            // Convert.ToInt32 accepts any convertible result, and a null result gives 0, which
            // reads as underlined. For example, 2 gives true and -4142 gives false.
            get { return System.Convert.ToInt32(Application.Invoke(Object, "Underline", BindingFlags.GetProperty, null)) != -4142; }
            set
            {
                // The bool is sent unchanged; any mapping to a style constant happens on the host
                // side.
                Application.Invoke(Object, "Underline", BindingFlags.SetProperty, new object[]
                                                                                                              {
                                                                                                                  value
                                                                                                              });
            }
        }


        public string Name
        {
            // This is a reference cast, so a null result comes back as null and only a non-string
            // result throws.
            get { return (string) Application.Invoke(Object, "Name", BindingFlags.GetProperty, null); }
            set
            {
                Application.Invoke(Object, "Name", BindingFlags.SetProperty, new object[]
                                                                                                         {
                                                                                                             value
                                                                                                         });
            }
        }

        public bool Superscript
        {
            // Superscript and Subscript are separate host calls, so setting one here leaves the
            // other to whatever the host does.
            get { return (bool) Application.Invoke(Object, "Superscript", BindingFlags.GetProperty, null); }
            set
            {
                Application.Invoke(Object, "Superscript", BindingFlags.SetProperty,
                                   new object[] {value});
            }
        }

        public bool Subscript
        {
            // The same bool unboxing as Bold applies.
            get { return (bool) Application.Invoke(Object, "Subscript", BindingFlags.GetProperty, null); }
            set
            {
                Application.Invoke(Object, "Subscript", BindingFlags.SetProperty,
                                   new object[] {value});
            }
        }

        #endregion
    }
}
