namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Message keys of the old tool library conversion dialogs.
    /// </summary>
    internal static class ProgResourceStrings
    {
        public const string DLG_ERROR_TOOLLIB = "DLG_ERROR_TOOLLIB";
        public const string DLG_ERROR_TOOLLIB_OLDLIBRARY = "DLG_ERROR_TOOLLIB_OLDLIBRARY";
        public const string DLG_ERROR_TOOLLIB_OLDLIBRARY_LASER = "DLG_ERROR_TOOLLIB_OLDLIBRARY_LASER";
    }
}
