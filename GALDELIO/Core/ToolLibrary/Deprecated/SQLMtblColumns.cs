namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    /// <summary>
    /// Column names of the deprecated tool database's task table.
    /// </summary>
    internal static class SQLMtblColumns
    {
        public const string SQLClassID = "ClassID";
        public const string SQLFeedSpeed_mm_s = "FeedSpeed_mm_s";
        public const string SQLHeadDownTime_ms = "HeadDownTime_ms";
        public const string SQLIsValid = "IsValid";
        public const string SQLMaterialguid = "Materialguid";
        public const string SQLMaterialsMachinery = "MaterialsMachinery";
        public const string SQLMax2_5D_Penetration_mm = "Max2_5D_Penetration_mm";
        public const string SQLMaxLifeCycle_mm = "MaxLifeCycle_mm";
        public const string SQLRotationSpeed_rpm = "RotationSpeed_rpm";
        public const string SQLSpindleType = "SpindleType";
        public const string SQLToolname = "Toolname";
        public const string SQLUnique = "Unique";
        public const string SQLWorkingMode = "WorkingMode";
        public const string SQLZPenetrationOffset_mm = "ZPenetrationOffset_mm";
        public const string SQLZSpeed_mm_s = "ZSpeed_mm_s";
    }
}
