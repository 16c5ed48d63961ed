using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Tab control of the kit's forms: header colours; a tab control that is not selectable keeps its first page.</summary>
    public class FormTabControl : TabControl
    {
        public FormTabControl() { Selectable = true; }

        public Color GradientTop { get; set; }
        public Color GradientBottom { get; set; }
        public Color TabControlBackColor { get; set; }
        public bool Selectable { get; set; }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            if (!Selectable) e.Cancel = true;
            base.OnSelecting(e);
        }

        /// <summary>Whether the tabs are shown; a control without pages hides them.</summary>
        public bool IsTabVisible { get { return Visible; } set { Visible = value; } }
    }
}
