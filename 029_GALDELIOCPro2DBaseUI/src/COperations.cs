namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Texts and separators of the operations. A name's value is the name itself.</summary>
    public static class COperations
    {
        public const string ALL_FILES_DESCRIPTION = "ALL_FILES_DESCRIPTION";
        public const string ALL_FILTER_PATTERN = "ALL_FILTER_PATTERN";
        public const string CHECK_ERROR = "CHECK_ERROR";
        public const string EDIT_ALL_DESCRIPTION = "EDIT_ALL_DESCRIPTION";
        public const string EXPORT_ERROR = "EXPORT_ERROR";
        public const string EXPORT_PROBLEM_MESSAGE = "EXPORT_PROBLEM_MESSAGE";
        public const string EXPORT_STATUS = "EXPORT_STATUS";
        public const string EXTENTION_SEPARATOR = "EXTENTION_SEPARATOR";
        public const string FILTER_SEPARATOR = "FILTER_SEPARATOR";
        public const string NOTHING_SELECTED_ERROR = "NOTHING_SELECTED_ERROR";
        public const string READ_ERROR = "READ_ERROR";
    }
}
