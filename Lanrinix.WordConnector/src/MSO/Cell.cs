/*
 * Wraps a Word table cell and returns its Range, read late-bound, as a new Range wrapper on each
 * access.
 */
using System;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Summary description for Cell.
	/// </summary>
	internal class Cell : AbstractObjectClass,Interfaces.ICell
	{	
		public Cell(object cell) : base(cell){}

		public Interfaces.IRange Range 
		{
			get {return new Range(DynamicLink.InvokeGetProperty(this.Object, "Range"));} 
		}
	}
}
