using System.Drawing.Text;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Spin box of the kit: a list whose visible item is the selected one.</summary>
    public class ControlSpinBox : ListBox
    {
        public TextRenderingHint TheTextRendering { get; set; }

        /// <summary>Index of the shown item; an index outside the list is ignored.</summary>
        public int IndexOfVisibleItem
        {
            get { return SelectedIndex; }
            set { if (value >= -1 && value < Items.Count) SelectedIndex = value; }
        }
    }
}
