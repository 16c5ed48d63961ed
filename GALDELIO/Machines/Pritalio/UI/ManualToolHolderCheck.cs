/*
 * A user control with a position spinner limited to 0 to 30 and three buttons. Each button click
 * raises ManualToolHolderCheckOperationCalled with one operation code, and the control itself
 * moves nothing. The subscribing host decides what to do and reads SelectedHolderId for the
 * position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Machines.Pritalio.UI
{
	public class ManualToolHolderCheck : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelControlMain;
		private System.Windows.Forms.Button buttonSetCurrentPosAsHolder;
		private System.Windows.Forms.Button buttonInterpolate;
		private System.Windows.Forms.NumericUpDown numericUpDownPosition;
		private System.Windows.Forms.Button buttonMoveToPos;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanelControlMain = new System.Windows.Forms.TableLayoutPanel();
			this.numericUpDownPosition = new System.Windows.Forms.NumericUpDown();
			this.buttonMoveToPos = new System.Windows.Forms.Button();
			this.buttonSetCurrentPosAsHolder = new System.Windows.Forms.Button();
			this.buttonInterpolate = new System.Windows.Forms.Button();
			this.tableLayoutPanelControlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosition)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanelControlMain
			// 
			this.tableLayoutPanelControlMain.ColumnCount = 4;
			this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelControlMain.Controls.Add(this.buttonInterpolate, 2, 2);
			this.tableLayoutPanelControlMain.Controls.Add(this.buttonMoveToPos, 1, 1);
			this.tableLayoutPanelControlMain.Controls.Add(this.buttonSetCurrentPosAsHolder, 1, 2);
			this.tableLayoutPanelControlMain.Controls.Add(this.numericUpDownPosition, 2, 1);
			this.tableLayoutPanelControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelControlMain.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelControlMain.Name = "tableLayoutPanelControlMain";
			this.tableLayoutPanelControlMain.RowCount = 4;
			this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelControlMain.Size = new System.Drawing.Size(384, 301);
			this.tableLayoutPanelControlMain.TabIndex = 0;
			// 
			// numericUpDownPosition
			// 
			this.numericUpDownPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownPosition.Location = new System.Drawing.Point(195, 67);
			this.numericUpDownPosition.Maximum = new decimal(new int[] {
			30,
			0,
			0,
			0});
			this.numericUpDownPosition.Name = "numericUpDownPosition";
			this.numericUpDownPosition.Size = new System.Drawing.Size(181, 20);
			this.numericUpDownPosition.TabIndex = 0;
			// 
			// buttonMoveToPos
			// 
			this.buttonMoveToPos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMoveToPos.Location = new System.Drawing.Point(8, 54);
			this.buttonMoveToPos.Name = "buttonMoveToPos";
			this.buttonMoveToPos.Size = new System.Drawing.Size(181, 47);
			this.buttonMoveToPos.TabIndex = 1;
			this.buttonMoveToPos.Text = "Check Tool Holder Pos";
			this.buttonMoveToPos.UseVisualStyleBackColor = true;
			this.buttonMoveToPos.Click += new System.EventHandler(this.buttonMoveToPos_Click);
			// 
			// buttonSetCurrentPosAsHolder
			// 
			this.buttonSetCurrentPosAsHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSetCurrentPosAsHolder.Location = new System.Drawing.Point(8, 195);
			this.buttonSetCurrentPosAsHolder.Name = "buttonSetCurrentPosAsHolder";
			this.buttonSetCurrentPosAsHolder.Size = new System.Drawing.Size(181, 55);
			this.buttonSetCurrentPosAsHolder.TabIndex = 2;
			this.buttonSetCurrentPosAsHolder.Text = "Set Current Pos As Tool Holder Position";
			this.buttonSetCurrentPosAsHolder.UseVisualStyleBackColor = true;
			this.buttonSetCurrentPosAsHolder.Click += new System.EventHandler(this.buttonSetCurrentPosAsHolder_Click);
			// 
			// buttonInterpolate
			// 
			this.buttonInterpolate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonInterpolate.Location = new System.Drawing.Point(195, 202);
			this.buttonInterpolate.Name = "buttonInterpolate";
			this.buttonInterpolate.Size = new System.Drawing.Size(181, 40);
			this.buttonInterpolate.TabIndex = 3;
			this.buttonInterpolate.Text = "Interpolate between first and last pos";
			this.buttonInterpolate.UseVisualStyleBackColor = true;
			this.buttonInterpolate.Click += new System.EventHandler(this.buttonInterpolate_Click);
			// 
			// ManualToolHolderCheck
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanelControlMain);
			this.Name = "ManualToolHolderCheck";
			this.Size = new System.Drawing.Size(384, 301);
			this.tableLayoutPanelControlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosition)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The IdEventArgs id is the ManualToolHolderCheckOperations value cast to int, so handlers
		/// cast it back to tell which button was pressed.
		/// </summary>
		public event EventHandler<IdEventArgs> ManualToolHolderCheckOperationCalled;

		private void fireManualToolHolderCheckOperationCalled(ManualToolHolderCheckOperations theOperation)
		{
			// With no subscribers the click is dropped. Invoking a null delegate would throw
			// NullReferenceException.
			if (ManualToolHolderCheckOperationCalled != null)
				ManualToolHolderCheckOperationCalled(this, new IdEventArgs((int)theOperation));
		}

		/// <summary>
		/// Backed by the spinner, whose range is 0 to 30. Assigning a value outside that range
		/// makes NumericUpDown throw ArgumentOutOfRangeException.
		/// </summary>
		public int SelectedHolderId
		{
			get { return (int)this.numericUpDownPosition.Value; }
			set { this.numericUpDownPosition.Value = value; }
		}

		public ManualToolHolderCheck()
		{
			InitializeComponent();
		}

		private void buttonMoveToPos_Click(object sender, EventArgs e)
		{
			fireManualToolHolderCheckOperationCalled(ManualToolHolderCheckOperations.MoveToPos);
		}


		private void buttonSetCurrentPosAsHolder_Click(object sender, EventArgs e)
		{
			fireManualToolHolderCheckOperationCalled(ManualToolHolderCheckOperations.SetCurrentPosAsHolder);
		}

		private void buttonInterpolate_Click(object sender, EventArgs e)
		{
			fireManualToolHolderCheckOperationCalled(ManualToolHolderCheckOperations.Interpolate);
		}
	}
}
