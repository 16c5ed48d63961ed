namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    /// <summary>
    /// Message keys of the deprecated tool database.
    /// </summary>
    internal static class Messages
    {
        public const string InvalidToolTaskMaterialCombination = "InvalidToolTaskMaterialCombination";
        public const string InvalidToolTaskSpindleCombination = "InvalidToolTaskSpindleCombination";
        public const string OpenDatabaseError = "OpenDatabaseError";
        public const string OpenDatabaseErrorCaption = "OpenDatabaseErrorCaption";
        public const string PropertiesTableError = "PropertiesTableError";
    }
}
