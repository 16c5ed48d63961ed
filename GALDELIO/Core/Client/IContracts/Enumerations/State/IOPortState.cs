/*
 * Port level: OFF is 0 and the default, ON is 1, Undefined is 2.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: IOPortState
    
    public enum IOPortState
    {
        OFF = 0,

        ON = 1,

        Undefined = 2,
    }
    
    #endregion
}
