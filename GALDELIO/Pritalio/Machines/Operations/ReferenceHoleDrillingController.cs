using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines.Properties;
using R = GALDELIO.Pritalio.Machines.Properties.Resources;

namespace GALDELIO.Pritalio.Machines.Operations
{
    /// <summary>
    /// This class controls the set-up step reference hole drilling.
    /// </summary>
    public partial class ReferenceHoleDrillingController : SetUpStepController
    {
        #region constants and member variables
        /// <summary>
        /// Value -2 is used as a "magical" number, indicating that a tool must be picked up manually at a certain holder.
        /// </summary>
        public const int PickTool = -2;

        /// <summary>
        /// the dialog in order to display and adjust the reference hole paremeters and to manually call certain operations.
        /// </summary>
        private ReferenceHoleDrillingForm m_Dialog;

        /// <summary>
        /// variable that indicates whether an operation is currently running, so that no further operation is started meanwhile.
        /// </summary>
        private bool m_IsCurrentlyRunning;

        /// <summary>
        /// variable holding helping us to find out if the last started action hasn't been finished, because it was aborted by user.
        /// </summary>
        private bool m_IsAborted;

        private bool m_IsSilent;

        /// <summary>
        /// variable holding helping us to find out if the first reference hole has successfully been drilled.
        /// </summary>
        private bool m_Has1stBeenDrilled;

        /// <summary>
        /// variable holding helping us to find out if the second reference hole has successfully been drilled.
        /// </summary>
        private bool m_Has2ndBeenDrilled;

        /// <summary>
        /// variable that holds the info whether the machine has sinter plate control system.
        /// </summary>
        private bool m_IsSinterPlatePins;

        /// <summary>
        /// a parameters object that stores all relevant information about the execution of the reference hole drilling together.
        /// </summary>
        private ReferenceHoleDrillingParameters m_Parameters;
        #endregion

        #region properties

        /// <summary>
        /// Gets the set-up step of the controller.
        /// </summary>
        /// <value>The set-up step of the controller.</value>
        public override SetUpSteps StepOfController
        {
            get { return SetUpSteps.DrillReferenceHole; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has sinter plate pins.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has sinter plate pins; otherwise, <c>false</c>.
        /// </value>
        public bool IsSinterPlatePins
        {
            get { return this.m_IsSinterPlatePins; }
            set { this.m_IsSinterPlatePins = value; }
        }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public ReferenceHoleDrillingParameters Parameters
        {
            get { return this.m_Parameters; }
            set { this.m_Parameters = value; }
        }

        #endregion

        #region constructor
        /// <summary>
        /// Creates the controller; a silent one has no dialog. updateView runs after the
        /// parameters exist, because it writes the home position and the loaded tool type into them.
        /// </summary>
        public ReferenceHoleDrillingController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio, bool theIsSilent)
            : base(thePritalio)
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
            m_IsAborted = false;
            m_IsCurrentlyRunning = false;
            updateView();
            m_Has1stBeenDrilled = false;
            m_Has2ndBeenDrilled = false;
            m_IsSinterPlatePins = false;
        }

        /// <summary>
        /// Creates and initializes a new instance of the <see cref="ReferenceHoleDrillingController"/> class.
        /// </summary>
        public ReferenceHoleDrillingController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio) : this(thePritalio, false)
        {
        }
        #endregion

        #region methods

        #region events
        /// <summary>
        /// event raised in case of some messages that may have to be passed to the user.
        /// </summary>
        public event EventHandler<ReferenceHoleMessageEventArgs> MessageEvent;

        /// <summary>
        /// raises the message event that the user is getting information on what exactly happened.
        /// If nobody is subscribed, the message is shown directly to the user.
        /// </summary>
        private void fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage theMessage)
        {
            string message;
            string title;
            MessageBoxButtons buttons;
            MessageBoxIcon icon;
            DialogResult result;

            // A subscriber replaces the message box completely. In that case no text is looked up
            // and the depth limiter flag is not touched here.
            if (this.MessageEvent != null)
            {
                this.MessageEvent(this, new ReferenceHoleMessageEventArgs(theMessage));
                return;
            }

            message = this.getMessage(theMessage);
            // Messages with an empty text, currently HoleDrilled, produce no box.
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            title = Resources.TITLE_GENERAL;
            buttons = MessageBoxButtons.OK;
            // Only the depth limiter prompt offers Cancel. Its answer is the only one that changes
            // machine settings.
            if (theMessage == ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMillingDepthLimiter)
            {
                buttons = MessageBoxButtons.OKCancel;
            }

            icon = MessageBoxIcon.Asterisk;
            result = UIHelper.ShowServiceMessageBox(this.m_Dialog, message, title, buttons, icon);

            if (theMessage == ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMillingDepthLimiter)
            {
                if (result == DialogResult.OK)
                {
                    this.Pritalio.PritalioSettings.IsDepthLimiterMounted = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False;
                }
            }
        }

        /// <summary>
        /// gets a message from the ressource manager that can be visualized in case of some errors.
        /// </summary>
        public string getMessage(ReferenceHoleMessageEventArgs.ReferenceHoleMessage theMessage)
        {
            string m;
            object[] args = new object[0];

            switch (theMessage)
            {
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMillingDepthLimiter:
                    m = R.T_REF_HOLES_REMOVE_MDL;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.FirstHoleOutOfRange:
                    m = R.T_REF_HOLES_1st_IS_OUT_OF_RANGE;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveUnderlayPlate_NoStrip:
                    m = R.T_REF_HOLES_REMOVE_UNDERLAY_NOSTRIP;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.WrongToolType:
                    m = R.T_REF_HOLES_WRONG_TOOL;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.SecondHoleOutOfRange:
                    m = R.T_REF_HOLES_2nd_IS_OUT_OF_RANGE;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.InsertRefPins:
                    m = R.T_INSERT_PE_SYSTEM;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorDrillingFirstHole:
                    m = R.T_REF_HOLES_ERROR_1st;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.UnknownOperationCalled:
                    m = R.T_REF_HOLES_OP;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.CleaningToolNeeded:
                    m = R.T_CLEANING_TOOL_NEEDED;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorPickingUpTool:
                    m = R.T_REF_HOLES_TOOL_PICKUP_ERROR;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.HoleDrilled:
                    m = string.Empty;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMaterialAndUnderlayPlate:
                    m = R.T_REF_HOLES_REMOVE_MATERIAL_UNDERLAY;
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorDrillingSecondHole:
                    m = R.T_REF_HOLES_ERROR_2nd;
                    break;

                // Unmapped messages fall back to a generic error text, with the message value
                // passed as the single format argument.
                default:
                    m = R.T_REF_HOLES_ERROR_MESSAGE;
                    args = new object[1];
                    args[0] = theMessage;
                    break;
            }

            return TranslationWrapper.format(m, this, args);
        }
        #endregion

        #region operations
        /// <summary>
        /// Executes an operation called by the UI.
        /// </summary>
        /// <param name="theSender">the sender of the operation: it should actually always be the dialog, because were subscribed to its event.</param>
        /// <param name="theEventArgs">the class that stores the actually chosen operation.</param>
        private void Dialog_OperationCalled(object theSender, ReferenceHoleDrillingOperationsEventArgs theEventArgs)
        {
            this.executeOperation(theEventArgs.Operation);
        }

        /// <summary>
        /// Executes an operation called by the UI. While an operation is running, no other operation is started.
        /// </summary>
        /// <param name="theOperation">the operation to be called.</param>
        private void executeOperation(ReferenceHoleDrillingOperations theOperation)
        {
            switch (theOperation)
            {
                // Close is refused while a drilling run is active, so the dialog cannot be closed
                // in the middle of a run.
                case ReferenceHoleDrillingOperations.Close:
                    // close the dialog, unless an operation is currently running.
                    if (this.m_IsCurrentlyRunning)
                    {
                        return;
                    }

                    if (this.m_Dialog != null)
                    {
                        this.m_Dialog.Close();
                    }
                    return;

                case ReferenceHoleDrillingOperations.DrillBoth:
                    // drill both holes consecutively
                    if (this.m_IsCurrentlyRunning)
                    {
                        return;
                    }

                    Func<Result> executeDrillBoth = new Func<Result>(this.ExecuteDrillBoth);
                    executeDrillBoth();
                    return;

                case ReferenceHoleDrillingOperations.DrillFirst:
                    // drill the first hole
                    if (this.m_IsCurrentlyRunning)
                    {
                        return;
                    }

                    Func<Result> executeDrillFirst = new Func<Result>(this.ExecuteDrillFirst);
                    executeDrillFirst();
                    return;

                case ReferenceHoleDrillingOperations.DrillSecond:
                    // drill the second hole
                    if (this.m_IsCurrentlyRunning)
                    {
                        return;
                    }

                    Func<Result> executeDrillSecond = new Func<Result>(this.ExecuteDrillSecond);
                    executeDrillSecond();
                    return;

                case ReferenceHoleDrillingOperations.MoveFirst:
                    // if we are not busy, move the machine to the reference hole on its home side.
                    if (this.m_IsCurrentlyRunning)
                    {
                        return;
                    }

                    ThreadSafeAccess.ParameterlessVoidFunctionDelegate moveFirst = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(this.executeMoveFirst);
                    moveFirst();
                    return;

                case ReferenceHoleDrillingOperations.MoveSecond:
                    // if we are not busy, move the machine to the reference hole on its opposite to home side.
                    if (this.m_IsCurrentlyRunning)
                    {
                        return;
                    }

                    ThreadSafeAccess.ParameterlessVoidFunctionDelegate moveSecond = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(this.executeMoveSecond);
                    moveSecond();
                    return;

                // Stop is never blocked by m_IsCurrentlyRunning, because it only sets the abort
                // flag that the running operation polls.
                case ReferenceHoleDrillingOperations.Stop:
                    // stop the execution
                    StopDrilling();
                    return;

                // Unknown operations are reported through the machine's message service and do
                // nothing else.
                default:
                    string message = R.T_REF_HOLES_OP + theOperation.ToString();
                    string title = R.T_REF_HOLES_ERROR_MESSAGE;
                    this.Pritalio.EventsAndMessages.ShowMessage(this.Pritalio.InvokableForm, this.Pritalio.ApplicationMainForm, message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        /// <summary>
        /// Stops the current drilling operation.
        /// </summary>
        public void StopDrilling()
        {
            this.m_IsAborted = true;
        }

        /// <summary>
        /// Stopping the step only requests an abort and reports Okay at once, without waiting for
        /// the running operation to end.
        /// </summary>
        internal override Result StopStep()
        {
            this.StopDrilling();
            return Result.Okay;
        }
        #endregion

        #region move to position
        /// <summary>
        /// Executes the moving to an outer reference hole position on the home side.
        /// </summary>
        private void executeMoveFirst()
        {
            if (this.Pritalio != null)
            {
                if (this.Pritalio.IsConnected)
                {
                    // On a full Z axis the head is raised before the XY move, so the tool is not
                    // dragged across the material.
                    if (this.Pritalio.ZAxis.IsFullAxis)
                    {
                        // bring the z axis up
                        this.Pritalio.ZAxis.MoveAbsZ(0d);
                    }

                    // move to first position
                    this.Pritalio.Movement.MoveAbs(this.getPositionForHoleOnHome());
                }
            }
        }

        /// <summary>
        /// Executes the moving to an outer reference hole position on the opposite side to home.
        /// </summary>
        private void executeMoveSecond()
        {
            if (this.Pritalio.ZAxis.IsFullAxis)
            {
                // bring the z axis up
                this.Pritalio.ZAxis.MoveAbsZ(0d);
            }

            // move to second position
            this.Pritalio.Movement.MoveAbs(getPositionForHoleOppositeToHome());
        }
        #endregion

        #region drill one or two holes
        /// <summary>
        /// Executes the reference hole drilling tool is the first or the second hole is supposed to be drilled.
        /// </summary>
        /// <param name="isDrillFirst">Indicates whether the first reference hole is supposed to be drilled.</param>
        /// <param name="isDrillSecond">Indicates whether the second reference hole is supposed to be drilled.</param>
        /// <returns></returns>
        private Result executeDrill(bool isDrillFirst, bool isDrillSecond)
        {
            // Asking for neither hole is rejected before any state changes or any machine motion.
            if (!isDrillFirst && !isDrillSecond)
            {
                return Result.ErrorInvalidParameter;
            }

            // m_IsAborted is reset for each run, so a Stop given between runs does not cancel the
            // next one.
            this.m_IsCurrentlyRunning = true;
            this.m_IsAborted = false;

            try
            {
                Point2D holeOnHome = null;
                Point2D holeOppositeToHome = null;
                Result error;

                // Both positions are checked against the working area before anything moves. An
                // out-of-range hole stops the whole run, even when the other hole would fit. A
                // null working area skips the range check, but a null position is always rejected.
                if (isDrillFirst)
                {
                    holeOnHome = this.getPositionForHoleOnHome();

                    if (holeOnHome == null ||
                        (this.Pritalio.PritalioSettings.WorkingArea_mm != null && !this.Pritalio.PritalioSettings.WorkingArea_mm.IsInside(holeOnHome)))
                    {
                        this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.FirstHoleOutOfRange);
                        return Result.ErrorUnknown;
                    }
                }

                if (isDrillSecond)
                {
                    holeOppositeToHome = this.getPositionForHoleOppositeToHome();

                    if (holeOppositeToHome == null ||
                        (this.Pritalio.PritalioSettings.WorkingArea_mm != null && !this.Pritalio.PritalioSettings.WorkingArea_mm.IsInside(holeOppositeToHome)))
                    {
                        this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.SecondHoleOutOfRange);
                        return Result.ErrorUnknown;
                    }
                }

                this.Pritalio.ProcessingMode = GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.Standard;

                // Stop only sets m_IsAborted. A running motion is never interrupted; the flag is
                // polled between steps, and the run returns ErrorOperationAborted at the next
                // check.
                if (this.m_IsAborted)
                {
                    return Result.ErrorOperationAborted;
                }

                if (this.Pritalio.VacuumCleaner != null)
                {
                    this.Pritalio.VacuumCleaner.ForceSwitchOff();
                }

                // The pause position is approached only when the first hole is part of the run. It
                // comes before the operator prompts about removing the material and the plate.
                if (isDrillFirst)
                {
                    error = this.Pritalio.Movement.MoveToPause();
                    if (error != Result.Okay)
                    {
                        return error;
                    }
                }

                if (this.m_IsAborted)
                {
                    return Result.ErrorOperationAborted;
                }

                // With reference hole stripes and without sinter plate pins, the operator is told
                // to remove the material and the underlay plate. In every other case only the
                // underlay plate is mentioned.
                if (this.Pritalio.HasReferenceHoleStripes && !this.IsSinterPlatePins)
                {
                    // in case that there are some stripes protecting the drilling plate the material and the underlay plate have to be removed
                    this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMaterialAndUnderlayPlate);
                }
                else
                {
                    // inform user about removing the underlay plate.
                    this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveUnderlayPlate_NoStrip);
                }

                // The tool is picked up only after the operator prompt. A failed pick-up returns
                // its own Result, and pickUpReferenceHoleDrillingTool has already reported it.
                error = this.pickUpReferenceHoleDrillingTool();
                if (error != Result.Okay)
                {
                    return error;
                }

                if (this.m_IsAborted)
                {
                    return Result.ErrorOperationAborted;
                }

                if (this.Pritalio.ZAxis.IsFullAxis)
                {
                    this.Pritalio.ZAxis.MoveAbsZ(0d);
                }

                // The operator is asked to remove the milling depth limiter only if the machine
                // cannot drill reference holes with the limiter and the flag is not already False.
                if (!this.Pritalio.SupportsRefHoleDrillingWithMillingDepthLimiter &&
                    this.Pritalio.PritalioSettings.IsDepthLimiterMounted != GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False)
                {
                    this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMillingDepthLimiter);

                    // Outside CPMFC the flag is forced to False here, so only a stop request aborts
                    // at the next check. Under CPMFC the flag becomes False only when the operator
                    // confirms with OK in fireMessageEvent, so Cancel leads to
                    // ErrorOperationAborted.
                    if (this.Pritalio.Host != GALDELIO.CPro2DBase.Machines.Enumerations.HostApplication.CPMFC)
                    {
                        this.Pritalio.PritalioSettings.IsDepthLimiterMounted = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False;
                    }

                    // Under CPMFC with a message subscriber, the flag is not set by
                    // fireMessageEvent. The subscriber must set it itself, or the run aborts here.
                    if (this.m_IsAborted ||
                        this.Pritalio.PritalioSettings.IsDepthLimiterMounted != GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False)
                    {
                        return Result.ErrorOperationAborted;
                    }
                }

                if (this.m_IsAborted)
                {
                    return Result.ErrorOperationAborted;
                }

                // Under CPMFC the loaded tool keeps its own task. Its speeds, depths and working
                // mode are overwritten with the values of a reference-hole dummy task and pushed
                // to the machine. The finally block clears that task again and syncs once more.
                if (this.Pritalio.Host == GALDELIO.CPro2DBase.Machines.Enumerations.HostApplication.CPMFC &&
                    this.Pritalio.ToolController.CurrentlyLoadedTool != null)
                {
                    // take over the parameters of the reference hole drilling tool task
                    ToolTask refHoleTask = new DummyPritalioTask(DummyTools.DummyToolTypes.RefHoleDrill);
                    ToolTask currentTask = this.Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask;

                    currentTask.RotationSpeed = refHoleTask.RotationSpeed;
                    currentTask.RotationSpeedPrecise = refHoleTask.RotationSpeedPrecise;
                    currentTask.ZSpeed = refHoleTask.ZSpeed;
                    currentTask.ZSpeedPrecise = refHoleTask.ZSpeedPrecise;
                    currentTask.ZPenetrationOffset = refHoleTask.ZPenetrationOffset;
                    currentTask.HeadDownTime = refHoleTask.HeadDownTime;
                    currentTask.FeedSpeed = refHoleTask.FeedSpeed;
                    currentTask.MaxLifeCycle = refHoleTask.MaxLifeCycle;
                    currentTask.MaxPenetrationDepth = refHoleTask.MaxPenetrationDepth;
                    currentTask.WorkingMode = refHoleTask.WorkingMode;

                    this.Pritalio.ToolController.SyncToolParameters();
                }

                if (isDrillFirst)
                {
                    // try to drill the first hole
                    error = this.drillHole(holeOnHome, true);
                    if (error != Result.Okay)
                    {
                        return error;
                    }
                }

                // Z is raised between the two holes, so the move to the second hole never happens
                // with the tool down.
                if (this.Pritalio.ZAxis.IsFullAxis)
                {
                    this.Pritalio.ZAxis.MoveAbsZ(0d);
                }

                if (this.m_IsAborted)
                {
                    return Result.ErrorOperationAborted;
                }

                if (isDrillSecond)
                {
                    // try to drill the second hole
                    error = this.drillHole(holeOppositeToHome, false);
                    if (error != Result.Okay)
                    {
                        return error;
                    }
                }

                if (this.m_IsAborted)
                {
                    return Result.ErrorOperationAborted;
                }

                // Only a run that drilled the second hole returns to the pause position. A
                // first-hole-only run ends where drillHole left it.
                if (isDrillSecond)
                {
                    this.Pritalio.Movement.MoveToPause();
                }

                this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.InsertRefPins);

                // Lifetime and flash counters are written only after a fully successful run, and
                // only on machines that support writing to machine memory.
                if (this.Pritalio.SupportsWritingToMachineMemory)
                {
                    this.Pritalio.LifeTimeCounter.WriteValues();
                    this.Pritalio.FlashMemory.WriteCounters(false);
                }

                return Result.Okay;
            }
            finally
            {
                // last unconditional actions
                if (this.Pritalio.Host == GALDELIO.CPro2DBase.Machines.Enumerations.HostApplication.CPMFC &&
                    this.Pritalio.ToolController.CurrentlyLoadedTool != null)
                {
                    this.Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask = null;
                    this.Pritalio.ToolController.SyncToolParameters();
                }

                if (this.Pritalio.ZAxis.IsFullAxis)
                {
                    this.Pritalio.ZAxis.MoveAbsZ(0d);
                }

                this.Pritalio.SpindleMotor.SetRotation(0L);

                if (this.Pritalio.VacuumCleaner != null)
                {
                    this.Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.Off);
                }

                // Outside CPMFC the depth limiter flag is reset to False, as the limiter was removed
                // for the run. Under CPMFC it keeps whatever the operator confirmed.
                if (this.Pritalio.Host != GALDELIO.CPro2DBase.Machines.Enumerations.HostApplication.CPMFC)
                {
                    this.Pritalio.PritalioSettings.IsDepthLimiterMounted = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False;
                }

                // The flag is cleared only here, so executeOperation refuses new operations until
                // this cleanup has run. The parameter check at the top returns before the flag is
                // set, so it never blocks later calls.
                this.m_IsCurrentlyRunning = false;
            }
        }

        /// <summary>
        /// Drills a reference hole at the passed position.
        /// </summary>
        /// <param name="thePosition">the position for drilling the hole.</param>
        /// <param name="theIs1stHole">Indicates whether the first reference hole is supposed to be drilled.</param>
        /// <returns>an enum indicating the success of the operation.</returns>
        private Result drillHole(Point2D thePosition, bool theIs1stHole)
        {
            ReferenceHoleMessageEventArgs.ReferenceHoleMessage errorMessage = theIs1stHole ? ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorDrillingFirstHole : ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorDrillingSecondHole;

            // A failed drilling call reports the hole-specific error message and returns before
            // the spindle is touched. Stopping the spindle is then left to the finally block in
            // executeDrill.
            Result error = this.Pritalio.Drilling.DrillReferenceHole(thePosition);
            if (error != Result.Okay)
            {
                this.fireMessageEvent(errorMessage);
                return error;
            }

            if (this.m_IsAborted)
            {
                return Result.ErrorOperationAborted;
            }

            error = this.Pritalio.SpindleMotor.SwitchOff(true, false);
            if (error != Result.Okay)
            {
                return error;
            }

            // HoleDrilled maps to an empty message, so without a subscriber no box is shown.
            // Subscribers still learn that the hole is done.
            this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.HoleDrilled);

            // remember the position of the drilled hole
            if (theIs1stHole)
            {
                if (this.Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm != null)
                {
                    this.Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm.X = thePosition.X;
                    this.Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm.Y = thePosition.Y;
                }
                else
                {
                    this.Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new Point2D(thePosition.X, thePosition.Y);
                }
            }
            else
            {
                if (this.Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm != null)
                {
                    this.Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm.X = thePosition.X;
                    this.Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm.Y = thePosition.Y;
                }
                else
                {
                    this.Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = new Point2D(thePosition.X, thePosition.Y);
                }
            }

            if (this.m_IsAborted)
            {
                return Result.ErrorOperationAborted;
            }

            if (this.Pritalio.ZAxis.IsFullAxis)
            {
                error = this.Pritalio.ZAxis.MoveAbsZ(0d);
                // NothingToDo counts as success, e.g. when Z is already at 0.
                if (error != Result.Okay && error != Result.NothingToDo)
                {
                    this.fireMessageEvent(errorMessage);
                    return error;
                }
            }

            if (this.m_IsAborted)
            {
                return Result.ErrorOperationAborted;
            }

            // After each hole the head goes to (0,0) before the operator is asked for the cleaning
            // tool.
            error = this.Pritalio.Movement.MoveAbs(0d, 0d);
            if (error != Result.Okay && error != Result.NothingToDo)
            {
                this.fireMessageEvent(errorMessage);
                return error;
            }

            if (this.m_IsAborted)
            {
                return Result.ErrorOperationAborted;
            }

            this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.CleaningToolNeeded);

            if (this.m_IsAborted)
            {
                return Result.ErrorOperationAborted;
            }

            return Result.Okay;
        }
        #endregion

        #region ExecuteDrillBoth/First/Second()
        /// <summary>
        /// Executes drilling of both holes in alternating steps.
        /// </summary>
        /// <returns>The execution result.</returns>
        public Result ExecuteDrillBoth()
        {
            Result result = this.executeDrill(true, true);

            // A failed run clears both drilled flags, even when the first hole may already have
            // been drilled.
            if (result == Result.Okay)
            {
                this.m_LastExecutionResult = ExecutionResult.Succeeded;
                this.m_Has1stBeenDrilled = true;
                this.m_Has2ndBeenDrilled = true;
            }
            else
            {
                this.m_LastExecutionResult = ExecutionResult.Failed;
                this.m_Has1stBeenDrilled = false;
                this.m_Has2ndBeenDrilled = false;
            }

            return result;
        }

        /// <summary>
        /// Executes drilling of the first hole.
        /// </summary>
        /// <returns>The execution result.</returns>
        public Result ExecuteDrillFirst()
        {
            Result result = this.executeDrill(true, false);

            if (result == Result.Okay)
            {
                this.m_Has1stBeenDrilled = true;
            }
            else
            {
                this.m_Has1stBeenDrilled = false;
            }

            // The step counts as succeeded only when both holes have been drilled, possibly in
            // separate runs. Otherwise it is recorded as Aborted, not Failed.
            if (this.m_Has1stBeenDrilled && this.m_Has2ndBeenDrilled)
            {
                this.m_LastExecutionResult = ExecutionResult.Succeeded;
            }
            else
            {
                this.m_LastExecutionResult = ExecutionResult.Aborted;
            }

            return result;
        }

        /// <summary>
        /// Executes drilling of the second hole.
        /// </summary>
        /// <returns>The execution result.</returns>
        public Result ExecuteDrillSecond()
        {
            Result result = this.executeDrill(false, true);

            if (result == Result.Okay)
            {
                this.m_Has2ndBeenDrilled = true;
            }
            else
            {
                this.m_Has2ndBeenDrilled = false;
            }

            // A failed second hole clears only its own flag. The first-hole flag from an earlier
            // run is kept.
            if (this.m_Has1stBeenDrilled && this.m_Has2ndBeenDrilled)
            {
                this.m_LastExecutionResult = ExecutionResult.Succeeded;
            }
            else
            {
                this.m_LastExecutionResult = ExecutionResult.Aborted;
            }

            return result;
        }
        #endregion

        #region pick up
        /// <summary>
        /// Tells whether the reference hole drilling tool is currently in the pen or can be picked up.
        /// </summary>
        public bool IsRefHoleDrillingToolAvailable
        {
            // The null checks mirror the pick-up path. A tool already in the pen is available
            // without looking at the parameters.
            get
            {
                if (this.Pritalio == null) return false;
                if (this.Pritalio.Pen == null) return false;
                if (this.Pritalio.ToolController == null) return false;
                if (this.Pritalio.ToolController.ToolExchange == null) return false;
                if (this.Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING) return true;

                if (this.m_Parameters.Tool != null)
                {
                    if (this.m_Parameters.Tool.ToolClass.Type != GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.TTDYK670) return false;

                    GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange toolChanger =
                        this.Pritalio.ToolController.ToolExchange;

                    int positionOfTool;
                    // An explicit tool is available only if the changer reports a non-negative
                    // spot for it.
                    Result ret = toolChanger.GetSpotWithTool(this.m_Parameters.Tool, out positionOfTool);

                    if (ret != Result.Okay) return false;

                    return positionOfTool >= 0;
                }

                // Without an explicit tool, any non-negative holder counts as available.
                if (this.m_Parameters.HolderWithRefHoleDrillingTool < 0) return false;

                return true;
            }
        }

        /// <summary>
        /// Tries to pick up the reference hole drilling tool.
        /// </summary>
        /// <returns>A value from the Result enum indicating success or not.</returns>
        private Result pickUpReferenceHoleDrillingTool()
        {
            double originalToolPickupOffset = this.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;

            if (this.IsSinterPlatePins)
            {
                // With sinter plate pins the pick-up offset is lowered by 0.5 mm for this pick-up
                // only, e.g. 3.0 becomes 2.5. The finally block puts the saved value back, so the
                // lowered offset never outlives this call.
                this.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = this.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm - 0.5;
            }

            try
            {
                if (this.Pritalio == null)
                {
                    return Result.ErrorServiceNotAvailable;
                }

                if (this.Pritalio.Pen == null)
                {
                    return Result.ErrorServiceNotAvailable;
                }

                // A reference-hole tool already in the pen counts as picked up. No exchange and no
                // depth adjustment then take place.
                if (this.Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING)
                {
                    return Result.Okay;
                }

                Result error;

                // An explicit tool from the parameters takes precedence over the holder number and
                // must be of type TTDYK670.
                if (this.m_Parameters.Tool != null)
                {
                    if (this.m_Parameters.Tool.ToolClass.Type != GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.TTDYK670)
                    {
                        this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.WrongToolType);
                        return Result.ErrorWrongTool;
                    }

                    error = this.Pritalio.ToolController.ExchangeTool(this.m_Parameters.Tool);

                    // An abort during the exchange returns silently. Every other exchange failure
                    // shows ErrorPickingUpTool.
                    if (error == Result.ErrorOperationAborted)
                    {
                        return error;
                    }

                    if (error != Result.Okay)
                    {
                        this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorPickingUpTool);
                        return error;
                    }
                }
                else
                {
                    // The PickTool value (-2) makes lookForTool search the magazine. If no holder
                    // is found, the value stays negative and the pick-up fails below.
                    if (this.m_Parameters.HolderWithRefHoleDrillingTool == ReferenceHoleDrillingController.PickTool)
                    {
                        this.lookForTool();
                    }

                    if (this.m_Parameters.HolderWithRefHoleDrillingTool < 0)
                    {
                        this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorPickingUpTool);
                        return Result.ErrorUnknown;
                    }

                    error = this.Pritalio.ToolController.ExchangeTool(this.m_Parameters.HolderWithRefHoleDrillingTool, PritalioToolType.REFHOLEDRILLING);

                    if (error != Result.Okay)
                    {
                        this.fireMessageEvent(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ErrorPickingUpTool);
                        return error;
                    }

                    // After a holder-based exchange a reference-hole dummy tool is registered as
                    // the loaded tool, so later steps can see a loaded tool.
                    this.Pritalio.ToolController.SetCurrentlyLoadedTool(this.m_Parameters.HolderWithRefHoleDrillingTool, new DummyTools(DummyTools.DummyToolTypes.RefHoleDrill, this.Pritalio));
                }

                if (!this.Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools)
                {
                    return Result.Okay;
                }

                // The depth adjustment passes 4.5 when sinter plate pins are used and -1.0
                // otherwise. It runs only when long-tool adjustment is enabled; otherwise the
                // pick-up ends right after the exchange.
                return this.Pritalio.ToolController.MillingDepthAdjuster.AdjustDepth((this.IsSinterPlatePins == true) ? 4.5 : -1.0);
            }
            finally
            {
                // This runs on every path, including the early returns for a missing Pritalio or
                // pen. The offset changed above is always restored.
                this.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = originalToolPickupOffset;
            }
        }

        /// <summary>
        /// Tries to find the tool holder that holds the reference hole drilling tool.
        /// </summary>
        private void lookForTool()
        {
            // Without automatic tool exchange holder 0 is used.
            if (!this.Pritalio.HasAutoToolExchange)
            {
                this.m_Parameters.HolderWithRefHoleDrillingTool = 0;
                return;
            }

            if (this.Pritalio.PritalioSettings.ToolHolderMagazine == null)
            {
                return;
            }

            if (this.Pritalio.PritalioSettings.ToolHolderMagazine.Count < 1)
            {
                return;
            }

            //now find the position of the desired tool within the tool holder magazine
            for (int i = 1; i <= this.Pritalio.PritalioSettings.ToolHolderMagazine.Count; i++)
            {
                ToolHolderMagazineSpot thms = this.Pritalio.PritalioSettings.ToolHolderMagazine[i];

                // no one is in here so far.
                if (thms == null)
                {
                    continue;
                }

                if (this.Pritalio.ToolController == null || this.Pritalio.ToolController.ToolLibrary == null)
                {
                    // without tool library only the name of the tool can be checked.
                    string toolName = thms.Tool;

                    if (string.IsNullOrEmpty(toolName))
                    {
                        continue;
                    }

                    if (toolName.ToLowerInvariant().Contains("") && toolName.ToLowerInvariant().Contains(""))
                    {
                        this.m_Parameters.HolderWithRefHoleDrillingTool = i;
                        return;
                    }

                    continue;
                }

                string tool_GUID = thms.ToolInstance_GUID;

                if (string.IsNullOrEmpty(tool_GUID))
                {
                    continue;
                }

                // Spots marked as empty or as holding an unknown tool are skipped before the
                // library lookup.
                if ((tool_GUID == ToolController.EmptyToolHolder) || (tool_GUID == ToolController.UnknownToolInToolHolder))
                {
                    continue;
                }

                ToolInstance tool = this.Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(tool_GUID);

                if (tool == null || tool.ToolClass == null)
                {
                    continue;
                }

                // Only a library instance of type TTDYK670 counts as the reference hole drilling
                // tool.
                if (tool.ToolClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.TTDYK670)
                {
                    // we've found a matching instance
                    this.m_Parameters.HolderWithRefHoleDrillingTool = i;
                    return;
                }
            }
        }

        #endregion

        /// <summary>
        /// Calculates the position of the reference hole on the opposite side to home.
        /// </summary>
        /// <returns>The altered position.</returns>
        private Point2D getPositionForHoleOppositeToHome()
        {
            Point2D holeFromHome;

            if (this.Pritalio.MirroringAxis == GALDELIO.CPro2DBase.Machines.Enumerations.MirroringAxisType.MaX)
            {
                // In MaX mirroring the offset to home runs along X and the hole distance is added
                // in X. Example: home (10,20), offset to home 5, orthogonal offset 3, distance 100
                // gives the second hole at (115,23). Otherwise the axes swap and the same numbers
                // give (13,125).
                holeFromHome = (this.m_Parameters.HomePosition_mm + new Point2D(this.m_Parameters.OffsetToHome_mm, this.m_Parameters.OrthogonalOffset_mm))
                     + new Point2D(this.m_Parameters.DistanceOfReferenceHoles_mm, 0d);
            }
            else
            {
                holeFromHome = (this.m_Parameters.HomePosition_mm + new Point2D(this.m_Parameters.OrthogonalOffset_mm, this.m_Parameters.OffsetToHome_mm))
                     + new Point2D(0d, this.m_Parameters.DistanceOfReferenceHoles_mm);
            }

            return holeFromHome;
        }


        /// <summary>
        /// Calculates the position of the reference hole on the home side.
        /// </summary>
        /// <returns>The altered position.</returns>
        private Point2D getPositionForHoleOnHome()
        {
            Point2D holeFromHome;

            // The home-side hole is home plus the offset pair, without the hole distance. Example:
            // home (10,20), offset to home 5, orthogonal offset 3 gives (15,23) in MaX mirroring
            // and (13,25) otherwise.
            if (this.Pritalio.MirroringAxis == GALDELIO.CPro2DBase.Machines.Enumerations.MirroringAxisType.MaX)
            {
                holeFromHome =
                    this.m_Parameters.HomePosition_mm + new Point2D(this.m_Parameters.OffsetToHome_mm, this.m_Parameters.OrthogonalOffset_mm);
            }
            else
            {
                holeFromHome =
                    this.m_Parameters.HomePosition_mm + new Point2D(this.m_Parameters.OrthogonalOffset_mm, this.m_Parameters.OffsetToHome_mm);
            }

            return holeFromHome;
        }

        /// <summary>
        /// stops the spindle and fires the standard 'step done' routine when the dialog is closed.
        /// </summary>
        /// <param name="sender">the window, that sends the event.</param>
        /// <param name="e">the event arguments.</param>
        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the dialog always stops the spindle before the step is reported done.
            this.Pritalio.SpindleMotor.SetRotation(0L);
            this.fireStepDone();
        }

        /// <summary>
        /// updates the parameters and passes them to the dialog.
        /// </summary>
        private void updateView()
        {
            this.m_Parameters.CurrentLoadedToolType = this.Pritalio.Pen.CurrentToolType;

            // A new point is built from the settings' home coordinates, so the parameters get
            // their own object and later edits of HomePosition_mm in the parameters leave the
            // settings object alone.
            this.m_Parameters.HomePosition_mm =
                new Point2D(this.Pritalio.PritalioSettings.HomePosition_mm.X,
                            this.Pritalio.PritalioSettings.HomePosition_mm.Y);

            if (this.m_Dialog != null)
            {
                if (!this.m_Dialog.IsDisposed)
                {
                    this.m_Dialog.Parameters = this.m_Parameters;
                }
            }
        }
        #endregion

        #region callbacks
        /// <summary>
        /// Starts the step.
        /// </summary>
        protected override void startStepCpro(Form theParentForm)
        {
        }

        /// <summary>
        /// Starts the step.
        /// </summary>
        protected override void startStep(Form theParentForm)
        {
            // A new dialog is created only when none exists or the old one is disposed. This keeps
            // the event handlers attached once per dialog, and the busy and abort flags are reset
            // only for a new dialog.
            if (this.m_Dialog == null || this.m_Dialog.IsDisposed)
            {
                this.m_Dialog = new ReferenceHoleDrillingForm();
                this.m_Dialog.OperationCalled += new EventHandler<ReferenceHoleDrillingOperationsEventArgs>(this.Dialog_OperationCalled);
                this.m_Dialog.FormClosed += new FormClosedEventHandler(this.Dialog_FormClosed);
                this.m_IsAborted = false;
                this.m_IsCurrentlyRunning = false;
                this.updateView();
            }

            this.Show(theParentForm);
        }

        /// <summary>
        /// Gets the form that is supposed to represent the dialog.
        /// </summary>
        /// <value>The step dialog.</value>
        protected override Form StepDialog
        {
            get
            {
                return this.m_Dialog;
            }
        }

        /// <summary>
        /// Executes the pre show steps: in this case properly initializing the dialog
        /// </summary>
        protected override void executePreShowSteps()
        {
            // The view is refreshed before every show, so a reused dialog gets the current home
            // position and loaded tool type.
            this.updateView();
        }
        #endregion

        #region classes
        /// <summary>
        /// internal class that eases the processing of the referenc hole drilling events.
        /// </summary>
        public class ReferenceHoleDrillingOperationsEventArgs : EventArgs
        {
            /// <summary>
            /// holds the operation to be processed further on.
            /// </summary>
            private ReferenceHoleDrillingOperations m_Operation;

            /// <summary>
            /// gets or sets the operation to be processed further on.
            /// </summary>
            public ReferenceHoleDrillingOperations Operation
            {
                get { return this.m_Operation; }
                set { this.m_Operation = value; }
            }

            /// <summary>
            /// Creates and initializes a new instance of the <see cref="ReferenceHoleDrillingOperationsEventArgs"/> class.
            /// </summary>
            /// <param name="theOperation">The opertion to be processed.</param>
            public ReferenceHoleDrillingOperationsEventArgs(ReferenceHoleDrillingOperations theOperation)
            {
                this.m_Operation = theOperation;
            }
        }

        #endregion

        #region "ReferenceHoleDrillingControllerOperations" as enum
        /// <summary>
        /// defines the availability of certain reference hole drilling operations when calling the corresponding method.
        /// </summary>
        public enum ReferenceHoleDrillingOperations
        {
            /// <summary>
            /// drills one hole first and then another one.
            /// </summary>
            DrillBoth = 0,

            /// <summary>
            /// drills only the first hole.
            /// </summary>
            DrillFirst = 1,

            /// <summary>
            /// drills only the second hole.
            /// </summary>
            DrillSecond = 2,

            /// <summary>
            /// moves to the first hole in order to check whether the adjustment screws are correctly adjusted.
            /// </summary>
            MoveFirst = 3,

            /// <summary>
            /// moves to the second hole in order to check whether the adjustment screws are correctly adjusted.
            /// </summary>
            MoveSecond = 4,

            /// <summary>
            /// closes the dialog.
            /// </summary>
            Close = 5,

            /// <summary>
            /// stops the currently running operation.
            /// </summary>
            Stop = 6
        }
        #endregion
    }
}
