namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Translation keys of the tool parameter list's column headers.
    /// </summary>
    internal static class i18n_Core_ToolLibrary
    {
        public const string Tool_Name = "Tool_Name";
        public const string Spindle_Name = "Spindle_Name";
        public const string Material_Name = "Material_Name";
    }
}
