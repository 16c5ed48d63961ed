using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of MSG_TYPE.
    /// </summary>
    [ComVisible(false)]
    public enum MSG_TYPE : int
    {
        /// <summary>
        /// Values run from 0 in declaration order, so reordering changes stored or compared
        /// numbers.
        /// </summary>
        CRITICAL,
        ERROR,
        WARNING,
        INFO,
        SERVICE,
        TASK,

        // Names under which the message view (026) and its callers write the same types.
        MSG_ERROR = ERROR, MSG_WARNING = WARNING, MSG_NOTE = INFO, MSG_NOTE2 = SERVICE, MSG_INTERNAL = TASK, MSG_RECOGNIZED = CRITICAL
    }
}
