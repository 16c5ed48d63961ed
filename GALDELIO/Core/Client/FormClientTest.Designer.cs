using System.Windows.Forms;

namespace GALDELIO.Core.Client
{
    public partial class FormClientTest : UI.FormClientView
    {
        public FormClientTest()
        {
            InitializeComponent();
        }

        public UI.ControlClientTest ControlClientTest
        {
            get
            {
                return controlClientTest;
            }
        }

        public UI.ControlStatusLog ControlStatusLog
        {
            get
            {
                return controlStatusLog;
            }
        }
    }
}

namespace GALDELIO.Core.Client
{
	/// <summary>
	/// The test form for client modules
	/// </summary>
    public partial class FormClientTest
    {
        // Member declaration
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Overridden dispose method. Disposes all resources associated with the form.
        /// </summary>
        /// <param name="disposing">
        /// Identifies if the resources should be disposed.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // In the case, the components exists, dispose it
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Call the overwritten method
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlCommands = new System.Windows.Forms.TabControl();
            this.tabPageClient = new System.Windows.Forms.TabPage();
            this.controlClientTest = new GALDELIO.Core.Client.UI.ControlClientTest();
            this.controlStatusLog = new GALDELIO.Core.Client.UI.ControlStatusLog();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tabControlCommands.SuspendLayout();
            this.tabPageClient.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlCommands
            // 
            this.tabControlCommands.Controls.Add(this.tabPageClient);
            this.tabControlCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlCommands.Location = new System.Drawing.Point(0,0);
            this.tabControlCommands.Name = "tabControlCommands";
            this.tabControlCommands.SelectedIndex = 0;
            this.tabControlCommands.Size = new System.Drawing.Size(857,333);
            this.tabControlCommands.TabIndex = 0;
            // 
            // tabPageClient
            // 
            this.tabPageClient.Controls.Add(this.controlClientTest);
            this.tabPageClient.Location = new System.Drawing.Point(4,22);
            this.tabPageClient.Name = "tabPageClient";
            this.tabPageClient.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageClient.Size = new System.Drawing.Size(849,307);
            this.tabPageClient.TabIndex = 0;
            this.tabPageClient.Text = "Client";
            this.tabPageClient.UseVisualStyleBackColor = true;
            // 
            // controlClientTest
            // 
            this.controlClientTest.BackColor = System.Drawing.Color.Silver;
            this.controlClientTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlClientTest.Location = new System.Drawing.Point(3,3);
            this.controlClientTest.Name = "controlClientTest";
            this.controlClientTest.Size = new System.Drawing.Size(843,301);
            this.controlClientTest.TabIndex = 0;
            // 
            // controlStatusLog
            // 
            this.controlStatusLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlStatusLog.Location = new System.Drawing.Point(0,0);
            this.controlStatusLog.Name = "controlStatusLog";
            this.controlStatusLog.Size = new System.Drawing.Size(857,170);
            this.controlStatusLog.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0,0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tabControlCommands);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.controlStatusLog);
            this.splitContainer.Size = new System.Drawing.Size(857,507);
            this.splitContainer.SplitterDistance = 333;
            this.splitContainer.TabIndex = 1;
            // 
            // FormClientTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F,13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(857,507);
            this.Controls.Add(this.splitContainer);
            this.Name = "FormClientTest";
            this.Text = "Client Test";
            this.tabControlCommands.ResumeLayout(false);
            this.tabPageClient.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.TabControl tabControlCommands;
        protected System.Windows.Forms.TabPage tabPageClient;
        private UI.ControlStatusLog controlStatusLog;
        private UI.ControlClientTest controlClientTest;
        private System.Windows.Forms.SplitContainer splitContainer;
    }
}
