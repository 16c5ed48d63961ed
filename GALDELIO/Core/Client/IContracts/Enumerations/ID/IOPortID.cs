/*
 * Identifiers for digital and analog I/O ports of two controller families, numbered 0 to 66
 * without gaps. Each digital group begins with an unindexed name followed by indexed names, so the
 * index in a name is not its value: RTC_8BIT_OUT_3 is 4 and RTC_16BIT_IN_3 is 13. Inserting a
 * member would shift every later value.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.ID
{
    #region Enumerations: IOPortID
    
    public enum IOPortID
    {
        /// <summary>
        /// Zero is the default of an unset IOPortID, so an uninitialised field reads as this
        /// unindexed group name.
        /// </summary>
        RTC_8BIT_OUT = 0,

        RTC_8BIT_OUT_0 = 1,

        RTC_8BIT_OUT_1 = 2,

        RTC_8BIT_OUT_2 = 3,

        RTC_8BIT_OUT_3 = 4,

        RTC_8BIT_OUT_4 = 5,

        RTC_8BIT_OUT_5 = 6,

        RTC_8BIT_OUT_6 = 7,

        RTC_8BIT_OUT_7 = 8,

        /// <summary>
        /// Sixteen indexed names follow, 0 through 15, with values 10 to 25; the value is the index
        /// plus 10.
        /// </summary>
        RTC_16BIT_IN = 9,

        RTC_16BIT_IN_0 = 10,

        RTC_16BIT_IN_1 = 11,

        RTC_16BIT_IN_2 = 12,

        RTC_16BIT_IN_3 = 13,

        RTC_16BIT_IN_4 = 14,

        RTC_16BIT_IN_5 = 15,

        RTC_16BIT_IN_6 = 16,

        RTC_16BIT_IN_7 = 17,

        RTC_16BIT_IN_8 = 18,

        RTC_16BIT_IN_9 = 19,

        RTC_16BIT_IN_10 = 20,

        RTC_16BIT_IN_11 = 21,

        RTC_16BIT_IN_12 = 22,

        RTC_16BIT_IN_13 = 23,

        RTC_16BIT_IN_14 = 24,

        RTC_16BIT_IN_15 = 25,

        /// <summary>
        /// The index plus 27 gives the value, so RTC_16BIT_OUT_15 is 42.
        /// </summary>
        RTC_16BIT_OUT = 26,

        RTC_16BIT_OUT_0 = 27,

        RTC_16BIT_OUT_1 = 28,

        RTC_16BIT_OUT_2 = 29,

        RTC_16BIT_OUT_3 = 30,

        RTC_16BIT_OUT_4 = 31,

        RTC_16BIT_OUT_5 = 32,

        RTC_16BIT_OUT_6 = 33,

        RTC_16BIT_OUT_7 = 34,

        RTC_16BIT_OUT_8 = 35,

        RTC_16BIT_OUT_9 = 36,

        RTC_16BIT_OUT_10 = 37,

        RTC_16BIT_OUT_11 = 38,

        RTC_16BIT_OUT_12 = 39,

        RTC_16BIT_OUT_13 = 40,

        RTC_16BIT_OUT_14 = 41,

        RTC_16BIT_OUT_15 = 42,

        /// <summary>
        /// The analog outputs have no unindexed group name, and the value is the number minus 42
        /// plus 42's offset: RTC_ANALOG3_OUT is 45.
        /// </summary>
        RTC_ANALOG1_OUT = 43,

        RTC_ANALOG2_OUT = 44,

        RTC_ANALOG3_OUT = 45,

        RTC_ANALOG4_OUT = 46,

        RTC_ANALOG5_OUT = 47,

        RTC_ANALOG6_OUT = 48,

        /// <summary>
        /// The RHOTHOR output indices map to 50 to 57 and the input indices to 59 to 66.
        /// </summary>
        RHOTHOR_8BIT_OUT = 49,

        RHOTHOR_8BIT_OUT_0 = 50,

        RHOTHOR_8BIT_OUT_1 = 51,

        RHOTHOR_8BIT_OUT_2 = 52,

        RHOTHOR_8BIT_OUT_3 = 53,

        RHOTHOR_8BIT_OUT_4 = 54,

        RHOTHOR_8BIT_OUT_5 = 55,

        RHOTHOR_8BIT_OUT_6 = 56,

        RHOTHOR_8BIT_OUT_7 = 57,

        RHOTHOR_8BIT_IN = 58,

        RHOTHOR_8BIT_IN_0 = 59,

        RHOTHOR_8BIT_IN_1 = 60,

        RHOTHOR_8BIT_IN_2 = 61,

        RHOTHOR_8BIT_IN_3 = 62,

        RHOTHOR_8BIT_IN_4 = 63,

        RHOTHOR_8BIT_IN_5 = 64,

        RHOTHOR_8BIT_IN_6 = 65,

        RHOTHOR_8BIT_IN_7 = 66,
    }
    
    #endregion
}
