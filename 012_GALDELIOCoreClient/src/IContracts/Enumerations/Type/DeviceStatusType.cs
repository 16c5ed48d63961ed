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
    }
    
    #endregion
}
