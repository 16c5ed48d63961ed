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
        TASK
    }
}
