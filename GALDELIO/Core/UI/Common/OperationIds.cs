namespace GALDELIO.Core.UI.Common
{
    /// <summary>Operations that menus are found by: the View menu is the one connected to the ShowView operation.</summary>
    public static class OperationIds
    {
        public const int View = (int)GALDELIO.Core.UI.OperationID.ShowView;
    }
}
