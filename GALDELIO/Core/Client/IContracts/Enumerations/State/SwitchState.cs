#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: SwitchState
    
    /// <summary>
    /// OFF is 0 and is the default.
    /// </summary>
    public enum SwitchState
    {
        OFF = 0,

        ON = 1,
        // The names the other parts give a switch that is on or off take ON's or OFF's value (the air cushion closed, the
        // camera activated, the tool box's pneumatics down ...); a state of its own keeps its own value.
        ACTIVATE = ON,
        AlwaysOff = OFF,
        Close = ON,
        Connect = 5,
        Disabled = OFF,
        Disconnect = 7,
        Down = ON,
        Enable = ON,
        Enabled = ON,
        InvertedMode = 11,
        NormalMode = 12,
        Off = OFF,
        On = ON,
        Open = OFF,
        SwitchOff = OFF,
        SwitchOn = ON,
        SwitchState_Active = ON,
        SwitchState_Inactive = OFF,
        Switch_iLock0 = ON,
        SwitchedOff_0 = OFF,
        TurnedOff = OFF,
        Up = OFF,
    }
    
    #endregion
}
