namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Translation keys of the safe tool drop dialog's locations.
    /// </summary>
    internal static class KeyTags
    {
        internal static class PRITALIO
        {
            internal static class FORM_SAFETOOLDROP
            {
                public const string TOOL_LOCATION_AUTOMATIC = "TOOL_LOCATION_AUTOMATIC";
                public const string TOOL_LOCATION_TOP_CLAMP = "TOOL_LOCATION_TOP_CLAMP";
                public const string TOOL_LOCATION_BOTTOM_CLAMP = "TOOL_LOCATION_BOTTOM_CLAMP";
                public const string TOOL_LOCATION_TOOL_HOLDER = "TOOL_LOCATION_TOOL_HOLDER";
            }
        }
    }
}
