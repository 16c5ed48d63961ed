namespace GALDELIO.CPro2DBase.ATE
{
    /// <summary>The editor's question before a marked line is given up.</summary>
    internal static class SystemResources
    {
        internal static string DiscardInputMessage(object theContext) { return ResourceUtil.GetString("DiscardInputMessage", theContext); }

        internal static string DiscardInputCaption(object theContext) { return ResourceUtil.GetString("DiscardInputCaption", theContext); }
    }
}
