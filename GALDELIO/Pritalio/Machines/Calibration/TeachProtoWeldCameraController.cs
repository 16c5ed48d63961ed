/*
 * Measures the offset between the welding laser spot and the camera. The user fires the laser at
 * one axis position, then moves until the camera is centred on the mark, and the difference
 * between the two positions becomes the camera offset. startStep creates the dialog and shows it
 * only when the ProtoWeld head is active. The dialog's ActionCalled event then routes Emit,
 * Calculate, Abort and Close. The three Point2D fields carry state between these actions, so Emit
 * is meant to come before Calculate, and Calculate before Close.
 */
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    using System;
    using System.Windows.Forms;

    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Utility;
    using GALDELIO.CPro2DBase.Machines.Alignment;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
    using GALDELIO.CPro2DBase.Machines.Enumerations;


    class TeachProtoWeldCameraController : SetUpStepController
    {
        #region members

        TeachCameraSettings m_CameraSettings;
        EventHandler<ManualCenteringNeededEventArgs> m_ManualCenteringDelegate;

        TeachProtoWeldCameraForm m_Dialog;

        /// <summary>
        /// Axis position in mm, recorded after each laser emission.
        /// </summary>
        Point2D m_LaserPosition;
        /// <summary>
        /// Axis position in mm, recorded when Calculate is pressed.
        /// </summary>
        Point2D m_CameraPosition;
        /// <summary>
        /// Laser position minus camera position; Close copies it into the camera offset settings.
        /// </summary>
        Point2D m_CalculatedPosition;

        #endregion members

        #region Properties
        public TeachCameraSettings Parameters
        {
            get { return m_CameraSettings; }
            set { m_CameraSettings = value; }
        }

        public EventHandler<ManualCenteringNeededEventArgs> ManualCenteringDelegate
        {
            get { return m_ManualCenteringDelegate; }
            set { m_ManualCenteringDelegate = value; }
        }

        #endregion Properties

        public TeachProtoWeldCameraController(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Registers this controller as the handler for the CheckLaserOffset set-up step.
        /// </summary>
        public override SetUpSteps StepOfController { get { return SetUpSteps.CheckLaserOffset; } }

        /// <summary>
        /// No running action is held here, so stopping just reports success.
        /// </summary>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep()
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.GALDELIO_OK;
        }

        #region overridden method

        protected override void startStepCpro(System.Windows.Forms.Form theParentForm)
        {
            this.startStep(theParentForm);
        }

        protected override void startStep(Form theParentForm)
        {
            // The form is rebuilt only when it was never made or was disposed by closing, so each
            // form instance gets its handlers attached once.
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new TeachProtoWeldCameraForm();
                m_Dialog.ActionCalled += m_Dialog_ActionCalled;
                m_Dialog.FormClosed += m_Dialog_FormClosed;
            }

            // the step is only possible with the welding head
            if (m_Pritalio.Head.ActiveHead == HeadTypes.ProtoWeld)
            {
                // The crosshair stays on while the dialog is open; both Abort and Close switch it
                // off.
                m_Pritalio.Camera.SetCrosshairState(true);
                Show(theParentForm);
            }
            else
            {
                MessageBox.Show("The welding head is not active. Please select the welding head first.");
                // The step finishes at once as Aborted, so the caller continues without a dialog.
                this.m_LastExecutionResult = ExecutionResult.Aborted;
                this.fireStepDone();
            }
        }

        protected override Form StepDialog
        {
            get { return m_Dialog; }
        }

        protected override void executePreShowSteps()
        {

        }

        #endregion overridden method


        #region Event Handler

        void m_Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, including Abort, so an offset copied by Close is persisted
            // here.
            m_Pritalio.PritalioSettings.SaveSettings();

            return;
        }

        void m_Dialog_ActionCalled(object sender, TeachProtoWeldCameraForm.ActionEventArgs e)
        {
            switch (e.Action)
            {
                // Emit
                case TeachProtoWeldCameraForm.Actions.Emit:

                    // prepare laser - use LASERPOWER from dialog
                    m_Pritalio.SendCommandString("LASERINIT");
                    // The laser is initialised and readied before power is set, in that order.
                    m_Pritalio.SendCommandString("LASERREADY");
                    m_Pritalio.SendCommandString("LASERPOWER " + m_Dialog.GetLaserPower.ToString() + ";");

                    // open laser
                    m_Pritalio.PritalioLaser.EnableLaser(true, 1);
                    // Emit stays disabled while the laser is on.
                    m_Dialog.SetEmitEnabled(false);

                    // Blocks the UI thread for the dialog's emission time; this sleep is what
                    // decides how long the laser fires.
                    System.Threading.Thread.Sleep(m_Dialog.GetLaserEmissionTime);

                    // close laser
                    m_Pritalio.PritalioLaser.EnableLaser(false, 1);
                    m_Dialog.SetEmitEnabled(true);

                    // remember laser position
                    Point2D.DeepCopyValues(m_Pritalio.Movement.CurrentPosition_mm.ToPoint2D(), m_LaserPosition);
                    break;

                // Calculate: take camera position and calculate difference
                case TeachProtoWeldCameraForm.Actions.Calculate:

                    // Taken once the camera crosshair is centred on the burnt mark.
                    Point2D.DeepCopyValues(m_Pritalio.Movement.CurrentPosition_mm.ToPoint2D(), m_CameraPosition);

                    if (null != m_LaserPosition)
                    {
                        // Example: laser at (100, 50) and camera at (130, 42) give an offset of
                        // (-30, 8).
                        m_CalculatedPosition = m_LaserPosition - m_CameraPosition;

                        // X and Y are joined with no separator between them.
                        MessageBox.Show("Laserweg in X: " + m_CalculatedPosition.X.ToString()
                            + "Laserpos in Y: " + m_CalculatedPosition.Y.ToString());
                    }
                    else
                    {
                        MessageBox.Show("Teach Camera parameters of millimeters.dat were NOT found.\U00000003Please perform Teach Camera hidden functionality first.");
                    }
                    break;

                // Aborted: Form wieder schließen & Ende
                case TeachProtoWeldCameraForm.Actions.Abort:
                    m_Dialog.Close();
                    // Abort and Close both end the step with an Unknown result.
                    this.m_LastExecutionResult = ExecutionResult.Unknown;
                    m_Pritalio.Camera.SetCrosshairState(false);
                    this.fireStepDone();
                    break;

                // Close: Offset übernehmen, Form schliessen, Ende
                case TeachProtoWeldCameraForm.Actions.Close:
                    // Copied before Close on the next line because closing fires the save handler.
                    Point2D.DeepCopyValues(m_CalculatedPosition, m_Pritalio.PritalioSettings.Camera.Offset_mm);
                    m_Dialog.Close();
                    this.m_LastExecutionResult = ExecutionResult.Unknown;
                    m_Pritalio.Camera.SetCrosshairState(false);
                    this.fireStepDone();
                    break;
            }
        }
        #endregion Event Handler
    }
}
