namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Dialog button sets of an operation view (OperationView.ShowDialogButtons).</summary>
    public static class OperationViewContainer
    {
        public const string OkCancel = "Ok Cancel";
    }
}
