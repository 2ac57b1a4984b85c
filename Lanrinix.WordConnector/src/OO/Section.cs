/*
 * Holds a Writer section object in the Writer base class. Both PageSetup and Headers give null to
 * callers.
 */
namespace Lanrinix.WordConnector.OO
{
    internal class Section :
        AbstractObjectClass, Interfaces.ISection
    {
        public Section(object section) : base(section) { }
        #region Implementation of Lanrinix.WordConnector.Interfaces.ISection
        public Interfaces.IPageSetup PageSetup
        {
            get { return null; }
        }

        public Interfaces.IHeaders Headers
        {
            get { return null; }
        }
        #endregion
    }
}
