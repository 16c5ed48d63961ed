namespace GALDELIO.Core.IPGYLPB1
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings. The laser's device info, status and warning texts.
    /// </summary>
    internal class GALDELIOResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Core.IPGYLPB1.GALDELIOResources", typeof(GALDELIOResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string STR_CANNOT_ESTABLISH_CONNECTION => ResourceManager.GetString("STR_CANNOT_ESTABLISH_CONNECTION", Culture);

        internal static string STR_CONNECTION_STATUS => ResourceManager.GetString("STR_CONNECTION_STATUS", Culture);

        internal static string STR_CURRENT_ERROR_CODE => ResourceManager.GetString("STR_CURRENT_ERROR_CODE", Culture);

        internal static string STR_DEVICE_ERROR => ResourceManager.GetString("STR_DEVICE_ERROR", Culture);

        internal static string STR_HIGH_PEAK_WARNING => ResourceManager.GetString("STR_HIGH_PEAK_WARNING", Culture);

        internal static string STR_HIGH_TEMPERATURE => ResourceManager.GetString("STR_HIGH_TEMPERATURE", Culture);

        internal static string STR_LASER_LIMIT_WARNING => ResourceManager.GetString("STR_LASER_LIMIT_WARNING", Culture);

        internal static string STR_LIMIT_LASER => ResourceManager.GetString("STR_LIMIT_LASER", Culture);

        internal static string STR_REDUCED_PULSE => ResourceManager.GetString("STR_REDUCED_PULSE", Culture);
    }
}
