using System;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Dialog of the tool sensor teaching: shows the sensor settings, moves the tool into the sensor,
    /// takes the offset, adds the measured offset to a tool class, and runs a stress series.
    /// </summary>
    public class TeachToolSensorDialog : Form
    {
        private readonly PropertyGrid m_propertyGridSensor = new PropertyGrid { Width = 360, Height = 260, ToolbarVisible = false };
        private readonly PropertyGrid m_propertyGridOptions = new PropertyGrid { Width = 360, Height = 80, ToolbarVisible = false };
        private readonly NumericUpDown m_numericStressTests = new NumericUpDown { Minimum = 1, Maximum = 10000, Value = 10 };
        private readonly Button m_buttonTeaching, m_buttonOffset, m_buttonClose;

        public event EventHandler<ActionEventArgs> ActionCalled;

        public TeachToolSensorDialog()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            panel.Controls.Add(m_propertyGridSensor);
            panel.Controls.Add(m_propertyGridOptions);
            panel.Controls.Add(m_numericStressTests);
            m_buttonTeaching = addButton(panel, Actions.MoveIntoSensor);
            m_buttonOffset = addButton(panel, Actions.MathTheOffset);
            addButton(panel, Actions.AddUni);
            addButton(panel, Actions.AddCyl);
            addButton(panel, Actions.AddMic);
            addButton(panel, Actions.Stress);
            addButton(panel, Actions.Abort);
            m_buttonClose = addButton(panel, Actions.Close);
            Controls.Add(panel);
            Name = "TeachToolSensorDialog";
            ClientSize = new System.Drawing.Size(390, 640);
        }

        private Button addButton(Control theParent, Actions theAction)
        {
            Button button = new Button { Text = theAction.ToString(), AutoSize = true };
            button.Click += (s, e) => { if (ActionCalled != null) ActionCalled(this, new ActionEventArgs(theAction)); };
            theParent.Controls.Add(button);
            return button;
        }

        public TeachSensorParameters TeachingOptions { set { m_propertyGridOptions.SelectedObject = value; } }

        public PritalioSettings_ToolDepthSensor SensorParameters { set { m_propertyGridSensor.SelectedObject = value; } }

        /// <summary>Number of measurements of a stress series.</summary>
        public int NumberOfStessTest { get { return (int)m_numericStressTests.Value; } }

        public void EnableTeachingButton(bool isEnabled) { m_buttonTeaching.Enabled = isEnabled; }
        public void EnableOffsetButton(bool isEnabled) { m_buttonOffset.Enabled = isEnabled; }
        public void EnableCloseButton(bool isEnabled) { m_buttonClose.Enabled = isEnabled; }

        public enum Actions
        {
            Abort,
            AddCyl,
            AddMic,
            AddUni,
            Close,
            MathTheOffset,
            MoveIntoSensor,
            Stress
        }

        public class ActionEventArgs : EventArgs
        {
            public ActionEventArgs(Actions theAction) { Action = theAction; }

            public Actions Action { get; private set; }
        }
    }
}
