/*
 * Wraps a Word Table and exposes its Range as a new Range wrapper on every read.
 */
using System;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	internal class Table : AbstractObjectClass,Interfaces.ITable
	{
		public Table(object table) : base(table){}

		public Interfaces.IRange Range {get{return new Range(DynamicLink.InvokeGetProperty(this.Object, "Range"));}}
	}
}
