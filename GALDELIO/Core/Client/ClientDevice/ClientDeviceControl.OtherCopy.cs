/*
 * Implements the shared base behaviour of a device control whose operations report their outcome
 * as a Result value rather than by throwing. The connection state, the simulation state and the
 * fault-monitoring rate are kept in ClientSettings under ClientConstants keys, so each getter
 * reads the key its matching setter writes. Every public operation has the same shape:
 * UtilityLastMethod.Begin with its own method name, the work, UtilityLastMethod.End with the
 * outcome, and a catch block that shows a modal message box and returns
 * Result.UnhandledExceptionError. The virtual device operations (connect, disconnect, clear fault,
 * error, info, status, warning, operating time) do no device work here and return
 * Result.Unsuccessful with zeroed or empty outputs. A positive fault-monitoring rate drives a
 * Windows Forms timer whose ticks call the overridable CheckDeviceFaultState, and a rate of zero
 * or less stops that timer.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.Client.ClientDevice
{
    /// <summary>
    /// This is the base class for the device control. To implement specific device parts it's necessary to derive from this class.
    /// </summary>
    public class ClientDeviceControl : ClientControl, IDeviceBase, IDevice, IDeviceDeprecated, IDeviceDiagnostics
    {
        /// <summary>
        /// Windows Forms timer that paces fault polling; it raises Tick through the UI message
        /// loop, so CheckDeviceFaultState runs on that thread and a slow override delays other UI
        /// work. Only startDeviceFaultStatePolling sets its interval, attaches the handler and
        /// starts or stops it.
        /// </summary>
        private Timer m_Timer;

        /// <summary>
        /// This method clears a specific fault number.
        /// </summary>
        /// <param name="theFaultID">The fault ID which should be cleared</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result ClearFault(Int32 theFaultID)
        {
            // aResult is the outcome passed to UtilityLastMethod.End and then returned; nothing in
            // this body changes it, so on the normal path the base version reports
            // Result.Unsuccessful for any fault ID, and zero or negative IDs are not checked.
            Result aResult = Result.Unsuccessful;
            // theResult is what the caller receives: a copy of aResult on the normal path, or
            // Result.UnhandledExceptionError set by the catch block.
            Result theResult = Result.Unsuccessful;

            try
            {
                // GetCurrentMethod().Name yields this method's own name; NoInlining keeps the JIT
                // from folding the method into its caller, which would make the reflected name the
                // caller's.
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                // End runs only when everything after Begin succeeded; if a step in between
                // throws, End is skipped and only the catch block runs.
                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                // The text puts Source, StackTrace and Message on separate lines; any inner
                // exception is not included.
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                // MessageBox.Show is modal and blocks the calling thread until OK is pressed, so a
                // failing call pauses its caller instead of throwing; the caption is the same
                // fixed text for every exception type.
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // No exception leaves this method; a caller notices a failure only by testing for
                // Result.UnhandledExceptionError.
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// This method connects a device.
        /// </summary>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result ConnectDevice()
        {
            // Virtual, so a derived class can supply a real connection. This body leaves aResult
            // at Result.Unsuccessful and does not call SetConnectionState, so the stored
            // connection state is unchanged by a connect.
            Result aResult = Result.Unsuccessful;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }

            // Result.Unsuccessful unless the catch block replaced it with
            // Result.UnhandledExceptionError.
            return theResult;
        }

        /// <summary>
        /// This method disconnect a device.
        /// </summary>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result DisconnectDevice()
        {
            // Like ConnectDevice, this base version touches no device, writes no
            // DEVICE_CONNECTIONSTATE value and does not stop m_Timer, so polling started through
            // SetFaultMonitoringUpdateRate keeps ticking after a disconnect.
            Result aResult = Result.Unsuccessful;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }

            return theResult;
        }

        /// <summary>
        /// This method gets the device connection state, e.g. connected or disconnected
        /// </summary>
        /// <param name="theDeviceState">The device connection state</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetConnectionState(out DeviceState theDeviceState)
        {
            // The out parameter is assigned first because C# requires it on every path; if the
            // read or the parse below throws, the caller gets Undefined together with
            // Result.UnhandledExceptionError.
            theDeviceState = DeviceState.Undefined;

            // Starts at UnknownError but is overwritten by ClientSettings.Get before it is used,
            // so this start value is never returned.
            Result aResult = Result.UnknownError;
            Enum aObjectValue;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                // Reads the value as a general Enum from the key that SetConnectionState writes.
                aResult = ClientSettings.Get(ClientConstants.DEVICE_CONNECTIONSTATE, out aObjectValue);

                // The conversion goes by name: ToString gives the stored member's name, and
                // Enum.Parse matches it case-insensitively against DeviceState. A stored value
                // with no named member turns into digits, which Parse accepts as a DeviceState
                // with that number; a name DeviceState does not declare makes Parse throw an
                // ArgumentException, handled by the catch block. The parse runs whatever Get
                // returned.
                theDeviceState = (DeviceState)Enum.Parse(typeof(DeviceState), aObjectValue.ToString(), true);

                UtilityLastMethod.End(aResult);

                // The caller sees the Result of ClientSettings.Get, so a value that parsed cleanly
                // still comes back with whatever code Get reported.
                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// This method gets the current device error
        /// </summary>
        /// <param name="theErrorType">Specifies the type of device error which has to be returned</param>
        /// <param name="theErrorID">Returns the current device error identified</param>
        /// <param name="theErrorDescription">Returns the current device error description</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result GetDeviceError(DeviceErrorType theErrorType, out Int32 theErrorID, out String theErrorDescription)
        {
            // Outputs default to 0 and String.Empty; theErrorType is not read in this base
            // version, so every error type gets the same empty answer with Result.Unsuccessful.
            theErrorID = 0;
            theErrorDescription = String.Empty;            

            Result aResult = Result.Unsuccessful;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            
            return theResult;
        }

        /// <summary>
        /// This method gets device information.
        /// </summary>
        /// <param name="theDeviceInfoType">Specifies the type of device information which has to be returned</param>
        /// <param name="theDeviceInfoID">Returns the requested device info identified</param>
        /// <param name="theDeviceInfoDescription">Returns the requested device description</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result GetDeviceInfo(DeviceInfoType theDeviceInfoType, out Int32 theDeviceInfoID, out String theDeviceInfoDescription)
        {
            // 0 and an empty description are what any theDeviceInfoType receives here; an override
            // has to assign both out parameters itself on every path, including its own failure
            // paths.
            theDeviceInfoID = 0;
            theDeviceInfoDescription = String.Empty;

            Result aResult = Result.Unsuccessful;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// This method gets device status.
        /// </summary>
        /// <param name="theStatusType">Specifies the type of device status which has to be returned</param>
        /// <param name="theStatusID">Returns the current device status identifier</param>
        /// <param name="theStatusDescription">Returns the current device status description</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result GetDeviceStatus(DeviceStatusType theStatusType, out Int32 theStatusID, out String theStatusDescription)
        {
            // Status 0 with an empty description comes back for every theStatusType; only the
            // Result.Unsuccessful return tells the caller these values were not read from a
            // device.
            theStatusID = 0;
            theStatusDescription = String.Empty;

            Result aResult = Result.Unsuccessful;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }

            return theResult;
        }

        /// <summary>
        /// This method gets the current device warning
        /// </summary>
        /// <param name="theWarningType">Specifies the type of device warning which has to be returned</param>
        /// <param name="theWarningID">Returns the current device warning identifier</param>
        /// <param name="theWarningDescription">Returns the current device warning description</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result GetDeviceWarning(DeviceWarningType theWarningType, out Int32 theWarningID, out String theWarningDescription)
        {
            // The warning outputs stay at 0 and String.Empty for every theWarningType, and the
            // base version returns Result.Unsuccessful.
            theWarningID = 0;
            theWarningDescription = String.Empty;

            Result aResult = Result.Unsuccessful;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// This method gets the fault monitoring update rate
        /// </summary>
        /// <param name="theUpdateRate_Hz">Returns the current fault monitoring update rate</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetFaultMonitoringUpdateRate(out Double theUpdateRate_Hz)
        {
            // Not virtual, unlike the device operations: the rate comes from the settings store
            // under DEVICE_FUALT_UPDATERATE, the key SetFaultMonitoringUpdateRate writes, and not
            // from m_Timer.
            Result aResult = Result.UnknownError;
            Result theResult = Result.Unsuccessful;
            theUpdateRate_Hz = 0.0;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                // Reports the stored rate, not the timer's actual pace: a stored 3 Hz runs the
                // timer at 333 ms, about 3.003 Hz, because startDeviceFaultStatePolling truncates
                // the interval to whole milliseconds; a stored zero or negative rate is returned
                // as stored.
                aResult = ClientSettings.Get(ClientConstants.DEVICE_FUALT_UPDATERATE, out theUpdateRate_Hz);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// This method gets the device operating time
        /// </summary>
        /// <param name="theTimeType">Specifies the type of device operating time that has to be returned</param>
        /// <param name="theTime_h">The requested device operating time</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result GetOperatingTime(DeviceOperationTimeType theTimeType, out Double theTime_h)
        {
            // theTime_h is zeroed and stays 0.0 for every theTimeType in this base version,
            // returned with Result.Unsuccessful.
            theTime_h = 0.0;

            Result aResult = Result.Unsuccessful;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// This method gets the device simulation state, e.g. simulation or normal mode.
        /// </summary>
        /// <param name="theDeviceState">The device simulation state</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetSimulationState(out DeviceState theDeviceState)
        {
            // Same read-and-parse steps as GetConnectionState, but under DEVICE_SIMULATIONSTATE;
            // both share the DeviceState enum, so the stored simulation value must carry a name
            // DeviceState declares, or Parse throws and Undefined is returned with
            // Result.UnhandledExceptionError.
            theDeviceState = DeviceState.Undefined;

            Result aResult = Result.UnknownError;
            Enum aObjectValue;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                aResult = ClientSettings.Get(ClientConstants.DEVICE_SIMULATIONSTATE, out aObjectValue);

                theDeviceState = (DeviceState)Enum.Parse(typeof(DeviceState), aObjectValue.ToString(), true);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// This method sets the device connection state to the device.
        /// </summary>
        /// <param name="theDeviceState">The device connection state</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetConnectionState(DeviceState theDeviceState)
        {
            // Only records the state in the settings store: it opens or closes no connection, and
            // ConnectDevice and DisconnectDevice do not call it. The value is not checked, so any
            // DeviceState, Undefined included, is stored.
            Result aResult = Result.UnknownError;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                // The returned Result is what ClientSettings.Set reports; the UnknownError start
                // value survives only if Set throws, and then the catch block replaces theResult
                // anyway.
                aResult = ClientSettings.Set(ClientConstants.DEVICE_CONNECTIONSTATE, theDeviceState);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// This method sets the fault monitoring update rate
        /// </summary>
        /// <param name="theUpdateRate_Hz">Specifies the required fault monitoring update rate</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Result SetFaultMonitoringUpdateRate(Double theUpdateRate_Hz)
        {
            // Virtual, so a derived class can change how a new rate is applied; the base version
            // stores the rate and then reprograms the timer, in that order.
            Result aResult = Result.UnknownError;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                // The rate is stored as given, before the timer is touched; a zero or negative
                // rate is saved too, and GetFaultMonitoringUpdateRate returns it afterwards.
                aResult = ClientSettings.Set(ClientConstants.DEVICE_FUALT_UPDATERATE, theUpdateRate_Hz);

                // Runs whatever Set returned, and its own Result is discarded, so the caller sees
                // only the settings outcome. For example a rate of 0 stores 0.0 and stops the
                // timer, while 2 stores 2.0 and ticks every 500 ms. Timer errors are handled
                // inside startDeviceFaultStatePolling, so this method still returns the Set result
                // after its message box.
                startDeviceFaultStatePolling(theUpdateRate_Hz);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// This method sets the device simulation state, e.g. simulation or normal mode.
        /// </summary>
        /// <param name="theDeviceState">The device simulation state</param>
        /// <returns>The result from the action</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetSimulationState(DeviceState theDeviceState)
        {
            // Stores the value under DEVICE_SIMULATIONSTATE; apart from GetSimulationState nothing
            // in this class reads that key, and no base operation branches on the simulation mode.
            Result aResult = Result.UnknownError;
            Result theResult = Result.Unsuccessful;

            try
            {
                UtilityLastMethod.Begin(System.Reflection.MethodBase.GetCurrentMethod().Name);

                aResult = ClientSettings.Set(ClientConstants.DEVICE_SIMULATIONSTATE, theDeviceState);

                UtilityLastMethod.End(aResult);

                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }
            return theResult;
        }

        /// <summary>
        /// Protected helper that stores a name under CPI_ASSEMBLY_NAME. Unlike the public methods
        /// it returns nothing and calls no UtilityLastMethod hooks, and the Set result is dropped,
        /// so the caller learns of a failed store only through the message box shown when an
        /// exception occurs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SetCallingAssemblyName(String theName)
        {
            try
            {
                Result aResult;

                aResult = ClientSettings.Set(ClientConstants.CPI_ASSEMBLY_NAME, theName);
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Turns a rate in hertz into a timer period and reprograms m_Timer. The handler is removed
        /// and re-added on each call, so the timer keeps exactly one aTimer_Tick subscription no
        /// matter how often the rate changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result startDeviceFaultStatePolling(double theUpdateRate_Hz)
        {
            Result theResult = Result.Unsuccessful;

            try
            {
                Result aResult = Result.Successful;
                int aIntervalMS;

                // A zero or negative rate switches polling off: the timer stops, its interval and
                // handler stay as they were, and Successful is returned; stopping a timer that is
                // already stopped has no effect.
                if (theUpdateRate_Hz <= 0)
                {
                    m_Timer.Stop();
                }
                else
                {
                    // Calculate the delay for the device state polling
                    aIntervalMS = (int)((1 / theUpdateRate_Hz) * 1000);

                    // The period in milliseconds is 1000 divided by the rate, truncated toward
                    // zero by the int cast: 2 Hz gives 500, 0.5 Hz gives 2000, 3 Hz gives 333. At
                    // 2000 Hz the value is 0.5, which truncates to 0; Windows Forms rejects an
                    // Interval below 1 with ArgumentOutOfRangeException, the timer is not started,
                    // and the catch block returns UnhandledExceptionError.
                    m_Timer.Interval = aIntervalMS;

                    // Removing a handler that was never attached is a no-op, and delegates built
                    // from the same instance method compare equal, so this removes any earlier
                    // subscription; without it each call would add another, and each tick would
                    // call CheckDeviceFaultState once per subscription.
                    m_Timer.Tick -= new EventHandler(aTimer_Tick);
                    m_Timer.Tick += new EventHandler(aTimer_Tick);

                    // Start comes after Interval and Tick are set, so the first tick already uses
                    // the new period and the single handler.
                    m_Timer.Start();
                }

                // aResult is fixed at Successful; this method reports failure only through the
                // catch block.
                theResult = aResult;
            }
            catch (Exception aException)
            {
                String aExceptionMessage = String.Format("Exception: {0}\nStackTrace: {1}\nMessage: {2}",
                                                                                aException.Source,
                                                                                aException.StackTrace,
                                                                                aException.Message);
                MessageBox.Show(aExceptionMessage, "Check access rights!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                theResult = Result.UnhandledExceptionError;
            }

            return theResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void aTimer_Tick(object sender, EventArgs e)
        {
            // Each tick hands control to the virtual CheckDeviceFaultState; the base version is
            // empty, so until a derived class overrides it the timer fires with no effect. An
            // exception thrown by an override is not caught here.
            CheckDeviceFaultState();
        }

        /// <summary>
        /// Check whether the device generats a new fault an sents a 'Device_FaultStateChanged'
        /// notification object to all observers when a new fault has been occured.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void CheckDeviceFaultState()
        {

        }
    }
}
