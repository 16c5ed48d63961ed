using System;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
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
        protected bool m_IsCameraInitialized;

        protected bool m_IsImageShownHere;

        protected bool m_IsCurrentlyInitializing;

        protected IWin32Window m_CameraDialogOwner;

        public abstract bool IsCameraInitialized { get; }

        protected abstract Result executeInitCamera();

        public abstract int ImageShow(Control theControl);

        public abstract int ImageLive();

        public abstract int ImageHide();

        /// <summary>Opens the settings dialog of the camera's image processing, owned by the main form.</summary>
        public abstract Result ShowSettings();

        /// <summary>The camera's dialog; setting it makes it the camera view.</summary>
        public Form CameraDialog
        {
            get { return m_CameraView as Form; }
            set
            {
                m_CameraView = value as ICameraView;
                m_IsImageShownHere = false;
            }
        }

        /// <summary>Runs the action clicked in the camera dialog.</summary>
        public void CameraDialog_CallActionClicked(object theSender, CameraOperationEventArgs theArgs)
        {
            CameraOperationController.ExecuteOperation(theArgs.WantedOperation);
        }

        ///<summary>
        /// Returns the parent form of the camera dialog.
        ///</summary>
        public Form CameraDialogOwner
        {
            get
            {
                // When a dialog exists, its Owner is returned even if that is null. The main form
                // is used only when there is no dialog form.
                Form aDialog = m_CameraView as Form;
                if (aDialog != null)
                    return aDialog.Owner;
                return m_Machine != null ? m_Machine.MainApplicationForm : null;
            }
        }

        public Result ShowCameraDialog(IWin32Window theWindowOwner, bool theDoShow)
        {
            if (m_Machine.Settings2D.Camera.HasCamera == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False)
                return (Result)(-1);
            else if (!theDoShow)
            {
                if (m_CameraView == null || m_CameraView.IsDisposed || !m_CameraView.Visible)
                {
                    return Result.OK;
                }
            }

            if (m_IsCurrentlyInitializing)
            {
                return Result.NODATA;
            }
            createDialogIfNecessary(theWindowOwner);
            if (m_CameraView.InvokeRequired)
            {
                Func<IWin32Window, bool, Result> aDelegate = ShowCameraDialog;
                Object aRes = m_CameraView.Invoke(aDelegate, theWindowOwner, theDoShow);
                return aRes is Result ? (Result)aRes : Result.OK;
            }
            if (theDoShow)
            {
                try
                {
                    m_IsCurrentlyInitializing = true;
                    return makeCameraImageVisible(theWindowOwner);
                }
                finally
                {
                    m_IsCurrentlyInitializing = false;
                }
            }
            m_CameraView.Hide();
            return Result.OK;
        }

        private Result makeCameraImageVisible(IWin32Window theWindowOwner)
        {
            Result aRes = Result.NOT_INITIALIZED;
            try
            {
                m_Machine.BaseCommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileConnectingCamera, TemporaryMessageEventArgs.Status.Starting);

                m_CameraDialogOwner = theWindowOwner;
                if (!m_IsCameraInitialized)
                {
                    Result aResult = InitCamera();
                    if (aResult != Result.OK)
                    {
                        aRes = aResult;
                        return aRes;
                    }
                }
                if (!m_CameraView.Visible)
                {
                    m_CameraView.Show(theWindowOwner);
                    Application.DoEvents();
                    Thread.Sleep(10);
                    Application.DoEvents();
                }

                if (m_Machine.CameraLight != null)
                    m_CameraView.IsLightChangePossible = m_Machine.CameraLight.IsCameraLightDimmable;

                if (!m_IsImageShownHere)
                {
                    Result aRetOK = showImageInControl();
                    if (aRetOK != Result.OK)
                    {
                        aRes = aRetOK;
                        return aRes;
                    }
                    executeShowLive();
                }
                aRes = Result.OK;
                return aRes;
            }
            finally
            {
                m_Machine.BaseCommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileConnectingCamera,
                    aRes == Result.OK ? TemporaryMessageEventArgs.Status.Succeeded : TemporaryMessageEventArgs.Status.Failed);
            }
        }

        private void createDialogIfNecessary(IWin32Window theWindowOwner)
        {
            if (m_CameraView == null || m_CameraView.IsDisposed)
            {
                Form aOwner = theWindowOwner as Form;
                if (aOwner == null || aOwner.IsDisposed)
                {
                    aOwner = m_Machine.MainApplicationForm;
                }
                if (aOwner != null && !aOwner.IsDisposed && aOwner.InvokeRequired)
                {
                    aOwner.Invoke(new Action(() => createDialogIfNecessary(aOwner)));
                    return;
                }
                m_Machine.initCameraDialog(); // invoke in gui thread
                // its window is made here, on the thread it belongs to: a dialog without one reports that
                // no invoke is required, and a search thread showing it would make its window there
                IntPtr aWindow = CameraDialog.Handle;
            }
        }

        private Result showImageInControl()
        {
            if (m_CameraView != null && !m_CameraView.IsDisposed && m_CameraView.InvokeRequired)
            {
                Object aRes = m_CameraView.Invoke(new Func<Result>(showImageInControl));
                return aRes is Result ? (Result)aRes : Result.InternalError;
            }
            if (!m_IsCameraInitialized)
            {
                Result aRes = InitCamera();
                if (aRes != Result.OK)
                {
                    m_Machine.BaseCommunicationController.ShowError(m_Machine.MainApplicationForm, String.Format(TranslationController.tr("MSG_INIT__FAILED", this), aRes));
                    return aRes;
                }
            }
            if (ImageShow(m_CameraView.ImageControl) == 0)
            {
                m_IsImageShownHere = true;
                return Result.OK;
            }
            ImageHide();
            return Result.INTERNAL_ERROR;
        }

        internal Result executeShowLive()
        {
            if (!m_IsImageShownHere)
            {
                Result aRes = showImageInControl();
                if (aRes != Result.OK) return aRes;
            }
            return ImageLive() != 0 ? Result.INTERNAL_ERROR : Result.OK;
        }

        public Result InitCamera()
        {
            bool aRunning = m_IsCurrentlyInitializing;
            try
            {
                m_IsCurrentlyInitializing = true;
                if (IsCameraInitialized)
                    return Result.OK;
                return executeInitCamera();
            }
            finally
            {
                m_IsCurrentlyInitializing = aRunning;
            }
        }
        public abstract bool KeepToolInClamp { get; set; }

        public abstract void OverwriteWithDefaultSettings();

        public abstract Result RemoveToolIfNecessary();

        public abstract Result RemoveToolIfNecessary(Point2D thePosition);

        public abstract Result SetCrosshairState(bool theDoShow);

        /// <summary>
        /// Move the camera to the given position.
        /// </summary>
        public Result MoveCameraToPosition(Point2D thePosition)
        {
            return MoveCameraToPosition(thePosition.X, thePosition.Y);
        }

        /// <summary>
        /// Moves the camera, not the head, to the given position.
        /// </summary>
        public Result MoveCameraToPosition(double thePositionX_mm, double thePositionY_mm)
        {
            Point2D anOffset_mm = null;
            Point2D aTarget = new Point2D(thePositionX_mm, thePositionY_mm);
            if (m_Machine == null || m_Machine.Movement == null || m_Machine.Movement.GetCameraOffset(aTarget, ref anOffset_mm) != Result.NoError)
            {
                return Result.INTERNAL_ERROR;
            }
            return m_Machine.Movement.MoveAbs(aTarget - anOffset_mm);
        }
        public abstract Result LoadCameraParameterSet(string theParameterSetName, bool theForceLoad);

        public abstract Result SaveCameraParameterSet();

        public abstract Result CloseCamera();

        public abstract Result InitFindCirclesParams();

        public abstract int SetOverlayColor(System.Drawing.Color theColor);

        public abstract int SetCircleOverlayColor(System.Drawing.Color theColor);

        public abstract int SetMeasureOverlayColor(System.Drawing.Color theColor);

        /// <summary>
        /// Backward compatibility: returns MachineToCameraCoordinate of the argument.
        /// </summary>
        public Point2D GetMachineCoordinate(Point2D theCameraPosition_mm)
        {
            return MachineToCameraCoordinate(theCameraPosition_mm);
        }

        /// <summary>
        /// Backward compatibility: returns CameraToMachineCoordinate of the argument.
        /// </summary>
        public Point2D GetCameraCoordinate(Point2D theMainHeadPosition_mm)
        {
            return CameraToMachineCoordinate(theMainHeadPosition_mm);
        }

        #region calibration factors for the image processing (settings synchronization)
        /// <summary>
        /// Hands the active calibration of the camera settings to the active image chain; a camera
        /// without image chains has none to hand on.
        /// </summary>
        public virtual void UpdateCalibrationFactor()
        {
        }

        /// <summary>
        /// The same for every image chain of the camera.
        /// </summary>
        public virtual void UpdateCalibrationFactorForAll()
        {
        }
        #endregion

        /// <summary>The camera's current image; a machine without camera image has none (null).</summary>
        public virtual System.Drawing.Image GetCurrentImage()
        {
            return null;
        }

        #region Illumination

        /// <summary>
        /// The camera light: On while the machine has one and the last light value used is above
        /// 0; setting it switches the light off (0 %) or on (100 %) and keeps that value.
        /// </summary>
        public GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState Illumination
        {
            get { return m_Machine.CameraLight != null && m_Machine.Settings2D.Camera.LastUsedLightValue_Percent > 0 ? GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.On : GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.Off; }
            set
            {
                double aValue_Percent = value == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.Off ? 0 : 100;
                if (m_Machine.CameraLight.ChangeCameraLight(aValue_Percent) == Result.Ok)
                {
                    m_Machine.Settings2D.Camera.LastUsedLightValue_Percent = aValue_Percent;
                }
            }
        }
        #endregion

        #region camera presence, sensor temperature, HDMI camera, zoom and processing mask
        /// <summary>
        /// The machine has a camera (its settings do not say it has none).
        /// </summary>
        public bool IsAvailable
        {
            get { return m_Machine.Settings2D.Camera.HasCamera != GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False; }
        }

        /// <summary>
        /// Reads the temperature of the camera's image sensor in °C. This camera has no readable sensor temperature.
        /// </summary>
        public virtual Result ReadCameraSensorTemperature(ref double theTemperature_C)
        {
            return Result.CommandNotAvailable;
        }

        /// <summary>
        /// An HDMI camera beside the machine's camera: these machines have none.
        /// </summary>
        public sealed class HdmiCameraState
        {
            public bool IsPhantom { get { return false; } }
            public bool IsConnected { get { return false; } }
        }

        public HdmiCameraState HdmiCamera { get; } = new HdmiCameraState();

        /// <summary>
        /// The lens' zoom factor: the lens is not zoomed by the machine, so 1.
        /// </summary>
        public double Zoom { get { return 1.0; } }

        /// <summary>
        /// The area of the image that image processing is limited to, from its position to its end position.
        /// </summary>
        public sealed class ImageProcessingMask
        {
            public bool IsEnabled { get; set; }
            public bool IsVisible { get; set; }
            public Point2D Position { get; set; }
            public Point2D EndPosition { get; set; }
        }

        public ImageProcessingMask ProcessingMask { get; } = new ImageProcessingMask();
        #endregion

        #region focus range of the camera's lens
        /// <summary>
        /// The lens focuses over an extended range (the autofocus then searches a wider range).
        /// No lens in the camera settings has one.
        /// </summary>
        public bool IsExtendedFocusRange
        {
            get { return false; }
        }
        #endregion
    }
}
