namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Texts of the match-up and assignment dialogs. A name's value is the name itself.</summary>
    public static class LocStrings
    {
        public const string FileDialogFilterXml = "FileDialogFilterXml";
        public const string TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_1 = "TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_1";
        public const string TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_2 = "TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_2";
        public const string TXT_FORMMATCHUPLAYERS_MATCHUPLAYERS_CAPTION = "TXT_FORMMATCHUPLAYERS_MATCHUPLAYERS_CAPTION";
    }
}
