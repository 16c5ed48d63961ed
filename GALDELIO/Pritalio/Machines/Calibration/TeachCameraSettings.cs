/*
 * Holds the parameters for teaching camera and dispenser offsets: the offsets, focus height,
 * autofocus search values, tool diameter and how far a measurement has got. The constructor fills
 * in defaults. RefreshValues later overwrites the camera offset, focus height and dispenser offset
 * from a controller's settings and leaves every other value as it was. The enums name the working
 * mode, the measuring steps and the teach operations. The class only stores these through plain
 * properties and checks no transitions between them.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    [ComVisible(false)]

    public class TeachCameraSettings
    {
        /// <summary>
        /// The steps are declared in order from Start to Done. The constructor begins at Start, but
        /// nothing in this class enforces the order when MeasureOffsetStep is set.
        /// </summary>
        public enum CurrentMeasureOffsetStep
        {
            Start,
            DrillDone,
            ManualCenterDone,
            AutoCenterDone,
            Done
        }
        public enum Mode
        {
            CameraOffset,
            DispenserOffset
        }
        public enum TeachCameraMode
        {
            Unknown,
            XY,
            ZFocusOffset,
            MaterialSurfaceHeightOnly,
            // Names under which the product UI layer's (034) camera head offset operation names the modes.
            NoZOffset = Unknown,
            AutomaticXY = XY,
            AutomaticFull = ZFocusOffset,
            AutomaticZOffset = MaterialSurfaceHeightOnly,
        }

        public enum TeachCameraSettingsOperation
        {
            MoveToDefaultDrillPos,
            Drill,
            SearchFiducialAndCenter,
            Accept,
            DrillForAngleCheck,
            MeasureAngle
        }
        private Point2D m_CameraOffset_mm;
        private double m_CameraFocusHeight_mm;
        private Point2D m_DispenserOffset_mm;
        private int m_AutoFocusFilterType;
        private int m_AutoFocusFilterSize;
        private double m_InitialStepAutoFocus_mm;
        private double m_CurrentToolDiameter_mm;
        private Point2D m_LastDrilledPosition_mm;
        private Mode m_Mode;
        private bool m_IsAutomaticMode;
        private CurrentMeasureOffsetStep m_CurrentMeasureOffsetStep;
        private double m_TargetStepForAutoFocus_mm;
        private double m_InitialStartValueAutoFocus_mm;
        private double m_InitialStopValueAutoFocus_mm;
        [Description(" Distance from machine head to camera head in machine coordinates")]
        public Point2D CameraOffset_mm
        {
            get { return m_CameraOffset_mm; }
            set { m_CameraOffset_mm = value; }
        }

        public double CameraFocusHeight_mm
        {
            get { return m_CameraFocusHeight_mm; }
            set { m_CameraFocusHeight_mm = value; }
        }

        [Category("Dispenser")]
        public Point2D DispenserOffset_mm
        {
            get { return m_DispenserOffset_mm; }
            set { m_DispenserOffset_mm = value; }
        }

        public int AutoFocusFilterType
        {
            get { return m_AutoFocusFilterType; }
            set { m_AutoFocusFilterType = value; }
        }
        public int AutoFocusFilterSize
        {
            get { return m_AutoFocusFilterSize; }
            set { m_AutoFocusFilterSize = value; }
        }

        public double InitialStepAutoFocus_mm
        {
            get { return m_InitialStepAutoFocus_mm; }
            set { m_InitialStepAutoFocus_mm = value; }
        }

        public double CurrentToolDiameter_mm
        {
            get { return m_CurrentToolDiameter_mm; }
            set { m_CurrentToolDiameter_mm = value; }
        }

        /// <summary>
        /// The attribute only affects property editors; code can still write the value through the
        /// setter.
        /// </summary>
        [ReadOnly(true)]
        public Point2D LastDrilledPosition_mm
        {
            get { return m_LastDrilledPosition_mm; }
            set { m_LastDrilledPosition_mm = value; }
        }

        public Mode WorkingMode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }
        public bool IsAutomaticMode
        {
            get { return m_IsAutomaticMode; }
            set { m_IsAutomaticMode = value; }
        }
        public CurrentMeasureOffsetStep MeasureOffsetStep
        {
            get { return m_CurrentMeasureOffsetStep; }
            set { m_CurrentMeasureOffsetStep = value; }
        }

        public double TargetStepForAutoFocus_mm
        {
            get { return m_TargetStepForAutoFocus_mm; }
            set { m_TargetStepForAutoFocus_mm = value; }
        }

        public double InitialStartValueAutoFocus_mm
        {
            get { return m_InitialStartValueAutoFocus_mm; }
            set { m_InitialStartValueAutoFocus_mm = value; }
        }

        public double InitialStopValueAutoFocus_mm
        {
            get { return m_InitialStopValueAutoFocus_mm; }
            set { m_InitialStopValueAutoFocus_mm = value; }
        }

        /// <summary>
        /// Least height above the surface at which the autofocus starts (at least 2 mm are kept).
        /// </summary>
        public double SurfaceOffsetForAutoFocus_mm { get; set; }

        /// <summary>
        /// These defaults hold until RefreshValues runs, and only the camera offset, focus height
        /// and dispenser offset are replaced there, so the autofocus, tool and step values keep
        /// these numbers.
        /// </summary>
        public TeachCameraSettings()
        {
            m_CameraOffset_mm = new Point2D();
            m_CameraFocusHeight_mm = -1;

            m_Mode = Mode.CameraOffset;

            m_DispenserOffset_mm = new Point2D();
            m_AutoFocusFilterType = 1;
            m_AutoFocusFilterSize = 7;
            m_InitialStepAutoFocus_mm = 1.0;
            m_TargetStepForAutoFocus_mm = 0.01;
            m_InitialStartValueAutoFocus_mm = -1;
            m_InitialStopValueAutoFocus_mm = 99999;
            m_CurrentToolDiameter_mm = 1.5;
            m_CurrentMeasureOffsetStep = CurrentMeasureOffsetStep.Start;
            m_LastDrilledPosition_mm = new Point2D(-1, -1);
            m_IsAutomaticMode = false;
        }

        /// <summary>
        /// Returns without changes if the controller or its settings are null, so earlier values
        /// stay in place.
        /// </summary>
        public void RefreshValues(Machine.PritalioController thePritalio)
        {
            if (thePritalio == null || thePritalio.PritalioSettings == null)
            {
                return;
            }

            m_CameraOffset_mm = thePritalio.PritalioSettings.Camera.Offset_mm;
            m_CameraFocusHeight_mm = thePritalio.PritalioSettings.CameraFocusDistanceToSurface_mm;
            m_DispenserOffset_mm = thePritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm;

            // The dispenser value is first taken as it is and then replaced by the default when
            // the current offset is null; DistanceTo runs only in the else branch, so it is never
            // called on null.
            if (thePritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm == (null))
            {
                m_DispenserOffset_mm = thePritalio.PritalioSettings.Dispenser.DefaultOffsetXY_mm;
            }
            else if (!(m_DispenserOffset_mm.DistanceTo(new Point2D(0, 0)) < 100))
            {
                m_DispenserOffset_mm = thePritalio.PritalioSettings.Dispenser.DefaultOffsetXY_mm;
            }
        }
    }
}
