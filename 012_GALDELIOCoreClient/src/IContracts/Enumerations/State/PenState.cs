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
    }
    
    #endregion
}
