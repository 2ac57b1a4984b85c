/*
 * Holds a single object reference, given at construction or later replaced through Object.
 */
using System;

namespace Lanrinix.ExcelConnector.MSO
{
	class HasObject
	{
		private object obj;

		public object Object
		{
			get { return obj; }
			set { obj = value; }
		}

		public HasObject()
		{
		}

		public HasObject(object Obj)
		{
			obj = Obj;
		}
	}
}
