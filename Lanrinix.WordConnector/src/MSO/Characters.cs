/*
 * Wraps a Word Characters selection and exposes its Font and its Last character. Each is read by a
 * late-bound property get and wrapped in a new object on every access.
 */
using System;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Описывает выделенные символы.
	/// </summary>
	internal class Characters : AbstractObjectClass, Interfaces.ICharacters
	{
		public Characters(object characters) : base (characters) {}

		public Interfaces.IFont Font
		{
			get { return new Font(DynamicLink.InvokeGetProperty(innerObject, "Font")); }
		}

		public Interfaces.IRange Last
		{
			get { return new Range(DynamicLink.InvokeGetProperty(innerObject, "Last")); }
		}
	}
}
