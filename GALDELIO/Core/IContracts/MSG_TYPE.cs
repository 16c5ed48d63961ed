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
        MSG_ERROR = ERROR, MSG_WARNING = WARNING, MSG_NOTE = INFO, MSG_NOTE2 = SERVICE, MSG_INTERNAL = TASK, MSG_RECOGNIZED = CRITICAL,

        // Names under which the UI layers (025, 029, 034) write the same types.
        Critical = CRITICAL, MSG_CRITICAL = CRITICAL, MT_CRITICAL = CRITICAL, MSG_TYPE_FATAL = CRITICAL,
        Error = ERROR, error = ERROR, ERR = ERROR, err = ERROR, E = ERROR, eERROR = ERROR, ERR_GENERAL = ERROR,
        ERR_MESSAGE = ERROR, ERR_MSG = ERROR, ERROR_MESSAGE = ERROR, ErrorMessage = ERROR, MESSAGE_ERROR = ERROR,
        TYPE_ERROR = ERROR, MSG_TYPE_ERROR = ERROR, MT_ERROR = ERROR, MT_Error = ERROR, mtERROR = ERROR, ELM_ERROR = ERROR,
        EXCEPTION = ERROR, Exception = ERROR, EXC = ERROR, MSG_EXCEPTION = ERROR, MT_EXCEPTION = ERROR,
        Warning = WARNING, warning = WARNING, WARN = WARNING, WRN = WARNING, WRN_GENERAL = WARNING, MSG_WARN = WARNING,
        MESSAGE_WARNING = WARNING, TYPE_WARNING = WARNING, MSG_TYPE_WARNING = WARNING, MT_WARNING = WARNING, mtWARNING = WARNING,
        eWARNING = WARNING, ELM_WARNING = WARNING,
        Info = INFO, info = INFO, INF = INFO, INF_GENERAL = INFO, INFORMATION = INFO, Information = INFO, MSG_INFO = INFO,
        MSG_INFORM = INFO, MSG_INFORMATION = INFO, MESSAGE_INFO = INFO, MSG_TYPE_INFO = INFO, MT_INFO = INFO, MT_INFORMATION = INFO,
        MT_Information = INFO, MTYPE_INFORMATION = INFO, eINFO = INFO, ELM_INFO = INFO,
        Service = SERVICE, SERVICE_MESSAGE = SERVICE, ELM_QUESTION = SERVICE,
        ELM_TASK = TASK,

        // Names under which the 2D base layer's phase, layer, camera, rule-check and report code (029) writes the same types.
        Success = INFO,
        V = INFO,
        MSG_SUCCESS = INFO,
        MSG_DEBUG = TASK,
        MSG_TYPE_DETAIL = SERVICE,
        // Names under which the operations (025) write the same types.
        NOTIFY = INFO,
        Notice = INFO,
        HINT = INFO,
        LOG = SERVICE,
        INGORE = ERROR,
        MSG_SEVERE = CRITICAL,
        DEBUG = TASK,
        // Names under which the geometry operations (029) write the same types.
        MSG_BAD = ERROR,
        MSG_GOOD = INFO,
        SUCCESS = INFO,
        eMESSAGE = INFO,
        // Names under which the import operations (029) write the same types.
        MSG_AUTO = INFO,
        MSG_USER = INFO,
        MESSAGE = INFO,
        DEBUG_DEV = TASK,
        // Names that the product UI layer (034) uses.
        MACHINE_MESSAGE = INFO,
        USER_MESSAGE = INFO,
        RPWarning = WARNING,
        RPError = ERROR,

        // Names under which the technology dialog and rule check (034) write report lines.
        MSG_TITLE = INFO,
        LINK = INFO,
        CustomMsg = INFO
    }
}
