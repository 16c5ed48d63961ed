using System;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Dialog of the fiducial search configuration: shows the configuration; Set applies it, Save
    /// stores it as a parameter set and Find runs a search with it.
    /// </summary>
    public class SetFiducialConfigForm : Form
    {
        private readonly PropertyGrid m_PropertyGrid = new PropertyGrid { Dock = DockStyle.Fill };

        public event EventHandler SetFiducialConfigCalled;
        public event EventHandler<EventArgs> SaveFiducialConfigCalled;
        public event EventHandler<EventArgs> FindFiducialCalled;

        public SetFiducialConfigForm()
        {
            FlowLayoutPanel aButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            aButtons.Controls.Add(newButton("Set", (s, e) => SetFiducialConfigCalled?.Invoke(this, e)));
            aButtons.Controls.Add(newButton("Save", (s, e) => SaveFiducialConfigCalled?.Invoke(this, e)));
            aButtons.Controls.Add(newButton("Find", (s, e) => FindFiducialCalled?.Invoke(this, e)));
            Controls.Add(m_PropertyGrid);
            Controls.Add(aButtons);
        }

        public FiducialSearchConfiguration FiducialSearchConfig
        {
            get { return m_PropertyGrid.SelectedObject as FiducialSearchConfiguration; }
            set { m_PropertyGrid.SelectedObject = value; }
        }

        private static Button newButton(string theText, EventHandler theClick)
        {
            Button aButton = new Button { Text = theText, AutoSize = true };
            aButton.Click += theClick;
            return aButton;
        }
    }
}
