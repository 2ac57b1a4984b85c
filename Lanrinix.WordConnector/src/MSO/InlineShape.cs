/*
 * Keeps a Word inline shape in the collection base and adds no members.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class InlineShape :
        BaseObjectContainer, Interfaces.IInlineShape
    {
        public InlineShape(object InlineShape)
            : base(InlineShape)
        {
        }
    }
}
