/*
 * Builds a test window that stacks a two-tab command area (Client and Device) above a status log
 * inside a horizontal split container, and exposes the three embedded controls through read-only
 * properties so other code can reach them. The splitter starts at 333 of the 507-pixel client
 * height, which leaves 170 pixels for the log after the default 4-pixel splitter.
 */
using System.Windows.Forms;

using GALDELIO.Core.Client.UI;

namespace GALDELIO.Core.Client.ClientDevice
{
	/// <summary>
	/// Summary description for FormClientDeviceTest.
	/// </summary>
	public class FormClientDeviceTest : FormClientView
	{
		private	System.ComponentModel.IContainer	components;
		protected	System.Windows.Forms.TabControl	tabControlCommands;

		protected	System.Windows.Forms.TabPage	tabPageClient;
		protected System.Windows.Forms.TabPage tabPageDevice;
		private		ControlClientTest					controlClientTest;
		private		ControlDeviceTest					controlDeviceTest;
		private		ControlStatusLog					controlStatusLog;
		private System.Windows.Forms.SplitContainer splitContainer;

		/// <summary>
		/// Disposes the component container only on an explicit dispose (disposing is true), then
		/// always hands off to the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
			this.tabPageDevice = new System.Windows.Forms.TabPage();
			this.controlDeviceTest = new GALDELIO.Core.Client.UI.ControlDeviceTest();
			this.controlStatusLog = new GALDELIO.Core.Client.UI.ControlStatusLog();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.tabControlCommands.SuspendLayout();
			this.tabPageClient.SuspendLayout();
			this.tabPageDevice.SuspendLayout();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlCommands
			// 
			this.tabControlCommands.Controls.Add(this.tabPageClient);
			this.tabControlCommands.Controls.Add(this.tabPageDevice);
			this.tabControlCommands.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlCommands.Location = new System.Drawing.Point(0, 0);
			this.tabControlCommands.Name = "tabControlCommands";
			this.tabControlCommands.SelectedIndex = 0;
			this.tabControlCommands.Size = new System.Drawing.Size(857, 333);
			this.tabControlCommands.TabIndex = 0;
			// 
			// tabPageClient
			// 
			this.tabPageClient.Controls.Add(this.controlClientTest);
			this.tabPageClient.Location = new System.Drawing.Point(4, 22);
			this.tabPageClient.Name = "tabPageClient";
			this.tabPageClient.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageClient.Size = new System.Drawing.Size(849, 307);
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
			this.controlClientTest.Size = new System.Drawing.Size(843, 301);
			this.controlClientTest.TabIndex = 0;
			// 
			// tabPageDevice
			// 
			this.tabPageDevice.Controls.Add(this.controlDeviceTest);
			this.tabPageDevice.Location = new System.Drawing.Point(4, 22);
			this.tabPageDevice.Name = "tabPageDevice";
			this.tabPageDevice.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageDevice.Size = new System.Drawing.Size(849, 307);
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
			this.controlDeviceTest.Size = new System.Drawing.Size(843, 301);
			this.controlDeviceTest.TabIndex = 0;
			// 
			// controlStatusLog
			// 
			this.controlStatusLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlStatusLog.Location = new System.Drawing.Point(0, 0);
			this.controlStatusLog.Name = "controlStatusLog";
			this.controlStatusLog.Size = new System.Drawing.Size(857, 170);
			this.controlStatusLog.TabIndex = 0;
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
			this.splitContainer.Size = new System.Drawing.Size(857, 507);
			this.splitContainer.SplitterDistance = 333;
			this.splitContainer.TabIndex = 1;
			// 
			// FormClientDeviceTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(857, 507);
			this.Controls.Add(this.splitContainer);
			this.Name = "FormClientDeviceTest";
			this.Text = "Client Test";
			this.tabControlCommands.ResumeLayout(false);
			this.tabPageClient.ResumeLayout(false);
			this.tabPageDevice.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Accessors
		/// <summary>
		/// Returns the control created in InitializeComponent; the field stays null until that
		/// method has run.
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
		public ControlStatusLog ControlStatusLog
		{
			get
			{
				return controlStatusLog;
			}
		}
		#endregion
		/// <summary>
		/// The base constructor runs before InitializeComponent, so the accessors return null until
		/// this body has executed.
		/// </summary>
		public FormClientDeviceTest()
			: base()
		{
			InitializeComponent();
		}
	}
}
