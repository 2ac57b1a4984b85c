/*
 * Wraps one Word bookmark and maps its Range, Name, Index and Empty properties onto late-bound
 * property reads and writes of the underlying object.
 */
using System;
using System.Reflection;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Закладка. Позволяет определить нужную позицию для вывода данных в документ.
	/// </summary>
	internal class Bookmark : AbstractObjectClass, Interfaces.IBookmark
	{
		private object missing = System.Reflection.Missing.Value;

		public Bookmark(object bookmark) : base(bookmark) {}
		
		public Interfaces.IRange Range
		{
			// The returned Range keeps this bookmark as its parent.
			get {return new Range(DynamicLink.InvokeGetProperty(innerObject, "Range"), this);}
			set {DynamicLink.InvokeSetProperty(this.innerObject, "Range", value);}
		}

		public string Name
		{
			get {return (string)DynamicLink.InvokeGetProperty(innerObject, "Name");}
			set {DynamicLink.InvokeSetProperty(this.innerObject, "Name", value);}
		}

		public int Index
		{
			get {return (int)DynamicLink.InvokeGetProperty(this.innerObject, "Index");}
			set {DynamicLink.InvokeSetProperty(this.innerObject, "Index", value);}
		}

		public bool Empty
		{
			// Word reports Empty as true when the bookmark marks a position with no text.
			get
			{	return (bool)innerObject.GetType().InvokeMember("Empty",
						System.Reflection.BindingFlags.GetProperty,
						null, innerObject, null);}
			set
			{	innerObject.GetType().InvokeMember("Empty", 
						System.Reflection.BindingFlags.SetProperty, 
						null, innerObject, new object[]{value});}
		}
	}
}
