namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// Base of the machine's life-time counters kept with its settings.
    /// </summary>
    public class Settings_LifeTimeData
    {
        /// <summary>
        /// Distances the axes have travelled (µm).
        /// </summary>
        public ulong TotalDistanceX_um { get; set; }

        public ulong TotalDistanceY_um { get; set; }

        public ulong TotalDistanceZ_um { get; set; }

        public ulong TotalDistanceZ2_um { get; set; }

        /// <summary>
        /// Time the vacuum cleaner has run (s).
        /// </summary>
        public uint TotalVacuumTime_s { get; set; }

        /// <summary>
        /// Copies the values this base holds to theOutput; the other counters are kept by the
        /// machine's subclass.
        /// </summary>
        protected internal void copyBaseValuesTo(Settings_LifeTimeData theOutput)
        {
            theOutput.TotalDistanceX_um = TotalDistanceX_um;
            theOutput.TotalDistanceY_um = TotalDistanceY_um;
            theOutput.TotalDistanceZ_um = TotalDistanceZ_um;
            theOutput.TotalDistanceZ2_um = TotalDistanceZ2_um;
            theOutput.TotalVacuumTime_s = TotalVacuumTime_s;
        }
    }
}
