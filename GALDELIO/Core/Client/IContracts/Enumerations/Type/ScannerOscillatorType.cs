/*
 * Oscillator sources 0 to 4 with RTC as the default. RHOTOR_1 to RHOTOR_3 take 2 to 4.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: ScannerOscillatorType
    
    public enum ScannerOscillatorType
    {
        RTC = 0,

        RTC_STANDBY = 1,

        RHOTOR_1 = 2,

        RHOTOR_2 = 3,

        RHOTOR_3 = 4,
    }
    
    #endregion
}
