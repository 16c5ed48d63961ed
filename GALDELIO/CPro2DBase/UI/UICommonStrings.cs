namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Texts of the common dialog buttons. A name's value is the name itself.</summary>
    public static class UICommonStrings
    {
        public const string CancelButtonText = "CancelButtonText";
        public const string CloseButtonText = "CloseButtonText";
        public const string OkButtonText = "OkButtonText";
    }
}
