namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Sections and entries of the user-interface settings file. A name's value is the name itself.</summary>
    public static class UIKeyConstants
    {
        public const string ENTRY_ANTIALIASING = "ENTRY_ANTIALIASING";
        public const string ENTRY_DESCRIPTION = "ENTRY_DESCRIPTION";
        public const string ENTRY_DYNAMIC_ON_MOUSE_OVER = "ENTRY_DYNAMIC_ON_MOUSE_OVER";
        public const string ENTRY_FILENAME = "ENTRY_FILENAME";
        public const string ENTRY_PANEL_OUTLINES = "ENTRY_PANEL_OUTLINES";
        public const string ENTRY_PERFORMANCE_DISPLAY = "ENTRY_PERFORMANCE_DISPLAY";
        public const string ENTRY_USER_LEVEL = "ENTRY_USER_LEVEL";
        public const string ENTRY_VERBOSE = "ENTRY_VERBOSE";
        public const string SECTION_INFO_FILE = "SECTION_INFO_FILE";
        public const string SECTION_INFO_FILE_COUNT = "SECTION_INFO_FILE_COUNT";
        public const string SECTION_UI = "SECTION_UI";
    }
}
