namespace GALDELIO.Core.UI
{
    /// <summary>The preferences of the core UI that the settings read by id.</summary>
    public static class Preferences
    {
        public enum Id
        {
            /// <summary>Whether the document's own preferences are used (the preferences' switch).</summary>
            ID_PREF_PRIVATE_CONFIGURATION = 0,
            ID_PREF_DRAW_USER_COORD_SYS_XY = 56,
            ID_PREF_DRAW_USER_COORD_SYS_XZ = 57
        }
    }
}
