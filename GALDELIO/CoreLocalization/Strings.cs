namespace GALDELIO.CoreLocalization
{
    /// <summary>
    /// Localization keys of the tool library's property names.
    /// </summary>
    public static class Strings
    {
        public static class ToolLibrary
        {
            public const string PowerOut = "PowerOut";
            public const string ScanningSpeed = "ScanningSpeed";
            public const string Direction = "Direction";
        }
    }
}
