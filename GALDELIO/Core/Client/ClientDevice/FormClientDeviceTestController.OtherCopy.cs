using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using GALDELIO.Core.Client.UI;
using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Core.Client.ClientDevice
{
    /// <summary>
    /// Form controller for client device gui
    /// </summary>
    public class FormClientDeviceTestController : FormClientTestController
    {
        /// <summary>
        /// The gui
        /// </summary>
        private ControlDeviceTest m_ControlDeviceTest;

        /// <summary>
        /// Invailsations connet device button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void ControlDeviceTest_OnButtonConnectDevice_Click(object sender, EventArgs e)
        {
            Result result;
            string status;

            // Every handler follows the same order: read the input from the GUI, call the device,
            // then write exactly one log line. Nothing is logged when the guard fails, so a press
            // with no device leaves no trace in the log.
            if (m_Device != null)
            {
                // A connect is sent on every press, including repeats. How the device treats a
                // second connect shows up only in the logged result.
                result = ((IDeviceBase)m_Device).ConnectDevice();
                status = string.Format("ConnectDevice with result {0}", result.ToString());
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations disconnet device button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonDisconnectDevice_Click(object sender, EventArgs e)
        {
            Result result;
            string status;

            if (m_Device != null)
            {
                // A disconnect is sent even if the device is not connected. The returned result is
                // logged as it comes.
                result = ((IDeviceBase)m_Device).DisconnectDevice();
                status = string.Format("DisconnectDevice with result {0}", result.ToString());
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations get connstion state button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonGetConnectionState_Click(object sender, EventArgs e)
        {
            DeviceState deviceState;
            Result result;
            string status;

            if (m_Client != null)
            {
                // The out parameter is always assigned by the call, so deviceState can be
                // formatted whatever the result is. Read it together with the result, because on
                // failure it may not describe the device.
                result = ((IDeviceBase)m_Device).GetConnectionState(out deviceState);
                status = string.Format("GetConnectionState with result {0} and state {1}", result.ToString(), deviceState.ToString());
                m_ControlStatusLog.AddStatusText(status);
            }
        } 

        /// <summary>
        /// Invailsations set simulation state button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonSetSimulationState_Click(object sender, EventArgs e)
        {
            DeviceState mode;
            Result result;
            string status;

            if (m_Client != null)
            {
                // The selected state is sent as it stands. Whether a given state is accepted for
                // simulation is up to the device, and its answer shows up only in the result.
                mode = m_ControlDeviceTest.SimulationState;
                // This is an explicit cast, so if m_Device does not implement IDeviceDeprecated it
                // throws InvalidCastException instead of logging a result. The same holds for the
                // other casts to IDeviceBase and IDeviceDiagnostics in this class.
                result = ((IDeviceDeprecated)m_Device).SetSimulationState(mode);
                status = string.Format("SetSimulationState with result {0}", result.ToString());
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations get simulation state button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonGetSimulationState_Click(object sender, EventArgs e)
        {
            DeviceState deviceState;
            Result result;
            string status;

            if (m_Client != null)
            {
                result = ((IDeviceDeprecated)m_Device).GetSimulationState(out deviceState);
                status = string.Format("GetSimulationState with result {0} and state {1}", result.ToString(), deviceState.ToString());
                m_ControlStatusLog.AddStatusText(status);
            }
        }
        
        /// <summary>
        /// Invailsations clear fault state button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonClearFault_Click(object sender, EventArgs e)
        {
            int faultID;
            Result result;
            string status;

            if (m_Client != null)
            {
                // A null FaultID converts to 0, not an exception. Text that is not a whole number,
                // or is outside the Int32 range, makes Convert throw, and nothing here catches it,
                // so no log line is written.
                faultID = Convert.ToInt32(m_ControlDeviceTest.FaultID);
                // The ID is passed through unchanged. Its range and meaning, and the result for an
                // unknown ID, are decided by the device.
                result = ((IDeviceDiagnostics)m_Device).ClearFault(faultID);
                status = string.Format("ClearFault with result {0}", result.ToString());
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations set fault monotirings update rate button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonSetFaultMonitoringUpdateRate_Click(object sender, EventArgs e)
        {
            double rateHz;
            Result result;
            string status;

            if (m_Client != null)
            {
                // A null UpdateRate_Hz converts to 0. Text that is not a number makes Convert
                // throw before the device is called. Parsing follows the current culture, so the
                // decimal separator depends on the machine's settings.
                rateHz = Convert.ToDouble(m_ControlDeviceTest.UpdateRate_Hz);
                result = ((IDeviceDiagnostics)m_Device).SetFaultMonitoringUpdateRate(rateHz);
                status = string.Format("SetFaultMonitoringUpdateRate with result {0}", result.ToString());
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations get fault monotirings update rate button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonGetFaultMonitoringUpdateRate_Click(object sender, EventArgs e)
        {
            double rateHz;
            Result result;
            string status;

            if (m_Client != null)
            {
                result = ((IDeviceDiagnostics)m_Device).GetFaultMonitoringUpdateRate(out rateHz);
                // rateHz.ToString() uses the current culture, so the same rate can show a comma or
                // a dot in the log on different machines.
                status = string.Format("GetFaultMonitoringUpdateRate with result {0} and rate {1}", result.ToString(), rateHz.ToString());
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations get device status button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonGetDeviceStatus_Click(object sender, EventArgs e)
        {
            DeviceStatusType statusType;
            Result result;
            int value;
            string text;
            string status;

            if (m_Client != null)
            {
                statusType = m_ControlDeviceTest.DeviceStatusType;
                // The status type chosen in the GUI selects which value and text the device
                // reports. Both out values are logged even when the result is a failure.
                result = ((IDeviceDeprecated)m_Device).GetDeviceStatus(statusType, out value, out text);
                // If text comes back null, string.Format writes it as empty rather than throwing.
                // The same applies to the warning, error and info handlers below.
                status = string.Format("GetDeviceStatus with result {0}, value {1} and text {2}", result.ToString(), value.ToString(), text);
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations get device warning button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonGetDeviceWarning_Click(object sender, EventArgs e)
        {
            DeviceWarningType warningType;
            Result result;
            int value;
            string text;
            string status;

            if (m_Client != null)
            {
                warningType = m_ControlDeviceTest.DeviceWarningType;
                // The warning type is read from the GUI at click time, so the log always reflects
                // the selection current when the button was pressed.
                result = ((IDeviceDeprecated)m_Device).GetDeviceWarning(warningType, out value, out text);
                status = string.Format("GetDeviceWarning with result {0}, value {1} and text {2}", result.ToString(), value.ToString(), text);
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations get device error button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonGetDeviceError_Click(object sender, EventArgs e)
        {
            DeviceErrorType errorType;
            Result result;
            int value;
            string text;
            string status;

            if (m_Client != null)
            {
                errorType = m_ControlDeviceTest.DeviceErrorType;
                result = ((IDeviceDeprecated)m_Device).GetDeviceError(errorType, out value, out text);
                status = string.Format("GetDeviceError with result {0}, value {1} and text {2}", result.ToString(), value.ToString(), text);
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations get device info button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonGetDeviceInfo_Click(object sender, EventArgs e)
        {
            DeviceInfoType infoType;
            Result result;
            int value;
            string text;
            string status;

            if (m_Client != null)
            {
                infoType = m_ControlDeviceTest.DeviceInfoType;
                result = ((IDeviceDeprecated)m_Device).GetDeviceInfo(infoType, out value, out text);
                status = string.Format("GetDeviceInfo with result {0}, value {1} and text {2}", result.ToString(), value.ToString(), text);
                m_ControlStatusLog.AddStatusText(status);
            }
        }

        /// <summary>
        /// Invailsations get operating time button clicked
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">the event arguments</param>
        private void m_ControlDeviceTest_OnButtonGetOperatingTime_Click(object sender, EventArgs e)
        {
            DeviceOperationTimeType infoType;
            Result result;
            double time;
            string status;

            if (m_Client != null)
            {
                infoType = m_ControlDeviceTest.OperatingTimeType;
                // The time is logged as a plain double with no unit. Its unit depends on the
                // chosen operating time type and the device.
                result = ((IDeviceDiagnostics)m_Device).GetOperatingTime(infoType, out time);
                status = string.Format("GetOperatingTime with result {0} and time {1}", result.ToString(), time.ToString());
                m_ControlStatusLog.AddStatusText(status);
            }
        }
    }
}
