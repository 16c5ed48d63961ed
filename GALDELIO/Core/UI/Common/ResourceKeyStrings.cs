namespace GALDELIO.Core.UI.Common
{
    /// <summary>Parts of the translation keys of menu items and their tool tips.</summary>
    public static class ResourceKeyStrings
    {
        public const string PrefixMenuItem = "MNU_";
        public const string KeyFragmentTooltip = "_TOOLTIP";
    }
}
