namespace GALDELIO.Core.UI.Common
{
    /// <summary>Field positions in the global user-interface settings string (see UICustomazationBase's GSIndex constants).</summary>
    public static class GlobalSettingIndex
    {
        public const int MainMenuSymbolSizeIndex = 1;
        public const int ShowShortCutKeysOnscreenTipIndex = 3;
    }
}
