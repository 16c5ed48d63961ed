/*
 * Client readiness. NOT_READY is 0, so an unset state reads as not ready.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: ClientState
    
    public enum ClientState
    {
        NOT_READY = 0,

        READY = 1,
    }
    
    #endregion
}
