/*
 * Compares Tool objects by ClassID alone, so any two tools sharing a ClassID count as equal.
 */
using System;
using System.Collections.Generic;

namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    public class ToolIDComparer : IEqualityComparer<Tool>
    {
        #region IEqualityComparer<Tool> Members

        bool IEqualityComparer<Tool>.Equals(Tool x, Tool y)
        {
            if (x.ClassID == y.ClassID)
            {
                return true;
            }
            return false;
        }

        int IEqualityComparer<Tool>.GetHashCode(Tool obj)
        {
            // Hashes only ClassID, matching Equals, so tools that compare equal always get equal
            // hash codes.
            return obj.ClassID.GetHashCode();
        }

        #endregion
    }
}
