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
        // The names the other parts give the lowered or raised pen take DOWN's or UP's value, so a state set under one
        // name is found where another part tests it under another; a state of its own keeps its own value.
        Away = 2,
        Down = DOWN,
        LOWERED = DOWN,
        Off = UP,
        On = DOWN,
        PEN_DOWN = DOWN,
        PEN_UP = UP,
        PenDown = DOWN,
        PenSuspend = 9,
        PenUp = UP,
        PensUp = UP,
        PensWork = DOWN,
        RAISED = UP,
        SpindleOn = 14,
        UNKNOWN = 15,
        Unknown = UNKNOWN,
        Up = UP,
        Work = UP,
        ePenDown = DOWN,
        ePenUp = UP,
    }
    
    #endregion
}
