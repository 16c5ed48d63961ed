using System;
using System.Windows.Forms;

using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Dialog of the camera (and dispenser) offset teaching: the taught settings in a property grid, the
    /// lens, the operations of the step (by id, see TeachCameraSettingsController) and its status.
    /// </summary>
    public class TeachCameraSettingsDialog : Form
    {
        // The operation ids the controller's OperationCalled handler dispatches on (0 to 5).
        private static readonly string[] s_Operations = { "MoveToDefaultPosition", "DrillCurrentPosition", "SearchDrillAndCenter", "AcceptPosition", "DrillAngleCheck", "MeasureAngle" };
        private readonly PropertyGrid m_propertyGrid = new PropertyGrid { Width = 380, Height = 260 };
        private readonly ComboBox m_comboLens = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(CameraLensType)) };
        private readonly CheckBox m_checkManualPosReference = new CheckBox { Text = "ManualPosReference", AutoSize = true };
        private readonly Button m_buttonStart = new Button { Text = "Start", AutoSize = true };
        private readonly Button m_buttonStop = new Button { Text = "Stop", AutoSize = true, Enabled = false };
        private readonly Label m_labelStatus = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(380, 0) };
        private readonly Label m_labelOffset = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(380, 0) };
        private readonly Label m_labelAngle = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(380, 0) };
        private readonly Label m_labelSteps = new Label { AutoSize = true };

        public event EventHandler<IdEventArgs> OperationCalled;
        public event EventHandler RefreshCalled, MoveToFocusHeightCalled, SetCurrentHeightAsFocusHeightCalled;
        public event EventHandler CallingStart, CallingStop, CallingMoveToAutoFocus, CallingCalibrateCamera;
        public event EventHandler SelectedLensTypeChanged;

        public TeachCameraSettingsDialog()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            panel.Controls.AddRange(new Control[] { m_propertyGrid, m_comboLens, m_checkManualPosReference, m_buttonStart, m_buttonStop });
            for (int i = 0; i < s_Operations.Length; i++)
            {
                int id = i;
                Button button = new Button { Text = s_Operations[i], AutoSize = true };
                button.Click += (s, e) => OperationCalled?.Invoke(this, new IdEventArgs(id));
                panel.Controls.Add(button);
            }
            addButton(panel, "MoveToAutoFocus", () => CallingMoveToAutoFocus);
            addButton(panel, "MoveToFocusHeight", () => MoveToFocusHeightCalled);
            addButton(panel, "SetCurrentHeightAsFocusHeight", () => SetCurrentHeightAsFocusHeightCalled);
            addButton(panel, "CalibrateCamera", () => CallingCalibrateCamera);
            addButton(panel, "Refresh", () => RefreshCalled);
            panel.Controls.AddRange(new Control[] { m_labelStatus, m_labelOffset, m_labelAngle, m_labelSteps });
            m_buttonStart.Click += (s, e) => CallingStart?.Invoke(this, EventArgs.Empty);
            m_buttonStop.Click += (s, e) => CallingStop?.Invoke(this, EventArgs.Empty);
            m_comboLens.SelectedIndexChanged += (s, e) => SelectedLensTypeChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(panel);
            Name = "TeachCameraSettingsDialog";
            ClientSize = new System.Drawing.Size(420, 640);
        }

        /// <summary>
        /// A close that the controller lets through without a result gives Cancel, as a modal
        /// dialog's close box does: the step waits for the dialog's result (Accept position's OK).
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && DialogResult == DialogResult.None)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void addButton(Control thePanel, string theName, Func<EventHandler> theEvent)
        {
            Button button = new Button { Text = theName, AutoSize = true };
            button.Click += (s, e) => theEvent()?.Invoke(this, EventArgs.Empty);
            thePanel.Controls.Add(button);
        }

        /// <summary>The taught settings (TeachCameraSettings), shown and edited in the grid.</summary>
        public object CameraSettings
        {
            get { return m_propertyGrid.SelectedObject; }
            set { m_propertyGrid.SelectedObject = value; }
        }

        /// <summary>While an offset is measured only Stop can be pressed.</summary>
        public bool IsMeasuringOffset
        {
            get { return m_buttonStop.Enabled; }
            set { m_buttonStop.Enabled = value; m_buttonStart.Enabled = !value; }
        }

        public CameraLensType CurrentLensType
        {
            get { return m_comboLens.SelectedItem == null ? CameraLensType.Unknown : (CameraLensType)m_comboLens.SelectedItem; }
            set { m_comboLens.SelectedItem = value; }
        }

        public bool ManualPosReferenceSelected { get { return m_checkManualPosReference.Checked; } }

        public string StatusMessage
        {
            get { return m_labelStatus.Text; }
            set { m_labelStatus.Text = value; }
        }

        /// <summary>The simple mode hides the settings grid.</summary>
        public void SetMode(SetUpControllerMode theMode) { m_propertyGrid.Visible = theMode == SetUpControllerMode.Advanced; }

        public void ShowMessage(string theText, string theCaption = "") { MessageBox.Show(this, theText, theCaption); }

        public void ShowOffsetInfo(string theText) { m_labelOffset.Text = theText; }

        public void ShowAngleProgressInfo(string theText) { m_labelAngle.Text = theText; }

        public void StepCompleted(string theStep) { m_labelSteps.Text += theStep + Environment.NewLine; }
    }
}
