/*
 * Treats two tool tasks as equal when their tool class ID, material GUID and spindle type, joined
 * with +, give the same text.
 */
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Comparer for two pritalio tools
    /// </summary>
    public class PritalioTaskComparer : IEqualityComparer<ToolTask>
    {
        #region Implements IEqulityComparer<ToolTask>
        bool IEqualityComparer<ToolTask>.Equals(ToolTask x, ToolTask y)
        {
            return
                (x.ToolClass.ClassID + x.Material.GUID + x.SpindleType).ToString() ==
                (y.ToolClass.ClassID + y.Material.GUID + y.SpindleType).ToString();
        }

        int IEqualityComparer<ToolTask>.GetHashCode(ToolTask obj)
        {
            // Hashes the same three-part combination that Equals compares as text.
            return (obj.ToolClass.ClassID + obj.Material.GUID + obj.SpindleType).GetHashCode();
        }
        #endregion
    }
}
