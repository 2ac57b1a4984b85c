/*
 * Base for wrappers that hold one late-bound object, exposed through Object; subclasses pass it to
 * MSO.Application.Invoke, and it can be replaced after construction.
 */
using System;
using System.Runtime.InteropServices;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO
{
	#region Abstract Classes

	[ComVisible(false), Guid("072F4C28-BA92-3BDD-BB4C-975798D860AF")]
	public abstract class AbstractObjectClass
	{
		/// <summary>
		/// Starts as the constructor argument and changes only through the Object setter.
		/// </summary>
		protected Object innerObject;

		public AbstractObjectClass(Object obj)
		{
			this.innerObject = obj;
		}

		public Object Object
		{
			get
			{
				return innerObject;
			}
			set
			{
				innerObject = value;
			}
		}
	}

	#endregion Abstract Classes
}
