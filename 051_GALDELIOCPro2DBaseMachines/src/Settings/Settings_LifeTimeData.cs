namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// Base of the machine's life-time counters kept with its settings.
    /// </summary>
    public class Settings_LifeTimeData
    {
    }
}
