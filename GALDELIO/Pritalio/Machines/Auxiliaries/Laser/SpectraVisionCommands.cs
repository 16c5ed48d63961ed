namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
{
    /// <summary>
    /// A strongly-typed resource class for looking up the commands of the SpectraVision laser controller.
    /// </summary>
    internal class SpectraVisionCommands
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Auxiliaries.Laser.SpectraVisionCommands", typeof(SpectraVisionCommands).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string sv_quit => ResourceManager.GetString("sv_quit", Culture);

        internal static string sv_start_vi => ResourceManager.GetString("sv_start_vi", Culture);

        internal static string sv_disconnect => ResourceManager.GetString("sv_disconnect", Culture);

        internal static string sv_open_device => ResourceManager.GetString("sv_open_device", Culture);

        internal static string sv_power_on => ResourceManager.GetString("sv_power_on", Culture);

        internal static string sv_close_device => ResourceManager.GetString("sv_close_device", Culture);

        internal static string sv_set_mode_l => ResourceManager.GetString("sv_set_mode_l", Culture);

        internal static string sv_set_mode_h => ResourceManager.GetString("sv_set_mode_h", Culture);

        internal static string sv_query_internal_status => ResourceManager.GetString("sv_query_internal_status", Culture);
    }
}
