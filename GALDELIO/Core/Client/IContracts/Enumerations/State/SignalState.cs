/*
 * Signal level where HIGH is 0 and the default, and LOW is 1.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: SignalState
    
    public enum SignalState
    {
        HIGH = 0,

        LOW = 1,
    }
    
    #endregion
}
