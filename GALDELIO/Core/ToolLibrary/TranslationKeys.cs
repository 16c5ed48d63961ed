namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Translation keys of the tool library's messages and dialogs.
    /// </summary>
    internal static class TranslationKeys
    {
        public const string ADD_NEW_MATERIAL = "ADD_NEW_MATERIAL";
        public const string ASK_ADD_NEW_MATERIAL = "ASK_ADD_NEW_MATERIAL";
        public const string CANCEL = "CANCEL";
        public const string CAN_NOT_PASTE_TOOLS_WITH_DIFFERENT_GROUPS = "CAN_NOT_PASTE_TOOLS_WITH_DIFFERENT_GROUPS";
        public const string COPY_PREFIX = "COPY_PREFIX";
        public const string DONT_OVERWRITE_ANY = "DONT_OVERWRITE_ANY";
        public const string ERROR_TRANSFER_MATERIALS = "ERROR_TRANSFER_MATERIALS";
        public const string INVALID_COPIED_TOOL = "INVALID_COPIED_TOOL";
        public const string MAKE_A_COPY_FROM_GALDELIO_TOOLS = "MAKE_A_COPY_FROM_GALDELIO_TOOLS";
        public const string OVERWRITE_ALL = "OVERWRITE_ALL";
        public const string OVERWRITE_EXISTING_TOOL = "OVERWRITE_EXISTING_TOOL";
        public const string OVERWRITE_QUERY = "OVERWRITE_QUERY";
        public const string OVERWRITE_QUERY_TITLE = "OVERWRITE_QUERY_TITLE";
        public const string PASTE_ERROR_FROM_GALDELIO_TO_USER = "PASTE_ERROR_FROM_GALDELIO_TO_USER";
        public const string PASTE_ERROR_TITLE = "PASTE_ERROR_TITLE";
        public const string PASTE_WARNING_TITLE = "PASTE_WARNING_TITLE";
        public const string RENAME_TOOL = "RENAME_TOOL";
        public const string SKIP_ALL = "SKIP_ALL";
        public const string TOOL_NAME_INPUT = "TOOL_NAME_INPUT";
    }
}
