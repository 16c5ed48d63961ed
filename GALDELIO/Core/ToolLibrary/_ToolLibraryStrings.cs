namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Element and attribute names of a tool instance in the tool instance XML file.
    /// </summary>
    internal static class _ToolLibraryStrings
    {
        public const string ToolLibraryXMLNameToolInstance = "ToolInstance";
        public const string ToolLibraryXMLNameToolInstanceGuid = "GUID";
        public const string ToolLibraryXMLNameToolInstanceLifeCycle = "LifeCycle";
        public const string ToolLibraryXMLNameToolInstanceOffsetOnRamp = "OffsetOnRamp";
        public const string ToolLibraryXMLNameToolInstanceDescription = "Description";
        public const string ToolLibraryXMLNameMachineID = "MachineID";
    }
}
