namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// Base of the machine's life-time counters kept with its settings.
    /// </summary>
    public class Settings_LifeTimeData
    {
        /// <summary>
        /// Copies the values this base holds to theOutput; it holds none of its own, the counters
        /// are kept by the machine's subclass.
        /// </summary>
        protected internal void copyBaseValuesTo(Settings_LifeTimeData theOutput)
        {
        }
    }
}
