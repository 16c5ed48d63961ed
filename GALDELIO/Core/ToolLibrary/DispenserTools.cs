namespace GALDELIO.Core.ToolLibrary
{

    /// <summary>
    /// Available dispenser tools
    /// </summary>
    public enum DispenserTools
    {
        /// <summary>
        /// 06-0-026-84
        /// </summary>
        DispenserTip_026,

        /// <summary>
        /// 06-0-043-84
        /// </summary>
        DispenserTip_043,

        /// <summary>
        /// 06-0-062-84
        /// </summary>
        DispenserTip_062,

        /// <summary>
        /// 06-0-092-84
        /// </summary>
        DispenserTip_092,

        /// <summary>
        /// 06-0-122-84
        /// </summary>
        DispenserTip_122,

        /// <summary>
        /// 06-0-161-84
        /// </summary>
        DispenserTip_161,

        /// <summary>
        /// Unknown dispenser tool
        /// </summary>
        UNKNOWN
    }
}
