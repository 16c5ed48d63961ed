#define TRACE
namespace GALDELIO.Core.Client.UI
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class ControlLaserTest
    {
        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.tabControlFunction = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPage1 = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxGetOperatingModeType = new System.Windows.Forms.ComboBox();
            this.buttonSetCurrent = new System.Windows.Forms.Button();
            this.buttonSetFirstPulseLevel = new System.Windows.Forms.Button();
            this.buttonSetFirstPulseRamp = new System.Windows.Forms.Button();
            this.buttonSetFirstPulseSuppression = new System.Windows.Forms.Button();
            this.buttonSetFrequency = new System.Windows.Forms.Button();
            this.buttonSetGateState = new System.Windows.Forms.Button();
            this.buttonSetLaserPointerState = new System.Windows.Forms.Button();
            this.buttonSetOperatingMode = new System.Windows.Forms.Button();
            this.comboBoxSetCurrentVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetFirstPulseLevelVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetFirstPulseRampVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetFirstPulseSuppressionVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetFrequencyVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetGateStateVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetLaserPointerStateVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetOperatingModeVerify = new System.Windows.Forms.ComboBox();
            this.labelSetCurrent = new System.Windows.Forms.Label();
            this.labelSetFirstPulseLevel = new System.Windows.Forms.Label();
            this.labelSetFirstPulseRamp = new System.Windows.Forms.Label();
            this.labelSetFirstPulseSuppression = new System.Windows.Forms.Label();
            this.labelSetFrequency = new System.Windows.Forms.Label();
            this.textBoxSetCurrent = new System.Windows.Forms.TextBox();
            this.textBoxSetFirstPulseLevel = new System.Windows.Forms.TextBox();
            this.textBoxSetFirstPulseRamp = new System.Windows.Forms.TextBox();
            this.textBoxSetFirstPulseSuppression = new System.Windows.Forms.TextBox();
            this.textBoxSetFrequency = new System.Windows.Forms.TextBox();
            this.labelSetGateState = new System.Windows.Forms.Label();
            this.comboBoxSetGateState = new System.Windows.Forms.ComboBox();
            this.labelSetLaserPointerState = new System.Windows.Forms.Label();
            this.comboBoxSetLaserPointerState = new System.Windows.Forms.ComboBox();
            this.comboBoxSetOperatingMode = new System.Windows.Forms.ComboBox();
            this.labelSetOperatingMode = new System.Windows.Forms.Label();
            this.comboBoxSetOperatingModeType = new System.Windows.Forms.ComboBox();
            this.buttonGetCurrent = new System.Windows.Forms.Button();
            this.buttonGetFirstPulseLevel = new System.Windows.Forms.Button();
            this.buttonGetFirstPulseRamp = new System.Windows.Forms.Button();
            this.buttonGetFirstPulseSuppression = new System.Windows.Forms.Button();
            this.buttonGetFrequency = new System.Windows.Forms.Button();
            this.buttonGetGateState = new System.Windows.Forms.Button();
            this.buttonGetLaserPointerState = new System.Windows.Forms.Button();
            this.buttonGetLaserType = new System.Windows.Forms.Button();
            this.buttonGetMaxCurrent = new System.Windows.Forms.Button();
            this.buttonGetMaxFrequency = new System.Windows.Forms.Button();
            this.buttonGetMaxPower = new System.Windows.Forms.Button();
            this.buttonGetMinCurrent = new System.Windows.Forms.Button();
            this.buttonGetMinFrequency = new System.Windows.Forms.Button();
            this.buttonGetMinPower = new System.Windows.Forms.Button();
            this.buttonGetOperatingMode = new System.Windows.Forms.Button();
            this.textBoxSetOperatingMode = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPage2 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonSkipCurrentOperation = new System.Windows.Forms.Button();
            this.buttonSetToolParameters = new System.Windows.Forms.Button();
            this.buttonSetTemperature = new System.Windows.Forms.Button();
            this.buttonSetStandbyState = new System.Windows.Forms.Button();
            this.buttonSetShutterState = new System.Windows.Forms.Button();
            this.buttonSetPulseMode = new System.Windows.Forms.Button();
            this.buttonSetPower = new System.Windows.Forms.Button();
            this.comboBoxSetPowerVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetPulseModeVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetShutterStateVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetStandbyStateVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetTemperatureVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetToolParametersVerify = new System.Windows.Forms.ComboBox();
            this.labelSetTemperature = new System.Windows.Forms.Label();
            this.textBoxSetPower = new System.Windows.Forms.TextBox();
            this.comboBoxSetPulseMode = new System.Windows.Forms.ComboBox();
            this.comboBoxSetShutterState = new System.Windows.Forms.ComboBox();
            this.comboBoxSetStandbyState = new System.Windows.Forms.ComboBox();
            this.textBoxSetTemperature = new System.Windows.Forms.TextBox();
            this.textBoxSetToolParameter2 = new System.Windows.Forms.TextBox();
            this.labelSetToolParameters = new System.Windows.Forms.Label();
            this.textBoxSetToolParameter1 = new System.Windows.Forms.TextBox();
            this.buttonGetToolParameters = new System.Windows.Forms.Button();
            this.buttonGetTemperature = new System.Windows.Forms.Button();
            this.buttonGetStandbyState = new System.Windows.Forms.Button();
            this.buttonGetShutterState = new System.Windows.Forms.Button();
            this.buttonGetPulseMode = new System.Windows.Forms.Button();
            this.buttonGetPower = new System.Windows.Forms.Button();
            this.comboBoxSetTemperature = new System.Windows.Forms.ComboBox();

            this.tabControlFunction.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tableLayoutPanelPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanelPage2.SuspendLayout();
            this.SuspendLayout();
            //
            // tabControlFunction
            //
            this.tabControlFunction.Controls.Add(this.tabPage1);
            this.tabControlFunction.Controls.Add(this.tabPage2);
            this.tabControlFunction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlFunction.Location = new System.Drawing.Point(0, 0);
            this.tabControlFunction.Name = "tabControlFunction";
            this.tabControlFunction.SelectedIndex = 0;
            this.tabControlFunction.Size = new System.Drawing.Size(858, 484);
            this.tabControlFunction.TabIndex = 0;
            //
            // tabPage1
            //
            this.tabPage1.Controls.Add(this.tableLayoutPanelPage1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(850, 458);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = Core.ClientUI.Resources.IDS_LASER_TEST_FUNCTIONS;
            this.tabPage1.UseVisualStyleBackColor = true;
            //
            // tableLayoutPanelPage1
            //
            this.tableLayoutPanelPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanelPage1.ColumnCount = 8;
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.6100609F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.770476F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6.80068F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxGetOperatingModeType, 0, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetCurrent, 7, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetFirstPulseLevel, 7, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetFirstPulseRamp, 7, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetFirstPulseSuppression, 7, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetFrequency, 7, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetGateState, 7, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetLaserPointerState, 7, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetOperatingMode, 7, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetCurrentVerify, 6, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetFirstPulseLevelVerify, 6, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetFirstPulseRampVerify, 6, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetFirstPulseSuppressionVerify, 6, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetFrequencyVerify, 6, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetGateStateVerify, 6, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetLaserPointerStateVerify, 6, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetOperatingModeVerify, 6, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetCurrent, 5, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetFirstPulseLevel, 5, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetFirstPulseRamp, 5, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetFirstPulseSuppression, 5, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetFrequency, 5, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetCurrent, 4, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetFirstPulseLevel, 4, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetFirstPulseRamp, 4, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetFirstPulseSuppression, 4, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetFrequency, 4, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetGateState, 3, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetGateState, 4, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetLaserPointerState, 3, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetLaserPointerState, 4, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetOperatingMode, 4, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetOperatingMode, 2, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetOperatingModeType, 3, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetCurrent, 1, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetFirstPulseLevel, 1, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetFirstPulseRamp, 1, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetFirstPulseSuppression, 1, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetFrequency, 1, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetGateState, 1, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetLaserPointerState, 1, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetLaserType, 1, 7);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMaxCurrent, 1, 8);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMaxFrequency, 1, 9);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMaxPower, 1, 10);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMinCurrent, 1, 11);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMinFrequency, 1, 12);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMinPower, 1, 13);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetOperatingMode, 1, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetOperatingMode, 5, 14);
            this.tableLayoutPanelPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPage1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelPage1.Name = "tableLayoutPanelPage1";
            this.tableLayoutPanelPage1.RowCount = 16;
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPage1.Size = new System.Drawing.Size(844, 452);
            this.tableLayoutPanelPage1.TabIndex = 0;
            //
            // comboBoxGetOperatingModeType
            //
            this.comboBoxGetOperatingModeType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxGetOperatingModeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGetOperatingModeType.FormattingEnabled = true;
            this.comboBoxGetOperatingModeType.Location = new System.Drawing.Point(3, 423);
            this.comboBoxGetOperatingModeType.Name = "comboBoxGetOperatingModeType";
            this.comboBoxGetOperatingModeType.Size = new System.Drawing.Size(145, 21);
            this.comboBoxGetOperatingModeType.TabIndex = 41;
            //
            // buttonSetCurrent
            //
            this.buttonSetCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetCurrent.Location = new System.Drawing.Point(701, 3);
            this.buttonSetCurrent.Name = "buttonSetCurrent";
            this.buttonSetCurrent.Size = new System.Drawing.Size(140, 24);
            this.buttonSetCurrent.TabIndex = 5;
            this.buttonSetCurrent.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_CURRENT;
            this.buttonSetCurrent.UseVisualStyleBackColor = true;
            this.buttonSetCurrent.Click += new System.EventHandler(this.buttonSetCurrent_Click);
            //
            // buttonSetFirstPulseLevel
            //
            this.buttonSetFirstPulseLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetFirstPulseLevel.Location = new System.Drawing.Point(701, 33);
            this.buttonSetFirstPulseLevel.Name = "buttonSetFirstPulseLevel";
            this.buttonSetFirstPulseLevel.Size = new System.Drawing.Size(140, 24);
            this.buttonSetFirstPulseLevel.TabIndex = 10;
            this.buttonSetFirstPulseLevel.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_FIRST_PULSE_LEVEL;
            this.buttonSetFirstPulseLevel.UseVisualStyleBackColor = true;
            this.buttonSetFirstPulseLevel.Click += new System.EventHandler(this.buttonSetFirstPulseLevel_Click);
            //
            // buttonSetFirstPulseRamp
            //
            this.buttonSetFirstPulseRamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetFirstPulseRamp.Location = new System.Drawing.Point(701, 63);
            this.buttonSetFirstPulseRamp.Name = "buttonSetFirstPulseRamp";
            this.buttonSetFirstPulseRamp.Size = new System.Drawing.Size(140, 24);
            this.buttonSetFirstPulseRamp.TabIndex = 15;
            this.buttonSetFirstPulseRamp.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_FIRST_PULSE_RAMP;
            this.buttonSetFirstPulseRamp.UseVisualStyleBackColor = true;
            this.buttonSetFirstPulseRamp.Click += new System.EventHandler(this.buttonSetFirstPulseRamp_Click);
            //
            // buttonSetFirstPulseSuppression
            //
            this.buttonSetFirstPulseSuppression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetFirstPulseSuppression.Location = new System.Drawing.Point(701, 93);
            this.buttonSetFirstPulseSuppression.Name = "buttonSetFirstPulseSuppression";
            this.buttonSetFirstPulseSuppression.Size = new System.Drawing.Size(140, 24);
            this.buttonSetFirstPulseSuppression.TabIndex = 20;
            this.buttonSetFirstPulseSuppression.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_FIRST_PULSE_SUPPRESSION;
            this.buttonSetFirstPulseSuppression.UseVisualStyleBackColor = true;
            this.buttonSetFirstPulseSuppression.Click += new System.EventHandler(this.buttonSetFirstPulseSuppression_Click);
            //
            // buttonSetFrequency
            //
            this.buttonSetFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetFrequency.Location = new System.Drawing.Point(701, 123);
            this.buttonSetFrequency.Name = "buttonSetFrequency";
            this.buttonSetFrequency.Size = new System.Drawing.Size(140, 24);
            this.buttonSetFrequency.TabIndex = 25;
            this.buttonSetFrequency.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_FREQUENCY;
            this.buttonSetFrequency.UseVisualStyleBackColor = true;
            this.buttonSetFrequency.Click += new System.EventHandler(this.buttonSetFrequency_Click);
            //
            // buttonSetGateState
            //
            this.buttonSetGateState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetGateState.Location = new System.Drawing.Point(701, 153);
            this.buttonSetGateState.Name = "buttonSetGateState";
            this.buttonSetGateState.Size = new System.Drawing.Size(140, 24);
            this.buttonSetGateState.TabIndex = 29;
            this.buttonSetGateState.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_GATE_STATE;
            this.buttonSetGateState.UseVisualStyleBackColor = true;
            this.buttonSetGateState.Click += new System.EventHandler(this.buttonSetGateState_Click);
            //
            // buttonSetLaserPointerState
            //
            this.buttonSetLaserPointerState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetLaserPointerState.Location = new System.Drawing.Point(701, 183);
            this.buttonSetLaserPointerState.Name = "buttonSetLaserPointerState";
            this.buttonSetLaserPointerState.Size = new System.Drawing.Size(140, 24);
            this.buttonSetLaserPointerState.TabIndex = 33;
            this.buttonSetLaserPointerState.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_LASER_POINTER_STATE;
            this.buttonSetLaserPointerState.UseVisualStyleBackColor = true;
            this.buttonSetLaserPointerState.Click += new System.EventHandler(this.buttonSetLaserPointerState_Click);
            //
            // buttonSetOperatingMode
            //
            this.buttonSetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetOperatingMode.Location = new System.Drawing.Point(701, 423);
            this.buttonSetOperatingMode.Name = "buttonSetOperatingMode";
            this.buttonSetOperatingMode.Size = new System.Drawing.Size(140, 24);
            this.buttonSetOperatingMode.TabIndex = 46;
            this.buttonSetOperatingMode.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_OPERATING_MODE;
            this.buttonSetOperatingMode.UseVisualStyleBackColor = true;
            this.buttonSetOperatingMode.Click += new System.EventHandler(this.buttonSetOperatingMode_Click);
            //
            // comboBoxSetCurrentVerify
            //
            this.comboBoxSetCurrentVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetCurrentVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetCurrentVerify.FormattingEnabled = true;
            this.comboBoxSetCurrentVerify.Location = new System.Drawing.Point(644, 3);
            this.comboBoxSetCurrentVerify.Name = "comboBoxSetCurrentVerify";
            this.comboBoxSetCurrentVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetCurrentVerify.TabIndex = 4;
            //
            // comboBoxSetFirstPulseLevelVerify
            //
            this.comboBoxSetFirstPulseLevelVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetFirstPulseLevelVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetFirstPulseLevelVerify.FormattingEnabled = true;
            this.comboBoxSetFirstPulseLevelVerify.Location = new System.Drawing.Point(644, 33);
            this.comboBoxSetFirstPulseLevelVerify.Name = "comboBoxSetFirstPulseLevelVerify";
            this.comboBoxSetFirstPulseLevelVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetFirstPulseLevelVerify.TabIndex = 9;
            //
            // comboBoxSetFirstPulseRampVerify
            //
            this.comboBoxSetFirstPulseRampVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetFirstPulseRampVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetFirstPulseRampVerify.FormattingEnabled = true;
            this.comboBoxSetFirstPulseRampVerify.Location = new System.Drawing.Point(644, 63);
            this.comboBoxSetFirstPulseRampVerify.Name = "comboBoxSetFirstPulseRampVerify";
            this.comboBoxSetFirstPulseRampVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetFirstPulseRampVerify.TabIndex = 14;
            //
            // comboBoxSetFirstPulseSuppressionVerify
            //
            this.comboBoxSetFirstPulseSuppressionVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetFirstPulseSuppressionVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetFirstPulseSuppressionVerify.FormattingEnabled = true;
            this.comboBoxSetFirstPulseSuppressionVerify.Location = new System.Drawing.Point(644, 93);
            this.comboBoxSetFirstPulseSuppressionVerify.Name = "comboBoxSetFirstPulseSuppressionVerify";
            this.comboBoxSetFirstPulseSuppressionVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetFirstPulseSuppressionVerify.TabIndex = 19;
            //
            // comboBoxSetFrequencyVerify
            //
            this.comboBoxSetFrequencyVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetFrequencyVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetFrequencyVerify.FormattingEnabled = true;
            this.comboBoxSetFrequencyVerify.Location = new System.Drawing.Point(644, 123);
            this.comboBoxSetFrequencyVerify.Name = "comboBoxSetFrequencyVerify";
            this.comboBoxSetFrequencyVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetFrequencyVerify.TabIndex = 24;
            //
            // comboBoxSetGateStateVerify
            //
            this.comboBoxSetGateStateVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetGateStateVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetGateStateVerify.FormattingEnabled = true;
            this.comboBoxSetGateStateVerify.Location = new System.Drawing.Point(644, 153);
            this.comboBoxSetGateStateVerify.Name = "comboBoxSetGateStateVerify";
            this.comboBoxSetGateStateVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetGateStateVerify.TabIndex = 28;
            //
            // comboBoxSetLaserPointerStateVerify
            //
            this.comboBoxSetLaserPointerStateVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetLaserPointerStateVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetLaserPointerStateVerify.FormattingEnabled = true;
            this.comboBoxSetLaserPointerStateVerify.Location = new System.Drawing.Point(644, 183);
            this.comboBoxSetLaserPointerStateVerify.Name = "comboBoxSetLaserPointerStateVerify";
            this.comboBoxSetLaserPointerStateVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetLaserPointerStateVerify.TabIndex = 32;
            //
            // comboBoxSetOperatingModeVerify
            //
            this.comboBoxSetOperatingModeVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetOperatingModeVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetOperatingModeVerify.FormattingEnabled = true;
            this.comboBoxSetOperatingModeVerify.Location = new System.Drawing.Point(644, 423);
            this.comboBoxSetOperatingModeVerify.Name = "comboBoxSetOperatingModeVerify";
            this.comboBoxSetOperatingModeVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetOperatingModeVerify.TabIndex = 45;
            //
            // labelSetCurrent
            //
            this.labelSetCurrent.AutoSize = true;
            this.labelSetCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetCurrent.Location = new System.Drawing.Point(604, 0);
            this.labelSetCurrent.Name = "labelSetCurrent";
            this.labelSetCurrent.Size = new System.Drawing.Size(34, 30);
            this.labelSetCurrent.TabIndex = 3;
            this.labelSetCurrent.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_CURRENT;
            this.labelSetCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // labelSetFirstPulseLevel
            //
            this.labelSetFirstPulseLevel.AutoSize = true;
            this.labelSetFirstPulseLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetFirstPulseLevel.Location = new System.Drawing.Point(604, 30);
            this.labelSetFirstPulseLevel.Name = "labelSetFirstPulseLevel";
            this.labelSetFirstPulseLevel.Size = new System.Drawing.Size(34, 30);
            this.labelSetFirstPulseLevel.TabIndex = 8;
            this.labelSetFirstPulseLevel.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_FIRST_PULSE_LEVEL;
            this.labelSetFirstPulseLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // labelSetFirstPulseRamp
            //
            this.labelSetFirstPulseRamp.AutoSize = true;
            this.labelSetFirstPulseRamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetFirstPulseRamp.Location = new System.Drawing.Point(604, 60);
            this.labelSetFirstPulseRamp.Name = "labelSetFirstPulseRamp";
            this.labelSetFirstPulseRamp.Size = new System.Drawing.Size(34, 30);
            this.labelSetFirstPulseRamp.TabIndex = 13;
            this.labelSetFirstPulseRamp.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_FIRST_PULSE_RAMP;
            this.labelSetFirstPulseRamp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // labelSetFirstPulseSuppression
            //
            this.labelSetFirstPulseSuppression.AutoSize = true;
            this.labelSetFirstPulseSuppression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetFirstPulseSuppression.Location = new System.Drawing.Point(604, 90);
            this.labelSetFirstPulseSuppression.Name = "labelSetFirstPulseSuppression";
            this.labelSetFirstPulseSuppression.Size = new System.Drawing.Size(34, 30);
            this.labelSetFirstPulseSuppression.TabIndex = 18;
            this.labelSetFirstPulseSuppression.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_FIRST_PULSE_SUPPRESSION;
            this.labelSetFirstPulseSuppression.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // labelSetFrequency
            //
            this.labelSetFrequency.AutoSize = true;
            this.labelSetFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetFrequency.Location = new System.Drawing.Point(604, 120);
            this.labelSetFrequency.Name = "labelSetFrequency";
            this.labelSetFrequency.Size = new System.Drawing.Size(34, 30);
            this.labelSetFrequency.TabIndex = 23;
            this.labelSetFrequency.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_FREQUENCY;
            this.labelSetFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // textBoxSetCurrent
            //
            this.textBoxSetCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetCurrent.Location = new System.Drawing.Point(453, 3);
            this.textBoxSetCurrent.Name = "textBoxSetCurrent";
            this.textBoxSetCurrent.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetCurrent.TabIndex = 2;
            this.textBoxSetCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // textBoxSetFirstPulseLevel
            //
            this.textBoxSetFirstPulseLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetFirstPulseLevel.Location = new System.Drawing.Point(453, 33);
            this.textBoxSetFirstPulseLevel.Name = "textBoxSetFirstPulseLevel";
            this.textBoxSetFirstPulseLevel.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetFirstPulseLevel.TabIndex = 7;
            this.textBoxSetFirstPulseLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // textBoxSetFirstPulseRamp
            //
            this.textBoxSetFirstPulseRamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetFirstPulseRamp.Location = new System.Drawing.Point(453, 63);
            this.textBoxSetFirstPulseRamp.Name = "textBoxSetFirstPulseRamp";
            this.textBoxSetFirstPulseRamp.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetFirstPulseRamp.TabIndex = 12;
            this.textBoxSetFirstPulseRamp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // textBoxSetFirstPulseSuppression
            //
            this.textBoxSetFirstPulseSuppression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetFirstPulseSuppression.Location = new System.Drawing.Point(453, 93);
            this.textBoxSetFirstPulseSuppression.Name = "textBoxSetFirstPulseSuppression";
            this.textBoxSetFirstPulseSuppression.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetFirstPulseSuppression.TabIndex = 17;
            this.textBoxSetFirstPulseSuppression.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // textBoxSetFrequency
            //
            this.textBoxSetFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetFrequency.Location = new System.Drawing.Point(453, 123);
            this.textBoxSetFrequency.Name = "textBoxSetFrequency";
            this.textBoxSetFrequency.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetFrequency.TabIndex = 22;
            this.textBoxSetFrequency.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // labelSetGateState
            //
            this.labelSetGateState.AutoSize = true;
            this.labelSetGateState.Location = new System.Drawing.Point(302, 150);
            this.labelSetGateState.Name = "labelSetGateState";
            this.labelSetGateState.Size = new System.Drawing.Size(0, 13);
            this.labelSetGateState.TabIndex = 41;
            //
            // comboBoxSetGateState
            //
            this.comboBoxSetGateState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetGateState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetGateState.FormattingEnabled = true;
            this.comboBoxSetGateState.Location = new System.Drawing.Point(453, 153);
            this.comboBoxSetGateState.Name = "comboBoxSetGateState";
            this.comboBoxSetGateState.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetGateState.TabIndex = 27;
            //
            // labelSetLaserPointerState
            //
            this.labelSetLaserPointerState.AutoSize = true;
            this.labelSetLaserPointerState.Location = new System.Drawing.Point(302, 180);
            this.labelSetLaserPointerState.Name = "labelSetLaserPointerState";
            this.labelSetLaserPointerState.Size = new System.Drawing.Size(0, 13);
            this.labelSetLaserPointerState.TabIndex = 42;
            //
            // comboBoxSetLaserPointerState
            //
            this.comboBoxSetLaserPointerState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetLaserPointerState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetLaserPointerState.FormattingEnabled = true;
            this.comboBoxSetLaserPointerState.Location = new System.Drawing.Point(453, 183);
            this.comboBoxSetLaserPointerState.Name = "comboBoxSetLaserPointerState";
            this.comboBoxSetLaserPointerState.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetLaserPointerState.TabIndex = 31;
            //
            // comboBoxSetOperatingMode
            //
            this.comboBoxSetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetOperatingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetOperatingMode.FormattingEnabled = true;
            this.comboBoxSetOperatingMode.Location = new System.Drawing.Point(453, 423);
            this.comboBoxSetOperatingMode.Name = "comboBoxSetOperatingMode";
            this.comboBoxSetOperatingMode.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetOperatingMode.TabIndex = 44;
            //
            // labelSetOperatingMode
            //
            this.labelSetOperatingMode.AutoSize = true;
            this.labelSetOperatingMode.Location = new System.Drawing.Point(297, 420);
            this.labelSetOperatingMode.Name = "labelSetOperatingMode";
            this.labelSetOperatingMode.Size = new System.Drawing.Size(0, 13);
            this.labelSetOperatingMode.TabIndex = 43;
            //
            // comboBoxSetOperatingModeType
            //
            this.comboBoxSetOperatingModeType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetOperatingModeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetOperatingModeType.FormattingEnabled = true;
            this.comboBoxSetOperatingModeType.Location = new System.Drawing.Point(302, 423);
            this.comboBoxSetOperatingModeType.Name = "comboBoxSetOperatingModeType";
            this.comboBoxSetOperatingModeType.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetOperatingModeType.TabIndex = 43;
            //
            // buttonGetCurrent
            //
            this.buttonGetCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetCurrent.Location = new System.Drawing.Point(154, 3);
            this.buttonGetCurrent.Name = "buttonGetCurrent";
            this.buttonGetCurrent.Size = new System.Drawing.Size(137, 24);
            this.buttonGetCurrent.TabIndex = 1;
            this.buttonGetCurrent.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_CURRENT;
            this.buttonGetCurrent.UseVisualStyleBackColor = true;
            this.buttonGetCurrent.Click += new System.EventHandler(this.buttonGetCurrent_Click);
            //
            // buttonGetFirstPulseLevel
            //
            this.buttonGetFirstPulseLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetFirstPulseLevel.Location = new System.Drawing.Point(154, 33);
            this.buttonGetFirstPulseLevel.Name = "buttonGetFirstPulseLevel";
            this.buttonGetFirstPulseLevel.Size = new System.Drawing.Size(137, 24);
            this.buttonGetFirstPulseLevel.TabIndex = 6;
            this.buttonGetFirstPulseLevel.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_FIRST_PULSE_LEVEL;
            this.buttonGetFirstPulseLevel.UseVisualStyleBackColor = true;
            this.buttonGetFirstPulseLevel.Click += new System.EventHandler(this.buttonGetFirstPulseLevel_Click);
            //
            // buttonGetFirstPulseRamp
            //
            this.buttonGetFirstPulseRamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetFirstPulseRamp.Location = new System.Drawing.Point(154, 63);
            this.buttonGetFirstPulseRamp.Name = "buttonGetFirstPulseRamp";
            this.buttonGetFirstPulseRamp.Size = new System.Drawing.Size(137, 24);
            this.buttonGetFirstPulseRamp.TabIndex = 11;
            this.buttonGetFirstPulseRamp.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_FIRST_PULSE_RAMP;
            this.buttonGetFirstPulseRamp.UseVisualStyleBackColor = true;
            this.buttonGetFirstPulseRamp.Click += new System.EventHandler(this.buttonGetFirstPulseRamp_Click);
            //
            // buttonGetFirstPulseSuppression
            //
            this.buttonGetFirstPulseSuppression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetFirstPulseSuppression.Location = new System.Drawing.Point(154, 93);
            this.buttonGetFirstPulseSuppression.Name = "buttonGetFirstPulseSuppression";
            this.buttonGetFirstPulseSuppression.Size = new System.Drawing.Size(137, 24);
            this.buttonGetFirstPulseSuppression.TabIndex = 16;
            this.buttonGetFirstPulseSuppression.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_FIRST_PULSE_SUPPRESSION;
            this.buttonGetFirstPulseSuppression.UseVisualStyleBackColor = true;
            this.buttonGetFirstPulseSuppression.Click += new System.EventHandler(this.buttonGetFirstPulseSuppression_Click);
            //
            // buttonGetFrequency
            //
            this.buttonGetFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetFrequency.Location = new System.Drawing.Point(154, 123);
            this.buttonGetFrequency.Name = "buttonGetFrequency";
            this.buttonGetFrequency.Size = new System.Drawing.Size(137, 24);
            this.buttonGetFrequency.TabIndex = 21;
            this.buttonGetFrequency.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_FREQUENCY;
            this.buttonGetFrequency.UseVisualStyleBackColor = true;
            this.buttonGetFrequency.Click += new System.EventHandler(this.buttonGetFrequency_Click);
            //
            // buttonGetGateState
            //
            this.buttonGetGateState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetGateState.Location = new System.Drawing.Point(154, 153);
            this.buttonGetGateState.Name = "buttonGetGateState";
            this.buttonGetGateState.Size = new System.Drawing.Size(137, 24);
            this.buttonGetGateState.TabIndex = 26;
            this.buttonGetGateState.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_GATE_STATE;
            this.buttonGetGateState.UseVisualStyleBackColor = true;
            this.buttonGetGateState.Click += new System.EventHandler(this.buttonGetGateState_Click);
            //
            // buttonGetLaserPointerState
            //
            this.buttonGetLaserPointerState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetLaserPointerState.Location = new System.Drawing.Point(154, 183);
            this.buttonGetLaserPointerState.Name = "buttonGetLaserPointerState";
            this.buttonGetLaserPointerState.Size = new System.Drawing.Size(137, 24);
            this.buttonGetLaserPointerState.TabIndex = 30;
            this.buttonGetLaserPointerState.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_LASER_POINTER_STATE;
            this.buttonGetLaserPointerState.UseVisualStyleBackColor = true;
            this.buttonGetLaserPointerState.Click += new System.EventHandler(this.buttonGetLaserPointerState_Click);
            //
            // buttonGetLaserType
            //
            this.buttonGetLaserType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetLaserType.Location = new System.Drawing.Point(154, 213);
            this.buttonGetLaserType.Name = "buttonGetLaserType";
            this.buttonGetLaserType.Size = new System.Drawing.Size(137, 24);
            this.buttonGetLaserType.TabIndex = 34;
            this.buttonGetLaserType.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_LASERTYPE;
            this.buttonGetLaserType.UseVisualStyleBackColor = true;
            this.buttonGetLaserType.Click += new System.EventHandler(this.buttonGetLaserType_Click);
            //
            // buttonGetMaxCurrent
            //
            this.buttonGetMaxCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMaxCurrent.Location = new System.Drawing.Point(154, 243);
            this.buttonGetMaxCurrent.Name = "buttonGetMaxCurrent";
            this.buttonGetMaxCurrent.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMaxCurrent.TabIndex = 35;
            this.buttonGetMaxCurrent.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_MAX_CURRENT;
            this.buttonGetMaxCurrent.UseVisualStyleBackColor = true;
            this.buttonGetMaxCurrent.Click += new System.EventHandler(this.buttonGetMaxCurrent_Click);
            //
            // buttonGetMaxFrequency
            //
            this.buttonGetMaxFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMaxFrequency.Location = new System.Drawing.Point(154, 273);
            this.buttonGetMaxFrequency.Name = "buttonGetMaxFrequency";
            this.buttonGetMaxFrequency.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMaxFrequency.TabIndex = 36;
            this.buttonGetMaxFrequency.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_MAX_FREQUENCY;
            this.buttonGetMaxFrequency.UseVisualStyleBackColor = true;
            this.buttonGetMaxFrequency.Click += new System.EventHandler(this.buttonGetMaxFrequency_Click);
            //
            // buttonGetMaxPower
            //
            this.buttonGetMaxPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMaxPower.Location = new System.Drawing.Point(154, 303);
            this.buttonGetMaxPower.Name = "buttonGetMaxPower";
            this.buttonGetMaxPower.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMaxPower.TabIndex = 37;
            this.buttonGetMaxPower.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_MAX_POWER;
            this.buttonGetMaxPower.UseVisualStyleBackColor = true;
            this.buttonGetMaxPower.Click += new System.EventHandler(this.buttonGetMaxPower_Click);
            //
            // buttonGetMinCurrent
            //
            this.buttonGetMinCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMinCurrent.Location = new System.Drawing.Point(154, 333);
            this.buttonGetMinCurrent.Name = "buttonGetMinCurrent";
            this.buttonGetMinCurrent.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMinCurrent.TabIndex = 38;
            this.buttonGetMinCurrent.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_MIN_CURRENT;
            this.buttonGetMinCurrent.UseVisualStyleBackColor = true;
            this.buttonGetMinCurrent.Click += new System.EventHandler(this.buttonGetMinCurrent_Click);
            //
            // buttonGetMinFrequency
            //
            this.buttonGetMinFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMinFrequency.Location = new System.Drawing.Point(154, 363);
            this.buttonGetMinFrequency.Name = "buttonGetMinFrequency";
            this.buttonGetMinFrequency.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMinFrequency.TabIndex = 39;
            this.buttonGetMinFrequency.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_MIN_FREQUENCY;
            this.buttonGetMinFrequency.UseVisualStyleBackColor = true;
            this.buttonGetMinFrequency.Click += new System.EventHandler(this.buttonGetMinFrequency_Click);
            //
            // buttonGetMinPower
            //
            this.buttonGetMinPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMinPower.Location = new System.Drawing.Point(154, 393);
            this.buttonGetMinPower.Name = "buttonGetMinPower";
            this.buttonGetMinPower.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMinPower.TabIndex = 40;
            this.buttonGetMinPower.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_MIN_POWER;
            this.buttonGetMinPower.UseVisualStyleBackColor = true;
            this.buttonGetMinPower.Click += new System.EventHandler(this.buttonGetMinPower_Click);
            //
            // buttonGetOperatingMode
            //
            this.buttonGetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetOperatingMode.Location = new System.Drawing.Point(154, 423);
            this.buttonGetOperatingMode.Name = "buttonGetOperatingMode";
            this.buttonGetOperatingMode.Size = new System.Drawing.Size(137, 24);
            this.buttonGetOperatingMode.TabIndex = 42;
            this.buttonGetOperatingMode.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_OPERATING_MODE;
            this.buttonGetOperatingMode.UseVisualStyleBackColor = true;
            this.buttonGetOperatingMode.Click += new System.EventHandler(this.buttonGetOperatingMode_Click);
            //
            // textBoxSetOperatingMode
            //
            this.textBoxSetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetOperatingMode.Location = new System.Drawing.Point(604, 423);
            this.textBoxSetOperatingMode.Name = "textBoxSetOperatingMode";
            this.textBoxSetOperatingMode.Size = new System.Drawing.Size(34, 20);
            this.textBoxSetOperatingMode.TabIndex = 47;
            this.textBoxSetOperatingMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // tabPage2
            //
            this.tabPage2.Controls.Add(this.tableLayoutPanelPage2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(850, 458);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = Core.ClientUI.Resources.IDS_FUNCTIONS;
            this.tabPage2.UseVisualStyleBackColor = true;
            //
            // tableLayoutPanelPage2
            //
            this.tableLayoutPanelPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanelPage2.ColumnCount = 8;
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.6100609F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.770476F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6.80068F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSkipCurrentOperation, 7, 6);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetToolParameters, 7, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetTemperature, 7, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetStandbyState, 7, 3);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetShutterState, 7, 2);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetPulseMode, 7, 1);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetPower, 7, 0);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetPowerVerify, 6, 0);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetPulseModeVerify, 6, 1);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetShutterStateVerify, 6, 2);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetStandbyStateVerify, 6, 3);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetTemperatureVerify, 6, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetToolParametersVerify, 6, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.labelSetTemperature, 5, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.textBoxSetPower, 4, 0);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetPulseMode, 4, 1);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetShutterState, 4, 2);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetStandbyState, 4, 3);
            this.tableLayoutPanelPage2.Controls.Add(this.textBoxSetTemperature, 4, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.textBoxSetToolParameter2, 4, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.labelSetToolParameters, 2, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.textBoxSetToolParameter1, 3, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetToolParameters, 1, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetTemperature, 1, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetStandbyState, 1, 3);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetShutterState, 1, 2);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetPulseMode, 1, 1);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetPower, 1, 0);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetTemperature, 0, 4);
            this.tableLayoutPanelPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPage2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelPage2.Name = "tableLayoutPanelPage2";
            this.tableLayoutPanelPage2.RowCount = 16;
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPage2.Size = new System.Drawing.Size(844, 452);
            this.tableLayoutPanelPage2.TabIndex = 0;
            //
            // buttonSkipCurrentOperation
            //
            this.buttonSkipCurrentOperation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSkipCurrentOperation.Location = new System.Drawing.Point(701, 183);
            this.buttonSkipCurrentOperation.Name = "buttonSkipCurrentOperation";
            this.buttonSkipCurrentOperation.Size = new System.Drawing.Size(140, 24);
            this.buttonSkipCurrentOperation.TabIndex = 28;
            this.buttonSkipCurrentOperation.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SKIP_CURRENT_OPERATION;
            this.buttonSkipCurrentOperation.UseVisualStyleBackColor = true;
            this.buttonSkipCurrentOperation.Click += new System.EventHandler(this.buttonSkipCurrentOperation_Click);
            //
            // buttonSetToolParameters
            //
            this.buttonSetToolParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetToolParameters.Location = new System.Drawing.Point(701, 153);
            this.buttonSetToolParameters.Name = "buttonSetToolParameters";
            this.buttonSetToolParameters.Size = new System.Drawing.Size(140, 24);
            this.buttonSetToolParameters.TabIndex = 27;
            this.buttonSetToolParameters.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_TOOL_PARAMETERS;
            this.buttonSetToolParameters.UseVisualStyleBackColor = true;
            this.buttonSetToolParameters.Click += new System.EventHandler(this.buttonSetToolParameters_Click);
            //
            // buttonSetTemperature
            //
            this.buttonSetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetTemperature.Location = new System.Drawing.Point(701, 123);
            this.buttonSetTemperature.Name = "buttonSetTemperature";
            this.buttonSetTemperature.Size = new System.Drawing.Size(140, 24);
            this.buttonSetTemperature.TabIndex = 22;
            this.buttonSetTemperature.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_TEMPERATURE;
            this.buttonSetTemperature.UseVisualStyleBackColor = true;
            this.buttonSetTemperature.Click += new System.EventHandler(this.buttonSetTemperature_Click);
            //
            // buttonSetStandbyState
            //
            this.buttonSetStandbyState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetStandbyState.Location = new System.Drawing.Point(701, 93);
            this.buttonSetStandbyState.Name = "buttonSetStandbyState";
            this.buttonSetStandbyState.Size = new System.Drawing.Size(140, 24);
            this.buttonSetStandbyState.TabIndex = 16;
            this.buttonSetStandbyState.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_STANDBY_STATE;
            this.buttonSetStandbyState.UseVisualStyleBackColor = true;
            this.buttonSetStandbyState.Click += new System.EventHandler(this.buttonSetStandbyState_Click);
            //
            // buttonSetShutterState
            //
            this.buttonSetShutterState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetShutterState.Location = new System.Drawing.Point(701, 63);
            this.buttonSetShutterState.Name = "buttonSetShutterState";
            this.buttonSetShutterState.Size = new System.Drawing.Size(140, 24);
            this.buttonSetShutterState.TabIndex = 12;
            this.buttonSetShutterState.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_SHUTTER_STATE;
            this.buttonSetShutterState.UseVisualStyleBackColor = true;
            this.buttonSetShutterState.Click += new System.EventHandler(this.buttonSetShutterState_Click);
            //
            // buttonSetPulseMode
            //
            this.buttonSetPulseMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetPulseMode.Location = new System.Drawing.Point(701, 33);
            this.buttonSetPulseMode.Name = "buttonSetPulseMode";
            this.buttonSetPulseMode.Size = new System.Drawing.Size(140, 24);
            this.buttonSetPulseMode.TabIndex = 8;
            this.buttonSetPulseMode.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_PULSE_MODE;
            this.buttonSetPulseMode.UseVisualStyleBackColor = true;
            this.buttonSetPulseMode.Click += new System.EventHandler(this.buttonSetPulseMode_Click);
            //
            // buttonSetPower
            //
            this.buttonSetPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetPower.Location = new System.Drawing.Point(701, 3);
            this.buttonSetPower.Name = "buttonSetPower";
            this.buttonSetPower.Size = new System.Drawing.Size(140, 24);
            this.buttonSetPower.TabIndex = 4;
            this.buttonSetPower.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_POWER;
            this.buttonSetPower.UseVisualStyleBackColor = true;
            this.buttonSetPower.Click += new System.EventHandler(this.buttonSetPower_Click);
            //
            // comboBoxSetPowerVerify
            //
            this.comboBoxSetPowerVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetPowerVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetPowerVerify.FormattingEnabled = true;
            this.comboBoxSetPowerVerify.Location = new System.Drawing.Point(644, 3);
            this.comboBoxSetPowerVerify.Name = "comboBoxSetPowerVerify";
            this.comboBoxSetPowerVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetPowerVerify.TabIndex = 3;
            //
            // comboBoxSetPulseModeVerify
            //
            this.comboBoxSetPulseModeVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetPulseModeVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetPulseModeVerify.FormattingEnabled = true;
            this.comboBoxSetPulseModeVerify.Location = new System.Drawing.Point(644, 33);
            this.comboBoxSetPulseModeVerify.Name = "comboBoxSetPulseModeVerify";
            this.comboBoxSetPulseModeVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetPulseModeVerify.TabIndex = 7;
            //
            // comboBoxSetShutterStateVerify
            //
            this.comboBoxSetShutterStateVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetShutterStateVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetShutterStateVerify.FormattingEnabled = true;
            this.comboBoxSetShutterStateVerify.Location = new System.Drawing.Point(644, 63);
            this.comboBoxSetShutterStateVerify.Name = "comboBoxSetShutterStateVerify";
            this.comboBoxSetShutterStateVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetShutterStateVerify.TabIndex = 11;
            //
            // comboBoxSetStandbyStateVerify
            //
            this.comboBoxSetStandbyStateVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetStandbyStateVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetStandbyStateVerify.FormattingEnabled = true;
            this.comboBoxSetStandbyStateVerify.Location = new System.Drawing.Point(644, 93);
            this.comboBoxSetStandbyStateVerify.Name = "comboBoxSetStandbyStateVerify";
            this.comboBoxSetStandbyStateVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetStandbyStateVerify.TabIndex = 15;
            //
            // comboBoxSetTemperatureVerify
            //
            this.comboBoxSetTemperatureVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetTemperatureVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetTemperatureVerify.FormattingEnabled = true;
            this.comboBoxSetTemperatureVerify.Location = new System.Drawing.Point(644, 123);
            this.comboBoxSetTemperatureVerify.Name = "comboBoxSetTemperatureVerify";
            this.comboBoxSetTemperatureVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetTemperatureVerify.TabIndex = 21;
            //
            // comboBoxSetToolParametersVerify
            //
            this.comboBoxSetToolParametersVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetToolParametersVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetToolParametersVerify.FormattingEnabled = true;
            this.comboBoxSetToolParametersVerify.Location = new System.Drawing.Point(644, 153);
            this.comboBoxSetToolParametersVerify.Name = "comboBoxSetToolParametersVerify";
            this.comboBoxSetToolParametersVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetToolParametersVerify.TabIndex = 26;
            //
            // labelSetTemperature
            //
            this.labelSetTemperature.AutoSize = true;
            this.labelSetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetTemperature.Location = new System.Drawing.Point(604, 120);
            this.labelSetTemperature.Name = "labelSetTemperature";
            this.labelSetTemperature.Size = new System.Drawing.Size(34, 30);
            this.labelSetTemperature.TabIndex = 20;
            this.labelSetTemperature.Text = Core.ClientUI.Resources.IDS_LASER_TEST_SET_TEMPERATURE;
            this.labelSetTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // textBoxSetPower
            //
            this.textBoxSetPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetPower.Location = new System.Drawing.Point(453, 3);
            this.textBoxSetPower.Name = "textBoxSetPower";
            this.textBoxSetPower.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetPower.TabIndex = 2;
            this.textBoxSetPower.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // comboBoxSetPulseMode
            //
            this.comboBoxSetPulseMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetPulseMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetPulseMode.FormattingEnabled = true;
            this.comboBoxSetPulseMode.Location = new System.Drawing.Point(453, 33);
            this.comboBoxSetPulseMode.Name = "comboBoxSetPulseMode";
            this.comboBoxSetPulseMode.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetPulseMode.TabIndex = 6;
            //
            // comboBoxSetShutterState
            //
            this.comboBoxSetShutterState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetShutterState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetShutterState.FormattingEnabled = true;
            this.comboBoxSetShutterState.Location = new System.Drawing.Point(453, 63);
            this.comboBoxSetShutterState.Name = "comboBoxSetShutterState";
            this.comboBoxSetShutterState.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetShutterState.TabIndex = 10;
            //
            // comboBoxSetStandbyState
            //
            this.comboBoxSetStandbyState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetStandbyState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetStandbyState.FormattingEnabled = true;
            this.comboBoxSetStandbyState.Location = new System.Drawing.Point(453, 93);
            this.comboBoxSetStandbyState.Name = "comboBoxSetStandbyState";
            this.comboBoxSetStandbyState.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetStandbyState.TabIndex = 14;
            //
            // textBoxSetTemperature
            //
            this.textBoxSetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetTemperature.Location = new System.Drawing.Point(453, 123);
            this.textBoxSetTemperature.Name = "textBoxSetTemperature";
            this.textBoxSetTemperature.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetTemperature.TabIndex = 19;
            this.textBoxSetTemperature.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // textBoxSetToolParameter2
            //
            this.textBoxSetToolParameter2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetToolParameter2.Location = new System.Drawing.Point(453, 153);
            this.textBoxSetToolParameter2.Name = "textBoxSetToolParameter2";
            this.textBoxSetToolParameter2.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetToolParameter2.TabIndex = 25;
            this.textBoxSetToolParameter2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // labelSetToolParameters
            //
            this.labelSetToolParameters.AutoSize = true;
            this.labelSetToolParameters.Location = new System.Drawing.Point(297, 150);
            this.labelSetToolParameters.Name = "labelSetToolParameters";
            this.labelSetToolParameters.Size = new System.Drawing.Size(0, 13);
            this.labelSetToolParameters.TabIndex = 41;
            //
            // textBoxSetToolParameter1
            //
            this.textBoxSetToolParameter1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetToolParameter1.Location = new System.Drawing.Point(302, 153);
            this.textBoxSetToolParameter1.Name = "textBoxSetToolParameter1";
            this.textBoxSetToolParameter1.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetToolParameter1.TabIndex = 24;
            this.textBoxSetToolParameter1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // buttonGetToolParameters
            //
            this.buttonGetToolParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetToolParameters.Location = new System.Drawing.Point(154, 153);
            this.buttonGetToolParameters.Name = "buttonGetToolParameters";
            this.buttonGetToolParameters.Size = new System.Drawing.Size(137, 24);
            this.buttonGetToolParameters.TabIndex = 23;
            this.buttonGetToolParameters.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_TOOL_PARAMETERS;
            this.buttonGetToolParameters.UseVisualStyleBackColor = true;
            this.buttonGetToolParameters.Click += new System.EventHandler(this.buttonGetToolParameters_Click);
            //
            // buttonGetTemperature
            //
            this.buttonGetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetTemperature.Location = new System.Drawing.Point(154, 123);
            this.buttonGetTemperature.Name = "buttonGetTemperature";
            this.buttonGetTemperature.Size = new System.Drawing.Size(137, 24);
            this.buttonGetTemperature.TabIndex = 18;
            this.buttonGetTemperature.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_TEMPERATURE;
            this.buttonGetTemperature.UseVisualStyleBackColor = true;
            this.buttonGetTemperature.Click += new System.EventHandler(this.buttonGetTemperature_Click);
            //
            // buttonGetStandbyState
            //
            this.buttonGetStandbyState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetStandbyState.Location = new System.Drawing.Point(154, 93);
            this.buttonGetStandbyState.Name = "buttonGetStandbyState";
            this.buttonGetStandbyState.Size = new System.Drawing.Size(137, 24);
            this.buttonGetStandbyState.TabIndex = 13;
            this.buttonGetStandbyState.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_STANDBY_STATE;
            this.buttonGetStandbyState.UseVisualStyleBackColor = true;
            this.buttonGetStandbyState.Click += new System.EventHandler(this.buttonGetStandbyState_Click);
            //
            // buttonGetShutterState
            //
            this.buttonGetShutterState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetShutterState.Location = new System.Drawing.Point(154, 63);
            this.buttonGetShutterState.Name = "buttonGetShutterState";
            this.buttonGetShutterState.Size = new System.Drawing.Size(137, 24);
            this.buttonGetShutterState.TabIndex = 9;
            this.buttonGetShutterState.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_SHUTTER_STATE;
            this.buttonGetShutterState.UseVisualStyleBackColor = true;
            this.buttonGetShutterState.Click += new System.EventHandler(this.buttonGetShutterState_Click);
            //
            // buttonGetPulseMode
            //
            this.buttonGetPulseMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetPulseMode.Location = new System.Drawing.Point(154, 33);
            this.buttonGetPulseMode.Name = "buttonGetPulseMode";
            this.buttonGetPulseMode.Size = new System.Drawing.Size(137, 24);
            this.buttonGetPulseMode.TabIndex = 5;
            this.buttonGetPulseMode.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_PULSE_MODE;
            this.buttonGetPulseMode.UseVisualStyleBackColor = true;
            this.buttonGetPulseMode.Click += new System.EventHandler(this.buttonGetPulseMode_Click);
            //
            // buttonGetPower
            //
            this.buttonGetPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetPower.Location = new System.Drawing.Point(154, 3);
            this.buttonGetPower.Name = "buttonGetPower";
            this.buttonGetPower.Size = new System.Drawing.Size(137, 24);
            this.buttonGetPower.TabIndex = 1;
            this.buttonGetPower.Text = Core.ClientUI.Resources.IDS_LASER_TEST_GET_POWER;
            this.buttonGetPower.UseVisualStyleBackColor = true;
            this.buttonGetPower.Click += new System.EventHandler(this.buttonGetPower_Click);
            //
            // comboBoxSetTemperature
            //
            this.comboBoxSetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetTemperature.FormattingEnabled = true;
            this.comboBoxSetTemperature.Location = new System.Drawing.Point(3, 123);
            this.comboBoxSetTemperature.Name = "comboBoxSetTemperature";
            this.comboBoxSetTemperature.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetTemperature.TabIndex = 17;
            //
            // ControlLaserTest
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlFunction);
            this.Name = "ControlLaserTest";
            this.Size = new System.Drawing.Size(858, 484);
            this.tabControlFunction.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tableLayoutPanelPage1.ResumeLayout(false);
            this.tableLayoutPanelPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanelPage2.ResumeLayout(false);
            this.tableLayoutPanelPage2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
