/*
 * Word headers collection wrapper. The index goes to Item unchanged, and each access builds a new
 * Header wrapper.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Headers : BaseObjectContainer, Interfaces.IHeaders
    {
        public Headers(object headers) : base(headers) { }

        public Interfaces.IHeader this[int index]
        {
            get
            {
                return new Header(GetByIndex(index));
            }
        }
    }
}
