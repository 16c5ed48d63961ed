using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;

namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// The camera settings of the machine, read and written with the machine settings.
    /// </summary>
    public class Settings_Camera
    {
        public TripleState HasCamera { get; set; }

        public CameraType Type { get; set; }

        public CameraLensType LensType { get; set; }

        public Point2D Offset_mm { get; set; }

        public double CurrentFocusDistanceToSurface_mm { get; set; }

        public Point2D DefaultTeachingPosition_mm { get; set; }

        public Point2D UsedOffsetTeachPosition_mm { get; set; }

        public bool UsedOffsetTeachPosition_mmSpecified
        {
            get { return UsedOffsetTeachPosition_mm != null; }
        }

        public double LastUsedLightValue_Percent { get; set; }

        public double MinSurfaceThicknessForUsingInnerLines_mm { get; set; }

        public double AutoFocusStartInterval_mm { get; set; }

        public double AutoFocusRefineInterval_mm { get; set; }

        public double MaxAngleDifferenceForParallelLines { get; set; }

        public CameraCalibrationSettings TelecentricLensCalibration { get; set; }

        public CameraCalibrationSettings ZoomLensCalibration { get; set; }

        public CameraCalibrationSettings FixedLensCalibration { get; set; }

        public CameraCalibrationSettings DefaultCalibration { get; set; }

        /// <summary>
        /// The calibration of the lens in use; any other lens uses the default calibration.
        /// </summary>
        public CameraCalibrationSettings GetActiveCameraCalibrationSettings()
        {
            switch (LensType)
            {
                case CameraLensType.Telecentric:
                    return TelecentricLensCalibration;
                case CameraLensType.Zoom:
                    return ZoomLensCalibration;
                case CameraLensType.Fixed:
                    return FixedLensCalibration;
                default:
                    return DefaultCalibration;
            }
        }

        #region calibration scenario
        /// <summary>
        /// Whether the camera dialog is still to be shown when a spindle calibration starts.
        /// </summary>
        public TripleState ShowCameraDialog { get; set; }
        #endregion

        #region what the camera settings teaching reads (TeachCameraSettingsController)
        public bool DefaultTeachingPosition_mmSpecified
        {
            get { return DefaultTeachingPosition_mm != null; }
        }

        // where the angle check holes are drilled when UseAngleCheckPosition is set (else the teaching's default)
        public bool UseAngleCheckPosition { get; set; }

        public Point2D AngleCheckPosition { get; set; }
        #endregion
    }
}
