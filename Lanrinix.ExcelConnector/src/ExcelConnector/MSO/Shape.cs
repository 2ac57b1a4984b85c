/*
 * Wraps a shape COM object and exposes only its text frame, fetched by late binding and wrapped in
 * a new TextFrame on every read.
 */
using System;
using System.Reflection;

using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO
{
    internal class Shape : AbstractObjectClass, IShape
    {
        public Shape(object obj)
            :
            base(obj)
        {
        }

        public ITextFrame TextFrame
        {
            get
            {
                return
                    new TextFrame(DynamicLink.Invoke(Object, "TextFrame",
                                     BindingFlags.GetProperty, null));
            }
        }
    }
}
