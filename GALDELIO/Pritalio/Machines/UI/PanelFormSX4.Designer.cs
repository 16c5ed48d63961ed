#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Emgu.CV;
using Emgu.CV.UI;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;

#endregion

namespace GALDELIO.Pritalio.Machines.UI
{
  /// <summary>
  /// Dialog for CCD camera panel utilization, adjustment, position offset correction .
  /// </summary>
  public partial class PanelFormSX4 : Form
  {
    #region Methods

    /// <summary>
    /// Builds the tab pages; numeric fields stay under BeginInit until EndInit, so Maximum limits
    /// (70 for ranges, 2 for step sizes) apply together.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new
          System.ComponentModel.ComponentResourceManager(typeof(PanelFormSX4));
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.m_button_SNAP = new System.Windows.Forms.Button();
      this.commandBox = new System.Windows.Forms.TextBox();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.buttonWarmup = new System.Windows.Forms.Button();
      this.buttonTrackCameraTemp = new System.Windows.Forms.Button();
      this.buttonLaserPower = new System.Windows.Forms.Button();
      this.buttonStatus = new System.Windows.Forms.Button();
      this.buttonEL1 = new System.Windows.Forms.Button();
      this.buttonEL = new System.Windows.Forms.Button();
      this.buttonDL = new System.Windows.Forms.Button();
      this.buttonLDO1 = new System.Windows.Forms.Button();
      this.buttonLDO0 = new System.Windows.Forms.Button();
      this.buttonLP1 = new System.Windows.Forms.Button();
      this.buttonLP0 = new System.Windows.Forms.Button();
      this.button1 = new System.Windows.Forms.Button();
      this.textBox1 = new System.Windows.Forms.RichTextBox();
      this.imageBox1 = new Emgu.CV.UI.ImageBox();
      this.m_Button_StartParamFinder = new System.Windows.Forms.Button();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.textBox2 = new System.Windows.Forms.TextBox();
      this.imageBox2 = new Emgu.CV.UI.ImageBox();
      this.m_buttonQR = new System.Windows.Forms.Button();
      this.m_ButtonStopFinder = new System.Windows.Forms.Button();
      this.tabPage3 = new System.Windows.Forms.TabPage();
      this.label16 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.numericUpDownExposureMin = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownLightMin = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownBrightnessMax = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownBrightnessMin = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownExposureMax = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownGainMin = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownGainMax = new System.Windows.Forms.NumericUpDown();
      this.checkBoxLC = new System.Windows.Forms.CheckBox();
      this.numericUpDownLightMax = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownExposureCurrent = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownLightCurrent = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownExposureStepsize = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownGainStepsize = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownLightStepsize = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownGainCurrent = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownBrightnessCurrent = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownBrightnessStepsize = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown20 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown21 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown22 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown23 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown24 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown25 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown26 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown27 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown28 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown29 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown30 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown31 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown32 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown33 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown34 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown35 = new System.Windows.Forms.NumericUpDown();
      this.tabControl1.SuspendLayout();
      this.tabPage2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).BeginInit();
      this.tabPage1.SuspendLayout();
      this.tabPage3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightnessMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightnessMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureCurrent)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightCurrent)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureStepsize)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainStepsize)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightStepsize)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainCurrent)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightnessCurrent)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightnessStepsize)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown20)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown21)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown22)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown23)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown24)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown25)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown26)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown27)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown28)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown29)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown30)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown31)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown32)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown33)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown34)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown35)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageBox2)).BeginInit();
      this.SuspendLayout();
      // 
      // checkBox1
      // 
      this.checkBox1.AutoSize = true;
      this.checkBox1.Checked = true;
      this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBox1.Location = new System.Drawing.Point(596, 359);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(117, 17);
      this.checkBox1.TabIndex = 22;
      this.checkBox1.Text = CoreStrings.L_AUTOREFRESHCAMERAIMG_TXT;
      this.checkBox1.UseVisualStyleBackColor = true;
      // 
      // m_button_SNAP
      // 
      this.m_button_SNAP.BackColor = System.Drawing.SystemColors.Control;
      this.m_button_SNAP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_button_SNAP.Location = new System.Drawing.Point(594, 7);
      this.m_button_SNAP.Name = "m_button_SNAP";
      this.m_button_SNAP.Size = new System.Drawing.Size(262, 50);
      this.m_button_SNAP.TabIndex = 3;
      this.m_button_SNAP.Text = CoreStrings.L_SCANCAMERAIMG_TXT;
      this.m_button_SNAP.UseVisualStyleBackColor = false;
      this.m_button_SNAP.Click += new System.EventHandler(this.m_button_SNAP_Click);
      // 
      // commandBox
      // 
      this.commandBox.AcceptsReturn = true;
      this.commandBox.Location = new System.Drawing.Point(179, 286);
      this.commandBox.Name = "commandBox";
      this.commandBox.Size = new System.Drawing.Size(183, 20);
      this.commandBox.TabIndex = 12;
      this.commandBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.commandBox_KeyPress);
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage3);
      this.tabControl1.Location = new System.Drawing.Point(13, 100);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(873, 543);
      this.tabControl1.TabIndex = 16;
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.textBox1);
      this.tabPage1.Controls.Add(this.checkBoxLC);
      this.tabPage1.Controls.Add(this.label1);
      this.tabPage1.Controls.Add(this.commandBox);
      this.tabPage1.Controls.Add(this.button1);
      this.tabPage1.Location = new System.Drawing.Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage1.Size = new System.Drawing.Size(865, 517);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = CoreStrings.L_PANELCONTROL_TXT;
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // propertyGrid1
      // 
      this.propertyGrid1.Location = new System.Drawing.Point(596, 94);
      this.propertyGrid1.Name = "propertyGrid1";
      this.propertyGrid1.Size = new System.Drawing.Size(263, 246);
      this.propertyGrid1.TabIndex = 25;
      // 
      // comboBox1
      // 
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Location = new System.Drawing.Point(596, 64);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(121, 21);
      this.comboBox1.TabIndex = 26;
      this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
      // 
      // buttonWarmup
      // 
      this.buttonWarmup.Location = new System.Drawing.Point(13, 71);
      this.buttonWarmup.Name = "buttonWarmup";
      this.buttonWarmup.Size = new System.Drawing.Size(183, 23);
      this.buttonWarmup.TabIndex = 9;
      this.buttonWarmup.Text = CoreStrings.L_PANELPANELCAMWARMUP_BTN;
      this.buttonWarmup.UseVisualStyleBackColor = true;
      // 
      // buttonTrackCameraTemp
      // 
      this.buttonTrackCameraTemp.Location = new System.Drawing.Point(12, 12);
      this.buttonTrackCameraTemp.Name = "buttonTrackCameraTemp";
      this.buttonTrackCameraTemp.Size = new System.Drawing.Size(184, 23);
      this.buttonTrackCameraTemp.TabIndex = 1;
      this.buttonTrackCameraTemp.Text = CoreStrings.L_TRACKCAMTEMP_BTN;
      this.buttonTrackCameraTemp.UseVisualStyleBackColor = true;
      // 
      // buttonLaserPower
      // 
      this.buttonLaserPower.Location = new System.Drawing.Point(13, 42);
      this.buttonLaserPower.Name = "buttonLaserPower";
      this.buttonLaserPower.Size = new System.Drawing.Size(183, 23);
      this.buttonLaserPower.TabIndex = 2;
      this.buttonLaserPower.Text = CoreStrings.L_PANELLASERPOWER_BTN;
      this.buttonLaserPower.UseVisualStyleBackColor = true;
      // 
      // buttonStatus
      // 
      this.buttonStatus.Location = new System.Drawing.Point(391, 71);
      this.buttonStatus.Name = "buttonStatus";
      this.buttonStatus.Size = new System.Drawing.Size(183, 23);
      this.buttonStatus.TabIndex = 3;
      this.buttonStatus.Text = CoreStrings.L_SHOWCAMERASTATUS_BTN;
      this.buttonStatus.UseVisualStyleBackColor = true;
      // 
      // buttonEL1
      // 
      this.buttonEL1.Location = new System.Drawing.Point(391, 12);
      this.buttonEL1.Name = "buttonEL1";
      this.buttonEL1.Size = new System.Drawing.Size(183, 23);
      this.buttonEL1.TabIndex = 11;
      this.buttonEL1.TabStop = false;
      this.buttonEL1.Text = CoreStrings.L_PANELEL1_BTN;
      this.buttonEL1.UseVisualStyleBackColor = true;
      // 
      // buttonEL
      // 
      this.buttonEL.Location = new System.Drawing.Point(580, 12);
      this.buttonEL.Name = "buttonEL";
      this.buttonEL.Size = new System.Drawing.Size(183, 23);
      this.buttonEL.TabIndex = 4;
      this.buttonEL.Text = CoreStrings.L_PANELEL0_BTN;
      this.buttonEL.UseVisualStyleBackColor = true;
      // 
      // buttonDL
      // 
      this.buttonDL.Location = new System.Drawing.Point(391, 41);
      this.buttonDL.Name = "buttonDL";
      this.buttonDL.Size = new System.Drawing.Size(183, 23);
      this.buttonDL.TabIndex = 10;
      this.buttonDL.Text = CoreStrings.L_PANELDL_BTN;
      this.buttonDL.UseVisualStyleBackColor = true;
      // 
      // buttonLDO1
      // 
      this.buttonLDO1.Location = new System.Drawing.Point(202, 42);
      this.buttonLDO1.Name = "buttonLDO1";
      this.buttonLDO1.Size = new System.Drawing.Size(183, 23);
      this.buttonLDO1.TabIndex = 6;
      this.buttonLDO1.Text = CoreStrings.L_PANELLDO1_BTN;
      this.buttonLDO1.UseVisualStyleBackColor = true;
      // 
      // buttonLDO0
      // 
      this.buttonLDO0.Location = new System.Drawing.Point(202, 71);
      this.buttonLDO0.Name = "buttonLDO0";
      this.buttonLDO0.Size = new System.Drawing.Size(183, 23);
      this.buttonLDO0.TabIndex = 5;
      this.buttonLDO0.Text = CoreStrings.L_PANELLDO0_BTN;
      this.buttonLDO0.UseVisualStyleBackColor = true;
      // 
      // buttonLP1
      // 
      this.buttonLP1.Location = new System.Drawing.Point(580, 41);
      this.buttonLP1.Name = "buttonLP1";
      this.buttonLP1.Size = new System.Drawing.Size(184, 23);
      this.buttonLP1.TabIndex = 8;
      this.buttonLP1.Text = CoreStrings.L_PANELLP1_BTN;
      this.buttonLP1.UseVisualStyleBackColor = true;
      // 
      // buttonLP0
      // 
      this.buttonLP0.Location = new System.Drawing.Point(202, 12);
      this.buttonLP0.Name = "buttonLP0";
      this.buttonLP0.Size = new System.Drawing.Size(183, 23);
      this.buttonLP0.TabIndex = 7;
      this.buttonLP0.Text = CoreStrings.L_PANELLP0_BTN;
      this.buttonLP0.UseVisualStyleBackColor = true;
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(368, 283);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(183, 23);
      this.button1.TabIndex = 13;
      this.button1.Text = CoreStrings.L_PANELSENDCOMMAND_BTN;
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // textBox1
      // 
      this.textBox1.BackColor = System.Drawing.SystemColors.Window;
      this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox1.Location = new System.Drawing.Point(6, 3);
      this.textBox1.Name = "textBox1";
      this.textBox1.ReadOnly = true;
      this.textBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
      this.textBox1.Size = new System.Drawing.Size(545, 258);
      this.textBox1.TabIndex = 0;
      this.textBox1.Text = "";
      // 
      // imageBox1
      // 
      this.imageBox1.Location = new System.Drawing.Point(7, 7);
      this.imageBox1.Name = "imageBox1";
      this.imageBox1.Size = new System.Drawing.Size(580, 504);
      this.imageBox1.TabIndex = 2;
      this.imageBox1.TabStop = false;
      // 
      // m_Button_StartParamFinder
      // 
      this.m_Button_StartParamFinder.Location = new System.Drawing.Point(508, 300);
      this.m_Button_StartParamFinder.Name = "m_Button_StartParamFinder";
      this.m_Button_StartParamFinder.Size = new System.Drawing.Size(75, 23);
      this.m_Button_StartParamFinder.TabIndex = 43;
      this.m_Button_StartParamFinder.Text = CoreStrings.L_STARTPARAMETERFINDER_BTN;
      this.m_Button_StartParamFinder.UseVisualStyleBackColor = true;
      this.m_Button_StartParamFinder.Click += new System.EventHandler(this.m_Button_StartParamFinder_Click);
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.m_buttonQR);
      this.tabPage2.Controls.Add(this.comboBox1);
      this.tabPage2.Controls.Add(this.propertyGrid1);
      this.tabPage2.Controls.Add(this.textBox2);
      this.tabPage2.Controls.Add(this.label11);
      this.tabPage2.Controls.Add(this.checkBox1);
      this.tabPage2.Controls.Add(this.m_button_SNAP);
      this.tabPage2.Controls.Add(this.imageBox1);
      this.tabPage2.Location = new System.Drawing.Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(865, 517);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = CoreStrings.L_PANELPRITALIOIMAGE_TXT;
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // textBox2
      // 
      this.textBox2.Location = new System.Drawing.Point(593, 382);
      this.textBox2.Multiline = true;
      this.textBox2.Name = "textBox2";
      this.textBox2.Size = new System.Drawing.Size(262, 128);
      this.textBox2.TabIndex = 24;
      this.textBox2.Text = resources.GetString("textBox2.Text");
      // 
      // imageBox2
      // 
      this.imageBox2.Location = new System.Drawing.Point(0, 3);
      this.imageBox2.Name = "imageBox2";
      this.imageBox2.Size = new System.Drawing.Size(487, 336);
      this.imageBox2.TabIndex = 3;
      this.imageBox2.TabStop = false;
      // 
      // m_buttonQR
      // 
      this.m_buttonQR.Location = new System.Drawing.Point(820, 64);
      this.m_buttonQR.Name = "m_buttonQR";
      this.m_buttonQR.Size = new System.Drawing.Size(34, 21);
      this.m_buttonQR.TabIndex = 27;
      this.m_buttonQR.Text = CoreStrings.L_PANELQUICKREFRESHCAM_BTN;
      this.m_buttonQR.UseVisualStyleBackColor = true;
      this.m_buttonQR.Click += new System.EventHandler(this.m_buttonQR_Click);
      // 
      // m_ButtonStopFinder
      // 
      this.m_ButtonStopFinder.Location = new System.Drawing.Point(590, 300);
      this.m_ButtonStopFinder.Name = "m_ButtonStopFinder";
      this.m_ButtonStopFinder.Size = new System.Drawing.Size(75, 23);
      this.m_ButtonStopFinder.TabIndex = 44;
      this.m_ButtonStopFinder.Text = CoreStrings.L_STOPPARAMETERFINDER_BTN;
      this.m_ButtonStopFinder.UseVisualStyleBackColor = true;
      this.m_ButtonStopFinder.Click += new System.EventHandler(this.m_ButtonStopFinder_Click);
      // 
      // tabPage3
      // 
      this.tabPage3.Controls.Add(this.m_ButtonStopFinder);
      this.tabPage3.Controls.Add(this.m_Button_StartParamFinder);
      this.tabPage3.Controls.Add(this.label16);
      this.tabPage3.Controls.Add(this.label15);
      this.tabPage3.Controls.Add(this.label14);
      this.tabPage3.Controls.Add(this.label13);
      this.tabPage3.Controls.Add(this.label12);
      this.tabPage3.Controls.Add(this.label10);
      this.tabPage3.Controls.Add(this.label9);
      this.tabPage3.Controls.Add(this.numericUpDown32);
      this.tabPage3.Controls.Add(this.numericUpDown33);
      this.tabPage3.Controls.Add(this.numericUpDown34);
      this.tabPage3.Controls.Add(this.numericUpDown35);
      this.tabPage3.Controls.Add(this.numericUpDown28);
      this.tabPage3.Controls.Add(this.numericUpDown29);
      this.tabPage3.Controls.Add(this.numericUpDown30);
      this.tabPage3.Controls.Add(this.numericUpDown31);
      this.tabPage3.Controls.Add(this.numericUpDown24);
      this.tabPage3.Controls.Add(this.numericUpDown25);
      this.tabPage3.Controls.Add(this.numericUpDown26);
      this.tabPage3.Controls.Add(this.numericUpDown27);
      this.tabPage3.Controls.Add(this.numericUpDown20);
      this.tabPage3.Controls.Add(this.numericUpDown21);
      this.tabPage3.Controls.Add(this.numericUpDown22);
      this.tabPage3.Controls.Add(this.numericUpDown23);
      this.tabPage3.Controls.Add(this.numericUpDownGainMax);
      this.tabPage3.Controls.Add(this.numericUpDownGainStepsize);
      this.tabPage3.Controls.Add(this.numericUpDownGainMin);
      this.tabPage3.Controls.Add(this.numericUpDownGainCurrent);
      this.tabPage3.Controls.Add(this.numericUpDownExposureMax);
      this.tabPage3.Controls.Add(this.numericUpDownExposureStepsize);
      this.tabPage3.Controls.Add(this.numericUpDownLightStepsize);
      this.tabPage3.Controls.Add(this.numericUpDownBrightnessStepsize);
      this.tabPage3.Controls.Add(this.numericUpDownExposureMin);
      this.tabPage3.Controls.Add(this.numericUpDownExposureCurrent);
      this.tabPage3.Controls.Add(this.numericUpDownBrightnessMax);
      this.tabPage3.Controls.Add(this.numericUpDownBrightnessMin);
      this.tabPage3.Controls.Add(this.numericUpDownBrightnessCurrent);
      this.tabPage3.Controls.Add(this.numericUpDownLightMin);
      this.tabPage3.Controls.Add(this.numericUpDownLightMax);
      this.tabPage3.Controls.Add(this.numericUpDownLightCurrent);
      this.tabPage3.Controls.Add(this.imageBox2);
      this.tabPage3.Location = new System.Drawing.Point(4, 22);
      this.tabPage3.Name = "tabPage3";
      this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage3.Size = new System.Drawing.Size(865, 517);
      this.tabPage3.TabIndex = 2;
      this.tabPage3.Text = CoreStrings.L_PARAMETERFINDER_TXT;
      this.tabPage3.UseVisualStyleBackColor = true;
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(811, 83);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(51, 13);
      this.label12.TabIndex = 38;
      this.label12.Text = CoreStrings.L_LIGHTCONTROL_TXT;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(811, 35);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(30, 13);
      this.label9.TabIndex = 36;
      this.label9.Text = CoreStrings.L_EXPOSURE_TXT;
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new System.Drawing.Point(811, 57);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(56, 13);
      this.label10.TabIndex = 37;
      this.label10.Text = CoreStrings.L_BRIGHTNESS_TXT;
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label11.Location = new System.Drawing.Point(591, 343);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(53, 13);
      this.label11.TabIndex = 23;
      this.label11.Text = CoreStrings.L_COMMAND_TXT;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(78, 289);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(95, 13);
      this.label1.TabIndex = 14;
      this.label1.Text = CoreStrings.L_CAMERAIMAGEFIRSTROW_TXT;
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.Location = new System.Drawing.Point(811, 185);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(41, 13);
      this.label16.TabIndex = 42;
      this.label16.Text = CoreStrings.L_GAIN_TXT;
      // 
      // label15
      // 
      this.label15.AutoSize = true;
      this.label15.Location = new System.Drawing.Point(816, 161);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(41, 13);
      this.label15.TabIndex = 41;
      this.label15.Text = CoreStrings.L_SHUTTER_TXT;
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(802, 109);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(63, 13);
      this.label14.TabIndex = 40;
      this.label14.Text = "Gain";
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(810, 135);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(41, 13);
      this.label13.TabIndex = 39;
      this.label13.Text = CoreStrings.L_LIGHT_TXT;
      // 
      // numericUpDownExposureMin
      // 
      this.numericUpDownExposureMin.Location = new System.Drawing.Point(583, 81);
      this.numericUpDownExposureMin.Name = "numericUpDownExposureMin";
      this.numericUpDownExposureMin.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownExposureMin.TabIndex = 11;
      // 
      // numericUpDownLightMin
      // 
      this.numericUpDownLightMin.Location = new System.Drawing.Point(583, 29);
      this.numericUpDownLightMin.Name = "numericUpDownLightMin";
      this.numericUpDownLightMin.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownLightMin.TabIndex = 6;
      // 
      // numericUpDownBrightnessMax
      // 
      this.numericUpDownBrightnessMax.Location = new System.Drawing.Point(658, 55);
      this.numericUpDownBrightnessMax.Maximum = new decimal(new int[] {
            70,
            0,
            0,
            0});
      this.numericUpDownBrightnessMax.Name = "numericUpDownBrightnessMax";
      this.numericUpDownBrightnessMax.Size = new System.Drawing.Size(70, 20);
      this.numericUpDownBrightnessMax.TabIndex = 9;
      // 
      // numericUpDownBrightnessMin
      // 
      this.numericUpDownBrightnessMin.Location = new System.Drawing.Point(583, 55);
      this.numericUpDownBrightnessMin.Name = "numericUpDownBrightnessMin";
      this.numericUpDownBrightnessMin.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownBrightnessMin.TabIndex = 8;
      // 
      // numericUpDownExposureMax
      // 
      this.numericUpDownExposureMax.Location = new System.Drawing.Point(658, 81);
      this.numericUpDownExposureMax.Maximum = new decimal(new int[] {
            70,
            0,
            0,
            0});
      this.numericUpDownExposureMax.Name = "numericUpDownExposureMax";
      this.numericUpDownExposureMax.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownExposureMax.TabIndex = 15;
      // 
      // numericUpDownGainMin
      // 
      this.numericUpDownGainMin.Location = new System.Drawing.Point(583, 107);
      this.numericUpDownGainMin.Name = "numericUpDownGainMin";
      this.numericUpDownGainMin.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownGainMin.TabIndex = 17;
      // 
      // numericUpDownGainMax
      // 
      this.numericUpDownGainMax.Location = new System.Drawing.Point(658, 107);
      this.numericUpDownGainMax.Maximum = new decimal(new int[] {
            70,
            0,
            0,
            0});
      this.numericUpDownGainMax.Name = "numericUpDownGainMax";
      this.numericUpDownGainMax.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownGainMax.TabIndex = 19;
      // 
      // checkBoxLC
      // 
      this.checkBoxLC.AutoSize = true;
      this.checkBoxLC.Location = new System.Drawing.Point(6, 267);
      this.checkBoxLC.Name = "checkBoxLC";
      this.checkBoxLC.Size = new System.Drawing.Size(92, 17);
      this.checkBoxLC.TabIndex = 15;
      this.checkBoxLC.Text = CoreStrings.L_LOADCONFIG_BTN;
      this.checkBoxLC.UseVisualStyleBackColor = true;
      // 
      // numericUpDownLightMax
      // 
      this.numericUpDownLightMax.Location = new System.Drawing.Point(658, 29);
      this.numericUpDownLightMax.Maximum = new decimal(new int[] {
            70,
            0,
            0,
            0});
      this.numericUpDownLightMax.Name = "numericUpDownLightMax";
      this.numericUpDownLightMax.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownLightMax.TabIndex = 5;
      // 
      // numericUpDownExposureCurrent
      // 
      this.numericUpDownExposureCurrent.Location = new System.Drawing.Point(508, 81);
      this.numericUpDownExposureCurrent.Name = "numericUpDownExposureCurrent";
      this.numericUpDownExposureCurrent.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownExposureCurrent.TabIndex = 10;
      // 
      // numericUpDownLightCurrent
      // 
      this.numericUpDownLightCurrent.Location = new System.Drawing.Point(508, 29);
      this.numericUpDownLightCurrent.Name = "numericUpDownLightCurrent";
      this.numericUpDownLightCurrent.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownLightCurrent.TabIndex = 4;
      // 
      // numericUpDownExposureStepsize
      // 
      this.numericUpDownExposureStepsize.Location = new System.Drawing.Point(735, 81);
      this.numericUpDownExposureStepsize.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numericUpDownExposureStepsize.Name = "numericUpDownExposureStepsize";
      this.numericUpDownExposureStepsize.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownExposureStepsize.TabIndex = 14;
      // 
      // numericUpDownGainStepsize
      // 
      this.numericUpDownGainStepsize.Location = new System.Drawing.Point(735, 107);
      this.numericUpDownGainStepsize.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numericUpDownGainStepsize.Name = "numericUpDownGainStepsize";
      this.numericUpDownGainStepsize.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownGainStepsize.TabIndex = 18;
      // 
      // numericUpDownLightStepsize
      // 
      this.numericUpDownLightStepsize.Location = new System.Drawing.Point(735, 29);
      this.numericUpDownLightStepsize.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numericUpDownLightStepsize.Name = "numericUpDownLightStepsize";
      this.numericUpDownLightStepsize.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownLightStepsize.TabIndex = 13;
      // 
      // numericUpDownGainCurrent
      // 
      this.numericUpDownGainCurrent.Location = new System.Drawing.Point(508, 107);
      this.numericUpDownGainCurrent.Name = "numericUpDownGainCurrent";
      this.numericUpDownGainCurrent.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownGainCurrent.TabIndex = 16;
      // 
      // numericUpDownBrightnessCurrent
      // 
      this.numericUpDownBrightnessCurrent.Location = new System.Drawing.Point(508, 55);
      this.numericUpDownBrightnessCurrent.Name = "numericUpDownBrightnessCurrent";
      this.numericUpDownBrightnessCurrent.Size = new System.Drawing.Size(69, 20);
      this.numericUpDownBrightnessCurrent.TabIndex = 7;
      // 
      // numericUpDownBrightnessStepsize
      // 
      this.numericUpDownBrightnessStepsize.Location = new System.Drawing.Point(734, 55);
      this.numericUpDownBrightnessStepsize.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numericUpDownBrightnessStepsize.Name = "numericUpDownBrightnessStepsize";
      this.numericUpDownBrightnessStepsize.Size = new System.Drawing.Size(70, 20);
      this.numericUpDownBrightnessStepsize.TabIndex = 12;
      // 
      // numericUpDown20
      // 
      this.numericUpDown20.Location = new System.Drawing.Point(658, 133);
      this.numericUpDown20.Name = "numericUpDown20";
      this.numericUpDown20.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown20.TabIndex = 23;
      // 
      // numericUpDown21
      // 
      this.numericUpDown21.Location = new System.Drawing.Point(735, 133);
      this.numericUpDown21.Name = "numericUpDown21";
      this.numericUpDown21.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown21.TabIndex = 22;
      // 
      // numericUpDown22
      // 
      this.numericUpDown22.Location = new System.Drawing.Point(583, 133);
      this.numericUpDown22.Name = "numericUpDown22";
      this.numericUpDown22.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown22.TabIndex = 21;
      // 
      // numericUpDown23
      // 
      this.numericUpDown23.Location = new System.Drawing.Point(508, 133);
      this.numericUpDown23.Name = "numericUpDown23";
      this.numericUpDown23.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown23.TabIndex = 20;
      // 
      // numericUpDown24
      // 
      this.numericUpDown24.Location = new System.Drawing.Point(658, 159);
      this.numericUpDown24.Name = "numericUpDown24";
      this.numericUpDown24.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown24.TabIndex = 27;
      // 
      // numericUpDown25
      // 
      this.numericUpDown25.Location = new System.Drawing.Point(735, 159);
      this.numericUpDown25.Name = "numericUpDown25";
      this.numericUpDown25.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown25.TabIndex = 26;
      // 
      // numericUpDown26
      // 
      this.numericUpDown26.Location = new System.Drawing.Point(583, 159);
      this.numericUpDown26.Name = "numericUpDown26";
      this.numericUpDown26.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown26.TabIndex = 25;
      // 
      // numericUpDown27
      // 
      this.numericUpDown27.Location = new System.Drawing.Point(508, 159);
      this.numericUpDown27.Name = "numericUpDown27";
      this.numericUpDown27.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown27.TabIndex = 24;
      // 
      // numericUpDown28
      // 
      this.numericUpDown28.Location = new System.Drawing.Point(658, 185);
      this.numericUpDown28.Name = "numericUpDown28";
      this.numericUpDown28.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown28.TabIndex = 31;
      // 
      // numericUpDown29
      // 
      this.numericUpDown29.Location = new System.Drawing.Point(735, 185);
      this.numericUpDown29.Name = "numericUpDown29";
      this.numericUpDown29.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown29.TabIndex = 30;
      // 
      // numericUpDown30
      // 
      this.numericUpDown30.Location = new System.Drawing.Point(583, 185);
      this.numericUpDown30.Name = "numericUpDown30";
      this.numericUpDown30.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown30.TabIndex = 29;
      // 
      // numericUpDown31
      // 
      this.numericUpDown31.Location = new System.Drawing.Point(508, 185);
      this.numericUpDown31.Name = "numericUpDown31";
      this.numericUpDown31.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown31.TabIndex = 28;
      // 
      // numericUpDown32
      // 
      this.numericUpDown32.Location = new System.Drawing.Point(658, 211);
      this.numericUpDown32.Name = "numericUpDown32";
      this.numericUpDown32.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown32.TabIndex = 35;
      // 
      // numericUpDown33
      // 
      this.numericUpDown33.Location = new System.Drawing.Point(735, 211);
      this.numericUpDown33.Name = "numericUpDown33";
      this.numericUpDown33.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown33.TabIndex = 34;
      // 
      // numericUpDown34
      // 
      this.numericUpDown34.Location = new System.Drawing.Point(583, 211);
      this.numericUpDown34.Name = "numericUpDown34";
      this.numericUpDown34.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown34.TabIndex = 33;
      // 
      // numericUpDown35
      // 
      this.numericUpDown35.Location = new System.Drawing.Point(508, 211);
      this.numericUpDown35.Name = "numericUpDown35";
      this.numericUpDown35.Size = new System.Drawing.Size(69, 20);
      this.numericUpDown35.TabIndex = 32;
      // 
      // PanelForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(919, 655);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.buttonEL1);
      this.Controls.Add(this.buttonDL);
      this.Controls.Add(this.buttonWarmup);
      this.Controls.Add(this.buttonLP1);
      this.Controls.Add(this.buttonLP0);
      this.Controls.Add(this.buttonLDO1);
      this.Controls.Add(this.buttonLDO0);
      this.Controls.Add(this.buttonEL);
      this.Controls.Add(this.buttonStatus);
      this.Controls.Add(this.buttonLaserPower);
      this.Controls.Add(this.buttonTrackCameraTemp);
      this.Name = "PanelForm";
      this.Text = CoreStrings.L_PANELCAMERAIMAGECORRECT_TXT;
      this.tabControl1.ResumeLayout(false);
      this.tabPage2.ResumeLayout(false);
      this.tabPage2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).EndInit();
      this.tabPage1.ResumeLayout(false);
      this.tabPage1.PerformLayout();
      this.tabPage3.ResumeLayout(false);
      this.tabPage3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightnessMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightnessMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureCurrent)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightCurrent)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExposureStepsize)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainStepsize)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightStepsize)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGainCurrent)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightnessCurrent)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrightnessStepsize)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown20)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown21)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown22)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown23)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown24)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown25)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown26)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown27)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown28)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown29)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown30)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown31)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown32)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown33)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown34)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown35)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageBox2)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
