/*
 * Motion controller kinds numbered 0 to 11, with MOTIONBUS as the default. These values are
 * unrelated to SystemCollection, where RTC5 is 4100.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: MotionSystemType
    
    public enum MotionSystemType
    {
        MOTIONBUS = 0,

        RHOTHOR = 1,

        RHOTHOR_ETHERNET = 2,

        RTC3 = 3,

        RTC4 = 4,

        RTC5 = 5,

        SMCU1 = 6,

        SMCU2 = 7,

        SMCU2_GANTRY = 8,

        SMCU2_PRITALIO = 9,

        SMCU3 = 10,

        CTI = 11
    }
    
    #endregion
}
