/*
 * Conveyor carrier state. CARRIER_LOADING is 0 and so the default value.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: ConveyorState
    
    public enum ConveyorState
    {
        CARRIER_LOADING = 0,

        CARRIER_UNLOADING = 1,
    }
    
    #endregion
}
