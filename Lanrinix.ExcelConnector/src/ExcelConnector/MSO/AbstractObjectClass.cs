/*
 * Base for wrappers that hold one arbitrary object, readable and replaceable through the Object
 * property.
 */
using System;

namespace Lanrinix.ExcelConnector.MSO
{
	/// <summary>
	/// Keeps this type hidden from COM clients.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class AbstractObjectClass
	{
		protected object innerObject;
		public AbstractObjectClass(object obj){
			innerObject = obj;
		}
		public object Object{
			get{
				return innerObject;	
			}	
			set{
				innerObject = value;
			}
		}
	}
}
