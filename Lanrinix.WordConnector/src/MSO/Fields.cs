/*
 * Wraps a Word Fields collection; Count comes from the base container.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Fields : BaseObjectContainer, Interfaces.IFields
    {
        public Fields(object fields) : base(fields) { }
    }
}
