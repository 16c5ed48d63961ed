/*
 * Calibration modes for two scanner controller kinds: three RTC auto-calibration values, then
 * three RHOTOR cell modes. RTC_AUTOCAL_REFERENCE is the default.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    #region Enumerations: CalibrationMode
    
    public enum CalibrationMode
    {
        RTC_AUTOCAL_REFERENCE = 0,

        RTC_AUTOCAL_CALIBRATE = 1,

        RTC_AUTOCAL_OFF = 2,

        RHOTOR_MULTICELL = 3,

        RHOTOR_SINGLECELL = 4,

        RHOTOR_MULTICELL_3D = 5,
    }
    
    #endregion
}
