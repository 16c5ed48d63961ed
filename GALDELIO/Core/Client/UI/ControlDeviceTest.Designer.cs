#region

using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

#endregion

namespace GALDELIO.Core.Client.UI
{
  public partial class ControlDeviceTest : ControlClient
  {
    #region Methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// true if managed resources should be disposed; otherwise, false.
    /// </param>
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
      tableLayoutPanel = new TableLayoutPanel();
      buttonGetDeviceInfo = new Button();
      buttonGetOperatingTime = new Button();
      comboBoxOperationTime = new ComboBox();
      comboBoxDeviceError = new ComboBox();
      comboBoxDeviceWarning = new ComboBox();
      comboBoxDeviceStatus = new ComboBox();
      comboBoxSimulationState = new ComboBox();
      buttonGetFaultMonitoringUpdateRate = new Button();
      textBoxFaultID = new TextBox();
      buttonGetSimulationState = new Button();
      buttonDisconnectDevice = new Button();
      labelSetFaultMonitoringUpdateRate = new Label();
      buttonGetConnectionState = new Button();
      textBoxUpdateRate = new TextBox();
      buttonGetDeviceError = new Button();
      comboBoxDeviceInfo = new ComboBox();
      buttonGetDeviceWarning = new Button();
      buttonConnectDevice = new Button();
      buttonGetDeviceStatus = new Button();
      buttonSetFaultMonitoringUpdateRate = new Button();
      buttonClearFault = new Button();
      buttonSetSimulationState = new Button();
      tableLayoutPanel.SuspendLayout();
      SuspendLayout();
      // 
      // tableLayoutPanel
      // 
      tableLayoutPanel.ColumnCount = 8;
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.9718f));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.95169f));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.6100609f));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.9718f));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.9718f));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 4.770476f));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.80068f));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.95169f));
      tableLayoutPanel.Controls.Add(buttonGetDeviceInfo, 1, 6);
      tableLayoutPanel.Controls.Add(buttonGetOperatingTime, 1, 9);
      tableLayoutPanel.Controls.Add(comboBoxOperationTime, 0, 9);
      tableLayoutPanel.Controls.Add(comboBoxDeviceError, 0, 5);
      tableLayoutPanel.Controls.Add(comboBoxDeviceWarning, 0, 8);
      tableLayoutPanel.Controls.Add(comboBoxDeviceStatus, 0, 7);
      tableLayoutPanel.Controls.Add(comboBoxSimulationState, 4, 2);
      tableLayoutPanel.Controls.Add(buttonGetFaultMonitoringUpdateRate, 1, 4);
      tableLayoutPanel.Controls.Add(textBoxFaultID, 4, 3);
      tableLayoutPanel.Controls.Add(buttonGetSimulationState, 1, 2);
      tableLayoutPanel.Controls.Add(buttonDisconnectDevice, 7, 0);
      tableLayoutPanel.Controls.Add(labelSetFaultMonitoringUpdateRate, 5, 4);
      tableLayoutPanel.Controls.Add(buttonGetConnectionState, 1, 1);
      tableLayoutPanel.Controls.Add(textBoxUpdateRate, 4, 4);
      tableLayoutPanel.Controls.Add(buttonGetDeviceError, 1, 5);
      tableLayoutPanel.Controls.Add(comboBoxDeviceInfo, 0, 6);
      tableLayoutPanel.Controls.Add(buttonGetDeviceWarning, 1, 8);
      tableLayoutPanel.Controls.Add(buttonConnectDevice, 1, 0);
      tableLayoutPanel.Controls.Add(buttonGetDeviceStatus, 1, 7);
      tableLayoutPanel.Controls.Add(buttonSetFaultMonitoringUpdateRate, 7, 4);
      tableLayoutPanel.Controls.Add(buttonClearFault, 7, 3);
      tableLayoutPanel.Controls.Add(buttonSetSimulationState, 7, 2);
      tableLayoutPanel.Dock = DockStyle.Fill;
      tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      tableLayoutPanel.Name = "tableLayoutPanel";
      tableLayoutPanel.RowCount = 11;
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel.RowStyles.Add(new RowStyle());
      tableLayoutPanel.Size = new System.Drawing.Size(858, 302);
      tableLayoutPanel.TabIndex = 0;
      // 
      // buttonGetDeviceInfo
      // 
      buttonGetDeviceInfo.Dock = DockStyle.Fill;
      buttonGetDeviceInfo.Location = new System.Drawing.Point(157, 183);
      buttonGetDeviceInfo.Name = "buttonGetDeviceInfo";
      buttonGetDeviceInfo.Size = new System.Drawing.Size(139, 24);
      buttonGetDeviceInfo.TabIndex = 16;
      buttonGetDeviceInfo.Text = CoreResources.Get;
      buttonGetDeviceInfo.UseVisualStyleBackColor = true;
      buttonGetDeviceInfo.Click += (new EventHandler(buttonGetDeviceInfo_Click));
      // 
      // buttonGetOperatingTime
      // 
      buttonGetOperatingTime.Dock = DockStyle.Fill;
      buttonGetOperatingTime.Location = new System.Drawing.Point(157, 273);
      buttonGetOperatingTime.Name = "buttonGetOperatingTime";
      buttonGetOperatingTime.Size = new System.Drawing.Size(139, 24);
      buttonGetOperatingTime.TabIndex = 0;
      buttonGetOperatingTime.Text = CoreResources.Get;
      buttonGetOperatingTime.UseVisualStyleBackColor = true;
      buttonGetOperatingTime.Click += (new EventHandler(buttonGetOperatingTime_Click));
      // 
      // comboBoxOperationTime
      // 
      comboBoxOperationTime.Dock = DockStyle.Fill;
      comboBoxOperationTime.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxOperationTime.FormattingEnabled = true;
      comboBoxOperationTime.Items.AddRange(new object[] { DeviceOperationTimeType.ProductionTime, DeviceOperationTimeType.PowerOnTime, DeviceOperationTimeType.SimulationTime, DeviceOperationTimeType.RuntimeErrorsInSeconds, DeviceOperationTimeType.RuntimeWarningsInSeconds, DeviceOperationTimeType.RuntimeErrorCounter, DeviceOperationTimeType.RuntimeWarningCounter, DeviceOperationTimeType.StatusCounterError, DeviceOperationTimeType.StatusCounterWarning });
      comboBoxOperationTime.Location = new System.Drawing.Point(3, 273);
      comboBoxOperationTime.Name = "comboBoxOperationTime";
      comboBoxOperationTime.Size = new System.Drawing.Size(148, 21);
      comboBoxOperationTime.TabIndex = 21;
      // 
      // comboBoxDeviceError
      // 
      comboBoxDeviceError.Dock = DockStyle.Fill;
      comboBoxDeviceError.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxDeviceError.FormattingEnabled = true;
      comboBoxDeviceError.Items.AddRange(new object[] { DeviceErrorType.DEVICE_ERROR_NONE, DeviceErrorType.DEVICE_ERROR_FATAL, DeviceErrorType.DEVICE_ERROR_NOT_CLEARABLE, DeviceErrorType.DEVICE_ERROR_CLEARABLE, DeviceErrorType.DEVICE_ERROR_PROCESSING, DeviceErrorType.DEVICE_ERROR_PROCESSING_ACTIVE, DeviceErrorType.DEVICE_ERROR_TOOL_FAILURE, DeviceErrorType.DEVICE_ERROR_SENSOR, DeviceErrorType.DEVICE_ERROR_INVALID_PROCESS_DATA });
      comboBoxDeviceError.Location = new System.Drawing.Point(3, 153);
      comboBoxDeviceError.Name = "comboBoxDeviceError";
      comboBoxDeviceError.Size = new System.Drawing.Size(148, 21);
      comboBoxDeviceError.TabIndex = 13;
      // 
      // comboBoxDeviceWarning
      // 
      comboBoxDeviceWarning.Dock = DockStyle.Fill;
      comboBoxDeviceWarning.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxDeviceWarning.FormattingEnabled = true;
      comboBoxDeviceWarning.Items.AddRange(new object[] { DeviceWarningType.DEVICE_WARNING_NONE, DeviceWarningType.DEVICE_WARNING_SETTINGS, DeviceWarningType.DEVICE_WARNING_CLEARABLE, DeviceWarningType.DEVICE_WARNING_PROCESSING, DeviceWarningType.DEVICE_WARNING_PROCESSING_ACTIVE, DeviceWarningType.DEVICE_WARNING_TOOL, DeviceWarningType.DEVICE_WARNING_TOOL_SERVICE_LIFE, DeviceWarningType.DEVICE_WARNING_MATERIAL });
      comboBoxDeviceWarning.Location = new System.Drawing.Point(3, 243);
      comboBoxDeviceWarning.Name = "comboBoxDeviceWarning";
      comboBoxDeviceWarning.Size = new System.Drawing.Size(148, 21);
      comboBoxDeviceWarning.TabIndex = 19;
      // 
      // comboBoxDeviceStatus
      // 
      comboBoxDeviceStatus.Dock = DockStyle.Fill;
      comboBoxDeviceStatus.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxDeviceStatus.FormattingEnabled = true;
      comboBoxDeviceStatus.Items.AddRange(new object[] { DeviceStatusType.DEVICE_STATUS_NONE, DeviceStatusType.DEVICE_STATUS_IDLE, DeviceStatusType.DEVICE_STATUS_ERROR, DeviceStatusType.DEVICE_STATUS_WARNING, DeviceStatusType.DEVICE_STATUS_TOOL_CHANGE, DeviceStatusType.DEVICE_STATUS_GOHOME, DeviceStatusType.DEVICE_STATUS_MACHINING, DeviceStatusType.DEVICE_STATUS_SERVICE_PUNCHING_RETRACT, DeviceStatusType.DEVICE_STATUS_LIFT_MOTOR });
      comboBoxDeviceStatus.Location = new System.Drawing.Point(3, 213);
      comboBoxDeviceStatus.Name = "comboBoxDeviceStatus";
      comboBoxDeviceStatus.Size = new System.Drawing.Size(148, 21);
      comboBoxDeviceStatus.TabIndex = 17;
      // 
      // comboBoxSimulationState
      // 
      comboBoxSimulationState.Dock = DockStyle.Fill;
      comboBoxSimulationState.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxSimulationState.FormattingEnabled = true;
      comboBoxSimulationState.Items.AddRange(new object[] { DeviceState.Disabled, DeviceState.Enabled });
      comboBoxSimulationState.Location = new System.Drawing.Point(461, 63);
      comboBoxSimulationState.Name = "comboBoxSimulationState";
      comboBoxSimulationState.Size = new System.Drawing.Size(148, 21);
      comboBoxSimulationState.TabIndex = 5;
      // 
      // buttonGetFaultMonitoringUpdateRate
      // 
      buttonGetFaultMonitoringUpdateRate.Dock = DockStyle.Fill;
      buttonGetFaultMonitoringUpdateRate.Location = new System.Drawing.Point(157, 123);
      buttonGetFaultMonitoringUpdateRate.Name = "buttonGetFaultMonitoringUpdateRate";
      buttonGetFaultMonitoringUpdateRate.Size = new System.Drawing.Size(139, 24);
      buttonGetFaultMonitoringUpdateRate.TabIndex = 9;
      buttonGetFaultMonitoringUpdateRate.Text = CoreResources.Get;
      buttonGetFaultMonitoringUpdateRate.UseVisualStyleBackColor = true;
      buttonGetFaultMonitoringUpdateRate.Click += (new EventHandler(buttonGetFaultMonitoringUpdateRate_Click));
      // 
      // textBoxFaultID
      // 
      textBoxFaultID.Dock = DockStyle.Fill;
      textBoxFaultID.Location = new System.Drawing.Point(461, 93);
      textBoxFaultID.Name = "textBoxFaultID";
      textBoxFaultID.Size = new System.Drawing.Size(148, 20);
      textBoxFaultID.TabIndex = 7;
      textBoxFaultID.TextAlign = HorizontalAlignment.Right;
      // 
      // buttonGetSimulationState
      // 
      buttonGetSimulationState.Dock = DockStyle.Fill;
      buttonGetSimulationState.Location = new System.Drawing.Point(157, 63);
      buttonGetSimulationState.Name = "buttonGetSimulationState";
      buttonGetSimulationState.Size = new System.Drawing.Size(139, 24);
      buttonGetSimulationState.TabIndex = 4;
      buttonGetSimulationState.Text = CoreResources.Get;
      buttonGetSimulationState.UseVisualStyleBackColor = true;
      buttonGetSimulationState.Click += (new EventHandler(buttonGetSimulationState_Click));
      // 
      // buttonDisconnectDevice
      // 
      buttonDisconnectDevice.Dock = DockStyle.Fill;
      buttonDisconnectDevice.Location = new System.Drawing.Point(713, 3);
      buttonDisconnectDevice.Name = "buttonDisconnectDevice";
      buttonDisconnectDevice.Size = new System.Drawing.Size(142, 24);
      buttonDisconnectDevice.TabIndex = 2;
      buttonDisconnectDevice.Text = CoreResources.Disconnect;
      buttonDisconnectDevice.UseVisualStyleBackColor = true;
      buttonDisconnectDevice.Click += (new EventHandler(buttonDisconnectDevice_Click));
      // 
      // labelSetFaultMonitoringUpdateRate
      // 
      labelSetFaultMonitoringUpdateRate.AutoSize = true;
      labelSetFaultMonitoringUpdateRate.Dock = DockStyle.Fill;
      labelSetFaultMonitoringUpdateRate.Location = new System.Drawing.Point(615, 120);
      labelSetFaultMonitoringUpdateRate.Name = "labelSetFaultMonitoringUpdateRate";
      labelSetFaultMonitoringUpdateRate.Size = new System.Drawing.Size(34, 30);
      labelSetFaultMonitoringUpdateRate.TabIndex = 11;
      labelSetFaultMonitoringUpdateRate.Text = "Hz";
      labelSetFaultMonitoringUpdateRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // buttonGetConnectionState
      // 
      buttonGetConnectionState.Dock = DockStyle.Fill;
      buttonGetConnectionState.Location = new System.Drawing.Point(157, 33);
      buttonGetConnectionState.Name = "buttonGetConnectionState";
      buttonGetConnectionState.Size = new System.Drawing.Size(139, 24);
      buttonGetConnectionState.TabIndex = 3;
      buttonGetConnectionState.Text = CoreResources.Get;
      buttonGetConnectionState.UseVisualStyleBackColor = true;
      buttonGetConnectionState.Click += (new EventHandler(buttonGetConnectionState_Click));
      // 
      // textBoxUpdateRate
      // 
      textBoxUpdateRate.Dock = DockStyle.Fill;
      textBoxUpdateRate.Location = new System.Drawing.Point(461, 123);
      textBoxUpdateRate.Name = "textBoxUpdateRate";
      textBoxUpdateRate.Size = new System.Drawing.Size(148, 20);
      textBoxUpdateRate.TabIndex = 10;
      textBoxUpdateRate.TextAlign = HorizontalAlignment.Right;
      // 
      // buttonGetDeviceError
      // 
      buttonGetDeviceError.Dock = DockStyle.Fill;
      buttonGetDeviceError.Location = new System.Drawing.Point(157, 153);
      buttonGetDeviceError.Name = "buttonGetDeviceError";
      buttonGetDeviceError.Size = new System.Drawing.Size(139, 24);
      buttonGetDeviceError.TabIndex = 14;
      buttonGetDeviceError.Text = CoreResources.Get;
      buttonGetDeviceError.UseVisualStyleBackColor = true;
      buttonGetDeviceError.Click += (new EventHandler(buttonGetDeviceError_Click));
      // 
      // comboBoxDeviceInfo
      // 
      comboBoxDeviceInfo.Dock = DockStyle.Fill;
      comboBoxDeviceInfo.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxDeviceInfo.FormattingEnabled = true;
      comboBoxDeviceInfo.Items.AddRange(new object[] { DeviceInfoType.InternalProductionDataDate, DeviceInfoType.InternalProductionDataDate, DeviceInfoType.UniqueProductionNumber, DeviceInfoType.ArticleNumber, DeviceInfoType.HardwareVersion, DeviceInfoType.SoftwareVersion, DeviceInfoType.ManufacturerName, DeviceInfoType.DeviceType, DeviceInfoType.AdditionalInfo });
      comboBoxDeviceInfo.Location = new System.Drawing.Point(3, 183);
      comboBoxDeviceInfo.Name = "comboBoxDeviceInfo";
      comboBoxDeviceInfo.Size = new System.Drawing.Size(148, 21);
      comboBoxDeviceInfo.TabIndex = 15;
      // 
      // buttonGetDeviceWarning
      // 
      buttonGetDeviceWarning.Dock = DockStyle.Fill;
      buttonGetDeviceWarning.Location = new System.Drawing.Point(157, 243);
      buttonGetDeviceWarning.Name = "buttonGetDeviceWarning";
      buttonGetDeviceWarning.Size = new System.Drawing.Size(139, 24);
      buttonGetDeviceWarning.TabIndex = 20;
      buttonGetDeviceWarning.Text = CoreResources.Get;
      buttonGetDeviceWarning.UseVisualStyleBackColor = true;
      buttonGetDeviceWarning.Click += (new EventHandler(buttonGetDeviceWarning_Click));
      // 
      // buttonConnectDevice
      // 
      buttonConnectDevice.Dock = DockStyle.Fill;
      buttonConnectDevice.Location = new System.Drawing.Point(157, 3);
      buttonConnectDevice.Name = "buttonConnectDevice";
      buttonConnectDevice.Size = new System.Drawing.Size(139, 24);
      buttonConnectDevice.TabIndex = 1;
      buttonConnectDevice.Text = CoreResources.Connect;
      buttonConnectDevice.UseVisualStyleBackColor = true;
      buttonConnectDevice.Click += (new EventHandler(buttonConnectDevice_Click));
      // 
      // buttonGetDeviceStatus
      // 
      buttonGetDeviceStatus.Dock = DockStyle.Fill;
      buttonGetDeviceStatus.Location = new System.Drawing.Point(157, 213);
      buttonGetDeviceStatus.Name = "buttonGetDeviceStatus";
      buttonGetDeviceStatus.Size = new System.Drawing.Size(139, 24);
      buttonGetDeviceStatus.TabIndex = 18;
      buttonGetDeviceStatus.Text = CoreResources.Get;
      buttonGetDeviceStatus.UseVisualStyleBackColor = true;
      buttonGetDeviceStatus.Click += (new EventHandler(buttonGetDeviceStatus_Click));
      // 
      // buttonSetFaultMonitoringUpdateRate
      // 
      buttonSetFaultMonitoringUpdateRate.Dock = DockStyle.Fill;
      buttonSetFaultMonitoringUpdateRate.Location = new System.Drawing.Point(713, 123);
      buttonSetFaultMonitoringUpdateRate.Name = "buttonSetFaultMonitoringUpdateRate";
      buttonSetFaultMonitoringUpdateRate.Size = new System.Drawing.Size(142, 24);
      buttonSetFaultMonitoringUpdateRate.TabIndex = 12;
      buttonSetFaultMonitoringUpdateRate.Text = CoreResources.Set;
      buttonSetFaultMonitoringUpdateRate.UseVisualStyleBackColor = true;
      buttonSetFaultMonitoringUpdateRate.Click += (new EventHandler(buttonSetFaultMonitoringUpdateRate_Click));
      // 
      // buttonClearFault
      // 
      buttonClearFault.Dock = DockStyle.Fill;
      buttonClearFault.Location = new System.Drawing.Point(713, 93);
      buttonClearFault.Name = "buttonClearFault";
      buttonClearFault.Size = new System.Drawing.Size(142, 24);
      buttonClearFault.TabIndex = 8;
      buttonClearFault.Text = CoreResources.Clear;
      buttonClearFault.UseVisualStyleBackColor = true;
      buttonClearFault.Click += (new EventHandler(buttonClearFault_Click));
      // 
      // buttonSetSimulationState
      // 
      buttonSetSimulationState.Dock = DockStyle.Fill;
      buttonSetSimulationState.Location = new System.Drawing.Point(713, 63);
      buttonSetSimulationState.Name = "buttonSetSimulationState";
      buttonSetSimulationState.Size = new System.Drawing.Size(142, 24);
      buttonSetSimulationState.TabIndex = 6;
      buttonSetSimulationState.Text = CoreResources.Set;
      buttonSetSimulationState.UseVisualStyleBackColor = true;
      buttonSetSimulationState.Click += (new EventHandler(buttonSetSimulationState_Click));
      // 
      // ControlDeviceTest
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = System.Drawing.Color.Silver;
      Controls.Add(tableLayoutPanel);
      Name = "ControlDeviceTest";
      Size = new System.Drawing.Size(858, 302);
      tableLayoutPanel.ResumeLayout(false);
      tableLayoutPanel.PerformLayout();
      ResumeLayout(false);
    }

    private event EventHandler<EventArgs> m_OnButtonConnectDevice_Click;

    public event EventHandler<EventArgs> OnButtonConnectDevice_Click
    {
      add
      {
        m_OnButtonConnectDevice_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonConnectDevice_Click, value);
      }
      remove
      {
        m_OnButtonConnectDevice_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonConnectDevice_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonDisconnectDevice_Click;

    public event EventHandler<EventArgs> OnButtonDisconnectDevice_Click
    {
      add
      {
        m_OnButtonDisconnectDevice_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonDisconnectDevice_Click, value);
      }
      remove
      {
        m_OnButtonDisconnectDevice_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonDisconnectDevice_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonGetConnectionState_Click;

    public event EventHandler<EventArgs> OnButtonGetConnectionState_Click
    {
      add
      {
        m_OnButtonGetConnectionState_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonGetConnectionState_Click, value);
      }
      remove
      {
        m_OnButtonGetConnectionState_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonGetConnectionState_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonSetSimulationState_Click;

    public DeviceState SimulationState
    {
      get { return (DeviceState) comboBoxSimulationState.SelectedItem; }
    }

    public event EventHandler<EventArgs> OnButtonSetSimulationState_Click
    {
      add
      {
        m_OnButtonSetSimulationState_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonSetSimulationState_Click, value);
      }
      remove
      {
        m_OnButtonSetSimulationState_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonSetSimulationState_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonGetSimulationState_Click;

    public event EventHandler<EventArgs> OnButtonGetSimulationState_Click
    {
      add
      {
        m_OnButtonGetSimulationState_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonGetSimulationState_Click, value);
      }
      remove
      {
        m_OnButtonGetSimulationState_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonGetSimulationState_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonClearFault_Click;

    public string FaultID
    {
      get { return m_FaultID; }
    }

    public event EventHandler<EventArgs> OnButtonClearFault_Click
    {
      add
      {
        m_OnButtonClearFault_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonClearFault_Click, value);
      }
      remove
      {
        m_OnButtonClearFault_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonClearFault_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonSetFaultMonitoringUpdateRate_Click;

    public string UpdateRate_Hz
    {
      get { return m_UpdateRate_Hz; }
    }

    public event EventHandler<EventArgs> OnButtonSetFaultMonitoringUpdateRate_Click
    {
      add
      {
        m_OnButtonSetFaultMonitoringUpdateRate_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonSetFaultMonitoringUpdateRate_Click, value);
      }
      remove
      {
        m_OnButtonSetFaultMonitoringUpdateRate_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonSetFaultMonitoringUpdateRate_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonGetFaultMonitoringUpdateRate_Click;

    public event EventHandler<EventArgs> OnButtonGetFaultMonitoringUpdateRate_Click
    {
      add
      {
        m_OnButtonGetFaultMonitoringUpdateRate_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonGetFaultMonitoringUpdateRate_Click, value);
      }
      remove
      {
        m_OnButtonGetFaultMonitoringUpdateRate_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonGetFaultMonitoringUpdateRate_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonGetDeviceStatus_Click;

    public DeviceStatusType DeviceStatusType
    {
      get { return (DeviceStatusType) comboBoxDeviceStatus.SelectedItem; }
    }

    public event EventHandler<EventArgs> OnButtonGetDeviceStatus_Click
    {
      add
      {
        m_OnButtonGetDeviceStatus_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonGetDeviceStatus_Click, value);
      }
      remove
      {
        m_OnButtonGetDeviceStatus_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonGetDeviceStatus_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonGetDeviceWarning_Click;

    public DeviceWarningType DeviceWarningType
    {
      get { return (DeviceWarningType) comboBoxDeviceWarning.SelectedItem; }
    }

    public event EventHandler<EventArgs> OnButtonGetDeviceWarning_Click
    {
      add
      {
        m_OnButtonGetDeviceWarning_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonGetDeviceWarning_Click, value);
      }
      remove
      {
        m_OnButtonGetDeviceWarning_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonGetDeviceWarning_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonGetDeviceError_Click;

    public DeviceErrorType DeviceErrorType
    {
      get { return (DeviceErrorType) comboBoxDeviceError.SelectedItem; }
    }

    public event EventHandler<EventArgs> OnButtonGetDeviceError_Click
    {
      add
      {
        m_OnButtonGetDeviceError_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonGetDeviceError_Click, value);
      }
      remove
      {
        m_OnButtonGetDeviceError_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonGetDeviceError_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonGetDeviceInfo_Click;

    public DeviceInfoType DeviceInfoType
    {
      get { return (DeviceInfoType) comboBoxDeviceInfo.SelectedItem; }
    }

    public event EventHandler<EventArgs> OnButtonGetDeviceInfo_Click
    {
      add
      {
        m_OnButtonGetDeviceInfo_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonGetDeviceInfo_Click, value);
      }
      remove
      {
        m_OnButtonGetDeviceInfo_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonGetDeviceInfo_Click, value);
      }
    }

    private event EventHandler<EventArgs> m_OnButtonGetOperatingTime_Click;

    public DeviceOperationTimeType OperatingTimeType
    {
      get { return (DeviceOperationTimeType) comboBoxOperationTime.SelectedItem; }
    }

    public event EventHandler<EventArgs> OnButtonGetOperatingTime_Click
    {
      add
      {
        m_OnButtonGetOperatingTime_Click =
          (EventHandler<EventArgs>)Delegate.Combine(m_OnButtonGetOperatingTime_Click, value);
      }
      remove
      {
        m_OnButtonGetOperatingTime_Click =
          (EventHandler<EventArgs>)Delegate.Remove(m_OnButtonGetOperatingTime_Click, value);
      }
    }

    private void buttonConnectDevice_Click(object sender, EventArgs e)
    {
      if (m_OnButtonConnectDevice_Click != null)
      {
        m_OnButtonConnectDevice_Click(sender, e);
      }
    }

    private void buttonDisconnectDevice_Click(object sender, EventArgs e)
    {
      if (m_OnButtonDisconnectDevice_Click != null)
      {
        m_OnButtonDisconnectDevice_Click(sender, e);
      }
    }

    private void buttonGetConnectionState_Click(object sender, EventArgs e)
    {
      if (m_OnButtonGetConnectionState_Click != null)
      {
        m_OnButtonGetConnectionState_Click(sender, e);
      }
    }

    private void buttonSetSimulationState_Click(object sender, EventArgs e)
    {
      if (m_OnButtonSetSimulationState_Click != null)
      {
        m_OnButtonSetSimulationState_Click(sender, e);
      }
    }

    private void buttonGetSimulationState_Click(object sender, EventArgs e)
    {
      if (m_OnButtonGetSimulationState_Click != null)
      {
        m_OnButtonGetSimulationState_Click(sender, e);
      }
    }

    private void buttonClearFault_Click(object sender, EventArgs e)
    {
      if (m_OnButtonClearFault_Click != null)
      {
        m_FaultID = textBoxFaultID.Text;
        m_OnButtonClearFault_Click(sender, e);
      }
    }

    private void buttonSetFaultMonitoringUpdateRate_Click(object sender, EventArgs e)
    {
      if (m_OnButtonSetFaultMonitoringUpdateRate_Click != null)
      {
        m_UpdateRate_Hz = textBoxUpdateRate.Text;
        m_OnButtonSetFaultMonitoringUpdateRate_Click(sender, e);
      }
    }

    private void buttonGetFaultMonitoringUpdateRate_Click(object sender, EventArgs e)
    {
      if (m_OnButtonGetFaultMonitoringUpdateRate_Click != null)
      {
        m_OnButtonGetFaultMonitoringUpdateRate_Click(sender, e);
      }
    }

    private void buttonGetDeviceStatus_Click(object sender, EventArgs e)
    {
      if (m_OnButtonGetDeviceStatus_Click != null)
      {
        m_OnButtonGetDeviceStatus_Click(sender, e);
      }
    }

    private void buttonGetDeviceWarning_Click(object sender, EventArgs e)
    {
      if (m_OnButtonGetDeviceWarning_Click != null)
      {
        m_OnButtonGetDeviceWarning_Click(sender, e);
      }
    }

    private void buttonGetDeviceError_Click(object sender, EventArgs e)
    {
      if (m_OnButtonGetDeviceError_Click != null)
      {
        m_OnButtonGetDeviceError_Click(sender, e);
      }
    }

    private void buttonGetDeviceInfo_Click(object sender, EventArgs e)
    {
      if (m_OnButtonGetDeviceInfo_Click != null)
      {
        m_OnButtonGetDeviceInfo_Click(sender, e);
      }
    }

    private void buttonGetOperatingTime_Click(object sender, EventArgs e)
    {
      if (m_OnButtonGetOperatingTime_Click != null)
      {
        m_OnButtonGetOperatingTime_Click(sender, e);
      }
    }

    #endregion
  }
}
