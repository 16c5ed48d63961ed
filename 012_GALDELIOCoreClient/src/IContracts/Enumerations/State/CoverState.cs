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
    }
    
    #endregion
}
