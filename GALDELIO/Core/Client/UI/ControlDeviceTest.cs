/*
 * Holds the fields and format constants of a test panel whose buttons re-raise their clicks as
 * public events. Subscribers then read the panel's getters. Two text boxes are copied into the
 * string fields just before their events fire.
 */
#region

using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

#endregion

namespace GALDELIO.Core.Client.UI
{
  public partial class ControlDeviceTest : ControlClient
  {
    // Status log lines of the IPG laser's test buttons, in the form of the other test calls.
    public const string STRING_GET_LASER_POWER = "GetLatchedPower={0}, LatchedPower={1}";
    /// <summary>
    /// Composite format strings: string.Format(STRING_STORE_LASER_PARAMTERS, true) gives
    /// "SaveParameters=True".
    /// </summary>
    public const string STRING_STORE_LASER_PARAMTERS = "SaveParameters={0}";
    public const string STRING_SET_LASER_BOOSTER__CHANGED = "SetGateState={0}";
    public const string STRING_SET_LASER_OSC_CHANGED = "EnableLaser={0}";

    #region Fields

    /// <summary>
    /// Dispose(bool) disposes this only when disposing is true and it is non-null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private TextBox textBoxUpdateRate;
    private TextBox textBoxFaultID;
    private Label labelSetFaultMonitoringUpdateRate;
    /// <summary>
    /// The combo boxes are DropDownList, so SelectedItem is one of the added enum values or null;
    /// the typed getters cast it, and null throws on unboxing.
    /// </summary>
    private ComboBox comboBoxOperationTime;
    private ComboBox comboBoxDeviceError;
    private ComboBox comboBoxDeviceWarning;
    private ComboBox comboBoxDeviceStatus;
    private ComboBox comboBoxSimulationState;
    private Button buttonGetFaultMonitoringUpdateRate;
    private Button buttonGetSimulationState;
    private Button buttonDisconnectDevice;
    private Button buttonGetOperatingTime;
    private Button buttonGetDeviceError;
    private Button buttonGetDeviceWarning;
    private Button buttonGetDeviceStatus;
    private Button buttonSetFaultMonitoringUpdateRate;
    private Button buttonClearFault;
    private Button buttonSetSimulationState;
    private Button buttonGetConnectionState;
    private Button buttonConnectDevice;
    private TableLayoutPanel tableLayoutPanel;
    private ComboBox comboBoxDeviceInfo;
    private Button buttonGetDeviceInfo;
    /// <summary>
    /// Set from textBoxFaultID.Text only when the clear-fault event has subscribers. Until then it
    /// stays null.
    /// </summary>
    private string m_FaultID;
    /// <summary>
    /// Raw, unparsed text from textBoxUpdateRate, copied the same way, so subscribers must parse
    /// the Hz value themselves.
    /// </summary>
    private string m_UpdateRate_Hz;

    #endregion
  }
}
