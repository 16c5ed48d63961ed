/*
 * Shows a stress-test configuration in a property grid, a read-only status box and one start/stop
 * button. The caller pushes Config, StatusText and CurrentlyExecuting in through ThreadSafeAccess
 * helpers. Clicks are forwarded as StartStopClicked. The dialog keeps no run state, so the caller
 * decides what a click means and updates the caption.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Calibration;

namespace GALDELIO.Pritalio.Machines.UI
{
    public class MovementStressTestDialog : FormBase
    {
        /// <summary>
        /// Backing delegate for StartStopClicked. It is null until the first handler is added.
        /// </summary>
        private System.EventHandler<System.EventArgs> startStopClicked;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanelMain;
        private Button buttonStartStop;
        private TextBox textBoxStatus;
        private PropertyGrid propertyGridConfig;

        public MovementStressTestDialog()
        {
            InitializeComponent();
        }

        internal MovementStressTestConfig Config
        {
            // The setter is write-only and replaces the object shown in the grid, so edits made in
            // the grid go to the object passed here.
            set { ThreadSafeAccess.SetPropertyGridObject(this, propertyGridConfig, value); }
        }

        public string StatusText
        {
            // Write-only. It replaces the whole text of the multiline box rather than appending to
            // it.
            set { ThreadSafeAccess.SetControlText(textBoxStatus, value); }
        }

        public bool CurrentlyExecuting
        {
            // true shows the Stop caption, false shows the Start caption; the setter only changes
            // the caption, and clicks always raise StartStopClicked.
            set { ThreadSafeAccess.SetControlText(buttonStartStop, value ? GALDELIO.Core.UI.Common.CoreResources.Resources.CaptionStop : GALDELIO.Core.UI.Common.CoreResources.Resources.CaptionStart); }
        }

        /// <summary>
        /// Passes on only that a click happened. It sends no data about the button itself.
        /// </summary>
        private void buttonStartStop_Click(object theSender, System.EventArgs theEventArgs)
        {
            fireStartStopClicked();
        }

        public event System.EventHandler<System.EventArgs> StartStopClicked
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // The add and remove accessors are marked Synchronized, so concurrent subscribe
                // and unsubscribe from other threads cannot lose a handler; Delegate.Combine and
                // Remove build a new delegate instead of changing the old one.
                startStopClicked = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(startStopClicked, value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                startStopClicked = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(startStopClicked, value);
            }
        }

        private void fireStartStopClicked()
        {
            // Copying the field first means a handler removed on another thread after the null
            // check cannot make the invocation throw; handlers still run on the UI thread that
            // raised Click.
            var h = startStopClicked;
            if (null != h)
            {
                h(this, new System.EventArgs());
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls go with the form through
            // base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tableLayoutPanelMain = new TableLayoutPanel();
            buttonStartStop = new Button();
            textBoxStatus = new TextBox();
            propertyGridConfig = new PropertyGrid();
            tableLayoutPanelMain.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            tableLayoutPanelMain.ColumnCount = 3;
            tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tableLayoutPanelMain.Controls.Add(buttonStartStop, 1, 3);
            tableLayoutPanelMain.Controls.Add(textBoxStatus, 1, 5);
            tableLayoutPanelMain.Controls.Add(propertyGridConfig, 1, 1);
            tableLayoutPanelMain.Dock = DockStyle.Fill;
            tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            tableLayoutPanelMain.RowCount = 7;
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 66.66666F));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tableLayoutPanelMain.Size = new System.Drawing.Size(424, 407);
            tableLayoutPanelMain.TabIndex = 0;
            // 
            // buttonStartStop
            // 
            buttonStartStop.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom);
            buttonStartStop.Location = new System.Drawing.Point(147, 239);
            buttonStartStop.Name = "buttonStartStop";
            buttonStartStop.Size = new System.Drawing.Size(129, 39);
            buttonStartStop.TabIndex = 0;
            buttonStartStop.Text = "Start";
            buttonStartStop.UseVisualStyleBackColor = true;
            buttonStartStop.Click += new System.EventHandler(buttonStartStop_Click);
            // 
            // textBoxStatus
            // 
            textBoxStatus.Dock = DockStyle.Fill;
            textBoxStatus.Location = new System.Drawing.Point(13, 289);
            textBoxStatus.Multiline = true;
            textBoxStatus.Name = "textBoxStatus";
            textBoxStatus.ReadOnly = true;
            textBoxStatus.Size = new System.Drawing.Size(398, 104);
            textBoxStatus.TabIndex = 1;
            // 
            // propertyGridConfig
            // 
            propertyGridConfig.Dock = DockStyle.Fill;
            propertyGridConfig.Location = new System.Drawing.Point(13, 13);
            propertyGridConfig.Name = "propertyGridConfig";
            propertyGridConfig.Size = new System.Drawing.Size(398, 215);
            propertyGridConfig.TabIndex = 2;
            // 
            // MovementStressTestDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(424, 407);
            Controls.Add(tableLayoutPanelMain);
            MinimumSize = new System.Drawing.Size(350, 350);
            Name = "MovementStressTestDialog";
            Text = "Movement Stress Test";
            tableLayoutPanelMain.ResumeLayout(false);
            tableLayoutPanelMain.PerformLayout();
            ResumeLayout(false);
        }
    }
}
