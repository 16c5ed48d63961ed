/*
 * Sets up and runs one machine set-up wizard step that teaches the position of a tool depth
 * sensor. Three start paths create or adopt a dialog that implements ITeachLSCII. Each subscribes
 * m_Form_ActionCalled to the dialog's ActionCalled event, hands the dialog a new
 * TeachLSCToolSensorParameter, parks the axes and initializes them. StopStep unsubscribes the
 * handler again. The handler and the dialog share that parameter object: each action records
 * ActiveAction and ActionFailed in it, drives motion, spindle, camera or settings through the
 * Pritalio controller, and then returns control with UnblockGUI. toolFinder searches the magazine
 * for the tool needed by the pickup action.
 */
using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.Windows.Forms;

using CPro = GALDELIO.CPro2DBase.Machines;
using ProContr = GALDELIO.Pritalio.Machines;
using ToolType = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType;
using GALDELIO.Core.Utility;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Pritalio and Show come from the base class SetUpStepController, and StepDialog exposes
    /// m_Form to it as a Form.
    /// </summary>
    public class TeachLSCToolSensorController : SetUpStepController
    {
        #region ITeachLSCII

        /// <summary>
        /// Interface for the dialog of the LSC tool sensor teaching.
        /// </summary>
        public interface ITeachLSCII
        {
            /// <summary>
            /// LSC parameter for display
            /// </summary>
            TeachLSCToolSensorParameter LSCParameters { set; }

            /// <summary>
            /// No tool present msg
            /// </summary>
            void ToolNotPresent();

            /// <summary>
            /// Update GUI elements
            /// </summary>
            void UpdateGUI();

            /// <summary>
            /// enable GUI elements
            /// </summary>
            void UnblockGUI();

            /// <summary>
            /// read IR fiducial
            /// </summary>
            void ReadFiducialFinished();

            /// <summary>
            /// user triggers an action
            /// </summary>
            event EventHandler<TeachLSCToolSensorParameter.ActionEventArgs> ActionCalled;
        }

        #endregion


        #region private attributes

        /// <summary>
        /// Dialog view this controller is associated with.
        /// </summary>
        private ITeachLSCII m_Form;

        /// <summary>
        /// parameter of LSC dialog
        /// </summary>
        private TeachLSCToolSensorParameter m_LSCParameters;

        #endregion

        #region publid constructor

        /// <summary>
        /// Constructor. Initializes an instance of TeachLSCToolSensorController.
        /// </summary>
        public TeachLSCToolSensorController(ProContr.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }
        #endregion


        #region internal methods

        /// <summary>
        /// Stops the current wizard step.
        /// </summary>
        internal override Result StopStep()
        {
            // Removing a newly built delegate works because delegates compare equal by target and
            // method, so this detaches the subscription made at start. After this, no dialog
            // action reaches the controller until a start method subscribes again. The Exit action
            // calls this method itself.
            this.m_Form.ActionCalled -= new EventHandler<TeachLSCToolSensorParameter.ActionEventArgs>(m_Form_ActionCalled);

            // The unsubscription produces no result of its own, so success is reported
            // unconditionally.
            return Result.NO_ERROR;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Executes special things an implementation of SetUpStepsController has to execute before StepDialog is shown.
        /// </summary>
        protected override void executePreShowSteps()
        { }

        /// <summary>
        /// dialog of this wizard step
        /// </summary>
        protected override Form StepDialog
        {
            // The cast uses as, so a view that implements ITeachLSCII but is not a Form, such as
            // one passed in through startStepCproWizard, yields null here.
            get { return m_Form as Form; }
        }

        /// <summary>
        /// step of this controller
        /// </summary>
        public override SetUpSteps StepOfController { get { return SetUpSteps.TeachLSCToolSensorPosition; } }

        /// <summary>
        /// start LSC dialog
        /// </summary>
        /// <param name="theParentForm"></param>
        protected override void startStep(Form theParentForm)
        {
            Result res;

            //show dialog new
            if (m_Form == null)
            {
                // The dialog is created only once and reused on later starts.
                m_Form = new UI.FormTeachLSCPositionToolSensorDialog();
            }

            // Removing the handler before adding it keeps exactly one subscription, and it is
            // attached again after StopStep has detached it.
            m_Form.ActionCalled -= new EventHandler<TeachLSCToolSensorParameter.ActionEventArgs>(m_Form_ActionCalled);
            m_Form.ActionCalled += new EventHandler<TeachLSCToolSensorParameter.ActionEventArgs>(m_Form_ActionCalled);

            // Every start replaces the parameter object, so values such as MillingDepth_mm or
            // Position_mm from an earlier run do not carry over. The dialog receives this same
            // instance a few lines below.
            m_LSCParameters = new TeachLSCToolSensorParameter();

            // move left axis away from a close sensor position
            if (this.Pritalio.InvertedAxis == ID.AxisID.X)
            {
                // With the X axis inverted, the park point is mirrored to the far side of the soft
                // frame. For an XMax of 300 mm the target is (298, 2); otherwise it is (2, 2).
                res = this.Pritalio.Movement.MoveAbs(new Point2D(this.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax - 2.0, 2.0));
            }
            else
            {
                res = this.Pritalio.Movement.MoveAbs(new Point2D(2.0, 2.0));
            }

            // Axis initialization runs after the park move, starting from the position just
            // reached.
            res = this.Pritalio.Startup.InitializizeAxes();

            // The parameters are handed over before UpdateGUI, so the refresh shows the values of
            // the new object.
            m_Form.LSCParameters = m_LSCParameters;

            this.m_Form.UpdateGUI();

            this.Show(theParentForm);
        }

        /// <summary>
        /// start LSC dialog from CPro
        /// </summary>
        /// <param name="theParentForm"></param>
        protected override void startStepCpro(Form theParentForm)
        {
            // Follows the same sequence as startStep, except that here the handler is attached
            // only in the call that creates the dialog.
            Result res;

            //show dialog new
            if (m_Form == null)
            {
                m_Form = new UI.FormTeachLSCPositionToolSensorDialog();

                m_Form.ActionCalled += new EventHandler<TeachLSCToolSensorParameter.ActionEventArgs>(m_Form_ActionCalled);
            }

            m_LSCParameters = new TeachLSCToolSensorParameter();

            // move left axis away from a close sensor position
            if (this.Pritalio.InvertedAxis == ID.AxisID.X)
            {
                res = this.Pritalio.Movement.MoveAbs(new Point2D(this.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax - 2.0, 2.0));
            }
            else
            {
                res = this.Pritalio.Movement.MoveAbs(new Point2D(2.0, 2.0));
            }

            res = this.Pritalio.Startup.InitializizeAxes();

            m_Form.LSCParameters = m_LSCParameters;

            this.m_Form.UpdateGUI();

            this.Show(theParentForm);
        }

        /// <summary>
        /// start LSC dialog from LSC wizard
        /// </summary>
        /// <param name="theParentForm"></param>
        /// <param name="theOperation"></param>
        protected override void startStepCproWizard(Form theParentForm, ITeachLSCII theOperation)
        {
            // Unlike the other start paths, this one shows no dialog of its own. It adopts the
            // wizard's ITeachLSCII view and wraps the startup motion in fast stop when the
            // conditions below call for it.
            Result res;

            bool fastStopSwitched = false;

            // use the dialog of the wizard
            if (m_Form == null)
            {
                // The wizard's view is taken only when no dialog exists yet; a dialog created by
                // an earlier start path stays in use, and theOperation is then not used.
                m_Form = theOperation;
            }

            // register the event only once
            m_Form.ActionCalled -= new EventHandler<TeachLSCToolSensorParameter.ActionEventArgs>(m_Form_ActionCalled);
            m_Form.ActionCalled += new EventHandler<TeachLSCToolSensorParameter.ActionEventArgs>(m_Form_ActionCalled);

            // fast stop has to be active for the movements
            if (this.Pritalio.ApplicationMode != CPro.Enumerations.ApplicationMode.Stand_alone &&
                this.Pritalio.Host != CPro.Enumerations.HostApplication.CamManager &&
                !this.Pritalio.Cover.IsFastStopActive)
            {
                // The flag records that this method turned fast stop on, so only then is it turned
                // off again. If fast stop was already active, or the application runs stand-alone
                // or under CamManager, its state is left as found.
                fastStopSwitched = true;
                this.Pritalio.Cover.SwitchFastStop(true);
            }

            m_LSCParameters = new TeachLSCToolSensorParameter();

            // move left axis away from a close sensor position
            if (this.Pritalio.InvertedAxis == ID.AxisID.X)
            {
                res = this.Pritalio.Movement.MoveAbs(new Point2D(this.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax - 2.0, 2.0));
            }
            else
            {
                res = this.Pritalio.Movement.MoveAbs(new Point2D(2.0, 2.0));
            }

            res = this.Pritalio.Startup.InitializizeAxes();

            // SynchronizeMachine is called while fast stop is still on, so the switch-off comes
            // after it.
            this.Pritalio.SynchronizeMachine();

            // deactivate fast stop again
            if (fastStopSwitched)
            {
                this.Pritalio.Cover.SwitchFastStop(false);
            }

            // The view gets the new parameters and is refreshed, but no Show call follows on this
            // path.
            this.m_Form.LSCParameters = m_LSCParameters;

            this.m_Form.UpdateGUI();
        }

        /// <summary>
        /// LSC dialog sends an event
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void m_Form_ActionCalled(object theSender, TeachLSCToolSensorParameter.ActionEventArgs theArgs)
        {
            // Each event runs exactly one action to completion. Every case follows the same frame:
            // clear ActionFailed, set ActiveAction to itself, switch fast stop on if needed, do
            // the work and store the action in ActionFailed on any error, synchronize, switch fast
            // stop off, reset ActiveAction to None and call UnblockGUI. An action value not listed
            // in the switch does nothing.
            Result result;
            int toolPosition;
            string guid;
            bool fastStopSwitched;
            bool fiducialFound;
            CPro.Auxiliaries.Camera.FiducialSearchResult searchResult;
            CPro.Auxiliaries.Camera.FiducialSearch fiducialSearch;
            double radius_mm, maxRadius_mm, overlap, toolDiameter_mm;
            Point2D center_mm;

            // fastStopSwitched is set only outside stand-alone mode, when the host is not
            // CamManager and fast stop is currently off. Each moving case then switches fast stop
            // on just before its motion and off after it. ParameterSync and Exit do no motion and
            // ignore the flag.
            fastStopSwitched = false;

            // fast stop has to be active for the movements
            if (this.Pritalio.ApplicationMode != CPro.Enumerations.ApplicationMode.Stand_alone &&
                this.Pritalio.Host != CPro.Enumerations.HostApplication.CamManager &&
                !this.Pritalio.Cover.IsFastStopActive)
            {
                fastStopSwitched = true;
            }

            switch (theArgs.Action)
            {
                // prepare for pickup
                case TeachLSCToolSensorParameter.Actions.Prepare:
                    this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.None;
                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.Prepare;

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(true);
                    }

                    // A failed move only marks Prepare in ActionFailed; synchronization, the fast
                    // stop switch-off and UnblockGUI still run.
                    result = this.Pritalio.Movement.MoveToPause();

                    if (result != Result.NO_ERROR)
                    {
                        this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Prepare;
                    }

                    this.Pritalio.SynchronizeMachine();

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(false);
                    }

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(false);
                    }

                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                    this.m_Form.UnblockGUI();

                    break;

                // pickup tool
                case TeachLSCToolSensorParameter.Actions.PickupTool:

                    this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.None;
                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.PickupTool;

                    // LSC tool is already loaded
                    if (this.Pritalio.ToolController.CurrentlyLoadedTool != null &&
                        this.Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type == ToolType.LSCTool &&
                        this.Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Diameter == 0.4)
                    {
                        // A loaded tool counts only if its type is LSCTool and its diameter equals
                        // exactly 0.4, the same value toolFinder searches for below. The
                        // comparison is exact, so a diameter of 0.40000001 would not match. When
                        // it does match, no exchange happens and only the milling depth is set.
                        if (fastStopSwitched)
                        {
                            this.Pritalio.Cover.SwitchFastStop(true);
                        }

                        // adjust depth
                        result = this.Pritalio.ToolController.MillingDepthAdjuster.AdjustDepth(this.m_LSCParameters.MillingDepth_mm, true);

                        // MillingDepth_mm starts with the value of the new parameter object and
                        // grows by 0.02 after each Drill action.
                        if (result != Result.NO_ERROR)
                        {
                            this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.PickupTool;
                        }

                        this.Pritalio.SynchronizeMachine();

                        if (fastStopSwitched)
                        {
                            this.Pritalio.Cover.SwitchFastStop(false);
                        }

                        this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                        this.m_Form.UnblockGUI();

                        // The return skips the magazine search and the exchange below; the cleanup
                        // before it repeats the end of the case.
                        return;
                    }

                    // find the LSC tool in the toolholder
                    if (!toolFinder(ToolType.LSCTool, 0.4, out toolPosition))
                    {
                        // Without a tool there is no motion, so fast stop was never switched on
                        // and is not switched off. ActionFailed stays None, and the missing tool
                        // is reported only through ToolNotPresent.
                        this.m_Form.ToolNotPresent();

                        this.Pritalio.SynchronizeMachine();

                        this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                        this.m_Form.UnblockGUI();

                        return;
                    }

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(true);
                    }

                    // pickup LSC
                    guid = this.Pritalio.ToolController.ToolHolderMagazine[toolPosition].ToolInstance_GUID;
                    // The instance handed to ExchangeTool is looked up by the GUID of the found
                    // spot. The GUID is read from ToolController.ToolHolderMagazine using the spot
                    // number, counted from 1, that toolFinder returned.
                    result = this.Pritalio.ToolController.ExchangeTool(toolPosition, this.Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(guid));

                    // Depth is adjusted only after a successful exchange; if either step fails,
                    // result carries that error and PickupTool is marked as failed.
                    if (result == Result.NO_ERROR)
                    {
                        // adjust depth
                        result = this.Pritalio.ToolController.MillingDepthAdjuster.AdjustDepth(this.m_LSCParameters.MillingDepth_mm, true);
                    }

                    if (result != Result.NO_ERROR)
                    {
                        this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.PickupTool;
                    }

                    this.Pritalio.SynchronizeMachine();

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(false);
                    }

                    this.Pritalio.SynchronizeMachine();

                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                    this.m_Form.UnblockGUI();

                    break;

                // change height
                case TeachLSCToolSensorParameter.Actions.AdjustTool:
                    
                    this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.None;
                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.AdjustTool;

                    if (this.m_Form != null)
                    {
                        if (fastStopSwitched)
                        {
                            this.Pritalio.Cover.SwitchFastStop(true);
                        }

                        // adjust depth
                        result = this.Pritalio.ToolController.MillingDepthAdjuster.AdjustDepth(this.m_LSCParameters.MillingDepth_mm);

                        // Unlike the pickup case, AdjustDepth is called here without the second
                        // argument, on whatever tool is currently loaded. A failure changes only
                        // ActionFailed.
                        if (result != Result.NO_ERROR)
                        {
                            this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.AdjustTool;
                        }
                    }

                    this.Pritalio.SynchronizeMachine();

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(false);
                    }

                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                    this.m_Form.UnblockGUI();

                    break;

                // move to hit position
                case TeachLSCToolSensorParameter.Actions.MoveToPosition:
                    
                    this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.None;
                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.MoveToPosition;

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(true);
                    }

                    if (this.Pritalio.PritalioSettings.ToolDepthSensor != null)
                    {
                        // The target is the sensor position plus the camera offset, the same point
                        // that Drill and Read use. Without a configured ToolDepthSensor nothing
                        // moves and ActionFailed stays None.
                        result = this.Pritalio.Movement.MoveAbs(this.Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm + this.Pritalio.PritalioSettings.Camera.Offset_mm);

                        if (result != Result.NO_ERROR)
                        {
                            this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.MoveToPosition;
                        }
                    }

                    this.Pritalio.SynchronizeMachine();

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(false);
                    }

                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                    this.m_Form.UnblockGUI();

                    break;

                // start drill
                case TeachLSCToolSensorParameter.Actions.Drill:
                    
                    this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.None;
                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.Drill;

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(true);
                    }

                    if (this.Pritalio.PritalioSettings.ToolDepthSensor != null)
                    {
                        result = this.Pritalio.Movement.MoveAbs(this.Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm + this.Pritalio.PritalioSettings.Camera.Offset_mm);

                        if (result != Result.NO_ERROR)
                        {
                            this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Drill;
                        }
                    }

                    // halt activity if the position was not reached or depth is not adjusted
                    if (this.m_LSCParameters.ActionFailed == TeachLSCToolSensorParameter.Actions.Drill ||
                        this.Pritalio.ToolController.CurrentAdjustedDepthValue_mm < 0)
                    {
                        // Drilling stops here when the move to the sensor failed or when
                        // CurrentAdjustedDepthValue_mm is negative. The spindle has not been
                        // started yet, so only synchronization, fast stop and the GUI need
                        // restoring.
                        this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Drill;

                        this.Pritalio.SynchronizeMachine();

                        if (fastStopSwitched)
                        {
                            this.Pritalio.Cover.SwitchFastStop(false);
                        }

                        this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                        this.m_Form.UnblockGUI();

                        return;
                    }

                    // start milling
                    result = this.Pritalio.SpindleMotor.SetRotation(this.m_LSCParameters.SpindleRotation_rpm);

                    if (result != Result.NO_ERROR)
                    {
                        // A failed spindle start returns before the vacuum, the Z moves and the
                        // depth increment, so MillingDepth_mm is unchanged for the next attempt.
                        this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Drill;

                        if (fastStopSwitched)
                        {
                            this.Pritalio.Cover.SwitchFastStop(false);
                        }

                        this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Drill;

                        this.m_Form.UnblockGUI();

                        return;
                    }

                    // Exhaust is switched on only once the spindle runs, and it is switched off
                    // after the tool has been lifted.
                    this.Pritalio.VacuumCleaner.SetVacuumStatus(State.ExhaustState.On);

                    // move fast close to the sensor, then slow down
                    if (this.Pritalio.PritalioSettings.ToolDepthSensor.SensorPositionZ_mm - 3.0 > 0.0)
                    {
                        // The approach has two stages. For a sensor Z of 5.0 mm the axis first
                        // goes to 2.0 mm, then the Z velocity drops to a tenth of JumpSpeedZ_mm_s,
                        // for example from 50 to 5, for the last 3 mm. If the sensor Z is 3.0 mm
                        // or less, the first move and the slowdown are skipped and the plunge runs
                        // at the current Z velocity.
                        this.Pritalio.ZAxis.MoveAbsZ(this.Pritalio.PritalioSettings.ToolDepthSensor.SensorPositionZ_mm - 3.0);
                        this.Pritalio.MotionIO.SetAxisVelocity(this.Pritalio.ZAxis.ZAxisCode, this.Pritalio.PritalioSettings.JumpSpeedZ_mm_s / 10.0);
                    }

                    // A failed plunge marks Drill but does not stop the case; the spiral below
                    // still runs.
                    if (this.Pritalio.ZAxis.MoveAbsZ(this.Pritalio.PritalioSettings.ToolDepthSensor.SensorPositionZ_mm) != Result.NO_ERROR)
                    {
                        this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Drill;
                    }

                    // This call comes after the plunge, so the reduced velocity set above is in
                    // force for that move only.
                    ProContr.SettingsManagement.SettingSynchronization.setZSpeedValues(this.Pritalio, this.Pritalio.PritalioSettings);

                    // mill a spiral from the sensor center outwards
                    radius_mm = 0.0;
                    maxRadius_mm = 0.5;
                    overlap = 0.25;
                    toolDiameter_mm = this.Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Diameter;
                    center_mm = this.Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm + this.Pritalio.PritalioSettings.Camera.Offset_mm;

                    // Each pass cuts an arc of -2π about center_mm from the current position, then
                    // steps outward until the tool edge reaches maxRadius_mm. With a 0.4 mm tool
                    // the limit is 0.5 - 0.2 = 0.3 mm and the step is 0.2 * 0.75 = 0.15 mm, so
                    // circles are cut at radii 0, 0.15 and 0.3 before the exit test ends the loop.
                    while (true)
                    {
                        result = this.Pritalio.Movement.MoveArcAbsolute(center_mm.X, center_mm.Y, -2.0 * Math.PI);

                        // If toolDiameter_mm is 1.0 or more, the limit is zero or negative, so
                        // only the first arc at the center is cut.
                        if (result != Result.NO_ERROR || radius_mm >= maxRadius_mm - toolDiameter_mm / 2.0)
                        {
                            break;
                        }

                        radius_mm += toolDiameter_mm / 2.0 * (1.0 - overlap);

                        if (radius_mm >= maxRadius_mm - toolDiameter_mm / 2.0)
                        {
                            // Clamping places the last circle exactly on the limit when a step
                            // would overshoot it. With a 0.3 mm tool the radii are 0, 0.1125,
                            // 0.225, 0.3375 and then 0.35 instead of 0.45.
                            radius_mm = maxRadius_mm - toolDiameter_mm / 2.0;
                        }

                        // The result of this synchronization decides, after the outward move,
                        // whether the loop ends with a failure; a failed outward move alone only
                        // marks Drill and the loop continues.
                        result = this.Pritalio.SynchronizeMachine();

                        if (this.Pritalio.Movement.MoveAbs(center_mm.X + radius_mm, center_mm.Y) != Result.NO_ERROR)
                        {
                            this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Drill;
                        }

                        if (result != Result.NO_ERROR)
                        {
                            this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Drill;

                            break;
                        }
                    }

                    // lift tool and stop milling
                    if (this.Pritalio.ZAxis.MoveAbsZ(0.0) != Result.NO_ERROR)
                    {
                        // Lifting to Z 0.0, switching off the exhaust and stopping the spindle run
                        // after the loop even when the plunge or the spiral failed.
                        this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Drill;
                    }

                    this.Pritalio.VacuumCleaner.SetVacuumStatus(State.ExhaustState.Off);
                    this.Pritalio.SpindleMotor.SwitchOff(false, true);

                    // After this synchronization MillingDepth_mm grows by 0.02 mm whether or not
                    // the drilling failed, so a depth of 0.10 becomes 0.12 for the next
                    // AdjustDepth in PickupTool or AdjustTool.
                    this.Pritalio.SynchronizeMachine();

                    // next drilling goes deeper
                    this.m_LSCParameters.MillingDepth_mm += 0.02;

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(false);
                    }

                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                    this.m_Form.UnblockGUI();

                    break;

                // get values of tool sensor
                case TeachLSCToolSensorParameter.Actions.Read:
                    
                    this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.None;
                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.Read;

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(true);
                    }

                    if (this.Pritalio.PritalioSettings.ToolDepthSensor != null)
                    {
                        // look at the sensor with the camera
                        result = this.Pritalio.Camera.MoveCameraToPosition(this.Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm + this.Pritalio.PritalioSettings.Camera.Offset_mm);

                        // A failed camera move marks Read, but autofocus and the fiducial search
                        // still run.
                        if (result != Result.NO_ERROR)
                        {
                            this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.Read;
                        }

                        this.Pritalio.Camera.FocusController.AutoFocus();

                        this.Pritalio.SynchronizeMachine();

                        // get z position of the sensor
                        this.Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm = this.Pritalio.ZAxis.ExpectedZPosition_mm;

                        // LSCZPosition_mm takes the expected Z of ZAxis and adds that of ZAxis1
                        // only when it is positive: 12.0 and 0.5 give 12.5, while 12.0 and -0.5
                        // give 12.0. The value goes straight into PritalioSettings and is stored
                        // when the settings are next saved, for example on Exit.
                        if (this.Pritalio.ZAxis1.ExpectedZPosition_mm > 0.0)
                        {
                            this.Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm += this.Pritalio.ZAxis1.ExpectedZPosition_mm;
                        }

                        fiducialFound = false;
                        searchResult = new CPro.Auxiliaries.Camera.FiducialSearchResult();

                        // search fiducial
                        if (this.Pritalio.Camera.SearchControllerNT is CPro.Auxiliaries.Camera.Imaging_None)
                        {
                            // The SearchController is used only when SearchControllerNT is of type
                            // Imaging_None. Its configuration is set to a circle diameter of 1.0
                            // with bounds 0.8 to 1.5 before SetFiducialValues is called.
                            fiducialSearch = this.Pritalio.Camera.SearchController;

                            fiducialSearch.FiducialSearchConfig.FiducialCircleDiameter = 1.0;
                            fiducialSearch.FiducialSearchConfig.MaxFiducialDiameter = 1.5;
                            fiducialSearch.FiducialSearchConfig.MinFiducialDiameter = 0.8;
                            fiducialSearch.SetFiducialValues();

                            result = fiducialSearch.FindBestFiducial(out fiducialFound, out searchResult);

                            // One retry follows when the first search returns an error or finds
                            // nothing; the outcome of the second search is final.
                            if (result != Result.NO_ERROR || !fiducialFound)
                            {
                                result = fiducialSearch.FindBestFiducial(out fiducialFound, out searchResult);
                            }
                        }
                        else
                        {
                            // This path searches for a filled circle with the fixed values 1.0,
                            // 0.9 and 1.1 and the toolholder fiducial quality from the settings,
                            // also with one retry.
                            result = this.Pritalio.Camera.SearchControllerNT.FindCircle(1.0, 0.9, 1.1, this.Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters.FiducialQuality, CPro.Auxiliaries.Camera.Imaging_Base.CircleType.Filled, CPro.Auxiliaries.Camera.Imaging_Base.AlgoType.Standard, out fiducialFound, out searchResult);

                            if (result != Result.NO_ERROR || !fiducialFound)
                            {
                                result = this.Pritalio.Camera.SearchControllerNT.FindCircle(1.0, 0.9, 1.1, this.Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters.FiducialQuality, CPro.Auxiliaries.Camera.Imaging_Base.CircleType.Filled, CPro.Auxiliaries.Camera.Imaging_Base.AlgoType.Standard, out fiducialFound, out searchResult);
                            }
                        }

                        // Only a found fiducial updates Position_mm and ReadSuccess. A failed
                        // search leaves the values of an earlier Read in place, and ReadSuccess is
                        // never set back to false here.
                        if (fiducialFound)
                        {
                            // get position
                            this.m_LSCParameters.Position_mm = new Point2D(searchResult.PosX, searchResult.PosY);

                            // show read success on GUI
                            this.m_LSCParameters.ReadSuccess = true;
                        }

                        // DoEvents processes pending window messages, so the dialog can repaint
                        // before the handler continues.
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // ReadFiducialFinished is called even when no ToolDepthSensor is configured
                    // and nothing was read. Unlike the other cases, UpdateGUI follows, so the
                    // dialog shows the new position.
                    m_Form.ReadFiducialFinished();

                    if (fastStopSwitched)
                    {
                        this.Pritalio.Cover.SwitchFastStop(false);
                    }

                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                    this.m_Form.UpdateGUI();

                    this.m_Form.UnblockGUI();

                    break;

                // synchronize parameters
                case TeachLSCToolSensorParameter.Actions.ParameterSync:
                    
                    this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.None;
                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.ParameterSync;

                    // adjust settings to edited values
                    if (this.m_LSCParameters.Position_mm.X != -9999.0 && this.m_LSCParameters.Position_mm.Y != -9999.0)
                    {
                        // Position_mm is stored as LSCOffset_mm, LSC is enabled and the settings
                        // are saved only when neither coordinate equals -9999.0. Otherwise this
                        // action changes only the action markers.
                        this.Pritalio.PritalioSettings.ToolDepthSensor.LSCOffset_mm = this.m_LSCParameters.Position_mm;
                        this.Pritalio.PritalioSettings.ToolDepthSensor.EnableLSC = true;
                        this.Pritalio.PritalioSettings.SaveSettings();
                    }

                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                    this.m_Form.UnblockGUI();

                    break;

                // exit dialog
                case TeachLSCToolSensorParameter.Actions.Exit:
                    
                    this.m_LSCParameters.ActionFailed = TeachLSCToolSensorParameter.Actions.None;
                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.Exit;

                    // Settings are saved on exit whether or not ParameterSync ran, which also
                    // stores an LSCZPosition_mm written by Read.
                    this.Pritalio.PritalioSettings.SaveSettings();

                    // StopStep detaches this handler, so no further dialog action reaches the
                    // controller; the remaining lines still update the parameter object and the
                    // form.
                    this.StopStep();

                    this.m_LSCParameters.ActiveAction = TeachLSCToolSensorParameter.Actions.None;

                    this.m_Form.UnblockGUI();

                    break;
            }
        }

        /// <summary>
        /// find a specific tool in the toolholder
        /// </summary>
        /// <param name="theType">tool type to find</param>
        /// <param name="theDiameter_mm">tool diameter to find</param>
        /// <param name="theToolHolderPosition">tool holder position of found tool</param>
        /// <returns>true if a tool was found, otherwise false</returns>
        private bool toolFinder(ToolType theType, double theDiameter_mm, out int theToolHolderPosition)
        {
            ProContr.ToolControlling.ToolHolderMagazineSpot spot;
            String guid;

            ToolInstance tool;

            // The position is set first, so every false return leaves it at -1.
            theToolHolderPosition = -1;

            // Without automatic tool exchange no magazine search is made.
            if (!this.Pritalio.HasAutoToolExchange)
            {
                return false;
            }

            if (this.Pritalio.PritalioSettings.ToolHolderMagazine == null)
            {
                return false;
            }

            if (this.Pritalio.PritalioSettings.ToolHolderMagazine.Count < 1)
            {
                // magazine has no spots
                return false;
            }

            // Spots are addressed 1 through Count, and the first matching spot wins: with a 0.4 mm
            // LSC tool in spots 2 and 4 the result is 2.
            for (int spotId = 1; spotId <= this.Pritalio.PritalioSettings.ToolHolderMagazine.Count; spotId++)
            {
                spot = this.Pritalio.PritalioSettings.ToolHolderMagazine[spotId];

                if (spot == null)
                {
                    continue;
                }

                // This check is inside the loop, so it is reached only once a non-null spot is
                // found; a missing ToolController or ToolLibrary then ends the whole search with
                // false.
                if (this.Pritalio.ToolController == null || this.Pritalio.ToolController.ToolLibrary == null)
                {
                    return false;
                }

                guid = spot.ToolInstance_GUID;

                // Spots with no GUID, or with the EmptyToolHolder or UnknownToolInToolHolder
                // values, are skipped.
                if (String.IsNullOrEmpty(guid) ||
                    guid == ProContr.ToolControlling.ToolController.EmptyToolHolder ||
                    guid == ProContr.ToolControlling.ToolController.UnknownToolInToolHolder)
                {
                    continue;
                }

                // A GUID without a known instance, or an instance without a tool class, is
                // skipped.
                tool = this.Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(guid);

                if (tool == null || tool.ToolClass == null)
                {
                    continue;
                }

                // Both the type and the diameter must match, and the diameter is compared for
                // exact equality.
                if ((tool.ToolClass.Type != theType) || (tool.ToolClass.Diameter != theDiameter_mm))
                {
                    continue;
                }

                theToolHolderPosition = spotId;

                return true;
            }

            return false;
        }
        #endregion
    }
}
