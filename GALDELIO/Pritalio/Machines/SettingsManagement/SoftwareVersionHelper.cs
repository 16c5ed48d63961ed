namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// What a version of the settings software supports.
    /// </summary>
    internal static class SoftwareVersionHelper
    {
        /// <summary>
        /// Probing by the tool depth sensor: no software version known here supports it, so every
        /// version answers no.
        /// </summary>
        internal static bool IsToolDepthSensorProbingSupported(string theSoftwareVersion)
        {
            return false;
        }
    }
}
