/*
 * Lets the user edit the breakout tab points of one contour routing object in the 2D view, then
 * writes them back through the algo model inside a transaction. The contour is chosen in the
 * dialog. onAlgoChanged hides that contour's toolpaths, draws its outline and shows each stored
 * breakout point as a marker; the marker's display ID is the key in myTempObjMap. Markers change
 * through mouse dragging or the dialog's add, remove and project actions, and each change sets
 * myModified. Apply passes all map values to SetBreakOutTabs. Suspend detaches the view handlers
 * and clears the markers; resume attaches the handlers again and reloads through onAlgoChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;
using EventArgs = System.EventArgs;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Edit breakout tabs of PContourRouting
    /// </summary>
    partial class OperationEditBreakOutTabs : OperationTransaction, IObjectsCreator
    {
        // algo data model object
        private ContourRoutingAlgo myAlgoModel = null;

        // currently active edit break out tab algo object
        private int myEditObjID = BaseModel.InvalidID;

        // 2d view
        private ViewController myView = null;

        // our displayer class for points
        private HotPointDisplayer myDisplayer = null;

        // currently displayed outlines
        private IList<int> myOutlineIDs = null;

        // map for temp. created points
        private Dictionary<int, HotPoint> myTempObjMap = null;

        // currently active point
        private int myActivePointID = BaseModel.InvalidID;

        // modified state
        private bool myModified = false;

        // show toolpath state
        private bool myDisplayed = false;

        // just to avoid calling display and re-engaging for every algo object
        private bool myInit = true;

		// on point dragged handler
        private EventHandler<ClickEventArgs> myPointDraggedHandler = null;

		// on mouse down handler
        private MouseEventHandler myMouseDownHandler = null;

        // on mouse up handler
        private MouseEventHandler myMouseUpHandler = null;

        // on mouse move handler
        private MouseEventHandler myMouseMoveHandler = null;

        // dragging mode: if true, we are currently moving a point 
        private bool myDragging = false;

        //------
        // MyCtor
        //------
        /// <summary>
        /// standard ctor
        /// </summary>
        public OperationEditBreakOutTabs()
            : base((int)OperationID.EditBreakOutTabs)
        {
            // Both IDs start as invalid, so no contour is being edited and no marker is active
            // until a contour routing object is loaded.
            myEditObjID = BaseModel.InvalidID;
            myActivePointID = BaseModel.InvalidID;

			// create the algo object 
            myAlgoModel = new ContourRoutingAlgo(UILogicController.Document as OccDocument);

            // set up the default dialog
            var theDlg = new FormEditBreakOutTabs();
            // The dialog's actions reach this operation only through these four events; later code
            // casts OperationView back to FormEditBreakOutTabs and relies on this assignment.
            theDlg.ProjectPoint += onProjectPoint;
            theDlg.RemovePoint += onRemovePoint;
            theDlg.AddPoint += onAddPoint;
            theDlg.AlgoChanged += onAlgoChanged;

            OperationView = theDlg;

            // The keys are the display IDs returned by HotPointDisplayer and the values are the
            // HotPoint objects, so the map is both the lookup for picked markers and the point
            // list handed to SetBreakOutTabs on apply.
            myTempObjMap = new Dictionary<int, HotPoint>();

            // listener when document gets set
            UILogicController.Instance.DocumentSet += OnDocumentSet;

            // all our handler
            myMouseDownHandler = onMouseDown;
            // The handlers are stored in fields so that resumeOperation attaches, and
            // suspendOperation detaches, the same delegate instances.
            myPointDraggedHandler = OnPointDragged;
            myMouseUpHandler = onMouseUp;
            myMouseMoveHandler = onMouseMove;

            myDragging = false;

            OutlineColor = Color.LightGreen;
            OutlineLineWidth = 2;

            PointColor = Color.Red;
            PointSize = 10;
            PointMarker = MarkerType.Circle;
            ActivePointColor = Color.White;

            myDisplayed = false;
            // While myInit is true, onAlgoChanged returns at once, so filling and preselecting the
            // dialog in startOperation does not load or draw anything.
            myInit = true;
        }

        #region Properties

        /// <summary>
        /// Color of the displayed contour outline
        /// </summary>
        public Color OutlineColor { get; set; }

        /// <summary>
        /// Line width of the displayed contour outline
        /// </summary>
        public double OutlineLineWidth { get; set; }

        /// <summary>
        /// Color of a breakout tab point
        /// </summary>
        public Color PointColor { get; set; }

        /// <summary>
        /// Color of the active breakout tab point
        /// </summary>
        public Color ActivePointColor { get; set; }

        /// <summary>
        /// Size of a breakout tab point
        /// </summary>
        public double PointSize { get; set; }

        /// <summary>
        /// Marker of a breakout tab point
        /// </summary>
        public MarkerType PointMarker { get; set; }

        #endregion

        #region IObjectsCreator Member

        /// <summary>
        /// Occurs when new object(s) created.
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        #endregion

        #region Operation Overrides

        protected override void startOperation()
        {
            // Resetting the edited ID to -1 makes the first onAlgoChanged call treat the dialog's
            // selection as a new object and draw it.
            myEditObjID = -1;
            myDisplayed = false;
            myInit = true;
            myView = OperationUtilities.GetView2D();

            if (myView != null)
            {
                myDisplayer = new HotPointDisplayer(myView);
                // Without a 2D view, or without any contour routing object in the document, the
                // operation aborts; only the second case posts an info message.
                if (refillDataModelObjects())
                {
                    IList<int> lList = UILogicController.SelectionController.Selected(ViewType.View2D);
                    // Only a selection of exactly one object that is a contour routing algo
                    // preselects the dialog; any other selection leaves the dialog's own choice.
                    if (lList != null && lList.Count == 1 && myAlgoModel.IsContourRoutingAlgo(lList[0]))
                    {
                        // Preinit dialog for breakout tabs algo
                        initDialogWithAlgoObject(lList[0]);
                    }
                    // myInit must be cleared before resumeOperation, because resumeOperation calls
                    // onAlgoChanged, which does nothing while myInit is set.
                    myInit = false;
                    resumeOperation();
                    // Open the breakout tabs view
                    this.OperationView.ShowView((IWin32Window)UILogicController.MainFrame);
                }
                else
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, TranslationController.tr(StringTableClass.NO_CONTOUR_ROUTING_FOUND, this));
                    Abort();
                }
            }
            else
                Abort();
        }

        protected override void resumeOperation()
        {
            // Loading happens before the handlers are attached, so the markers exist before any
            // mouse event can pick them.
            onAlgoChanged(this, EventArgs.Empty);
            myView.VPort.MouseDown += myMouseDownHandler;
            myView.VPort.MouseMove += myMouseMoveHandler;
            myView.VPort.MouseUp += myMouseUpHandler;
            this.myView.PointDragged += myPointDraggedHandler;
            this.myView.ActivateExternalPointClickedHandler(true);
        }

        protected override void suspendOperation()
        {
            // This detaches exactly the handlers attached in resumeOperation, so picking and
            // dragging stop while the operation is suspended.
            this.myView.PointDragged -= myPointDraggedHandler;
            this.myView.VPort.MouseDown -= myMouseDownHandler;
            this.myView.VPort.MouseMove -= myMouseMoveHandler;
            this.myView.VPort.MouseUp -= myMouseUpHandler;
            this.myView.ActivateExternalPointClickedHandler(false);
            // Tabs and the outline are cleared when the operation is suspended; the edited object
            // is reset so that resumeOperation loads and redraws them through onAlgoChanged.
            clearBreakOutTabs(true, true);
            myEditObjID = -1;
            myDisplayed = false;
        }

        protected override void stopOperation()
        {
            // Handlers are detached whenever a view was obtained.
            if (myView != null)
            {
                suspendOperation();
                // Dropping the displayer and view after suspendOperation means a later start must
                // obtain them again in startOperation.
                myDisplayer = null;
                myView = null;
            }
        }

        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            // After a successful apply, the edited object's toolpaths are erased from the view
            // again. myDisplayed is recomputed, so a later clearBreakOutTabs only shows them if
            // some were visible.
            if (doApply())
                hideToolpaths();
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Applies all settings for current instance
        /// </summary>
        private bool doApply()
        {
            // Runs SetBreakOutTabs for the edited contour in a fresh transaction. On success it
            // commits and reports the created toolpaths; on failure or exception it rolls back.
            // The returned flag tells callers whether the apply succeeded.
            FormEditBreakOutTabs lToolView = this.OperationView as FormEditBreakOutTabs;
            if (this.hasOpenTransaction())
                this.abortTransaction(); // otherwise dialog is locked...
            this.openTransaction();

            bool lRet = false;
            string lErrorMessage = String.Empty;
            // The toolpath IDs before the change are kept so they can be compared with the IDs
            // after it, to find the toolpaths created by this apply.
            IList<int> lAllTools = this.myAlgoModel.GetToolpaths(this.myEditObjID);
            IList<int> lRemovedIDs = new List<int>();

            // Create profiler
            Profiler lProfiler = null;
            // The profiler times only the SetBreakOutTabs call; the elapsed ticks, converted to
            // milliseconds, appear in the success message.
            ProfilingController.Instance.CreateProfilerByName("SetBreakOutTabs", out lProfiler);
            lProfiler.StartMeasurement();
            try
            {
                List<HotPoint> lList = new List<HotPoint>(myTempObjMap.Values);
                // All current markers are passed, in the dictionary's enumeration order, together
                // with the dialog's remove-existing flag and gap width; removed toolpath IDs come
                // back through lRemovedIDs.
                lRet = this.myAlgoModel.SetBreakOutTabs(this.myEditObjID, lList, lToolView.IsRemoveExisting, out lRemovedIDs, lToolView.GapWidth);
                // The model's error message is read on every non-throwing call but is shown only
                // when lRet is false.
                lErrorMessage = ((BaseModel)this.myAlgoModel).ErrorMessage;
            }
            catch (Exception lEx)
            {
                lRet = false;
                // On an exception the exception message is posted and lErrorMessage stays empty,
                // so the failure branch below adds no second warning.
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_EXCEPTION, TranslationController.tr(StringTableClass.OPERATION_ERROR, this), lEx);
            }

            long lTime = lProfiler.StopMeasurement();
            string lTimeStr = Profiler.ConvertTicksToString(lTime, Profiler.MyTimeResolutionFormatInfo.Milliseconds);
            // The progress reset runs after both the success and the exception path.
            UILogicController.Progressable.Reset();

            if (lRet)
            {
                PhaseModel lPhaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
                // After the toolpaths change, every phase returned by GetPhases(true) whose
                // Technology value is 51 is re-sorted with PerformDefaultSorting.
                foreach (PhaseDescriptorObject lPhase in lPhaseModel.GetPhases(true))
                {
                    if (lPhase.Technology == 51)
                        lPhaseModel.PerformDefaultSorting(lPhase.ID);
                }

                IList<int> lIDs = this.myAlgoModel.GetToolpaths(this.myEditObjID);
                // lAdded is treated as the toolpaths created by this apply, and the removed
                // toolpaths are erased from the display before the report.
                IList<int> lAdded = ObjectsUtilities.Subtract(lIDs, lAllTools);
                UILogicController.DisplayController.EraseObjects(lRemovedIDs);

                if (lAdded != null && lAdded.Count > 0)
                {
                    if (NewObjectsCreated != null)
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(lAdded));
                    string lOperation;
                    // The count picks the wording: two added toolpaths select CUT_OPERATIONS, a
                    // single one selects CUT_OPERATION.
                    if (lAdded.Count > 1)
                        lOperation = TranslationController.tr(StringTableClass.CUT_OPERATIONS, this);
                    else
                        lOperation = TranslationController.tr(StringTableClass.CUT_OPERATION, this);
                    string lInfoMsg = TranslationController.format(StringTableClass.BREAK_OUTS_INITIALIZED, this, new object[] { UILogicController.Document.GetObjectName(this.myEditObjID), lAdded.Count, lOperation, lTimeStr });
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, lInfoMsg, lAdded);
                }
                else
                {
                    // When no toolpath was added, an error-type message naming the object is
                    // posted, yet the transaction is still committed below.
                    string lWarningMsg = TranslationController.format(StringTableClass.BREAK_OUT_TABS_CHANGED_WARNING, this, new object[] { UILogicController.Document.GetObjectName(this.myEditObjID) });
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, lWarningMsg, this.myEditObjID);
                }
                commitTransaction();
            }
            else
            {
                // Aborting discards everything SetBreakOutTabs changed, and the model's message,
                // if any, is posted as a warning.
                abortTransaction();
                if (!String.IsNullOrEmpty(lErrorMessage))
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, lErrorMessage);
            }
            return lRet;
        }

        /// <summary>
        /// Initializes current dialog according to specified ID of BreakOutTabs algo object
        /// </summary>
        private void initDialogWithAlgoObject(int theID)
        {
            // Invalid IDs and objects that are not contour routing algos leave the dialog's
            // current object and gap width unchanged.
            if (theID == -1)
                return;

            if (!this.myAlgoModel.IsContourRoutingAlgo(theID))
                return;

            FormEditBreakOutTabs lToolView = this.OperationView as FormEditBreakOutTabs;
            lToolView.AlgoObject = new BaseDescriptorObject(theID, UILogicController.Document.GetObjectName(theID));
            // The gap width shown is the object's stored value, or the tool-based fallback from
            // computeGapWidth.
            lToolView.GapWidth = computeGapWidth(theID);
        }

        private double computeGapWidth(int theID)
        {
            IDocument lDoc = UILogicController.Document;
            double lGapWidth = myAlgoModel.GetGapWidth(theID);
            // A stored gap width below 0.001 counts as unset and is replaced by half the tool
            // diameter; for example, a diameter of 8 gives 4.
            if (lGapWidth < 0.001)
            {
                int lTool = myAlgoModel.GetTool(theID);
                ToolModel lToolModel = new ToolModel(lDoc as OccDocument);
                lGapWidth = lToolModel.GetToolDiameter(lTool) / 2.0;
            }
            return lGapWidth;
        }

        /// <summary>
        /// Refills all data model objects
        /// </summary>
        private bool refillDataModelObjects()
        {
            // Fills the dialog's object list with every contour that is a contour routing algo.
            // The dialog gets null when there are none. The projected point is cleared and
            // remove-existing is turned on. startOperation aborts when the returned flag is false.
            FormEditBreakOutTabs lToolView = OperationView as FormEditBreakOutTabs;
            IDocument lDoc = UILogicController.Document;
            IList<BaseDescriptorObject> lList = new List<BaseDescriptorObject>();

            foreach (int lID in lDoc.GetObjects(ObjectType.Contour))
            {
                if (this.myAlgoModel.IsContourRoutingAlgo(lID))
                    lList.Add(new BaseDescriptorObject(lID, lDoc.GetObjectName(lID)));
            }
            BaseDescriptorObject[] lResult;
            if (lList.Count > 0)
            {
                lResult = new BaseDescriptorObject[lList.Count];
                lList.CopyTo(lResult, 0);
            }
            else
                lResult = null;
            lToolView.InitAlgoObjects(lResult);
            lToolView.ClearProjectedPoint();
            lToolView.IsRemoveExisting = true;

            return lList.Count > 0;
        }

        /// <summary>
        /// Is called when a breakout tabs algo set has been changed
        /// </summary>
        private void onAlgoChanged(object sender, EventArgs e)
        {
            // Calls made while the dialog is being initialised are ignored; see myInit.
            if (myInit)
                return;

            FormEditBreakOutTabs lToolView = this.OperationView as FormEditBreakOutTabs;
            int lNewID = -1;
            // The new ID stays -1 when the dialog has no descriptor or its object is not a contour
            // routing algo; such calls and repeats of the current ID change nothing.
            BaseDescriptorObject lDescriptor = lToolView.AlgoObject as BaseDescriptorObject;
            if (lDescriptor != null)
            {
                lNewID = lDescriptor.ID;
                if (!myAlgoModel.IsContourRoutingAlgo(lNewID))
                    lNewID = -1;
            }
            if (lNewID == -1 || myEditObjID == lNewID)
                return;

            // Switching away from a loaded object first asks about unsaved edits. Cancel puts the
            // dialog back on the old object and keeps the markers. Yes applies the edits. No
            // discards them.
            if (myEditObjID != -1)
            {
                bool lDisplayToolpaths = true;
                if (myModified)
                {
                    string lCaption = TranslationController.tr(StringTableClass.APPLICATION_CAPTION, this);
                    string lMessage = TranslationController.tr(StringTableClass.DO_YOU_REALLY_WANT_TO_EXIT_WINDOW, this);
                    System.Windows.Forms.DialogResult lRes = CProMessageBox.ShowDialog(lCaption, lMessage, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (lRes == DialogResult.Cancel)
                    {
                        initDialogWithAlgoObject(myEditObjID);
                        return;
                    }
                    // A successful apply has already hidden the old toolpaths again via
                    // hideToolpaths, so clearing must not redisplay them; a failed apply or No
                    // redisplays them if they were visible.
                    if (lRes == DialogResult.Yes && doApply())
                        lDisplayToolpaths = false;
                }
                // No view update here, because displayBreakOutTabs redraws right after.
                clearBreakOutTabs(false, lDisplayToolpaths);
            }

            myEditObjID = lNewID;
            initDialogWithAlgoObject(myEditObjID);
            displayBreakOutTabs();
        }

        private void displayBreakOutTabs()
        {
            // Hiding first records in myDisplayed whether any toolpath was visible, which
            // clearBreakOutTabs later uses to decide whether to show them again.
            this.hideToolpaths();
            myOutlineIDs = myAlgoModel.DisplayOutline(myEditObjID, this.myView, OutlineColor, OutlineLineWidth);
            // The first displayed point becomes active. With no stored points the ID stays -1, and
            // setActivePoint returns at once because no point is active after clearing.
            int lLastMainID = -1;
            IList<HotPoint> lPoints = myAlgoModel.GetBreakOutPoints(myEditObjID);
            if (lPoints != null && lPoints.Count > 0)
            {
                foreach (HotPoint lPoint in lPoints)
                {
                    int lID = displayPoint(lPoint, false);
                    if (lLastMainID == -1)
                        lLastMainID = lID;
                }
            }
            // The freshly loaded state counts as unmodified, so switching objects without edits
            // asks no question.
            myModified = false;
            setActivePoint(lLastMainID, false);
        }

        private void hideToolpaths()
        {
            IList<int> lToolpaths = this.myAlgoModel.GetToolpaths(myEditObjID);
            myDisplayed = false;
            // myDisplayed is set if at least one toolpath is visible; all of them are erased
            // either way.
            foreach (int lID in lToolpaths)
                if (myView.IsDisplayed(lID))
                {
                    myDisplayed = true;
                    break;
                }
            this.myView.EraseObjects(lToolpaths);
        }

        private int displayPoint(HotPoint thePoint, bool theHighlight)
        {
            // The third argument is 1.0 for a highlighted point and 0.0 otherwise, the same values
            // setActivePoint uses for active and inactive markers.
            int lID = this.myDisplayer.DisplayPoint(thePoint.Location.X, thePoint.Location.Y, theHighlight ? 1.0 : 0.0, PointColor, PointSize);
            // Dictionary.Add throws on a duplicate key, so each display ID returned by the
            // displayer must be new to the map.
            myTempObjMap.Add(lID, thePoint);
            this.myDisplayer.SetPointType(lID, PointMarker);
            return lID;
        }

        private void clearBreakOutTabs(bool theUpdate, bool theDisplayToolpaths)
        {
            // Markers, the map and the outline primitives are removed together, so the map never
            // refers to erased markers.
            myDisplayer.EraseAll();
            myTempObjMap.Clear();

            ViewController lView = this.myView;
            PrimitiveDisplayer lDisp = lView.DisplayerPrimitives;
            if (myOutlineIDs != null)
            {
                foreach (int lID in myOutlineIDs)
                    lDisp.ErasePrimitive(lID);
                myOutlineIDs.Clear();
            }

            this.myActivePointID = -1;

            // Toolpaths come back only when asked for and only if hideToolpaths found some of them
            // visible; otherwise they stay hidden.
            if (theDisplayToolpaths && myDisplayed)
            {
                IList<int> lToolpaths = this.myAlgoModel.GetToolpaths(myEditObjID);
                lView.Display(lToolpaths, -1, Color.Empty, (IProgressable)null);
            }

            // Callers that redraw immediately afterwards pass false to avoid an extra refresh.
            if (theUpdate)
            {
                myDisplayer.UpdateView();
                lView.UpdateView();
            }
        }

        private void setActivePoint(int theID, bool theForce)
        {
            // Without theForce, re-activating the already active ID does nothing; onRemovePoint
            // forces the call because both IDs can be -1 there.
            if (!theForce && myActivePointID == theID)
                return;

            // Reset last active point if any
            HotPoint lHotPoint = null;
            // The previous active marker returns to 0.0 and the normal color; its color is reset
            // even if it is no longer in the map.
            if (myActivePointID != -1)
            {
                if (myTempObjMap.ContainsKey(myActivePointID))
                {
                    lHotPoint = myTempObjMap[myActivePointID];
                    this.myDisplayer.SetPoint(myActivePointID, lHotPoint.Location.X, lHotPoint.Location.Y, 0.0);
                }
                myDisplayer.SetPointColor(myActivePointID, PointColor);
                myActivePointID = -1;
                lHotPoint = null;
            }

            // An ID not in the map, such as -1, leaves no point active, so the dialog's projected
            // point is cleared below.
            if (myTempObjMap.ContainsKey(theID))
            {
                myActivePointID = theID;
                lHotPoint = myTempObjMap[myActivePointID];
                myDisplayer.SetPoint(myActivePointID, lHotPoint.Location.X, lHotPoint.Location.Y, 1.0);
                myDisplayer.SetPointColor(myActivePointID, ActivePointColor);
            }
            myDisplayer.UpdateView();

            FormEditBreakOutTabs lToolView = this.OperationView as FormEditBreakOutTabs;
            if (lHotPoint != null)
                lToolView.SetProjectedPoint(lHotPoint.Location.X, lHotPoint.Location.Y);
            else
                lToolView.ClearProjectedPoint();
        }

        #endregion

        #region Event Hendlers

        /// <summary>
        /// Is called when a document has been set
        /// </summary>
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            // A null argument or a non-OccDocument gives the model a null document; the edited ID
            // is reset either way, so the next onAlgoChanged loads anew.
            OccDocument lDoc = null;
            if (args != null)
                lDoc = args.Document as OccDocument;
            ((BaseModel)myAlgoModel).Document = lDoc;
            myEditObjID = -1;
        }

        private void onProjectPoint(object sender, EventArgs e)
        {
            FormEditBreakOutTabs lToolView = this.OperationView as FormEditBreakOutTabs;
            // The dialog's coordinates are applied to the active marker only; with no active
            // marker the action does nothing.
            if (myTempObjMap.ContainsKey(myActivePointID))
                this.movePoint(myActivePointID, lToolView.PointX, lToolView.PointY);
        }

        private void movePoint(int theID, double theX, double theY)
        {
            if (theID != -1 && myTempObjMap.ContainsKey(theID))
            {
                double lX = theX;
                double lY = theY;
                // ComputeOutlinePoint changes lX and lY by reference to a point on the edited
                // outline. When it returns false, the marker, dialog and modified flag stay as
                // they were.
                if (myAlgoModel.ComputeOutlinePoint(myEditObjID, ref lX, ref lY))
                {
                    (myTempObjMap[myActivePointID]).Location.SetCoords(lX, lY);
                    // The moved marker is drawn at 1.0, matching the active-point highlight, and
                    // the dialog shows the projected coordinates rather than the requested ones.
                    myDisplayer.SetPoint(theID, lX, lY, 1.0);
                    myDisplayer.UpdateView();
                    FormEditBreakOutTabs lToolView = this.OperationView as FormEditBreakOutTabs;
                    lToolView.SetProjectedPoint(lX, lY);
                    myModified = true;
                }
            }
        }


        /// <summary>
        /// Is called when a new point shall be added
        /// </summary>
        private void onAddPoint(object sender, EventArgs e)
        {
            // The new point starts at the origin and is placed by ComputeOutlinePoint on the
            // edited outline; its return value is not checked here.
            double lX=0, lY=0;
            myAlgoModel.ComputeOutlinePoint(this.myEditObjID, ref lX, ref lY);
            HotPoint lHotPoint = new HotPoint(HotPointType.Point);
            lHotPoint.Location.SetCoords(lX, lY);
            // The new marker is drawn highlighted and made active, and setActivePoint turns the
            // previous active marker back to normal.
            int lID = displayPoint(lHotPoint, true);
            setActivePoint(lID, false);
            myModified = true;
        }

        /// <summary>
        /// Is called when a point shall be removed
        /// </summary>
        private void onRemovePoint(object sender, EventArgs e)
        {
            if (myActivePointID == -1)
                return;

            // Find the point to be activated after removal
            int lID = -1;
            int lFirstID = -1;
            bool lActiveFound = false;
            foreach (int lKey in myTempObjMap.Keys)
            {
                if (lFirstID == -1)
                    lFirstID = lKey; // the first one
                if (lActiveFound)
                {
                    lID = lKey; // the one following the active point
                    break;
                }
                if (lKey == myActivePointID)
                    lActiveFound = true;
            }
            // When the active marker is the only one, lFirstID equals it and lID stays -1, so no
            // marker is active after removal.
            if (lID == -1 && lFirstID != myActivePointID)
                lID = lFirstID;

            // Remove the point
            myDisplayer.ErasePoint(myActivePointID);
            myTempObjMap.Remove(myActivePointID);
            // Clearing the active ID before setActivePoint keeps it from restoring the erased
            // marker, and forcing the call clears the dialog's projected point even when lID is
            // -1.
            this.myActivePointID = -1;
            this.myModified = true;

            // update active point
            setActivePoint(lID, true);
        }

        
        /// <summary>
        /// Is called when the mouse moves
        /// </summary>
        private void onMouseMove(object sender, MouseEventArgs e)
        {
            // The cursor is not updated during a drag, so it keeps its current shape while a
            // marker is being moved.
            if (myDragging)
                return;
            if (!this.myView.VPort.Visible)
                return;

            int lZ;
            int lWorkingID = myDisplayer.GetPointPicked(this.myView.VPort, e.X, e.Y, out lZ);

            // A pick counts only when it hits one of our markers; other objects under the cursor
            // keep the default cursor.
            if (lWorkingID != -1 && myTempObjMap.ContainsKey(lWorkingID))
                this.myView.VPort.Cursor = Cursors.Hand;
            else
                this.myView.VPort.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Is called when the mouse button is pressed
        /// </summary>
        private void onMouseDown(object sender, MouseEventArgs e)
        {
            // Every press first ends any earlier drag; only a left click on one of our markers
            // starts a new one.
            myDragging = false;
            if (myView.VPort.Visible && e.Button == MouseButtons.Left)
            {
                int lZ;
                int lWorkingID = myDisplayer.GetPointPicked(this.myView.VPort, e.X, e.Y, out lZ);
                if (lWorkingID != -1 && myTempObjMap.ContainsKey(lWorkingID))
                {
                    // The picked marker becomes active before dragging starts, because
                    // OnPointDragged always moves the active marker.
                    setActivePoint(lWorkingID, false);
                    myDragging = true;
                }
            }
        }

        /// <summary>
        /// Is called when a point has been dragged
        /// </summary>
        private void OnPointDragged(object sender, ClickEventArgs args)
        {
            // Drag events move a marker only while a drag started by onMouseDown is running and
            // the active marker still exists.
            if (myDragging)
                if (myActivePointID != -1 && myTempObjMap.ContainsKey(myActivePointID))
                    this.movePoint(myActivePointID, args.X, args.Y);
        }

        /// <summary>
        /// Is called when the mouse button is released
        /// </summary>
        private void onMouseUp(object sender, MouseEventArgs e)
        {
           // Releasing any button ends the drag, so later PointDragged events no longer move
           // points.
           myDragging = false;
        }

        #endregion
    }
}
