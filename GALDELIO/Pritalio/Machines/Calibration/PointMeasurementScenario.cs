/*
 * Holds the settings for one point-measurement or calibration scenario and builds ready-made
 * scenarios for drilling, circle tests, spindle calibration and the GLASMASTER mode. Each setting
 * is a property with a Category attribute, so a property grid can group them, and the output
 * strings are marked XmlIgnore so XML serialization leaves them out. The constructor sets the
 * defaults that every static factory starts from; the factories then overwrite only the values
 * their mode needs. NumberOfPoints is computed from the movement mode and either the grid or the
 * explicit point list. DeepCopy gives an independent copy of the grid, the point list and the
 * Point2D values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public class PointMeasurementScenario
    {
        #region properties from scenario
        /// <summary>
        /// Explicit point list, counted by NumberOfPoints only when ModeOfMovement is not
        /// USE_GRID_DEFINITION; the setter accepts null, and NumberOfPoints then reports 0.
        /// </summary>
        [Category("Scenario Definition: Movement")]
        // (inner) coordinates of the measurement points
        public List<SinglePointToMeasure> PointsToMeasure
        {
            get { return m_PointsToMeasure; }
            set { m_PointsToMeasure = value; }
        }
        #endregion

        #region scenario private members
        /// <summary>
        /// Set to an empty list by the constructor, so a newly built scenario can be enumerated at
        /// once.
        /// </summary>
        List<SinglePointToMeasure> m_PointsToMeasure;
        #endregion

        #region property setup
        [Category("(2) General")]
        public int NumberOfMeasurements
        {
            get { return m_NumberOfMeasurements; }
            set { m_NumberOfMeasurements = value; }
        }
        private int m_NumberOfMeasurements;

        [Category("Validity Check Values")]
        public double AcceptableDistanceToCenter_mm
        {
            get { return m_AcceptableDistanceToCenter_mm; }
            set { m_AcceptableDistanceToCenter_mm = value; }
        }
        private double m_AcceptableDistanceToCenter_mm;

        [Category("Validity Check Values")]
        public int MaximumNumberOfTries
        {
            get { return m_MaximumNumberOfTries; }
            set { m_MaximumNumberOfTries = value; }
        }
        private int m_MaximumNumberOfTries;

        [Category("(2) General")]
        public double ZDepth_mm
        {
            get { return m_ZDepth_mm; }
            set { m_ZDepth_mm = value; }
        }
        private double m_ZDepth_mm;

         [Category("(2) General")]
        public double WaitBeforeMeasuring_s
        {
            get { return m_WaitBeforeMeasuring_s; }
            set { m_WaitBeforeMeasuring_s = value; }
        }
        private double m_WaitBeforeMeasuring_s;

        [Category("Validity Check Values")]
        public int NumberOfTriesForFindFiducial
        {
            get { return m_NumberOfTriesForFindFiducial; }
            set { m_NumberOfTriesForFindFiducial = value; }
        }
        private int m_NumberOfTriesForFindFiducial;

        /// <summary>
        /// The three read-only output strings are XmlIgnore, so they start empty after
        /// deserialization; DeepCopy still copies them.
        /// </summary>
        [XmlIgnore]
        [Category("Output")]
        [ReadOnly(true)]
        public string FileToSaveToWhenDone
        {
            get { return m_FileToSaveToWhenDone; }
            set { m_FileToSaveToWhenDone = value; }
        }

        [Category("Output")]
        [XmlIgnore]
        [ReadOnly(true)]
        public string LastStoredCenterDifference
        {
            get { return m_LastStoredCenterDifference; }
            set { m_LastStoredCenterDifference = value; }
        }
        [Category("Output")]
        [XmlIgnore]
        [ReadOnly(true)]
        public string LastStoredData
        {
            get { return m_LastStoredData; }
            set { m_LastStoredData = value; }
        }
        [Category("Output")]
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// FolderNameEditor makes the property grid open a folder browser for this value instead of
        /// a plain text box.
        /// </summary>
        [EditorAttribute(typeof(FolderNameEditor), typeof(UITypeEditor))]
        [Category("Output")]
        public string DirectoryToSaveFile
        {
            get { return m_DirectoryToSaveFile; }
            set { m_DirectoryToSaveFile = value; }
        }

        [Category("(2) General")]
        public bool SilentMode
        {
            get { return m_SilentMode; }
            set { m_SilentMode = value; }
        }

        [Category("Output")]
        public bool SaveDataAfterEachRound
        {
            get { return m_SaveDataAfterEachRound; }
            set { m_SaveDataAfterEachRound = value; }
        }

        /// <summary>
        /// Write-only shortcut onto the same field as ModeOfReferencing, so whichever of the two is
        /// set last wins; setting false also clears any other referencing mode back to
        /// NO_REFERENCING.
        /// </summary>
        [Category("Scenario Definition: Movement")]
        public bool ReferenceXYAxesAfterEachRound
        {
            set
            {
                if (value)
                {
                    m_ModeOfReferencing = ReferencingMode.REFERENCE_X_AND_Y_AFTER_EACH_ROUND;
                }
                else 
                {
                    m_ModeOfReferencing = ReferencingMode.NO_REFERENCING;
                }
            }
        }

        /// <summary>
        /// CreateDrillCalibrationScenario, both CreateCircleTestScenario overloads and the
        /// constructor leave this at NO_REFERENCING.
        /// </summary>
        [Category("Scenario Definition: Movement")]
        public ReferencingMode ModeOfReferencing
        {
            get { return m_ModeOfReferencing; }
            set { m_ModeOfReferencing = value; }
        }

        [Category("Validity Check Values")]
        public double MaximumDistanceToTreatAsMeasured_mm
        {
            get { return m_MaximumDistanceToTreatAsMeasured_mm; }
            set { m_MaximumDistanceToTreatAsMeasured_mm = value; }
        }

        [Category("(1) Main")]
        public ScenarioMode Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        [Category("Scenario Definition: Movement")]
        public MovementMode ModeOfMovement
        {
            get { return m_ModeOfMovement; }
            set { m_ModeOfMovement = value; }
        }

        [Category("ZZZ Circletest Check")]
        public bool UseAlignmentForCircleTest
        {
            get { return m_UseAlignmentForCircleTest; }
            set { m_UseAlignmentForCircleTest = value; }
        }
        [Category("ZZZ Circletest Check")]
        public double MinDiameterTolerance_mm
        {
            get { return m_MinDiameterTolerance_mm; }
            set { m_MinDiameterTolerance_mm = value; }
        }
        [Category("ZZZ Circletest Check")]
        public double DiameterInnerCircle_mm
        {
            get { return m_DiameterInnerCircle_mm; }
            set { m_DiameterInnerCircle_mm = value; }
        }
        [Category("ZZZ Circletest Check")]
        public double DiameterOuterCircle_mm
        {
            get { return m_DiameterOuterCircle_mm; }
            set { m_DiameterOuterCircle_mm = value; }
        }
        [Category("ZZZ Circletest Check")]
        public int MinNumberOfMeasurements
        {
            get { return m_MinNumberOfMeasurements; }
            set { m_MinNumberOfMeasurements = value; }
        }
        /// <summary>
        /// Replaced by every factory except CreateGlasmasterScenario and the spindle builders'
        /// default; DeepCopy calls DeepCopy on it, so it must not be null when a copy is made.
        /// </summary>
        [Category("(2) General")]
        public GridDefinition GridConfiguration
        {
            get { return m_GridConfiguration; }
            set { m_GridConfiguration = value; }
        }
        /// <summary>
        /// Read-only and derived, so it always follows the current movement mode, grid and list
        /// instead of a stored count.
        /// </summary>
        [Category("Scenario Definition: Movement")]
        public int NumberOfPoints
        {
            get
            {
                // Only USE_GRID_DEFINITION reads the grid; every other movement mode counts the
                // explicit point list.
                switch (m_ModeOfMovement)
                {
                    case MovementMode.USE_GRID_DEFINITION:
                        {
                            // A missing grid yields 0 points instead of an exception.
                            if (m_GridConfiguration == null)
                                return 0;

                            // A spacing below 0.001 mm on either axis counts as an unusable grid
                            // and yields 0, whatever the point counts say; for example a spacing
                            // of 0.0005 mm gives 0 even for a 12 by 9 grid.
                            if (Math.Abs(m_GridConfiguration.DistanceBetweenPointsX_mm) < 0.001)
                                return 0;

                            if (Math.Abs(m_GridConfiguration.DistanceBetweenPointsY_mm) < 0.001)
                                return 0;

                            // Points form a full rectangle, so the count is the product; for
                            // example the default circle-test grid of 12 by 9 gives 108.
                            return (m_GridConfiguration.NumberOfPointsX * m_GridConfiguration.NumberOfPointsY);
                        }
                    default:
                        if (m_PointsToMeasure == null)
                            return 0;

                        return m_PointsToMeasure.Count;
                }
            }
        }

        [Category("Circletest")]
        public Point2D MirroringAxis1stPoint
        {
            get { return m_MirroringAxis1stPoint; }
            set { m_MirroringAxis1stPoint = value; }
        }
        [Category("Circletest")]
        public Point2D MirroringAxis2ndPoint
        {
            get { return m_MirroringAxis2ndPoint; }
            set { m_MirroringAxis2ndPoint = value; }
        }
        [Category("(2) General")]
        public double CircleDiameter_mm
        {
            get { return m_CircleDiameter_mm; }
            set { m_CircleDiameter_mm = value; }
        }

        [Category("Circletest")]
        public bool MirrorCircleCoordinatesOnHomeAxis
        {
            get { return m_MirrorCircleCoordinatesOnHomeAxis; }
            set { m_MirrorCircleCoordinatesOnHomeAxis = value; }
        }
        [Category("Calibration Pattern")]
        public int NumberOfDrillPointsAroundCenter
        {
            get { return m_NumberOfDrillPointsAroundCenter; }
            set { m_NumberOfDrillPointsAroundCenter = value; }
        }
        [Category("Calibration Pattern")]
        public double CircleDiameterOfDrillPointsAroundCenter
        {
            get { return m_CircleDiameterOfDrillPointsAroundCenter; }
            set { m_CircleDiameterOfDrillPointsAroundCenter = value; }
        }
        [Category("Calibration Pattern")]
        public bool DrillExtraHole
        {
            get { return m_DrillExtraHole; }
            set { m_DrillExtraHole = value; }
        }
        [Category("Tool positions")]
        public int ToolHolder_MillingTool
        {
            get { return m_ToolHolder_MillingTool; }
            set { m_ToolHolder_MillingTool = value; }
        }
        [Category("Tool positions")]
        public int ToolHolder_SpiralDrill1_0
        {
            get { return m_ToolHolder_SpiralDrill1_0; }
            set { m_ToolHolder_SpiralDrill1_0 = value; }
        }
        [Category("Measurement")]
        public Rect2D ROIForMeasuring
        {
            get { return m_ROIForMeasuring; }
            set { m_ROIForMeasuring = value; }
        }
        [Category("Measurement")]
        public Point2D ToleranceToPreviousMeasuredValue_mm
        {
            get { return m_ToleranceToPreviousMeasuredValue_mm; }
            set { m_ToleranceToPreviousMeasuredValue_mm = value; }
        }
        [Category("Measurement")]
        public bool IgnoreNotFound
        {
            get { return m_IgnoreNotFound; }
            set { m_IgnoreNotFound = value; }
        }

        /// <summary>
        /// Fiducial search values handed to the camera when the scenario starts; null keeps the
        /// camera's own.
        /// </summary>
        [Category("Validity Check Values")]
        public GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchConfiguration FiducialSearchConfig
        {
            get { return m_FiducialSearchConfig; }
            set { m_FiducialSearchConfig = value; }
        }
        #endregion

        #region settings default
        /// <summary>
        /// Backing fields for the properties above; their starting values are all set in the
        /// constructor.
        /// </summary>
        string m_FileToSaveToWhenDone;
        string m_LastStoredCenterDifference;
        string m_LastStoredData;
        string m_FileName;
        string m_DirectoryToSaveFile;
        bool m_SilentMode;
        bool m_SaveDataAfterEachRound;
        ReferencingMode m_ModeOfReferencing;
        double m_MaximumDistanceToTreatAsMeasured_mm;
        ScenarioMode m_Mode;
        MovementMode m_ModeOfMovement;
        bool m_UseAlignmentForCircleTest;
        double m_MinDiameterTolerance_mm;
        double m_DiameterInnerCircle_mm;
        double m_DiameterOuterCircle_mm;
        int m_MinNumberOfMeasurements;
        GridDefinition m_GridConfiguration;
        Point2D m_MirroringAxis1stPoint;
        Point2D m_MirroringAxis2ndPoint;
        double m_CircleDiameter_mm;
        bool m_MirrorCircleCoordinatesOnHomeAxis;
        int m_NumberOfDrillPointsAroundCenter;
        double m_CircleDiameterOfDrillPointsAroundCenter;
        bool m_DrillExtraHole;
        int m_ToolHolder_MillingTool;
        int m_ToolHolder_SpiralDrill1_0;
        Rect2D m_ROIForMeasuring;
        Point2D m_ToleranceToPreviousMeasuredValue_mm;
        bool m_IgnoreNotFound;
        GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchConfiguration m_FiducialSearchConfig;
        #endregion

        #region methods
        /// <summary>
        /// Sets every default in one place; the factories build on these values, so a change here
        /// alters every scenario that a factory does not overwrite.
        /// </summary>
        public PointMeasurementScenario()
        {
            m_PointsToMeasure = new List<SinglePointToMeasure>();

            m_NumberOfMeasurements = 1;
            m_FileToSaveToWhenDone = string.Empty;
            m_FileName = string.Empty;
            m_DirectoryToSaveFile = string.Empty;
            m_LastStoredData = string.Empty;
            m_LastStoredCenterDifference = string.Empty;

            m_NumberOfTriesForFindFiducial = 2;
            m_WaitBeforeMeasuring_s = 0.5;

            m_SilentMode = true;
            m_SaveDataAfterEachRound = false;
            m_ModeOfReferencing = ReferencingMode.NO_REFERENCING;
            // Grid movement is the default, so NumberOfPoints reads the freshly created grid
            // rather than the empty point list.
            m_ModeOfMovement = MovementMode.USE_GRID_DEFINITION;
            m_GridConfiguration = new GridDefinition();


            m_MaximumDistanceToTreatAsMeasured_mm = -1;

            m_Mode = ScenarioMode.GLASMASTER;
            m_AcceptableDistanceToCenter_mm = 0.1;
            m_MaximumNumberOfTries = 5;

            m_UseAlignmentForCircleTest = true;
            m_MinDiameterTolerance_mm = 0.2;
            m_DiameterInnerCircle_mm = 0.5;
            m_DiameterOuterCircle_mm = 1;
            m_MinNumberOfMeasurements = 5;
            
            m_MirroringAxis1stPoint = new Point2D();
            m_MirroringAxis2ndPoint = new Point2D();
            m_CircleDiameter_mm = 1;
            m_MirrorCircleCoordinatesOnHomeAxis = true;

            m_NumberOfDrillPointsAroundCenter = 3;
            m_CircleDiameterOfDrillPointsAroundCenter = 3;
            m_DrillExtraHole = true;

            m_ToolHolder_MillingTool = 2;
            m_ToolHolder_SpiralDrill1_0 = 4;

            m_ROIForMeasuring = new Rect2D(-1,-1.1,-1,-1.1);
            m_ToleranceToPreviousMeasuredValue_mm = new Point2D(-1,-1);
            m_IgnoreNotFound = true;
        }

        /// <summary>
        /// Builds a DRILL_HOLES_FOR_POSITION_CHECK scenario on the given grid with one measurement
        /// per point, no extra hole and no referencing.
        /// </summary>
        public static PointMeasurementScenario CreateDrillCalibrationScenario(GridDefinition theGrid, int theNumberOfPointsPerPlace, double theDiameter_mm)
        {
            PointMeasurementScenario res = new PointMeasurementScenario();

            res.GridConfiguration = theGrid;

            res.NumberOfDrillPointsAroundCenter = theNumberOfPointsPerPlace;
            res.DrillExtraHole = false;
            // With one point per place there is no ring around the center, so the ring diameter is
            // forced to 0; for example 3 points and 2.5 mm keep a 2.5 mm ring, while 1 point and
            // 2.5 mm store 0.
            if (theNumberOfPointsPerPlace == 1)
            {
                res.CircleDiameterOfDrillPointsAroundCenter = 0;
            }
            else
            {
                res.CircleDiameterOfDrillPointsAroundCenter = theDiameter_mm;
            }

            res.NumberOfMeasurements = 1;

            res.Mode = ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK;
            res.ModeOfMovement = MovementMode.USE_GRID_DEFINITION;
            res.ModeOfReferencing = ReferencingMode.NO_REFERENCING;

            return res;
        }
        /// <summary>
        /// Convenience overload with a fixed grid: 12 by 9 points spaced 24 mm, centered at (35,
        /// 22.5) with a tolerance of (1, 1) and a lower-left origin, a 2 mm circle diameter and
        /// mirroring on the home axis.
        /// </summary>
        public static PointMeasurementScenario CreateCircleTestScenario(ScenarioMode theMode)
        {
            Point2D center = new Point2D(35, 22.5);
            int numberOfPointsX = 12;
            int numberOfPointsY = 9;
            double distPointsX = 24;
            double distPointsY = 24;
            Point2D tol = new Point2D(1, 1);

            return CreateCircleTestScenario(new GridDefinition(center, numberOfPointsX, numberOfPointsY, distPointsX, distPointsY, tol, GridDefinition.AdjustOrigin.LowerLeft), 2, true, theMode);
        }

        /// <summary>
        /// Builds a circle-test style scenario; the mode decides the inner diameter and Z depth.
        /// </summary>
        public static PointMeasurementScenario CreateCircleTestScenario(GridDefinition theGrid, double theCircleDiameter_mm, bool theMirrorOnHome, ScenarioMode theMode)
        {

            PointMeasurementScenario res = new PointMeasurementScenario();

            // Only the four drill, mill and stencil modes pass through unchanged; any other mode
            // is replaced by CIRCLETEST_CHECK, so for example passing GLASMASTER yields a
            // CIRCLETEST_CHECK scenario.
            if (theMode != ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST && theMode != ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST && theMode != ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID && theMode != ScenarioMode.STENCIL_BOARD_MEASUREMENT) //just in order to secure
            {
                theMode = ScenarioMode.CIRCLETEST_CHECK;
            }

            res.Mode = theMode;

            res.CircleDiameter_mm = theCircleDiameter_mm;

            res.MirrorCircleCoordinatesOnHomeAxis = theMirrorOnHome;

            res.GridConfiguration = theGrid;

            res.NumberOfMeasurements = 1;
            res.ModeOfMovement = MovementMode.USE_GRID_DEFINITION;
            res.ModeOfReferencing = ReferencingMode.NO_REFERENCING;


            // After the replacement above, this branch is taken for exactly the four
            // passed-through modes, and the else branch only for CIRCLETEST_CHECK.
            if (theMode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST || theMode == ScenarioMode.STENCIL_BOARD_MEASUREMENT || theMode == ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID || theMode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST)
            {
                res.DiameterInnerCircle_mm = 0;
                res.ZDepth_mm = 0.05;
                // Repeats the constructor's default of 4, so this mode keeps tool holder 4 even if
                // that default changes.
                res.ToolHolder_SpiralDrill1_0 = 4;
            }
            else
            {
                // CIRCLETEST_CHECK uses a 2.1 mm inner diameter and a 0.4 mm depth, against 0 and
                // 0.05 mm for the drilling and milling modes.
                res.DiameterInnerCircle_mm = 2.1 ;
                res.ZDepth_mm = 0.4 ;
            }

            return res;
        }

        /// <summary>
        /// Builds a fresh scenario from the constructor and then copies each field over, so any
        /// field added to the class must also be added here.
        /// </summary>
        internal PointMeasurementScenario DeepCopy()
        {
            PointMeasurementScenario res = new PointMeasurementScenario();

            try
            {
                // Each point is copied through its own DeepCopy, so later edits to the copy's
                // points do not reach this list.
                foreach (SinglePointToMeasure aScenario in m_PointsToMeasure)
                {
                    res.m_PointsToMeasure.Add(aScenario.DeepCopy());
                }
            }
            catch
            {
                res.m_PointsToMeasure = new List<SinglePointToMeasure>(m_PointsToMeasure.Count);
            }

            res.m_NumberOfMeasurements = m_NumberOfMeasurements;
            res.m_AcceptableDistanceToCenter_mm = m_AcceptableDistanceToCenter_mm;
            res.m_MaximumNumberOfTries = m_MaximumNumberOfTries;
            res.m_ZDepth_mm = m_ZDepth_mm;
            res.m_NumberOfTriesForFindFiducial = m_NumberOfTriesForFindFiducial;
            res.m_FileToSaveToWhenDone = m_FileToSaveToWhenDone;
            res.m_FileName = m_FileName;
            res.m_DirectoryToSaveFile = m_DirectoryToSaveFile;
            res.m_LastStoredData = LastStoredData;
            res.m_LastStoredCenterDifference = LastStoredCenterDifference;
            res.m_SilentMode = m_SilentMode;
            res.m_SaveDataAfterEachRound = m_SaveDataAfterEachRound;
            res.m_ModeOfReferencing = m_ModeOfReferencing;
            res.m_MaximumDistanceToTreatAsMeasured_mm = m_MaximumDistanceToTreatAsMeasured_mm;
            res.m_Mode = m_Mode;
            res.m_ModeOfMovement = m_ModeOfMovement;
            res.m_UseAlignmentForCircleTest = m_UseAlignmentForCircleTest;
            res.m_MinDiameterTolerance_mm = m_MinDiameterTolerance_mm;
            res.m_DiameterInnerCircle_mm = m_DiameterInnerCircle_mm;
            res.m_DiameterOuterCircle_mm = m_DiameterOuterCircle_mm;
            res.m_MinNumberOfMeasurements = m_MinNumberOfMeasurements;
            // The grid and the points are duplicated so that edits to the copy's values do not
            // reach this scenario. A null grid makes this line throw.
            res.m_GridConfiguration = m_GridConfiguration.DeepCopy();
            // Point2D values are copied into new instances, and a null value stays null in the
            // copy.
            res.m_MirroringAxis1stPoint = m_MirroringAxis1stPoint == null ? null : new Point2D(m_MirroringAxis1stPoint);
            res.m_MirroringAxis2ndPoint = m_MirroringAxis2ndPoint == null ? null : new Point2D(m_MirroringAxis2ndPoint);
            res.m_CircleDiameter_mm = m_CircleDiameter_mm;
            res.m_MirrorCircleCoordinatesOnHomeAxis = m_MirrorCircleCoordinatesOnHomeAxis;
            res.m_NumberOfDrillPointsAroundCenter = m_NumberOfDrillPointsAroundCenter;
            res.m_CircleDiameterOfDrillPointsAroundCenter = m_CircleDiameterOfDrillPointsAroundCenter;
            res.m_DrillExtraHole = m_DrillExtraHole;
            res.m_ToolHolder_MillingTool = m_ToolHolder_MillingTool;
            res.m_ToolHolder_SpiralDrill1_0 = m_ToolHolder_SpiralDrill1_0;
            res.m_ROIForMeasuring = m_ROIForMeasuring;
            res.m_WaitBeforeMeasuring_s = m_WaitBeforeMeasuring_s;
            res.m_ToleranceToPreviousMeasuredValue_mm = m_ToleranceToPreviousMeasuredValue_mm == null ? null : new Point2D(m_ToleranceToPreviousMeasuredValue_mm);
            res.m_IgnoreNotFound=m_IgnoreNotFound;
            res.m_FiducialSearchConfig = m_FiducialSearchConfig;

            return res;
        }

        /// <summary>
        /// Builds a GLASMASTER scenario from the defaults; it differs from a plain new instance
        /// only in that failed finds are not ignored.
        /// </summary>
        internal static PointMeasurementScenario CreateGlasmasterScenario()
        {
            PointMeasurementScenario res = new PointMeasurementScenario();

            res.Mode = ScenarioMode.GLASMASTER;
            res.IgnoreNotFound = false;
            res.CircleDiameter_mm = 1;

            return res;
        }

        /// <summary>
        /// Erstellt ein Messszenario, welches zur Vermessung der X-Spindelposition im S103 benutzt werden kann
        /// </summary>
        internal static PointMeasurementScenario CreateSpindleX(PritalioTypes theMachineType)
        {
            return createSpindleCalibration(ScenarioMode.SpindleX, theMachineType);
        }

        /// <summary>
        /// Shared builder for CreateSpindleX and CreateSpindleY: it picks a start point, hole
        /// count, hole spacing and depth from the machine type, then lays the holes out as a single
        /// row along X for SpindleX or a single column along Y for SpindleY.
        /// </summary>
        private static PointMeasurementScenario createSpindleCalibration(ScenarioMode theMode, PritalioTypes theMachineType)
        {
            // Hole counts along the calibration axis; they replace the defaults of 328 and 325 for
            // the machine types handled below.
            const int cS103BetweenBoreholesForSpindleAxisCalibration = 327;
            const int cH103BetweenBoreholesForSpindleAxisCalibration = 199;

            int aNumberOfHolesInXDirection = 1;
            int aNumberOfHolesInYDirection = 1;
            int aHolesAlongXAxis = 328;
            int aHolesAlongYAxis = 325;
            Point2D aStartPoint;

            // E33, E34 and E44 are grouped because they share a start point, a 2 mm hole spacing,
            // a 4 mm depth and a larger measuring window.
            bool aIsESeriesMachine = (theMachineType == PritalioTypes.E33 || theMachineType == PritalioTypes.E34 || theMachineType == PritalioTypes.E44);

            // The start point is set in every branch of this block, so it is assigned before any
            // later code reads it.
            if (theMode == ScenarioMode.SpindleX)
            {
                if (aIsESeriesMachine)
                {
                    aStartPoint = new Point2D(0, 157);
                    aHolesAlongXAxis = 115;
                }
                else if (theMachineType == PritalioTypes.H103)
                {
                    aStartPoint = new Point2D(13, 148);
                }
                else
                {
                    aStartPoint = new Point2D(1, 148); //im S103 unten links am Rand
                }
            }
            else
            {
                if (aIsESeriesMachine)
                {
                    aStartPoint = new Point2D(115, 0);
                    aHolesAlongYAxis = 157;
                }
                else if (theMachineType == PritalioTypes.H103)
                {
                    aStartPoint = new Point2D(165, 13);
                }
                else
                {
                    aStartPoint = new Point2D(165, 0);
                }
            }

            // Machine types not matched below keep a depth of 0 and a 1 mm hole spacing.
            double aDepth_mm = 0;
            double aDistanceBetweenHoles_mm = 1;

            // The branches are exclusive and tested in order, so E-series types never reach the
            // VIRTUALPROTOWELD and PW104 branches, and H103 or S104 use 327 holes on both axes
            // whatever the mode.
            if (aIsESeriesMachine)
            {
                aDepth_mm = 4;
                aDistanceBetweenHoles_mm = 2;
            }
            else if (theMachineType == PritalioTypes.H103 || theMachineType == PritalioTypes.S104)
            {
                aDepth_mm = 3;
                aHolesAlongYAxis = cS103BetweenBoreholesForSpindleAxisCalibration;
                aHolesAlongXAxis = cS103BetweenBoreholesForSpindleAxisCalibration;
            }
            else if (theMode == ScenarioMode.SpindleX && (theMachineType == PritalioTypes.VIRTUALPROTOWELD || theMachineType == PritalioTypes.PW104))
            {
                // For VIRTUALPROTOWELD and PW104 the start point chosen above is overwritten, so
                // only these coordinates take effect for them.
                aHolesAlongXAxis = cH103BetweenBoreholesForSpindleAxisCalibration;
                aHolesAlongYAxis = cH103BetweenBoreholesForSpindleAxisCalibration;
                aStartPoint = new Point2D(1, 117);
            }
            else if (theMode == ScenarioMode.SpindleY && (theMachineType == PritalioTypes.VIRTUALPROTOWELD || theMachineType == PritalioTypes.PW104))
            {
                aHolesAlongXAxis = cH103BetweenBoreholesForSpindleAxisCalibration;
                aHolesAlongYAxis = cH103BetweenBoreholesForSpindleAxisCalibration;
                aStartPoint = new Point2D(51, 67);
            }

            PointMeasurementScenario res = new PointMeasurementScenario();

            res.Mode = theMode;
            // The default measuring window is ±0.3 mm with a 0.25 mm circle; E-series machines
            // widen it to ±1.25 mm with a 1 mm circle.
            res.ROIForMeasuring = new Rect2D(-0.3, 0.3, -0.3, 0.3);
            res.CircleDiameter_mm = 0.25;

            if (aIsESeriesMachine)
            {
                res.ROIForMeasuring = new Rect2D(-1.25, 1.25, -1.25, 1.25);
                res.CircleDiameter_mm = 1;
            }

            // Sets MaximumNumberOfTries to 0, AcceptableDistanceToCenter_mm to 9999 and
            // IgnoreNotFound to false for spindle scenarios, overriding the constructor's 5, 0.1
            // and true.
            res.MaximumNumberOfTries = 0;
            res.AcceptableDistanceToCenter_mm = 9999;
            res.MinDiameterTolerance_mm = 0.15;
            res.IgnoreNotFound = false;
            // Starts at 0.5 mm on both axes; only the axis that is being calibrated is tightened
            // below.
            res.ToleranceToPreviousMeasuredValue_mm = new Point2D(0.5, 0.5);
            res.ZDepth_mm = aDepth_mm;

            // Only the chosen axis gets more than one hole. For example, H103 with SpindleX gives
            // 327 holes in X and 1 in Y, spaced 1 mm, with an X tolerance of 0.03 mm; E33 with
            // SpindleX gives 115 holes spaced 2 mm, with an X tolerance of 0.06 mm.
            if (theMode == ScenarioMode.SpindleX)
            {
                aNumberOfHolesInXDirection = aHolesAlongXAxis;
                // Changes the object held by the property, so the Y value of 0.5 mm set above
                // stays as it is.
                res.ToleranceToPreviousMeasuredValue_mm.X = 0.03 * aDistanceBetweenHoles_mm;
            }
            else
            {
                aNumberOfHolesInYDirection = aHolesAlongYAxis;
                res.ToleranceToPreviousMeasuredValue_mm.Y = 0.03 * aDistanceBetweenHoles_mm;
            }

            // The grid uses the same spacing on both axes and a fixed tolerance of (0.1, 0.1),
            // with its origin at the lower left of the start point.
            res.GridConfiguration = new GridDefinition(aStartPoint, aNumberOfHolesInXDirection, aNumberOfHolesInYDirection, aDistanceBetweenHoles_mm, aDistanceBetweenHoles_mm, new Point2D(0.1, 0.1), GridDefinition.AdjustOrigin.LowerLeft);

            return res;
        }

        /// <summary>
        /// Erstellt ein Messszenario, welches zur Vermessung der Y-Spindelposition im S103 benutzt werden kann
        /// </summary>
        internal static PointMeasurementScenario CreateSpindleY(PritalioTypes theMachineType)
        {
            return createSpindleCalibration(ScenarioMode.SpindleY,theMachineType);
        }
        #endregion

        #region GlasMaster distance checks
        /// <summary>
        /// These three auto-properties are not set in the constructor, so a new scenario starts
        /// with all three at 0.
        /// </summary>
        [Category("Validity Check Values")]
        public double ValidMinDistance { get; set; }

        [Category("Validity Check Values")]
        public double DistanceTolerance { get; set; }

        [Category("Validity Check Values")]
        public double ErrorStopDistance { get; set; }
        #endregion
    }
}
