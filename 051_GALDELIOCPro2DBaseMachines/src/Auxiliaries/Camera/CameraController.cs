using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// Base of the machine cameras: the focus controller and the searches that run on the camera image.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class CameraController
    {
        protected Machine2D m_Machine;

        protected CameraController(Machine2D theMachine)
        {
            m_Machine = theMachine;
        }

        internal Machine2D Machine
        {
            get { return m_Machine; }
        }

        protected Focus m_Focus;

        /// <summary>
        /// The camera's view (live image and its operations).
        /// </summary>
        protected ICameraView m_CameraView;

        public ICameraView CameraView
        {
            get { return m_CameraView; }
        }

        protected FiducialSearch m_FiducialSearch;

        protected Imaging_Base m_Imaging;

        /// <summary>
        /// With the axis at theZPosition_mm the camera sees the working area in focus.
        /// </summary>
        public abstract Result InWorkingAreaInFocus(double theZPosition_mm, out bool theIsIn);

        public abstract Focus FocusController { get; }

        public abstract FiducialSearch SearchController { get; set; }

        public abstract Imaging_Base SearchControllerNT { get; set; }

        private CameraOperationController2DBase m_CameraOperationController;

        /// <summary>The machine's controller of the camera dialog's operations, made on first use.</summary>
        public CameraOperationController2DBase CameraOperationController
        {
            get
            {
                if (m_CameraOperationController == null)
                    m_CameraOperationController = createCameraOpController();
                return m_CameraOperationController;
            }
        }

        protected abstract CameraOperationController2DBase createCameraOpController();

        /// <summary>The length unit in which the camera parameters are shown and entered.</summary>
        public GALDELIO.Core.Utility.LengthUnits CameraParametersLengthUnit { get; private set; }

        public void SetCameraParametersLengthUnit(GALDELIO.Core.Utility.LengthUnits theLengthUnit)
        {
            CameraParametersLengthUnit = theLengthUnit;
        }
        /// <summary>Controller for the spiral fiducial search.</summary>
        public SpiralSearchController SpiralFiducialSearchController { get; set; }

        public abstract ImageSettingsController ImageSettings { get; }

        public abstract Result ClearOverlay();

        public abstract int ShowCircleOverlay(int theId, double theCircleDiameter);

        public abstract Result GetROISize(out Point2D theROISize_mm);

        internal abstract Result LoadCameraParameters(CameraParameterSetTypes theCameraParameterSetTypes);

        /// <summary>
        /// Set a new statusmessage
        /// </summary>
        /// <param name="theKey">Locale key</param>
        /// <param name="theParameters">Additional parameters to inject into the statustext</param>
        public void SetStatusMessage(string theKey, params object[] theParameters)
        {
            // The translated text is formatted with the given parameters. It is set on the UI
            // thread, and messages are pumped so the text is drawn during long operations.
            String aText = String.Format(TranslationController.tr(theKey, this), theParameters);
            if (m_CameraView != null && !m_CameraView.IsDisposed)
            {
                Action aAction = () =>
                {
                    m_CameraView.StatusMessage = aText;
                    Application.DoEvents();
                };

                if (m_CameraView.InvokeRequired)
                    m_CameraView.Invoke(aAction);
                else
                    aAction();
            }
        }

        /// <summary>
        /// Best guess where to open a dialog or error message
        /// </summary>
        public Control SubDialogOwnerControl
        {
            get
            {
                Form aOwner = m_CameraView as Form;
                // This prefers the camera's own dialog as the owner. A missing or disposed dialog
                // falls back to the application main form.
                if ((aOwner == null || aOwner.IsDisposed) && m_Machine != null)
                {
                    aOwner = m_Machine.MainApplicationForm;
                }
                return aOwner;
            }
        }

        /// <summary>
        /// Converts a controlling machine coordinate in camera coordinate
        /// by using the offset between the tool controller and the camera
        /// </summary>
        /// <param name="theMachineCoordinate_mm">Coordinates with tool at reference</param>
        public Point2D MachineToCameraCoordinate(Point2D theMachineCoordinate_mm)
        {
            Point2D anOffset_mm = null;
            if (m_Machine == null || m_Machine.Movement == null || m_Machine.Movement.GetCameraOffset(theMachineCoordinate_mm, ref anOffset_mm) != Result.NoError)
            {
                // (-9999, -9999) marks "no camera offset configured". Callers must check for it,
                // because it is not a real position.
                return new Point2D(-9999d, -9999d);
            }
            // Camera position = machine position - offset. Example: machine (100, 50) with offset
            // (30, -10) gives (70, 60).
            return theMachineCoordinate_mm - anOffset_mm;
        }

        /// <summary>
        /// Converts a camera coordinate in machine coordinates
        /// by using the offset between the tool controller and the camera
        /// </summary>
        /// <param name="theCameraCoordinate_mm">Coordinates with camera at reference</param>
        public Point2D CameraToMachineCoordinate(Point2D theCameraCoordinate_mm)
        {
            Point2D anOffset_mm = null;
            if (m_Machine == null || m_Machine.Movement == null || m_Machine.Movement.GetCameraOffset(theCameraCoordinate_mm, ref anOffset_mm) != Result.NoError)
            {
                return new Point2D(-9999d, -9999d);
            }
            // This is the inverse of MachineToCameraCoordinate. Example: camera (70, 60) with
            // offset (30, -10) gives (100, 50).
            return theCameraCoordinate_mm + anOffset_mm;
        }
    }
}