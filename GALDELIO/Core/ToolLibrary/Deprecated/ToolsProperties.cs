namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    /// <summary>
    /// Location of the deprecated tool database, relative to the program folder.
    /// </summary>
    internal static class ToolsProperties
    {
        public const string ToolsDatabasePath = "\\ToolLibrary.mdb";
    }
}
