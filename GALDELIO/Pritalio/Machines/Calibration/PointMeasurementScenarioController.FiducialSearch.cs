/*
 * Finds a fiducial with the camera at a point to measure, centres the machine on it and checks the
 * result against earlier measurements. moveToMeasurePoint approaches the point.
 * MoveFiducialToCenterAndMeasure waits, searches through searchTheFiducialWithRetrying, which
 * calls findFiducialAndCheckDistance, and adds the fiducial's offset from the image centre to the
 * machine or camera position; it then re-approaches and calls itself until centred or out of
 * tries. checkValidity compares the result with the last previous one and asks the operator to
 * retry, ignore or abort. In CIRCLETEST_CHECK mode moves go through the camera positioning call,
 * and the camera head position is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.CAAManager;
using Laser;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.UI;
using System.Linq.Expressions;
using System.Threading;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	public partial class PointMeasurementScenarioController : SetUpStepController
	{
		/// <summary>
		/// Returns at once when not-found results are already being ignored. A result is consistent
		/// when its bias (measured minus target) differs from the last previous result's delta by
		/// no more than ToleranceToPreviousMeasuredValue_mm on each axis; an axis whose tolerance
		/// is zero or negative is not checked. For example, with an X tolerance of 0.05, a previous
		/// DeltaX of 0.10 and a current bias X of 0.17, the difference is 0.07 and the check fails.
		/// </summary>
		private void checkValidity(ref bool doContinue, SinglePointToMeasure aPoint, List<CAADataPoint> thePreviousResults, ref Point2D theMeasuredPoint_mm, ref bool isMaxIterationReached, ref bool isPerfectlyCentered, ref bool isIgnoreNotFound, ref bool aIsFiducialFound, ref int theGoodPointsNeeded, int theGoodPointsIfFailed)
		{
			if (isIgnoreNotFound)
			{
				return;
			}
			bool lVerifyFailed = false;
			// These placeholders only reach the dialog text when verification failed, and that
			// needs previous results, which overwrite both.
			Point2D lPreviousBias_mm = new Point2D(-9999, -9999);
			Point2D lBias_mm = new Point2D(9999, 9999);
			if (thePreviousResults != null && thePreviousResults.Count > 0)
			{
				lBias_mm = theMeasuredPoint_mm - aPoint.PointToMeasure_mm;
				lPreviousBias_mm = new Point2D(thePreviousResults[thePreviousResults.Count - 1].DeltaX_mm, thePreviousResults[thePreviousResults.Count - 1].DeltaY_mm);
				if (m_Configuration.ToleranceToPreviousMeasuredValue_mm.X > 0)
				{
					lVerifyFailed = lVerifyFailed || (Math.Abs(lBias_mm.X - lPreviousBias_mm.X) > m_Configuration.ToleranceToPreviousMeasuredValue_mm.X);
				}
				if (m_Configuration.ToleranceToPreviousMeasuredValue_mm.Y > 0)
				{
					lVerifyFailed = lVerifyFailed || (Math.Abs(lBias_mm.Y - lPreviousBias_mm.Y) > m_Configuration.ToleranceToPreviousMeasuredValue_mm.Y);
				}
			}

			// Only a found and consistent fiducial uses up one of the good points still needed.
			if (!lVerifyFailed && aIsFiducialFound)
			{
				theGoodPointsNeeded--;
			}
			// Repeats until a retry gives a found and consistent fiducial, or the operator or the
			// fallback switches to ignoring.
			while (!isIgnoreNotFound && (!aIsFiducialFound || lVerifyFailed))
			{
				// Once the needed count has dropped to the fallback count, the operator is no
				// longer asked and the count is raised instead. For example, with 1 still needed
				// and a fallback of 2, the count becomes max(2, 1 + 2) = 3 and ignoring starts.
				if (theGoodPointsNeeded <= theGoodPointsIfFailed && theGoodPointsIfFailed > 0)
				{
					//Erase all good points failed and continue with ignoring results
					theGoodPointsNeeded = Math.Max(theGoodPointsIfFailed, theGoodPointsNeeded + theGoodPointsIfFailed);

					isIgnoreNotFound = true;
				}
				else
				{
					string lReasonHelper = "";
					if (!aIsFiducialFound)
					{
						lReasonHelper = "the measured fiducial was not found";
					}
					else
					{
						lReasonHelper = "the measured fiducial are too far away from each other";

						lReasonHelper += string.Format(" ({0}   with expected delta {1} and measured delta {2})", Environment.NewLine, lPreviousBias_mm, lBias_mm);
						lReasonHelper += Environment.NewLine;
						lReasonHelper += string.Format(" ({0}   measure point {1}   with camera position {2})", Environment.NewLine, aPoint.PointToMeasure_mm, theMeasuredPoint_mm);
						lReasonHelper += Environment.NewLine;
					}
					lReasonHelper += Environment.NewLine;
					lReasonHelper += "Verify the existance of the fiducial.";
					lReasonHelper += Environment.NewLine;
					lReasonHelper += "Clean the optics window of the camera.";
					lReasonHelper += Environment.NewLine;
					lReasonHelper += "Retry or ignore?";
					// Abort, Retry and Ignore each leave the loop or remeasure, as handled below.
					DialogResult lResult = UIHelper.ShowServiceMessageBox(m_Form, m_Form, lReasonHelper, "Fiducial not found", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Question);

					if (lResult == DialogResult.Abort)
					{
						//Stop and continue
						StopStep();
						isIgnoreNotFound = true;
						aIsFiducialFound = false;//needed because this variable is changed to true before.
					}
					else if (lResult == DialogResult.Retry)
					{
						//try again
						aIsFiducialFound = MoveFiducialToCenterAndMeasure(aPoint, out theMeasuredPoint_mm, 1, ref doContinue, out isMaxIterationReached, out isPerfectlyCentered, thePreviousResults); ;
						// Repeats the same tolerance test as above on the new measurement, so the
						// loop condition sees the fresh result.
						lVerifyFailed = false;
						if (thePreviousResults != null && thePreviousResults.Count > 0)
						{
							lBias_mm = theMeasuredPoint_mm - aPoint.PointToMeasure_mm;
							lPreviousBias_mm = new Point2D(thePreviousResults[thePreviousResults.Count - 1].DeltaX_mm, thePreviousResults[thePreviousResults.Count - 1].DeltaY_mm);
							if (m_Configuration.ToleranceToPreviousMeasuredValue_mm.X > 0)
							{
								lVerifyFailed = lVerifyFailed || (Math.Abs(lBias_mm.X - lPreviousBias_mm.X) > m_Configuration.ToleranceToPreviousMeasuredValue_mm.X);
							}
							if (m_Configuration.ToleranceToPreviousMeasuredValue_mm.Y > 0)
							{
								lVerifyFailed = lVerifyFailed || (Math.Abs(lBias_mm.Y - lPreviousBias_mm.Y) > m_Configuration.ToleranceToPreviousMeasuredValue_mm.Y);
							}
						}
						if (!lVerifyFailed && aIsFiducialFound)
						{
							theGoodPointsNeeded--;
						}
					}
					else
					{
						//Just continue
						isIgnoreNotFound = true;
					}
				}
			}
		}

		/// <summary>
		/// Moves to the given point to measure
		/// </summary>
		/// <param name="thePoint"></param>
		/// <returns></returns>
		private Result moveToMeasurePoint(SinglePointToMeasure thePoint)
		{
			// In circle test mode the camera is positioned instead of the machine with the
			// absolute move; this choice applies to both moves below.
			Func<Point2D, Result> lMove = Pritalio.Movement.MoveAbs;
			if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
			{
				lMove = Pritalio.Camera.MoveCameraToPosition;
			}

			// The point is approached from PointToComeFrom_Difference_mm, else from the home position.
			Result lResult;
			// The approach offset is used only when both of its components exceed 0.001 mm in
			// magnitude, so an offset along one axis alone falls back to home. The home move
			// always uses the absolute machine move, whatever the mode.
			if (thePoint.PointToComeFrom_Difference_mm != null && Math.Abs(thePoint.PointToComeFrom_Difference_mm.X) > 0.001 && Math.Abs(thePoint.PointToComeFrom_Difference_mm.Y) > 0.001)
			{
				lResult = lMove(thePoint.PointToMeasure_mm + thePoint.PointToComeFrom_Difference_mm);
			}
			else
			{
				lResult = Pritalio.Movement.MoveAbs(Pritalio.PritalioSettings.HomePosition_mm.ToPoint2D());
			}

			// The final move to the point is attempted only after the approach move succeeded.
			if (lResult != Result.OK)
			{
				return lResult;
			}
			return lMove(thePoint.PointToMeasure_mm);
		}

		/// <summary>
		/// Searches the fiducial at the current position, moves it to the camera centre until it is
		/// centered or MaximumNumberOfTries is reached, and gives the measured position.
		/// </summary>
		private bool MoveFiducialToCenterAndMeasure(SinglePointToMeasure theCurrentPoint, out Point2D theMeasuredPoint_mm, int theIteration, ref bool doContinue, out bool isMaxIterationReached, out bool isPerfectlyCentered, List<CAADataPoint> thePreviousResults)
		{
			// The out values are set first so every early return leaves them defined; the measured
			// point keeps the -9999 placeholder when the search fails.
			isPerfectlyCentered = false;
			isMaxIterationReached = false;
			theMeasuredPoint_mm = new Point2D(-9999, -9999);

			// Runs on every recursive pass, so each search uses the current state and fiducial
			// diameter.
			writeCurrentState();
			setFiducialDiameter();

			Func<Point2D, Result> lMove = Pritalio.Movement.MoveAbs;
			if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
			{
				lMove = Pritalio.Camera.MoveCameraToPosition;
			}

			// Optional settling pause after the preceding move, before the image is taken.
			if (m_Configuration.WaitBeforeMeasuring_s > 0)
			{
				Thread.Sleep((int)(1000 * m_Configuration.WaitBeforeMeasuring_s));
			}

			double lDistanceFromCenterX;
			double lDistanceFromCenterY;
			// On failure the method returns false with no measured point, which checkValidity
			// treats as not found.
			if (!searchTheFiducialWithRetrying(ref doContinue, out lDistanceFromCenterX, out lDistanceFromCenterY, thePreviousResults))
			{
				return false;
			}

			if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
			{
				Point3D lCameraPosition;
				// A failed query or a null position is reported as not found, although the
				// fiducial was seen.
				if (Pritalio.Head.GetHeadPosition(HeadTypes.Camera, CurrentPosition.Physical, out lCameraPosition) != Result.OK || lCameraPosition == null)
				{
					return false;
				}
				theMeasuredPoint_mm = new Point2D(lCameraPosition.X, lCameraPosition.Y);
			}
			else
			{
				theMeasuredPoint_mm = Pritalio.Movement.CurrentPosition_mm.ToPoint2D();
			}

			// The search gives the fiducial's offset from the image centre, so adding it to the
			// current position gives the fiducial's position.
			theMeasuredPoint_mm = theMeasuredPoint_mm + new Point2D(lDistanceFromCenterX, lDistanceFromCenterY);
			// Written on every pass, so after recursion it holds the value from the deepest pass
			// that got this far.
			m_LastMeasuredDifference = theMeasuredPoint_mm - theCurrentPoint.PointToMeasure_mm;

			// Squared distances avoid a square root. With an offset of (0.03, 0.04), the distance
			// is 0.05 and counts as centred when AcceptableDistanceToCenter_mm is 0.05.
			if (Math.Pow(lDistanceFromCenterX, 2) + Math.Pow(lDistanceFromCenterY, 2) <= Math.Pow(m_Configuration.AcceptableDistanceToCenter_mm, 2))
			{
				isPerfectlyCentered = true;
				return true;
			}

			// A MaximumNumberOfTries of zero or less removes the limit, leaving recursion to stop
			// only when the fiducial is centred, a move fails or the search fails.
			if (m_Configuration.MaximumNumberOfTries > 0 && m_Configuration.MaximumNumberOfTries <= theIteration)
			{
				isMaxIterationReached = true;
				return true;
			}

			Result lMoveResult;
			// Here the approach offset is used when both components are zero or positive, and the
			// approach targets the measured position rather than the target point.
			if (theCurrentPoint.PointToComeFrom_Difference_mm != null && theCurrentPoint.PointToComeFrom_Difference_mm.X >= 0 && theCurrentPoint.PointToComeFrom_Difference_mm.Y >= 0)
			{
				lMoveResult = lMove(theMeasuredPoint_mm + theCurrentPoint.PointToComeFrom_Difference_mm);
			}
			else
			{
				lMoveResult = Pritalio.Movement.MoveAbs(Pritalio.PritalioSettings.HomePosition_mm.ToPoint2D());
			}

			// A failed move still returns true with the uncentred measurement, and neither flag is
			// set.
			if (lMoveResult != Result.OK || lMove(theMeasuredPoint_mm) != Result.OK)
			{
				return true;
			}

			Point2D lNewPoint;
			// The inner call overwrites both flags. Its point is copied into the existing object
			// only when it succeeded; otherwise this pass's measurement stays.
			if (MoveFiducialToCenterAndMeasure(theCurrentPoint, out lNewPoint, theIteration + 1, ref doContinue, out isMaxIterationReached, out isPerfectlyCentered, thePreviousResults))
			{
				Point2D.DeepCopyValues(lNewPoint, theMeasuredPoint_mm);
			}
			return true;
		}

		/// <summary>
		/// Moves to the start of the grid (or the first point to measure) and to the working height.
		/// </summary>
		internal Result MoveToStartPosition()
		{
			// Without a machine object no move can be made.
			if (Pritalio == null)
			{
				return Result.MISSING_PARAMETER;
			}

			Func<Point2D, Result> lMove = Pritalio.Movement.MoveAbs;
			if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
			{
				lMove = Pritalio.Camera.MoveCameraToPosition;
			}

			// The move results are not checked here, so a failed move still ends with Result.OK.
			if (m_Configuration.ModeOfMovement == MovementMode.USE_GRID_DEFINITION)
			{
				lMove(m_Configuration.GridConfiguration.LowerLeftPoint);
			}
			else
			{
				// Without a grid or any point to measure there is no start position.
				if (m_Configuration.PointsToMeasure == null || m_Configuration.PointsToMeasure.Count <= 0)
				{
					return Result.OutOfRange;
				}
				lMove(m_Configuration.PointsToMeasure[0].PointToMeasure_mm);
			}

			// Measuring scenarios go to ZDepth_mm; other scenarios go to the pen-up height only
			// when it is positive.
			if (Pritalio.ZAxis != null)
			{
				if (isMeasuringScenario())
				{
					Pritalio.ZAxis.MoveAbsZ(m_Configuration.ZDepth_mm);
				}
				else if (Pritalio.PritalioSettings.PenUpHeight_mm > 0)
				{
					Pritalio.ZAxis.MoveAbsZ(Pritalio.PritalioSettings.PenUpHeight_mm);
				}
			}

			return Result.OK;
		}

		/// <summary>
		/// Setup the fiducialsize according to the scenario
		/// </summary>
		private void setFiducialDiameter()
		{
			double lFiducialDiameter;

			// Circle test mode searches for the inner circle; other modes use CircleDiameter_mm.
			if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
			{
				lFiducialDiameter = m_Configuration.DiameterInnerCircle_mm;
			}
			else
			{
				lFiducialDiameter = m_Configuration.CircleDiameter_mm;
			}
			// A diameter of zero or less leaves the search configuration from the previous call
			// unchanged.
			if (lFiducialDiameter > 0)
			{
				Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter = lFiducialDiameter;
				// The tolerance's sign is ignored, so the window is symmetric: a diameter of 1.0
				// with a tolerance of -0.2 gives 0.8 to 1.2.
				Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter = lFiducialDiameter - Math.Abs(m_Configuration.MinDiameterTolerance_mm);
				Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter = lFiducialDiameter + Math.Abs(m_Configuration.MinDiameterTolerance_mm);
				// Pushes the changed diameters into the search controller before the next search.
				Pritalio.Camera.SearchController.SetFiducialValues();
			}
		}

		
		/// <summary>
		/// Search the fiducial
		/// </summary>
		/// <param name="aDistanceFromCenterX"></param>
		/// <param name="aDistanceFromCenterY"></param>
		/// <param name="doContinue"></param>
		/// <returns></returns>
		private bool searchTheFiducialWithRetrying(ref bool doContinue, out double aDistanceFromCenterX, out double aDistanceFromCenterY, List<CAADataPoint> thePreviousResults)
		{
			int lFindFiducialsResult, lGetResultResult;
			// The first attempt counts as try 1, so a NumberOfTriesForFindFiducial of 3 gives at
			// most three attempts, and any value below 2 gives exactly one.
			bool lWasMeasured = findFiducialAndCheckDistance(out lFindFiducialsResult, out lGetResultResult, out aDistanceFromCenterX, out aDistanceFromCenterY, thePreviousResults);
			int lTryingTime;
			for (lTryingTime = 2; !lWasMeasured && lTryingTime <= m_Configuration.NumberOfTriesForFindFiducial; lTryingTime++)
			{
				writeCurrentState();
				if (m_Configuration.WaitBeforeMeasuring_s > 0d)
				{
					Thread.Sleep((int)(1000d * m_Configuration.WaitBeforeMeasuring_s));
				}
				lWasMeasured = findFiducialAndCheckDistance(out lFindFiducialsResult, out lGetResultResult, out aDistanceFromCenterX, out aDistanceFromCenterY, thePreviousResults);
			}

			// Only the last attempt's codes are judged. The dialog lets the operator stop the
			// scenario through doContinue, but the result is false either way.
			if (lFindFiducialsResult != (int)Result.SUCCESS)
			{
				if (!m_Configuration.SilentMode)
				{
					DialogResult lDialogResult = UIHelper.ShowServiceMessageBox(m_Form, m_Form, string.Format("Could not find any fiducial.{0}Error code of FindFiducials was {1}.{0}{2}", Environment.NewLine, (Result)lFindFiducialsResult, "The movement continues."), "Fiducial not found", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
					if (lDialogResult == DialogResult.Cancel)
						doContinue = false;
				}
				return false;
			}
			if (!lWasMeasured)
				return false;

			if (lGetResultResult != (int)Result.SUCCESS)
				return false;
			return true;
		}

		/// <summary>
		/// Shifts the configured search area by the mean delta of all previous results, searches
		/// once and reports success only when a fiducial is found within the allowed distance of
		/// the image centre.
		/// </summary>
		private bool findFiducialAndCheckDistance(out int aFunctionResultFindFiducials, out int aFunctionResultGetSearchResult, out double aDistanceFromCenterX, out double aDistanceFromCenterY, List<CAADataPoint> thePreviousResults)
		{
			//Modify the search area to expect the deviation from the previous ones.
			Rect2D lFiducialROI = null;
			if (m_Configuration.ROIForMeasuring != null)
			{
				// A copy is shifted so the configured area does not drift with each call.
				lFiducialROI = m_Configuration.ROIForMeasuring.DeepCopy();
			}
			Point2D lExpected = new Point2D(0, 0);
			// Averages all previous deltas: (0.1, 0) and (0.3, 0.2) give an expected shift of
			// (0.2, 0.1).
			if (thePreviousResults != null && thePreviousResults.Count > 0)
			{
				foreach (CAADataPoint lDataPointBefore in thePreviousResults)
				{
					lExpected += new Point2D(lDataPointBefore.DeltaX_mm, lDataPointBefore.DeltaY_mm);
				}
				lExpected /= (1d * thePreviousResults.Count);
			}
			// With no configured area the search area is set to null rather than kept from before.
			if (lFiducialROI != null)
			{
				lFiducialROI.XMax += lExpected.X;
				lFiducialROI.XMin += lExpected.X;
				lFiducialROI.YMax += lExpected.Y;
				lFiducialROI.YMin += lExpected.Y;
			}
			Pritalio.Camera.SearchController.FiducialSearchConfig.SearchROI = lFiducialROI;

			int lNumberOfFiducials = 0;
			double lDiam = 0d;

			bool lSuccessful = false;
			FiducialSearchResult lFiducialSearchResult = new FiducialSearchResult();

			aDistanceFromCenterX = 0d;
			aDistanceFromCenterY = 0d;
			// The newer imaging controller is used unless it is the empty implementation;
			// otherwise the older FindFiducials and GetSearchResult pair is called.
			if (!(Pritalio.Camera.SearchControllerNT is Imaging_None))
			{
				// Both codes are success on this path, so a miss shows only in the return value
				// and never triggers the not-found dialog in searchTheFiducialWithRetrying.
				aFunctionResultGetSearchResult = (int)Result.SUCCESS;
				aFunctionResultFindFiducials = (int)Result.SUCCESS;

				var lFiducialType = Imaging_Base.CircleType.DIP;
				int lFiducialQuality = Pritalio.PritalioSettings.FiducialSettings.GlasmasterFiducialParameters.FiducialQuality;
				// The camera offset grid uses the general quality and automatic circle type; other
				// modes use the GlasmasterFiducialParameters quality with DIP circles.
				if (m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
				{
					lFiducialQuality = Pritalio.PritalioSettings.FiducialSettings.FiducialParameters.FiducialQuality;
					lFiducialType = Imaging_Base.CircleType.Automatic;
				}
				Pritalio.Camera.SearchControllerNT.FindCircle(Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter, Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter, Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter, lFiducialQuality,
					lFiducialType, Imaging_Base.AlgoType.Default, out lSuccessful, out lFiducialSearchResult);
				// Counts every search attempt, successful or not.
				m_NumberOfMeasurements++;

				if (lSuccessful)
				{
					aDistanceFromCenterX = lFiducialSearchResult.PosX;
					aDistanceFromCenterY = lFiducialSearchResult.PosY;
					lSuccessful = true;
					lNumberOfFiducials = 1;
				}
			}
			else
			{
				aFunctionResultFindFiducials = Pritalio.Camera.SearchController.FindFiducials(ref lNumberOfFiducials);
				m_NumberOfMeasurements++;
				if (aFunctionResultFindFiducials != (int)Result.SUCCESS)
				{
					aFunctionResultGetSearchResult = aFunctionResultFindFiducials;
				}
				else
				{
					// Reads the first result's centre offset; the unused size values all go into
					// one local.
					aFunctionResultGetSearchResult = Pritalio.Camera.SearchController.GetSearchResult(0, ref aDistanceFromCenterX, ref aDistanceFromCenterY, ref lDiam, ref lDiam, ref lDiam, ref lDiam, ref lDiam);
				}
				lSuccessful = aFunctionResultFindFiducials == (int)Result.SUCCESS;
				// A successful call that found no fiducial still counts as a miss.
				if (lSuccessful && lNumberOfFiducials <= 0)
				{
					lSuccessful = false;
				}
			}
			// With a positive limit, a fiducial too far from the centre or with a failed result
			// read is rejected. An offset of (0.3, 0.4) is 0.5 away, which fails a 0.4 limit.
			if (lSuccessful && m_Configuration.MaximumDistanceToTreatAsMeasured_mm > 0)
			{
				if (aFunctionResultGetSearchResult != (int)Result.SUCCESS || Math.Pow(aDistanceFromCenterX, 2) + Math.Pow(aDistanceFromCenterY, 2) > Math.Pow(m_Configuration.MaximumDistanceToTreatAsMeasured_mm, 2))
				{
					lSuccessful = false;
				}
			}

			return lSuccessful;
		}
	}
}
