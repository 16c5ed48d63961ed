using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using System.Drawing;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    #region Class BacklashTestController

    /// <summary>
    /// This controller is used to perform backlash tests.
    /// </summary>
    public partial class BacklashTestController : SetUpStepController
    {
        #region Private members

        /// <summary>
        /// The configuration.
        /// </summary>
        private BacklashTestConfig m_Configuration;

        /// <summary>
        /// Boolean value representing whether the test scenario is running.
        /// </summary>
        private bool m_IsScenarioRunning;

        /// <summary>
        /// Boolean value representing whether the test scenario has been aborted.
        /// </summary>
        private bool m_HasScenarioBeenAborted;

        /// <summary>
        /// Boolean value representing whether the scenario has been executed at least once.
        /// </summary>
        private bool m_HasScenarioBeenExecuted;

        /// <summary>
        /// The form.
        /// </summary>
        private BacklashTestForm m_Dialog;

        /// <summary>
        /// The backlash value before the test procedure has started.
        /// </summary>
        private Point2D m_PreviousBacklash;

        #endregion

        #region Protected properties

        /// <summary>
        /// Returns the step done by this controller.
        /// </summary>
        public override SetUpSteps StepOfController { get { return SetUpSteps.TeachBacklash; } }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a boolean value representing whether the test scenario is running.
        /// </summary>
        public bool IsScenarioRunning
        {
            get { return m_IsScenarioRunning; }
            set { m_IsScenarioRunning = value; }
        }

        #endregion

        /// <summary>
        /// Controller for the backlash test.
        /// </summary>
        /// <param name="thePritalio">The pritalio controller.</param>
        public BacklashTestController(PritalioController thePritalio)
            : this(thePritalio, null)
        { }

        /// <summary>
        /// Controller for the backlash test with a configuration that overrides the default values.
        /// </summary>
        /// <param name="thePritalio">The pritalio controller.</param>
        /// <param name="theConfig">The configuration; it is copied, so edits in the dialog do not reach the caller's object.</param>
        public BacklashTestController(PritalioController thePritalio, BacklashTestConfig theConfig)
            : base(thePritalio)
        {
            m_Configuration = theConfig == null ? new BacklashTestConfig() : theConfig.DeepCopy();

            // The backlash always starts from the current machine settings.
            m_Configuration.BacklashX_mm = m_Pritalio.PritalioSettings.BacklashX_mm;
            m_Configuration.BacklashY_mm = m_Pritalio.PritalioSettings.BacklashY_mm;

            m_IsScenarioRunning = false;
            m_HasScenarioBeenAborted = false;
            m_HasScenarioBeenExecuted = false;

            m_Dialog = new BacklashTestForm(this);
            m_Dialog.TestConfig = m_Configuration;
            m_Dialog.FormClosing += Dialog_FormClosing;

            m_PreviousBacklash = null;
        }

        /// <summary>
        /// Executes the steps before the dialog is shown.
        /// </summary>
        protected override void executePreShowSteps()
        {
            m_Dialog.TestConfig = m_Configuration;
        }

        #region Methods

        /// <summary>
        /// Is called if the dialog is closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Accepting writes the edited values to the machine settings. Any other close first
            // restores the values captured when the step started, so the comparison below only
            // sees changes that were actually saved.
            if (m_Dialog.DialogResult == DialogResult.OK)
            {
                SynchronizeBacklashValues();
            }
            else if (m_PreviousBacklash != null)
            {
                m_Configuration.BacklashX_mm = m_PreviousBacklash.X;
                m_Configuration.BacklashY_mm = m_PreviousBacklash.Y;
                // A run has already forwarded and saved the tested values; they are put back.
                if (m_Configuration.BacklashX_mm != m_Pritalio.PritalioSettings.BacklashX_mm ||
                    m_Configuration.BacklashY_mm != m_Pritalio.PritalioSettings.BacklashY_mm)
                {
                    forwardBacklashValues();
                }
            }

            // If the configuration still differs from the machine settings here, the values were
            // not stored, for example after a failed save. The user must confirm before they are
            // lost.
            if (m_Configuration.BacklashX_mm != m_Pritalio.PritalioSettings.BacklashX_mm ||
                m_Configuration.BacklashY_mm != m_Pritalio.PritalioSettings.BacklashY_mm)
            {
                DialogResult questionResult = UIHelper.ShowServiceMessageBox(m_Dialog, m_Dialog,
                    LocalizedStrings.Language.BacklashTestDialog.SpecialWarnings.STR_DiscardChangedBacklashSettings
                        + Environment.NewLine + LocalizedStrings.Language.BacklashTestDialog.SpecialWarnings.STR_DoYouReallyWantToQuit,
                    LocalizedStrings.Language.BacklashTestDialog.SpecialWarnings.STR_PleaseConfirm,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (questionResult == DialogResult.No)
                {
                    // Cancelling keeps the dialog open, and returning skips fireStepDone, so the
                    // step is not reported as finished.
                    e.Cancel = true;
                    return;
                }
            }

            // A run that did not complete both line directions is reported to the workflow as
            // aborted rather than failed once the dialog is closed.
            if (m_LastExecutionResult == ExecutionResult.Failed)
            {
                m_LastExecutionResult = ExecutionResult.Aborted;
            }

            fireStepDone();
        }

        /// <summary>
        /// This function synchronizes the data from the configuration to the controller and the settings.
        /// </summary>
        public void SynchronizeBacklashValues()
        {
            forwardBacklashValues();
            // The step counts as succeeded only if a full BOTH run completed. Saving values
            // without running the test leaves the execution result as it was.
            if (m_HasScenarioBeenExecuted)
            {
                m_LastExecutionResult = ExecutionResult.Succeeded;
            }
        }

        /// <summary>
        /// Transfers the backlash values safely from the page's config object to the backlash controller.
        /// </summary>
        /// <returns>The result is successful if the values were transferred correctly.</returns>
        private Result forwardBacklashValues()
        {
            // The settings object is updated before synchronization. If synchronization or saving
            // fails, it still holds the new values, and the closing check then sees no difference.
            m_Pritalio.PritalioSettings.BacklashX_mm = m_Configuration.BacklashX_mm;
            m_Pritalio.PritalioSettings.BacklashY_mm = m_Configuration.BacklashY_mm;
            
            Result result = SettingSynchronization.SynchronizeBacklashValues(m_Pritalio, m_Pritalio.PritalioSettings);

            if (result != Result.Ok)
            {
                UIHelper.ShowServiceInfo(m_Dialog, m_Dialog, 
                    LocalizedStrings.Language.BacklashTestDialog.SpecialWarnings.STR_SettingSynchronizationFailed + result.ToString(),
                    LocalizedStrings.Language.BacklashTestDialog.SpecialWarnings.STR_Warning);
                return result;
            }
            // A failed save is returned without a message, unlike a failed synchronization.
            result = m_Pritalio.PritalioSettings.SaveSettings();
            if (result != Result.Ok)
            {
                return result;
            }
            else
            {
                return Result.Ok;
            }
        }

        /// <summary>
        /// Sets a value to indicate that the scenario that is currently running should be aborted.
        /// </summary>
        public void AbortScenario()
        {
            // This only raises a flag. RunScenario and millPattern check it between machine
            // commands, so the current move or cut finishes before the run stops.
            m_HasScenarioBeenAborted = true;
        }

        /// <summary>
        /// Is called if the step (workflow) will be cancelled or passed over (because it was blocked).
        /// </summary>
        /// <returns>Returns the result if the step has stopped.</returns>
        internal override Result StopStep()
        {
            AbortScenario();
            return Result.Ok;
        }

        /// <summary>
        /// Runs the backlash test scenario.
        /// </summary>
        public Result RunScenario()
        {
            // A second call while a run is in progress returns Ok immediately instead of starting
            // a parallel run. The state of the running call is left untouched.
            if (m_IsScenarioRunning)
            {
                return Result.Ok;
            }
            // This is reset so that only a run that reaches the end in BOTH mode counts as
            // executed.
            m_HasScenarioBeenExecuted = false;

            // The finally block reads this flag. While it is true, the spindle is switched off and
            // the head is moved to the pause position on every exit path. Paths that exit before
            // anything has moved or cut set it to false.
            bool isMillingActivated = true;
            try
            {
                m_IsScenarioRunning = true;
                m_HasScenarioBeenAborted = false;

                Result result;
                if (!m_Pritalio.Pen.CurrentToolType.IsMillingTool())
                {
                    UIHelper.ShowServiceInfo(m_Dialog, m_Dialog,
                        LocalizedStrings.Language.BacklashTestDialog.SpecialWarnings.STR_StartingPositionIsSet,
                        LocalizedStrings.Language.BacklashTestDialog.SpecialWarnings.STR_PleaseMakeSureThatTheMachineCanMillThe20mmSquareLine);
                    isMillingActivated = false;
                    return Result.WrongTool;
                }
                if (m_HasScenarioBeenAborted)
                {
                    isMillingActivated = false;
                    return Result.Aborted;
                }

                // The values under test are sent to the machine before milling, so the pattern is
                // cut with them.
                result = forwardBacklashValues();
                if (result != Result.Ok)
                {
                    return result;
                }

                result = this.moveToStartPosition();
                if (result != Result.Ok)
                {
                    return result;
                }

                // The spindle is only started, with the tool default or else the mill default,
                // when its expected speed is below 10000 rpm. NotChanged counts as success.
                if (m_Pritalio.SpindleMotor.ExpectedMotorRotation < 10000)
                {
                    if (m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0)
                    {
                        result = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
                    }
                    else
                    {
                        result = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultMotorRotationMill_rpm);
                    }
                    if (result != Result.Ok && result != Result.NotChanged)
                    {
                        return result;
                    }
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }

                if (m_HasScenarioBeenAborted)
                {
                    return Result.Aborted;
                }

                result = m_Pritalio.SynchronizeMachine();
                if (result != Result.Ok)
                {
                    return result;
                }
                // This lets the UI process pending messages, such as the abort button, after the
                // blocking synchronization.
                Application.DoEvents();

                // With a camera fitted, the pattern must be milled where the camera can reach it
                // afterwards. The check only applies when a valid working area with all-positive
                // values was returned.
                if (m_Pritalio.PritalioSettings.Camera.HasCamera == TripleState.True)
                {
                    Rect2D field;
                    result = m_Pritalio.Head.GetWorkingArea(HeadTypes.Camera, out field);
                    if (result == Result.Ok && field != null && field.AreAllValuesPositive() &&
                        !field.IsInside(m_Pritalio.Movement.CurrentPosition_mm))
                    {
                        UIHelper.ShowServiceInfo(m_Dialog, m_Dialog,
                            LocalizedStrings.Language.BacklashTestDialog.SpecialWarnings.STR_PleaseMillTheMarkFirst,
                            LocalizedStrings.Language.BacklashTestDialog.SpecialWarnings.STR_PleaseSetTheBacklashValueInPageStep3StepAndRepeatThisStep);
                        return Result.OutOfWorkingArea;
                    }
                }

                // do the millings
                Point2D centerOfLine;
                result = this.millPattern(ref isMillingActivated, out centerOfLine);
                if (result != Result.Ok)
                {
                    return result;
                }

                // The spindle is stopped normally once milling is done. The forced switch-off in
                // the finally block is kept for error and abort paths.
                m_Pritalio.SpindleMotor.SwitchOff(false, false);

                // prepare Camera check
                if (centerOfLine != null && m_Pritalio.Camera.IsAvailable)
                {
                    // If the camera cannot reach the pattern, the flag stays true so the finally
                    // block parks the machine. On success the head stays over the pattern for
                    // inspection.
                    result = m_Pritalio.Camera.MoveCameraToPosition(centerOfLine);
                    if (result != Result.Ok)
                    {
                        isMillingActivated = true;
                    }
                    else
                    {
                        isMillingActivated = false;

                        // move Z camera
                        m_Pritalio.Camera.FocusController.AutoFocusAroundFocusHeight();
                    }
                }

                // Only BOTH mode marks the run as executed. The single-direction modes never make
                // the step succeed.
                if (m_Configuration.MillingLineMode == BacklashTestMode.BOTH)
                {
                    m_HasScenarioBeenExecuted = true;
                }

                return Result.Ok;                
            }
            finally
            {
                if (isMillingActivated)
                {
                    m_Pritalio.SpindleMotor.SwitchOff(true, true);
                    m_Pritalio.Movement.MoveToPause();
                }
                m_IsScenarioRunning = false;
                // A BOTH run that ended early, through an error or an abort, marks the step as
                // failed. Dialog_FormClosing turns this into Aborted.
                if (m_Configuration.MillingLineMode == BacklashTestMode.BOTH)
                {
                    if (!m_HasScenarioBeenExecuted)
                    {
                        m_LastExecutionResult = ExecutionResult.Failed;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the CPro to the position.
        /// </summary>
        /// <returns>Returns if the movement was successful.</returns>
        private Result moveToStartPosition()
        {
            // The pattern center is taken from the current position after this move, so this fixed
            // point is the center of the first cross.
            return this.m_Pritalio.Movement.MoveAbs(45, 30);
        }

        /// <summary>
        /// Mills the test pattern: the lines towards the center of the line and, if configured, a marking circle.
        /// </summary>
        /// <returns>Returns the result if the mills were successful.</returns>
        private Result millPattern(ref bool theMoveToPauseAfterRun, out Point2D theCenterOfLine)
        {
            Point2D startDrill;
            Result result;

            theCenterOfLine = null;

            if (m_Configuration.MillingLineMode == BacklashTestMode.HORIZONTAL ||
                m_Configuration.MillingLineMode == BacklashTestMode.BOTH)
            {
                // Example: with the center at (45, 30), LineLength_mm = 10 and
                // DirectionToComeFromInStep1_mm = (1, 0), the head approaches (36, 30) and then
                // mills from (35, 30) to (45, 30).
                theCenterOfLine = new Point2D(this.m_Pritalio.Movement.CurrentPosition_mm.X,
                    this.m_Pritalio.Movement.CurrentPosition_mm.Y);

                // do the line milling from the left
                this.m_Pritalio.Movement.MoveAbs(
                    theCenterOfLine.X - m_Configuration.LineLength_mm + m_Configuration.DirectionToComeFromInStep1_mm.X,
                    theCenterOfLine.Y + m_Configuration.DirectionToComeFromInStep1_mm.Y);
                if (m_HasScenarioBeenAborted)
                {
                    return Result.Aborted;
                }

                // The approach point is offset from the line start by the direction vector, so the
                // axis reaches the start moving in a known direction.
                startDrill = new Point2D(theCenterOfLine.X - m_Configuration.LineLength_mm, theCenterOfLine.Y);
                this.m_Pritalio.Milling.MillLine(startDrill, theCenterOfLine);
                if (m_HasScenarioBeenAborted)
                {
                    return Result.Aborted;
                }

                // do the line milling from the right
                this.m_Pritalio.Movement.MoveAbs(
                    theCenterOfLine.X + m_Configuration.LineLength_mm - m_Configuration.DirectionToComeFromInStep1_mm.X,
                    theCenterOfLine.Y - m_Configuration.DirectionToComeFromInStep1_mm.Y);
                if (m_HasScenarioBeenAborted)
                {
                    return Result.Aborted;
                }

                startDrill = new Point2D(theCenterOfLine.X + m_Configuration.LineLength_mm, theCenterOfLine.Y);
                this.m_Pritalio.Milling.MillLine(startDrill, theCenterOfLine);
                if (m_HasScenarioBeenAborted)
                {
                    return Result.Aborted;
                }

                // A diameter of zero or less skips the circle. The circle starts on its radius to
                // the right of the center and makes one full turn of -2π around it.
                if (m_Configuration.MarkingCircleDiameter_mm > 0)
                {
                    // do the circle milling
                    result = this.m_Pritalio.Milling.MillCircle(theCenterOfLine,
                        new Point2D(theCenterOfLine.X + 0.5 * m_Configuration.MarkingCircleDiameter_mm, theCenterOfLine.Y),
                        -2 * Math.PI);
                    if (result != Result.Ok)
                    {
                        // After a circle failure the spindle is switched off here; the finally
                        // block does not move to pause.
                        m_Pritalio.SpindleMotor.SwitchOff(false, false);
                        theMoveToPauseAfterRun = false;
                        return result;
                    }
                    if (m_HasScenarioBeenAborted)
                    {
                        return Result.Aborted;
                    }
                }
            }

            // HORIZONTAL mode ends here. VERTICAL and BOTH go on to the vertical lines.
            if (m_Configuration.MillingLineMode != BacklashTestMode.VERTICAL &&
                m_Configuration.MillingLineMode != BacklashTestMode.BOTH)
            {
                return Result.Ok;
            }

            if (theCenterOfLine == null)
            {
                theCenterOfLine = new Point2D(this.m_Pritalio.Movement.CurrentPosition_mm.X,
                    this.m_Pritalio.Movement.CurrentPosition_mm.Y);
            }
            else
            {
                // move far away
                theCenterOfLine.X = theCenterOfLine.X + (5 + 2 * m_Configuration.LineLength_mm);
            }

            // do the line milling from the top
            this.m_Pritalio.Movement.MoveAbs(
                theCenterOfLine.X + m_Configuration.DirectionToComeFromInStep1_mm.X,
                theCenterOfLine.Y + m_Configuration.LineLength_mm + m_Configuration.DirectionToComeFromInStep1_mm.Y);
            if (m_HasScenarioBeenAborted)
            {
                return Result.Aborted;
            }

            startDrill = new Point2D(theCenterOfLine.X, theCenterOfLine.Y + m_Configuration.LineLength_mm);
            this.m_Pritalio.Milling.MillLine(startDrill, theCenterOfLine);
            if (m_HasScenarioBeenAborted)
            {
                return Result.Aborted;
            }

            // do the line milling from the bottom
            this.m_Pritalio.Movement.MoveAbs(
                theCenterOfLine.X - m_Configuration.DirectionToComeFromInStep1_mm.X,
                theCenterOfLine.Y - m_Configuration.LineLength_mm - m_Configuration.DirectionToComeFromInStep1_mm.Y);
            if (m_HasScenarioBeenAborted)
            {
                return Result.Aborted;
            }

            startDrill = new Point2D(theCenterOfLine.X, theCenterOfLine.Y - m_Configuration.LineLength_mm);
            this.m_Pritalio.Milling.MillLine(startDrill, theCenterOfLine);
            if (m_HasScenarioBeenAborted)
            {
                return Result.Aborted;
            }

            if (m_Configuration.MarkingCircleDiameter_mm > 0)
            {
                // do the circle milling
                result = this.m_Pritalio.Milling.MillCircle(theCenterOfLine,
                    new Point2D(theCenterOfLine.X + 0.5 * m_Configuration.MarkingCircleDiameter_mm, theCenterOfLine.Y),
                    -2 * Math.PI);
                if (result != Result.Ok)
                {
                    m_Pritalio.SpindleMotor.SwitchOff(false, false);
                    theMoveToPauseAfterRun = false;
                    return result;
                }
                if (m_HasScenarioBeenAborted)
                {
                    return Result.Aborted;
                }
            }

            return Result.Ok;
        }

        /// <summary>
        /// Gets or sets the backlash values before the test procedure has started.
        /// </summary>
        public Point2D PreviousBacklash
        {
            get { return m_PreviousBacklash; }
            set { m_PreviousBacklash = value; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Starts the step by opening it in C+Pro.
        /// </summary>
        /// <param name="theParentForm">The parent form.</param>
        protected override void startStepCpro(Form theParentForm)
        {
        }

        /// <summary>
        /// Starts the step.
        /// </summary>
        /// <param name="theParentForm">The parent form.</param>
        protected override void startStep(Form theParentForm)
        {
            // The dialog is shown before the view is updated, because updateView does nothing when
            // there is no dialog or it has been disposed.
            Show(theParentForm);

            this.updateView();

            // These are the values that a non-OK close restores. They are captured once per start,
            // before any test run changes the settings.
            m_PreviousBacklash = new Point2D(m_Pritalio.PritalioSettings.BacklashX_mm, m_Pritalio.PritalioSettings.BacklashY_mm);
            this.moveToStartPosition();
        }

        /// <summary>
        /// Updates the dialog with the current configuration.
        /// </summary>
        private void updateView()
        {
            if (m_Dialog != null && !m_Dialog.IsDisposed)
            {
                // The shown configuration properties depend on the current mode.
                this.m_Configuration.SetBrowsableAttributes(m_Mode);
                this.m_Dialog.TestConfig = m_Configuration;
            }
        }

        /// <summary>
        /// Returns the step dialog used if opened in CPro.
        /// </summary>
        protected override Form StepDialog
        {
            get { return m_Dialog; }
        }

        #endregion
    }

    #endregion
}
