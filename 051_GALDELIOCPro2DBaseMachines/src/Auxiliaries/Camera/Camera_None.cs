using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    ///<summary>
    /// The camera of a machine without camera module (moved from 033): nothing is initialised,
    /// shown or found, and the calls that a camera-less workflow passes through report OK.
    ///</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Camera_None : CameraController
    {
        #region Construction

        public Camera_None(Machine2D theMachine)
            : base(theMachine)
        {
            m_Imaging = new Imaging_None();
        }

        #endregion

        #region Properties

        /// <summary>
        /// No camera, so no image settings.
        /// </summary>
        public override ImageSettingsController ImageSettings
        {
            get { return null; }
        }

        public override bool IsCameraInitialized
        {
            get { return m_IsCameraInitialized; }
        }

        public override Focus FocusController
        {
            get { return m_Focus; }
        }

        public override FiducialSearch SearchController
        {
            get { return m_FiducialSearch; }
            set { m_FiducialSearch = value; }
        }

        public override Imaging_Base SearchControllerNT
        {
            get { return m_Imaging; }
            set { m_Imaging = value; }
        }

        public override bool KeepToolInClamp { get; set; }

        #endregion

        #region Implementation

        protected override Result executeInitCamera()
        {
            // Initialization always fails, so IsCameraInitialized stays false.
            return Result.CameraNotAvailable;
        }

        protected override CameraOperationController2DBase createCameraOpController()
        {
            return null;
        }

        public override Result InWorkingAreaInFocus(double theZPosition_mm, out bool theIsIn)
        {
            theIsIn = false;
            return Result.CameraNotAvailable;
        }

        public override Result GetROISize(out Point2D theROISize_mm)
        {
            // The ROI size is set to 0 x 0 mm so the out parameter is assigned, but the result
            // still says no camera is present.
            theROISize_mm = new Point2D(0d, 0d);
            return Result.CameraNotAvailable;
        }

        public override Result ClearOverlay()
        {
            return Result.OK;
        }

        public override int ImageHide()
        {
            // The display calls return 0 because no image window exists.
            return 0;
        }

        public override int ImageShow(Control theControl)
        {
            return 0;
        }

        public override int ImageLive()
        {
            return 0;
        }

        public override int ShowCircleOverlay(int theId, double theCircleDiameter)
        {
            return 0;
        }

        public override Result InitFindCirclesParams()
        {
            return Result.OK;
        }

        public override int SetOverlayColor(System.Drawing.Color theColor)
        {
            return 0;
        }

        public override int SetCircleOverlayColor(System.Drawing.Color theColor)
        {
            return 0;
        }

        public override int SetMeasureOverlayColor(System.Drawing.Color theColor)
        {
            return 0;
        }

        public override Result SetCrosshairState(bool theDoShow)
        {
            return Result.CameraNotAvailable;
        }

        public override Result LoadCameraParameterSet(string theParameterSetName, bool theForceLoad)
        {
            return Result.CameraNotAvailable;
        }

        public override Result SaveCameraParameterSet()
        {
            return Result.CameraNotAvailable;
        }

        internal override Result LoadCameraParameters(CameraParameterSetTypes theCameraParameterSetTypes)
        {
            return Result.CameraNotAvailable;
        }

        public override void OverwriteWithDefaultSettings()
        {
        }

        public override Result RemoveToolIfNecessary()
        {
            // No camera, so no tool is in its way.
            return Result.OK;
        }

        public override Result RemoveToolIfNecessary(Point2D thePosition)
        {
            return Result.OK;
        }

        public override Result CloseCamera()
        {
            // Closing succeeds because there is nothing to release.
            return Result.OK;
        }

        #endregion
    }
}
