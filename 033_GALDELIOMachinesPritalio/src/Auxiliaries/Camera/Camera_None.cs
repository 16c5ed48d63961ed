using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
    ///<summary>
    ///Implementation of <see cref="Camera"/> for machines without a camera module
    ///</summary>
    public class Camera_None : Camera
    {
        #region Members

        private ImageSettings_None m_ImageSettings;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public Camera_None(PritalioController thePritalio)
            : base(thePritalio)
        {
            // Left null until the ImageSettings getter first runs.
            m_ImageSettings = null;
        }

        #endregion

        #region Properties

        public override LengthUnits DisplayUnit
        {
            get
            {
                // Always millimetres; the setter ignores the assigned value, so reading after
                // writing gives millimetres again.
                return LengthUnits.Millimeter;
            }
            set
            {
                // no action, because of none dll
            }
        }

        public override ImageSettings ImageSettings
        {
            get
            {
                // The settings object is created lazily on first access and then reused, so every
                // caller gets the same ImageSettings_None instance.
                if (m_ImageSettings == null)
                    m_ImageSettings = new ImageSettings_None();

                return m_ImageSettings;
            }
        }

        public override bool IsCameraInitialized
        {
            get { return m_IsCameraInitialized; }
        }

        public override bool LineWidthMeasurementAvailable
        {
            get { return false; }
        }

        public override bool CircleFinderAvailable
        {
            get { return false; }
        }

        public override bool FiducialSearchAvailable
        {
            get { return false; }
        }

        internal override double AutoFocusStartInterval_mm
        {
            // Fixed start interval of 1 mm returned to the base class.
            get { return 1d; }         // 1mm
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the camera; not available without a camera module
        /// </summary>
        /// <returns>Result of Operation</returns>
        protected override Result executeInitCamera()
        {
            // Initialization always fails here, so IsCameraInitialized keeps whatever the base
            // class holds in m_IsCameraInitialized; nothing in this class ever sets it.
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result ShowSettings()
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        internal override string getSettingsFileLocation()
        {
            // An empty path is returned since there is no settings file.
            return string.Empty;
        }

        public override Result GetMeasurementMode(ref MeasureMode theMode)
        {
            theMode = MeasureMode.None;
            return Result.OK;
        }

        public override Result SetMeasurementMode(MeasureMode theMode)
        {
            // Only MeasureMode.None is accepted, matching what GetMeasurementMode always reports;
            // any other mode returns NotSupported rather than OK so a caller cannot believe a
            // measuring mode was switched on.
            return theMode == MeasureMode.None ? Result.OK : Result.NotSupported;
        }

        public override Result SetFiducialValues()
        {
            return Result.OK;
        }

        internal override void executeShowFiducialSearchConfig()
        {
        }

        public override void CalibrateCamera()
        {
        }

        public override Result SwitchCrosshair()
        {
            return Result.OK;
        }

        /// <summary>
        /// Reports OK so workflows that move to focus height continue on machines without a camera.
        /// </summary>
        public override Result MoveToFocusHeight(double theOffset_mm)
        {
            // no camera -> nothing to do.
            return Result.OK;
        }

        public override Result FindBestFiducial(out bool isFound, out FiducialSearchResult theResult)
        {
            isFound = false;
            // A default FiducialSearchResult is handed back with isFound false and Result.OK, so a
            // caller must test isFound rather than the result code to tell that nothing was found.
            theResult = new FiducialSearchResult();

            return Result.OK;
        }

        public override Result FindAllFiducials(out bool isFound, out List<FiducialSearchResult> theResult)
        {
            isFound = false;
            // An empty list is returned instead of null, so callers can iterate it without a null
            // check.
            theResult = new List<FiducialSearchResult>();

            return Result.OK;
        }

        /// <summary>
        /// Returns the available size of the region of interesst (ROI)
        /// </summary>
        /// <param name="theROISize_mm"></param>
        /// <returns></returns>
        public override Result GetROISize(out Point2D theROISize_mm)
        {
            theROISize_mm = new Point2D(0d, 0d);
            // The ROI size is set to 0 x 0 mm so the out parameter is assigned, but the result
            // still says no camera is present; callers should check the result before using the
            // size.
            return Result._Pritalio_CameraNotAvailable;
        }

        /// <summary>
        /// Moves camera to head position
        /// </summary>
        /// <returns></returns>
        public override Result MoveCameraToCurrentHeadPosition()
        {
            // no camera -> nothing to do
            return Result.OK;
        }

        /// <summary>
        /// Moves the camera to a given position
        /// </summary>
        /// <param name="thePositionX_mm">X-position</param>
        /// <param name="thePositionY_mm">Y-position</param>
        /// <returns></returns>
        public override Result MoveCameraToPosition(double thePositionX_mm, double thePositionY_mm)
        {
            // Unlike the other move requests, which report OK, moving the camera to a position
            // returns NotSupported.
            return Result.NotSupported;
        }

        public override Result SaveCurrentImage()
        {
            return Result.OK;
        }

        /// <summary>
        /// Clears the overlay.
        /// </summary>
        /// <returns>Result of Operation</returns>
        public override Result ClearOverlay()
        {
            return Result.OK;
        }

        /// <summary>
        /// If this function is called, the image will not longer be shown on a window
        /// </summary>
        /// <returns></returns>
        public override int ImageHide()
        {
            // The display calls return 0 because no image window exists.
            return 0;
        }

        /// <summary>
        /// This function will show the camera screen in the camera panel of the pritalio gui
        /// </summary>
        /// <param name="theControl">the control where the camera screen will be shown</param>
        /// <returns>0</returns>
        public override int ImageShow(Control theControl)
        {
            return 0;
        }

        /// <summary>
        /// Shows the current camera image
        /// </summary>
        public override int ImageLive()
        {
            return 0;
        }

        /// <summary>
        /// Loads a ProductInfo file with the given name as 
        /// configuration and applies settings of the file.
        /// </summary>
        /// <param name="theConfigFile"></param>
        public override int LoadModuleSettings(string theConfigFile)
        {
            return 0;
        }

        /// <summary>
        /// Sets the the circle diameter for fidicual search
        /// </summary>
        /// <param name="theCircle">Circle diameter [mm]</param>
        public override int SetFiducialCircle(double theCircle)
        {
            return 0;
        }

        /// <summary>
        /// Finds fiducials on the image of a chip
        /// </summary>
        /// <returns></returns>
        public override int FindFiducials(ref int theNumberOfFiducialsFound)
        {
            // The count is set to 0 so callers relying on it see no fiducials found.
            theNumberOfFiducialsFound = 0;
            return 0;
        }

        /// <summary>
        /// Sets the image size
        /// </summary>
        public override int SetImageSize(int theX_px, int theY_px)
        {
            return 0;
        }

        /// <summary>
        /// Saves the Camera Settings (LPS)-file to the given location
        /// </summary>
        public override int SaveSettings(ref string theLocation)
        {
            return 0;
        }

        /// <summary>
        /// Gets the results of the Fiducial Search
        /// </summary>
        /// <param name="Ci">what result should be returned</param>
        /// <param name="aPosX">X position</param>
        /// <param name="aPosY">Y position</param>
        /// <param name="aDiam">Diameter</param>
        /// <param name="anAngle">Angle</param>
        /// <param name="aScale">Scale</param>
        /// <param name="aScore">Score</param>
        /// <param name="aTime">Time</param>
        public override int GetSearchResult(int Ci, ref double aPosX, ref double aPosY, ref double aDiam, ref double anAngle, ref double aScale, ref double aScore, ref double aTime)
        {
            // Returns -1 rather than 0 because there is never a search result to read; the ref
            // values are left exactly as the caller passed them.
            return -1;
        }

        public override int ShowCircleOverlay(int theId, double theCircleDiameter)
        {
            return 0;
        }

        public override int FindCircles(ref int theNumberFound)
        {
            // theNumberFound is not assigned here and keeps the caller's value;
            // GetNumberOfCirclesFound reports 0.
            return 0;
        }

        public override int GetNumberOfCirclesFound()
        {
            return 0;
        }

        public override int GetFoundCircle(int theIndex, ref double theRadius, ref double theDistanceToCenterX, ref double theDistanceToCenterY)
        {
            // The ref values are left unchanged; the return is 0 even though no circle exists.
            return 0;
        }

        public override Result InitFindCirclesParams()
        {
            return Result.OK;
        }

        public override Result InitFindLinesParams()
        {
            return Result.OK;
        }

        public override int FindLines(ref int theNumberFound)
        {
            // The count is set to 0 so no line results are requested afterwards.
            theNumberFound = 0;
            return 0;
        }

        public override int FindCorner(ref int theNumberFound)
        {
            // The count is set to 0 because no corner is ever found.
            theNumberFound = 0;
            return 0;
        }

        /// <summary>
        /// Returns the result of the line search
        /// </summary>
        /// <param name="theIndex">Index of the founf line. Adress value. The value is set to the index that is now currently selected.</param>
        /// <param name="theRadius">Distance from original position.</param>
        /// <param name="theAngle">Angle of found line.</param>
        public override int GetFoundLine(int theIndex, ref double theRadius, ref double theAngle)
        {
            // Returns -1 because no line is ever found; theRadius and theAngle keep the caller's
            // values.
            return -1;
        }

        /// <summary>
        /// Measures the distance of the two found lines
        /// </summary>
        /// <param name="theDistance"> the found distance (mm) </param>
        public override int GetLineDistance(ref double theDistance)
        {
            // Returns -1 because no pair of lines exists to measure; theDistance is left
            // unchanged.
            return -1;
        }

        public override Result MoveHeadToCurrentCameraPosition()
        {
            return Result.OK;
        }

        /// <summary>
        /// Sets the Overlay Color.
        /// This is the Color of the Crosshair and all generated graphics
        /// </summary>
        /// <param name="theColor"></param>
        /// <returns>0</returns>
        public override int SetOverlayColor(Color theColor)
        {
            return 0;
        }

        public override Result MoveToAutoFocus(double theMinPos_mm, double theMaxPos_mm, double theStartIntervalLength_mm, double theTargetIntervalLength_mm)
        {
            // Autofocus cannot run without a camera, so the interval and position arguments are
            // ignored.
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result PickLineFindParamset()
        {
            // do nothing
            return Result.OK;
        }

        public override Result PickFindCirclesParamset()
        {
            // do nothing
            return Result.OK;
        }

        public override Result GetVersion(out string theVersion)
        {
            theVersion = string.Empty;
            // The version query reports a general camera error instead of CameraNotAvailable, and
            // theVersion is set to an empty string so the out parameter is always assigned.
            return Result._Pritalio_CameraGeneralError;
        }

        public override Result SetCrosshairState(bool theDoSow)
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override int SetCircleOverlayColor(Color theColor)
        {
            return 0;
        }

        public override int SetMeasureOverlayColor(Color theColor)
        {
            return 0;
        }

        public override Result ReInitCamera()
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result LoadCameraParameterSet(string theParameterSetName, bool theForceLoad)
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result LoadFiducialParameterSet(string theParameterSetName, bool theForceLoad)
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result SaveCameraParameterSet(string theParameterSetName)
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result SaveFiducialParameterSet(string theParameterSetName)
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result ForwardCameraLightSettings(double theValue_Percent)
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result LoadCameraParameterSet()
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result SaveCameraParameterSet()
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result LoadFiducialParameterSet()
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result CreateCameraParameterSet()
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        internal override Result LoadCameraParameters(CameraParameterSetTypes theCameraParameterSetTypes)
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result CreateCameraParameterSet(string theParameterSetName)
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result CloseCamera()
        {
            // Closing succeeds because there is nothing to release.
            return Result.OK;
        }

        public override Result InWorkingAreaInFocus(double theZPosition_mm, out bool theIsIn)
        {
            theIsIn = false;
            // Reports that the position is not in focus, with OK, so the caller sees a valid
            // answer rather than an error.
            return Result.OK;
        }

        public override Result RemoveROI()
        {
            return Result.OK;
        }

        internal override Result MeasureCurrentFocusDistanceToSurface_mm(List<Point2D> theSearchStartPoints)
        {
            return Result._Pritalio_CameraNotAvailable;
        }

        public override Result SetROI(Rect2D theROI)
        {
            return Result.OK;
        }

        public override void UpdateLensType()
        {
            
        }

        #endregion
    }
}
