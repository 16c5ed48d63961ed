#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: DialogState
    
    /// <summary>
    /// HIDE is 0 and is the default.
    /// </summary>
    public enum DialogState
    {
        HIDE = 0,

        SHOW = 1,

        SHOWMODAL = 2,
    }
    
    #endregion
}
