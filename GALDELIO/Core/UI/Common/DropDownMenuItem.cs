namespace GALDELIO.Core.UI.Common
{
    using System.Windows.Forms;

    /// <summary>
    /// Reports having sub-items even while DropDownItems is empty, so the drop-down arrow is always
    /// shown.
    /// </summary>
    public class DropDownMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DropDownMenuItem"/> class.
        /// </summary>
        public DropDownMenuItem()
            : base()
        {
        }

        /// <summary>
        /// Returns always true
        /// </summary>
        public override bool HasDropDownItems
        {
            get
            {
                // Holds for every instance, with no check of the actual item list.
                return true;
            }
        }
    }
}
