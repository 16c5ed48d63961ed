/*
 * Measures one calibration point per call and records the outcome in the point's MeasuredValues
 * list, the scenario counters and, for the circle test, the data sets. measureValue picks a path
 * by scenario mode. The circle-test and camera-offset-grid modes have their own routines. The
 * default path centres the fiducial, lets checkValidity adjust the flags and pairs the nominal
 * point with the measured plate position. A failed measurement is stored as the sentinel (9999,
 * 9999) and raises m_NumberOfPointsThatCouldNotBeMeasured. mirrorPoint reflects a nominal point
 * across either a home-position axis or a line through two configured points.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public partial class PointMeasurementScenarioController : SetUpStepController
    {
        #region Weitere Hilfsmethoden

        /// <summary>
        /// Returns the nominal point, mirrored when requested, in theNewCentre. It returns false
        /// only when home-axis mirroring is configured but no home position exists. Every other
        /// early exit returns true with the point left unmirrored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool mirrorPoint(bool theDoMirror, SinglePointToMeasure aPoint, out Point2D theNewCentre)
        {
            Point2D a1 = null, a2 = null;
            double aSlope = 0, aHelperValue1 = 0, aHelperValue2 = 0;
            Point2D aHelperPoint2 = new Point2D();

            // theNewCentre starts as a copy of the nominal point, so each early return hands back
            // the unmirrored coordinates.
            theNewCentre = new Point2D();
            aPoint.PointToMeasure_mm.CopyValuesTo(ref theNewCentre);

            if (!theDoMirror)
            {
                return true;
            }

            if (m_Configuration.MirrorCircleCoordinatesOnHomeAxis)
            {
                // Home-axis mirroring cannot work without a home position, so the operator is
                // informed and the caller gets false.
                if (Pritalio.PritalioSettings.HomePosition_mm == null)
                {
                    UIHelper.ShowServiceInfo(m_Form, m_Form, Properties.Resources.U9001_0401_ERROR_IN_R0_T0_MIRRORING_STATE);
                    return false;
                }

                // Any axis type other than XAxis reflects X about the home X. Otherwise Y is
                // reflected about the home Y.
                if (Pritalio.MirroringAxis != GALDELIO.CPro2DBase.Machines.Enumerations.MirroringAxisType.XAxis)
                {
                    theNewCentre.Y = aPoint.PointToMeasure_mm.Y;
                    // x + 2·(hx − x) equals 2·hx − x; for example, x = 10 and home X = 50 give 90.
                    theNewCentre.X = aPoint.PointToMeasure_mm.X + 2 * (Pritalio.PritalioSettings.HomePosition_mm.X - aPoint.PointToMeasure_mm.X);
                }
                else
                {
                    theNewCentre.X = aPoint.PointToMeasure_mm.X;
                    theNewCentre.Y = aPoint.PointToMeasure_mm.Y + 2 * (Pritalio.PritalioSettings.HomePosition_mm.Y - aPoint.PointToMeasure_mm.Y);
                }
                return true;
            }

            // If the first axis point lies outside the working area, no mirroring is done.
            if (!Pritalio.PritalioSettings.WorkingArea_mm.IsInside(m_Configuration.MirroringAxis1stPoint))
            {
                return true;
            }

            a1 = m_Configuration.MirroringAxis1stPoint;
            a2 = m_Configuration.MirroringAxis2ndPoint;

            // The slope is computed only when the two axis points differ in X by more than 0.001
            // mm. A nearly vertical line would otherwise divide by almost zero.
            if ((a1 != null) && (a2 != null) && Math.Abs(a1.X - a2.X) > 0.001)
            {
                aSlope = (a1.Y - a2.Y) / (a1.X - a2.X);
            }
            else
            {
                aSlope = 0;
            }

            // Without both axis points there is no line to mirror across, so the point stays as it
            // is.
            if ((a1 == null) || (a2 == null))
            {
                return true;
            }

            aHelperPoint2 = new Point2D();
            // This finds the foot of the perpendicular from the point to the axis line. A nearly
            // vertical axis and a sloped axis are handled here, and the else branch handles a
            // horizontal axis.
            if (aSlope != 0 || Math.Abs(a1.X - a2.X) < 0.001)
            {
                // On a vertical axis the foot shares the point's Y and the axis X.
                if (Math.Abs(a1.X - a2.X) < 0.001)
                {
                    aHelperPoint2.X = a1.X;
                    aHelperPoint2.Y = theNewCentre.Y;
                }
                else
                {
                    // Here aHelperValue1 is the axis intercept b, and aHelperValue2 is the
                    // intercept of the perpendicular through the point (slope −1/m). Their
                    // intersection is X = m·(c − b)/(1 + m²). For example, an axis through (0,0)
                    // and (10,10) and the point (4,0) give m = 1, b = 0, c = 4, so the foot is
                    // (2,2).
                    aHelperValue1 = a2.Y - aSlope * a2.X;
                    aHelperValue2 = theNewCentre.Y + theNewCentre.X / aSlope;
                    aHelperPoint2.X = aSlope * (aHelperValue2 - aHelperValue1) / (1 + Math.Pow(aSlope, 2));
                    aHelperPoint2.Y = aSlope * aHelperPoint2.X + aHelperValue1;
                }
            }
            else
            {
                // On a horizontal axis the foot keeps the point's X and takes the axis Y.
                aHelperPoint2.X = theNewCentre.X;
                aHelperPoint2.Y = a1.Y;
            }

            // The reflection is 2·foot − point. The example above yields (0,4), and the point
            // (30,40) across the horizontal line y = 100 yields (30,160).
            theNewCentre.X = 2 * aHelperPoint2.X - theNewCentre.X;
            theNewCentre.Y = 2 * aHelperPoint2.Y - theNewCentre.Y;
            return true;
        }


        /// <summary>
        /// Measures one point and returns in theResult the pair of nominal and measured position.
        /// In the default mode theResult stays null when the fiducial is not found, while both
        /// special modes always return a result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void measureValue(ref bool doContinue, SinglePointToMeasure aPoint, List<CAADataPoint> thePreviousResults, ref int theGoodPointsNeeded, int theGoodPointsIfFailed, Point2D theOriginalPoint, out CAADataPoint theResult)
        {
            theResult = null;
            if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
            {
                measureForCircleTest(ref doContinue, aPoint, thePreviousResults, theOriginalPoint, ref theGoodPointsNeeded, theGoodPointsIfFailed, out theResult);
                return;
            }

            if (m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
            {
                measureForOffsetGrid(ref doContinue, aPoint, thePreviousResults, theOriginalPoint, ref theGoodPointsNeeded, theGoodPointsIfFailed, out theResult);
                return;
            }

            bool isMaxIteration;
            bool aOptionalIsPerfectCentered;

            // In the default mode one centring run is made. Its out position replaces the
            // current-position value, and checkValidity may change the found flag and the counters
            // through its ref arguments.
            bool aIgnoreNotFound = m_Configuration.IgnoreNotFound;
            Point2D a2DMovedPlatePosition = new Point2D(Pritalio.Movement.CurrentPosition_mm.X, Pritalio.Movement.CurrentPosition_mm.Y);
            bool aFoundFiducial = MoveFiducialToCenterAndMeasure(aPoint, out a2DMovedPlatePosition, 1, ref doContinue, out isMaxIteration, out aOptionalIsPerfectCentered, thePreviousResults);
            checkValidity(ref doContinue, aPoint, thePreviousResults, ref a2DMovedPlatePosition, ref isMaxIteration, ref aOptionalIsPerfectCentered, ref aIgnoreNotFound, ref aFoundFiducial, ref theGoodPointsNeeded, theGoodPointsIfFailed);

            if (aFoundFiducial)
            {
                // With an original point given, the measured position is shifted by (original −
                // nominal). The stored pair then keeps the same relative deviation after the
                // nominal point is reset. Clearing the local variable prevents a second copy
                // further down.
                if (theOriginalPoint != null)
                {
                    Point2D aOriginalDifference = theOriginalPoint - aPoint.PointToMeasure_mm;
                    Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
                    a2DMovedPlatePosition += aOriginalDifference; theOriginalPoint = null;
                }

                theResult = new CAADataPoint(aPoint.PointToMeasure_mm, a2DMovedPlatePosition);
                // These flags come from the single centring run and feed the scenario statistics.
                if (isMaxIteration)
                    m_NumberOfTimesWhereIterationMaxReached++;
                if (aOptionalIsPerfectCentered)
                    m_NumberOfValuesThatWerePerfectlyCentered++;
            }
            else
            {
                m_NumberOfPointsThatCouldNotBeMeasured++;
                // The sentinel (9999, 9999) marks a point that could not be measured, both in
                // MeasuredValues and in m_LastMeasuredDifference.
                a2DMovedPlatePosition = new Point2D(9999, 9999);
                m_LastMeasuredDifference = new Point2D(9999, 9999);

                if (theOriginalPoint != null)
                {
                    Point2D aOriginalDifference = theOriginalPoint - aPoint.PointToMeasure_mm;
                    Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
                    theOriginalPoint = null;
                }
            }

            if (theOriginalPoint != null)
            {
                Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
            }

            // Each call in the default mode adds one entry, either the measured position or the
            // sentinel.
            aPoint.MeasuredValues.Add(a2DMovedPlatePosition);
        }

        /// <summary>
        /// Measures a grid point with the spiral fiducial search. Manual centering is forced on for
        /// the run, and the try/finally restores the previous setting even when the move or the
        /// search throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void measureForOffsetGrid(ref bool doContinue, SinglePointToMeasure aPoint, List<CAADataPoint> thePreviousResults, Point2D theOriginalPoint, ref int theGoodPointsNeeded, int theGoodPointsIfFailed, out CAADataPoint theResult)
        {
            bool theOldIsSelected = Pritalio.Camera.SpiralFiducialSearchController.Parameters.ManualCenteringIfNotFound;
            try
            {
                Point2D a2DMovedPlatePosition = new Point2D(9999, 9999);
                Pritalio.Camera.SpiralFiducialSearchController.Parameters.ManualCenteringIfNotFound = true;
                GALDELIO.Core.Utility.Point2D a2DCameraOffset = Pritalio.PritalioSettings.Camera.Offset_mm;
                // A missing camera offset, or one more than 9999 mm from the origin, is replaced
                // by (0, −40).
                if ((a2DCameraOffset == null) || (a2DCameraOffset.DistanceTo(GALDELIO.Core.Utility.Point2D.Zero) > 9999))
                    a2DCameraOffset = new Point2D(0, -40);
                // The head is sent to the nominal point minus the camera offset.
                Point2D a2DMovedHeadPosition = new Point2D(aPoint.PointToMeasure_mm);
                a2DMovedHeadPosition -= a2DCameraOffset;
                Pritalio.Movement.MoveAbs(a2DMovedHeadPosition);
                // A search that is already running counts as a failed point instead of starting a
                // second run.
                if (!Pritalio.Camera.SpiralFiducialSearchController.IsOperationRunning)
                {
                    Result resultFiduiclaSerach = Pritalio.Camera.SpiralFiducialSearchController.Run(null);
                    // Success needs all three: a NoError result, a fiducial found and centred, and
                    // a measured distance.
                    if (resultFiduiclaSerach == Result.NoError && Pritalio.Camera.SpiralFiducialSearchController.IsFiducialFoundAndCentered && Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm != null)
                    {
                        // The difference is the remaining move error (actual − commanded) plus the
                        // camera-measured distance, and it is kept as m_LastMeasuredDifference
                        // before the nominal point is added. For example, nominal (100,50) with
                        // offset (0,−40) commands (100,90). Actual (100.02,90) and distance
                        // (0.01,−0.03) give a difference of (0.03,−0.03) and a position of
                        // (100.03,49.97).
                        a2DMovedPlatePosition = Pritalio.Movement.CurrentPosition_mm.ToPoint2D() - a2DMovedHeadPosition + Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm;
                        m_LastMeasuredDifference = a2DMovedPlatePosition;
                        a2DMovedPlatePosition += aPoint.PointToMeasure_mm;
                    }
                    else
                    {
                        m_NumberOfPointsThatCouldNotBeMeasured++;
                        m_LastMeasuredDifference = new Point2D(9999, 9999);
                    }
                }
                else
                {
                    m_NumberOfPointsThatCouldNotBeMeasured++;
                    m_LastMeasuredDifference = new Point2D(9999, 9999);
                }

                // A result is always produced here, holding the sentinel when the search failed.
                theResult = new CAADataPoint(aPoint.PointToMeasure_mm, a2DMovedPlatePosition);
                aPoint.MeasuredValues.Add(a2DMovedPlatePosition);
            }
            finally
            {
                Pritalio.Camera.SpiralFiducialSearchController.Parameters.ManualCenteringIfNotFound = theOldIsSelected;
            }
        }


        /// <summary>
        /// Measures a circle-test point repeatedly. Each attempt centres the fiducial, then
        /// searches the outer circle once more, and per-axis medians of the collected attempts are
        /// reported. The medians and the per-attempt spread go to the four data sets.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void measureForCircleTest(ref bool doContinue, SinglePointToMeasure aPoint, List<CAADataPoint> thePreviousResults, Point2D theOriginalPoint, ref int theGoodPointsNeeded, int theGoodPointsIfFailed, out CAADataPoint theResult)
        {
            List<CAADataPoint> aCorrectedPlateMeasurementsLst = new List<CAADataPoint>();
            List<CAADataPoint> aNewResultsLst = new List<CAADataPoint>();
            List<CAADataPoint> aOldResultsLst = new List<CAADataPoint>();
            // At least one good attempt is always required, even when MinNumberOfMeasurements is
            // zero or negative.
            int aMinNr = Math.Max(1, m_Configuration.MinNumberOfMeasurements);

            bool isMaxIteration = false;
            bool aOptionalIsPerfectCentered = false;

            bool aIgnoreNotFound = m_Configuration.IgnoreNotFound;
            int aMaxEverFailedTries = Math.Max(1, m_Configuration.MinNumberOfMeasurements);
            int aFailedTries = 0;
            Point2D a2DMeasuredPosition;
            // The loop stops when enough good attempts are collected, when the failures exceed the
            // limit, or after two failures with no success. With MinNumberOfMeasurements = 3 that
            // means three successes, two failures at the start, or a fourth failure.
            while (((aCorrectedPlateMeasurementsLst.Count < aMinNr) && (aFailedTries <= aMaxEverFailedTries)) &&
                   ((aFailedTries < 2) || (aCorrectedPlateMeasurementsLst.Count > 0)))
            {
                GALDELIO.Core.Utility.Point3D aApoint;
                GALDELIO.Core.Utility.Point2D a2DMovedHeadPosition;
                Pritalio.Head.GetHeadPosition(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Camera, GALDELIO.CPro2DBase.Machines.Enumerations.CurrentPosition.Target, out aApoint);
                a2DMovedHeadPosition = new GALDELIO.Core.Utility.Point2D(aApoint.X, aApoint.Y);
                // The centring run's out position is the first, inner measurement of this attempt.
                // isMaxIteration and aOptionalIsPerfectCentered keep only the last attempt's
                // values.
                bool aOldMeasurement = MoveFiducialToCenterAndMeasure(aPoint, out a2DMovedHeadPosition, 1, ref doContinue, out isMaxIteration, out aOptionalIsPerfectCentered, thePreviousResults);
                checkValidity(ref doContinue, aPoint, thePreviousResults, ref a2DMovedHeadPosition, ref isMaxIteration, ref aOptionalIsPerfectCentered, ref aIgnoreNotFound, ref aOldMeasurement, ref theGoodPointsNeeded, theGoodPointsIfFailed);

                if (aOldMeasurement)
                {
                    CAADataPoint aOldResult = new CAADataPoint();
                    aOldResult.X_mm = aPoint.PointToMeasure_mm.X; aOldResult.Y_mm = aPoint.PointToMeasure_mm.Y; aOldResult.XNew_mm = 9999; aOldResult.YNew_mm = 9999;
                    aOldResult.RecalcLengthAndAngle();
                    CAADataPoint aNewResult = (CAADataPoint)aOldResult.DeepCopy();
                    CAADataPoint aCorrectedResult = (CAADataPoint)aOldResult.DeepCopy();
                    // aDx and aDy are the inner measurement's offset from the nominal point.
                    double aDx = a2DMovedHeadPosition.X - aPoint.PointToMeasure_mm.X, aDy = a2DMovedHeadPosition.Y - aPoint.PointToMeasure_mm.Y;
                    // The search is set to the outer circle diameter ± |MinDiameterTolerance_mm|;
                    // for example, 3 mm with a 0.2 mm tolerance accepts 2.8 to 3.2 mm.
                    Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter = m_Configuration.DiameterOuterCircle_mm;
                    Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter = m_Configuration.DiameterOuterCircle_mm - Math.Abs(m_Configuration.MinDiameterTolerance_mm);
                    Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter = m_Configuration.DiameterOuterCircle_mm + Math.Abs(m_Configuration.MinDiameterTolerance_mm);
                    Pritalio.Camera.SearchController.SetFiducialValues();
                    // The try count is dropped to 1 for this second search and set back right
                    // after it returns.
                    int aOldNumberOfTriesForFindFiducial = m_Configuration.NumberOfTriesForFindFiducial;
                    m_Configuration.NumberOfTriesForFindFiducial = 1;       // Dont repeate stepsized alignment
                    double aApradoX = 0, aApradoY = 0;
                    bool aIsNewMeasurementPossible = searchTheFiducialWithRetrying(ref doContinue, out aApradoX, out aApradoY, thePreviousResults);
                    m_Configuration.NumberOfTriesForFindFiducial = aOldNumberOfTriesForFindFiducial;
                    // aNewResult holds the inner measurement as measured.
                    aNewResult.XNew_mm = a2DMovedHeadPosition.X;
                    aNewResult.YNew_mm = a2DMovedHeadPosition.Y;

                    if (aIsNewMeasurementPossible)
                    {
                        // If the head position cannot be read, this attempt counts as failed and
                        // none of its results are stored.
                        GALDELIO.Core.Client.IContracts.Enumerations.Result resultHeadPosition = Pritalio.Head.GetHeadPosition(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Camera, GALDELIO.CPro2DBase.Machines.Enumerations.CurrentPosition.Target, out aApoint);
                        if (resultHeadPosition != Result.NoError || aApoint == null)
                        {
                            aFailedTries++;
                            continue;
                        }
                        Point2D a2dHeadPosition = new Point2D(aApoint.X, aApoint.Y);
                        // The head target plus the search offset gives the outer-circle centre.
                        a2dHeadPosition = a2dHeadPosition + new Point2D(aApradoX, aApradoY);    // in apradoX/Y is the diff between "nominal" and apradomeasured position  
                        double aNewDx = a2dHeadPosition.X - aPoint.PointToMeasure_mm.X, aNewDy = a2dHeadPosition.Y - aPoint.PointToMeasure_mm.Y;
                        // This works out to the outer-circle position itself, since the inner
                        // position plus (outer − nominal) − (inner − nominal) equals the outer
                        // position.
                        aCorrectedResult.XNew_mm = a2DMovedHeadPosition.X + aNewDx - aDx;
                        aCorrectedResult.YNew_mm = a2DMovedHeadPosition.Y + aNewDy - aDy;
                        // This is the nominal point moved by (outer − inner). For example, nominal
                        // (100,100), inner (100.05,99.98) and outer (100.08,100.01) give
                        // (100.03,100.03).
                        aOldResult.XNew_mm = aPoint.PointToMeasure_mm.X + aNewDx - aDx;
                        aOldResult.YNew_mm = aPoint.PointToMeasure_mm.Y + aNewDy - aDy;
                        // The three lists grow together, one entry each per good attempt.
                        aCorrectedPlateMeasurementsLst.Add(aOldResult);
                        aNewResultsLst.Add(aNewResult);
                        aOldResultsLst.Add(aCorrectedResult);
                    }
                    else
                        aFailedTries++;
                }
                else
                    aFailedTries++;
            }

            CAADataPoint aApo = new CAADataPoint();
            aApo.X_mm = aPoint.PointToMeasure_mm.X; aApo.Y_mm = aPoint.PointToMeasure_mm.Y; aApo.XNew_mm = 9999; aApo.YNew_mm = 9999;
            aApo.RecalcLengthAndAngle();
            CAADataPoint aNewAveragedValues = (CAADataPoint)aApo.DeepCopy();
            CAADataPoint aOldAveragedValues = (CAADataPoint)aApo.DeepCopy();

            // Because of the loop's exit rules, this holds only when the required number of good
            // attempts was collected.
            bool aFoundOldFiducial = (aCorrectedPlateMeasurementsLst.Count >= aMinNr);
            // Compute median value
            if (aFoundOldFiducial)
            {
                List<double> aList1PosX_mm = new List<double>();
                List<double> aList1PosY_mm = new List<double>();
                foreach (CAADataPoint aP in aCorrectedPlateMeasurementsLst)
                {
                    aList1PosX_mm.Add(aP.XNew_mm);
                    aList1PosY_mm.Add(aP.YNew_mm);
                }

                // X and Y are reduced separately, so the result need not equal any single attempt.
                double aPosX_mm = PritalioUtility.GetMedian(aList1PosX_mm.ToArray());
                double aPosY_mm = PritalioUtility.GetMedian(aList1PosY_mm.ToArray());


                aList1PosX_mm = new List<double>();
                aList1PosY_mm = new List<double>();
                foreach (CAADataPoint aP in aNewResultsLst)
                {
                    aList1PosX_mm.Add(aP.XNew_mm);
                    aList1PosY_mm.Add(aP.YNew_mm);
                }

                // Median of the inner measurements.
                double aNewPosX_mm = PritalioUtility.GetMedian(aList1PosX_mm.ToArray());
                double aNewPosY_mm = PritalioUtility.GetMedian(aList1PosY_mm.ToArray());

                aList1PosX_mm = new List<double>();
                aList1PosY_mm = new List<double>();
                foreach (CAADataPoint aP in aOldResultsLst)
                {
                    aList1PosX_mm.Add(aP.XNew_mm);
                    aList1PosY_mm.Add(aP.YNew_mm);
                }

                // Median of the outer-circle positions.
                double aCorrectedPosX_mm = PritalioUtility.GetMedian(aList1PosX_mm.ToArray());
                double aCorrectedPosY_mm = PritalioUtility.GetMedian(aList1PosY_mm.ToArray());

                aApo.XNew_mm = aPosX_mm;
                aApo.YNew_mm = aPosY_mm;
                aNewAveragedValues.XNew_mm = aNewPosX_mm;
                aNewAveragedValues.YNew_mm = aNewPosY_mm;
                aOldAveragedValues.XNew_mm = aCorrectedPosX_mm;
                aOldAveragedValues.YNew_mm = aCorrectedPosY_mm;


                // Every nominal and measured coordinate, including each stored attempt, is shifted
                // by (original − nominal) so that the offsets between them stay the same.
                if (theOriginalPoint != null)
                {
                    Point2D aOriginalDifference = theOriginalPoint - aPoint.PointToMeasure_mm;
                    Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
                    aNewAveragedValues.X_mm = aNewAveragedValues.X_mm + aOriginalDifference.X;
                    aNewAveragedValues.Y_mm = aNewAveragedValues.Y_mm + aOriginalDifference.Y;
                    aNewAveragedValues.XNew_mm = aNewAveragedValues.XNew_mm + aOriginalDifference.X;
                    aNewAveragedValues.YNew_mm = aNewAveragedValues.YNew_mm + aOriginalDifference.Y;
                    aOldAveragedValues.X_mm = aOldAveragedValues.X_mm + aOriginalDifference.X;
                    aOldAveragedValues.Y_mm = aOldAveragedValues.Y_mm + aOriginalDifference.Y;
                    aOldAveragedValues.XNew_mm = aOldAveragedValues.XNew_mm + aOriginalDifference.X;
                    aOldAveragedValues.YNew_mm = aOldAveragedValues.YNew_mm + aOriginalDifference.Y;
                    aApo.X_mm = aApo.X_mm + aOriginalDifference.X;
                    aApo.Y_mm = aApo.Y_mm + aOriginalDifference.Y;
                    aApo.XNew_mm = aApo.XNew_mm + aOriginalDifference.X;
                    aApo.YNew_mm = aApo.YNew_mm + aOriginalDifference.Y;

                    foreach (CAADataPoint aP in aCorrectedPlateMeasurementsLst)
                    {
                        aP.X_mm = aP.X_mm + aOriginalDifference.X;
                        aP.Y_mm = aP.Y_mm + aOriginalDifference.Y;
                        aP.XNew_mm = aP.XNew_mm + aOriginalDifference.X;
                        aP.YNew_mm = aP.YNew_mm + aOriginalDifference.Y;
                    }
                    theOriginalPoint = null;
                }

                // The reported position is the median nominal-plus-(outer − inner) value, not
                // either raw measurement.
                a2DMeasuredPosition = new Point2D(aApo.XNew_mm, aApo.YNew_mm);
                if (isMaxIteration)
                    m_NumberOfTimesWhereIterationMaxReached++;
                if (aOptionalIsPerfectCentered)
                    m_NumberOfValuesThatWerePerfectlyCentered++;
            }
            else
            {
                m_NumberOfPointsThatCouldNotBeMeasured++;
                a2DMeasuredPosition = new Point2D(9999, 9999);
                m_LastMeasuredDifference = new Point2D(9999, 9999);

                // On failure only the nominal coordinates are shifted; the 9999 sentinels in the
                // new coordinates stay as they are.
                if (theOriginalPoint != null)
                {
                    Point2D aOriginalDifference = theOriginalPoint - aPoint.PointToMeasure_mm;
                    Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
                    aNewAveragedValues.X_mm = aNewAveragedValues.X_mm + aOriginalDifference.X;
                    aNewAveragedValues.Y_mm = aNewAveragedValues.Y_mm + aOriginalDifference.Y;
                    aOldAveragedValues.X_mm = aOldAveragedValues.X_mm + aOriginalDifference.X;
                    aOldAveragedValues.Y_mm = aOldAveragedValues.Y_mm + aOriginalDifference.Y;
                    aApo.X_mm = aApo.X_mm + aOriginalDifference.X;
                    aApo.Y_mm = aApo.Y_mm + aOriginalDifference.Y;

                    foreach (CAADataPoint aP in aCorrectedPlateMeasurementsLst)
                    {
                        aP.X_mm = aP.X_mm + aOriginalDifference.X;
                        aP.Y_mm = aP.Y_mm + aOriginalDifference.Y;
                    }
                    theOriginalPoint = null;
                }
            }

            if (theOriginalPoint != null)
            {
                Point2D.DeepCopyValues(theOriginalPoint, aPoint.PointToMeasure_mm);
            }

            // A result is always produced here, holding the sentinel when too few attempts
            // succeeded.
            theResult = new CAADataPoint(aPoint.PointToMeasure_mm, a2DMeasuredPosition);
            aPoint.MeasuredValues.Add(a2DMeasuredPosition);

            // Length and angle are recalculated after the medians and shifts so that they match
            // the final coordinates.
            aApo.RecalcLengthAndAngle();
            aNewAveragedValues.RecalcLengthAndAngle();
            aOldAveragedValues.RecalcLengthAndAngle();
            m_DataCenterDifferenceMillDrill.AddDataPoint(aApo);
            m_DataCenterErrorDrill.AddDataPoint(aNewAveragedValues);
            m_DataCenterErrorMill.AddDataPoint(aOldAveragedValues);
            // Each attempt is stored relative to the median around the nominal point. For example,
            // a median XNew of 100.03 and an attempt at 100.05 on nominal 100 give 100.02.
            foreach (CAADataPoint aP in aCorrectedPlateMeasurementsLst)
                m_DataDeviation.AddDataPoint(new CAADataPoint(new Point2D(aApo.X_mm, aApo.Y_mm), new Point2D(aApo.X_mm + aP.XNew_mm - aApo.XNew_mm, aApo.Y_mm + aP.YNew_mm - aApo.YNew_mm)));
        }
        #endregion



    }
}
