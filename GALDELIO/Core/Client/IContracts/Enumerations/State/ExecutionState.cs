/*
 * Execution states. ABORTED is 0 and the default, and Stopped aliases STOPPED, both 2.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: ExecutionState
    
    public enum ExecutionState
    {
        ABORTED = 0,

        RUNNING = 1,

        STOPPED = 2,

        Stopped = STOPPED,

        Undefined = 3,
    }
    
    #endregion
}
