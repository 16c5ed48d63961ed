using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts;


namespace GALDELIO.Core.Client.ClientDevice
{
    /// <summary>
    /// This class is used as a base class for your custom device controls. It implements functions and populates
    /// properties to give you useful features for free.
    /// @Usage Please derive from this class in order to take advantage of these functions.
    /// </summary>
    public class ClientDeviceControl : ClientControl, IDevice
    {
        #region declarations

        /// <summary>
        /// Windows Forms timer that drives CheckDeviceFaultState. It is created in the constructor
        /// and only started once a positive rate is set.
        /// </summary>
        private Timer m_Timer;

        #endregion

        #region constructors/destructors

        /// <summary>
        /// Constructor. Stores the calling assembly name and creates the fault polling timer.
        /// </summary>
        public ClientDeviceControl()            : base()
        {
            // GetCallingAssembly gives the assembly of the method that called this constructor.
            // When a derived control chains to base(), that is the derived control's assembly, not
            // this one.
            String tRemoteName = Assembly.GetCallingAssembly().GetName().Name;
            // SetCallingAssemblyName handles its own exceptions with a message box, so this step
            // cannot make the constructor throw.
            SetCallingAssemblyName(tRemoteName);
            m_Timer = new Timer();
            // The device's defaults, which the client control's settings do not hold: not
            // connected, simulation off.
            ClientSettings.Set("ConnectionState", DeviceState.NOT_CONNECTED);
            ClientSettings.Set("SimulationState", DeviceState.SIMULATION_OFF);
        }

        #endregion

        #region interface members

        /// <summary>
        /// Clears a defined device fault.
        /// @Usage Use this function to Clear a device fault. Faults can be retrieved via the GetDeviceError()-function.
        /// </summary>
        /// <param name="theFaultID">the fault ID to remove.</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public virtual Result ClearFault(int theFaultID)
        {
            try
            {
                UtilityLastMethod.Begin("ClearFault");
                // Until a derived control overrides this, the call always reports
                // FUNCTION_NOT_AVAILABLE. Begin and End bracket every public device call, so an
                // override should keep that pairing.
                Result rResult = Result.FUNCTION_NOT_AVAILABLE;
                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                // Every method here turns an exception into a modal message box and a result code
                // instead of rethrowing. Callers therefore have to check the returned Result; an
                // exception never reaches them.
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // This code is returned only when something inside the try threw. In that case
                // UtilityLastMethod.End was not reached for this call.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// @Description Connects the control to the device. This function has to be called before doing any other function call.
        /// @Usage Before doing any other device related function, use ConnectState to establish a connectioon to the device at first
        /// </summary>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public virtual Result ConnectDevice()
        {
            try
            {
                UtilityLastMethod.Begin("ConnectDevice");
                // Same default as the other virtual device calls. A derived control that connects
                // to real hardware must override this.
                Result rResult = Result.FUNCTION_NOT_AVAILABLE;
                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Disconnects the control from the device.
        /// @Usage this function has to be called when closing down the application. This function unloads the device driver in some way.
        /// </summary>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public virtual Result DisconnectDevice()
        {
            try
            {
                UtilityLastMethod.Begin("DisconnectDevice");
                // Default result for controls that have no device to release. Overrides keep the
                // same Begin/End bracket.
                Result rResult = Result.FUNCTION_NOT_AVAILABLE;
                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Gets the current device connection state.
        /// @Usage Because it is necessary to call many functions of the control to establish a working
        /// connection to the device, this function is useful to determine if the control is initialized
        /// properly or to determine at which init step it fails.
        /// </summary>
        /// <param name="theDeviceState">the current device state</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public Result GetConnectionState(out DeviceState theDeviceState)
        {
            // An out parameter must be assigned on every path, including the catch, so it is set
            // before the try.
            theDeviceState = default(DeviceState);
            try
            {
                UtilityLastMethod.Begin("GetConnectionState");
                // This initial value is always replaced by the result of ClientSettings.Get below.
                Result rResult = Result.FUNCTION_CALL_FAILED;

                Enum tState;
                rResult = ClientSettings.Get("ConnectionState", out tState);
                // Converts the stored value to DeviceState by its name, ignoring case, so any enum
                // whose member names match DeviceState can be read back. This runs whatever Get
                // returned. A null value, or a name that DeviceState does not define, throws and
                // ends in the catch below.
                theDeviceState = (DeviceState)Enum.Parse(typeof(DeviceState), tState.ToString(), true);

                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Gets device error information.
        /// @Usage Use this function to get error information and send it to a error handling unit on clientside.
        /// Something went wrong? Certainly in case of a driver, this function should return some useful error information.
        /// </summary>
        /// <param name="theErrorType">the type of the error</param>
        /// <param name="theErrorID">the error id</param>
        /// <param name="theErrorDescription">a more detailed description of the error</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public virtual Result GetDeviceError(DeviceErrorType theErrorType, out int theErrorID, out String theErrorDescription)
        {
            // Both out values are set before the try so the exception path also leaves them
            // assigned. A caller that gets FUNCTION_NOT_AVAILABLE sees 0 and an empty string.
            theErrorID = 0;
            theErrorDescription = String.Empty;
            try
            {
                UtilityLastMethod.Begin("GetDeviceError");
                // Default when no derived control supplies error information.
                Result rResult = Result.FUNCTION_NOT_AVAILABLE;
                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Gets device information like serial number, build specifications and driver version.
        /// @Usage Use this function to get device information.
        /// </summary>
        /// <param name="theDeviceInfoType">the type of the device info</param>
        /// <param name="theDeviceInfoID">the device info id</param>
        /// <param name="theDeviceInfoDescription">a more detailed description of the device info</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public virtual Result GetDeviceInfo(DeviceInfoType theDeviceInfoType, out int theDeviceInfoID, out String theDeviceInfoDescription)
        {
            // Out values are defined before the try so every return path leaves them assigned.
            theDeviceInfoID = 0;
            theDeviceInfoDescription = String.Empty; ;
            try
            {
                UtilityLastMethod.Begin("GetDeviceInfo");
                Result rResult = Result.FUNCTION_NOT_AVAILABLE;
                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Gets device status information like if actual processing job has been finished or aborted etc.
        /// @Usage Use this function to get device status information.
        /// @Note In case of GPx we typically would ask device status information type: "ProcessingStatus"
        /// </summary>
        /// <param name="theStatusType">the type of device status info</param>
        /// <param name="theStatusID">the device status id</param>
        /// <param name="theStatusDescription">a more detailed description of the device status</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public virtual Result GetDeviceStatus(DeviceStatusType theStatusType, out int theStatusID, out String theStatusDescription)
        {
            // Out values are defined before the try so every return path leaves them assigned.
            theStatusID = 0;
            theStatusDescription = String.Empty;
            try
            {
                UtilityLastMethod.Begin("GetDeviceStatus");
                Result rResult = Result.FUNCTION_NOT_AVAILABLE;
                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Gets device warning information like hardwired output voltage changed or
        /// new calibrated voltage value needed etc.
        /// @Usage Use this function to get device warning status information.
        /// </summary>
        /// <param name="theWarningType">the device warning info type</param>
        /// <param name="theWarningID">the device warning id</param>
        /// <param name="theWarningDescription">a more detailed description of the device warning info</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public virtual Result GetDeviceWarning(DeviceWarningType theWarningType, out int theWarningID, out String theWarningDescription)
        {
            // Out values are defined before the try so every return path leaves them assigned.
            theWarningID = 0;
            theWarningDescription = String.Empty;
            try
            {
                UtilityLastMethod.Begin("GetDeviceWarning");
                Result rResult = Result.FUNCTION_NOT_AVAILABLE;
                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Gets the update rate for fault monitoring.
        /// @Usage Use this function to get the update rate for fault monitoring.
        /// </summary>
        /// <param name="theUpdateRate_Hz">the update rate. A value of 0 means that fault monitoring is deactivated.</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public Result GetFaultMonitoringUpdateRate(out double theUpdateRate_Hz)
        {
            // Returns the stored setting, not the timer's actual interval. A rate that the timer
            // could not use is still reported as stored.
            theUpdateRate_Hz = 0;
            try
            {
                UtilityLastMethod.Begin("GetFaultMonitoringUpdateRate");
                // This initial value is always replaced by the result of ClientSettings.Get below.
                Result rResult = Result.FUNCTION_CALL_FAILED;

                rResult = ClientSettings.Get("FaultMonitoringUpdateRate_Hz", out theUpdateRate_Hz);

                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Gets the running time of a device specific unit.
        /// </summary>
        /// <param name="theTimeType">the operation time type</param>
        /// <param name="theTime_h">the time in hours</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public virtual Result GetOperatingTime(DeviceOperationTimeType theTimeType, out double theTime_h)
        {
            // Out value is defined before the try so every return path leaves it assigned.
            theTime_h = 0;
            try
            {
                UtilityLastMethod.Begin("GetOperatingTime");
                Result rResult = Result.FUNCTION_NOT_AVAILABLE;
                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Gets the current device simulation state.
        /// @Usage Use this function to recieve the current device simulation state.
        /// </summary>
        /// <param name="theDeviceState">the current device simulation state</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public Result GetSimulationState(out DeviceState theDeviceState)
        {
            theDeviceState = default(DeviceState);
            try
            {
                UtilityLastMethod.Begin("GetSimulationState");
                Result rResult = Result.FUNCTION_CALL_FAILED;
                Enum tSimulation;
                rResult = ClientSettings.Get("SimulationState", out tSimulation);
                // Same name-based conversion as in GetConnectionState. A null or unknown stored
                // value throws and is reported by the catch.
                theDeviceState = (DeviceState)Enum.Parse(typeof(DeviceState), tSimulation.ToString(), true);

                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Sets the connection state.
        /// </summary>
        /// <param name="theDeviceState">the setting values</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public Result SetConnectionState(DeviceState theDeviceState)
        {
            try
            {
                UtilityLastMethod.Begin("SetConnectionState");
                Result rResult = Result.FUNCTION_CALL_FAILED;

                // The value is stored as an enum and read back as Enum in GetConnectionState,
                // which converts it by name.
                rResult = ClientSettings.Set("ConnectionState", theDeviceState);

                UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Sets the update rate for fault monitoring.
        /// @Usage Use this function to set the update rate for fault monitoring. The control then
        /// calls CheckDeviceFaultState() in this rate.
        /// </summary>
        /// <param name="theUpdateRate_Hz">the update rate. Will stop the polling if set to 0 or less. </param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public virtual Result SetFaultMonitoringUpdateRate(double theUpdateRate_Hz)
        {
            try
            {
                UtilityLastMethod.Begin("SetFaultMonitoringUpdateRate");
                // This initial value is always replaced by the result of ClientSettings.Set below.
                Result rResult = Result.FUNCTION_CALL_FAILED;

                rResult = ClientSettings.Set("FaultMonitoringUpdateRate_Hz", theUpdateRate_Hz);

                // The rate is stored before polling is (re)started, so the stored value changes
                // even when the timer cannot use it. The Result from startDeviceFaultStatePolling
                // is not used here; this method returns only the result of storing the setting.
                startDeviceFaultStatePolling(theUpdateRate_Hz);

               UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Sets the simulation state.
        /// @Usage Use this function to set the simulation state.
        /// </summary>
        /// <param name="theDeviceState">the simulation state</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        public Result SetSimulationState(DeviceState theDeviceState)
        {
            try
            {
                UtilityLastMethod.Begin("SetSimulationState");
                Result rResult = Result.FUNCTION_CALL_FAILED;

                // Stored the same way as the connection state, and read back by name in
                // GetSimulationState.
                rResult = ClientSettings.Set("SimulationState", theDeviceState);

               UtilityLastMethod.End(rResult);
                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Stores the name of the calling assembly in the client settings.
        /// </summary>
        /// <param name="theName">the name of the assembly that is written into device control's settings</param>
        protected void SetCallingAssemblyName(String theName)
        {
            try
            {
                // The Result of Set is not checked, so a failed store is silent unless it throws.
                ClientSettings.Set("CallingAssemblyName", theName);
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// True when the stored connection state is CONNECTED.
        /// </summary>
        protected bool CheckIfConnected()
        {
            Enum tState;
            return ClientSettings.Get("ConnectionState", out tState) == Result.OK && DeviceState.CONNECTED.Equals(tState);
        }

        /// <summary>
        /// True when the device is connected and the client has been initialised (DEVICE_READY).
        /// </summary>
        protected bool CheckIfConnectedAndReady()
        {
            bool tReady;
            return CheckIfConnected() && ClientSettings.Get(Config.DEVICE_READY, out tReady) == Result.OK && tReady;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Starts or stops the fault state polling timer.
        /// @Usage Use this function to initialize the timer as constant status polling time (Fault update rate).
        /// </summary>
        /// <param name="theUpdateRate_Hz">the update rate for CheckDeviceFaultState()</param>
        /// <returns>Result.NO_ERROR, if successful.</returns>
        Result startDeviceFaultStatePolling(double theUpdateRate_Hz)
        {
            try
            {
                Result rResult = Result.NO_ERROR;

                // Zero or a negative rate only stops the timer. The Tick handler and the last
                // Interval stay as they are, so a later positive rate simply sets the new interval
                // and starts again.
                if (theUpdateRate_Hz <= 0)
                {
                    // Stopping a timer that was never started has no effect, so a rate of 0 is
                    // valid before any positive rate has been set.
                    m_Timer.Stop();
                    return rResult;
                }

                // Truncates the period to whole milliseconds. For example, 4 Hz gives 250 ms and 3
                // Hz gives 333.33, which becomes 333 ms. Any rate above 1000 Hz gives 0 here, and
                // the Windows Forms Timer rejects an Interval below 1 with
                // ArgumentOutOfRangeException, which ends in the catch below.
                int tDelay = (int)((1 / theUpdateRate_Hz) * 1000); // in Millisec
                m_Timer.Interval = tDelay;
                // Removing the handler before adding it means each call leaves exactly one
                // subscription, so repeated rate changes never make CheckDeviceFaultState run
                // several times per tick. Removing a handler that is not subscribed does nothing,
                // so this is also correct on the first call.
                m_Timer.Tick -= new EventHandler(aTimer_Tick);
                m_Timer.Tick += new EventHandler(aTimer_Tick);
                m_Timer.Start();

                return rResult;
            }
            catch (Exception exception)
            {
                String rMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(rMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Invokes the fault state check.
        /// @Usage Use this function to handle the m_Timer.Tick event.
        /// </summary>
        /// <param name="sender">the timer</param>
        /// <param name="e">the event arguments</param>
        void aTimer_Tick(Object sender, EventArgs e)
        {
            // A Windows Forms Timer raises Tick on the UI thread, so ticks never overlap and a
            // slow override blocks the UI for its duration. Exceptions from CheckDeviceFaultState
            // are not caught here.
            CheckDeviceFaultState();
        }

        /// <summary>
        /// Checks the device fault state.
        /// @Usage Use this function to get the device fault state in a constant time intervall.
        /// @Note Please override this function for collecting the fault state.
        /// </summary>
        protected virtual void CheckDeviceFaultState()
        {
        }

        #endregion
    }
}
