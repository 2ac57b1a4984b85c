/*
 * Registers a defined name through a late-bound Add on the wrapped Names object, passing the raw
 * object behind the given range, which must derive from AbstractObjectClass.
 */
using System;
using System.Reflection;

using Lanrinix.Utils;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.MSO
{
	/// <summary>
	/// Summary description for Names.
	/// </summary>
	internal class Names : AbstractObjectClass, INames
	{
		public Names(object obj) : base(obj)
		{
		}

		public void Add(string name, IRange range)
		{
			DynamicLink.Invoke(this.Object, "Add", BindingFlags.InvokeMethod, name, ((AbstractObjectClass)range).Object);
		}
	}
}
