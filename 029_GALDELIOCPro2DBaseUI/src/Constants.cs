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
    }
}
