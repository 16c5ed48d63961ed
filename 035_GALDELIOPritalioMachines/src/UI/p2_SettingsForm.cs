using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// The machine settings dialog: edits the controller's settings in place; OK keeps the changes,
    /// any other result lets the caller restore its copy.
    /// </summary>
    public class SettingsForm : GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
    {
        public SettingsForm(Settings theSettings, PritalioController thePritalio)
        {
            PropertyGrid aGrid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = theSettings };
            Button anOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button aCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel aButtons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            aButtons.Controls.Add(anOk);
            aButtons.Controls.Add(aCancel);
            Controls.Add(aGrid);
            Controls.Add(aButtons);
            AcceptButton = anOk;
            CancelButton = aCancel;
            Text = thePritalio.MachineTypeDescription;
            Size = new System.Drawing.Size(500, 600);
        }
    }
}
