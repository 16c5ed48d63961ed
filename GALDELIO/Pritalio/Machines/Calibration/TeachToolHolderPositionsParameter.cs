/*
 * Holds the settings and progress state for teaching tool holder positions as plain get/set
 * properties over private fields, with every field given its default in the parameterless
 * constructor. The class has no logic of its own. Code that reads and writes these properties
 * drives the sequence: NextStep records which TeachSteps value comes next, and Positions collects
 * Point2D values. A fresh instance starts at TeachFirstToolHolder with an empty Positions list.
 */
using System.Collections.Generic;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Calibration
{
  /// <summary>
  /// ComVisible(false) keeps this class out of the COM type library even when the assembly itself
  /// is COM-visible.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class TeachToolHolderPositionsParameter
  {
    /// <summary>
    /// Steps of the teaching sequence kept in NextStep. Values run 0 through 7 in declaration
    /// order, so Start is what default(TeachSteps) yields, although the constructor picks
    /// TeachFirstToolHolder instead.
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

    int m_NumberOfRunsInStressTest;
    int m_NumberOfToolHolderPositions;
    double m_AcceptanceDistanceFromBestFitLine;
    TeachSteps m_NextStep;
    double m_RadiusCircle_mm;
    double m_WaitingTimeForPicture_s;
    bool m_ManualAcceptanceNeededForCurrentStep;
    bool m_ManualAcceptanceForWholeScenario;
    int m_PositionForOneHolderTeaching;
    List<Point2D> m_Positions;
    int m_NumberOfPointsForAutomaticTeaching;
    int m_NumberOfPointsForAutomaticTeachingRefining;
    double m_CircleRadiusForAutomaticTeachingPoints;
    double m_CircleRadiusForAutomaticTeachingRefining;
    Point2D m_OffsetFromCircleToToolHolderPosition;
    Point2D m_DirectionToComeFrom_mm;

    public int NumberOfRunsInStressTest
    {
      get { return m_NumberOfRunsInStressTest; }
      set { m_NumberOfRunsInStressTest = value; }
    }

    /// <summary>
    /// ReadOnly(true) only tells System.ComponentModel consumers such as a property grid to show
    /// this value as not editable. The setter stays public, and code can still assign it.
    /// </summary>
    [System.ComponentModel.ReadOnly(true)]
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

    public TeachSteps NextStep
    {
      get { return m_NextStep; }
      set { m_NextStep = value; }
    }

    public double RadiusCircle_mm
    {
      get { return m_RadiusCircle_mm; }
      set { m_RadiusCircle_mm = value; }
    }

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
    /// Returns the stored list itself, so callers that add to or clear it change this object's
    /// state. The setter replaces the list and accepts any reference, null included.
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
    /// <summary>
    /// Defaults: 5 stress-test runs, 15 holder positions, 0.2 best-fit acceptance distance, a 0.75
    /// mm circle radius and a 0.5 s picture wait. Both automatic-teaching point counts start at 0,
    /// and both manual-acceptance flags start off.
    /// </summary>
    public TeachToolHolderPositionsParameter()
    {
      m_NumberOfRunsInStressTest = 5;
      m_NumberOfToolHolderPositions = 15;
      m_AcceptanceDistanceFromBestFitLine = 0.2;
      // A new parameter set begins at TeachFirstToolHolder, so Start is only reached if a caller
      // assigns it.
      m_NextStep = TeachSteps.TeachFirstToolHolder;
      m_RadiusCircle_mm = 0.75;
      m_WaitingTimeForPicture_s = 0.5;
      m_ManualAcceptanceNeededForCurrentStep = false;
      m_ManualAcceptanceForWholeScenario = false;
      m_PositionForOneHolderTeaching = 0;
      // Creating the list here means Positions is not null on a new instance unless a caller later
      // assigns null.
      m_Positions = new List<Point2D>();
      m_NumberOfPointsForAutomaticTeaching = 0;
      m_NumberOfPointsForAutomaticTeachingRefining = 0;
      m_CircleRadiusForAutomaticTeachingPoints = 0.5;
      m_CircleRadiusForAutomaticTeachingRefining = 0.2;
      m_OffsetFromCircleToToolHolderPosition = new Point2D(0, 0);
      // Unlike the zero offset set just above, the default for DirectionToComeFrom_mm is the
      // nonzero vector (1, -1).
      m_DirectionToComeFrom_mm = new Point2D(1, -1);
    }
  }
}
