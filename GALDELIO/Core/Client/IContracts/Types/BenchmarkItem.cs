/*
 * Value type with three public fields. The time stamp is a string, and a default instance has null
 * strings and ID 0.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Types
{
    #region Structures: BenchmarkItem
    
    public struct BenchmarkItem
    {
        public int aID;

        public string aDescription;

        public string aTimeStamp;
    }
    
    #endregion
}
