namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Translation keys of the messages the relative rotation reports. A key's value is the key itself.
    /// </summary>
    internal static class eResources
    {
        internal static class CorePhrases
        {
            public const string NO_GRAPHIC_SELECTED = "NO_GRAPHIC_SELECTED";
            public const string NO_ANCHOR_POINT_SET = "NO_ANCHOR_POINT_SET";
        }

        internal static class CoreMessages
        {
            public const string UNABLE_TO_PERFORM_OPERATION = "UNABLE_TO_PERFORM_OPERATION";
            public const string UNABLE_TO_TRANSFORM_OBJECT_FMT = "UNABLE_TO_TRANSFORM_OBJECT_FMT";
        }
    }
}
