using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
	partial class FormStepRepeat
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.myApListCombo = new CProComboBox();
			this.myStepXSpn = new CProNumericUpDown();
			this.myStepYSpn = new CProNumericUpDown();
			this.myCountYSpn = new CProNumericUpDown();
			this.myFlashCheck = new CProCheckBox();
			this.myCountXSpn = new CProNumericUpDown();
			this.label4 = new CProLabel();
			this.myMaintableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			CProLabel label1 = new CProLabel();
			CProLabel label2 = new CProLabel();
			CProLabel label3 = new CProLabel();
			CProLabel label6 = new CProLabel();
			CProLabel label5 = new CProLabel();
			this.myMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myStepXSpn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myStepYSpn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myCountYSpn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myCountXSpn)).BeginInit();
			this.myMaintableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// myMainPanel
			// 
			this.myMainPanel.Controls.Add(this.myMaintableLayoutPanel1);
			this.myMainPanel.Size = new System.Drawing.Size(390, 114);
			// 
			// myUserBtnPanel
			// 
			this.myUserBtnPanel.Location = new System.Drawing.Point(390, 78);
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Size = new System.Drawing.Size(574, 140);
			// 
			// label1
			// 
			label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			label1.AutoSize = true;
			label1.BackColor = System.Drawing.Color.Transparent;
			label1.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			label1.ForeColor = System.Drawing.Color.Black;
			label1.LabelType = LabelType.Normal;
			label1.Location = new System.Drawing.Point(3, 10);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(129, 17);
			label1.TabIndex = 0;
			label1.Text = "LBL_REPETITION";
			label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			label1.VisualTheme = StyleTheme.Dialog;
			// 
			// label2
			// 
			label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
			label2.AutoSize = true;
			label2.BackColor = System.Drawing.Color.Transparent;
			label2.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			label2.ForeColor = System.Drawing.Color.Black;
			label2.LabelType = LabelType.Normal;
			label2.Location = new System.Drawing.Point(138, 10);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(51, 17);
			label2.TabIndex = 23;
			label2.Text = "LBL_X";
			label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			label2.VisualTheme = StyleTheme.Dialog;
			// 
			// label3
			// 
			label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
			label3.AutoSize = true;
			label3.BackColor = System.Drawing.Color.Transparent;
			label3.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			label3.ForeColor = System.Drawing.Color.Black;
			label3.LabelType = LabelType.Normal;
			label3.Location = new System.Drawing.Point(265, 10);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(51, 17);
			label3.TabIndex = 25;
			label3.Text = "LBL_Y";
			label3.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			label3.VisualTheme = StyleTheme.Dialog;
			// 
			// label6
			// 
			label6.Anchor = System.Windows.Forms.AnchorStyles.Right;
			label6.AutoSize = true;
			label6.BackColor = System.Drawing.Color.Transparent;
			label6.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			label6.ForeColor = System.Drawing.Color.Black;
			label6.LabelType = LabelType.Normal;
			label6.Location = new System.Drawing.Point(265, 48);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(51, 17);
			label6.TabIndex = 25;
			label6.Text = "LBL_Y";
			label6.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			label6.VisualTheme = StyleTheme.Dialog;
			// 
			// label5
			// 
			label5.Anchor = System.Windows.Forms.AnchorStyles.Right;
			label5.AutoSize = true;
			label5.BackColor = System.Drawing.Color.Transparent;
			label5.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			label5.ForeColor = System.Drawing.Color.Black;
			label5.LabelType = LabelType.Normal;
			label5.Location = new System.Drawing.Point(138, 48);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(51, 17);
			label5.TabIndex = 23;
			label5.Text = "LBL_X";
			label5.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			label5.VisualTheme = StyleTheme.Dialog;
			// 
			// myApListCombo
			// 
			this.myApListCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.myApListCombo.BackColor = System.Drawing.Color.White;
			this.myMaintableLayoutPanel1.SetColumnSpan(this.myApListCombo, 2);
			this.myApListCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.myApListCombo.Font = new System.Drawing.Font("CorpoS", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.myApListCombo.ForeColor = System.Drawing.Color.Black;
			this.myApListCombo.FormattingEnabled = true;
			this.myApListCombo.Location = new System.Drawing.Point(265, 83);
			this.myApListCombo.Name = "myApListCombo";
			this.myApListCombo.Size = new System.Drawing.Size(122, 24);
			this.myApListCombo.TabIndex = 5;
			this.myApListCombo.VisualTheme = StyleTheme.Dialog;
			// 
			// myStepXSpn
			// 
			this.myStepXSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.myStepXSpn.BackColor = System.Drawing.Color.White;
			this.myStepXSpn.Font = new System.Drawing.Font("CorpoS", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.myStepXSpn.ForeColor = System.Drawing.Color.Black;
			this.myStepXSpn.Increment = 1D;
			this.myStepXSpn.Location = new System.Drawing.Point(195, 45);
			this.myStepXSpn.MeasureType = MeasureType.Length;
			this.myStepXSpn.Name = "myStepXSpn";
			this.myStepXSpn.Size = new System.Drawing.Size(64, 23);
			this.myStepXSpn.TabIndex = 2;
			this.myStepXSpn.UserUnit = null;
			this.myStepXSpn.UserValue = 1D;
			this.myStepXSpn.VisualTheme = StyleTheme.Dialog;
			// 
			// myStepYSpn
			// 
			this.myStepYSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.myStepYSpn.BackColor = System.Drawing.Color.White;
			this.myStepYSpn.Font = new System.Drawing.Font("CorpoS", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.myStepYSpn.ForeColor = System.Drawing.Color.Black;
			this.myStepYSpn.Increment = 1D;
			this.myStepYSpn.Location = new System.Drawing.Point(322, 45);
			this.myStepYSpn.MeasureType = MeasureType.Length;
			this.myStepYSpn.Name = "myStepYSpn";
			this.myStepYSpn.Size = new System.Drawing.Size(65, 23);
			this.myStepYSpn.TabIndex = 3;
			this.myStepYSpn.UserUnit = null;
			this.myStepYSpn.UserValue = 1D;
			this.myStepYSpn.VisualTheme = StyleTheme.Dialog;
			// 
			// myCountYSpn
			// 
			this.myCountYSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.myCountYSpn.BackColor = System.Drawing.Color.White;
			this.myCountYSpn.DecimalPlaces = 0;
			this.myCountYSpn.Font = new System.Drawing.Font("CorpoS", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.myCountYSpn.ForeColor = System.Drawing.Color.Black;
			this.myCountYSpn.Increment = 1D;
			this.myCountYSpn.Location = new System.Drawing.Point(322, 7);
			this.myCountYSpn.Maximum = 10000D;
			this.myCountYSpn.Minimum = 1D;
			this.myCountYSpn.Name = "myCountYSpn";
			this.myCountYSpn.Size = new System.Drawing.Size(65, 23);
			this.myCountYSpn.TabIndex = 1;
			this.myCountYSpn.UserUnit = null;
			this.myCountYSpn.UserValue = 1D;
			this.myCountYSpn.VisualTheme = StyleTheme.Dialog;
			// 
			// myFlashCheck
			// 
			this.myFlashCheck.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.myFlashCheck.AutoSize = true;
			this.myFlashCheck.BackColor = System.Drawing.Color.Transparent;
			this.myFlashCheck.ButtonCheckedColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.myFlashCheck.ButtonContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.myMaintableLayoutPanel1.SetColumnSpan(this.myFlashCheck, 3);
			this.myFlashCheck.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.myFlashCheck.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.myFlashCheck.ForeColor = System.Drawing.Color.Black;
			this.myFlashCheck.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.myFlashCheck.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.myFlashCheck.Location = new System.Drawing.Point(10, 84);
			this.myFlashCheck.Name = "myFlashCheck";
			this.myFlashCheck.Size = new System.Drawing.Size(249, 21);
			this.myFlashCheck.TabIndex = 4;
			this.myFlashCheck.Text = "LBL_COMBINE_TO_FLASH_LIST";
			this.myFlashCheck.UseVisualStyleBackColor = false;
			this.myFlashCheck.VisualTheme = StyleTheme.Dialog;
			// 
			// myCountXSpn
			// 
			this.myCountXSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.myCountXSpn.BackColor = System.Drawing.Color.White;
			this.myCountXSpn.DecimalPlaces = 0;
			this.myCountXSpn.Font = new System.Drawing.Font("CorpoS", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.myCountXSpn.ForeColor = System.Drawing.Color.Black;
			this.myCountXSpn.Increment = 1D;
			this.myCountXSpn.Location = new System.Drawing.Point(195, 7);
			this.myCountXSpn.Maximum = 10000D;
			this.myCountXSpn.Minimum = 1D;
			this.myCountXSpn.Name = "myCountXSpn";
			this.myCountXSpn.Size = new System.Drawing.Size(64, 23);
			this.myCountXSpn.TabIndex = 0;
			this.myCountXSpn.UserUnit = null;
			this.myCountXSpn.UserValue = 1D;
			this.myCountXSpn.VisualTheme = StyleTheme.Dialog;
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label4.ForeColor = System.Drawing.Color.Black;
			this.label4.LabelType = LabelType.Normal;
			this.label4.Location = new System.Drawing.Point(17, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(115, 17);
			this.label4.TabIndex = 2;
			this.label4.Text = "LBL_DISTANCE";
			this.label4.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.label4.VisualTheme = StyleTheme.Dialog;
			// 
			// myMaintableLayoutPanel1
			// 
			this.myMaintableLayoutPanel1.ColumnCount = 5;
			this.myMaintableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.myMaintableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.myMaintableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.myMaintableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.myMaintableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.myMaintableLayoutPanel1.Controls.Add(label1, 0, 0);
			this.myMaintableLayoutPanel1.Controls.Add(this.myFlashCheck, 0, 2);
			this.myMaintableLayoutPanel1.Controls.Add(this.myStepYSpn, 4, 1);
			this.myMaintableLayoutPanel1.Controls.Add(label6, 3, 1);
			this.myMaintableLayoutPanel1.Controls.Add(this.myCountYSpn, 4, 0);
			this.myMaintableLayoutPanel1.Controls.Add(this.myStepXSpn, 2, 1);
			this.myMaintableLayoutPanel1.Controls.Add(label5, 1, 1);
			this.myMaintableLayoutPanel1.Controls.Add(this.label4, 0, 1);
			this.myMaintableLayoutPanel1.Controls.Add(label3, 3, 0);
			this.myMaintableLayoutPanel1.Controls.Add(label2, 1, 0);
			this.myMaintableLayoutPanel1.Controls.Add(this.myCountXSpn, 2, 0);
			this.myMaintableLayoutPanel1.Controls.Add(this.myApListCombo, 3, 2);
			this.myMaintableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myMaintableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.myMaintableLayoutPanel1.Margin = new System.Windows.Forms.Padding(8);
			this.myMaintableLayoutPanel1.Name = "myMaintableLayoutPanel1";
			this.myMaintableLayoutPanel1.RowCount = 3;
			this.myMaintableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.myMaintableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.myMaintableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.myMaintableLayoutPanel1.Size = new System.Drawing.Size(390, 114);
			this.myMaintableLayoutPanel1.TabIndex = 35;
			// 
			// FormStepRepeat
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.myCloseBtn;
			this.ClientSize = new System.Drawing.Size(580, 150);
			this.MaximumSize = new System.Drawing.Size(700, 150);
			this.Name = "FormStepRepeat";
			this.ShowDialogButtons = "Apply;Close;";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "FRM_STEP_REPEAT";
			this.myMainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.myStepXSpn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myStepYSpn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myCountYSpn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myCountXSpn)).EndInit();
			this.myMaintableLayoutPanel1.ResumeLayout(false);
			this.myMaintableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		private CProNumericUpDown myCountXSpn;
		private CProNumericUpDown myCountYSpn;
		private CProCheckBox myFlashCheck;
		private CProComboBox myApListCombo;
		private CProLabel label4;
		private CProNumericUpDown myStepXSpn;
		private CProNumericUpDown myStepYSpn;
		private System.Windows.Forms.TableLayoutPanel myMaintableLayoutPanel1;
	}
}
