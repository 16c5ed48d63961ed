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
        // The names the other parts give a hidden, shown or modal dialog take HIDE's, SHOW's or SHOWMODAL's value; a state
        // of its own keeps its own value.

        CONNECT_ONLY = 3,
        Hidden = HIDE,
        INVISIBLE = HIDE,
        Input = 6,
        MODAL = SHOWMODAL,
        NORMAL = SHOW,
        StateRestoreDefault = 9,
        Visible = SHOW,
    }
    
    #endregion
}
