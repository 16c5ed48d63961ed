/*
 * Shows a test form split horizontally: a tab control with Client, Device and PLC pages fills the
 * upper panel, and a status log fills the lower one. InitializeComponent creates every child,
 * suspends layout while sizing and nesting them, then resumes layout once the tree is complete.
 * Read-only properties hand out the four child controls.
 */
namespace GALDELIO.Core.Client.ClientDevicePLC
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using GALDELIO.Core.Client.UI;

	/// <summary>
	/// UI test form for the client, device and PLC test controls.
	/// </summary>
	public partial class FormClientDevicePLCTest : FormClientView
	{
		#region fields

		/// <summary>
		/// Disposed in Dispose; it may stay null, hence the null check there.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Protected, so subclasses can reach the tab control and its pages.
		/// </summary>
		protected System.Windows.Forms.TabControl tabControlCommands;
		protected System.Windows.Forms.TabPage tabPageClient;
		protected System.Windows.Forms.TabPage tabPageDevice;
		protected System.Windows.Forms.TabPage tabPagePLC;

		private ControlClientTest controlClientTest;
		private ControlDeviceTest controlDeviceTest;
		private ControlPLCTest controlPLCTest;
		private ControlStatusLog controlStatusLog;
		private System.Windows.Forms.SplitContainer splitContainer;

		#endregion fields

		#region disposable pattern

		/// <summary>
		/// Disposes this instance.
		/// </summary>
		/// <param name="disposing">
		/// If set to <c>true</c> then disposes
		/// all referenced objects being disposable.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on explicit disposal, not on the finalizer path.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			// Runs whether or not components exist, so the base form still frees its own
			// resources.
			base.Dispose(disposing);
		}

		#endregion

		#region control handling

		/// <summary>
		/// Initializes the control.
		/// </summary>
		private void InitializeComponent()
		{
			splitContainer = new System.Windows.Forms.SplitContainer();
			tabControlCommands = new System.Windows.Forms.TabControl();
			tabPageClient = new System.Windows.Forms.TabPage();
			controlClientTest = new ControlClientTest();
			tabPageDevice = new System.Windows.Forms.TabPage();
			controlDeviceTest = new ControlDeviceTest();
			tabPagePLC = new System.Windows.Forms.TabPage();
			controlPLCTest = new ControlPLCTest();
			controlStatusLog = new ControlStatusLog();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			tabControlCommands.SuspendLayout();
			tabPageClient.SuspendLayout();
			tabPageDevice.SuspendLayout();
			tabPagePLC.SuspendLayout();
			SuspendLayout();
			//
			// splitContainer
			//
			splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			splitContainer.Location = new System.Drawing.Point(0, 0);
			splitContainer.Name = "splitContainer";
			splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			//
			// splitContainer.Panel1
			//
			splitContainer.Panel1.Controls.Add(tabControlCommands);
			//
			// splitContainer.Panel2
			//
			splitContainer.Panel2.Controls.Add(controlStatusLog);
			splitContainer.Size = new System.Drawing.Size(865, 702);
			splitContainer.SplitterDistance = 506;
			splitContainer.TabIndex = 0;
			//
			// tabControlCommands
			//
			tabControlCommands.Controls.Add(tabPageClient);
			tabControlCommands.Controls.Add(tabPageDevice);
			tabControlCommands.Controls.Add(tabPagePLC);
			tabControlCommands.Dock = System.Windows.Forms.DockStyle.Fill;
			tabControlCommands.ItemSize = new System.Drawing.Size(42, 18);
			tabControlCommands.Location = new System.Drawing.Point(0, 0);
			tabControlCommands.Name = "tabControlCommands";
			tabControlCommands.SelectedIndex = 0;
			tabControlCommands.Size = new System.Drawing.Size(865, 506);
			tabControlCommands.TabIndex = 0;
			//
			// tabPageClient
			//
			tabPageClient.Controls.Add(controlClientTest);
			tabPageClient.Location = new System.Drawing.Point(4, 22);
			tabPageClient.Name = "tabPageClient";
			tabPageClient.Padding = new System.Windows.Forms.Padding(3);
			tabPageClient.Size = new System.Drawing.Size(857, 480);
			tabPageClient.TabIndex = 0;
			tabPageClient.Text = "Client";
			tabPageClient.UseVisualStyleBackColor = true;
			//
			// controlClientTest
			//
			controlClientTest.BackColor = System.Drawing.Color.Silver;
			controlClientTest.Dock = System.Windows.Forms.DockStyle.Fill;
			controlClientTest.Location = new System.Drawing.Point(3, 3);
			controlClientTest.Name = "controlClientTest";
			controlClientTest.Size = new System.Drawing.Size(851, 474);
			controlClientTest.TabIndex = 0;
			//
			// tabPageDevice
			//
			tabPageDevice.Controls.Add(controlDeviceTest);
			tabPageDevice.Location = new System.Drawing.Point(4, 22);
			tabPageDevice.Name = "tabPageDevice";
			tabPageDevice.Padding = new System.Windows.Forms.Padding(3);
			tabPageDevice.Size = new System.Drawing.Size(857, 480);
			tabPageDevice.TabIndex = 1;
			tabPageDevice.Text = "Device";
			tabPageDevice.UseVisualStyleBackColor = true;
			//
			// controlDeviceTest
			//
			controlDeviceTest.BackColor = System.Drawing.Color.Silver;
			controlDeviceTest.Dock = System.Windows.Forms.DockStyle.Fill;
			controlDeviceTest.Location = new System.Drawing.Point(3, 3);
			controlDeviceTest.Name = "controlDeviceTest";
			controlDeviceTest.Size = new System.Drawing.Size(851, 474);
			controlDeviceTest.TabIndex = 0;
			//
			// tabPagePLC
			//
			tabPagePLC.Controls.Add(controlPLCTest);
			tabPagePLC.Location = new System.Drawing.Point(4, 22);
			tabPagePLC.Name = "tabPagePLC";
			tabPagePLC.Size = new System.Drawing.Size(857, 480);
			tabPagePLC.TabIndex = 2;
			tabPagePLC.Text = "PLC";
			tabPagePLC.UseVisualStyleBackColor = true;
			//
			// controlPLCTest
			//
			controlPLCTest.BackColor = System.Drawing.Color.Silver;
			controlPLCTest.Dock = System.Windows.Forms.DockStyle.Fill;
			controlPLCTest.Location = new System.Drawing.Point(0, 0);
			controlPLCTest.Name = "controlPLCTest";
			controlPLCTest.Size = new System.Drawing.Size(857, 480);
			controlPLCTest.TabIndex = 0;
			//
			// controlStatusLog
			//
			controlStatusLog.Dock = System.Windows.Forms.DockStyle.Fill;
			controlStatusLog.Location = new System.Drawing.Point(0, 0);
			controlStatusLog.Name = "controlStatusLog";
			controlStatusLog.Size = new System.Drawing.Size(865, 192);
			controlStatusLog.TabIndex = 0;
			//
			// FormClientDevicePLCTest
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(865, 702);
			Controls.Add(splitContainer);
			Name = "FormClientDevicePLCTest";
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			Text = "FormClientDevicePLCTest";
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			splitContainer.ResumeLayout(false);
			tabControlCommands.ResumeLayout(false);
			tabPageClient.ResumeLayout(false);
			tabPageDevice.ResumeLayout(false);
			tabPagePLC.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Gets the client test control.
		/// </summary>
		public ControlClientTest ControlClientTest
		{
			get
			{
				return controlClientTest;
			}
		}

		/// <summary>
		/// Gets the device test control.
		/// </summary>
		public ControlDeviceTest ControlDeviceTest
		{
			get
			{
				return controlDeviceTest;
			}
		}

		/// <summary>
		/// Gets the PLC test control.
		/// </summary>
		public ControlPLCTest ControlPLCTest
		{
			get
			{
				return controlPLCTest;
			}
		}

		/// <summary>
		/// Gets the status log control.
		/// </summary>
		public ControlStatusLog ControlStatusLog
		{
			// Returns the field as is, so it is null until InitializeComponent assigns it.
			get
			{
				return controlStatusLog;
			}
		}
	}
}
