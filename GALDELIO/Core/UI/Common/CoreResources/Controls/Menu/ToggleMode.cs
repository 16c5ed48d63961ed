namespace GALDELIO.Core.UI.Common.CoreResources.Controls.Menu
{
    /// <summary>How the items of a stacked toggle button are chosen.</summary>
    public enum ToggleMode
    {
        Exclusive,
        KeepLastSelection,
        DropDownToggle
    }
}
