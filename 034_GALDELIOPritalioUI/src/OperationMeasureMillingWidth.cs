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
    /// Picks a point 5 units inside the displayed material corner that the inverted axis makes the
    /// origin. For example, with X inverted and an area X=0, Y=0, width 200, the result is (195,
    /// 5). An empty or null area gives (50, 50).
    /// </summary>
    public static Point2D CalculateDefaultStartPoint(object theMaterialArea, AxisID theInvertedAxis)
    {
      Point2D result = new Point2D(50, 50);
      Rect2D invertedArea = (Rect2D)ClientController.Instance.DisplayTransformation.Transform(theMaterialArea);
      if ((object)invertedArea == null || invertedArea.IsEmpty)
      {
        return result;
      }

      if (theInvertedAxis == AxisID.X)
      {
        result = new Point2D((invertedArea.Right - 5), (invertedArea.Y + 5));
      }
      else if (theInvertedAxis == AxisID.Y)
      {
        result = new Point2D((invertedArea.X + 5), (invertedArea.Bottom - 5));
      }
      else
      {
        result = new Point2D((invertedArea.X + 5), (invertedArea.Y + 5));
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
            CheckCylindrical
        };

        
        private ToolModel myToolModel;
        private HotPointDisplayer myDisplayer;
        private PritalioController myMachine;
        private MachineMessages myMessages;
        private OperationParametersContainer myParameters;

        private int[] myDisplayedIDs;

        private Point2D myPoint1;                // anchor point of edge (2nd is given by mouse)

        private int myNextPointToSet;

        private bool myIsCurrentlyMillingLine;

        private double myShouldBeWidth_mm;

        private ViewController myView;

        /// <summary>The last result in manual mode</summary>
        protected double myLastMilledLineWidthInManualMode_mm = -1.0;
        private FormManualMillingWidth myFormManual;

        private bool myWasMouseMoverActive;

        private Point2D myStartPoint;
        private Point2D myOldStartPoint;
        private double myLineLength = 10.0;

        private Point2D endPoint
        {
            get
            {
                // Until a line is set through DefineLinePosition, the form's length and direction
                // win, and the line is vertical when no form exists. Once set, the stored length
                // and orientation are used.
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

                // Example: start (10,10) with length 10 gives end (20,10) when horizontal and
                // (10,20) when vertical.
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

            myLastMilledLineWidthInManualMode_mm = -1.0;
            executeClickAndMill();

            clearPresentations();
            Commit();
        }

        
        
        private void startCheckMillingWidth(Mode theMode)
        {
            Form theForm = UILogicController.MainFrame; // we use the mainframe as shared parent
            try
            {

                System.Action showForm = null;
                FunctionReturn theFunctionReturn = executePreWaitCheckMillingWidth(theMode);
                if ((theFunctionReturn == null) || (theFunctionReturn.Form == null)) return;

                bool theWaitForFormToClose = true;
                theFunctionReturn.Form.UpdateLabels();

                while (theWaitForFormToClose)
                {
                    // When the form was closed or disposed, for example while the user retries
                    // after an out-of-range offset, a new form is built on the UI thread from the
                    // stored measured width.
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
                    if (theMode == Mode.ChangeOffsetCylindrical)
                    {
                        // The handler field is a single delegate instance, so the same handler is
                        // attached to each new result form in cylindrical offset mode.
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

                    // Blocks in a message-pumping poll until the result form sets a DialogResult.
                    // DoEvents keeps the UI responsive, and the sleep keeps the loop from
                    // spinning.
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
                            // The third argument is wanted width minus the user's corrected width.
                            // The compensation is returned as a delta and is added to the active
                            // ramp offset below, not used in its place.
                            Result theResult = myMachine.ToolController.MillingDepthAdjuster.CalculateToolCompensation(theFunctionReturn.ToolShape, myShouldBeWidth_mm, (myShouldBeWidth_mm - theNewWidth_mm), out theNewOffsetOnRamp_mm);

                            if (theResult == Result.NoError)
                            {
                                // The new absolute offset is the old one plus the delta. Example:
                                // active 0.30 mm and delta -0.02 mm give 0.28 mm, which is then
                                // checked against the adjuster's range.
                                double theToolOffsetOnRamp_mm = myMachine.ToolController.ActiveToolOffsetOnRamp_mm + theNewOffsetOnRamp_mm;

                                if (isNewOffsetPossible(theToolOffsetOnRamp_mm))
                                {
                                    myMachine.ToolController.ActiveToolOffsetOnRamp_mm = theToolOffsetOnRamp_mm;

                                    if (myMachine.ToolController.CurrentlyLoadedTool != null)
                                    {
                                        myMachine.ToolController.CurrentlyLoadedTool.OffsetOnRamp = myMachine.ToolController.ActiveToolOffsetOnRamp_mm;

                                        // update tool instance
                                        UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.UpdateToolInstance(myMachine.ToolController.CurrentlyLoadedTool, ToolInstanceParams.ToolOffsetOnRamp);
                                        // save tool instance
                                        UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.Save();
                                    }
                                }
                                else
                                {
                                    // Error Message
                                    CProMessageBox.ShowDialogOn(theFunctionReturn.Form, TranslationController.tr("MSG_MEASUREMILL_TITLE", this), TranslationController.tr("MSG_VALUE_OUT_OF_RANGE", this), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    // An out-of-range offset is not saved. Resetting the dialog
                                    // result to None reopens the same result form, so the user can
                                    // enter another value.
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
                    // Runs on every exit, including a cancel or an early null return, so the next
                    // test line is placed beside the last one. It dereferences myFormManual, which
                    // must still be set at this point.
                    ShiftStartPoint(myFormManual.LineIsHorizontal);
                    drawMillingLine();

                    System.Action DisposeForm = null;

                    if (DisposeForm == null)
                    {
                        DisposeForm = disposeForm;
                    }
                    ThreadSafeAccess.InvokeIfRequired(theForm, DisposeForm);
                    // The manual form is disposed on the UI thread and dropped. startManual and
                    // createFormManualForCheckMillingWidth create a new one on the next run.
                    myFormManual = null;
                }
                finally
                {
                    // commit can also throw exceptions
                    Commit();
                }
            }
        }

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
        private void onPositionChanged(object theSender, Point3DEventArgs theArgs)
        {
            if (theArgs == null)
            {
                return;
            }

            Point2D thePoint2D = new Point2D(theArgs.X, theArgs.Y);
            // The first click, or a second click closer than MinDistance (5 mm) to the anchor,
            // restarts the edge at the new point. Only a second click at least 5 mm away mills.
            if ((myPoint1 == null) || (myNextPointToSet == 1) || (thePoint2D.DistanceTo(myPoint1) < MinDistance))
            {
                myPoint1 = thePoint2D;
                myPoint2 = null;
                clearPresentations();

                FormMeasureMillingWidth theForm = OperationView as FormMeasureMillingWidth;
                theForm.SetShouldBeWidth(0.0);            // set width to display
                theForm.SetIsWidth(0.0);
                drawPoint(theArgs.X, theArgs.Y, ref myDisplayedIDs[0]);
                myNextPointToSet = 2;
                return;
            }

            myNextPointToSet = 1;
            myPoint2 = thePoint2D;

            // draw presentations
            drawPoint(theArgs.X, theArgs.Y, ref myDisplayedIDs[2]);
            drawEdge(ref myDisplayedIDs[1]);

            // do the detection
            doMeasure();
        }

        
        /// <summary>
        /// This method is called from the framework to stop the operation.
        /// </summary>
        protected override void stopOperation()
        {
            if (!myWasMouseMoverActive)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = false;
            }
            UILogicController.InstanceRP.MachineControllerPritalio.MachiningPointClicked -= onPositionChanged;

            clearPresentations();

            FormMeasureMillingWidth theForm = OperationView as FormMeasureMillingWidth;
            theForm.DialogResult = DialogResult.Cancel;

            myIsCurrentlyMillingLine = false;

            if (myFormManual != null)
            {
                myFormManual.MillALinePressed -= onMillALinePressed;
                myFormManual.ChangeTheToolPressed -= onChangeTheToolPressed;
                myFormManual.LineLengthChanged -= onLineLengthChanged;
                myFormManual.LineDirectionChanged -= onLineDirectionChanged;
                myFormManual = null;
            }
        }

        private bool checkStartPoint(out bool theCollidesWithJob)
        {
            if (myStartPoint == null)
            {
                theCollidesWithJob = false;
                return false;
            }

            // Redraws first, so the user sees the line being checked even when the check fails.
            drawMillingLine();
            Rect2D materialArea = UILogicController.InstanceRP.MachineProcessing.ActualMaterialArea;
            // Both end points must lie inside the actual material area, borders included. A null
            // area counts as failure, with no job collision reported.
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
            IList<BaseDescriptorObject> tpp = OperationUtilities.GetToolpathProjects();
            theCollidesWithJob = false;
            if ((tpp != null) && (tpp.Count > 0))
            {
                foreach (BaseDescriptorObject theTPP in tpp)
                {
                    if (theTPP != null)
                    {
                        int theProjectID = theTPP.ID;
                        IList<double> theBoundingBox = UILogicController.InstanceRP.PlacementController.GetBoundingBox(theProjectID);
                        if (theBoundingBox != null && theBoundingBox.Count >= 4)
                        {
                            Rect2D theTestRect;

                            // A fifth non-zero entry is treated as a rotation angle. The line end
                            // points are rotated by the negative angle about the box centre, so
                            // they can be compared with the unrotated box from entries 0 to 3.
                            if (theBoundingBox.Count >= 5 && Math.Abs(theBoundingBox[4]) > 0.001)
                            {
                                // it seems that the bb is rotated:
                                // approach: create rotation matrix for the index [4] value rotation,
                                // rotate two points from the bb and create a new bounding box
                                // Get index [4] from boundbox / it seems to be a rotation index
                                CAAManager.RotationAlgorithm theRotationAlg = new CAAManager.RotationAlgorithm();
                                theRotationAlg.Angle_Rad = -theBoundingBox[4];
                                theRotationAlg.UseOffset = true;
                                theRotationAlg.OffsetX = 0.5 * (theBoundingBox[0] + theBoundingBox[2]);
                                theRotationAlg.OffsetY = 0.5 * (theBoundingBox[1] + theBoundingBox[3]);

                                // create 2 points and transform them
                                ICAADataPoint theOldValue = new CAAManager.CAADataPoint(new Point2D(myStartPoint.X, myStartPoint.Y));
                                ICAADataPoint theOldValue2 = new CAAManager.CAADataPoint(new Point2D(endPoint.X, endPoint.Y));
                                theRotationAlg.TransformSinglePoint(theOldValue);
                                theRotationAlg.TransformSinglePoint(theOldValue2);

                                theTestRect = new Rect2D(Math.Min(theOldValue.XNew_mm, theOldValue2.XNew_mm),
                                                    Math.Max(theOldValue.XNew_mm, theOldValue2.XNew_mm),
                                                    Math.Min(theOldValue.YNew_mm, theOldValue2.YNew_mm),
                                                    Math.Max(theOldValue.YNew_mm, theOldValue2.YNew_mm));
                            }
                            else
                            {
                                theTestRect = new Rect2D(Math.Min(myStartPoint.X, endPoint.X),
                                                         Math.Max(myStartPoint.X, endPoint.X),
                                                         Math.Min(myStartPoint.Y, endPoint.Y),
                                                         Math.Max(myStartPoint.Y, endPoint.Y));
                            }
                            // The test rectangle takes x-min, x-max, y-min, y-max, so the box is
                            // passed as entries 0, 2, 1, 3. The first overlap ends the search.
                            if (theTestRect.OverlapsWith(new Rect2D(theBoundingBox[0], theBoundingBox[2], theBoundingBox[1], theBoundingBox[3])))
                            {
                                theCollidesWithJob = true;
                                break;
                            }
                        }
                    }
                }
            }
            return true;
        }

        internal void ShiftStartPoint(bool theIsLineHorizontal)
        {
            // Shifts only when the current start point is within half the line spacing of the last
            // milled start, so a fresh click elsewhere is kept. Example: last start (10,10),
            // current (10,11), distance 1 <= 2.5, so a horizontal line moves to (10,16) and a
            // vertical one to (15,11).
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
                Point2D theEndPoint = endPoint;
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
        // distance of the line to the job
        private const double LinesOffset = 5.0;
        private Point2D myPoint2;          // save second point of edge

        /// <summary>A reference to the event handler</summary>
        EventHandler myMeasuredChangedHandler = null;

        private bool myIsLineDefined;
        private Orientation myLineOrientation;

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

            // Blocks until a manual form button sets a DialogResult. The pre and post steps are
            // marshalled to the UI thread when called from a worker.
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

        private FunctionReturn executePreWaitCheckMillingWidth(Mode theMode)
        {

            // When called from a worker thread, the whole method re-enters itself on the UI thread
            // through Invoke. Anything other than a FunctionReturn coming back is treated as an
            // abort.
            if (UILogicController.MainFrame.InvokeRequired)
            {
                // must use delegates to safe modify ui objects (accross threads)
                Func<Mode, FunctionReturn> func = executePreWaitCheckMillingWidth;
                object newForm = UILogicController.MainFrame.Invoke(func, theMode);
                if (newForm is FunctionReturn) return (FunctionReturn) newForm;
                else return null;
            }

            FunctionReturn theFunctionReturn = new FunctionReturn();

            createFormManualForCheckMillingWidth();

            // A line given through DefineLinePosition skips the interactive placement dialog and
            // is milled at once.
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

            if (collidesWithJob)
            {
                DialogResult theResult2 = myMessages.ErrIgnoreAbort(TranslationController.tr("MSG_COLLIDES_WITH_JOB", this));
                if (theResult2 != DialogResult.Ignore)
                {
                    return null;
                }
            }

            // This guard stops a second milling run while one is in progress. Cover monitoring and
            // the flag are reset in the finally block whatever the outcome.
            if (myIsCurrentlyMillingLine)
            {
                myMessages.ErrAbort(TranslationController.tr("ALREADY_ACTIVE", this));
                return null;
            }

            myIsCurrentlyMillingLine = true;
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
            try
            {

                System.Action showForm = null;

                myToolModel = UILogicController.InstanceRP.ProcessDatas.ToolModel;

                ToolShapeType theCurrentToolShape = ToolShapeType.UnknownShape;

                if (myMachine.ToolController.CurrentlyLoadedTool == null)
                {
                    myShouldBeWidth_mm = 0.0;
                }
                else
                {
                    myShouldBeWidth_mm = myMachine.ToolController.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter;
                    theCurrentToolShape = myMachine.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle;
                }

                if (theCurrentToolShape == ToolShapeType.UnknownShape)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_INFO, TranslationController.tr("MSG_TOOL_SHAPE_ANGLE_UNDEF", this));
                    return null;
                }

                bool endPointReached = false;
                double theMeasuredWidth_mm;

                Result theResult = Result.NoError;
                // Only 30 and 45 degree cutters are milled and measured through the scale coupler.
                // All other shapes are milled without measuring.
                if (theCurrentToolShape == ToolShapeType.CutterShape30 || theCurrentToolShape == ToolShapeType.CutterShape45)
                {
                    // do milling via scale coupler
                    theResult = myMachine.Milling.MillLineAndMeasureWidth(myStartPoint, endPoint, out endPointReached, out theMeasuredWidth_mm);
                }
                else
                {
                    if (myMachine.ApplicationMode != ApplicationMode.Simulation)
                    {
                        // Fast stop is enabled only on a real machine, but it is always switched
                        // off below.
                        myMachine.Cover.SwitchFastStop(true);
                    }

                    // do milling
                    theResult = myMachine.Milling.MillLine(myStartPoint, endPoint);

                    // stop milling
                    if (theResult == Result.NoError)
                    {
                        // Each later step runs only when the previous one returned NoError, so the
                        // first error is kept in theResult.
                        theResult = myMachine.SpindleMotor.SwitchOff(false, false);
                    }

                    // lift up head
                    if (theResult == Result.NoError)
                    {
                        theResult = myMachine.Movement.MoveToPause();
                    }

                    myMachine.Cover.SwitchFastStop(false);

                    // Tools milled without the scale coupler give no measurement, so the measured
                    // width stays zero and the form proposes no correction until the user enters a
                    // value.
                    theMeasuredWidth_mm = 0.0;
                    // For non-V tools the wanted width comes from the adjusted depth value when
                    // one is set. Otherwise it falls back to 0.1 mm, possibly replaced by the
                    // derived cylindrical value, and then raised by the surface thickness if one
                    // is specified.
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
                        if (myMachine.PritalioSettings.Material.Material_SurfaceThickness_mmSpecified)
                        {
                            myShouldBeWidth_mm += myMachine.PritalioSettings.Material.Material_SurfaceThickness_mm;
                        }
                    }
                }

                // Remembers where this line started, so ShiftStartPoint can move the next line off
                // it.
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
                // SCALES_UNREACABLE still opens the result form with width 0, so the user can
                // enter the width by hand. Other errors only post a message and return a null
                // form, which ends startCheckMillingWidth.
                if ((theResult == Result.NoError) || (theResult == Result.SCALES_UNREACABLE))
                {
                    // safe set new form in gui thread
                    System.Action CreateForm = null;
                    Form parentForm = UILogicController.MainFrame;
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

                theFunctionReturn.Form = resultForm;
                theFunctionReturn.MeasuredWidth_mm = theMeasuredWidth_mm;
                theFunctionReturn.ToolShape = theCurrentToolShape;
                return theFunctionReturn;
            }
            finally
            {
                // The machine is synchronized and the busy flags are cleared even on an early
                // return or an exception.
                myMachine.SynchronizeMachine();
                myIsCurrentlyMillingLine = false;

                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
            }
        }

        private FormCheckMillingWidthResult createCheckMillingWidthForm(double aMeasuredWidth_mm, Mode theMode)
        {
            FormCheckMillingWidthResult theForm = new FormCheckMillingWidthResult();
            theForm.WantedWidth_mm = myShouldBeWidth_mm;
            theForm.MeasuredWidth_mm = aMeasuredWidth_mm;
            // Widths below 0.001 mm are treated as not measured, so the proposed correction is 0
            // rather than the full nominal width.
            if (aMeasuredWidth_mm >= 0.001)
            {
                // Example: wanted 0.20 mm and measured 0.23 mm give a proposed correction of -0.03
                // mm.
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

        
        
        private void drawEdge(ref int thePrsID)
        {
            if (myDisplayer == null) return;
            if (BaseModel.InvalidID != thePrsID)
            {
                myDisplayer.EraseEdge(thePrsID);
            }
            // The edge joins the presentations in slots 0 and 2, so both points must be drawn
            // before drawEdge.
            thePrsID = myDisplayer.DisplayEdge(myDisplayedIDs[0], myDisplayedIDs[2], PointColor);

            myDisplayer.UpdateView();
        }

        private void drawPoint(double theX, double theY, ref int thePrsID)
        {
            if (myDisplayer == null) return;
            if (BaseModel.InvalidID != thePrsID)
            {
                myDisplayer.ErasePoint(thePrsID);
                // An existing point is erased and repositioned instead of recreated, so its
                // presentation ID stays valid.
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
        
        private void doMeasure()
        {
            Point2D thePoint1 = new Point2D(myPoint1.X, myPoint1.Y);
            Point2D thePoint2 = new Point2D(myPoint2.X, myPoint2.Y);

            // Repeats the 5 mm rule for callers that reach doMeasure directly.
            if (thePoint1.DistanceTo(thePoint2) < MinDistance)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("MSG_DISTANCE_BETWEEN_THE_POINTS_IS_LESS_THAN_5MM", this));
                return;
            }

            FormMeasureMillingWidth theForm = OperationView as FormMeasureMillingWidth;
            int theCurrentTool = theForm.GetCurrentTool();
            if (BaseModel.InvalidID != theCurrentTool)
            {
                double theDiameter = myToolModel.GetToolDiameter(theCurrentTool);
                string theClassID = myToolModel.GetClassID(theCurrentTool);

                IOperationController theOpController = UILogicController.OperationStack.GetOperation(27);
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
                        // The first point becomes the old start, which ShiftStartPoint compares
                        // against.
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
                    myMachine.SynchronizeMachine();
                    myIsCurrentlyMillingLine = false;
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
                }
            }
        }
        
        
        private void clearPresentations()
        {
            // Erases by the stored IDs without resetting them, and drawPoint later reuses those
            // IDs through SetPoint.
            if ((myDisplayer == null) || (myView == null)) return;
            if (BaseModel.InvalidID != myDisplayedIDs[0]) myDisplayer.ErasePoint(myDisplayedIDs[0]);
            if (BaseModel.InvalidID != myDisplayedIDs[1]) myDisplayer.EraseEdge(myDisplayedIDs[1]);
            if (BaseModel.InvalidID != myDisplayedIDs[2]) myDisplayer.ErasePoint(myDisplayedIDs[2]);
            myDisplayer.UpdateView();
        }

        private void onChangeTheToolPressed(object theSender, EventArgs theArgs)
        {
            ToolInstance theTool = myMachine.ToolController.CurrentlyLoadedTool;
            if (theTool == null) return;
            ToolControllerUtility.MoveToManualToolExchangePosition(myMachine);

            myLastMilledLineWidthInManualMode_mm = -1.0;
            myFormManual.LastMeasurementResult_mm = myLastMilledLineWidthInManualMode_mm;
        }

        private void onMillALinePressed(object theSender, EventArgs theArgs)
        {
            if ((myFormManual != null) && (!myFormManual.IsDisposed))
            {
                // Busy is cleared in finally, but only if the form still exists after milling.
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

        private void disposeForm()
        {
            if (myFormManual != null) { myFormManual.Dispose(); }
            clearPresentations();
        }

        private void executePostClickAndMill()
        {
            myFormManual.Hide();

            if (!myWasMouseMoverActive)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = false;
            }
            // Restores the operating flag and mouse-mover state saved in executePreClickAndMill.
            // It must run after every executePreClickAndMill, or the click handler stays
            // subscribed.
            UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating = myIsMachineOperatingState;
            UILogicController.InstanceRP.MachineControllerPritalio.MachiningPointClicked -= onPositionChangedManual;
        }

        private void executePreClickAndMill()
        {
            myToolModel = UILogicController.InstanceRP.ProcessDatas.ToolModel;

            if (myMachine.ToolController.CurrentlyLoadedTool == null)
            {
                myFormManual.LineWdth = 0.0;
            }
            else
            {
                myFormManual.LineWdth = myMachine.ToolController.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter;
            }

            myWasMouseMoverActive = UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive;

            if (!myWasMouseMoverActive)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = true;
            }

            myIsMachineOperatingState = UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating;
            // Machine operating is cleared while the user places the line, and the saved state is
            // restored in executePostClickAndMill.
            UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating = false;
            UILogicController.InstanceRP.MachineControllerPritalio.MachiningPointClicked += onPositionChangedManual;

            // A missing start point, or one with a negative coordinate, falls back to (10,10). A
            // start outside a non-empty material rectangle is then moved to its minimum corner.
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

            UILogicController.InstanceRP.MachineControllerPritalio.MoveToAbsPos(new Point3D(myStartPoint.X, myStartPoint.Y, 0.0));

            if (myMachine.Head.IsHeadAvailableForMachine(HeadTypes.MicroFrezsWithGP))
            {
                myFormManual.LastMeasurementResult_mm = myLastMilledLineWidthInManualMode_mm;
            }

            myFormManual.Show(UILogicController.MainFrame);
            // Reset after Show, so that a result left over from an earlier use does not end the
            // wait loop at once.
            myFormManual.DialogResult = DialogResult.None;
        }

        private void createFormManualForCheckMillingWidth()
        {
            myFormManual = new FormManualMillingWidth(true);
            myFormManual.MillALinePressed += onCheckMillingWidthMillALinePressed;
            myFormManual.LineLengthChanged += onLineLengthChanged;
            myFormManual.LineDirectionChanged += onLineDirectionChanged;
            myFormManual.ChangeTheToolPressed += onCheckMillingWidthChangeTheToolPressed;
        }
        private bool myIsMachineOperatingState;

        private void onCheckMillingWidthChangeTheToolPressed(object sender, EventArgs e)
        {
            myFormManual.DialogResult = DialogResult.Cancel;
        }

        private void onCheckMillingWidthMillALinePressed(object sender, EventArgs e)
        {
            myFormManual.DialogResult = DialogResult.OK;
        }

        private void onPositionChangedManual(object theSender, Point3DEventArgs theArgs)
        {
            Point2D theOldStartPoint = myStartPoint;

            myStartPoint = new Point2D(theArgs.X, theArgs.Y);
            Rect2D materialRect = UILogicController.InstanceRP.MachineControllerPritalio.MaterialRectangle;
            if ((materialRect != null) && (!materialRect.IsVoid()))
            {
                // Both the start point and the resulting end point must lie in the material
                // rectangle and then in the working area. Otherwise the previous start point is
                // restored.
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
        public Color PointColor { get; set; }
        public double PointSize { get; set; }
        public MarkerType PointMarker { get; set; }
        /// <summary>
        /// Displayer and view are cleared first, so they stay null unless exactly one 3D view
        /// exists and it is a ViewController.
        /// </summary>
        void initHotPointDisplayer()
        {
            myView = null;
            myDisplayer = null;
            IList<IDisplayView> displayViews = DisplayController.DisplayViews(ViewType.Any3D);
            if (displayViews != null && displayViews.Count == 1)
            {
                if (displayViews[0] is ViewController)
                {
                    myView = displayViews[0] as ViewController;
                    myDisplayer = new HotPointDisplayer((ViewController)myView);
                }
            }
        }

        #region Object update

        /// <summary>
        /// Entry point to the command
        /// </summary>
        protected override void startOperation()
        {
            // Read straight from the machine logic controller, before the null check on myMachine
            // below, so a missing Machine fails here rather than at the guarded check.
            isManual60DegMode = myMachineLogicController.Machine.MachineSettings.IsManual60DegMode;
            myIsCurrentlyMillingLine = false;
            myMachine = myMachineLogicController.Machine;

            if (myMachine == null || !myMachine.IsConnected)
            {
                RaiseContextMessage(new OperationContextEventArgs(CoreResources.GetString("ERR_NO_MACHINE"), MSG_TYPE.ERR_MACHINE));
                endOperation();
                return;
            }

            bool isToolAllowed = false;
            if (myMachine != null && myMachine.SpindleMotor != null && myMachine.SpindleMotor.Tool != null)
                isToolAllowed = IsToolTypeAllowed(myMachine.SpindleMotor.Tool.ToolClass, myMachine);

            if (!isToolAllowed)
            {
                RaiseContextMessage(new OperationContextEventArgs(Resources.ToolTypeNotAllowed, MSG_TYPE.INF_GENERALTASKSET));
                endOperation();
                return;
            }

            if (Utility.IsFullscreenMode)
            {
                MessageBox.Show(Resources.LongOperationInFullscreen, Resources.Warning);
                endOperation();
                return;
            }

            // Any depth process mode other than None means another depth process is active, so the
            // width check ends without a message.
            if (myMachineLogicController.GetDepthProcessMode(DepthProcessMode.None) != DepthProcessMode.None)
            {
                endOperation();
                return;
            }

            if (myMachine.SpindleMotor.Tool == null)
            {
                endOperation();
                return;
            }

            if (myMachine.IsInitialized)
                SyreDex.SetState(1049, 1003201);
            else
                SyreDex.ResetState(1049);

            // A non-null parameter means this operation was re-entered (from the tool magazine, or
            // as a string command) rather than started fresh, and it takes the shortcut branch
            // below.
            object theObject = myParameters.GetLastParameter();
            Utility.Controllers.Selection.Clear();

            if (theObject != null)
            {
                if (theObject is OperationToolMagazin || theObject is string)
                {
                    // return from magazin
                    myMachine.MachiningData.MillingWidthData.Offset = -1.0;
                    myMachine.SpindleMotor.RefreshTool(myMachine.SpindleMotor.Tool);

                    Mode theMode = Mode.ChangeOffset;
                    if (myMachine.SpindleMotor.Tool.ToolClass.ShapeType == ToolShapeType.Cylindrical)
                    {
                        theMode = Mode.ChangeOffsetCylindrical;
                        MillingDepthAdjuster theAdjuster = (MillingDepthAdjuster)myMachine.SpindleMotor.DepthAdjuster;
                        if (theAdjuster.IsActive)
                        {
                            double theCompensation;
                            // With an active depth adjuster, a cylindrical tool needs a
                            // compensation first, computed with the fixed arguments 0.2 and 0.1;
                            // if it fails the width check is not started.
                            Result theResult = theAdjuster.CalculateToolCompensation(ToolShapeType.Cylindrical, 0.2, 0.1, out theCompensation);
                            if (theResult != Result.Ok)
                            {
                                RaiseContextMessage(new OperationContextEventArgs(Resources.ToolCompensationFailed, MSG_TYPE.ERR_MACHINE));
                                endOperation();
                                return;
                            }
                        }
                    }

                    // Equals on an object compares the string value, so only the exact parameter
                    // "FineAdjustment" selects fine adjustment; any other string or a magazine
                    // operation keeps the change-offset mode.
                    if (theObject.Equals("FineAdjustment"))
                        theMode = Mode.FineAdjustment;

                    startCheckMillingWidth(theMode);
                }

                // This branch returns without opening the measuring window or setting up the hot
                // point displayer.
                myMachine.SpindleMotor.RefreshTool(myMachine.SpindleMotor.Tool);
                return;
            }

            // A tool with at least 1.0 of used length gets a warning; pressing OK ends the
            // operation, and only Cancel goes on with the measurement.
            if (myMachine.SpindleMotor.Tool.UsedLength >= 1.0)
            {
                if (MessageBoxEx.Show(Utility.MainFrame,
                    Resources.UsedToolQuestion, Resources.UsedToolCaption,
                    CoreResources.GetString("BTN_OK"), CoreResources.GetString("BTN_CANCEL"),
                    MessageBoxIcon.None) == DialogResult.OK)
                {
                    endOperation();
                    return;
                }
            }

            // The displayer is created lazily and only when exactly one 3D view exists; without it
            // no measuring points can be shown, so the operation ends.
            if (myDisplayer == null || myMachine == null)
            {
                initHotPointDisplayer();
                if (myDisplayer == null)
                {
                    RaiseContextMessage(new OperationContextEventArgs(Resources.NoHotPointDisplayer, MSG_TYPE.ERR_MACHINE));
                    endOperation();
                    return;
                }
            }

            FormMainFrame theMainFrame = (FormMainFrame)Utility.MainFrame;
            TabWindow theTab = (TabWindow)theMainFrame.MeasureWindow;
            if (theTab.IsOpen)
                theTab.Activate();
            else
                theTab.Open(WindowOpenMethod.OnScreenActivate);

            // -1 marks each of the three displayed point slots as empty before any new point is
            // drawn.
            myDisplayedIDs[0] = -1;
            myDisplayedIDs[1] = -1;
            myDisplayedIDs[2] = -1;
            myMachine.SpindleMotor.RefreshTool(myMachine.SpindleMotor.Tool);

            // An automatic check needs a SubMin head with an available depth adjuster; other
            // machines fall back to the manual procedure.
            if (myMachine.HeadType.HasFlag(HeadTypes.SubMinHead) && myMachine.SpindleMotor.DepthAdjuster.IsAvailable)
            {
                Mode theMode = Mode.CheckWidth;
                if (myMachine.SpindleMotor.Tool.ToolClass.ShapeType == ToolShapeType.Cylindrical)
                    theMode = Mode.CheckCylindrical;
                startCheckMillingWidth(theMode);
            }
            else
            {
                startManual();
            }

            myMachine.SpindleMotor.RefreshTool(myMachine.SpindleMotor.Tool);
        }
        #endregion Object update

        #region Misc

        /// <summary>
        /// Check if the current tool type is appropriate for this operation.
        /// </summary>
        /// <param name="theToolClass">Tool class which should be checked</param>
        /// <param name="thePritalio">Pritalio on which the operation should be performed</param>
        /// <returns>True if the tool is appropriate</returns>
        internal static bool IsToolTypeAllowed(object theToolClass, object thePritalio)
        {
            if (theToolClass == null)
                return false;

            return IsToolTypeAllowed(theToolClass.GetType());
        }

        void startAutomatic()
        {
            // Only library tools whose type passes the same check as the spindle tool are offered
            // in the form's list.
            IList<ToolClass> theToolList = new List<ToolClass>();
            foreach (ToolClass theTool in OperationTools.LibraryTools)
            {
                if (IsToolTypeAllowed(theTool.GetType()))
                    theToolList.Add(theTool);
            }
            myToolModel = myMachine.MachiningData.ToolModelData;
            IList<ToolDescriptorObject> theDesctriptors = ((ToolModel)myToolModel).Tools(theToolList);
            if (theDesctriptors == null || theDesctriptors.Count == 0)
            {
                RaiseContextMessage(new OperationContextEventArgs(Resources.NoRoundTool, MSG_TYPE.ERR_MACHINE));
                endOperation();
                return;
            }
            ToolDescriptorObject[] theList = new ToolDescriptorObject[theDesctriptors.Count];
            theDesctriptors.CopyTo(theList, 0);
            FormMeasureMillingWidth theForm = OperationForm as FormMeasureMillingWidth;
            theForm.setList(theList);
            theForm.CorrectionWidth = 0.0;
            theForm.MeasuredWidth = 0.0;

            // The previous mouse-mover state is kept so that it can be restored when measuring
            // ends.
            myWasMouseMoverActive = myMachineLogicController.IsMouseMoverActive;
            if (!myWasMouseMoverActive)
                myMachineLogicController.IsMouseMoverActive = true;
            myMachineLogicController.MachiningPointClicked += new EventHandler<Point4DEventArgs>(onPositionChanged);
            myPoint1 = null;
            // Clicked machining points fill the measuring points in order, starting with the
            // first.
            myNextPointToSet = 1;

            theForm.Show(Utility.MainFrame);
            // The form is modeless, so this loop pumps messages every 250 ms and returns only
            // after the form sets a DialogResult; the clicked-point handler keeps running during
            // the wait.
            theForm.DialogResult = DialogResult.None;
            while (theForm.DialogResult == DialogResult.None)
            {
                Application.DoEvents();
                Thread.Sleep(250);
            }
        }

        #endregion Misc

        public void SetParameter(object theParameter)
        {
            myParameters.AddParameter(theParameter);
        }
    }
}
