/*
 * Handshaking switch with OFF as 0 and the default. NoHandshaking, at 2, is a distinct third
 * value.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: HandshakingState
    
    public enum HandshakingState
    {
        OFF = 0,

        ON = 1,

        NoHandshaking = 2,
    }
    
    #endregion
}
