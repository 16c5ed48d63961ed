/*
 * Treats two Material objects as equal when their GUIDs match, and hashes by GUID too, so a set or
 * dictionary using this comparer merges different instances that share a GUID.
 */
using System.Collections.Generic;

namespace GALDELIO.Core.ToolLibrary
{
    internal class MaterialIDComparer : IEqualityComparer<Material>
    {
        #region IEqualityComparer<Material> Members

        bool IEqualityComparer<Material>.Equals(Material x, Material y)
        {
            // A null on either side returns false, even when both are null, so null never equals
            // null here.
            if (null == x)
                return false;

            if (null == y)
                return false;

            if(x.GUID == y.GUID)
                return true;

            return false;
        }

        int IEqualityComparer<Material>.GetHashCode(Material obj)
        {
            return obj.GUID.GetHashCode();
        }

        #endregion
    }
}
