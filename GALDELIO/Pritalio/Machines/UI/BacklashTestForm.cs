using System;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Calibration;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Dialog of the backlash test step: shows the test configuration, runs and aborts the test
    /// through its controller and is closed with OK (values are saved) or Cancel.
    /// </summary>
    public class BacklashTestForm : FormBase
    {
        private readonly BacklashTestController m_Controller;
        private BacklashTestConfig m_TestConfig;
        private TableLayoutPanel tableLayoutPanelMain;
        private PropertyGrid propertyGridConfig;
        private Button buttonRun;
        private Button buttonAbort;
        private Button buttonOk;
        private Button buttonCancel;

        public BacklashTestForm(BacklashTestController theController)
        {
            m_Controller = theController;
            InitializeComponent();
        }

        public BacklashTestConfig TestConfig
        {
            get { return m_TestConfig; }
            set
            {
                m_TestConfig = value;
                ThreadSafeAccess.SetPropertyGridObject(this, propertyGridConfig, value);
            }
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            m_Controller.RunScenario();
            propertyGridConfig.Refresh();
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            m_Controller.AbortScenario();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            tableLayoutPanelMain = new TableLayoutPanel();
            propertyGridConfig = new PropertyGrid();
            buttonRun = new Button();
            buttonAbort = new Button();
            buttonOk = new Button();
            buttonCancel = new Button();
            tableLayoutPanelMain.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            tableLayoutPanelMain.ColumnCount = 4;
            for (int i = 0; i < 4; i++)
            {
                tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            }
            tableLayoutPanelMain.Controls.Add(propertyGridConfig, 0, 0);
            tableLayoutPanelMain.SetColumnSpan(propertyGridConfig, 4);
            tableLayoutPanelMain.Controls.Add(buttonRun, 0, 1);
            tableLayoutPanelMain.Controls.Add(buttonAbort, 1, 1);
            tableLayoutPanelMain.Controls.Add(buttonOk, 2, 1);
            tableLayoutPanelMain.Controls.Add(buttonCancel, 3, 1);
            tableLayoutPanelMain.Dock = DockStyle.Fill;
            tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            tableLayoutPanelMain.RowCount = 2;
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            // 
            // propertyGridConfig
            // 
            propertyGridConfig.Dock = DockStyle.Fill;
            propertyGridConfig.Name = "propertyGridConfig";
            // 
            // buttons
            // 
            buttonRun.Dock = DockStyle.Fill;
            buttonRun.Name = "buttonRun";
            buttonRun.Text = "Run";
            buttonRun.Click += new EventHandler(buttonRun_Click);
            buttonAbort.Dock = DockStyle.Fill;
            buttonAbort.Name = "buttonAbort";
            buttonAbort.Text = "Abort";
            buttonAbort.Click += new EventHandler(buttonAbort_Click);
            buttonOk.Dock = DockStyle.Fill;
            buttonOk.Name = "buttonOk";
            buttonOk.Text = "OK";
            buttonOk.Click += new EventHandler(buttonOk_Click);
            buttonCancel.Dock = DockStyle.Fill;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // BacklashTestForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(424, 407);
            Controls.Add(tableLayoutPanelMain);
            Name = "BacklashTestForm";
            Text = "Backlash Test";
            tableLayoutPanelMain.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
