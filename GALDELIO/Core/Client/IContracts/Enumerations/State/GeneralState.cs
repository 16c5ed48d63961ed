/*
 * Generic on and off state. OFF is 0 and so the default.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: GeneralState
    
    public enum GeneralState
    {
        OFF = 0,

        ON = 1,
    }
    
    #endregion
}
