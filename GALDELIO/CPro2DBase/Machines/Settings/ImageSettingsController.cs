using System;
using System.Linq;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;

namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// Base for camera image settings. Every method reports success or failure through Result, and
    /// the values travel through out or ref parameters.
    /// </summary>
    public abstract class ImageSettings
    {
        /// This method returns the value for the contrast
        /// As contract return [0]... result value
        ///                    [1]... contrast value
        public abstract Result GetContrast(out int theValue);

        /// This method sets the value for the contrast
        public abstract Result SetContrast(int theValue);

        /// This method sets the value for the MasterGain
        public abstract Result SetMasterGain(int theValue);

        /// This method returns the value for the MasterGain
        /// As contract return [0]... result value
        ///                    [1]... Mastergain value
        public abstract Result GetMasterGain(out int theValue);

        /// This method sets the value for the Brightness
        public abstract Result SetBrightness(int theValue);

        /// This method returns the value for the Brightness
        /// As contract return [0]... result value
        ///                    [1]... Brightness value
        public abstract Result GetBrightness(out int theValue);

        /// This method returns the size of the current grab result in mm
        /// As contract return [0]... result value
        ///                    [1]... Figure Size X
        ///                    [2]... Figure Size Y
        public abstract Result GetCameraImageSize(ref double theCameraImageSizeX_mm, ref double theCameraImageSizeY_mm);

        /// This method returns the resolution. The different ImageSettings will
        /// provide different ways of calculating this values depending on what they
        /// can deliver.
        /// As contract return [0]... result value
        ///                    [1]... resolution value X in Px/mm
        ///                    [2]... resolution value Y in Px/mm
        public Result GetCameraResolution(ref double theX_Px_per_mm, ref double theY_Px_per_mm)
        {
            int SizeX_px = 0;
            int SizeY_px = 0;

            double ImageSizeX_mm = 0.0;
            double ImageSizeY_mm = 0.0;

            // Both calls may open the camera dialog when the view is hidden, so the first call
            // normally does the initialization and the second finds it visible.
            Result imageSizeResult = GetCameraImageSize(ref ImageSizeX_mm, ref ImageSizeY_mm);
            Result pixelSizeResult = this.getSizePixel(ref SizeX_px, ref SizeY_px);

            // Both sizes are checked together, so a failure in either call, or a zero or negative
            // value from an otherwise successful call, gives the same grab-image error and leaves
            // the ref outputs unchanged.
            if (imageSizeResult != Result.OK || ImageSizeX_mm <= 0.0 || ImageSizeY_mm <= 0.0 ||
                pixelSizeResult != Result.OK || SizeX_px <= 0 || SizeY_px <= 0)
            {
                return Result.CAMERA_ERROR_SEARCH_FAILED;
            }

            // Pixels divided by millimetres gives Px/mm, e.g. 768 px over 6.4 mm is 120 Px/mm. The
            // checks above keep both divisors strictly positive, so no infinity or negative
            // resolution is returned.
            theX_Px_per_mm = (double)SizeX_px / (double)ImageSizeX_mm;
            theY_Px_per_mm = (double)SizeY_px / (double)ImageSizeY_mm;

            return Result.OK;
        }
        /// <summary>
        /// This method returns the image size in pixel for the current grab result
        /// As contract return [0] ... result value
        ///                    [1] ... SizeX in px
        ///                    [2] ... SizeY in px
        /// </summary>
        protected abstract Result getSizePixel(ref int theX_px, ref int theY_px);

        /// <summary>
        /// Returns the ROI that is set in Coordinates of the Real World
        /// As contract return [0] ... result value
        ///                    [1] ... theSearchRoi_mm
        /// </summary>
        public abstract Result GetActiveROI(out Rect2D theSearchRoi_mm);


    }

    /// <summary>
    /// Implementation with GALDELIO Image Processing
    /// </summary>
    public class ImageSettingsController : ImageSettings
    {
        private Camera_IP m_Camera;

        /// <summary>
        /// Initializes a new instance of the ImageSettings_LPKFIP 
        /// </summary>
        public ImageSettingsController(Camera_IP theCamera)
            : base()
        {
            // The camera is held by reference, and every call asks it for the currently active
            // image chain.
            m_Camera = theCamera;
        }

        #region - getter only properties

        /// <summary>
        /// Returns the JallaNex.IAnalogGrabberSettings for the Current Imagechain if available.
        /// Note: This interface is only available for Analog Grabbers, not for DCAM
        /// Null if not available.
        /// </summary>
        private JallaNex.IAnalogGrabberSettings GrabberSettings
        {
            // The interface is looked up again on every access, so a single Set or Get call
            // queries the chain twice.
            get
            {
                JallaNex.IAnalogGrabberSettings AnalogGrabberSettings = null;

                // get the IImagingPlugin result before committing to this it so
                // we don't accidentally remove other interfaces.
                JallaNex.IImagingPlugin img_plugin_iface =
                    m_Camera.ActiveImageChain as JallaNex.IImagingPlugin;

                // An image chain that is missing or is not an IImagingPlugin gives null here.
                object IAcqSettings_Iface = img_plugin_iface == null ? null :
                    img_plugin_iface.GetInterface(typeof(JallaNex.IAnalogGrabberSettings));

                if (IAcqSettings_Iface != null)
                {
                    AnalogGrabberSettings = IAcqSettings_Iface as JallaNex.IAnalogGrabberSettings;
                }

                return AnalogGrabberSettings;
            }

        }
        #endregion

        #region Overrides for Abstract ImageSettings methods

        /// <summary>
        /// Implements the base in the Galdelio Image processing version
        /// </summary>
        public override Result GetContrast(out int theValue)
        {
            // An out parameter must be assigned on every path, so -1 is what callers see whenever
            // the method fails before the chain fills the value in.
            theValue = -1; // Default

            if (!m_Camera.IsCameraInitialized)
            {
                return Result.MACHINES_ERROR_CAMERA_NOT_INITIALIZED;
            }

            try
            {
                JallaNex.IImgChain curImgChain = m_Camera.ActiveImageChain;

                // Security checks
                if (curImgChain == null || curImgChain.CameraDisconnected)
                {
                    return Result.NOT_CONNECTED;
                }

                // call the contrast value function       
                int Result1 = curImgChain.GetContrast(ref theValue);

                // Security checks
                if (curImgChain == null || curImgChain.CameraDisconnected)
                {
                    return Result.NOT_CONNECTED;
                }

                // Process the Result of the Function
                if (Result1 != 0)
                {
                    return Result.CAMERA_ERROR_SEARCH_FAILED;
                }
            }
            catch (Exception)
            {
                return Result.Exception;
            }

            return Result.OK;
        }

        /// <summary>
        /// Implements the base in the Galdelio Image processing version
        /// </summary>
        public override Result SetContrast(int theValue)
        {
            if (!m_Camera.IsCameraInitialized)
            {
                return Result.MACHINES_ERROR_CAMERA_NOT_INITIALIZED;
            }

            // use a try catch block to catch unexpected exceptions from the Image Chain.
            try
            {
                JallaNex.IImgChain curImgChain = m_Camera.ActiveImageChain;

                // Security checks
                if (curImgChain == null || curImgChain.CameraDisconnected)
                {
                    return Result.NOT_CONNECTED;
                }

                // call the contrast value function       
                int Result1 = curImgChain.SetContrast(theValue);

                // Process the Result of the Function
                if (Result1 != 0)
                {
                    return Result.CAMERA_ERROR_SEARCH_FAILED;
                }
            }
            catch (Exception)
            {
                return Result.Exception;
            }
            return Result.OK;
        }

        /// <summary>
        /// This method returns the image size for the current grab result
        /// As contract return [0] ...result value
        ///                    [1] ...SizeX in mm
        ///                    [2] ...SizeY in mm
        /// </summary>
        public override Result GetCameraImageSize(ref double theCameraImageSizeX_mm, ref double theCameraImageSizeY_mm)
        {
            // first if the camera view is not initialized, initialize it!
            if (!m_Camera.IsCameraInitialized || !m_Camera.CameraView.Visible)
            {
                // Opening the dialog is a side effect of a size query. Any result other than OK is
                // passed on unchanged, and the ref outputs stay untouched.
                Result result = m_Camera.ShowCameraDialog(m_Camera.CameraDialogOwner, true);
                if (result != Result.OK)
                {
                    return result;
                }
            }

            double SizeX_mm;
            double SizeY_mm;

            JallaNex.IImgChain curImgChain = m_Camera.ActiveImageChain;
            if (curImgChain == null || curImgChain.CameraDisconnected)
            {
                return Result.NOT_CONNECTED;
            }

            double factorX = curImgChain.Calibration.CalibrationData.fFactorX;
            double factorY = curImgChain.Calibration.CalibrationData.fFactorY;

            // Millimetre size is the calibration factor per pixel times the grabbed pixel count,
            // e.g. 0.01 times 640 gives 6.4 mm. A missing calibration, which gives a factor of
            // zero, is caught by the check below.
            SizeX_mm = factorX * curImgChain.GrabSizeX;
            SizeY_mm = factorY * curImgChain.GrabSizeY;

            if (SizeX_mm <= 0.0 || SizeY_mm <= 0.0)
            {
                return Result.CAMERA_ERROR_SEARCH_FAILED;
            }

            theCameraImageSizeX_mm = SizeX_mm;
            theCameraImageSizeY_mm = SizeY_mm;
            return Result.OK;
        }

        /// <summary>
        /// This method returns the image size for the current grab result
        /// As contract return [0] ...result value
        ///                    [1] ...SizeX in px
        ///                    [2] ...SizeY in px
        /// </summary>
        protected override Result getSizePixel(ref int theX_px, ref int theY_px)
        {
            // first if the camera view is not initialized, initialize it!
            if (!m_Camera.IsCameraInitialized || !m_Camera.CameraView.Visible)
            {
                Result result = m_Camera.ShowCameraDialog(m_Camera.CameraDialogOwner, true);
                if (result != Result.OK)
                {
                    return result;
                }
            }

            // Unlike GetActiveROI, this method opens the camera dialog instead of failing when the
            // camera is not initialized.
            JallaNex.IImgChain curImgChain = m_Camera.ActiveImageChain;
            if (curImgChain == null || curImgChain.CameraDisconnected)
            {
                return Result.NOT_CONNECTED;
            }

            theX_px = curImgChain.GrabSizeX;
            theY_px = curImgChain.GrabSizeY;

            return Result.OK;
        }

        /// <summary>
        /// This method sets the value for the MasterGain
        /// </summary>
        public override Result SetMasterGain(int theValue)
        {
            // A null result means the chain offers no analog grabber settings, and gain cannot be
            // set in that case.
            if (this.GrabberSettings == null)
            {
                return Result.CAMERA_ERROR_SEARCH_FAILED;
            }

            // MasterGain is mapped onto the grabber's ADGain.
            this.GrabberSettings.ADGain = theValue;

            return Result.OK;
        }

        /// <summary>
        /// This method returns the value for the MasterGain
        /// As contract return [0]... result value
        ///                    [1]... Mastergain value
        /// </summary>
        public override Result GetMasterGain(out int theValue)
        {
            if (this.GrabberSettings == null)
            {
                // -1 is the value reported when there is no analog grabber; the same default is
                // used in GetContrast.
                theValue = -1;
                return Result.CAMERA_ERROR_SEARCH_FAILED;
            }

            theValue = this.GrabberSettings.ADGain;

            return Result.OK;

        }

        /// <summary>
        /// This method sets the value for the Brightness
        /// </summary>
        public override Result SetBrightness(int theValue)
        {
            if (this.GrabberSettings == null)
            {
                return Result.CAMERA_ERROR_SEARCH_FAILED;
            }

            // Brightness is mapped onto the grabber's ADOffset.
            this.GrabberSettings.ADOffset = theValue;

            return Result.OK;
        }
        /// <summary>
        /// This method returns the value for the Brightness
        /// As contract return [0]... result value
        ///                    [1]... Brightness value
        /// </summary>
        public override Result GetBrightness(out int theValue)
        {
            if (this.GrabberSettings == null)
            {
                theValue = -1;
                return Result.CAMERA_ERROR_SEARCH_FAILED;
            }

            theValue = this.GrabberSettings.ADOffset;

            return Result.OK;
        }

        /// <summary>
        /// Returns the ROI that is set in Coordinates of the Real World
        /// As contract return [0] ... result value
        ///                    [1] ... theSearchRoi_mm
        /// </summary>
        public override Result GetActiveROI(out Rect2D theSearchRoi_mm)
        {
            // first check camera init
            if (!m_Camera.IsCameraInitialized)
            {
                // Every failure path sets the ROI to null, so callers must check the Result before
                // using it.
                theSearchRoi_mm = null;
                return Result.MACHINES_ERROR_CAMERA_NOT_INITIALIZED;
            }

            JallaNex.IImgChain curImgChain = m_Camera.ActiveImageChain;
            if (curImgChain == null || curImgChain.CameraDisconnected)
            {
                theSearchRoi_mm = null;
                return Result.NOT_CONNECTED;
            }

            double x = 0.0;
            double y = 0.0;
            double cx = 0.0;
            double cy = 0.0;

            // A nonzero return means failure, and null is handed back in place of a rectangle.
            int result = curImgChain.GetROI_WorldCoord(ref x, ref y, ref cx, ref cy);

            if (result != 0)
            {
                theSearchRoi_mm = null;
                return Result.CAMERA_ERROR_SEARCH_FAILED;
            }

            // The chain reports x, y, cx and cy; the rectangle is built with x negated and the y
            // range running from y - cy up to y. For example x=2, y=5, cx=10, cy=4 gives the
            // arguments -2, 8, 1, 5. The meaning of each Rect2D argument rests on its constructor,
            // so keep this order when changing it.
            theSearchRoi_mm = new Rect2D(-1.0 * x, cx - 1.0 * x, y - cy, y);

            return Result.OK;
        }

        /// <summary>
        /// Sets the fiducial search's ROI on the camera; without one the camera searches the whole
        /// image.
        /// </summary>
        public Result ForwardSearchROI()
        {
            FiducialSearch aSearch = m_Camera.SearchController;
            if (aSearch != null && aSearch.FiducialSearchConfig != null && aSearch.FiducialSearchConfig.SearchROI != null && !aSearch.FiducialSearchConfig.SearchROI.IsVoid())
            {
                return m_Camera.SetROI(aSearch.FiducialSearchConfig.SearchROI);
            }
            return m_Camera.RemoveROI();
        }

        #endregion
   }
}
