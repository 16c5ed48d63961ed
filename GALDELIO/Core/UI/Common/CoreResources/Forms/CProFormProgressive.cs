using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Form of the kit with an options panel that a check box shows and hides.</summary>
    public class CProFormProgressive : CProBaseForm
    {
        public void setOptionsPanel(CheckBox theToggle, Control theOptionsPanel)
        {
            theOptionsPanel.Visible = theToggle.Checked;
            theToggle.CheckedChanged += (s, e) => theOptionsPanel.Visible = theToggle.Checked;
        }
    }
}
