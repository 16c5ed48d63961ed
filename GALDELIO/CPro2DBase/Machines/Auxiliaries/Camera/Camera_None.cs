/*
 * Provides a camera controller that does no camera work, so a machine without a camera module can
 * still be driven through the CameraController members. Cleanup, tool and overlay calls report
 * success with Result.OK or 0. Calls that need a real camera return Result.CameraNotAvailable,
 * such as initialization, loading or saving parameter sets, ROI size and settings. The only state
 * it sets up itself is the Imaging_None instance made in the constructor. Focus and initialization
 * state come from inherited fields.
 */
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    ///<summary>
    ///Implementation of <see cref="CameraController"/> for machines without a camera module
    ///</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Camera_None : CameraController
    {
        public Camera_None(Machine2D theMachine)
            : base(theMachine)
        {
            // Created here so SearchControllerNT returns a non-null object until a caller replaces
            // it through the setter.
            m_Imaging = new Imaging_None();
        }

        public override Result InWorkingAreaInFocus(double theZPosition_mm, out bool theIsIn)
        {
            // Always reports the Z position as outside the focused working area, yet returns OK,
            // so callers get a normal answer rather than an error.
            theIsIn = false;
            return Result.OK;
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

        protected override CameraOperationController2DBase createCameraOpController()
        {
            // No operation controller exists, so any code using this factory's result must cope
            // with null.
            return null;
        }

        public override ImageSettingsController ImageSettings
        {
            // No image settings object exists here; callers get null.
            get { return null; }
        }

        public override Result ClearOverlay()
        {
            return Result.OK;
        }

        public override int ShowCircleOverlay(int theId, double theCircleDiameter)
        {
            return 0;
        }

        public override Result GetROISize(out Point2D theROISize_mm)
        {
            // The out parameter must be assigned even on failure, so a zero-size ROI is returned
            // alongside CameraNotAvailable.
            theROISize_mm = new Point2D(0d, 0d);
            return Result.CameraNotAvailable;
        }

        internal override Result LoadCameraParameters(CameraParameterSetTypes theCameraParameterSetTypes)
        {
            return Result.CameraNotAvailable;
        }

        public override bool IsCameraInitialized
        {
            // Reads the inherited field; executeInitCamera in this class does not set it.
            get { return m_IsCameraInitialized; }
        }

        protected override Result executeInitCamera()
        {
            return Result.CameraNotAvailable;
        }

        public override int ImageShow(Control theControl)
        {
            return 0;
        }

        public override int ImageLive()
        {
            return 0;
        }

        public override int ImageHide()
        {
            return 0;
        }

        public override Result ShowSettings()
        {
            return Result.CameraNotAvailable;
        }

        /// <summary>
        /// Plain auto-property that only stores the flag; nothing in this class reads it.
        /// </summary>
        public override bool KeepToolInClamp { get; set; }

        public override void OverwriteWithDefaultSettings()
        {
        }

        /// <summary>
        /// Both overloads report success without doing anything, so tool-removal steps carry on.
        /// </summary>
        public override Result RemoveToolIfNecessary()
        {
            return Result.OK;
        }

        public override Result RemoveToolIfNecessary(Point2D thePosition)
        {
            return Result.OK;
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

        public override Result CloseCamera()
        {
            return Result.OK;
        }

        public override Result InitFindCirclesParams()
        {
            return Result.OK;
        }

        /// <summary>
        /// This and the two following colour setters ignore the colour and return 0.
        /// </summary>
        public override int SetOverlayColor(Color theColor)
        {
            return 0;
        }

        public override int SetCircleOverlayColor(Color theColor)
        {
            return 0;
        }

        public override int SetMeasureOverlayColor(Color theColor)
        {
            return 0;
        }
    }
}
