/*
 * Drives tool pick up and lay down for a tool magazine that the head enters and leaves sideways,
 * by a relative XY step from each holder position. executePickUp and executeLayDown check their
 * preconditions, subscribe to the machine's transaction and error events, and then run
 * pickUpFromMagazine or layDownIntoMagazine. Afterwards their finally blocks restore the
 * processing mode and axis velocities, report the end or abort, and unsubscribe. Each movement is
 * tagged through SetTransactionId with the shared dictionary and lock. synchronizeMachine polls
 * that dictionary until EventsAndMessages_TransactionFinished has emptied it. ToolExchangeState is
 * saved after each step, so CheckToolExchangeState can bring the head out of the magazine after an
 * interruption.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.ToolControlling {
    /// <summary>
    /// Tool exchange with a tool magazine that is approached from the side
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ToolExchangeFromSide : ToolExchange {
        /// <summary>
        /// Relative X offset from a holder position to the point outside it. It is added to the
        /// holder X both when leaving after pick up and when approaching before lay down.
        /// </summary>
        private double m_RelativeStepMoveDownX_mm;
        /// <summary>
        /// Relative Y offset from a holder position to the point outside it. Besides the leave and
        /// approach moves, isHeadBehindMagazine uses it as the margin in front of holder 1.
        /// </summary>
        private double m_RelativeStepMoveDownY_mm;
        /// <summary>
        /// Guards every read and write of m_ToolExchangeTransactions. The event handler may run
        /// while synchronizeMachine polls the count.
        /// </summary>
        private readonly object m_DictionaryLocker;
        /// <summary>
        /// Pending transactions of the running exchange, keyed by transaction id. A non-empty
        /// dictionary makes a new exchange return BUSY. Both exchange entry points clear it in
        /// their finally blocks.
        /// </summary>
        private Dictionary<uint, TransactionData> m_ToolExchangeTransactions;
        /// <summary>
        /// Camera-based tool position and mounting checker. It is created only for an SX4 machine
        /// and stays null otherwise, which skips every TPC/TMC camera check below.
        /// </summary>
        private ToolPositionCheck_SX4 m_TPCController;
        /// <summary>
        /// Kept as one delegate instance so that the -= calls remove exactly the handler that +=
        /// added.
        /// </summary>
        private EventHandler<TransactionEventArgs> m_TransactionHandler;

        /// <summary>
        /// Gets or sets the relative x distance to move when leaving a tool holder
        /// </summary>
        public double RelativeStepMoveDownX_mm {
            get {
                return this.m_RelativeStepMoveDownX_mm;
            }
            set {
                // No range check; a new value affects the next leave, approach and behind-magazine
                // test.
                this.m_RelativeStepMoveDownX_mm = value;
            }
        }

        /// <summary>
        /// Gets or sets the relative y distance to move when leaving a tool holder
        /// </summary>
        public double RelativeStepMoveDownY_mm {
            get {
                return this.m_RelativeStepMoveDownY_mm;
            }
            set {
                // Also shifts the threshold in isHeadBehindMagazine, so changing it changes which
                // head positions count as behind the magazine.
                this.m_RelativeStepMoveDownY_mm = value;
            }
        }

        /// <summary>
        /// Checks if, the head must move before the new position can be reached.
        /// </summary>
        /// <param name="theCurrentPosition_mm">Current position of the head</param>
        /// <param name="thePositionToReach_mm">Where to go</param>
        /// <param name="isCheckForSafetyMovement">True if check for safety movement is used</param>
        /// <returns>Error/success state</returns>
        internal override Result CheckSafetyMovementWorkingArea(
                Point2D theCurrentPosition_mm,
                Point2D thePositionToReach_mm,
                out bool isCheckForSafetyMovement) {
            Rect2D toolHolderWorkingArea_mm;
            Rect2D workingArea_mm;
            Result result;

            // While a tool exchange is running, the exchange moves into the magazine on purpose,
            // so no safety movement is requested.
            if (this.m_Controller.Pritalio.ActiveOperations.Contains(ActiveOperation.TOOL_EXCHANGE)) {
                isCheckForSafetyMovement = false;
                return Result.OK;
            }

            // Outside a head-to-reference operation the check is always requested; the area
            // comparison below only applies while referencing.
            if (!this.m_Controller.Pritalio.ActiveOperations.Contains(ActiveOperation.HEAD_TO_REFERENCE)) {
                isCheckForSafetyMovement = true;
                return Result.OK;
            }

            result = this.m_Controller.
                    Pritalio.
                    Head.
                    GetWorkingArea(HeadTypes.Reference, out toolHolderWorkingArea_mm);

            // If the reference working area cannot be read, the code falls back to requesting the
            // safety movement rather than skipping it.
            if (result != Result.OK) {
                isCheckForSafetyMovement = true;
                return Result.OK;
            }

            result = this.m_Controller.
                    Pritalio.
                    Head.
                    GetWorkingArea(HeadTypes.Laser, out workingArea_mm);

            // Same fallback when the laser head working area is unavailable.
            if (result != Result.OK) {
                isCheckForSafetyMovement = true;
                return Result.OK;
            }

            // A start outside both areas means the position is unknown territory, so the safety
            // movement is required.
            if (!workingArea_mm.IsInside(theCurrentPosition_mm) &&
                    !toolHolderWorkingArea_mm.IsInside(theCurrentPosition_mm)) {
                isCheckForSafetyMovement = true;
                return Result.OK;
            }

            // The start lies in one of the areas and the target lies in either area, so the move
            // stays within known areas and needs no check. Example: start in the laser area,
            // target in the reference area gives false.
            if (workingArea_mm.IsInside(thePositionToReach_mm) ||
                    toolHolderWorkingArea_mm.IsInside(thePositionToReach_mm)) {
                isCheckForSafetyMovement = false;
                return Result.OK;
            }

            // The start is inside an area but the target lies outside both. The method still
            // returns OK; the decision is carried only by the out flag.
            isCheckForSafetyMovement = true;

            return Result.OK;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theController">The main controller</param>
        public ToolExchangeFromSide(ToolController theController)
                : this(theController, 0d, 6d) {
            // nothing to do
        }

        /// <summary>
        /// Constructor with the relative step that moves the tool down out of the holder
        /// </summary>
        public ToolExchangeFromSide(ToolController theController, double theRelativeStepMoveDownX_mm, double theRelativeStepMoveDownY_mm)
                : base(theController) {
            // The two-argument constructor passes X 0 and Y 6, so by default the head leaves a
            // holder by moving 6 mm in +Y only.
            this.m_RelativeStepMoveDownX_mm = theRelativeStepMoveDownX_mm;
            this.m_RelativeStepMoveDownY_mm = theRelativeStepMoveDownY_mm;
            // Created once here, so every subscribe and unsubscribe pair refers to the same
            // delegate.
            this.m_TransactionHandler = new EventHandler<TransactionEventArgs>(this.EventsAndMessages_TransactionFinished);
            this.m_DictionaryLocker = new object();
            this.m_ToolExchangeTransactions = new Dictionary<uint, TransactionData>();
            // Only the SX4 has the camera that checks the tool's position and mounting.
            if (theController.Pritalio is Machine.SMCU4.SX4Pritalio_SMCU4) {
                // Any other machine type leaves m_TPCController null, and all camera-based
                // mounting and position checks are then bypassed.
                this.m_TPCController = new ToolPositionCheck_SX4(theController.Pritalio);
            }
        }

        /// <summary>
        /// Executes a pick up sequence.
        /// </summary>
        /// <param name="theTool">The ID of the tool to exchange</param>
        /// <param name="theToolType">The tool type</param>
        /// <returns>Error/success state</returns>
        protected override Result executePickUp(int theTool, PritalioToolType theToolType) {
            // The base class entry always raises Z to the top after pick up; the overload below
            // lets internal callers skip that.
            return this.executePickUp(theTool, theToolType, true);
        }

        /// <summary>
        /// Executes a pick up sequence.
        /// </summary>
        /// <param name="theTool">The tool to attach</param>
        /// <param name="theToolType">The tool type</param>
        /// <param name="theMoveZToTop">Should the z axis be moved to its top position</param>
        /// <returns>Error/success state</returns>
        internal Result executePickUp(int theTool, PritalioToolType theToolType, bool theMoveZToTop) {
            ProcessingMode previousProcessingMode;
            var previousVelocityZ_mm_s = -1.0d;
            var previousVelocityXY_mm_s = -1.0d;

            // Requesting the tool that is already mounted succeeds at once without any motion or
            // events.
            if (theTool == this.m_Controller.ActiveToolId) {
                return Result.OK;
            }

            // A different tool is still mounted, so it must be laid down first; this method never
            // lays down implicitly.
            if (this.m_Controller.ActiveToolId > 0) {
                return Result.NOT_ALLOWED;
            }

            if (this.m_Controller.Pritalio.Dispenser.IsInDispenseMode) {
                return Result.NOT_ALLOWED;
            }

            // Leftover transactions from another exchange make this call return BUSY before any
            // state is changed.
            if (this.m_ToolExchangeTransactions != null &&
                    this.m_ToolExchangeTransactions.Count > 0) {
                return Result.BUSY;
            }

            // Valid tool ids run from 1 to the magazine's LastDefinedPos inclusive. Example: with
            // LastDefinedPos 8, ids 0 and 9 return INVALID_DATA.
            if (theTool > this.m_Controller.ToolHolderMagazine.LastDefinedPos || theTool <= 0) {
                return Result.INVALID_DATA;
            }

            // Removing before adding keeps the handler subscribed exactly once, even if an earlier
            // run left it attached.
            this.m_Controller.Pritalio.EventsAndMessages.TransactionFinished -= this.m_TransactionHandler;
            this.m_Controller.Pritalio.EventsAndMessages.TransactionFinished += this.m_TransactionHandler;
            this.m_Controller.Pritalio.EventsAndMessages.ErrorOccured -=
                    this.m_ErrorOccuredHandler;
            this.m_Controller.Pritalio.EventsAndMessages.ErrorOccured +=
                    this.m_ErrorOccuredHandler;

            previousProcessingMode = this.m_Controller.Pritalio.ProcessingMode;
            // The previous mode is captured first so that the finally block can restore it however
            // the exchange ends.
            this.m_Controller.Pritalio.ProcessingMode = ProcessingMode.ToProcessing;

            // Stays at TOOL_EXCHANGE_NOT_EXECUTED if pickUpFromMagazine throws, so the finally
            // block then reports an abort.
            var returnValue = Result.TOOL_EXCHANGE_NOT_EXECUTED;

            try {
                this.m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                        this,
                        TemporaryMessageEventArgs.Type.ToolExchange,
                        TemporaryMessageEventArgs.Status.Start);

                // The tool values are cleared and the id is set to 0 before any motion. If the
                // sequence fails midway, the controller then reports no tool rather than a stale
                // one.
                this.m_Controller.setCurrentToolValuesToDefault();
                this.m_Controller.ActiveToolId = 0;

                // The velocity variables start at -1 and are passed by ref, so the finally block
                // restores whatever pickUpFromMagazine recorded when it limited the velocity.
                returnValue = this.pickUpFromMagazine(
                        theTool,
                        theToolType,
                        theMoveZToTop,
                        ref previousVelocityZ_mm_s,
                        ref previousVelocityXY_mm_s);
            } finally {
                this.m_Controller.Pritalio.ProcessingMode = previousProcessingMode;

                SettingSynchronization.restoreVelocity(
                        this.m_Controller.Pritalio,
                        previousVelocityXY_mm_s,
                        previousVelocityZ_mm_s);

                // Success is reported only if the result is OK and the controller actually shows
                // the requested tool as active; anything else is reported as an abort.
                if (returnValue == Result.OK &&
                        this.m_Controller.ActiveToolId == theTool) {
                    this.m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                            this,
                            TemporaryMessageEventArgs.Type.ToolExchange,
                            TemporaryMessageEventArgs.Status.End);
                } else {
                    this.m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                            this,
                            TemporaryMessageEventArgs.Type.ToolExchange,
                            TemporaryMessageEventArgs.Status.Abort);
                }

                // Clearing the dictionary makes sure a failed run does not leave the next exchange
                // returning BUSY.
                this.m_ToolExchangeTransactions.Clear();

                this.m_Controller.Pritalio.EventsAndMessages.TransactionFinished -=
                        this.m_TransactionHandler;
                this.m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= this.m_ErrorOccuredHandler;
            }

            return returnValue;
        }

        /// <summary>
        /// The head has to pick up a tool from its holder
        /// </summary>
        /// <param name="theTool">The ID of the tool to attach</param>
        /// <param name="theToolType">The type of the new tool to pick up.</param>
        /// <param name="theMoveZToTop">Should the z axis be moved to its top position</param>
        /// <param name="aPreviousVelocityZ_mm_s">The velocity used before the call to this method</param>
        /// <param name="aPreviousVelocityXY_mm_s">The velocity used before the call to this method</param>
        /// <returns>Error/success state</returns>
        private Result pickUpFromMagazine(
                int theTool,
                PritalioToolType theToolType,
                bool theMoveZToTop,
                ref double aPreviousVelocityZ_mm_s,
                ref double aPreviousVelocityXY_mm_s) {
            double adjustmentOffset_mm;
            double changeHeight_mm;
            Result error;
            Result lastResult;
            Result checkResult;
            bool isFastStopActive;
            DialogResult dialogResult;

            // A DelayedAbort pending from before also stops the pick up before any motion.
            if (this.HasToolExchangeBeenAborted ||
                    this.ExchangeAbortState == ToolExchange.AbortState.DelayedAbort) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // The tool angle is unknown until a tool is mounted again.
            this.m_Controller.CurrentToolAngle = ToolShapeType.Undefined;

            // Raises Z to 0 and switches the spindle off; a spindle failure takes precedence over
            // a Z move failure.
            error = this.doInitialStepsForToolExchange();

            if (error != Result.OK) {
                return error;
            }

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            var toolExchangeSettings = this.m_Controller.Pritalio.PritalioSettings.ToolExchangeSettings;

            // Any one of the three check options enables the lost step check; TMC and TPC
            // additionally require the SX4 camera controller.
            if (toolExchangeSettings.EnableLSC ||
                    toolExchangeSettings.EnableTMC ||
                    toolExchangeSettings.EnableTPC) {
                var lostStepCheck = new LostStepCheck(this.m_Controller.Pritalio);

                checkResult = lostStepCheck.CheckLostStep(theTool);

                // CheckLostStep is repeated for as long as it returns RETRY, with no retry limit.
                while (checkResult == Result.RETRY) {
                    checkResult = lostStepCheck.CheckLostStep(theTool);
                }

                // Any lost step result other than OK maps to TOOL_EXCHANGE_FAILED; the detailed
                // result is dropped.
                if (checkResult != Result.OK) {
                    return Result.TOOL_EXCHANGE_FAILED;
                }

                if (this.m_TPCController != null) {
                    // verify that no tool is mounted yet
                    if (toolExchangeSettings.EnableTMC) {
                        // Before pick up the spindle must be empty. A mounted tool opens an
                        // Abort/Retry/Ignore dialog: Retry checks again, Ignore continues, and
                        // Abort ends with SAFE saved.
                        while (true) {
                            checkResult = this.m_TPCController.CheckToolMounting(theTool);

                            if (checkResult == Result.NO_TOOL_MOUNTED) {
                                break;
                            }

                            // Any camera result other than the two mounting states is returned
                            // unchanged as the pick up result.
                            if (checkResult != Result.TOOL_MOUNTED) {
                                return checkResult;
                            }

                            // The fast stop is switched off while the dialog is shown and then set
                            // back to its previous state afterwards.
                            isFastStopActive = this.m_Controller.Pritalio.Cover.IsFastStopActive;

                            if (isFastStopActive) {
                                this.m_Controller.Pritalio.Cover.SwitchFastStop(false);
                            }

                            dialogResult = this.m_Controller.Pritalio.EventsAndMessages.ShowMessage(
                                    this.m_Controller.Pritalio.InvokableForm,
                                    this.m_Controller.Pritalio.MainApplicationForm,
                                    string.Format(
                                            TranslationController.tr("ToolExchangeFromSide_ToolDetectedBeforePickUp_Message", this),
                                            theTool.ToString()),
                                    TranslationWrapper.format("ToolExchangeFromSide_ToolDetectedBeforePickUp_Caption", this),
                                    MessageBoxButtons.AbortRetryIgnore,
                                    MessageBoxIcon.Exclamation);

                            this.m_Controller.Pritalio.Cover.SwitchFastStop(isFastStopActive);

                            if (dialogResult == DialogResult.Ignore) {
                                break;
                            }

                            if (dialogResult != DialogResult.Retry) {
                                this.m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
                                this.SaveRestoreConfig();
                                return checkResult;
                            }
                        }
                    }

                    if (toolExchangeSettings.EnableTPC) {
                        checkResult = this.m_TPCController.CheckToolPosition(theTool, false);

                        // OK and NO_TOOL_MOUNTED both let the pick up continue. TOOL_MOUNTED marks
                        // the state SAFE before returning, while other errors return without
                        // changing the state.
                        if (checkResult != Result.OK && checkResult != Result.NO_TOOL_MOUNTED) {
                            if (checkResult == Result.TOOL_MOUNTED) {
                                this.m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
                                this.SaveRestoreConfig();
                            }

                            return checkResult;
                        }
                    }
                }
            }

            // The holder position is read once and reused for the approach and for the leave step.
            var toolPos = this.m_Controller.ToolHolderMagazine[theTool].Position;

            // move in front of the tool holder
            this.m_Controller.SetTransactionId(
                    "ToolExchangeFromSide_PickUp_MoveToToolHolder",
                    this.m_DictionaryLocker,
                    this.m_ToolExchangeTransactions);

            // The head moves to the holder XY while Z is still at 0 from the initial steps.
            lastResult = this.m_Controller.Pritalio.Movement.MoveAbs(toolPos.X, toolPos.Y, false);

            if (lastResult != Result.OK) {
                return lastResult;
            }

            // On machines whose Z1 is a full axis, Z1 is first sent to MaxZ2_mm and the machine is
            // synchronized.
            if (this.m_Controller.Pritalio.ZAxis1.IsFullAxis) {
                this.m_Controller.Pritalio.ZAxis1.MoveAbsZ(
                        this.m_Controller.Pritalio.Settings2D.Dimensions.MaxZ2_mm);
                this.m_Controller.Pritalio.SynchronizeMachine();
            }

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // open the clamp
            this.m_Controller.SetTransactionId(
                    "ToolExchangeFromSide_PickUp_OpenClamp",
                    this.m_DictionaryLocker,
                    this.m_ToolExchangeTransactions);

            // The clamp is opened before Z goes down, so the tool shank can enter it.
            lastResult = this.m_Controller.Pritalio.Clamp.SetClampState(
                    ToolClampState.Open,
                    false,
                    true);

            if (lastResult != Result.OK) {
                return lastResult;
            }

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // Velocities are limited only from here on, so earlier moves still run at normal
            // speed. The previous values are written to the caller's ref variables for the restore
            // in executePickUp.
            SettingSynchronization.limitVelocityForToolExchange(
                    this.m_Controller.Pritalio,
                    out aPreviousVelocityXY_mm_s,
                    out aPreviousVelocityZ_mm_s);

            // The change height is the magazine change height plus a tool-type offset. The offset
            // is later stored as ActiveToolAdjustedHeight so that lay down returns to the same
            // height.
            this.computeChangeHeight(theToolType, out changeHeight_mm, out adjustmentOffset_mm);

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // Saved before Z descends, so an interruption during the descent is recovered by
            // CheckToolExchangeState as clamp open: Z to reference and then SAFE.
            this.m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampOpen;
            this.SaveRestoreConfig();

            // move down to the change height
            this.m_Controller.SetTransactionId(
                    "ToolExchangeFromSide_PickUp_MoveToChangeHeight",
                    this.m_DictionaryLocker,
                    this.m_ToolExchangeTransactions);

            lastResult = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(changeHeight_mm);

            if (lastResult != Result.OK) {
                return lastResult;
            }

            // Waits for the tagged Z move to finish before the clamp is closed; a timeout or abort
            // ends the pick up here.
            error = this.synchronizeMachine();

            if (error != Result.OK) {
                return error;
            }

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // Saved before the clamp closes. From here, recovery first puts the clamp into its
            // safe state before referencing Z.
            this.m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
            this.SaveRestoreConfig();

            this.m_Controller.ActiveToolId = 0;

            // close the clamp
            this.m_Controller.SetTransactionId(
                    "ToolExchangeFromSide_PickUp_CloseClamp",
                    this.m_DictionaryLocker,
                    this.m_ToolExchangeTransactions);

            lastResult = this.m_Controller.Pritalio.Clamp.SetClampState(
                    ToolClampState.Closed,
                    false,
                    true);

            if (lastResult != Result.OK) {
                return lastResult;
            }

            // leave the tool holder
            this.m_Controller.SetTransactionId(
                    "ToolExchangeFromSide_PickUp_LeaveToolHolder",
                    this.m_DictionaryLocker,
                    this.m_ToolExchangeTransactions);

            // The head leaves the holder sideways by the relative step, taking the tool out of the
            // magazine. Example: holder at (100, 500) with the default step goes to (100, 506).
            lastResult = this.m_Controller.Pritalio.Movement.MoveAbs(
                    toolPos.X + this.m_RelativeStepMoveDownX_mm,
                    toolPos.Y + this.m_RelativeStepMoveDownY_mm,
                    false);

            if (lastResult != Result.OK) {
                return lastResult;
            }

            error = this.synchronizeMachine();

            if (error != Result.OK) {
                return error;
            }

            // Only WaitForAbortFailed stops the sequence here. Once the tool has left the holder,
            // a plain abort request is handled by the later checks.
            if (this.ExchangeAbortState == ToolExchange.AbortState.WaitForAbortFailed) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // Stores the pick up offset so getCurrentChangeHeightLayDown_mm reproduces the same
            // change height when this tool is laid down.
            this.m_Controller.ActiveToolAdjustedHeight = adjustmentOffset_mm;
            // The cached adjustment values of the previous tool are reset to their fixed initial
            // markers, so nothing measured for it carries over.
            this.m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm = -1.0d;
            this.m_Controller.CurrentAdjustedWidthValue_mm = -1.0d;
            this.m_Controller.CurrentAdjustedDepthValue_mm = -1.0d;
            // The tool becomes active here, before the mounting check below, so a failed check
            // still returns with this id active.
            this.m_Controller.ActiveToolId = theTool;
            this.m_Controller.LastUsedToolOffsetOnRamp_mm = -9999.0d;
            this.m_Controller.Pritalio.Pen.CurrentToolType = theToolType;

            if (toolExchangeSettings.EnableTMC) {
                // move the ZAxis into the position for checking the tool
                if (toolExchangeSettings.LSCZPosition_mm >= 0) {
                    if (this.m_Controller.Pritalio.ZAxis1.IsFullAxis &&
                            this.m_Controller.Pritalio.ZAxisWithCamera == AxisID.Z2) {
                        if (toolExchangeSettings.LSCZPosition_mm -
                                this.m_Controller.Pritalio.Movement.CurrentZ2Position_mm > 0) {
                            lastResult = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(
                                    toolExchangeSettings.LSCZPosition_mm -
                                    this.m_Controller.Pritalio.Movement.CurrentZ2Position_mm);
                        } else {
                            lastResult = this.m_Controller.Pritalio.ZAxis1.MoveAbsZ(0);

                            if (lastResult != Result.OK) {
                                return lastResult;
                            }

                            lastResult = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(
                                    toolExchangeSettings.LSCZPosition_mm);
                        }
                    } else {
                        lastResult = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(
                                toolExchangeSettings.LSCZPosition_mm);
                    }
                } else {
                    // A negative LSC position means no check height is configured, so Z goes to 0
                    // instead.
                    lastResult = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(0);
                }

                if (lastResult != Result.OK) {
                    return lastResult;
                }

                // verify that the tool is mounted now
                while (this.m_TPCController != null) {
                    checkResult = this.m_TPCController.CheckToolMounting(theTool);

                    if (checkResult == Result.TOOL_MOUNTED) {
                        break;
                    }

                    if (checkResult != Result.NO_TOOL_MOUNTED) {
                        return checkResult;
                    }

                    isFastStopActive = this.m_Controller.Pritalio.Cover.IsFastStopActive;

                    if (isFastStopActive) {
                        this.m_Controller.Pritalio.Cover.SwitchFastStop(false);
                    }

                    dialogResult = this.m_Controller.Pritalio.EventsAndMessages.ShowMessage(
                            this.m_Controller.Pritalio.InvokableForm,
                            this.m_Controller.Pritalio.MainApplicationForm,
                            string.Format(
                                    TranslationController.tr("ToolExchange_MoveToMagazineErrorWhichLeadsToEmergency_Message", this),
                                    theTool.ToString()),
                            TranslationWrapper.format("ToolExchange_MoveToMagazineErrorWhichLeadsToEmergency_Caption", this),
                            MessageBoxButtons.AbortRetryIgnore,
                            MessageBoxIcon.Warning);

                    this.m_Controller.Pritalio.Cover.SwitchFastStop(isFastStopActive);

                    if (dialogResult == DialogResult.Ignore) {
                        break;
                    }

                    if (dialogResult != DialogResult.Retry) {
                        // Abort returns NO_TOOL_MOUNTED. Unlike the pre-check, the state is not
                        // set to SAFE here; it is still InMagazineWithClampClosed.
                        return checkResult;
                    }
                }
            }

            // The tool is outside the magazine and verified, so the state becomes SAFE.
            this.m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
            this.SaveRestoreConfig();

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // Restores the velocities now and resets both values to -1, as when no limiting took
            // place, so the finally block in executePickUp gets no stale values.
            SettingSynchronization.restoreVelocity(
                    this.m_Controller.Pritalio,
                    aPreviousVelocityXY_mm_s,
                    aPreviousVelocityZ_mm_s);

            aPreviousVelocityXY_mm_s = -1.0d;
            aPreviousVelocityZ_mm_s = -1.0d;

            // Listeners are notified only after a complete pick up, because the earlier failure
            // returns skip this call.
            this.m_Controller.fireToolHolderMagazineUpdated();

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // The result of the Z move to 0 is not checked; only the optional reference run can
            // fail the method.
            if (theMoveZToTop) {
                this.m_Controller.Pritalio.ZAxis.MoveAbsZ(0);

                if (toolExchangeSettings.ReferenceAfterToolOperation) {
                    lastResult = this.m_Controller.Pritalio.ZAxis.MoveToReference();

                    if (lastResult != Result.OK) {
                        return lastResult;
                    }
                }
            }

            if (this.m_Controller.Pritalio.PritalioSettings != null &&
                    this.m_Controller.Pritalio.PritalioSettings.LifeTimeData != null) {
                // The lifetime counter only increases after a fully successful pick up, and only
                // when the settings and lifetime data exist.
                this.m_Controller.Pritalio.PritalioSettings.LifeTimeData.IncreaseToolExchangeCounter(theTool);
            }

            return Result.OK;
        }

        /// <summary>
        /// Computes the height at which the tool can be changed.
        /// </summary>
        /// <param name="theToolType">The current tool type.</param>
        /// <param name="aChangeHeight">Out parameter with the change height.</param>
        /// <param name="aChangeOffset">Out parameter with the change offset.</param>
        private void computeChangeHeight(PritalioToolType theToolType, out double aChangeHeight, out double aChangeOffset) {
            // get the 0 height
            aChangeHeight = this.m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm;
            // Tool types other than reference hole drilling and long tools keep an offset of 0, so
            // they are changed at the plain magazine height.
            aChangeOffset = 0.0d;

            // This flag selects which of two offset settings pairs is used. In both pairs the
            // reference hole type is tested before the long tool test, so it wins if both apply.
            if (this.m_Controller.Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools) {
                // get the tool type
                if (theToolType == PritalioToolType.REFHOLEDRILLING) {
                    aChangeOffset = this.m_Controller.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;
                } else if (theToolType.IsLongTool()) {
                    aChangeOffset = this.m_Controller.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
                }
            } else {
                if (theToolType == PritalioToolType.REFHOLEDRILLING) {
                    aChangeOffset = this.m_Controller.Pritalio.
                            PritalioSettings.
                            ToolExchangePickUpOffsetForRefHole_mm;
                } else if (theToolType.IsLongTool()) {
                    aChangeOffset = this.m_Controller.Pritalio.
                            PritalioSettings.
                            ToolExchangePickUpOffsetForDrillingTools_mm;
                }
            }

            // add to the height position
            aChangeHeight += aChangeOffset;
        }

        /// <summary>
        /// Does the initial steps that are necessary to initiate a tool exchange
        /// </summary>
        /// <returns>Error/success state</returns>
        private Result doInitialStepsForToolExchange() {
            // The Z result is held back while the spindle is switched off, so the spindle is
            // always handled even when Z fails.
            var error = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(0);

            var spindleResult = this.m_Controller.Pritalio.
                    SpindleMotor.
                    SwitchOffIfNeeded(
                            false,
                            false);

            if (spindleResult != Result.OK) {
                return spindleResult;
            }

            return error;
        }

        /// <summary>
        /// The head has to lay down a tool into its holder
        /// </summary>
        /// <returns>Error/success state</returns>
        protected override Result executeLayDown() {
            double aPreviousVelocityZ_mm_s = -1.0d, aPreviousVelocityXY_mm_s = -1.0d;
            ProcessingMode previousProcessingMode;

            // Active tool id 0 passes this range check, and layDownIntoMagazine then treats it as
            // a tool of unknown height.
            if (this.m_Controller.ActiveToolId > this.m_Controller.ToolHolderMagazine.Count ||
                    this.m_Controller.ActiveToolId < 0) {
                return Result.INVALID_DATA;
            }

            previousProcessingMode = this.m_Controller.Pritalio.ProcessingMode;
            // The mode is changed before the BUSY test, so that early return must restore it by
            // hand because it is outside the try block.
            this.m_Controller.Pritalio.ProcessingMode = ProcessingMode.ToProcessing;

            if (this.m_ToolExchangeTransactions != null &&
                    this.m_ToolExchangeTransactions.Count > 0) {
                this.m_Controller.Pritalio.ProcessingMode = previousProcessingMode;
                return Result.BUSY;
            }

            var returnValue = Result.TOOL_EXCHANGE_NOT_EXECUTED;

            try {
                this.m_Controller.Pritalio.EventsAndMessages.TransactionFinished -=
                        this.m_TransactionHandler;
                this.m_Controller.Pritalio.EventsAndMessages.ErrorOccured -=
                        this.m_ErrorOccuredHandler;
                this.m_Controller.Pritalio.EventsAndMessages.TransactionFinished +=
                        this.m_TransactionHandler;
                this.m_Controller.Pritalio.EventsAndMessages.ErrorOccured +=
                        this.m_ErrorOccuredHandler;

                this.m_Controller.Pritalio.EventsAndMessages.
                        ExecuteTemporaryMessageNeeded(
                                this,
                                TemporaryMessageEventArgs.Type.ToolLayDown,
                                TemporaryMessageEventArgs.Status.Start);

                // The velocity variables start at -1, so if layDownIntoMagazine returns before
                // limiting, the restore in finally receives -1.
                returnValue = this.layDownIntoMagazine(ref aPreviousVelocityZ_mm_s, ref aPreviousVelocityXY_mm_s);
            } finally {
                SettingSynchronization.restoreVelocity(
                        this.m_Controller.Pritalio,
                        aPreviousVelocityXY_mm_s,
                        aPreviousVelocityZ_mm_s);

                this.m_Controller.Pritalio.ProcessingMode = previousProcessingMode;

                // Lay down succeeds only if the result is OK and no tool is active afterwards.
                if (returnValue == Result.OK &&
                        this.m_Controller.ActiveToolId <= 0) {
                    this.m_Controller.Pritalio.EventsAndMessages.
                            ExecuteTemporaryMessageNeeded(
                                    this,
                                    TemporaryMessageEventArgs.Type.ToolLayDown,
                                    TemporaryMessageEventArgs.Status.End);
                } else {
                    this.m_Controller.Pritalio.EventsAndMessages.
                            ExecuteTemporaryMessageNeeded(
                                    this,
                                    TemporaryMessageEventArgs.Type.ToolLayDown,
                                    TemporaryMessageEventArgs.Status.Abort);
                }

                // As in pick up, the pending transactions are cleared, so leftovers cannot block
                // the next exchange.
                this.m_ToolExchangeTransactions.Clear();

                this.m_Controller.Pritalio.EventsAndMessages.TransactionFinished -=
                        this.m_TransactionHandler;
                this.m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= this.m_ErrorOccuredHandler;
            }

            return returnValue;
        }

        /// <summary>
        /// This method lays down the tool into the magazine.
        /// </summary>
        /// <param name="aPreviousVelocityZ_mm_s">Parameter with the previous velocity of the z-axis.</param>
        /// <param name="aPreviousVelocityXY_mm_s">Parameter with the previous velocity of the x and y axis.</param>
        /// <returns>Error/success state.</returns>
        private Result layDownIntoMagazine(ref double aPreviousVelocityZ_mm_s, ref double aPreviousVelocityXY_mm_s) {
            DialogResult dialogResult;
            int currentToolHolder;
            Result result;
            Result checkResult;
            bool isFastStopActive;

            // the height of the tool is unknown
            if (!this.m_Controller.ActiveToolAdjustedHeightSpecified ||
                    this.m_Controller.ActiveToolId == 0) {
                // When a laser may be present, a Cancel option is offered. Otherwise only OK is
                // shown, which always leads to dropping the tool.
                if (this.m_Controller.Pritalio.DefaultLaserAvailability != OptionState.NotAvailable) {
                    dialogResult = this.m_Controller.Pritalio.EventsAndMessages.ShowMessage(
                            this.m_Controller.Pritalio.InvokableForm,
                            this.m_Controller.Pritalio.ApplicationMainForm,
                            TranslationController.tr("ToolExchangeFromSide_UnknownToolHeightWithLaser_Message", this.m_Controller),
                            TranslationController.tr("ToolExchangeFromSide_UnknownToolHeightWithLaser_Caption", this.m_Controller),
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Exclamation);
                } else {
                    dialogResult = this.m_Controller.Pritalio.EventsAndMessages.ShowMessage(
                            this.m_Controller.Pritalio.InvokableForm,
                            this.m_Controller.Pritalio.ApplicationMainForm,
                            TranslationController.tr("ToolExchangeFromSide_UnknownToolHeight_Message", this.m_Controller),
                            TranslationController.tr("ToolExchangeFromSide_UnknownToolHeight_Caption", this.m_Controller),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                }

                if (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK) {
                    return this.RemoveToolByDropping();
                }

                return Result.TOOL_EXCHANGE_ABORTED;
            }

            if (this.HasToolExchangeBeenAborted ||
                    this.ExchangeAbortState == ToolExchange.AbortState.DelayedAbort) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // If reading the active tool id throws, the lost step check receives the fixed
            // fallback -9999.
            try {
                currentToolHolder = this.m_Controller.Pritalio.ToolController.ActiveToolId;
            } catch {
                currentToolHolder = -9999;
            }

            if (this.doInitialStepsForToolExchange() != Result.OK) {
                return Result.ERROR;
            }

            var lostStepCheck = new LostStepCheck(this.m_Controller.Pritalio);

            // Unlike pick up, this check runs regardless of the check settings and is not repeated
            // on RETRY.
            if (lostStepCheck.CheckLostStep(currentToolHolder) != Result.OK) {
                return Result.TOOL_EXCHANGE_FAILED;
            }

            var toolExchangeSettings = this.m_Controller.Pritalio.PritalioSettings.ToolExchangeSettings;

            if (this.m_TPCController != null) {
                // verify that the tool is still mounted
                if (toolExchangeSettings.EnableTMC) {
                    // Before lay down a tool must still be in the spindle. An empty spindle opens
                    // the Abort/Retry/Ignore dialog, and Abort sets SAFE before returning.
                    while (true) {
                        checkResult = this.m_TPCController.CheckToolMounting(this.m_Controller.ActiveToolId);

                        if (checkResult == Result.TOOL_MOUNTED) {
                            break;
                        }

                        if (checkResult != Result.NO_TOOL_MOUNTED) {
                            return checkResult;
                        }

                        isFastStopActive = this.m_Controller.Pritalio.Cover.IsFastStopActive;

                        if (isFastStopActive) {
                            this.m_Controller.Pritalio.Cover.SwitchFastStop(false);
                        }

                        dialogResult = this.m_Controller.Pritalio.EventsAndMessages.ShowMessage(
                                this.m_Controller.Pritalio.InvokableForm,
                                this.m_Controller.Pritalio.MainApplicationForm,
                                string.Format(
                                        TranslationController.tr("ToolExchangeFromSide_NoToolBeforeLayDown_Message", this),
                                        this.m_Controller.ActiveToolId.ToString()),
                                TranslationWrapper.format("ToolExchangeFromSide_NoToolBeforeLayDown_Caption", this),
                                MessageBoxButtons.AbortRetryIgnore,
                                MessageBoxIcon.Exclamation);

                        this.m_Controller.Pritalio.Cover.SwitchFastStop(isFastStopActive);

                        if (dialogResult == DialogResult.Ignore) {
                            break;
                        }

                        if (dialogResult != DialogResult.Retry) {
                            this.m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
                            this.SaveRestoreConfig();
                            return checkResult;
                        }
                    }
                }

                if (toolExchangeSettings.EnableTPC) {
                    checkResult = this.m_TPCController.CheckToolPosition(this.m_Controller.ActiveToolId, true);

                    // TOOL_MOUNTED counts as success here, and NO_TOOL_MOUNTED is turned into a
                    // generic ERROR.
                    if (checkResult != Result.OK && checkResult != Result.TOOL_MOUNTED) {
                        if (checkResult == Result.NO_TOOL_MOUNTED) {
                            return Result.ERROR;
                        }

                        return checkResult;
                    }
                }
            }

            // return to our current tool holder
            if (!this.MoveBehindMagazine()) {
                return Result.TOOL_EXCHANGE_FAILED;
            }

            if (this.m_Controller.Pritalio.ZAxis1.IsFullAxis) {
                this.m_Controller.Pritalio.ZAxis1.MoveAbsZ(
                        this.m_Controller.Pritalio.Settings2D.Dimensions.MaxZ2_mm);
                this.m_Controller.Pritalio.SynchronizeMachine();
            }

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // The velocity is limited only after the approach, so the sideways move into the
            // holder runs slowly.
            SettingSynchronization.limitVelocityForToolExchange(
                    this.m_Controller.Pritalio,
                    out aPreviousVelocityXY_mm_s,
                    out aPreviousVelocityZ_mm_s);

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // Waits for the approach moves tagged in MoveBehindMagazine to finish before the state
            // is recorded.
            result = this.synchronizeMachine();

            if (result != Result.OK) {
                return result;
            }

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // Saved before the head enters the holder, so recovery after an interruption first
            // puts the clamp into its safe state.
            this.m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
            this.SaveRestoreConfig();

            var toolPos = this.m_Controller.ToolHolderMagazine[this.m_Controller.ActiveToolId].Position;

            // move into the tool holder
            this.m_Controller.SetTransactionId(
                    "ToolExchangeFromSide_LayDown_MoveIntoToolHolder",
                    this.m_DictionaryLocker,
                    this.m_ToolExchangeTransactions);

            // Moving to the exact holder XY pushes the tool sideways into the holder at the change
            // height.
            result = this.m_Controller.Pritalio.Movement.MoveAbs(toolPos.X, toolPos.Y, false);

            if (result != Result.OK) {
                return result;
            }

            // open the clamp
            this.m_Controller.SetTransactionId(
                    "ToolExchangeFromSide_LayDown_OpenClamp",
                    this.m_DictionaryLocker,
                    this.m_ToolExchangeTransactions);

            // Opening the clamp releases the tool into the holder. The following synchronize waits
            // for both the move and the clamp.
            result = this.m_Controller.Pritalio.Clamp.SetClampState(
                    ToolClampState.Open,
                    false,
                    true);

            if (result != Result.OK) {
                return result;
            }

            result = this.synchronizeMachine();

            if (result != Result.OK) {
                return result;
            }

            // The same split Z move as in pick up raises the head to the camera check height. Here
            // the check expects the spindle to be empty.
            if (toolExchangeSettings.EnableTMC) {
                // move the ZAxis into the position for checking the tool
                if (toolExchangeSettings.LSCZPosition_mm >= 0) {
                    if (this.m_Controller.Pritalio.ZAxis1.IsFullAxis &&
                            this.m_Controller.Pritalio.ZAxisWithCamera == AxisID.Z2) {
                        if (toolExchangeSettings.LSCZPosition_mm -
                                this.m_Controller.Pritalio.Movement.CurrentZ2Position_mm > 0) {
                            result = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(
                                    toolExchangeSettings.LSCZPosition_mm -
                                    this.m_Controller.Pritalio.Movement.CurrentZ2Position_mm);
                        } else {
                            result = this.m_Controller.Pritalio.ZAxis1.MoveAbsZ(0);

                            if (result != Result.OK) {
                                return result;
                            }

                            result = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(
                                    toolExchangeSettings.LSCZPosition_mm);
                        }
                    } else {
                        result = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(
                                toolExchangeSettings.LSCZPosition_mm);
                    }
                } else {
                    result = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(0);
                }

                if (result != Result.OK) {
                    return result;
                }

                // verify that the tool has been released
                while (this.m_TPCController != null) {
                    checkResult = this.m_TPCController.CheckToolMounting(this.m_Controller.ActiveToolId);

                    // Loops until the camera sees no tool. A tool that is still mounted opens the
                    // dialog, and Abort returns TOOL_MOUNTED.
                    if (checkResult == Result.NO_TOOL_MOUNTED) {
                        break;
                    }

                    if (checkResult != Result.TOOL_MOUNTED) {
                        return checkResult;
                    }

                    isFastStopActive = this.m_Controller.Pritalio.Cover.IsFastStopActive;

                    if (isFastStopActive) {
                        this.m_Controller.Pritalio.Cover.SwitchFastStop(false);
                    }

                    dialogResult = this.m_Controller.Pritalio.EventsAndMessages.ShowMessage(
                            this.m_Controller.Pritalio.InvokableForm,
                            this.m_Controller.Pritalio.MainApplicationForm,
                            string.Format(
                                    TranslationController.tr("ToolExchange_MoveBehindMagazineErrorWhichLeadsToEmergency_Message", this),
                                    this.m_Controller.ActiveToolId.ToString()),
                            TranslationWrapper.format("ToolExchange_MoveBehindMagazineErrorWhichLeadsToEmergency_Caption", this),
                            MessageBoxButtons.AbortRetryIgnore,
                            MessageBoxIcon.Warning);

                    this.m_Controller.Pritalio.Cover.SwitchFastStop(isFastStopActive);

                    if (dialogResult == DialogResult.Ignore) {
                        break;
                    }

                    if (dialogResult != DialogResult.Retry) {
                        return checkResult;
                    }
                }
            }

            // Saved with the clamp open and the head at the holder, so recovery only needs to
            // reference Z and then set SAFE.
            this.m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampOpen;
            this.SaveRestoreConfig();

            // On WaitForAbortFailed the tool counts as laid down even if a later step fails.
            if (this.ExchangeAbortState == ToolExchange.AbortState.WaitForAbortFailed) {
                this.m_Controller.ActiveToolId = 0;
            }

            if (this.HasToolExchangeBeenAborted) {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // The result of the Z move to 0 is not checked; only the optional reference run can
            // fail.
            this.m_Controller.Pritalio.ZAxis.MoveAbsZ(0);

            if (toolExchangeSettings.ReferenceAfterToolOperation) {
                result = this.m_Controller.Pritalio.ZAxis.MoveToReference();

                if (result != Result.OK) {
                    return result;
                }
            }

            this.m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
            // The tool id is cleared only at the very end, so every failure before this line
            // leaves the old id active. executeLayDown then reports an abort.
            this.m_Controller.ActiveToolId = 0;
            this.SaveRestoreConfig();

            return Result.OK;
        }

        /// <summary>
        /// Removes a finished transaction from the pending tool exchange transactions
        /// </summary>
        /// <param name="theSender">The sender</param>
        /// <param name="theArgs">The transaction data</param>
        private void EventsAndMessages_TransactionFinished(object theSender, TransactionEventArgs theArgs) {
            // Runs on the thread that raises the event, so the lock keeps it apart from the count
            // read in synchronizeMachine.
            lock (this.m_DictionaryLocker) {
                // Ids that are not in the dictionary are ignored, so transactions that do not
                // belong to this exchange, and duplicate notifications, have no effect.
                if (this.m_ToolExchangeTransactions != null &&
                        this.m_ToolExchangeTransactions.Count > 0 &&
                        theArgs != null &&
                        this.m_ToolExchangeTransactions.ContainsKey(theArgs.TransactionId)) {
                    this.m_ToolExchangeTransactions.Remove(theArgs.TransactionId);
                }
            }
        }

        /// <summary>
        /// Waits until all pending tool exchange transactions are finished
        /// </summary>
        /// <returns>Error/success state</returns>
        private Result synchronizeMachine() {
            int pendingTransactions;
            // The start time sets the one-minute limit below.
            var startTime = DateTime.Now;

            while (true) {
                // An abort request is checked on every poll, so a waiting exchange reacts within
                // about one poll interval.
                if (this.HasToolExchangeBeenAborted) {
                    return Result.TOOL_EXCHANGE_ABORTED;
                }

                lock (this.m_DictionaryLocker) {
                    pendingTransactions = this.m_ToolExchangeTransactions.Count;
                }

                if (this.m_ToolExchangeTransactions == null) {
                    return Result.TOOL_EXCHANGE_FAILED;
                }

                // Returns OK as soon as no transaction is pending. This also holds when none was
                // ever registered.
                if (pendingTransactions < 1) {
                    return Result.OK;
                }

                // After more than one minute with transactions still pending, TIMEOUT is returned
                // without clearing them; the callers' finally blocks do that.
                if (DateTime.Now - startTime > new TimeSpan(0, 1, 0)) {
                    return Result.TIMEOUT;
                }

                // Pumps the message loop between 50 ms sleeps so the UI keeps responding while the
                // exchange waits for the machine.
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Move behind the magazine.
        /// </summary>
        /// <returns>Returns true if this was possible, or false otherwise.</returns>
        internal bool MoveBehindMagazine() {
            double currentChangeHeight;
            Result lastResult;
            string errorMessage;

            // The change height is the magazine change height plus the adjusted height stored at
            // pick up. Example: 40 mm plus 5 mm gives 45 mm.
            this.getCurrentChangeHeightLayDown_mm(out currentChangeHeight);

            // A change height above the configured maximum is refused with an error box before any
            // motion.
            if (currentChangeHeight >
                    this.m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm) {
                errorMessage = string.Format(
                        "ToolExchange_ChangeHeightTooBig",
                        currentChangeHeight,
                        this.m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm);

                MessageBox.Show(
                        this.m_Controller.Pritalio.ApplicationMainForm,
                        errorMessage,
                        "ToolExchange_ChangeHeightTooBig_Caption",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                return false;
            }

            // Z goes to 0 and the spindle is switched off before the head moves next to the
            // holder.
            if (this.doInitialStepsForToolExchange() != Result.OK) {
                return false;
            }

            var toolPos = this.m_Controller.ToolHolderMagazine[this.m_Controller.ActiveToolId].Position;

            // move head behind the tool holder
            this.m_Controller.SetTransactionId(
                    "ToolExchangeFromSide_MoveBehindMagazine_MoveXY",
                    this.m_DictionaryLocker,
                    this.m_ToolExchangeTransactions);

            // Positions the head at the holder plus the relative step, the same point a pick up
            // leaves to. Example: holder (100, 500) with the default step gives (100, 506).
            lastResult = this.m_Controller.Pritalio.Movement.MoveAbs(
                    toolPos.X + this.m_RelativeStepMoveDownX_mm,
                    toolPos.Y + this.m_RelativeStepMoveDownY_mm);

            if (lastResult != Result.OK) {
                return false;
            }

            // move down to the change height
            this.m_Controller.SetTransactionId(
                    "ToolExchangeFromSide_MoveBehindMagazine_MoveZ",
                    this.m_DictionaryLocker,
                    this.m_ToolExchangeTransactions);

            // Lowers the tool to the change height beside the holder. Completion is left to the
            // caller's synchronizeMachine.
            lastResult = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(currentChangeHeight);

            if (lastResult != Result.OK) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the head needs to move to that given position first
        /// </summary>
        /// <param name="theCurrentPosition">current head position</param>
        /// <returns>true if it is behind the tool magazine</returns>
        internal override bool isHeadBehindMagazine(Point3D theCurrentPosition) {
            // With no position or an empty magazine, the head never counts as behind it.
            if (theCurrentPosition == null || this.m_Controller.ToolHolderMagazine == null ||
                    this.m_Controller.ToolHolderMagazine.Count < 1) {
                return false;
            }

            // Only holder 1 is used as the reference. Example: holder 1 at Y 500 with a step of 6
            // gives a threshold of 494, so Y 494 and above counts as behind.
            if (theCurrentPosition.Y >= this.m_Controller.ToolHolderMagazine[1].Position.Y -
                    this.m_RelativeStepMoveDownY_mm) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates a save movement path for the magazine which is above the magazine position
        /// on the y-axis.
        /// </summary>
        /// <param name="theStartPoint">Current position</param>
        /// <param name="theEndPoint">Position the movement should stop</param>
        /// <param name="theSafePath">If it is calculated a collection of safe positions is returned here. Null if no safe path is needed</param>
        /// <param name="isSafePathNeeded">Is a safe path needed, false if no check must be done</param>
        /// <returns>Error/success state</returns>
        internal override Result createSafePath(
                Point2D theStartPoint,
                Point2D theEndPoint,
                ref List<Point2D> theSafePath,
                out bool isSafePathNeeded) {
            // Delegates to the shared helper for a magazine that sits at high Y.
            return this.createSafePathForMagazineAtHighY(
                    theStartPoint,
                    theEndPoint,
                    ref theSafePath,
                    out isSafePathNeeded);
        }

        /// <summary>
        /// Gets the current change height for lay down
        /// </summary>
        /// <param name="theChangeHeight">Current change height</param>
        /// <returns>Error/success state</returns>
        internal override Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight) {
            // Adds the offset stored by the last pick up to the base magazine height, giving the
            // same height that pickUpFromMagazine used.
            theChangeHeight = this.m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm +
                    this.m_Controller.ActiveToolAdjustedHeight;

            return Result.OK;
        }

        /// <summary>
        /// Called if a tool for safe state is needed.
        /// </summary>
        internal override void ToolForSafeStateNeeded() {
            int currentTool;
            PritalioToolType currentType;

            // A mounted or loaded tool is kept unless it is the laser type. In that case, or with
            // no tool at all, the tool for safe switching off is fetched.
            if (this.m_Controller.ActiveToolId > 0 ||
                    this.m_Controller.CurrentlyLoadedTool != null) {
                // safe tool correct ?
                if (this.m_Controller.Pritalio.Pen.CurrentToolType != PritalioToolType.LASER) {
                    return;
                }
            }

            this.getToolIdForSafeSwitchingOff(out currentTool, out currentType);

            // A safe tool id of 0 or less means none is defined, so no exchange happens.
            if (currentTool > 0) {
                this.ExchangeTool(currentTool, currentType);
            }
        }

        /// <summary>
        /// Gets the offset the safe y axis is moved off the reference hole tool holder before moving to the magazine
        /// </summary>
        /// <param name="theOffset_mm">Offset to apply or null if it cannot be retrieved automatically</param>
        /// <param name="isAutomaticRecognitionPossible">True if the offset was retrieved, false otherwise</param>
        public override void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm, out bool isAutomaticRecognitionPossible) {
            // Always returns the same fixed offset and always reports automatic recognition as
            // possible.
            theOffset_mm = new Point2D(0.0, -9.0);
            isAutomaticRecognitionPossible = true;
        }

        /// <summary>
        /// Checks the tool exchange state and moves the head if it is necessary
        /// </summary>
        /// <returns>OK if all is prepared - otherwise an error result</returns>
        internal override Result CheckToolExchangeState() {
            Result errorCode;
            Result result;

            // Without a controller nothing can be checked, so NONE_INITIALIZED is returned.
            if (this.m_Controller == null) {
                return Result.NONE_INITIALIZED;
            }

            // Interrupted with the clamp closed: the clamp is put into its safe state before Z is
            // referenced. The state itself is not changed back to SAFE in this branch.
            if (this.m_Controller.ToolExchangeState == ToolExchangeState.InMagazineWithClampClosed) {
                errorCode = this.m_Controller.Pritalio.Clamp.CreateSafeStateForClamp();

                if (errorCode != Result.OK) {
                    return errorCode;
                }

                result = this.m_Controller.Pritalio.ZAxis.MoveToReference();

                if (result != Result.OK) {
                    return result;
                }

                return Result.OK;
            }

            // Interrupted with the clamp open: referencing Z lifts the head out, and only then is
            // the state marked SAFE and saved.
            if (this.m_Controller.ToolExchangeState == ToolExchangeState.InMagazineWithClampOpen) {
                result = this.m_Controller.Pritalio.ZAxis.MoveToReference();

                if (result != Result.OK) {
                    return result;
                }

                this.m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
                this.m_Controller.ToolExchange.SaveRestoreConfig();
            }

            return Result.OK;
        }

        /// <summary>
        /// Gets the working area of the machine for the safety check for the camera
        /// </summary>
        /// <returns>OK if this was possible - otherwise an error result</returns>
        internal override Result GetCameraWorkingArea(out Rect2D theWorkingArea_mm) {
            Point2D maxToolHolderOffsetYValue = default(Point2D), currentOffsetValue = default(Point2D);

            // Without a configured working area, a fixed fallback rectangle is used; otherwise a
            // deep copy, so the settings object is not changed.
            if (this.m_Controller.Pritalio.PritalioSettings.WorkingArea_mm == null) {
                // this is the worst general case
                theWorkingArea_mm = new Rect2D(0.0, 999.0, 0.0, 999.0);
            } else {
                theWorkingArea_mm = this.m_Controller.Pritalio.
                        PritalioSettings.
                        WorkingArea_mm.
                        DeepCopy();
            }

            // The minimum corner is extended to include 0 on both axes.
            theWorkingArea_mm.XMin = Math.Min(0.0d, theWorkingArea_mm.XMin);
            theWorkingArea_mm.YMin = Math.Min(0.0d, theWorkingArea_mm.YMin);

            // The camera offset is queried at the maximum corner and at the minimum corner. The
            // smaller X and the larger Y are then combined below.
            this.m_Controller.Pritalio.Movement.GetCameraOffset(
                    new Point2D(theWorkingArea_mm.XMax, theWorkingArea_mm.YMax),
                    ref maxToolHolderOffsetYValue);

            this.m_Controller.Pritalio.Movement.GetCameraOffset(
                    new Point2D(theWorkingArea_mm.XMin, theWorkingArea_mm.YMin),
                    ref currentOffsetValue);

            var cameraOffset = new Point2D(
                    Math.Min(currentOffsetValue.X, maxToolHolderOffsetYValue.X),
                    Math.Max(maxToolHolderOffsetYValue.Y, currentOffsetValue.Y));

            // Only a negative X offset shrinks XMax, by the amount the camera sits on the negative
            // side.
            if (cameraOffset.X < 0) {
                theWorkingArea_mm.XMax = theWorkingArea_mm.XMax + cameraOffset.X;
            }

            var yPosOfMagazine = this.getYPosOfMagazine();

            // With a magazine at positive Y, the area ends 25 mm before it. Example: magazine Y
            // 400 gives YMax 375, and the camera Y offset is then not applied.
            if (yPosOfMagazine > 0) {
                // reduce the working area in front of the magazine
                theWorkingArea_mm.YMax = yPosOfMagazine - 25;
            } else {
                // Without a positive magazine Y, YMax is shifted by the combined camera Y offset
                // instead.
                theWorkingArea_mm.YMax = theWorkingArea_mm.YMax + cameraOffset.Y;
            }

            return Result.OK;
        }
    }
}
