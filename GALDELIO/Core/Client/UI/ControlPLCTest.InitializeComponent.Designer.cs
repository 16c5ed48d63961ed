namespace GALDELIO.Core.Client.UI
{
    partial class ControlPLCTest
    {
        private void InitializeComponent()
        {
            this.buttonGetAliveHandshakingState = new System.Windows.Forms.Button();
            this.textBoxSetPositionAbs = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonSetAliveHandshakingState = new System.Windows.Forms.Button();
            this.buttonGetDebugMode = new System.Windows.Forms.Button();
            this.buttonGetEmergencyStopState = new System.Windows.Forms.Button();
            this.buttonSetEmergencyStopState = new System.Windows.Forms.Button();
            this.buttonSetOperatingMode = new System.Windows.Forms.Button();
            this.comboBoxHandshakingState = new System.Windows.Forms.ComboBox();
            this.comboBoxDebugMode = new System.Windows.Forms.ComboBox();
            this.buttonSetDebugMode = new System.Windows.Forms.Button();
            this.comboBoxEmergencyStopState = new System.Windows.Forms.ComboBox();
            this.buttonGetOperatingMode = new System.Windows.Forms.Button();
            this.comboBoxPLCOperatingMode = new System.Windows.Forms.ComboBox();
            this.buttonGetPLCStep = new System.Windows.Forms.Button();
            this.buttonSetNextPLCStep = new System.Windows.Forms.Button();
            this.buttonSetPreviousPLCStep = new System.Windows.Forms.Button();
            this.comboBoxAxisIDWaitTargetPositionReached = new System.Windows.Forms.ComboBox();
            this.textBoxWaitTargetPositionReached = new System.Windows.Forms.TextBox();
            this.labelWaitTargetPositionReached = new System.Windows.Forms.Label();
            this.buttonWaitTargetPositionReached = new System.Windows.Forms.Button();
            this.buttonResetPLC = new System.Windows.Forms.Button();
            this.comboBoxAxisIDStoreReferenceOffset = new System.Windows.Forms.ComboBox();
            this.buttonStoreReferenceOffset = new System.Windows.Forms.Button();
            this.buttonReferenceAxis = new System.Windows.Forms.Button();
            this.comboBoxSyncModeReferenceAxis = new System.Windows.Forms.ComboBox();
            this.comboBoxAxisIDReferenceAxis = new System.Windows.Forms.ComboBox();
            this.comboBoxAxisIDGetQuickStopState = new System.Windows.Forms.ComboBox();
            this.buttonGetQuickStopState = new System.Windows.Forms.Button();
            this.comboBoxAxisIDSetQuickStopState = new System.Windows.Forms.ComboBox();
            this.comboBoxQuickStopState = new System.Windows.Forms.ComboBox();
            this.buttonSetQuickStopState = new System.Windows.Forms.Button();
            this.buttonSetPositionZero = new System.Windows.Forms.Button();
            this.labelSetPositionZero = new System.Windows.Forms.Label();
            this.textBoxSetPositionZero = new System.Windows.Forms.TextBox();
            this.comboBoxAxisIDSetPositionZero = new System.Windows.Forms.ComboBox();
            this.comboBoxAxisIDPositionTarget = new System.Windows.Forms.ComboBox();
            this.buttonGetPositionTarget = new System.Windows.Forms.Button();
            this.comboBoxAxisIDSetPositionRel = new System.Windows.Forms.ComboBox();
            this.textBoxSetPositionRel = new System.Windows.Forms.TextBox();
            this.labelSetPositionRel = new System.Windows.Forms.Label();
            this.comboBoxSyncModeSetPositionRel = new System.Windows.Forms.ComboBox();
            this.buttonSetPositionRel = new System.Windows.Forms.Button();
            this.comboBoxAxisIDPositionCurrent = new System.Windows.Forms.ComboBox();
            this.buttonGetPositionCurrent = new System.Windows.Forms.Button();
            this.comboBoxAxisIDSetPositionAbs = new System.Windows.Forms.ComboBox();
            this.labelSetPositionAbs = new System.Windows.Forms.Label();
            this.comboBoxSyncModeSetPositionAbs = new System.Windows.Forms.ComboBox();
            this.buttonSetPositionAbs = new System.Windows.Forms.Button();
            this.buttonSetExecutionState = new System.Windows.Forms.Button();
            this.comboBoxExecutionState = new System.Windows.Forms.ComboBox();
            this.buttonGetExecutionState = new System.Windows.Forms.Button();
            this.buttonGetSystemConfigurationType = new System.Windows.Forms.Button();
            this.comboBoxSystemConfigurationType = new System.Windows.Forms.ComboBox();
            this.buttonSetSystemConfigurationType = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonGetAliveHandshakingState
            // 
            this.buttonGetAliveHandshakingState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetAliveHandshakingState.Location = new System.Drawing.Point(157, 3);
            this.buttonGetAliveHandshakingState.Name = "buttonGetAliveHandshakingState";
            this.buttonGetAliveHandshakingState.Size = new System.Drawing.Size(139, 24);
            this.buttonGetAliveHandshakingState.TabIndex = 1;
            this.buttonGetAliveHandshakingState.Text = "GetAliveHandshakingState";
            this.buttonGetAliveHandshakingState.UseVisualStyleBackColor = true;
            this.buttonGetAliveHandshakingState.Click += new System.EventHandler(this.buttonGetAliveHandshakingState_Click);
            // 
            // textBoxSetPositionAbs
            // 
            this.textBoxSetPositionAbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetPositionAbs.Location = new System.Drawing.Point(461, 213);
            this.textBoxSetPositionAbs.Name = "textBoxSetPositionAbs";
            this.textBoxSetPositionAbs.Size = new System.Drawing.Size(148, 20);
            this.textBoxSetPositionAbs.TabIndex = 10;
            this.textBoxSetPositionAbs.Text = "";
            this.textBoxSetPositionAbs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 8;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.6100608F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.770473F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6.80068F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanel.Controls.Add(this.buttonGetAliveHandshakingState, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonSetAliveHandshakingState, 7, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonGetDebugMode, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonGetEmergencyStopState, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonSetEmergencyStopState, 7, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonSetOperatingMode, 7, 3);
            this.tableLayoutPanel.Controls.Add(this.comboBoxHandshakingState, 4, 0);
            this.tableLayoutPanel.Controls.Add(this.comboBoxDebugMode, 4, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonSetDebugMode, 7, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxEmergencyStopState, 4, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonGetOperatingMode, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.comboBoxPLCOperatingMode, 4, 3);
            this.tableLayoutPanel.Controls.Add(this.buttonGetPLCStep, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonSetNextPLCStep, 7, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonSetPreviousPLCStep, 7, 5);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDWaitTargetPositionReached, 3, 14);
            this.tableLayoutPanel.Controls.Add(this.textBoxWaitTargetPositionReached, 4, 14);
            this.tableLayoutPanel.Controls.Add(this.labelWaitTargetPositionReached, 5, 14);
            this.tableLayoutPanel.Controls.Add(this.buttonWaitTargetPositionReached, 7, 14);
            this.tableLayoutPanel.Controls.Add(this.buttonResetPLC, 1, 13);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDStoreReferenceOffset, 3, 12);
            this.tableLayoutPanel.Controls.Add(this.buttonStoreReferenceOffset, 7, 12);
            this.tableLayoutPanel.Controls.Add(this.buttonReferenceAxis, 7, 11);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSyncModeReferenceAxis, 6, 11);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDReferenceAxis, 3, 11);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDGetQuickStopState, 0, 10);
            this.tableLayoutPanel.Controls.Add(this.buttonGetQuickStopState, 1, 10);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDSetQuickStopState, 3, 10);
            this.tableLayoutPanel.Controls.Add(this.comboBoxQuickStopState, 4, 10);
            this.tableLayoutPanel.Controls.Add(this.buttonSetQuickStopState, 7, 10);
            this.tableLayoutPanel.Controls.Add(this.buttonSetPositionZero, 7, 9);
            this.tableLayoutPanel.Controls.Add(this.labelSetPositionZero, 5, 9);
            this.tableLayoutPanel.Controls.Add(this.textBoxSetPositionZero, 4, 9);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDSetPositionZero, 3, 9);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDPositionTarget, 0, 8);
            this.tableLayoutPanel.Controls.Add(this.buttonGetPositionTarget, 1, 8);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDSetPositionRel, 3, 8);
            this.tableLayoutPanel.Controls.Add(this.textBoxSetPositionRel, 4, 8);
            this.tableLayoutPanel.Controls.Add(this.labelSetPositionRel, 5, 8);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSyncModeSetPositionRel, 6, 8);
            this.tableLayoutPanel.Controls.Add(this.buttonSetPositionRel, 7, 8);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDPositionCurrent, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.buttonGetPositionCurrent, 1, 7);
            this.tableLayoutPanel.Controls.Add(this.comboBoxAxisIDSetPositionAbs, 3, 7);
            this.tableLayoutPanel.Controls.Add(this.textBoxSetPositionAbs, 4, 7);
            this.tableLayoutPanel.Controls.Add(this.labelSetPositionAbs, 5, 7);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSyncModeSetPositionAbs, 6, 7);
            this.tableLayoutPanel.Controls.Add(this.buttonSetPositionAbs, 7, 7);
            this.tableLayoutPanel.Controls.Add(this.buttonSetExecutionState, 7, 6);
            this.tableLayoutPanel.Controls.Add(this.comboBoxExecutionState, 4, 6);
            this.tableLayoutPanel.Controls.Add(this.buttonGetExecutionState, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.buttonGetSystemConfigurationType, 1, 15);
            this.tableLayoutPanel.Controls.Add(this.comboBoxSystemConfigurationType, 4, 15);
            this.tableLayoutPanel.Controls.Add(this.buttonSetSystemConfigurationType, 7, 15);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 16;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(858, 481);
            this.tableLayoutPanel.TabIndex = 1;
            // 
            // buttonSetAliveHandshakingState
            // 
            this.buttonSetAliveHandshakingState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetAliveHandshakingState.Location = new System.Drawing.Point(713, 3);
            this.buttonSetAliveHandshakingState.Name = "buttonSetAliveHandshakingState";
            this.buttonSetAliveHandshakingState.Size = new System.Drawing.Size(142, 24);
            this.buttonSetAliveHandshakingState.TabIndex = 2;
            this.buttonSetAliveHandshakingState.Text = "SetAliveHandshakingState";
            this.buttonSetAliveHandshakingState.UseVisualStyleBackColor = true;
            this.buttonSetAliveHandshakingState.Click += new System.EventHandler(this.buttonSetAliveHandshakingState_Click);
            // 
            // buttonGetDebugMode
            // 
            this.buttonGetDebugMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetDebugMode.Location = new System.Drawing.Point(157, 33);
            this.buttonGetDebugMode.Name = "buttonGetDebugMode";
            this.buttonGetDebugMode.Size = new System.Drawing.Size(139, 24);
            this.buttonGetDebugMode.TabIndex = 3;
            this.buttonGetDebugMode.Text = "GetDebugMode";
            this.buttonGetDebugMode.UseVisualStyleBackColor = true;
            this.buttonGetDebugMode.Click += new System.EventHandler(this.buttonGetDebugMode_Click);
            // 
            // buttonGetEmergencyStopState
            // 
            this.buttonGetEmergencyStopState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetEmergencyStopState.Location = new System.Drawing.Point(157, 63);
            this.buttonGetEmergencyStopState.Name = "buttonGetEmergencyStopState";
            this.buttonGetEmergencyStopState.Size = new System.Drawing.Size(139, 24);
            this.buttonGetEmergencyStopState.TabIndex = 4;
            this.buttonGetEmergencyStopState.Text = "GetEmergencyStopState";
            this.buttonGetEmergencyStopState.UseVisualStyleBackColor = true;
            this.buttonGetEmergencyStopState.Click += new System.EventHandler(this.buttonGetEmergencyStopState_Click);
            // 
            // buttonSetEmergencyStopState
            // 
            this.buttonSetEmergencyStopState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetEmergencyStopState.Location = new System.Drawing.Point(713, 63);
            this.buttonSetEmergencyStopState.Name = "buttonSetEmergencyStopState";
            this.buttonSetEmergencyStopState.Size = new System.Drawing.Size(142, 24);
            this.buttonSetEmergencyStopState.TabIndex = 6;
            this.buttonSetEmergencyStopState.Text = "SetEmergencyStopState";
            this.buttonSetEmergencyStopState.UseVisualStyleBackColor = true;
            this.buttonSetEmergencyStopState.Click += new System.EventHandler(this.buttonSetEmergencyStopState_Click);
            // 
            // buttonSetOperatingMode
            // 
            this.buttonSetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetOperatingMode.Location = new System.Drawing.Point(713, 93);
            this.buttonSetOperatingMode.Name = "buttonSetOperatingMode";
            this.buttonSetOperatingMode.Size = new System.Drawing.Size(142, 24);
            this.buttonSetOperatingMode.TabIndex = 8;
            this.buttonSetOperatingMode.Text = "SetOperatingMode";
            this.buttonSetOperatingMode.UseVisualStyleBackColor = true;
            this.buttonSetOperatingMode.Click += new System.EventHandler(this.buttonSetOperatingMode_Click);
            // 
            // comboBoxHandshakingState
            // 
            this.comboBoxHandshakingState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxHandshakingState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHandshakingState.FormattingEnabled = true;
            this.comboBoxHandshakingState.Items.AddRange(new object[] {
            "HandshakingState_Idle",
            "HandshakingState_Ok"});
            this.comboBoxHandshakingState.Location = new System.Drawing.Point(461, 3);
            this.comboBoxHandshakingState.Name = "comboBoxHandshakingState";
            this.comboBoxHandshakingState.Size = new System.Drawing.Size(148, 21);
            this.comboBoxHandshakingState.TabIndex = 5;
            // 
            // comboBoxDebugMode
            // 
            this.comboBoxDebugMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxDebugMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDebugMode.FormattingEnabled = true;
            this.comboBoxDebugMode.Items.AddRange(new object[] {
            "DebugMode_Disable",
            "DebugMode_Enable"});
            this.comboBoxDebugMode.Location = new System.Drawing.Point(461, 33);
            this.comboBoxDebugMode.Name = "comboBoxDebugMode";
            this.comboBoxDebugMode.Size = new System.Drawing.Size(148, 21);
            this.comboBoxDebugMode.TabIndex = 23;
            // 
            // buttonSetDebugMode
            // 
            this.buttonSetDebugMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetDebugMode.Location = new System.Drawing.Point(713, 33);
            this.buttonSetDebugMode.Name = "buttonSetDebugMode";
            this.buttonSetDebugMode.Size = new System.Drawing.Size(142, 24);
            this.buttonSetDebugMode.TabIndex = 22;
            this.buttonSetDebugMode.Text = "SetDebugMode";
            this.buttonSetDebugMode.UseVisualStyleBackColor = true;
            this.buttonSetDebugMode.Click += new System.EventHandler(this.buttonSetDebugMode_Click);
            // 
            // comboBoxEmergencyStopState
            // 
            this.comboBoxEmergencyStopState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxEmergencyStopState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmergencyStopState.FormattingEnabled = true;
            this.comboBoxEmergencyStopState.Items.AddRange(new object[] {
            "EmergencyStopState_LevelWithStandstill_Unknown",
            "EmergencyStopState_LevelWithStandstill_Ok",
            "EmergencyStopState_LevelWithStandstill_Error",
            "EmergencyStopState_LevelWithStandstill_Ma2x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma3x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma4x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma5x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma6x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma7x_NotOk"});
            this.comboBoxEmergencyStopState.Location = new System.Drawing.Point(461, 63);
            this.comboBoxEmergencyStopState.Name = "comboBoxEmergencyStopState";
            this.comboBoxEmergencyStopState.Size = new System.Drawing.Size(148, 21);
            this.comboBoxEmergencyStopState.TabIndex = 13;
            // 
            // buttonGetOperatingMode
            // 
            this.buttonGetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetOperatingMode.Location = new System.Drawing.Point(157, 93);
            this.buttonGetOperatingMode.Name = "buttonGetOperatingMode";
            this.buttonGetOperatingMode.Size = new System.Drawing.Size(139, 24);
            this.buttonGetOperatingMode.TabIndex = 9;
            this.buttonGetOperatingMode.Text = "GetOperatingMode";
            this.buttonGetOperatingMode.UseVisualStyleBackColor = true;
            this.buttonGetOperatingMode.Click += new System.EventHandler(this.buttonGetOperatingMode_Click);
            // 
            // comboBoxPLCOperatingMode
            // 
            this.comboBoxPLCOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxPLCOperatingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPLCOperatingMode.FormattingEnabled = true;
            this.comboBoxPLCOperatingMode.Items.AddRange(new object[] {
            "EmergencyStopState_LevelWithStandstill_Unknown",
            "EmergencyStopState_LevelWithStandstill_Ok",
            "EmergencyStopState_LevelWithStandstill_Error",
            "EmergencyStopState_LevelWithStandstill_Ma2x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma3x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma4x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma5x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma6x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma7x_NotOk"});
            this.comboBoxPLCOperatingMode.Location = new System.Drawing.Point(461, 93);
            this.comboBoxPLCOperatingMode.Name = "comboBoxPLCOperatingMode";
            this.comboBoxPLCOperatingMode.Size = new System.Drawing.Size(148, 21);
            this.comboBoxPLCOperatingMode.TabIndex = 15;
            // 
            // buttonGetPLCStep
            // 
            this.buttonGetPLCStep.Location = new System.Drawing.Point(157, 123);
            this.buttonGetPLCStep.Name = "buttonGetPLCStep";
            this.buttonGetPLCStep.Size = new System.Drawing.Size(139, 24);
            this.buttonGetPLCStep.TabIndex = 14;
            this.buttonGetPLCStep.Text = "GetPLCStep";
            this.buttonGetPLCStep.UseVisualStyleBackColor = true;
            this.buttonGetPLCStep.Click += new System.EventHandler(this.buttonGetPLCStep_Click);
            // 
            // buttonSetNextPLCStep
            // 
            this.buttonSetNextPLCStep.Location = new System.Drawing.Point(713, 123);
            this.buttonSetNextPLCStep.Name = "buttonSetNextPLCStep";
            this.buttonSetNextPLCStep.Size = new System.Drawing.Size(139, 24);
            this.buttonSetNextPLCStep.TabIndex = 42;
            this.buttonSetNextPLCStep.Text = "SetNextPLCStep";
            this.buttonSetNextPLCStep.UseVisualStyleBackColor = true;
            this.buttonSetNextPLCStep.Click += new System.EventHandler(this.buttonSetNextPLCStep_Click);
            // 
            // buttonSetPreviousPLCStep
            // 
            this.buttonSetPreviousPLCStep.Location = new System.Drawing.Point(713, 153);
            this.buttonSetPreviousPLCStep.Name = "buttonSetPreviousPLCStep";
            this.buttonSetPreviousPLCStep.Size = new System.Drawing.Size(139, 24);
            this.buttonSetPreviousPLCStep.TabIndex = 43;
            this.buttonSetPreviousPLCStep.Text = "SetPreviousPLCStep";
            this.buttonSetPreviousPLCStep.UseVisualStyleBackColor = true;
            this.buttonSetPreviousPLCStep.Click += new System.EventHandler(this.buttonSetPreviousPLCStep_Click);
            // 
            // comboBoxAxisIDWaitTargetPositionReached
            // 
            this.comboBoxAxisIDWaitTargetPositionReached.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDWaitTargetPositionReached.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDWaitTargetPositionReached.FormattingEnabled = true;
            this.comboBoxAxisIDWaitTargetPositionReached.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDWaitTargetPositionReached.Location = new System.Drawing.Point(307, 423);
            this.comboBoxAxisIDWaitTargetPositionReached.Name = "comboBoxAxisIDWaitTargetPositionReached";
            this.comboBoxAxisIDWaitTargetPositionReached.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDWaitTargetPositionReached.TabIndex = 38;
            // 
            // textBoxWaitTargetPositionReached
            // 
            this.textBoxWaitTargetPositionReached.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxWaitTargetPositionReached.Location = new System.Drawing.Point(461, 423);
            this.textBoxWaitTargetPositionReached.Name = "textBoxWaitTargetPositionReached";
            this.textBoxWaitTargetPositionReached.Size = new System.Drawing.Size(148, 20);
            this.textBoxWaitTargetPositionReached.TabIndex = 39;
            this.textBoxWaitTargetPositionReached.Text = "";
            this.textBoxWaitTargetPositionReached.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelWaitTargetPositionReached
            // 
            this.labelWaitTargetPositionReached.AutoSize = true;
            this.labelWaitTargetPositionReached.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelWaitTargetPositionReached.Location = new System.Drawing.Point(615, 420);
            this.labelWaitTargetPositionReached.Name = "labelWaitTargetPositionReached";
            this.labelWaitTargetPositionReached.Size = new System.Drawing.Size(34, 30);
            this.labelWaitTargetPositionReached.TabIndex = 40;
            this.labelWaitTargetPositionReached.Text = "WaitTargetPositionReached";
            this.labelWaitTargetPositionReached.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonWaitTargetPositionReached
            // 
            this.buttonWaitTargetPositionReached.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonWaitTargetPositionReached.Location = new System.Drawing.Point(713, 423);
            this.buttonWaitTargetPositionReached.Name = "buttonWaitTargetPositionReached";
            this.buttonWaitTargetPositionReached.Size = new System.Drawing.Size(142, 24);
            this.buttonWaitTargetPositionReached.TabIndex = 41;
            this.buttonWaitTargetPositionReached.Text = "WaitTargetPositionReached";
            this.buttonWaitTargetPositionReached.UseVisualStyleBackColor = true;
            this.buttonWaitTargetPositionReached.Click += new System.EventHandler(this.buttonWaitTargetPositionReached_Click);
            // 
            // buttonResetPLC
            // 
            this.buttonResetPLC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonResetPLC.Location = new System.Drawing.Point(157, 393);
            this.buttonResetPLC.Name = "buttonResetPLC";
            this.buttonResetPLC.Size = new System.Drawing.Size(139, 24);
            this.buttonResetPLC.TabIndex = 28;
            this.buttonResetPLC.Text = "ResetPLC";
            this.buttonResetPLC.UseVisualStyleBackColor = true;
            this.buttonResetPLC.Click += new System.EventHandler(this.buttonResetPLC_Click);
            // 
            // comboBoxAxisIDStoreReferenceOffset
            // 
            this.comboBoxAxisIDStoreReferenceOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDStoreReferenceOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDStoreReferenceOffset.FormattingEnabled = true;
            this.comboBoxAxisIDStoreReferenceOffset.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDStoreReferenceOffset.Location = new System.Drawing.Point(307, 363);
            this.comboBoxAxisIDStoreReferenceOffset.Name = "comboBoxAxisIDStoreReferenceOffset";
            this.comboBoxAxisIDStoreReferenceOffset.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDStoreReferenceOffset.TabIndex = 27;
            // 
            // buttonStoreReferenceOffset
            // 
            this.buttonStoreReferenceOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonStoreReferenceOffset.Location = new System.Drawing.Point(713, 363);
            this.buttonStoreReferenceOffset.Name = "buttonStoreReferenceOffset";
            this.buttonStoreReferenceOffset.Size = new System.Drawing.Size(142, 24);
            this.buttonStoreReferenceOffset.TabIndex = 25;
            this.buttonStoreReferenceOffset.Text = "StoreReferenceOffset";
            this.buttonStoreReferenceOffset.UseVisualStyleBackColor = true;
            this.buttonStoreReferenceOffset.Click += new System.EventHandler(this.buttonStoreReferenceOffset_Click);
            // 
            // buttonReferenceAxis
            // 
            this.buttonReferenceAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonReferenceAxis.Location = new System.Drawing.Point(713, 333);
            this.buttonReferenceAxis.Name = "buttonReferenceAxis";
            this.buttonReferenceAxis.Size = new System.Drawing.Size(142, 24);
            this.buttonReferenceAxis.TabIndex = 25;
            this.buttonReferenceAxis.Text = "ReferenceAxis";
            this.buttonReferenceAxis.UseVisualStyleBackColor = true;
            this.buttonReferenceAxis.Click += new System.EventHandler(this.buttonReferenceAxis_Click);
            // 
            // comboBoxSyncModeReferenceAxis
            // 
            this.comboBoxSyncModeReferenceAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSyncModeReferenceAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSyncModeReferenceAxis.FormattingEnabled = true;
            this.comboBoxSyncModeReferenceAxis.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxSyncModeReferenceAxis.Location = new System.Drawing.Point(655, 333);
            this.comboBoxSyncModeReferenceAxis.Name = "comboBoxSyncModeReferenceAxis";
            this.comboBoxSyncModeReferenceAxis.Size = new System.Drawing.Size(52, 21);
            this.comboBoxSyncModeReferenceAxis.TabIndex = 26;
            // 
            // comboBoxAxisIDReferenceAxis
            // 
            this.comboBoxAxisIDReferenceAxis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDReferenceAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDReferenceAxis.FormattingEnabled = true;
            this.comboBoxAxisIDReferenceAxis.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDReferenceAxis.Location = new System.Drawing.Point(307, 333);
            this.comboBoxAxisIDReferenceAxis.Name = "comboBoxAxisIDReferenceAxis";
            this.comboBoxAxisIDReferenceAxis.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDReferenceAxis.TabIndex = 27;
            // 
            // comboBoxAxisIDGetQuickStopState
            // 
            this.comboBoxAxisIDGetQuickStopState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDGetQuickStopState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDGetQuickStopState.FormattingEnabled = true;
            this.comboBoxAxisIDGetQuickStopState.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDGetQuickStopState.Location = new System.Drawing.Point(3, 303);
            this.comboBoxAxisIDGetQuickStopState.Name = "comboBoxAxisIDGetQuickStopState";
            this.comboBoxAxisIDGetQuickStopState.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDGetQuickStopState.TabIndex = 44;
            // 
            // buttonGetQuickStopState
            // 
            this.buttonGetQuickStopState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetQuickStopState.Location = new System.Drawing.Point(157, 303);
            this.buttonGetQuickStopState.Name = "buttonGetQuickStopState";
            this.buttonGetQuickStopState.Size = new System.Drawing.Size(139, 24);
            this.buttonGetQuickStopState.TabIndex = 20;
            this.buttonGetQuickStopState.Text = "GetQuickStopState";
            this.buttonGetQuickStopState.UseVisualStyleBackColor = true;
            this.buttonGetQuickStopState.Click += new System.EventHandler(this.buttonGetQuickStopState_Click);
            // 
            // comboBoxAxisIDSetQuickStopState
            // 
            this.comboBoxAxisIDSetQuickStopState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDSetQuickStopState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDSetQuickStopState.FormattingEnabled = true;
            this.comboBoxAxisIDSetQuickStopState.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDSetQuickStopState.Location = new System.Drawing.Point(307, 303);
            this.comboBoxAxisIDSetQuickStopState.Name = "comboBoxAxisIDSetQuickStopState";
            this.comboBoxAxisIDSetQuickStopState.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDSetQuickStopState.TabIndex = 24;
            // 
            // comboBoxQuickStopState
            // 
            this.comboBoxQuickStopState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxQuickStopState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuickStopState.FormattingEnabled = true;
            this.comboBoxQuickStopState.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxQuickStopState.Location = new System.Drawing.Point(461, 303);
            this.comboBoxQuickStopState.Name = "comboBoxQuickStopState";
            this.comboBoxQuickStopState.Size = new System.Drawing.Size(148, 21);
            this.comboBoxQuickStopState.TabIndex = 21;
            // 
            // buttonSetQuickStopState
            // 
            this.buttonSetQuickStopState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetQuickStopState.Location = new System.Drawing.Point(713, 303);
            this.buttonSetQuickStopState.Name = "buttonSetQuickStopState";
            this.buttonSetQuickStopState.Size = new System.Drawing.Size(142, 24);
            this.buttonSetQuickStopState.TabIndex = 0;
            this.buttonSetQuickStopState.Text = "SetQuickStopState";
            this.buttonSetQuickStopState.UseVisualStyleBackColor = true;
            this.buttonSetQuickStopState.Click += new System.EventHandler(this.buttonSetQuickStopState_Click);
            // 
            // buttonSetPositionZero
            // 
            this.buttonSetPositionZero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetPositionZero.Location = new System.Drawing.Point(713, 273);
            this.buttonSetPositionZero.Name = "buttonSetPositionZero";
            this.buttonSetPositionZero.Size = new System.Drawing.Size(142, 24);
            this.buttonSetPositionZero.TabIndex = 37;
            this.buttonSetPositionZero.Text = "SetPositionZero";
            this.buttonSetPositionZero.UseVisualStyleBackColor = true;
            this.buttonSetPositionZero.Click += new System.EventHandler(this.buttonSetPositionZero_Click);
            // 
            // labelSetPositionZero
            // 
            this.labelSetPositionZero.AutoSize = true;
            this.labelSetPositionZero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetPositionZero.Location = new System.Drawing.Point(615, 270);
            this.labelSetPositionZero.Name = "labelSetPositionZero";
            this.labelSetPositionZero.Size = new System.Drawing.Size(34, 30);
            this.labelSetPositionZero.TabIndex = 35;
            this.labelSetPositionZero.Text = "SetPositionZero";
            this.labelSetPositionZero.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxSetPositionZero
            // 
            this.textBoxSetPositionZero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetPositionZero.Location = new System.Drawing.Point(461, 273);
            this.textBoxSetPositionZero.Name = "textBoxSetPositionZero";
            this.textBoxSetPositionZero.Size = new System.Drawing.Size(148, 20);
            this.textBoxSetPositionZero.TabIndex = 34;
            this.textBoxSetPositionZero.Text = "";
            this.textBoxSetPositionZero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBoxAxisIDSetPositionZero
            // 
            this.comboBoxAxisIDSetPositionZero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDSetPositionZero.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDSetPositionZero.FormattingEnabled = true;
            this.comboBoxAxisIDSetPositionZero.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDSetPositionZero.Location = new System.Drawing.Point(307, 273);
            this.comboBoxAxisIDSetPositionZero.Name = "comboBoxAxisIDSetPositionZero";
            this.comboBoxAxisIDSetPositionZero.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDSetPositionZero.TabIndex = 33;
            // 
            // comboBoxAxisIDPositionTarget
            // 
            this.comboBoxAxisIDPositionTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDPositionTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDPositionTarget.FormattingEnabled = true;
            this.comboBoxAxisIDPositionTarget.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDPositionTarget.Location = new System.Drawing.Point(3, 243);
            this.comboBoxAxisIDPositionTarget.Name = "comboBoxAxisIDPositionTarget";
            this.comboBoxAxisIDPositionTarget.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDPositionTarget.TabIndex = 19;
            // 
            // buttonGetPositionTarget
            // 
            this.buttonGetPositionTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetPositionTarget.Location = new System.Drawing.Point(157, 243);
            this.buttonGetPositionTarget.Name = "buttonGetPositionTarget";
            this.buttonGetPositionTarget.Size = new System.Drawing.Size(139, 24);
            this.buttonGetPositionTarget.TabIndex = 18;
            this.buttonGetPositionTarget.Text = "GetPositionTarget";
            this.buttonGetPositionTarget.UseVisualStyleBackColor = true;
            this.buttonGetPositionTarget.Click += new System.EventHandler(this.buttonGetPositionTarget_Click);
            // 
            // comboBoxAxisIDSetPositionRel
            // 
            this.comboBoxAxisIDSetPositionRel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDSetPositionRel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDSetPositionRel.FormattingEnabled = true;
            this.comboBoxAxisIDSetPositionRel.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDSetPositionRel.Location = new System.Drawing.Point(307, 243);
            this.comboBoxAxisIDSetPositionRel.Name = "comboBoxAxisIDSetPositionRel";
            this.comboBoxAxisIDSetPositionRel.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDSetPositionRel.TabIndex = 33;
            // 
            // textBoxSetPositionRel
            // 
            this.textBoxSetPositionRel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetPositionRel.Location = new System.Drawing.Point(461, 243);
            this.textBoxSetPositionRel.Name = "textBoxSetPositionRel";
            this.textBoxSetPositionRel.Size = new System.Drawing.Size(148, 20);
            this.textBoxSetPositionRel.TabIndex = 34;
            this.textBoxSetPositionRel.Text = "";
            this.textBoxSetPositionRel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelSetPositionRel
            // 
            this.labelSetPositionRel.AutoSize = true;
            this.labelSetPositionRel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetPositionRel.Location = new System.Drawing.Point(615, 240);
            this.labelSetPositionRel.Name = "labelSetPositionRel";
            this.labelSetPositionRel.Size = new System.Drawing.Size(34, 30);
            this.labelSetPositionRel.TabIndex = 35;
            this.labelSetPositionRel.Text = "SetPositionRel";
            this.labelSetPositionRel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxSyncModeSetPositionRel
            // 
            this.comboBoxSyncModeSetPositionRel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSyncModeSetPositionRel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSyncModeSetPositionRel.FormattingEnabled = true;
            this.comboBoxSyncModeSetPositionRel.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxSyncModeSetPositionRel.Location = new System.Drawing.Point(655, 243);
            this.comboBoxSyncModeSetPositionRel.Name = "comboBoxSyncModeSetPositionRel";
            this.comboBoxSyncModeSetPositionRel.Size = new System.Drawing.Size(52, 21);
            this.comboBoxSyncModeSetPositionRel.TabIndex = 36;
            // 
            // buttonSetPositionRel
            // 
            this.buttonSetPositionRel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetPositionRel.Location = new System.Drawing.Point(713, 243);
            this.buttonSetPositionRel.Name = "buttonSetPositionRel";
            this.buttonSetPositionRel.Size = new System.Drawing.Size(142, 24);
            this.buttonSetPositionRel.TabIndex = 37;
            this.buttonSetPositionRel.Text = "SetPositionRel";
            this.buttonSetPositionRel.UseVisualStyleBackColor = true;
            this.buttonSetPositionRel.Click += new System.EventHandler(this.buttonSetPositionRel_Click);
            // 
            // comboBoxAxisIDPositionCurrent
            // 
            this.comboBoxAxisIDPositionCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDPositionCurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDPositionCurrent.FormattingEnabled = true;
            this.comboBoxAxisIDPositionCurrent.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDPositionCurrent.Location = new System.Drawing.Point(3, 213);
            this.comboBoxAxisIDPositionCurrent.Name = "comboBoxAxisIDPositionCurrent";
            this.comboBoxAxisIDPositionCurrent.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDPositionCurrent.TabIndex = 17;
            // 
            // buttonGetPositionCurrent
            // 
            this.buttonGetPositionCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetPositionCurrent.Location = new System.Drawing.Point(157, 213);
            this.buttonGetPositionCurrent.Name = "buttonGetPositionCurrent";
            this.buttonGetPositionCurrent.Size = new System.Drawing.Size(139, 24);
            this.buttonGetPositionCurrent.TabIndex = 16;
            this.buttonGetPositionCurrent.Text = "GetPositionCurrent";
            this.buttonGetPositionCurrent.UseVisualStyleBackColor = true;
            this.buttonGetPositionCurrent.Click += new System.EventHandler(this.buttonGetPositionCurrent_Click);
            // 
            // comboBoxAxisIDSetPositionAbs
            // 
            this.comboBoxAxisIDSetPositionAbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAxisIDSetPositionAbs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisIDSetPositionAbs.FormattingEnabled = true;
            this.comboBoxAxisIDSetPositionAbs.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxAxisIDSetPositionAbs.Location = new System.Drawing.Point(307, 213);
            this.comboBoxAxisIDSetPositionAbs.Name = "comboBoxAxisIDSetPositionAbs";
            this.comboBoxAxisIDSetPositionAbs.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAxisIDSetPositionAbs.TabIndex = 31;
            // 
            // labelSetPositionAbs
            // 
            this.labelSetPositionAbs.AutoSize = true;
            this.labelSetPositionAbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetPositionAbs.Location = new System.Drawing.Point(615, 210);
            this.labelSetPositionAbs.Name = "labelSetPositionAbs";
            this.labelSetPositionAbs.Size = new System.Drawing.Size(34, 30);
            this.labelSetPositionAbs.TabIndex = 32;
            this.labelSetPositionAbs.Tag = "";
            this.labelSetPositionAbs.Text = "SetPositionAbs";
            this.labelSetPositionAbs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxSyncModeSetPositionAbs
            // 
            this.comboBoxSyncModeSetPositionAbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSyncModeSetPositionAbs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSyncModeSetPositionAbs.FormattingEnabled = true;
            this.comboBoxSyncModeSetPositionAbs.Items.AddRange(new object[] {
            "ClientAPI_AxisID_XAxis",
            "ClientAPI_AxisID_YAxis",
            "ClientAPI_AxisID_ZAxis",
            "ClientAPI_AxisID_TAxis",
            "ClientAPI_AxisID_RAxis",
            "ClientAPI_AxisID_Extruder",
            "ClientAPI_AxisID_DeltaZAxis1",
            "ClientAPI_AxisID_DeltaZAxis2",
            "ClientAPI_AxisID_ScaraZAxis1",
            "ClientAPI_AxisID_ScaraZAxis2",
            "ClientAPI_AxisID_ScaraRAxis1",
            "ClientAPI_AxisID_ScaraRAxis2"});
            this.comboBoxSyncModeSetPositionAbs.Location = new System.Drawing.Point(655, 213);
            this.comboBoxSyncModeSetPositionAbs.Name = "comboBoxSyncModeSetPositionAbs";
            this.comboBoxSyncModeSetPositionAbs.Size = new System.Drawing.Size(52, 21);
            this.comboBoxSyncModeSetPositionAbs.TabIndex = 30;
            // 
            // buttonSetPositionAbs
            // 
            this.buttonSetPositionAbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetPositionAbs.Location = new System.Drawing.Point(713, 213);
            this.buttonSetPositionAbs.Name = "buttonSetPositionAbs";
            this.buttonSetPositionAbs.Size = new System.Drawing.Size(142, 24);
            this.buttonSetPositionAbs.TabIndex = 29;
            this.buttonSetPositionAbs.Text = "SetPositionAbs";
            this.buttonSetPositionAbs.UseVisualStyleBackColor = true;
            this.buttonSetPositionAbs.Click += new System.EventHandler(this.buttonSetPositionAbs_Click);
            // 
            // buttonSetExecutionState
            // 
            this.buttonSetExecutionState.Location = new System.Drawing.Point(713, 183);
            this.buttonSetExecutionState.Name = "buttonSetExecutionState";
            this.buttonSetExecutionState.Size = new System.Drawing.Size(139, 24);
            this.buttonSetExecutionState.TabIndex = 43;
            this.buttonSetExecutionState.Text = "SetExecutionState";
            this.buttonSetExecutionState.UseVisualStyleBackColor = true;
            this.buttonSetExecutionState.Click += new System.EventHandler(this.buttonSetExecutionState_Click);
            // 
            // comboBoxExecutionState
            // 
            this.comboBoxExecutionState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxExecutionState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExecutionState.FormattingEnabled = true;
            this.comboBoxExecutionState.Items.AddRange(new object[] {
            "EmergencyStopState_LevelWithStandstill_Unknown",
            "EmergencyStopState_LevelWithStandstill_Ok",
            "EmergencyStopState_LevelWithStandstill_Error",
            "EmergencyStopState_LevelWithStandstill_Ma2x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma3x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma4x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma5x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma6x_NotOk",
            "EmergencyStopState_LevelWithStandstill_Ma7x_NotOk"});
            this.comboBoxExecutionState.Location = new System.Drawing.Point(461, 183);
            this.comboBoxExecutionState.Name = "comboBoxExecutionState";
            this.comboBoxExecutionState.Size = new System.Drawing.Size(148, 21);
            this.comboBoxExecutionState.TabIndex = 15;
            // 
            // buttonGetExecutionState
            // 
            this.buttonGetExecutionState.Location = new System.Drawing.Point(157, 183);
            this.buttonGetExecutionState.Name = "buttonGetExecutionState";
            this.buttonGetExecutionState.Size = new System.Drawing.Size(139, 24);
            this.buttonGetExecutionState.TabIndex = 14;
            this.buttonGetExecutionState.Text = "GetExecutionState";
            this.buttonGetExecutionState.UseVisualStyleBackColor = true;
            this.buttonGetExecutionState.Click += new System.EventHandler(this.buttonGetExecutionState_Click);
            // 
            // buttonGetSystemConfigurationType
            // 
            this.buttonGetSystemConfigurationType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetSystemConfigurationType.Location = new System.Drawing.Point(157, 453);
            this.buttonGetSystemConfigurationType.Name = "buttonGetSystemConfigurationType";
            this.buttonGetSystemConfigurationType.Size = new System.Drawing.Size(139, 25);
            this.buttonGetSystemConfigurationType.TabIndex = 45;
            this.buttonGetSystemConfigurationType.Text = "GetSystemConfigurationType";
            this.buttonGetSystemConfigurationType.UseVisualStyleBackColor = true;
            this.buttonGetSystemConfigurationType.Click += new System.EventHandler(this.buttonGetSystemConfigurationType_Click);
            // 
            // comboBoxSystemConfigurationType
            // 
            this.comboBoxSystemConfigurationType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSystemConfigurationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSystemConfigurationType.FormattingEnabled = true;
            this.comboBoxSystemConfigurationType.Items.AddRange(new object[] {
            "SystemConfigurationType_None",
            "SystemConfigurationType_MicroscanMsm"});
            this.comboBoxSystemConfigurationType.Location = new System.Drawing.Point(461, 453);
            this.comboBoxSystemConfigurationType.Name = "comboBoxSystemConfigurationType";
            this.comboBoxSystemConfigurationType.Size = new System.Drawing.Size(148, 21);
            this.comboBoxSystemConfigurationType.TabIndex = 46;
            // 
            // buttonSetSystemConfigurationType
            // 
            this.buttonSetSystemConfigurationType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetSystemConfigurationType.Location = new System.Drawing.Point(713, 453);
            this.buttonSetSystemConfigurationType.Name = "buttonSetSystemConfigurationType";
            this.buttonSetSystemConfigurationType.Size = new System.Drawing.Size(142, 25);
            this.buttonSetSystemConfigurationType.TabIndex = 47;
            this.buttonSetSystemConfigurationType.Text = "SetSystemConfigurationType";
            this.buttonSetSystemConfigurationType.UseVisualStyleBackColor = true;
            this.buttonSetSystemConfigurationType.Click += new System.EventHandler(this.buttonSetSystemConfigurationType_Click);
            // 
            // ControlPLCTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ControlPLCTest";
            this.Size = new System.Drawing.Size(858, 481);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
