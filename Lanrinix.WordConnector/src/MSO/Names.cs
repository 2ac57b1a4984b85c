/*
 * Wraps a names collection that belongs to a Word document and keeps the owning Document wrapper,
 * so each Name returned by name lookup can reach back to it.
 */
using System;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Summary description for Names.
	/// </summary>
	internal class Names : BaseObjectContainer, Interfaces.INames
	{
		private Lanrinix.WordConnector.MSO.Document parent;
		private object document;

		public Names(object names, Document wordDocument) : base(names) 
		{
			parent = wordDocument;           
			document = parent.Object;            
		}
		/// <summary>
		/// Exposes the raw collection object held by the base container.
		/// </summary>
		public object Object
		{ get {return list;} }
		public Document Parent
		{ get {return parent;} }
		public Interfaces.IName this[string name]
		{	
			get { return new Name(GetByName(name), this); }
		}
	}
} 
