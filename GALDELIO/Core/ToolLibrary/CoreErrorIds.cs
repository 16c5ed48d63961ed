namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Message keys of the tool library file errors.
    /// </summary>
    internal static class CoreErrorIds
    {
        public const string ToolLibraryInvalidXmlId = "ToolLibraryInvalidXmlId";
        public const string ToolLibraryLaserNoToolLibraryId = "ToolLibraryLaserNoToolLibraryId";
        public const string ToolLibraryNoToolLibraryId = "ToolLibraryNoToolLibraryId";
        public const string ToolLibraryWriteReadOnlyId = "ToolLibraryWriteReadOnlyId";
    }
}
