/*
 * Wraps a Word Sentences collection; each indexed sentence is returned as a Range that keeps this
 * collection as its parent.
 */
using System;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Summary description for Sentences.
	/// </summary>
	internal class Sentences : BaseObjectContainer, Interfaces.ISentences
	{
		public Sentences(object sentences) : base(sentences) 
		{}

		public Interfaces.IRange this[int index]
		{
			get 
			{
				return new Range(GetByIndex(index), this);
			}
		}
	}
}
