#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: PenState
    
    /// <summary>
    /// DOWN is 0, so an unset pen reads as down.
    /// </summary>
    public enum PenState
    {
        DOWN = 0,

        UP = 1,
        Away = 2,
        Down = DOWN,
        LOWERED = 3,
        Off = 4,
        On = 5,
        PEN_DOWN = 6,
        PEN_UP = 7,
        PenDown = 8,
        PenSuspend = 9,
        PenUp = 10,
        PensUp = 11,
        PensWork = 12,
        RAISED = 13,
        SpindleOn = 14,
        UNKNOWN = 15,
        Unknown = 16,
        Up = UP,
        Work = 17,
        ePenDown = 18,
        ePenUp = 19,
    }
    
    #endregion
}
