namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Possible return values for ITool.
    /// </summary>
    public enum AddToolResult
    {
        /// <summary>
        /// If the user presses cancel in the dialog.
        /// </summary>
        Failed,

        /// <summary>
        /// The tool was added.
        /// </summary>
        Added,

        /// <summary>
        /// First, the tool was created before being added.
        /// </summary>
        Created
    }
}
