/*
 * Holds a Word PageSetup object in the shared base and adds no members of its own.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class PageSetup : AbstractObjectClass, Interfaces.IPageSetup
    {
        public PageSetup(object pageSetup) : base(pageSetup) { }
    }
}
