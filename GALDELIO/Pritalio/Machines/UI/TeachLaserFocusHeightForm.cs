using System;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Dialog of the laser (and ProtoWeld) focus height teaching. One command button runs the steps in
    /// order (PrepareMachine, FirstRun, PrepareSecondRun, SecondRun, Close); the controller moves it on
    /// to the next step with SetCommandButtonAvailable once a step has succeeded, so a failed step can
    /// be run again.
    /// </summary>
    public class TeachLaserFocusHeightForm : Form
    {
        private static readonly Actions[] s_Sequence = { Actions.PrepareMachine, Actions.FirstRun, Actions.PrepareSecondRun, Actions.SecondRun, Actions.Close };
        private int m_NextStep;
        private readonly Label m_labelInfo = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(380, 0) };
        private readonly Label m_labelZAxis = new Label { AutoSize = true };
        private readonly TextBox m_textZMin = new TextBox(), m_textZMax = new TextBox(), m_textZFocus = new TextBox(), m_textPWPower = new TextBox();
        private readonly TextBox[] m_textLength = { new TextBox(), new TextBox() };
        private readonly TextBox[] m_textStepSize = { new TextBox(), new TextBox() };
        private readonly TextBox[] m_textDistance = { new TextBox(), new TextBox() };
        private readonly Button m_buttonCommand = new Button { AutoSize = true };
        private readonly Button m_buttonAbort = new Button { Text = Actions.Abort.ToString(), AutoSize = true };

        public event EventHandler<ActionEventArgs> ActionCalled;

        public TeachLaserFocusHeightForm()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            panel.Controls.AddRange(new Control[] { m_labelInfo, m_labelZAxis, m_textZMin, m_textZMax, m_textZFocus,
                m_textLength[0], m_textStepSize[0], m_textDistance[0], m_textLength[1], m_textStepSize[1], m_textDistance[1],
                m_textPWPower, m_buttonCommand, m_buttonAbort });
            Controls.Add(panel);
            Name = "TeachLaserFocusHeightForm";
            ClientSize = new System.Drawing.Size(400, 520);
            m_textPWPower.Visible = false;
            m_buttonCommand.Text = s_Sequence[0].ToString();
            m_buttonCommand.Click += (s, e) => fireActionCalled(s_Sequence[m_NextStep]);
            m_buttonAbort.Click += (s, e) => fireActionCalled(Actions.Abort);
        }

        private void fireActionCalled(Actions theAction)
        {
            // The command button is locked while the step runs.
            m_buttonCommand.Enabled = false;
            try
            {
                if (ActionCalled != null)
                    ActionCalled(this, new ActionEventArgs(theAction));
            }
            finally
            {
                if (!IsDisposed)
                    m_buttonCommand.Enabled = true;
            }
        }

        /// <summary>The step that was run has succeeded: the command button offers the next one.</summary>
        public void SetCommandButtonAvailable()
        {
            if (m_NextStep < s_Sequence.Length - 1)
                m_NextStep++;
            m_buttonCommand.Text = s_Sequence[m_NextStep].ToString();
        }

        public void SetInfoText(string theText) { m_labelInfo.Text = theText; }
        public void SetZAxisName(string theName) { m_labelZAxis.Text = theName; }
        public void SetZMinText(string theText) { m_textZMin.Text = theText; }
        public void SetZMaxText(string theText) { m_textZMax.Text = theText; }
        public string GetZMinText() { return m_textZMin.Text; }
        public string GetZMaxText() { return m_textZMax.Text; }
        public string GetZFocusText() { return m_textZFocus.Text; }
        public void SetPWPowerText(string theText) { m_textPWPower.Text = theText; }
        public string GetPWPowerText() { return m_textPWPower.Text; }

        /// <summary>The ProtoWeld variant shows the power box too.</summary>
        public void SetProtoWeldMode(bool isProtoWeld) { m_textPWPower.Visible = isProtoWeld; }

        // isRefinement: the values of the second (fine) run, else of the first run.
        public void SetLength(string theText, bool isRefinement) { m_textLength[isRefinement ? 1 : 0].Text = theText; }
        public void SetStepSize(string theText, bool isRefinement) { m_textStepSize[isRefinement ? 1 : 0].Text = theText; }
        public void SetDistance(string theText, bool isRefinement) { m_textDistance[isRefinement ? 1 : 0].Text = theText; }
        public string GetLength(bool isRefinement) { return m_textLength[isRefinement ? 1 : 0].Text; }
        public string GetStepSize(bool isRefinement) { return m_textStepSize[isRefinement ? 1 : 0].Text; }
        public string GetDistance(bool isRefinement) { return m_textDistance[isRefinement ? 1 : 0].Text; }

        public void SetTextBoxEnabled(bool isZMinEnabled, bool isZMaxEnabled, bool isZFocusEnabled)
        {
            m_textZMin.Enabled = isZMinEnabled;
            m_textZMax.Enabled = isZMaxEnabled;
            m_textZFocus.Enabled = isZFocusEnabled;
        }

        /// <summary>Enables the boxes of the run parameters (length, step size, distance of both runs).</summary>
        public void SetAdvancedTextBoxEnabled(bool isEnabled)
        {
            foreach (TextBox[] boxes in new[] { m_textLength, m_textStepSize, m_textDistance })
                foreach (TextBox box in boxes)
                    box.Enabled = isEnabled;
        }

        public enum Actions
        {
            Abort,
            Close,
            FirstRun,
            PrepareMachine,
            PrepareSecondRun,
            SecondRun
        }

        public class ActionEventArgs : EventArgs
        {
            public ActionEventArgs(Actions theAction) { Action = theAction; }

            public Actions Action { get; private set; }
        }
    }
}
