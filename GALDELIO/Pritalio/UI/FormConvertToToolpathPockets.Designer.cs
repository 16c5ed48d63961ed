namespace GALDELIO.Pritalio.UI
{
    partial class FormConvertToToolpathPockets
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
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.myTolSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myToolLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myReplaceExistingToolpathChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myToleranceLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myToolsListBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckedListBox();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTolSpn)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Controls.Add(this.myToolsListBox, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.myTolSpn, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.myToleranceLabel, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.myToolLabel, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.myReplaceExistingToolpathChk, 0, 3);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(298, 145);
            this.tableLayoutPanel3.TabIndex = 19;
            // 
            // myTolSpn
            // 
            this.myTolSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myTolSpn.BackColor = System.Drawing.Color.White;
            this.myTolSpn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myTolSpn.ForeColor = System.Drawing.Color.Black;
            this.myTolSpn.Increment = 0D;
            this.myTolSpn.Location = new System.Drawing.Point(106, 88);
            this.myTolSpn.Maximum = 0.1D;
            this.myTolSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myTolSpn.Minimum = 0.001D;
            this.myTolSpn.Name = "myTolSpn";
            this.myTolSpn.Size = new System.Drawing.Size(189, 23);
            this.myTolSpn.TabIndex = 3;
            this.myTolSpn.UserValue = 0.001D;
            this.myTolSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Tolerance;
            // 
            // myToolLabel
            // 
            this.myToolLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myToolLabel.AutoSize = true;
            this.myToolLabel.BackColor = System.Drawing.Color.Transparent;
            this.myToolLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myToolLabel.ForeColor = System.Drawing.Color.Black;
            this.myToolLabel.IsLocalizable = true;
            this.myToolLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Bold;
            this.myToolLabel.Location = new System.Drawing.Point(38, 3);
            this.myToolLabel.LocKey = "TEXT_DRILLANDROUTEVIEW_PROCESSINGTOOL";
            this.myToolLabel.Margin = new System.Windows.Forms.Padding(3);
            this.myToolLabel.Name = "myToolLabel";
            this.myToolLabel.Size = new System.Drawing.Size(62, 15);
            this.myToolLabel.TabIndex = 0;
            this.myToolLabel.Text = "TEXT_DRILLANDROUTEVIEW_PROCESSINGTOOL";
            this.myToolLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myToolLabel.UseScrollBar = false;
            this.myToolLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myReplaceExistingToolpathChk
            // 
            this.myReplaceExistingToolpathChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myReplaceExistingToolpathChk.AutoSize = true;
            this.myReplaceExistingToolpathChk.BackColor = System.Drawing.Color.Transparent;
            this.myReplaceExistingToolpathChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myReplaceExistingToolpathChk.ButtonContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myReplaceExistingToolpathChk.Checked = true;
            this.myReplaceExistingToolpathChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel3.SetColumnSpan(this.myReplaceExistingToolpathChk, 2);
            this.myReplaceExistingToolpathChk.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myReplaceExistingToolpathChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myReplaceExistingToolpathChk.ForeColor = System.Drawing.Color.Black;
            this.myReplaceExistingToolpathChk.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myReplaceExistingToolpathChk.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myReplaceExistingToolpathChk.Location = new System.Drawing.Point(3, 117);
            this.myReplaceExistingToolpathChk.LocKey = "TEXT_REPLACE_EXISTING";
            this.myReplaceExistingToolpathChk.Name = "myReplaceExistingToolpathChk";
            this.myReplaceExistingToolpathChk.Size = new System.Drawing.Size(222, 25);
            this.myReplaceExistingToolpathChk.TabIndex = 4;
            this.myReplaceExistingToolpathChk.Text = "TEXT_REPLACE_EXISTING";
            this.myReplaceExistingToolpathChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myReplaceExistingToolpathChk.UseVisualStyleBackColor = false;
            this.myReplaceExistingToolpathChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myToleranceLabel
            // 
            this.myToleranceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myToleranceLabel.AutoSize = true;
            this.myToleranceLabel.BackColor = System.Drawing.Color.Transparent;
            this.myToleranceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myToleranceLabel.ForeColor = System.Drawing.Color.Black;
            this.myToleranceLabel.IsLocalizable = true;
            this.myToleranceLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Bold;
            this.myToleranceLabel.Location = new System.Drawing.Point(3, 92);
            this.myToleranceLabel.LocKey = "theFormulaControlName_1";
            this.myToleranceLabel.Name = "myToleranceLabel";
            this.myToleranceLabel.Size = new System.Drawing.Size(97, 15);
            this.myToleranceLabel.TabIndex = 2;
            this.myToleranceLabel.Text = "theFormulaControlName_1";
            this.myToleranceLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myToleranceLabel.UseScrollBar = false;
            this.myToleranceLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myToolsListBox
            // 
            this.myToolsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myToolsListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myToolsListBox.FormattingEnabled = true;
            this.myToolsListBox.Location = new System.Drawing.Point(103, 0);
            this.myToolsListBox.Margin = new System.Windows.Forms.Padding(0);
            this.myToolsListBox.Name = "myToolsListBox";
            this.tableLayoutPanel3.SetRowSpan(this.myToolsListBox, 2);
            this.myToolsListBox.Size = new System.Drawing.Size(195, 76);
            this.myToolsListBox.TabIndex = 1;
            // 
            // FormConvertToToolpathPockets
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Name = "FormConvertToToolpathPockets";
            this.Size = new System.Drawing.Size(298, 145);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTolSpn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myTolSpn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myToolLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myReplaceExistingToolpathChk;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myToleranceLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckedListBox myToolsListBox;
    }
}
