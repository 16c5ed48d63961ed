namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Preference groups and keys of this layer's settings pages. A group name's value is the name itself.</summary>
    public static partial class Constants
    {
        public const string PREFERENCES_IO = "PREFERENCES_IO";
        public const int PARAM_ASSIGNMENT_FILE = 1087;
        public const int PARAM_APERTURE_FILE = 1088;
        public const int PARAM_ADJUST_LAYERS = 1092;
        public const string PREFERENCES_MEASUREMENT = "PREFERENCES_MEASUREMENT";
        public const int PARAM_COORD_ABS = 1089;
        public const int PARAM_COORD_CART = 1090;
        /// <summary>Prefix of the translation keys of the technology features (the key is the prefix and a number).</summary>
        public const string FeatureTranslationKey = "FeatureTranslationKey";
        /// <summary>Wizard options: a numbered option's value follows its section after this separator, which the options' reader splits on.</summary>
        public const string WZ_OPTION_NUMERIC = "=";
        public const string WZ_OPTION_FALSE = "WZ_OPTION_FALSE";
        public const string WZ_OPTION_TRUE = "WZ_OPTION_TRUE";
        public const string WZ_OPTION_MILLING = "WZ_OPTION_MILLING";
        public const string WZ_OPTION_INV_MILLING = "WZ_OPTION_INV_MILLING";
        public const string WZ_OPTION_VISION = "WZ_OPTION_VISION";
        public const string UNKNOWN_MATERIAL_NAME = "UNKNOWN_MATERIAL_NAME";
        /// <summary>The surface level of a material that has not been taught (the placement stores -1 then).</summary>
        public const double UNKNOWN_MATERIAL_SURFACE_LEVEL = -1.0;
    }
}
