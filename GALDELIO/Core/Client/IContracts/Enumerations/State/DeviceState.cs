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
        // A second name of a state above takes its value (the device test's simulation Enabled and Disabled, ON_LINE); a
        // state of its own keeps its own value.
        Connected = CONNECTED,
        DISCONNECTED = NOT_CONNECTED,
        Disabled = SIMULATION_OFF,
        Disconnected = NOT_CONNECTED,
        Enabled = SIMULATION_ON,
        Invalid = 306,
        NotConnected = NOT_CONNECTED,
        ON_LINE = CONNECTED,
        Offline = SIMULATION_ON,
        On = CONNECTED,
        SIMULATION = SIMULATION_ON,
        STATE_INIT = 311,
        STATE_NONE = 312,
        Simulation = SIMULATION_ON,
        Undefined = 314,
        Unknown = 315,
    }
    
    #endregion
}
