namespace GALDELIO.Pritalio.UI
{
    partial class FormCheckMillingWidthResult
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCheckMillingWidthResult));
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.myCorrectionValue = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myLblExplanation = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMeasuredValue = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myWantedWidth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.myLabelWantedWidth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myLabelMeasuredWidth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myLabelCorrection = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myUseValuesButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.mySaveForAllButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myRepeatButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.m_ReMeasure = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myCancelButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myBaseMainPanel.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myCorrectionValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myMeasuredValue)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.tableLayoutPanelMain);
            this.myBaseMainPanel.Size = new System.Drawing.Size(614, 196);
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.AutoSize = true;
            this.tableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelMain.ColumnCount = 2;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.myCorrectionValue, 1, 3);
            this.tableLayoutPanelMain.Controls.Add(this.myLblExplanation, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.myMeasuredValue, 1, 2);
            this.tableLayoutPanelMain.Controls.Add(this.myWantedWidth, 1, 1);
            this.tableLayoutPanelMain.Controls.Add(this.myLabelWantedWidth, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.myLabelMeasuredWidth, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.myLabelCorrection, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 0, 4);
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 26);
            this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(600, 50);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 5;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(600, 198);
            this.tableLayoutPanelMain.TabIndex = 3;
            // 
            // myCorrectionValue
            // 
            this.myCorrectionValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myCorrectionValue.BackColor = System.Drawing.Color.White;
            this.myCorrectionValue.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myCorrectionValue.ForeColor = System.Drawing.Color.Black;
            this.myCorrectionValue.Increment = 0D;
            this.myCorrectionValue.Location = new System.Drawing.Point(191, 127);
            this.myCorrectionValue.Maximum = 1000000D;
            this.myCorrectionValue.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myCorrectionValue.Minimum = -1000000D;
            this.myCorrectionValue.Name = "myCorrectionValue";
            this.myCorrectionValue.Size = new System.Drawing.Size(406, 23);
            this.myCorrectionValue.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("myCorrectionValue.StepValues")));
            this.myCorrectionValue.TabIndex = 2;
            this.myCorrectionValue.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.mm, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.myCorrectionValue.UserValue = 0D;
            this.myCorrectionValue.ValueType = GALDELIO.Core.Utility.ValueRangeType.All;
            this.myCorrectionValue.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myLblExplanation
            // 
            this.myLblExplanation.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelMain.SetColumnSpan(this.myLblExplanation, 2);
            this.myLblExplanation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myLblExplanation.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLblExplanation.ForeColor = System.Drawing.Color.Black;
            this.myLblExplanation.IsLocalizable = false;
            this.myLblExplanation.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.myLblExplanation.Location = new System.Drawing.Point(3, 3);
            this.myLblExplanation.LocKey = "Explanation";
            this.myLblExplanation.Margin = new System.Windows.Forms.Padding(3);
            this.myLblExplanation.Name = "myLblExplanation";
            this.myLblExplanation.Padding = new System.Windows.Forms.Padding(6);
            this.myLblExplanation.Size = new System.Drawing.Size(594, 60);
            this.myLblExplanation.TabIndex = 7;
            this.myLblExplanation.Text = "Explanation";
            this.myLblExplanation.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLblExplanation.UseScrollBar = false;
            this.myLblExplanation.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myMeasuredValue
            // 
            this.myMeasuredValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myMeasuredValue.BackColor = System.Drawing.Color.White;
            this.myMeasuredValue.Enabled = false;
            this.myMeasuredValue.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myMeasuredValue.ForeColor = System.Drawing.Color.Black;
            this.myMeasuredValue.Increment = 0D;
            this.myMeasuredValue.Location = new System.Drawing.Point(191, 98);
            this.myMeasuredValue.Maximum = 1000000D;
            this.myMeasuredValue.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myMeasuredValue.Minimum = 0D;
            this.myMeasuredValue.Name = "myMeasuredValue";
            this.myMeasuredValue.Size = new System.Drawing.Size(406, 23);
            this.myMeasuredValue.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("myMeasuredValue.StepValues")));
            this.myMeasuredValue.TabIndex = 4;
            this.myMeasuredValue.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.mm, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.myMeasuredValue.UserValue = 0D;
            this.myMeasuredValue.ValueType = GALDELIO.Core.Utility.ValueRangeType.Positive;
            this.myMeasuredValue.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.myMeasuredValue.ValueChanged += new System.EventHandler(this.myMeasuredValue_ValueChanged);
            // 
            // myWantedWidth
            // 
            this.myWantedWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myWantedWidth.BackColor = System.Drawing.Color.White;
            this.myWantedWidth.Enabled = false;
            this.myWantedWidth.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myWantedWidth.ForeColor = System.Drawing.Color.Black;
            this.myWantedWidth.Location = new System.Drawing.Point(191, 69);
            this.myWantedWidth.LocKey = "";
            this.myWantedWidth.Name = "myWantedWidth";
            this.myWantedWidth.Size = new System.Drawing.Size(406, 23);
            this.myWantedWidth.TabIndex = 5;
            // 
            // myLabelWantedWidth
            // 
            this.myLabelWantedWidth.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myLabelWantedWidth.AutoSize = true;
            this.myLabelWantedWidth.BackColor = System.Drawing.Color.Transparent;
            this.myLabelWantedWidth.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLabelWantedWidth.ForeColor = System.Drawing.Color.Black;
            this.myLabelWantedWidth.IsLocalizable = false;
            this.myLabelWantedWidth.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.myLabelWantedWidth.Location = new System.Drawing.Point(30, 73);
            this.myLabelWantedWidth.LocKey = "";
            this.myLabelWantedWidth.Name = "myLabelWantedWidth";
            this.myLabelWantedWidth.Size = new System.Drawing.Size(155, 15);
            this.myLabelWantedWidth.TabIndex = 6;
            this.myLabelWantedWidth.Text = "Wanted width:";
            this.myLabelWantedWidth.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLabelWantedWidth.UseScrollBar = false;
            this.myLabelWantedWidth.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myLabelMeasuredWidth
            // 
            this.myLabelMeasuredWidth.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myLabelMeasuredWidth.AutoSize = true;
            this.myLabelMeasuredWidth.BackColor = System.Drawing.Color.Transparent;
            this.myLabelMeasuredWidth.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLabelMeasuredWidth.ForeColor = System.Drawing.Color.Black;
            this.myLabelMeasuredWidth.IsLocalizable = false;
            this.myLabelMeasuredWidth.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.myLabelMeasuredWidth.Location = new System.Drawing.Point(19, 102);
            this.myLabelMeasuredWidth.LocKey = "";
            this.myLabelMeasuredWidth.Name = "myLabelMeasuredWidth";
            this.myLabelMeasuredWidth.Size = new System.Drawing.Size(166, 15);
            this.myLabelMeasuredWidth.TabIndex = 7;
            this.myLabelMeasuredWidth.Text = "Measured width:";
            this.myLabelMeasuredWidth.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLabelMeasuredWidth.UseScrollBar = false;
            this.myLabelMeasuredWidth.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myLabelCorrection
            // 
            this.myLabelCorrection.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myLabelCorrection.AutoSize = true;
            this.myLabelCorrection.BackColor = System.Drawing.Color.Transparent;
            this.myLabelCorrection.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLabelCorrection.ForeColor = System.Drawing.Color.Black;
            this.myLabelCorrection.IsLocalizable = true;
            this.myLabelCorrection.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.myLabelCorrection.Location = new System.Drawing.Point(3, 131);
            this.myLabelCorrection.LocKey = "ProposedCorrection";
            this.myLabelCorrection.Name = "myLabelCorrection";
            this.myLabelCorrection.Size = new System.Drawing.Size(182, 15);
            this.myLabelCorrection.TabIndex = 8;
            this.myLabelCorrection.Text = "Proposed correction:";
            this.myLabelCorrection.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLabelCorrection.UseScrollBar = false;
            this.myLabelCorrection.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanelMain.SetColumnSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.myUseValuesButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.mySaveForAllButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.myRepeatButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_ReMeasure, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.myCancelButton, 5, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 153);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(600, 40);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(600, 45);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // myUseValuesButton
            // 
            this.myUseValuesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myUseValuesButton.AutoSize = true;
            this.myUseValuesButton.BackColor = System.Drawing.Color.Transparent;
            this.myUseValuesButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myUseValuesButton.FillColor = System.Drawing.Color.White;
            this.myUseValuesButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myUseValuesButton.ForeColor = System.Drawing.Color.White;
            this.myUseValuesButton.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myUseValuesButton.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myUseValuesButton.IsLocalizable = false;
            this.myUseValuesButton.Location = new System.Drawing.Point(66, 10);
            this.myUseValuesButton.LocKey = "UseValues";
            this.myUseValuesButton.Margin = new System.Windows.Forms.Padding(6, 10, 6, 5);
            this.myUseValuesButton.MinimumSize = new System.Drawing.Size(61, 30);
            this.myUseValuesButton.Name = "myUseValuesButton";
            this.myUseValuesButton.PrimaryButton = true;
            this.myUseValuesButton.Size = new System.Drawing.Size(120, 30);
            this.myUseValuesButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.myUseValuesButton.TabIndex = 1;
            this.myUseValuesButton.Text = "Use values";
            this.myUseValuesButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myUseValuesButton.UseVisualStyleBackColor = false;
            this.myUseValuesButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myUseValuesButton.Click += new System.EventHandler(this.myUseValuesButton_Click);
            // 
            // mySaveForAllButton
            // 
            this.mySaveForAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mySaveForAllButton.AutoSize = true;
            this.mySaveForAllButton.BackColor = System.Drawing.Color.Transparent;
            this.mySaveForAllButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.mySaveForAllButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.mySaveForAllButton.FillColor = System.Drawing.Color.White;
            this.mySaveForAllButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySaveForAllButton.ForeColor = System.Drawing.Color.Black;
            this.mySaveForAllButton.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.mySaveForAllButton.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.mySaveForAllButton.IsLocalizable = true;
            this.mySaveForAllButton.Location = new System.Drawing.Point(198, 10);
            this.mySaveForAllButton.LocKey = "SaveForAll";
            this.mySaveForAllButton.Margin = new System.Windows.Forms.Padding(6, 10, 6, 5);
            this.mySaveForAllButton.MinimumSize = new System.Drawing.Size(0, 30);
            this.mySaveForAllButton.Name = "mySaveForAllButton";
            this.mySaveForAllButton.PrimaryButton = false;
            this.mySaveForAllButton.Size = new System.Drawing.Size(80, 30);
            this.mySaveForAllButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width80;
            this.mySaveForAllButton.TabIndex = 2;
            this.mySaveForAllButton.Text = "Save for all";
            this.mySaveForAllButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.mySaveForAllButton.UseVisualStyleBackColor = false;
            this.mySaveForAllButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.mySaveForAllButton.Click += new System.EventHandler(this.mySaveForAllButton_Click);
            // 
            // myRepeatButton
            // 
            this.myRepeatButton.AutoSize = true;
            this.myRepeatButton.BackColor = System.Drawing.Color.Transparent;
            this.myRepeatButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myRepeatButton.FillColor = System.Drawing.Color.White;
            this.myRepeatButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myRepeatButton.ForeColor = System.Drawing.Color.Black;
            this.myRepeatButton.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myRepeatButton.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myRepeatButton.IsLocalizable = true;
            this.myRepeatButton.Location = new System.Drawing.Point(290, 10);
            this.myRepeatButton.LocKey = "Repeat";
            this.myRepeatButton.Margin = new System.Windows.Forms.Padding(6, 10, 6, 5);
            this.myRepeatButton.MinimumSize = new System.Drawing.Size(0, 30);
            this.myRepeatButton.Name = "myRepeatButton";
            this.myRepeatButton.PrimaryButton = false;
            this.myRepeatButton.Size = new System.Drawing.Size(80, 30);
            this.myRepeatButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width80;
            this.myRepeatButton.TabIndex = 3;
            this.myRepeatButton.Text = "Repeat";
            this.myRepeatButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myRepeatButton.UseVisualStyleBackColor = false;
            this.myRepeatButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myRepeatButton.Click += new System.EventHandler(this.myRepeatButton_Click);
            // 
            // m_ReMeasure
            // 
            this.m_ReMeasure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ReMeasure.AutoSize = true;
            this.m_ReMeasure.BackColor = System.Drawing.Color.Transparent;
            this.m_ReMeasure.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_ReMeasure.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_ReMeasure.FillColor = System.Drawing.Color.White;
            this.m_ReMeasure.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.m_ReMeasure.ForeColor = System.Drawing.Color.Black;
            this.m_ReMeasure.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.m_ReMeasure.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_ReMeasure.IsLocalizable = true;
            this.m_ReMeasure.Location = new System.Drawing.Point(382, 10);
            this.m_ReMeasure.LocKey = "ReMeasure";
            this.m_ReMeasure.Margin = new System.Windows.Forms.Padding(6, 10, 6, 5);
            this.m_ReMeasure.MinimumSize = new System.Drawing.Size(0, 30);
            this.m_ReMeasure.Name = "m_ReMeasure";
            this.m_ReMeasure.PrimaryButton = false;
            this.m_ReMeasure.Size = new System.Drawing.Size(80, 30);
            this.m_ReMeasure.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width80;
            this.m_ReMeasure.TabIndex = 4;
            this.m_ReMeasure.Text = "Re-measure";
            this.m_ReMeasure.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_ReMeasure.UseVisualStyleBackColor = false;
            this.m_ReMeasure.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.m_ReMeasure.Click += new System.EventHandler(this.m_ReMeasure_Click);
            // 
            // myCancelButton
            // 
            this.myCancelButton.AutoSize = true;
            this.myCancelButton.BackColor = System.Drawing.Color.Transparent;
            this.myCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.myCancelButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myCancelButton.FillColor = System.Drawing.Color.White;
            this.myCancelButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myCancelButton.ForeColor = System.Drawing.Color.Black;
            this.myCancelButton.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myCancelButton.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myCancelButton.IsLocalizable = true;
            this.myCancelButton.Location = new System.Drawing.Point(474, 10);
            this.myCancelButton.LocKey = "Close";
            this.myCancelButton.Margin = new System.Windows.Forms.Padding(6, 10, 6, 5);
            this.myCancelButton.MinimumSize = new System.Drawing.Size(0, 30);
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.PrimaryButton = false;
            this.myCancelButton.Size = new System.Drawing.Size(120, 30);
            this.myCancelButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.myCancelButton.TabIndex = 1;
            this.myCancelButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCancelButton.UseVisualStyleBackColor = false;
            this.myCancelButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myCancelButton.Click += new System.EventHandler(this.myCancelButton_Click);
            // 
            // FormCheckMillingWidthResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.myCancelButton;
            this.ClientSize = new System.Drawing.Size(620, 206);
            this.LocKey = "CheckMillingWidthResult";
            this.Name = "FormCheckMillingWidthResult";
            this.Resizable = false;
            this.CloserPressed += new System.EventHandler<System.EventArgs>(this.myCancelButton_Click);
            this.myBaseMainPanel.ResumeLayout(false);
            this.myBaseMainPanel.PerformLayout();
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myCorrectionValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myMeasuredValue)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myCancelButton;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myCorrectionValue;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myMeasuredValue;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myWantedWidth;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelWantedWidth;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelMeasuredWidth;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelCorrection;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLblExplanation;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton mySaveForAllButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myUseValuesButton;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myRepeatButton;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_ReMeasure;
    }
}
