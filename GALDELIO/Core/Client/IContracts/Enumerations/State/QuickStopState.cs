/*
 * Quick stop states. On aliases ENABLED, both 0 and the default; Undefined is 2.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: QuickStopState
    
    public enum QuickStopState
    {
        ENABLED = 0,

        DISABLED = 1,

        On = ENABLED,

        Undefined = 2,
    }

    #endregion
}
