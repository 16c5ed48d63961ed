/*
 * Signal light colours in alphabetical order, BLUE 0 to YELLOW 4. OFF is 2, so the default is
 * BLUE.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: SignalLightState
    
    public enum SignalLightState
    {
        BLUE = 0,

        GREEN = 1,

        OFF = 2,

        RED = 3,

        YELLOW = 4,
    }
    
    #endregion
}
