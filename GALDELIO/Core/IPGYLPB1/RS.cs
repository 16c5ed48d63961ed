namespace GALDELIO.Core.IPGYLPB1
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings. The laser's pointer, temperature and frequency error texts.
    /// </summary>
    internal class RS
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Core.IPGYLPB1.RS", typeof(RS).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string ERR_Hdr => ResourceManager.GetString("ERR_Hdr", Culture);

        internal static string GALDELIO_IPGYLPB1_ExternGateOpenFailure => ResourceManager.GetString("GALDELIO_IPGYLPB1_ExternGateOpenFailure", Culture);

        internal static string GALDELIO_IPGYLPB1_SetFrequencyFailure => ResourceManager.GetString("GALDELIO_IPGYLPB1_SetFrequencyFailure", Culture);

        internal static string LPKFIPGYLPB1_GeneralException => ResourceManager.GetString("LPKFIPGYLPB1_GeneralException", Culture);
    }
}
