namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    /// <summary>
    /// Column names of the deprecated tool database's tool and material tables.
    /// </summary>
    internal static class ToolPropertyNames
    {
        public const string SQLAvailable = "Available";
        public const string SQLFeedspeed_mm_s = "Feedspeed_mm_s";
        public const string SQLGuid = "Guid";
        public const string SQLHeaddowntime_ms = "Headdowntime_ms";
        public const string SQLMaterialguid = "Materialguid";
        public const string SQLMaterialname = "Materialname";
        public const string SQLMax_2_5d_penetration_mm = "Max_2_5d_penetration_mm";
        public const string SQLMaxlifecycle = "Maxlifecycle";
        public const string SQLRotationspeed_rpm = "Rotationspeed_rpm";
        public const string SQLSpindleType = "SpindleType";
        public const string SQLToolClassId = "ToolClassId";
        public const string SQLWorkingmode = "Workingmode";
        public const string SQLZpenetrationoffset_mm = "Zpenetrationoffset_mm";
        public const string SQLZspeed_mm_s = "Zspeed_mm_s";
    }
}
