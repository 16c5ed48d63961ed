namespace GALDELIO.Core.Utility
{
    /// <summary>Preference groups and parameter ids the settings pages read and write. A group's value is its name.</summary>
    public static partial class Constants
    {
        public const string PREFERENCES_MEASUREMENT = "PREFERENCES_MEASUREMENT";
        public const int PARAM_COORD_ABS = 1060;
        public const int PARAM_COORD_CART = 1061;
    }
}
