/*
 * Operating modes of the PLC, spaced ten apart in hexadecimal: 0x000A is 10, 0x0014 is 20, and so
 * on up to SYSTEMTEST_10 at 0x0096, which is 150. Undefined at 0 and Stop at 1 sit below this
 * plan, so Undefined is the default.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    #region Enumerations: PLCOperatingMode
    /// <summary>
    /// Numbering plan for the operating modes
    /// </summary>
    public enum PLCOperatingMode
    {
        AUTOMATIC = 0x000A,
        SETUP = 0x0014,
        SERVICE = 0x001E,
        STARTUP = 0x0028,
        SHUTDOWN = 0x0032,
        SYSTEMTEST_1 = 0x003C,
        SYSTEMTEST_2 = 0x0046,
        SYSTEMTEST_3 = 0x0050,
        SYSTEMTEST_4 = 0x005A,
        SYSTEMTEST_5 = 0x0064,
        SYSTEMTEST_6 = 0x006E,
        SYSTEMTEST_7 = 0x0078,
        SYSTEMTEST_8 = 0x0082, 
        SYSTEMTEST_9 = 0x008C,
        SYSTEMTEST_10 = 0x0096,
        Undefined = 0,
        Stop = 1,
    }
    
    #endregion
}
