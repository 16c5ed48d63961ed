/*
 * Runs the set-up step that drills the two reference holes, either through a dialog whose buttons
 * raise operations or silently through the public Execute methods. Every dialog operation passes
 * through executeOperation, and each drill request ends in executeDrill. That method checks both
 * target positions against the working area, prompts the operator, picks up the drilling tool and
 * drills each requested hole through drillHole, while its finally block lifts Z and stops spindle
 * and vacuum. Shared flags tie these together: m_IsCurrentlyRunning blocks new operations during a
 * run, m_IsAborted is polled between steps to end a run early, and the two drilled flags decide
 * the step's recorded outcome. Operator prompts go to MessageEvent subscribers if any exist,
 * otherwise to a built-in message box.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Widgets;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace GALDELIO.Machines.Pritalio.Operations
{
    /// <summary>
    /// Set-up step controller for reference hole drilling; the base class supplies the machine
    /// reference, the recorded execution result and the show and step-done plumbing used here.
    /// </summary>
    public class ReferenceHoleDrillingController : SetUpStepController
    {
        /// <summary>
        /// Requests the dialog can raise; executeOperation maps each value to an action and ignores
        /// drill and move requests while a run is active.
        /// </summary>
        public enum ReferenceHoleDrillingOperations
        {
            DrillBoth,
            DrillFirst,
            DrillSecond,
            MoveFirst,
            MoveSecond,
            Close,
            Stop
        }

        /// <summary>
        /// Carries the requested operation from the dialog's OperationCalled event to
        /// Dialog_OperationCalled.
        /// </summary>
        public class ReferenceHoleDrillingOperationsEventArgs : EventArgs
        {
            ReferenceHoleDrillingOperations m_Operation;
            public ReferenceHoleDrillingOperations Operation
            {
                get { return m_Operation; }
                set { m_Operation = value; }
            }

            public ReferenceHoleDrillingOperationsEventArgs(ReferenceHoleDrillingOperations theOperation)
            {
                m_Operation = theOperation;
            }
        }

        /// <summary>
        /// Stays null in silent mode until startStep builds a dialog; every use checks for null or
        /// disposal first.
        /// </summary>
        ReferenceHoleDrillingForm m_Dialog;
        /// <summary>
        /// True only while executeDrill is inside its try block; the finally block clears it on
        /// every exit path, so a failed run never leaves operations blocked.
        /// </summary>
        bool m_IsCurrentlyRunning;
        /// <summary>
        /// Set by StopDrilling and polled between the machine steps of a run; executeDrill clears
        /// it on entry, so a stop requested while idle has no effect on the next run.
        /// </summary>
        bool m_IsAborted;
        /// <summary>
        /// When true, the constructor builds no dialog, and the step is driven only by the public
        /// Execute methods.
        /// </summary>
        bool m_IsSilent;
        /// <summary>
        /// Together with m_Has2ndBeenDrilled, lets single-hole runs add up to a successful step
        /// once both holes have been drilled, in either order.
        /// </summary>
        bool m_Has1stBeenDrilled;
        bool m_Has2ndBeenDrilled;
        /// <summary>
        /// When true, executeDrill shows the no-strip removal prompt even on machines that have
        /// reference hole strips.
        /// </summary>
        bool m_IsSinterPlatePins;

        public override SetUpSteps StepOfController
        {
            get { return SetUpSteps.DrillReferenceHole; }
        }

        /// <summary>
        /// Holds the home position, offsets, hole distance and tool choice that the position
        /// helpers and tool pick-up read.
        /// </summary>
        ReferenceHoleDrillingParameters m_Parameters;
        /// <summary>
        /// Sentinel holder value: when HolderWithRefHoleDrillingTool equals it and no tool object
        /// is set, pick-up first searches the magazine through lookForTool.
        /// </summary>
        public const Int32 PickTool = -2;

        public bool IsSinterPlatePins
        {
            get
            {
                return m_IsSinterPlatePins;
            }
            set
            {
                m_IsSinterPlatePins = value;
            }
        }

        public ReferenceHoleDrillingParameters Parameters
        {
            get
            {
                return m_Parameters;
            }
            set
            {
                m_Parameters = value;
            }
        }

        /// <summary>
        /// Seeds the hole distance from the machine default and, unless silent, builds the dialog
        /// and wires its operation and close events before updateView pushes the parameters to it.
        /// </summary>
        public ReferenceHoleDrillingController(PritalioController thePritalio, bool theIsSilent)
            :base(thePritalio)
        {
            m_IsSilent = theIsSilent;
            m_Parameters = new ReferenceHoleDrillingParameters();
            m_Parameters.DistanceOfReferenceHoles_mm = thePritalio.ReferenceHoleDistanceDefault_mm;
            if (!m_IsSilent)
            {
                m_Dialog = new ReferenceHoleDrillingForm();
                m_Dialog.OperationCalled += new EventHandler<ReferenceHoleDrillingOperationsEventArgs>(Dialog_OperationCalled);
                m_Dialog.FormClosed += new FormClosedEventHandler(Dialog_FormClosed);
            }
            else
            {
                m_Dialog = null;
            }
            m_IsAborted = false;
            m_IsCurrentlyRunning = false;
            updateView();
            m_Has1stBeenDrilled = false;
            m_Has2ndBeenDrilled = false;
            m_IsSinterPlatePins = false;
        }

        /// <summary>
        /// Dialog-driven form of the constructor.
        /// </summary>
        public ReferenceHoleDrillingController(PritalioController thePritalio) : this(thePritalio, false)
        {
        }

        /// <summary>
        /// Any subscriber replaces the built-in message boxes entirely, including the OK that marks
        /// the depth limiter as removed.
        /// </summary>
        public event EventHandler<ReferenceHoleMessageEventArgs> MessageEvent;

        /// <summary>
        /// Sends a prompt to subscribers if any exist; otherwise translates it and shows a blocking
        /// message box owned by the dialog, skipping the box when the translated text is null or
        /// empty.
        /// </summary>
        private void fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage theMessage)
        {
            if (MessageEvent != null)
            {
                MessageEvent(this, new ReferenceHoleMessageEventArgs(theMessage));
            }
            else
            {
                String lMessageText = getMessage(theMessage);
                if (!String.IsNullOrEmpty(lMessageText))
                {
                    String lMessageCaption = "Reference Hole Drilling Message";
                    MessageBoxButtons lButtons = MessageBoxButtons.OK;
                    // Only the depth limiter prompt offers Cancel. OK records the limiter state as
                    // FALSE, which is the condition executeDrill checks right after the prompt.
                    // Cancel leaves the state unchanged, so the run aborts.
                    if (theMessage == ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMillingDepthLimiter)
                    {
                        lButtons = MessageBoxButtons.OKCancel;
                    }
                    MessageBoxIcon lIcon = MessageBoxIcon.Information;
                    DialogResult lResult = UIHelper.ShowServiceMessageBox(m_Dialog, lMessageText, lMessageCaption, lButtons, lIcon);

                    // Only this prompt writes back a result; every other box is informational, and
                    // its answer is discarded.
                    if (theMessage == ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMillingDepthLimiter)
                    {
                        if (lResult == DialogResult.OK)
                        {
                            m_Pritalio.PritalioSettings.IsDepthLimiterMounted = Core.Client.IContracts.Enumerations.State.TripleState.FALSE;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each message to a translation key, translates it through tr and formats it; only
        /// unlisted values pass an argument, so the enum value fills the {0} slot of the
        /// unknown-message text.
        /// </summary>
        public string getMessage(ReferenceHoleMessageEventArgs.ReferenceHoleMessage theMessage)
        {
            String lMessage;
            // Empty by default so that String.Format has nothing to substitute for the fixed keys.
            object[] lParams = new object[] { };
            switch (theMessage)
            {
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.WrongToolType:
                    lMessage = "MSG_NOT_REF_DRILL_TOOL";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.CleaningToolNeeded:
                    lMessage = "MSG_CLEAN";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorDrillingFirstHole:
                    lMessage = "MSG_ERROR_HOME";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorDrillingSecondHole:
                    lMessage = "MSG_ERROR_OPP";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorPickingUpTool:
                    lMessage = "MSG_ERROR_PICK";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.UnknownOperationCalled:
                    lMessage = "MSG_UNKNOWN_OP";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.HoleDrilled:
                    lMessage = String.Empty;
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMaterialAndUnderlayPlate:
                    lMessage = "MSG_REMOVE_MATERIAL";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveUnderlayPlate_NoStrip:
                    lMessage = "MSG_REMOVE_NO_STRIP";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMillingDepthLimiter:
                    lMessage = "MSG_REMOVE_LIMITER";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.InsertRefPins:
                    lMessage = "MSG_INSERT_PINS";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.FirstHoleOutOfRange:
                    lMessage = "MSG_FIRST_OUT_OF_RANGE";
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.SecondHoleOutOfRange:
                    lMessage = "MSG_SECOND_OUT_OF_RANGE";
                    break;
                default:
                    lMessage = "MSG_UNKNOWN_{0}_";
                    lParams = new object[] { theMessage };
                    break;
            }
            return String.Format(lMessage.tr(this), lParams);
        }

        /// <summary>
        /// Forwards dialog button presses; runs on whatever thread raises the event.
        /// </summary>
        void Dialog_OperationCalled(object theSender, ReferenceHoleDrillingOperationsEventArgs theEventArgs)
        {
            executeOperation(theEventArgs.Operation);
        }

        /// <summary>
        /// Invokes each handler directly and synchronously, so the caller waits until a drill or
        /// move has finished; Stop is always honoured, and Close is refused while a run is active.
        /// </summary>
        private void executeOperation(ReferenceHoleDrillingOperations theOperation)
        {
            switch (theOperation)
            {
                case ReferenceHoleDrillingOperations.DrillBoth:
                    if (!m_IsCurrentlyRunning)
                    {
                        // Do not close the dialog after a call to drilling.
                        UIHelper.ParameterlessResultFunctionDelegate lExecDelegate;
                        lExecDelegate = ExecuteDrillBoth;
                        lExecDelegate();
                    }
                    break;
                case ReferenceHoleDrillingOperations.Stop:
                    StopDrilling();
                    break;
                case ReferenceHoleDrillingOperations.Close:
                    if (!m_IsCurrentlyRunning && m_Dialog != null)
                    {
                        m_Dialog.Close();
                    }
                    break;
                case ReferenceHoleDrillingOperations.MoveFirst:
                    if (!m_IsCurrentlyRunning)
                    {
                        ThreadSafeAccess.ParameterlessVoidFunctionDelegate lMoveFirstDelegate;
                        lMoveFirstDelegate = executeMoveFirst;
                        lMoveFirstDelegate();
                    }
                    break;
                case ReferenceHoleDrillingOperations.MoveSecond:
                    if (!m_IsCurrentlyRunning)
                    {
                        ThreadSafeAccess.ParameterlessVoidFunctionDelegate lMoveSecondDelegate;
                        lMoveSecondDelegate = executeMoveSecond;
                        lMoveSecondDelegate();
                    }
                    break;
                case ReferenceHoleDrillingOperations.DrillFirst:
                    if (!m_IsCurrentlyRunning)
                    {
                        UIHelper.ParameterlessResultFunctionDelegate lDrillFirstDelegate;
                        lDrillFirstDelegate = ExecuteDrillFirst;
                        lDrillFirstDelegate();
                    }
                    break;
                case ReferenceHoleDrillingOperations.DrillSecond:
                    if (!m_IsCurrentlyRunning)
                    {
                        UIHelper.ParameterlessResultFunctionDelegate lDrillSecondDelegate;
                        lDrillSecondDelegate = ExecuteDrillSecond;
                        lDrillSecondDelegate();
                    }
                    break;
                // Reached only by enum values outside the listed members; it reports through the
                // machine's message service rather than getMessage.
                default:
                    this.m_Pritalio.EventsAndMessages.ShowMessage(
                       this.m_Pritalio.InvokableForm,
                       this.m_Pritalio.ApplicationMainForm,
                       "Unknown operation " + theOperation.ToString(),
                       "Error",
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        /// <summary>
        /// Only raises the flag; the active run notices it at its next check and returns
        /// ERROR_ABORTED_DUE_TO_ERROR, after which its finally block makes the machine idle.
        /// </summary>
        public void StopDrilling()
        {
            m_IsAborted = true;
        }

        /// <summary>
        /// Lets the step framework stop a run the same way as the dialog's Stop button.
        /// </summary>
        internal override Result StopStep()
        {
            StopDrilling();
            return Result.OK;
        }

        /// <summary>
        /// Moves to the first hole without drilling; Z is raised to 0 first on full-axis machines
        /// so the head travels clear, and nothing happens when the machine is missing or
        /// disconnected.
        /// </summary>
        void executeMoveFirst()
        {
            if (m_Pritalio != null && m_Pritalio.IsConnected)
            {
                if (m_Pritalio.ZAxis.IsFullAxis) m_Pritalio.ZAxis.MoveAbsZ(0);
                m_Pritalio.Movement.MoveAbs(getPositionForHoleOnHome());
            }
        }

        /// <summary>
        /// Moves to the second hole the same way as executeMoveFirst, but without the connection
        /// check.
        /// </summary>
        void executeMoveSecond()
        {
            if (m_Pritalio.ZAxis.IsFullAxis) m_Pritalio.ZAxis.MoveAbsZ(0);
            m_Pritalio.Movement.MoveAbs(getPositionForHoleOppositeToHome());
        }

        /// <summary>
        /// Core drill sequence shared by the three Execute methods; the order matters because
        /// positions are validated before any motion, the operator clears the table before the tool
        /// is picked up, and the limiter check comes after Z is raised.
        /// </summary>
        Result executeDrill(bool isDrillFirst, bool isDrillSecond)
        {
            // Returns before m_IsCurrentlyRunning is set, so the finally block does not run and
            // the machine is not touched.
            if (!isDrillFirst && !isDrillSecond)
            {
                // At least one of both holes has to be drilled.
                return Result.ERROR_CALL_FAILED;
            }
            m_IsCurrentlyRunning = true;
            m_IsAborted = false;
            // Every return inside, including the early out-of-range ones, passes through the
            // finally block, which raises Z and stops spindle and vacuum.
            try
            {
                // A null position or one outside a configured working area rejects the whole run;
                // with no working area configured, only null is rejected.
                Point2D lHomePos1 = null;
                if (isDrillFirst)
                {
                    lHomePos1 = getPositionForHoleOnHome();
                    if (lHomePos1 == null || (m_Pritalio.PritalioSettings.WorkingArea_mm != null &&
                            !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(lHomePos1)))
                    {
                        fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.FirstHoleOutOfRange);
                        return Result.ERROR_OUT_OF_RANGE;
                    }
                }
                Point2D lHomePos2 = null;
                if (isDrillSecond)
                {
                    lHomePos2 = getPositionForHoleOppositeToHome();
                    if (lHomePos2 == null || (m_Pritalio.PritalioSettings.WorkingArea_mm != null &&
                            !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(lHomePos2)))
                    {
                        fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.SecondHoleOutOfRange);
                        return Result.ERROR_OUT_OF_RANGE;
                    }
                }

                // Switch to sync-mode
                m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;

                // The first abort check, placed before any motion or vacuum change.
                if (m_IsAborted)
                {
                    return Result.ERROR_ABORTED_DUE_TO_ERROR;
                }
                if (m_Pritalio.VacuumCleaner != null) m_Pritalio.VacuumCleaner.ForceSwitchOff();
                // The pause position is reached only when the first hole is requested; a
                // second-hole-only run starts from wherever the head is.
                if (isDrillFirst)
                {
                    Result lMovementResult = m_Pritalio.Movement.MoveToPause();
                    if (lMovementResult != Result.OK)
                    {
                        return lMovementResult;
                    }
                }

                if (m_IsAborted)
                {
                    return Result.ERROR_ABORTED_DUE_TO_ERROR;
                }
                // Picks which removal prompt is shown; both prompts come before the tool pick-up
                // so the operator acts while the head is parked.
                if (m_Pritalio.HasReferenceHoleStripes && !IsSinterPlatePins)
                {
                    fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMaterialAndUnderlayPlate);
                }
                else
                {
                    fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveUnderlayPlate_NoStrip);
                }
                // Leaves the call early if the tool cannot be loaded; pick-up has already shown
                // its own error prompt, except when the exchange itself was aborted.
                Result lResult = pickUpReferenceHoleDrillingTool();
                if (lResult != Result.OK)
                {
                    return lResult;
                }
                if (m_IsAborted)
                {
                    return Result.ERROR_ABORTED_DUE_TO_ERROR;
                }

                if (m_Pritalio.ZAxis.IsFullAxis) m_Pritalio.ZAxis.MoveAbsZ(0);

                // On machines that cannot drill with the limiter, the limiter must be marked
                // removed to go on. If it is not, the operator is prompted. That prompt can set
                // the state only through the built-in message box; a MessageEvent subscriber has
                // to set it itself, or the run aborts here.
                if (!m_Pritalio.SupportsRefHoleDrillingWithMillingDepthLimiter && m_Pritalio.PritalioSettings.IsDepthLimiterMounted != Core.Client.IContracts.Enumerations.State.TripleState.FALSE)
                {
                    fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMillingDepthLimiter);
                    if (m_IsAborted || m_Pritalio.PritalioSettings.IsDepthLimiterMounted != Core.Client.IContracts.Enumerations.State.TripleState.FALSE)
                    {
                        return Result.ERROR_ABORTED_DUE_TO_ERROR;
                    }
                }
                if (m_IsAborted)
                {
                    return Result.ERROR_ABORTED_DUE_TO_ERROR;
                }

                // For this host only, the loaded tool's task is overwritten with the
                // reference-drill values from a dummy task and synced to the machine; the finally
                // block clears the task again.
                if (m_Pritalio.Host == HostApplication.CircuitPro)
                {
                    if (m_Pritalio.ToolController.CurrentlyLoadedTool != null)
                    {
                        DummyPritalioTask lProtoTask = new DummyPritalioTask(DummyTools.DummyToolTypes.RefHoleDrill);
                        m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.RotationSpeed = lProtoTask.RotationSpeed;
                        m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.ZSpeed = lProtoTask.ZSpeed;
                        m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.ZPenetrationOffset = lProtoTask.ZPenetrationOffset;
                        m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.HeadDownTime = lProtoTask.HeadDownTime;
                        m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.FeedSpeed = lProtoTask.FeedSpeed;
                        m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.MaxLifeCycle = lProtoTask.MaxLifeCycle;
                        m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.MaxPenetrationDepth = lProtoTask.MaxPenetrationDepth;
                        m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.WorkingMode = lProtoTask.WorkingMode;
                        m_Pritalio.ToolController.SyncToolParameters();
                    }
                }

                // The first hole is drilled before the second, and each drillHole call parks the
                // head at 0,0 and asks for cleaning before the next one begins.
                if (isDrillFirst)
                {
                    lResult = drillHole(lHomePos1, true);
                    if (lResult != Result.OK)
                    {
                        return lResult;
                    }
                }
                // Raised again so travel to the second hole starts clear of the material.
                if (m_Pritalio.ZAxis.IsFullAxis) m_Pritalio.ZAxis.MoveAbsZ(0);
                if (m_IsAborted)
                {
                    return Result.ERROR_ABORTED_DUE_TO_ERROR;
                }
                if (isDrillSecond)
                {
                    lResult = drillHole(lHomePos2, false);
                    if (lResult != Result.OK)
                    {
                        return lResult;
                    }
                }
                if (m_IsAborted)
                {
                    return Result.ERROR_ABORTED_DUE_TO_ERROR;
                }
                // Only runs that drill the second hole end at the pause position; a first-only run
                // stays at 0,0, where drillHole left it.
                if (isDrillSecond)
                {
                    m_Pritalio.Movement.MoveToPause();
                }
                // Shown only after every requested hole has succeeded, since each failure or abort
                // returns earlier.
                fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.InsertRefPins);
                return Result.OK;
            }
            finally
            {
                // Runs on success, failure, abort and exceptions alike: it clears the temporary
                // tool task, raises Z, stops the spindle, switches the vacuum off and releases the
                // running flag.
                if (m_Pritalio.Host == HostApplication.CircuitPro)
                {
                    if (m_Pritalio.ToolController.CurrentlyLoadedTool != null)
                    {
                        m_Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask = null;
                        m_Pritalio.ToolController.SyncToolParameters();
                    }
                }
                if (m_Pritalio.ZAxis.IsFullAxis) m_Pritalio.ZAxis.MoveAbsZ(0);
                m_Pritalio.SpindleMotor.SetRotation(0);
                if (m_Pritalio.VacuumCleaner != null) m_Pritalio.VacuumCleaner.SetVacuumStatus(Core.Client.IContracts.Enumerations.State.ExhaustState.OFF);
                m_IsCurrentlyRunning = false;
            }
        }

        /// <summary>
        /// Drills at one position, switches the spindle off, records the position as the last
        /// drilled hole, then raises Z and moves to 0,0; drill and move failures show the error
        /// prompt for that hole, while abort returns stay silent.
        /// </summary>
        Result drillHole(Point2D thePosition, bool theIs1stHole)
        {
            ReferenceHoleMessageEventArgs.ReferenceHoleMessage lDrillErrorMsg;
            if (theIs1stHole)
            {
                lDrillErrorMsg = ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorDrillingFirstHole;
            }
            else
            {
                lDrillErrorMsg = ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorDrillingSecondHole;
            }
            Result lResult;
            lResult = m_Pritalio.Drilling.DrillReferenceHole(thePosition);
            if (lResult != Result.OK)
            {
                fireMessageEvent(lDrillErrorMsg);
                return lResult;
            }
            if (m_IsAborted)
            {
                return Result.ERROR_ABORTED_DUE_TO_ERROR;
            }
            // Result of the spindle switch-off is passed back without a prompt.
            lResult = m_Pritalio.SpindleMotor.SwitchOff(true, false);
            if (lResult != Result.OK)
            {
                return lResult;
            }
            fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.HoleDrilled);
            // At the moment, the X and Y values are computed at the beginning.
            // The X and Y values for 1st hole are always the same, if nothing changed.
            // The X and Y values for 2nd hole depends on orthogonal offset.
            if (theIs1stHole)
            {
                // The stored point is created once and then updated in place, so settings always
                // hold the most recent successful position for each hole.
                if (m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm == null)
                {
                    m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new Point2D(thePosition.X, thePosition.Y);
                }
                else
                {
                    m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm.X = thePosition.X;
                    m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm.Y = thePosition.Y;
                }
            }
            else
            {
                if (m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm == null)
                {
                    m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = new Point2D(thePosition.X, thePosition.Y);
                }
                else
                {
                    m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm.X = thePosition.X;
                    m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm.Y = thePosition.Y;
                }
            }
            if (m_IsAborted)
            {
                return Result.ERROR_ABORTED_DUE_TO_ERROR;
            }
            if (m_Pritalio.ZAxis.IsFullAxis)
            {
                lResult = m_Pritalio.ZAxis.MoveAbsZ(0);
                // INFO_NO_VALUE_CHANGE counts as success here as well as for the move to 0,0
                // below.
                if (lResult != Result.OK && lResult != Result.INFO_NO_VALUE_CHANGE)
                {
                    fireMessageEvent(lDrillErrorMsg);
                    return lResult;
                }
            }
            if (m_IsAborted)
            {
                return Result.ERROR_ABORTED_DUE_TO_ERROR;
            }
            lResult = m_Pritalio.Movement.MoveAbs(0, 0);
            if (lResult != Result.OK && lResult != Result.INFO_NO_VALUE_CHANGE)
            {
                fireMessageEvent(lDrillErrorMsg);
                return lResult;
            }
            if (m_IsAborted)
            {
                return Result.ERROR_ABORTED_DUE_TO_ERROR;
            }
            // Shown after every successful hole, including the first of a two-hole run, before the
            // next hole is drilled.
            fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.CleaningToolNeeded);
            if (m_IsAborted)
            {
                return Result.ERROR_ABORTED_DUE_TO_ERROR;
            }
            return Result.OK;
        }

        /// <summary>
        /// Success sets both drilled flags and a Succeeded result; any failure clears both flags,
        /// so an earlier single-hole success no longer counts.
        /// </summary>
        public Result ExecuteDrillBoth()
        {
            Result lResult = executeDrill(true, true);
            if (lResult == Result.OK)
            {
                m_LastExecutionResult = ExecutionResult.Succeeded;
                m_Has1stBeenDrilled = true;
                m_Has2ndBeenDrilled = true;
            }
            else
            {
                m_LastExecutionResult = ExecutionResult.Failed;
                m_Has1stBeenDrilled = false;
                m_Has2ndBeenDrilled = false;
            }
            return lResult;
        }

        /// <summary>
        /// Updates only the first-hole flag, then records Succeeded only when both flags are set;
        /// for example, first OK with no second yet gives Aborted, and a later successful
        /// ExecuteDrillSecond gives Succeeded.
        /// </summary>
        public Result ExecuteDrillFirst()
        {
            Result lResult = executeDrill(true, false);
            if (lResult == Result.OK)
            {
                m_Has1stBeenDrilled = true;
            }
            else
            {
                m_Has1stBeenDrilled = false;
            }
            if (m_Has1stBeenDrilled && m_Has2ndBeenDrilled)
            {
                m_LastExecutionResult = ExecutionResult.Succeeded;
            }
            else
            {
                m_LastExecutionResult = ExecutionResult.Aborted;
            }
            return lResult;
        }

        /// <summary>
        /// Mirror of ExecuteDrillFirst for the second hole; a failed second run clears its flag, so
        /// the step drops back to Aborted even if it had succeeded before.
        /// </summary>
        public Result ExecuteDrillSecond()
        {
            Result lResult = executeDrill(false, true);
            if (lResult == Result.OK)
            {
                m_Has2ndBeenDrilled = true;
            }
            else
            {
                m_Has2ndBeenDrilled = false;
            }
            if (m_Has1stBeenDrilled && m_Has2ndBeenDrilled)
            {
                m_LastExecutionResult = ExecutionResult.Succeeded;
            }
            else
            {
                m_LastExecutionResult = ExecutionResult.Aborted;
            }
            return lResult;
        }

        /// <summary>
        /// Reports whether a run could obtain the tool without changing anything: true if one is
        /// loaded, otherwise it depends on the configured holder or on finding the configured tool
        /// in the exchange.
        /// </summary>
        public Boolean IsRefHoleDrillingToolAvailable
        {
            get
            {
                if (m_Pritalio == null || m_Pritalio.Pen == null ||
                    m_Pritalio.ToolController == null || m_Pritalio.ToolController.ToolExchange == null)
                {
                    return false;
                }
                if (m_Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING)
                {
                    return true;
                }
                else
                {
                    // With no tool object, only a holder index of zero or more counts; a holder
                    // still at PickTool (-2) reports false here, although pick-up would search the
                    // magazine for it.
                    if (m_Parameters.Tool == null)
                    {//if the referenced tool does not have to be present, then we simply check whether there is a holder with ref hole drilling tool -- we do not care about the exchange now.
                        if (m_Parameters.HolderWithRefHoleDrillingTool >= 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (m_Parameters.Tool.ToolClass.Type != Core.Client.IContracts.Enumerations.Type.ToolType.RefHoleTool)
                    {
                        return false;
                    }
                    else
                    {
                        Int32 lCurrentSpot;
                        // A failed lookup and a negative spot both mean the configured tool is not
                        // available.
                        Result lResult = m_Pritalio.ToolController.ToolExchange.GetSpotWithTool(m_Parameters.Tool,
                                                                                                out lCurrentSpot);
                        if (lResult != Result.OK ||
                            lCurrentSpot < 0)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the reference hole drilling tool unless it is already in the spindle, in which
        /// case it returns OK without an exchange or depth adjustment.
        /// </summary>
        Result pickUpReferenceHoleDrillingTool()
        {
            if (m_Pritalio == null || m_Pritalio.Pen == null)
            {
                return Result.ERROR_DATA_MISSING;
            }
            if (m_Pritalio.Pen.CurrentToolType != PritalioToolType.REFHOLEDRILLING)
            {
                // Without a tool object, the holder index decides: PickTool triggers a magazine
                // search, a negative index after that is an error, and any other index is
                // exchanged and registered as a dummy reference drill tool.
                if (m_Parameters.Tool == null)
                {
                    if (m_Parameters.HolderWithRefHoleDrillingTool == PickTool)
                    {
                        lookForTool();
                    }
                    // Still negative when lookForTool found no match or the magazine was empty or
                    // missing, since the search then leaves the PickTool value unchanged.
                    if (m_Parameters.HolderWithRefHoleDrillingTool < 0)
                    {
                        fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorPickingUpTool);
                        return Result.ERROR_OUT_OF_RANGE;
                    }
                    else
                    {
                        Result lExchangeResult = m_Pritalio.ToolController.ExchangeTool(m_Parameters.HolderWithRefHoleDrillingTool, PritalioToolType.REFHOLEDRILLING);
                        if (lExchangeResult != Result.OK)
                        {
                            fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorPickingUpTool);
                            return lExchangeResult;
                        }
                        else
                        {
                            m_Pritalio.ToolController.SetCurrentlyLoadedTool(m_Parameters.HolderWithRefHoleDrillingTool,
                                new DummyTools(DummyTools.DummyToolTypes.RefHoleDrill, m_Pritalio));
                        }
                    }
                }
                else
                {
                    // A configured tool of any other class is refused before the exchange is
                    // started.
                    if (m_Parameters.Tool.ToolClass.Type != Core.Client.IContracts.Enumerations.Type.ToolType.RefHoleTool)
                    {
                        fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.WrongToolType);
                        return Result.ERROR_WRONG_DEVICE_TYPE;
                    }
                    Result lResult = m_Pritalio.ToolController.ExchangeTool(m_Parameters.Tool);
                    // An aborted exchange returns without an error prompt; other failures show the
                    // pick-up error.
                    if (lResult == Result.ERROR_ABORTED_DUE_TO_ERROR)
                    {
                        return lResult;
                    }
                    if (lResult != Result.OK)
                    {
                        fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorPickingUpTool);
                        return lResult;
                    }
                }
                // When long-tool adjustment is on, the adjuster's result becomes the pick-up
                // result, so a failed adjustment stops the run.
                if (m_Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools)
                {
                    Result lAdjustResult = m_Pritalio.ToolController.MillingDepthAdjuster.AdjustDepth(-1);
                    return lAdjustResult;
                }
                return Result.OK;
            }
            else
            {
                return Result.OK;
            }
        }

        /// <summary>
        /// Stores the first matching magazine spot in the holder parameter and returns; without a
        /// match it leaves the holder at PickTool.
        /// </summary>
        void lookForTool()
        {
            // Machines without automatic exchange always use holder 0.
            if (!m_Pritalio.HasAutoToolExchange)
            {
                m_Parameters.HolderWithRefHoleDrillingTool = 0;
                return;
            }
            if (m_Pritalio.PritalioSettings.ToolHolderMagazine == null || m_Pritalio.PritalioSettings.ToolHolderMagazine.Count < 1)
            {
                return;
            }
            // Spots are read with keys 1 through Count inclusive, and empty spots are skipped.
            for (Int32 i = 1; i <= m_Pritalio.PritalioSettings.ToolHolderMagazine.Count; ++i)
            {
                ToolControlling.ToolHolderMagazineSpot lCurrentSpot = m_Pritalio.PritalioSettings.ToolHolderMagazine[i];
                if (lCurrentSpot != null)
                {
                    // Without a tool library, or for any other host, the match is by tool name
                    // containing both search strings, case-insensitively; otherwise it is by the
                    // tool class of the instance found through the spot's GUID.
                    if (m_Pritalio.Host != HostApplication.CircuitPro ||
                        m_Pritalio.ToolController.ToolLibrary == null)
                    {
                        String lToolName = lCurrentSpot.Tool;
                        if (!String.IsNullOrEmpty(lToolName))
                        {
                            if (lToolName.ToLowerInvariant().Contains("drill") &&
                               lToolName.ToLowerInvariant().Contains("2.95"))
                            {
                                m_Parameters.HolderWithRefHoleDrillingTool = i;
                                return;
                            }
                        }
                    }
                    else
                    {
                        String lToolInstanceGUID = lCurrentSpot.ToolInstance_GUID;
                        ToolInstance lToolInstance = m_Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(lToolInstanceGUID);
                        if (lToolInstance != null &&
                            lToolInstance.ToolClass != null &&
                            lToolInstance.ToolClass.Type == Core.Client.IContracts.Enumerations.Type.ToolType.RefHoleTool)
                        {
                            m_Parameters.HolderWithRefHoleDrillingTool = i;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Second hole equals the first hole shifted by the hole distance along the axis chosen by
        /// the mirroring axis; for example, home 10,20, offset to home 5, orthogonal 3, distance
        /// 100 give 115,23 when the axis is Y and 13,125 otherwise.
        /// </summary>
        Point2D getPositionForHoleOppositeToHome()
        {
            Point2D lHomePos;
            if (m_Pritalio.MirroringAxis == Pritalio.State.MirrorAxis.Y)
            {
                lHomePos = m_Parameters.HomePosition_mm +
                    new Point2D(m_Parameters.OffsetToHome_mm, m_Parameters.OrthogonalOffset_mm) +
                    new Point2D(m_Parameters.DistanceOfReferenceHoles_mm, 0);
            }
            else
            {
                lHomePos = m_Parameters.HomePosition_mm +
                    new Point2D(m_Parameters.OrthogonalOffset_mm, m_Parameters.OffsetToHome_mm) +
                    new Point2D(0, m_Parameters.DistanceOfReferenceHoles_mm);
            }
            return lHomePos;
        }

        /// <summary>
        /// Adds the offset to home along X and the orthogonal offset along Y when the axis is Y,
        /// and the reverse otherwise; with home 10,20, offset to home 5 and orthogonal 3 this gives
        /// 15,23 or 13,25.
        /// </summary>
        Point2D getPositionForHoleOnHome()
        {
            Point2D lHomePos;
            if (m_Pritalio.MirroringAxis == Pritalio.State.MirrorAxis.Y)
            {
                lHomePos = m_Parameters.HomePosition_mm + new Point2D(m_Parameters.OffsetToHome_mm, m_Parameters.OrthogonalOffset_mm);
            }
            else
            {
                lHomePos = m_Parameters.HomePosition_mm + new Point2D(m_Parameters.OrthogonalOffset_mm, m_Parameters.OffsetToHome_mm);
            }
            return lHomePos;
        }

        /// <summary>
        /// Closing the dialog ends the step: the spindle is stopped and the framework is told the
        /// step is done.
        /// </summary>
        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_Pritalio.SpindleMotor.SetRotation(0);
            fireStepDone();
        }

        /// <summary>
        /// Copies the loaded tool type and home position from the machine into the parameters and
        /// hands them to a live dialog.
        /// </summary>
        private void updateView()
        {
            m_Parameters.CurrentLoadedToolType = m_Pritalio.Pen.CurrentToolType;
            // Copies into a new point so that later edits to the parameters do not change the home
            // position stored in settings.
            m_Parameters.HomePosition_mm = new Point2D(
                m_Pritalio.PritalioSettings.HomePosition_mm.X, m_Pritalio.PritalioSettings.HomePosition_mm.Y);
            if (m_Dialog != null && !m_Dialog.IsDisposed)
            {
                m_Dialog.Parameters = m_Parameters;
            }
        }

        /// <summary>
        /// Builds a fresh dialog when none exists or the previous one was disposed, resetting the
        /// run flags only in that case, then shows the step through the base class.
        /// </summary>
        protected override void startStep(Form theParentForm)
        {
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new ReferenceHoleDrillingForm();
                m_Dialog.OperationCalled += new EventHandler<ReferenceHoleDrillingOperationsEventArgs>(Dialog_OperationCalled);
                m_Dialog.FormClosed += new FormClosedEventHandler(Dialog_FormClosed);
                m_IsAborted = false;
                m_IsCurrentlyRunning = false;
                updateView();
            }
            this.Show(theParentForm);
        }


        protected override Form StepDialog
        {
            get { return m_Dialog; }
        }

        /// <summary>
        /// Refreshes the parameters just before the dialog is shown, so machine changes made since
        /// construction are picked up.
        /// </summary>
        protected override void executePreShowSteps()
        {
            updateView();
        }
    }
}
