/*
 * Synchronisation mode. ASYNC is 0 and therefore the default value.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    #region Enumerations: SyncMode
    
    public enum SyncMode
    {
        ASYNC = 0,

        SYNC = 1,
    }
    
    #endregion
}
