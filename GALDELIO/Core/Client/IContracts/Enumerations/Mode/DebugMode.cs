/*
 * Debug switch where ON is 0, so an unset value reads as on. Off aliases OFF.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    #region Enumerations: DebugMode
    
    public enum DebugMode
    {
        ON = 0,

        OFF = 1,

        Off = OFF,

        Undefined = 2,
    }
    
    #endregion
}
