namespace GALDELIO.Pritalio.UI
{
  partial class FormConvertToToolpathBase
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
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myToleranceLabel;
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel mySourceLabel;
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.myTolSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myAssignToPhaseLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.mySourceCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
      this.myToolLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myToolCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myPhaseCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
      this.myReplaceExistingToolpathChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      myToleranceLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      mySourceLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.tableLayoutPanel3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myTolSpn)).BeginInit();
      this.SuspendLayout();
      // 
      // myToleranceLabel
      // 
      myToleranceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      myToleranceLabel.AutoSize = true;
      myToleranceLabel.BackColor = System.Drawing.Color.Transparent;
      myToleranceLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
      myToleranceLabel.ForeColor = System.Drawing.Color.Black;
      myToleranceLabel.IsLocalizable = true;
      myToleranceLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.General;
      myToleranceLabel.Location = new System.Drawing.Point(3, 97);
      myToleranceLabel.LocKey = "FormConvertToToolpath_lblTolerance";
      myToleranceLabel.Name = "myToleranceLabel";
      myToleranceLabel.Size = new System.Drawing.Size(133, 15);
      myToleranceLabel.TabIndex = 6;
      myToleranceLabel.Text = "Tolerance";
      myToleranceLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      myToleranceLabel.UseScrollBar = false;
      myToleranceLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // mySourceLabel
      // 
      mySourceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      mySourceLabel.AutoSize = true;
      mySourceLabel.BackColor = System.Drawing.Color.Transparent;
      mySourceLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
      mySourceLabel.ForeColor = System.Drawing.Color.Black;
      mySourceLabel.IsLocalizable = true;
      mySourceLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.General;
      mySourceLabel.Location = new System.Drawing.Point(3, 7);
      mySourceLabel.LocKey = "FormConvertToToolpath_lblSource";
      mySourceLabel.Name = "mySourceLabel";
      mySourceLabel.Size = new System.Drawing.Size(133, 15);
      mySourceLabel.TabIndex = 0;
      mySourceLabel.Text = "Source";
      mySourceLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      mySourceLabel.UseScrollBar = false;
      mySourceLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // tableLayoutPanel3
      // 
      this.tableLayoutPanel3.AutoSize = true;
      this.tableLayoutPanel3.ColumnCount = 2;
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel3.Controls.Add(this.myTolSpn, 1, 3);
      this.tableLayoutPanel3.Controls.Add(myToleranceLabel, 0, 3);
      this.tableLayoutPanel3.Controls.Add(this.myAssignToPhaseLabel, 0, 2);
      this.tableLayoutPanel3.Controls.Add(this.mySourceCombo, 1, 0);
      this.tableLayoutPanel3.Controls.Add(mySourceLabel, 0, 0);
      this.tableLayoutPanel3.Controls.Add(this.myToolLabel, 0, 1);
      this.tableLayoutPanel3.Controls.Add(this.myToolCombo, 1, 1);
      this.tableLayoutPanel3.Controls.Add(this.myPhaseCombo, 1, 2);
      this.tableLayoutPanel3.Controls.Add(this.myReplaceExistingToolpathChk, 0, 4);
      this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.tableLayoutPanel3.RowCount = 6;
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel3.Size = new System.Drawing.Size(300, 153);
      this.tableLayoutPanel3.TabIndex = 19;
      // 
      // myTolSpn
      // 
      this.myTolSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myTolSpn.BackColor = System.Drawing.Color.White;
      this.myTolSpn.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myTolSpn.ForeColor = System.Drawing.Color.Black;
      this.myTolSpn.Location = new System.Drawing.Point(142, 93);
      this.myTolSpn.Increment = 0D;
      this.myTolSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
      this.myTolSpn.Maximum = 0.1D;
      this.myTolSpn.Minimum = 0.001D;
      this.myTolSpn.Name = "myTolSpn";
      this.myTolSpn.Size = new System.Drawing.Size(155, 23);
      this.myTolSpn.TabIndex = 7;
      this.myTolSpn.UserValue = 0.001D;
      this.myTolSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Tolerance;
      // 
      // myAssignToPhaseLabel
      // 
      this.myAssignToPhaseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myAssignToPhaseLabel.AutoSize = true;
      this.myAssignToPhaseLabel.BackColor = System.Drawing.Color.Transparent;
      this.myAssignToPhaseLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myAssignToPhaseLabel.ForeColor = System.Drawing.Color.Black;
      this.myAssignToPhaseLabel.IsLocalizable = true;
      this.myAssignToPhaseLabel.Location = new System.Drawing.Point(3, 67);
      this.myAssignToPhaseLabel.LocKey = "FormConvertToToolpath_lblConvert2NC";
      this.myAssignToPhaseLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.General;
      this.myAssignToPhaseLabel.Name = "myAssignToPhaseLabel";
      this.myAssignToPhaseLabel.Size = new System.Drawing.Size(133, 15);
      this.myAssignToPhaseLabel.TabIndex = 4;
      this.myAssignToPhaseLabel.Text = "Assign to phase";
      this.myAssignToPhaseLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myAssignToPhaseLabel.UseScrollBar = false;
      this.myAssignToPhaseLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // mySourceCombo
      // 
      this.mySourceCombo.BackColor = System.Drawing.Color.White;
      this.mySourceCombo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mySourceCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.mySourceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mySourceCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.mySourceCombo.ForeColor = System.Drawing.Color.Black;
      this.mySourceCombo.Items.AddRange(new object[] {
            "All",
            "Layer"});
      this.mySourceCombo.Location = new System.Drawing.Point(142, 3);
      this.mySourceCombo.Name = "mySourceCombo";
      this.mySourceCombo.SelectedID = -1;
      this.mySourceCombo.Size = new System.Drawing.Size(155, 24);
      this.mySourceCombo.TabIndex = 1;
      this.mySourceCombo.FormattingEnabled = true;
      this.mySourceCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myPhaseCombo
      // 
      this.myPhaseCombo.BackColor = System.Drawing.Color.White;
      this.myPhaseCombo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myPhaseCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myPhaseCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myPhaseCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myPhaseCombo.ForeColor = System.Drawing.Color.Black;
      this.myPhaseCombo.Items.AddRange(new object[] {
            "Phase"});
      this.myPhaseCombo.Location = new System.Drawing.Point(142, 63);
      this.myPhaseCombo.Name = "myPhaseCombo";
      this.myPhaseCombo.SelectedID = -1;
      this.myPhaseCombo.Size = new System.Drawing.Size(155, 24);
      this.myPhaseCombo.TabIndex = 5;
      this.myPhaseCombo.FormattingEnabled = true;
      this.myPhaseCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myToolLabel
      // 
      this.myToolLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myToolLabel.AutoSize = true;
      this.myToolLabel.BackColor = System.Drawing.Color.Transparent;
      this.myToolLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myToolLabel.ForeColor = System.Drawing.Color.Black;
      this.myToolLabel.IsLocalizable = true;
      this.myToolLabel.Location = new System.Drawing.Point(3, 37);
      this.myToolLabel.LocKey = "FormConvertToToolpath_lblTool";
      this.myToolLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.General;
      this.myToolLabel.Name = "myToolLabel";
      this.myToolLabel.Size = new System.Drawing.Size(133, 15);
      this.myToolLabel.TabIndex = 2;
      this.myToolLabel.Text = "Tool";
      this.myToolLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myToolLabel.UseScrollBar = false;
      this.myToolLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myToolCombo
      // 
      this.myToolCombo.BackColor = System.Drawing.Color.White;
      this.myToolCombo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myToolCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myToolCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myToolCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myToolCombo.ForeColor = System.Drawing.Color.Black;
      this.myToolCombo.Items.AddRange(new object[] {
            "Tool"});
      this.myToolCombo.Location = new System.Drawing.Point(142, 33);
      this.myToolCombo.Name = "myToolCombo";
      this.myToolCombo.Size = new System.Drawing.Size(155, 24);
      this.myToolCombo.TabIndex = 3;
      this.myToolCombo.FormattingEnabled = true;
      this.myToolCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myReplaceExistingToolpathChk
      // 
      this.myReplaceExistingToolpathChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myReplaceExistingToolpathChk.AutoSize = true;
      this.myReplaceExistingToolpathChk.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel3.SetColumnSpan(this.myReplaceExistingToolpathChk, 2);
      this.myReplaceExistingToolpathChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myReplaceExistingToolpathChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myReplaceExistingToolpathChk.Checked = true;
      this.myReplaceExistingToolpathChk.CheckState = System.Windows.Forms.CheckState.Checked;
      this.myReplaceExistingToolpathChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myReplaceExistingToolpathChk.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myReplaceExistingToolpathChk.ForeColor = System.Drawing.Color.Black;
      this.myReplaceExistingToolpathChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.myReplaceExistingToolpathChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.myReplaceExistingToolpathChk.Location = new System.Drawing.Point(3, 122);
      this.myReplaceExistingToolpathChk.LocKey = "FormConvertToToolpath_cbReplaceExiting";
      this.myReplaceExistingToolpathChk.Name = "myReplaceExistingToolpathChk";
      this.myReplaceExistingToolpathChk.Size = new System.Drawing.Size(220, 25);
      this.myReplaceExistingToolpathChk.TabIndex = 8;
      this.myReplaceExistingToolpathChk.Text = "Replace existing toolpath";
      this.myReplaceExistingToolpathChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myReplaceExistingToolpathChk.UseVisualStyleBackColor = false;
      this.myReplaceExistingToolpathChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // FormConvertToToolpathBase
      // 
      this.AutoSize = true;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.tableLayoutPanel3);
      this.Name = "FormConvertToToolpathBase";
      this.Size = new System.Drawing.Size(300, 153);
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myTolSpn)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myTolSpn;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myAssignToPhaseLabel;
    private GALDELIO.Core.UI.Common.ControlObjectComboBox mySourceCombo;
    private GALDELIO.Core.UI.Common.ControlObjectComboBox myPhaseCombo;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myToolLabel;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myToolCombo;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myReplaceExistingToolpathChk;
  }
}
