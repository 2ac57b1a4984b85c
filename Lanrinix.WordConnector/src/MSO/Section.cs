/*
 * Wraps a Word Section and exposes its PageSetup and Headers. Each access reads the property
 * late-bound and returns a new wrapper, so nothing is cached between calls.
 */
using System;
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.MSO
{
	/// <summary>
	/// Summary description for Section.
	/// </summary>
	internal class Section : AbstractObjectClass, Interfaces.ISection
	{
        public Section(object section) : base(section) 
        { }

        public Interfaces.IPageSetup PageSetup
        {
            get { return new PageSetup(DynamicLink.InvokeGetProperty(Object, "PageSetup")); }
        }

        public Interfaces.IHeaders Headers
        {
            get { return new Lanrinix.WordConnector.MSO.Headers(DynamicLink.InvokeGetProperty(Object, "Headers")); }
        }
    }
}
