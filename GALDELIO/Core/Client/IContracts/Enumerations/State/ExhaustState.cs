#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: ExhaustState
    
    /// <summary>
    /// OFF is 0 and is the default.
    /// </summary>
    public enum ExhaustState
    {
        OFF = 0,

        ON = 1,
        // The names the other parts give the exhaust switched on or off take ON's or OFF's value (the vacuum closed, active,
        // at full or high level ...); a state of its own (Auto, EXH_COOLDOWN) keeps its own value.
        Active = ON,
        Auto = 3,
        Automatic = 4,
        Away = 5,
        CLOSED = ON,
        Close = ON,
        EXH_COOLDOWN = 8,
        ExhaustMonitored = 9,
        FullExhaust = ON,
        High = ON,
        Inactive = 12,
        Low = 13,
        Off = OFF,
        On = ON,
        Open = OFF,
        VacuumClean = ON,
        ExhaustOn = ON,
    }
    
    #endregion
}
