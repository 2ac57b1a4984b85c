/*
 * Wraps a Word Bookmarks collection. Lookups by name or index go through the base container, Add
 * and Exists call the collection's own methods late-bound, and ShowHidden reads and writes the
 * collection property directly.
 */
using System;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	internal class Bookmarks : BaseObjectContainer, Interfaces.IBookmarks
	{
		public Bookmarks(object bookmarks) : base(bookmarks) {}

		public Interfaces.IBookmark this[string  name]
		{
			get { return new Bookmark(GetByName(name));}
		}

		public Interfaces.IBookmark this[int index]
		{
			get { return new Bookmark(GetByIndex(index));}
		}

        public bool ShowHidden
        {
            get { return (bool)DynamicLink.InvokeGetProperty(list, "ShowHidden"); }
            set { DynamicLink.InvokeSetProperty(this.list, "ShowHidden", value); }
        }
		public Interfaces.IBookmark Add(string name, Interfaces.IRange range)
		{
			// The range must be this library's MSO Range, because its underlying COM object is
			// unwrapped and handed to Word; any other IRange makes the as cast yield null and the
			// Object access throw.
			return new Bookmark(DynamicLink.InvokeMethod(this.list, "Add", new object[]{name, (range as Range).Object}));
		}
		public bool Exists(string name)
		{
			return (bool)DynamicLink.InvokeMethod(this.list, "Exists", new object[]{name});
        }
    }
}
