namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Sections and entries of the user-interface settings file. A name's value is the name itself.</summary>
    public static class UIKeyConstants
    {
        public const string ENTRY_ANTIALIASING = "ENTRY_ANTIALIASING";
        public const string ENTRY_DYNAMIC_ON_MOUSE_OVER = "ENTRY_DYNAMIC_ON_MOUSE_OVER";
        public const string ENTRY_PANEL_OUTLINES = "ENTRY_PANEL_OUTLINES";
        public const string ENTRY_PERFORMANCE_DISPLAY = "ENTRY_PERFORMANCE_DISPLAY";
        public const string ENTRY_USER_LEVEL = "ENTRY_USER_LEVEL";
        public const string SECTION_UI = "SECTION_UI";
    }
}
