using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
  public partial class FormPlacement : OperationView
  {
    #region Windows Forms designer generated code

    /// <summary>
    /// InitializeComponent
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Collections.ArrayList.Add(System.Object)")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Windows.Forms.ComboBox.Items.Add(System.Object)")]
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPlacement));
      this.myDeltaX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myDeltaY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.mySetCenterBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.myPrevSpacingLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myPrevSpacingBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.myYNumbers = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myXNumbers = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myXDistance = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.mySpacingLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myYDistance = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myProjectLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myTranslationGroup = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
      this.groupBox2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
      this.myProjectCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
      this.groupBox3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
      this.myAngle = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myRotate90 = new System.Windows.Forms.Button();
      this.myRotate180 = new System.Windows.Forms.Button();
      this.myRotate270 = new System.Windows.Forms.Button();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel deltaXLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel deltaYLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      System.Windows.Forms.TableLayoutPanel translationTable = new System.Windows.Forms.TableLayoutPanel();
      System.Windows.Forms.TableLayoutPanel duplicationTable = new System.Windows.Forms.TableLayoutPanel();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel duplicationInfoLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel xDistanceLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel yDistanceLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel xNumbersLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel yNumbersLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      System.Windows.Forms.TableLayoutPanel mainTable = new System.Windows.Forms.TableLayoutPanel();
      System.Windows.Forms.TableLayoutPanel rotationTable = new System.Windows.Forms.TableLayoutPanel();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel angleLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      System.Windows.Forms.FlowLayoutPanel rotateButtonsPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.myMainPanel.SuspendLayout();
      translationTable.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myDeltaX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myDeltaY)).BeginInit();
      duplicationTable.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myYNumbers)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myXNumbers)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myXDistance)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myYDistance)).BeginInit();
      mainTable.SuspendLayout();
      this.myTranslationGroup.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      rotationTable.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myAngle)).BeginInit();
      rotateButtonsPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // myMainPanel
      // 
      this.myMainPanel.Controls.Add(mainTable);
      this.myMainPanel.Size = new System.Drawing.Size(465, 398);
      // 
      // myUserBtnPanel
      // 
      this.myUserBtnPanel.Location = new System.Drawing.Point(0, 398);
      this.myUserBtnPanel.Size = new System.Drawing.Size(51, 39);
      // 
      // myBaseMainPanel
      // 
      this.myBaseMainPanel.Size = new System.Drawing.Size(465, 463);
      // 
      // deltaXLabel
      // 
      deltaXLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      deltaXLabel.AutoSize = true;
      deltaXLabel.BackColor = System.Drawing.Color.Transparent;
      deltaXLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      deltaXLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      deltaXLabel.IsHighlighted = true;
      deltaXLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      deltaXLabel.Location = new System.Drawing.Point(3, 6);
      deltaXLabel.LanguageKey = "";
      deltaXLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      deltaXLabel.Name = "";
      deltaXLabel.Size = new System.Drawing.Size(51, 15);
      deltaXLabel.TabIndex = 5;
      deltaXLabel.Text = "";
      deltaXLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      deltaXLabel.UseCompatibleTextRendering = false;
      deltaXLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // deltaYLabel
      // 
      deltaYLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      deltaYLabel.AutoSize = true;
      deltaYLabel.BackColor = System.Drawing.Color.Transparent;
      deltaYLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      deltaYLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      deltaYLabel.IsHighlighted = true;
      deltaYLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      deltaYLabel.Location = new System.Drawing.Point(227, 6);
      deltaYLabel.LanguageKey = "";
      deltaYLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      deltaYLabel.Name = "";
      deltaYLabel.Size = new System.Drawing.Size(51, 15);
      deltaYLabel.TabIndex = 6;
      deltaYLabel.Text = "";
      deltaYLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      deltaYLabel.UseCompatibleTextRendering = false;
      deltaYLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // translationTable
      // 
      translationTable.AutoSize = true;
      translationTable.ColumnCount = 4;
      translationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      translationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      translationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      translationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      translationTable.Controls.Add(deltaXLabel, 0, 0);
      translationTable.Controls.Add(this.myDeltaX, 1, 0);
      translationTable.Controls.Add(deltaYLabel, 2, 0);
      translationTable.Controls.Add(this.myDeltaY, 3, 0);
      translationTable.Controls.Add(this.mySetCenterBtn, 0, 1);
      translationTable.Dock = System.Windows.Forms.DockStyle.Fill;
      translationTable.Location = new System.Drawing.Point(3, 18);
      translationTable.Name = "";
      translationTable.RowCount = 2;
      translationTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      translationTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      translationTable.Size = new System.Drawing.Size(449, 67);
      translationTable.TabIndex = 7;
      // 
      // myDeltaX
      // 
      this.myDeltaX.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.myDeltaX.BackColor = System.Drawing.Color.White;
      this.myDeltaX.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myDeltaX.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myDeltaX.Increment = 0D;
      this.myDeltaX.Location = new System.Drawing.Point(57, 3);
      this.myDeltaX.Maximum = 1000000D;
      this.myDeltaX.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
      this.myDeltaX.Minimum = -1000000D;
      this.myDeltaX.Name = "";
      this.myDeltaX.Size = new System.Drawing.Size(164, 22);
      this.myDeltaX.TabIndex = 3;
      this.myDeltaX.Value = 0D;
      this.myDeltaX.ValueRangeType = GALDELIO.Core.Utility.ValueRangeType.Rational;
      this.myDeltaX.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // myDeltaY
      // 
      this.myDeltaY.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.myDeltaY.BackColor = System.Drawing.Color.White;
      this.myDeltaY.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myDeltaY.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myDeltaY.Increment = 0D;
      this.myDeltaY.Location = new System.Drawing.Point(281, 3);
      this.myDeltaY.Maximum = 1000000D;
      this.myDeltaY.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
      this.myDeltaY.Minimum = -1000000D;
      this.myDeltaY.Name = "";
      this.myDeltaY.Size = new System.Drawing.Size(165, 22);
      this.myDeltaY.TabIndex = 4;
      this.myDeltaY.Value = 0D;
      this.myDeltaY.ValueRangeType = GALDELIO.Core.Utility.ValueRangeType.Rational;
      this.myDeltaY.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // mySetCenterBtn
      // 
      this.mySetCenterBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.mySetCenterBtn.AutoSize = true;
      this.mySetCenterBtn.BackColor = System.Drawing.Color.Transparent;
      translationTable.SetColumnSpan(this.mySetCenterBtn, 4);
      this.mySetCenterBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.mySetCenterBtn.FillColor = System.Drawing.Color.White;
      this.mySetCenterBtn.Font = new System.Drawing.Font("Tahoma", 9F);
      this.mySetCenterBtn.ForeColor = System.Drawing.SystemColors.ControlText;
      this.mySetCenterBtn.HoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.mySetCenterBtn.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.mySetCenterBtn.HoverEnabled = true;
      this.mySetCenterBtn.Location = new System.Drawing.Point(237, 33);
      this.mySetCenterBtn.LanguageKey = "";
      this.mySetCenterBtn.Padding = new System.Windows.Forms.Padding(12, 5, 12, 5);
      this.mySetCenterBtn.Name = "";
      this.mySetCenterBtn.ShadowPadding = new System.Windows.Forms.Padding(1);
      this.mySetCenterBtn.ShowFocusRectangle = false;
      this.mySetCenterBtn.Size = new System.Drawing.Size(200, 29);
      this.mySetCenterBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width200;
      this.mySetCenterBtn.TabIndex = 5;
      this.mySetCenterBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.mySetCenterBtn.UseVisualStyleBackColor = false;
      this.mySetCenterBtn.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // duplicationTable
      // 
      duplicationTable.AutoSize = true;
      duplicationTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      duplicationTable.ColumnCount = 4;
      duplicationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      duplicationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      duplicationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      duplicationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      duplicationTable.Controls.Add(duplicationInfoLabel, 0, 0);
      duplicationTable.Controls.Add(this.myPrevSpacingLbl, 0, 4);
      duplicationTable.Controls.Add(this.myPrevSpacingBtn, 2, 4);
      duplicationTable.Controls.Add(this.myYNumbers, 3, 1);
      duplicationTable.Controls.Add(this.myXNumbers, 1, 1);
      duplicationTable.Controls.Add(xDistanceLabel, 0, 3);
      duplicationTable.Controls.Add(yDistanceLabel, 2, 3);
      duplicationTable.Controls.Add(this.myXDistance, 1, 3);
      duplicationTable.Controls.Add(xNumbersLabel, 0, 1);
      duplicationTable.Controls.Add(yNumbersLabel, 2, 1);
      duplicationTable.Controls.Add(this.mySpacingLbl, 0, 2);
      duplicationTable.Controls.Add(this.myYDistance, 3, 3);
      duplicationTable.Dock = System.Windows.Forms.DockStyle.Fill;
      duplicationTable.Location = new System.Drawing.Point(3, 18);
      duplicationTable.Name = "";
      duplicationTable.RowCount = 6;
      duplicationTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      duplicationTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      duplicationTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      duplicationTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      duplicationTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      duplicationTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      duplicationTable.Size = new System.Drawing.Size(449, 178);
      duplicationTable.TabIndex = 17;
      // 
      // duplicationInfoLabel
      // 
      duplicationInfoLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      duplicationInfoLabel.AutoSize = true;
      duplicationInfoLabel.BackColor = System.Drawing.Color.Transparent;
      duplicationTable.SetColumnSpan(duplicationInfoLabel, 4);
      duplicationInfoLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      duplicationInfoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      duplicationInfoLabel.IsHighlighted = true;
      duplicationInfoLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      duplicationInfoLabel.Location = new System.Drawing.Point(3, 3);
      duplicationInfoLabel.LanguageKey = "";
      duplicationInfoLabel.Padding = new System.Windows.Forms.Padding(3);
      duplicationInfoLabel.Name = "";
      duplicationInfoLabel.Size = new System.Drawing.Size(443, 21);
      duplicationInfoLabel.TabIndex = 9;
      duplicationInfoLabel.Text = "";
      duplicationInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      duplicationInfoLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      duplicationInfoLabel.UseCompatibleTextRendering = false;
      duplicationInfoLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // myPrevSpacingLbl
      // 
      this.myPrevSpacingLbl.BackColor = System.Drawing.Color.Transparent;
      duplicationTable.SetColumnSpan(this.myPrevSpacingLbl, 2);
      this.myPrevSpacingLbl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myPrevSpacingLbl.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myPrevSpacingLbl.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myPrevSpacingLbl.IsHighlighted = false;
      this.myPrevSpacingLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      this.myPrevSpacingLbl.Location = new System.Drawing.Point(3, 110);
      this.myPrevSpacingLbl.LanguageKey = "";
      this.myPrevSpacingLbl.Name = "";
      this.myPrevSpacingLbl.Size = new System.Drawing.Size(218, 68);
      this.myPrevSpacingLbl.TabIndex = 15;
      this.myPrevSpacingLbl.Text = "PlaceDescr";
      this.myPrevSpacingLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.myPrevSpacingLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myPrevSpacingLbl.UseCompatibleTextRendering = false;
      this.myPrevSpacingLbl.UseMnemonic = false;
      this.myPrevSpacingLbl.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // myPrevSpacingBtn
      // 
      this.myPrevSpacingBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.myPrevSpacingBtn.AutoSize = true;
      this.myPrevSpacingBtn.BackColor = System.Drawing.Color.Transparent;
      duplicationTable.SetColumnSpan(this.myPrevSpacingBtn, 2);
      this.myPrevSpacingBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myPrevSpacingBtn.Enabled = false;
      this.myPrevSpacingBtn.FillColor = System.Drawing.Color.White;
      this.myPrevSpacingBtn.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myPrevSpacingBtn.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myPrevSpacingBtn.HoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myPrevSpacingBtn.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.myPrevSpacingBtn.HoverEnabled = true;
      this.myPrevSpacingBtn.Location = new System.Drawing.Point(277, 129);
      this.myPrevSpacingBtn.LanguageKey = "";
      this.myPrevSpacingBtn.Padding = new System.Windows.Forms.Padding(12, 5, 12, 5);
      this.myPrevSpacingBtn.Name = "";
      this.myPrevSpacingBtn.ShadowPadding = new System.Windows.Forms.Padding(1);
      this.myPrevSpacingBtn.ShowFocusRectangle = false;
      this.myPrevSpacingBtn.Size = new System.Drawing.Size(160, 29);
      this.myPrevSpacingBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
      this.myPrevSpacingBtn.TabIndex = 16;
      this.myPrevSpacingBtn.Text = "Use distances from previous job";
      this.myPrevSpacingBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myPrevSpacingBtn.UseVisualStyleBackColor = false;
      this.myPrevSpacingBtn.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // myYNumbers
      // 
      this.myYNumbers.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.myYNumbers.BackColor = System.Drawing.Color.White;
      this.myYNumbers.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myYNumbers.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myYNumbers.Increment = 0D;
      this.myYNumbers.Location = new System.Drawing.Point(273, 30);
      this.myYNumbers.Maximum = 100D;
      this.myYNumbers.Minimum = 0D;
      this.myYNumbers.Name = "";
      this.myYNumbers.Size = new System.Drawing.Size(173, 22);
      this.myYNumbers.TabIndex = 9;
      this.myYNumbers.Value = 1D;
      this.myYNumbers.ValueRangeType = GALDELIO.Core.Utility.ValueRangeType.Count;
      this.myYNumbers.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // myXNumbers
      // 
      this.myXNumbers.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.myXNumbers.BackColor = System.Drawing.Color.White;
      this.myXNumbers.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myXNumbers.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myXNumbers.Increment = 0D;
      this.myXNumbers.Location = new System.Drawing.Point(49, 30);
      this.myXNumbers.Maximum = 100D;
      this.myXNumbers.Minimum = 0D;
      this.myXNumbers.Name = "";
      this.myXNumbers.Size = new System.Drawing.Size(172, 22);
      this.myXNumbers.TabIndex = 8;
      this.myXNumbers.Value = 1D;
      this.myXNumbers.ValueRangeType = GALDELIO.Core.Utility.ValueRangeType.Count;
      this.myXNumbers.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // xDistanceLabel
      // 
      xDistanceLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      xDistanceLabel.AutoSize = true;
      xDistanceLabel.BackColor = System.Drawing.Color.Transparent;
      xDistanceLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      xDistanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      xDistanceLabel.IsHighlighted = true;
      xDistanceLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      xDistanceLabel.Location = new System.Drawing.Point(3, 88);
      xDistanceLabel.LanguageKey = "";
      xDistanceLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      xDistanceLabel.Name = "";
      xDistanceLabel.Size = new System.Drawing.Size(43, 15);
      xDistanceLabel.TabIndex = 13;
      xDistanceLabel.Text = "";
      xDistanceLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      xDistanceLabel.UseCompatibleTextRendering = false;
      xDistanceLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // yDistanceLabel
      // 
      yDistanceLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      yDistanceLabel.AutoSize = true;
      yDistanceLabel.BackColor = System.Drawing.Color.Transparent;
      yDistanceLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      yDistanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      yDistanceLabel.IsHighlighted = true;
      yDistanceLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      yDistanceLabel.Location = new System.Drawing.Point(227, 88);
      yDistanceLabel.LanguageKey = "";
      yDistanceLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      yDistanceLabel.Name = "";
      yDistanceLabel.Size = new System.Drawing.Size(43, 15);
      yDistanceLabel.TabIndex = 14;
      yDistanceLabel.Text = "";
      yDistanceLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      yDistanceLabel.UseCompatibleTextRendering = false;
      yDistanceLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // myXDistance
      // 
      this.myXDistance.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.myXDistance.BackColor = System.Drawing.Color.White;
      this.myXDistance.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myXDistance.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myXDistance.Increment = 0D;
      this.myXDistance.Location = new System.Drawing.Point(49, 85);
      this.myXDistance.Maximum = 1000000D;
      this.myXDistance.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
      this.myXDistance.Minimum = -1000000D;
      this.myXDistance.Name = "";
      this.myXDistance.Size = new System.Drawing.Size(172, 22);
      this.myXDistance.TabIndex = 10;
      this.myXDistance.Value = 0D;
      this.myXDistance.ValueRangeType = GALDELIO.Core.Utility.ValueRangeType.Rational;
      this.myXDistance.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // xNumbersLabel
      // 
      xNumbersLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      xNumbersLabel.AutoSize = true;
      xNumbersLabel.BackColor = System.Drawing.Color.Transparent;
      xNumbersLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      xNumbersLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      xNumbersLabel.IsHighlighted = true;
      xNumbersLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      xNumbersLabel.Location = new System.Drawing.Point(3, 33);
      xNumbersLabel.LanguageKey = "";
      xNumbersLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      xNumbersLabel.Name = "";
      xNumbersLabel.Size = new System.Drawing.Size(43, 15);
      xNumbersLabel.TabIndex = 10;
      xNumbersLabel.Text = "";
      xNumbersLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      xNumbersLabel.UseCompatibleTextRendering = false;
      xNumbersLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // yNumbersLabel
      // 
      yNumbersLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      yNumbersLabel.AutoSize = true;
      yNumbersLabel.BackColor = System.Drawing.Color.Transparent;
      yNumbersLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      yNumbersLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      yNumbersLabel.IsHighlighted = true;
      yNumbersLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      yNumbersLabel.Location = new System.Drawing.Point(227, 33);
      yNumbersLabel.LanguageKey = "";
      yNumbersLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      yNumbersLabel.Name = "";
      yNumbersLabel.Size = new System.Drawing.Size(43, 15);
      yNumbersLabel.TabIndex = 11;
      yNumbersLabel.Text = "";
      yNumbersLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      yNumbersLabel.UseCompatibleTextRendering = false;
      yNumbersLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // mySpacingLbl
      // 
      this.mySpacingLbl.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.mySpacingLbl.AutoSize = true;
      this.mySpacingLbl.BackColor = System.Drawing.Color.Transparent;
      duplicationTable.SetColumnSpan(this.mySpacingLbl, 4);
      this.mySpacingLbl.Font = new System.Drawing.Font("Tahoma", 9F);
      this.mySpacingLbl.ForeColor = System.Drawing.SystemColors.ControlText;
      this.mySpacingLbl.IsHighlighted = true;
      this.mySpacingLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      this.mySpacingLbl.Location = new System.Drawing.Point(3, 58);
      this.mySpacingLbl.LanguageKey = "";
      this.mySpacingLbl.Padding = new System.Windows.Forms.Padding(3);
      this.mySpacingLbl.Name = "";
      this.mySpacingLbl.Size = new System.Drawing.Size(443, 21);
      this.mySpacingLbl.TabIndex = 12;
      this.mySpacingLbl.Text = "The matrix defines the titled printed circuit boards to be created on your plati" +
    "ng system.";
      this.mySpacingLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.mySpacingLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.mySpacingLbl.UseCompatibleTextRendering = false;
      this.mySpacingLbl.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // myYDistance
      // 
      this.myYDistance.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.myYDistance.BackColor = System.Drawing.Color.White;
      this.myYDistance.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myYDistance.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myYDistance.Increment = 0D;
      this.myYDistance.Location = new System.Drawing.Point(273, 85);
      this.myYDistance.Maximum = 1000000D;
      this.myYDistance.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
      this.myYDistance.Minimum = -1000000D;
      this.myYDistance.Name = "";
      this.myYDistance.Size = new System.Drawing.Size(173, 22);
      this.myYDistance.TabIndex = 11;
      this.myYDistance.Value = 0D;
      this.myYDistance.ValueRangeType = GALDELIO.Core.Utility.ValueRangeType.Rational;
      this.myYDistance.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // mainTable
      // 
      mainTable.AutoSize = true;
      mainTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      mainTable.ColumnCount = 2;
      mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      mainTable.Controls.Add(this.myProjectLabel, 0, 0);
      mainTable.Controls.Add(this.myTranslationGroup, 0, 1);
      mainTable.Controls.Add(this.groupBox2, 0, 3);
      mainTable.Controls.Add(this.myProjectCombo, 1, 0);
      mainTable.Controls.Add(this.groupBox3, 0, 2);
      mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
      mainTable.Location = new System.Drawing.Point(0, 0);
      mainTable.Name = "";
      mainTable.RowCount = 5;
      mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      mainTable.Size = new System.Drawing.Size(465, 398);
      mainTable.TabIndex = 14;
      // 
      // myProjectLabel
      // 
      this.myProjectLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.myProjectLabel.AutoSize = true;
      this.myProjectLabel.BackColor = System.Drawing.Color.Transparent;
      this.myProjectLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myProjectLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myProjectLabel.IsHighlighted = true;
      this.myProjectLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      this.myProjectLabel.Location = new System.Drawing.Point(3, 7);
      this.myProjectLabel.LanguageKey = "";
      this.myProjectLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.myProjectLabel.Name = "";
      this.myProjectLabel.Size = new System.Drawing.Size(85, 15);
      this.myProjectLabel.TabIndex = 14;
      this.myProjectLabel.Text = "System Project";
      this.myProjectLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myProjectLabel.UseCompatibleTextRendering = false;
      this.myProjectLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // myTranslationGroup
      // 
      this.myTranslationGroup.AutoSize = true;
      this.myTranslationGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.myTranslationGroup.BackColor = System.Drawing.Color.Transparent;
      this.myTranslationGroup.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      mainTable.SetColumnSpan(this.myTranslationGroup, 2);
      this.myTranslationGroup.Controls.Add(translationTable);
      this.myTranslationGroup.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myTranslationGroup.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myTranslationGroup.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myTranslationGroup.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myTranslationGroup.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
      this.myTranslationGroup.HeaderVisible = true;
      this.myTranslationGroup.Location = new System.Drawing.Point(5, 35);
      this.myTranslationGroup.LanguageKey = "";
      this.myTranslationGroup.Padding = new System.Windows.Forms.Padding(5);
      this.myTranslationGroup.Name = "";
      this.myTranslationGroup.Size = new System.Drawing.Size(455, 88);
      this.myTranslationGroup.TabIndex = 12;
      this.myTranslationGroup.TabStop = false;
      this.myTranslationGroup.Text = "Translation";
      this.myTranslationGroup.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // groupBox2
      // 
      this.groupBox2.AutoSize = true;
      this.groupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.groupBox2.BackColor = System.Drawing.Color.Transparent;
      this.groupBox2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      mainTable.SetColumnSpan(this.groupBox2, 2);
      this.groupBox2.Controls.Add(duplicationTable);
      this.groupBox2.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox2.Font = new System.Drawing.Font("Tahoma", 9F);
      this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
      this.groupBox2.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
      this.groupBox2.HeaderVisible = true;
      this.groupBox2.Location = new System.Drawing.Point(5, 201);
      this.groupBox2.LanguageKey = "";
      this.groupBox2.Padding = new System.Windows.Forms.Padding(5);
      this.groupBox2.Name = "";
      this.groupBox2.Size = new System.Drawing.Size(455, 199);
      this.groupBox2.TabIndex = 13;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Horizontal Duplication";
      this.groupBox2.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // myProjectCombo
      // 
      this.myProjectCombo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.myProjectCombo.BackColor = System.Drawing.Color.White;
      this.myProjectCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myProjectCombo.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myProjectCombo.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myProjectCombo.FormattingEnabled = true;
      this.myProjectCombo.Location = new System.Drawing.Point(91, 3);
      this.myProjectCombo.Name = "";
      this.myProjectCombo.Size = new System.Drawing.Size(371, 23);
      this.myProjectCombo.TabIndex = 15;
      this.myProjectCombo.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      this.myProjectCombo.SelectedIndexChanged += new System.EventHandler(this.onProjectChanged);
      // 
      // groupBox3
      // 
      this.groupBox3.AutoSize = true;
      this.groupBox3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.groupBox3.BackColor = System.Drawing.Color.Transparent;
      this.groupBox3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      mainTable.SetColumnSpan(this.groupBox3, 2);
      this.groupBox3.Controls.Add(rotationTable);
      this.groupBox3.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox3.Font = new System.Drawing.Font("Tahoma", 9F);
      this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
      this.groupBox3.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
      this.groupBox3.HeaderVisible = true;
      this.groupBox3.Location = new System.Drawing.Point(3, 131);
      this.groupBox3.LanguageKey = "";
      this.groupBox3.Name = "";
      this.groupBox3.Size = new System.Drawing.Size(459, 62);
      this.groupBox3.TabIndex = 16;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Matrix Duplication";
      this.groupBox3.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // rotationTable
      // 
      rotationTable.AutoSize = true;
      rotationTable.ColumnCount = 3;
      rotationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      rotationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      rotationTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      rotationTable.Controls.Add(this.myAngle, 1, 0);
      rotationTable.Controls.Add(angleLabel, 0, 0);
      rotationTable.Controls.Add(rotateButtonsPanel, 2, 0);
      rotationTable.Dock = System.Windows.Forms.DockStyle.Fill;
      rotationTable.Location = new System.Drawing.Point(3, 18);
      rotationTable.Name = "";
      rotationTable.RowCount = 2;
      rotationTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
      rotationTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      rotationTable.Size = new System.Drawing.Size(453, 41);
      rotationTable.TabIndex = 0;
      // 
      // myAngle
      // 
      this.myAngle.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.myAngle.BackColor = System.Drawing.Color.White;
      this.myAngle.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myAngle.ForeColor = System.Drawing.SystemColors.ControlText;
      this.myAngle.Increment = 0D;
      this.myAngle.Location = new System.Drawing.Point(78, 9);
      this.myAngle.Maximum = 3.6D;
      this.myAngle.MeasureType = GALDELIO.Core.Utility.MeasureType.Angle;
      this.myAngle.Minimum = 0D;
      this.myAngle.Name = "";
      this.myAngle.Size = new System.Drawing.Size(240, 22);
      this.myAngle.TabIndex = 7;
      this.myAngle.Value = 0D;
      this.myAngle.ValueRangeType = GALDELIO.Core.Utility.ValueRangeType.Angle180;
      this.myAngle.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // angleLabel
      // 
      angleLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      angleLabel.AutoSize = true;
      angleLabel.BackColor = System.Drawing.Color.Transparent;
      angleLabel.Font = new System.Drawing.Font("Tahoma", 9F);
      angleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      angleLabel.IsHighlighted = true;
      angleLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Dialog;
      angleLabel.Location = new System.Drawing.Point(3, 13);
      angleLabel.LanguageKey = "";
      angleLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      angleLabel.Name = "";
      angleLabel.Size = new System.Drawing.Size(72, 15);
      angleLabel.TabIndex = 6;
      angleLabel.Text = "";
      angleLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      angleLabel.UseCompatibleTextRendering = false;
      angleLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      // 
      // rotateButtonsPanel
      // 
      rotateButtonsPanel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      rotateButtonsPanel.AutoSize = true;
      rotateButtonsPanel.Controls.Add(this.myRotate90);
      rotateButtonsPanel.Controls.Add(this.myRotate180);
      rotateButtonsPanel.Controls.Add(this.myRotate270);
      rotateButtonsPanel.Location = new System.Drawing.Point(333, 0);
      rotateButtonsPanel.Padding = new System.Windows.Forms.Padding(12, 0, 12, 5);
      rotateButtonsPanel.Name = "";
      rotateButtonsPanel.Size = new System.Drawing.Size(108, 36);
      rotateButtonsPanel.TabIndex = 9;
      rotateButtonsPanel.WrapContents = false;
      // 
      // myRotate90
      // 
      this.myRotate90.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.myRotate90.FlatAppearance.BorderSize = 0;
      this.myRotate90.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.myRotate90.Location = new System.Drawing.Point(5, 5);
      this.myRotate90.Padding = new System.Windows.Forms.Padding(5);
      this.myRotate90.Name = "";
      this.myRotate90.Size = new System.Drawing.Size(26, 26);
      this.myRotate90.TabIndex = 0;
      this.myRotate90.UseVisualStyleBackColor = true;
      // 
      // myRotate180
      // 
      this.myRotate180.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.myRotate180.FlatAppearance.BorderSize = 0;
      this.myRotate180.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.myRotate180.Location = new System.Drawing.Point(41, 5);
      this.myRotate180.Padding = new System.Windows.Forms.Padding(5);
      this.myRotate180.Name = "";
      this.myRotate180.Size = new System.Drawing.Size(26, 26);
      this.myRotate180.TabIndex = 1;
      this.myRotate180.UseVisualStyleBackColor = true;
      // 
      // myRotate270
      // 
      this.myRotate270.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.myRotate270.FlatAppearance.BorderSize = 0;
      this.myRotate270.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.myRotate270.Location = new System.Drawing.Point(77, 5);
      this.myRotate270.Padding = new System.Windows.Forms.Padding(5);
      this.myRotate270.Name = "";
      this.myRotate270.Size = new System.Drawing.Size(26, 26);
      this.myRotate270.TabIndex = 2;
      this.myRotate270.UseVisualStyleBackColor = true;
      // 
      // FormPlacement
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(471, 473);
      this.AutoSize = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "";
      this.OperationName = "";
      this.Text = "";
      this.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Aero;
      this.myMainPanel.ResumeLayout(false);
      this.myMainPanel.PerformLayout();
      translationTable.ResumeLayout(false);
      translationTable.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myDeltaX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myDeltaY)).EndInit();
      duplicationTable.ResumeLayout(false);
      duplicationTable.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myYNumbers)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myXNumbers)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myXDistance)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myYDistance)).EndInit();
      mainTable.ResumeLayout(false);
      mainTable.PerformLayout();
      this.myTranslationGroup.ResumeLayout(false);
      this.myTranslationGroup.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      rotationTable.ResumeLayout(false);
      rotationTable.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myAngle)).EndInit();
      rotateButtonsPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
