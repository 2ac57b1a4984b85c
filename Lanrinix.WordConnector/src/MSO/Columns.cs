/*
 * Wraps a Word Columns collection and returns Column wrappers by index through the base
 * container's GetByIndex.
 */
using Lanrinix.WordConnector.Interfaces;

namespace Lanrinix.WordConnector.MSO
{
    class Columns : BaseObjectContainer, Interfaces.IColumns
    {        
        public Columns(object Columns) : base(Columns) { }

        #region IColumns Members

        public IColumn this[int index]
        {
            get { return new Column(this.GetByIndex(index)); }
        }

        #endregion
    }
}
