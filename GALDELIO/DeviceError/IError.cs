using System;

namespace DeviceError
{
    /// <summary>
    /// One error entry: what happened, how bad, where and when.
    /// </summary>
    public interface IError
    {
        string Descr { get; }
        ELevel Level { get; }
        CErrCode Code { get; }
        DateTime Time { get; }
        int Line { get; }
        string File { get; }
        bool IsErr();

        /// <summary>
        /// Severity; the names of the several generations of callers stand side by side.
        /// </summary>
        public enum ELevel
        {
            EL_INFO, INFO = EL_INFO,
            WARN, EL_WARN = WARN,
            EL_ERROR, eERROR = EL_ERROR, ERR_CRIT = EL_ERROR,
            EL_FATAL, FATAL = EL_FATAL
        }
    }
}
