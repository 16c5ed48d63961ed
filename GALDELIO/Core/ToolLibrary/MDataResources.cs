namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Message keys of the list view sorting.
    /// </summary>
    internal static class MDataResources
    {
        public const string eRC_Error = "eRC_Error";
    }
}
