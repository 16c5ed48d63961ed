/*
 * Handles the short measuring line for a milling-width operation: its start point, its computed
 * end point, drawing it, and checking where it sits. The end point is derived on each read from
 * the start point plus either a length and orientation fixed by DefineLinePosition or the manual
 * form's side value and direction. Mouse, length and direction callbacks all redraw through
 * drawMillingLine, which clears old presentations and draws start, edge and end into
 * myDisplayedIDs. checkStartPoint draws the line, then tests it against the job bounds and against
 * each toolpath project's bounding box.
 */
namespace GALDELIO.Pritalio.UI
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using GALDELIO.Core.Utility;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Core.CAAManager;
	using GALDELIO.Pritalio.Machines.DisplaySettings;
	using GALDELIO.CPro2DBase.Machines.Controller.MachineInterpreter;
	using GALDELIO.Core.Utility.UI;
	using GALDELIO.Core.Utility.Maths;
	using GALDELIO.CPro2DBase.UI;
	using GALDELIO.CPro2DBase.Algo.PlaceTools;
	using GALDELIO.CPro2DBase.Machines;
	using GALDELIO.Core.IContracts;

	internal partial class OperationMeasureMillingWidth: OperationController
		, IParameterizable
	{

		/// <summary>
		/// Check whether the point is valid or not
		/// Start point and end point must lie inside the job bounds
		/// </summary>
		private bool checkStartPoint(out bool theCollidesWithJob)
		{
			// The collision flag starts false so that every early return leaves it cleared.
			theCollidesWithJob = false;

			if (myStartPoint == null) // no valid start point for the operation
				return false;

			if (Math.Abs(myMachine.Pritalio.PritalioSettings
					.MachineAngleCorrection) < 2.0
				&& (int)myMachine.Pritalio.PritalioSettings
					.MachineAngleCorrection == 180)
			{
				drawPoint(myStartPoint.X + myLineLength / 2, myStartPoint.Y, out myDisplayedIDs[0]);
			}
			else
			{
				drawMillingLine();
			}

			// Returns false when there is no job bounding box, or when either end of the line lies
			// outside it; Top is compared as the smallest Y and Bottom as the largest.
			Rect2D aJobBounds = (Rect2D)UILogicController.InstanceRP.MachineControllerPritalio.BoundingBoxCCS;

			if (aJobBounds == null)
				return false;

			if (myStartPoint.X < aJobBounds.Left || myStartPoint.X > aJobBounds.Right
					|| myStartPoint.Y < aJobBounds.Top || myStartPoint.Y > aJobBounds.Bottom)
			{
				return false;
			}

			if (endPoint.X < aJobBounds.Left || endPoint.X > aJobBounds.Right
					|| endPoint.Y < aJobBounds.Top || endPoint.Y > aJobBounds.Bottom)
			{
				return false;
			}

			// A result of true only means the line lies inside the job; collision with a placed
			// project is reported separately through theCollidesWithJob.
			IList<BaseDescriptorObject> aToolpathProjects = ((GALDELIO.CPro2DBase.UI.PlacementController)UILogicController.InstanceRP.PlacementController).GetToolpathProjects();

			if (aToolpathProjects != null && aToolpathProjects.Count > 0)
			{
				foreach (var aPoject in aToolpathProjects)
				{
					if (aPoject == null)
						continue;

					IList<Double> aBox = ((GALDELIO.CPro2DBase.UI.PlacementController)UILogicController.InstanceRP.PlacementController).GetBoundingBox(aPoject.ID);
					if (aBox == null || aBox.Count < 4)
						continue;

					Rect2D aLineBox;

					// A fifth entry is read as the box's rotation, and angles of 0.001 or less in
					// magnitude count as unrotated.
					if (aBox.Count >= 5 && Math.Abs(aBox[4]) > 0.001)
					{
						RotationAlgorithm r = new RotationAlgorithm();

						// Rotating both endpoints by the negative angle about the box centre puts
						// the line into the box's own axes. For example, the box 0,0,10,20 rotates
						// about 5,10, and the rotated endpoints are then read back from aStart and
						// anEnd.
						r.SetAngle(0 - aBox[4]);
						r.RotateAroundPoint = true;
						r.SetRotationOffsetX(0.5 * (aBox[0] + aBox[2]));
						r.SetRotationOffsetY(0.5 * (aBox[1] + aBox[3]));

						ICAADataPoint aStart = new CAADataPoint(new Point2D(myStartPoint.X, myStartPoint.Y));
						ICAADataPoint anEnd = new CAADataPoint(new Point2D(endPoint.X, endPoint.Y));

						r.Rotate(aStart);
						r.Rotate(anEnd);

						aLineBox = new Rect2D(Math.Min(aStart.X, anEnd.X),
							Math.Max(aStart.X, anEnd.X),
							Math.Min(aStart.Y, anEnd.Y),
							Math.Max(aStart.Y, anEnd.Y));
					}
					else
					{
						aLineBox = new Rect2D(Math.Min(myStartPoint.X, endPoint.X),
							Math.Max(myStartPoint.X, endPoint.X),
							Math.Min(myStartPoint.Y, endPoint.Y),
							Math.Max(myStartPoint.Y, endPoint.Y));
					}

					// The box entries are ordered min X, min Y, max X, max Y, so they are
					// reordered into the left, right, top, bottom form used for aLineBox.
					Rect2D aProjectBox = new Rect2D(aBox[0], aBox[2], aBox[1], aBox[3]);

					if (aLineBox.Intersects(aProjectBox))
					{
						theCollidesWithJob = true;
						// Stops at the first project that overlaps; later projects are not
						// checked.
						return true;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Shift start point by 5 if it is too close to the previous start point
		/// </summary>
		internal void ShiftStartPoint(bool theIsLineHorizontal)
		{
			double xOffset = 0;
			double yOffset = 0;

			if (theIsLineHorizontal)
				yOffset = 5;
			else
				xOffset = 5;

			// Shifts only once, by 5 across the line. For example, with an old start of 10,10 and
			// a new start of 11,11, the distance is about 1.41, so a horizontal line moves to
			// 11,16.
			if ((myStartPoint != null) && (myOldStartPoint != null)
					&& (myStartPoint.Distance(myOldStartPoint) <= 2.5))
			{
				myStartPoint = new Point2D(myStartPoint.X + xOffset,
						myStartPoint.Y + yOffset);
			}
		}

		/// <summary>
		/// Callback function when moved with mouse only
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theArgs"></param>
		private void onPositionChangedManual(object theSender, Point4DEventArgs theArgs)
		{
			// Keeps the previous start so that a rejected move can be undone.
			Point2D anOldStartPoint = (Point2D)myStartPoint;

			myStartPoint = new Point2D(theArgs.X, theArgs.Y);

			Rect2D aJobBounds = (Rect2D)UILogicController.InstanceRP.MachineControllerPritalio.BoundingBoxCCS;
			// With no bounds or empty bounds the move is accepted unchecked; otherwise the start
			// and the end derived from it must both lie inside.
			if (aJobBounds != null && !aJobBounds.IsEmpty)
			{
				if (!aJobBounds.ContainsPoint(myStartPoint) || !aJobBounds.ContainsPoint(endPoint))
				{
					(OperationView as FormManualMillingWidth).ShowMessage(
						LanguageHelper.GetText("MillingWidthMessage1", this),
						LanguageHelper.GetText("MillingWidthMessage2", this));
					myStartPoint = anOldStartPoint;
					return;
				}
			}

			drawMillingLine();
		}

		/// <summary>
		/// Callback function when moved with side numeric
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theArgs"></param>
		private void onLineLengthChanged(object theSender, EventArgs theArgs)
		{
			drawMillingLine();
		}

		/// <summary>
		/// Callback function when moved with direction switch
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theArgs"></param>
		private void onLineDirectionChanged(object theSender, EventArgs theArgs)
		{
			drawMillingLine();
		}

		/// <summary>
		/// Draw small milling line
		/// </summary>
		private void drawMillingLine()
		{
			// Calls made off the UI thread re-enter this method through Invoke on the main form
			// and return, so drawing always runs on the UI thread.
			if (UILogicController.MainForm.InvokeRequired)
			{
				ThreadSafeAccess.ParameterlessVoidFunctionDelegate update = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(drawMillingLine);
				UILogicController.MainForm.Invoke(update);
				return;
			}

			// invalidate old presentations
			clearPresentations();

			Point2D anEndPoint = endPoint;

			if (myStartPoint == null || anEndPoint == null)
				return;

			// Three slots are required: 0 for the start point, 1 for the edge and 2 for the end
			// point.
			if (myDisplayedIDs == null || myDisplayedIDs.Length <= 2)
				return;

			// draw start point
			drawPoint(myStartPoint.X, myStartPoint.Y, out myDisplayedIDs[0]);

			drawPoint(endPoint.X, endPoint.Y, out myDisplayedIDs[2]);

			drawEdge(out myDisplayedIDs[1]);
		}

		/// <summary>
		/// Endpoint of the current milling line in CCS
		/// </summary>
		private Point2D endPoint
		{
			get
			{
				if (myStartPoint == null)
					return null;

				// In defined mode the end is built from the stored orientation and length. For
				// example, a start of 100,50 with length 30 and horizontal orientation gives
				// 130,50.
				if (myIsLineDefined == true)
				{
					if (myLineOrientation == Orientation.Horizontal)
						return new Point2D(myStartPoint.X + myLineLength,
								myStartPoint.Y);
					else
						return new Point2D(myStartPoint.X, myStartPoint.Y + myLineLength);
				}
				else
				{
					// In normal mode the form's side value and direction are used; without a form
					// the line runs vertically with myLineLength.
					Double aLength = myLineLength;
					if (myFormManual != null)
					{
						if (myFormManual.IsHorizontal == true)
						{
							return new Point2D(myStartPoint.X + myFormManual.GetSideNumeric(),
									myStartPoint.Y);
						}
						aLength = myFormManual.GetSideNumeric();
					}

					return new Point2D(myStartPoint.X, myStartPoint.Y + aLength);
				}
			}
		}

		/// <summary>
		/// startpoint of this line in CCS
		/// </summary>
		internal Point2D StartPoint
		{
			get
			{
				return (Point2D)myStartPoint;
			}
		}

		/// <summary>
		/// Define line position for drag and drop actions
		/// </summary>
		/// <param name="thePoint"></param>
		/// <param name="theLength"></param>
		/// <param name="theOrientation"></param>
		public void DefineLinePosition(Point2D thePoint, Double theLength, Orientation theOrientation)
		{
			// A new Point2D is built from thePoint rather than storing the caller's instance.
			myStartPoint = new Point2D(thePoint);
			myLineLength = theLength;
			myIsLineDefined = true;
			myLineOrientation = theOrientation;
		}

		/// <summary>
		/// Reset line definition for normal mode
		/// </summary>
		public void ResetLinePosition()
		{
			// Only the flag is cleared; the start point and length stay, and endPoint switches to
			// the form's values.
			myIsLineDefined = false;
		}

		/// <summary>
		/// Set the parameter
		/// </summary>
		/// <param name="theParameter"></param>
		public void SetParameter(Object theParameter)
		{
			// Each call appends to the list, so repeated or duplicate parameters accumulate.
			myParameters.Add(theParameter);
		}


		#region override base functions

		protected override void abortOperation()
		{
		}

		protected override void commitOperation()
		{
		}

		protected override void resumeOperation()
		{
		}

		protected override void suspendOperation()
		{
		}

		#endregion

		#region private functions

		/// <summary>
		/// Clear current visualization
		/// </summary>
		private void clearVisualization()
		{
			// Hides the manual form before removing the drawn line, point and edge presentations.
			if (myFormManual != null)
			{
				myFormManual.Hide();
			}

			clearPresentations();
		}

		#endregion
	}

}
