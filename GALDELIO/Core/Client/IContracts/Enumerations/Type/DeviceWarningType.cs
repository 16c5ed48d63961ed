/*
 * Names the kinds of device warning with the consecutive values 0 to 9. GENERAL is the zero value,
 * and DEVICE_WARNING_NONE is 3, so "no warning" is not what an unset field holds.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: DeviceWarningType
    
    /// <summary>
    /// Only one member, GENERAL, which is 0.
    /// </summary>
    public enum DeviceWarningType
    {
        GENERAL = 0,
        DEVICE_WARNING_CLEARABLE = 1,
        DEVICE_WARNING_MATERIAL = 2,
        DEVICE_WARNING_NONE = 3,
        DEVICE_WARNING_PROCESSING = 4,
        DEVICE_WARNING_PROCESSING_ACTIVE = 5,
        DEVICE_WARNING_SETTINGS = 6,
        DEVICE_WARNING_TOOL = 7,
        DEVICE_WARNING_TOOL_SERVICE_LIFE = 8,
        Limiter = 9,
    }
    
    #endregion
}
