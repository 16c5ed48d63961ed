/*
 * Mills a short test line with the loaded milling tool, then either shows the width measured by
 * the machine or lets the user judge the line, and can fold a correction into the tool's ramp
 * offset. startOperation checks the machine, tool, job and depth mode, then picks a flow from the
 * last queued parameter: the check flow (startCheckMillingWidth), the manual click-and-mill flow
 * (startManual), or the offset-changing check flow. The flows share myStartPoint, the derived
 * endPoint, myFormManual and the three presentation IDs. Each flow blocks its calling thread by
 * pumping the message loop until a form's DialogResult leaves None. Milling is guarded by
 * myIsCurrentlyMillingLine and cover monitoring, and finally blocks reset both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;

using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.ParameterServer;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using TD.SandDock;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI
{
    internal partial class OperationMeasureMillingWidth : OperationController, IParameterizable
    {
   
    /// <summary>
    /// Picks a default start 5 mm inside one corner of the material rectangle, with the corner
    /// chosen by the inverted axis. Example: area X 0..300, Y 0..200 with X inverted gives (295,
    /// 5); with Y inverted gives (5, 195); with any other axis gives (5, 5).
    /// </summary>
    public static Point2D CalculateDefaultStartPoint(object theMaterialArea, AxisID theInvertedAxis)
    {
      // Fallback returned when no usable material rectangle is given.
      Point2D result = new Point2D(50, 50);
      // The cast yields null for any object that is not a Rect2D, so such input takes the (50, 50)
      // fallback.
      Rect2D invertedArea = theMaterialArea as Rect2D;
      if (invertedArea == null || invertedArea.IsVoid())
      {
        return result;
      }

      // An inverted X axis puts the origin at XMax, so the corner is taken from XMax; an inverted
      // Y axis does the same with YMax.
      if (theInvertedAxis == AxisID.X)
      {
        result = new Point2D((invertedArea.XMax - 5), (invertedArea.YMin + 5));
      }
      else if (theInvertedAxis == AxisID.Y)
      {
        result = new Point2D((invertedArea.XMin + 5), (invertedArea.YMax - 5));
      }
      else
      {
        result = new Point2D((invertedArea.XMin + 5), (invertedArea.YMin + 5));
      }

      return result;
    }
        /// <summary>
        /// The execution modes of the operation.
        /// </summary>
        internal enum Mode
        {
            /// <summary>Measure the width and adjust the tool offset</summary>
            ChangeOffset,
            /// <summary>Same as ChangeOffset but for cylindrical tools</summary>
            ChangeOffsetCylindrical,
            /// <summary>Check the milling width</summary>
            CheckWidth,
            /// <summary>Same as CheckWidth but for cylindrical tools</summary>
            CheckCylindrical,
            FineAdjustment,
            Manual60Deg
        };

        
        /// <summary>
        /// Fetched from the process data before each milling run; doMeasure reads tool diameters
        /// and class IDs from it.
        /// </summary>
        private ToolModel myToolModel;
        /// <summary>
        /// Draws the line's points and edge in the 3D view. It stays null when
        /// initHotPointDisplayer does not find exactly one 3D view, and then every draw and clear
        /// call returns without doing anything.
        /// </summary>
        private HotPointDisplayer myDisplayer;
        private PritalioController myMachine;
        private MachineMessages myMessages;
        private OperationParametersContainer myParameters;

        /// <summary>
        /// Presentation IDs of the drawn line: slot 0 holds the first point, slot 1 the edge, slot
        /// 2 the second point. BaseModel.InvalidID marks a slot that was never drawn. drawEdge
        /// joins slots 0 and 2, so both points must be drawn before the edge.
        /// </summary>
        private int[] myDisplayedIDs;

        private Point2D myPoint1;                // anchor point of edge (2nd is given by mouse)

        /// <summary>
        /// The click that onPositionChanged expects next: 1 starts a new edge, 2 completes the
        /// current one.
        /// </summary>
        private int myNextPointToSet;

        /// <summary>
        /// Re-entry guard, true only while a milling call runs. A second milling request during
        /// that time shows the ALREADY_ACTIVE error and returns.
        /// </summary>
        private bool myIsCurrentlyMillingLine;

        /// <summary>
        /// Target line width in mm, used for the proposed correction as target minus measured
        /// width. It is the loaded tool's diameter, or, for shapes that are not measured by the
        /// machine, the adjusted depth value or a configured fallback.
        /// </summary>
        private double myShouldBeWidth_mm;

        /// <summary>
        /// The 3D view controller; clearPresentations does nothing while it is null.
        /// </summary>
        private ViewController myView;

        /// <summary>The last result in manual mode</summary>
        protected double myLastMilledLineWidthInManualMode_mm = -1.0;
        /// <summary>
        /// Form that owns the line length, direction and the DialogResult that the waiting loops
        /// poll. It is created by startManual or createFormManualForCheckMillingWidth and set to
        /// null after it is disposed or the operation stops.
        /// </summary>
        private FormManualMillingWidth myFormManual;

        /// <summary>
        /// Mouse-mover state found before this operation switched it on; the mover is switched back
        /// off only when this is false.
        /// </summary>
        private bool myWasMouseMoverActive;

        /// <summary>
        /// Start of the test line in machine coordinates. endPoint is derived from it on each
        /// access.
        /// </summary>
        private Point2D myStartPoint;
        /// <summary>
        /// Start of the last milled line. ShiftStartPoint compares against it to move the next line
        /// away from the previous one.
        /// </summary>
        private Point2D myOldStartPoint;
        /// <summary>
        /// Line length used for a line set by DefineLinePosition, and for an undefined line when no
        /// manual form exists.
        /// </summary>
        private double myLineLength = 10.0;

        /// <summary>
        /// Computed on every access. Without a defined line, a horizontal setting on the form
        /// extends the line in +X by the form's length; otherwise the line extends in +Y, by the
        /// form's length or by myLineLength when there is no form. With a defined line,
        /// myLineOrientation and myLineLength decide. Example: start (10, 10), defined vertical
        /// line, length 10 gives (10, 20).
        /// </summary>
        private Point2D endPoint
        {
            get
            {
                // A null start means there is no line; callers must handle the null end point.
                if (myStartPoint == null) return null;
                if (!myIsLineDefined)
                {
                    if ((myFormManual != null) && (myFormManual.LineIsHorizontal))
                    {
                        return new Point2D(myStartPoint.X + myFormManual.LineLength, myStartPoint.Y);
                    }

                    double theLength = myLineLength;
                    if (myFormManual != null) theLength = myFormManual.LineLength;
                    return new Point2D(myStartPoint.X, myStartPoint.Y + theLength);
                }

                if (myLineOrientation == Orientation.Horizontal)
                {
                    return new Point2D(myStartPoint.X + myLineLength, myStartPoint.Y);
                }
                else
                {
                    return new Point2D(myStartPoint.X, myStartPoint.Y + myLineLength);
                }
            }
        }


        /// <summary>
        /// Manual flow: it places and mills lines through the click-and-mill loop, blocks until the
        /// manual form closes, then clears the drawing and commits. The handlers are attached only
        /// when a new form is created, so a reused form is not subscribed twice.
        /// </summary>
        private void startManual()
        {
            if (myFormManual == null)
            {
                myFormManual = new FormManualMillingWidth();
                myFormManual.MillALinePressed += onMillALinePressed;
                myFormManual.ChangeTheToolPressed += onChangeTheToolPressed;
                myFormManual.LineLengthChanged += onLineLengthChanged;
                myFormManual.LineDirectionChanged += onLineDirectionChanged;
            }

            // -1 marks "no measurement yet" for the form's last-result display.
            myLastMilledLineWidthInManualMode_mm = -1.0;
            executeClickAndMill();

            clearPresentations();
            // Commits regardless of how the manual form was closed.
            Commit();
        }

        
        
        /// <summary>
        /// Check flow: it mills and measures through executePreWaitCheckMillingWidth, shows the
        /// result form and waits for it to close. On OK in an offset mode, it turns the form's
        /// proposed value into an added ramp offset. If the new offset is out of range, it reopens
        /// the wait on the same form. The finally part moves the start point for a next line,
        /// redraws, disposes the manual form and commits.
        /// </summary>
        private void startCheckMillingWidth(Mode theMode)
        {
            // Captured before the try block so that the finally part can dispose the form on the
            // main frame's thread.
            Form theForm = UILogicController.MainFrame; // we use the mainframe as shared parent
            try
            {

                System.Action showForm = null;
                FunctionReturn theFunctionReturn = executePreWaitCheckMillingWidth(theMode);
                // Null means the user cancelled, a check failed, or milling failed without
                // producing a result form; the finally part still runs.
                if ((theFunctionReturn == null) || (theFunctionReturn.Form == null)) return;

                bool theWaitForFormToClose = true;
                theFunctionReturn.Form.UpdateLabels();

                // Repeats only when a computed offset was rejected as out of range.
                while (theWaitForFormToClose)
                {
                    // The user may have closed and disposed the form; a new one is built on the UI
                    // thread with the same measured width so that the same values are shown again.
                    if ((theFunctionReturn.Form == null) || (theFunctionReturn.Form.IsDisposed))
                    {
                        // safe renew form in gui thread
                        System.Action CreateForm = null;
                        Form parentForm = UILogicController.MainFrame;

                        if (CreateForm == null)
                        {
                            CreateForm = () => theFunctionReturn.Form = createCheckMillingWidthForm(theFunctionReturn.MeasuredWidth_mm, theMode);
                        }
                        ThreadSafeAccess.InvokeIfRequired(parentForm, CreateForm);
                    }

                    // unsubscribe/subscribe to updated MeasuredValueChanged event(s) (MeasuredChanged event handler would be reassigned to a new each time ChangeOffsetCylindrical mode is used)
                    theFunctionReturn.Form.MeasuredValueChanged -= myMeasuredChangedHandler;
                    // Removing first and then adding prevents a double subscription across loop
                    // passes; only ChangeOffsetCylindrical recomputes the correction when the user
                    // edits the measured value.
                    if (theMode == Mode.ChangeOffsetCylindrical)
                    {
                        theFunctionReturn.Form.MeasuredValueChanged += myMeasuredChangedHandler;
                    }

                    // show safe show new form in gui thread
                    if (theFunctionReturn.Form.Visible == false)
                    {
                        if (showForm == null)
                        {
                            showForm = () =>
                            {
                                theFunctionReturn.Form.Show(UILogicController.MainFrame);
                                theFunctionReturn.Form.Refresh();
                            };
                        }
                        ThreadSafeAccess.InvokeIfRequired(theFunctionReturn.Form, showForm);
                    }

                    // DoEvents keeps the UI responsive while this thread waits; the 250 ms sleep
                    // limits how often the loop checks the result.
                    while (theFunctionReturn.Form.DialogResult == DialogResult.None)
                    {
                        Application.DoEvents();
                        Thread.Sleep(250);
                    }

                    theWaitForFormToClose = false;
                    if (theFunctionReturn.Form.DialogResult == DialogResult.OK)
                    {
                        if (theMode == Mode.ChangeOffset || theMode == Mode.ChangeOffsetCylindrical)
                        {
                            // set offset
                            double theNewWidth_mm = theFunctionReturn.Form.ProposedCorrection_mm; // new width

                            double theNewOffsetOnRamp_mm;
                            // The difference passed in is the target width minus the form's value.
                            // Example: target 0.20 mm and form value 0.05 mm pass 0.15 mm. The
                            // adjuster returns the ramp offset change in theNewOffsetOnRamp_mm.
                            Result theResult = myMachine.ToolController.MillingDepthAdjuster.CalculateToolCompensation(theFunctionReturn.ToolShape, myShouldBeWidth_mm, (myShouldBeWidth_mm - theNewWidth_mm), out theNewOffsetOnRamp_mm);

                            // If the compensation cannot be calculated, the loop ends with the
                            // offset left unchanged.
                            if (theResult == Result.NoError)
                            {
                                // The change is added to the active offset, not written in its
                                // place.
                                double theToolOffsetOnRamp_mm = myMachine.ToolController.ActiveToolOffsetOnRamp_mm + theNewOffsetOnRamp_mm;

                                // The adjuster decides whether the combined offset can be used
                                // with the loaded tool.
                                if (isNewOffsetPossible(theToolOffsetOnRamp_mm))
                                {
                                    myMachine.ToolController.ActiveToolOffsetOnRamp_mm = theToolOffsetOnRamp_mm;

                                    if (myMachine.ToolController.CurrentlyLoadedTool != null)
                                    {
                                        // Writes the offset to the loaded tool instance and saves
                                        // it through the tool library, so the tool data holds the
                                        // new offset.
                                        myMachine.ToolController.CurrentlyLoadedTool.OffsetOnRamp = myMachine.ToolController.ActiveToolOffsetOnRamp_mm;

                                        // update tool instance
                                        UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.UpdateToolInstance(myMachine.ToolController.CurrentlyLoadedTool, ToolInstanceParams.OffsetOnRamp);
                                        // save tool instance
                                        UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.Save();
                                    }
                                }
                                else
                                {
                                    // Error Message
                                    CProMessageBox.ShowDialogOn(theFunctionReturn.Form, TranslationController.tr("MSG_MEASUREMILL_TITLE", this), TranslationController.tr("MSG_VALUE_OUT_OF_RANGE", this), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    // Keeps the loop running and resets DialogResult so that the
                                    // wait blocks again on the same form after the error box.
                                    theWaitForFormToClose = true;
                                    theFunctionReturn.Form.DialogResult = DialogResult.None;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                try
                {
                    // Reads the line direction from the manual form, moves the start away from the
                    // line just milled, and redraws it.
                    ShiftStartPoint(myFormManual.LineIsHorizontal);
                    drawMillingLine();

                    System.Action DisposeForm = null;

                    if (DisposeForm == null)
                    {
                        DisposeForm = disposeForm;
                    }
                    // Disposing on the main frame's thread; clearing the field makes the next run
                    // create a fresh form.
                    ThreadSafeAccess.InvokeIfRequired(theForm, DisposeForm);
                    myFormManual = null;
                }
                finally
                {
                    // commit can also throw exceptions
                    Commit();
                }
            }
        }

        /// <summary>
        /// True only when the adjuster call succeeds and also reports the offset as possible.
        /// </summary>
        private bool isNewOffsetPossible(double theNewOffsetOnRamp_mm)
        {
            bool isOffsetPossible;
            Result theResult = myMachine.ToolController.MillingDepthAdjuster.IsOffsetOnRampForWidthPossible(theNewOffsetOnRamp_mm, myMachine.ToolController.CurrentlyLoadedTool, out isOffsetPossible);
            return (isOffsetPossible && theResult == Result.NoError);
        }

        /// <summary>
        /// Called from MachineController.
        /// When both points are set, the line is milled and measured.
        /// </summary>
        /// <param name="theSender">Sender object</param>
        /// <param name="theArgs">Position of selected point.</param>
        private void onPositionChanged(object theSender, Point4DEventArgs theArgs)
        {
            // Clicks without event data are ignored.
            if (theArgs == null)
            {
                return;
            }

            Point2D thePoint2D = new Point2D(theArgs.X, theArgs.Y);
            // A click starts a new edge when there is no first point, when point 1 is expected, or
            // when it lies within MinDistance (5 mm) of the first point. Example: first (0, 0),
            // click (3, 0) is 3 mm away, so it becomes the new first point.
            if ((myPoint1 == null) || (myNextPointToSet == 1) || (thePoint2D.DistanceTo(myPoint1) < MinDistance))
            {
                myPoint1 = thePoint2D;
                myPoint2 = null;
                clearPresentations();

                // Clears the displayed target and measured widths while a new edge is being
                // picked.
                FormMeasureMillingWidth theForm = OperationView as FormMeasureMillingWidth;
                theForm.SetShouldBeWidth(0.0);            // set width to display
                theForm.SetIsWidth(0.0);
                drawPoint(theArgs.X, theArgs.Y, ref myDisplayedIDs[0]);
                myNextPointToSet = 2;
                return;
            }

            // The next click starts a new edge.
            myNextPointToSet = 1;
            myPoint2 = thePoint2D;

            // draw presentations
            drawPoint(theArgs.X, theArgs.Y, ref myDisplayedIDs[2]);
            // Drawn after the second point because the edge joins the presentations in slots 0 and
            // 2.
            drawEdge(ref myDisplayedIDs[1]);

            // do the detection
            doMeasure();
        }

        
        /// <summary>
        /// This method is called from the framework to stop the operation.
        /// </summary>
        protected override void stopOperation()
        {
            // Switches the mouse mover off only if this operation switched it on.
            if (!myWasMouseMoverActive)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = false;
            }
            UILogicController.InstanceRP.MachineControllerPritalio.MachiningPointClicked -= onPositionChanged;

            clearPresentations();

            FormMeasureMillingWidth theForm = OperationView as FormMeasureMillingWidth;
            // Cancelling the view form ends the wait loop in startAutomatic.
            theForm.DialogResult = DialogResult.Cancel;

            myIsCurrentlyMillingLine = false;

            // Unhooks the manual form so that its later events no longer reach this operation.
            if (myFormManual != null)
            {
                myFormManual.MillALinePressed -= onMillALinePressed;
                myFormManual.ChangeTheToolPressed -= onChangeTheToolPressed;
                myFormManual.LineLengthChanged -= onLineLengthChanged;
                myFormManual.LineDirectionChanged -= onLineDirectionChanged;
                myFormManual = null;
            }
        }

        /// <summary>
        /// Returns false when there is no start point or when either end of the line lies outside
        /// the material area; a null area also returns false. Otherwise it returns true and sets
        /// theCollidesWithJob if the line overlaps any toolpath project's bounding box. The line is
        /// redrawn first, so the user sees the line being checked.
        /// </summary>
        private bool checkStartPoint(out bool theCollidesWithJob)
        {
            if (myStartPoint == null)
            {
                theCollidesWithJob = false;
                return false;
            }

            drawMillingLine();
            Rect2D materialArea = UILogicController.InstanceRP.MachineProcessing.ActualMaterialArea;
            // Both ends are tested against all four bounds of the material area.
            if (materialArea == null ||
                myStartPoint.X < materialArea.XMin || myStartPoint.X > materialArea.XMax ||
                myStartPoint.Y < materialArea.YMin || myStartPoint.Y > materialArea.YMax ||
                endPoint.X < materialArea.XMin || endPoint.X > materialArea.XMax ||
                endPoint.Y < materialArea.YMin || endPoint.Y > materialArea.YMax)
            {
                theCollidesWithJob = false;
                return false;
            }

            // check if the line collides with some Toolpathprojectobjects
            var tpp = UILogicController.InstanceRP.PlacementController.GetToolpathProjects();
            // Cleared before the loop; the first overlap ends the search.
            theCollidesWithJob = false;
            if ((tpp != null) && (tpp.Count > 0))
            {
                foreach (var theTPP in tpp)
                {
                    if (theTPP != null)
                    {
                        int theProjectID = theTPP.ID;
                        IList<double> theBoundingBox = UILogicController.InstanceRP.PlacementController.GetBoundingBox(theProjectID);
                        // Box values are read as [0] xmin, [1] ymin, [2] xmax, [3] ymax, matching
                        // the rectangle built below; fewer than four values cannot form a box, so
                        // the project is skipped.
                        if (theBoundingBox != null && theBoundingBox.Count >= 4)
                        {
                            Rect2D theTestRect;

                            // A fifth value above 0.001 in magnitude is treated as a rotation of
                            // the box.
                            if (theBoundingBox.Count >= 5 && Math.Abs(theBoundingBox[4]) > 0.001)
                            {
                                // it seems that the bb is rotated:
                                // approach: create rotation matrix for the index [4] value rotation,
                                // rotate two points from the bb and create a new bounding box
                                // Get index [4] from boundbox / it seems to be a rotation index
                                Point2D theCenter = new Point2D(0.5 * (theBoundingBox[0] + theBoundingBox[2]), 0.5 * (theBoundingBox[1] + theBoundingBox[3]));

                                // create 2 points and transform them
                                Point2D theOldValue = new Point2D(myStartPoint.X, myStartPoint.Y);
                                Point2D theOldValue2 = new Point2D(endPoint.X, endPoint.Y);
                                // Rotating the line ends by the negative angle about the box
                                // centre brings them into the box's unrotated frame, so an
                                // axis-aligned overlap test can be used.
                                OperationUtilities.RotatePoint(ref theOldValue, theCenter, -theBoundingBox[4]);
                                OperationUtilities.RotatePoint(ref theOldValue2, theCenter, -theBoundingBox[4]);

                                // Rect2D takes xmin, xmax, ymin, ymax, so min and max are sorted
                                // per axis.
                                theTestRect = new Rect2D(Math.Min(theOldValue.X, theOldValue2.X),
                                                    Math.Max(theOldValue.X, theOldValue2.X),
                                                    Math.Min(theOldValue.Y, theOldValue2.Y),
                                                    Math.Max(theOldValue.Y, theOldValue2.Y));
                            }
                            else
                            {
                                // For a horizontal or vertical line this rectangle has zero width
                                // in one axis.
                                theTestRect = new Rect2D(Math.Min(myStartPoint.X, endPoint.X),
                                                         Math.Max(myStartPoint.X, endPoint.X),
                                                         Math.Min(myStartPoint.Y, endPoint.Y),
                                                         Math.Max(myStartPoint.Y, endPoint.Y));
                            }
                            if (theTestRect.OverlapsWith(new Rect2D(theBoundingBox[0], theBoundingBox[2], theBoundingBox[1], theBoundingBox[3])))
                            {
                                theCollidesWithJob = true;
                                break;
                            }
                        }
                    }
                }
            }
            // True even when a collision was found; the caller decides through the out flag.
            return true;
        }

        /// <summary>
        /// Moves the start by LinesOffset (5 mm) across the line when it still lies within
        /// LinesOffset / 2 (2.5 mm) of the last milled start, so a new line is not milled onto the
        /// old one. A horizontal line moves in +Y, a vertical line in +X. Example: old (10, 10),
        /// start (10, 10), horizontal line gives (10, 15). A start the user moved farther away is
        /// kept.
        /// </summary>
        internal void ShiftStartPoint(bool theIsLineHorizontal)
        {
            if ((myStartPoint != null) && (myOldStartPoint != null) && myStartPoint.DistanceTo(myOldStartPoint) <= (LinesOffset / 2.0))
            {
                if (theIsLineHorizontal)
                {
                    myStartPoint = new Point2D(myStartPoint.X, myStartPoint.Y + LinesOffset);
                }
                else
                {
                    myStartPoint = new Point2D(myStartPoint.X + LinesOffset, myStartPoint.Y);
                }
            }
        }

        /// <summary>
        /// Redraws both points and the edge, marshalling synchronously onto the main frame's thread
        /// when called from another thread.
        /// </summary>
        private void drawMillingLine()
        {
            if (UILogicController.MainFrame.InvokeRequired)
            {
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate theDelegate = drawMillingLine;
                UILogicController.MainFrame.Invoke(theDelegate);
            }
            else
            {
                clearPresentations();
                // The end point is read once for the null check, because it is computed anew on
                // each access.
                Point2D theEndPoint = endPoint;
                // The array length check guards the slot 2 index.
                if ((myStartPoint != null) && (theEndPoint != null) &&
                    (myDisplayedIDs != null) && (myDisplayedIDs.Length > 2))
                {
                    drawPoint(myStartPoint.X, myStartPoint.Y, ref myDisplayedIDs[0]);
                    drawPoint(endPoint.X, endPoint.Y, ref myDisplayedIDs[2]);
                    drawEdge(ref myDisplayedIDs[1]);
                }
            }
        }

        
        /// <summary>
        /// This method is called from the framework to abort the operation.
        /// </summary>
        protected override void abortOperation()
        {
        }

        /// <summary>
        /// This method is called from the framework to commit the operation.
        /// </summary>
        protected override void commitOperation()
        {
        }

        /// <summary>
        /// This method is called from the framework to resume the operation.
        /// </summary>
        protected override void resumeOperation()
        {
        }

        /// <summary>
        /// This method is called from the framework to suspend the operation.
        /// </summary>
        protected override void suspendOperation()
        {
        }

        // minimum distance between the 2 points of the edge
        private const double MinDistance = 5.0;
        // offset of the pritalio head to the position where a line is milled
        private const double HeadToLineOffset = 150.0;
        // distance of the line to the job
        private const double LinesOffset = 5.0;
        /// <summary>
        /// Second point of the two-click edge; cleared whenever a new first point is chosen.
        /// </summary>
        private Point2D myPoint2;          // save second point of edge

        /// <summary>A reference to the event handler</summary>
        EventHandler myMeasuredChangedHandler = null;

        /// <summary>
        /// Set by DefineLinePosition. When true, endPoint uses myLineLength and myLineOrientation
        /// instead of the form, and the check flow skips placing the line by click.
        /// </summary>
        private bool myIsLineDefined;
        private Orientation myLineOrientation;

        /// <summary>
        /// Runs the placing step on the UI thread, waits on the calling thread until the manual
        /// form's DialogResult leaves None, then runs the closing step on the UI thread. Invoke is
        /// synchronous, so the steps run in this order.
        /// </summary>
        private void executeClickAndMill()
        {
            if (UILogicController.MainFrame.InvokeRequired)
            {
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate theDelegate = executePreClickAndMill;
                UILogicController.MainFrame.Invoke(theDelegate);
            }
            else
            {
                executePreClickAndMill();
            }

            // Same polling wait as in startCheckMillingWidth.
            while (myFormManual.DialogResult == DialogResult.None)
            {
                Application.DoEvents();
                Thread.Sleep(250);
            }

            if (UILogicController.MainFrame.InvokeRequired)
            {
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate theDelegate = executePostClickAndMill;
                UILogicController.MainFrame.Invoke(theDelegate);
            }
            else
            {
                executePostClickAndMill();
            }
        }

        /// <summary>
        /// Result of executePreWaitCheckMillingWidth
        /// </summary>
        protected class FunctionReturn
        {
            /// <summary>The Form property</summary>
            internal FormCheckMillingWidthResult Form { get; set; }
            /// <summary>The MeasuredWidth_mm property</summary>
            internal double MeasuredWidth_mm { get; set; }
            /// <summary>The ToolShape property</summary>
            internal ToolShapeType ToolShape { get; set; }
        }

        /// <summary>
        /// Prepares and runs one check milling and returns the result form, the measured width and
        /// the tool shape; null means abort. When called from another thread, it re-runs itself on
        /// the main frame's thread through Invoke. Steps in order: new manual form, placing the
        /// line unless it is defined, area check, collision prompt, re-entry guard, milling by tool
        /// shape, building the result form.
        /// </summary>
        private FunctionReturn executePreWaitCheckMillingWidth(Mode theMode)
        {

            if (UILogicController.MainFrame.InvokeRequired)
            {
                // must use delegates to safe modify ui objects (accross threads)
                Func<Mode, FunctionReturn> func = executePreWaitCheckMillingWidth;
                object newForm = UILogicController.MainFrame.Invoke(func, theMode);
                // Any result other than a FunctionReturn is treated as an abort.
                if (newForm is FunctionReturn) return (FunctionReturn) newForm;
                else return null;
            }

            FunctionReturn theFunctionReturn = new FunctionReturn();

            // A fresh form is made on each call; its buttons only set DialogResult, which ends the
            // click-and-mill wait.
            createFormManualForCheckMillingWidth();

            // A line set by DefineLinePosition already has its start, length and orientation, so
            // no placing is needed.
            if (!myIsLineDefined)
            {
                executeClickAndMill();
                if (myFormManual.DialogResult != DialogResult.OK)
                {
                    return null;
                }
            }

            bool collidesWithJob;

            bool checkStartPointResult = checkStartPoint(out collidesWithJob);

            // An invalid line lets the user place it again once, if the error box returns OK; any
            // other answer, or a cancelled placement, aborts.
            if (!checkStartPointResult)
            {
                DialogResult theResult1 = myMessages.ErrCheckMillingWidth();
                if (theResult1 == DialogResult.OK)
                {
                    executeClickAndMill();
                    theResult1 = myFormManual.DialogResult;
                }
                if (theResult1 != DialogResult.OK)
                {
                    return null;
                }
            }

            // A collision with a job goes on only if the user chooses Ignore.
            if (collidesWithJob)
            {
                DialogResult theResult2 = myMessages.ErrIgnoreAbort(TranslationController.tr("MSG_COLLIDES_WITH_JOB", this));
                if (theResult2 != DialogResult.Ignore)
                {
                    return null;
                }
            }

            if (myIsCurrentlyMillingLine)
            {
                myMessages.ErrAbort(TranslationController.tr("ALREADY_ACTIVE", this));
                return null;
            }

            myIsCurrentlyMillingLine = true;
            // Cover monitoring stays on while milling; the finally part switches it off.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
            try
            {

                System.Action showForm = null;

                myToolModel = UILogicController.InstanceRP.ProcessDatas.ToolModel;

                ToolShapeType theCurrentToolShape = ToolShapeType.UnknownShape;

                if (myMachine.ToolController.CurrentlyLoadedTool == null)
                {
                    // Without a loaded tool the tool shape stays unknown, so the next check
                    // returns.
                    myShouldBeWidth_mm = 0.0;
                }
                else
                {
                    myShouldBeWidth_mm = myMachine.ToolController.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter;
                    theCurrentToolShape = myMachine.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle;
                }

                // The finally part still synchronizes the machine and clears the flags after this
                // early return.
                if (theCurrentToolShape == ToolShapeType.UnknownShape)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_INFO, TranslationController.tr("MSG_TOOL_SHAPE_ANGLE_UNDEF", this));
                    return null;
                }

                bool endPointReached = false;
                double theMeasuredWidth_mm;

                Result theResult = Result.NoError;
                // 30° and 45° cutters are milled and measured in one call; for any other shape the
                // line is only milled and the measured width stays 0.
                if (theCurrentToolShape == ToolShapeType.CutterShape30 || theCurrentToolShape == ToolShapeType.CutterShape45)
                {
                    // do milling via scale coupler
                    theResult = myMachine.Milling.MillLineAndMeasureWidth(myStartPoint, endPoint, out endPointReached, out theMeasuredWidth_mm);
                }
                else
                {
                    // Fast stop is switched on only on a real machine, but switched off afterwards
                    // in all cases.
                    if (myMachine.ApplicationMode != ApplicationMode.Simulation)
                    {
                        myMachine.Cover.SwitchFastStop(true);
                    }

                    // do milling
                    theResult = myMachine.Milling.MillLine(myStartPoint, endPoint);

                    // stop milling
                    if (theResult == Result.NoError)
                    {
                        // Each step runs only if the previous step succeeded.
                        theResult = myMachine.SpindleMotor.SwitchOff(false, false);
                    }

                    // lift up head
                    if (theResult == Result.NoError)
                    {
                        theResult = myMachine.Movement.MoveToPause();
                    }

                    myMachine.Cover.SwitchFastStop(false);

                    theMeasuredWidth_mm = 0.0;
                    // For unmeasured shapes the target becomes the adjusted depth value when it is
                    // positive. Otherwise it is 0.1 mm, replaced by half the 90° width equivalent
                    // when the S63 adjuster's derive settings allow, plus the surface thickness
                    // when one is specified. Example: equivalent 0.4, thickness 0.035 gives 0.2 +
                    // 0.035 = 0.235 mm.
                    if (myMachine.ToolController.CurrentAdjustedDepthValue_mm > 0.0)
                    {
                        myShouldBeWidth_mm = myMachine.ToolController.CurrentAdjustedDepthValue_mm;
                    }
                    else
                    {
                        myShouldBeWidth_mm = 0.1; // some dummy default width, which normally should not be used 
                        if ((myMachine.ToolController != null) && (myMachine.ToolController.MillingDepthAdjuster != null) && (myMachine.ToolController.MillingDepthAdjuster is MillingDepthAdjusterS63))
                        {
                            var theMillingDepthComponent = (myMachine.ToolController.MillingDepthAdjuster as MillingDepthAdjusterS63).MillingDepthComponent;
                            if ((theMillingDepthComponent != null) && theMillingDepthComponent.DeriveCylindricalFrom90deg && theMillingDepthComponent.DeriveCylindricalTo90degWidthEquivalent_mmSpecified)
                            {
                                // must use half, because cylindrical is based on diameter, while 90 is just tirangle
                                myShouldBeWidth_mm = 0.5 * theMillingDepthComponent.DeriveCylindricalFrom90degWidthEquivalent_mm;
                            }
                        }
                        if (myMachine.PritalioSettings.Material.SurfaceThickness_mmSpecified)
                        {
                            myShouldBeWidth_mm += myMachine.PritalioSettings.Material.SurfaceThickness_mm;
                        }
                    }
                }

                // Records where this line started, so that ShiftStartPoint can move the next start
                // away from it.
                Point2D.DeepCopyValues(myStartPoint, myOldStartPoint);

                // check result of milling operation
                if (theResult != Result.NoError)
                {
                    endPointReached = false;
                }

                // check measuring result
                if ((theMeasuredWidth_mm <= 0.0) || (theResult != Result.NoError) || (!endPointReached))
                {
                    theMeasuredWidth_mm = 0.0;
                }

                FormCheckMillingWidthResult resultForm = null;
                // SCALES_UNREACABLE still shows the result form, with a measured width of 0.
                if ((theResult == Result.NoError) || (theResult == Result.SCALES_UNREACABLE))
                {
                    // safe set new form in gui thread
                    System.Action CreateForm = null;
                    Form parentForm = UILogicController.MainFrame;
                    // Local copy captured by the lambda that builds the form.
                    double result = theMeasuredWidth_mm;

                    if (CreateForm == null)
                    {
                        CreateForm = () => resultForm = createCheckMillingWidthForm(result, theMode);
                    }
                    ThreadSafeAccess.InvokeIfRequired(parentForm, CreateForm);

                    // show safe
                    if (showForm == null)
                    {
                        showForm = () =>
                        {
                            resultForm.Show(UILogicController.MainFrame);
                            resultForm.Refresh();
                        };
                    }
                    ThreadSafeAccess.InvokeIfRequired(resultForm, showForm);
                }
                else if (Result.WARMUP_ABORTED == theResult)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_INFO, TranslationController.tr("MSG_WARMUP_ABORTED", this));
                }
                else
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_FAILED_TO_MILL_AND_MEASURE", this) + theResult + ".");
                }

                // The form stays null when milling failed; the caller then returns early.
                theFunctionReturn.Form = resultForm;
                theFunctionReturn.MeasuredWidth_mm = theMeasuredWidth_mm;
                theFunctionReturn.ToolShape = theCurrentToolShape;
                return theFunctionReturn;
            }
            finally
            {
                // Runs on every exit, including the early returns for an unknown tool shape.
                myMachine.SynchronizeMachine();
                myIsCurrentlyMillingLine = false;

                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
            }
        }

        /// <summary>
        /// Builds the result form with target and measured widths. The proposed correction is
        /// target minus measured when the measured width is at least 0.001 mm, otherwise 0.
        /// Example: target 0.20 and measured 0.17 give 0.03; measured 0 gives 0.
        /// </summary>
        private FormCheckMillingWidthResult createCheckMillingWidthForm(double aMeasuredWidth_mm, Mode theMode)
        {
            FormCheckMillingWidthResult theForm = new FormCheckMillingWidthResult();
            theForm.WantedWidth_mm = myShouldBeWidth_mm;
            theForm.MeasuredWidth_mm = aMeasuredWidth_mm;
            if (aMeasuredWidth_mm >= 0.001)
            {
                theForm.ProposedCorrection_mm = myShouldBeWidth_mm - aMeasuredWidth_mm;
            }
            else
            {
                theForm.ProposedCorrection_mm = 0;
            }

            theForm.DialogResult = DialogResult.None;    // must be reset, because we now reopen the form
            theForm.DialogMode = theMode;
            return theForm;
        }

        
        
        /// <summary>
        /// Replaces any earlier edge, then draws a new one between the presentations in slots 0 and
        /// 2 and stores its ID in the given slot.
        /// </summary>
        private void drawEdge(ref int thePrsID)
        {
            if (myDisplayer == null) return;
            if (BaseModel.InvalidID != thePrsID)
            {
                myDisplayer.EraseEdge(thePrsID);
            }
            thePrsID = myDisplayer.DisplayEdge(myDisplayedIDs[0], myDisplayedIDs[2], PointColor);

            myDisplayer.UpdateView();
        }

        /// <summary>
        /// An existing presentation is erased and moved to the new X and Y at height 100; a new one
        /// gets the configured colour, size and marker and is made neither selectable nor
        /// inversible. The new ID is written back through the ref slot.
        /// </summary>
        private void drawPoint(double theX, double theY, ref int thePrsID)
        {
            if (myDisplayer == null) return;
            if (BaseModel.InvalidID != thePrsID)
            {
                myDisplayer.ErasePoint(thePrsID);
                myDisplayer.SetPoint(thePrsID, theX, theY, 100.0);
            }
            else
            {
                thePrsID = myDisplayer.DisplayPoint(theX, theY, PointColor, PointSize);
                myDisplayer.SetPointType(thePrsID, PointMarker);
                myDisplayer.SetPointSelectable(thePrsID, false);
                myDisplayer.SetPointInversible(thePrsID, false);
            }
            myDisplayer.UpdateView();
        }
        
        /// <summary>
        /// Two-click milling: it checks the distance, looks up the tool class chosen in the view
        /// form, mills between copies of the two points and shows the target diameter and measured
        /// width. Heads of type MicroFrezsWithGP measure while milling; other heads only mill, so
        /// the displayed measured width stays 0.
        /// </summary>
        private void doMeasure()
        {
            Point2D thePoint1 = new Point2D(myPoint1.X, myPoint1.Y);
            Point2D thePoint2 = new Point2D(myPoint2.X, myPoint2.Y);

            // Second guard on the 5 mm minimum, with a warning instead of restarting the edge.
            if (thePoint1.DistanceTo(thePoint2) < MinDistance)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("MSG_DISTANCE_BETWEEN_THE_POINTS_IS_LESS_THAN_5MM", this));
                return;
            }

            FormMeasureMillingWidth theForm = OperationView as FormMeasureMillingWidth;
            int theCurrentTool = theForm.GetCurrentTool();
            // Nothing happens when no tool is selected in the form.
            if (BaseModel.InvalidID != theCurrentTool)
            {
                double theDiameter = myToolModel.GetToolDiameter(theCurrentTool);
                string theClassID = myToolModel.GetClassID(theCurrentTool);

                IOperationController theOpController = UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.ToolLibrary);
                // The tool class is looked up through the tool library operation from the class ID
                // and diameter.
                ToolClass theClass = (theOpController as OperationTools).FindToolClass(theClassID, theDiameter);
                if (theClass == null)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("MSG_TOOL_NOT_FOUND", this));
                    return;
                }

                if (myIsCurrentlyMillingLine)
                {
                    myMessages.ErrAbort(TranslationController.tr("ALREADY_ACTIVE", this));
                    return;
                }

                myIsCurrentlyMillingLine = true;
                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
                try
                {
                    bool endPointReached = false;
                    double measuredWidth = 0.0;
                    Result theResult = Result.NoError;
                    if (myMachine.Head.IsHeadAvailableForMachine(HeadTypes.MicroFrezsWithGP))
                    {
                        theResult = myMachine.Milling.MillLineAndMeasureWidth(thePoint1, thePoint2, out endPointReached, out measuredWidth);
                    }
                    else
                    {
                        theResult = myMachine.Milling.MillLine(thePoint1, thePoint2);
                        if (theResult == Result.NoError)
                        {
                            // The result of SwitchOff is not kept, so the move to pause runs
                            // whenever MillLine succeeded.
                            myMachine.SpindleMotor.SwitchOff(false, true);
                        }
                        if (theResult == Result.NoError)
                        {
                            theResult = myMachine.Movement.MoveToPause();
                        }
                    }

                    if (theResult == Result.NoError)
                    {
                        theForm.SetShouldBeWidth(theDiameter);                // set width to display
                        theForm.SetIsWidth(measuredWidth);
                        // The first point becomes the last milled start for ShiftStartPoint.
                        thePoint1.CopyValuesTo(ref myOldStartPoint);
                    }
                    else if (Result.WARMUP_ABORTED == theResult)
                    {
                        UILogicController.MessageController.AddMessage(MSG_TYPE.MT_INFO, TranslationController.tr("MSG_WARMUP_ABORTED", this));
                    }
                    else
                    {
                        UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_FAILED_TO_MILL_AND_MEASURE", this) + theResult + ".");
                    }
                }
                finally
                {
                    // Runs on every exit, so the guard and cover monitoring are always reset.
                    myMachine.SynchronizeMachine();
                    myIsCurrentlyMillingLine = false;
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
                }
            }
        }
        
        
        /// <summary>
        /// Erases all drawn presentations but keeps their IDs, so drawPoint later moves them
        /// instead of creating new ones.
        /// </summary>
        private void clearPresentations()
        {
            if ((myDisplayer == null) || (myView == null)) return;
            if (BaseModel.InvalidID != myDisplayedIDs[0]) myDisplayer.ErasePoint(myDisplayedIDs[0]);
            if (BaseModel.InvalidID != myDisplayedIDs[1]) myDisplayer.EraseEdge(myDisplayedIDs[1]);
            if (BaseModel.InvalidID != myDisplayedIDs[2]) myDisplayer.ErasePoint(myDisplayedIDs[2]);
            myDisplayer.UpdateView();
        }

        /// <summary>
        /// Moves the head to the manual tool exchange position and resets the shown result to -1,
        /// since the last measurement belongs to the old tool.
        /// </summary>
        private void onChangeTheToolPressed(object theSender, EventArgs theArgs)
        {
            ToolInstance theTool = myMachine.ToolController.CurrentlyLoadedTool;
            if (theTool == null) return;
            Machines.Common.ToolControllerUtility.MoveToManualToolExchangePosition(myMachine);

            myLastMilledLineWidthInManualMode_mm = -1.0;
            myFormManual.LastMeasurementResult_mm = myLastMilledLineWidthInManualMode_mm;
        }

        /// <summary>
        /// Marks the form busy while milling runs and clears the mark afterwards if the form still
        /// exists.
        /// </summary>
        private void onMillALinePressed(object theSender, EventArgs theArgs)
        {
            if ((myFormManual != null) && (!myFormManual.IsDisposed))
            {
                myFormManual.Busy = true;
            }
            try
            {
                execMilling();
            }
            finally
            {
                // may be the form isalready closed, because execMilling can also call Commit,
                // so check that first
                if ((myFormManual != null) && (!myFormManual.IsDisposed))
                {
                    myFormManual.Busy = false;
                }
            }
        }

        private void onLineLengthChanged(object theSender, EventArgs theArgs)
        {
            drawMillingLine();
        }

        private void onLineDirectionChanged(object theSender, EventArgs theArgs)
        {
            drawMillingLine();
        }

        /// <summary>
        /// Runs on the UI thread from startCheckMillingWidth's finally part.
        /// </summary>
        private void disposeForm()
        {
            if (myFormManual != null) { myFormManual.Dispose(); }
            clearPresentations();
        }

        /// <summary>
        /// Undoes executePreClickAndMill: hides the form, restores the mouse mover and the
        /// machine-operating flag, and stops listening for clicks.
        /// </summary>
        private void executePostClickAndMill()
        {
            myFormManual.Hide();

            if (!myWasMouseMoverActive)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = false;
            }
            UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating = myIsMachineOperatingState;
            UILogicController.InstanceRP.MachineControllerPritalio.MachiningPointClicked -= onPositionChangedManual;
        }

        /// <summary>
        /// Prepares the placing of the line on the UI thread. It shows the tool diameter, turns on
        /// the mouse mover and clears the machine-operating flag after saving both, and listens for
        /// clicks. The start is set to (10, 10) when missing or when it fails
        /// AreAllValuesPositive(true), and to the material's minimum corner when outside the
        /// material. It then draws the line, moves the head to the start and shows the form.
        /// </summary>
        private void executePreClickAndMill()
        {
            myToolModel = UILogicController.InstanceRP.ProcessDatas.ToolModel;

            if (myMachine.ToolController.CurrentlyLoadedTool == null)
            {
                myFormManual.LineWidth_mm = 0.0;
            }
            else
            {
                myFormManual.LineWidth_mm = myMachine.ToolController.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter;
            }

            myWasMouseMoverActive = UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive;

            if (!myWasMouseMoverActive)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = true;
            }

            myIsMachineOperatingState = UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating;
            UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating = false;
            UILogicController.InstanceRP.MachineControllerPritalio.MachiningPointClicked += onPositionChangedManual;

            if ((myStartPoint == null) || (!myStartPoint.AreAllValuesPositive(true)))
            {
                myStartPoint = new Point2D(10.0, 10.0);
            }
            Rect2D materialArea = UILogicController.InstanceRP.MachineControllerPritalio.MaterialRectangle;
            if ((materialArea != null) && (!materialArea.IsVoid()) && (!materialArea.IsInside(myStartPoint)))
            {
                myStartPoint = new Point2D(materialArea.XMin, materialArea.YMin);
            }

            drawMillingLine();

            UILogicController.InstanceRP.MachineControllerPritalio.MoveToAbsPos(new Point4D(myStartPoint.X, myStartPoint.Y, 0.0));

            // Only heads of type MicroFrezsWithGP measure, so only they show a last result.
            if (myMachine.Head.IsHeadAvailableForMachine(HeadTypes.MicroFrezsWithGP))
            {
                myFormManual.LastMeasurementResult_mm = myLastMilledLineWidthInManualMode_mm;
            }

            myFormManual.Show(UILogicController.MainFrame);
            // Reset after Show so that the wait in executeClickAndMill blocks until a button sets
            // a result.
            myFormManual.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Check-flow form: the mill button ends the wait with OK, the tool-change button with
        /// Cancel, and length or direction changes redraw the line.
        /// </summary>
        private void createFormManualForCheckMillingWidth()
        {
            myFormManual = new FormManualMillingWidth();
            myFormManual.MillALinePressed += onCheckMillingWidthMillALinePressed;
            myFormManual.LineLengthChanged += onLineLengthChanged;
            myFormManual.LineDirectionChanged += onLineDirectionChanged;
            myFormManual.ChangeTheToolPressed += onCheckMillingWidthChangeTheToolPressed;
        }
        /// <summary>
        /// Machine-operating flag saved by executePreClickAndMill and restored by
        /// executePostClickAndMill.
        /// </summary>
        private bool myIsMachineOperatingState;

        private void onCheckMillingWidthChangeTheToolPressed(object sender, EventArgs e)
        {
            myFormManual.DialogResult = DialogResult.Cancel;
        }

        private void onCheckMillingWidthMillALinePressed(object sender, EventArgs e)
        {
            myFormManual.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Moves the line start to the clicked machine point, but only if both ends then lie inside
        /// the material rectangle and also inside the working area; otherwise it shows an error and
        /// restores the previous start. A null or void rectangle skips its check. Example: material
        /// X 0..100 and a horizontal 10 mm line clicked at (95, 20) gives an end at X 105, so the
        /// click is rejected.
        /// </summary>
        private void onPositionChangedManual(object theSender, Point4DEventArgs theArgs)
        {
            Point2D theOldStartPoint = myStartPoint;

            myStartPoint = new Point2D(theArgs.X, theArgs.Y);
            Rect2D materialRect = UILogicController.InstanceRP.MachineControllerPritalio.MaterialRectangle;
            if ((materialRect != null) && (!materialRect.IsVoid()))
            {
                if (!(materialRect.IsInside(myStartPoint) && materialRect.IsInside(endPoint)))
                {
                    CProMessageBox.ShowErrorOn(OperationView as FormManualMillingWidth,
                                                TranslationController.tr("FRM_INVALID_POSITION", this),
                                                TranslationController.tr("MSG_INVALID_POSITION_OUT_MATERIAL", this));
                    myStartPoint = theOldStartPoint;
                    return;
                }
            }

            materialRect = UILogicController.InstanceRP.MachineControllerPritalio.WorkingArea;
            if ((materialRect != null) && (!materialRect.IsVoid()))
            {
                if (!(materialRect.IsInside(myStartPoint) && materialRect.IsInside(endPoint)))
                {
                    CProMessageBox.ShowErrorOn(OperationView as FormManualMillingWidth,
                                                TranslationController.tr("FRM_INVALID_POSITION", this),
                                                TranslationController.tr("MSG_INVALID_POSITION_OUT_WORK", this));
                    myStartPoint = theOldStartPoint;
                    return;
                }
            }

            drawMillingLine();
        }

        #region Object update

        #endregion Object update

        #region Misc



        #endregion Misc

        /// <summary>
        /// Queued parameters; startOperation reads the last one to choose between the check flows
        /// and the offset flow.
        /// </summary>
        public void SetParameter(object theParameter)
        {
            myParameters.AddParameter(theParameter);
        }

        /// <summary>
        /// Sets point colour, size and marker before initHotPointDisplayer, starts all presentation
        /// slots as InvalidID, and sets the old start to (-1, -1) until a first line is milled.
        /// </summary>
        public OperationMeasureMillingWidth() : base((int)OperationID.MeasureMillingWidth)
        {
            OperationView = new FormMeasureMillingWidth();
            myParameters = new OperationParametersContainer();

            PointColor = Color.Red;
            PointSize = 20;
            PointMarker = HotPointDisplayer.MT_PLUS;

            myPoint1 = null;
            myPoint2 = null;

            initHotPointDisplayer();

            myMessages = new MachineMessages();

            myDisplayedIDs = new int[3] { BaseModel.InvalidID, BaseModel.InvalidID, BaseModel.InvalidID };

            myOldStartPoint = new Point2D(-1.0, -1.0);

            myMeasuredChangedHandler = new EventHandler(onMeasuredValueChanged);
        }

        /// <summary>
        /// Set/Get color of the above points;
        /// must be known before operation is started
        /// (startOperation()) to work properly!
        /// </summary>
        public Color PointColor { get; set; }

        /// <summary>
        /// Set/Get size of the above points:
        /// must be known before operation is started
        /// (startOperation()) to work properly!
        /// </summary>
        public double PointSize { get; set; }

        /// <summary>
        /// Set/Get type of the above points:
        /// must be known before operation is started
        /// (startOperation()) to work properly!
        /// </summary>
        public int PointMarker { get; set; }

        /// <summary>
        /// Start of the current test line; null until it is placed or defined.
        /// </summary>
        internal Point2D StartPoint { get { return myStartPoint; } }

        /// <summary>
        /// Builds the displayer only when exactly one 3D view exists and it is a ViewController;
        /// otherwise both fields stay null.
        /// </summary>
        private void initHotPointDisplayer()
        {
            myView = null;
            myDisplayer = null;
            IList<IDisplayView> theViews = UILogicController.DisplayController.DisplayViews(ViewType.ViewType3D);
            if (theViews == null || theViews.Count != 1) return;
            if (theViews[0] as ViewController == null) return;
            myView = theViews[0] as ViewController;
            if (myView == null) return;
            myDisplayer = new HotPointDisplayer(myView);
        }

        /// <summary>
        /// This method is called from the framework to start the operation.
        /// </summary>
        protected override void startOperation()
        {
            myIsCurrentlyMillingLine = false;
            myMachine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

            // Each guard below reports or aborts and returns, so no flow starts.
            if ((myMachine == null) || (!myMachine.IsConnected))
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_ERR_NO_MACHINE"));
                Abort();
                return;
            }

            // Only a loaded tool that passes IsToolTypeAllowed is accepted.
            bool theToolSuitable = (myMachine != null) && (myMachine.ToolController != null) && (myMachine.ToolController.CurrentlyLoadedTool != null) && IsToolTypeAllowed(myMachine.ToolController.CurrentlyLoadedTool.ToolClass, myMachine);
            if (!theToolSuitable)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("MSG_WRONG_TOOL_TYPE", this));
                Abort();
                return;
            }

            if (MachineProcessDatas.Is3DJob)
            {
                CProMessageBox.ShowInformation(TranslationController.tr("FRM_NOT_ALLOWED_IN_3D", this), TranslationController.tr("MSG_NOT_ALLOWED_IN_3D", this));
                Abort();
                return;
            }

            // switch to pcb mode
            DepthProcessMode theMode = UILogicController.InstanceRP.MachineControllerPritalio.SwitchDepthMode(DepthProcessMode.Milling0_35mm);
            // The operation needs the 0.35 mm milling depth mode; any other mode returned by the
            // switch aborts.
            if (theMode != DepthProcessMode.Milling0_35mm)
            {
                Abort();
                return;
            }

            if (myMachine.ToolController.CurrentlyLoadedTool == null)
            {
                Abort();
                return;
            }

            // No parameter starts the check or manual flow; a tool-magazine or string parameter
            // starts the offset flow.
            object theLastParameter = myParameters.GetLastParameter();
            // show FrmMachine
            UILogicController.InstanceRP.MachiningDisplay.ShowMachiningView();
            if (theLastParameter == null)
            {
                // ask if the lifecycle was reached
                if (myMachine.ToolController.CurrentlyLoadedTool.LifeCycle >= 1.0)
                {
                    // An OK result from the tool-lifetime prompt, shown once the life cycle
                    // reaches 1.0, aborts the operation.
                    if (CProMessageBox.ShowDialogOn(UILogicController.MainFrame, TranslationController.tr("MSG_WARTOOLLIFETIME", "GALDELIO.Pritalio.UI.MachineMessages"), TranslationController.tr("MSG_WARTOOLLIFETIMETXT", "GALDELIO.Pritalio.UI.MachineMessages"), TranslationController.tr("BTN_ABORT"), TranslationController.tr("BTN_IGNORE"), MessageBoxIcon.None) == DialogResult.OK)
                    {
                        Abort();
                        return;
                    }
                }

                // The displayer may be missing if no 3D view existed at construction, so building
                // it is retried here.
                if ((myDisplayer == null) || (myMachine == null))
                {
                    initHotPointDisplayer();
                    if (myDisplayer == null)
                    {
                        UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_MACHINING_VIEW_IS_CLOSED", this));
                        Abort();
                        return;
                    }
                }

                // show view
                FormMainFrame theFrame = UILogicController.MainFrame as FormMainFrame;
                TabWindow theView = theFrame.ViewFrame2DMachine;
                if (theView.IsOpen == false) theView.Open(WindowOpenMethod.OnScreen);
                else theView.Activate();

                // Forgets presentations from an earlier run.
                myDisplayedIDs[0] = BaseModel.InvalidID;
                myDisplayedIDs[1] = BaseModel.InvalidID;
                myDisplayedIDs[2] = BaseModel.InvalidID;
                myMachine.ToolController.UpdateToolParameters(myMachine.ToolController.CurrentlyLoadedTool);

                // Heads of type MicroFrezsWithGP whose adjuster supports width adjustment use the
                // check flow; all others use the manual flow.
                if (myMachine.Head.IsHeadAvailableForMachine(HeadTypes.MicroFrezsWithGP) && myMachine.ToolController.MillingDepthAdjuster.SupportsWidthAdjustment)
                {
                    Mode theExecMode = Mode.CheckWidth;
                    if (myMachine.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle == ToolShapeType.CylindricalTool)
                    {
                        theExecMode = Mode.CheckCylindrical;
                    }
                    startCheckMillingWidth(theExecMode);
                }
                else
                {
                    startManual();
                }
            }
            else if ((theLastParameter is OperationToolMagazin) || (theLastParameter is string))
            {
                myMachine.ToolController.UpdateToolParameters(myMachine.ToolController.CurrentlyLoadedTool);
                Mode theExecMode = Mode.ChangeOffset;
                if (myMachine.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle == ToolShapeType.CylindricalTool)
                {
                    theExecMode = Mode.ChangeOffsetCylindrical;
                    // Only adjusters with a ramp are tested.
                    bool isRampless = !myMachine.ToolController.MillingDepthAdjuster.HasAdjusterRamp;
                    if (!isRampless)
                    {
                        // test bevore we call startCheckMillingWidth
                        double theNewOffsetOnRamp_mm;
                        // A trial compensation with sample widths 0.2 and 0.1 mm confirms that the
                        // adjuster can handle cylindrical tools before anything is milled.
                        Result theResult = myMachine.ToolController.MillingDepthAdjuster.CalculateToolCompensation(ToolShapeType.CylindricalTool, 0.2, 0.1, out theNewOffsetOnRamp_mm);

                        if (theResult != Result.NoError)
                        {
                            UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_CYLINDRICAL_DEPTH_NOT_DEFINED", this));
                            Abort();
                            return;
                        }
                    }
                }

                startCheckMillingWidth(theExecMode);
            }

            // Runs after the chosen flow returns, because each flow blocks until its forms close.
            myMachine.ToolController.UpdateToolParameters(myMachine.ToolController.CurrentlyLoadedTool);
        }

        internal static bool IsToolTypeAllowed(ToolClass theToolClass, PritalioController thePritalio)
        {
            bool bIsToolTypeAllowed = true;
            if (theToolClass == null)
            {
                bIsToolTypeAllowed = false;
            }
            // Only short milling tool types are allowed.
            bIsToolTypeAllowed = bIsToolTypeAllowed && Machines.Common.ToolTypeExtensions.IsShortMillingTool(theToolClass.Type);
            return bIsToolTypeAllowed;
        }

        /// <summary>
        /// Two-click flow: it offers every milling tool from the library in the view form, listens
        /// for clicks that drive onPositionChanged and doMeasure, and waits until the form is
        /// closed or cancelled by stopOperation.
        /// </summary>
        private void startAutomatic()
        {
            IList<ToolClass> theClasses = new List<ToolClass>();
            foreach (ToolClass theClass in OperationTools.LibraryTools)
            {
                if (Machines.Common.ToolTypeExtensions.IsMillingTool(theClass.Type)) theClasses.Add(theClass);
            }

            myToolModel = UILogicController.InstanceRP.ProcessDatas.ToolModel;
            IList<ToolDescriptorObject> theDescriptors = myToolModel.Tools(theClasses);
            if ((theDescriptors == null) || (theDescriptors.Count == 0))
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_THERE_ARE_NO_TOOLS_DEFINED", this));
                Abort();
                return;
            }
            ToolDescriptorObject[] theToolDescriptors = new ToolDescriptorObject[theDescriptors.Count];
            theDescriptors.CopyTo(theToolDescriptors, 0);

            FormMeasureMillingWidth theForm = OperationView as FormMeasureMillingWidth;
            // init tools before use (of course you could do it anywhere else)
            theForm.InitTools(theToolDescriptors);
            theForm.SetShouldBeWidth(0.0);            // set width to display
            theForm.SetIsWidth(0.0);
            myWasMouseMoverActive = UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive;
            if (!myWasMouseMoverActive)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = true;
            }
            UILogicController.InstanceRP.MachineControllerPritalio.MachiningPointClicked += onPositionChanged;

            myPoint1 = null;
            // The first click then always starts a new edge.
            myNextPointToSet = 1;
            theForm.ShowView(UILogicController.MainFrame);
            theForm.DialogResult = DialogResult.None; // if we showing the form twice, the dialogResult is set automatically, so reset it here
            while (theForm.DialogResult == DialogResult.None)
            {
                Application.DoEvents();
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Mill button handler of the manual form: it validates the line, asks about collisions,
        /// mills it, stops the spindle, moves the head clear when it cannot measure, synchronizes,
        /// and moves the start for the next line. When the head of type MicroFrezsWithGP measures,
        /// the result is shown on the form, or 0 when the measurement did not succeed.
        /// </summary>
        private void execMilling()
        {
            bool theCollidesWithJob;
            bool checkStartPointResult = checkStartPoint(out theCollidesWithJob);

            if (!checkStartPointResult)
            {
                // An invalid line only shows the error here; the user places it again on the still
                // open form.
                myMessages.ErrCheckMillingWidth();
                return;
            }

            if (theCollidesWithJob)
            {
                DialogResult theResult = myMessages.ErrIgnoreAbort(TranslationController.tr("MSG_COLLIDES_WITH_JOB", this));
                if (theResult != DialogResult.Ignore)
                {
                    return;
                }
            }

            if (myIsCurrentlyMillingLine)
            {
                myMessages.ErrAbort(TranslationController.tr("ALREADY_ACTIVE", this));
                return;
            }

            myIsCurrentlyMillingLine = true;
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
            try
            {
                // do milling
                Result theFunctionResult = Result.NoError;
                if (myMachine.Head.IsHeadAvailableForMachine(HeadTypes.MicroFrezsWithGP))
                {
                    bool endPointReached;
                    double theMeasuredWidth_mm;
                    theFunctionResult = myMachine.Milling.MillLineAndMeasureWidth(myStartPoint, endPoint, out endPointReached, out theMeasuredWidth_mm);
                    if (theFunctionResult == Result.SCALES_UNREACABLE ||
                        theFunctionResult == Result.SCALES_MOVED)
                    {
                        // ignore these errors in manual mode
                        endPointReached = false;
                        theFunctionResult = Result.NoError;
                    }

                    // A width is kept only for a full, successful run with a positive value.
                    if ((theFunctionResult == Result.NoError) && (endPointReached != false) && (theMeasuredWidth_mm > 0.0))
                    {
                        myLastMilledLineWidthInManualMode_mm = theMeasuredWidth_mm;
                    }
                    else
                    {
                        myLastMilledLineWidthInManualMode_mm = 0.0;
                    }
                    myFormManual.LastMeasurementResult_mm = myLastMilledLineWidthInManualMode_mm;
                }
                else
                {
                    // fallback: machines without precision axes only mill the line
                    theFunctionResult = myMachine.Milling.MillLine(myStartPoint, endPoint);
                }
                // Set after milling whatever its result.
                myMachine.Pen.SetPenState(Core.Client.IContracts.Enumerations.State.PenState.Down);

                // stop milling
                if (theFunctionResult == Result.NoError)
                {
                    myMachine.SpindleMotor.SwitchOff(false, true);
                }
                else if (Result.WARMUP_ABORTED == theFunctionResult)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_INFO, TranslationController.tr("MSG_WARMUP_ABORTED", this));
                }
                else
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_FAILED_TO_MILL_AND_MEASURE", this) + theFunctionResult + ".");
                }

                // to get the head out of the way we move it to some higher position in +y
                if (!myMachine.Head.IsHeadAvailableForMachine(HeadTypes.MicroFrezsWithGP))
                {
                    // The head is moved HeadToLineOffset (150 mm) past the line end in +Y, limited
                    // to 0.5 mm below the machine area's YMax. Example: end Y 380 and YMax 500
                    // gives 530, limited to 499.5.
                    double ylimit = UILogicController.InstanceRP.MachineControllerPritalio.MachineArea.YMax - 0.5;
                    Point4D headPos = new Point4D(endPoint.X, endPoint.Y + HeadToLineOffset, 0.0);
                    if (headPos.Y > ylimit) headPos.Y = ylimit;
                    theFunctionResult = UILogicController.InstanceRP.MachineControllerPritalio.MoveToAbsPos(headPos);
                    if (theFunctionResult != Result.NoError)
                    {
                        UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_FAILED_TO_MILL_AND_MEASURE", this) + theFunctionResult + ".");
                    }
                }
                // Failures here and in the head move are reported but do not stop the remaining
                // steps.
                theFunctionResult = myMachine.SynchronizeMachine();
                if (theFunctionResult != Result.NoError)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("MSG_FAILED_TO_MILL_AND_MEASURE", this) + theFunctionResult + ".");
                }

                // Record this start, move the next one clear of it and show the new line position.
                Point2D.DeepCopyValues(myStartPoint, myOldStartPoint);
                ShiftStartPoint(myFormManual.LineIsHorizontal);
                drawMillingLine();
            }
            finally
            {
                // Runs on every exit, so a failed run does not block the next milling.
                myIsCurrentlyMillingLine = false;
                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
            }
        }

        /// <summary>
        /// Defines line position to skipp that one and use the one from the measurement operation directly.
        /// </summary>
        public void DefineLinePosition(Point2D thePoint, double theLength, Orientation theOrientation)
        {
            myStartPoint = new Point2D(thePoint);
            myLineLength = theLength;
            myLineOrientation = theOrientation;
            // After this, endPoint ignores the form's settings and the check flow mills at this
            // line without asking for a position.
            myIsLineDefined = true;
        }

        /// <summary>
        /// Resets the line position to the default one
        /// </summary>
        public void ResetLinePosition()
        {
            // Start point, length and orientation are kept; only the form's settings apply again.
            myIsLineDefined = false;
        }

        /// <summary>OnMeasuredValueChanged</summary>
        void onMeasuredValueChanged(object sender, EventArgs e)
        {
            // Only attached in ChangeOffsetCylindrical mode; it recomputes the correction as
            // target minus the value the user entered. Example: target 0.25 and entered 0.21 give
            // 0.04.
            FormCheckMillingWidthResult theSubform = sender as FormCheckMillingWidthResult;
            if (theSubform != null)
            {
                double theMeasuredWidth = theSubform.MeasuredWidth_mm;
                theSubform.ProposedCorrection_mm = myShouldBeWidth_mm - theMeasuredWidth;
            }
        }
    }
}
