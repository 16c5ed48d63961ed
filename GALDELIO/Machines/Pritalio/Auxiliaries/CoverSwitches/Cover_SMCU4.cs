namespace GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches
{
    using System.Runtime.InteropServices;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Machines.Pritalio.Machine;

    /// <summary>
    /// This class checks the protective cover for machines with SMCU4.
    /// </summary>
    [ComVisible(false)]
    public class Cover_SMCU4 : Cover
    {
        #region constants


        /// <summary>
        /// Port ID for cover-switch.
        /// </summary>
        protected static uint m_CoverPort = 5;

        /// <summary>
        /// Port ID for pressure-switch.
        /// </summary>
        protected static uint m_PressurePort = 6;

        /// <summary>
        /// Event ID for fast stop.
        /// </summary>
        protected static uint m_FastStopEventId = 3;

        /// <summary>
        /// Action for fast stop.
        /// </summary>
        protected static string m_ActivateFastStop = "3,1.0";

        /// <summary>
        /// Action for fast stop.
        /// </summary>
        protected static string m_DeactivateFastStop = "3,0.0";

        /// <summary>
        /// Event for opening.
        /// </summary>
        protected static string m_ActivateEventOnOpening = "1,1.0";

        /// <summary>
        /// Event for opening and closing.
        /// </summary>
        protected static string m_EventOnOpeningAndClosing = "1,3.0";

        /// <summary>
        /// Event for low pressure.
        /// </summary>
        protected static string m_ActivateEventOnLowPressure = "1,2.0";

        /// <summary>
        /// Event for changing pressure states.
        /// </summary>
        protected static string m_EventChangingPressure = "1,3.0";

        /// <summary>
        /// No events at input switches.
        /// </summary>
        protected static string m_NoEvent = "1,0.0";

        /// <summary>
        /// This firmware contains a new feature 'fast-stop' depending on lid and/or pressure.
        /// </summary>
        protected static string m_FirmwareForDiversifiedFastStop = "1.0.0.41";

        /// <summary>
        /// Event at input switches if cover is open.
        /// </summary>
        protected static string m_FastStopOpening_EventClosing = "3,3.0";

        /// <summary>
        /// Event at input switches for low pressure.
        /// </summary>
        protected static string m_FastStopLowPressure_EventNormal = "3,2.0";


        #endregion
        #region constructors


        /// <summary>
        /// Initializes a new instance of the class Cover_SMCU4.
        /// </summary>
        /// <param name="thePritalio">
        /// Pritalio to which the cover is linked.
        /// </param>
        /// <param name="isPressureControlNecessary">
        /// Registers changes of pressure for the pritalio.
        /// </param>
        public Cover_SMCU4(PritalioController thePritalio, bool isPressureControlNecessary)
            : base(thePritalio)
        {
            // When false, the pressure port is neither read nor given events, and pressure always
            // counts as OK.
            m_IsPressureControlNecessary = isPressureControlNecessary;
        }


        #endregion
        #region methods


        /// <summary>
        /// Gets the actual state of the protective cover.
        /// </summary>
        /// <param name="isCoverOpen">True if cover is open.</param>
        /// <returns>The result of the execution (<see cref="Result"/>).</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeGetCoverState(ref bool isCoverOpen)
        {
            if (!m_Pritalio.IsConnected) // not initialized by button-test or pritalio not found
            {
                return Result.Disconnected;
            }
            // Set before the port read so that a failed read reports the cover as open, the
            // cautious state.
            isCoverOpen = true;     // If getting the port value is not successful, this flag will remain.

            int aCoverValue;
            // The wait time is set to 5 around the read and reset to 0 after it; an early return
            // on failure leaves it at 5.
            m_Pritalio.MotionIO.TimeToWait(5);
            // Input ports are read at 410 plus the port number, so the cover switch is read at
            // 415.
            Result aReturn = m_Pritalio.GetIOPort(410 + m_CoverPort, out aCoverValue);
            if (aReturn != Result.GeneralSuccess)
            {
                return aReturn;
            }
            m_Pritalio.MotionIO.TimeToWait(0);
            if (aCoverValue != 0 && aCoverValue != 1)
            {
                // Any value other than 0 or 1 throws instead of being returned as a Result.
                throw new System.ArgumentException("Port Value Cover: " + aCoverValue);
            }

            // 1 means closed; 0 means open.
            isCoverOpen = (aCoverValue != 1);

            return (Result.GeneralSuccess);
        }

        /// <summary>
        /// Gets the actual state of the pressure check.
        /// </summary>
        /// <param name="isPressureOK">True if pressure is OK.</param>
        /// <returns>The result of the execution (<see cref="Result"/>).</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeGetPressureState(ref bool isPressureOK)
        {
            if (!m_Pritalio.IsConnected) // Not connected
            {
                return Result.Disconnected;
            }
            if (!m_IsPressureControlNecessary)     // no pressure control necessary
            {
                isPressureOK = true;
                return (Result.GeneralSuccess);     // no IO access necessary
                }
            
            int aPressureValue;
            m_Pritalio.MotionIO.TimeToWait(5);
            Result aReturn = m_Pritalio.GetIOPort(410 + m_PressurePort, out aPressureValue);
            if (aReturn != Result.GeneralSuccess)
            {
                return aReturn;
            }
            m_Pritalio.MotionIO.TimeToWait(0);

            // 0 means pressure is OK; any other value means low pressure.
            isPressureOK = (aPressureValue == 0);

            return (Result.GeneralSuccess);
        }

        /// <summary>
        /// If the cover's condition is being checked, the cover will be deactivated once the check 
        /// is finished.
        /// </summary>
        /// <param name="isControlled">
        /// True if cover state and pressure state are being checked, false if not.
        /// </param>
        /// <returns>Returns the result of the execution.</returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result SwitchCoverControl(bool isControlled)
        {
            if (!m_Pritalio.IsConnected) // Not connected
            {
                return Result.Disconnected;
            }
            if (isControlled)
            {
                // Commands are sent again when the state is still the default, so control is set
                // up again until a real cover state has been seen.
                if (m_IsCoverControlled && m_CoverState != default(CoverStates))
                {
                    return Result.GeneralSuccess;
                }
                // Configures the cover port to signal both opening and closing; the same command
                // pattern is used for all port settings below.
                string aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture,"!WV10{0}{1},0;", m_CoverPort, m_EventOnOpeningAndClosing);
                if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
                {
                    return (Result.DataTransmissionError);
                }
                if (m_IsPressureControlNecessary)
                {
                    aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "!WV10{0}{1},0;", m_PressurePort, m_EventChangingPressure);
                    if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
                    {
                        return (Result.DataTransmissionError);
                    }
                }
            }
            else
            {
                string aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "!WV10{0}{1},0;", m_CoverPort, m_NoEvent);
                if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
                {
                    return (Result.DataTransmissionError);
                }
                if (m_IsPressureControlNecessary)
                {
                    aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "!WV10{0}{1},0;", m_PressurePort, m_NoEvent);
                    if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
                    {
                        return (Result.DataTransmissionError);
                    }
                }
            }
            // The flag changes only after every command has been sent; a transmission failure
            // leaves the old value in place.
            m_IsCoverControlled = isControlled;

            return (Result.GeneralSuccess);
        }

        /// <summary>
        /// Activates/deactivates the fast stop.
        /// </summary>
        /// <param name="theFastStopActive">
        /// True: Chceking will be activated; during a running job, the machine stops 
        /// in case of opening the machine's lid.
        /// False: Checking will be stopped.
        /// </param>
        /// <returns>Returns the result of the execution.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSwitchFastStop(bool theFastStopActive)
        {
            if (!m_Pritalio.IsConnected) // Not connected
            {
                return Result.Disconnected;
            }
            if (theFastStopActive)
            {
                bool isFastStopDiversifiedActivated = false;
                GALDELIO.Core.Client.IContracts.Enumerations.Result aResult =
                    m_Pritalio.DeviceInfo.CheckFirmwareNewerThan(
                        m_FirmwareForDiversifiedFastStop, out isFastStopDiversifiedActivated);
                // A failed firmware check counts as old firmware and uses the older fast stop.
                if (aResult == Result.GeneralSuccess && isFastStopDiversifiedActivated)
                {
                    aResult = activateDiversifiedFastStop();
                }
                else
                {
                    aResult = activateOlderFastStop();
                }
                if (aResult != Result.GeneralSuccess)
                {
                    return aResult;
                }
            }
            else
            {
                // Cover control is turned back on before fast stop is switched off, so cover
                // events keep being signalled afterwards.
                SwitchCoverControl(true);
                // Nothing is sent if fast stop is already off and a real cover state is known.
                if (!m_IsFastStopActive && m_CoverState != default(CoverStates))
                {
                    return Result.GeneralSuccess;
                }
                string aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "!WV10{0}{1},0;", m_CoverPort, m_DeactivateFastStop);
                if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
                {
                    return (Result.DataTransmissionError);
                }
                
                if (m_IsPressureControlNecessary)
                {
                    aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "!WV10{0}{1},0;", m_PressurePort, m_DeactivateFastStop);
                if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
                {
                    return (Result.DataTransmissionError);
                }
            }
            }

            // Both branches sync with the machine before the flag changes, so a failed sync leaves
            // m_IsFastStopActive as it was.
            Result aSyncResult = m_Pritalio.SynchronizeMachine(-1, 2000);
            if (aSyncResult != Result.GeneralSuccess)
            {
                return aSyncResult;
            }

            m_IsFastStopActive = theFastStopActive;
            return (Result.GeneralSuccess);
        }

        /// <summary>
        /// Older firmware: each port is first set to raise an event (cover on opening, pressure on
        /// low pressure), then fast stop is armed on it.
        /// </summary>
        private GALDELIO.Core.Client.IContracts.Enumerations.Result activateOlderFastStop()
        {
            string aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "!WV10{0}{1},0;", m_CoverPort, m_ActivateEventOnOpening);
            if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
            {
                return (Result.DataTransmissionError);
            }

            aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "!WV10{0}{1},0;", m_CoverPort, m_ActivateFastStop);
            if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
            {
                return (Result.DataTransmissionError);
            }

            if (m_IsPressureControlNecessary)
            {
                aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "!WV10{0}{1},0;", m_PressurePort, m_ActivateEventOnLowPressure);
                if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
                {
                    return (Result.DataTransmissionError);
                }

                aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture, "!WV10{0}{1},0;", m_PressurePort, m_ActivateFastStop);
                if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
                {
                    return (Result.DataTransmissionError);
                }
            }

            return (Result.GeneralSuccess);
        }

        /// <summary>
        /// Pressure and cover are independently observed: the cover port stops on opening
        /// and signals closing, the pressure port stops on low pressure.
        /// </summary>
        /// <returns>Result of activation.</returns>
        private GALDELIO.Core.Client.IContracts.Enumerations.Result activateDiversifiedFastStop()
        {
            // Events for opening and closing must be active before the cover port is switched to
            // fast stop mode.
            GALDELIO.Core.Client.IContracts.Enumerations.Result aResult = SwitchCoverControl(true);
            if (aResult != Result.GeneralSuccess)
            {
                return aResult;
            }

            string aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "!WV10{0}{1},0;", m_CoverPort, m_FastStopOpening_EventClosing);
            if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
            {
                return (Result.DataTransmissionError);
            }

            if (m_IsPressureControlNecessary)
            {
                aCommand = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "!WV10{0}{1},0;", m_PressurePort, m_FastStopLowPressure_EventNormal);
                if (m_Pritalio.MotionIO.PutScriptCommand(aCommand) < 0)
                {
                    return (Result.DataTransmissionError);
                }
            }

            return Result.GeneralSuccess;
        }
        #endregion
    }
}
