using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
  partial class ControlCreateGeom
  {
    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.myMainTableLayout = new System.Windows.Forms.TableLayoutPanel();
      this.myCurveWidthGroupBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.myPathApertures = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
      this.myPathWidth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.myIsApertureChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myIsRelativeChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myIsNumericChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myIsAbsoluteChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.myLayerCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
      this.myPhaseCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
      this.myToolCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myApertureCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
      this.myStartX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myStartY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myEndX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myEndY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myCenterX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myCenterY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myArcRadius = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myArcAngle = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myDiameter = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myArcDirection = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myArcChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      this.myLabelTool = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelAperture = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myUserPanel = new System.Windows.Forms.Panel();
      this.myLabelStart = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelEnd = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelPhase = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelCenter = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelDiam = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelRadius = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelAngle = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelStartX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelEndX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelCenterX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelLayer = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelStartY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelEndY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelCenterY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myMainTableLayout.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myStartX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myStartY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCenterX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCenterY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myDiameter)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myEndX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myEndY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myArcRadius)).BeginInit();
      this.myCurveWidthGroupBox.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myPathWidth)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myArcAngle)).BeginInit();
      this.SuspendLayout();
      // 
      // myMainTableLayout
      // 
      this.myMainTableLayout.AutoSize = true;
      this.myMainTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.myMainTableLayout.BackColor = System.Drawing.Color.Transparent;
      this.myMainTableLayout.ColumnCount = 7;
      this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.myMainTableLayout.Controls.Add(this.myLabelPhase, 0, 0);
      this.myMainTableLayout.Controls.Add(this.myLabelLayer, 0, 1);
      this.myMainTableLayout.Controls.Add(this.myLabelTool, 0, 2);
      this.myMainTableLayout.Controls.Add(this.myLabelStart, 0, 7);
      this.myMainTableLayout.Controls.Add(this.myStartX, 2, 7);
      this.myMainTableLayout.Controls.Add(this.myLabelStartY, 3, 7);
      this.myMainTableLayout.Controls.Add(this.myStartY, 4, 7);
      this.myMainTableLayout.Controls.Add(this.myLabelCenter, 0, 6);
      this.myMainTableLayout.Controls.Add(this.myLabelStartX, 1, 7);
      this.myMainTableLayout.Controls.Add(this.myLabelCenterX, 1, 6);
      this.myMainTableLayout.Controls.Add(this.myLabelCenterY, 3, 6);
      this.myMainTableLayout.Controls.Add(this.myCenterX, 2, 6);
      this.myMainTableLayout.Controls.Add(this.myCenterY, 4, 6);
      this.myMainTableLayout.Controls.Add(this.myLabelDiam, 5, 6);
      this.myMainTableLayout.Controls.Add(this.myDiameter, 6, 6);
      this.myMainTableLayout.Controls.Add(this.myLabelEnd, 0, 8);
      this.myMainTableLayout.Controls.Add(this.myLabelEndX, 1, 8);
      this.myMainTableLayout.Controls.Add(this.myLabelEndY, 3, 8);
      this.myMainTableLayout.Controls.Add(this.myEndX, 2, 8);
      this.myMainTableLayout.Controls.Add(this.myEndY, 4, 8);
      this.myMainTableLayout.Controls.Add(this.myArcDirection, 1, 9);
      this.myMainTableLayout.Controls.Add(this.myToolCombo, 1, 2);
      this.myMainTableLayout.Controls.Add(this.myPhaseCombo, 1, 0);
      this.myMainTableLayout.Controls.Add(this.myLayerCombo, 1, 1);
      this.myMainTableLayout.Controls.Add(this.myLabelRadius, 1, 10);
      this.myMainTableLayout.Controls.Add(this.myArcRadius, 2, 10);
      this.myMainTableLayout.Controls.Add(this.myLabelAngle, 3, 10);
      this.myMainTableLayout.Controls.Add(this.myCurveWidthGroupBox, 0, 11);
      this.myMainTableLayout.Controls.Add(this.flowLayoutPanel1, 1, 5);
      this.myMainTableLayout.Controls.Add(this.myLabelAperture, 0, 3);
      this.myMainTableLayout.Controls.Add(this.myApertureCombo, 1, 3);
      this.myMainTableLayout.Controls.Add(this.myArcAngle, 4, 10);
      this.myMainTableLayout.Controls.Add(this.myUserPanel, 0, 4);
      this.myMainTableLayout.Controls.Add(this.myArcChk, 0, 9);
      this.myMainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myMainTableLayout.Location = new System.Drawing.Point(0, 0);
      this.myMainTableLayout.Name = "myMainTableLayout";
      this.myMainTableLayout.RowCount = 13;
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.myMainTableLayout.Size = new System.Drawing.Size(639, 400);
      this.myMainTableLayout.TabIndex = 1;
      // 
      // myCurveWidthGroupBox
      // 
      this.myCurveWidthGroupBox.AutoSize = true;
      this.myCurveWidthGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.myCurveWidthGroupBox.BackColor = System.Drawing.Color.Transparent;
      this.myCurveWidthGroupBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myMainTableLayout.SetColumnSpan(this.myCurveWidthGroupBox, 5);
      this.myCurveWidthGroupBox.Controls.Add(this.tableLayoutPanel2);
      this.myCurveWidthGroupBox.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myCurveWidthGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myCurveWidthGroupBox.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myCurveWidthGroupBox.ForeColor = System.Drawing.Color.Black;
      this.myCurveWidthGroupBox.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myCurveWidthGroupBox.IsLocalized = true;
      this.myCurveWidthGroupBox.Location = new System.Drawing.Point(3, 309);
      this.myCurveWidthGroupBox.LocalizationKey = "Curve width";
      this.myCurveWidthGroupBox.Name = "myCurveWidthGroupBox";
      this.myCurveWidthGroupBox.Padding = new System.Windows.Forms.Padding(5);
      this.myCurveWidthGroupBox.Size = new System.Drawing.Size(479, 86);
      this.myCurveWidthGroupBox.TabIndex = 33;
      this.myCurveWidthGroupBox.TabStop = false;
      this.myCurveWidthGroupBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel2.Controls.Add(this.myPathApertures, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.myPathWidth, 1, 1);
      this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(5, 21);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 2;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(469, 60);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // myPathApertures
      // 
      this.myPathApertures.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myPathApertures.BackColor = System.Drawing.Color.White;
      this.myPathApertures.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myPathApertures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myPathApertures.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myPathApertures.ForeColor = System.Drawing.Color.Black;
      this.myPathApertures.FormattingEnabled = true;
      this.myPathApertures.Location = new System.Drawing.Point(117, 3);
      this.myPathApertures.Name = "myPathApertures";
      this.myPathApertures.Size = new System.Drawing.Size(349, 24);
      this.myPathApertures.TabIndex = 1;
      this.myPathApertures.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myPathApertures.SelectedIndexChanged += new System.EventHandler(this.onPathApertureChanged);
      // 
      // myPathWidth
      // 
      this.myPathWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myPathWidth.BackColor = System.Drawing.Color.White;
      this.myPathWidth.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myPathWidth.ForeColor = System.Drawing.Color.Black;
      this.myPathWidth.Increment = 0D;
      this.myPathWidth.Location = new System.Drawing.Point(117, 33);
      this.myPathWidth.Maximum = 100D;
      this.myPathWidth.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myPathWidth.Minimum = 0.001D;
      this.myPathWidth.Name = "myPathWidth";
      this.myPathWidth.Size = new System.Drawing.Size(349, 23);
      this.myPathWidth.TabIndex = 2;
      this.myPathWidth.Value = 0.001D;
      this.myPathWidth.ValueRange = GALDELIO.Core.Utility.ValueRangeType.StrictlyPositive;
      this.myPathWidth.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myPathWidth.ValueModified += new System.EventHandler(this.onCurveWidthModified);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel1.Controls.Add(this.myIsApertureChk, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.myIsNumericChk, 0, 1);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel2.SetRowSpan(this.tableLayoutPanel1, 2);
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(108, 54);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // myIsApertureChk
      // 
      this.myIsApertureChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myIsApertureChk.AutoSize = true;
      this.myIsApertureChk.BackColor = System.Drawing.Color.Transparent;
      this.myIsApertureChk.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsApertureChk.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myIsApertureChk.ForeColor = System.Drawing.Color.Black;
      this.myIsApertureChk.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsApertureChk.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsApertureChk.IsLocalized = true;
      this.myIsApertureChk.Location = new System.Drawing.Point(3, 3);
      this.myIsApertureChk.LocalizationKey = "";
      this.myIsApertureChk.Name = "myIsApertureChk";
      this.myIsApertureChk.Size = new System.Drawing.Size(102, 21);
      this.myIsApertureChk.TabIndex = 0;
      this.myIsApertureChk.Text = "";
      this.myIsApertureChk.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myIsApertureChk.UseVisualStyleBackColor = false;
      this.myIsApertureChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myIsApertureChk.CheckedChanged += new System.EventHandler(this.onWidthModeChanged);
      // 
      // myIsRelativeChk
      // 
      this.myIsRelativeChk.AutoSize = true;
      this.myIsRelativeChk.BackColor = System.Drawing.Color.Transparent;
      this.myIsRelativeChk.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsRelativeChk.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myIsRelativeChk.ForeColor = System.Drawing.Color.Black;
      this.myIsRelativeChk.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsRelativeChk.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsRelativeChk.IsLocalized = true;
      this.myIsRelativeChk.Location = new System.Drawing.Point(112, 3);
      this.myIsRelativeChk.LocalizationKey = "";
      this.myIsRelativeChk.Name = "myIsRelativeChk";
      this.myIsRelativeChk.Size = new System.Drawing.Size(96, 21);
      this.myIsRelativeChk.TabIndex = 1;
      this.myIsRelativeChk.TabStop = true;
      this.myIsRelativeChk.Text = "Relative";
      this.myIsRelativeChk.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myIsRelativeChk.UseVisualStyleBackColor = false;
      this.myIsRelativeChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myIsRelativeChk.CheckedChanged += new System.EventHandler(this.onInputModeChanged);
      // 
      // myIsNumericChk
      // 
      this.myIsNumericChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myIsNumericChk.AutoSize = true;
      this.myIsNumericChk.BackColor = System.Drawing.Color.Transparent;
      this.myIsNumericChk.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsNumericChk.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myIsNumericChk.ForeColor = System.Drawing.Color.Black;
      this.myIsNumericChk.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsNumericChk.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsNumericChk.IsLocalized = true;
      this.myIsNumericChk.Location = new System.Drawing.Point(3, 30);
      this.myIsNumericChk.LocalizationKey = "";
      this.myIsNumericChk.Name = "myIsNumericChk";
      this.myIsNumericChk.Size = new System.Drawing.Size(102, 21);
      this.myIsNumericChk.TabIndex = 1;
      this.myIsNumericChk.TabStop = true;
      this.myIsNumericChk.Text = "Numeric";
      this.myIsNumericChk.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myIsNumericChk.UseVisualStyleBackColor = false;
      this.myIsNumericChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myIsNumericChk.CheckedChanged += new System.EventHandler(this.onWidthModeChanged);
      // 
      // myIsAbsoluteChk
      // 
      this.myIsAbsoluteChk.AutoSize = true;
      this.myIsAbsoluteChk.BackColor = System.Drawing.Color.Transparent;
      this.myIsAbsoluteChk.Checked = true;
      this.myIsAbsoluteChk.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsAbsoluteChk.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myIsAbsoluteChk.ForeColor = System.Drawing.Color.Black;
      this.myIsAbsoluteChk.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsAbsoluteChk.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsAbsoluteChk.IsLocalized = true;
      this.myIsAbsoluteChk.Location = new System.Drawing.Point(3, 3);
      this.myIsAbsoluteChk.LocalizationKey = "";
      this.myIsAbsoluteChk.Name = "myIsAbsoluteChk";
      this.myIsAbsoluteChk.Size = new System.Drawing.Size(103, 21);
      this.myIsAbsoluteChk.TabIndex = 0;
      this.myIsAbsoluteChk.TabStop = true;
      this.myIsAbsoluteChk.Text = "Absolute";
      this.myIsAbsoluteChk.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myIsAbsoluteChk.UseVisualStyleBackColor = false;
      this.myIsAbsoluteChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myIsAbsoluteChk.CheckedChanged += new System.EventHandler(this.onInputModeChanged);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.AutoSize = true;
      this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.myMainTableLayout.SetColumnSpan(this.flowLayoutPanel1, 4);
      this.flowLayoutPanel1.Controls.Add(this.myIsAbsoluteChk);
      this.flowLayoutPanel1.Controls.Add(this.myIsRelativeChk);
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(120, 129);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(362, 27);
      this.flowLayoutPanel1.TabIndex = 9;
      // 
      // myLayerCombo
      // 
      this.myLayerCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLayerCombo.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myLayerCombo, 4);
      this.myLayerCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myLayerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myLayerCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLayerCombo.ForeColor = System.Drawing.Color.Black;
      this.myLayerCombo.FormattingEnabled = true;
      this.myLayerCombo.Location = new System.Drawing.Point(120, 33);
      this.myLayerCombo.Name = "myLayerCombo";
      this.myLayerCombo.Size = new System.Drawing.Size(362, 24);
      this.myLayerCombo.TabIndex = 3;
      this.myLayerCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myLayerCombo.SelectedIndexChanged += new System.EventHandler(this.onLayerChanged);
      // 
      // myPhaseCombo
      // 
      this.myPhaseCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myPhaseCombo.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myPhaseCombo, 4);
      this.myPhaseCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myPhaseCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myPhaseCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myPhaseCombo.ForeColor = System.Drawing.Color.Black;
      this.myPhaseCombo.FormattingEnabled = true;
      this.myPhaseCombo.Location = new System.Drawing.Point(120, 3);
      this.myPhaseCombo.Name = "myPhaseCombo";
      this.myPhaseCombo.Size = new System.Drawing.Size(362, 24);
      this.myPhaseCombo.TabIndex = 1;
      this.myPhaseCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myPhaseCombo.SelectedIndexChanged += new System.EventHandler(this.onPhaseChanged);
      // 
      // myToolCombo
      // 
      this.myToolCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myToolCombo.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myToolCombo, 4);
      this.myToolCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myToolCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myToolCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myToolCombo.ForeColor = System.Drawing.Color.Black;
      this.myToolCombo.Location = new System.Drawing.Point(120, 63);
      this.myToolCombo.Name = "myToolCombo";
      this.myToolCombo.Size = new System.Drawing.Size(362, 24);
      this.myToolCombo.TabIndex = 5;
      this.myToolCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myToolCombo.SelectedIndexChanged += new System.EventHandler(this.onToolChanged);
      // 
      // myApertureCombo
      // 
      this.myApertureCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myApertureCombo.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myApertureCombo, 4);
      this.myApertureCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myApertureCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myApertureCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myApertureCombo.ForeColor = System.Drawing.Color.Black;
      this.myApertureCombo.Location = new System.Drawing.Point(120, 93);
      this.myApertureCombo.Name = "myApertureCombo";
      this.myApertureCombo.Size = new System.Drawing.Size(362, 24);
      this.myApertureCombo.TabIndex = 7;
      this.myApertureCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myApertureCombo.SelectedIndexChanged += new System.EventHandler(this.onApertureChanged);
      // 
      // myStartX
      // 
      this.myStartX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myStartX.BackColor = System.Drawing.Color.White;
      this.myStartX.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myStartX.ForeColor = System.Drawing.Color.Black;
      this.myStartX.Increment = 0D;
      this.myStartX.Location = new System.Drawing.Point(212, 191);
      this.myStartX.Maximum = 1000000D;
      this.myStartX.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myStartX.Minimum = -1000000D;
      this.myStartX.Name = "myStartX";
      this.myStartX.Size = new System.Drawing.Size(86, 23);
      this.myStartX.TabIndex = 19;
      this.myStartX.Value = 0D;
      this.myStartX.ValueRange = GALDELIO.Core.Utility.ValueRangeType.Free;
      this.myStartX.ValueModified += new System.EventHandler(this.onStartCoordinatesChanged);
      // 
      // myStartY
      // 
      this.myStartY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myStartY.BackColor = System.Drawing.Color.White;
      this.myStartY.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myStartY.ForeColor = System.Drawing.Color.Black;
      this.myStartY.Increment = 0D;
      this.myStartY.Location = new System.Drawing.Point(396, 191);
      this.myStartY.Maximum = 1000000D;
      this.myStartY.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myStartY.Minimum = -1000000D;
      this.myStartY.Name = "myStartY";
      this.myStartY.Size = new System.Drawing.Size(86, 23);
      this.myStartY.TabIndex = 21;
      this.myStartY.Value = 0D;
      this.myStartY.ValueRange = GALDELIO.Core.Utility.ValueRangeType.Free;
      this.myStartY.ValueModified += new System.EventHandler(this.onStartCoordinatesChanged);
      // 
      // myEndX
      // 
      this.myEndX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myEndX.BackColor = System.Drawing.Color.White;
      this.myEndX.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myEndX.ForeColor = System.Drawing.Color.Black;
      this.myEndX.Increment = 0D;
      this.myEndX.Location = new System.Drawing.Point(212, 220);
      this.myEndX.Maximum = 1000000D;
      this.myEndX.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myEndX.Minimum = -1000000D;
      this.myEndX.Name = "myEndX";
      this.myEndX.Size = new System.Drawing.Size(86, 23);
      this.myEndX.TabIndex = 24;
      this.myEndX.Value = 0D;
      this.myEndX.ValueRange = GALDELIO.Core.Utility.ValueRangeType.Free;
      this.myEndX.ValueModified += new System.EventHandler(this.onEndCoordinatesChanged);
      // 
      // myEndY
      // 
      this.myEndY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myEndY.BackColor = System.Drawing.Color.White;
      this.myEndY.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myEndY.ForeColor = System.Drawing.Color.Black;
      this.myEndY.Increment = 0D;
      this.myEndY.Location = new System.Drawing.Point(396, 220);
      this.myEndY.Maximum = 1000000D;
      this.myEndY.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myEndY.Minimum = -1000000D;
      this.myEndY.Name = "myEndY";
      this.myEndY.Size = new System.Drawing.Size(86, 23);
      this.myEndY.TabIndex = 26;
      this.myEndY.Value = 0D;
      this.myEndY.ValueRange = GALDELIO.Core.Utility.ValueRangeType.Free;
      this.myEndY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myEndY.ValueModified += new System.EventHandler(this.onEndCoordinatesChanged);
      // 
      // myCenterX
      // 
      this.myCenterX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myCenterX.BackColor = System.Drawing.Color.White;
      this.myCenterX.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myCenterX.ForeColor = System.Drawing.Color.Black;
      this.myCenterX.Increment = 0D;
      this.myCenterX.Location = new System.Drawing.Point(212, 162);
      this.myCenterX.Maximum = 1000000D;
      this.myCenterX.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myCenterX.Minimum = -1000000D;
      this.myCenterX.Name = "myCenterX";
      this.myCenterX.Size = new System.Drawing.Size(86, 23);
      this.myCenterX.TabIndex = 12;
      this.myCenterX.Value = 0D;
      this.myCenterX.ValueRange = GALDELIO.Core.Utility.ValueRangeType.Free;
      this.myCenterX.ValueModified += new System.EventHandler(this.onCenterCoordinatesChanged);
      // 
      // myCenterY
      // 
      this.myCenterY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myCenterY.BackColor = System.Drawing.Color.White;
      this.myCenterY.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myCenterY.ForeColor = System.Drawing.Color.Black;
      this.myCenterY.Increment = 0D;
      this.myCenterY.Location = new System.Drawing.Point(396, 162);
      this.myCenterY.Maximum = 1000000D;
      this.myCenterY.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myCenterY.Minimum = -1000000D;
      this.myCenterY.Name = "myCenterY";
      this.myCenterY.Size = new System.Drawing.Size(86, 23);
      this.myCenterY.TabIndex = 14;
      this.myCenterY.Value = 0D;
      this.myCenterY.ValueRange = GALDELIO.Core.Utility.ValueRangeType.Free;
      this.myCenterY.ValueModified += new System.EventHandler(this.onCenterCoordinatesChanged);
      // 
      // myArcRadius
      // 
      this.myArcRadius.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myArcRadius.BackColor = System.Drawing.Color.White;
      this.myArcRadius.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myArcRadius.ForeColor = System.Drawing.Color.Black;
      this.myArcRadius.Increment = 0D;
      this.myArcRadius.Location = new System.Drawing.Point(212, 280);
      this.myArcRadius.Maximum = 1000000D;
      this.myArcRadius.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myArcRadius.Minimum = 0D;
      this.myArcRadius.Name = "myArcRadius";
      this.myArcRadius.Size = new System.Drawing.Size(86, 23);
      this.myArcRadius.TabIndex = 30;
      this.myArcRadius.Value = 0D;
      this.myArcRadius.ValueRange = GALDELIO.Core.Utility.ValueRangeType.Positive;
      this.myArcRadius.ValueModified += new System.EventHandler(this.onArcParametersChanged);
      // 
      // myArcAngle
      // 
      this.myArcAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myArcAngle.BackColor = System.Drawing.Color.White;
      this.myArcAngle.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myArcAngle.ForeColor = System.Drawing.Color.Black;
      this.myArcAngle.Increment = 0D;
      this.myArcAngle.Location = new System.Drawing.Point(396, 280);
      this.myArcAngle.Maximum = 3.6D;
      this.myArcAngle.MeasureType = GALDELIO.Core.Utility.MeasureType.Angle;
      this.myArcAngle.Minimum = -3.6D;
      this.myArcAngle.Name = "myArcAngle";
      this.myArcAngle.Size = new System.Drawing.Size(86, 23);
      this.myArcAngle.TabIndex = 32;
      this.myArcAngle.Value = 0D;
      this.myArcAngle.ValueRange = GALDELIO.Core.Utility.ValueRangeType.Angle360;
      this.myArcAngle.ValueModified += new System.EventHandler(this.onArcAngleChanged);
      // 
      // myDiameter
      // 
      this.myDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myDiameter.BackColor = System.Drawing.Color.White;
      this.myDiameter.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myDiameter.ForeColor = System.Drawing.Color.Black;
      this.myDiameter.Increment = 0D;
      this.myDiameter.Location = new System.Drawing.Point(555, 162);
      this.myDiameter.Maximum = 1000000D;
      this.myDiameter.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myDiameter.Minimum = 0D;
      this.myDiameter.Name = "myDiameter";
      this.myDiameter.Size = new System.Drawing.Size(81, 23);
      this.myDiameter.TabIndex = 16;
      this.myDiameter.Value = 0D;
      this.myDiameter.ValueRange = GALDELIO.Core.Utility.ValueRangeType.Positive;
      this.myDiameter.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myDiameter.ValueModified += new System.EventHandler(this.onDiameterModified);
      // 
      // myArcDirection
      // 
      this.myArcDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myArcDirection.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myArcDirection, 4);
      this.myArcDirection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myArcDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myArcDirection.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myArcDirection.ForeColor = System.Drawing.Color.Black;
      this.myArcDirection.FormattingEnabled = true;
      this.myArcDirection.Location = new System.Drawing.Point(120, 249);
      this.myArcDirection.Name = "myArcDirection";
      this.myArcDirection.Size = new System.Drawing.Size(362, 24);
      this.myArcDirection.TabIndex = 28;
      this.myArcDirection.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myArcDirection.SelectedIndexChanged += new System.EventHandler(this.onArcParametersChanged);
      // 
      // myArcChk
      // 
      this.myArcChk.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.myArcChk.AutoSize = true;
      this.myArcChk.BackColor = System.Drawing.Color.Transparent;
      this.myArcChk.BoxBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.myArcChk.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myArcChk.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myArcChk.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myArcChk.ForeColor = System.Drawing.Color.Black;
      this.myArcChk.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myArcChk.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myArcChk.IsLocalized = true;
      this.myArcChk.Location = new System.Drawing.Point(3, 249);
      this.myArcChk.LocalizationKey = "";
      this.myArcChk.Name = "myArcChk";
      this.myArcChk.Size = new System.Drawing.Size(111, 25);
      this.myArcChk.TabIndex = 27;
      this.myArcChk.Text = "";
      this.myArcChk.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myArcChk.UseVisualStyleBackColor = false;
      this.myArcChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      this.myArcChk.CheckedChanged += new System.EventHandler(this.onArcCheckChanged);
      // 
      // myLabelTool
      // 
      this.myLabelTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelTool.AutoSize = true;
      this.myLabelTool.BackColor = System.Drawing.Color.Transparent;
      this.myLabelTool.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelTool.ForeColor = System.Drawing.Color.Black;
      this.myLabelTool.IsLocalized = true;
      this.myLabelTool.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelTool.Location = new System.Drawing.Point(3, 67);
      this.myLabelTool.LocalizationKey = "";
      this.myLabelTool.Name = "myLabelTool";
      this.myLabelTool.Size = new System.Drawing.Size(111, 15);
      this.myLabelTool.TabIndex = 4;
      this.myLabelTool.Text = "myLabelTool";
      this.myLabelTool.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelTool.UseMnemonic = false;
      this.myLabelTool.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelAperture
      // 
      this.myLabelAperture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelAperture.AutoSize = true;
      this.myLabelAperture.BackColor = System.Drawing.Color.Transparent;
      this.myLabelAperture.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelAperture.ForeColor = System.Drawing.Color.Black;
      this.myLabelAperture.IsLocalized = true;
      this.myLabelAperture.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelAperture.Location = new System.Drawing.Point(3, 97);
      this.myLabelAperture.LocalizationKey = "";
      this.myLabelAperture.Name = "myLabelAperture";
      this.myLabelAperture.Size = new System.Drawing.Size(111, 15);
      this.myLabelAperture.TabIndex = 6;
      this.myLabelAperture.Text = "myLabelAperture";
      this.myLabelAperture.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelAperture.UseMnemonic = false;
      this.myLabelAperture.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myUserPanel
      // 
      this.myUserPanel.AutoSize = true;
      this.myMainTableLayout.SetColumnSpan(this.myUserPanel, 5);
      this.myUserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myUserPanel.Location = new System.Drawing.Point(3, 123);
      this.myUserPanel.Name = "myUserPanel";
      this.myUserPanel.Size = new System.Drawing.Size(479, 1);
      this.myUserPanel.TabIndex = 8;
      // 
      // myLabelStart
      // 
      this.myLabelStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelStart.AutoSize = true;
      this.myLabelStart.BackColor = System.Drawing.Color.Transparent;
      this.myLabelStart.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelStart.ForeColor = System.Drawing.Color.Black;
      this.myLabelStart.IsLocalized = true;
      this.myLabelStart.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelStart.Location = new System.Drawing.Point(3, 195);
      this.myLabelStart.LocalizationKey = "";
      this.myLabelStart.Name = "myLabelStart";
      this.myLabelStart.Size = new System.Drawing.Size(111, 15);
      this.myLabelStart.TabIndex = 17;
      this.myLabelStart.Text = "myLabelStart";
      this.myLabelStart.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelStart.UseMnemonic = false;
      this.myLabelStart.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelEnd
      // 
      this.myLabelEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelEnd.AutoSize = true;
      this.myLabelEnd.BackColor = System.Drawing.Color.Transparent;
      this.myLabelEnd.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelEnd.ForeColor = System.Drawing.Color.Black;
      this.myLabelEnd.IsLocalized = true;
      this.myLabelEnd.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelEnd.Location = new System.Drawing.Point(3, 224);
      this.myLabelEnd.LocalizationKey = "";
      this.myLabelEnd.Name = "myLabelEnd";
      this.myLabelEnd.Size = new System.Drawing.Size(111, 15);
      this.myLabelEnd.TabIndex = 22;
      this.myLabelEnd.Text = "myLabelEnd";
      this.myLabelEnd.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelEnd.UseMnemonic = false;
      this.myLabelEnd.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelPhase
      // 
      this.myLabelPhase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelPhase.AutoSize = true;
      this.myLabelPhase.BackColor = System.Drawing.Color.Transparent;
      this.myLabelPhase.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelPhase.ForeColor = System.Drawing.Color.Black;
      this.myLabelPhase.IsLocalized = true;
      this.myLabelPhase.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelPhase.Location = new System.Drawing.Point(3, 7);
      this.myLabelPhase.LocalizationKey = "";
      this.myLabelPhase.Name = "myLabelPhase";
      this.myLabelPhase.Size = new System.Drawing.Size(111, 15);
      this.myLabelPhase.TabIndex = 0;
      this.myLabelPhase.Text = "myLabelPhase";
      this.myLabelPhase.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelPhase.UseMnemonic = false;
      this.myLabelPhase.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelCenter
      // 
      this.myLabelCenter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelCenter.AutoSize = true;
      this.myLabelCenter.BackColor = System.Drawing.Color.Transparent;
      this.myLabelCenter.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelCenter.ForeColor = System.Drawing.Color.Black;
      this.myLabelCenter.IsLocalized = true;
      this.myLabelCenter.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelCenter.Location = new System.Drawing.Point(3, 166);
      this.myLabelCenter.LocalizationKey = "";
      this.myLabelCenter.Name = "myLabelCenter";
      this.myLabelCenter.Size = new System.Drawing.Size(111, 15);
      this.myLabelCenter.TabIndex = 10;
      this.myLabelCenter.Text = "myLabelCenter";
      this.myLabelCenter.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelCenter.UseMnemonic = false;
      this.myLabelCenter.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelDiam
      // 
      this.myLabelDiam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelDiam.AutoSize = true;
      this.myLabelDiam.BackColor = System.Drawing.Color.Transparent;
      this.myLabelDiam.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelDiam.ForeColor = System.Drawing.Color.Black;
      this.myLabelDiam.IsLocalized = true;
      this.myLabelDiam.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelDiam.Location = new System.Drawing.Point(488, 166);
      this.myLabelDiam.LocalizationKey = "";
      this.myLabelDiam.Name = "myLabelDiam";
      this.myLabelDiam.Size = new System.Drawing.Size(61, 15);
      this.myLabelDiam.TabIndex = 15;
      this.myLabelDiam.Text = "myLabelDiam";
      this.myLabelDiam.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelDiam.UseMnemonic = false;
      this.myLabelDiam.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelRadius
      // 
      this.myLabelRadius.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelRadius.AutoSize = true;
      this.myLabelRadius.BackColor = System.Drawing.Color.Transparent;
      this.myLabelRadius.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelRadius.ForeColor = System.Drawing.Color.Black;
      this.myLabelRadius.IsLocalized = true;
      this.myLabelRadius.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelRadius.Location = new System.Drawing.Point(120, 284);
      this.myLabelRadius.LocalizationKey = "";
      this.myLabelRadius.Name = "myLabelRadius";
      this.myLabelRadius.Size = new System.Drawing.Size(86, 15);
      this.myLabelRadius.TabIndex = 29;
      this.myLabelRadius.Text = "myLabelRadius";
      this.myLabelRadius.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelRadius.UseMnemonic = false;
      this.myLabelRadius.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelAngle
      // 
      this.myLabelAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelAngle.AutoSize = true;
      this.myLabelAngle.BackColor = System.Drawing.Color.Transparent;
      this.myLabelAngle.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelAngle.ForeColor = System.Drawing.Color.Black;
      this.myLabelAngle.IsLocalized = true;
      this.myLabelAngle.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelAngle.Location = new System.Drawing.Point(304, 284);
      this.myLabelAngle.LocalizationKey = "";
      this.myLabelAngle.Name = "myLabelAngle";
      this.myLabelAngle.Size = new System.Drawing.Size(86, 15);
      this.myLabelAngle.TabIndex = 31;
      this.myLabelAngle.Text = "myLabelAngle";
      this.myLabelAngle.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelAngle.UseMnemonic = false;
      this.myLabelAngle.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelStartX
      // 
      this.myLabelStartX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelStartX.AutoSize = true;
      this.myLabelStartX.BackColor = System.Drawing.Color.Transparent;
      this.myLabelStartX.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelStartX.ForeColor = System.Drawing.Color.Black;
      this.myLabelStartX.IsLocalized = true;
      this.myLabelStartX.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelStartX.Location = new System.Drawing.Point(120, 195);
      this.myLabelStartX.LocalizationKey = "";
      this.myLabelStartX.Name = "myLabelStartX";
      this.myLabelStartX.Size = new System.Drawing.Size(86, 15);
      this.myLabelStartX.TabIndex = 18;
      this.myLabelStartX.Text = "myLabelStartX";
      this.myLabelStartX.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelStartX.UseMnemonic = false;
      this.myLabelStartX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelEndX
      // 
      this.myLabelEndX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelEndX.AutoSize = true;
      this.myLabelEndX.BackColor = System.Drawing.Color.Transparent;
      this.myLabelEndX.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelEndX.ForeColor = System.Drawing.Color.Black;
      this.myLabelEndX.IsLocalized = true;
      this.myLabelEndX.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelEndX.Location = new System.Drawing.Point(120, 224);
      this.myLabelEndX.LocalizationKey = "";
      this.myLabelEndX.Name = "myLabelEndX";
      this.myLabelEndX.Size = new System.Drawing.Size(86, 15);
      this.myLabelEndX.TabIndex = 23;
      this.myLabelEndX.Text = "myLabelEndX";
      this.myLabelEndX.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelEndX.UseMnemonic = false;
      this.myLabelEndX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelCenterX
      // 
      this.myLabelCenterX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelCenterX.AutoSize = true;
      this.myLabelCenterX.BackColor = System.Drawing.Color.Transparent;
      this.myLabelCenterX.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelCenterX.ForeColor = System.Drawing.Color.Black;
      this.myLabelCenterX.IsLocalized = true;
      this.myLabelCenterX.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelCenterX.Location = new System.Drawing.Point(120, 166);
      this.myLabelCenterX.LocalizationKey = "";
      this.myLabelCenterX.Name = "myLabelCenterX";
      this.myLabelCenterX.Size = new System.Drawing.Size(86, 15);
      this.myLabelCenterX.TabIndex = 11;
      this.myLabelCenterX.Text = "myLabelCenterX";
      this.myLabelCenterX.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelCenterX.UseMnemonic = false;
      this.myLabelCenterX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelLayer
      // 
      this.myLabelLayer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelLayer.AutoSize = true;
      this.myLabelLayer.BackColor = System.Drawing.Color.Transparent;
      this.myLabelLayer.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelLayer.ForeColor = System.Drawing.Color.Black;
      this.myLabelLayer.IsLocalized = true;
      this.myLabelLayer.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelLayer.Location = new System.Drawing.Point(3, 37);
      this.myLabelLayer.LocalizationKey = "";
      this.myLabelLayer.Name = "myLabelLayer";
      this.myLabelLayer.Size = new System.Drawing.Size(111, 15);
      this.myLabelLayer.TabIndex = 2;
      this.myLabelLayer.Text = "myLabelLayer";
      this.myLabelLayer.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelLayer.UseMnemonic = false;
      this.myLabelLayer.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelStartY
      // 
      this.myLabelStartY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelStartY.AutoSize = true;
      this.myLabelStartY.BackColor = System.Drawing.Color.Transparent;
      this.myLabelStartY.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelStartY.ForeColor = System.Drawing.Color.Black;
      this.myLabelStartY.IsLocalized = true;
      this.myLabelStartY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelStartY.Location = new System.Drawing.Point(304, 195);
      this.myLabelStartY.LocalizationKey = "";
      this.myLabelStartY.Name = "myLabelStartY";
      this.myLabelStartY.Size = new System.Drawing.Size(86, 15);
      this.myLabelStartY.TabIndex = 20;
      this.myLabelStartY.Text = "myLabelStartY";
      this.myLabelStartY.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelStartY.UseMnemonic = false;
      this.myLabelStartY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelEndY
      // 
      this.myLabelEndY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelEndY.AutoSize = true;
      this.myLabelEndY.BackColor = System.Drawing.Color.Transparent;
      this.myLabelEndY.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelEndY.ForeColor = System.Drawing.Color.Black;
      this.myLabelEndY.IsLocalized = true;
      this.myLabelEndY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelEndY.Location = new System.Drawing.Point(304, 224);
      this.myLabelEndY.LocalizationKey = "";
      this.myLabelEndY.Name = "myLabelEndY";
      this.myLabelEndY.Size = new System.Drawing.Size(86, 15);
      this.myLabelEndY.TabIndex = 25;
      this.myLabelEndY.Text = "myLabelEndY";
      this.myLabelEndY.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelEndY.UseMnemonic = false;
      this.myLabelEndY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // myLabelCenterY
      // 
      this.myLabelCenterY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelCenterY.AutoSize = true;
      this.myLabelCenterY.BackColor = System.Drawing.Color.Transparent;
      this.myLabelCenterY.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myLabelCenterY.ForeColor = System.Drawing.Color.Black;
      this.myLabelCenterY.IsLocalized = true;
      this.myLabelCenterY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
      this.myLabelCenterY.Location = new System.Drawing.Point(304, 166);
      this.myLabelCenterY.LocalizationKey = "";
      this.myLabelCenterY.Name = "myLabelCenterY";
      this.myLabelCenterY.Size = new System.Drawing.Size(86, 15);
      this.myLabelCenterY.TabIndex = 13;
      this.myLabelCenterY.Text = "myLabelCenterY";
      this.myLabelCenterY.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelCenterY.UseMnemonic = false;
      this.myLabelCenterY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
      // 
      // ControlCreateGeom
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.myMainTableLayout);
      this.Name = "ControlCreateGeom";
      this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.Size = new System.Drawing.Size(639, 403);
      this.myMainTableLayout.ResumeLayout(false);
      this.myMainTableLayout.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myStartX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myStartY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCenterX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCenterY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myDiameter)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myEndX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myEndY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myArcRadius)).EndInit();
      this.myCurveWidthGroupBox.ResumeLayout(false);
      this.myCurveWidthGroupBox.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myPathWidth)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myArcAngle)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

  }
}
