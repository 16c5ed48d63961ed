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
        Active = 2,
        Auto = 3,
        Automatic = 4,
        Away = 5,
        CLOSED = 6,
        Close = 7,
        EXH_COOLDOWN = 8,
        ExhaustMonitored = 9,
        FullExhaust = 10,
        High = 11,
        Inactive = 12,
        Low = 13,
        Off = OFF,
        On = ON,
        Open = 14,
        VacuumClean = 15,
        ExhaustOn = ON,
    }
    
    #endregion
}
