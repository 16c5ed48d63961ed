using GALDELIO.Core.UI.Common.CoreResources;
using System.Windows.Forms;
using Resources = GALDELIO.Pritalio.Machines.Properties.Resources;

namespace GALDELIO.Pritalio.Machines.UI
{
  /// <summary>
  /// this class represents a dialog which shows all functions which are releated to the service
  /// </summary>
  partial class ServiceModeOperations
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
      this.buttonCalibrationAdjustment = new System.Windows.Forms.Button();
      this.buttonShowLifeTimeData = new System.Windows.Forms.Button();
      this.buttonMachineSettings = new System.Windows.Forms.Button();
      this.buttonSetUpMachine = new System.Windows.Forms.Button();
      this.buttonToolExchangeDialog = new System.Windows.Forms.Button();
      this.buttonMillingWidthAdjusterConfig = new System.Windows.Forms.Button();
      this.buttonMSRDataLoggerGUI = new System.Windows.Forms.Button();
      this.buttonDebugConsole = new System.Windows.Forms.Button();
      this.buttonLaserConfiguration = new System.Windows.Forms.Button();
      this.tableLayoutPanelMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanelMain
      // 
      this.tableLayoutPanelMain.ColumnCount = 3;
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.Controls.Add(this.buttonSetUpMachine, 1, 2);
      this.tableLayoutPanelMain.Controls.Add(this.buttonToolExchangeDialog, 1, 4);
      this.tableLayoutPanelMain.Controls.Add(this.buttonMachineSettings, 1, 6);
      this.tableLayoutPanelMain.Controls.Add(this.buttonMillingWidthAdjusterConfig, 1, 8);
      this.tableLayoutPanelMain.Controls.Add(this.buttonShowLifeTimeData, 1, 10);
      this.tableLayoutPanelMain.Controls.Add(this.buttonCalibrationAdjustment, 1, 12);
      this.tableLayoutPanelMain.Controls.Add(this.buttonMSRDataLoggerGUI, 1, 14);
      this.tableLayoutPanelMain.Controls.Add(this.buttonDebugConsole, 1, 16);
      this.tableLayoutPanelMain.Controls.Add(this.buttonLaserConfiguration, 1, 18);
      this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
      this.tableLayoutPanelMain.RowCount = 21;
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.Size = new System.Drawing.Size(312, 473);
      this.tableLayoutPanelMain.TabIndex = 0;
      // 
      // buttonCalibrationAdjustment
      // 
      this.buttonCalibrationAdjustment.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonCalibrationAdjustment.Location = new System.Drawing.Point(8, 269);
      this.buttonCalibrationAdjustment.Name = "buttonCalibrationAdjustment";
      this.buttonCalibrationAdjustment.Size = new System.Drawing.Size(296, 34);
      this.buttonCalibrationAdjustment.TabIndex = 5;
      this.buttonCalibrationAdjustment.Text = Resources.ADJUSTMENT;
      this.buttonCalibrationAdjustment.UseVisualStyleBackColor = true;
      // 
      // buttonShowLifeTimeData
      // 
      this.buttonShowLifeTimeData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonShowLifeTimeData.Location = new System.Drawing.Point(8, 219);
      this.buttonShowLifeTimeData.Name = "buttonShowLifeTimeData";
      this.buttonShowLifeTimeData.Size = new System.Drawing.Size(296, 34);
      this.buttonShowLifeTimeData.TabIndex = 4;
      this.buttonShowLifeTimeData.Text = Resources.LIFETIME_DATA_ELLIPSIS;
      this.buttonShowLifeTimeData.UseVisualStyleBackColor = true;
      // 
      // buttonMachineSettings
      // 
      this.buttonMachineSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonMachineSettings.Location = new System.Drawing.Point(8, 119);
      this.buttonMachineSettings.Name = "buttonMachineSettings";
      this.buttonMachineSettings.Size = new System.Drawing.Size(296, 34);
      this.buttonMachineSettings.TabIndex = 3;
      this.buttonMachineSettings.Text = Resources.SETTINGS_ELLIPSIS;
      this.buttonMachineSettings.UseVisualStyleBackColor = true;
      // 
      // buttonSetUpMachine
      // 
      this.buttonSetUpMachine.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonSetUpMachine.Location = new System.Drawing.Point(8, 19);
      this.buttonSetUpMachine.Name = "buttonSetUpMachine";
      this.buttonSetUpMachine.Size = new System.Drawing.Size(296, 34);
      this.buttonSetUpMachine.TabIndex = 0;
      this.buttonSetUpMachine.Text = Resources.MACHINE_SETUP_ELLIPSIS;
      this.buttonSetUpMachine.UseVisualStyleBackColor = true;
      // 
      // buttonToolExchangeDialog
      // 
      this.buttonToolExchangeDialog.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonToolExchangeDialog.Location = new System.Drawing.Point(8, 69);
      this.buttonToolExchangeDialog.Name = "buttonToolExchangeDialog";
      this.buttonToolExchangeDialog.Size = new System.Drawing.Size(296, 34);
      this.buttonToolExchangeDialog.TabIndex = 2;
      this.buttonToolExchangeDialog.Text = Resources.TOOL_CHANGE_ELLIPSIS;
      this.buttonToolExchangeDialog.UseVisualStyleBackColor = true;
      // 
      // buttonMillingWidthAdjusterConfig
      // 
      this.buttonMillingWidthAdjusterConfig.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonMillingWidthAdjusterConfig.Location = new System.Drawing.Point(8, 169);
      this.buttonMillingWidthAdjusterConfig.Name = "buttonMillingWidthAdjusterConfig";
      this.buttonMillingWidthAdjusterConfig.Size = new System.Drawing.Size(296, 34);
      this.buttonMillingWidthAdjusterConfig.TabIndex = 1;
      this.buttonMillingWidthAdjusterConfig.Text = Resources.MILLING_WIDTH_ADJUSTER_ELLIPSIS;
      this.buttonMillingWidthAdjusterConfig.UseVisualStyleBackColor = true;
      // 
      // buttonMSRDataLoggerGUI
      // 
      this.buttonMSRDataLoggerGUI.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonMSRDataLoggerGUI.Location = new System.Drawing.Point(8, 319);
      this.buttonMSRDataLoggerGUI.Name = "buttonMSRDataLoggerGUI";
      this.buttonMSRDataLoggerGUI.Size = new System.Drawing.Size(296, 34);
      this.buttonMSRDataLoggerGUI.TabIndex = 6;
      this.buttonMSRDataLoggerGUI.Text = Resources.MSR_DATA_LOGGER;
      this.buttonMSRDataLoggerGUI.UseVisualStyleBackColor = true;
      // 
      // buttonDebugConsole
      // 
      this.buttonDebugConsole.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonDebugConsole.Location = new System.Drawing.Point(8, 369);
      this.buttonDebugConsole.Name = "buttonDebugConsole";
      this.buttonDebugConsole.Size = new System.Drawing.Size(296, 34);
      this.buttonDebugConsole.TabIndex = 7;
      this.buttonDebugConsole.Text = Resources.DEBUG_CONSOLE_ELLIPSIS;
      this.buttonDebugConsole.UseVisualStyleBackColor = true;
      // 
      // buttonLaserConfiguration
      // 
      this.buttonLaserConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonLaserConfiguration.Location = new System.Drawing.Point(8, 419);
      this.buttonLaserConfiguration.Name = "buttonLaserConfiguration";
      this.buttonLaserConfiguration.Size = new System.Drawing.Size(296, 34);
      this.buttonLaserConfiguration.TabIndex = 8;
      this.buttonLaserConfiguration.Text = Resources.LASER_CONFIGURATION_ELLIPSIS;
      this.buttonLaserConfiguration.UseVisualStyleBackColor = true;
      // 
      // ServiceModeOperations
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(312, 473);
      this.Controls.Add(this.tableLayoutPanelMain);
      this.MinimumSize = new System.Drawing.Size(320, 500);
      this.Name = "ServiceModeOperations";
      this.Text = Resources.OPERATION;
      this.tableLayoutPanelMain.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private TableLayoutPanel tableLayoutPanelMain;
    private Button buttonSetUpMachine;
    private Button buttonMillingWidthAdjusterConfig;
    private Button buttonToolExchangeDialog;
    private Button buttonMachineSettings;
    private Button buttonShowLifeTimeData;
    private Button buttonCalibrationAdjustment;
    private Button buttonMSRDataLoggerGUI;
    private Button buttonDebugConsole;
    private Button buttonLaserConfiguration;
  }
}
