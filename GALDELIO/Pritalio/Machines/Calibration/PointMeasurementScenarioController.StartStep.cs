namespace GALDELIO.Pritalio.Machines.Calibration
{
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.Pritalio.Machines.UI;
    using System.Windows.Forms;

    /// <summary>
    /// The controller class of the calibration dialog.
    /// </summary>
    public partial class PointMeasurementScenarioController : SetUpStepController
    {
        #region Methods

        /// <summary>
        /// Sets the active tab. The only workflow to set to the correct tab upon view automatisms.
        /// </summary>
        /// <param name="theTabPage">The current active tab.</param>
        internal void SetActiveTab(int theTabPage)
        {
            // The form may be absent or already disposed, so only a live form is told to switch
            // tabs; calling into a disposed form would throw.
            if (this.m_Form != null && !this.m_Form.IsDisposed)
            {
                //need to check if the m_Form is already initialized
                this.m_Form.SetActiveTab(theTabPage);
            }

            // The tab is stored even without a form, so a form created later can still open on the
            // requested tab.
            this.m_ActiveTab = theTabPage;
        }

        /// <summary>
        /// Executes everything on the 2D Controller Thread.
        /// </summary>
        /// <param name="theParentForm">The form where to appear at.</param>
        protected override void startStepCpro(Form theParentForm)
        {
        }

        /// <summary>
        /// Starts the step in the wizard.
        /// </summary>
        /// <param name="theParentForm">the parent form</param>
        protected override void startStep(Form theParentForm)
        {
            if (this.m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK &&
                this.Pritalio.Host == GALDELIO.CPro2DBase.Machines.Enumerations.HostApplication.PritalioProto)
            {
                // The laser head is selected only for the circle test check when the host is
                // PritalioProto; other modes and hosts leave the head unchanged.
                this.Pritalio.Head.SetActiveHead(HeadTypes.Laser, false);
            }

            if (this.m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
            {
                this.setFiducialDiameter();
            }

            this.Show(theParentForm);

            this.UpdateView();

            if (this.m_Configuration.Mode == ScenarioMode.SpindleX ||
                this.m_Configuration.Mode == ScenarioMode.SpindleY)
            {
                if (this.Pritalio.Settings.Camera.ShowCameraDialog != TripleState.False &&
                    this.Pritalio.DefaultCameraAvailability != OptionState.NotAvailable)
                {
                    // The setting is set to False before the dialog opens, so the camera dialog is
                    // shown only once rather than on every start of this step.
                    this.Pritalio.Settings.Camera.ShowCameraDialog = TripleState.False;
                    this.Pritalio.Camera.ShowCameraDialog(this.Pritalio.MainApplicationForm, true);
                }

                this.loadGlasmasterCameraParameters();

                // The light value is saved after the camera parameters are loaded, so it holds the
                // light value in effect once those parameters are applied.
                this.m_PreviousLightValue = this.Pritalio.Settings.Camera.LastUsedLightValue_Percent;

                if (this.m_Configuration.FiducialSearchConfig != null)
                {
                    this.Pritalio.Camera.SearchController.FiducialSearchConfig = this.m_Configuration.FiducialSearchConfig;
                    // The live view is refreshed so that it shows the new fiducial search
                    // parameters at once.
                    (this.Pritalio.Camera.CameraView as Control)?.Refresh();
                }
            }
        }

        /// <summary>
        /// Gets the dialog form
        /// </summary>
        protected override Form StepDialog
        {
            get
            {
                // The form is created lazily on first access, and again if initialization did not
                // finish.
                if (this.m_Form == null || this.m_IsFormInitialized == false)
                {
                    // init the dialog and pass the controller to it
                    this.initForm();
                }

                return this.m_Form;
            }
        }

        /// <summary>
        /// Initializes the dialog before it is shown.
        /// </summary>
        protected override void executePreShowSteps()
        {
            // Unlike StepDialog, this also rebuilds a disposed form, because a dialog that was
            // closed before cannot be shown again.
            if (this.m_Form == null || this.m_Form.IsDisposed || this.m_IsFormInitialized == false)
            {
                // init the dialog and pass the controller to it
                this.initForm();
            }
        }
        #endregion

        /// <summary>
        /// Asks the user if the transformation calculated for alignment should be used afterwards.
        /// </summary>
        /// <remarks>OBSOLETE FUNCTION</remarks>
        internal void AskForKeepingAlignment()
        {
            if (this.m_TransformationForAlignment != null)
            {
                DialogResult result = DialogResult.No;

                if (result == DialogResult.No)
                {
                    this.m_TransformationForAlignment = null;
                }
            }
        }

        /// <summary>
        /// Initializes the form, used as target of an invoke.
        /// </summary>
        private void invokeInitForm()
        {
            this.initForm();
        }
    }
}
