namespace GALDELIO.Machines.Pritalio.Calibration
{
  using System;
  using System.Collections.Generic;
  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Xml.Serialization;
  using System.Windows.Forms.Design;
  using GALDELIO.Core.Utility;

  /// <summary>
  /// Settings for the point measurement scenario.
  /// </summary>
  public class PointMeasurementScenario
  {
    #region Member Variables

    /// <summary>
    /// The public setter accepts null. NumberOfPoints tolerates null, but DeepCopy does not.
    /// </summary>
    private List<SinglePointToMeasure> m_PointsToMeasure;
    private int m_NumberOfMeasurements;
    private double m_AcceptableDistanceToCenter_mm;
    private int m_MaximumNumberOfTries;
    private double m_ZDepth_mm;
    private double m_WaitBeforeMeasuring_s;
    private int m_NumberOfTriesForFindFiducial;
    private string m_FileToSaveToWhenDone;
    private string m_LastStoredCenterDifference;
    private string m_LastStoredData;
    private string m_FileName;
    private string m_DirectoryToSaveFile;
    private bool m_SilentMode;
    private bool m_SaveDataAfterEachRound;
    private ReferencingMode m_ModeOfReferencing;
    private double m_MaximumDistanceToTreatAsMeasured_mm;
    private ScenarioMode m_Mode;
    private MovementMode m_ModeOfMovement;
    private bool m_UseAlignmentForCircleTest;
    private double m_MinDiameterTolerance_mm;
    private double m_DiameterInnerCircle_mm;
    private double m_DiameterOuterCircle_mm;
    private int m_MinNumberOfMeasurements;
    private GridDefinition m_GridConfiguration;
    private Point2D m_MirroringAxis1stPoint;
    private Point2D m_MirroringAxis2ndPoint;
    private double m_CircleDiameter_mm;
    private bool m_MirrorCircleCoordinatesOnHomeAxis;
    private int m_NumberOfDrillPointsAroundCenter;
    private double m_CircleDiameterOfDrillPointsAroundCenter;
    private Rect2D m_ROIForMeasuring;
    private Point2D m_ToleranceToPreviousMeasuredValue_mm;
    private bool m_IgnoreNotFound;

    #endregion Member Variables

    #region Properties

    /// <summary>
    /// Gets or sets the points to measure.
    /// </summary>
    [Category("Scenario Definition: Movement")]
    public List<SinglePointToMeasure> PointsToMeasure
    {
      get { return this.m_PointsToMeasure; }
      set { this.m_PointsToMeasure = value; }
    }

    /// <summary>
    /// Gets or sets the how often all points listed in this scenario should be measured.
    /// </summary>
    [Category("(2) General")]
    public int NumberOfMeasurements
    {
      get { return this.m_NumberOfMeasurements; }
      set { this.m_NumberOfMeasurements = value; }
    }

    /// <summary>
    /// Gets or sets the distance (in mm) that a good test will be from the centers.
    /// </summary>
    [Category("Validity Check Values")]
    public double AcceptableDistanceToCenter_mm
    {
      get { return this.m_AcceptableDistanceToCenter_mm; }
      set { this.m_AcceptableDistanceToCenter_mm = value; }
    }

    /// <summary>
    /// Gets or sets the maximum number of tries to find the fiducial.
    /// </summary>
    [Category("Validity Check Values")]
    public int MaximumNumberOfTries
    {
      get { return this.m_MaximumNumberOfTries; }
      set { this.m_MaximumNumberOfTries = value; }
    }

    /// <summary>
    /// Gets or sets the Z depth.
    /// </summary>
    [Category("(2) General")]
    public double ZDepth_mm
    {
      get { return this.m_ZDepth_mm; }
      set { this.m_ZDepth_mm = value; }
    }

    /// <summary>
    /// Gets or sets the time between movement stop and measurement in sec.
    /// </summary>
    [Category("(2) General")]
    public double WaitBeforeMeasuring_s
    {
      get { return this.m_WaitBeforeMeasuring_s; }
      set { this.m_WaitBeforeMeasuring_s = value; }
    }

    /// <summary>
    /// Gets or sets maximum number of tries for each measurement of a fiducial point.
    /// </summary>
    [Category("Validity Check Values")]
    public int NumberOfTriesForFindFiducial
    {
      get { return this.m_NumberOfTriesForFindFiducial; }
      set { this.m_NumberOfTriesForFindFiducial = value; }
    }

    /// <summary>
    /// Gets or sets the file to save to when the test is completed.
    /// </summary>
    [Category("Output")]
    [ReadOnly(true)]
    [XmlIgnore]
    public string FileToSaveToWhenDone
    {
      get { return this.m_FileToSaveToWhenDone; }
      set { this.m_FileToSaveToWhenDone = value; }
    }

    /// <summary>
    /// Gets or sets the last stored center difference.
    /// </summary>
    [ReadOnly(true)]
    [Category("Output")]
    [XmlIgnore]
    public string LastStoredCenterDifference
    {
      get { return this.m_LastStoredCenterDifference; }
      set { this.m_LastStoredCenterDifference = value; }
    }

    /// <summary>
    /// Gets or sets the last measured and stored data.
    /// </summary>
    [Category("Output")]
    [ReadOnly(true)]
    [XmlIgnore]
    public string LastStoredData
    {
      get { return this.m_LastStoredData; }
      set { this.m_LastStoredData = value; }
    }

    /// <summary>
    /// Gets or sets the file name.
    /// </summary>
    [Category("Output")]
    public string FileName
    {
      get { return this.m_FileName; }
      set { this.m_FileName = value; }
    }

    /// <summary>
    /// Gets or sets the directory to save the measured results to.
    /// </summary>
    [Category("Output")]
    [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
    public string DirectoryToSaveFile
    {
      get { return this.m_DirectoryToSaveFile; }
      set { this.m_DirectoryToSaveFile = value; }
    }

    /// <summary>
    /// Gets or sets the silent mode.
    /// </summary>
    [Category("(2) General")]
    public bool SilentMode
    {
      get { return this.m_SilentMode; }
      set { this.m_SilentMode = value; }
    }

    /// <summary>
    /// Gets or sets SaveDataAfterEachRound.
    /// </summary>
    [Category("Output")]
    public bool SaveDataAfterEachRound
    {
      get { return this.m_SaveDataAfterEachRound; }
      set { this.m_SaveDataAfterEachRound = value; }
    }

    /// <summary>
    /// Sets ReferenceXYAxesAfterEachRound.
    /// </summary>
    [Category("Scenario Definition: Movement")]
    public bool ReferenceXYAxesAfterEachRound
    {
      // Write-only shortcut for ModeOfReferencing: true selects X and Y referencing after each
      // round, false clears referencing. Any other ReferencingMode set earlier is overwritten
      // either way.
      set 
      {
        if ( value == true )
        {
          this.m_ModeOfReferencing = ReferencingMode.REFERENCE_X_AND_Y_AFTER_EACH_ROUND;
        }
        else
        {
          this.m_ModeOfReferencing = ReferencingMode.NO_REFERENCING;
        }
      }
    }

    /// <summary>
    /// Gets or sets ReferenceModeAfterEachRound.
    /// </summary>
    [Category("Scenario Definition: Movement")]
    public ReferencingMode ModeOfReferencing
    {
      get { return this.m_ModeOfReferencing; }
      set { this.m_ModeOfReferencing = value; }
    }

    /// <summary>
    /// Gets or sets MaximumDistanceToTreadAsMeasured.
    /// When a fiducial is further away the fiducial is acceppted but marked as suspect.
    /// -1 (or negative) switches testing off.
    /// </summary>
    [Category("Validity Check Values")]
    public double MaximumDistanceToTreatAsMeasured_mm
    {
      get { return this.m_MaximumDistanceToTreatAsMeasured_mm; }
      set { this.m_MaximumDistanceToTreatAsMeasured_mm = value; }
    }

    /// <summary>
    /// Gets or sets ScenarioMode.
    /// </summary>
    [Category("(1) Main")]
    public ScenarioMode Mode
    {
      get { return this.m_Mode; }
      set { this.m_Mode = value; }
    }

    /// <summary>
    /// Gets or sets ModeOfMovement.
    /// </summary>
    [Category("Scenario Definition: Movement")]
    public MovementMode ModeOfMovement
    {
      get { return this.m_ModeOfMovement; }
      set { this.m_ModeOfMovement = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether, UseAlignmentForCircleTest.
    ///  False: CCW check from first two fiducials.
    /// </summary>
    [Category("ZZZ Circletest Check")]
    public bool UseAlignmentForCircleTest
    {
      get { return this.m_UseAlignmentForCircleTest; }
      set { this.m_UseAlignmentForCircleTest = value; }
    }

    /// <summary>
    /// Gets or sets the diameter tolerance of the circles beyond which the tool is considered broken.
    /// </summary>
    [Category("ZZZ Circletest Check")]
    public double MinDiameterTolerance_mm
    {
      get { return this.m_MinDiameterTolerance_mm; }
      set { this.m_MinDiameterTolerance_mm = value; }
    }

    /// <summary>
    /// Gets or sets the expected diameter of inner ring.
    /// </summary>
    [Category("ZZZ Circletest Check")]
    public double DiameterInnerCircle_mm
    {
      get { return this.m_DiameterInnerCircle_mm; }
      set { this.m_DiameterInnerCircle_mm = value; }
    }

    /// <summary>
    /// Gets or sets the expected diameter of outer ring.
    /// </summary>
    [Category("ZZZ Circletest Check")]
    public double DiameterOuterCircle_mm
    {
      get { return this.m_DiameterOuterCircle_mm; }
      set { this.m_DiameterOuterCircle_mm = value; }
    }

    /// <summary>
    /// Gets or sets the minimal number of measurements in circletest.
    /// </summary>
    [Category("ZZZ Circletest Check")]
    public int MinNumberOfMeasurements
    {
      get { return this.m_MinNumberOfMeasurements; }
      set { this.m_MinNumberOfMeasurements = value; }
    }

    /// <summary>
    /// Gets or sets the grid configuration.
    /// </summary>
    [Category("(2) General")]
    public GridDefinition GridConfiguration
    {
      get { return this.m_GridConfiguration; }
      set { this.m_GridConfiguration = value; }
    }

    /// <summary>
    /// Gets the total number of points to be measured/used.
    /// </summary>
    [Category("Scenario Definition: Movement")]
    public int NumberOfPoints
    {
      get
      {
        // The count depends on ModeOfMovement: in grid mode PointsToMeasure is ignored, otherwise
        // the grid is ignored.
        if (this.m_ModeOfMovement == MovementMode.USE_GRID_DEFINITION)
        {
          // A null grid yields 0 points instead of throwing.
          if (this.m_GridConfiguration == null)
          {
            return 0;
          }
          // A spacing under 0.001 mm in either direction counts as no grid, so the count is 0
          // rather than NumberOfPointsX * NumberOfPointsY.
          if (Math.Abs(this.m_GridConfiguration.DistanceBetweenPointsX_mm) < 0.001
            || Math.Abs(this.m_GridConfiguration.DistanceBetweenPointsY_mm) < 0.001)
          {
            return 0;
          }
          // No check on the point counts here, so zero or negative counts pass straight into the
          // product.
          return this.m_GridConfiguration.NumberOfPointsX * this.m_GridConfiguration.NumberOfPointsY;
        }
        else
        {
          // A null list yields 0 points instead of throwing.
          if (this.m_PointsToMeasure == null)
          {
            return 0;
          }
          return this.m_PointsToMeasure.Count;
        }
      }    
    }
    /// <summary>
    /// Gets or sets the Mirroring Axis of the measuring tool
    /// </summary>
    [Category("Circletest")]
    public Point2D MirroringAxis1stPoint
    {
      get { return this.m_MirroringAxis1stPoint; }
      set { this.m_MirroringAxis1stPoint = value; }
    }

    /// <summary>
    /// Gets or sets the Second Mirroring Axis Point of the measuring tool
    /// </summary>
    [Category("Circletest")]
    public Point2D MirroringAxis2ndPoint
    {
      get { return this.m_MirroringAxis2ndPoint; }
      set { this.m_MirroringAxis2ndPoint = value; }
    }

    /// <summary>
    /// Gets or sets nominal Circle diameter.
    /// </summary>
    [Category("(2) General")]
    public double CircleDiameter_mm
    {
      get { return this.m_CircleDiameter_mm; }
      set { this.m_CircleDiameter_mm = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the Circle Coordinates should be Mirrored on the home axis or not.
    /// </summary>
    [Category("Circletest")]
    public bool MirrorCircleCoordinatesOnHomeAxis
    {
      get { return this.m_MirrorCircleCoordinatesOnHomeAxis; }
      set { this.m_MirrorCircleCoordinatesOnHomeAxis = value; }
    }

    /// <summary>
    /// Gets or sets the number of drill points around centerpoint.
    /// </summary>
    [Category("Calibration Pattern")]
    public int NumberOfDrillPointsAroundCenter
    {
      get { return this.m_NumberOfDrillPointsAroundCenter; }
      set { this.m_NumberOfDrillPointsAroundCenter = value; }
    }

    /// <summary>
    /// Gets or sets the circle diameter of drill points around centerpoint.
    /// </summary>
    [Category("Calibration Pattern")]
    public double CircleDiameterOfDrillPointsAroundCenter
    {
      get { return this.m_CircleDiameterOfDrillPointsAroundCenter; }
      set { this.m_CircleDiameterOfDrillPointsAroundCenter = value; }
    }

    /// <summary>
    /// Gets or sets the region of interest for measuring.
    /// </summary>
    [Category("Measurement")]
    public Rect2D ROIForMeasuring
    {
      get { return this.m_ROIForMeasuring; }
      set { this.m_ROIForMeasuring = value; }
    }

    [Category("Measurement")]
    public Point2D ToleranceToPreviousMeasuredValue_mm
    {
      get { return this.m_ToleranceToPreviousMeasuredValue_mm; }
      set { this.m_ToleranceToPreviousMeasuredValue_mm = value; }
    }


    /// <summary>
    /// When false, the spindle runs require every point to be found so that the results can be used
    /// for corrections.
    /// </summary>
    [Category("Measurement")]
    public bool IgnoreNotFound
    {
      get { return this.m_IgnoreNotFound; }
      set { this.m_IgnoreNotFound = value; }
    }
    #endregion Properties

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="PointMeasurementScenario"/> class.
    /// </summary>
    public PointMeasurementScenario()
    {
      // ...fill with default values
      this.m_NumberOfMeasurements = 1;
      this.m_PointsToMeasure = new List<SinglePointToMeasure>();
      this.m_AcceptableDistanceToCenter_mm = 0.1;
      this.m_UseAlignmentForCircleTest = true;
      this.m_MaximumNumberOfTries = 5;
      this.m_ZDepth_mm = 0;
      this.m_WaitBeforeMeasuring_s = 0.5;
      this.m_NumberOfTriesForFindFiducial = 2;
      this.m_FileToSaveToWhenDone = string.Empty;
      this.m_LastStoredCenterDifference = string.Empty;
      this.m_LastStoredData = string.Empty;
      this.m_DirectoryToSaveFile = string.Empty;
      this.m_FileName = string.Empty;
      this.m_SilentMode = true;
      this.m_SaveDataAfterEachRound = false;
      this.m_ModeOfReferencing = ReferencingMode.NO_REFERENCING;
      // A negative value switches the distance check off.
      this.m_MaximumDistanceToTreatAsMeasured_mm = -1;
      this.m_Mode = ScenarioMode.GLASMASTER;
      this.m_MinDiameterTolerance_mm = 0.2;
      this.m_DiameterInnerCircle_mm = 0.5;
      this.m_DiameterOuterCircle_mm = 1;
      this.m_MinNumberOfMeasurements = 5;
      this.m_ModeOfMovement = MovementMode.USE_GRID_DEFINITION;
      // The grid and point list start non-null, which DeepCopy relies on unless they are set to
      // null later.
      this.m_GridConfiguration = new GridDefinition();
      this.m_MirroringAxis1stPoint = new Point2D();
      this.m_MirroringAxis2ndPoint = new Point2D();
      this.m_CircleDiameter_mm = 1;
      this.m_MirrorCircleCoordinatesOnHomeAxis = true;
      this.m_NumberOfDrillPointsAroundCenter = 3;
      this.m_CircleDiameterOfDrillPointsAroundCenter = 3;
      // The default ROI has negative bounds.
      this.m_ROIForMeasuring = new Rect2D(-1, -1.1, -1, -1.1);
      // Negative components mean there is no comparison with the previous value.
      this.m_ToleranceToPreviousMeasuredValue_mm = new Point2D(-1, -1); // not used per default
      this.m_IgnoreNotFound = true;
    }

    #endregion Constructor

    #region Static Methods

    /// <summary>
    /// Creates a scenario for drilling calibration points on the copper side with optional silkscreen text.
    /// </summary>
    /// <param name="theGrid">Grid configuration to use.</param>
    /// <param name="theNumberOfPointsPerPlace">Number of points in each corner (>1 means multiple dots around a central one).</param>
    /// <param name="theDiameter_mm">Diameter of the circle around the central drill point where to place other drill points.</param>
    /// <returns>Scenario configured to drill at the specified locations.</returns>
    public static PointMeasurementScenario CreateDrillCalibrationScenario( 
      GridDefinition theGrid,
      int theNumberOfPointsPerPlace,
      double theDiameter_mm)
    {
      PointMeasurementScenario scenario = new PointMeasurementScenario();
      scenario.GridConfiguration = theGrid;
      scenario.Mode = ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK;
      scenario.ModeOfMovement = MovementMode.USE_GRID_DEFINITION;
      scenario.ModeOfReferencing = ReferencingMode.NO_REFERENCING;
      scenario.NumberOfMeasurements = 1;
      scenario.NumberOfDrillPointsAroundCenter = theNumberOfPointsPerPlace;
      // A single point per place uses no surrounding circle, so theDiameter_mm is ignored. A count
      // of 0 or below still uses theDiameter_mm.
      if ( theNumberOfPointsPerPlace == 1 )
      {
        scenario.CircleDiameterOfDrillPointsAroundCenter = 0;
      }
      else
      {
        scenario.CircleDiameterOfDrillPointsAroundCenter = theDiameter_mm;
      }
      return scenario;
    }

    /// <summary>
    /// Creates the scenario used to generate circles.
    /// </summary>
    /// <param name="theMode">Circle test mode.</param>
    /// <returns>Scenario for the circle test in the selected mode.</returns>
    public static PointMeasurementScenario CreateCircleTestScenario( ScenarioMode theMode )
    {
      // Default circle test: a 12 x 9 grid with 24 mm spacing from (35, 22.5), 2 mm circles,
      // mirrored on the home axis.
      return CreateCircleTestScenario( new GridDefinition( new Point2D(35, 22.5), 12, 9, 24, 24, new Point2D(1, 1) ), 2, true, theMode );
    }

    /// <summary>
    /// Creates the scenario used to generate circles.
    /// </summary>
    /// <param name="theGrid">Grid different.</param>
    /// <param name="theCircleDiameter_mm">Nominal Diameter of circle.</param>
    /// <param name="theMirrorOnHome">Mirror ccordinates on home.</param>
    /// <param name="theMode">Circle test mode.</param>
    /// <returns>Scenario for the circle test in the selected mode.</returns>
    public static PointMeasurementScenario CreateCircleTestScenario( GridDefinition theGrid, double theCircleDiameter_mm, bool theMirrorOnHome, ScenarioMode theMode )
    {
      PointMeasurementScenario scenario = new PointMeasurementScenario();
      scenario.GridConfiguration = theGrid;
      // Only these three modes are kept. Any other mode, including a mode that is not a circle
      // test, becomes CIRCLETEST_CHECK.
      if ( theMode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST
        || theMode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST
        || theMode == ScenarioMode.STENCIL_BOARD_MEASUREMENT )
      {
        scenario.Mode = theMode;
      }
      else
      {
        scenario.Mode = ScenarioMode.CIRCLETEST_CHECK;
      }
      scenario.ModeOfMovement = MovementMode.USE_GRID_DEFINITION;
      scenario.ModeOfReferencing = ReferencingMode.NO_REFERENCING;
      scenario.MirrorCircleCoordinatesOnHomeAxis = theMirrorOnHome;
      scenario.CircleDiameter_mm = theCircleDiameter_mm;
      scenario.NumberOfMeasurements = 1;
      // The circle test limits differ from the constructor defaults of 0.5 / 1 / 0.2.
      scenario.DiameterInnerCircle_mm = 1;
      scenario.DiameterOuterCircle_mm = 2.1;
      scenario.MinDiameterTolerance_mm = 0.4;
      return scenario;
    }

    #endregion Static Methods

    #region Methods

    /// <summary>
    /// Creates a copy of the object that can be modified without changing the original.
    /// </summary>
    /// <returns>A deep copy of the object that is independent of the source.</returns>
    internal PointMeasurementScenario DeepCopy()
    {
      PointMeasurementScenario clone = new PointMeasurementScenario();
      clone.m_UseAlignmentForCircleTest = m_UseAlignmentForCircleTest;
      clone.m_AcceptableDistanceToCenter_mm = m_AcceptableDistanceToCenter_mm;
      clone.m_CircleDiameter_mm = m_CircleDiameter_mm;
      clone.m_MinNumberOfMeasurements = m_MinNumberOfMeasurements;
      clone.m_DiameterInnerCircle_mm = m_DiameterInnerCircle_mm;
      clone.m_DiameterOuterCircle_mm = m_DiameterOuterCircle_mm;
      clone.m_DirectoryToSaveFile = m_DirectoryToSaveFile;
      clone.m_FileName = m_FileName;
      clone.m_FileToSaveToWhenDone = m_FileToSaveToWhenDone;
      // These go through the properties, which store the same value as the direct field copies.
      clone.LastStoredCenterDifference = this.LastStoredCenterDifference;
      clone.LastStoredData = this.LastStoredData;
      // The grid is copied through its own DeepCopy, so a null GridConfiguration throws here.
      clone.m_GridConfiguration = m_GridConfiguration.DeepCopy();
      clone.m_MaximumDistanceToTreatAsMeasured_mm = m_MaximumDistanceToTreatAsMeasured_mm;
      clone.m_MaximumNumberOfTries = m_MaximumNumberOfTries;
      clone.m_MinDiameterTolerance_mm = m_MinDiameterTolerance_mm;
      clone.m_MirrorCircleCoordinatesOnHomeAxis = m_MirrorCircleCoordinatesOnHomeAxis;
      // The Point2D values are copied into new instances; the Rect2D value is assigned directly,
      // not through a DeepCopy as the grid and points are.
      clone.m_MirroringAxis1stPoint = copyPoint( m_MirroringAxis1stPoint );
      clone.m_MirroringAxis2ndPoint = copyPoint( m_MirroringAxis2ndPoint );
      clone.m_Mode = m_Mode;
      clone.m_ModeOfMovement = m_ModeOfMovement;
      clone.m_ModeOfReferencing = m_ModeOfReferencing;
      clone.m_NumberOfMeasurements = m_NumberOfMeasurements;
      clone.m_NumberOfTriesForFindFiducial = m_NumberOfTriesForFindFiducial;
      // Each point is copied on its own so that edits to the clone's points leave the source
      // untouched. A null PointsToMeasure throws here.
      clone.m_PointsToMeasure = new List<SinglePointToMeasure>( m_PointsToMeasure.Count );
      foreach ( SinglePointToMeasure singlePoint in m_PointsToMeasure )
      {
        clone.m_PointsToMeasure.Add( singlePoint.DeepCopy() );
      }
      clone.m_SaveDataAfterEachRound = m_SaveDataAfterEachRound;
      clone.m_SilentMode = m_SilentMode;
      clone.m_WaitBeforeMeasuring_s = m_WaitBeforeMeasuring_s;
      clone.m_ZDepth_mm = m_ZDepth_mm;
      clone.m_NumberOfDrillPointsAroundCenter = m_NumberOfDrillPointsAroundCenter;
      clone.m_CircleDiameterOfDrillPointsAroundCenter = m_CircleDiameterOfDrillPointsAroundCenter;
      clone.m_ROIForMeasuring = m_ROIForMeasuring;
      clone.m_ToleranceToPreviousMeasuredValue_mm = copyPoint( m_ToleranceToPreviousMeasuredValue_mm );
      clone.m_IgnoreNotFound = m_IgnoreNotFound;

      return clone;
    }

    /// <summary>
    /// Copies a point into a new instance; null stays null.
    /// </summary>
    private static Point2D copyPoint( Point2D thePoint )
    {
      return thePoint == null ? null : new Point2D( thePoint.X, thePoint.Y );
    }

    /// <summary>
    /// Creates a configured instance ready to be run in Glasmaster mode.
    /// </summary>
    /// <returns>Scenario configured to run in Glasmaster mode.</returns>
    internal static PointMeasurementScenario CreateGlasmasterScenario()
    {
      // The glasmaster defaults change only the circle diameter, which becomes 0.5 mm instead of
      // 1.
      return(new PointMeasurementScenario() { CircleDiameter_mm = 0.5 });
    }

    internal static PointMeasurementScenario CreateSpindleX()
    {
      return( createSpindleCalibration( ScenarioMode.SpindleX ) );
    }

    /// <summary>
    /// Shared setup for the spindle runs. Only the axis that is scanned and which tolerance is
    /// tightened depend on theMode.
    /// </summary>
    private static PointMeasurementScenario createSpindleCalibration( ScenarioMode theMode )
    {
      const double GridSpacing_mm = 0.5;
      int x_number = 1;
      int y_number = 1;

      PointMeasurementScenario result = new PointMeasurementScenario();
      result.Mode = theMode;
      // The measuring region is a 0.6 mm square around the expected point.
      result.ROIForMeasuring = new Rect2D( -0.3, 0.3, -0.3, 0.3 );
      result.CircleDiameter_mm = 0.25;
      // With 0 tries a point is measured once and not retried.
      result.MaximumNumberOfTries = 0; // make it non-iterative
      result.AcceptableDistanceToCenter_mm = 9999; // any distance acceptable
      result.MinDiameterTolerance_mm = 0.15;
      result.IgnoreNotFound = false; // to ensure results can be used for corrections
      result.ToleranceToPreviousMeasuredValue_mm = new Point2D( 0.5, 0.5 );

      // Any mode other than SpindleX is treated as a Y run, including modes that are not spindle
      // modes.
      if ( theMode == ScenarioMode.SpindleX )
      {
        x_number = 600;
        // The ToleranceToPreviousMeasuredValue_mm setter has just stored this Point2D, so this
        // line changes the instance the scenario now holds. It tightens only the scanned axis to
        // 0.01 mm and leaves the other axis at 0.5 mm.
        result.ToleranceToPreviousMeasuredValue_mm.X = 0.01;
      }
      else
      {
        y_number = 600;
        // Same as for SpindleX, but with the Y axis tightened to 0.01 mm.
        result.ToleranceToPreviousMeasuredValue_mm.Y = 0.01;
      }

      // A single line of 600 points spaced 0.5 mm apart along the scanned axis spans 599 * 0.5 =
      // 299.5 mm from Point1_mm.
      result.GridConfiguration = new GridDefinition(
        new Point2D( 0, 0 ), // Point1_mm
        x_number, // x_number
        y_number, // y_number
        GridSpacing_mm, // distanceBetweenPointsX_mm
        GridSpacing_mm, // distanceBetweenPointsY_mm
        new Point2D( 1, 1 ) ); // pointOnGridMatchingPoint1

      return( result );
    }

    internal static PointMeasurementScenario CreateSpindleY()
    {
      return (createSpindleCalibration(ScenarioMode.SpindleY));
    }

    #endregion Methods
  }
}
