using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    partial class FormStepRepeat
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            CProLabel label1;
            CProLabel label2;
            CProLabel label3;
            CProLabel label6;
            CProLabel label5;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStepRepeat));
            this.myApListCombo = new CProComboBox();
            this.myStepXSpn = new CProNumericUpDown();
            this.myStepYSpn = new CProNumericUpDown();
            this.myCountYSpn = new CProNumericUpDown();
            this.myFlashCheck = new CProCheckBox();
            this.myCountXSpn = new CProNumericUpDown();
            this.label4 = new CProLabel();
            this.myMaintableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            label1 = new CProLabel();
            label2 = new CProLabel();
            label3 = new CProLabel();
            label6 = new CProLabel();
            label5 = new CProLabel();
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
            this.myMainPanel.Size = new System.Drawing.Size(572, 88);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 88);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(572, 153);
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Font = new System.Drawing.Font(string.Empty, 9F);
            label1.ForeColor = System.Drawing.Color.Black;
            label1.IsLocalizable = true;
            label1.LabelType = LabelType.Default;
            label1.Location = new System.Drawing.Point(3, 7);
            label1.LocKey = string.Empty;
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(95, 15);
            label1.TabIndex = 0;
            label1.Text = string.Empty;
            label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label1.UseScrollBar = false;
            label1.VisualTheme = StyleTheme.Flat_White;
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Font = new System.Drawing.Font(string.Empty, 9F);
            label2.ForeColor = System.Drawing.Color.Black;
            label2.IsLocalizable = true;
            label2.LabelType = LabelType.Default;
            label2.Location = new System.Drawing.Point(109, 7);
            label2.LocKey = string.Empty;
            label2.Margin = new System.Windows.Forms.Padding(8, 0, 3, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(14, 15);
            label2.TabIndex = 1;
            label2.Text = string.Empty;
            label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label2.UseScrollBar = false;
            label2.VisualTheme = StyleTheme.Flat_White;
            // 
            // label3
            // 
            label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label3.AutoSize = true;
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.Font = new System.Drawing.Font(string.Empty, 9F);
            label3.ForeColor = System.Drawing.Color.Black;
            label3.IsLocalizable = true;
            label3.LabelType = LabelType.Default;
            label3.Location = new System.Drawing.Point(344, 7);
            label3.LocKey = string.Empty;
            label3.Margin = new System.Windows.Forms.Padding(8, 0, 3, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(14, 15);
            label3.TabIndex = 3;
            label3.Text = string.Empty;
            label3.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label3.UseScrollBar = false;
            label3.VisualTheme = StyleTheme.Flat_White;
            // 
            // label6
            // 
            label6.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label6.AutoSize = true;
            label6.BackColor = System.Drawing.Color.Transparent;
            label6.Font = new System.Drawing.Font(string.Empty, 9F);
            label6.ForeColor = System.Drawing.Color.Black;
            label6.IsLocalizable = true;
            label6.LabelType = LabelType.Default;
            label6.Location = new System.Drawing.Point(344, 36);
            label6.LocKey = string.Empty;
            label6.Margin = new System.Windows.Forms.Padding(8, 0, 3, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(14, 15);
            label6.TabIndex = 8;
            label6.Text = string.Empty;
            label6.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label6.UseScrollBar = false;
            label6.VisualTheme = StyleTheme.Flat_White;
            // 
            // label5
            // 
            label5.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label5.AutoSize = true;
            label5.BackColor = System.Drawing.Color.Transparent;
            label5.Font = new System.Drawing.Font(string.Empty, 9F);
            label5.ForeColor = System.Drawing.Color.Black;
            label5.IsLocalizable = true;
            label5.LabelType = LabelType.Default;
            label5.Location = new System.Drawing.Point(109, 36);
            label5.LocKey = string.Empty;
            label5.Margin = new System.Windows.Forms.Padding(8, 0, 3, 0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(14, 15);
            label5.TabIndex = 6;
            label5.Text = string.Empty;
            label5.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label5.UseScrollBar = false;
            label5.VisualTheme = StyleTheme.Flat_White;
            // 
            // myApListCombo
            // 
            this.myApListCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myApListCombo.BackColor = System.Drawing.Color.White;
            this.myMaintableLayoutPanel1.SetColumnSpan(this.myApListCombo, 2);
            this.myApListCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myApListCombo.Font = new System.Drawing.Font(string.Empty, 9F);
            this.myApListCombo.ForeColor = System.Drawing.Color.Black;
            this.myApListCombo.FormattingEnabled = true;
            this.myApListCombo.Location = new System.Drawing.Point(339, 61);
            this.myApListCombo.Name = "myApListCombo";
            this.myApListCombo.Size = new System.Drawing.Size(230, 24);
            this.myApListCombo.TabIndex = 11;
            this.myApListCombo.VisualTheme = StyleTheme.Flat_White;
            // 
            // myStepXSpn
            // 
            this.myStepXSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myStepXSpn.BackColor = System.Drawing.Color.White;
            this.myStepXSpn.Font = new System.Drawing.Font(string.Empty, 9F);
            this.myStepXSpn.ForeColor = System.Drawing.Color.Black;
            this.myStepXSpn.Increment = 0D;
            this.myStepXSpn.Location = new System.Drawing.Point(129, 32);
            this.myStepXSpn.Maximum = 1000000D;
            this.myStepXSpn.MeasureType = MeasureType.Length;
            this.myStepXSpn.Minimum = -1000000D;
            this.myStepXSpn.Name = "myStepXSpn";
            this.myStepXSpn.Size = new System.Drawing.Size(204, 22);
            this.myStepXSpn.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("myStepXSpn.StepValues")));
            this.myStepXSpn.TabIndex = 7;
            this.myStepXSpn.UserUnits = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myStepXSpn.UserValue = 1D;
            this.myStepXSpn.ValueType = ValueRangeType.Double;
            this.myStepXSpn.VisualTheme = StyleTheme.Flat_White;
            // 
            // myStepYSpn
            // 
            this.myStepYSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myStepYSpn.BackColor = System.Drawing.Color.White;
            this.myStepYSpn.Font = new System.Drawing.Font(string.Empty, 9F);
            this.myStepYSpn.ForeColor = System.Drawing.Color.Black;
            this.myStepYSpn.Increment = 0D;
            this.myStepYSpn.Location = new System.Drawing.Point(364, 32);
            this.myStepYSpn.Maximum = 1000000D;
            this.myStepYSpn.MeasureType = MeasureType.Length;
            this.myStepYSpn.Minimum = -1000000D;
            this.myStepYSpn.Name = "myStepYSpn";
            this.myStepYSpn.Size = new System.Drawing.Size(205, 22);
            this.myStepYSpn.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("myStepYSpn.StepValues")));
            this.myStepYSpn.TabIndex = 9;
            this.myStepYSpn.UserUnits = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myStepYSpn.UserValue = 1D;
            this.myStepYSpn.ValueType = ValueRangeType.Double;
            this.myStepYSpn.VisualTheme = StyleTheme.Flat_White;
            // 
            // myCountYSpn
            // 
            this.myCountYSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myCountYSpn.BackColor = System.Drawing.Color.White;
            this.myCountYSpn.Font = new System.Drawing.Font(string.Empty, 9F);
            this.myCountYSpn.ForeColor = System.Drawing.Color.Black;
            this.myCountYSpn.Increment = 0D;
            this.myCountYSpn.Location = new System.Drawing.Point(364, 3);
            this.myCountYSpn.Maximum = 100D;
            this.myCountYSpn.Minimum = 0D;
            this.myCountYSpn.Name = "myCountYSpn";
            this.myCountYSpn.Size = new System.Drawing.Size(205, 22);
            this.myCountYSpn.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("myCountYSpn.StepValues")));
            this.myCountYSpn.TabIndex = 4;
            this.myCountYSpn.UserUnits = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myCountYSpn.UserValue = 1D;
            this.myCountYSpn.ValueType = ValueRangeType.PositiveInteger;
            this.myCountYSpn.VisualTheme = StyleTheme.Flat_White;
            // 
            // myFlashCheck
            // 
            this.myFlashCheck.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myFlashCheck.AutoSize = true;
            this.myFlashCheck.BackColor = System.Drawing.Color.Transparent;
            this.myFlashCheck.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myFlashCheck.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myMaintableLayoutPanel1.SetColumnSpan(this.myFlashCheck, 3);
            this.myFlashCheck.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myFlashCheck.Font = new System.Drawing.Font(string.Empty, 9F);
            this.myFlashCheck.ForeColor = System.Drawing.Color.Black;
            this.myFlashCheck.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myFlashCheck.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myFlashCheck.IsLocalizable = true;
            this.myFlashCheck.Location = new System.Drawing.Point(139, 61);
            this.myFlashCheck.LocKey = string.Empty;
            this.myFlashCheck.Name = "myFlashCheck";
            this.myFlashCheck.Size = new System.Drawing.Size(194, 25);
            this.myFlashCheck.TabIndex = 10;
            this.myFlashCheck.Text = string.Empty;
            this.myFlashCheck.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myFlashCheck.UseVisualStyleBackColor = false;
            this.myFlashCheck.VisualTheme = StyleTheme.Flat_White;
            // 
            // myCountXSpn
            // 
            this.myCountXSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myCountXSpn.BackColor = System.Drawing.Color.White;
            this.myCountXSpn.Font = new System.Drawing.Font(string.Empty, 9F);
            this.myCountXSpn.ForeColor = System.Drawing.Color.Black;
            this.myCountXSpn.Increment = 0D;
            this.myCountXSpn.Location = new System.Drawing.Point(129, 3);
            this.myCountXSpn.Maximum = 100D;
            this.myCountXSpn.Minimum = 0D;
            this.myCountXSpn.Name = "myCountXSpn";
            this.myCountXSpn.Size = new System.Drawing.Size(204, 22);
            this.myCountXSpn.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("myCountXSpn.StepValues")));
            this.myCountXSpn.TabIndex = 2;
            this.myCountXSpn.UserUnits = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myCountXSpn.UserValue = 1D;
            this.myCountXSpn.ValueType = ValueRangeType.PositiveInteger;
            this.myCountXSpn.VisualTheme = StyleTheme.Flat_White;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font(string.Empty, 9F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.IsLocalizable = true;
            this.label4.LabelType = LabelType.Default;
            this.label4.Location = new System.Drawing.Point(12, 36);
            this.label4.LocKey = string.Empty;
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 15);
            this.label4.TabIndex = 5;
            this.label4.Text = string.Empty;
            this.label4.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label4.UseScrollBar = false;
            this.label4.VisualTheme = StyleTheme.Flat_White;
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
            this.myMaintableLayoutPanel1.Size = new System.Drawing.Size(572, 88);
            this.myMaintableLayoutPanel1.TabIndex = 35;
            // 
            // FormStepRepeat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myCloseBtn;
            this.ClientSize = new System.Drawing.Size(578, 163);
            this.LocKey = string.Empty;
            this.MaximumSize = new System.Drawing.Size(700, 190);
            this.Name = "FormStepRepeat";
            this.ShowDialogButtons = string.Empty;
            this.myMainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myStepXSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myStepYSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myCountYSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myCountXSpn)).EndInit();
            this.myMaintableLayoutPanel1.ResumeLayout(false);
            this.myMaintableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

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
