/*
 * Connects the buttons of a device test control to calls on a device object and writes each call's
 * result to a status log. The constructor subscribes one handler per button event. Each handler
 * reads any input it needs from the control, calls one method on the inherited m_Device, and
 * formats the returned Result plus any out values into a "Name=value" line for m_ControlStatusLog.
 * Every handler does nothing while m_Device is null, and all but connect and disconnect also
 * require the inherited m_Client to be set.
 */
using System;
using GALDELIO.Core.Client.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Runtime.CompilerServices;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Core.Client.ClientDevice
{
    /// <summary>
    /// Extends the client test controller by handing it the client test control and status log,
    /// then adds handling for the device-level test buttons.
    /// </summary>
    public class FormClientDeviceTestController : FormClientTestController
    {        
        //// -----------------------------Members members----------------------------------
        #region Members

        private ControlDeviceTest m_ControlDeviceTest;
      
        #endregion

        //// -----------------------------Constructors------------------------------------
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormClientDeviceTestController(ControlDeviceTest theControlDeviceTest, ControlClientTest theControlClientTest, ControlStatusLog theControlStatusLog)
            : base(theControlClientTest, theControlStatusLog)
        {
            // Kept so the handlers can read the operator's inputs at click time, such as
            // simulation state, fault ID, update rate and query types. It must be assigned before
            // the subscriptions below, which dereference it.
            m_ControlDeviceTest = theControlDeviceTest;

            //BaseDevice function background test event handling
            m_ControlDeviceTest.OnButtonConnectDevice_Click += new EventHandler<EventArgs>(ControlDeviceTest_OnButtonConnectDevice_Click);
            // Subscriptions are added only here and are not removed anywhere in this class, so the
            // control refers to this controller for as long as it can raise these events.
            m_ControlDeviceTest.OnButtonDisconnectDevice_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonDisconnectDevice_Click);
            m_ControlDeviceTest.OnButtonGetConnectionState_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonGetConnectionState_Click);
            m_ControlDeviceTest.OnButtonSetSimulationState_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonSetSimulationState_Click);
            m_ControlDeviceTest.OnButtonGetSimulationState_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonGetSimulationState_Click);
            m_ControlDeviceTest.OnButtonClearFault_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonClearFault_Click);
            m_ControlDeviceTest.OnButtonSetFaultMonitoringUpdateRate_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonSetFaultMonitoringUpdateRate_Click);
            m_ControlDeviceTest.OnButtonGetFaultMonitoringUpdateRate_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonGetFaultMonitoringUpdateRate_Click);
            m_ControlDeviceTest.OnButtonGetDeviceStatus_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonGetDeviceStatus_Click);
            m_ControlDeviceTest.OnButtonGetDeviceWarning_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonGetDeviceWarning_Click);
            m_ControlDeviceTest.OnButtonGetDeviceError_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonGetDeviceError_Click);
            m_ControlDeviceTest.OnButtonGetDeviceInfo_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonGetDeviceInfo_Click);
            m_ControlDeviceTest.OnButtonGetOperatingTime_Click += new EventHandler<EventArgs>(m_ControlDeviceTest_OnButtonGetOperatingTime_Click);
        }

        #endregion

        //// -----------------------------Methods------------------------------
        #region Methods

        /// <summary>
        /// Connect device
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ControlDeviceTest_OnButtonConnectDevice_Click(object sender, EventArgs e)
        {
            // Connect and disconnect check only m_Device, unlike the other handlers, which also
            // need m_Client. When m_Device is null the click is ignored and nothing is logged.
            if (m_Device != null)
            {
                Result theResult = m_Device.ConnectDevice();

                string StatusText = "";
                // The empty initial value is overwritten at once; the Result's own ToString
                // supplies the text after "ConnectDevice=".
                StatusText = string.Format("ConnectDevice={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(StatusText);
            }

        }
        
        /// <summary>
        /// Disconnect device
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonDisconnectDevice_Click(object sender, EventArgs e)
        {
            // Same guard as connect: only m_Device must be set.
            if (m_Device != null)
            {
                Result theResult = m_Device.DisconnectDevice();

                string StatusText = "";
                StatusText = string.Format("DisconnectDevice={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(StatusText);
            }

        }

        /// <summary>
        /// Gets Connection State
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonGetConnectionState_Click(object sender, EventArgs e)
        {
            // Skipped silently unless both m_Client and m_Device are set; the same guard appears
            // in every handler below.
            if (m_Client != null && m_Device != null)
            {
                State.DeviceState theDeviceState;
                // theDeviceState is an out argument, so the call assigns it whenever it returns,
                // and the line logs it even when theResult reports a failure.
                Result theResult = m_Device.GetConnectionState(out theDeviceState);

                string StatusText = "";
                StatusText = string.Format("GetConnectionState={0}, ConnectionState={1}", theResult.ToString(), theDeviceState.ToString());
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }
        
        /// <summary>
        /// Sets Simulation State
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonSetSimulationState_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                // The state to simulate is taken from the control's current selection, so the
                // device gets whatever the operator picked when the button was clicked.
                State.DeviceState theDeviceState = m_ControlDeviceTest.SimulationState;
                Result theResult = m_Device.SetSimulationState(theDeviceState);

                string StatusText = "";
                StatusText = string.Format("SetSimulationState={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        /// <summary>
        /// Gets Simulation State
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonGetSimulationState_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                State.DeviceState theDeviceState;
                // As with the connection state, the out value is logged alongside the Result
                // whatever that Result says.
                Result theResult = m_Device.GetSimulationState(out theDeviceState);

                string StatusText = "";
                StatusText = string.Format("GetSimulationState={0}, SimulationState={1}", theResult.ToString(), theDeviceState.ToString());
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        /// <summary>
        /// Clear fault
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonClearFault_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                // Convert.ToInt32 turns the control's FaultID into an int; for text, "12" becomes
                // 12, while text that is not a valid integer throws before ClearFault is called
                // and before anything is logged.
                int FaultID = Convert.ToInt32(m_ControlDeviceTest.FaultID);

                Result theResult = m_Device.ClearFault(FaultID); ;

                string StatusText = "";
                StatusText = string.Format("ClearFault={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        /// <summary>
        /// Sets Fault Monitoring Update Rate
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonSetFaultMonitoringUpdateRate_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                double UpateRate = Convert.ToDouble(m_ControlDeviceTest.UpdateRate_Hz);

                Result theResult = m_Device.SetFaultMonitoringUpdateRate(UpateRate);

                string StatusText = "";
                StatusText = string.Format("SetFaultMonitoringUpdateRate={0}", theResult.ToString());
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        /// <summary>
        /// Gets Fault Monitoring Update Rate
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonGetFaultMonitoringUpdateRate_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                double UpateRate = 0;

                Result theResult = m_Device.GetFaultMonitoringUpdateRate(out UpateRate);

                string StatusText = "";
                // UpateRate.ToString() also uses the current culture, so 2.5 may print as "2,5";
                // the [Hz] label marks the unit.
                StatusText = string.Format("GetFaultMonitoringUpdateRate={0}, FaultMonitoringUpdateRate[Hz]={1}", theResult.ToString(), UpateRate.ToString());
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        /// <summary>
        /// Gets Device Status
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonGetDeviceStatus_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                // The category to query is picked on the control; the device answers with a
                // numeric ID and a description for that category.
                Type.DeviceStatusType DeviceStatusType = m_ControlDeviceTest.DeviceStatusType;
                    
                int StatusID;
                string StatusDescription;

                // Both out values are written by the call, so they are logged even if theResult
                // signals failure; a null description formats as an empty string in the log line.
                Result theResult = m_Device.GetDeviceStatus(DeviceStatusType, out StatusID, out StatusDescription);

                string StatusText = "";
                StatusText = string.Format("GetDeviceStatus={0}, StatusID={1}, StatusDescription={2}", theResult.ToString(), StatusID.ToString(), StatusDescription);
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        /// <summary>
        /// Gets Device Warning
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonGetDeviceWarning_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                // The warning category comes from the control's current selection, read once per
                // click.
                Type.DeviceWarningType DeviceWarningType = m_ControlDeviceTest.DeviceWarningType;
                
                int WarningID;
                string WarningDescription;

                // WarningID and WarningDescription are out arguments filled by the device for the
                // chosen category.
                Result theResult = m_Device.GetDeviceWarning(DeviceWarningType, out WarningID, out WarningDescription);

                string StatusText = "";
                // A null WarningDescription becomes an empty string here rather than throwing.
                StatusText = string.Format("GetDeviceWarning={0}, WarningID={1}, WarningDescription={2}", theResult.ToString(), WarningID.ToString(), WarningDescription);
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        /// <summary>
        /// Gets Device Error
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonGetDeviceError_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                // The error category comes from the control, just as the status and warning
                // handlers take theirs.
                Type.DeviceErrorType DeviceErrorType = m_ControlDeviceTest.DeviceErrorType;
               
                int ErrorID;
                string ErrorDescription;

                // ErrorID and ErrorDescription are filled by the device and logged together with
                // the Result.
                Result theResult = m_Device.GetDeviceError(DeviceErrorType, out ErrorID, out ErrorDescription);

                string StatusText = "";
                StatusText = string.Format("GetDeviceError={0}, ErrorID={1}, ErrorDescription={2}", theResult.ToString(), ErrorID.ToString(), ErrorDescription);
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        /// <summary>
        /// Gets Device Info
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonGetDeviceInfo_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                // The info category is read from the control at click time.
                Type.DeviceInfoType DeviceInfoType = m_ControlDeviceTest.DeviceInfoType;
               
                int InfoID;
                string InfoDescription;

                // The device fills InfoID and InfoDescription for that category; the Result and
                // both values are logged on one line.
                Result theResult = m_Device.GetDeviceInfo(DeviceInfoType, out InfoID, out InfoDescription);

                string StatusText = "";
                StatusText = string.Format("GetDeviceInfo={0}, InfoID={1}, InfoDescription={2}", theResult.ToString(), InfoID.ToString(), InfoDescription);
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        /// <summary>
        /// Gets Operating Time
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_ControlDeviceTest_OnButtonGetOperatingTime_Click(object sender, EventArgs e)
        {
            if (m_Client != null && m_Device != null)
            {
                // The operating-time category comes from the control's OperatingTimeType
                // selection.
                Type.DeviceOperationTimeType DeviceOperationTimeType = m_ControlDeviceTest.OperatingTimeType;
              
                double OpearitingTime = 0;

                // The device writes the time through the out argument, so the preset 0 is replaced
                // whenever the call returns.
                Result theResult = m_Device.GetOperatingTime(DeviceOperationTimeType, out OpearitingTime);

                string StatusText = "";
                // The [h] label marks hours. The double prints with the current culture, for
                // example 12.5 or 12,5.
                StatusText = string.Format("GetOperatingTime={0}, OperatingTime[h]={1}", theResult.ToString(), OpearitingTime.ToString());
                m_ControlStatusLog.AddStatusText(StatusText);
            }
        }

        #endregion
    }
}
