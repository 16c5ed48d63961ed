using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// The machine settings dialog: the settings are edited in place in a property grid; OK or Cancel
    /// closes it (the caller keeps a copy to restore on cancel).
    /// </summary>
    public class SettingsForm : GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
    {
        private PropertyGrid propertyGridSettings;
        private Button buttonOK;
        private Button buttonCancel;

        public SettingsForm(MachineSettings theSettings, Machine2D theMachine)
        {
            propertyGridSettings = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = theSettings };
            buttonOK = new Button { Text = GALDELIO.Core.Utility.TranslationController.tr("BTN_OK", this), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            buttonCancel = new Button { Text = GALDELIO.Core.Utility.TranslationController.tr("BTN_CANCEL", this), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel lButtons = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            lButtons.Controls.Add(buttonOK);
            lButtons.Controls.Add(buttonCancel);
            Controls.Add(propertyGridSettings);
            Controls.Add(lButtons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(420, 560);
            ShowInTaskbar = false;
            Name = "SettingsForm";
            Text = GALDELIO.Core.Utility.TranslationController.tr("CAT_MACHINE_SETTINGS", this);
        }
    }
}
