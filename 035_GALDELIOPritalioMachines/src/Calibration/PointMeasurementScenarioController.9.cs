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
		/// Checks one measured point. It asks the operator to retry, ignore or abort until the
		/// point is found and consistent, or until ignoring is chosen. theGoodPointsNeeded is
		/// decremented only for a point that is found and passes the check.
		/// </summary>
		private void checkValidity(ref bool doContinue, SinglePointToMeasure aPoint, List<CAADataPoint> thePreviousResults, ref Point2D theMeasuredPoint_mm, ref bool isMaxIterationReached, ref bool isPerfectlyCentered, ref bool isIgnoreNotFound, ref bool aIsFiducialFound, ref int theGoodPointsNeeded, int theGoodPointsIfFailed)
		{
			// Once ignoring is chosen, later points skip all checks and are not counted.
			if (isIgnoreNotFound)
			{
				return;
			}
			bool lVerifyFailed = false;
			Point2D lPreviousBias_mm = new Point2D(-9999, -9999);
			Point2D lBias_mm = new Point2D(9999, 9999);
			if (thePreviousResults != null && thePreviousResults.Count > 0)
			{
				// Bias is the offset between where the mark was seen and where it was expected. It
				// is compared with the bias of the most recent previous result only, not with the
				// average.
				lBias_mm = theMeasuredPoint_mm - aPoint.PointToMeasure_mm;
				lPreviousBias_mm = new Point2D(thePreviousResults[thePreviousResults.Count - 1].DeltaX_mm, thePreviousResults[thePreviousResults.Count - 1].DeltaY_mm);
				// A tolerance of zero or less turns off the check for that axis.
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
			// Loops until the point is found and consistent, or until isIgnoreNotFound is set by
			// the auto-ignore path, by Abort or by Ignore.
			while (!isIgnoreNotFound && (!aIsFiducialFound || lVerifyFailed))
			{
				// When the remaining count has fallen to the fallback count, the operator is not
				// asked. The count is raised and ignoring is switched on. For example, with 2
				// needed and 3 on failure, the count becomes Max(3, 5) = 5.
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
					DialogResult lResult = UIHelper.ShowServiceMessageBox(m_Form, m_Form, lReasonHelper, "Fiducial not found", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Question);

					// Abort stops the step but still leaves this loop through isIgnoreNotFound.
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
			Result lResult = Result.SUCCESS;
			Point2D lPositionInMillingPlane_mm;
			if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
			{
				// This placement is used only for CIRCLETEST_CHECK, and only when it is set and
				// the head is OneRotated. Every other case uses the uplook position.
				if (m_Configuration.PlacementParameters.PositionAtHeadTypeOneRotated != null && m_Context.HeadType == HeadTypes.OneRotated)
				{
					lPositionInMillingPlane_mm = new Point2D(thePoint.PointToMeasure_mm +
						m_Configuration.PlacementParameters.PositionAtHeadTypeOneRotated);

					lResult = m_Context.MachineHw.Move(lPositionInMillingPlane_mm);
					// ActualPosition_mm is the commanded machine position with the board offset
					// removed, so it is in board coordinates.
					thePoint.ActualPosition_mm = new Point2D(lPositionInMillingPlane_mm - thePoint.OffsetOfBoardPosition_mm);
				}
				else
				{
					lPositionInMillingPlane_mm = new Point2D(thePoint.PointToMeasure_mm +
					m_Configuration.PlacementParameters.CirclesPlacement.UplookPosition_mm);

					lResult = m_Context.MachineHw.Move(lPositionInMillingPlane_mm);
					thePoint.ActualPosition_mm = new Point2D(lPositionInMillingPlane_mm - thePoint.OffsetOfBoardPosition_mm);
				}
			}
			else if (m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST)
			{
				lPositionInMillingPlane_mm = new Point2D(thePoint.PointToMeasure_mm + m_Configuration.PlacementParameters.CirclesPlacement.UplookPosition_mm);

				lResult = m_Context.MachineHw.Move(lPositionInMillingPlane_mm);
				thePoint.ActualPosition_mm = new Point2D(lPositionInMillingPlane_mm - thePoint.OffsetOfBoardPosition_mm);
			}
			else
			{
				lPositionInMillingPlane_mm = new Point2D(thePoint.PointToMeasure_mm + m_Configuration.PlacementParameters.CirclesPlacement.UplookPosition_mm);

				lResult = m_Context.MachineHw.Move(lPositionInMillingPlane_mm);
				thePoint.ActualPosition_mm = new Point2D(lPositionInMillingPlane_mm - thePoint.OffsetOfBoardPosition_mm);
			}

			return lResult;
		}

		/// <summary>
		/// Setup the fiducialsize according to the scenario
		/// </summary>
		private void setFiducialDiameter()
		{
			double lFiducialDiameter;

			if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
			{
				lFiducialDiameter = m_Configuration.HitDiameter;
			}
			else
			{
				lFiducialDiameter = m_Configuration.UplookParameters.Diameter;
			}
			// A diameter of zero or less leaves the current search configuration unchanged.
			if (lFiducialDiameter > 0)
			{
				m_Context.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter = lFiducialDiameter;
				// The tolerance is taken as an absolute value, so Min is never above Max. For
				// example, a 1.0 mm diameter with a tolerance of 0.1 gives a search range of 0.9
				// to 1.1 mm.
				m_Context.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter = lFiducialDiameter - Math.Abs(m_Configuration.FiducialDiameterTolerance_mm);
				m_Context.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter = lFiducialDiameter + Math.Abs(m_Configuration.FiducialDiameterTolerance_mm);
				m_Context.Camera.SearchController.ApplySearchConfig();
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
			bool lWasMeasured = findFiducialAndCheckDistance(out lFindFiducialsResult, out lGetResultResult, out aDistanceFromCenterX, out aDistanceFromCenterY, thePreviousResults);
			int lTryingTime;
			// The counter starts at 2 because the first attempt was made above.
			// NumberOfTriesForFindFiducial is therefore the total count, and one attempt is always
			// made even when it is below 1.
			for (lTryingTime = 2; !lWasMeasured && lTryingTime <= m_Configuration.NumberOfTriesForFindFiducial; lTryingTime++)
			{
				writeCurrentState();
				if (m_Configuration.WaitBeforeMeasuring_s > 0d)
				{
					// The wait is given in seconds and converted to milliseconds, so 0.5 s becomes
					// 500 ms.
					Thread.Sleep((int)(1000d * m_Configuration.WaitBeforeMeasuring_s));
				}
				lWasMeasured = findFiducialAndCheckDistance(out lFindFiducialsResult, out lGetResultResult, out aDistanceFromCenterX, out aDistanceFromCenterY, thePreviousResults);
			}

			// Only the result of the last attempt is judged. In the dialog, Cancel clears
			// doContinue, but the method returns false either way.
			if (lFindFiducialsResult != (int)Result.SUCCESS)
			{
				if (!m_Configuration.SilentMode)
				{
					DialogResult lDialogResult = UIHelper.ShowServiceMessageBox(m_Form, m_Form, string.Format("Could not find any fiducial.{0}Error code of FindFiducials was {1}.{0}{2}", Environment.NewLine, m_Context.Camera.TranslateErrorCodeToString(lFindFiducialsResult), "The movement continues."), "Fiducial not found", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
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

		private bool findFiducialAndCheckDistance(out int aFunctionResultFindFiducials, out int aFunctionResultGetSearchResult, out double aDistanceFromCenterX, out double aDistanceFromCenterY, List<CAADataPoint> thePreviousResults)
		{
			//Modify the search area to expect the deviation from the previous ones.
			Rect2D lFiducialROI = null;
			if (m_Configuration.ROIForMeasuring != null)
			{
				// The ROI is deep-copied so that the shift below does not move the configured ROI
				// for later points.
				lFiducialROI = m_Configuration.ROIForMeasuring.DeepCopy();
			}
			Point2D lExpected = new Point2D(0, 0);
			if (thePreviousResults != null && thePreviousResults.Count > 0)
			{
				foreach (CAADataPoint lDataPointBefore in thePreviousResults)
				{
					lExpected += new Point2D(lDataPointBefore.DeltaX_mm, lDataPointBefore.DeltaY_mm);
				}
				// The ROI is shifted by the mean of all previous deltas. For example, deltas of
				// (0.1, 0) and (0.3, 0) shift it by 0.2 mm in X.
				lExpected /= (1d * thePreviousResults.Count);
			}
			if (lFiducialROI != null)
			{
				lFiducialROI.XMax += lExpected.X;
				lFiducialROI.XMin += lExpected.X;
				lFiducialROI.YMax += lExpected.Y;
				lFiducialROI.YMin += lExpected.Y;
			}
			// A null ROI is passed on unchanged when none is configured.
			m_Context.Camera.SearchController.FiducialSearchConfig.SearchROI = lFiducialROI;

			int lNumberOfFiducials = 0;

			bool lSuccessful = false;
			FiducialSearchResult lFiducialSearchResult = new FiducialSearchResult();

			aDistanceFromCenterX = 0d;
			aDistanceFromCenterY = 0d;
			// This path reports both result codes as SUCCESS ahead of the search. A failure here
			// shows only through lSuccessful, so the dialog in searchTheFiducialWithRetrying never
			// appears for it.
			if (!(m_Context.Camera.SearchControllerNT is Imaging_None))
			{
				aFunctionResultGetSearchResult = (int)Result.SUCCESS;
				aFunctionResultFindFiducials = (int)Result.SUCCESS;

				var lFiducialType = Imaging_Base.CircleType.DIP;
				int lFiducialQuality = m_Context.PritalioSettings.FiducialSettings.GlasmasterFiducialParameters.FiducialQuality;
				if (m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
				{
					lFiducialQuality = m_Context.PritalioSettings.FiducialSettings.FiducialParameters.FiducialQuality;
					lFiducialType = Imaging_Base.CircleType.Automatic;
				}
				m_Context.Camera.SearchControllerNT.FindCircle(m_Context.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter, m_Context.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter, m_Context.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter, lFiducialQuality,
					lFiducialType, Imaging_Base.AlgoType.Default, out lSuccessful, out lFiducialSearchResult);
				// Counted for every attempt, whether or not it succeeds.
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
				aFunctionResultFindFiducials = m_Context.Camera.SearchController.FindFiducials(ref lNumberOfFiducials);
				m_NumberOfMeasurements++;
				if (aFunctionResultFindFiducials != (int)Result.SUCCESS)
				{
					aFunctionResultGetSearchResult = aFunctionResultFindFiducials;
				}
				else
				{
					aFunctionResultGetSearchResult = m_Context.Camera.SearchController.GetSearchResult(0, ref aDistanceFromCenterX, ref aDistanceFromCenterY);
				}
				lSuccessful = aFunctionResultFindFiducials == (int)Result.SUCCESS;
				// FindFiducials can succeed while finding no mark, and that case is treated as not
				// measured.
				if (lSuccessful && lNumberOfFiducials <= 0)
				{
					lSuccessful = false;
				}
			}
			// A limit of zero or less turns off the distance check.
			if (lSuccessful && m_Configuration.MaximumDistanceToTreatAsMeasured_mm > 0)
			{
				// Squared values are compared, so no square root is needed. For example, an offset
				// of (0.3, 0.4) is 0.5 from the center and passes a 0.5 limit.
				if (aFunctionResultGetSearchResult != (int)Result.SUCCESS || Math.Pow(aDistanceFromCenterX, 2) + Math.Pow(aDistanceFromCenterY, 2) > Math.Pow(m_Configuration.MaximumDistanceToTreatAsMeasured_mm, 2))
				{
					lSuccessful = false;
				}
			}

			return lSuccessful;
		}
	}
}
