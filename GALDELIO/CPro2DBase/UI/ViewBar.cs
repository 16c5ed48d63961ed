using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// The tool bar of the main frame's 2D view, with the toggle that lets the view delete and move objects.
    /// </summary>
    public class ViewBar
    {
        public ViewBar(ToolStrip theToolStrip)
        {
            DeleteAndMoveToggle = new ToolStripButton("TOOL_DELETE_AND_MOVE") { CheckOnClick = true };
            if (theToolStrip != null)
                theToolStrip.Items.Add(DeleteAndMoveToggle);
        }

        public ToolStripButton DeleteAndMoveToggle { get; private set; }
    }
}
