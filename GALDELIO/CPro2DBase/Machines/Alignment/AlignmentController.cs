/*
 * Turns a list of nominal fiducial positions into a CAATransformationBuilder along three public
 * paths: a fit chosen by point count, a four-point zero-stretch alignment, and a Delaunay
 * triangulation. Subclasses implement executeSearch, which measures the fiducials and returns the
 * pairs of nominal and found positions as CAAData. On a virtual machine whose camera setting is
 * not No, the first two paths build that data themselves instead of searching.
 * createTransformationBuilder picks the fit by point count, and getSearchStartPoint uses the
 * points gathered so far to predict where the next fiducial should appear.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using GALDELIO.Core.CAAManager;
using GALDELIO.Core.CAAManager.AlignmentCreation;
using GALDELIO.Core.CAAManager.Algorithms.DelaunayTriangulation;
using GALDELIO.Core.CAAManager.Algorithms.ZeroStretch;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Controller;

#endregion

namespace GALDELIO.CPro2DBase.Machines.Alignment
{
  public abstract class AlignmentController
  {
    #region Construction

    //================================================================================
    protected AlignmentController( Machine2D theMachine )
    {
      // The machine is read to decide between a real search and generated data on a virtual
      // machine.
      m_Machine = theMachine;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Subscribers get the number of fiducials still to process and the fiducial currently being
    /// handled.
    /// </summary>
    public event EventHandler<AlignmentProgressArgs> AlignmentProgress;

    #endregion

    #region Methods

    /// <summary>
    /// Implementations must assign theResultingData; callers use it only when Success is returned,
    /// and CalculateTriangulation also treats a null result as failure.
    /// </summary>
    protected abstract Result executeSearch( IList<FiducialDescription> theFiducials, out CAAData theResultingData );

    //================================================================================
    protected void fireAlignmentProgress( int theFiducialsLeft, FiducialDescription theCurrentFiducial )
    {
      // Copying the delegate to a local keeps the null check and the call on the same value, even
      // if a handler is removed between them.
      EventHandler<AlignmentProgressArgs> aFiredEvent = AlignmentProgress;

      if (aFiredEvent != null)
        aFiredEvent( this, new AlignmentProgressArgs( theFiducialsLeft, theCurrentFiducial ) );
    }

    //================================================================================
    // returns the difference between actual machine settings and the found fiducial - no machine alignment!
    public Result CalculateTranslateScaleRotateAlignment( IList<FiducialDescription> theFiducials, out CAATransformationBuilder theTransformation )
    {
      // The out parameter stays null on every early return, so callers never see a stale builder.
      theTransformation = null;
      if (theFiducials == null || theFiducials.Count < 1)
        return Result.InvalidParameter;

      CAAData aResultsCalcData;
      // On a virtual machine with a camera, no search runs: each fiducial gets DeltaX 1, 2, 3, …
      // in list order and DeltaY 1.
      if (m_Machine.IsVirtual && (m_Machine.Settings2D.Camera.HasCamera != GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.No))
      {
        aResultsCalcData = new CAAData();
        double aId = 1;

        foreach (FiducialDescription aFid in theFiducials)
        {
          CAADataPoint aFiducialToMod = new CAADataPoint();
          aFiducialToMod.X_mm = aFid.Position_mm.X;
          aFiducialToMod.Y_mm = aFid.Position_mm.Y;
          aFiducialToMod.DeltaX_mm = aId++;
          aFiducialToMod.DeltaY_mm = 1;
          aResultsCalcData.AddDataPoint(aFiducialToMod);
        }
      }
      else
      {
        Result aSearchResult = executeSearch( theFiducials, out aResultsCalcData );
        if (aSearchResult != Result.Success)
          return aSearchResult;
      }

      // With one fiducial this yields a translation by (1, 1); two or more go to the
      // AlignmentCreator fits.
      return createTransformationBuilder( aResultsCalcData, out theTransformation );
    }

    //================================================================================
    public Result Calculate4PointAlignment( IList<FiducialDescription> theFiducials, out CAATransformationBuilder theTransformation )
    {
      theTransformation = null;
      // The zero-stretch fit in calculateAlignment applies only to exactly four points, so any
      // other count is rejected here.
      if (theFiducials == null || theFiducials.Count != 4)
        return Result.InvalidParameter;

      CAAData aResultsCalcData;
      if (m_Machine.IsVirtual && (m_Machine.Settings2D.Camera.HasCamera != GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.No))
      {
        aResultsCalcData = new CAAData();
        double aId = 1;

        // The generated error combines a translation by (1, 1), a rotation by 0.5 and a scaling by
        // 1.1, both centred on the first fiducial.
        CAATransformationBuilder aErrorTrafo = new CAATransformationBuilder();
        aErrorTrafo.AddTranslationAlgorithm( true, 1, 1 );
        aErrorTrafo.AddRotationAroundCenter( 0.5, theFiducials[0].Position_mm.X, theFiducials[0].Position_mm.Y );
        aErrorTrafo.AddScalingFromCenter( 1.1, theFiducials[0].Position_mm.X, theFiducials[0].Position_mm.Y );

        foreach (FiducialDescription aFid in theFiducials)
        {
          //Fake search point
          getSearchStartPoint( aResultsCalcData, aFid );

          CAADataPoint aFiducialToMod = new CAADataPoint();
          double aX1 = aFid.Position_mm.X;
          double aX2 = aFid.Position_mm.X;
          double aY1 = aFid.Position_mm.Y;
          double aY2 = aFid.Position_mm.Y;

          // The second coordinate pair, after transformation, becomes the simulated found position
          // of this fiducial.
          aErrorTrafo.Transform( ref aX1, ref aY1, ref aX2, ref aY2 );

          aFiducialToMod.X_mm = aFid.Position_mm.X;
          aFiducialToMod.Y_mm = aFid.Position_mm.Y;
          aFiducialToMod.XNew_mm = aX2;
          aFiducialToMod.YNew_mm = aY2;
          aResultsCalcData.AddDataPoint( aFiducialToMod );
          aId++;
        }
      }
      else
      {
        Result aSearchResult = executeSearch( theFiducials, out aResultsCalcData );
        if (aSearchResult != Result.Success)
          return aSearchResult;
      }

      // A call that reports success but leaves the builder null still counts as a failed
      // correction.
      if (!calculateAlignment( aResultsCalcData, out theTransformation ) || theTransformation == null)
        return Result.CoordinateCorrectionFailed;

      return Result.Success;
    }

    //================================================================================
    public Result CalculateTriangulation( IList<FiducialDescription> theFiducials, out CAATransformationBuilder theTransformation )
    {
      theTransformation = null;
      // At least three points are required; the list is searched and then triangulated.
      if (theFiducials == null || theFiducials.Count < 3)
        return Result.InvalidParameter;

      // May append one extra fiducial to the caller's list when the points lie nearly on a line,
      // so the list must accept Add, and the added point is searched too.
      addPointForTriangulation( theFiducials );

      CAAData aResultData;
      Result aRes = executeSearch( theFiducials, out aResultData );
      if (aRes != Result.Success)
        return aRes;

      if (aResultData == null)
        return Result.CoordinateCorrectionFailed;

      // The triangulation takes every found data point as its input, including any point added
      // above.
      DelaunayAlgorithm aDelaunay = new DelaunayAlgorithm();
      aDelaunay.InputDataEnumerable = aResultData.DataPoints;
      theTransformation = new CAATransformationBuilder();
      theTransformation.AddTransformation( aDelaunay );

      return Result.Success;
    }

    //================================================================================
    private void addPointForTriangulation( IList<FiducialDescription> theFiducials )
    {
      // Nothing is added when the first entry or its position is missing.
      if (theFiducials == null || theFiducials.Count < 3 || theFiducials[0] == null || theFiducials[0].Position_mm == null)
        return;

      // The bounding box starts as the zero-size box at the first fiducial and grows over every
      // non-null position.
      Rect2D aRect = new Rect2D( theFiducials[0].Position_mm.X, theFiducials[0].Position_mm.X, theFiducials[0].Position_mm.Y, theFiducials[0].Position_mm.Y );
      List<Point2D> aLocations = new List<Point2D>();

      foreach (FiducialDescription aFid in theFiducials)
        if (aFid != null && aFid.Position_mm != null)
        {
          aLocations.Add( new Point2D( aFid.Position_mm ) );
          aRect.XMin = Math.Min( aRect.XMin, aFid.Position_mm.X );
          aRect.YMin = Math.Min( aRect.YMin, aFid.Position_mm.Y );
          aRect.XMax = Math.Max( aRect.XMax, aFid.Position_mm.X );
          aRect.YMax = Math.Max( aRect.YMax, aFid.Position_mm.Y );
        }

      Point2D aPoint = null;
      // The spread in Y is under 5 mm, so the points lie on a horizontal line. The extra point
      // goes 10 mm below the centre, then moves up in steps of 20 mm until it is at least 5.
      // Example: centre Y 3 gives -7, then 13.
      if (aRect.YMax - aRect.YMin < 5.0)//first check horizontal plane => y is constant
      {
        aPoint = new Point2D( aRect.Center.X, aRect.Center.Y - 10.0 );//create point (abs) outside,
        if (aPoint.Y < 5.0)//check target point
          do aPoint.Y += 20.0;
          while (aPoint.Y < 5.0);
      }
      else if (aRect.XMax - aRect.XMin < 5.0)//second check vertical plane => x is constant
      {
        // Same rule for a vertical row: 10 mm left of the centre, then steps of 20 mm until X is
        // at least 5.
        aPoint = new Point2D( aRect.Center.X - 10.0, aRect.Center.Y );//create point (abs) outside,
        if (aPoint.X < 5.0)//check target point
          do
            aPoint.X += 20.0;
          while (aPoint.X < 5.0);
      }

      if (aPoint != null)
      {
        // The added fiducial reuses the first fiducial's diameter.
        FiducialDescription aFid = new FiducialDescription( aPoint, theFiducials[0].Diameter_mm );
        theFiducials.Add( aFid );
        return;
      }

      double aA, aB;
      // When no line can be fitted, no point is added.
      if (!MathEx.GetBestFitLine( aLocations, out aA, out aB ))
        return;

      // The terms below form |aA·x − y + aB| / sqrt(aA² + 1), the distance of a point from the
      // line y = aA·x + aB. The sign flip does not change the absolute value.
      double aHessA = 1.0 / Math.Sqrt( aA * aA + 1.0 );
      if (aB > 0.0)
        aHessA *= -1.0;
      double aHessB = aA * aHessA;
      double aHessC = -1.0 * aHessA;
      double aHessD = aB * aHessA;

      //getabstand von punkten
      double aMaxDist = 0.0;
      foreach (Point2D aFidLocation in aLocations)
        aMaxDist = Math.Max( aMaxDist, Math.Abs( aHessB * aFidLocation.X + aHessC * aFidLocation.Y + aHessD ) );

      // If any point lies 5 mm or more off the line, the set is not collinear and triangulation
      // can proceed unchanged.
      if (aMaxDist >= 5.0)
        return;

      // For a slanted row, the box corner (XMin, YMax) is used as the extra point.
      aPoint = new Point2D( aRect.XMin, aRect.YMax );

      if (aRect.YMax - aRect.YMin < 5.0)
        aPoint.Y = aRect.YMin - 10.0;
      // Raised in steps of 25 mm until Y is at least 5; for example -12 becomes 13.
      while (aPoint.Y < 5.0)
        aPoint.Y += 25.0;

      FiducialDescription aNewFid = new FiducialDescription( aPoint, theFiducials[0].Diameter_mm );
      theFiducials.Add( aNewFid );
    }

    //================================================================================
    protected Point2D getSearchStartPoint( CAAData theResultingData, FiducialDescription aFiducial )
    {
      // Returns null whenever no estimate can be made, for example while no data points exist yet.
      Point2D aStartPoint = null;

      CAATransformationBuilder aPreviousTransBuilder = null;
      Result aCreateRes = createTransformationBuilder( theResultingData, out aPreviousTransBuilder );
      // Exactly two points whose fit fails get a third point, the mean of both, so the retry uses
      // the three-point fit. Example: (0,0)→(1,1) and (10,0)→(11,1) add (5,0)→(6,1).
      if (aCreateRes != Result.Success && theResultingData != null && theResultingData.DataPointsSize == 2)
      {
        CAADataPoint aMittelpunkt = new CAADataPoint();
        double aPointCount = 0;
        foreach (GALDELIO.Core.Utility.ICAADataPoint aPoint in theResultingData.DataPoints)
        {
          aMittelpunkt.X_mm += aPoint.X_mm;
          aMittelpunkt.XNew_mm += aPoint.XNew_mm;
          aMittelpunkt.Y_mm += aPoint.Y_mm;
          aMittelpunkt.YNew_mm += aPoint.YNew_mm;
          aPointCount++;
        }

        aMittelpunkt.X_mm *= (1 / aPointCount);
        aMittelpunkt.XNew_mm *= (1 / aPointCount);
        aMittelpunkt.Y_mm *= (1 / aPointCount);
        aMittelpunkt.YNew_mm *= (1 / aPointCount);

        // The averaged point stays in the caller's data and affects every later fit built from it.
        theResultingData.AddDataPoint( aMittelpunkt );
        aCreateRes = createTransformationBuilder( theResultingData, out aPreviousTransBuilder );
      }

      if (aCreateRes == Result.Success && aPreviousTransBuilder != null)
      {
        //get estimated coordinates from last iteration!
        double aX1 = aFiducial.Position_mm.X;
        double aX2 = aFiducial.Position_mm.X;
        double aY1 = aFiducial.Position_mm.Y;
        double aY2 = aFiducial.Position_mm.Y;
        bool aTransRes = aPreviousTransBuilder.Transform( ref aX1, ref aY1, ref aX2, ref aY2 );

        // The estimate is used only if the transform succeeds and both coordinates are
        // non-negative.
        if (aTransRes && aX2 >= 0.0 && aY2 >= 0.0)
          aStartPoint = new Point2D( aX2, aY2 );
      }

      return aStartPoint;
    }

    //================================================================================
    protected Result createTransformationBuilder( CAAData theResultingData, out CAATransformationBuilder theAlgo )
    {
      // Null or empty data yields InvalidParameter with a null builder.
      if (theResultingData == null || theResultingData.DataPointsSize < 1)
      {
        theAlgo = null;
        return Result.InvalidParameter;
      }

      // A single point can only give a translation by its own DeltaX_mm and DeltaY_mm.
      if (theResultingData.DataPointsSize == 1)
      {
        theAlgo = new CAATransformationBuilder();
        foreach (CAADataPoint aDataPoint in theResultingData.DataPoints)
          theAlgo.AddTranslationAlgorithm( true, aDataPoint.DeltaX_mm, aDataPoint.DeltaY_mm );
        return Result.Success;
      }

      if (theResultingData.DataPointsSize == 2)
        return AlignmentCreator.CreateTranslateAndRotate( new List<GALDELIO.Core.Utility.ICAADataPoint>( theResultingData.DataPoints ), out theAlgo );

      // Three or more points add scaling.
      return AlignmentCreator.CreateTranslateRotateScale( new List<GALDELIO.Core.Utility.ICAADataPoint>( theResultingData.DataPoints ), out theAlgo );
    }

    //================================================================================
    public Result Calculate4PointAlignment( IList<Point2D> theFiducialPositions_mm, out CAATransformationBuilder theTransformation )
    {
      List<FiducialDescription> aFids = new List<FiducialDescription>();
      foreach (Point2D aPoint in theFiducialPositions_mm)
        aFids.Add( new FiducialDescription( aPoint, -1 ) );

      return Calculate4PointAlignment( aFids, out theTransformation );
    }

    //================================================================================
    private bool calculateAlignment( CAAData thePoints, out CAATransformationBuilder theTransformationForAlignment )
    {
      theTransformationForAlignment = null;
      if (thePoints == null)
        return false;

      int aPointSize = thePoints.DataPointsSize;
      // Exactly four points use the zero-stretch algorithm; any other count falls back to the fit
      // chosen by createTransformationBuilder.
      if (aPointSize == 4)
      {
        ZeroStretchAlgorithm aZeroStretch = new ZeroStretchAlgorithm();
        if (!aZeroStretch.CreateAlgorithm( thePoints, true ))
          return false;

        theTransformationForAlignment = new CAATransformationBuilder();
        theTransformationForAlignment.AddTransformation( aZeroStretch );

        return true;
      }

      return Result.Success == createTransformationBuilder( thePoints, out theTransformationForAlignment );
    }

    #endregion

    #region Member
    /// <summary>
    /// Shared with subclasses, which receive it through the constructor.
    /// </summary>
    protected Machine2D m_Machine;
    #endregion
  }
}
