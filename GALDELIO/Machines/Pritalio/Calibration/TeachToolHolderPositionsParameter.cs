/*
 * Holds the settings and the running state for teaching tool holder positions, as a plain mutable
 * object whose constructor sets every default. Callers read and write all values through
 * properties, and no setter checks its range. NextStep holds the current step of the teaching
 * sequence. Positions holds the taught points.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.Utility;

namespace GALDELIO.Machines.Pritalio.Calibration
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TeachToolHolderPositionsParameter
    {
        #region member fields

        /// <summary>
        /// Default 5. Like every field here, it accepts any value, including zero or negative
        /// counts.
        /// </summary>
        private int m_NumberOfRunsInStressTest;
        /// <summary>
        /// Default 15. The ReadOnly attribute on its property affects only designers such as a
        /// PropertyGrid, so code can still change it.
        /// </summary>
        private int m_NumberOfToolHolderPositions;
        /// <summary>
        /// Default 0.2. The unit is not stated in this class.
        /// </summary>
        private double m_AcceptanceDistanceFromBestFitLine;

        /// <see cref="NextStep"/>
        private TeachSteps m_NextStep;

        /// <see cref="RadiusCircle_mm"/>
        private double m_RadiusCircle_mm;

        /// <see cref="WaitingTimeForPicture_s"/>
        private double m_WaitingTimeForPicture_s;

        /// <see cref="ManualAcceptanceNeededForCurrentStep"/>
        private bool m_ManualAcceptanceNeededForCurrentStep;

        /// <see cref="ManualAcceptanceForWholeScenario"/>
        private bool m_ManualAcceptanceForWholeScenario;

        /// <see cref="PositionForOneHolderTeaching"/>
        private int m_PositionForOneHolderTeaching;

        /// <see cref="Positions"/>
        private List<Point2D> m_Positions;

        /// <see cref="NumberOfPointsForAutomaticTeaching"/>
        private int m_NumberOfPointsForAutomaticTeaching;

        /// <see cref="NumberOfPointsForAutomaticTeachingRefining"/>
        private int m_NumberOfPointsForAutomaticTeachingRefining;

        /// <see cref="CircleRadiusForAutomaticTeachingPoints"/>
        private double m_CircleRadiusForAutomaticTeachingPoints;

        /// <see cref="CircleRadiusForAutomaticTeachingRefining"/>
        private double m_CircleRadiusForAutomaticTeachingRefining;

        /// <see cref="OffsetFromCircleToToolHolderPosition"/>
        private Point2D m_OffsetFromCircleToToolHolderPosition;

        /// <see cref="DirectionToComeFrom_mm"/>
        private Point2D m_DirectionToComeFrom_mm;

        #endregion // member fields

        #region constructor

        public TeachToolHolderPositionsParameter()
        {
            // The object starts at TeachFirstToolHolder, not at Start, which is the enum's zero
            // value and the default of an unset field.
            m_NextStep = TeachSteps.TeachFirstToolHolder;

            m_NumberOfToolHolderPositions = 15;
            // Starts as an empty list rather than null, so callers can add to it at once.
            m_Positions = new List<Point2D>();
            // Index 0 is the default holder for teaching a single position.
            m_PositionForOneHolderTeaching = 0;

            m_CircleRadiusForAutomaticTeachingPoints = 0.5;
            // Both point counts for automatic teaching start at zero and must be set before any
            // use that needs points.
            m_NumberOfPointsForAutomaticTeaching = 0;
            // A quarter of a second by default.
            m_WaitingTimeForPicture_s = 0.25;
            m_RadiusCircle_mm = 0.75;
            // A zero offset by default.
            m_OffsetFromCircleToToolHolderPosition = new Point2D(0d, 0d);
            m_AcceptanceDistanceFromBestFitLine = 0.2;

            m_NumberOfPointsForAutomaticTeachingRefining = 0;
            m_CircleRadiusForAutomaticTeachingRefining = 0.2;

            // ManualAcceptanceNeededForCurrentStep is not assigned here, so it starts at the bool
            // default of false.
            m_ManualAcceptanceForWholeScenario = false;
            m_NumberOfRunsInStressTest = 5;
            // (1, -1) is stored as given. Nothing here normalizes it.
            m_DirectionToComeFrom_mm = new Point2D(1, -1);
        }

        #endregion // constructor

        #region properties

        public int NumberOfRunsInStressTest
        {
            get { return m_NumberOfRunsInStressTest; }
            set { m_NumberOfRunsInStressTest = value; }
        }

        /// <summary>
        /// System.ComponentModel.ReadOnlyAttribute only greys the value out in property editors.
        /// The public setter below still works from code.
        /// </summary>
        [ReadOnly(true)]
        public int NumberOfToolHolderPositions
        {
            get { return m_NumberOfToolHolderPositions; }
            set { m_NumberOfToolHolderPositions = value; }
        }

        public double AcceptanceDistanceFromBestFitLine
        {
            get { return m_AcceptanceDistanceFromBestFitLine; }
            set { m_AcceptanceDistanceFromBestFitLine = value; }
        }

        /// <summary>
        /// This is the status of the automata
        /// </summary>
        public TeachSteps NextStep
        {
            get { return m_NextStep; }
            set { m_NextStep = value; }
        }

        /// <summary>
        /// Radius of one circle.
        /// </summary>
        public double RadiusCircle_mm
        {
            get { return m_RadiusCircle_mm; }
            set { m_RadiusCircle_mm = value; }
        }

        /// <summary>
        /// Waiting time in seconds for pic
        /// </summary>
        public double WaitingTimeForPicture_s
        {
            get { return m_WaitingTimeForPicture_s; }
            set { m_WaitingTimeForPicture_s = value; }
        }

        public bool ManualAcceptanceNeededForCurrentStep
        {
            get { return m_ManualAcceptanceNeededForCurrentStep; }
            set { m_ManualAcceptanceNeededForCurrentStep = value; }
        }

        public bool ManualAcceptanceForWholeScenario
        {
            get { return m_ManualAcceptanceForWholeScenario; }
            set { m_ManualAcceptanceForWholeScenario = value; }
        }

        public int PositionForOneHolderTeaching
        {
            get { return m_PositionForOneHolderTeaching; }
            set { m_PositionForOneHolderTeaching = value; }
        }

        /// <summary>
        /// The getter returns the held list itself, so a caller that adds or removes items changes
        /// this object's state. The setter swaps the whole reference.
        /// </summary>
        public List<Point2D> Positions
        {
            get { return m_Positions; }
            set { m_Positions = value; }
        }

        public int NumberOfPointsForAutomaticTeaching
        {
            get { return m_NumberOfPointsForAutomaticTeaching; }
            set { m_NumberOfPointsForAutomaticTeaching = value; }
        }

        public int NumberOfPointsForAutomaticTeachingRefining
        {
            get { return m_NumberOfPointsForAutomaticTeachingRefining; }
            set { m_NumberOfPointsForAutomaticTeachingRefining = value; }
        }

        public double CircleRadiusForAutomaticTeachingPoints
        {
            get { return m_CircleRadiusForAutomaticTeachingPoints; }
            set { m_CircleRadiusForAutomaticTeachingPoints = value; }
        }

        public double CircleRadiusForAutomaticTeachingRefining
        {
            get { return m_CircleRadiusForAutomaticTeachingRefining; }
            set { m_CircleRadiusForAutomaticTeachingRefining = value; }
        }

        public Point2D OffsetFromCircleToToolHolderPosition
        {
            get { return m_OffsetFromCircleToToolHolderPosition; }
            set { m_OffsetFromCircleToToolHolderPosition = value; }
        }

        public Point2D DirectionToComeFrom_mm
        {
            get { return m_DirectionToComeFrom_mm; }
            set { m_DirectionToComeFrom_mm = value; }
        }

        #endregion // properties

        #region enumTypes

        /// <summary>
        /// With no explicit values, the members number 0 to 7 in the order listed. For example,
        /// Start is 0, TeachFirstToolHolder is 1 and TeachStressTest is 7, so reordering them
        /// changes any stored integer form.
        /// </summary>
        public enum TeachSteps
        {
            Start,
            TeachFirstToolHolder,
            TeachLastToolHolder,
            Interpolate,
            CheckAllHolder,
            Done,
            TeachOnlyOnePosition,
            TeachStressTest
        }

        #endregion // enumTypes
    }
}
