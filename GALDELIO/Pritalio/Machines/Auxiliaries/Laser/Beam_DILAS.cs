namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
{
    #region Using Directives.

    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Linq;
    using System.Threading;

    using GALDELIO.Core.MotionIO;
    using GALDELIO.Core.MotionIO.Enumerations;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.SettingsManagement;

    #endregion

    /// <summary>
    ///   The Beam_DILAS class is the controller class of the DILAS lasers.
    /// </summary>
    public class Beam_DILAS : Beam_Pritalio
    {
        public Beam_DILAS(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region Properties.

        /// <summary>
        ///   Gets the Pritalio's GALDELIO MotionIO
        /// </summary>
        internal GALDELIOMotionIO MotionIO
        {
            get
            {
                return m_Pritalio.MotionIO;
            }
        }

        /// <summary>
        ///   Gets the Laser type.
        /// </summary>
        public override ToolType LaserType
        {
            get
            {
                return ToolType.VAC13;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        ///   Disconnects the laser.
        /// </summary>
        /// 
        /// <returns> Operation result. </returns>
        public override Result Disconnect()
        {
            // Only local state is cleared here. No command is sent to the hardware.
            m_LaserPowerCircuitActive = false;
            m_LaserStatus = LaserState.NOT_INITIALIZED;

            return Result.DeviceDisconnectedSuccessfully;
        }

        /// <summary>
        ///   Connects to the laser.
        /// </summary>
        /// 
        /// <returns>Operation result.</returns>
        public override Result Connect()
        {
            return Connect(false);
        }

        private void startLPInitTimer()
        {
            // Detaches the handler from the previous timer before it is replaced, so a stale timer
            // cannot stop anything.
            m_LPInitTimer.Tick -= new EventHandler(stopLPInitTimer);

            m_LPInitTimer = new System.Windows.Forms.Timer();

            // Tick stops the timer, so m_LPInitTimer.Enabled stays true only during the 10 s
            // start-up delay.
            m_LPInitTimer.Tick += new EventHandler(stopLPInitTimer);

            // The start-up delay is 10000 ms, that is 10 s.
            m_LPInitTimer.Interval = 10000;
            m_LPInitTimer.Start();
        }

        private void stopLPInitTimer(object sender, System.EventArgs e)
        {
            m_LPInitTimer.Stop();
        }

        /// <summary>
        ///   Connects to the laser, if needed it forces to enable the laser.
        /// </summary>
        /// 
        /// <param name="isForceEnable">
        ///   <b>true</b> for enabling the laser and <b>false</b> to use the normal connect procedure.
        /// </param>
        /// 
        /// <returns>Operation result.</returns>
        public override Result Connect(bool isForceEnable)
        {
            Result result;
            // The power-on script runs only when the circuit reads as off, or when forced. The
            // start-up delay below is restarted either way.
            if (GetLaserCircuitPowerStatus(true) != Result.LaserCircuitIsSwitchedOn || isForceEnable == true)
            {
                result = MotionIO.PutScriptCommand(ApplicationText.GetString(ApplicationText.Enumeration.LASER_ON_1));
            }

            m_Pritalio.SynchronizeMachine();
            // Restarts the start-up delay on every connect, so a later EnableLaser waits it out.
            startLPInitTimer();
            // Gives the circuit 1 s before its charge state is read back.
            sleepBackground(1000);

            result = GetLaserCircuitPowerStatus(true);
            if (result != Result.LaserCircuitIsSwitchedOn)
            {
                return result;
            }

            // Tool parameters are synchronised only after the circuit is confirmed on.
            result = setLaserParameters();
            if (result != Result.Success)
            {
                return result;
            }

            m_LaserPowerCircuitActive = true;
            m_LaserStatus = LaserState.READY;

            return Result.DeviceConnectedSuccessfully;
        }

        private void sleepBackground(int theMilliseconds)
        {
            // The stopwatch runs only around each Thread.Sleep, so only sleep time is counted. The
            // loop ends once more than theMilliseconds has elapsed, which is about 1100 ms for a
            // request of 1000.
            Stopwatch stopwatch = new Stopwatch();

            stopwatch.Start();
            stopwatch.Stop();

            while (stopwatch.ElapsedMilliseconds <= theMilliseconds)
            {
                // Pumps the message loop so the Windows Forms timer can raise Tick while the
                // caller is blocked here.
                Application.DoEvents();
                stopwatch.Start();
                Thread.Sleep(100);
                stopwatch.Stop();
            }
        }

        /// <summary>
        ///   Set initially the laser parameter.
        /// </summary>
        /// 
        /// <returns> Operation result. </returns>
        private Result setLaserParameters()
        {
            // With no tool loaded there is nothing to synchronise, and this counts as success.
            if (m_Pritalio.ToolController.CurrentlyLoadedTool != null)
            {
                return m_Pritalio.ToolController.SyncToolParameters();
            }
            else
            {
                return Result.Success;
            }
        }

        /// <summary>
        ///   Gets the set power in mW for nominal power.
        /// </summary>
        /// 
        /// <param name="theNominalPower_mW">
        ///   Nominal power in mW.
        /// </param>
        /// 
        /// <param name="theSetPower_mW">
        ///   Set power in mW.
        /// </param>
        /// 
        /// <returns>Operation result.</returns>
        public override Result PowerMapLinear(double theNominalPower_mW, out double theSetPower_mW)
        {
            // Tables with zero or one entry cannot be interpolated, so the requested power passes
            // through unchanged.
            if (m_PowerMap.Count <= 1)
            {
                theSetPower_mW = theNominalPower_mW;
                return Result.Success;
            }

            theSetPower_mW = -1;

            // Zero or negative requests are rejected once a usable table exists. theSetPower_mW
            // stays -1.
            if ((m_PowerMap.Count > 0) && (theNominalPower_mW <= 0))
            {
                return Result.Failed;
            }

            // An exact table hit returns the stored NP_mW without interpolating.
            PowerPair aPairN = m_PowerMap.Find((x) => x.MP_mW == theNominalPower_mW);

            if (aPairN != null)
            {
                theSetPower_mW = aPairN.NP_mW;
                return Result.Success;
            }

            // Picks the entry whose MP_mW is closest above the request. Entries at or below it
            // lose against any entry above it.
            PowerPair aPairU = m_PowerMap.Aggregate((x, y) =>
                (x.MP_mW - theNominalPower_mW < y.MP_mW - theNominalPower_mW)
                    ? ((x.MP_mW > theNominalPower_mW) ? x : y)
                    : ((y.MP_mW > theNominalPower_mW) ? y : x));
            // Picks the entry whose MP_mW is closest below the request. This mirrors the search
            // for the upper entry.
            PowerPair aPairL = m_PowerMap.Aggregate((x, y) =>
                (theNominalPower_mW - x.MP_mW < theNominalPower_mW - y.MP_mW)
                    ? ((theNominalPower_mW - x.MP_mW > 0) ? x : y)
                    : ((theNominalPower_mW - y.MP_mW > 0) ? y : x));

            if (aPairL == null || aPairU == null)
            {
                return Result.LaserPowerExceedsSpecification;
            }

            // When both searches land on the same entry, the request lies outside the table. The
            // other entry is then searched again beside the shared one, above it when the request
            // is below the table and below it otherwise, so the two nearest entries extrapolate.
            if (aPairL.MP_mW == aPairU.MP_mW)
            {
                if (aPairU.MP_mW > theNominalPower_mW)
                {
                    aPairU = m_PowerMap.Aggregate((x, y) =>
                        (x.MP_mW - aPairL.MP_mW < y.MP_mW - aPairL.MP_mW)
                            ? ((x.MP_mW > aPairL.MP_mW) ? x : y)
                            : ((y.MP_mW > aPairL.MP_mW) ? y : x));
                }
                else
                {
                aPairL = m_PowerMap.Aggregate((x, y) =>
                    (aPairU.MP_mW - x.MP_mW < aPairU.MP_mW - y.MP_mW)
                        ? ((aPairU.MP_mW - x.MP_mW > 0) ? x : y)
                        : ((aPairU.MP_mW - y.MP_mW > 0) ? y : x));
                }
            }

            // Interpolate
            theSetPower_mW = 
                aPairL.NP_mW + (aPairU.NP_mW - aPairL.NP_mW) * (theNominalPower_mW - aPairL.MP_mW) / (aPairU.MP_mW - aPairL.MP_mW);

            return Result.Success;
        }
        #region Public methods.

        /// <summary>
        ///   Enables the laser on a specified mode.
        /// </summary>
        /// 
        /// <param name="theSwitch">
        ///   <b>true</b> for enabling the laser.
        /// </param>
        /// 
        /// <param name="theMode">
        ///   Index of mode to be used.
        /// </param>
        /// 
        /// <returns>Operation result.</returns>
        public override Result EnableLaser(bool theSwitch, int theMode)
        {
            return EnableLaser(theSwitch, theMode, true);
        }

        /// <summary>
        ///   Enables the laser on a specified mode.
        /// </summary>
        /// 
        /// <param name="theSwitch">
        ///   <b>true</b> for enabling the laser.
        /// </param>
        /// 
        /// <param name="theMode">
        ///   Index of mode to be used.
        /// </param>
        /// 
        /// <param name="isForceEnable">
        ///   <b>true</b> for enabling the laser and <b>false</b> to use the normal enable procedure.
        /// </param>
        /// 
        /// <returns>Operation result.</returns>
        public override Result EnableLaser(bool theSwitch, int theMode, bool isForceEnable)
        {
            Result result;

            // Enabling again while already EMISSIONREADY is skipped unless forced.
            if (isForceEnable == false && theSwitch && (m_LaserStatus == LaserState.EMISSIONREADY))
            {
                return Result.Success;
            }

            result = Result.LaserIsOffWarning;

            if (theSwitch)
            {
                if (GetLaserCircuitPowerStatus(true) != Result.LaserCircuitIsSwitchedOn)
                {
                    // Reconnecting restarts the start-up delay, so the warm-up wait below follows.
                    if ((Connect()) != Result.DeviceConnectedSuccessfully)
                    {
                        return result;
                    }
                }

                // The warm-up notice is shown only while the start-up delay is still running. It
                // is cleared once the timer has stopped itself.
                if (m_LPInitTimer.Enabled == true)
                {
                    m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WARMUP, TemporaryMessageEventArgs.Status.Activate);
                    while (m_LPInitTimer.Enabled == true)
                    {
                        // The wait goes through sleepBackground so that messages keep flowing.
                        // Without them the timer could not tick and this loop would not end.
                        sleepBackground(500);
                    }
                    m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WARMUP, TemporaryMessageEventArgs.Status.Deactivate);
                }

                result = MotionIO.EnableLaser(theSwitch, theMode);
                // Emission is given 1 s before the state is reported as EMISSIONREADY.
                sleepBackground(1000);
                m_LaserStatus = LaserState.EMISSIONREADY;
            }
            else
            {
                // The disable command is sent only when the circuit is flagged active. Otherwise
                // switching off reports success without any I/O.
                if (m_LaserPowerCircuitActive == true)
                {
                    result = MotionIO.EnableLaser(theSwitch, theMode);
                    m_LaserPowerCircuitActive = false;
                }
                else
                {
                    result = Result.Success;
                }
                // Switching off always resets the state, so the next enable goes through the full
                // procedure.
                m_LaserStatus = LaserState.NOT_INITIALIZED;
            }

            return result;
        }

        /// <summary>
        ///   Gets the status of the laser circuit.
        /// </summary>
        /// 
        /// <param name="theForceRead">
        ///   Do not use the stored state of the circuit.
        /// </param>
        /// 
        /// <returns>Operation result.</returns>        
        public override Result GetLaserCircuitPowerStatus(bool theForceRead)
        {
            int aState;
            Result aStatus;
            if (theForceRead == true)
            {
                // A forced read refreshes the cached flag from the LASER_CHARGE port. A value of 1
                // means active.
                aStatus = m_Pritalio.GetIOPort(MotionIOConstants.DigitalPorts.LASER_CHARGE, out aState);

                if (aStatus != Result.Success)
                {
                    // A failed port read returns a warning and leaves the cached flag unchanged.
                    return Result.LaserIsOffWarning;
                }

                if (aState == 1)
                {
                    m_LaserPowerCircuitActive = true;
                }
                else
                {
                    m_LaserPowerCircuitActive = false;
                }
            }

            // Without a forced read, the answer comes only from the cached flag.
            if (m_LaserPowerCircuitActive == true)
            {
                return Result.LaserCircuitIsSwitchedOn;
            }
            else
            {
                return Result.LaserCircuitIsSwitchedOff;
            }
        }
        #endregion

        /// <summary>
        ///   Waits until laser warm-up procedure has ended.
        /// </summary>
        /// 
        /// <returns>Operation result.</returns>
        public override Result WaitUntilWarmUpReady()
        {
            return Result.LaserCircuitIsSwitchedOn;
        }

        /// <summary>
        ///   Tells whether warm-up is ready or not.
        /// </summary>
        public override bool WarmUpIsReady
        {
            get
            {
                // Always reports ready. Warm-up is handled by the start-up timer in EnableLaser
                // instead.
                return true;
            }
            set
            {
                base.WarmUpIsReady = value;
            }
        }

        /// <summary>
        ///   Sets the power status of the laser circuit.
        /// </summary>
        /// 
        /// <param name="theStatus">
        ///   Power status of the laser circuit.
        /// </param>
        public override void SetLaserCircuitPowerStatus(bool theStatus)
        {
            // Sets only the cached flag. The hardware is not touched.
            m_LaserPowerCircuitActive = theStatus;
        }

        /// <summary>
        ///   Gets laser's temperature.
        /// </summary>
        /// 
        /// <param name="theTemperature">
        ///   Temperature of the laser.
        /// </param>
        /// 
        /// <returns>Operation result.</returns>
        public override Result GetLaserTemperature(out double theTemperature)
        {
            theTemperature = -1;
            string aStringDummy = string.Empty;

            Result aRetVal = m_Pritalio.ReadMachineParameterValue((int)MachineParameterIndex.LASER_TEMPERATURE, out aStringDummy);

            try
            {
                // When parsing fails, TryParse sets theTemperature to 0.
                double.TryParse(aStringDummy, out theTemperature);
            }
            catch
            {
                MessageBox.Show(ApplicationText.GetString(ApplicationText.Enumeration.LASER_TEMPERATURE_SETPOINT_INTERPOLATION_EXCEPTION));
            }

            // Returns the result of the parameter read, not of the parsing.
            return aRetVal;
        }
        #endregion

        #region "Attributes"

        /// <summary>
        ///   Tells whether the laser circuit is active or not.
        /// </summary>
        bool m_LaserPowerCircuitActive;

        /// <summary>
        ///   Tells if the laser needs to be started.
        /// </summary>
        System.Windows.Forms.Timer m_LPInitTimer;

        /// <summary>
        ///   Maps the nominal power to the set power.
        /// </summary>
        List<PowerPair> m_PowerMap;

        #endregion
    }
}
