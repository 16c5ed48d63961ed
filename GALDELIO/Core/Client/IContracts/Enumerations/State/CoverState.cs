#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: CoverState
    
    /// <summary>
    /// UNKNOWN is 0, so an unset cover never reads as closed.
    /// </summary>
    public enum CoverState
    {
        UNKNOWN = 0,

        OPEN = 1,

        CLOSED = 2,
        // The names the other parts give an open, closed or unknown cover take OPEN's, CLOSED's or UNKNOWN's value; a state
        // of its own (Locked, Transition) keeps its own value.
        Close = CLOSED,
        Closed = CLOSED,
        CoverClose = CLOSED,
        CoverClosed = CLOSED,
        CoverOpen = OPEN,
        GatedCoverOpened = OPEN,
        Locked = 8,
        OK = CLOSED,
        Open = OPEN,
        Opened = OPEN,
        Transition = 11,
        Undefined = UNKNOWN,
        Unknown = UNKNOWN,
    }
    
    #endregion
}
