namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Ids of the preferences kept for the material, the geometry editor and the layout, and the
    /// key of the status bar among the tool bars of a layout.
    /// </summary>
    public static class PreferenceKeys
    {
        public const int MaterialWidth = 5001;
        public const int MaterialHeight = 5002;
        public const int MaterialDepth = 5003;
        public const int MaterialGUID = 5004;
        public const int DefaultMaterialWidth = 5005;
        public const int DefaultMaterialHeight = 5006;
        public const int DefaultMaterialDepth = 5007;
        public const int DefaultMaterialGUID = 5008;
        public const int GEOMEDITORMODE = 5009;
        public const int GEOMEDITORPRECISION = 5010;

        public const string SHOW_STATUSBAR = "SHOW_STATUSBAR";

        /// <summary>Layout a user level starts with (stored per user level).</summary>
        public const int USERLEVEL_DEFAULT_LAYOUT = 24;
    }
}
