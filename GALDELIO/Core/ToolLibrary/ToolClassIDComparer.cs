/*
 * Compares tool classes for hashed collections: equality defers to IsEqual, treating two nulls as
 * equal, and hashing uses only ClassID.
 */
using System.Collections.Generic;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// customized ID comparer
    /// </summary>
    internal class ToolClassIDComparer : IEqualityComparer<ToolClass>
    {
        #region IEqualityComparer<ToolClass> Members

        bool IEqualityComparer<ToolClass>.Equals(ToolClass x, ToolClass y)
        {
            return x != null ? x.IsEqual(y) : y == null;
        }

        int IEqualityComparer<ToolClass>.GetHashCode(ToolClass obj)
        {
            return obj.ClassID.GetHashCode();
        }

        #endregion
    }
}
