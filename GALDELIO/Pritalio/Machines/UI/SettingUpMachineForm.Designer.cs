using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
    public partial class SettingUpMachineForm : FormBase
    {
        private TableLayoutPanel tableLayoutPanelMain;
        private Button buttonTeachTableHeight;
        private Button buttonAdjustToolClamp;
        private Button buttonTeachCameraSettings;
        private TextBox textBoxStatusOutput;
        private Button buttonTeachToolHolderPositions;
        private Button buttonCheckToolHolderPositions;
        private Button buttonTeachMillingWidthAdjuster;
        private Button buttonCircleTestMilling;
        private Button buttonTeachBacklash;
        private Button buttonDrillCalibrationPattern;
        private Button buttonCreateCalibration;
        private Button buttonDrillReferenceHole;
        private Button buttonCircleTest;
        private Button buttonStop;
        private Button buttonMoveToXMin;
        private Button buttonMoveToXMax;
        private Button buttonMoveToYMin;
        private Button buttonMoveToYMax;
        private Button buttonMoveToZMin;
        private Button buttonMoveToZMax;
        private Button buttonReferenceX;
        private Button buttonReferenceY;
        private Button buttonReferenceZ;
        private Button buttonOpenCloseClamp;
        private Button buttonSwitchCorrection;
        private Button buttonSetMachineName;
        private Button buttonMoveToPause;
        private Button buttonMoveToHome;
        private Button buttonMoveToOrigin;
        private Button buttonWriteToMachine;
        private Button buttonBasicCommandYForw;
        private Button buttonBasicCommandXMinus;
        private Button buttonBasicCommandXPlus;
        private Button buttonBasicCommandYMinus;
        private NumericUpDownValueList numericUpDownXYMovement;
        private IContainer components;
        private Label labelXY;
        private Label labelZMovement;
        private Button buttonBasicCommandUp;
        private Button buttonBasicCommandDown;
        private NumericUpDownValueList numericUpDownZMovement;
        private Label labelCurrentPos;
        private TextBox textBoxCurrentPos;
        private Button buttonBasicCommandSwitchConnectionState;
        private Button buttonConfigurationShowSettings;
        private Button buttonStartup;
        private Button buttonClearError;
        private Button buttonConfigurationSimpleToolExchange;
        private Button buttonEnterSafeState;
        private Label labelRPM;
        private TextBox textBoxRPM;
        private NumericUpDown numericUpDownRotation;
        private Button buttonSetRPM;
        private Button buttonSwitchVacuum;
        private Button buttonSetPenState;
        private Button buttonMiscOptions;
        private Button buttonMoveToPackingPosition;
        private ComboBox comboBoxMiscOptions;
        private Button buttonGoAdvanced;
        private FlowLayoutPanel flowLayoutPanelModules;
        private Button buttonLaserPanel;
        private Button buttonPneumatic;
        private Button buttonDispense;
        private Button buttonSwitchZ;
        private Button buttonSwitchZ2;
        private Button buttonReferenceZ2;
        private Button buttonMeasureAxisSize;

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
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.buttonMoveToPackingPosition = new System.Windows.Forms.Button();
            this.textBoxStatusOutput = new System.Windows.Forms.TextBox();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonMoveToXMin = new System.Windows.Forms.Button();
            this.buttonMoveToXMax = new System.Windows.Forms.Button();
            this.buttonMoveToYMin = new System.Windows.Forms.Button();
            this.buttonMoveToYMax = new System.Windows.Forms.Button();
            this.buttonMoveToZMin = new System.Windows.Forms.Button();
            this.buttonMoveToZMax = new System.Windows.Forms.Button();
            this.buttonReferenceX = new System.Windows.Forms.Button();
            this.buttonReferenceY = new System.Windows.Forms.Button();
            this.buttonReferenceZ = new System.Windows.Forms.Button();
            this.buttonOpenCloseClamp = new System.Windows.Forms.Button();
            this.buttonSwitchCorrection = new System.Windows.Forms.Button();
            this.buttonTeachMillingWidthAdjuster = new System.Windows.Forms.Button();
            this.buttonCheckToolHolderPositions = new System.Windows.Forms.Button();
            this.buttonTeachToolHolderPositions = new System.Windows.Forms.Button();
            this.buttonTeachCameraSettings = new System.Windows.Forms.Button();
            this.buttonAdjustToolClamp = new System.Windows.Forms.Button();
            this.buttonTeachTableHeight = new System.Windows.Forms.Button();
            this.buttonSetMachineName = new System.Windows.Forms.Button();
            this.buttonTeachBacklash = new System.Windows.Forms.Button();
            this.buttonDrillCalibrationPattern = new System.Windows.Forms.Button();
            this.buttonCreateCalibration = new System.Windows.Forms.Button();
            this.buttonDrillReferenceHole = new System.Windows.Forms.Button();
            this.buttonCircleTestMilling = new System.Windows.Forms.Button();
            this.buttonCircleTest = new System.Windows.Forms.Button();
            this.buttonMoveToPause = new System.Windows.Forms.Button();
            this.buttonMoveToHome = new System.Windows.Forms.Button();
            this.buttonMoveToOrigin = new System.Windows.Forms.Button();
            this.buttonWriteToMachine = new System.Windows.Forms.Button();
            this.buttonBasicCommandYForw = new System.Windows.Forms.Button();
            this.buttonBasicCommandXMinus = new System.Windows.Forms.Button();
            this.buttonBasicCommandXPlus = new System.Windows.Forms.Button();
            this.buttonBasicCommandYMinus = new System.Windows.Forms.Button();
            this.numericUpDownXYMovement = new GALDELIO.Core.UI.Common.CoreResources.Controls.NumericUpDownValueList();
            this.labelXY = new System.Windows.Forms.Label();
            this.buttonBasicCommandDown = new System.Windows.Forms.Button();
            this.numericUpDownZMovement = new GALDELIO.Core.UI.Common.CoreResources.Controls.NumericUpDownValueList();
            this.buttonBasicCommandUp = new System.Windows.Forms.Button();
            this.labelZMovement = new System.Windows.Forms.Label();
            this.labelCurrentPos = new System.Windows.Forms.Label();
            this.textBoxCurrentPos = new System.Windows.Forms.TextBox();
            this.buttonBasicCommandSwitchConnectionState = new System.Windows.Forms.Button();
            this.buttonConfigurationShowSettings = new System.Windows.Forms.Button();
            this.buttonStartup = new System.Windows.Forms.Button();
            this.buttonClearError = new System.Windows.Forms.Button();
            this.buttonConfigurationSimpleToolExchange = new System.Windows.Forms.Button();
            this.buttonEnterSafeState = new System.Windows.Forms.Button();
            this.labelRPM = new System.Windows.Forms.Label();
            this.textBoxRPM = new System.Windows.Forms.TextBox();
            this.numericUpDownRotation = new System.Windows.Forms.NumericUpDown();
            this.buttonSetRPM = new System.Windows.Forms.Button();
            this.buttonSwitchVacuum = new System.Windows.Forms.Button();
            this.buttonSetPenState = new System.Windows.Forms.Button();
            this.buttonMiscOptions = new System.Windows.Forms.Button();
            this.comboBoxMiscOptions = new System.Windows.Forms.ComboBox();
            this.buttonGoAdvanced = new System.Windows.Forms.Button();
            this.flowLayoutPanelModules = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonLaserPanel = new System.Windows.Forms.Button();
            this.buttonPneumatic = new System.Windows.Forms.Button();
            this.buttonDispense = new System.Windows.Forms.Button();
            this.buttonSwitchZ = new System.Windows.Forms.Button();
            this.buttonSwitchZ2 = new System.Windows.Forms.Button();
            this.buttonReferenceZ2 = new System.Windows.Forms.Button();
            this.buttonMeasureAxisSize = new System.Windows.Forms.Button();
            this.tableLayoutPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownXYMovement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZMovement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRotation)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanelMain.ColumnCount = 9;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToPackingPosition, 4, 10);
            this.tableLayoutPanelMain.Controls.Add(this.textBoxStatusOutput, 1, 14);
            this.tableLayoutPanelMain.Controls.Add(this.buttonStop, 3, 0);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToXMin, 3, 4);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToXMax, 4, 4);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToYMin, 3, 5);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToYMax, 4, 5);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToZMin, 3, 6);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToZMax, 4, 6);
            this.tableLayoutPanelMain.Controls.Add(this.buttonReferenceX, 3, 7);
            this.tableLayoutPanelMain.Controls.Add(this.buttonReferenceY, 3, 8);
            this.tableLayoutPanelMain.Controls.Add(this.buttonReferenceZ, 3, 9);
            this.tableLayoutPanelMain.Controls.Add(this.buttonOpenCloseClamp, 3, 3);
            this.tableLayoutPanelMain.Controls.Add(this.buttonSwitchCorrection, 3, 2);
            this.tableLayoutPanelMain.Controls.Add(this.buttonTeachMillingWidthAdjuster, 1, 6);
            this.tableLayoutPanelMain.Controls.Add(this.buttonCheckToolHolderPositions, 1, 5);
            this.tableLayoutPanelMain.Controls.Add(this.buttonTeachToolHolderPositions, 1, 4);
            this.tableLayoutPanelMain.Controls.Add(this.buttonTeachCameraSettings, 1, 3);
            this.tableLayoutPanelMain.Controls.Add(this.buttonAdjustToolClamp, 1, 2);
            this.tableLayoutPanelMain.Controls.Add(this.buttonTeachTableHeight, 1, 1);
            this.tableLayoutPanelMain.Controls.Add(this.buttonSetMachineName, 1, 0);
            this.tableLayoutPanelMain.Controls.Add(this.buttonTeachBacklash, 1, 7);
            this.tableLayoutPanelMain.Controls.Add(this.buttonDrillCalibrationPattern, 1, 8);
            this.tableLayoutPanelMain.Controls.Add(this.buttonCreateCalibration, 1, 9);
            this.tableLayoutPanelMain.Controls.Add(this.buttonDrillReferenceHole, 1, 10);
            this.tableLayoutPanelMain.Controls.Add(this.buttonCircleTestMilling, 1, 12);
            this.tableLayoutPanelMain.Controls.Add(this.buttonCircleTest, 1, 11);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToPause, 4, 7);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToHome, 4, 8);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToOrigin, 4, 9);
            this.tableLayoutPanelMain.Controls.Add(this.buttonWriteToMachine, 1, 13);
            this.tableLayoutPanelMain.Controls.Add(this.buttonBasicCommandYForw, 6, 3);
            this.tableLayoutPanelMain.Controls.Add(this.buttonBasicCommandXMinus, 5, 4);
            this.tableLayoutPanelMain.Controls.Add(this.buttonBasicCommandXPlus, 7, 4);
            this.tableLayoutPanelMain.Controls.Add(this.buttonBasicCommandYMinus, 6, 5);
            this.tableLayoutPanelMain.Controls.Add(this.numericUpDownXYMovement, 6, 4);
            this.tableLayoutPanelMain.Controls.Add(this.labelXY, 5, 3);
            this.tableLayoutPanelMain.Controls.Add(this.buttonBasicCommandDown, 6, 8);
            this.tableLayoutPanelMain.Controls.Add(this.numericUpDownZMovement, 6, 7);
            this.tableLayoutPanelMain.Controls.Add(this.buttonBasicCommandUp, 6, 6);
            this.tableLayoutPanelMain.Controls.Add(this.labelZMovement, 5, 6);
            this.tableLayoutPanelMain.Controls.Add(this.textBoxCurrentPos, 5, 10);
            this.tableLayoutPanelMain.Controls.Add(this.buttonBasicCommandSwitchConnectionState, 5, 0);
            this.tableLayoutPanelMain.Controls.Add(this.labelCurrentPos, 6, 9);
            this.tableLayoutPanelMain.Controls.Add(this.buttonStartup, 5, 1);
            this.tableLayoutPanelMain.Controls.Add(this.buttonClearError, 5, 17);
            this.tableLayoutPanelMain.Controls.Add(this.buttonConfigurationSimpleToolExchange, 4, 11);
            this.tableLayoutPanelMain.Controls.Add(this.buttonConfigurationShowSettings, 3, 11);
            this.tableLayoutPanelMain.Controls.Add(this.buttonEnterSafeState, 5, 2);
            this.tableLayoutPanelMain.Controls.Add(this.labelRPM, 5, 12);
            this.tableLayoutPanelMain.Controls.Add(this.textBoxRPM, 6, 12);
            this.tableLayoutPanelMain.Controls.Add(this.numericUpDownRotation, 6, 14);
            this.tableLayoutPanelMain.Controls.Add(this.buttonSetRPM, 5, 13);
            this.tableLayoutPanelMain.Controls.Add(this.buttonSwitchVacuum, 5, 15);
            this.tableLayoutPanelMain.Controls.Add(this.buttonSetPenState, 5, 16);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMiscOptions, 4, 12);
            this.tableLayoutPanelMain.Controls.Add(this.comboBoxMiscOptions, 3, 12);
            this.tableLayoutPanelMain.Controls.Add(this.buttonGoAdvanced, 4, 13);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 16;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(845, 698);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // buttonMoveToPackingPosition
            // 
            this.buttonMoveToPackingPosition.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToPackingPosition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToPackingPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToPackingPosition.Location = new System.Drawing.Point(533, 403);
            this.buttonMoveToPackingPosition.Name = "buttonMoveToPackingPosition";
            this.buttonMoveToPackingPosition.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToPackingPosition.TabIndex = 60;
            this.buttonMoveToPackingPosition.Text = "Packing Position";
            this.buttonMoveToPackingPosition.UseVisualStyleBackColor = false;
            // 
            // textBoxStatusOutput
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.textBoxStatusOutput, 4);
            this.textBoxStatusOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxStatusOutput.Location = new System.Drawing.Point(8, 563);
            this.textBoxStatusOutput.Multiline = true;
            this.textBoxStatusOutput.Name = "textBoxStatusOutput";
            this.textBoxStatusOutput.ReadOnly = true;
            this.tableLayoutPanelMain.SetRowSpan(this.textBoxStatusOutput, 6);
            this.textBoxStatusOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxStatusOutput.Size = new System.Drawing.Size(669, 132);
            this.textBoxStatusOutput.TabIndex = 3;
            // 
            // buttonStop
            // 
            this.buttonStop.BackColor = System.Drawing.Color.Red;
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonStop, 2);
            this.buttonStop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonStop.Location = new System.Drawing.Point(383, 3);
            this.buttonStop.Name = "buttonStop";
            this.tableLayoutPanelMain.SetRowSpan(this.buttonStop, 2);
            this.buttonStop.Size = new System.Drawing.Size(294, 74);
            this.buttonStop.TabIndex = 14;
            this.buttonStop.Text = "Stop!";
            this.buttonStop.UseVisualStyleBackColor = false;
            this.buttonStop.Click += new System.EventHandler(this.galdelioButtonStop_Click);
            // 
            // buttonMoveToXMin
            // 
            this.buttonMoveToXMin.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToXMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToXMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToXMin.Location = new System.Drawing.Point(383, 163);
            this.buttonMoveToXMin.Name = "buttonMoveToXMin";
            this.buttonMoveToXMin.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToXMin.TabIndex = 15;
            this.buttonMoveToXMin.Text = "Move To XMin";
            this.buttonMoveToXMin.UseVisualStyleBackColor = false;
            // 
            // buttonMoveToXMax
            // 
            this.buttonMoveToXMax.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToXMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToXMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToXMax.Location = new System.Drawing.Point(533, 163);
            this.buttonMoveToXMax.Name = "buttonMoveToXMax";
            this.buttonMoveToXMax.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToXMax.TabIndex = 16;
            this.buttonMoveToXMax.Text = "Move To XMax";
            this.buttonMoveToXMax.UseVisualStyleBackColor = false;
            // 
            // buttonMoveToYMin
            // 
            this.buttonMoveToYMin.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToYMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToYMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToYMin.Location = new System.Drawing.Point(383, 203);
            this.buttonMoveToYMin.Name = "buttonMoveToYMin";
            this.buttonMoveToYMin.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToYMin.TabIndex = 17;
            this.buttonMoveToYMin.Text = "Move To YMin";
            this.buttonMoveToYMin.UseVisualStyleBackColor = false;
            // 
            // buttonMoveToYMax
            // 
            this.buttonMoveToYMax.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToYMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToYMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToYMax.Location = new System.Drawing.Point(533, 203);
            this.buttonMoveToYMax.Name = "buttonMoveToYMax";
            this.buttonMoveToYMax.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToYMax.TabIndex = 18;
            this.buttonMoveToYMax.Text = "Move To YMax";
            this.buttonMoveToYMax.UseVisualStyleBackColor = false;
            // 
            // buttonMoveToZMin
            // 
            this.buttonMoveToZMin.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToZMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToZMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToZMin.Location = new System.Drawing.Point(383, 243);
            this.buttonMoveToZMin.Name = "buttonMoveToZMin";
            this.buttonMoveToZMin.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToZMin.TabIndex = 19;
            this.buttonMoveToZMin.Text = "Move To ZTop";
            this.buttonMoveToZMin.UseVisualStyleBackColor = false;
            // 
            // buttonMoveToZMax
            // 
            this.buttonMoveToZMax.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToZMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToZMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToZMax.Location = new System.Drawing.Point(533, 243);
            this.buttonMoveToZMax.Name = "buttonMoveToZMax";
            this.buttonMoveToZMax.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToZMax.TabIndex = 20;
            this.buttonMoveToZMax.Text = "Move To ZBottom";
            this.buttonMoveToZMax.UseVisualStyleBackColor = false;
            // 
            // buttonReferenceX
            // 
            this.buttonReferenceX.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonReferenceX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonReferenceX.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonReferenceX.Location = new System.Drawing.Point(383, 283);
            this.buttonReferenceX.Name = "buttonReferenceX";
            this.buttonReferenceX.Size = new System.Drawing.Size(144, 34);
            this.buttonReferenceX.TabIndex = 21;
            this.buttonReferenceX.Text = "Reference X";
            this.buttonReferenceX.UseVisualStyleBackColor = false;
            // 
            // buttonReferenceY
            // 
            this.buttonReferenceY.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonReferenceY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonReferenceY.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonReferenceY.Location = new System.Drawing.Point(383, 323);
            this.buttonReferenceY.Name = "buttonReferenceY";
            this.buttonReferenceY.Size = new System.Drawing.Size(144, 34);
            this.buttonReferenceY.TabIndex = 22;
            this.buttonReferenceY.Text = "Reference Y";
            this.buttonReferenceY.UseVisualStyleBackColor = false;
            // 
            // buttonReferenceZ
            // 
            this.buttonReferenceZ.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonReferenceZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonReferenceZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonReferenceZ.Location = new System.Drawing.Point(383, 363);
            this.buttonReferenceZ.Name = "buttonReferenceZ";
            this.buttonReferenceZ.Size = new System.Drawing.Size(144, 34);
            this.buttonReferenceZ.TabIndex = 23;
            this.buttonReferenceZ.Text = "Reference Z";
            this.buttonReferenceZ.UseVisualStyleBackColor = false;
            // 
            // buttonOpenCloseClamp
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonOpenCloseClamp, 2);
            this.buttonOpenCloseClamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOpenCloseClamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonOpenCloseClamp.Location = new System.Drawing.Point(383, 123);
            this.buttonOpenCloseClamp.Name = "buttonOpenCloseClamp";
            this.buttonOpenCloseClamp.Size = new System.Drawing.Size(294, 34);
            this.buttonOpenCloseClamp.TabIndex = 24;
            this.buttonOpenCloseClamp.Text = "Switch Clamp State";
            this.buttonOpenCloseClamp.UseVisualStyleBackColor = true;
            // 
            // buttonSwitchCorrection
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonSwitchCorrection, 2);
            this.buttonSwitchCorrection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSwitchCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonSwitchCorrection.Location = new System.Drawing.Point(383, 83);
            this.buttonSwitchCorrection.Name = "buttonSwitchCorrection";
            this.buttonSwitchCorrection.Size = new System.Drawing.Size(294, 34);
            this.buttonSwitchCorrection.TabIndex = 25;
            this.buttonSwitchCorrection.Text = "Correction State";
            this.buttonSwitchCorrection.UseVisualStyleBackColor = true;
            // 
            // buttonTeachMillingWidthAdjuster
            // 
            this.buttonTeachMillingWidthAdjuster.BackColor = System.Drawing.SystemColors.Control;
            this.buttonTeachMillingWidthAdjuster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonTeachMillingWidthAdjuster.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonTeachMillingWidthAdjuster.Location = new System.Drawing.Point(8, 243);
            this.buttonTeachMillingWidthAdjuster.Name = "buttonTeachMillingWidthAdjuster";
            this.buttonTeachMillingWidthAdjuster.Size = new System.Drawing.Size(364, 34);
            this.buttonTeachMillingWidthAdjuster.TabIndex = 6;
            this.buttonTeachMillingWidthAdjuster.Text = "Step 7: Teach Milling Width Adjuster";
            this.buttonTeachMillingWidthAdjuster.UseVisualStyleBackColor = false;
            // 
            // buttonCheckToolHolderPositions
            // 
            this.buttonCheckToolHolderPositions.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCheckToolHolderPositions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCheckToolHolderPositions.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonCheckToolHolderPositions.Location = new System.Drawing.Point(8, 203);
            this.buttonCheckToolHolderPositions.Name = "buttonCheckToolHolderPositions";
            this.buttonCheckToolHolderPositions.Size = new System.Drawing.Size(364, 34);
            this.buttonCheckToolHolderPositions.TabIndex = 5;
            this.buttonCheckToolHolderPositions.Text = "Step 6: Check Tool Holder Positions";
            this.buttonCheckToolHolderPositions.UseVisualStyleBackColor = false;
            // 
            // buttonTeachToolHolderPositions
            // 
            this.buttonTeachToolHolderPositions.BackColor = System.Drawing.SystemColors.Control;
            this.buttonTeachToolHolderPositions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonTeachToolHolderPositions.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonTeachToolHolderPositions.Location = new System.Drawing.Point(8, 163);
            this.buttonTeachToolHolderPositions.Name = "buttonTeachToolHolderPositions";
            this.buttonTeachToolHolderPositions.Size = new System.Drawing.Size(364, 34);
            this.buttonTeachToolHolderPositions.TabIndex = 4;
            this.buttonTeachToolHolderPositions.Text = "Step 5: Teach Tool Holder Positions";
            this.buttonTeachToolHolderPositions.UseVisualStyleBackColor = false;
            // 
            // buttonTeachCameraSettings
            // 
            this.buttonTeachCameraSettings.BackColor = System.Drawing.SystemColors.Control;
            this.buttonTeachCameraSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonTeachCameraSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonTeachCameraSettings.Location = new System.Drawing.Point(8, 123);
            this.buttonTeachCameraSettings.Name = "buttonTeachCameraSettings";
            this.buttonTeachCameraSettings.Size = new System.Drawing.Size(364, 34);
            this.buttonTeachCameraSettings.TabIndex = 2;
            this.buttonTeachCameraSettings.Text = "Step 4: Teach Camera Settings";
            this.buttonTeachCameraSettings.UseVisualStyleBackColor = false;
            // 
            // buttonAdjustToolClamp
            // 
            this.buttonAdjustToolClamp.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAdjustToolClamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAdjustToolClamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonAdjustToolClamp.Location = new System.Drawing.Point(8, 83);
            this.buttonAdjustToolClamp.Name = "buttonAdjustToolClamp";
            this.buttonAdjustToolClamp.Size = new System.Drawing.Size(364, 34);
            this.buttonAdjustToolClamp.TabIndex = 1;
            this.buttonAdjustToolClamp.Text = "Step x: Adjust Tool Clamp";
            this.buttonAdjustToolClamp.UseVisualStyleBackColor = false;
            // 
            // buttonTeachTableHeight
            // 
            this.buttonTeachTableHeight.BackColor = System.Drawing.SystemColors.Control;
            this.buttonTeachTableHeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonTeachTableHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonTeachTableHeight.Location = new System.Drawing.Point(8, 43);
            this.buttonTeachTableHeight.Name = "buttonTeachTableHeight";
            this.buttonTeachTableHeight.Size = new System.Drawing.Size(364, 34);
            this.buttonTeachTableHeight.TabIndex = 0;
            this.buttonTeachTableHeight.Text = "Step 2: Teach Table Height";
            this.buttonTeachTableHeight.UseVisualStyleBackColor = false;
            // 
            // buttonSetMachineName
            // 
            this.buttonSetMachineName.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSetMachineName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetMachineName.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonSetMachineName.Location = new System.Drawing.Point(8, 3);
            this.buttonSetMachineName.Name = "buttonSetMachineName";
            this.buttonSetMachineName.Size = new System.Drawing.Size(364, 34);
            this.buttonSetMachineName.TabIndex = 26;
            this.buttonSetMachineName.Text = "Step 1: Set Machine Name";
            this.buttonSetMachineName.UseVisualStyleBackColor = false;
            // 
            // buttonTeachBacklash
            // 
            this.buttonTeachBacklash.BackColor = System.Drawing.SystemColors.Control;
            this.buttonTeachBacklash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonTeachBacklash.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonTeachBacklash.Location = new System.Drawing.Point(8, 283);
            this.buttonTeachBacklash.Name = "buttonTeachBacklash";
            this.buttonTeachBacklash.Size = new System.Drawing.Size(364, 34);
            this.buttonTeachBacklash.TabIndex = 8;
            this.buttonTeachBacklash.Text = "Step 8: Teach Backlash";
            this.buttonTeachBacklash.UseVisualStyleBackColor = false;
            // 
            // buttonDrillCalibrationPattern
            // 
            this.buttonDrillCalibrationPattern.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDrillCalibrationPattern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDrillCalibrationPattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonDrillCalibrationPattern.Location = new System.Drawing.Point(8, 323);
            this.buttonDrillCalibrationPattern.Name = "buttonDrillCalibrationPattern";
            this.buttonDrillCalibrationPattern.Size = new System.Drawing.Size(364, 34);
            this.buttonDrillCalibrationPattern.TabIndex = 9;
            this.buttonDrillCalibrationPattern.Text = "Step 9: Drill Calibration Pattern";
            this.buttonDrillCalibrationPattern.UseVisualStyleBackColor = false;
            // 
            // buttonCreateCalibration
            // 
            this.buttonCreateCalibration.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCreateCalibration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCreateCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonCreateCalibration.Location = new System.Drawing.Point(8, 363);
            this.buttonCreateCalibration.Name = "buttonCreateCalibration";
            this.buttonCreateCalibration.Size = new System.Drawing.Size(364, 34);
            this.buttonCreateCalibration.TabIndex = 10;
            this.buttonCreateCalibration.Text = "Step x: Create Calibration File";
            this.buttonCreateCalibration.UseVisualStyleBackColor = false;
            // 
            // buttonDrillReferenceHole
            // 
            this.buttonDrillReferenceHole.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDrillReferenceHole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDrillReferenceHole.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDrillReferenceHole.Location = new System.Drawing.Point(8, 403);
            this.buttonDrillReferenceHole.Name = "buttonDrillReferenceHole";
            this.buttonDrillReferenceHole.Size = new System.Drawing.Size(364, 34);
            this.buttonDrillReferenceHole.TabIndex = 11;
            this.buttonDrillReferenceHole.Text = "Step 11: Drill Reference Hole";
            this.buttonDrillReferenceHole.UseVisualStyleBackColor = false;
            // 
            // buttonCircleTestMilling
            // 
            this.buttonCircleTestMilling.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCircleTestMilling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCircleTestMilling.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonCircleTestMilling.Location = new System.Drawing.Point(8, 483);
            this.buttonCircleTestMilling.Name = "buttonCircleTestMilling";
            this.buttonCircleTestMilling.Size = new System.Drawing.Size(364, 34);
            this.buttonCircleTestMilling.TabIndex = 7;
            this.buttonCircleTestMilling.Text = "Step 13: Execute Circle Test Milling";
            this.buttonCircleTestMilling.UseVisualStyleBackColor = false;
            // 
            // buttonCircleTest
            // 
            this.buttonCircleTest.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCircleTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCircleTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonCircleTest.Location = new System.Drawing.Point(8, 443);
            this.buttonCircleTest.Name = "buttonCircleTest";
            this.buttonCircleTest.Size = new System.Drawing.Size(364, 34);
            this.buttonCircleTest.TabIndex = 12;
            this.buttonCircleTest.Text = "Step 12: Execute Circle Test Drilling";
            this.buttonCircleTest.UseVisualStyleBackColor = false;
            // 
            // buttonMoveToPause
            // 
            this.buttonMoveToPause.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToPause.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToPause.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToPause.Location = new System.Drawing.Point(533, 283);
            this.buttonMoveToPause.Name = "buttonMoveToPause";
            this.buttonMoveToPause.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToPause.TabIndex = 27;
            this.buttonMoveToPause.Text = "Move To Pause";
            this.buttonMoveToPause.UseVisualStyleBackColor = false;
            // 
            // buttonMoveToHome
            // 
            this.buttonMoveToHome.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToHome.Location = new System.Drawing.Point(533, 323);
            this.buttonMoveToHome.Name = "buttonMoveToHome";
            this.buttonMoveToHome.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToHome.TabIndex = 28;
            this.buttonMoveToHome.Text = "Move To Home";
            this.buttonMoveToHome.UseVisualStyleBackColor = false;
            // 
            // buttonMoveToOrigin
            // 
            this.buttonMoveToOrigin.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonMoveToOrigin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMoveToOrigin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonMoveToOrigin.Location = new System.Drawing.Point(533, 363);
            this.buttonMoveToOrigin.Name = "buttonMoveToOrigin";
            this.buttonMoveToOrigin.Size = new System.Drawing.Size(144, 34);
            this.buttonMoveToOrigin.TabIndex = 29;
            this.buttonMoveToOrigin.Text = "Move To Origin";
            this.buttonMoveToOrigin.UseVisualStyleBackColor = false;
            // 
            // buttonWriteToMachine
            // 
            this.buttonWriteToMachine.BackColor = System.Drawing.SystemColors.Control;
            this.buttonWriteToMachine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonWriteToMachine.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.buttonWriteToMachine.Location = new System.Drawing.Point(8, 523);
            this.buttonWriteToMachine.Name = "buttonWriteToMachine";
            this.buttonWriteToMachine.Size = new System.Drawing.Size(364, 34);
            this.buttonWriteToMachine.TabIndex = 30;
            this.buttonWriteToMachine.Text = "Step 14: Write To Machine";
            this.buttonWriteToMachine.UseVisualStyleBackColor = false;
            // 
            // buttonBasicCommandYForw
            // 
            this.buttonBasicCommandYForw.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonBasicCommandYForw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBasicCommandYForw.Location = new System.Drawing.Point(723, 123);
            this.buttonBasicCommandYForw.Name = "buttonBasicCommandYForw";
            this.buttonBasicCommandYForw.Size = new System.Drawing.Size(74, 34);
            this.buttonBasicCommandYForw.TabIndex = 31;
            this.buttonBasicCommandYForw.Text = "Y +";
            this.buttonBasicCommandYForw.UseVisualStyleBackColor = false;
            // 
            // buttonBasicCommandXMinus
            // 
            this.buttonBasicCommandXMinus.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonBasicCommandXMinus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBasicCommandXMinus.Location = new System.Drawing.Point(683, 163);
            this.buttonBasicCommandXMinus.Name = "buttonBasicCommandXMinus";
            this.buttonBasicCommandXMinus.Size = new System.Drawing.Size(34, 34);
            this.buttonBasicCommandXMinus.TabIndex = 32;
            this.buttonBasicCommandXMinus.Text = "X -";
            this.buttonBasicCommandXMinus.UseVisualStyleBackColor = false;
            // 
            // buttonBasicCommandXPlus
            // 
            this.buttonBasicCommandXPlus.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonBasicCommandXPlus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBasicCommandXPlus.Location = new System.Drawing.Point(803, 163);
            this.buttonBasicCommandXPlus.Name = "buttonBasicCommandXPlus";
            this.buttonBasicCommandXPlus.Size = new System.Drawing.Size(34, 34);
            this.buttonBasicCommandXPlus.TabIndex = 33;
            this.buttonBasicCommandXPlus.Text = "X +";
            this.buttonBasicCommandXPlus.UseVisualStyleBackColor = false;
            // 
            // buttonBasicCommandYMinus
            // 
            this.buttonBasicCommandYMinus.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonBasicCommandYMinus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBasicCommandYMinus.Location = new System.Drawing.Point(723, 203);
            this.buttonBasicCommandYMinus.Name = "buttonBasicCommandYMinus";
            this.buttonBasicCommandYMinus.Size = new System.Drawing.Size(74, 34);
            this.buttonBasicCommandYMinus.TabIndex = 34;
            this.buttonBasicCommandYMinus.Text = "Y -";
            this.buttonBasicCommandYMinus.UseVisualStyleBackColor = false;
            // 
            // numericUpDownXYMovement
            // 
            this.numericUpDownXYMovement.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.numericUpDownXYMovement.Location = new System.Drawing.Point(723, 170);
            this.numericUpDownXYMovement.Maximum = new decimal(new int[] { 500, 0, 0, 0});
            this.numericUpDownXYMovement.Name = "numericUpDownXYMovement";
            this.numericUpDownXYMovement.Size = new System.Drawing.Size(74, 20);
            this.numericUpDownXYMovement.TabIndex = 35;
            this.numericUpDownXYMovement.Value = new decimal(new int[] { 10, 0, 0, 0});
            // 
            // labelXY
            // 
            this.labelXY.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelXY.AutoSize = true;
            this.labelXY.Location = new System.Drawing.Point(683, 133);
            this.labelXY.Name = "labelXY";
            this.labelXY.Size = new System.Drawing.Size(34, 13);
            this.labelXY.TabIndex = 36;
            this.labelXY.Text = "X/Y";
            this.labelXY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonBasicCommandDown
            // 
            this.buttonBasicCommandDown.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonBasicCommandDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBasicCommandDown.Location = new System.Drawing.Point(723, 323);
            this.buttonBasicCommandDown.Name = "buttonBasicCommandDown";
            this.buttonBasicCommandDown.Size = new System.Drawing.Size(74, 34);
            this.buttonBasicCommandDown.TabIndex = 39;
            this.buttonBasicCommandDown.Text = "Down";
            this.buttonBasicCommandDown.UseVisualStyleBackColor = false;
            // 
            // numericUpDownZMovement
            // 
            this.numericUpDownZMovement.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.numericUpDownZMovement.Location = new System.Drawing.Point(723, 290);
            this.numericUpDownZMovement.Name = "numericUpDownZMovement";
            this.numericUpDownZMovement.Size = new System.Drawing.Size(74, 20);
            this.numericUpDownZMovement.TabIndex = 40;
            this.numericUpDownZMovement.Value = new decimal(new int[] { 5, 0, 0, 0});
            // 
            // buttonBasicCommandUp
            // 
            this.buttonBasicCommandUp.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonBasicCommandUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBasicCommandUp.Location = new System.Drawing.Point(723, 243);
            this.buttonBasicCommandUp.Name = "buttonBasicCommandUp";
            this.buttonBasicCommandUp.Size = new System.Drawing.Size(74, 34);
            this.buttonBasicCommandUp.TabIndex = 38;
            this.buttonBasicCommandUp.Text = "Up";
            this.buttonBasicCommandUp.UseVisualStyleBackColor = false;
            // 
            // labelZMovement
            // 
            this.labelZMovement.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelZMovement.AutoSize = true;
            this.labelZMovement.Location = new System.Drawing.Point(683, 253);
            this.labelZMovement.Name = "labelZMovement";
            this.labelZMovement.Size = new System.Drawing.Size(34, 13);
            this.labelZMovement.TabIndex = 37;
            this.labelZMovement.Text = "Z";
            this.labelZMovement.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCurrentPos
            // 
            this.labelCurrentPos.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelCurrentPos.AutoSize = true;
            this.tableLayoutPanelMain.SetColumnSpan(this.labelCurrentPos, 3);
            this.labelCurrentPos.Location = new System.Drawing.Point(723, 373);
            this.labelCurrentPos.Name = "labelCurrentPos";
            this.labelCurrentPos.Size = new System.Drawing.Size(119, 13);
            this.labelCurrentPos.TabIndex = 41;
            this.labelCurrentPos.Text = "Current Pos";
            this.labelCurrentPos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxCurrentPos
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.textBoxCurrentPos, 3);
            this.textBoxCurrentPos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxCurrentPos.Location = new System.Drawing.Point(683, 403);
            this.textBoxCurrentPos.Multiline = true;
            this.textBoxCurrentPos.Name = "textBoxCurrentPos";
            this.textBoxCurrentPos.ReadOnly = true;
            this.tableLayoutPanelMain.SetRowSpan(this.textBoxCurrentPos, 2);
            this.textBoxCurrentPos.Size = new System.Drawing.Size(154, 74);
            this.textBoxCurrentPos.TabIndex = 42;
            // 
            // buttonBasicCommandSwitchConnectionState
            // 
            this.buttonBasicCommandSwitchConnectionState.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonBasicCommandSwitchConnectionState, 3);
            this.buttonBasicCommandSwitchConnectionState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBasicCommandSwitchConnectionState.Location = new System.Drawing.Point(683, 3);
            this.buttonBasicCommandSwitchConnectionState.Name = "buttonBasicCommandSwitchConnectionState";
            this.buttonBasicCommandSwitchConnectionState.Size = new System.Drawing.Size(154, 34);
            this.buttonBasicCommandSwitchConnectionState.TabIndex = 43;
            this.buttonBasicCommandSwitchConnectionState.Text = "Connection State";
            this.buttonBasicCommandSwitchConnectionState.UseVisualStyleBackColor = false;
            // 
            // buttonStartup
            // 
            this.buttonStartup.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonStartup, 3);
            this.buttonStartup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonStartup.Location = new System.Drawing.Point(683, 43);
            this.buttonStartup.Name = "buttonStartup";
            this.buttonStartup.Size = new System.Drawing.Size(154, 34);
            this.buttonStartup.TabIndex = 47;
            this.buttonStartup.Text = "Startup";
            this.buttonStartup.UseVisualStyleBackColor = false;
            // 
            // buttonClearError
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonClearError, 3);
            this.buttonClearError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonClearError.Location = new System.Drawing.Point(683, 662);
            this.buttonClearError.Name = "buttonClearError";
            this.buttonClearError.Size = new System.Drawing.Size(154, 27);
            this.buttonClearError.TabIndex = 48;
            this.buttonClearError.Text = "Clear Error";
            this.buttonClearError.UseVisualStyleBackColor = true;
            // 
            // buttonConfigurationSimpleToolExchange
            // 
            this.buttonConfigurationSimpleToolExchange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonConfigurationSimpleToolExchange.Location = new System.Drawing.Point(533, 443);
            this.buttonConfigurationSimpleToolExchange.Name = "buttonConfigurationSimpleToolExchange";
            this.buttonConfigurationSimpleToolExchange.Size = new System.Drawing.Size(144, 34);
            this.buttonConfigurationSimpleToolExchange.TabIndex = 49;
            this.buttonConfigurationSimpleToolExchange.Text = "Simple Tool Exchange";
            this.buttonConfigurationSimpleToolExchange.UseVisualStyleBackColor = true;
            // 
            // buttonConfigurationShowSettings
            // 
            this.buttonConfigurationShowSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonConfigurationShowSettings.Location = new System.Drawing.Point(383, 443);
            this.buttonConfigurationShowSettings.Name = "buttonConfigurationShowSettings";
            this.buttonConfigurationShowSettings.Size = new System.Drawing.Size(144, 34);
            this.buttonConfigurationShowSettings.TabIndex = 45;
            this.buttonConfigurationShowSettings.Text = "Show Settings";
            this.buttonConfigurationShowSettings.UseVisualStyleBackColor = true;
            // 
            // buttonEnterSafeState
            // 
            this.buttonEnterSafeState.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonEnterSafeState, 3);
            this.buttonEnterSafeState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonEnterSafeState.Location = new System.Drawing.Point(683, 83);
            this.buttonEnterSafeState.Name = "buttonEnterSafeState";
            this.buttonEnterSafeState.Size = new System.Drawing.Size(154, 34);
            this.buttonEnterSafeState.TabIndex = 50;
            this.buttonEnterSafeState.Text = "Enter Safe State For Switching Off";
            this.buttonEnterSafeState.UseVisualStyleBackColor = false;
            // 
            // labelRPM
            // 
            this.labelRPM.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelRPM.AutoSize = true;
            this.labelRPM.Location = new System.Drawing.Point(686, 493);
            this.labelRPM.Name = "labelRPM";
            this.labelRPM.Size = new System.Drawing.Size(31, 13);
            this.labelRPM.TabIndex = 51;
            this.labelRPM.Text = "RPM";
            this.labelRPM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxRPM
            // 
            this.textBoxRPM.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanelMain.SetColumnSpan(this.textBoxRPM, 2);
            this.textBoxRPM.Location = new System.Drawing.Point(723, 490);
            this.textBoxRPM.Name = "textBoxRPM";
            this.textBoxRPM.ReadOnly = true;
            this.textBoxRPM.Size = new System.Drawing.Size(114, 20);
            this.textBoxRPM.TabIndex = 52;
            // 
            // numericUpDownRotation
            // 
            this.numericUpDownRotation.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanelMain.SetColumnSpan(this.numericUpDownRotation, 2);
            this.numericUpDownRotation.Increment = new decimal(new int[] { 1000, 0, 0, 0});
            this.numericUpDownRotation.Location = new System.Drawing.Point(723, 566);
            this.numericUpDownRotation.Maximum = new decimal(new int[] { 100000, 0, 0, 0});
            this.numericUpDownRotation.Name = "numericUpDownRotation";
            this.numericUpDownRotation.Size = new System.Drawing.Size(114, 20);
            this.numericUpDownRotation.TabIndex = 53;
            // 
            // buttonSetRPM
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonSetRPM, 3);
            this.buttonSetRPM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetRPM.Location = new System.Drawing.Point(683, 523);
            this.buttonSetRPM.Name = "buttonSetRPM";
            this.buttonSetRPM.Size = new System.Drawing.Size(154, 34);
            this.buttonSetRPM.TabIndex = 54;
            this.buttonSetRPM.Text = "Set Rotation";
            this.buttonSetRPM.UseVisualStyleBackColor = true;
            // 
            // buttonSwitchVacuum
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonSwitchVacuum, 3);
            this.buttonSwitchVacuum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSwitchVacuum.Location = new System.Drawing.Point(683, 596);
            this.buttonSwitchVacuum.Name = "buttonSwitchVacuum";
            this.buttonSwitchVacuum.Size = new System.Drawing.Size(154, 27);
            this.buttonSwitchVacuum.TabIndex = 55;
            this.buttonSwitchVacuum.Text = "Switch Vacuum";
            this.buttonSwitchVacuum.UseVisualStyleBackColor = true;
            // 
            // buttonSetPenState
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.buttonSetPenState, 3);
            this.buttonSetPenState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetPenState.Location = new System.Drawing.Point(683, 629);
            this.buttonSetPenState.Name = "buttonSetPenState";
            this.buttonSetPenState.Size = new System.Drawing.Size(154, 27);
            this.buttonSetPenState.TabIndex = 56;
            this.buttonSetPenState.Text = "Set Pen State";
            this.buttonSetPenState.UseVisualStyleBackColor = true;
            // 
            // buttonMiscOptions
            // 
            this.buttonMiscOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMiscOptions.Location = new System.Drawing.Point(533, 483);
            this.buttonMiscOptions.Name = "buttonMiscOptions";
            this.buttonMiscOptions.Size = new System.Drawing.Size(144, 34);
            this.buttonMiscOptions.TabIndex = 57;
            this.buttonMiscOptions.Text = "Execute";
            this.buttonMiscOptions.UseVisualStyleBackColor = true;
            // 
            // comboBoxMiscOptions
            // 
            this.comboBoxMiscOptions.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxMiscOptions.FormattingEnabled = true;
            this.comboBoxMiscOptions.Location = new System.Drawing.Point(383, 489);
            this.comboBoxMiscOptions.Name = "comboBoxMiscOptions";
            this.comboBoxMiscOptions.Size = new System.Drawing.Size(144, 21);
            this.comboBoxMiscOptions.TabIndex = 61;
            // 
            // buttonGoAdvanced
            // 
            this.buttonGoAdvanced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGoAdvanced.Location = new System.Drawing.Point(533, 523);
            this.buttonGoAdvanced.Name = "buttonGoAdvanced";
            this.buttonGoAdvanced.Size = new System.Drawing.Size(144, 34);
            this.buttonGoAdvanced.TabIndex = 62;
            this.buttonGoAdvanced.Text = "Go advanced";
            this.buttonGoAdvanced.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanelModules
            // 
            this.flowLayoutPanelModules.AutoSize = true;
            this.flowLayoutPanelModules.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanelModules.Name = "flowLayoutPanelModules";
            this.flowLayoutPanelModules.Controls.Add(this.buttonLaserPanel);
            this.flowLayoutPanelModules.Controls.Add(this.buttonPneumatic);
            this.flowLayoutPanelModules.Controls.Add(this.buttonDispense);
            this.flowLayoutPanelModules.Controls.Add(this.buttonSwitchZ);
            this.flowLayoutPanelModules.Controls.Add(this.buttonSwitchZ2);
            this.flowLayoutPanelModules.Controls.Add(this.buttonReferenceZ2);
            this.flowLayoutPanelModules.Controls.Add(this.buttonMeasureAxisSize);
            // 
            // buttonLaserPanel
            // 
            this.buttonLaserPanel.AutoSize = true;
            this.buttonLaserPanel.Name = "buttonLaserPanel";
            this.buttonLaserPanel.TabIndex = 70;
            this.buttonLaserPanel.Text = "Laser Panel";
            this.buttonLaserPanel.UseVisualStyleBackColor = true;
            // 
            // buttonPneumatic
            // 
            this.buttonPneumatic.AutoSize = true;
            this.buttonPneumatic.Name = "buttonPneumatic";
            this.buttonPneumatic.TabIndex = 71;
            this.buttonPneumatic.Text = "Pneumatic";
            this.buttonPneumatic.UseVisualStyleBackColor = true;
            // 
            // buttonDispense
            // 
            this.buttonDispense.AutoSize = true;
            this.buttonDispense.Name = "buttonDispense";
            this.buttonDispense.TabIndex = 72;
            this.buttonDispense.Text = "Test Dispenser";
            this.buttonDispense.UseVisualStyleBackColor = true;
            // 
            // buttonSwitchZ
            // 
            this.buttonSwitchZ.AutoSize = true;
            this.buttonSwitchZ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSwitchZ.Name = "buttonSwitchZ";
            this.buttonSwitchZ.TabIndex = 73;
            this.buttonSwitchZ.Text = "Z";
            this.buttonSwitchZ.UseVisualStyleBackColor = true;
            // 
            // buttonSwitchZ2
            // 
            this.buttonSwitchZ2.AutoSize = true;
            this.buttonSwitchZ2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSwitchZ2.Name = "buttonSwitchZ2";
            this.buttonSwitchZ2.TabIndex = 74;
            this.buttonSwitchZ2.Text = "Z2";
            this.buttonSwitchZ2.UseVisualStyleBackColor = true;
            // 
            // buttonReferenceZ2
            // 
            this.buttonReferenceZ2.AutoSize = true;
            this.buttonReferenceZ2.Name = "buttonReferenceZ2";
            this.buttonReferenceZ2.TabIndex = 75;
            this.buttonReferenceZ2.Text = "Reference Z2";
            this.buttonReferenceZ2.UseVisualStyleBackColor = true;
            // 
            // buttonMeasureAxisSize
            // 
            this.buttonMeasureAxisSize.AutoSize = true;
            this.buttonMeasureAxisSize.Name = "buttonMeasureAxisSize";
            this.buttonMeasureAxisSize.TabIndex = 76;
            this.buttonMeasureAxisSize.Text = "Measure Axis Ranges";
            this.buttonMeasureAxisSize.UseVisualStyleBackColor = true;
            // 
            // SettingUpMachineForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 698);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Controls.Add(this.flowLayoutPanelModules);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "SettingUpMachineForm";
            this.Text = "Pritalio Machine Setup";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.galdelioSettingUpMachineForm_KeyUp);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownXYMovement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZMovement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRotation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
