using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines
{
    /// <summary>
    /// Message keys and script commands of the machines. A key's value is the key itself; a script
    /// command's text is read from the machine's resources.
    /// </summary>
    public static class StringConsts
    {
        public const string MessageBox_WATCHDOG_WARMUP_ERROR = "MessageBox_WATCHDOG_WARMUP_ERROR";

        /// <summary>Script command that sets the pen-down velocity.</summary>
        public static string LPSetPenDownVelocity_mmps_2DX(double theVelocity)
        {
            return string.Format(Machine2D.FormatProvider, PritalioMachineResources.GetString("LPSetPenDownVelocity_mmps_2DX"), theVelocity);
        }
    }
}
