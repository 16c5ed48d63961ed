/*
 * Drives a laser source by sending script commands through the controller's MotionIO channel, and
 * keeps its state in the inherited m_LaserStatus. Most commands go through
 * sendLaserControllerCommand, which writes the script text and then polls readRegisterResponse for
 * an integer reply. Status bits come from m_InternalLaserStatus, and Connect and
 * WaitUntilWarmUpReady map them to WARMUP, CALIBRATION, READY or ERROR. WaitUntilWarmUpReady can
 * hand over to a 2-second timer whose handler, checkWarmUp, raises the warm-up-done event.
 * EnableLaser powers the circuit if needed, connects, opens the device and waits about three
 * seconds; it tells the motion controller only when the status bit shows the device open, or when
 * switching off.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
{
    public class Beam_SpectraVisionExplorer : Beam_Pritalio
    {
        public Beam_SpectraVisionExplorer(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region Fields

        //digital input which mirrors the laser power circuit
        private const int LaserPowerCircuitInputPort = 441;

        //machine parameter holding the remaining warm up time
        private const int LaserRemainingWarmUpTimeParameterId = 98;

        /// <summary>
        /// Status source: callers run PopulateStatus before indexing SystemStatus and
        /// SystemOperationConditionRegister, and GetStatus to read a single register as an int.
        /// </summary>
        Beam_SpectraVisionExplorer_Status m_InternalLaserStatus;
        /// <summary>
        /// Counts consecutive WaitUntilWarmUpReady passes that find register bit 0 set; the fourth
        /// such pass gives up, and every other exit of that method resets it to 0.
        /// </summary>
        int m_WarmupCounter;//used to identify if the warm up is an error

        /// <summary>
        /// Created by warmUpWait(true) and stopped and disposed by warmUpWait(false); its Elapsed
        /// handler is checkWarmUp.
        /// </summary>
        private System.Timers.Timer m_WarmUpTimer;

        //which is the status of the laser switch circuit within the machine.
        private bool m_LaserPowerCircuitActive;
        /// <summary>
        /// Read only by checkSafetyCircuit, where true prevents an Ok result even with the cover
        /// closed.
        /// </summary>
        private bool isLaserFastStopActive;
        #endregion

        #region Properties

        /// <summary>
        /// Every script command and reply in this class goes through the controller's MotionIO
        /// object returned here.
        /// </summary>
        internal GALDELIOMotionIO MotionIO
        {
            [MethodImpl()]
            get { return this.m_Pritalio.MotionIO; }
        }

        #endregion Properties

        #region Methods

        #region Interface IBeam

        #region Laser Control

        /// <summary>
        /// this method initiates the a disconnect with laser 
        /// </summary>
        /// <returns>IResult</returns>
        [MethodImpl()]
        public override Result Disconnect()
        {
            // switchStandby sends the disconnect command and waits for its reply before the quit
            // command below, which is sent with no reply read.
            this.switchStandby(State.SwitchState.Disconnect);

            this.MotionIO.PutScriptCommand(SpectraVisionCommands.sv_quit);
            // STANDBY is set here even when switchStandby's disconnect reply failed.
            this.m_LaserStatus = LaserState.STANDBY;

            // The cached flag is cleared, so a non-forced GetLaserCircuitPowerStatus reports the
            // circuit off until the input is read again.
            this.m_LaserPowerCircuitActive = false;


            return Result.Ok;
        }


        [MethodImpl()]
        public override Result Connect()
        {
            // getting the current laser status
            m_InternalLaserStatus.PopulateStatus();

            // Fails only when both entries differ from 1; if either SystemStatus[0] or
            // SystemStatus[7] equals 1, connecting goes on.
            if (m_InternalLaserStatus.SystemStatus[0] != 1 &&
                m_InternalLaserStatus.SystemStatus[7] != 1)
            {
                return Result.InitializationFailedDueToHardwareError;
            }

            // Register bit 12 set means the laser is still warming up, so the state becomes WARMUP
            // and the caller gets ModeSwitchNotSet instead of Ok.
            if (m_InternalLaserStatus.SystemOperationConditionRegister[12] == 1)
            {
                this.m_LaserStatus = LaserState.WARMUP;
                return Result.ModeSwitchNotSet;
            }

            // Register bit 0 set triggers the start command, and switchStandby then sets the state
            // to WARMUP.
            if (m_InternalLaserStatus.SystemOperationConditionRegister[0] == 1)
            {
                switchStandby(State.SwitchState.Connect);
            }

            // Re-read after the possible start command so that the calibration check sees current
            // registers.
            m_InternalLaserStatus.PopulateStatus();

            if (m_InternalLaserStatus.SystemOperationConditionRegister[13] == 1)
            {
                this.m_LaserStatus = LaserState.CALIBRATION;
                return Result.ModeSwitchNotSet;
            }

            // A laser already marked EMISSIONREADY keeps that state.
            if (this.m_LaserStatus == LaserState.EMISSIONREADY)
            {
                return Result.Ok;
            }

            // Any other state, including WARMUP just set by switchStandby, becomes READY; only
            // STANDBY is left unchanged.
            if (m_LaserStatus != LaserState.STANDBY) //if the status is standby no need to change the status
            {
                this.m_LaserStatus = LaserState.READY;
            }

            return Result.Ok;

        }

        [MethodImpl()]
        private Result switchStandby(State.SwitchState theState)
        {
            // Starts as TransferFailed, so a SwitchState other than Connect or Disconnect sends
            // nothing and returns this value.
            Result l_Result = Result.TransferFailed;

            if (theState == State.SwitchState.Connect)
            {
                l_Result = sendLaserControllerCommand(SpectraVisionCommands.sv_start_vi, out _);
                // WARMUP is set whatever the start command's reply was; Connect and
                // WaitUntilWarmUpReady rely on later register reads to move it on.
                m_LaserStatus = LaserState.WARMUP;
            }
            else if (theState == State.SwitchState.Disconnect)
            {
                l_Result = sendLaserControllerCommand(SpectraVisionCommands.sv_disconnect, out _);

                if (l_Result == Result.Ok)
                {
                    // STANDBY only on an Ok reply.
                    m_LaserStatus = LaserState.STANDBY;
                }
            }

            return l_Result;

        }

        [MethodImpl()]
        public override Result EnableLaser(bool theSwitch, int theMode)
        {
            // Passes isForceEnable as true, so the early return for an already emitting laser is
            // skipped and the full open sequence always runs.
            return EnableLaser(theSwitch, theMode, true);
        }

        [MethodImpl()]
        public override Result EnableLaser(bool theSwitch, int theMode, bool isForceEnable)
        {
            //the laser is already emitting, nothing to do
            if (!isForceEnable && theSwitch && this.m_LaserStatus == LaserState.EMISSIONREADY)
            {
                return Result.Ok;
            }

            // -1 marks a value not yet read; the ">= 0" checks below reject it, since -1 & 0x01
            // would otherwise look like the open bit.
            int l_Response = -1;
            int l_SystemStatusByte = -1;
            Result l_Result = Result.TransferFailed;

            if (theSwitch == true)
            {
                System.Diagnostics.Stopwatch sw = null;

                // A forced read of the power-circuit input picks the path: circuit already on, or
                // power it on first in the else branch.
                if (this.GetLaserCircuitPowerStatus(true) == Result.PowerSwitchActive)
                {
                    m_InternalLaserStatus.GetStatus(Beam_SpectraVisionExplorer_Status.ErrorBytes.SysStatusByte, out l_SystemStatusByte);

                    // Bit 0x01 of the system status byte is taken as the device-open bit; when it
                    // is already set, the connect-and-open sequence is skipped.
                    if ((l_SystemStatusByte & 0x01) != 0x01)
                    {
                        try
                        {
                            switchStandby(State.SwitchState.Connect);

                            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.LaserCalibration,
                                                                                            TemporaryMessageEventArgs.Status.Start);

                            //opening the shutter the device
                            sendLaserControllerCommand(SpectraVisionCommands.sv_open_device, out l_Response);

                            // The stopwatch runs only around each Sleep, so ElapsedMilliseconds
                            // counts sleep time and not the time spent in DoEvents.
                            sw = new Stopwatch();
                            sw.Start();
                            sw.Stop();

                            // With 100 ms sleeps this takes about 31 passes (31 × 100 = 3100 >
                            // 3030); DoEvents keeps the UI message loop responsive meanwhile.
                            while (sw.ElapsedMilliseconds <= 3030)
                            {
                                Application.DoEvents();
                                sw.Start();
                                Thread.Sleep(100);
                                sw.Stop();
                            }

                            sw = null;

                            // Re-read after the wait to see whether the open command took effect.
                            m_InternalLaserStatus.GetStatus(Beam_SpectraVisionExplorer_Status.ErrorBytes.SysStatusByte, out l_SystemStatusByte);

                            if (l_SystemStatusByte >= 0 && (l_SystemStatusByte & 0x01) == 0x01)
                            {
                                //sucessfuly opened the channel
                                m_LaserStatus = LaserState.EMISSIONREADY;
                            }

                            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.LaserCalibration, TemporaryMessageEventArgs.Status.Sucess);
                        }
                        finally
                        {
                            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.LaserCalibration, TemporaryMessageEventArgs.Status.Sucess);
                        }
                    }

                    // Reached whether or not the shutter was opened above; the status ends as
                    // EMISSIONREADY only when the last read of bit 0x01 shows the shutter open.
                    if (l_SystemStatusByte >= 0 && (l_SystemStatusByte & 0x01) == 0x01)
                    {
                        m_LaserStatus = LaserState.EMISSIONREADY;
                    }
                }
                else
                {
                    try
                    {
                        this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.LaserCalibration,
                                                                                        TemporaryMessageEventArgs.Status.Start);

                        // Powers the circuit by script command and sets the cached flag without
                        // reading the input back.
                        this.MotionIO.PutScriptCommand(SpectraVisionCommands.sv_power_on);
                        m_LaserPowerCircuitActive = true;

                        // Pause before connecting after power-on.
                        Thread.Sleep(200);

                        switchStandby(State.SwitchState.Connect);

                        m_InternalLaserStatus.GetStatus(Beam_SpectraVisionExplorer_Status.ErrorBytes.SysStatusByte, out l_SystemStatusByte);

                        // Only on this power-on path are the tool's laser delays sent before the
                        // device is opened.
                        sendLaserParameters();

                        //opening the shutter the device
                        sendLaserControllerCommand(SpectraVisionCommands.sv_open_device, out l_Response);

                        sw = new Stopwatch();
                        sw.Start();
                        sw.Stop();

                        while (sw.ElapsedMilliseconds <= 3030)
                        {
                            Application.DoEvents();
                            sw.Start();
                            Thread.Sleep(100);
                            sw.Stop();
                        }

                        sw = null;

                        m_InternalLaserStatus.GetStatus(Beam_SpectraVisionExplorer_Status.ErrorBytes.SysStatusByte, out l_SystemStatusByte);

                        if (l_SystemStatusByte >= 0 && (l_SystemStatusByte & 0x01) == 0x01)
                        {
                            //sucessfuly opened the channel
                            m_LaserStatus = LaserState.EMISSIONREADY;
                        }

                        this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.LaserCalibration, TemporaryMessageEventArgs.Status.Sucess);
                    }
                    finally
                    {
                        this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.LaserCalibration, TemporaryMessageEventArgs.Status.Sucess);
                    }
                }

                // The switch-on request returns Ok even if EMISSIONREADY was not reached; in that
                // case the motion controller is not told below.
                l_Result = Result.Ok;
            }
            else
            {
                // Switching off closes the device first, then Disconnect sends disconnect and quit
                // and sets STANDBY.
                sendLaserControllerCommand(SpectraVisionCommands.sv_close_device, out l_Response);

                this.Disconnect();

                Thread.Sleep(200);
            }


            //tell the motion controller that the mode changed
            if (theSwitch == false || this.m_LaserStatus == LaserState.EMISSIONREADY)
            {
                // For switch-off the result comes from the motion controller, replacing the
                // initial TransferFailed.
                l_Result = MotionIO.EnableLaser(theSwitch, theMode);
            }

            // Synchronizes the machine on every path, including a failed switch-on.
            this.m_Pritalio.SynchronizeMachine();

            return l_Result;
        }

        [MethodImpl()]
        private Result sendLaserParameters()
        {
            Result retval;

            // Parameters are sent only when a tool of type VISCUT_TOOL is loaded; otherwise
            // TransferFailed is returned and nothing is sent.
            if (this.m_Pritalio.ToolController.CurrentlyLoadedTool != null &&
                m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type == Core.Client.IContracts.Enumerations.Type.ToolType.VISCUT_TOOL)
            {
                // The command is the mode prefix plus the delay and a trailing dot, for example an
                // off-delay of 50 gives sv_set_mode_l followed by "50.".
                Result laserDelayL = this.m_Pritalio.SendCommandString(
                    SpectraVisionCommands.sv_set_mode_l + this.m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.LaserOffDelay.ToString() + ".");

                Result laserDelayh = this.m_Pritalio.SendCommandString(
                    SpectraVisionCommands.sv_set_mode_h + this.m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.LaserOnDelay.ToString() + ".");

                // Ok only when both sends returned Ok.
                if (laserDelayL == laserDelayh && laserDelayL == Result.Ok)
                {
                    return Result.Ok;
                }
            }

            retval = Result.TransferFailed;
            return retval;
        }


        [MethodImpl()]
        public override Result WaitUntilWarmUpReady()
        {
            int l_OperatingConditionReg;
            int l_Dummy;

            m_InternalLaserStatus.PopulateStatus();

            // If SystemStatus[0] is not 1, the method returns Ok at once without touching state or
            // counter.
            if (m_InternalLaserStatus.SystemStatus[0] != 1)
            {
                return Result.Ok;
            }

            if (m_InternalLaserStatus.SystemOperationConditionRegister[0] == 1)
            {
                m_WarmupCounter++;

                // The counter survives across calls; from 0, calls one to three each send a status
                // query and recurse, and the fourth returns CommandTimeout with NOT_INITIALIZED.
                if (m_WarmupCounter >= 4)
                {
                    m_LaserStatus = LaserState.NOT_INITIALIZED;
                    m_WarmupCounter = 0;
                    return Result.CommandTimeout;
                }

                sendLaserControllerCommand(SpectraVisionCommands.sv_query_internal_status, out _);

                // The recursive call runs PopulateStatus again, so it sees the registers after the
                // query.
                return WaitUntilWarmUpReady();
            }

            // No warm-up bit (12) or a non-zero SystemStatus[3] means no wait is needed: READY and
            // PowerSwitchActive.
            if (m_InternalLaserStatus.SystemOperationConditionRegister[12] != 1 ||
                m_InternalLaserStatus.SystemStatus[3] != 0)
            {
                m_WarmupCounter = 0;
                m_LaserStatus = LaserState.READY;
                return Result.PowerSwitchActive;
            }

            m_WarmupCounter = 0;
            m_LaserStatus = LaserState.WARMUP;

            // Blocks the caller, polling every 500 ms; the loop is left through one of the returns
            // below unless other code changes m_LaserStatus meanwhile.
            while (m_LaserStatus == LaserState.WARMUP)
            {
                Thread.Sleep(500);

                m_InternalLaserStatus.GetStatus(Beam_SpectraVisionExplorer_Status.ErrorBytes.SysOperationalConditionReg, out l_OperatingConditionReg);

                // 0x1000 is 1 << 12, so this waits until register bits 0 and 12 are both clear.
                if ((l_OperatingConditionReg & 0x01) == 0 && (l_OperatingConditionReg & 0x1000) == 0)
                {
                    m_LaserStatus = LaserState.READY;
                    return Result.PowerSwitchActive;
                }

                m_InternalLaserStatus.GetStatus(Beam_SpectraVisionExplorer_Status.ErrorBytes.SysOperationalConditionReg, out l_Dummy);

                // Bit 0x08 set in the same register ends the wait as ERROR with
                // RobolaserHardwareError.
                if ((l_Dummy & 0x08) == 0x08)
                {
                    m_LaserStatus = LaserState.ERROR;
                    return Result.RobolaserHardwareError;
                }
            }

            // Reached only when m_LaserStatus stops being WARMUP while polling, in which case the
            // 2-second timer takes over checking.
            warmUpWait(true);

            return Result.Ok;
        }

        [MethodImpl()]
        private Result warmUpWait(bool theSwitch)
        {
            if (theSwitch == true)
            {
                // Any earlier timer is disposed so that only one checkWarmUp timer is running.
                if (m_WarmUpTimer != null)
                {
                    m_WarmUpTimer.Dispose();
                }

                // A System.Timers.Timer with no synchronizing object raises Elapsed on a
                // thread-pool thread, so checkWarmUp runs off the caller's thread.
                m_WarmUpTimer = new System.Timers.Timer();
                m_WarmUpTimer.Interval = 2000;
                m_WarmUpTimer.Elapsed += this.checkWarmUp;
                m_WarmUpTimer.Start();
            }
            else if (m_WarmUpTimer != null)
            {
                // Unsubscribing before Stop and Dispose keeps a tick from reaching checkWarmUp
                // later.
                m_WarmUpTimer.Elapsed -= this.checkWarmUp;
                m_WarmUpTimer.Stop();
                m_WarmUpTimer.Dispose();
            }
            return Result.Ok;
        }

        [MethodImpl()]
        private void checkWarmUp(object sender, EventArgs e)
        {
            int l_SystemStatusByte;
            int l_OperatingConditionReg;

            // Outside WARMUP each tick returns without doing anything, and the timer keeps
            // running.
            if (m_LaserStatus != LaserState.WARMUP)
            {
                return;
            }

            m_InternalLaserStatus.GetStatus(Beam_SpectraVisionExplorer_Status.ErrorBytes.SysOperationalConditionReg, out l_SystemStatusByte);

            // Bit 0 or bit 12 still set means warm-up goes on; only a set 0x08 bit ends it as
            // ERROR and stops the timer.
            if ((l_SystemStatusByte & 0x01) != 0 || (l_SystemStatusByte & 0x1000) != 0)
            {
                m_InternalLaserStatus.GetStatus(Beam_SpectraVisionExplorer_Status.ErrorBytes.SysOperationalConditionReg, out l_OperatingConditionReg);

                if ((l_OperatingConditionReg & 0x08) == 0x08)
                {
                    m_LaserStatus = LaserState.ERROR;
                    warmUpWait(false);
                }
                return;
            }

            // Both bits clear: READY, the warm-up-done event fires, and the timer is stopped.
            m_LaserStatus = LaserState.READY;
            this.m_Pritalio.EventsAndMessages.fireWarmUpDoneEvent();
            warmUpWait(false);
        }

        public override bool WarmUpIsReady
        {
            [MethodImpl()]
            get 
            {
                // STANDBY and EMISSIONREADY count as warmed up as well as READY.
                return this.m_LaserStatus == LaserState.READY
                    || this.m_LaserStatus == LaserState.STANDBY
                    || this.m_LaserStatus == LaserState.EMISSIONREADY;
            }

            // Assignments are ignored; the value is always derived from m_LaserStatus.
            set
            {
            }
        }

        [MethodImpl()]
        public override Result GetLaserCircuitPowerStatus(bool theForceRead)
        {
            int value = 0;

            // A forced read takes the value from digital input 441; otherwise the cached flag
            // stands in as 1 when set and 0 when not.
            if (theForceRead)
            {
                Result res = m_Pritalio.GetIOPort((GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts)LaserPowerCircuitInputPort, out value);

                // A failed read returns TransferFailed and leaves the cached flag as it was.
                if (res != Result.Ok)
                {
                    return Result.TransferFailed;
                }
            }
            else if (m_LaserPowerCircuitActive)
            {
                value = 1;
            }

            // Only exactly 1 counts as powered; any other value, for example 0, clears the flag
            // and returns ModeSwitchNotSet.
            if (value == 1)
            {
                m_LaserPowerCircuitActive = true;
                return Result.PowerSwitchActive;
            }

            m_LaserPowerCircuitActive = false;
            return Result.ModeSwitchNotSet;
        }

        [MethodImpl()]
        public override Result GetLaserStatusDescriptionHelper(out string[] theDescription)
        {
            return m_InternalLaserStatus.GetAllStatus(out theDescription);
        }

        [MethodImpl()]
        private Result getRemainingWarmupTime(out int theRemainingSeconds_s)
        {
            // The read result is not checked; the string is parsed whatever was returned.
            m_Pritalio.ReadMachineParameterValue(LaserRemainingWarmUpTimeParameterId, out string theResult);

            // A non-numeric value such as "abc" returns TransferFailed with the seconds set to 0
            // by TryParse.
            if (int.TryParse(theResult, out theRemainingSeconds_s))
            {
                return Result.Ok;
            }

            return Result.TransferFailed;
        }

        [MethodImpl()]
        internal Result readRegisterResponse(out int theResponse)
        {
            string response = "";

            // The machine must synchronize first; on failure its Result is returned and the
            // response is -1.
            Result result = this.m_Pritalio.SynchronizeMachine();

            if (result != Result.Ok)
            {
                theResponse = -1;
                return result;
            }

            int counter = 0;
            // Up to five attempts with a 100 ms pause after each failed one, so about half a
            // second at most; an attempt counts only when the read and the following sync both
            // succeed with non-empty text.
            while (counter < 5)
            {
                Result readResult = MotionIO.GetScriptResponse(ref response);

                result = this.m_Pritalio.SynchronizeMachine();

                if (!System.String.IsNullOrEmpty(response) && readResult == Result.Ok && result == Result.Ok)
                {
                    break;
                }

                // A partial or failed reply is discarded so that the empty check after the loop
                // detects that all attempts failed.
                response = string.Empty;

                counter++;

                Thread.Sleep(100);
            }

            if (System.String.IsNullOrEmpty(response))
            {
                theResponse = -1;
                return Result.TransferFailed;
            }

            // The reply must be a plain integer such as "12"; text such as "OK" makes Convert
            // throw and returns TransferFailed with -1.
            try
            {
                theResponse = Convert.ToInt32(response);
            }
            catch
            {
                theResponse = -1;
                return Result.TransferFailed;
            }

            return Result.Ok;
        }

        [MethodImpl()]
        private Result sendLaserControllerCommand(string theCommand, out int theResponse)
        {
            Result result = Result.Ok;

            // -1 is what callers see when no reply could be read.
            theResponse = -1;

            // No format arguments are supplied, so the command text must contain no placeholders
            // such as {0}, which would make string.Format throw.
            MotionIO.PutScriptCommand(string.Format(theCommand, new object[] { }));

            result = readRegisterResponse(out theResponse);

            if (result != Result.Ok)
            {
                return result;
            }

            return Result.Ok;
        }

        [MethodImpl()]
        private Result checkSafetyCircuit()
        {
            // The forced cover read fills this state; if the cover object is not a Cover2DBase,
            // the cast throws.
            State.CoverState l_SwitchState = default(State.CoverState);

            ((Cover2DBase)this.m_Pritalio.Cover).GetCoverState(ref l_SwitchState, true);
            // A vacuum cleaner in Auto mode is switched to Active as a side effect of the check.
            if (this.m_Pritalio.VacuumCleaner.CurrentState == State.ExhaustState.Auto)
            {
                this.m_Pritalio.VacuumCleaner.SetVacuumStatus(State.ExhaustState.Active);
            }

            // Ok only when the cover is not open and fast stop is not active; every other case
            // returns ModeSwitchNotSet.
            if (l_SwitchState != State.CoverState.Open)
            {
                if (!this.isLaserFastStopActive)
                {
                    return Result.Ok;
                }
            }

            return Result.ModeSwitchNotSet;
        }
        #endregion
        #endregion
        #endregion

    }
}
