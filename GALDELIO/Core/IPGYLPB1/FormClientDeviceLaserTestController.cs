using System;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.UI;
using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Core.IPGYLPB1
{
  /// <summary>
  /// List of GUI events and properties
  /// </summary>
  internal class FormClientDeviceLaserTestController : Client.ClientDeviceLaser.FormClientDeviceLaserTestController
  {
    private FormClientDeviceLaserTest m_FormClientDeviceLaserTest;
    private IpgYlpB1Laser m_Parent;

    public FormClientDeviceLaserTestController(FormClientDeviceLaserTest theForm, IpgYlpB1Laser theParent)
      : base(theForm.ControlLaserTest, theForm.ControlDeviceTest, theForm.ControlClientTest, theForm.ControlStatusLog)
    {
      m_FormClientDeviceLaserTest = theForm;
      m_Parent = theParent;
      theForm.OnButtonGetLatchedPower_Click += m_FormClientDeviceLaserTest_OnButtonGetLatchedPower_Click;
      theForm.OnButtonSaveParameters_Click += m_FormClientDeviceLaserTest_OnButtonSaveParameters_Click;
      theForm.OnButtonSetBoosterState_Click += m_FormClientDeviceLaserTest_OnButtonSetBoosterState_Click;
      theForm.OnButtonSetOpticalMasterOscillatorState_Click += m_FormClientDeviceLaserTest_OnButtonSetOpticalMasterOscillatorState_Click;
      theForm.OnButtonSwitchToRS232_Click += m_FormClientDeviceLaserTest_OnButtonSwitchToRS232_Click;
      theForm.VisibleChanged += m_FormClientDeviceLaserTest_VisibleChanged;
    }

    /// <summary>
    /// OnGetLatchedPower event is fired. Simple device test call.
    /// </summary>
    /// <param name="sender">form object</param>
    /// <param name="e">arguments</param>
    void m_FormClientDeviceLaserTest_OnButtonGetLatchedPower_Click(object sender, EventArgs e)
    {
      int laserPower;
      string strOutput = "";

      // Without a connected device the click does nothing and nothing is written to the status
      // log.
      if (m_Device != null)
      {
        Client.IContracts.Enumerations.Result laserparresult = m_Parent.GetLatchedPower(out laserPower);
        // laserPower is always assigned by the out parameter, so its value is logged even when the
        // result reports a failure.
        strOutput = string.Format(ControlDeviceTest.STRING_GET_LASER_POWER, laserparresult.ToString(), laserPower.ToString());
        m_ControlStatusLog.AddStatusText(strOutput);
      }
    }

    /// <summary>
    /// OnSaveParameters event is fired.
    /// </summary>
    /// <param name="sender">form object</param>
    /// <param name="e">arguments</param>
    void m_FormClientDeviceLaserTest_OnButtonSaveParameters_Click(object sender, EventArgs e)
    {
      Client.IContracts.Enumerations.Result result;
      string statusText = "";

      // As with the other test buttons, the call and the log entry are skipped when no device is
      // connected.
      if (m_Device != null)
      {
        result = m_Parent.SaveParameters();
        statusText = string.Format(ControlDeviceTest.STRING_STORE_LASER_PARAMTERS, result.ToString());
        m_ControlStatusLog.AddStatusText(statusText);
      }
    }

    /// <summary>
    /// gets raised when the user set the booster state manually in the GUI
    /// </summary>
    /// <param name="sender">GUI</param>
    /// <param name="e">event arguments</param>
    void m_FormClientDeviceLaserTest_OnButtonSetBoosterState_Click(object sender, EventArgs e)
    {
      LaserBoosterState theState;
      VerifyState theState2;
      Client.IContracts.Enumerations.Result result;
      string statusText = "";

      if (m_Device != null)
      {
        theState = m_FormClientDeviceLaserTest.LaserBoosterState;
        theState2 = m_FormClientDeviceLaserTest.VerifySetLaserBoosterState;
        // Only LaserBoosterState.ON turns the gate on; every other booster state is sent as off.
        result = m_Parent.SetGateState(theState == LaserBoosterState.ON, theState2);
        // Only the result code is logged, not the state that was requested.
        statusText = string.Format(ControlDeviceTest.STRING_SET_LASER_BOOSTER__CHANGED,
            result.ToString());
        m_ControlStatusLog.AddStatusText(statusText);
      }
    }

    /// <summary>
    /// gets raised when the user set the optical master oscillator state manually in the GUI
    /// </summary>
    /// <param name="sender">GUI</param>
    /// <param name="e">event arguments</param>
    void m_FormClientDeviceLaserTest_OnButtonSetOpticalMasterOscillatorState_Click(object sender, EventArgs e)
    {
      bool bIsEnabled;
      VerifyState theState;
      Client.IContracts.Enumerations.Result result;
      string statusText = "";

      if (m_Device != null)
      {
        // The checkbox value is passed straight through as the enable flag, together with the
        // verify mode the user picked.
        bIsEnabled = m_FormClientDeviceLaserTest.LaserOscillatorState;
        theState = m_FormClientDeviceLaserTest.VerifySetLaserOscillatorState;
        result = m_Parent.EnableLaser(bIsEnabled, theState);
        statusText = string.Format(ControlDeviceTest.STRING_SET_LASER_OSC_CHANGED,
            result.ToString());
        m_ControlStatusLog.AddStatusText(statusText);
      }
    }

    /// <summary>
    /// Gets raised when the user switched the serial device type in GUI
    /// </summary>
    /// <param name="sender">GUI</param>
    /// <param name="e">event arguments</param>
    void m_FormClientDeviceLaserTest_OnButtonSwitchToRS232_Click(object sender, EventArgs e)
    {
      m_Parent.SwitchToRS232();
    }

    /// <summary>
    /// tells the host application whether the form has been shown or hidden
    /// </summary>
    /// <param name="sender">the form</param>
    /// <param name="e">no arguments</param>
    void m_FormClientDeviceLaserTest_VisibleChanged(object sender, EventArgs e)
    {
      // Shown and hidden send different numeric codes under the same monitor name, so the host can
      // tell an open from a close.
      if (m_FormClientDeviceLaserTest.Visible)
      {
        //  notify the host application

        m_Parent.NotifyHostApplication(InfoType.HOST_APPLICATION_MONITOR_STATUS, 111010003,
          STRING_CURRENT_MONITOR);
      }
      else
      {
        // This branch also runs while the form is hiding or closing, so the host hears of every
        // close.
        m_Parent.NotifyHostApplication(InfoType.HOST_APPLICATION_MONITOR_STATUS, 111010002,
          STRING_CURRENT_MONITOR);
      }
    }
  }
}
