using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.Extensions;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.Utility.TextOnPath;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
    /// this operation controls edit break out tabs process
    /// </summary>
	internal class OperationEditBreakOutTabs : OperationTransaction, IObjectsCreator
    {
        //------
        // MyConsts
        //------

        // default outline color
        public Color OutlineColor { get; set; }

        // default outline line width
        public double OutlineLineWidth { get; set; }

        // default point color
        public Color PointColor { get; set; }

        // default color of active point
        public Color ActivePointColor { get; set; }

        // default point size
        public double PointSize { get; set; }

        // default point marker type
        public int PointMarker { get; set; }

        //------
        // MyFields
        //------

        /// <summary>
        /// notifier for new created objects
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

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
        private Dictionary<int, HotPoint3D> myTempObjMap = null;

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
            : base(1076)
        {
            myEditObjID = BaseModel.InvalidID;
            myActivePointID = BaseModel.InvalidID;

			// create the algo object 
            myAlgoModel = new ContourRoutingAlgo(UILogicController.Document as OccDocument);

            // set up the default dialog
            var theDlg = new FormEditBreakOutTabs();
            theDlg.ProjectPoint += onProjectPoint;
            theDlg.RemovePoint += onRemovePoint;
            theDlg.AddPoint += onAddPoint;
            theDlg.AlgoChanged += onAlgoChanged;

            // OperationView must be set before any handler below casts it to FormEditBreakOutTabs.
            OperationView = theDlg;

            myTempObjMap = new Dictionary<int, HotPoint3D>();

            // listener when document gets set
            UILogicController.Instance.DocumentSet += OnDocumentSet;

            // all our handler
            myMouseDownHandler = onMouseDown;
            myPointDraggedHandler = OnPointDragged;
            myMouseUpHandler = onMouseUp;
            myMouseMoveHandler = onMouseMove;

            // No drag can be in progress until a left mouse-down picks a point.
            myDragging = false;

            OutlineColor = Color.LightGreen;
            OutlineLineWidth = 2;

            PointColor = Color.Red;
            PointSize = 10;
            PointMarker = HotPointDisplayer.MT_CIRCLE;
            ActivePointColor = Color.White;

            myDisplayed = false;
            myInit = true;
        }

        //------
        // MyMethods
        //------
        /// <summary>
        /// Document was set
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">Document event args</param>
        private void OnDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args)
        {
            OccDocument theDoc = null;

            // A missing argument leaves the algo model with a null document.
            if (args != null)
            {
                theDoc = args.Document as OccDocument;
            }

            // Object IDs belong to the previous document, so the edited object is forgotten when
            // the document changes.
            myAlgoModel.Document = theDoc;

            myEditObjID = BaseModel.InvalidID;
        }

		/// <summary>
        /// Starts the operation
        /// </summary>
        protected override void startOperation()
        {
            myEditObjID = BaseModel.InvalidID;
            myDisplayed = false;
            myInit = true;

            myView = OperationUtilities.GetView2D();
            if (myView == null)
            {
                //stop
                Abort();
                return;
            }

            myDisplayer = new HotPointDisplayer(myView);

            // now get the algo objects
            //----
            // get the break out tabs algo objects from the document
            if (!refillDataModelObjects())
            {
                // Without any contour routing algo in the document, the operation reports this and
                // stops.
                UILogicController.MessageController.AddMessage(MSG_TYPE.INF,
                    TranslationController.tr("MSG_NO_ALGO_FOUND", this));

                Abort();
                return;
            }

            // any break out tabs selected
            var sel = UILogicController.SelectionController.Selected(ViewType.VIEWTYPE_2D);
            // An object is preselected only when exactly one item is selected in 2D and it is a
            // contour routing algo.
            if (sel != null && sel.Count == 1 && myAlgoModel.IsContourRoutingAlgo(sel[0]))
            {
                initDialogWithAlgoObject(sel[0]);
            }

            // Must be cleared before resumeOperation, otherwise its call to onAlgoChanged would
            // return without displaying anything.
            myInit = false;

            resumeOperation();

            OperationView.ShowView(UILogicController.MainFrame);
        }

		/// <summary>
        /// Resume / reactivate the operation. This is necessary for some operations cascading each other in a CombinedOperation
        /// </summary>
        protected override void resumeOperation()
        {
            //----
            // update dialog displays
            onAlgoChanged(this, EventArgs.Empty);

            // The view's external point-click handling is enabled while this operation is active
            // and disabled again on suspend.
            myView.ActivateExternalPointClickedHandler(true);
            // point drags
            myView.PointDragged += myPointDraggedHandler;

            // 2D view mouse events
            myView.VPort.MouseDown += myMouseDownHandler;
            myView.VPort.MouseUp += myMouseUpHandler;
            myView.VPort.MouseMove += myMouseMoveHandler;
        }
            
		/// <summary>
        /// Suspend the operation: deactivate all our event handlers and settings. We will continue exact at this point later
        /// </summary>
        protected override void suspendOperation()
        {
            // The same delegate instances added in resumeOperation are removed here, so suspend
            // and resume can alternate without stacking handlers.
            myView.VPort.MouseDown -= myMouseDownHandler;
            myView.VPort.MouseUp -= myMouseUpHandler;
            myView.VPort.MouseMove -= myMouseMoveHandler;

            myView.PointDragged -= myPointDraggedHandler;

            myView.ActivateExternalPointClickedHandler(false);

            // clear MarkedPoints
            //----
            clearBreakOutTabs(true, true);
        }

		/// <summary>
        /// Stops the operation
        /// </summary>
        protected override void stopOperation()
        {
            // With no view, nothing is torn down here.
            if(myView == null)
                return;

            // suspendOperation detaches the view handlers and erases the markers and outline.
            // After that the displayer and view references are dropped.
            suspendOperation();

            myDisplayer = null;

            myView = null;
        }

        /// <summary>
        /// apply
        /// </summary>
        /// <param name="theSender">The sender</param>
        /// <param name="theArgs">Additional args</param>
        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            // Toolpaths are hidden again after a successful apply, because editing continues on
            // the same object.
            if (doApply())
                hideToolpaths();
        }

        /// <summary>
        /// apply
        /// </summary>
        private bool doApply()
        {
            var theDlg = OperationView as FormEditBreakOutTabs;

            // A transaction left open by an earlier attempt is rolled back, so each apply runs in
            // exactly one fresh transaction.
            if (hasOpenTransaction())
                abortTransaction();

            openTransaction();

            bool bIsOperationSuccess = false;
            string strErrorMsg = string.Empty;

            // get all the current tabs
            var theOldBreakOutTabs = myAlgoModel.GetToolpaths(myEditObjID);
            // This value is replaced by the out parameter of SetBreakOutTabs.
            IList<int> theNewBreakOutTabs = new List<int>();
                    
            // profiler
            Profiler theProfiler;
            ProfilingController.Instance.CreateProfilerByName("Edit break out tabs", out theProfiler);
            theProfiler.StartMeasurement();
            try
            {
                // this will call the algo object, which in turns generates its output
                bIsOperationSuccess = myAlgoModel.SetBreakOutTabs(myEditObjID,
                            HotPoint3D.ToHotPoint2D(new List<HotPoint3D>(myTempObjMap.Values)),
                            theDlg.IsRemoveExisting, out theNewBreakOutTabs);
                
                // The algorithm's own message is kept so it can be reported if the call returned
                // false.
                strErrorMsg = myAlgoModel.ErrorMessage;
            }
            catch (Exception e)
            {
                // After an exception the apply counts as failed, and the transaction is aborted
                // below.
                bIsOperationSuccess = false;

                UILogicController.MessageController.AddMessage(MSG_TYPE.EXC,
                    TranslationController.tr("MSG_EDIT_BREAK_OUT_TABS_FAILED_EXCEPTION_IN_THE_ALGORITHM", this), e);
            }

            long theDuration = theProfiler.StopMeasurement();
            string theDurationString = Profiler.ConvertTicksToString(theDuration, 
                Profiler.MyTimeResolutionFormatInfo.TRF_SECONDS);

            // The progress indicator is reset whatever the outcome, including after an exception.
            UILogicController.Progressable.Reset();

            if (bIsOperationSuccess)
            {
                // get the current tools and remove the diff between old and new tools for deletion
                var theCurBreakOutTabs = myAlgoModel.GetToolpaths(myEditObjID);
                // Toolpath IDs present now but not before the apply are the newly generated tabs.
                // For example, old {4,5} and current {4,5,9,10} gives {9,10}.
                var theDifferenceList = ObjectsUtilities.Subtract(theCurBreakOutTabs, theOldBreakOutTabs);

                // cleanup display before object deletion, otherwise we need a displaycontroller.updateview call
                UILogicController.DisplayController.EraseObjects(theNewBreakOutTabs);

                // No new IDs, even after a successful run, gives a warning instead of the success
                // message.
                if (theDifferenceList != null && theDifferenceList.Count > 0)
                {
                    // filter was successful: tell our overlying ui that we created new objects
                    if (NewObjectsCreated != null)
                    {
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(theDifferenceList));
                    }

                    // The singular or plural suffix is chosen by count, so 1 gives the single form
                    // and 2 or more the multiple form.
                    string theMultiSuffix = theDifferenceList.Count > 1
                        ? TranslationController.tr("MSG_SUFFIX_MULTIPLE", this)
                        : TranslationController.tr("MSG_SUFFIX_SINGLE", this);

                    // write message to the ui message window
                    //----
                    // The algorithm ${ALGO_INSTANCE_NAME} successfully generated ${dwbreakouttabs_creation_tool_no} break out tab${POSTFIX} in ${RUNTIME}.
                    // TRANSLATORS: the placeholders ${ALGO_INSTANCE_NAME}, {0} breakouttabs_creation_tool_no, ${POSTFIX}, RUNTIME will be replaced at 
                    // runtime with suitable values. Do not modify the placeholders ${...} and preserve their order.
                    string theMessage = string.Format(TranslationController.tr(
                        "MSG_ALGORITHM_SUCCESSFULLY_GENERATED_TOOLPATH", this),
                        UILogicController.Document.GetObjectName(myEditObjID),
                        theDifferenceList.Count,
                        theMultiSuffix,
                        theDurationString);

                    UILogicController.MessageController.AddMessage(
                        MSG_TYPE.INF, theMessage, theDifferenceList);
                }
                else
                {
                    // no new objects created at all

                    //----
                    // The algorithm ${ALGO_INSTANCE_NAME} did not generate any break out tab.
                    // TRANSLATORS: the placeholder ${ALGO_INSTANCE_NAME} will be replaced at runtime...
                    // with suitable values. Do not modify the placeholders ${...} and preserve their order.
                    string theMessage = string.Format(TranslationController.tr(
                        "MSG_ALGORITHM_DID_NOT_GENERATE_ANY_TOOLPATH", this),
                            UILogicController.Document.GetObjectName(myEditObjID));

                    UILogicController.MessageController.AddMessage(
                        MSG_TYPE.WRN, theMessage, myEditObjID);
                }

                // The transaction is committed only on success; every failure path rolls it back.
                commitTransaction();
            }
            else
            {
                abortTransaction();

                // pritalio algorithm failed.

                //----
                // the algorithm provides a detailed error message
                if (!string.IsNullOrEmpty(strErrorMsg))
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.ERR, strErrorMsg);
                }
            }
            return bIsOperationSuccess;
        }

        /// <summary>
        /// init dialog with the selected algo object
        /// </summary>
        private void initDialogWithAlgoObject(int theID)
        {
            var theDlg = OperationView as FormEditBreakOutTabs;

            if (theID == BaseModel.InvalidID || !myAlgoModel.IsContourRoutingAlgo(theID))
                return;

            //---
            theDlg.AlgoObject = new BaseDescriptorObject(theID, UILogicController.Document.GetObjectName(theID));
        }
		
		/// <summary>
        /// Refill algo objects in this operations dialog
        ///	Returns true/false if error or not
        /// </summary>
        private bool refillDataModelObjects()
        {
            var theDlg = OperationView as FormEditBreakOutTabs;

            IDocument theDoc = UILogicController.Document;

            IList<BaseDescriptorObject> theBODs = new List<BaseDescriptorObject>();

            // get all the contour routing algo objects
            foreach (int theID in theDoc.GetObjects(ObjectType.OT_ALGO))
            {
                if (myAlgoModel.IsContourRoutingAlgo(theID))
                {
                    theBODs.Add(new BaseDescriptorObject(theID, theDoc.GetObjectName(theID)));
                }
            }

            BaseDescriptorObject[] theBodArray = null;
            // With no algo objects the dialog receives null instead of an empty array.
            if (theBODs.Count > 0)
            {
                theBodArray = new BaseDescriptorObject[theBODs.Count];
                theBODs.CopyTo(theBodArray, 0);
            }

            theDlg.InitAlgoObjects(theBodArray);

            //---
            theDlg.ClearProjectedPoint();

            // default
            //----
            theDlg.IsRemoveExisting = true;

            return (theBODs.Count > 0);
        }

        /// <summary>
        /// Algo object changed
        /// </summary>
        private void onAlgoChanged(object sender, EventArgs e)
        {
            // During startOperation the dialog is filled and may raise AlgoChanged. Those calls
            // are ignored until myInit is cleared, and resumeOperation then runs this method once
            // on its own.
            if (myInit)
                return;

            var theDlg = OperationView as FormEditBreakOutTabs;

            int theID = BaseModel.InvalidID;
            if (theDlg.AlgoObject != null && theDlg.AlgoObject is BaseDescriptorObject)
                theID = (theDlg.AlgoObject as BaseDescriptorObject).ID;

            // new edit break out tab?
            if (theID == BaseModel.InvalidID || theID == myEditObjID || !myAlgoModel.IsContourRoutingAlgo(theID))
                return;

            // hmm: we're still doing something with the current one, lets make sure...
            if (myEditObjID != BaseModel.InvalidID)
            {
                bool clearToolpaths = true;
                if (myModified)
                {
                    string theTitle = TranslationController.tr("FRM_SAVE", this);
                    string theText = TranslationController.tr("MSG_SAVE_CHANGES", this);

                    DialogResult theResult = CoreResources.Forms.CProMessageBox.ShowDialog(
                        theTitle, theText, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (theResult == DialogResult.Cancel)
                    {
                        // Cancel keeps editing the current object: the dialog selection is put
                        // back. Any AlgoChanged this raises returns early, because the ID equals
                        // myEditObjID.
                        initDialogWithAlgoObject(myEditObjID);
                        return;
                    }

                    if (theResult == DialogResult.Yes)
                    {
                        // A successful apply has already rebuilt the toolpaths, so they are only
                        // shown again when the apply failed or was not wanted.
                        clearToolpaths = !doApply();
                    }
                }

                // remove the old tool
                clearBreakOutTabs(false, clearToolpaths);
            }

            myEditObjID = theID;

            displayBreakOutTabs();
        }

        /// <summary>
        /// Display the algo and fill the dialog accordingly
        /// </summary>
        private void displayBreakOutTabs()
        {
            // Existing toolpaths are hidden while the tabs are edited; myDisplayed remembers
            // whether they were visible.
            hideToolpaths();

            // display outline
            myOutlineIDs = myAlgoModel.DisplayOutline(
                myEditObjID, myView, OutlineColor, OutlineLineWidth);

            // display break out tabs
            int theFirstPointID = BaseModel.InvalidID;
            var theBreakOutTabs = myAlgoModel.GetBreakOutPoints(myEditObjID);
            if (theBreakOutTabs != null && theBreakOutTabs.Count > 0)
            {
                HotPoint3D theInputPoint = null;
                int theID;

                foreach (var mp in theBreakOutTabs)
                {
                    theInputPoint = new HotPoint3D(mp.Type);
                    theInputPoint.Location = new Point3D(mp.Location.X, mp.Location.Y, 0);

                    theID = displayPoint(theInputPoint);

                    // The first loaded tab becomes the active point; with no tabs, no point is
                    // active.
                    if (theFirstPointID == BaseModel.InvalidID)
                        theFirstPointID = theID;
                }
            }

            // Loading the stored tabs is not an edit, so the modified flag is reset after
            // displaying them.
            myModified = false;
            setActivePoint(theFirstPointID, false);
        }

        /// <summary>
        /// Remove all edit break out tab displays
        /// </summary>
        private void hideToolpaths()
        {
            var theObjIDs = myAlgoModel.GetToolpaths(myEditObjID);

            // This records whether any toolpath of the edited object was visible before erasing.
            // clearBreakOutTabs uses it to decide whether to display the toolpaths again.
            myDisplayed = false;

            foreach (int theID in theObjIDs)
            {
                if (myView.IsDisplayed(theID))
                {
                    myDisplayed = true;
                    break;
                }
            }

            // remove the old tools
            myView.EraseObjects(theObjIDs);
        }

        /// <summary>
        /// Display a point and remember it
        /// </summary>
        private int displayPoint(HotPoint3D thePoint)
        {
            int theID = myDisplayer.DisplayPoint(
                        thePoint.Location.X, thePoint.Location.Y, thePoint.Location.Z, PointColor, PointSize);

            // the marker type
            myDisplayer.SetPointType(theID, PointMarker);

            // remember by id
            myTempObjMap.Add(theID, thePoint);

            return theID;
        }

        /// <summary>
        /// Remove all tool displays
        /// </summary>
        /// <param name="theDisplayToolpaths">True if we want display the toolpaths again</param>
        private void clearBreakOutTabs(bool theUpdate, bool theDisplayToolpaths)
        {
            // Order matters: markers and the map are cleared, then the outline is erased, then
            // toolpaths are shown again only if they were visible before editing.
            myDisplayer.EraseAll();

            // clear
            myTempObjMap.Clear();

            // remove outline
            if (myOutlineIDs != null)
            {
                foreach (int theOutlineID in myOutlineIDs)
                {
                    myView.DisplayerPrimitives.ErasePrimitive(theOutlineID);
                }

                myOutlineIDs.Clear();
            }

            myActivePointID = BaseModel.InvalidID;

            // do we want display the toolpath again?
            if (theDisplayToolpaths && myDisplayed)
            {
                var theObjs = myAlgoModel.GetToolpaths(myEditObjID);
                myView.Display(theObjs, -1, Color.Empty);
            }

            // View refreshes happen only when requested; onAlgoChanged skips them because it
            // redraws right after.
            if (theUpdate)
            {
                // update the point displayer
                myDisplayer.UpdateView();

                // update the view
                myView.UpdateView();
            }
        }

        /// <summary>
        /// Set active marked point
        /// </summary>
        private void setActivePoint(int theID, bool theForce)
        {
            HotPoint3D thePoint = null;
            // Work is skipped when the point is already active, unless theForce is set.
            if (theForce || myActivePointID != theID)
            {
                // The previous active point goes back to the normal color before the new one is
                // highlighted.
                if(myActivePointID != BaseModel.InvalidID)
                {
                    myDisplayer.SetPointColor(myActivePointID, PointColor);
                    myActivePointID = BaseModel.InvalidID;
                }

                if(myTempObjMap.ContainsKey(theID))
                {
                    if(myTempObjMap.ContainsKey(myActivePointID))
                        myDisplayer.SetPoint(myActivePointID, thePoint.Location.X, thePoint.Location.Y, 0);

                    myActivePointID = theID;
                    thePoint = myTempObjMap[myActivePointID];
                    // The active point gets a Z of 1. Loaded tabs are placed at Z 0.
                    myDisplayer.SetPoint(myActivePointID, thePoint.Location.X, thePoint.Location.Y, 1);
                    myDisplayer.SetPointColor(myActivePointID, ActivePointColor);
                }

                myDisplayer.UpdateView();

                // The dialog shows the active point's coordinates, or is cleared when no point is
                // active.
                if (thePoint != null)
                {
                    (OperationView as FormEditBreakOutTabs).SetProjectedPoint(thePoint.Location.X, thePoint.Location.Y);
                }
                else
                {
                    (OperationView as FormEditBreakOutTabs).ClearProjectedPoint();
                }
            }
        }

        /// <summary>
        /// Project point button was pressed
        /// </summary>
        private void onProjectPoint(object sender, EventArgs e)
        {
            if (myActivePointID != BaseModel.InvalidID)
            {
                if (myTempObjMap.ContainsKey(myActivePointID))
                {
                    // move it to the new location
                    var theDlg = OperationView as FormEditBreakOutTabs;
                    movePoint(myActivePointID, theDlg.PointX, theDlg.PointY);
                }
            }
        }

        /// <summary>
        /// Move a point to new coordinates
        /// </summary>
        /// <param name="theID">The point id</param>
        /// <param name="theX">new x</param>
        /// <param name="theY">new y</param>
        private void movePoint(int theID, double theX, double theY)
        {
            if (theID != BaseModel.InvalidID && myTempObjMap.ContainsKey(theID))
            {
                double x = theX;
                double y = theY;
                // The typed or dragged position is projected onto the outline. If the projection
                // fails, the point and the modified flag stay unchanged.
                if (myAlgoModel.ComputeOutlinePoint(myEditObjID, ref x, ref y))
                {
                    // do change temp structures
                    HotPoint3D thePoint = myTempObjMap[myActivePointID];
                    thePoint.Location.SetCoords(x, y, thePoint.Location.Z);

                    myDisplayer.SetPoint(theID, x, y);
                    myDisplayer.UpdateView();

                    // the dialog
                    (OperationView as FormEditBreakOutTabs).SetProjectedPoint(x, y);

                    // update viewer
                    myModified = true;
                }
            }
        }

        /// <summary>
        /// Add point button was pressed
        /// </summary>
        private void onAddPoint(object sender, EventArgs e)
        {
            // add a new point at our suggested location on the outline
            double x = 0;
            double y = 0;
            // The origin is projected onto the outline to get a start location. The return value
            // is not checked, so the point is placed at whatever x and y hold afterwards.
            myAlgoModel.ComputeOutlinePoint(myEditObjID, ref x, ref y);

            HotPoint3D inputPoint = new HotPoint3D(HotPointType.HPT_UNDEFINED);
            // New points start with a Z of 1, like the highlighted active point.
            inputPoint.Location.SetCoords(x, y, 1);

            //----
            int theID = displayPoint(inputPoint);

            // now make it the active one
            setActivePoint(theID, false);

            // update viewer
            myModified = true;
        }

        /// <summary>
        /// Remove point button was pressed
        /// </summary>
        private void onRemovePoint(object sender, EventArgs e)
        {
            if (myActivePointID != BaseModel.InvalidID)
            {
                // find the next item in the dictionary, otherwise the previous
                int theNextID = BaseModel.InvalidID;
                int theFirstID = BaseModel.InvalidID;
                bool bFound = false;
                foreach (int theID in myTempObjMap.Keys)
                {
                    if (theFirstID == BaseModel.InvalidID)
                        theFirstID = theID;

                    if (bFound)
                    {
                        // here we go, the succeeded object
                        theNextID = theID;
                        break;
                    }

                    if (theID == myActivePointID)
                        bFound = true;
                }

                // no next point but first point
                if(theNextID == BaseModel.InvalidID && theFirstID != myActivePointID)
                    theNextID = theFirstID;

                myDisplayer.ErasePoint(myActivePointID);

                // remove from our data structure
                //----
                myTempObjMap.Remove(myActivePointID);

                // Reset before setActivePoint, so that it does not try to recolor the point that
                // was just erased.
                myActivePointID = BaseModel.InvalidID;

                myModified = true;

                // Forced, so that the dialog is refreshed even when no next point exists.
                setActivePoint(theNextID, true);
            }
        }

        /// <summary>
        /// Mouse move within 2d viewer
        /// 1) set cursor if current mouse is hovering above one of our algo points
        /// </summary>
        private void onMouseMove(object sender, MouseEventArgs e)
        {
            // While dragging, the cursor is left as it is and no picking is done.
            if (myDragging || !myView.VPort.Visible)
                return;

            // get point id and if point exists within our ho points, change cursor
            //
            int thePickedPrimitive = BaseModel.InvalidID;
            int thePointID = myDisplayer.GetPointPicked(myView.VPort, e.X, e.Y, out thePickedPrimitive);

            if (thePointID != BaseModel.InvalidID && myTempObjMap.ContainsKey(thePointID))
            {
                myView.VPort.Cursor = Cursors.Hand;
            }
            else
            {
                myView.VPort.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Mouse down within 2d viewer
        /// </summary>
        private void onMouseDown(object sender, MouseEventArgs e)
        {
            // Each press ends any earlier drag. Only a left click on one of this operation's
            // points starts a new drag.
            myDragging = false;

            if (!myView.VPort.Visible || e.Button != System.Windows.Forms.MouseButtons.Left)
                return;

            // find out the picked point
            int thePickedPrimitive = BaseModel.InvalidID;
            int thePointID = myDisplayer.GetPointPicked(myView.VPort, e.X, e.Y, out thePickedPrimitive);

            // if we hit a point and it refers to our algo point, set it as active
            //
            if (thePointID != BaseModel.InvalidID && myTempObjMap.ContainsKey(thePointID))
            {
                setActivePoint(thePointID, false);

                myDragging = true;
            }
        }

		/// <summary>
        /// On point dragged
        /// </summary>
        private void OnPointDragged(object sender, ClickEventArgs args)
        {
            // Drags move a point only after a mouse-down picked one of this operation's points.
            if(myDragging && myActivePointID != BaseModel.InvalidID && myTempObjMap.ContainsKey(myActivePointID))
                movePoint(myActivePointID, args.X, args.Y);
        }

        /// <summary>
        /// Mouse up within 2d viewer
        /// </summary>
        private void onMouseUp(object sender, MouseEventArgs e)
        {
            myDragging = false;
        }
    }
}
