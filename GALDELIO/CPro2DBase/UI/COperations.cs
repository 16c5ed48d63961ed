namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Texts and separators of the operations. A text's value is its name; the separators and the all-files pattern are those of file names and file dialog filters.</summary>
    public static class COperations
    {
        public const string ALL_FILES_DESCRIPTION = "ALL_FILES_DESCRIPTION";
        public const string ALL_FILTER_PATTERN = "|*.*";
        public const string CHECK_ERROR = "CHECK_ERROR";
        public const string EDIT_ALL_DESCRIPTION = "EDIT_ALL_DESCRIPTION";
        public const string EXPORT_ERROR = "EXPORT_ERROR";
        public const string EXPORT_PROBLEM_MESSAGE = "EXPORT_PROBLEM_MESSAGE";
        public const string EXPORT_STATUS = "EXPORT_STATUS";
        public const string EXTENTION_SEPARATOR = ".";
        public const string FILTER_SEPARATOR = "|";
        public const string NOTHING_SELECTED_ERROR = "NOTHING_SELECTED_ERROR";
        public const string READ_ERROR = "READ_ERROR";
    }
}
