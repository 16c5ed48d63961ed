using System;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Runs the tool exchange stress test: a quick check of all holders, a check of one holder or
    /// the full test of its configuration. Each run goes on a pool thread; Stop and closing the
    /// dialog ask a running test to stop.
    /// </summary>
    public class ToolExchangeStressTestDialog : FormBase
    {
        private ToolExchangeStressTest m_StressTest;
        private TableLayoutPanel tableLayoutPanelMain;
        private FlowLayoutPanel flowLayoutPanelButtons;
        private PropertyGrid propertyGridConfig;
        private Button buttonQuickCheck;
        private Button buttonCheckHolder;
        private NumericUpDown numericUpDownHolder;
        private Button buttonStartStop;
        private Button buttonLoad;
        private Button buttonSave;
        private TextBox textBoxStatus;

        public ToolExchangeStressTestDialog(ToolExchangeStressTest theStressTest, bool isModal)
        {
            InitializeComponent();
            m_StressTest = theStressTest;
            ShowInTaskbar = !isModal;
            if (null != m_StressTest)
            {
                m_StressTest.StateChanged += StressTest_StateChanged;
                propertyGridConfig.SelectedObject = m_StressTest.Configuration;
                numericUpDownHolder.Maximum = Math.Max(1, m_StressTest.Controller.ToolHolderMagazine.LastDefinedPos);
            }
            updateView();
        }

        /// <summary>
        /// Only the Advanced mode offers the configuration, the full test, one holder and loading and saving.
        /// </summary>
        internal void SetControllerMode(SetUpControllerMode theMode)
        {
            bool isAdvanced = theMode == SetUpControllerMode.Advanced;
            ThreadSafeAccess.SetVisible(propertyGridConfig, isAdvanced);
            ThreadSafeAccess.SetVisible(buttonStartStop, isAdvanced);
            ThreadSafeAccess.SetVisible(buttonCheckHolder, isAdvanced);
            ThreadSafeAccess.SetVisible(numericUpDownHolder, isAdvanced);
            ThreadSafeAccess.SetVisible(buttonLoad, isAdvanced);
            ThreadSafeAccess.SetVisible(buttonSave, isAdvanced);
        }

        private void run(Func<Result> theTest)
        {
            if (null == m_StressTest || m_StressTest.IsCurrentlyExecuting)
            { return; }
            m_StressTest.IsCurrentlyExecuting = true;
            updateView();
            ThreadPool.QueueUserWorkItem(delegate
            {
                try { theTest(); }
                finally
                {
                    m_StressTest.IsCurrentlyExecuting = false;
                    if (!IsDisposed) { this.InvokeIfRequired(updateView); }
                }
            });
        }

        private void updateView()
        {
            bool isExecuting = null != m_StressTest && m_StressTest.IsCurrentlyExecuting;
            buttonStartStop.Text = isExecuting ? "Stop" : "Start";
            buttonQuickCheck.Enabled = null != m_StressTest && !isExecuting;
            buttonCheckHolder.Enabled = buttonQuickCheck.Enabled;
            buttonLoad.Enabled = buttonQuickCheck.Enabled;
            buttonSave.Enabled = buttonQuickCheck.Enabled;
            buttonStartStop.Enabled = null != m_StressTest;
            if (null != m_StressTest)
            {
                textBoxStatus.Text = string.Format("{0}: {1} / {2}, {3}: {4}, {5}: {6}, {7}: {8}",
                    "ExecutedRounds", m_StressTest.ExecutedRounds, m_StressTest.Configuration.NumberOfRuns,
                    "TotalExecutedInAndOutMovements", m_StressTest.TotalExecutedInAndOutMovements,
                    "ExecutionResult", m_StressTest.ExecutionResult,
                    "ExecutionResultQuickCheck", m_StressTest.ExecutionResultQuickCheck);
            }
        }

        private void StressTest_StateChanged(object sender, EventArgs e)
        {
            if (!IsDisposed) { this.InvokeIfRequired(updateView); }
        }

        private void buttonQuickCheck_Click(object sender, EventArgs e)
        {
            run(m_StressTest.ExecuteQuickCheck);
        }

        private void buttonCheckHolder_Click(object sender, EventArgs e)
        {
            int aHolderId = (int)numericUpDownHolder.Value;
            run(() => m_StressTest.ExecuteCheckOneHolder(aHolderId));
        }

        private void buttonStartStop_Click(object sender, EventArgs e)
        {
            if (m_StressTest.IsCurrentlyExecuting)
            { m_StressTest.HasOperationBeenStopped = true; }
            else
            { run(m_StressTest.ExecuteTests); }
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            m_StressTest.LoadConfiguration();
            propertyGridConfig.SelectedObject = m_StressTest.Configuration;
            updateView();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            m_StressTest.SaveConfiguration();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (null != m_StressTest && m_StressTest.IsCurrentlyExecuting)
            { m_StressTest.HasOperationBeenStopped = true; }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != m_StressTest)
            { m_StressTest.StateChanged -= StressTest_StateChanged; }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tableLayoutPanelMain = new TableLayoutPanel();
            flowLayoutPanelButtons = new FlowLayoutPanel();
            propertyGridConfig = new PropertyGrid();
            buttonQuickCheck = new Button();
            buttonCheckHolder = new Button();
            numericUpDownHolder = new NumericUpDown();
            buttonStartStop = new Button();
            buttonLoad = new Button();
            buttonSave = new Button();
            textBoxStatus = new TextBox();
            tableLayoutPanelMain.SuspendLayout();
            flowLayoutPanelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownHolder)).BeginInit();
            SuspendLayout();
            tableLayoutPanelMain.ColumnCount = 1;
            tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanelMain.Controls.Add(propertyGridConfig, 0, 0);
            tableLayoutPanelMain.Controls.Add(flowLayoutPanelButtons, 0, 1);
            tableLayoutPanelMain.Controls.Add(textBoxStatus, 0, 2);
            tableLayoutPanelMain.Dock = DockStyle.Fill;
            tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            tableLayoutPanelMain.RowCount = 3;
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 70F));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 30F));
            propertyGridConfig.Dock = DockStyle.Fill;
            propertyGridConfig.Name = "propertyGridConfig";
            flowLayoutPanelButtons.Controls.AddRange(new Control[] { buttonQuickCheck, buttonStartStop, buttonCheckHolder, numericUpDownHolder, buttonLoad, buttonSave });
            flowLayoutPanelButtons.Dock = DockStyle.Fill;
            flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            buttonQuickCheck.Name = "buttonQuickCheck";
            buttonQuickCheck.Text = "Quick check";
            buttonQuickCheck.AutoSize = true;
            buttonQuickCheck.Click += new EventHandler(buttonQuickCheck_Click);
            buttonStartStop.Name = "buttonStartStop";
            buttonStartStop.Text = "Start";
            buttonStartStop.AutoSize = true;
            buttonStartStop.Click += new EventHandler(buttonStartStop_Click);
            buttonCheckHolder.Name = "buttonCheckHolder";
            buttonCheckHolder.Text = "Check holder";
            buttonCheckHolder.AutoSize = true;
            buttonCheckHolder.Click += new EventHandler(buttonCheckHolder_Click);
            numericUpDownHolder.Minimum = 1;
            numericUpDownHolder.Name = "numericUpDownHolder";
            numericUpDownHolder.Width = 50;
            buttonLoad.Name = "buttonLoad";
            buttonLoad.Text = "Load";
            buttonLoad.Click += new EventHandler(buttonLoad_Click);
            buttonSave.Name = "buttonSave";
            buttonSave.Text = "Save";
            buttonSave.Click += new EventHandler(buttonSave_Click);
            textBoxStatus.Dock = DockStyle.Fill;
            textBoxStatus.Multiline = true;
            textBoxStatus.Name = "textBoxStatus";
            textBoxStatus.ReadOnly = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(480, 480);
            Controls.Add(tableLayoutPanelMain);
            MinimumSize = new System.Drawing.Size(400, 350);
            Name = "ToolExchangeStressTestDialog";
            Text = "Tool Exchange Stress Test";
            ((System.ComponentModel.ISupportInitialize)(numericUpDownHolder)).EndInit();
            flowLayoutPanelButtons.ResumeLayout(false);
            tableLayoutPanelMain.ResumeLayout(false);
            tableLayoutPanelMain.PerformLayout();
            ResumeLayout(false);
        }
    }
}
