/*
 * Builds the ProtoLaser tool form on top of FormLaserBase. The designer setup creates a
 * ProtoLaserToolPanel that offers add, remove and copy-paste operations, and fills the inherited
 * tool info panel with it. The ToolPanel override then hands that panel back to the base class.
 */
using GALDELIO.Core.IContracts;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using System.Drawing;
using GALDELIO.Core.Client;
using System.ComponentModel;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// Implements UI for the ProtoLaser.
	/// </summary>
	internal class FormProtoLaser : FormLaserBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private ProtoLaserToolPanel myToolPanel;

		public FormProtoLaser(ControllerFormProtoLaser theController)
			: base(theController)
		{
			InitializeComponent();
			// Called after InitializeComponent, so the ToolPanel property already returns the
			// created panel rather than null.
			installToolPanel();
		}

		/// <summary>
		/// Clean up any resources being used.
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
			//
			// Allocate the memory for the tool panel control.
			//
			this.myToolPanel = new ProtoLaserToolPanel();
			this.myToolInfoBasePanel.SuspendLayout();
			this.SuspendLayout();
			//
			// myToolsTreeView
			//
			this.myToolsTreeView.LineColor = System.Drawing.Color.Black;
			this.myToolsTreeView.Size = new System.Drawing.Size(351, 600);
			//
			// myAdditionalBtnPanel
			//
			this.myAdditionalBtnPanel.Size = new System.Drawing.Size(527, 41);
			//
			// myToolInfoBasePanel
			//
			this.myToolInfoBasePanel.Controls.Add(this.myToolPanel);
			this.myToolInfoBasePanel.Size = new Size(409, 625);
			//
			// myAdditionalBtnPanel2
			//
			this.myAdditionalBtnPanel2.Size = new System.Drawing.Size(534, 43);
			//
			// myBaseMainPanel
			//
			this.myBaseMainPanel.Size = new System.Drawing.Size(794, 741);
			//
			// myToolPanel
			//
			this.myToolPanel.AvailableOperations = LaserToolPanel.AvailableTaskOperations.Add |
				LaserToolPanel.AvailableTaskOperations.Remove |
				LaserToolPanel.AvailableTaskOperations.CopyPaste;
			this.myToolPanel.BackColor = System.Drawing.Color.White;
			this.myToolPanel.CurrentTask = null;
			this.myToolPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myToolPanel.Location = new System.Drawing.Point(0, 0);
			this.myToolPanel.Name = "myToolPanel";
			this.myToolPanel.Size = new System.Drawing.Size(409, 625);
			this.myToolPanel.TabIndex = 0;
			//
			// FormProtoLaser
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(800, 751);
			this.Name = "FormProtoLaser";
			this.ShowIcon = false;
			this.LocKey = CoreResourceType.Forms.GALDELIO_BoardMaster_PROTOLASERFORM;
			this.myToolInfoBasePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override ToolPanel ToolPanel
		{
			get { return myToolPanel; }
		}
	}
}
