/*
 * System families grouped by value range. UNKNOWN is 0 and the default, and SIMULATOR is 100.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    #region Enumerations: SystemCollection
    
    public enum SystemCollection
    {
        SIMATIC = 2000,

        TWINCAT = 2100,

        RHOTHOR = 4000,

        RTC5 = 4100,

        CAA = 5000,

        MICROSCANMS3 = 6000,

        IP = 7000,

        UNKNOWN = 0,

        SIMULATOR = 100,
    }
    
    #endregion
}
