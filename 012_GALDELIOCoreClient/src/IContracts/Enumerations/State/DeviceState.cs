#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: DeviceState
    
    /// <summary>
    /// The hundreds group each pair: connection 100s, fault 200s, simulation 300s. In the fault
    /// pair, NO_FAULT is 200 and FAULT is 201, the reverse of the order of the others.
    /// </summary>
    public enum DeviceState
    {
        CONNECTED = 100,

        NOT_CONNECTED = 101,

        FAULT = 201,

        NO_FAULT = 200,

        SIMULATION_ON = 300,

        SIMULATION_OFF = 301,
    }
    
    #endregion
}
