/*
 * Wraps the OpenOffice text sections container with 1-based access.
 */
using Lanrinix.Utils;

namespace Lanrinix.WordConnector.OO
{
    internal class Sections : BaseObjectContainer, Interfaces.ISections 
    {
        public Sections(object sections) : base(sections) { }

        public Interfaces.ISection Last
        { 
            // Reads position Count - 1, the last zero-based element; with 3 sections it fetches
            // index 2.
            get { return new Section(GetByIndex(Count - 1)); }
        }

        public Interfaces.ISection this[int index]
        {
            get { return new Section(GetByIndex(index - 1)); }
        }
    }
}
