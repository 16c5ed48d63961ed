/*
 * Numbers the kinds of device error. GENERAL is 0 and POWER_REGULATION 10, then one consecutive
 * run from 100 to 115 follows with no shared value, so every name has a value of its own.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: DeviceErrorType
    
    /// <summary>
    /// STATUS_n equals 100 + n, so STATUS_4 = 104. GENERAL is 0 and POWER_REGULATION is 10.
    /// </summary>
    public enum DeviceErrorType
    {
        GENERAL = 0,

        POWER_REGULATION = 10,

        STATUS_0 = 100,

        STATUS_1 = 101,

        STATUS_2 = 102,

        STATUS_3 = 103,

        STATUS_4 = 104,

        STATUS_5 = 105,

        STATUS_6 = 106,
        /// <summary>
        /// The DEVICE_ERROR_ names continue the STATUS_ count, so 107 is DEVICE_ERROR_CLEARABLE and
        /// no STATUS_7 exists. DEVICE_ERROR_NONE is 110, not the zero value.
        /// </summary>
        DEVICE_ERROR_CLEARABLE = 107,
        DEVICE_ERROR_FATAL = 108,
        DEVICE_ERROR_INVALID_PROCESS_DATA = 109,
        DEVICE_ERROR_NONE = 110,
        DEVICE_ERROR_NOT_CLEARABLE = 111,
        DEVICE_ERROR_PROCESSING = 112,
        DEVICE_ERROR_PROCESSING_ACTIVE = 113,
        DEVICE_ERROR_SENSOR = 114,
        DEVICE_ERROR_TOOL_FAILURE = 115,
    }
    
    #endregion
}
