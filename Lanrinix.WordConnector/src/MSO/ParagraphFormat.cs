/*
 * Wraps a Word ParagraphFormat and reads or writes its Alignment as an int, passed to and from
 * Word without conversion.
 */
using System;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	internal class ParagraphFormat : AbstractObjectClass,Interfaces.IParagraphFormat
	{
		public ParagraphFormat(object paragraphFormat) : base(paragraphFormat) 
		{}

		public int Alignment{	
			get{return (int)DynamicLink.InvokeGetProperty(this.Object, "Alignment");}
			set{DynamicLink.InvokeSetProperty(this.Object, "Alignment", value);}
		}
	}
}
