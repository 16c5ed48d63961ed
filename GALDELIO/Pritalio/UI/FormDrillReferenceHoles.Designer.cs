namespace GALDELIO.Pritalio.UI
   {
   partial class FormDrillReferenceHoles
      {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
         {
         if (disposing && (components != null))
            {
            components.Dispose();
            }
         base.Dispose(disposing);
         }

      #region Vom Windows Form-Designer generierter Code

      private void InitializeComponent()
         {
         this.groupBoxOperations = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.myDrillSecondRadioButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
         this.myDrillFirstRadioButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
         this.myDrillBothRadioButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
         this.groupBoxParameters = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
         this.tableLayoutPanelParameters = new System.Windows.Forms.TableLayoutPanel();
         this.labelDistance1st = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
         this.myOffsetEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
         this.myDistanceEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
         this.myUseStandardSettingsChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
         this.labelDistance = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
         this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
         this.myStopButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
         this.myStartOperationButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
         this.myCloseButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
         this.myDeletePositionsButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
         this.myMainPanel.SuspendLayout();
         this.groupBoxOperations.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.groupBoxParameters.SuspendLayout();
         this.tableLayoutPanelParameters.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.myOffsetEdt)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.myDistanceEdt)).BeginInit();
         this.tableLayoutPanelMain.SuspendLayout();
         this.SuspendLayout();
         // 
         // myMainPanel
         // 
         this.myMainPanel.AutoSize = false;
         this.myMainPanel.Controls.Add(this.tableLayoutPanelMain);
         this.myMainPanel.Size = new System.Drawing.Size(692, 234);
         // 
         // myUserBtnPanel
         // 
         this.myUserBtnPanel.Location = new System.Drawing.Point(0, 234);
         this.myUserBtnPanel.Size = new System.Drawing.Size(229, 1);
         // 
         // myBaseMainPanel
         // 
         this.myBaseMainPanel.Size = new System.Drawing.Size(692, 260);
         // 
         // groupBoxOperations
         // 
         this.groupBoxOperations.AutoSize = true;
         this.groupBoxOperations.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.groupBoxOperations.BackColor = System.Drawing.Color.Transparent;
         this.groupBoxOperations.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
         this.groupBoxOperations.Controls.Add(this.tableLayoutPanel1);
         this.groupBoxOperations.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.groupBoxOperations.Dock = System.Windows.Forms.DockStyle.Fill;
         this.groupBoxOperations.Font = new System.Drawing.Font("", 9F);
         this.groupBoxOperations.ForeColor = System.Drawing.Color.Black;
         this.groupBoxOperations.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
         this.groupBoxOperations.IsLocalizable = true;
         this.groupBoxOperations.Location = new System.Drawing.Point(5, 5);
         this.groupBoxOperations.LocKey = "";
         this.groupBoxOperations.Margin = new System.Windows.Forms.Padding(5);
         this.groupBoxOperations.Name = "";
         this.tableLayoutPanelMain.SetRowSpan(this.groupBoxOperations, 3);
         this.groupBoxOperations.Size = new System.Drawing.Size(480, 99);
         this.groupBoxOperations.TabIndex = 1;
         this.groupBoxOperations.TabStop = false;
         this.groupBoxOperations.Text = "";
         this.groupBoxOperations.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         // 
         // tableLayoutPanel1
         // 
         this.tableLayoutPanel1.AutoSize = true;
         this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.tableLayoutPanel1.ColumnCount = 1;
         this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.Controls.Add(this.myDrillSecondRadioButton, 0, 2);
         this.tableLayoutPanel1.Controls.Add(this.myDrillFirstRadioButton, 0, 1);
         this.tableLayoutPanel1.Controls.Add(this.myDrillBothRadioButton, 0, 0);
         this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 18);
         this.tableLayoutPanel1.Name = "";
         this.tableLayoutPanel1.RowCount = 4;
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.Size = new System.Drawing.Size(474, 78);
         this.tableLayoutPanel1.TabIndex = 3;
         // 
         // myDrillSecondRadioButton
         // 
         this.myDrillSecondRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.myDrillSecondRadioButton.AutoSize = true;
         this.myDrillSecondRadioButton.BackColor = System.Drawing.Color.Transparent;
         this.myDrillSecondRadioButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.myDrillSecondRadioButton.Font = new System.Drawing.Font("", 9F);
         this.myDrillSecondRadioButton.ForeColor = System.Drawing.Color.Black;
         this.myDrillSecondRadioButton.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
         this.myDrillSecondRadioButton.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
         this.myDrillSecondRadioButton.IsLocalizable = true;
         this.myDrillSecondRadioButton.Location = new System.Drawing.Point(3, 55);
         this.myDrillSecondRadioButton.LocKey = "";
         this.myDrillSecondRadioButton.Name = "";
         this.myDrillSecondRadioButton.Size = new System.Drawing.Size(252, 20);
         this.myDrillSecondRadioButton.TabIndex = 2;
         this.myDrillSecondRadioButton.TabStop = true;
         this.myDrillSecondRadioButton.Text = "";
         this.myDrillSecondRadioButton.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myDrillSecondRadioButton.UseVisualStyleBackColor = false;
         this.myDrillSecondRadioButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         // 
         // myDrillFirstRadioButton
         // 
         this.myDrillFirstRadioButton.AutoSize = true;
         this.myDrillFirstRadioButton.BackColor = System.Drawing.Color.Transparent;
         this.myDrillFirstRadioButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.myDrillFirstRadioButton.Font = new System.Drawing.Font("", 9F);
         this.myDrillFirstRadioButton.ForeColor = System.Drawing.Color.Black;
         this.myDrillFirstRadioButton.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
         this.myDrillFirstRadioButton.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
         this.myDrillFirstRadioButton.IsLocalizable = true;
         this.myDrillFirstRadioButton.Location = new System.Drawing.Point(3, 29);
         this.myDrillFirstRadioButton.LocKey = "";
         this.myDrillFirstRadioButton.Name = "";
         this.myDrillFirstRadioButton.Size = new System.Drawing.Size(187, 20);
         this.myDrillFirstRadioButton.TabIndex = 1;
         this.myDrillFirstRadioButton.TabStop = true;
         this.myDrillFirstRadioButton.Text = "";
         this.myDrillFirstRadioButton.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myDrillFirstRadioButton.UseVisualStyleBackColor = false;
         this.myDrillFirstRadioButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         // 
         // myDrillBothRadioButton
         // 
         this.myDrillBothRadioButton.AutoSize = true;
         this.myDrillBothRadioButton.BackColor = System.Drawing.Color.Transparent;
         this.myDrillBothRadioButton.Checked = true;
         this.myDrillBothRadioButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.myDrillBothRadioButton.Font = new System.Drawing.Font("", 9F);
         this.myDrillBothRadioButton.ForeColor = System.Drawing.Color.Black;
         this.myDrillBothRadioButton.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
         this.myDrillBothRadioButton.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
         this.myDrillBothRadioButton.IsLocalizable = true;
         this.myDrillBothRadioButton.Location = new System.Drawing.Point(3, 3);
         this.myDrillBothRadioButton.LocKey = "";
         this.myDrillBothRadioButton.Name = "";
         this.myDrillBothRadioButton.Size = new System.Drawing.Size(232, 20);
         this.myDrillBothRadioButton.TabIndex = 0;
         this.myDrillBothRadioButton.TabStop = true;
         this.myDrillBothRadioButton.Text = "";
         this.myDrillBothRadioButton.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myDrillBothRadioButton.UseVisualStyleBackColor = false;
         this.myDrillBothRadioButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         // 
         // groupBoxParameters
         // 
         this.groupBoxParameters.AutoSize = true;
         this.groupBoxParameters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.groupBoxParameters.BackColor = System.Drawing.Color.Transparent;
         this.groupBoxParameters.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
         this.groupBoxParameters.Controls.Add(this.tableLayoutPanelParameters);
         this.groupBoxParameters.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.groupBoxParameters.Dock = System.Windows.Forms.DockStyle.Fill;
         this.groupBoxParameters.Font = new System.Drawing.Font("", 9F);
         this.groupBoxParameters.ForeColor = System.Drawing.Color.Black;
         this.groupBoxParameters.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
         this.groupBoxParameters.IsLocalizable = true;
         this.groupBoxParameters.Location = new System.Drawing.Point(5, 114);
         this.groupBoxParameters.LocKey = "";
         this.groupBoxParameters.Margin = new System.Windows.Forms.Padding(5);
         this.groupBoxParameters.Name = "";
         this.tableLayoutPanelMain.SetRowSpan(this.groupBoxParameters, 3);
         this.groupBoxParameters.Size = new System.Drawing.Size(480, 115);
         this.groupBoxParameters.TabIndex = 3;
         this.groupBoxParameters.TabStop = false;
         this.groupBoxParameters.Text = "";
         this.groupBoxParameters.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         // 
         // tableLayoutPanelParameters
         // 
         this.tableLayoutPanelParameters.AutoSize = true;
         this.tableLayoutPanelParameters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.tableLayoutPanelParameters.ColumnCount = 2;
         this.tableLayoutPanelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this.tableLayoutPanelParameters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanelParameters.Controls.Add(this.labelDistance1st, 0, 1);
         this.tableLayoutPanelParameters.Controls.Add(this.myOffsetEdt, 1, 1);
         this.tableLayoutPanelParameters.Controls.Add(this.myDistanceEdt, 1, 2);
         this.tableLayoutPanelParameters.Controls.Add(this.myUseStandardSettingsChk, 0, 0);
         this.tableLayoutPanelParameters.Controls.Add(this.labelDistance, 0, 2);
         this.tableLayoutPanelParameters.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanelParameters.Location = new System.Drawing.Point(3, 18);
         this.tableLayoutPanelParameters.Name = "";
         this.tableLayoutPanelParameters.RowCount = 4;
         this.tableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelParameters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanelParameters.Size = new System.Drawing.Size(474, 94);
         this.tableLayoutPanelParameters.TabIndex = 0;
         // 
         // labelDistance1st
         // 
         this.labelDistance1st.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this.labelDistance1st.AutoSize = true;
         this.labelDistance1st.BackColor = System.Drawing.Color.Transparent;
         this.labelDistance1st.Font = new System.Drawing.Font("", 9F);
         this.labelDistance1st.ForeColor = System.Drawing.Color.Black;
         this.labelDistance1st.IsLocalizable = true;
         this.labelDistance1st.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
         this.labelDistance1st.Location = new System.Drawing.Point(17, 37);
         this.labelDistance1st.LocKey = "";
         this.labelDistance1st.Name = "";
         this.labelDistance1st.Size = new System.Drawing.Size(81, 15);
         this.labelDistance1st.TabIndex = 1;
         this.labelDistance1st.Text = "";
         this.labelDistance1st.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.labelDistance1st.UseScrollBar = false;
         this.labelDistance1st.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         // 
         // myOffsetEdt
         // 
         this.myOffsetEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.myOffsetEdt.BackColor = System.Drawing.Color.White;
         this.myOffsetEdt.Font = new System.Drawing.Font("", 9F);
         this.myOffsetEdt.ForeColor = System.Drawing.Color.Black;
         this.myOffsetEdt.Increment = 0D;
         this.myOffsetEdt.Location = new System.Drawing.Point(104, 34);
         this.myOffsetEdt.Maximum = 1000000D;
         this.myOffsetEdt.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
         this.myOffsetEdt.Minimum = -1000000D;
         this.myOffsetEdt.Name = "";
         this.myOffsetEdt.Size = new System.Drawing.Size(367, 22);
         this.myOffsetEdt.TabIndex = 2;
         this.myOffsetEdt.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeter, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
         this.myOffsetEdt.UserValue = 0D;
         this.myOffsetEdt.ValueType = GALDELIO.Core.Utility.ValueRangeType.Any;
         this.myOffsetEdt.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         // 
         // myDistanceEdt
         // 
         this.myDistanceEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.myDistanceEdt.BackColor = System.Drawing.Color.White;
         this.myDistanceEdt.Font = new System.Drawing.Font("", 9F);
         this.myDistanceEdt.ForeColor = System.Drawing.Color.Black;
         this.myDistanceEdt.Increment = 0D;
         this.myDistanceEdt.Location = new System.Drawing.Point(104, 62);
         this.myDistanceEdt.Maximum = 1000000D;
         this.myDistanceEdt.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
         this.myDistanceEdt.Minimum = 0D;
         this.myDistanceEdt.Name = "";
         this.myDistanceEdt.Size = new System.Drawing.Size(367, 22);
         this.myDistanceEdt.TabIndex = 4;
         this.myDistanceEdt.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeter, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
         this.myDistanceEdt.UserValue = 0D;
         this.myDistanceEdt.ValueType = GALDELIO.Core.Utility.ValueRangeType.Positive;
         this.myDistanceEdt.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         // 
         // myUseStandardSettingsChk
         // 
         this.myUseStandardSettingsChk.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.myUseStandardSettingsChk.AutoSize = true;
         this.myUseStandardSettingsChk.BackColor = System.Drawing.Color.Transparent;
         this.myUseStandardSettingsChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
         this.myUseStandardSettingsChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
         this.tableLayoutPanelParameters.SetColumnSpan(this.myUseStandardSettingsChk, 2);
         this.myUseStandardSettingsChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.myUseStandardSettingsChk.Font = new System.Drawing.Font("", 9F);
         this.myUseStandardSettingsChk.ForeColor = System.Drawing.Color.Black;
         this.myUseStandardSettingsChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
         this.myUseStandardSettingsChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
         this.myUseStandardSettingsChk.IsLocalizable = true;
         this.myUseStandardSettingsChk.Location = new System.Drawing.Point(3, 3);
         this.myUseStandardSettingsChk.LocKey = "";
         this.myUseStandardSettingsChk.Name = "";
         this.myUseStandardSettingsChk.Size = new System.Drawing.Size(106, 25);
         this.myUseStandardSettingsChk.TabIndex = 0;
         this.myUseStandardSettingsChk.Text = "";
         this.myUseStandardSettingsChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myUseStandardSettingsChk.UseVisualStyleBackColor = false;
         this.myUseStandardSettingsChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         this.myUseStandardSettingsChk.CheckedChanged += new System.EventHandler(this.checkBoxUseStandardSettings_CheckedChanged);
         // 
         // labelDistance
         // 
         this.labelDistance.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this.labelDistance.AutoSize = true;
         this.labelDistance.BackColor = System.Drawing.Color.Transparent;
         this.labelDistance.Font = new System.Drawing.Font("", 9F);
         this.labelDistance.ForeColor = System.Drawing.Color.Black;
         this.labelDistance.IsLocalizable = true;
         this.labelDistance.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
         this.labelDistance.Location = new System.Drawing.Point(3, 62);
         this.labelDistance.LocKey = "";
         this.labelDistance.Margin = new System.Windows.Forms.Padding(3);
         this.labelDistance.Name = "";
         this.labelDistance.Size = new System.Drawing.Size(95, 21);
         this.labelDistance.TabIndex = 3;
         this.labelDistance.Text = "";
         this.labelDistance.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.labelDistance.UseScrollBar = false;
         this.labelDistance.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         // 
         // tableLayoutPanelMain
         // 
         this.tableLayoutPanelMain.AutoSize = true;
         this.tableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.tableLayoutPanelMain.ColumnCount = 2;
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this.tableLayoutPanelMain.Controls.Add(this.myStopButton, 1, 1);
         this.tableLayoutPanelMain.Controls.Add(this.myStartOperationButton, 1, 0);
         this.tableLayoutPanelMain.Controls.Add(this.groupBoxOperations, 0, 0);
         this.tableLayoutPanelMain.Controls.Add(this.groupBoxParameters, 0, 3);
         this.tableLayoutPanelMain.Controls.Add(this.myCloseButton, 1, 5);
         this.tableLayoutPanelMain.Controls.Add(this.myDeletePositionsButton, 1, 3);
         this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
         this.tableLayoutPanelMain.Name = "";
         this.tableLayoutPanelMain.RowCount = 6;
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelMain.Size = new System.Drawing.Size(692, 234);
         this.tableLayoutPanelMain.TabIndex = 0;
         // 
         // myStopButton
         // 
         this.myStopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.myStopButton.AutoSize = true;
         this.myStopButton.BackColor = System.Drawing.Color.Transparent;
         this.myStopButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.myStopButton.FillColor = System.Drawing.Color.White;
         this.myStopButton.Font = new System.Drawing.Font("", 9F);
         this.myStopButton.ForeColor = System.Drawing.Color.Black;
         this.myStopButton.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
         this.myStopButton.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
         this.myStopButton.IsLocalizable = true;
         this.myStopButton.Location = new System.Drawing.Point(502, 56);
         this.myStopButton.LocKey = "";
         this.myStopButton.Margin = new System.Windows.Forms.Padding(12, 5, 12, 12);
         this.myStopButton.Name = "";
         this.myStopButton.Padding = new System.Windows.Forms.Padding(1);
         this.myStopButton.PrimaryButton = false;
         this.myStopButton.Size = new System.Drawing.Size(178, 29);
         this.myStopButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
         this.myStopButton.TabIndex = 2;
         this.myStopButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myStopButton.UseVisualStyleBackColor = false;
         this.myStopButton.Visible = false;
         this.myStopButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         this.myStopButton.Click += new System.EventHandler(this.myStopButton_Click);
         // 
         // myStartOperationButton
         // 
         this.myStartOperationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.myStartOperationButton.AutoSize = true;
         this.myStartOperationButton.BackColor = System.Drawing.Color.Transparent;
         this.myStartOperationButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.myStartOperationButton.FillColor = System.Drawing.Color.White;
         this.myStartOperationButton.Font = new System.Drawing.Font("", 9F);
         this.myStartOperationButton.ForeColor = System.Drawing.Color.White;
         this.myStartOperationButton.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
         this.myStartOperationButton.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
         this.myStartOperationButton.IsLocalizable = true;
         this.myStartOperationButton.Location = new System.Drawing.Point(502, 17);
         this.myStartOperationButton.LocKey = "";
         this.myStartOperationButton.Margin = new System.Windows.Forms.Padding(12, 17, 12, 5);
         this.myStartOperationButton.Name = "";
         this.myStartOperationButton.Padding = new System.Windows.Forms.Padding(1);
         this.myStartOperationButton.PrimaryButton = true;
         this.myStartOperationButton.Size = new System.Drawing.Size(178, 29);
         this.myStartOperationButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
         this.myStartOperationButton.TabIndex = 0;
         this.myStartOperationButton.Text = "";
         this.myStartOperationButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myStartOperationButton.UseVisualStyleBackColor = false;
         this.myStartOperationButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         this.myStartOperationButton.Click += new System.EventHandler(this.myStartOperationButton_Click);
         // 
         // myCloseButton
         // 
         this.myCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.myCloseButton.AutoSize = true;
         this.myCloseButton.BackColor = System.Drawing.Color.Transparent;
         this.myCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.myCloseButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.myCloseButton.FillColor = System.Drawing.Color.White;
         this.myCloseButton.Font = new System.Drawing.Font("", 9F);
         this.myCloseButton.ForeColor = System.Drawing.Color.Black;
         this.myCloseButton.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
         this.myCloseButton.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
         this.myCloseButton.IsLocalizable = true;
         this.myCloseButton.Location = new System.Drawing.Point(502, 193);
         this.myCloseButton.LocKey = "";
         this.myCloseButton.Margin = new System.Windows.Forms.Padding(12, 17, 12, 12);
         this.myCloseButton.Name = "";
         this.myCloseButton.Padding = new System.Windows.Forms.Padding(1);
         this.myCloseButton.PrimaryButton = false;
         this.myCloseButton.Size = new System.Drawing.Size(178, 29);
         this.myCloseButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
         this.myCloseButton.TabIndex = 4;
         this.myCloseButton.Text = "";
         this.myCloseButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myCloseButton.UseVisualStyleBackColor = false;
         this.myCloseButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         this.myCloseButton.Click += new System.EventHandler(this.buttonClose_Click);
         // 
         // myDeletePositionsButton
         // 
         this.myDeletePositionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.myDeletePositionsButton.AutoSize = true;
         this.myDeletePositionsButton.BackColor = System.Drawing.Color.Transparent;
         this.myDeletePositionsButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
         this.myDeletePositionsButton.FillColor = System.Drawing.Color.White;
         this.myDeletePositionsButton.Font = new System.Drawing.Font("", 9F);
         this.myDeletePositionsButton.ForeColor = System.Drawing.Color.Black;
         this.myDeletePositionsButton.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
         this.myDeletePositionsButton.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
         this.myDeletePositionsButton.IsLocalizable = true;
         this.myDeletePositionsButton.Location = new System.Drawing.Point(502, 126);
         this.myDeletePositionsButton.LocKey = "";
         this.myDeletePositionsButton.Margin = new System.Windows.Forms.Padding(12, 17, 12, 5);
         this.myDeletePositionsButton.Name = "";
         this.myDeletePositionsButton.PrimaryButton = false;
         this.myDeletePositionsButton.Size = new System.Drawing.Size(178, 29);
         this.myDeletePositionsButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
         this.myDeletePositionsButton.TabIndex = 5;
         this.myDeletePositionsButton.Text = "";
         this.myDeletePositionsButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myDeletePositionsButton.UseVisualStyleBackColor = false;
         this.myDeletePositionsButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
         this.myDeletePositionsButton.Click += new System.EventHandler(this.myDeletePositionsButton_Click);
         // 
         // FormDrillReferenceHoles
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.myCloseButton;
         this.ClientSize = new System.Drawing.Size(698, 270);
         this.LocKey = "";
         this.Name = "";
         this.ShowDialogButtons = "";
         this.Text = "";
         this.CloserPressed += new System.EventHandler<System.EventArgs>(this.buttonClose_Click);
         this.myMainPanel.ResumeLayout(false);
         this.myMainPanel.PerformLayout();
         this.groupBoxOperations.ResumeLayout(false);
         this.groupBoxOperations.PerformLayout();
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.groupBoxParameters.ResumeLayout(false);
         this.groupBoxParameters.PerformLayout();
         this.tableLayoutPanelParameters.ResumeLayout(false);
         this.tableLayoutPanelParameters.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.myOffsetEdt)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.myDistanceEdt)).EndInit();
         this.tableLayoutPanelMain.ResumeLayout(false);
         this.tableLayoutPanelMain.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
         }

      #endregion

      private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myStartOperationButton;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myDrillSecondRadioButton;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myDrillFirstRadioButton;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myDrillBothRadioButton;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myStopButton;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanelParameters;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelDistance1st;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelDistance;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myOffsetEdt;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myDistanceEdt;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myUseStandardSettingsChk;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myCloseButton;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myDeletePositionsButton;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBoxOperations;
      private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBoxParameters;
      }
   }
