using System.Drawing;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Controller;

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

        /// <summary>
        /// The camera's offset from the main head; an untaught machine's is none (0, 0), as the
        /// moves and the settings converter read a missing one, and the head offset teaching shows it.
        /// </summary>
        public Point2D Offset_mm { get; set; } = new Point2D(0.0, 0.0);

        public bool ShouldSerializeOffset_mm()
        {
            return Offset_mm != null;
        }

        public double OffsetZ_mm { get; set; }

        public Point WindowLocation { get; set; }

        public Size WindowSize { get; set; }

        /// <summary>
        /// The window location and size under the element names of older settings files.
        /// </summary>
        public Point XmlBackwardCameraWindowLocation
        {
            get { return WindowLocation; }
            set { WindowLocation = value; }
        }

        public Size XmlBackwardCameraWindowSize
        {
            get { return WindowSize; }
            set { WindowSize = value; }
        }

        public double CurrentFocusDistanceToSurface_mm { get; set; }

        public Point2D DefaultTeachingPosition_mm { get; set; }

        public bool DefaultTeachingPosition_mmSpecified
        {
            get { return DefaultTeachingPosition_mm != null; }
        }

        public Point2D UsedOffsetTeachPosition_mm { get; set; }

        public bool UsedOffsetTeachPosition_mmSpecified
        {
            get { return UsedOffsetTeachPosition_mm != null; }
        }

        /// <summary>
        /// The light last used (percent); -1 until one is used. Only 0 to 100 is stored.
        /// </summary>
        public double LastUsedLightValue_Percent { get; set; } = -1;

        public bool ShouldSerializeLastUsedLightValue_Percent()
        {
            return LastUsedLightValue_Percent >= 0 && LastUsedLightValue_Percent <= 100;
        }

        public double MinSurfaceThicknessForUsingInnerLines_mm { get; set; }

        public double AutoFocusStartInterval_mm { get; set; }

        public double AutoFocusRefineInterval_mm { get; set; }

        public double MaxAngleDifferenceForParallelLines { get; set; }

        public CameraCalibrationSettings TelecentricLensCalibration { get; set; }

        public CameraCalibrationSettings ZoomLensCalibration { get; set; }

        public CameraCalibrationSettings FixedLensCalibration { get; set; }

        public CameraCalibrationSettings DefaultCalibration { get; set; }

        public CameraCalibrationSettings Calibration_L_SV_3519 { get; set; }

        public CameraCalibrationSettings Calibration_SV_3518V { get; set; }

        public CameraCalibrationSettings Calibration_B3M35025 { get; set; }

        /// <summary>
        /// Whether the camera-mounted choice is offered: not where the machine excludes a camera
        /// (without a machine, as when the type is looked at, it is offered).
        /// </summary>
        public static bool ShouldShowIsCameraMounted(Machine2D theMachine)
        {
            return theMachine == null || theMachine.DefaultCameraAvailability != OptionState.NotAvailable;
        }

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
                case CameraLensType.L_SV_3519:
                    return Calibration_L_SV_3519;
                case CameraLensType.SV_3518V:
                    return Calibration_SV_3518V;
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
        // where the angle check holes are drilled when UseAngleCheckPosition is set (else the teaching's default)
        public bool UseAngleCheckPosition { get; set; }

        public Point2D AngleCheckPosition { get; set; }
        #endregion
    }
}
