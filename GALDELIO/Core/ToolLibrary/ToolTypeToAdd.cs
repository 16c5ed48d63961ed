namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Kinds of tools that can be added.
    /// </summary>
    internal enum ToolTypeToAdd
    {
        /// <summary>
        /// Standard tool.
        /// </summary>
        StandardTool,

        /// <summary>
        /// Custom tool.
        /// </summary>
        CustomTool,

        /// <summary>
        /// Dispense tool.
        /// </summary>
        DispenseTool,
        CUSTOM = CustomTool,
    }
}
