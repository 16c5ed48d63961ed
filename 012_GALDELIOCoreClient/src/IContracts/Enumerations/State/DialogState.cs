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

        CONNECT_ONLY = 3,
        Hidden = 4,
        INVISIBLE = 5,
        Input = 6,
        MODAL = 7,
        NORMAL = 8,
        StateRestoreDefault = 9,
        Visible = 10,
    }
    
    #endregion
}
