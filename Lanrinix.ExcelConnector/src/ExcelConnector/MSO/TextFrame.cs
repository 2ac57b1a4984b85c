/*
 * Wraps a text-frame automation object whose only member, the write-only AutoSize, forwards its
 * value as a dispatch property put.
 */
using System;
using Lanrinix.ExcelConnector.Interfaces;
using System.Reflection;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.MSO
{
	class TextFrame : AbstractObjectClass, ITextFrame
	{
		public TextFrame(object obj)
			: base(obj)
		{}

		#region ITextFrame Members

		public bool AutoSize
		{
			set { DynamicLink.Invoke(Object, "AutoSize", BindingFlags.PutDispProperty, value); }
		}

		

		#endregion
	}
}
