namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Version of the tool library format that this program writes.
    /// </summary>
    internal static class ApplicationCompatibility
    {
        public const string CoreVersion = "0.2.21";
    }
}
