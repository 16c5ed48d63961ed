/*
 * Runs the teach-laser-offset-grid workflow. Execute shows a FormTeachLaserOffsetGrid, and that
 * form's CallOperationClicked events with IDs 0 to 5 do one of three things: switch the
 * UseLaserOffsetGrid setting off or on and save it, start a drill, circle or grid-file step on a
 * PointMeasurementScenarioController, or end the session. Starting a step hides the form. The
 * scenario controller's StepDone event then brings the form back, recreating it if it has been
 * disposed. Form creation and visibility changes go through ThreadSafeAccess.InvokeIfRequired so
 * they run on the form's thread. The m_IsFinished flag is set by ID 5 and cleared by Execute, and
 * while it is set, StepDone events do nothing.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
    using System;
    using System.Windows.Forms;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.EventArgs;
    using GALDELIO.Core.Utility.UI;
    using GALDELIO.CPro2DBase.Machines.Alignment;
    using GALDELIO.CPro2DBase.Machines.Common;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.SettingsManagement;
    using GALDELIO.Pritalio.Machines.UI;

    /// <summary>
    /// Controller for the "Teach Laser Offset Grid" process
    /// </summary>
    internal class TeachLaserOffsetGridController
    {
        /// <summary>
        /// The m_ manual centering delegate
        /// </summary>
        private System.EventHandler<ManualCenteringNeededEventArgs> m_ManualCenteringDelegate;
        /// <summary>
        /// Gets or sets the manual centering delegate.
        /// </summary>
        /// <value>The manual centering delegate.</value>
        public EventHandler<ManualCenteringNeededEventArgs> ManualCenteringDelegate
        {
            get { return this.m_ManualCenteringDelegate; }
            set { this.m_ManualCenteringDelegate = value; }
        }

        #region members

        /// <summary>
        /// The scenario configuration
        /// </summary>
        private readonly PointMeasurementScenario ConfigForTeachLaserOffsetGrid;

        /// <summary>
        /// The is finished
        /// </summary>
        private bool m_IsFinished = false;

        /// <summary>
        /// Controls the drill holes.
        /// </summary>
        private PointMeasurementScenarioController m_ScenarioController;

        /// <summary>
        /// The pritalio
        /// </summary>
        private PritalioController m_Pritalio;

        /// <summary>
        /// The teach laser offset grid form
        /// </summary>
        private FormTeachLaserOffsetGrid m_TeachLaserOffsetGridForm;

        /// <summary>
        /// The dialog closed handler
        /// </summary>
        private FormClosedEventHandler m_DialogClosedHandler;

        #endregion members

        #region constructor-destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TeachLaserOffsetGridController"/> class.
        /// </summary>
        /// <param name="thePritalio"> The current pritalio controller.</param>
        public TeachLaserOffsetGridController(PritalioController thePritalio)
        {
            this.m_Pritalio = thePritalio;
            // The template scenario is built once here. Each new scenario controller later
            // receives a deep copy of it rather than the template itself.
            this.ConfigForTeachLaserOffsetGrid = PointMeasurementScenario.CreateCircleTestScenario(new GridDefinition(new Point2D(10, 10), 7, 5, 50, 50, new Point2D(1, 1), GridDefinition.AdjustOrigin.LowerLeft), 1.5, true, ScenarioMode.TEACH_LASER_OFFSET_GRID);
        }

        #endregion constructor-destructor

        #region methods

        /// <summary>
        /// Createts the controller.
        /// </summary>
        private void createController()
        {
            // Only the first call after the field is cleared builds and configures a controller.
            // Later calls reuse it unchanged, keeping any mode, tab or file data a previous step
            // left on it. IDs 1 and 2 clear the field first; ID 3 does not.
            if (this.m_ScenarioController != null)
            {
                return;
            }

            this.m_ScenarioController = new PointMeasurementScenarioController(this.m_Pritalio);
            // Because the controller works on its own copy, the overrides below never change the
            // template, so every fresh controller starts from the same values.
            this.m_ScenarioController.Configuration = this.ConfigForTeachLaserOffsetGrid.DeepCopy();
            // One drill point with a ring diameter of 0 gives a single point at each grid position
            // rather than a ring of points around it.
            this.m_ScenarioController.Configuration.NumberOfDrillPointsAroundCenter = 1;
            this.m_ScenarioController.Configuration.CircleDiameterOfDrillPointsAroundCenter = 0;

            // StepDone is what re-shows and refreshes the teach form after each step. ID 5
            // detaches this handler again.
            this.m_ScenarioController.StepDone += this.Controller_StepDone;

            this.m_ScenarioController.IsScenarioReadOnly = false;
            this.m_ScenarioController.IsCreateCalibrationReadOnly = false;

            // Tab 2 and mode DRILL_HOLES_FOR_POSITION_CHECK are only initial values. executeDrill,
            // executeLaserCircles and executeCreateGridFile each set their own mode and tab before
            // starting.
            this.m_ScenarioController.SetActiveTab(2);
            this.m_ScenarioController.Configuration.Mode = ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK;
            this.m_ScenarioController.Configuration.FileName = "";
            string scenarioFileName = this.m_ScenarioController.Configuration.FileName;
            this.m_Pritalio.AddPathInformation(ref scenarioFileName);

            this.m_ScenarioController.Configuration.UseAlignmentForCircleTest = false;

            this.m_ScenarioController.Configuration.MirrorCircleCoordinatesOnHomeAxis = false;

            // The working grid replaces the template's grid: 13 by 9 = 117 points, 22.5 mm apart.
            // Starting at (55, 55), the far corner lies at 55 + 12 × 22.5 = 325 in X and 55 + 8 ×
            // 22.5 = 235 in Y.
            this.m_ScenarioController.GridConfiguration.LowerLeftPoint = new Point2D(55, 55);
            this.m_ScenarioController.GridConfiguration.DistanceBetweenPointsX_mm = 22.5;
            this.m_ScenarioController.GridConfiguration.DistanceBetweenPointsY_mm = 22.5;
            this.m_ScenarioController.GridConfiguration.NumberOfPointsX = 13;
            this.m_ScenarioController.GridConfiguration.NumberOfPointsY = 9;
        }

        /// <summary>
        /// Updates the teach laser offset grid form.
        /// </summary>
        private void updateTeachLaserOffsetGridForm()
        {
            // Checked because the form may not exist yet or may already be disposed. UpdateView
            // receives the current UseLaserOffsetGrid value.
            if (this.m_TeachLaserOffsetGridForm != null && !this.m_TeachLaserOffsetGridForm.IsDisposed)
            {
                this.m_TeachLaserOffsetGridForm.UpdateView(this.m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid);
            }
        }

        /// <summary>
        /// Creates the teach laser offset grid form.
        /// </summary>
        private void createTeachLaserOffsetGridForm()
        {
            this.m_TeachLaserOffsetGridForm = new FormTeachLaserOffsetGrid();
            this.m_TeachLaserOffsetGridForm.CallOperationClicked += this.CallOperationClicked;
        }

        /// <summary>
        /// Shows the teach laser offset grid form with its owner or the main form.
        /// </summary>
        private void showTeachLaserOffsetGridForm()
        {
            // Reuses the owner the form already had. If it has none, or that owner is disposed,
            // the pritalio invokable form becomes the owner instead.
            Form owner = this.m_TeachLaserOffsetGridForm.Owner;
            if (owner == null || owner.IsDisposed)
            {
                owner = this.m_Pritalio.InvokableForm;
            }

            this.m_TeachLaserOffsetGridForm.Show(owner);
        }

        /// <summary>
        /// Hides the teach laser offset grid form.
        /// </summary>
        private void hideTeachLaserOffsetGridForm()
        {
            if (this.m_TeachLaserOffsetGridForm != null && !this.m_TeachLaserOffsetGridForm.IsDisposed)
            {
                this.m_TeachLaserOffsetGridForm.Hide();
            }
        }

        /// <summary>
        /// Makes the teach laser offset grid form visible.
        /// </summary>
        private void makeTeachLaserOffsetGridFormVisible()
        {
            if (this.m_TeachLaserOffsetGridForm != null && !this.m_TeachLaserOffsetGridForm.IsDisposed)
            {
                this.m_TeachLaserOffsetGridForm.Visible = true;
            }
        }

        /// <summary>
        /// Closes the teach laser offset grid form.
        /// </summary>
        private void closeTeachLaserOffsetGridForm()
        {
            if (this.m_TeachLaserOffsetGridForm != null && !this.m_TeachLaserOffsetGridForm.IsDisposed)
            {
                // IsClosing is set before Close so that Controller_StepDone, which checks it,
                // neither shows nor refreshes the form while it is closing.
                this.m_TeachLaserOffsetGridForm.IsClosing = true;
                this.m_TeachLaserOffsetGridForm.Close();
                // Clearing the field makes the next Execute create a new form.
                this.m_TeachLaserOffsetGridForm = null;
            }
        }

        /// <summary>
        /// Handles the StepDone event of the Controller control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Controller_StepDone(object sender, System.EventArgs e)
        {
            // After ID 5 ended the session, step notifications are ignored until Execute clears
            // the flag.
            if (this.m_IsFinished)
            {
                return;
            }

            if (this.m_TeachLaserOffsetGridForm != null && this.m_TeachLaserOffsetGridForm.IsClosing)
            {
                return;
            }

            // The form is created through the main invokable form so that it belongs to the UI
            // thread even when StepDone is raised from elsewhere.
            if (this.m_TeachLaserOffsetGridForm == null || this.m_TeachLaserOffsetGridForm.IsDisposed)
            {
                ThreadSafeAccess.InvokeIfRequired(this.m_Pritalio.InvokableForm, this.createTeachLaserOffsetGridForm);
            }

            // Steps run with the form hidden, because CallOperationClicked hides it first. This is
            // therefore the usual point where the form reappears, with its owner chosen by
            // showTeachLaserOffsetGridForm.
            if (!this.m_TeachLaserOffsetGridForm.Visible)
            {
                ThreadSafeAccess.InvokeIfRequired(this.m_TeachLaserOffsetGridForm, this.showTeachLaserOffsetGridForm);
            }

            this.updateTeachLaserOffsetGridForm();
        }

        /// <summary>
        /// Calls the operation clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="IdEventArgs" /> instance containing the event data.</param>
        private void CallOperationClicked(object sender, IdEventArgs e)
        {
            // A null argument carries no ID, so nothing happens, not even hiding the form.
            if (e == null)
            {
                return;
            }

            // The form is hidden for every ID. IDs 0 and 4 show it again at once, IDs 1 to 3 leave
            // it hidden until StepDone, ID 5 closes it, and any other ID leaves it hidden.
            ThreadSafeAccess.InvokeIfRequired(this.m_TeachLaserOffsetGridForm, this.hideTeachLaserOffsetGridForm);

            switch (e.ID)
            {
                case 0:
                    // ID 0 turns the offset grid off, refreshes the view and saves the settings
                    // immediately. ID 4 below does the same with true.
                    this.m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid = false;
                    ThreadSafeAccess.InvokeIfRequired(this.m_TeachLaserOffsetGridForm, this.makeTeachLaserOffsetGridFormVisible);
                    this.updateTeachLaserOffsetGridForm();
                    this.m_Pritalio.PritalioSettings.SaveSettings();
                    return;
                case 1:
                    // IDs 1 and 2 discard the current scenario controller so that createController
                    // builds a fresh one from a new template copy.
                    this.m_ScenarioController = null;
                    this.executeDrill();
                    return;
                case 2:
                    this.m_ScenarioController = null;
                    this.executeLaserCircles();
                    return;
                case 3:
                    // ID 3 keeps the existing controller, so a FileToSaveToWhenDone left by an
                    // earlier drill or circle step can become the calibration input.
                    this.executeCreateGridFile();
                    return;
                case 4:
                    this.m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid = true;
                    ThreadSafeAccess.InvokeIfRequired(this.m_TeachLaserOffsetGridForm, this.makeTeachLaserOffsetGridFormVisible);
                    this.updateTeachLaserOffsetGridForm();
                    this.m_Pritalio.PritalioSettings.SaveSettings();
                    return;
                case 5:
                    // The flag is set first so that any StepDone raised during shutdown returns
                    // early.
                    this.m_IsFinished = true;
                    if (this.m_ScenarioController != null)
                    {
                        // Marks the scenario controller closed and unsubscribes, so it no longer
                        // drives this form.
                        this.m_ScenarioController.IsClosed = true;
                        this.m_ScenarioController.StepDone -= this.Controller_StepDone;
                        this.m_ScenarioController = null;
                    }

                    ThreadSafeAccess.InvokeIfRequired(this.m_TeachLaserOffsetGridForm, this.closeTeachLaserOffsetGridForm);
                    return;
            }
        }

        /// <summary>
        /// Executes the create grid file.
        /// </summary>
        private void executeCreateGridFile()
        {
            string fileName;
            createController();
            this.m_ScenarioController.IsCreateCalibrationReadOnly = false;
            this.m_ScenarioController.CreateCalibrationController.Configuration.CalibrationMode = CreateCalibrationDataParameters.CalibrationSpecialType.Normal;
            this.m_ScenarioController.Configuration.Mode = ScenarioMode.TEACH_LASER_OFFSET_GRID;

            // The output name is the resource pattern filled in with the current full date and
            // time, giving a time-stamped file name.
            fileName = string.Format(Properties.Resources.TEACH_SAVE_NEW_FILE_NAME_STRING, Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime));
            this.m_ScenarioController.CreateCalibrationController.Configuration.OutputFileName = fileName;
            // With AddToCurrentCalibration false, the result is written as its own calibration
            // rather than added to the current one.
            this.m_ScenarioController.CreateCalibrationController.Configuration.AddToCurrentCalibration = false;

            // If no earlier step left a file name, InputFileName keeps whatever value the
            // configuration already holds.
            if (!string.IsNullOrEmpty(this.m_ScenarioController.Configuration.FileToSaveToWhenDone))
            {
                this.m_ScenarioController.CreateCalibrationController.Configuration.InputFileName = this.m_ScenarioController.Configuration.FileToSaveToWhenDone;
            }

            this.m_ScenarioController.CreateCalibrationController.Configuration.DoMirroring = false;
            // Tab 4 is selected for this calibration step, whereas the drill and circle steps use
            // tab 2.
            this.m_ScenarioController.SetActiveTab(4);
            // The hidden teach form is passed to StartStep. It is shown again by
            // Controller_StepDone once the step reports back.
            this.m_ScenarioController.StartStep(this.m_TeachLaserOffsetGridForm, SetUpControllerMode.Advanced);
        }

        /// <summary>
        /// Executes the drill.
        /// </summary>
        private void executeDrill()
        {
            createController();

            // This mode overrides the initial mode that createController set.
            this.m_ScenarioController.Configuration.Mode = ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID;
            this.m_ScenarioController.SetActiveTab(2);
            this.m_ScenarioController.StartStep(this.m_TeachLaserOffsetGridForm, SetUpControllerMode.Advanced);
        }

        /// <summary>
        /// Executes the laser.
        /// </summary>
        private void executeLaserCircles()
        {
            createController();

            // Same sequence as executeDrill, but with the circle-milling mode.
            this.m_ScenarioController.Configuration.Mode = ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST;
            this.m_ScenarioController.SetActiveTab(2);
            this.m_ScenarioController.StartStep(this.m_TeachLaserOffsetGridForm, SetUpControllerMode.Advanced);
        }

        /// <summary>
        /// Executes the specified parent.
        /// </summary>
        /// <param name="theParent">The parent.</param>
        /// <returns>Result.</returns>
        public Result Execute(Form theParent)
        {
            // Clearing the flag re-enables StepDone handling after an earlier session ended with
            // ID 5.
            this.m_IsFinished = false;

            if (this.m_TeachLaserOffsetGridForm == null || this.m_TeachLaserOffsetGridForm.IsDisposed)
            {
                // Created through the invokable form for the same thread reason as in
                // Controller_StepDone.
                ThreadSafeAccess.InvokeIfRequired(this.m_Pritalio.InvokableForm, this.createTeachLaserOffsetGridForm);
            }

            if (!this.m_TeachLaserOffsetGridForm.Visible)
            {
                // Here the caller's form is the owner, rather than the owner rule in
                // showTeachLaserOffsetGridForm.
                ThreadSafeAccess.InvokeIfRequired(this.m_TeachLaserOffsetGridForm, () => this.m_TeachLaserOffsetGridForm.Show(theParent));
            }

            // Removing before adding keeps a single subscription when Execute is called again on
            // the same form. Removing a handler that is not attached has no effect.
            this.m_TeachLaserOffsetGridForm.FormClosed -= this.m_DialogClosedHandler;
            this.m_TeachLaserOffsetGridForm.FormClosed += this.m_DialogClosedHandler;

            this.updateTeachLaserOffsetGridForm();

            // Returns Ok at once, because the workflow continues through form events rather than
            // blocking here.
            return Result.Ok;
        }
        #endregion methods
    }
}
