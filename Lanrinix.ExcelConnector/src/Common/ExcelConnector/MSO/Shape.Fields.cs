/*
 * Holds the Shape wrapper's state: the host shape, and a Comment fixed at construction.
 */
#region

using Lanrinix.Common.ExcelConnector.Interfaces;

#endregion

namespace Lanrinix.Common.ExcelConnector.MSO
{
    internal partial class Shape : IShape
    {
        private object _Shape;
        private readonly Comment _Comment;
    }
}
