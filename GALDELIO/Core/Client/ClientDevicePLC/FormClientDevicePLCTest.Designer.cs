namespace GALDELIO.Core.Client.ClientDevicePLC
{
    partial class FormClientDevicePLCTest
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tabControlCommands = new System.Windows.Forms.TabControl();
            this.tabPageClient = new System.Windows.Forms.TabPage();
            this.controlClientTest = new GALDELIO.Core.Client.UI.ControlClientTest();
            this.tabPageDevice = new System.Windows.Forms.TabPage();
            this.controlDeviceTest = new GALDELIO.Core.Client.UI.ControlDeviceTest();
            this.tabPagePLC = new System.Windows.Forms.TabPage();
            this.controlPLCTest = new GALDELIO.Core.Client.UI.ControlPLCTest();
            this.controlStatusLog = new GALDELIO.Core.Client.UI.ControlStatusLog();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tabControlCommands.SuspendLayout();
            this.tabPageClient.SuspendLayout();
            this.tabPageDevice.SuspendLayout();
            this.tabPagePLC.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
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
            this.splitContainer.Size = new System.Drawing.Size(865, 702);
            this.splitContainer.SplitterDistance = 506;
            this.splitContainer.TabIndex = 0;
            // 
            // tabControlCommands
            // 
            this.tabControlCommands.Controls.Add(this.tabPageClient);
            this.tabControlCommands.Controls.Add(this.tabPageDevice);
            this.tabControlCommands.Controls.Add(this.tabPagePLC);
            this.tabControlCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlCommands.ItemSize = new System.Drawing.Size(42, 18);
            this.tabControlCommands.Location = new System.Drawing.Point(0, 0);
            this.tabControlCommands.Name = "tabControlCommands";
            this.tabControlCommands.SelectedIndex = 0;
            this.tabControlCommands.Size = new System.Drawing.Size(865, 506);
            this.tabControlCommands.TabIndex = 0;
            // 
            // tabPageClient
            // 
            this.tabPageClient.Controls.Add(this.controlClientTest);
            this.tabPageClient.Location = new System.Drawing.Point(4, 22);
            this.tabPageClient.Name = "tabPageClient";
            this.tabPageClient.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageClient.Size = new System.Drawing.Size(857, 480);
            this.tabPageClient.TabIndex = 0;
            this.tabPageClient.Text = "Client";
            this.tabPageClient.UseVisualStyleBackColor = true;
            // 
            // controlClientTest
            // 
            this.controlClientTest.BackColor = System.Drawing.Color.Silver;
            this.controlClientTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlClientTest.Location = new System.Drawing.Point(3, 3);
            this.controlClientTest.Name = "controlClientTest";
            this.controlClientTest.Size = new System.Drawing.Size(851, 474);
            this.controlClientTest.TabIndex = 0;
            // 
            // tabPageDevice
            // 
            this.tabPageDevice.Controls.Add(this.controlDeviceTest);
            this.tabPageDevice.Location = new System.Drawing.Point(4, 22);
            this.tabPageDevice.Name = "tabPageDevice";
            this.tabPageDevice.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDevice.Size = new System.Drawing.Size(857, 480);
            this.tabPageDevice.TabIndex = 1;
            this.tabPageDevice.Text = "Device";
            this.tabPageDevice.UseVisualStyleBackColor = true;
            // 
            // controlDeviceTest
            // 
            this.controlDeviceTest.BackColor = System.Drawing.Color.Silver;
            this.controlDeviceTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlDeviceTest.Location = new System.Drawing.Point(3, 3);
            this.controlDeviceTest.Name = "controlDeviceTest";
            this.controlDeviceTest.Size = new System.Drawing.Size(851, 474);
            this.controlDeviceTest.TabIndex = 0;
            // 
            // tabPagePLC
            // 
            this.tabPagePLC.Controls.Add(this.controlPLCTest);
            this.tabPagePLC.Location = new System.Drawing.Point(4, 22);
            this.tabPagePLC.Name = "tabPagePLC";
            this.tabPagePLC.Size = new System.Drawing.Size(857, 480);
            this.tabPagePLC.TabIndex = 2;
            this.tabPagePLC.Text = "PLC";
            this.tabPagePLC.UseVisualStyleBackColor = true;
            // 
            // controlPLCTest
            // 
            this.controlPLCTest.BackColor = System.Drawing.Color.Silver;
            this.controlPLCTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlPLCTest.Location = new System.Drawing.Point(0, 0);
            this.controlPLCTest.Name = "controlPLCTest";
            this.controlPLCTest.Size = new System.Drawing.Size(857, 480);
            this.controlPLCTest.TabIndex = 0;
            // 
            // controlStatusLog
            // 
            this.controlStatusLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlStatusLog.Location = new System.Drawing.Point(0, 0);
            this.controlStatusLog.Name = "controlStatusLog";
            this.controlStatusLog.Size = new System.Drawing.Size(865, 192);
            this.controlStatusLog.TabIndex = 0;
            // 
            // FormClientDevicePLCTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 702);
            this.Controls.Add(this.splitContainer);
            this.Name = "FormClientDevicePLCTest";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "FormClientDevicePLCTest";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.tabControlCommands.ResumeLayout(false);
            this.tabPageClient.ResumeLayout(false);
            this.tabPageDevice.ResumeLayout(false);
            this.tabPagePLC.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.TabControl tabControlCommands;
        protected System.Windows.Forms.TabPage tabPageClient;
        protected System.Windows.Forms.TabPage tabPageDevice;
        protected System.Windows.Forms.TabPage tabPagePLC;
        private GALDELIO.Core.Client.UI.ControlClientTest controlClientTest;
        private GALDELIO.Core.Client.UI.ControlDeviceTest controlDeviceTest;
        private GALDELIO.Core.Client.UI.ControlPLCTest controlPLCTest;
        private GALDELIO.Core.Client.UI.ControlStatusLog controlStatusLog;
        private System.Windows.Forms.SplitContainer splitContainer;

        public UI.ControlClientTest ControlClientTest
        {
            get
            {
                return this.controlClientTest;
            }
        }

        public UI.ControlDeviceTest ControlDeviceTest
        {
            get
            {
                return this.controlDeviceTest;
            }
        }

        public UI.ControlPLCTest ControlPLCTest
        {
            get
            {
                return this.controlPLCTest;
            }
        }

        public UI.ControlStatusLog ControlStatusLog
        {
            get
            {
                return this.controlStatusLog;
            }
        }
    }
}
