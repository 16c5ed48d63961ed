using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
namespace GALDELIO.Core.FaultMonitor
{
	partial class FaultMonitorViewPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.myToolStrip = new CProFocusThroughToolStrip();
			this.myFirstBtn = new CProToolStripButton();
			this.myPrevBtn = new CProToolStripButton();
			this.myNextBtn = new CProToolStripButton();
			this.myLastBtn = new CProToolStripButton();
			this.myValBtn = new CProToolStripButton();
			this.myValAllBtn = new CProToolStripButton();
			this.myClearBtn = new CProToolStripButton();
			this.myClearAllBtn = new CProToolStripButton();
			this.myFaultMonitor = new GALDELIO.Core.FaultMonitor.FaultMonitorView(this.components);
			this.myToolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myFaultMonitor)).BeginInit();
			this.SuspendLayout();
			// 
			// myToolStrip
			// 
			this.myToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myFirstBtn,
            this.myPrevBtn,
            this.myNextBtn,
            this.myLastBtn,
            this.myValBtn,
            this.myValAllBtn,
            this.myClearBtn,
            this.myClearAllBtn});
			this.myToolStrip.Location = new System.Drawing.Point(0, 0);
			this.myToolStrip.Name = "myToolStrip";
			this.myToolStrip.Size = new System.Drawing.Size(654, 25);
			this.myToolStrip.TabIndex = 11;
			this.myToolStrip.Text = "toolStrip1";
			// 
			// myFirstBtn
			// 
			this.myFirstBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.myFirstBtn.Name = "myFirstBtn";
			this.myFirstBtn.Size = new System.Drawing.Size(65, 22);
			this.myFirstBtn.LocKey = "$res.14222";
			// 
			// myPrevBtn
			// 
			this.myPrevBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.myPrevBtn.Name = "myPrevBtn";
			this.myPrevBtn.Size = new System.Drawing.Size(86, 22);
			this.myPrevBtn.LocKey = "$res.14223";
			// 
			// myNextBtn
			// 
			this.myNextBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.myNextBtn.Name = "myNextBtn";
			this.myNextBtn.Size = new System.Drawing.Size(61, 22);
			this.myNextBtn.LocKey = "$res.14224";
			// 
			// myLastBtn
			// 
			this.myLastBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.myLastBtn.Name = "myLastBtn";
			this.myLastBtn.Size = new System.Drawing.Size(60, 22);
			this.myLastBtn.LocKey = "$res.14225";
			// 
			// myValBtn
			// 
			this.myValBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.myValBtn.Name = "myValBtn";
			this.myValBtn.Size = new System.Drawing.Size(75, 22);
			this.myValBtn.LocKey = "$res.14227";
			// 
			// myValAllBtn
			// 
			this.myValAllBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.myValAllBtn.Name = "myValAllBtn";
			this.myValAllBtn.Size = new System.Drawing.Size(98, 22);
			this.myValAllBtn.LocKey = "$res.14228";
			// 
			// myClearBtn
			// 
			this.myClearBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.myClearBtn.Name = "myClearBtn";
			this.myClearBtn.Size = new System.Drawing.Size(68, 22);
			this.myClearBtn.LocKey = "$res.14229";
			// 
			// myClearAllBtn
			// 
			this.myClearAllBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.myClearAllBtn.Name = "myClearAllBtn";
			this.myClearAllBtn.Size = new System.Drawing.Size(91, 22);
			this.myClearAllBtn.LocKey = "$res.14230";
			// 
			// myFaultMonitor
			// 
			this.myFaultMonitor.AllowUserToAddRows = false;
			this.myFaultMonitor.AllowUserToDeleteRows = false;
			this.myFaultMonitor.AllowUserToOrderColumns = true;
			this.myFaultMonitor.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.myFaultMonitor.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.myFaultMonitor.BackgroundColor = System.Drawing.SystemColors.Window;
			this.myFaultMonitor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.myFaultMonitor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myFaultMonitor.Location = new System.Drawing.Point(0, 25);
			this.myFaultMonitor.MultiSelect = false;
			this.myFaultMonitor.Name = "myFaultMonitor";
			this.myFaultMonitor.ReadOnly = true;
			this.myFaultMonitor.RowHeadersVisible = false;
			this.myFaultMonitor.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.myFaultMonitor.ShowZoomView = false;
			this.myFaultMonitor.Size = new System.Drawing.Size(654, 125);
			this.myFaultMonitor.TabIndex = 0;
			this.myFaultMonitor.VirtualMode = true;
			// 
			// FaultMonitorViewPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.myFaultMonitor);
			this.Controls.Add(this.myToolStrip);
			this.Name = "FaultMonitorViewPanel";
			this.Size = new System.Drawing.Size(654, 150);
			this.myToolStrip.ResumeLayout(false);
			this.myToolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.myFaultMonitor)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private CProFocusThroughToolStrip myToolStrip;
		private CProToolStripButton myFirstBtn;
		private CProToolStripButton myPrevBtn;
		private CProToolStripButton myNextBtn;
		private CProToolStripButton myLastBtn;
		private CProToolStripButton myValBtn;
		private CProToolStripButton myValAllBtn;
		private CProToolStripButton myClearBtn;
		private CProToolStripButton myClearAllBtn;
		private FaultMonitorView myFaultMonitor;
	}
}
