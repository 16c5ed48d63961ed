/*
 * Emergency stop states. ENABLED is 0, so a default value reads as enabled; Undefined is 3.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: EmergencyStopState
    
    public enum EmergencyStopState
    {
        ENABLED = 0,

        DISABLED = 1,

        Locked = 2,

        Undefined = 3,
    }

    #endregion
}
