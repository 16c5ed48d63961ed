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
        ACTIVATE = 2,
        AlwaysOff = 3,
        Close = 4,
        Connect = 5,
        Disabled = 6,
        Disconnect = 7,
        Down = 8,
        Enable = 9,
        Enabled = 10,
        InvertedMode = 11,
        NormalMode = 12,
        Off = OFF,
        On = ON,
        Open = 13,
        SwitchOff = 14,
        SwitchOn = 15,
        SwitchState_Active = 16,
        SwitchState_Inactive = 17,
        Switch_iLock0 = 18,
        SwitchedOff_0 = 19,
        TurnedOff = 20,
        Up = 21,
    }
    
    #endregion
}
