namespace IxtaNor
{
    using IxtaNor;
    using DeviceError;
    using Infrastructure;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class GALDELIOCamCtrlDlg : CProBaseForm
    {
        /// <summary>
        /// Values are set inside BeginInit/EndInit so range clamping waits; decimal bits encode
        /// scale, e.g. framerate 300 at scale 1 gives 30.0, minimum 0.01.
        /// </summary>
        private void InitializeComponent()
        {
            m_groupBoxCamControl = new CProGroupBox();
            m_checkPerspectiveCB = new CProCheckBox();
            m_numUpDownGainGreen = new NumericUpDownFlexibleDecimal();
            labelMirrorRotate = new CProLabel();
            m_numUpDownGainBlue = new NumericUpDownFlexibleDecimal();
            m_comboBoxMirrorRotate = new CProComboBox();
            m_numUpDownGainRed = new NumericUpDownFlexibleDecimal();
            m_numUpDownGammaCorr = new NumericUpDownFlexibleDecimal();
            m_numUpDownSharpness = new NumericUpDownFlexibleDecimal();
            m_numUpDownBacklightComp = new NumericUpDownFlexibleDecimal();
            m_numUpDownWhiteBalance = new NumericUpDownFlexibleDecimal();
            m_numUpDownExposure = new NumericUpDownFlexibleDecimal();
            m_numUpDownContrast = new NumericUpDownFlexibleDecimal();
            m_numUpDownBrightness = new NumericUpDownFlexibleDecimal();
            m_numUpDownGain = new NumericUpDownFlexibleDecimal();
            m_checkBoxBacklightCompEnabled = new CProCheckBox();
            labelRGBGain = new CProLabel();
            labelGammaCorr = new CProLabel();
            labelSharpness = new CProLabel();
            labelBacklightComp = new CProLabel();
            labelWhiteBalance = new CProLabel();
            labelExposure = new CProLabel();
            labelContrast = new CProLabel();
            labelBrightness = new CProLabel();
            labelGain = new CProLabel();
            m_trackbarBrightness = new CProTrackBar();
            m_trackBarContrast = new CProTrackBar();
            m_trackBarExposure = new CProTrackBar();
            m_trackBarGammaCorr = new CProTrackBar();
            m_trackBarSharpness = new CProTrackBar();
            m_trackBarWhiteBalance = new CProTrackBar();
            m_trackBarBacklightComp = new CProTrackBar();
            m_trackbarGain = new CProTrackBar();
            openFileDialog1 = new OpenFileDialog();
            buttonClose = new CProButton();
            tableLayoutPanel1 = new TableLayoutPanel();
            m_groupBoxOperationMode = new CProGroupBox();
            m_numUpDownFramerate = new NumericUpDownFlexibleDecimal();
            labelFramerate = new CProLabel();
            m_groupBoxExternalControl = new CProGroupBox();
            m_trackBarLighting = new CProTrackBar();
            labelLighting = new CProLabel();
            m_numUpDownAperture = new NumericUpDownFlexibleDecimal();
            labelAperture = new CProLabel();
            m_groupBoxROI = new CProGroupBox();
            m_numUpDownROISizeY = new NumericUpDownFlexibleDecimal();
            m_numUpDownROISizeX = new NumericUpDownFlexibleDecimal();
            m_numUpDownROIOffsY = new NumericUpDownFlexibleDecimal();
            m_numUpDownROIOffsX = new NumericUpDownFlexibleDecimal();
            labelROISizeX = new CProLabel();
            labelROIOffsX = new CProLabel();
            labelROIOffsY = new CProLabel();
            labelROISizeY = new CProLabel();
            m_groupBoxCalibration = new CProGroupBox();
            m_groupBoxCalibrate = new CProGroupBox();
            m_checkBoxRotateImage = new CProCheckBox();
            checkBoxShadingCorr = new CProCheckBox();
            labelEliminateDotSize = new CProLabel();
            numericUpDownEliminateDotSize = new NumericUpDownFlexibleDecimal();
            labelCalibYCount = new CProLabel();
            labelCalibXCount = new CProLabel();
            labelCalibYDistance = new CProLabel();
            labelCalibXDistance = new CProLabel();
            numUpDownCalibDistY = new NumericUpDownFlexibleDecimal();
            numUpDownCalibDistX = new NumericUpDownFlexibleDecimal();
            numUpDownCalibCountY = new NumericUpDownFlexibleDecimal();
            numUpDownCalibCountX = new NumericUpDownFlexibleDecimal();
            m_btnCalibrate = new CProButton();
            m_textBoxCalibX = new TextBox();
            m_textBoxCalibAngle = new TextBox();
            labelCalibAngle = new CProLabel();
            m_textBoxCalibY = new TextBox();
            labelCalibY = new CProLabel();
            labelCalibX = new CProLabel();
            m_groupBoxParamSets = new CProGroupBox();
            m_btnRemoveParamSet = new CProButton();
            m_btnAddParamSet = new CProButton();
            m_btnLoadAllParamSets = new CProButton();
            m_btnSaveAllParamSets = new CProButton();
            m_btnLoadParamSet = new CProButton();
            m_btnSaveParamSet = new CProButton();
            m_comboBoxParamSet = new CProComboBox();
            groupBoxDSCamSelection = new CProGroupBox();
            buttonSelectDSCam = new CProButton();
            myBaseMainPanel.SuspendLayout();
            m_groupBoxCamControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGainGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGainBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGainRed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGammaCorr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownSharpness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownBacklightComp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownWhiteBalance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownExposure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownBrightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackbarBrightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarExposure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarGammaCorr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarSharpness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarWhiteBalance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarBacklightComp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackbarGain)).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            m_groupBoxOperationMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownFramerate)).BeginInit();
            m_groupBoxExternalControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarLighting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownAperture)).BeginInit();
            m_groupBoxROI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownROISizeY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownROISizeX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownROIOffsY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownROIOffsX)).BeginInit();
            m_groupBoxCalibration.SuspendLayout();
            m_groupBoxCalibrate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownEliminateDotSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numUpDownCalibDistY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numUpDownCalibDistX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numUpDownCalibCountY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numUpDownCalibCountX)).BeginInit();
            m_groupBoxParamSets.SuspendLayout();
            groupBoxDSCamSelection.SuspendLayout();
            SuspendLayout();
            myBaseMainPanel.Controls.Add(tableLayoutPanel1);
            myBaseMainPanel.Size = new Size(989, 648);
            m_groupBoxCamControl.BackColor = System.Drawing.Color.Transparent;
            m_groupBoxCamControl.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxCamControl.Controls.Add(m_checkPerspectiveCB);
            m_groupBoxCamControl.Controls.Add(m_numUpDownGainGreen);
            m_groupBoxCamControl.Controls.Add(labelMirrorRotate);
            m_groupBoxCamControl.Controls.Add(m_numUpDownGainBlue);
            m_groupBoxCamControl.Controls.Add(m_comboBoxMirrorRotate);
            m_groupBoxCamControl.Controls.Add(m_numUpDownGainRed);
            m_groupBoxCamControl.Controls.Add(m_numUpDownGammaCorr);
            m_groupBoxCamControl.Controls.Add(m_numUpDownSharpness);
            m_groupBoxCamControl.Controls.Add(m_numUpDownBacklightComp);
            m_groupBoxCamControl.Controls.Add(m_numUpDownWhiteBalance);
            m_groupBoxCamControl.Controls.Add(m_numUpDownExposure);
            m_groupBoxCamControl.Controls.Add(m_numUpDownContrast);
            m_groupBoxCamControl.Controls.Add(m_numUpDownBrightness);
            m_groupBoxCamControl.Controls.Add(m_numUpDownGain);
            m_groupBoxCamControl.Controls.Add(m_checkBoxBacklightCompEnabled);
            m_groupBoxCamControl.Controls.Add(labelRGBGain);
            m_groupBoxCamControl.Controls.Add(labelGammaCorr);
            m_groupBoxCamControl.Controls.Add(labelSharpness);
            m_groupBoxCamControl.Controls.Add(labelBacklightComp);
            m_groupBoxCamControl.Controls.Add(labelWhiteBalance);
            m_groupBoxCamControl.Controls.Add(labelExposure);
            m_groupBoxCamControl.Controls.Add(labelContrast);
            m_groupBoxCamControl.Controls.Add(labelBrightness);
            m_groupBoxCamControl.Controls.Add(labelGain);
            m_groupBoxCamControl.Controls.Add(m_trackbarBrightness);
            m_groupBoxCamControl.Controls.Add(m_trackBarContrast);
            m_groupBoxCamControl.Controls.Add(m_trackBarExposure);
            m_groupBoxCamControl.Controls.Add(m_trackBarGammaCorr);
            m_groupBoxCamControl.Controls.Add(m_trackBarSharpness);
            m_groupBoxCamControl.Controls.Add(m_trackBarWhiteBalance);
            m_groupBoxCamControl.Controls.Add(m_trackBarBacklightComp);
            m_groupBoxCamControl.Controls.Add(m_trackbarGain);
            m_groupBoxCamControl.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_groupBoxCamControl.Font = new Font("Segoe UI", 9.0F);
            m_groupBoxCamControl.ForeColor = System.Drawing.Color.Black;
            m_groupBoxCamControl.FrameColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxCamControl.IsLocalizable = true;
            m_groupBoxCamControl.Location = new Point(3, 3);
            m_groupBoxCamControl.LocKey = "GR_CAMERACONTROL";
            m_groupBoxCamControl.Name = "m_groupBoxCamControl";
            tableLayoutPanel1.SetRowSpan(this.m_groupBoxCamControl, 3);
            m_groupBoxCamControl.Size = new Size(512, 551);
            m_groupBoxCamControl.TabIndex = 0;
            m_groupBoxCamControl.TabStop = false;
            m_groupBoxCamControl.Text = "GR_CAMERACONTROL";
            m_groupBoxCamControl.VisualTheme = StyleTheme.VistaAero;
            //
            // m_checkPerspectiveCB
            //
            m_checkPerspectiveCB.AutoSize = true;
            m_checkPerspectiveCB.BackColor = System.Drawing.Color.Transparent;
            m_checkPerspectiveCB.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            m_checkPerspectiveCB.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_checkPerspectiveCB.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_checkPerspectiveCB.Font = new Font("Segoe UI", 9.0F);
            m_checkPerspectiveCB.ForeColor = System.Drawing.Color.Black;
            m_checkPerspectiveCB.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            m_checkPerspectiveCB.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            m_checkPerspectiveCB.IsLocalizable = true;
            m_checkPerspectiveCB.Location = new Point(363, 498);
            m_checkPerspectiveCB.LocKey = "";
            m_checkPerspectiveCB.Name = "m_checkPerspectiveCB";
            m_checkPerspectiveCB.Size = new Size(89, 25);
            m_checkPerspectiveCB.TabIndex = 22;
            m_checkPerspectiveCB.Text = "Perspective";
            m_checkPerspectiveCB.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            m_checkPerspectiveCB.UseVisualStyleBackColor = false;
            m_checkPerspectiveCB.Visible = false;
            m_checkPerspectiveCB.VisualTheme = StyleTheme.VistaAero;
            m_checkPerspectiveCB.CheckedChanged += new EventHandler(this.PerspectiveCB_CheckedChanged);
            //
            // m_numUpDownGainGreen
            //
            this.m_numUpDownGainGreen.BackColor = System.Drawing.Color.White;
            this.m_numUpDownGainGreen.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownGainGreen.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownGainGreen.Location = new Point(293, 457);
            this.m_numUpDownGainGreen.Name = "m_numUpDownGainGreen";
            this.m_numUpDownGainGreen.Size = new Size(58, 23);
            this.m_numUpDownGainGreen.TabIndex = 30;
            this.m_numUpDownGainGreen.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownGainGreen.ValueChanged += new EventHandler(this.NumUpDownGainGreen_ValueChanged);
            //
            // labelMirrorRotate
            //
            this.labelMirrorRotate.BackColor = System.Drawing.Color.Transparent;
            this.labelMirrorRotate.Font = new Font("Segoe UI", 9.0F);
            this.labelMirrorRotate.ForeColor = System.Drawing.Color.Black;
            this.labelMirrorRotate.IsLocalizable = true;
            this.labelMirrorRotate.LabelType = LabelType.Label;
            this.labelMirrorRotate.Location = new Point(8, 498);
            this.labelMirrorRotate.LocKey = "LBL_MIRRORROTATE";
            this.labelMirrorRotate.Name = "labelMirrorRotate";
            this.labelMirrorRotate.Size = new Size(126, 23);
            this.labelMirrorRotate.TabIndex = 0;
            this.labelMirrorRotate.Text = "LBL_MIRRORROTATE";
            this.labelMirrorRotate.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMirrorRotate.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMirrorRotate.UseScrollBar = false;
            this.labelMirrorRotate.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // m_numUpDownGainBlue
            //
            this.m_numUpDownGainBlue.BackColor = System.Drawing.Color.White;
            this.m_numUpDownGainBlue.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownGainBlue.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownGainBlue.Location = new Point(363, 457);
            this.m_numUpDownGainBlue.Name = "m_numUpDownGainBlue";
            this.m_numUpDownGainBlue.Size = new Size(58, 23);
            this.m_numUpDownGainBlue.TabIndex = 31;
            this.m_numUpDownGainBlue.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownGainBlue.ValueChanged += new EventHandler(this.NumUpDownGainBlue_ValueChanged);
            //
            // m_comboBoxMirrorRotate
            //
            this.m_comboBoxMirrorRotate.BackColor = System.Drawing.SystemColors.Control;
            this.m_comboBoxMirrorRotate.DrawMode = DrawMode.OwnerDrawVariable;
            this.m_comboBoxMirrorRotate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_comboBoxMirrorRotate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_comboBoxMirrorRotate.FormattingEnabled = true;
            this.m_comboBoxMirrorRotate.Location = new Point(142, 498);
            this.m_comboBoxMirrorRotate.Name = "m_comboBoxMirrorRotate";
            this.m_comboBoxMirrorRotate.Size = new Size(174, 21);
            this.m_comboBoxMirrorRotate.TabIndex = 1;
            this.m_comboBoxMirrorRotate.VisualTheme = StyleTheme.VistaAero_CmBox;
            this.m_comboBoxMirrorRotate.SelectionChangeCommitted += new EventHandler(this.ComboBoxMirrorRotate_SelChangedCommited);
            //
            // m_numUpDownGainRed
            //
            this.m_numUpDownGainRed.BackColor = System.Drawing.Color.White;
            this.m_numUpDownGainRed.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownGainRed.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownGainRed.Location = new Point(223, 457);
            this.m_numUpDownGainRed.Name = "m_numUpDownGainRed";
            this.m_numUpDownGainRed.Size = new Size(58, 23);
            this.m_numUpDownGainRed.TabIndex = 29;
            this.m_numUpDownGainRed.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownGainRed.ValueChanged += new EventHandler(this.NumUpDownGainRed_ValueChanged);
            //
            // m_numUpDownGammaCorr
            //
            this.m_numUpDownGammaCorr.BackColor = System.Drawing.Color.White;
            this.m_numUpDownGammaCorr.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownGammaCorr.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownGammaCorr.Location = new Point(363, 413);
            this.m_numUpDownGammaCorr.Name = "m_numUpDownGammaCorr";
            this.m_numUpDownGammaCorr.Size = new Size(58, 23);
            this.m_numUpDownGammaCorr.TabIndex = 27;
            this.m_numUpDownGammaCorr.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownGammaCorr.ValueChanged += new EventHandler(this.NumUpDownGammaCorr_ValueChanged);
            //
            // m_numUpDownSharpness
            //
            this.m_numUpDownSharpness.BackColor = System.Drawing.Color.White;
            this.m_numUpDownSharpness.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownSharpness.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownSharpness.Location = new Point(363, 358);
            this.m_numUpDownSharpness.Name = "m_numUpDownSharpness";
            this.m_numUpDownSharpness.Size = new Size(58, 23);
            this.m_numUpDownSharpness.TabIndex = 24;
            this.m_numUpDownSharpness.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownSharpness.ValueChanged += new EventHandler(this.NumUpDownShaprness_ValueChanged);
            //
            // m_numUpDownBacklightComp
            //
            this.m_numUpDownBacklightComp.BackColor = System.Drawing.Color.White;
            this.m_numUpDownBacklightComp.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownBacklightComp.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownBacklightComp.Location = new Point(363, 303);
            this.m_numUpDownBacklightComp.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.m_numUpDownBacklightComp.Name = "m_numUpDownBacklightComp";
            this.m_numUpDownBacklightComp.Size = new Size(58, 23);
            this.m_numUpDownBacklightComp.TabIndex = 19;
            this.m_numUpDownBacklightComp.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownBacklightComp.ValueChanged += new EventHandler(this.NumUpDownBacklightComp_ValueChanged);
            //
            // m_numUpDownWhiteBalance
            //
            this.m_numUpDownWhiteBalance.BackColor = System.Drawing.Color.White;
            this.m_numUpDownWhiteBalance.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownWhiteBalance.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownWhiteBalance.Location = new Point(363, 248);
            this.m_numUpDownWhiteBalance.Name = "m_numUpDownWhiteBalance";
            this.m_numUpDownWhiteBalance.Size = new Size(58, 23);
            this.m_numUpDownWhiteBalance.TabIndex = 15;
            this.m_numUpDownWhiteBalance.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownWhiteBalance.ValueChanged += new EventHandler(this.NumUpDownWhiteBalance_ValueChanged);
            //
            // m_numUpDownExposure
            //
            this.m_numUpDownExposure.BackColor = System.Drawing.Color.White;
            this.m_numUpDownExposure.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownExposure.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownExposure.Location = new Point(363, 193);
            this.m_numUpDownExposure.Name = "m_numUpDownExposure";
            this.m_numUpDownExposure.Size = new Size(58, 23);
            this.m_numUpDownExposure.TabIndex = 11;
            this.m_numUpDownExposure.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownExposure.ValueChanged += new EventHandler(this.NumUpDownExposure_ValueChanged);
            //
            // m_numUpDownContrast
            //
            this.m_numUpDownContrast.BackColor = System.Drawing.Color.White;
            this.m_numUpDownContrast.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownContrast.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownContrast.Location = new Point(363, 138);
            this.m_numUpDownContrast.Name = "m_numUpDownContrast";
            this.m_numUpDownContrast.Size = new Size(58, 23);
            this.m_numUpDownContrast.TabIndex = 8;
            this.m_numUpDownContrast.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownContrast.ValueChanged += new EventHandler(this.NumUpDownContrast_ValueChanged);
            //
            // m_numUpDownBrightness
            //
            this.m_numUpDownBrightness.BackColor = System.Drawing.Color.White;
            this.m_numUpDownBrightness.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownBrightness.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownBrightness.Location = new Point(363, 83);
            this.m_numUpDownBrightness.Name = "m_numUpDownBrightness";
            this.m_numUpDownBrightness.Size = new Size(58, 23);
            this.m_numUpDownBrightness.TabIndex = 5;
            this.m_numUpDownBrightness.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownBrightness.ValueChanged += new EventHandler(this.NumUpDownBrightness_ValueChanged);
            //
            // m_numUpDownGain
            //
            this.m_numUpDownGain.BackColor = System.Drawing.Color.White;
            this.m_numUpDownGain.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownGain.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownGain.Location = new Point(363, 28);
            this.m_numUpDownGain.Name = "m_numUpDownGain";
            this.m_numUpDownGain.Size = new Size(58, 23);
            this.m_numUpDownGain.TabIndex = 2;
            this.m_numUpDownGain.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownGain.ValueChanged += new EventHandler(this.NumUpDownGain_ValueChanged);
            //
            // m_checkBoxBacklightCompEnabled
            //
            this.m_checkBoxBacklightCompEnabled.AutoSize = true;
            this.m_checkBoxBacklightCompEnabled.BackColor = System.Drawing.Color.Transparent;
            this.m_checkBoxBacklightCompEnabled.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_checkBoxBacklightCompEnabled.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.m_checkBoxBacklightCompEnabled.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_checkBoxBacklightCompEnabled.Font = new Font("Segoe UI", 9.0F);
            this.m_checkBoxBacklightCompEnabled.ForeColor = System.Drawing.Color.Black;
            this.m_checkBoxBacklightCompEnabled.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_checkBoxBacklightCompEnabled.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_checkBoxBacklightCompEnabled.IsLocalizable = true;
            this.m_checkBoxBacklightCompEnabled.Location = new Point(424, 321);
            this.m_checkBoxBacklightCompEnabled.LocKey = "CH_BACKLIGHTCOMP_ENABLED";
            this.m_checkBoxBacklightCompEnabled.Name = "m_checkBoxBacklightCompEnabled";
            this.m_checkBoxBacklightCompEnabled.Size = new Size(201, 19);
            this.m_checkBoxBacklightCompEnabled.TabIndex = 21;
            this.m_checkBoxBacklightCompEnabled.Text = "CH_BACKLIGHTCOMP_ENABLED";
            this.m_checkBoxBacklightCompEnabled.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_checkBoxBacklightCompEnabled.UseVisualStyleBackColor = false;
            this.m_checkBoxBacklightCompEnabled.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_checkBoxBacklightCompEnabled.CheckedChanged += new EventHandler(this.CheckBoxBacklightCompEnabled_CheckedChanged);
            //
            // labelRGBGain
            //
            this.labelRGBGain.BackColor = System.Drawing.Color.Transparent;
            this.labelRGBGain.Font = new Font("Segoe UI", 9.0F);
            this.labelRGBGain.ForeColor = System.Drawing.Color.Black;
            this.labelRGBGain.IsLocalizable = true;
            this.labelRGBGain.LabelType = LabelType.Label;
            this.labelRGBGain.Location = new Point(8, 457);
            this.labelRGBGain.LocKey = "LBL_RGBGAIN";
            this.labelRGBGain.Name = "labelRGBGain";
            this.labelRGBGain.Size = new Size(167, 23);
            this.labelRGBGain.TabIndex = 28;
            this.labelRGBGain.Text = "LBL_RGBGAIN";
            this.labelRGBGain.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelRGBGain.UseScrollBar = false;
            this.labelRGBGain.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelGammaCorr
            //
            this.labelGammaCorr.BackColor = System.Drawing.Color.Transparent;
            this.labelGammaCorr.Font = new Font("Segoe UI", 9.0F);
            this.labelGammaCorr.ForeColor = System.Drawing.Color.Black;
            this.labelGammaCorr.IsLocalizable = true;
            this.labelGammaCorr.LabelType = LabelType.Label;
            this.labelGammaCorr.Location = new Point(8, 413);
            this.labelGammaCorr.LocKey = "LBL_GAMMACORR";
            this.labelGammaCorr.Name = "labelGammaCorr";
            this.labelGammaCorr.Size = new Size(126, 23);
            this.labelGammaCorr.TabIndex = 25;
            this.labelGammaCorr.Text = "LBL_GAMMACORR";
            this.labelGammaCorr.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelGammaCorr.UseScrollBar = false;
            this.labelGammaCorr.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelSharpness
            //
            this.labelSharpness.BackColor = System.Drawing.Color.Transparent;
            this.labelSharpness.Font = new Font("Segoe UI", 9.0F);
            this.labelSharpness.ForeColor = System.Drawing.Color.Black;
            this.labelSharpness.IsLocalizable = true;
            this.labelSharpness.LabelType = LabelType.Label;
            this.labelSharpness.Location = new Point(8, 358);
            this.labelSharpness.LocKey = "LBL_SHARPNESS";
            this.labelSharpness.Name = "labelSharpness";
            this.labelSharpness.Size = new Size(126, 23);
            this.labelSharpness.TabIndex = 22;
            this.labelSharpness.Text = "LBL_SHARPNESS";
            this.labelSharpness.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelSharpness.UseScrollBar = false;
            this.labelSharpness.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelBacklightComp
            //
            this.labelBacklightComp.BackColor = System.Drawing.Color.Transparent;
            this.labelBacklightComp.Font = new Font("Segoe UI", 9.0F);
            this.labelBacklightComp.ForeColor = System.Drawing.Color.Black;
            this.labelBacklightComp.IsLocalizable = true;
            this.labelBacklightComp.LabelType = LabelType.Label;
            this.labelBacklightComp.Location = new Point(8, 303);
            this.labelBacklightComp.LocKey = "LBL_BACKLIGHTCOMP";
            this.labelBacklightComp.Name = "labelBacklightComp";
            this.labelBacklightComp.Size = new Size(126, 23);
            this.labelBacklightComp.TabIndex = 17;
            this.labelBacklightComp.Text = "LBL_BACKLIGHTCOMP";
            this.labelBacklightComp.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelBacklightComp.UseScrollBar = false;
            this.labelBacklightComp.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelWhiteBalance
            //
            this.labelWhiteBalance.BackColor = System.Drawing.Color.Transparent;
            this.labelWhiteBalance.Font = new Font("Segoe UI", 9.0F);
            this.labelWhiteBalance.ForeColor = System.Drawing.Color.Black;
            this.labelWhiteBalance.IsLocalizable = true;
            this.labelWhiteBalance.LabelType = LabelType.Label;
            this.labelWhiteBalance.Location = new Point(8, 248);
            this.labelWhiteBalance.LocKey = "LBL_WHITEBALANCE";
            this.labelWhiteBalance.Name = "labelWhiteBalance";
            this.labelWhiteBalance.Size = new Size(126, 23);
            this.labelWhiteBalance.TabIndex = 13;
            this.labelWhiteBalance.Text = "LBL_WHITEBALANCE";
            this.labelWhiteBalance.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelWhiteBalance.UseScrollBar = false;
            this.labelWhiteBalance.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelExposure
            //
            this.labelExposure.BackColor = System.Drawing.Color.Transparent;
            this.labelExposure.Font = new Font("Segoe UI", 9.0F);
            this.labelExposure.ForeColor = System.Drawing.Color.Black;
            this.labelExposure.IsLocalizable = true;
            this.labelExposure.LabelType = LabelType.Label;
            this.labelExposure.Location = new Point(8, 193);
            this.labelExposure.LocKey = "LBL_EXPOSURE";
            this.labelExposure.Name = "labelExposure";
            this.labelExposure.Size = new Size(126, 23);
            this.labelExposure.TabIndex = 9;
            this.labelExposure.Text = "LBL_EXPOSURE";
            this.labelExposure.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelExposure.UseScrollBar = false;
            this.labelExposure.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelContrast
            //
            this.labelContrast.BackColor = System.Drawing.Color.Transparent;
            this.labelContrast.Font = new Font("Segoe UI", 9.0F);
            this.labelContrast.ForeColor = System.Drawing.Color.Black;
            this.labelContrast.IsLocalizable = true;
            this.labelContrast.LabelType = LabelType.Label;
            this.labelContrast.Location = new Point(8, 138);
            this.labelContrast.LocKey = "LBL_CONTRAST";
            this.labelContrast.Name = "labelContrast";
            this.labelContrast.Size = new Size(126, 23);
            this.labelContrast.TabIndex = 6;
            this.labelContrast.Text = "LBL_CONTRAST";
            this.labelContrast.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelContrast.UseScrollBar = false;
            this.labelContrast.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelBrightness
            //
            this.labelBrightness.BackColor = System.Drawing.Color.Transparent;
            this.labelBrightness.Font = new Font("Segoe UI", 9.0F);
            this.labelBrightness.ForeColor = System.Drawing.Color.Black;
            this.labelBrightness.IsLocalizable = true;
            this.labelBrightness.LabelType = LabelType.Label;
            this.labelBrightness.Location = new Point(8, 83);
            this.labelBrightness.LocKey = "LBL_BRIGHTNESS";
            this.labelBrightness.Name = "labelBrightness";
            this.labelBrightness.Size = new Size(126, 23);
            this.labelBrightness.TabIndex = 3;
            this.labelBrightness.Text = "LBL_BRIGHTNESS";
            this.labelBrightness.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelBrightness.UseScrollBar = false;
            this.labelBrightness.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelGain
            //
            this.labelGain.BackColor = System.Drawing.Color.Transparent;
            this.labelGain.Font = new Font("Segoe UI", 9.0F);
            this.labelGain.ForeColor = System.Drawing.Color.Black;
            this.labelGain.IsLocalizable = true;
            this.labelGain.LabelType = LabelType.Label;
            this.labelGain.Location = new Point(8, 28);
            this.labelGain.LocKey = "LBL_GAINMASTER";
            this.labelGain.Name = "labelGain";
            this.labelGain.Size = new Size(126, 23);
            this.labelGain.TabIndex = 0;
            this.labelGain.Text = "LBL_GAINMASTER";
            this.labelGain.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelGain.UseScrollBar = false;
            this.labelGain.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // m_trackbarBrightness
            //
            this.m_trackbarBrightness.AutoSize = false;
            this.m_trackbarBrightness.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_trackbarBrightness.Font = new Font("Segoe UI", 9.0F);
            this.m_trackbarBrightness.GradientBottomColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_trackbarBrightness.GradientTopColor = System.Drawing.Color.White;
            this.m_trackbarBrightness.LargeChange = 10;
            this.m_trackbarBrightness.Location = new Point(140, 83);
            this.m_trackbarBrightness.MarkerBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_trackbarBrightness.MarkerGradientBottomColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_trackbarBrightness.MarkerGradientTopColor = System.Drawing.Color.White;
            this.m_trackbarBrightness.Maximum = 100;
            this.m_trackbarBrightness.Name = "m_trackbarBrightness";
            this.m_trackbarBrightness.Size = new Size(217, 31);
            this.m_trackbarBrightness.TabIndex = 4;
            this.m_trackbarBrightness.TickFrequency = 10;
            this.m_trackbarBrightness.VisualTheme = StyleTheme.VistaAero;
            this.m_trackbarBrightness.Scroll += new EventHandler(this.Brightness_Scroll);
            //
            // m_trackBarContrast
            //
            this.m_trackBarContrast.AutoSize = false;
            this.m_trackBarContrast.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_trackBarContrast.Font = new Font("Segoe UI", 9.0F);
            this.m_trackBarContrast.GradientBottomColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_trackBarContrast.GradientTopColor = System.Drawing.Color.White;
            this.m_trackBarContrast.LargeChange = 10;
            this.m_trackBarContrast.Location = new Point(140, 138);
            this.m_trackBarContrast.MarkerBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_trackBarContrast.MarkerGradientBottomColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_trackBarContrast.MarkerGradientTopColor = System.Drawing.Color.White;
            this.m_trackBarContrast.Maximum = 100;
            this.m_trackBarContrast.Name = "m_trackBarContrast";
            this.m_trackBarContrast.Size = new Size(217, 31);
            this.m_trackBarContrast.TabIndex = 7;
            this.m_trackBarContrast.TickFrequency = 10;
            this.m_trackBarContrast.VisualTheme = StyleTheme.VistaAero;
            this.m_trackBarContrast.Scroll += new EventHandler(this.Contrast_Scroll);
            //
            // m_trackBarExposure
            //
            this.m_trackBarExposure.AutoSize = false;
            this.m_trackBarExposure.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_trackBarExposure.Font = new Font("Segoe UI", 9.0F);
            this.m_trackBarExposure.GradientBottomColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_trackBarExposure.GradientTopColor = System.Drawing.Color.White;
            this.m_trackBarExposure.LargeChange = 10;
            this.m_trackBarExposure.Location = new Point(140, 193);
            this.m_trackBarExposure.MarkerBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_trackBarExposure.MarkerGradientBottomColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_trackBarExposure.MarkerGradientTopColor = System.Drawing.Color.White;
            this.m_trackBarExposure.Maximum = 100;
            this.m_trackBarExposure.Name = "m_trackBarExposure";
            this.m_trackBarExposure.Size = new Size(217, 31);
            this.m_trackBarExposure.TabIndex = 10;
            this.m_trackBarExposure.TickFrequency = 10;
            this.m_trackBarExposure.VisualTheme = StyleTheme.VistaAero;
            this.m_trackBarExposure.Scroll += new EventHandler(this.Exposure_Scroll);
            //
            // m_trackBarGammaCorr
            //
            this.m_trackBarGammaCorr.AutoSize = false;
            this.m_trackBarGammaCorr.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_trackBarGammaCorr.Font = new Font("Segoe UI", 9.0F);
            this.m_trackBarGammaCorr.GradientBottomColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_trackBarGammaCorr.GradientTopColor = System.Drawing.Color.White;
            this.m_trackBarGammaCorr.LargeChange = 10;
            this.m_trackBarGammaCorr.Location = new Point(140, 413);
            this.m_trackBarGammaCorr.MarkerBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_trackBarGammaCorr.MarkerGradientBottomColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_trackBarGammaCorr.MarkerGradientTopColor = System.Drawing.Color.White;
            this.m_trackBarGammaCorr.Maximum = 100;
            this.m_trackBarGammaCorr.Name = "m_trackBarGammaCorr";
            this.m_trackBarGammaCorr.Size = new Size(217, 31);
            this.m_trackBarGammaCorr.TabIndex = 26;
            this.m_trackBarGammaCorr.TickFrequency = 10;
            this.m_trackBarGammaCorr.VisualTheme = StyleTheme.VistaAero;
            this.m_trackBarGammaCorr.Scroll += new EventHandler(this.GammaCorr_Scroll);
            //
            // m_trackBarSharpness
            //
            this.m_trackBarSharpness.AutoSize = false;
            this.m_trackBarSharpness.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_trackBarSharpness.Font = new Font("Segoe UI", 9.0F);
            this.m_trackBarSharpness.GradientBottomColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_trackBarSharpness.GradientTopColor = System.Drawing.Color.White;
            this.m_trackBarSharpness.LargeChange = 10;
            this.m_trackBarSharpness.Location = new Point(140, 358);
            this.m_trackBarSharpness.MarkerBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_trackBarSharpness.MarkerGradientBottomColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_trackBarSharpness.MarkerGradientTopColor = System.Drawing.Color.White;
            this.m_trackBarSharpness.Maximum = 100;
            this.m_trackBarSharpness.Name = "m_trackBarSharpness";
            this.m_trackBarSharpness.Size = new Size(217, 31);
            this.m_trackBarSharpness.TabIndex = 23;
            this.m_trackBarSharpness.TickFrequency = 10;
            this.m_trackBarSharpness.VisualTheme = StyleTheme.VistaAero;
            this.m_trackBarSharpness.Scroll += new EventHandler(this.Sharpness_Scroll);
            //
            // m_trackBarWhiteBalance
            //
            this.m_trackBarWhiteBalance.AutoSize = false;
            this.m_trackBarWhiteBalance.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_trackBarWhiteBalance.Font = new Font("Segoe UI", 9.0F);
            this.m_trackBarWhiteBalance.GradientBottomColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_trackBarWhiteBalance.GradientTopColor = System.Drawing.Color.White;
            this.m_trackBarWhiteBalance.LargeChange = 10;
            this.m_trackBarWhiteBalance.Location = new Point(140, 248);
            this.m_trackBarWhiteBalance.MarkerBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_trackBarWhiteBalance.MarkerGradientBottomColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_trackBarWhiteBalance.MarkerGradientTopColor = System.Drawing.Color.White;
            this.m_trackBarWhiteBalance.Maximum = 100;
            this.m_trackBarWhiteBalance.Name = "m_trackBarWhiteBalance";
            this.m_trackBarWhiteBalance.Size = new Size(217, 31);
            this.m_trackBarWhiteBalance.TabIndex = 14;
            this.m_trackBarWhiteBalance.TickFrequency = 10;
            this.m_trackBarWhiteBalance.VisualTheme = StyleTheme.VistaAero;
            this.m_trackBarWhiteBalance.Scroll += new EventHandler(this.WhiteBalance_Scroll);
            //
            // m_trackBarBacklightComp
            //
            this.m_trackBarBacklightComp.AutoSize = false;
            this.m_trackBarBacklightComp.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_trackBarBacklightComp.Font = new Font("Segoe UI", 9.0F);
            this.m_trackBarBacklightComp.GradientBottomColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_trackBarBacklightComp.GradientTopColor = System.Drawing.Color.White;
            this.m_trackBarBacklightComp.LargeChange = 10;
            this.m_trackBarBacklightComp.Location = new Point(140, 303);
            this.m_trackBarBacklightComp.MarkerBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_trackBarBacklightComp.MarkerGradientBottomColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_trackBarBacklightComp.MarkerGradientTopColor = System.Drawing.Color.White;
            this.m_trackBarBacklightComp.Maximum = 100;
            this.m_trackBarBacklightComp.Minimum = -1;
            this.m_trackBarBacklightComp.Name = "m_trackBarBacklightComp";
            this.m_trackBarBacklightComp.Size = new Size(217, 31);
            this.m_trackBarBacklightComp.TabIndex = 18;
            this.m_trackBarBacklightComp.TickFrequency = 10;
            this.m_trackBarBacklightComp.VisualTheme = StyleTheme.VistaAero;
            this.m_trackBarBacklightComp.Scroll += new EventHandler(this.BacklighComp_Scroll);
            //
            // m_trackbarGain
            //
            this.m_trackbarGain.AutoSize = false;
            this.m_trackbarGain.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_trackbarGain.Font = new Font("Segoe UI", 9.0F);
            this.m_trackbarGain.GradientBottomColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_trackbarGain.GradientTopColor = System.Drawing.Color.White;
            this.m_trackbarGain.LargeChange = 10;
            this.m_trackbarGain.Location = new Point(140, 28);
            this.m_trackbarGain.MarkerBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_trackbarGain.MarkerGradientBottomColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_trackbarGain.MarkerGradientTopColor = System.Drawing.Color.White;
            this.m_trackbarGain.Maximum = 100;
            this.m_trackbarGain.Name = "m_trackbarGain";
            this.m_trackbarGain.Size = new Size(217, 31);
            this.m_trackbarGain.TabIndex = 1;
            this.m_trackbarGain.TickFrequency = 10;
            this.m_trackbarGain.VisualTheme = StyleTheme.VistaAero;
            this.m_trackbarGain.Scroll += new EventHandler(this.Gain_Scroll);
            //
            // openFileDialog1
            //
            this.openFileDialog1.FileName = "openFileDialog1";
            //
            // buttonClose
            //
            buttonClose.BackColor = System.Drawing.Color.Transparent;
            buttonClose.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            buttonClose.FillColor = System.Drawing.Color.White;
            buttonClose.Font = new Font("Segoe UI", 9F);
            buttonClose.ForeColor = System.Drawing.Color.White;
            buttonClose.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            buttonClose.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            buttonClose.IsLocalizable = true;
            buttonClose.Location = new Point(757, 560);
            buttonClose.LocKey = "BTN_CLOSE";
            buttonClose.Name = "buttonClose";
            buttonClose.PrimaryButton = true;
            buttonClose.Size = new Size(160, 28);
            buttonClose.SizePolicy = CProButtonStdWidth.ButtonStd_Medium;
            buttonClose.TabIndex = 7;
            buttonClose.Text = "BTN_CLOSE";
            buttonClose.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            buttonClose.UseVisualStyleBackColor = false;
            buttonClose.VisualTheme = StyleTheme.VistaAero;
            buttonClose.Click += new EventHandler(this.buttonClose_Click);
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52.66769F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 24.03698F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.29533F));
            tableLayoutPanel1.Controls.Add(buttonClose, 2, 3);
            tableLayoutPanel1.Controls.Add(m_groupBoxCamControl, 0, 0);
            tableLayoutPanel1.Controls.Add(m_groupBoxOperationMode, 1, 0);
            tableLayoutPanel1.Controls.Add(m_groupBoxExternalControl, 1, 1);
            tableLayoutPanel1.Controls.Add(m_groupBoxROI, 2, 0);
            tableLayoutPanel1.Controls.Add(m_groupBoxCalibration, 1, 2);
            tableLayoutPanel1.Controls.Add(m_groupBoxParamSets, 2, 2);
            tableLayoutPanel1.Controls.Add(groupBoxDSCamSelection, 0, 3);
            tableLayoutPanel1.Location = new Point(0, 29);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(984, 616);
            tableLayoutPanel1.TabIndex = 8;
            //
            // m_groupBoxOperationMode
            //
            m_groupBoxOperationMode.BackColor = System.Drawing.Color.Transparent;
            m_groupBoxOperationMode.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxOperationMode.Controls.Add(m_numUpDownFramerate);
            m_groupBoxOperationMode.Controls.Add(labelFramerate);
            m_groupBoxOperationMode.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_groupBoxOperationMode.Font = new Font("Segoe UI", 9.0F);
            m_groupBoxOperationMode.ForeColor = System.Drawing.Color.Black;
            m_groupBoxOperationMode.FrameColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxOperationMode.IsLocalizable = true;
            m_groupBoxOperationMode.Location = new Point(521, 3);
            m_groupBoxOperationMode.LocKey = "";
            m_groupBoxOperationMode.Name = "m_groupBoxOperationMode";
            m_groupBoxOperationMode.Size = new Size(225, 107);
            m_groupBoxOperationMode.TabIndex = 21;
            m_groupBoxOperationMode.TabStop = false;
            m_groupBoxOperationMode.VisualTheme = StyleTheme.VistaAero;
            //
            // m_numUpDownFramerate
            //
            this.m_numUpDownFramerate.BackColor = System.Drawing.Color.White;
            this.m_numUpDownFramerate.DecimalPlaces = 2;
            this.m_numUpDownFramerate.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownFramerate.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownFramerate.Location = new Point(131, 28);
            this.m_numUpDownFramerate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numUpDownFramerate.Name = "m_numUpDownFramerate";
            this.m_numUpDownFramerate.Size = new Size(84, 23);
            this.m_numUpDownFramerate.TabIndex = 2;
            this.m_numUpDownFramerate.Value = new decimal(new int[] {
            300,
            0,
            0,
            65536});
            this.m_numUpDownFramerate.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownFramerate.ValueChanged += new EventHandler(this.NumUpDownFramerate_ValueChanged);
            //
            // labelFramerate
            //
            this.labelFramerate.BackColor = System.Drawing.Color.Transparent;
            this.labelFramerate.Font = new Font("Segoe UI", 9.0F);
            this.labelFramerate.ForeColor = System.Drawing.Color.Black;
            this.labelFramerate.IsLocalizable = true;
            this.labelFramerate.LabelType = LabelType.Label;
            this.labelFramerate.Location = new Point(8, 28);
            this.labelFramerate.LocKey = "LBL_FRAMERATE";
            this.labelFramerate.Name = "labelFramerate";
            this.labelFramerate.Size = new Size(117, 23);
            this.labelFramerate.TabIndex = 0;
            this.labelFramerate.Text = "LBL_FRAMERATE";
            this.labelFramerate.TextAlign = ContentAlignment.MiddleLeft;
            this.labelFramerate.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelFramerate.UseScrollBar = false;
            this.labelFramerate.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // m_groupBoxExternalControl
            //
            m_groupBoxExternalControl.BackColor = System.Drawing.Color.Transparent;
            m_groupBoxExternalControl.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxExternalControl.Controls.Add(m_trackBarLighting);
            m_groupBoxExternalControl.Controls.Add(labelLighting);
            m_groupBoxExternalControl.Controls.Add(m_numUpDownAperture);
            m_groupBoxExternalControl.Controls.Add(labelAperture);
            m_groupBoxExternalControl.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_groupBoxExternalControl.Font = new Font("Segoe UI", 9.0F);
            m_groupBoxExternalControl.ForeColor = System.Drawing.Color.Black;
            m_groupBoxExternalControl.FrameColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxExternalControl.IsLocalizable = true;
            m_groupBoxExternalControl.Location = new Point(521, 116);
            m_groupBoxExternalControl.LocKey = "GR_EXTERNALCONTROL";
            m_groupBoxExternalControl.Name = "m_groupBoxExternalControl";
            m_groupBoxExternalControl.Size = new Size(225, 107);
            m_groupBoxExternalControl.TabIndex = 4;
            m_groupBoxExternalControl.TabStop = false;
            m_groupBoxExternalControl.Text = "GR_EXTERNALCONTROL";
            m_groupBoxExternalControl.VisualTheme = StyleTheme.VistaAero;
            //
            // m_trackBarLighting
            //
            this.m_trackBarLighting.AutoSize = false;
            this.m_trackBarLighting.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_trackBarLighting.Font = new Font("Segoe UI", 9.0F);
            this.m_trackBarLighting.GradientBottomColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_trackBarLighting.GradientTopColor = System.Drawing.Color.White;
            this.m_trackBarLighting.LargeChange = 10;
            this.m_trackBarLighting.Location = new Point(113, 20);
            this.m_trackBarLighting.MarkerBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_trackBarLighting.MarkerGradientBottomColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_trackBarLighting.MarkerGradientTopColor = System.Drawing.Color.White;
            this.m_trackBarLighting.Maximum = 100;
            this.m_trackBarLighting.Name = "m_trackBarLighting";
            this.m_trackBarLighting.Size = new Size(104, 30);
            this.m_trackBarLighting.TabIndex = 24;
            this.m_trackBarLighting.TickFrequency = 10;
            this.m_trackBarLighting.VisualTheme = StyleTheme.VistaAero;
            this.m_trackBarLighting.Scroll += new EventHandler(this.trackBarLighting_Scroll);
            //
            // labelLighting
            //
            this.labelLighting.BackColor = System.Drawing.Color.Transparent;
            this.labelLighting.Font = new Font("Segoe UI", 9.0F);
            this.labelLighting.ForeColor = System.Drawing.Color.Black;
            this.labelLighting.IsLocalizable = true;
            this.labelLighting.LabelType = LabelType.Label;
            this.labelLighting.Location = new Point(8, 28);
            this.labelLighting.LocKey = "LBL_LIGHTING";
            this.labelLighting.Name = "labelLighting";
            this.labelLighting.Size = new Size(117, 23);
            this.labelLighting.TabIndex = 2;
            this.labelLighting.Text = "LBL_LIGHTING";
            this.labelLighting.TextAlign = ContentAlignment.MiddleLeft;
            this.labelLighting.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelLighting.UseScrollBar = false;
            this.labelLighting.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // m_numUpDownAperture
            //
            this.m_numUpDownAperture.BackColor = System.Drawing.Color.White;
            this.m_numUpDownAperture.DecimalPlaces = 2;
            this.m_numUpDownAperture.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownAperture.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownAperture.Location = new Point(131, 67);
            this.m_numUpDownAperture.Name = "m_numUpDownAperture";
            this.m_numUpDownAperture.Size = new Size(84, 23);
            this.m_numUpDownAperture.TabIndex = 1;
            this.m_numUpDownAperture.Visible = false;
            this.m_numUpDownAperture.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownAperture.ValueChanged += new EventHandler(this.NumUpDownAperture_ValueChanged);
            //
            // labelAperture
            //
            this.labelAperture.BackColor = System.Drawing.Color.Transparent;
            this.labelAperture.Font = new Font("Segoe UI", 9.0F);
            this.labelAperture.ForeColor = System.Drawing.Color.Black;
            this.labelAperture.IsLocalizable = true;
            this.labelAperture.LabelType = LabelType.Label;
            this.labelAperture.Location = new Point(8, 67);
            this.labelAperture.LocKey = "LBL_APERTURE";
            this.labelAperture.Name = "labelAperture";
            this.labelAperture.Size = new Size(117, 23);
            this.labelAperture.TabIndex = 0;
            this.labelAperture.Text = "LBL_APERTURE";
            this.labelAperture.TextAlign = ContentAlignment.MiddleLeft;
            this.labelAperture.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelAperture.UseScrollBar = false;
            this.labelAperture.Visible = false;
            this.labelAperture.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // m_groupBoxROI
            //
            m_groupBoxROI.BackColor = System.Drawing.Color.Transparent;
            m_groupBoxROI.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxROI.Controls.Add(m_numUpDownROISizeY);
            m_groupBoxROI.Controls.Add(m_numUpDownROISizeX);
            m_groupBoxROI.Controls.Add(m_numUpDownROIOffsY);
            m_groupBoxROI.Controls.Add(m_numUpDownROIOffsX);
            m_groupBoxROI.Controls.Add(labelROISizeX);
            m_groupBoxROI.Controls.Add(labelROIOffsX);
            m_groupBoxROI.Controls.Add(labelROIOffsY);
            m_groupBoxROI.Controls.Add(labelROISizeY);
            m_groupBoxROI.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_groupBoxROI.Font = new Font("Segoe UI", 9.0F);
            m_groupBoxROI.ForeColor = System.Drawing.Color.Black;
            m_groupBoxROI.FrameColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxROI.IsLocalizable = true;
            m_groupBoxROI.Location = new Point(757, 3);
            m_groupBoxROI.LocKey = "GR_ROI";
            m_groupBoxROI.Name = "m_groupBoxROI";
            tableLayoutPanel1.SetRowSpan(this.m_groupBoxROI, 2);
            m_groupBoxROI.Size = new Size(224, 216);
            m_groupBoxROI.TabIndex = 2;
            m_groupBoxROI.TabStop = false;
            m_groupBoxROI.Text = "GR_ROI";
            m_groupBoxROI.VisualTheme = StyleTheme.VistaAero;
            //
            // m_numUpDownROISizeY
            //
            this.m_numUpDownROISizeY.BackColor = System.Drawing.Color.White;
            this.m_numUpDownROISizeY.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownROISizeY.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownROISizeY.Location = new Point(113, 139);
            this.m_numUpDownROISizeY.Maximum = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.m_numUpDownROISizeY.Name = "m_numUpDownROISizeY";
            this.m_numUpDownROISizeY.Size = new Size(61, 23);
            this.m_numUpDownROISizeY.TabIndex = 7;
            this.m_numUpDownROISizeY.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numUpDownROISizeY.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownROISizeY.ValueChanged += new EventHandler(this.NumUpDownROISizeY_ValueChanged);
            //
            // m_numUpDownROISizeX
            //
            this.m_numUpDownROISizeX.BackColor = System.Drawing.Color.White;
            this.m_numUpDownROISizeX.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownROISizeX.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownROISizeX.Location = new Point(113, 102);
            this.m_numUpDownROISizeX.Maximum = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.m_numUpDownROISizeX.Name = "m_numUpDownROISizeX";
            this.m_numUpDownROISizeX.Size = new Size(61, 23);
            this.m_numUpDownROISizeX.TabIndex = 5;
            this.m_numUpDownROISizeX.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numUpDownROISizeX.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownROISizeX.ValueChanged += new EventHandler(this.NumUpDownROISizeX_ValueChanged);
            //
            // m_numUpDownROIOffsY
            //
            this.m_numUpDownROIOffsY.BackColor = System.Drawing.Color.White;
            this.m_numUpDownROIOffsY.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownROIOffsY.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownROIOffsY.Location = new Point(113, 65);
            this.m_numUpDownROIOffsY.Maximum = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.m_numUpDownROIOffsY.Name = "m_numUpDownROIOffsY";
            this.m_numUpDownROIOffsY.Size = new Size(61, 23);
            this.m_numUpDownROIOffsY.TabIndex = 3;
            this.m_numUpDownROIOffsY.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numUpDownROIOffsY.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownROIOffsY.ValueChanged += new EventHandler(this.NumUpDownROIOffsY_ValueChanged);
            //
            // m_numUpDownROIOffsX
            //
            this.m_numUpDownROIOffsX.BackColor = System.Drawing.Color.White;
            this.m_numUpDownROIOffsX.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.m_numUpDownROIOffsX.ForeColor = System.Drawing.Color.Black;
            this.m_numUpDownROIOffsX.Location = new Point(113, 28);
            this.m_numUpDownROIOffsX.Maximum = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.m_numUpDownROIOffsX.Name = "m_numUpDownROIOffsX";
            this.m_numUpDownROIOffsX.Size = new Size(61, 23);
            this.m_numUpDownROIOffsX.TabIndex = 1;
            this.m_numUpDownROIOffsX.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numUpDownROIOffsX.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.m_numUpDownROIOffsX.ValueChanged += new EventHandler(this.NumUpDownROIOffsX_ValueChanged);
            //
            // labelROISizeX
            //
            this.labelROISizeX.BackColor = System.Drawing.Color.Transparent;
            this.labelROISizeX.Font = new Font("Segoe UI", 9.0F);
            this.labelROISizeX.ForeColor = System.Drawing.Color.Black;
            this.labelROISizeX.IsLocalizable = true;
            this.labelROISizeX.LabelType = LabelType.Label;
            this.labelROISizeX.Location = new Point(8, 102);
            this.labelROISizeX.LocKey = "LBL_SIZEX";
            this.labelROISizeX.Name = "labelROISizeX";
            this.labelROISizeX.Size = new Size(99, 23);
            this.labelROISizeX.TabIndex = 4;
            this.labelROISizeX.Text = "LBL_SIZEX";
            this.labelROISizeX.TextAlign = ContentAlignment.MiddleLeft;
            this.labelROISizeX.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelROISizeX.UseScrollBar = false;
            this.labelROISizeX.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelROIOffsX
            //
            this.labelROIOffsX.BackColor = System.Drawing.Color.Transparent;
            this.labelROIOffsX.Font = new Font("Segoe UI", 9.0F);
            this.labelROIOffsX.ForeColor = System.Drawing.Color.Black;
            this.labelROIOffsX.IsLocalizable = true;
            this.labelROIOffsX.LabelType = LabelType.Label;
            this.labelROIOffsX.Location = new Point(6, 28);
            this.labelROIOffsX.LocKey = "LBL_OFFSX";
            this.labelROIOffsX.Name = "labelROIOffsX";
            this.labelROIOffsX.Size = new Size(101, 23);
            this.labelROIOffsX.TabIndex = 0;
            this.labelROIOffsX.Text = "LBL_OFFSX";
            this.labelROIOffsX.TextAlign = ContentAlignment.MiddleLeft;
            this.labelROIOffsX.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelROIOffsX.UseScrollBar = false;
            this.labelROIOffsX.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelROIOffsY
            //
            this.labelROIOffsY.BackColor = System.Drawing.Color.Transparent;
            this.labelROIOffsY.Font = new Font("Segoe UI", 9.0F);
            this.labelROIOffsY.ForeColor = System.Drawing.Color.Black;
            this.labelROIOffsY.IsLocalizable = true;
            this.labelROIOffsY.LabelType = LabelType.Label;
            this.labelROIOffsY.Location = new Point(8, 65);
            this.labelROIOffsY.LocKey = "LBL_OFFSY";
            this.labelROIOffsY.Name = "labelROIOffsY";
            this.labelROIOffsY.Size = new Size(99, 23);
            this.labelROIOffsY.TabIndex = 2;
            this.labelROIOffsY.Text = "LBL_OFFSY";
            this.labelROIOffsY.TextAlign = ContentAlignment.MiddleLeft;
            this.labelROIOffsY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelROIOffsY.UseScrollBar = false;
            this.labelROIOffsY.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelROISizeY
            //
            this.labelROISizeY.BackColor = System.Drawing.Color.Transparent;
            this.labelROISizeY.Font = new Font("Segoe UI", 9.0F);
            this.labelROISizeY.ForeColor = System.Drawing.Color.Black;
            this.labelROISizeY.IsLocalizable = true;
            this.labelROISizeY.LabelType = LabelType.Label;
            this.labelROISizeY.Location = new Point(8, 139);
            this.labelROISizeY.LocKey = "LBL_SIZEY";
            this.labelROISizeY.Name = "labelROISizeY";
            this.labelROISizeY.Size = new Size(99, 23);
            this.labelROISizeY.TabIndex = 6;
            this.labelROISizeY.Text = "LBL_SIZEY";
            this.labelROISizeY.TextAlign = ContentAlignment.MiddleLeft;
            this.labelROISizeY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelROISizeY.UseScrollBar = false;
            this.labelROISizeY.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // m_groupBoxCalibration
            //
            m_groupBoxCalibration.BackColor = System.Drawing.Color.Transparent;
            m_groupBoxCalibration.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxCalibration.Controls.Add(m_groupBoxCalibrate);
            m_groupBoxCalibration.Controls.Add(m_textBoxCalibX);
            m_groupBoxCalibration.Controls.Add(m_textBoxCalibAngle);
            m_groupBoxCalibration.Controls.Add(labelCalibAngle);
            m_groupBoxCalibration.Controls.Add(m_textBoxCalibY);
            m_groupBoxCalibration.Controls.Add(labelCalibY);
            m_groupBoxCalibration.Controls.Add(labelCalibX);
            m_groupBoxCalibration.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_groupBoxCalibration.Font = new Font("Segoe UI", 9.0F);
            m_groupBoxCalibration.ForeColor = System.Drawing.Color.Black;
            m_groupBoxCalibration.FrameColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxCalibration.IsLocalizable = true;
            m_groupBoxCalibration.Location = new Point(521, 229);
            m_groupBoxCalibration.LocKey = "GR_CALIBRATION";
            m_groupBoxCalibration.Name = "m_groupBoxCalibration";
            m_groupBoxCalibration.Size = new Size(225, 325);
            m_groupBoxCalibration.TabIndex = 26;
            m_groupBoxCalibration.TabStop = false;
            m_groupBoxCalibration.Text = "GR_CALIBRATION";
            m_groupBoxCalibration.VisualTheme = StyleTheme.VistaAero;
            //
            // m_groupBoxCalibrate
            //
            m_groupBoxCalibrate.BackColor = System.Drawing.Color.Transparent;
            m_groupBoxCalibrate.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxCalibrate.Controls.Add(m_checkBoxRotateImage);
            m_groupBoxCalibrate.Controls.Add(checkBoxShadingCorr);
            m_groupBoxCalibrate.Controls.Add(labelEliminateDotSize);
            m_groupBoxCalibrate.Controls.Add(numericUpDownEliminateDotSize);
            m_groupBoxCalibrate.Controls.Add(labelCalibYCount);
            m_groupBoxCalibrate.Controls.Add(labelCalibXCount);
            m_groupBoxCalibrate.Controls.Add(labelCalibYDistance);
            m_groupBoxCalibrate.Controls.Add(labelCalibXDistance);
            m_groupBoxCalibrate.Controls.Add(numUpDownCalibDistY);
            m_groupBoxCalibrate.Controls.Add(numUpDownCalibDistX);
            m_groupBoxCalibrate.Controls.Add(numUpDownCalibCountY);
            m_groupBoxCalibrate.Controls.Add(numUpDownCalibCountX);
            m_groupBoxCalibrate.Controls.Add(m_btnCalibrate);
            m_groupBoxCalibrate.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_groupBoxCalibrate.Font = new Font("Segoe UI", 9.0F);
            m_groupBoxCalibrate.ForeColor = System.Drawing.Color.Black;
            m_groupBoxCalibrate.FrameColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxCalibrate.IsLocalizable = true;
            m_groupBoxCalibrate.Location = new Point(8, 72);
            m_groupBoxCalibrate.LocKey = "GR_CALIBRATE";
            m_groupBoxCalibrate.Name = "m_groupBoxCalibrate";
            m_groupBoxCalibrate.Size = new Size(211, 247);
            m_groupBoxCalibrate.TabIndex = 6;
            m_groupBoxCalibrate.TabStop = false;
            m_groupBoxCalibrate.Text = "GR_CALIBRATE";
            m_groupBoxCalibrate.VisualTheme = StyleTheme.VistaAero;
            //
            // m_checkBoxRotateImage
            //
            this.m_checkBoxRotateImage.AutoSize = true;
            this.m_checkBoxRotateImage.BackColor = System.Drawing.Color.Transparent;
            this.m_checkBoxRotateImage.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.m_checkBoxRotateImage.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.m_checkBoxRotateImage.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_checkBoxRotateImage.Font = new Font("Segoe UI", 9.0F);
            this.m_checkBoxRotateImage.ForeColor = System.Drawing.Color.Black;
            this.m_checkBoxRotateImage.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_checkBoxRotateImage.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_checkBoxRotateImage.IsLocalizable = true;
            this.m_checkBoxRotateImage.Location = new Point(107, 159);
            this.m_checkBoxRotateImage.LocKey = "";
            this.m_checkBoxRotateImage.Name = "m_checkBoxRotateImage";
            this.m_checkBoxRotateImage.Size = new Size(99, 25);
            this.m_checkBoxRotateImage.TabIndex = 37;
            this.m_checkBoxRotateImage.Text = "Rotate image";
            this.m_checkBoxRotateImage.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_checkBoxRotateImage.UseVisualStyleBackColor = false;
            this.m_checkBoxRotateImage.VisualTheme = StyleTheme.VistaAero;
            this.m_checkBoxRotateImage.CheckedChanged += new EventHandler(this.checkBoxRotateImage_CheckedChanged);
            //
            // checkBoxShadingCorr
            //
            this.checkBoxShadingCorr.AutoSize = true;
            this.checkBoxShadingCorr.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxShadingCorr.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.checkBoxShadingCorr.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.checkBoxShadingCorr.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.checkBoxShadingCorr.Font = new Font("Segoe UI", 9.0F);
            this.checkBoxShadingCorr.ForeColor = System.Drawing.Color.Black;
            this.checkBoxShadingCorr.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.checkBoxShadingCorr.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.checkBoxShadingCorr.IsLocalizable = true;
            this.checkBoxShadingCorr.Location = new Point(11, 159);
            this.checkBoxShadingCorr.LocKey = "";
            this.checkBoxShadingCorr.Name = "checkBoxShadingCorr";
            this.checkBoxShadingCorr.Size = new Size(99, 25);
            this.checkBoxShadingCorr.TabIndex = 29;
            this.checkBoxShadingCorr.Text = "Shading corr.";
            this.checkBoxShadingCorr.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.checkBoxShadingCorr.UseVisualStyleBackColor = false;
            this.checkBoxShadingCorr.Visible = false;
            this.checkBoxShadingCorr.VisualTheme = StyleTheme.VistaAero;
            this.checkBoxShadingCorr.CheckedChanged += new EventHandler(this.checkBoxShadingCorr_CheckedChanged);
            //
            // labelEliminateDotSize
            //
            this.labelEliminateDotSize.BackColor = System.Drawing.Color.Transparent;
            this.labelEliminateDotSize.Font = new Font("Segoe UI", 9.0F);
            this.labelEliminateDotSize.ForeColor = System.Drawing.Color.Black;
            this.labelEliminateDotSize.IsLocalizable = true;
            this.labelEliminateDotSize.LabelType = LabelType.Label;
            this.labelEliminateDotSize.Location = new Point(8, 133);
            this.labelEliminateDotSize.LocKey = "";
            this.labelEliminateDotSize.Name = "labelEliminateDotSize";
            this.labelEliminateDotSize.Size = new Size(122, 23);
            this.labelEliminateDotSize.TabIndex = 35;
            this.labelEliminateDotSize.Text = "Dot size";
            this.labelEliminateDotSize.TextAlign = ContentAlignment.MiddleLeft;
            this.labelEliminateDotSize.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelEliminateDotSize.UseScrollBar = false;
            this.labelEliminateDotSize.Visible = false;
            this.labelEliminateDotSize.VisualTheme = StyleTheme.VistaAero;
            //
            // numericUpDownEliminateDotSize
            //
            this.numericUpDownEliminateDotSize.Location = new Point(136, 131);
            this.numericUpDownEliminateDotSize.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownEliminateDotSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEliminateDotSize.Name = "numericUpDownEliminateDotSize";
            this.numericUpDownEliminateDotSize.Size = new Size(57, 23);
            this.numericUpDownEliminateDotSize.TabIndex = 36;
            this.numericUpDownEliminateDotSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEliminateDotSize.Visible = false;
            this.numericUpDownEliminateDotSize.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.numericUpDownEliminateDotSize.ValueChanged += new EventHandler(this.numericUpDownEliminateDotSize_ValueChanged);
            //
            // labelCalibYCount
            //
            this.labelCalibYCount.BackColor = System.Drawing.Color.Transparent;
            this.labelCalibYCount.Font = new Font("Segoe UI", 9.0F);
            this.labelCalibYCount.ForeColor = System.Drawing.Color.Black;
            this.labelCalibYCount.IsLocalizable = true;
            this.labelCalibYCount.LabelType = LabelType.Label;
            this.labelCalibYCount.Location = new Point(8, 133);
            this.labelCalibYCount.LocKey = "LBL_YCOUNT";
            this.labelCalibYCount.Name = "labelCalibYCount";
            this.labelCalibYCount.Size = new Size(122, 23);
            this.labelCalibYCount.TabIndex = 9;
            this.labelCalibYCount.Text = "LBL_YCOUNT";
            this.labelCalibYCount.TextAlign = ContentAlignment.MiddleLeft;
            this.labelCalibYCount.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelCalibYCount.UseScrollBar = false;
            this.labelCalibYCount.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelCalibXCount
            //
            this.labelCalibXCount.BackColor = System.Drawing.Color.Transparent;
            this.labelCalibXCount.Font = new Font("Segoe UI", 9.0F);
            this.labelCalibXCount.ForeColor = System.Drawing.Color.Black;
            this.labelCalibXCount.IsLocalizable = true;
            this.labelCalibXCount.LabelType = LabelType.Label;
            this.labelCalibXCount.Location = new Point(8, 98);
            this.labelCalibXCount.LocKey = "LBL_XCOUNT";
            this.labelCalibXCount.Name = "labelCalibXCount";
            this.labelCalibXCount.Size = new Size(122, 23);
            this.labelCalibXCount.TabIndex = 7;
            this.labelCalibXCount.Text = "LBL_XCOUNT";
            this.labelCalibXCount.TextAlign = ContentAlignment.MiddleLeft;
            this.labelCalibXCount.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelCalibXCount.UseScrollBar = false;
            this.labelCalibXCount.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelCalibYDistance
            //
            this.labelCalibYDistance.BackColor = System.Drawing.Color.Transparent;
            this.labelCalibYDistance.Font = new Font("Segoe UI", 9.0F);
            this.labelCalibYDistance.ForeColor = System.Drawing.Color.Black;
            this.labelCalibYDistance.IsLocalizable = true;
            this.labelCalibYDistance.LabelType = LabelType.Label;
            this.labelCalibYDistance.Location = new Point(8, 63);
            this.labelCalibYDistance.LocKey = "LBL_YDISTANCE";
            this.labelCalibYDistance.Name = "labelCalibYDistance";
            this.labelCalibYDistance.Size = new Size(122, 23);
            this.labelCalibYDistance.TabIndex = 3;
            this.labelCalibYDistance.Text = "LBL_YDISTANCE";
            this.labelCalibYDistance.TextAlign = ContentAlignment.MiddleLeft;
            this.labelCalibYDistance.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelCalibYDistance.UseScrollBar = false;
            this.labelCalibYDistance.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelCalibXDistance
            //
            this.labelCalibXDistance.BackColor = System.Drawing.Color.Transparent;
            this.labelCalibXDistance.Font = new Font("Segoe UI", 9.0F);
            this.labelCalibXDistance.ForeColor = System.Drawing.Color.Black;
            this.labelCalibXDistance.IsLocalizable = true;
            this.labelCalibXDistance.LabelType = LabelType.Label;
            this.labelCalibXDistance.Location = new Point(8, 28);
            this.labelCalibXDistance.LocKey = "LBL_XDISTANCE";
            this.labelCalibXDistance.Name = "labelCalibXDistance";
            this.labelCalibXDistance.Size = new Size(122, 23);
            this.labelCalibXDistance.TabIndex = 1;
            this.labelCalibXDistance.Text = "LBL_XDISTANCE";
            this.labelCalibXDistance.TextAlign = ContentAlignment.MiddleLeft;
            this.labelCalibXDistance.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelCalibXDistance.UseScrollBar = false;
            this.labelCalibXDistance.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // numUpDownCalibDistY
            //
            this.numUpDownCalibDistY.BackColor = System.Drawing.Color.White;
            this.numUpDownCalibDistY.DecimalPlaces = 2;
            this.numUpDownCalibDistY.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.numUpDownCalibDistY.ForeColor = System.Drawing.Color.Black;
            this.numUpDownCalibDistY.Location = new Point(136, 63);
            this.numUpDownCalibDistY.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numUpDownCalibDistY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numUpDownCalibDistY.Name = "numUpDownCalibDistY";
            this.numUpDownCalibDistY.Size = new Size(58, 23);
            this.numUpDownCalibDistY.TabIndex = 4;
            this.numUpDownCalibDistY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownCalibDistY.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.numUpDownCalibDistY.ValueChanged += new EventHandler(this.numUpDownCalibDistY_ValueChanged);
            //
            // numUpDownCalibDistX
            //
            this.numUpDownCalibDistX.BackColor = System.Drawing.Color.White;
            this.numUpDownCalibDistX.DecimalPlaces = 2;
            this.numUpDownCalibDistX.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.numUpDownCalibDistX.ForeColor = System.Drawing.Color.Black;
            this.numUpDownCalibDistX.Location = new Point(136, 28);
            this.numUpDownCalibDistX.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numUpDownCalibDistX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numUpDownCalibDistX.Name = "numUpDownCalibDistX";
            this.numUpDownCalibDistX.Size = new Size(58, 23);
            this.numUpDownCalibDistX.TabIndex = 2;
            this.numUpDownCalibDistX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownCalibDistX.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.numUpDownCalibDistX.ValueChanged += new EventHandler(this.numUpDownCalibDistX_ValueChanged);
            //
            // numUpDownCalibCountY
            //
            this.numUpDownCalibCountY.BackColor = System.Drawing.Color.White;
            this.numUpDownCalibCountY.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.numUpDownCalibCountY.ForeColor = System.Drawing.Color.Black;
            this.numUpDownCalibCountY.Location = new Point(136, 133);
            this.numUpDownCalibCountY.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numUpDownCalibCountY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownCalibCountY.Name = "numUpDownCalibCountY";
            this.numUpDownCalibCountY.Size = new Size(57, 23);
            this.numUpDownCalibCountY.TabIndex = 10;
            this.numUpDownCalibCountY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownCalibCountY.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.numUpDownCalibCountY.ValueChanged += new EventHandler(this.numUpDownCalibCountY_ValueChanged);
            //
            // numUpDownCalibCountX
            //
            this.numUpDownCalibCountX.BackColor = System.Drawing.Color.White;
            this.numUpDownCalibCountX.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.numUpDownCalibCountX.ForeColor = System.Drawing.Color.Black;
            this.numUpDownCalibCountX.Location = new Point(136, 98);
            this.numUpDownCalibCountX.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numUpDownCalibCountX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownCalibCountX.Name = "numUpDownCalibCountX";
            this.numUpDownCalibCountX.Size = new Size(57, 23);
            this.numUpDownCalibCountX.TabIndex = 8;
            this.numUpDownCalibCountX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownCalibCountX.VisualTheme = StyleTheme.VistaAero_NoIcons;
            this.numUpDownCalibCountX.ValueChanged += new EventHandler(this.numUpDownCalibCountX_ValueChanged);
            //
            // m_btnCalibrate
            //
            m_btnCalibrate.AutoSize = true;
            m_btnCalibrate.BackColor = System.Drawing.Color.Transparent;
            m_btnCalibrate.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_btnCalibrate.FillColor = System.Drawing.Color.White;
            m_btnCalibrate.Font = new Font("Segoe UI", 9F);
            m_btnCalibrate.ForeColor = System.Drawing.Color.Black;
            m_btnCalibrate.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            m_btnCalibrate.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            m_btnCalibrate.IsLocalizable = true;
            m_btnCalibrate.Location = new Point(11, 198);
            m_btnCalibrate.LocKey = "BTN_CALIBRATE";
            m_btnCalibrate.Name = "m_btnCalibrate";
            m_btnCalibrate.PrimaryButton = false;
            m_btnCalibrate.Size = new Size(160, 27);
            m_btnCalibrate.SizePolicy = CProButtonStdWidth.ButtonStd_Medium;
            m_btnCalibrate.TabIndex = 0;
            m_btnCalibrate.Text = "BTN_CALIBRATE";
            m_btnCalibrate.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            m_btnCalibrate.UseVisualStyleBackColor = false;
            m_btnCalibrate.VisualTheme = StyleTheme.VistaAero;
            m_btnCalibrate.Click += new EventHandler(this.m_btnCalibrate_Click);
            //
            // m_textBoxCalibX
            //
            m_textBoxCalibX.Location = new Point(8, 46);
            m_textBoxCalibX.Name = "m_textBoxCalibX";
            m_textBoxCalibX.Size = new Size(56, 23);
            m_textBoxCalibX.TabIndex = 1;
            m_textBoxCalibX.TextChanged += new EventHandler(this.TextBoxCalibFactorX_TextChanged);
            //
            // m_textBoxCalibAngle
            //
            m_textBoxCalibAngle.Location = new Point(144, 46);
            m_textBoxCalibAngle.Name = "m_textBoxCalibAngle";
            m_textBoxCalibAngle.Size = new Size(56, 23);
            m_textBoxCalibAngle.TabIndex = 5;
            m_textBoxCalibAngle.TextChanged += new EventHandler(this.TextBoxCalibAngle_TextChanged);
            //
            // labelCalibAngle
            //
            this.labelCalibAngle.BackColor = System.Drawing.Color.Transparent;
            this.labelCalibAngle.Font = new Font("Segoe UI", 9.0F);
            this.labelCalibAngle.ForeColor = System.Drawing.Color.Black;
            this.labelCalibAngle.IsLocalizable = true;
            this.labelCalibAngle.LabelType = LabelType.Label;
            this.labelCalibAngle.Location = new Point(144, 26);
            this.labelCalibAngle.LocKey = "LBL_ANGLE";
            this.labelCalibAngle.Name = "labelCalibAngle";
            this.labelCalibAngle.Size = new Size(55, 17);
            this.labelCalibAngle.TabIndex = 4;
            this.labelCalibAngle.Text = "LBL_ANGLE";
            this.labelCalibAngle.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelCalibAngle.UseScrollBar = false;
            this.labelCalibAngle.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // m_textBoxCalibY
            //
            m_textBoxCalibY.Location = new Point(76, 46);
            m_textBoxCalibY.Name = "m_textBoxCalibY";
            m_textBoxCalibY.Size = new Size(56, 23);
            m_textBoxCalibY.TabIndex = 3;
            m_textBoxCalibY.TextChanged += new EventHandler(this.TextBoxCalibFactorY_TextChanged);
            //
            // labelCalibY
            //
            this.labelCalibY.BackColor = System.Drawing.Color.Transparent;
            this.labelCalibY.Font = new Font("Segoe UI", 9.0F);
            this.labelCalibY.ForeColor = System.Drawing.Color.Black;
            this.labelCalibY.IsLocalizable = true;
            this.labelCalibY.LabelType = LabelType.Label;
            this.labelCalibY.Location = new Point(76, 26);
            this.labelCalibY.LocKey = "LBL_Y";
            this.labelCalibY.Name = "labelCalibY";
            this.labelCalibY.Size = new Size(55, 17);
            this.labelCalibY.TabIndex = 2;
            this.labelCalibY.Text = "LBL_Y";
            this.labelCalibY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelCalibY.UseScrollBar = false;
            this.labelCalibY.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // labelCalibX
            //
            this.labelCalibX.BackColor = System.Drawing.Color.Transparent;
            this.labelCalibX.Font = new Font("Segoe UI", 9.0F);
            this.labelCalibX.ForeColor = System.Drawing.Color.Black;
            this.labelCalibX.IsLocalizable = true;
            this.labelCalibX.LabelType = LabelType.Label;
            this.labelCalibX.Location = new Point(8, 26);
            this.labelCalibX.LocKey = "LBL_X";
            this.labelCalibX.Name = "labelCalibX";
            this.labelCalibX.Size = new Size(55, 17);
            this.labelCalibX.TabIndex = 0;
            this.labelCalibX.Text = "LBL_X";
            this.labelCalibX.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelCalibX.UseScrollBar = false;
            this.labelCalibX.VisualTheme = StyleTheme.VistaAero_NoIcons;
            //
            // m_groupBoxParamSets
            //
            m_groupBoxParamSets.BackColor = System.Drawing.Color.Transparent;
            m_groupBoxParamSets.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxParamSets.Controls.Add(m_btnRemoveParamSet);
            m_groupBoxParamSets.Controls.Add(m_btnAddParamSet);
            m_groupBoxParamSets.Controls.Add(m_btnLoadAllParamSets);
            m_groupBoxParamSets.Controls.Add(m_btnSaveAllParamSets);
            m_groupBoxParamSets.Controls.Add(m_btnLoadParamSet);
            m_groupBoxParamSets.Controls.Add(m_btnSaveParamSet);
            m_groupBoxParamSets.Controls.Add(m_comboBoxParamSet);
            m_groupBoxParamSets.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_groupBoxParamSets.Font = new Font("Segoe UI", 9.0F);
            m_groupBoxParamSets.ForeColor = System.Drawing.Color.Black;
            m_groupBoxParamSets.FrameColor = System.Drawing.Color.FromArgb(165, 165, 165);
            m_groupBoxParamSets.IsLocalizable = true;
            m_groupBoxParamSets.Location = new Point(757, 229);
            m_groupBoxParamSets.LocKey = "GR_PARAMETERSETS";
            m_groupBoxParamSets.Name = "m_groupBoxParamSets";
            m_groupBoxParamSets.Size = new Size(224, 325);
            m_groupBoxParamSets.TabIndex = 1;
            m_groupBoxParamSets.TabStop = false;
            m_groupBoxParamSets.Text = "GR_PARAMETERSETS";
            m_groupBoxParamSets.VisualTheme = StyleTheme.VistaAero;
            //
            // m_btnRemoveParamSet
            //
            m_btnRemoveParamSet.AutoSize = true;
            m_btnRemoveParamSet.BackColor = System.Drawing.Color.Transparent;
            m_btnRemoveParamSet.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_btnRemoveParamSet.FillColor = System.Drawing.Color.White;
            m_btnRemoveParamSet.Font = new Font("Segoe UI", 9F);
            m_btnRemoveParamSet.ForeColor = System.Drawing.Color.Black;
            m_btnRemoveParamSet.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            m_btnRemoveParamSet.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            m_btnRemoveParamSet.IsLocalizable = true;
            m_btnRemoveParamSet.Location = new Point(6, 214);
            m_btnRemoveParamSet.LocKey = "";
            m_btnRemoveParamSet.Name = "m_btnRemoveParamSet";
            m_btnRemoveParamSet.PrimaryButton = false;
            m_btnRemoveParamSet.Size = new Size(80, 25);
            m_btnRemoveParamSet.SizePolicy = CProButtonStdWidth.ButtonStd_Medium_2;
            m_btnRemoveParamSet.TabIndex = 6;
            m_btnRemoveParamSet.Text = "Remove";
            m_btnRemoveParamSet.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            m_btnRemoveParamSet.UseVisualStyleBackColor = false;
            m_btnRemoveParamSet.Visible = false;
            m_btnRemoveParamSet.VisualTheme = StyleTheme.VistaAero;
            m_btnRemoveParamSet.Click += new EventHandler(this.RemoveParamSet_Click);
            //
            // m_btnAddParamSet
            //
            m_btnAddParamSet.AutoSize = true;
            m_btnAddParamSet.BackColor = System.Drawing.Color.Transparent;
            m_btnAddParamSet.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_btnAddParamSet.FillColor = System.Drawing.Color.White;
            m_btnAddParamSet.Font = new Font("Segoe UI", 9F);
            m_btnAddParamSet.ForeColor = System.Drawing.Color.Black;
            m_btnAddParamSet.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            m_btnAddParamSet.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            m_btnAddParamSet.IsLocalizable = true;
            m_btnAddParamSet.Location = new Point(6, 55);
            m_btnAddParamSet.LocKey = "BTN_ADD";
            m_btnAddParamSet.Name = "m_btnAddParamSet";
            m_btnAddParamSet.PrimaryButton = false;
            m_btnAddParamSet.Size = new Size(120, 25);
            m_btnAddParamSet.SizePolicy = CProButtonStdWidth.ButtonStd_Width120;
            m_btnAddParamSet.TabIndex = 1;
            m_btnAddParamSet.Text = "BTN_ADD";
            m_btnAddParamSet.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            m_btnAddParamSet.UseVisualStyleBackColor = false;
            m_btnAddParamSet.VisualTheme = StyleTheme.VistaAero;
            m_btnAddParamSet.Click += new EventHandler(this.ButtonAddParamSet_Click);
            //
            // m_btnLoadAllParamSets
            //
            m_btnLoadAllParamSets.AutoSize = true;
            m_btnLoadAllParamSets.BackColor = System.Drawing.Color.Transparent;
            m_btnLoadAllParamSets.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_btnLoadAllParamSets.FillColor = System.Drawing.Color.White;
            m_btnLoadAllParamSets.Font = new Font("Segoe UI", 9F);
            m_btnLoadAllParamSets.ForeColor = System.Drawing.Color.Black;
            m_btnLoadAllParamSets.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            m_btnLoadAllParamSets.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            m_btnLoadAllParamSets.IsLocalizable = true;
            m_btnLoadAllParamSets.Location = new Point(6, 142);
            m_btnLoadAllParamSets.LocKey = "BTN_LOADALL";
            m_btnLoadAllParamSets.Name = "m_btnLoadAllParamSets";
            m_btnLoadAllParamSets.PrimaryButton = false;
            m_btnLoadAllParamSets.Size = new Size(120, 25);
            m_btnLoadAllParamSets.SizePolicy = CProButtonStdWidth.ButtonStd_Width120;
            m_btnLoadAllParamSets.TabIndex = 5;
            m_btnLoadAllParamSets.Text = "BTN_LOADALL";
            m_btnLoadAllParamSets.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            m_btnLoadAllParamSets.UseVisualStyleBackColor = false;
            m_btnLoadAllParamSets.VisualTheme = StyleTheme.VistaAero;
            m_btnLoadAllParamSets.Click += new EventHandler(this.ButtonLoadAllParamSets_Click);
            //
            // m_btnSaveAllParamSets
            //
            m_btnSaveAllParamSets.AutoSize = true;
            m_btnSaveAllParamSets.BackColor = System.Drawing.Color.Transparent;
            m_btnSaveAllParamSets.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_btnSaveAllParamSets.FillColor = System.Drawing.Color.White;
            m_btnSaveAllParamSets.Font = new Font("Segoe UI", 9F);
            m_btnSaveAllParamSets.ForeColor = System.Drawing.Color.Black;
            m_btnSaveAllParamSets.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            m_btnSaveAllParamSets.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            m_btnSaveAllParamSets.IsLocalizable = true;
            m_btnSaveAllParamSets.Location = new Point(6, 171);
            m_btnSaveAllParamSets.LocKey = "BTN_SAVEALL";
            m_btnSaveAllParamSets.Name = "m_btnSaveAllParamSets";
            m_btnSaveAllParamSets.PrimaryButton = false;
            m_btnSaveAllParamSets.Size = new Size(120, 25);
            m_btnSaveAllParamSets.SizePolicy = CProButtonStdWidth.ButtonStd_Width120;
            m_btnSaveAllParamSets.TabIndex = 3;
            m_btnSaveAllParamSets.Text = "BTN_SAVEALL";
            m_btnSaveAllParamSets.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            m_btnSaveAllParamSets.UseVisualStyleBackColor = false;
            m_btnSaveAllParamSets.VisualTheme = StyleTheme.VistaAero;
            m_btnSaveAllParamSets.Click += new EventHandler(this.ButtonSaveAllParamSets_Click);
            //
            // m_btnLoadParamSet
            //
            m_btnLoadParamSet.AutoSize = true;
            m_btnLoadParamSet.BackColor = System.Drawing.Color.Transparent;
            m_btnLoadParamSet.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_btnLoadParamSet.FillColor = System.Drawing.Color.White;
            m_btnLoadParamSet.Font = new Font("Segoe UI", 9F);
            m_btnLoadParamSet.ForeColor = System.Drawing.Color.Black;
            m_btnLoadParamSet.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            m_btnLoadParamSet.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            m_btnLoadParamSet.IsLocalizable = true;
            m_btnLoadParamSet.Location = new Point(6, 84);
            m_btnLoadParamSet.LocKey = "BTN_LOAD";
            m_btnLoadParamSet.Name = "m_btnLoadParamSet";
            m_btnLoadParamSet.PrimaryButton = false;
            m_btnLoadParamSet.Size = new Size(120, 25);
            m_btnLoadParamSet.SizePolicy = CProButtonStdWidth.ButtonStd_Width120;
            m_btnLoadParamSet.TabIndex = 4;
            m_btnLoadParamSet.Text = "BTN_LOAD";
            m_btnLoadParamSet.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            m_btnLoadParamSet.UseVisualStyleBackColor = false;
            m_btnLoadParamSet.VisualTheme = StyleTheme.VistaAero;
            m_btnLoadParamSet.Click += new EventHandler(this.ButtonLoadParamSet_Click);
            //
            // m_btnSaveParamSet
            //
            m_btnSaveParamSet.AutoSize = true;
            m_btnSaveParamSet.BackColor = System.Drawing.Color.Transparent;
            m_btnSaveParamSet.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            m_btnSaveParamSet.FillColor = System.Drawing.Color.White;
            m_btnSaveParamSet.Font = new Font("Segoe UI", 9F);
            m_btnSaveParamSet.ForeColor = System.Drawing.Color.Black;
            m_btnSaveParamSet.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            m_btnSaveParamSet.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            m_btnSaveParamSet.IsLocalizable = true;
            m_btnSaveParamSet.Location = new Point(6, 113);
            m_btnSaveParamSet.LocKey = "BTN_SAVE";
            m_btnSaveParamSet.Name = "m_btnSaveParamSet";
            m_btnSaveParamSet.PrimaryButton = false;
            m_btnSaveParamSet.Size = new Size(120, 25);
            m_btnSaveParamSet.SizePolicy = CProButtonStdWidth.ButtonStd_Width120;
            m_btnSaveParamSet.TabIndex = 2;
            m_btnSaveParamSet.Text = "BTN_SAVE";
            m_btnSaveParamSet.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            m_btnSaveParamSet.UseVisualStyleBackColor = false;
            m_btnSaveParamSet.VisualTheme = StyleTheme.VistaAero;
            m_btnSaveParamSet.Click += new EventHandler(this.ButtonSaveParamSet_Click);
            //
            // m_comboBoxParamSet
            //
            this.m_comboBoxParamSet.BackColor = System.Drawing.SystemColors.Control;
            this.m_comboBoxParamSet.DrawMode = DrawMode.OwnerDrawVariable;
            this.m_comboBoxParamSet.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_comboBoxParamSet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_comboBoxParamSet.FormattingEnabled = true;
            this.m_comboBoxParamSet.Location = new Point(8, 28);
            this.m_comboBoxParamSet.Name = "m_comboBoxParamSet";
            this.m_comboBoxParamSet.Size = new Size(212, 21);
            this.m_comboBoxParamSet.TabIndex = 0;
            this.m_comboBoxParamSet.VisualTheme = StyleTheme.VistaAero_CmBox;
            this.m_comboBoxParamSet.SelectionChangeCommitted += new EventHandler(this.ComboBoxParamSets_SelChangedCommited);
            this.m_comboBoxParamSet.SelectedIndexChanged += new EventHandler(this.onParaSetChanged);
            //
            // groupBoxDSCamSelection
            //
            groupBoxDSCamSelection.BackColor = System.Drawing.Color.Transparent;
            groupBoxDSCamSelection.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            groupBoxDSCamSelection.Controls.Add(buttonSelectDSCam);
            groupBoxDSCamSelection.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            groupBoxDSCamSelection.Font = new Font("Segoe UI", 9.0F);
            groupBoxDSCamSelection.ForeColor = System.Drawing.Color.Black;
            groupBoxDSCamSelection.FrameColor = System.Drawing.Color.FromArgb(165, 165, 165);
            groupBoxDSCamSelection.IsLocalizable = true;
            groupBoxDSCamSelection.Location = new Point(3, 560);
            groupBoxDSCamSelection.LocKey = "GR_DSCAMSELECTION";
            groupBoxDSCamSelection.Name = "groupBoxDSCamSelection";
            groupBoxDSCamSelection.Size = new Size(277, 47);
            groupBoxDSCamSelection.TabIndex = 8;
            groupBoxDSCamSelection.TabStop = false;
            groupBoxDSCamSelection.Text = "GR_DSCAMSELECTION";
            groupBoxDSCamSelection.VisualTheme = StyleTheme.VistaAero;
            //
            // buttonSelectDSCam
            //
            buttonSelectDSCam.BackColor = System.Drawing.Color.Transparent;
            buttonSelectDSCam.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            buttonSelectDSCam.FillColor = System.Drawing.Color.White;
            buttonSelectDSCam.Font = new Font("Segoe UI", 9F);
            buttonSelectDSCam.ForeColor = System.Drawing.Color.Black;
            buttonSelectDSCam.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            buttonSelectDSCam.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            buttonSelectDSCam.IsLocalizable = true;
            buttonSelectDSCam.Location = new Point(15, 14);
            buttonSelectDSCam.LocKey = "BTN_SELECT";
            buttonSelectDSCam.Name = "buttonSelectDSCam";
            buttonSelectDSCam.PrimaryButton = false;
            buttonSelectDSCam.Size = new Size(160, 28);
            buttonSelectDSCam.SizePolicy = CProButtonStdWidth.ButtonStd_Medium;
            buttonSelectDSCam.TabIndex = 6;
            buttonSelectDSCam.Text = "BTN_SELECT";
            buttonSelectDSCam.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            buttonSelectDSCam.UseVisualStyleBackColor = false;
            buttonSelectDSCam.VisualTheme = StyleTheme.VistaAero;
            buttonSelectDSCam.Click += new EventHandler(this.buttonSelectDSCam_Click);
            //
            // GALDELIOCamCtrlDlg
            //
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new Size(995, 658);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LocKey = "MSG_LPKFCAMCTRLDLG";
            Name = "GALDELIOCamCtrlDlg";
            ShowIcon = false;
            Text = "MSG_LPKFCAMCTRLDLG";
            Load += new EventHandler(this.OnLoad);
            CloserPressed += new EventHandler<EventArgs>(this.buttonClose_Click);
            myBaseMainPanel.ResumeLayout(false);
            m_groupBoxCamControl.ResumeLayout(false);
            m_groupBoxCamControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGainGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGainBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGainRed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGammaCorr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownSharpness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownBacklightComp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownWhiteBalance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownExposure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownBrightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackbarBrightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarExposure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarGammaCorr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarSharpness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarWhiteBalance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackBarBacklightComp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_trackbarGain)).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            m_groupBoxOperationMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownFramerate)).EndInit();
            m_groupBoxExternalControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_trackBarLighting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownAperture)).EndInit();
            m_groupBoxROI.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownROISizeY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownROISizeX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownROIOffsY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numUpDownROIOffsX)).EndInit();
            m_groupBoxCalibration.ResumeLayout(false);
            m_groupBoxCalibration.PerformLayout();
            m_groupBoxCalibrate.ResumeLayout(false);
            m_groupBoxCalibrate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownEliminateDotSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numUpDownCalibDistY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numUpDownCalibDistX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numUpDownCalibCountY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numUpDownCalibCountX)).EndInit();
            m_groupBoxParamSets.ResumeLayout(false);
            m_groupBoxParamSets.PerformLayout();
            groupBoxDSCamSelection.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
