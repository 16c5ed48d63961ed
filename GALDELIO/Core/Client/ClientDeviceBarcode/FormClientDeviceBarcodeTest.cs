/*
 * Builds the same split layout as the client/device test form but adds a third Barcode tab, and
 * exposes all four embedded controls through read-only properties. The tabs get 482 of the
 * 605-pixel height; the log gets 119 after the 4-pixel splitter (482 + 4 + 119 = 605). Unlike the
 * Client and Device pages, the Barcode page sets no 3-pixel padding, so its control fills the
 * whole page from (0,0).
 */
using System.Windows.Forms;

using GALDELIO.Core.Client.UI;

namespace GALDELIO.Core.Client.ClientDeviceBarcode
{
    /// <summary>
    /// Summary description for FormClientDeviceBarcodeTest.
    /// </summary>
    public class FormClientDeviceBarcodeTest : FormClientView
    {
        /// <summary>
        /// Disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.TabPage tabPageClient;
        private ControlClientTest controlClientTest;
        private System.Windows.Forms.SplitContainer splitContainer;
        protected System.Windows.Forms.TabControl tabControlCommands;
        protected System.Windows.Forms.TabPage tabPageDevice;
        private ControlDeviceTest controlDeviceTest;
        /// <summary>
        /// Third tab, at index 2 in the tab control, holding the barcode test control.
        /// </summary>
        protected System.Windows.Forms.TabPage tabPageBarcode;
        private ControlBarcodeTest controlBarcodeTest;
        private ControlStatusLog controlStatusLog;
        /// <summary>
        /// Releases the component container only when called with disposing true; the base form is
        /// disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPageClient = new System.Windows.Forms.TabPage();
            this.controlClientTest = new GALDELIO.Core.Client.UI.ControlClientTest();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tabControlCommands = new System.Windows.Forms.TabControl();
            this.tabPageDevice = new System.Windows.Forms.TabPage();
            this.controlDeviceTest = new GALDELIO.Core.Client.UI.ControlDeviceTest();
            this.tabPageBarcode = new System.Windows.Forms.TabPage();
            this.controlStatusLog = new GALDELIO.Core.Client.UI.ControlStatusLog();
            this.controlBarcodeTest = new GALDELIO.Core.Client.UI.ControlBarcodeTest();
            this.tabPageClient.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tabControlCommands.SuspendLayout();
            this.tabPageDevice.SuspendLayout();
            this.tabPageBarcode.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageClient
            // 
            this.tabPageClient.Controls.Add(this.controlClientTest);
            this.tabPageClient.Location = new System.Drawing.Point(4, 22);
            this.tabPageClient.Name = "tabPageClient";
            this.tabPageClient.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageClient.Size = new System.Drawing.Size(865, 456);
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
            this.controlClientTest.Size = new System.Drawing.Size(859, 450);
            this.controlClientTest.TabIndex = 0;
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
            this.splitContainer.Size = new System.Drawing.Size(873, 605);
            this.splitContainer.SplitterDistance = 482;
            this.splitContainer.TabIndex = 1;
            // 
            // tabControlCommands
            // 
            this.tabControlCommands.Controls.Add(this.tabPageClient);
            this.tabControlCommands.Controls.Add(this.tabPageDevice);
            this.tabControlCommands.Controls.Add(this.tabPageBarcode);
            this.tabControlCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlCommands.Location = new System.Drawing.Point(0, 0);
            this.tabControlCommands.Name = "tabControlCommands";
            this.tabControlCommands.SelectedIndex = 0;
            this.tabControlCommands.Size = new System.Drawing.Size(873, 482);
            this.tabControlCommands.TabIndex = 0;
            // 
            // tabPageDevice
            // 
            this.tabPageDevice.Controls.Add(this.controlDeviceTest);
            this.tabPageDevice.Location = new System.Drawing.Point(4, 22);
            this.tabPageDevice.Name = "tabPageDevice";
            this.tabPageDevice.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDevice.Size = new System.Drawing.Size(865, 456);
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
            this.controlDeviceTest.Size = new System.Drawing.Size(859, 450);
            this.controlDeviceTest.TabIndex = 0;
            // 
            // tabPageBarcode
            // 
            this.tabPageBarcode.Controls.Add(this.controlBarcodeTest);
            this.tabPageBarcode.Location = new System.Drawing.Point(4, 22);
            this.tabPageBarcode.Name = "tabPageBarcode";
            this.tabPageBarcode.Size = new System.Drawing.Size(865, 456);
            this.tabPageBarcode.TabIndex = 2;
            this.tabPageBarcode.Text = "Barcode";
            this.tabPageBarcode.UseVisualStyleBackColor = true;
            // 
            // controlStatusLog
            // 
            this.controlStatusLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlStatusLog.Location = new System.Drawing.Point(0, 0);
            this.controlStatusLog.Name = "controlStatusLog";
            this.controlStatusLog.Size = new System.Drawing.Size(873, 119);
            this.controlStatusLog.TabIndex = 0;
            // 
            // controlBarcodeTest
            // 
            this.controlBarcodeTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlBarcodeTest.Location = new System.Drawing.Point(0, 0);
            this.controlBarcodeTest.Name = "controlBarcodeTest";
            this.controlBarcodeTest.Size = new System.Drawing.Size(865, 456);
            this.controlBarcodeTest.TabIndex = 0;
            // 
            // FormClientDeviceBarcodeTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(873, 605);
            this.Controls.Add(this.splitContainer);
            this.Name = "FormClientDeviceBarcodeTest";
            this.Text = "FormClientDeviceBarcodeTest";
            this.tabPageClient.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.tabControlCommands.ResumeLayout(false);
            this.tabPageDevice.ResumeLayout(false);
            this.tabPageBarcode.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Accessors
        /// <summary>
        /// Each accessor returns the field that InitializeComponent assigns, so it is null until
        /// construction finishes.
        /// </summary>
        public ControlClientTest ControlClientTest
        {
            get
            {
                return controlClientTest;
            }
        }
        public ControlDeviceTest ControlDeviceTest
        {
            get
            {
                return controlDeviceTest;
            }
        }
        public ControlBarcodeTest ControlBarcodeTest
        {
            get
            {
                return controlBarcodeTest;
            }
        }
        public ControlStatusLog ControlStatusLog
        {
            get
            {
                return controlStatusLog;
            }
        }
        #endregion
        /// <summary>
        /// InitializeComponent must run here, after the base constructor, before any accessor
        /// returns a usable control.
        /// </summary>
        public FormClientDeviceBarcodeTest()
            : base()
        {
            InitializeComponent();
        }
    }
}
