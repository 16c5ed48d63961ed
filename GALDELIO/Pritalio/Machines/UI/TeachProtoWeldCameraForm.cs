using System;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Dialog of the ProtoWeld camera offset teaching: a laser shot of the entered power and time,
    /// then the camera is centred on the spot and the offset is calculated.
    /// </summary>
    public class TeachProtoWeldCameraForm : Form
    {
        private readonly NumericUpDown m_numericPower = new NumericUpDown { Maximum = 100000 };
        private readonly NumericUpDown m_numericEmissionTime = new NumericUpDown { Maximum = 60000 };
        private readonly Button m_buttonEmit = new Button { Text = Actions.Emit.ToString(), AutoSize = true };

        public event EventHandler<ActionEventArgs> ActionCalled;

        public TeachProtoWeldCameraForm()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { m_numericPower, m_numericEmissionTime, m_buttonEmit });
            foreach (Actions action in new[] { Actions.Calculate, Actions.Close, Actions.Abort })
            {
                Actions theAction = action;
                Button button = new Button { Text = action.ToString(), AutoSize = true };
                button.Click += (s, e) => fireActionCalled(theAction);
                panel.Controls.Add(button);
            }
            m_buttonEmit.Click += (s, e) => fireActionCalled(Actions.Emit);
            Controls.Add(panel);
            Name = "TeachProtoWeldCameraForm";
            ClientSize = new System.Drawing.Size(220, 220);
        }

        private void fireActionCalled(Actions theAction)
        {
            if (ActionCalled != null)
                ActionCalled(this, new ActionEventArgs(theAction));
        }

        /// <summary>Laser power of the shot.</summary>
        public int GetLaserPower { get { return (int)m_numericPower.Value; } }

        /// <summary>Emission time of the shot in ms.</summary>
        public int GetLaserEmissionTime { get { return (int)m_numericEmissionTime.Value; } }

        public void SetEmitEnabled(bool isEnabled) { m_buttonEmit.Enabled = isEnabled; }

        public enum Actions
        {
            Abort,
            Calculate,
            Close,
            Emit
        }

        public class ActionEventArgs : EventArgs
        {
            public ActionEventArgs(Actions theAction) { Action = theAction; }

            public Actions Action { get; private set; }
        }
    }
}
