/*
 * Names bit rates from 75 to 128000 per second as enum members.
 */
namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    public enum BitsPerSecond
    {
        /// <summary>
        /// The members have no explicit values, so each value is its position: BPS_75 is 0 and
        /// BPS_9600 is 11, not the rate itself.
        /// </summary>
        BPS_75,

        BPS_110,

        BPS_134,

        BPS_150,

        BPS_300,

        BPS_600,

        BPS_1200,

        BPS_1800,

        BPS_2400,

        BPS_4800,

        BPS_7200,

        BPS_9600,

        BPS_14400,

        BPS_19200,

        BPS_38400,

        BPS_57600,

        BPS_115200,

        BPS_128000
    }

}
