/*
 * Builds a window split horizontally: on top, a tab control whose Client, Device and Laser pages
 * are each filled by a test control, and below it a status log. The constructor builds this
 * layout, and four read-only properties then give other code access to those controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.Client.UI;


namespace GALDELIO.Core.Client.ClientDeviceLaser
{
	public class FormClientDeviceLaserTest : FormClientView
	{
		private IContainer components;
		protected TabControl tabControlCommands;
		protected TabPage tabPageClient;
		protected TabPage tabPageDevice;
		protected TabPage tabPageLaser;
		private ControlClientTest controlClientTest;
		private ControlDeviceTest controlDeviceTest;
		private ControlLaserTest controlLaserTest;
		private ControlStatusLog controlStatusLog;
		private SplitContainer splitContainer;

		public FormClientDeviceLaserTest() : base()
		{
			this.InitializeComponent();
		}

		public ControlClientTest ControlClientTest
		{
			get
			{
				return this.controlClientTest;
			}
		}

		public ControlDeviceTest ControlDeviceTest
		{
			get
			{
				return this.controlDeviceTest;
			}
		}

		public ControlLaserTest ControlLaserTest
		{
			get
			{
				return this.controlLaserTest;
			}
		}

		public ControlStatusLog ControlStatusLog
		{
			get
			{
				return this.controlStatusLog;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended on every container before children are added and resumed only at the
		/// end, so sizes and docking settle once rather than after each change.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer = new SplitContainer();
			this.tabControlCommands = new TabControl();
			this.tabPageClient = new TabPage();
			this.controlClientTest = new ControlClientTest();
			this.tabPageDevice = new TabPage();
			this.controlDeviceTest = new ControlDeviceTest();
			this.tabPageLaser = new TabPage();
			this.controlLaserTest = new ControlLaserTest();
			this.controlStatusLog = new ControlStatusLog();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.tabControlCommands.SuspendLayout();
			this.tabPageClient.SuspendLayout();
			this.tabPageDevice.SuspendLayout();
			this.tabPageLaser.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = DockStyle.Fill;
			this.splitContainer.Location = new Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = Orientation.Horizontal;
			this.splitContainer.Panel1.Controls.Add(this.tabControlCommands);
			this.splitContainer.Panel2.Controls.Add(this.controlStatusLog);
			this.splitContainer.Size = new Size(865, 639);
			this.splitContainer.SplitterDistance = 510;
			this.splitContainer.TabIndex = 0;
			// 
			// tabControlCommands
			// 
			this.tabControlCommands.Controls.Add(this.tabPageClient);
			this.tabControlCommands.Controls.Add(this.tabPageDevice);
			this.tabControlCommands.Controls.Add(this.tabPageLaser);
			this.tabControlCommands.Dock = DockStyle.Fill;
			this.tabControlCommands.Location = new Point(0, 0);
			this.tabControlCommands.Name = "tabControlCommands";
			this.tabControlCommands.SelectedIndex = 0;
			this.tabControlCommands.Size = new Size(865, 510);
			this.tabControlCommands.TabIndex = 0;
			// 
			// tabPageClient
			// 
			this.tabPageClient.Controls.Add(this.controlClientTest);
			this.tabPageClient.Location = new Point(4, 22);
			this.tabPageClient.Name = "tabPageClient";
			this.tabPageClient.Padding = new Padding(3);
			this.tabPageClient.Size = new Size(857, 484);
			this.tabPageClient.TabIndex = 0;
			this.tabPageClient.Text = "Client";
			this.tabPageClient.UseVisualStyleBackColor = true;
			// 
			// controlClientTest
			// 
			this.controlClientTest.BackColor = Color.Silver;
			this.controlClientTest.Dock = DockStyle.Fill;
			this.controlClientTest.Location = new Point(3, 3);
			this.controlClientTest.Name = "controlClientTest";
			this.controlClientTest.Size = new Size(851, 478);
			this.controlClientTest.TabIndex = 0;
			// 
			// tabPageDevice
			// 
			this.tabPageDevice.Controls.Add(this.controlDeviceTest);
			this.tabPageDevice.Location = new Point(4, 22);
			this.tabPageDevice.Name = "tabPageDevice";
			this.tabPageDevice.Padding = new Padding(3);
			this.tabPageDevice.Size = new Size(857, 484);
			this.tabPageDevice.TabIndex = 1;
			this.tabPageDevice.Text = "Device";
			this.tabPageDevice.UseVisualStyleBackColor = true;
			// 
			// controlDeviceTest
			// 
			this.controlDeviceTest.BackColor = Color.Silver;
			this.controlDeviceTest.Dock = DockStyle.Fill;
			this.controlDeviceTest.Location = new Point(3, 3);
			this.controlDeviceTest.Name = "controlDeviceTest";
			this.controlDeviceTest.Size = new Size(851, 478);
			this.controlDeviceTest.TabIndex = 0;
			// 
			// tabPageLaser
			// 
			this.tabPageLaser.Controls.Add(this.controlLaserTest);
			this.tabPageLaser.Location = new Point(4, 22);
			this.tabPageLaser.Name = "tabPageLaser";
			this.tabPageLaser.Size = new Size(857, 484);
			this.tabPageLaser.TabIndex = 2;
			this.tabPageLaser.Text = "Laser";
			this.tabPageLaser.UseVisualStyleBackColor = true;
			// 
			// controlLaserTest
			// 
			this.controlLaserTest.Dock = DockStyle.Fill;
			this.controlLaserTest.Location = new Point(0, 0);
			this.controlLaserTest.Name = "controlLaserTest";
			this.controlLaserTest.Size = new Size(857, 484);
			this.controlLaserTest.TabIndex = 0;
			// 
			// controlStatusLog
			// 
			this.controlStatusLog.Dock = DockStyle.Fill;
			this.controlStatusLog.Location = new Point(0, 0);
			this.controlStatusLog.Name = "controlStatusLog";
			this.controlStatusLog.Size = new Size(865, 125);
			this.controlStatusLog.TabIndex = 0;
			// 
			// FormClientDeviceLaserTest
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(865, 639);
			this.Controls.Add(this.splitContainer);
			this.Name = "FormClientDeviceLaserTest";
			this.Text = "FormClientDeviceLaserTest";
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.tabControlCommands.ResumeLayout(false);
			this.tabPageClient.ResumeLayout(false);
			this.tabPageDevice.ResumeLayout(false);
			this.tabPageLaser.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
