namespace GALDELIO.Core.UI.Common
{
    /// <summary>Field positions in the global user-interface settings string (see UICustomazationBase's GSIndex constants).</summary>
    public static class UIGlobalSettIdx
    {
        public const int eToolButtonLayout = 2;
    }
}
