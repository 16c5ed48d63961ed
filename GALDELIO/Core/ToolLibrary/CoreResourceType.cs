namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Localization keys of the tool library's forms.
    /// </summary>
    internal static class CoreResourceType
    {
        internal static class Forms
        {
            public const string GALDELIO_BoardMaster_PROTOLASERFORM = "GALDELIO_BoardMaster_PROTOLASERFORM";
        }
    }
}
