using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// How an operation ended. Callers name the committed end under several names.
    /// </summary>
    [ComVisible(false)]
    public enum ExecutionStatus
    {
        NotExecuting,
        Executing,
        Canceled,
        Commited,
        Failed,
        Cancelled = Canceled,
        // A cancel (OperationController.Abort) is the abort that callers wait for under this name
        // (a child operation closed by its user).
        Aborted = Canceled,
        ABORTED = Aborted,
        Finished = Commited,
        Success = Commited,
        COMMITTED = Commited,
        ES_COMMITTED = Commited,
        Successful = Commited,
        // The end the product UI layer's (034) placement tells apart when it is aborted.
        TimeOut = Failed + 1,
        // The end the product machine logic (034) waits for after a dialog operation.
        Completed = Commited
    }
}
