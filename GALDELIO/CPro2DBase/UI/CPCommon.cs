namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Names of the common CAD settings. A name's value is the name itself.</summary>
    public static class CPCommon
    {
        public const string SETTINGS_CURVE_COMBINE_TOL = "SETTINGS_CURVE_COMBINE_TOL";
        public const string SETTINGS_EDIT_PRECISION = "SETTINGS_EDIT_PRECISION";
        public const string SETTINGS_FIDUCIAL_DIAMETER = "SETTINGS_FIDUCIAL_DIAMETER";
        public const string SETTINGS_MAX_DISPLAYED_MOVING = "SETTINGS_MAX_DISPLAYED_MOVING";
        public const string SETTINGS_SHOW_GEOM_IN_DATA = "SETTINGS_SHOW_GEOM_IN_DATA";
    }
}
