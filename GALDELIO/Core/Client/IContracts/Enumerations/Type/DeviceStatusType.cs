/*
 * Names the kinds of status a device can report. Most sit in blocks of a hundred up to THG_SERVO
 * (800); further kinds are numbered 801–816, and two names are aliases.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: DeviceStatusType
    
    /// <summary>
    /// Values are not in declared order: EXTENDED_STATUS (20) appears after DIODE2_SERVO (120).
    /// GENERAL is 1, so no member is 0.
    /// </summary>
    public enum DeviceStatusType
    {
        GENERAL = 1,

        DIGITAL_INTERFACE = 10,

        DIODE = 100,

        DIODE1_SERVO = 110,

        DIODE2_SERVO = 120,

        EXTENDED_STATUS = 20,

        FAULT = 200,

        LASER_ROD_SERVO = 300,

        RESERVOIR = 400,

        SAFETY_INTERLOCK = 500,

        SHG_SERVO = 600,

        TEMP_SERVO_TIGHT_LOCK = 700,

        THG_SERVO = 800,
        /// <summary>
        /// ActualStatus through ServiceMode count up from 801 to 816 in name order; the two aliases
        /// between DeviceStatus and LASER_CONTROL_STATUS take no number from this run.
        /// </summary>
        ActualStatus = 801,
        DEVICE_STATUS_ERROR = 802,
        DEVICE_STATUS_GOHOME = 803,
        DEVICE_STATUS_IDLE = 804,
        DEVICE_STATUS_LIFT_MOTOR = 805,
        DEVICE_STATUS_MACHINING = 806,
        DEVICE_STATUS_NONE = 807,
        DEVICE_STATUS_SERVICE_PUNCHING_RETRACT = 808,
        DEVICE_STATUS_TOOL_CHANGE = 809,
        DEVICE_STATUS_WARNING = 810,
        DeviceStatus = 811,
        /// <summary>
        /// DigitalInterface and ExtendedStatus take 10 and 20, so they equal DIGITAL_INTERFACE and
        /// EXTENDED_STATUS, and Enum.ToString on those values may print either name.
        /// </summary>
        DigitalInterface = DIGITAL_INTERFACE,
        ExtendedStatus = EXTENDED_STATUS,
        LASER_CONTROL_STATUS = 812,
        LASER_MACHINE_STATUS = 813,
        Laser = 814,
        OverTemperatureWarning = 815,
        ServiceMode = 816,
    }
    
    #endregion
}
