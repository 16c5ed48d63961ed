using System;
using System.Linq;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.PenController
{
    /// <summary>
    /// Provides to control the pen. Controller "SMCU4" supports, that the pen is only
    /// synchronized, if it is needed
    /// </summary>
    public partial class Pen_SMCU4 : Pen
    {
        public Pen_SMCU4(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region Member

        #region private

        /// <summary>
        /// Flag to indicate if the firmware is too old to set the velocity of the pen down operation
        /// </summary>
        private bool isFirmwareTooOldForPenDownVelocity = false;

        /// <summary>
        /// This flag indicates the current state of the pen.
        /// </summary>
        private bool m_IsForcePhysicalPenUp = false;

        #endregion

        #endregion

        #region Properties

        #region public

        /// <summary>
        /// Show if the pen depth adjuster ramp is removable.
        /// </summary>
        /// <returns>true, if the pen depth adjuster ramp is removable</returns>
        public override bool SupportsRemovingDepthLimiter
        {
            get
            {
                // Removal is possible only when the milling depth adjuster has a ramp.
                return m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp;
            }
        }

        #endregion

        #endregion

        #region Methods

        #region protected
        /// <summary>
        /// Try to execute the set pen state. It will be checked if the communication exists to the machine.
        /// </summary>
        /// <param name="theState">Pen state, which should be set.</param>
        /// <param name="theForceMoving">This varibale shows, if the pen should be moved with low power to a secure position. It's only available for the tool type Plato and OnTarget board.</param>
        /// <param name="theTransaction">For the execution the transaction data.</param>
        /// <returns>Return value contains the result of set the pen state.</returns>
        protected override Result executeSetPenState(PenState theState, ForceType theForceMoving, 
            TransactionData theTransaction)
        {
            Result result = Result.NOT_CONNECTED;

            if (m_Pritalio.MotionIO == null)
            {
                return result;
            }

            if (!m_Pritalio.IsConnected)
            {
                return result;
            }

            switch (theState)
            {
                // Pen down
                case PenState.DOWN:
                    {
                        result = ExecutePenDown(theTransaction);

                        break;
                    }

                // Pen up
                case PenState.UP:
                    {
                        result = ExecutePenUp(theTransaction);

                        break;
                    }

                default:
                    {
                        result = Result.INVALID_PARAMETER;

                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Try to execute the set pen state. It will be checked if the communication exists to the machine.
        /// This method supports special pen up/down handling for script commands that need more then
        /// two pen states
        /// </summary>
        /// <param name="theState">Pen state, which should be set.</param>
        /// <param name="thePenUpHeight_mm">Height of the profile pen up</param>
        /// <param name="thePenDownHub_mm">Height of the pen down hub</param>
        /// <param name="theTransaction">For the execution the transaction data.</param>
        /// <returns>Return value contains the result of set the pen state.</returns>
        protected override Result executeSetPenState2_5D(PenState theState, double thePenUpHeight_mm,
            double thePenDownHub_mm, TransactionData theTransaction)
        {
            Result result = Result.NOT_CONNECTED;

            if (m_Pritalio.MotionIO == null)
            {
                return result;
            }

            if (!m_Pritalio.IsConnected)
            {
                return result;
            }

            switch (theState)
            {
                // Pen up
                case PenState.UP:
                    {
                        result = ExecutePenUp(theTransaction);
                        break;
                    }

                // Pen down
                case PenState.DOWN:
                    {
                        // Both the profile up height and the resulting down height must lie inside
                        // the Z range. The hub may not lift the pen above the up height.
                        if (!m_Pritalio.ZAxis.isZPositionValid(thePenUpHeight_mm, false))
                        {
                            return Result.INVALID_PARAMETER;
                        }
                        if (!m_Pritalio.ZAxis.isZPositionValid(thePenUpHeight_mm + thePenDownHub_mm, false))
                        {
                            return Result.INVALID_PARAMETER;
                        }
                        if (thePenDownHub_mm < 0)
                        {
                            return Result.INVALID_PARAMETER;
                        }
                        // The second argument is an absolute height, not the hub.
                        result = ExecutePenDown(thePenUpHeight_mm, thePenUpHeight_mm + thePenDownHub_mm, theTransaction);
                        break;
                    }

                default:
                    {
                        result = Result.INVALID_PARAMETER;
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Executes the pen up state
        /// </summary>
        /// <param name="theTransaction">For the execution the transaction data.</param>
        /// <returns>Result of pen up actions</returns>
        protected override Result ExecutePenUp(TransactionData theTransaction)
        {
            // Already up, so nothing is sent to the machine.
            if (ExpectedState == PenState.UP)
            {
                return Result.OK;
            }

            return sendPenUp(theTransaction);
        }

        /// <summary>
        /// execute the pen up state on the machine
        /// </summary>
        /// <param name="theTransaction">the transaction for the commands</param>
        /// <returns>returns the result of the operation</returns>
        private Result sendPenUp(TransactionData theTransaction)
        {
            Result lResult = Result.OK;
            Result lResultToReturn = Result.OK;

            // The transaction id must be set on MotionIO before the command, so the command is
            // tagged with it.
            m_Pritalio.Transactions.CurrentTransactionData = theTransaction;

            m_Pritalio.Transactions.SetTransactionIdInMotionIO();

            lResult = m_Pritalio.MotionIO.SetPenState(MotionIOConstants.PenState.UP);
            if (lResult != Result.OK)
            {
                return lResult;
            }

            // ExpectedState follows the sent command. CurrentState follows only after the machine
            // has been synchronized.
            ExpectedState = PenState.UP;

            // If possible we want to move the zXis to its defined home position
            lResultToReturn = SynchronizeZValuesSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings, true);

            // Outside normal mode there is no machine sync, so CurrentState is not changed.
            if (m_Pritalio.ProcessingMode != CPro2DBase.Machines.Enumerations.ProcessingMode.NORMAL_MODE)
            {
                return lResultToReturn;
            }

            lResult = m_Pritalio.SynchronizeMachine();
            if (lResult != Result.OK)
            {
                return lResult;
            }

            CurrentState = PenState.UP;

            return lResultToReturn;
        }

        /// <summary>
        /// Executes the pen down state
        /// performs soft frame checks for Z axis
        /// </summary>
        /// <param name="theTransaction">For the execution the transaction data.</param>
        /// <returns>Result of pen down actions</returns>
        protected override Result ExecutePenDown(TransactionData theTransaction)
        {
            Result result = calcPenUpAndPenDownHeight(out double thePenDownHeight_mm);
            if (result != Result.OK)
            {
                return result;
            }
            return ExecutePenDown(m_Pritalio.PritalioSettings.PenUpHeight_mm, thePenDownHeight_mm, theTransaction);
        }

        /// <summary>
        /// Calculates pen up height and pen down height
        /// </summary>
        /// <param name="thePenDownHeight_mm">OUT: Calculated pen down height</param>
        /// <returns>Result of calculation</returns>
        private Result calcPenUpAndPenDownHeight(out double thePenDownHeight_mm)
        {
            // calculate the machine height for pen up state
            double currentPenUpHeight_mm = m_Pritalio.PritalioSettings.PenUpHeight_mm;

            if (!m_Pritalio.ZAxis.isZPositionValid(currentPenUpHeight_mm, false))
            {
                // The error message is shown only when the soft frame itself is missing. An
                // invalid pen up height with a soft frame set continues, and
                // GetCurrentPenDownHeight replaces it with ZMin.
                if (m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm == null)
                {
                    m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ERROR,
                        Core.Client.IContracts.Enumerations.Type.InfoType.ERROR_SOFTFRAME_NOT_SET);
                    thePenDownHeight_mm = -1;
                    return Result.INVALID_PARAMETER;
                }
            }

            // calculate the machine height for pen down state
            return GetCurrentPenDownHeight(out thePenDownHeight_mm);
        }

        /// <summary>
        /// Executes the pen down state
        /// </summary>
        /// <param name="thePenUpHeight_mm">height to move Z axis to when PenUp</param>
        /// <param name="thePenDownHeight_mm">height to move Z axis to when PenDown</param>
        /// <param name="theTransaction">For the execution the transaction data.</param>
        /// <returns>Result of pen down actions</returns>
        protected override Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm, TransactionData theTransaction)
        {
            Result lLimitResult;

            // set the limits of the z axis
            if (m_CurrentToolType == PritalioToolType.LASER && !m_IsForcePhysicalPenUp)
            {
                // For the laser, both limits equal the pen down height, so Z is held at that one
                // height. Values are scaled by 1000 for MotionIO, for example 1.5 mm becomes 1500.
                lLimitResult = m_Pritalio.MotionIO.SetAxisLimits(m_Pritalio.ZAxis.ZAxisCode, thePenDownHeight_mm * 1000, thePenDownHeight_mm * 1000);
            }
            else
            {
                // Limits span the band from pen up to pen down. For example, up 2 mm and down 3.5
                // mm give 2000..3500.
                lLimitResult = m_Pritalio.MotionIO.SetAxisLimits(m_Pritalio.ZAxis.ZAxisCode, thePenUpHeight_mm * 1000, thePenDownHeight_mm * 1000);
            }

            if (lLimitResult != Result.OK)
                return Result.POST_TOOL_VALIDATION;

            // read the pen state of the machine
            MotionIOConstants.PenState lPenState = MotionIOConstants.PenState.UNKNOWN;
            // The machine's own pen state takes priority over ExpectedState. If the read returns
            // UNKNOWN or fails, ExpectedState is left as it was.
            Result lReadResult = m_Pritalio.MotionIO.GetPenState(ref lPenState);
            if (lReadResult == Result.OK)
            {
                if (lPenState == MotionIOConstants.PenState.UP)
                {
                    ExpectedState = PenState.UP;
                }
                else if (lPenState == MotionIOConstants.PenState.DOWN)
                {
                    ExpectedState = PenState.DOWN;
                }
            }

            if (ExpectedState == PenState.UP)
            {
                if (m_CurrentToolType == PritalioToolType.LASER && !m_IsForcePhysicalPenUp)
                {
                    m_Pritalio.ZAxis.MoveAbsZ(thePenDownHeight_mm);
                }
                else
                {
                    m_Pritalio.ZAxis.MoveAbsZ(thePenUpHeight_mm);
                }
                m_IsForcePhysicalPenUp = false;

                // The machine state could not be read, so pen up is sent explicitly to make the
                // machine match ExpectedState before lowering.
                if (lReadResult != Result.OK)
                {
                    m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
                    m_Pritalio.Transactions.SetTransactionIdInMotionIO();

                    if (m_Pritalio.MotionIO.SetPenState(MotionIOConstants.PenState.UP) == Result.OK)
                    {
                        ExpectedState = PenState.UP;

                        if (m_Pritalio.ProcessingMode == CPro2DBase.Machines.Enumerations.ProcessingMode.NORMAL_MODE
                            && m_Pritalio.SynchronizeMachine() == Result.OK)
                        {
                            CurrentState = PenState.UP;
                        }
                    }
                }
            }

            // The force flag applies to one pen down call only, and is cleared once the Z move
            // has been decided.
            m_IsForcePhysicalPenUp = false;

            // A negative velocity counts as unset. It is replaced by 10 mm/s and written back to
            // the machine settings.
            if (m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s < 0)
            {
                m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s = 10;
                SettingsManagement.SettingSynchronization.setTrajectoryVelocityPenDown(m_Pritalio, m_Pritalio.PritalioSettings);
            }

            synchronizeWorkingMode();

            // Older firmware has no pen down velocity setting, so the Z axis velocity is raised or
            // lowered to the pen down velocity for this move only.
            if (isFirmwareTooOldForPenDownVelocity && m_Pritalio.PritalioSettings.PenDownVelocity_mm > 0)
            {
                m_Pritalio.MotionIO.SetAxisVelocity(m_Pritalio.ZAxis.ZAxisCode, m_Pritalio.PritalioSettings.PenDownVelocity_mm);
            }

            m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
            m_Pritalio.Transactions.SetTransactionIdInMotionIO();

            try
            {
                if (m_Pritalio.MotionIO.SetPenState(MotionIOConstants.PenState.DOWN) != Result.OK)
                {
                    // Pen down failed, so the full soft frame limits are restored. This keeps the
                    // band set above from staying active.
                    SynchronizeZValuesSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings, true);
                    return Result.POST_TOOL_VALIDATION;
                }

                // ExpectedState changes only after the machine has accepted pen down.
                ExpectedState = PenState.DOWN;

                if (m_Pritalio.ProcessingMode == CPro2DBase.Machines.Enumerations.ProcessingMode.NORMAL_MODE)
                {
                    Result lSyncResult = m_Pritalio.SynchronizeMachine();
                    if (lSyncResult != Result.OK)
                    {
                        return lSyncResult;
                    }

                    // In other processing modes CurrentState stays unchanged, and OK is still
                    // returned.
                    CurrentState = PenState.DOWN;
                }
                return Result.OK;
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions. It puts Z back to
                // the jump speed, so later Z moves do not keep the pen down velocity.
                if (isFirmwareTooOldForPenDownVelocity && m_Pritalio.PritalioSettings.PenDownVelocity_mm > 0 && m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s > 0)
                {
                    m_Pritalio.MotionIO.SetAxisVelocity(m_Pritalio.ZAxis.ZAxisCode, m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s);
                }
            }
        }

        /// <summary>
        /// Set the pen down hub
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns>OK because the pen down hub is not set by this controller</returns>
        public override Result SetPenDownHub(double theValue)
        {
            // This controller does not send the hub to the machine. The hub is applied through the
            // axis limits when the pen goes down.
            return Result.OK;
        }

        /// <summary>
        /// Set the pen velocity
        /// </summary>
        /// <param name="theValue">Velocity to set</param>
        /// <returns>Success/Failure</returns>
        public override Result SetPenDownVelocity(double theValue)
        {
            // The flag is set first so that any early return leaves the axis velocity workaround
            // in ExecutePenDown active. It is cleared only when the velocity was set on the
            // machine.
            isFirmwareTooOldForPenDownVelocity = true;

            // check if firmware is too old to use the new axis velocity command
            bool newFirmware = true;
            Result lResult = m_Pritalio.DeviceInfo.CheckFirmwareNewerThan("1.6.4", out newFirmware);
            // If the firmware check fails, the firmware is treated as old. OK is still returned,
            // because the workaround covers it.
            if (lResult != Result.OK || !newFirmware)
                return Result.OK;

            bool lUseScriptCommand = false;

            lResult = m_Pritalio.MotionIO.SetAxisVelocity(Core.Client.IContracts.Enumerations.ID.AxisID.Z, theValue);
            if (lResult != Result.OK)
            {
                lUseScriptCommand = true;
            }
            else
            {
                // A failing wait also falls back to the script command, just as a rejected axis
                // velocity command does.
                lResult = m_Pritalio.MotionIO.WaitExecutionFinished(0);
                if (lResult != Result.OK)
                    lUseScriptCommand = true;
            }

            // Set pen down velocity to machine by script command, if the axis velocity command failed
            if (lUseScriptCommand)
            {
                // The velocity is scaled by 1000 for the script command. For example, 10 becomes
                // 10000.
                lResult = m_Pritalio.MotionIO.PutScriptCommand(CPro2DBase.Machines.StringConsts.LPSetPenDownVelocity_mmps_2DX(theValue * 1000));
                // Only a negative result counts as a communication failure here.
                if (lResult < 0)
                    return Result.MACHINE_COMMUNICATION_ERROR;
            }

            isFirmwareTooOldForPenDownVelocity = false;
            return Result.OK;
        }

        /// <summary>
        /// The pen up height will be set
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns>Success/Failure</returns>
        public override Result SetPenUpHeight(double theValue)
        {
            if (m_Pritalio.MotionIO == null || !m_Pritalio.IsConnected)
            {
                return Result.OK;
            }

            // The band limits matter only while the pen is down. In the up state the soft frame
            // limits stay in place.
            if (ExpectedState != PenState.DOWN)
            {
                return Result.OK;
            }

            // For example, up height 2 mm with a 1.5 mm hub gives limits 2000..3500.
            if (m_Pritalio.MotionIO.SetAxisLimits(m_Pritalio.ZAxis.ZAxisCode, theValue * 1000,
                (theValue + m_Pritalio.PritalioSettings.PenDownHub_mm) * 1000) != Result.OK)
            {
                return Result.POST_TOOL_VALIDATION;
            }

            return Result.OK;
        }

        /// <summary>
        /// The pen down hub will be read from machine
        /// NOTE: not implemented for this controller
        /// </summary>
        /// <param name="theValue">Variable to store the value in</param>
        /// <returns>Result of operation</returns>
        public override Result GetPenDownHubFromMachine(ref double theValue)
        {
            // OFFLINE tells callers to keep their own value, since the hub cannot be read from
            // this controller.
            return Result.OFFLINE;
        }

        /// <summary>
        /// The velocity of the pen down operation will be returned
        /// NOTE: not implemented for this controller
        /// </summary>
        /// <param name="theValue">Variable to store the velocity in</param>
        /// <returns>Result of operation</returns>
        public override Result GetPenDownVelocityFromMachine(ref double theValue)
        {
            return Result.OFFLINE;
        }

        /// <summary>
        /// Synchronize the ZAxis from softframe size, if needed
        /// </summary>
        /// <param name="thePritalio">PritalioController</param>
        /// <param name="theSettings">Settings</param>
        /// <param name="theForceUpdate">If true, update will be forced</param>
        /// <returns>Succeeded</returns>
        public override Result SynchronizeZValuesSoftFrame(PritalioController thePritalio, GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings, bool theForceUpdate)
        {
            // When the pen is not up, the soft frame limits are left alone unless an update is
            // forced. This keeps the pen down band active.
            if ((ExpectedState != PenState.UP) && !theForceUpdate)
            {
                return Result.OK;
            }

            Result result = thePritalio.MotionIO.SetAxisLimits(m_Pritalio.ZAxis.ZAxisCode,
                theSettings.Dimensions.SoftFrame_mm.ZMin * 1000,
                theSettings.Dimensions.SoftFrame_mm.ZMax * 1000);

            if (result != Result.OK)
            {
                return Result.POST_TOOL_VALIDATION;
            }

            return Result.OK;
        }

        #endregion

        #region internal
        /// <summary>
        /// Gets the current pen down height
        /// </summary>
        /// <param name="theHeight_mm">OUT: Current height of pen down position in mm</param>
        /// <returns></returns>
        internal override Result GetCurrentPenDownHeight(out double theHeight_mm)
        {
            double lPenUpHeight_mm = m_Pritalio.PritalioSettings.PenUpHeight_mm;

            if (!m_Pritalio.ZAxis.isZPositionValid(lPenUpHeight_mm, false))
            {
                // -1 marks a height that could not be calculated. Callers check for values below
                // 0.
                if (m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm == null)
                {
                    theHeight_mm = -1;
                    return Result.INVALID_PARAMETER;
                }
                // An invalid pen up height falls back to the top of the soft frame.
                lPenUpHeight_mm = m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMin;
            }

            //Calc pendown height with pen down hub
            double lPenDownHeight_mm = lPenUpHeight_mm + m_Pritalio.PritalioSettings.PenDownHub_mm;
            // A negative hub would place pen down above pen up. That case is rejected here, as is
            // any height outside the Z range.
            if (lPenDownHeight_mm >= lPenUpHeight_mm && m_Pritalio.ZAxis.isZPositionValid(lPenDownHeight_mm, false))
            {
                theHeight_mm = lPenDownHeight_mm;
                return Result.OK;
            }

            // Only E33 falls back to a height just inside the soft frame.
            if (m_Pritalio.MachineType != PritalioTypes.E33)
            {
                theHeight_mm = -1;
                return Result.INVALID_PARAMETER;
            }

            // For example, ZMax 40 mm gives a pen down height of 39.9 mm.
            theHeight_mm = m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax - 0.1;
            return Result.OK;
        }

        /// <summary>
        /// Gets a value indicating if the physical pen shall be put up although the pen state does not shows this.
        /// </summary>
        public override bool IsForcePhysicalPenUp
        {
            get
            {
                return m_IsForcePhysicalPenUp;
            }
            set
            {
                m_IsForcePhysicalPenUp = value;
            }
        }

        #region pen height difference between reference hole and drilling
        /// <summary>
        /// Calculates the difference between the machine heights for the drilling tools adjusting depth and the 
        /// reference hole tools adjusting depth
        /// </summary>
        protected double Difference_RefHole_Drill_mm
        {
            get
            {
                // With side tool exchange and no adjustment for long tools, the difference comes
                // from the pick up offsets.
                if (m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE
                    && !m_Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools)
                {
                    return (m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForDrillingTools_mm - m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForRefHole_mm);
                }

                double lCalcAdjustingDepth_mm;
                double lRefHoleAdjustingDepth_mm;
                Result lDrillingResult = m_Pritalio.ToolController.GetDefaultAdjustingDepth(PritalioToolType.DRILLING, out lCalcAdjustingDepth_mm);
                Result lRefHoleResult = m_Pritalio.ToolController.GetDefaultAdjustingDepth(PritalioToolType.REFHOLEDRILLING, out lRefHoleAdjustingDepth_mm);
                if ((lDrillingResult == Result.OK) && (lRefHoleResult == Result.OK))
                {
                    return (lRefHoleAdjustingDepth_mm - lCalcAdjustingDepth_mm);
                }
                // Default difference when no adjusting depth result applies.
                return 2.5;
            }
        }

        /// <summary>
        /// Returns the pen up height that is used for the reference hole calculation
        /// </summary>
        protected override double PenUpHeightForReferenceHole_mm
        {
            get
            {
                if (m_Pritalio == null)
                {
                    return -1;
                }

                // The height is reduced step by step from the table level. For example, table 40,
                // vacuum table 5, no plate, no adjusted depth, difference 2.5 and free drive 1
                // give 40-5-2-2.5-1 = 29.5 mm.
                double lPenUpHeight_mm = m_Pritalio.PritalioSettings.TableHeightLevel_mm;
                if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
                {
                    lPenUpHeight_mm -= m_Pritalio.PritalioSettings.VacuumTableThickness_mm;
                }

                if (m_Pritalio.PritalioSettings.Material.IsMKHPPlateMounted)
                {
                    lPenUpHeight_mm -= m_Pritalio.PritalioSettings.Material.MKHPPlateHeight_mm;
                }

                // An adjusted depth measured on the tool replaces the default 2 mm plus the tool
                // difference.
                if (m_Pritalio.ToolController != null && m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm > 0)
                {
                    lPenUpHeight_mm -= m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm;
                }
                else
                {
                    lPenUpHeight_mm -= 2;
                    lPenUpHeight_mm -= Difference_RefHole_Drill_mm;
                }

                lPenUpHeight_mm -= m_Pritalio.PritalioSettings.FreeDriveHeight_mm;
                return lPenUpHeight_mm;
            }
        }

        /// <summary>
        /// Returns the pen down hub that is used for the reference hole calculation
        /// </summary>
        protected override double PenDownHubForReferenceHole_mm
        {
            get
            {
                if (m_Pritalio == null)
                {
                    return -1;
                }

                double lPenDownHeight_mm;
                if (m_Pritalio.ToolController != null && m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm > 0)
                {
                    lPenDownHeight_mm = m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm;
                }
                else
                {
                    // For example, with a difference of 2.5 this gives 4.5 mm before the free
                    // drive height and tool hub are added.
                    lPenDownHeight_mm = 2;
                    lPenDownHeight_mm += Difference_RefHole_Drill_mm; //add or subtract the difference of specific adjusting depth and default drilling adjusting depth
                }

                double lPenDownHub_mm = lPenDownHeight_mm + m_Pritalio.PritalioSettings.FreeDriveHeight_mm
                    + m_Pritalio.PritalioSettings.CurrentToolZHub_mm;

                // A hub of zero or less is replaced by the machine value. This happens only when
                // connected and not during settings synchronization. This controller returns
                // OFFLINE, so the calculated value is kept.
                if (lPenDownHub_mm <= 0 && m_Pritalio.IsConnected && !m_Pritalio.PritalioSettings.IsCurrentlySynchronizing)
                {
                    double lMachinePenDownHub_mm = 0;
                    if (GetPenDownHubFromMachine(ref lMachinePenDownHub_mm) == Result.OK)
                    {
                        lPenDownHub_mm = lMachinePenDownHub_mm;
                    }
                }

                return lPenDownHub_mm;
            }
        }
        #endregion

        #endregion

        #region protected
        /// <summary>
        /// Tries to move the pen to UP position
        /// </summary>
        /// <param name="theTransaction">For the execution the transaction data.</param>
        /// <returns></returns>
        protected override Result executeForcePenUp(
            TransactionData theTransaction)
        {
            double lCurrentPenUpHeight_mm;
            double lCurrentPenDownHeight_mm;
            Result lResult;

            // In dispense mode, the dispenser supplies both heights.
            if (m_Pritalio.Dispenser != null && m_Pritalio.Dispenser.IsInDispenseMode)
            {
                lResult = m_Pritalio.Dispenser.CalcPenHeights(out lCurrentPenUpHeight_mm, out lCurrentPenDownHeight_mm);
            }
            else
            {
                lResult = calcPenUpAndPenDownHeight(out lCurrentPenDownHeight_mm);
                lCurrentPenUpHeight_mm = PenUpHeight_mm;
            }

            if (lResult != Result.OK)
                return lResult;

            // A negative height marks a failed calculation. The result from above is returned
            // without moving.
            if (lCurrentPenUpHeight_mm < 0 || lCurrentPenDownHeight_mm < 0)
                return lResult;

            double lCurrentMachinePosition_mm = -1;
            // Without a readable position, the direction of the move cannot be decided.
            if (m_Pritalio.ZAxis.ReadMachinePosition(ref lCurrentMachinePosition_mm) != Result.OK)
                return Result.MACHINE_COMMUNICATION_ERROR;

            // Small negative readings within 0.001 mm are accepted as rounding. Anything lower is
            // treated as a bad reading.
            if (lCurrentMachinePosition_mm < -0.001)
                return Result.MACHINE_COMMUNICATION_ERROR;

            // Z grows downward here, because the pen down height is the pen up height plus the
            // hub. A position at or past the pen up height means the tool sits at or below it, so
            // the limits are narrowed to the pen band and a real pen up is sent. Otherwise only
            // the soft frame limits are restored.
            if (lCurrentMachinePosition_mm >= (lCurrentPenUpHeight_mm - 0.001))
            {
                lResult = m_Pritalio.MotionIO.SetAxisLimits(m_Pritalio.ZAxis.ZAxisCode, lCurrentPenUpHeight_mm * 1000, lCurrentPenDownHeight_mm * 1000);
                if (lResult != Result.OK)
                {
                    return lResult;
                }

                return sendPenUp(theTransaction);
            }

            return SynchronizeZValuesSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings, true);
        }
        #endregion

        #endregion
    }
}
