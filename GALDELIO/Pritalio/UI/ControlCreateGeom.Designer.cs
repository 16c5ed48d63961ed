namespace GALDELIO.Pritalio.UI
{
  partial class ControlCreateGeom
  {
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Alle verwendeten Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.myMainTableLayout = new System.Windows.Forms.TableLayoutPanel();
      this.myLabelLayer = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelTool = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelPhase = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelStart = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myStartX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myLabelStartY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myStartY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myLabelCenter = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelStartX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelCenterX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelCenterY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myCenterX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myCenterY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myLabelDiam = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myCircleDiam = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myLabelEnd = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelEndX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelEndY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myEndX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myEndY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myLabelSegmentX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myLabelSegmentY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myNextX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myNextY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myArcDirection = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myTools = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myPhases = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myLayers = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myLabelRadius = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myArcRadius = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myLabelAngle = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myArcAngle = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myCurveWidthGroupBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.myIsApertureWidth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myCurveApertures = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myIsNumericWidth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myNumericCurveWidth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.myIsAbsoluteCoord = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myIsRelativeCoord = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
      this.myIsSegment = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myIsArc = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myLabelAperture = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myApertureSelector = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myMainTableLayout.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myStartX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myStartY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCenterX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCenterY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCircleDiam)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myEndX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myEndY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myNextX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myNextY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myArcRadius)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myArcAngle)).BeginInit();
      this.myCurveWidthGroupBox.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myNumericCurveWidth)).BeginInit();
      this.flowLayoutPanel1.SuspendLayout();
      this.flowLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // myMainTableLayout
      // 
      this.myMainTableLayout.AutoSize = true;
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
      this.myMainTableLayout.Controls.Add(this.myLabelStart, 0, 6);
      this.myMainTableLayout.Controls.Add(this.myStartX, 2, 6);
      this.myMainTableLayout.Controls.Add(this.myLabelStartY, 3, 6);
      this.myMainTableLayout.Controls.Add(this.myStartY, 4, 6);
      this.myMainTableLayout.Controls.Add(this.myLabelCenter, 0, 5);
      this.myMainTableLayout.Controls.Add(this.myLabelStartX, 1, 6);
      this.myMainTableLayout.Controls.Add(this.myLabelCenterX, 1, 5);
      this.myMainTableLayout.Controls.Add(this.myLabelCenterY, 3, 5);
      this.myMainTableLayout.Controls.Add(this.myCenterX, 2, 5);
      this.myMainTableLayout.Controls.Add(this.myCenterY, 4, 5);
      this.myMainTableLayout.Controls.Add(this.myLabelDiam, 5, 5);
      this.myMainTableLayout.Controls.Add(this.myCircleDiam, 6, 5);
      this.myMainTableLayout.Controls.Add(this.myLabelEnd, 0, 7);
      this.myMainTableLayout.Controls.Add(this.myLabelEndX, 1, 7);
      this.myMainTableLayout.Controls.Add(this.myLabelEndY, 3, 7);
      this.myMainTableLayout.Controls.Add(this.myEndX, 2, 7);
      this.myMainTableLayout.Controls.Add(this.myEndY, 4, 7);
      this.myMainTableLayout.Controls.Add(this.myLabelSegmentX, 1, 8);
      this.myMainTableLayout.Controls.Add(this.myLabelSegmentY, 3, 8);
      this.myMainTableLayout.Controls.Add(this.myNextX, 2, 8);
      this.myMainTableLayout.Controls.Add(this.myNextY, 4, 8);
      this.myMainTableLayout.Controls.Add(this.myArcDirection, 1, 9);
      this.myMainTableLayout.Controls.Add(this.myTools, 1, 2);
      this.myMainTableLayout.Controls.Add(this.myPhases, 1, 0);
      this.myMainTableLayout.Controls.Add(this.myLayers, 1, 1);
      this.myMainTableLayout.Controls.Add(this.myLabelRadius, 1, 10);
      this.myMainTableLayout.Controls.Add(this.myArcRadius, 2, 10);
      this.myMainTableLayout.Controls.Add(this.myLabelAngle, 3, 10);
      this.myMainTableLayout.Controls.Add(this.myArcAngle, 4, 10);
      this.myMainTableLayout.Controls.Add(this.myCurveWidthGroupBox, 0, 11);
      this.myMainTableLayout.Controls.Add(this.flowLayoutPanel1, 1, 4);
      this.myMainTableLayout.Controls.Add(this.flowLayoutPanel2, 0, 8);
      this.myMainTableLayout.Controls.Add(this.myLabelAperture, 0, 3);
      this.myMainTableLayout.Controls.Add(this.myApertureSelector, 1, 3);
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
      this.myMainTableLayout.Size = new System.Drawing.Size(804, 418);
      this.myMainTableLayout.TabIndex = 1;
      // 
      // myLabelLayer
      // 
      this.myLabelLayer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelLayer.AutoSize = true;
      this.myLabelLayer.BackColor = System.Drawing.Color.Transparent;
      this.myLabelLayer.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelLayer.ForeColor = System.Drawing.Color.Black;
      this.myLabelLayer.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelLayer.Location = new System.Drawing.Point(3, 6);
      this.myLabelLayer.Name = "myLabelLayer";
      this.myLabelLayer.Size = new System.Drawing.Size(126, 17);
      this.myLabelLayer.TabIndex = 0;
      this.myLabelLayer.Text = "LBL_LAYER";
      this.myLabelLayer.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelLayer.UseScrollBar = false;
      this.myLabelLayer.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelTool
      // 
      this.myLabelTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelTool.AutoSize = true;
      this.myLabelTool.BackColor = System.Drawing.Color.Transparent;
      this.myLabelTool.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelTool.ForeColor = System.Drawing.Color.Black;
      this.myLabelTool.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelTool.Location = new System.Drawing.Point(3, 64);
      this.myLabelTool.Name = "myLabelTool";
      this.myLabelTool.Size = new System.Drawing.Size(126, 17);
      this.myLabelTool.TabIndex = 1;
      this.myLabelTool.Text = "LBL_TOOL";
      this.myLabelTool.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelTool.UseScrollBar = false;
      this.myLabelTool.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelPhase
      // 
      this.myLabelPhase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelPhase.AutoSize = true;
      this.myLabelPhase.BackColor = System.Drawing.Color.Transparent;
      this.myLabelPhase.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelPhase.ForeColor = System.Drawing.Color.Black;
      this.myLabelPhase.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelPhase.Location = new System.Drawing.Point(3, 35);
      this.myLabelPhase.Name = "myLabelPhase";
      this.myLabelPhase.Size = new System.Drawing.Size(126, 17);
      this.myLabelPhase.TabIndex = 2;
      this.myLabelPhase.Text = "LBL_PHASE";
      this.myLabelPhase.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelPhase.UseScrollBar = false;
      this.myLabelPhase.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelStart
      // 
      this.myLabelStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelStart.AutoSize = true;
      this.myLabelStart.BackColor = System.Drawing.Color.Transparent;
      this.myLabelStart.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelStart.ForeColor = System.Drawing.Color.Black;
      this.myLabelStart.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelStart.Location = new System.Drawing.Point(3, 182);
      this.myLabelStart.Name = "myLabelStart";
      this.myLabelStart.Size = new System.Drawing.Size(126, 17);
      this.myLabelStart.TabIndex = 0;
      this.myLabelStart.Text = "LBL_START_POINT";
      this.myLabelStart.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelStart.UseScrollBar = false;
      this.myLabelStart.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myStartX
      // 
      this.myStartX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myStartX.BackColor = System.Drawing.Color.White;
      this.myStartX.DecimalPlaces = 4;
      this.myStartX.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myStartX.ForeColor = System.Drawing.Color.Black;
      this.myStartX.Increment = 1D;
      this.myStartX.Location = new System.Drawing.Point(255, 179);
      this.myStartX.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myStartX.Name = "myStartX";
      this.myStartX.Size = new System.Drawing.Size(134, 24);
      this.myStartX.TabIndex = 0;
      this.myStartX.UserUnit = null;
      this.myStartX.UserValue = 0;
      // 
      // myLabelStartY
      // 
      this.myLabelStartY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelStartY.AutoSize = true;
      this.myLabelStartY.BackColor = System.Drawing.Color.Transparent;
      this.myLabelStartY.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelStartY.ForeColor = System.Drawing.Color.Black;
      this.myLabelStartY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelStartY.Location = new System.Drawing.Point(395, 182);
      this.myLabelStartY.Name = "myLabelStartY";
      this.myLabelStartY.Size = new System.Drawing.Size(114, 17);
      this.myLabelStartY.TabIndex = 0;
      this.myLabelStartY.Text = "LBL_START_Y";
      this.myLabelStartY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelStartY.UseScrollBar = false;
      this.myLabelStartY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myStartY
      // 
      this.myStartY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myStartY.BackColor = System.Drawing.Color.White;
      this.myStartY.DecimalPlaces = 4;
      this.myStartY.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myStartY.ForeColor = System.Drawing.Color.Black;
      this.myStartY.Increment = 1D;
      this.myStartY.Location = new System.Drawing.Point(515, 179);
      this.myStartY.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myStartY.Name = "myStartY";
      this.myStartY.Size = new System.Drawing.Size(134, 24);
      this.myStartY.TabIndex = 0;
      this.myStartY.UserUnit = null;
      this.myStartY.UserValue = 0;
      // 
      // myLabelCenter
      // 
      this.myLabelCenter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelCenter.AutoSize = true;
      this.myLabelCenter.BackColor = System.Drawing.Color.Transparent;
      this.myLabelCenter.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelCenter.ForeColor = System.Drawing.Color.Black;
      this.myLabelCenter.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelCenter.Location = new System.Drawing.Point(3, 152);
      this.myLabelCenter.Name = "myLabelCenter";
      this.myLabelCenter.Size = new System.Drawing.Size(126, 17);
      this.myLabelCenter.TabIndex = 3;
      this.myLabelCenter.Text = "LBL_CENTER";
      this.myLabelCenter.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelCenter.UseScrollBar = false;
      this.myLabelCenter.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelStartX
      // 
      this.myLabelStartX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelStartX.AutoSize = true;
      this.myLabelStartX.BackColor = System.Drawing.Color.Transparent;
      this.myLabelStartX.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelStartX.ForeColor = System.Drawing.Color.Black;
      this.myLabelStartX.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelStartX.Location = new System.Drawing.Point(135, 182);
      this.myLabelStartX.Name = "myLabelStartX";
      this.myLabelStartX.Size = new System.Drawing.Size(114, 17);
      this.myLabelStartX.TabIndex = 0;
      this.myLabelStartX.Text = "LBL_START_X";
      this.myLabelStartX.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelStartX.UseScrollBar = false;
      this.myLabelStartX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelCenterX
      // 
      this.myLabelCenterX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelCenterX.AutoSize = true;
      this.myLabelCenterX.BackColor = System.Drawing.Color.Transparent;
      this.myLabelCenterX.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelCenterX.ForeColor = System.Drawing.Color.Black;
      this.myLabelCenterX.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelCenterX.Location = new System.Drawing.Point(135, 152);
      this.myLabelCenterX.Name = "myLabelCenterX";
      this.myLabelCenterX.Size = new System.Drawing.Size(114, 17);
      this.myLabelCenterX.TabIndex = 4;
      this.myLabelCenterX.Text = "LBL_CENTER_X";
      this.myLabelCenterX.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelCenterX.UseScrollBar = false;
      this.myLabelCenterX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelCenterY
      // 
      this.myLabelCenterY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelCenterY.AutoSize = true;
      this.myLabelCenterY.BackColor = System.Drawing.Color.Transparent;
      this.myLabelCenterY.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelCenterY.ForeColor = System.Drawing.Color.Black;
      this.myLabelCenterY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelCenterY.Location = new System.Drawing.Point(395, 152);
      this.myLabelCenterY.Name = "myLabelCenterY";
      this.myLabelCenterY.Size = new System.Drawing.Size(114, 17);
      this.myLabelCenterY.TabIndex = 5;
      this.myLabelCenterY.Text = "LBL_CENTER_Y";
      this.myLabelCenterY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelCenterY.UseScrollBar = false;
      this.myLabelCenterY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myCenterX
      // 
      this.myCenterX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myCenterX.BackColor = System.Drawing.Color.White;
      this.myCenterX.DecimalPlaces = 4;
      this.myCenterX.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myCenterX.ForeColor = System.Drawing.Color.Black;
      this.myCenterX.Increment = 1D;
      this.myCenterX.Location = new System.Drawing.Point(255, 149);
      this.myCenterX.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myCenterX.Name = "myCenterX";
      this.myCenterX.Size = new System.Drawing.Size(134, 24);
      this.myCenterX.TabIndex = 6;
      this.myCenterX.UserUnit = null;
      this.myCenterX.UserValue = 0;
      // 
      // myCenterY
      // 
      this.myCenterY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myCenterY.BackColor = System.Drawing.Color.White;
      this.myCenterY.DecimalPlaces = 4;
      this.myCenterY.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myCenterY.ForeColor = System.Drawing.Color.Black;
      this.myCenterY.Increment = 1D;
      this.myCenterY.Location = new System.Drawing.Point(515, 149);
      this.myCenterY.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myCenterY.Name = "myCenterY";
      this.myCenterY.Size = new System.Drawing.Size(134, 24);
      this.myCenterY.TabIndex = 7;
      this.myCenterY.UserUnit = null;
      this.myCenterY.UserValue = 0;
      // 
      // myLabelDiam
      // 
      this.myLabelDiam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelDiam.AutoSize = true;
      this.myLabelDiam.BackColor = System.Drawing.Color.Transparent;
      this.myLabelDiam.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelDiam.ForeColor = System.Drawing.Color.Black;
      this.myLabelDiam.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelDiam.Location = new System.Drawing.Point(655, 152);
      this.myLabelDiam.Name = "myLabelDiam";
      this.myLabelDiam.Size = new System.Drawing.Size(70, 17);
      this.myLabelDiam.TabIndex = 8;
      this.myLabelDiam.Text = "LBL_DIAM";
      this.myLabelDiam.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelDiam.UseScrollBar = false;
      this.myLabelDiam.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myCircleDiam
      // 
      this.myCircleDiam.BackColor = System.Drawing.Color.White;
      this.myCircleDiam.DecimalPlaces = 4;
      this.myCircleDiam.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myCircleDiam.ForeColor = System.Drawing.Color.Black;
      this.myCircleDiam.Increment = 1D;
      this.myCircleDiam.Location = new System.Drawing.Point(731, 149);
      this.myCircleDiam.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myCircleDiam.Minimum = 0;
      this.myCircleDiam.Name = "myCircleDiam";
      this.myCircleDiam.Size = new System.Drawing.Size(70, 24);
      this.myCircleDiam.TabIndex = 9;
      this.myCircleDiam.UserUnit = null;
      this.myCircleDiam.UserValue = 0;
      // 
      // myLabelEnd
      // 
      this.myLabelEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelEnd.AutoSize = true;
      this.myLabelEnd.BackColor = System.Drawing.Color.Transparent;
      this.myLabelEnd.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelEnd.ForeColor = System.Drawing.Color.Black;
      this.myLabelEnd.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelEnd.Location = new System.Drawing.Point(3, 212);
      this.myLabelEnd.Name = "myLabelEnd";
      this.myLabelEnd.Size = new System.Drawing.Size(126, 17);
      this.myLabelEnd.TabIndex = 10;
      this.myLabelEnd.Text = "LBL_END_POINT";
      this.myLabelEnd.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelEnd.UseScrollBar = false;
      this.myLabelEnd.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelEndX
      // 
      this.myLabelEndX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelEndX.AutoSize = true;
      this.myLabelEndX.BackColor = System.Drawing.Color.Transparent;
      this.myLabelEndX.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelEndX.ForeColor = System.Drawing.Color.Black;
      this.myLabelEndX.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelEndX.Location = new System.Drawing.Point(135, 212);
      this.myLabelEndX.Name = "myLabelEndX";
      this.myLabelEndX.Size = new System.Drawing.Size(114, 17);
      this.myLabelEndX.TabIndex = 11;
      this.myLabelEndX.Text = "LBL_END_X";
      this.myLabelEndX.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelEndX.UseScrollBar = false;
      this.myLabelEndX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelEndY
      // 
      this.myLabelEndY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelEndY.AutoSize = true;
      this.myLabelEndY.BackColor = System.Drawing.Color.Transparent;
      this.myLabelEndY.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelEndY.ForeColor = System.Drawing.Color.Black;
      this.myLabelEndY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelEndY.Location = new System.Drawing.Point(395, 212);
      this.myLabelEndY.Name = "myLabelEndY";
      this.myLabelEndY.Size = new System.Drawing.Size(114, 17);
      this.myLabelEndY.TabIndex = 12;
      this.myLabelEndY.Text = "LBL_END_Y";
      this.myLabelEndY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelEndY.UseScrollBar = false;
      this.myLabelEndY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myEndX
      // 
      this.myEndX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myEndX.BackColor = System.Drawing.Color.White;
      this.myEndX.DecimalPlaces = 4;
      this.myEndX.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myEndX.ForeColor = System.Drawing.Color.Black;
      this.myEndX.Increment = 1D;
      this.myEndX.Location = new System.Drawing.Point(255, 209);
      this.myEndX.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myEndX.Name = "myEndX";
      this.myEndX.Size = new System.Drawing.Size(134, 24);
      this.myEndX.TabIndex = 13;
      this.myEndX.UserUnit = null;
      this.myEndX.UserValue = 0;
      // 
      // myEndY
      // 
      this.myEndY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myEndY.BackColor = System.Drawing.Color.White;
      this.myEndY.DecimalPlaces = 4;
      this.myEndY.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myEndY.ForeColor = System.Drawing.Color.Black;
      this.myEndY.Increment = 1D;
      this.myEndY.Location = new System.Drawing.Point(515, 209);
      this.myEndY.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myEndY.Name = "myEndY";
      this.myEndY.Size = new System.Drawing.Size(134, 24);
      this.myEndY.TabIndex = 14;
      this.myEndY.UserUnit = null;
      this.myEndY.UserValue = 0;
      // 
      // myLabelSegmentX
      // 
      this.myLabelSegmentX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelSegmentX.AutoSize = true;
      this.myLabelSegmentX.BackColor = System.Drawing.Color.Transparent;
      this.myLabelSegmentX.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelSegmentX.ForeColor = System.Drawing.Color.Black;
      this.myLabelSegmentX.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelSegmentX.Location = new System.Drawing.Point(135, 242);
      this.myLabelSegmentX.Name = "myLabelSegmentX";
      this.myLabelSegmentX.Size = new System.Drawing.Size(114, 17);
      this.myLabelSegmentX.TabIndex = 16;
      this.myLabelSegmentX.Text = "LBL_SEGMENT_X";
      this.myLabelSegmentX.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelSegmentX.UseScrollBar = false;
      this.myLabelSegmentX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelSegmentY
      // 
      this.myLabelSegmentY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelSegmentY.AutoSize = true;
      this.myLabelSegmentY.BackColor = System.Drawing.Color.Transparent;
      this.myLabelSegmentY.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelSegmentY.ForeColor = System.Drawing.Color.Black;
      this.myLabelSegmentY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelSegmentY.Location = new System.Drawing.Point(395, 242);
      this.myLabelSegmentY.Name = "myLabelSegmentY";
      this.myLabelSegmentY.Size = new System.Drawing.Size(114, 17);
      this.myLabelSegmentY.TabIndex = 17;
      this.myLabelSegmentY.Text = "LBL_SEGMENT_Y";
      this.myLabelSegmentY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelSegmentY.UseScrollBar = false;
      this.myLabelSegmentY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myNextX
      // 
      this.myNextX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myNextX.BackColor = System.Drawing.Color.White;
      this.myNextX.DecimalPlaces = 4;
      this.myNextX.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myNextX.ForeColor = System.Drawing.Color.Black;
      this.myNextX.Increment = 1D;
      this.myNextX.Location = new System.Drawing.Point(255, 239);
      this.myNextX.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myNextX.Name = "myNextX";
      this.myNextX.Size = new System.Drawing.Size(134, 24);
      this.myNextX.TabIndex = 18;
      this.myNextX.UserUnit = null;
      this.myNextX.UserValue = 0;
      // 
      // myNextY
      // 
      this.myNextY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myNextY.BackColor = System.Drawing.Color.White;
      this.myNextY.DecimalPlaces = 4;
      this.myNextY.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myNextY.ForeColor = System.Drawing.Color.Black;
      this.myNextY.Increment = 1D;
      this.myNextY.Location = new System.Drawing.Point(515, 239);
      this.myNextY.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myNextY.Name = "myNextY";
      this.myNextY.Size = new System.Drawing.Size(134, 24);
      this.myNextY.TabIndex = 19;
      this.myNextY.UserUnit = null;
      this.myNextY.UserValue = 0;
      // 
      // myArcDirection
      // 
      this.myArcDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myArcDirection.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myArcDirection, 4);
      this.myArcDirection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myArcDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myArcDirection.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myArcDirection.ForeColor = System.Drawing.Color.Black;
      this.myArcDirection.FormattingEnabled = true;
      this.myArcDirection.Location = new System.Drawing.Point(135, 269);
      this.myArcDirection.Name = "myArcDirection";
      this.myArcDirection.Size = new System.Drawing.Size(514, 23);
      this.myArcDirection.TabIndex = 21;
      this.myArcDirection.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myTools
      // 
      this.myTools.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myTools, 4);
      this.myTools.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myTools.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myTools.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myTools.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myTools.ForeColor = System.Drawing.Color.Black;
      this.myTools.Location = new System.Drawing.Point(135, 61);
      this.myTools.Name = "myTools";
      this.myTools.Size = new System.Drawing.Size(514, 23);
      this.myTools.TabIndex = 0;
      this.myTools.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myPhases
      // 
      this.myPhases.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myPhases, 4);
      this.myPhases.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myPhases.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myPhases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myPhases.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myPhases.ForeColor = System.Drawing.Color.Black;
      this.myPhases.FormattingEnabled = true;
      this.myPhases.Location = new System.Drawing.Point(135, 32);
      this.myPhases.Name = "myPhases";
      this.myPhases.Size = new System.Drawing.Size(514, 23);
      this.myPhases.TabIndex = 0;
      this.myPhases.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLayers
      // 
      this.myLayers.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myLayers, 4);
      this.myLayers.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myLayers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myLayers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myLayers.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myLayers.ForeColor = System.Drawing.Color.Black;
      this.myLayers.FormattingEnabled = true;
      this.myLayers.Location = new System.Drawing.Point(135, 3);
      this.myLayers.Name = "myLayers";
      this.myLayers.Size = new System.Drawing.Size(514, 23);
      this.myLayers.TabIndex = 0;
      this.myLayers.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelRadius
      // 
      this.myLabelRadius.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelRadius.AutoSize = true;
      this.myLabelRadius.BackColor = System.Drawing.Color.Transparent;
      this.myLabelRadius.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelRadius.ForeColor = System.Drawing.Color.Black;
      this.myLabelRadius.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelRadius.Location = new System.Drawing.Point(135, 301);
      this.myLabelRadius.Name = "myLabelRadius";
      this.myLabelRadius.Size = new System.Drawing.Size(114, 17);
      this.myLabelRadius.TabIndex = 22;
      this.myLabelRadius.Text = "LBL_RADIUS";
      this.myLabelRadius.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelRadius.UseScrollBar = false;
      this.myLabelRadius.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myArcRadius
      // 
      this.myArcRadius.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myArcRadius.BackColor = System.Drawing.Color.White;
      this.myArcRadius.DecimalPlaces = 4;
      this.myArcRadius.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myArcRadius.ForeColor = System.Drawing.Color.Black;
      this.myArcRadius.Increment = 1D;
      this.myArcRadius.Location = new System.Drawing.Point(255, 298);
      this.myArcRadius.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myArcRadius.Minimum = 0;
      this.myArcRadius.Name = "myArcRadius";
      this.myArcRadius.Size = new System.Drawing.Size(134, 24);
      this.myArcRadius.TabIndex = 23;
      this.myArcRadius.UserUnit = null;
      this.myArcRadius.UserValue = 0;
      // 
      // myLabelAngle
      // 
      this.myLabelAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelAngle.AutoSize = true;
      this.myLabelAngle.BackColor = System.Drawing.Color.Transparent;
      this.myLabelAngle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelAngle.ForeColor = System.Drawing.Color.Black;
      this.myLabelAngle.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelAngle.Location = new System.Drawing.Point(395, 301);
      this.myLabelAngle.Name = "myLabelAngle";
      this.myLabelAngle.Size = new System.Drawing.Size(114, 17);
      this.myLabelAngle.TabIndex = 24;
      this.myLabelAngle.Text = "LBL_ANGLE";
      this.myLabelAngle.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelAngle.UseScrollBar = false;
      this.myLabelAngle.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myArcAngle
      // 
      this.myArcAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myArcAngle.BackColor = System.Drawing.Color.White;
      this.myArcAngle.DecimalPlaces = 4;
      this.myArcAngle.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myArcAngle.ForeColor = System.Drawing.Color.Black;
      this.myArcAngle.Increment = 1D;
      this.myArcAngle.Location = new System.Drawing.Point(515, 298);
      this.myArcAngle.MeasureType = GALDELIO.Core.Utility.MeasureType.Degree;
      this.myArcAngle.Name = "myArcAngle";
      this.myArcAngle.Size = new System.Drawing.Size(134, 24);
      this.myArcAngle.TabIndex = 25;
      this.myArcAngle.UserUnit = null;
      this.myArcAngle.UserValue = 0;
      // 
      // myCurveWidthGroupBox
      // 
      this.myCurveWidthGroupBox.AutoSize = true;
      this.myCurveWidthGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.myCurveWidthGroupBox.BackColor = System.Drawing.Color.Transparent;
      this.myCurveWidthGroupBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myMainTableLayout.SetColumnSpan(this.myCurveWidthGroupBox, 5);
      this.myCurveWidthGroupBox.Controls.Add(this.tableLayoutPanel2);
      this.myCurveWidthGroupBox.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myCurveWidthGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myCurveWidthGroupBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myCurveWidthGroupBox.ForeColor = System.Drawing.Color.Black;
      this.myCurveWidthGroupBox.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myCurveWidthGroupBox.Location = new System.Drawing.Point(3, 328);
      this.myCurveWidthGroupBox.Name = "myCurveWidthGroupBox";
      this.myCurveWidthGroupBox.Padding = new System.Windows.Forms.Padding(5);
      this.myCurveWidthGroupBox.Size = new System.Drawing.Size(646, 87);
      this.myCurveWidthGroupBox.TabIndex = 26;
      this.myCurveWidthGroupBox.TabStop = false;
      this.myCurveWidthGroupBox.Text = "GR_CURVE_WIDTH";
      this.myCurveWidthGroupBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Controls.Add(this.myIsApertureWidth, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.myCurveApertures, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.myIsNumericWidth, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.myNumericCurveWidth, 1, 1);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(5, 22);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 2;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(636, 60);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // myIsApertureWidth
      // 
      this.myIsApertureWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myIsApertureWidth.AutoSize = true;
      this.myIsApertureWidth.BackColor = System.Drawing.Color.Transparent;
      this.myIsApertureWidth.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsApertureWidth.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myIsApertureWidth.ForeColor = System.Drawing.Color.Black;
      this.myIsApertureWidth.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsApertureWidth.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsApertureWidth.Location = new System.Drawing.Point(3, 6);
      this.myIsApertureWidth.Name = "myIsApertureWidth";
      this.myIsApertureWidth.Size = new System.Drawing.Size(107, 20);
      this.myIsApertureWidth.TabIndex = 0;
      this.myIsApertureWidth.Text = "RB_APERTURE";
      this.myIsApertureWidth.UseVisualStyleBackColor = false;
      this.myIsApertureWidth.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      this.myIsApertureWidth.CheckedChanged += new System.EventHandler(this.onApertureNumberRadioChanged);
      // 
      // myCurveApertures
      // 
      this.myCurveApertures.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myCurveApertures.BackColor = System.Drawing.Color.White;
      this.myCurveApertures.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myCurveApertures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myCurveApertures.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myCurveApertures.ForeColor = System.Drawing.Color.Black;
      this.myCurveApertures.FormattingEnabled = true;
      this.myCurveApertures.Location = new System.Drawing.Point(114, 3);
      this.myCurveApertures.Name = "myCurveApertures";
      this.myCurveApertures.Size = new System.Drawing.Size(519, 23);
      this.myCurveApertures.TabIndex = 0;
      this.myCurveApertures.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myIsNumericWidth
      // 
      this.myIsNumericWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myIsNumericWidth.AutoSize = true;
      this.myIsNumericWidth.BackColor = System.Drawing.Color.Transparent;
      this.myIsNumericWidth.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsNumericWidth.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myIsNumericWidth.ForeColor = System.Drawing.Color.Black;
      this.myIsNumericWidth.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsNumericWidth.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsNumericWidth.Location = new System.Drawing.Point(3, 36);
      this.myIsNumericWidth.Name = "myIsNumericWidth";
      this.myIsNumericWidth.Size = new System.Drawing.Size(98, 20);
      this.myIsNumericWidth.TabIndex = 1;
      this.myIsNumericWidth.Text = "RB_NUMERIC";
      this.myIsNumericWidth.UseVisualStyleBackColor = false;
      this.myIsNumericWidth.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myNumericCurveWidth
      // 
      this.myNumericCurveWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myNumericCurveWidth.BackColor = System.Drawing.Color.White;
      this.myNumericCurveWidth.Font = new System.Drawing.Font("Tahoma", 10.25F);
      this.myNumericCurveWidth.ForeColor = System.Drawing.Color.Black;
      this.myNumericCurveWidth.Increment = 0.001D;
      this.myNumericCurveWidth.Location = new System.Drawing.Point(114, 33);
      this.myNumericCurveWidth.Maximum = 100D;
      this.myNumericCurveWidth.MeasureType = GALDELIO.Core.Utility.MeasureType.Microns;
      this.myNumericCurveWidth.Minimum = 0.001D;
      this.myNumericCurveWidth.Name = "myNumericCurveWidth";
      this.myNumericCurveWidth.Size = new System.Drawing.Size(519, 24);
      this.myNumericCurveWidth.TabIndex = 2;
      this.myNumericCurveWidth.UserUnit = null;
      this.myNumericCurveWidth.UserValue = 0.001D;
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.AutoSize = true;
      this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.myMainTableLayout.SetColumnSpan(this.flowLayoutPanel1, 4);
      this.flowLayoutPanel1.Controls.Add(this.myIsAbsoluteCoord);
      this.flowLayoutPanel1.Controls.Add(this.myIsRelativeCoord);
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(135, 119);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(514, 24);
      this.flowLayoutPanel1.TabIndex = 27;
      // 
      // myIsAbsoluteCoord
      // 
      this.myIsAbsoluteCoord.AutoSize = true;
      this.myIsAbsoluteCoord.BackColor = System.Drawing.Color.Transparent;
      this.myIsAbsoluteCoord.Checked = true;
      this.myIsAbsoluteCoord.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsAbsoluteCoord.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myIsAbsoluteCoord.ForeColor = System.Drawing.Color.Black;
      this.myIsAbsoluteCoord.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsAbsoluteCoord.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsAbsoluteCoord.Location = new System.Drawing.Point(3, 3);
      this.myIsAbsoluteCoord.Name = "myIsAbsoluteCoord";
      this.myIsAbsoluteCoord.Size = new System.Drawing.Size(108, 20);
      this.myIsAbsoluteCoord.TabIndex = 0;
      this.myIsAbsoluteCoord.TabStop = true;
      this.myIsAbsoluteCoord.Text = "RB_ABSOLUTE";
      this.myIsAbsoluteCoord.UseVisualStyleBackColor = false;
      this.myIsAbsoluteCoord.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myIsRelativeCoord
      // 
      this.myIsRelativeCoord.AutoSize = true;
      this.myIsRelativeCoord.BackColor = System.Drawing.Color.Transparent;
      this.myIsRelativeCoord.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsRelativeCoord.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myIsRelativeCoord.ForeColor = System.Drawing.Color.Black;
      this.myIsRelativeCoord.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsRelativeCoord.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsRelativeCoord.Location = new System.Drawing.Point(115, 3);
      this.myIsRelativeCoord.Name = "myIsRelativeCoord";
      this.myIsRelativeCoord.Size = new System.Drawing.Size(103, 20);
      this.myIsRelativeCoord.TabIndex = 0;
      this.myIsRelativeCoord.TabStop = true;
      this.myIsRelativeCoord.Text = "RB_RELATIVE";
      this.myIsRelativeCoord.UseVisualStyleBackColor = false;
      this.myIsRelativeCoord.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // flowLayoutPanel2
      // 
      this.flowLayoutPanel2.AutoSize = true;
      this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.flowLayoutPanel2.Controls.Add(this.myIsSegment);
      this.flowLayoutPanel2.Controls.Add(this.myIsArc);
      this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 236);
      this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
      this.flowLayoutPanel2.Name = "flowLayoutPanel2";
      this.myMainTableLayout.SetRowSpan(this.flowLayoutPanel2, 3);
      this.flowLayoutPanel2.Size = new System.Drawing.Size(132, 89);
      this.flowLayoutPanel2.TabIndex = 28;
      // 
      // myIsSegment
      // 
      this.myIsSegment.AutoSize = true;
      this.myIsSegment.BackColor = System.Drawing.Color.Transparent;
      this.myIsSegment.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsSegment.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myIsSegment.ForeColor = System.Drawing.Color.Black;
      this.myIsSegment.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsSegment.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsSegment.Location = new System.Drawing.Point(3, 5);
      this.myIsSegment.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
      this.myIsSegment.Name = "myIsSegment";
      this.myIsSegment.Size = new System.Drawing.Size(102, 24);
      this.myIsSegment.TabIndex = 15;
      this.myIsSegment.Text = "RB_SEGMENT";
      this.myIsSegment.UseVisualStyleBackColor = false;
      this.myIsSegment.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      this.myIsSegment.CheckedChanged += new System.EventHandler(this.onSegmentArcRadioChanged);
      // 
      // myIsArc
      // 
      this.myIsArc.AutoSize = true;
      this.myIsArc.BackColor = System.Drawing.Color.Transparent;
      this.myIsArc.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myIsArc.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myIsArc.ForeColor = System.Drawing.Color.Black;
      this.myIsArc.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myIsArc.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myIsArc.Location = new System.Drawing.Point(3, 33);
      this.myIsArc.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
      this.myIsArc.Name = "myIsArc";
      this.myIsArc.Size = new System.Drawing.Size(70, 24);
      this.myIsArc.TabIndex = 20;
      this.myIsArc.Text = "RB_ARC";
      this.myIsArc.UseVisualStyleBackColor = false;
      this.myIsArc.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myLabelAperture
      // 
      this.myLabelAperture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myLabelAperture.AutoSize = true;
      this.myLabelAperture.BackColor = System.Drawing.Color.Transparent;
      this.myLabelAperture.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myLabelAperture.ForeColor = System.Drawing.Color.Black;
      this.myLabelAperture.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
      this.myLabelAperture.Location = new System.Drawing.Point(3, 93);
      this.myLabelAperture.Name = "myLabelAperture";
      this.myLabelAperture.Size = new System.Drawing.Size(126, 17);
      this.myLabelAperture.TabIndex = 29;
      this.myLabelAperture.Text = "LBL_APERTURE";
      this.myLabelAperture.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myLabelAperture.UseScrollBar = false;
      this.myLabelAperture.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // myApertureSelector
      // 
      this.myApertureSelector.BackColor = System.Drawing.Color.White;
      this.myMainTableLayout.SetColumnSpan(this.myApertureSelector, 4);
      this.myApertureSelector.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myApertureSelector.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myApertureSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myApertureSelector.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myApertureSelector.ForeColor = System.Drawing.Color.Black;
      this.myApertureSelector.Location = new System.Drawing.Point(135, 90);
      this.myApertureSelector.Name = "myApertureSelector";
      this.myApertureSelector.Size = new System.Drawing.Size(514, 23);
      this.myApertureSelector.TabIndex = 30;
      this.myApertureSelector.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
      // 
      // ControlCreateGeom
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.myMainTableLayout);
      this.Name = "ControlCreateGeom";
      this.Size = new System.Drawing.Size(804, 418);
      this.myMainTableLayout.ResumeLayout(false);
      this.myMainTableLayout.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myStartX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myStartY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCenterX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCenterY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCircleDiam)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myEndX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myEndY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myNextX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myNextY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myArcRadius)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myArcAngle)).EndInit();
      this.myCurveWidthGroupBox.ResumeLayout(false);
      this.myCurveWidthGroupBox.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myNumericCurveWidth)).EndInit();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.flowLayoutPanel2.ResumeLayout(false);
      this.flowLayoutPanel2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    /// <summary>
    /// Layer.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelLayer;

    /// <summary>
    /// Start point.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelStart;

    /// <summary>
    /// Start point X.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelStartX;

    /// <summary>
    /// The start point Y.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelStartY;

    /// <summary>
    /// The main table layout.
    /// </summary>
    private System.Windows.Forms.TableLayoutPanel myMainTableLayout;
    /// <summary>
    /// Tool.
    /// </summary>
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelTool;

    /// <summary>
    /// Phase.
    /// </summary>
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelPhase;

    /// <summary>
    /// Center point.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelCenter;

    /// <summary>
    /// Center point X.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelCenterX;

    /// <summary>
    /// Diameter.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelDiam;

    /// <summary>
    /// The center point Y.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelCenterY;

    /// <summary>
    /// End point.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelEnd;

    /// <summary>
    /// End point X.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelEndX;

    /// <summary>
    /// The end point Y.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelEndY;

    /// <summary>
    /// Relative segment X.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelSegmentX;

    /// <summary>
    /// The relative segment Y.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelSegmentY;

    /// <summary>
    /// Radius.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelRadius;

    /// <summary>
    /// Angle.
    /// </summary>
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelAngle;

    /// <summary>
    /// Curve width layout.
    /// </summary>
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

    /// <summary>
    /// Layers selector.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myLayers;

    /// <summary>
    /// Curve aperture selector.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myCurveApertures;

    /// <summary>
    /// Absolute coordinate radiobutton.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myIsAbsoluteCoord;

    /// <summary>
    /// Relative coordinate radiobutton.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myIsRelativeCoord;

    /// <summary>
    /// X-Start point.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myStartX;

    /// <summary>
    /// Start point Y.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myStartY;

    /// <summary>
    /// Phases selector.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myPhases;

    /// <summary>
    /// Alle gültigen Pen-Stichel-Kombinationen.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myTools;

    /// <summary>
    /// Center point X.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myCenterX;

    /// <summary>
    /// Center point Y.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myCenterY;

    /// <summary>
    /// Diameter.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myCircleDiam;

    /// <summary>
    /// End point X.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myEndX;

    /// <summary>
    /// End point Y.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myEndY;

    /// <summary>
    /// Relative segment X.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myNextX;

    /// <summary>
    /// Relative segment Y.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myNextY;

    /// <summary>
    /// Radius.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myArcRadius;

    /// <summary>
    /// Angle.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myArcAngle;

    /// <summary>
    /// Curve width.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myNumericCurveWidth;

    /// <summary>
    /// Absolute or relative.
    /// </summary>
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

    /// <summary>
    /// Segment or arc.
    /// </summary>
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;

    /// <summary>
    /// Segment radio button.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myIsSegment;

    /// <summary>
    /// Arc radio button.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myIsArc;

    /// <summary>
    /// Aperture width radio button.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myIsApertureWidth;

    /// <summary>
    /// Numeric width radio button.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myIsNumericWidth;

    /// <summary>
    /// Curve width.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox myCurveWidthGroupBox;

    /// <summary>
    /// Arc direction.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myArcDirection;

    /// <summary>
    /// Aperture.
    /// </summary>
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myLabelAperture;

    /// <summary>
    /// Aperture selector.
    /// </summary>
    public GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myApertureSelector;
  }
}
