/*
 * Classifies messages. Eight base kinds step by 10 from ERROR (10) to SERVICE (80); after them
 * come further kinds counted up from 81 to 129 and aliases that reuse a base value.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: InfoType
    
    /// <summary>
    /// Kinds step by 10. No member is 0, so default(InfoType) is unnamed.
    /// </summary>
    public enum InfoType
    {
        ERROR = 10,

        FAULT = 20,

        WARNING = 30,

        STATUS = 40,

        INFORMATION = 50,

        RESPONSE = 60,

        EXCEPTION = 70,

        SERVICE = 80,
        // A second spelling of an error or information takes its value above, so the fault monitor and the
        // message views treat it as that type.
        AttentionInfoOnly = 81,
        CLEAR = 82,
        CPRO_STATE_CHANGED = 83,
        CanculcateWorkingHorizon = 84,
        ClientInfo = 85,
        Critical = 86,
        DONE = 87,
        Data = 88,
        DispenserEmpty = 89,
        /// <summary>
        /// ERR, Error, INFO_Information, Info, Inform, Information, Status and Warning are the
        /// aliases. Every other added name is a new number, so Success (121), FatalError (97) and
        /// Critical (86) are kinds separate from the base eight.
        /// </summary>
        ERR = ERROR,
        ERROR_SOFTFRAME_NOT_SET = 91,
        EmergencyStop = 92,
        Error = ERROR,
        ErrorGroup = 93,
        ErrorWithRetryCancel = 94,
        ExternalStop = 95,
        FastStop = 96,
        FatalError = 97,
        FiducialNotFound = 98,
        HARDWARE_STARTUP = 99,
        /// <summary>
        /// The added numbers pass 100 here. They are ordinals, not steps of 10, so a test such as
        /// value % 10 == 0 for the base kinds also matches 100, 110 (MachineStateChanged) and 120
        /// (RefHoleOutsideStripArea).
        /// </summary>
        HOST_APPLICATION_MONITOR_STATUS = 100,
        HardwareError = 101,
        INFO_Information = INFORMATION,
        Info = INFORMATION,
        InfoError = 104,
        InfoInternal = 105,
        InfoOperation = 106,
        Inform = INFORMATION,
        Information = INFORMATION,
        InitializationStop = 108,
        Log = 109,
        MachineStateChanged = 110,
        ManualToolExchange = 111,
        Message = 112,
        Movement = 113,
        NORMAL_INFO = 114,
        NoSettingsFoundOnMachine = 115,
        Question = 116,
        QuickstopOccured = 117,
        READY = 118,
        ReceivedData = 119,
        RefHoleOutsideStripArea = 120,
        Status = STATUS,
        Success = 121,
        ToolHolderMagazineChanged = 122,
        ToolNotValid = 123,
        Trace = 124,
        UnexpectedException = 125,
        UnsuccessfulOperation = 126,
        VF = 127,
        Warning = WARNING,
        headactivated = 128,
        mtCaption = 129,
    }
    
    #endregion
}
