using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of OperationState.
    /// </summary>
    [ComVisible(false)]
    public enum OperationState
    {
        /// <summary>
        /// Values come from declaration order starting at Inactive = 0; insert new states only at
        /// the end.
        /// </summary>
        Inactive,
        Waiting,
        Running,
        Suspended,

        // Names under which the UI layers (025, 029, 034) read the same states.
        Idle = Inactive,
        Active = Running, ACTIVE = Running, InProgress = Running, Started = Running,
        SUSPENDED = Suspended,
        Completed = Inactive,
        Executed = Running,
        View = Running,
        // Name under which the rubout operation (029) reads a successful start.
        Done = Running,
        // Names of the waiting and the stopped state; the operation stack sets STOPPED.
        LATENT = Waiting,
        STOPPED = Inactive,
        // States the UI layer (025) reads that no operation here enters.
        PreviewCalculated = Suspended + 1,
        WriteCompleted
    }
}
