/*
 * Word words collection wrapper. Each index builds a Range whose parent is this Words wrapper
 * rather than a raw COM object.
 */
namespace Lanrinix.WordConnector.MSO
{
    internal class Words :
        BaseObjectContainer, Interfaces.IWords
    {
        public Words(object words)
            : base(words)
        {
        }

        public Interfaces.IRange this[int index]
        {
            get { return new Range(GetByIndex(index), this); }
        }
    }
}
