using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Controls the UI layer adds to the customised menus and toolbars.
    /// </summary>
    public static class ControlResources
    {
        /// <summary>A new separator for a toolbar (a toolbar item can stand in one place only).</summary>
        public static ToolStripSeparator ToolbarSeparator
        {
            get { return new ToolStripSeparator(); }
        }
    }
}
