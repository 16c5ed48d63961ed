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
        Close = 3,
        Closed = CLOSED,
        CoverClose = 4,
        CoverClosed = 5,
        CoverOpen = 6,
        GatedCoverOpened = 7,
        Locked = 8,
        OK = CLOSED,
        Open = OPEN,
        Opened = 10,
        Transition = 11,
        Undefined = 12,
        Unknown = UNKNOWN,
    }
    
    #endregion
}
