namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// Timings of the machine's auxiliaries kept with its settings.
    /// </summary>
    public class Settings_Timing
    {
        /// <summary>
        /// With a vacuum table mounted, the vacuum cleaner runs on this long after it is switched off (s).
        /// </summary>
        public double VacuumTable_SoftSwitchOffTime_s { get; set; }
    }
}
