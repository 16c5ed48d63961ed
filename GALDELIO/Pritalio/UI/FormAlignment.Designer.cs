using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Pritalio.UI
{
  public partial class FormAlignment : OperationView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private CProComboBox myFiducialsCombo;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAlignmentParams;
    private CProLabel labelSearchAreaLength;
    private CProLabel labelMinFidQual;
    private CProLabel labelDistanceDirect;
    private CProLabel labelMaxCentering;
    private CProLabel labelShowFidTime;
    private CProNumericUpDown numericUpDownAreaLength;
    private CProNumericUpDown numericUpDownMinQuality;
    private CProRadioButton radioButtonManualCenteringYes;
    private CProRadioButton radioButtonManualCenteringNo;
    private CProRadioButton radioButtonAskForAccNo;
    private CProRadioButton radioButtonAskForAccYes;
    private CProNumericUpDown numericUpDownDistanceDirect;
    private CProNumericUpDown numericUpDownMaxCenteringTries;
    private CProNumericUpDown numericUpDownShowFiducialTime;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private CProLabel label2;
    private CProLabel label3;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
    private CProRadioButton radioButtonStepAndRepeatFiducialsYes;
    private CProRadioButton radioButtonStepAndRepeatFiducialsNo;
    private CProLabel labelStepAndRepeat;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private CProButton myFindAndCenterBtn;
    private CProButton myAcceptPositionBtn;
    private CProButton myAbortBtn;
    private CProButton myRestartSpiralSearchButton;
    private CProTextBox myMessageTextBox;
    private CProLabel labelDiameterTolerance;
    private CProNumericUpDown numericUpDownDiameterTolerance;
    private ControlListBox myFiducialsLst;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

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

    private void InitializeComponent()
    {
      this.tableLayoutPanelAlignmentParams = new System.Windows.Forms.TableLayoutPanel();
      this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
      this.radioButtonAskForAccYes = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.radioButtonAskForAccNo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.radioButtonManualCenteringYes = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.radioButtonManualCenteringNo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.labelStepAndRepeat = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.labelSearchAreaLength = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.labelMinFidQual = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.numericUpDownAreaLength = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.numericUpDownMinQuality = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.labelDistanceDirect = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.labelShowFidTime = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.numericUpDownMaxCenteringTries = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.numericUpDownDistanceDirect = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.numericUpDownShowFiducialTime = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.labelMaxCentering = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.label2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.label3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.labelDiameterTolerance = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.numericUpDownDiameterTolerance = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.radioButtonStepAndRepeatFiducialsYes = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.radioButtonStepAndRepeatFiducialsNo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myFindAndCenterBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.myAcceptPositionBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.myRestartSpiralSearchButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.myAbortBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.myFiducialsCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myFiducialsLst = new GALDELIO.Core.UI.Common.CoreResources.Controls.ControlListBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.myMessageTextBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel fiducialLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      System.Windows.Forms.FlowLayoutPanel buttonsLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.myMainPanel.SuspendLayout();
      this.myUserBtnPanel.SuspendLayout();
      groupBox1.SuspendLayout();
      this.tableLayoutPanelAlignmentParams.SuspendLayout();
      this.flowLayoutPanel2.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAreaLength)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinQuality)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxCenteringTries)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDistanceDirect)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownShowFiducialTime)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDiameterTolerance)).BeginInit();
      this.tableLayoutPanel2.SuspendLayout();
      buttonsLayoutPanel.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // myMainPanel
      // 
      this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
      this.myMainPanel.Size = new System.Drawing.Size(710, 514);
      // 
      // myUserBtnPanel
      // 
      this.myUserBtnPanel.Controls.Add(buttonsLayoutPanel);
      this.myUserBtnPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myUserBtnPanel.Location = new System.Drawing.Point(710, 78);
      this.myUserBtnPanel.Size = new System.Drawing.Size(184, 192);
      // 
      // myBaseMainPanel
      // 
      this.myBaseMainPanel.Size = new System.Drawing.Size(894, 540);
      // 
      // groupBox1
      // 
      groupBox1.AutoSize = true;
      groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      groupBox1.BackColor = System.Drawing.Color.Transparent;
      groupBox1.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
      this.tableLayoutPanel1.SetColumnSpan(groupBox1, 2);
      groupBox1.Controls.Add(this.tableLayoutPanelAlignmentParams);
      groupBox1.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
      groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      groupBox1.Font = new System.Drawing.Font("Tahoma", 9F);
      groupBox1.ForeColor = System.Drawing.Color.Black;
      groupBox1.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
      groupBox1.IsLocalizable = true;
      groupBox1.Location = new System.Drawing.Point(3, 220);
      groupBox1.LocKey = "";
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new System.Drawing.Size(704, 291);
      groupBox1.TabIndex = 0;
      groupBox1.TabStop = false;
      groupBox1.Text = "GR_ALIGNMENT_PARAMETERS";
      groupBox1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // tableLayoutPanelAlignmentParams
      // 
      this.tableLayoutPanelAlignmentParams.AutoSize = true;
      this.tableLayoutPanelAlignmentParams.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanelAlignmentParams.ColumnCount = 2;
      this.tableLayoutPanelAlignmentParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanelAlignmentParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.flowLayoutPanel2, 1, 8);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.flowLayoutPanel1, 1, 7);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.labelStepAndRepeat, 0, 0);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.labelSearchAreaLength, 0, 2);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.labelMinFidQual, 0, 3);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.numericUpDownAreaLength, 1, 2);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.numericUpDownMinQuality, 1, 3);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.labelDistanceDirect, 0, 4);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.labelShowFidTime, 0, 5);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.numericUpDownMaxCenteringTries, 1, 6);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.numericUpDownDistanceDirect, 1, 4);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.numericUpDownShowFiducialTime, 1, 5);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.labelMaxCentering, 0, 6);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.label2, 0, 7);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.label3, 0, 8);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.labelDiameterTolerance, 0, 1);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.numericUpDownDiameterTolerance, 1, 1);
      this.tableLayoutPanelAlignmentParams.Controls.Add(this.tableLayoutPanel2, 1, 0);
      this.tableLayoutPanelAlignmentParams.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelAlignmentParams.Location = new System.Drawing.Point(3, 18);
      this.tableLayoutPanelAlignmentParams.MaximumSize = new System.Drawing.Size(0, 270);
      this.tableLayoutPanelAlignmentParams.MinimumSize = new System.Drawing.Size(0, 270);
      this.tableLayoutPanelAlignmentParams.Name = "tableLayoutPanelAlignmentParams";
      this.tableLayoutPanelAlignmentParams.RowCount = 9;
      this.tableLayoutPanelAlignmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAlignmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAlignmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAlignmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAlignmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAlignmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAlignmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAlignmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAlignmentParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAlignmentParams.Size = new System.Drawing.Size(698, 270);
      this.tableLayoutPanelAlignmentParams.TabIndex = 0;
      // 
      // flowLayoutPanel2
      // 
      this.flowLayoutPanel2.Controls.Add(this.radioButtonAskForAccYes);
      this.flowLayoutPanel2.Controls.Add(this.radioButtonAskForAccNo);
      this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel2.Location = new System.Drawing.Point(254, 247);
      this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
      this.flowLayoutPanel2.Name = "flowLayoutPanel2";
      this.flowLayoutPanel2.Size = new System.Drawing.Size(444, 27);
      this.flowLayoutPanel2.TabIndex = 13;
      // 
      // radioButtonAskForAccYes
      // 
      this.radioButtonAskForAccYes.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.radioButtonAskForAccYes.AutoSize = true;
      this.radioButtonAskForAccYes.BackColor = System.Drawing.Color.Transparent;
      this.radioButtonAskForAccYes.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.radioButtonAskForAccYes.Font = new System.Drawing.Font("Tahoma", 9F);
      this.radioButtonAskForAccYes.ForeColor = System.Drawing.Color.Black;
      this.radioButtonAskForAccYes.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.radioButtonAskForAccYes.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.radioButtonAskForAccYes.IsLocalizable = true;
      this.radioButtonAskForAccYes.Location = new System.Drawing.Point(3, 3);
      this.radioButtonAskForAccYes.LocKey = "";
      this.radioButtonAskForAccYes.Name = "radioButtonAskForAccYes";
      this.radioButtonAskForAccYes.Size = new System.Drawing.Size(70, 20);
      this.radioButtonAskForAccYes.TabIndex = 0;
      this.radioButtonAskForAccYes.TabStop = true;
      this.radioButtonAskForAccYes.Text = "RB_YES";
      this.radioButtonAskForAccYes.UseVisualStyleBackColor = false;
      this.radioButtonAskForAccYes.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // radioButtonAskForAccNo
      // 
      this.radioButtonAskForAccNo.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.radioButtonAskForAccNo.AutoSize = true;
      this.radioButtonAskForAccNo.BackColor = System.Drawing.Color.Transparent;
      this.radioButtonAskForAccNo.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.radioButtonAskForAccNo.Font = new System.Drawing.Font("Tahoma", 9F);
      this.radioButtonAskForAccNo.ForeColor = System.Drawing.Color.Black;
      this.radioButtonAskForAccNo.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.radioButtonAskForAccNo.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.radioButtonAskForAccNo.IsLocalizable = true;
      this.radioButtonAskForAccNo.Location = new System.Drawing.Point(77, 3);
      this.radioButtonAskForAccNo.LocKey = "";
      this.radioButtonAskForAccNo.Name = "radioButtonAskForAccNo";
      this.radioButtonAskForAccNo.Size = new System.Drawing.Size(65, 20);
      this.radioButtonAskForAccNo.TabIndex = 1;
      this.radioButtonAskForAccNo.TabStop = true;
      this.radioButtonAskForAccNo.Text = "RB_NO";
      this.radioButtonAskForAccNo.UseVisualStyleBackColor = false;
      this.radioButtonAskForAccNo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.Controls.Add(this.radioButtonManualCenteringYes);
      this.flowLayoutPanel1.Controls.Add(this.radioButtonManualCenteringNo);
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(254, 220);
      this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(444, 27);
      this.flowLayoutPanel1.TabIndex = 12;
      // 
      // radioButtonManualCenteringYes
      // 
      this.radioButtonManualCenteringYes.AutoSize = true;
      this.radioButtonManualCenteringYes.BackColor = System.Drawing.Color.Transparent;
      this.radioButtonManualCenteringYes.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.radioButtonManualCenteringYes.Font = new System.Drawing.Font("Tahoma", 9F);
      this.radioButtonManualCenteringYes.ForeColor = System.Drawing.Color.Black;
      this.radioButtonManualCenteringYes.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.radioButtonManualCenteringYes.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.radioButtonManualCenteringYes.IsLocalizable = true;
      this.radioButtonManualCenteringYes.Location = new System.Drawing.Point(3, 3);
      this.radioButtonManualCenteringYes.LocKey = "";
      this.radioButtonManualCenteringYes.Name = "radioButtonManualCenteringYes";
      this.radioButtonManualCenteringYes.Size = new System.Drawing.Size(70, 20);
      this.radioButtonManualCenteringYes.TabIndex = 9;
      this.radioButtonManualCenteringYes.TabStop = true;
      this.radioButtonManualCenteringYes.Text = "RB_YES";
      this.radioButtonManualCenteringYes.UseVisualStyleBackColor = false;
      this.radioButtonManualCenteringYes.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // radioButtonManualCenteringNo
      // 
      this.radioButtonManualCenteringNo.AutoSize = true;
      this.radioButtonManualCenteringNo.BackColor = System.Drawing.Color.Transparent;
      this.radioButtonManualCenteringNo.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.radioButtonManualCenteringNo.Font = new System.Drawing.Font("Tahoma", 9F);
      this.radioButtonManualCenteringNo.ForeColor = System.Drawing.Color.Black;
      this.radioButtonManualCenteringNo.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.radioButtonManualCenteringNo.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.radioButtonManualCenteringNo.IsLocalizable = true;
      this.radioButtonManualCenteringNo.Location = new System.Drawing.Point(77, 3);
      this.radioButtonManualCenteringNo.LocKey = "";
      this.radioButtonManualCenteringNo.Name = "radioButtonManualCenteringNo";
      this.radioButtonManualCenteringNo.Size = new System.Drawing.Size(65, 20);
      this.radioButtonManualCenteringNo.TabIndex = 10;
      this.radioButtonManualCenteringNo.TabStop = true;
      this.radioButtonManualCenteringNo.Text = "RB_NO";
      this.radioButtonManualCenteringNo.UseVisualStyleBackColor = false;
      this.radioButtonManualCenteringNo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // labelStepAndRepeat
      // 
      this.labelStepAndRepeat.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.labelStepAndRepeat.AutoSize = true;
      this.labelStepAndRepeat.BackColor = System.Drawing.Color.Transparent;
      this.labelStepAndRepeat.Font = new System.Drawing.Font("Tahoma", 9F);
      this.labelStepAndRepeat.ForeColor = System.Drawing.Color.Black;
      this.labelStepAndRepeat.IsLocalizable = true;
      this.labelStepAndRepeat.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      this.labelStepAndRepeat.Location = new System.Drawing.Point(42, 19);
      this.labelStepAndRepeat.LocKey = "";
      this.labelStepAndRepeat.MaximumSize = new System.Drawing.Size(240, 0);
      this.labelStepAndRepeat.Name = "labelStepAndRepeat";
      this.labelStepAndRepeat.Size = new System.Drawing.Size(209, 14);
      this.labelStepAndRepeat.TabIndex = 17;
      this.labelStepAndRepeat.Text = "LBL_STEP_AND_REPEAT_FIDUCIALS";
      this.labelStepAndRepeat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelStepAndRepeat.theTextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.labelStepAndRepeat.UseScrollBar = false;
      this.labelStepAndRepeat.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // labelSearchAreaLength
      // 
      this.labelSearchAreaLength.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.labelSearchAreaLength.AutoSize = true;
      this.labelSearchAreaLength.BackColor = System.Drawing.Color.Transparent;
      this.labelSearchAreaLength.Font = new System.Drawing.Font("Tahoma", 9F);
      this.labelSearchAreaLength.ForeColor = System.Drawing.Color.Black;
      this.labelSearchAreaLength.IsLocalizable = true;
      this.labelSearchAreaLength.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      this.labelSearchAreaLength.Location = new System.Drawing.Point(137, 87);
      this.labelSearchAreaLength.LocKey = "";
      this.labelSearchAreaLength.Name = "labelSearchAreaLength";
      this.labelSearchAreaLength.Size = new System.Drawing.Size(114, 14);
      this.labelSearchAreaLength.TabIndex = 0;
      this.labelSearchAreaLength.Text = "LBL_SEARCH_AREA";
      this.labelSearchAreaLength.theTextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.labelSearchAreaLength.UseScrollBar = false;
      this.labelSearchAreaLength.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // labelMinFidQual
      // 
      this.labelMinFidQual.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.labelMinFidQual.AutoSize = true;
      this.labelMinFidQual.BackColor = System.Drawing.Color.Transparent;
      this.labelMinFidQual.Font = new System.Drawing.Font("Tahoma", 9F);
      this.labelMinFidQual.ForeColor = System.Drawing.Color.Black;
      this.labelMinFidQual.IsLocalizable = true;
      this.labelMinFidQual.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      this.labelMinFidQual.Location = new System.Drawing.Point(51, 115);
      this.labelMinFidQual.LocKey = "";
      this.labelMinFidQual.Name = "labelMinFidQual";
      this.labelMinFidQual.Size = new System.Drawing.Size(200, 14);
      this.labelMinFidQual.TabIndex = 1;
      this.labelMinFidQual.Text = "LBL_MINIMUM_FIDUCIAL_QUALITY";
      this.labelMinFidQual.theTextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.labelMinFidQual.UseScrollBar = false;
      this.labelMinFidQual.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // numericUpDownAreaLength
      // 
      this.numericUpDownAreaLength.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.numericUpDownAreaLength.BackColor = System.Drawing.Color.White;
      this.numericUpDownAreaLength.Font = new System.Drawing.Font("Tahoma", 9F);
      this.numericUpDownAreaLength.ForeColor = System.Drawing.Color.Black;
      this.numericUpDownAreaLength.Increment = 1D;
      this.numericUpDownAreaLength.Location = new System.Drawing.Point(257, 83);
      this.numericUpDownAreaLength.MeasureType = GALDELIO.Core.Utility.MeasureType.MachineUnit;
      this.numericUpDownAreaLength.Minimum = 0D;
      this.numericUpDownAreaLength.Name = "numericUpDownAreaLength";
      this.numericUpDownAreaLength.Size = new System.Drawing.Size(438, 22);
      this.numericUpDownAreaLength.TabIndex = 7;
      this.numericUpDownAreaLength.UserUnit = null;
      this.numericUpDownAreaLength.UserValue = 0D;
      this.numericUpDownAreaLength.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // numericUpDownMinQuality
      // 
      this.numericUpDownMinQuality.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.numericUpDownMinQuality.BackColor = System.Drawing.Color.White;
      this.numericUpDownMinQuality.DecimalPlaces = 2;
      this.numericUpDownMinQuality.Font = new System.Drawing.Font("Tahoma", 9F);
      this.numericUpDownMinQuality.ForeColor = System.Drawing.Color.Black;
      this.numericUpDownMinQuality.Increment = 1D;
      this.numericUpDownMinQuality.Location = new System.Drawing.Point(257, 111);
      this.numericUpDownMinQuality.Maximum = 100D;
      this.numericUpDownMinQuality.Minimum = 0D;
      this.numericUpDownMinQuality.Name = "numericUpDownMinQuality";
      this.numericUpDownMinQuality.Size = new System.Drawing.Size(438, 22);
      this.numericUpDownMinQuality.TabIndex = 8;
      this.numericUpDownMinQuality.UserUnit = "%";
      this.numericUpDownMinQuality.UserValue = 0D;
      this.numericUpDownMinQuality.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // labelDistanceDirect
      // 
      this.labelDistanceDirect.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.labelDistanceDirect.AutoSize = true;
      this.labelDistanceDirect.BackColor = System.Drawing.Color.Transparent;
      this.labelDistanceDirect.Font = new System.Drawing.Font("Tahoma", 9F);
      this.labelDistanceDirect.ForeColor = System.Drawing.Color.Black;
      this.labelDistanceDirect.IsLocalizable = true;
      this.labelDistanceDirect.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      this.labelDistanceDirect.Location = new System.Drawing.Point(3, 143);
      this.labelDistanceDirect.LocKey = "";
      this.labelDistanceDirect.Name = "labelDistanceDirect";
      this.labelDistanceDirect.Size = new System.Drawing.Size(248, 14);
      this.labelDistanceDirect.TabIndex = 3;
      this.labelDistanceDirect.Text = "LBL_DISTANCE_FOR_DIRECT_ACCEPTANCE";
      this.labelDistanceDirect.theTextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.labelDistanceDirect.UseScrollBar = false;
      this.labelDistanceDirect.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // labelShowFidTime
      // 
      this.labelShowFidTime.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.labelShowFidTime.AutoSize = true;
      this.labelShowFidTime.BackColor = System.Drawing.Color.Transparent;
      this.labelShowFidTime.Font = new System.Drawing.Font("Tahoma", 9F);
      this.labelShowFidTime.ForeColor = System.Drawing.Color.Black;
      this.labelShowFidTime.IsLocalizable = true;
      this.labelShowFidTime.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      this.labelShowFidTime.Location = new System.Drawing.Point(89, 171);
      this.labelShowFidTime.LocKey = "";
      this.labelShowFidTime.Name = "labelShowFidTime";
      this.labelShowFidTime.Size = new System.Drawing.Size(162, 14);
      this.labelShowFidTime.TabIndex = 6;
      this.labelShowFidTime.Text = "LBL_SHOW_FIDUCIAL_TIME";
      this.labelShowFidTime.theTextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.labelShowFidTime.UseScrollBar = false;
      this.labelShowFidTime.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // numericUpDownMaxCenteringTries
      // 
      this.numericUpDownMaxCenteringTries.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.numericUpDownMaxCenteringTries.BackColor = System.Drawing.Color.White;
      this.numericUpDownMaxCenteringTries.DecimalPlaces = 0;
      this.numericUpDownMaxCenteringTries.Font = new System.Drawing.Font("Tahoma", 9F);
      this.numericUpDownMaxCenteringTries.ForeColor = System.Drawing.Color.Black;
      this.numericUpDownMaxCenteringTries.Increment = 1D;
      this.numericUpDownMaxCenteringTries.Location = new System.Drawing.Point(257, 195);
      this.numericUpDownMaxCenteringTries.Maximum = 100D;
      this.numericUpDownMaxCenteringTries.Minimum = 0D;
      this.numericUpDownMaxCenteringTries.Name = "numericUpDownMaxCenteringTries";
      this.numericUpDownMaxCenteringTries.Size = new System.Drawing.Size(438, 22);
      this.numericUpDownMaxCenteringTries.TabIndex = 13;
      this.numericUpDownMaxCenteringTries.UserUnit = null;
      this.numericUpDownMaxCenteringTries.UserValue = 0D;
      this.numericUpDownMaxCenteringTries.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // numericUpDownDistanceDirect
      // 
      this.numericUpDownDistanceDirect.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.numericUpDownDistanceDirect.BackColor = System.Drawing.Color.White;
      this.numericUpDownDistanceDirect.Font = new System.Drawing.Font("Tahoma", 9F);
      this.numericUpDownDistanceDirect.ForeColor = System.Drawing.Color.Black;
      this.numericUpDownDistanceDirect.Increment = 1D;
      this.numericUpDownDistanceDirect.Location = new System.Drawing.Point(257, 139);
      this.numericUpDownDistanceDirect.MeasureType = GALDELIO.Core.Utility.MeasureType.MachineUnit;
      this.numericUpDownDistanceDirect.Minimum = 0D;
      this.numericUpDownDistanceDirect.Name = "numericUpDownDistanceDirect";
      this.numericUpDownDistanceDirect.Size = new System.Drawing.Size(438, 22);
      this.numericUpDownDistanceDirect.TabIndex = 12;
      this.numericUpDownDistanceDirect.UserUnit = null;
      this.numericUpDownDistanceDirect.UserValue = 0D;
      this.numericUpDownDistanceDirect.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // numericUpDownShowFiducialTime
      // 
      this.numericUpDownShowFiducialTime.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.numericUpDownShowFiducialTime.BackColor = System.Drawing.Color.White;
      this.numericUpDownShowFiducialTime.Font = new System.Drawing.Font("Tahoma", 9F);
      this.numericUpDownShowFiducialTime.ForeColor = System.Drawing.Color.Black;
      this.numericUpDownShowFiducialTime.Increment = 1D;
      this.numericUpDownShowFiducialTime.Location = new System.Drawing.Point(257, 167);
      this.numericUpDownShowFiducialTime.Minimum = 0D;
      this.numericUpDownShowFiducialTime.Name = "numericUpDownShowFiducialTime";
      this.numericUpDownShowFiducialTime.Size = new System.Drawing.Size(438, 22);
      this.numericUpDownShowFiducialTime.TabIndex = 14;
      this.numericUpDownShowFiducialTime.UserUnit = "s";
      this.numericUpDownShowFiducialTime.UserValue = 0D;
      this.numericUpDownShowFiducialTime.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // labelMaxCentering
      // 
      this.labelMaxCentering.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.labelMaxCentering.AutoSize = true;
      this.labelMaxCentering.BackColor = System.Drawing.Color.Transparent;
      this.labelMaxCentering.Font = new System.Drawing.Font("Tahoma", 9F);
      this.labelMaxCentering.ForeColor = System.Drawing.Color.Black;
      this.labelMaxCentering.IsLocalizable = true;
      this.labelMaxCentering.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      this.labelMaxCentering.Location = new System.Drawing.Point(124, 199);
      this.labelMaxCentering.LocKey = "";
      this.labelMaxCentering.Name = "labelMaxCentering";
      this.labelMaxCentering.Size = new System.Drawing.Size(127, 14);
      this.labelMaxCentering.TabIndex = 5;
      this.labelMaxCentering.Text = "LBL_MAXIMUM_TRIES";
      this.labelMaxCentering.theTextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.labelMaxCentering.UseScrollBar = false;
      this.labelMaxCentering.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // label2
      // 
      this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Font = new System.Drawing.Font("Tahoma", 9F);
      this.label2.ForeColor = System.Drawing.Color.Black;
      this.label2.IsLocalizable = true;
      this.label2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      this.label2.Location = new System.Drawing.Point(100, 226);
      this.label2.LocKey = "";
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(151, 14);
      this.label2.TabIndex = 15;
      this.label2.Text = "LBL_MANUAL_CENTERING";
      this.label2.theTextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.label2.UseScrollBar = false;
      this.label2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // label3
      // 
      this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.label3.AutoSize = true;
      this.label3.BackColor = System.Drawing.Color.Transparent;
      this.label3.Font = new System.Drawing.Font("Tahoma", 9F);
      this.label3.ForeColor = System.Drawing.Color.Black;
      this.label3.IsLocalizable = true;
      this.label3.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      this.label3.Location = new System.Drawing.Point(86, 253);
      this.label3.LocKey = "";
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(165, 14);
      this.label3.TabIndex = 16;
      this.label3.Text = "LBL_ASK_FOR_ACCEPTANCE";
      this.label3.theTextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.label3.UseScrollBar = false;
      this.label3.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // labelDiameterTolerance
      // 
      this.labelDiameterTolerance.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.labelDiameterTolerance.AutoSize = true;
      this.labelDiameterTolerance.BackColor = System.Drawing.Color.Transparent;
      this.labelDiameterTolerance.Font = new System.Drawing.Font("Tahoma", 9F);
      this.labelDiameterTolerance.ForeColor = System.Drawing.Color.Black;
      this.labelDiameterTolerance.IsLocalizable = true;
      this.labelDiameterTolerance.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      this.labelDiameterTolerance.Location = new System.Drawing.Point(86, 59);
      this.labelDiameterTolerance.LocKey = "";
      this.labelDiameterTolerance.Name = "labelDiameterTolerance";
      this.labelDiameterTolerance.Size = new System.Drawing.Size(165, 14);
      this.labelDiameterTolerance.TabIndex = 19;
      this.labelDiameterTolerance.Text = "LBL_DIAMETER_TOLERANCE";
      this.labelDiameterTolerance.theTextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.labelDiameterTolerance.UseScrollBar = false;
      this.labelDiameterTolerance.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // numericUpDownDiameterTolerance
      // 
      this.numericUpDownDiameterTolerance.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.numericUpDownDiameterTolerance.BackColor = System.Drawing.Color.White;
      this.numericUpDownDiameterTolerance.Font = new System.Drawing.Font("Tahoma", 9F);
      this.numericUpDownDiameterTolerance.ForeColor = System.Drawing.Color.Black;
      this.numericUpDownDiameterTolerance.Increment = 1D;
      this.numericUpDownDiameterTolerance.Location = new System.Drawing.Point(257, 55);
      this.numericUpDownDiameterTolerance.MeasureType = GALDELIO.Core.Utility.MeasureType.MachineUnit;
      this.numericUpDownDiameterTolerance.Minimum = 0D;
      this.numericUpDownDiameterTolerance.Name = "numericUpDownDiameterTolerance";
      this.numericUpDownDiameterTolerance.Size = new System.Drawing.Size(438, 22);
      this.numericUpDownDiameterTolerance.TabIndex = 20;
      this.numericUpDownDiameterTolerance.UserUnit = null;
      this.numericUpDownDiameterTolerance.UserValue = 0D;
      this.numericUpDownDiameterTolerance.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel2.ColumnCount = 1;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Controls.Add(this.radioButtonStepAndRepeatFiducialsYes, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.radioButtonStepAndRepeatFiducialsNo, 0, 0);
      this.tableLayoutPanel2.Location = new System.Drawing.Point(254, 0);
      this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 2;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(444, 52);
      this.tableLayoutPanel2.TabIndex = 21;
      // 
      // radioButtonStepAndRepeatFiducialsYes
      // 
      this.radioButtonStepAndRepeatFiducialsYes.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.radioButtonStepAndRepeatFiducialsYes.BackColor = System.Drawing.Color.Transparent;
      this.radioButtonStepAndRepeatFiducialsYes.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.radioButtonStepAndRepeatFiducialsYes.Font = new System.Drawing.Font("Tahoma", 9F);
      this.radioButtonStepAndRepeatFiducialsYes.ForeColor = System.Drawing.Color.Black;
      this.radioButtonStepAndRepeatFiducialsYes.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.radioButtonStepAndRepeatFiducialsYes.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.radioButtonStepAndRepeatFiducialsYes.IsLocalizable = true;
      this.radioButtonStepAndRepeatFiducialsYes.Location = new System.Drawing.Point(3, 29);
      this.radioButtonStepAndRepeatFiducialsYes.LocKey = "";
      this.radioButtonStepAndRepeatFiducialsYes.Name = "radioButtonStepAndRepeatFiducialsYes";
      this.radioButtonStepAndRepeatFiducialsYes.Size = new System.Drawing.Size(438, 20);
      this.radioButtonStepAndRepeatFiducialsYes.TabIndex = 9;
      this.radioButtonStepAndRepeatFiducialsYes.Text = "MSG_STEP_AND_REPEAT_YES";
      this.radioButtonStepAndRepeatFiducialsYes.UseVisualStyleBackColor = false;
      this.radioButtonStepAndRepeatFiducialsYes.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // radioButtonStepAndRepeatFiducialsNo
      // 
      this.radioButtonStepAndRepeatFiducialsNo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.radioButtonStepAndRepeatFiducialsNo.BackColor = System.Drawing.Color.Transparent;
      this.radioButtonStepAndRepeatFiducialsNo.Checked = true;
      this.radioButtonStepAndRepeatFiducialsNo.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.radioButtonStepAndRepeatFiducialsNo.Font = new System.Drawing.Font("Tahoma", 9F);
      this.radioButtonStepAndRepeatFiducialsNo.ForeColor = System.Drawing.Color.Black;
      this.radioButtonStepAndRepeatFiducialsNo.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.radioButtonStepAndRepeatFiducialsNo.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.radioButtonStepAndRepeatFiducialsNo.IsLocalizable = true;
      this.radioButtonStepAndRepeatFiducialsNo.Location = new System.Drawing.Point(3, 3);
      this.radioButtonStepAndRepeatFiducialsNo.LocKey = "";
      this.radioButtonStepAndRepeatFiducialsNo.Name = "radioButtonStepAndRepeatFiducialsNo";
      this.radioButtonStepAndRepeatFiducialsNo.Size = new System.Drawing.Size(438, 20);
      this.radioButtonStepAndRepeatFiducialsNo.TabIndex = 10;
      this.radioButtonStepAndRepeatFiducialsNo.TabStop = true;
      this.radioButtonStepAndRepeatFiducialsNo.Text = "MSG_STEP_AND_REPEAT_NO";
      this.radioButtonStepAndRepeatFiducialsNo.UseVisualStyleBackColor = false;
      this.radioButtonStepAndRepeatFiducialsNo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // fiducialLabel
      // 
      fiducialLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      fiducialLabel.AutoSize = true;
      fiducialLabel.BackColor = System.Drawing.Color.Transparent;
      fiducialLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      fiducialLabel.ForeColor = System.Drawing.Color.Black;
      fiducialLabel.IsLocalizable = true;
      fiducialLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
      fiducialLabel.Location = new System.Drawing.Point(3, 103);
      fiducialLabel.LocKey = "";
      fiducialLabel.Name = "label1";
      fiducialLabel.Size = new System.Drawing.Size(98, 15);
      fiducialLabel.TabIndex = 1;
      fiducialLabel.Text = "LBL_FIDUCIALS";
      fiducialLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      fiducialLabel.UseScrollBar = false;
      fiducialLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // buttonsLayoutPanel
      // 
      buttonsLayoutPanel.AutoSize = true;
      buttonsLayoutPanel.Controls.Add(this.myFindAndCenterBtn);
      buttonsLayoutPanel.Controls.Add(this.myAcceptPositionBtn);
      buttonsLayoutPanel.Controls.Add(this.myRestartSpiralSearchButton);
      buttonsLayoutPanel.Controls.Add(this.myAbortBtn);
      buttonsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      buttonsLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      buttonsLayoutPanel.Location = new System.Drawing.Point(0, 0);
      buttonsLayoutPanel.Name = "buttonsLayoutPanel";
      buttonsLayoutPanel.Size = new System.Drawing.Size(184, 192);
      buttonsLayoutPanel.TabIndex = 4;
      buttonsLayoutPanel.WrapContents = false;
      // 
      // myFindAndCenterBtn
      // 
      this.myFindAndCenterBtn.BackColor = System.Drawing.Color.Transparent;
      this.myFindAndCenterBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myFindAndCenterBtn.FillColor = System.Drawing.Color.White;
      this.myFindAndCenterBtn.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myFindAndCenterBtn.ForeColor = System.Drawing.Color.Black;
      this.myFindAndCenterBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myFindAndCenterBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myFindAndCenterBtn.IsLocalizable = true;
      this.myFindAndCenterBtn.Location = new System.Drawing.Point(12, 25);
      this.myFindAndCenterBtn.LocKey = "";
      this.myFindAndCenterBtn.Margin = new System.Windows.Forms.Padding(12, 25, 12, 5);
      this.myFindAndCenterBtn.Name = "myFindAndCenterBtn";
      this.myFindAndCenterBtn.Padding = new System.Windows.Forms.Padding(1);
      this.myFindAndCenterBtn.PrimaryButton = false;
      this.myFindAndCenterBtn.Size = new System.Drawing.Size(160, 29);
      this.myFindAndCenterBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.px160;
      this.myFindAndCenterBtn.TabIndex = 0;
      this.myFindAndCenterBtn.Text = "BTN_FIND_AND_CENTER";
      this.myFindAndCenterBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myFindAndCenterBtn.UseVisualStyleBackColor = false;
      this.myFindAndCenterBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // myAcceptPositionBtn
      // 
      this.myAcceptPositionBtn.BackColor = System.Drawing.Color.Transparent;
      this.myAcceptPositionBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myAcceptPositionBtn.FillColor = System.Drawing.Color.White;
      this.myAcceptPositionBtn.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myAcceptPositionBtn.ForeColor = System.Drawing.Color.Black;
      this.myAcceptPositionBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myAcceptPositionBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myAcceptPositionBtn.IsLocalizable = true;
      this.myAcceptPositionBtn.Location = new System.Drawing.Point(12, 64);
      this.myAcceptPositionBtn.LocKey = "";
      this.myAcceptPositionBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
      this.myAcceptPositionBtn.Name = "myAcceptPositionBtn";
      this.myAcceptPositionBtn.Padding = new System.Windows.Forms.Padding(1);
      this.myAcceptPositionBtn.PrimaryButton = false;
      this.myAcceptPositionBtn.Size = new System.Drawing.Size(160, 29);
      this.myAcceptPositionBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.px160;
      this.myAcceptPositionBtn.TabIndex = 1;
      this.myAcceptPositionBtn.Text = "BTN_ACCEPT_POSITION";
      this.myAcceptPositionBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myAcceptPositionBtn.UseVisualStyleBackColor = false;
      this.myAcceptPositionBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // myRestartSpiralSearchButton
      // 
      this.myRestartSpiralSearchButton.BackColor = System.Drawing.Color.Transparent;
      this.myRestartSpiralSearchButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myRestartSpiralSearchButton.FillColor = System.Drawing.Color.White;
      this.myRestartSpiralSearchButton.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myRestartSpiralSearchButton.ForeColor = System.Drawing.Color.Black;
      this.myRestartSpiralSearchButton.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myRestartSpiralSearchButton.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myRestartSpiralSearchButton.IsLocalizable = true;
      this.myRestartSpiralSearchButton.Location = new System.Drawing.Point(12, 103);
      this.myRestartSpiralSearchButton.LocKey = "";
      this.myRestartSpiralSearchButton.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
      this.myRestartSpiralSearchButton.Name = "myRestartSpiralSearchButton";
      this.myRestartSpiralSearchButton.Padding = new System.Windows.Forms.Padding(1);
      this.myRestartSpiralSearchButton.PrimaryButton = false;
      this.myRestartSpiralSearchButton.Size = new System.Drawing.Size(160, 29);
      this.myRestartSpiralSearchButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.px160;
      this.myRestartSpiralSearchButton.TabIndex = 3;
      this.myRestartSpiralSearchButton.Text = "BTN_RETRY";
      this.myRestartSpiralSearchButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myRestartSpiralSearchButton.UseVisualStyleBackColor = false;
      this.myRestartSpiralSearchButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // myAbortBtn
      // 
      this.myAbortBtn.BackColor = System.Drawing.Color.Transparent;
      this.myAbortBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myAbortBtn.FillColor = System.Drawing.Color.White;
      this.myAbortBtn.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myAbortBtn.ForeColor = System.Drawing.Color.Black;
      this.myAbortBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myAbortBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myAbortBtn.IsLocalizable = true;
      this.myAbortBtn.Location = new System.Drawing.Point(12, 142);
      this.myAbortBtn.LocKey = "";
      this.myAbortBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 25);
      this.myAbortBtn.Name = "myAbortBtn";
      this.myAbortBtn.Padding = new System.Windows.Forms.Padding(1);
      this.myAbortBtn.PrimaryButton = false;
      this.myAbortBtn.Size = new System.Drawing.Size(160, 29);
      this.myAbortBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.px160;
      this.myAbortBtn.TabIndex = 2;
      this.myAbortBtn.Text = "BTN_ABORT";
      this.myAbortBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myAbortBtn.UseVisualStyleBackColor = false;
      this.myAbortBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // myFiducialsCombo
      // 
      this.myFiducialsCombo.BackColor = System.Drawing.Color.White;
      this.myFiducialsCombo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myFiducialsCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myFiducialsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myFiducialsCombo.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myFiducialsCombo.ForeColor = System.Drawing.Color.Black;
      this.myFiducialsCombo.FormattingEnabled = true;
      this.myFiducialsCombo.Location = new System.Drawing.Point(107, 99);
      this.myFiducialsCombo.Name = "myFiducialsCombo";
      this.myFiducialsCombo.Size = new System.Drawing.Size(600, 23);
      this.myFiducialsCombo.TabIndex = 2;
      this.myFiducialsCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      this.myFiducialsCombo.SelectedIndexChanged += new System.EventHandler(this.onFiducialLayerChanged);
      // 
      // myFiducialsLst
      // 
      this.myFiducialsLst.BackColor = System.Drawing.Color.White;
      this.myFiducialsLst.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myFiducialsLst.Enabled = false;
      this.myFiducialsLst.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.myFiducialsLst.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myFiducialsLst.FormattingEnabled = true;
      this.myFiducialsLst.ItemHeight = 17;
      this.myFiducialsLst.Items.AddRange(new object[] {
            "Object1",
            "Object2",
            "Object3",
            "Object4"});
      this.myFiducialsLst.Location = new System.Drawing.Point(107, 128);
      this.myFiducialsLst.Name = "myFiducialsLst";
      this.myFiducialsLst.Size = new System.Drawing.Size(600, 72);
      this.myFiducialsLst.TabIndex = 3;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(fiducialLabel, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.myFiducialsCombo, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.myFiducialsLst, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.myMessageTextBox, 0, 0);
      this.tableLayoutPanel1.Controls.Add(groupBox1, 0, 3);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 4;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(710, 514);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // myMessageTextBox
      // 
      this.myMessageTextBox.BackColor = System.Drawing.Color.White;
      this.tableLayoutPanel1.SetColumnSpan(this.myMessageTextBox, 2);
      this.myMessageTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myMessageTextBox.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myMessageTextBox.ForeColor = System.Drawing.Color.Black;
      this.myMessageTextBox.Location = new System.Drawing.Point(3, 3);
      this.myMessageTextBox.LocKey = "";
      this.myMessageTextBox.Multiline = true;
      this.myMessageTextBox.Name = "myMessageTextBox";
      this.myMessageTextBox.ReadOnly = true;
      this.myMessageTextBox.Size = new System.Drawing.Size(704, 90);
      this.myMessageTextBox.TabIndex = 4;
      this.myMessageTextBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Fresh;
      // 
      // FormAlignment
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.myCancelBtn;
      this.ClientSize = new System.Drawing.Size(900, 550);
      this.Name = "FormAlignment";
      this.ShowDialogButtons = "OK;Cancel;";
      this.Text = "FRM_ALIGNMENT";
      this.myMainPanel.ResumeLayout(false);
      this.myUserBtnPanel.ResumeLayout(false);
      this.myUserBtnPanel.PerformLayout();
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      this.tableLayoutPanelAlignmentParams.ResumeLayout(false);
      this.tableLayoutPanelAlignmentParams.PerformLayout();
      this.flowLayoutPanel2.ResumeLayout(false);
      this.flowLayoutPanel2.PerformLayout();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAreaLength)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinQuality)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxCenteringTries)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDistanceDirect)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownShowFiducialTime)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDiameterTolerance)).EndInit();
      this.tableLayoutPanel2.ResumeLayout(false);
      buttonsLayoutPanel.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
