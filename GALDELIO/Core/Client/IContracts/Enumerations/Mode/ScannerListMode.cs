/*
 * Scanner list start choice. LIST_START is 0 and so the default.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    #region Enumerations: ScannerListMode
    
    public enum ScannerListMode
    {
        LIST_START = 0,

        AUTO_START = 1,
    }
    
    #endregion
}
