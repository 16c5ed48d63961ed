#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;

using EventArgs = System.EventArgs;

#endregion

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// This operation brings HotPoints into action.
    /// The behavior of HotPoints can be set here.
    /// </summary>
    public partial class OperationGeomEditor : OperationTransaction, IVariform, IParameterizable, IObjectsModifier, IObjectsCreator
    {
        /// <summary>
        /// Group argument passed with the numeric keys to the preferences controller, both when the
        /// mode is stored and when the precision is read.
        /// </summary>
        private const string PREFERENCES_GROUP = null;

        /// <summary>
        /// Edits the points and segments of the single object in myObjectID; myTrsfModel below
        /// translates the whole selection in MoveObject mode.
        /// </summary>
        private GeomEditorModel myModel;
        private TransformModel myTrsfModel;
        private ViewController myView;
        private HotPointDisplayer myDisplayer;
        private Color myPointColor;
        private Color myFirstPointColor;
        private double myPointSize;
        /// <summary>
        /// The object whose hot points are shown, plus its curve and element index when it is a
        /// toolpath; reset to Empty whenever the selection is not a single object or is not
        /// displayed in myView.
        /// </summary>
        private ObjectWithComponents myObjectID;
        /// <summary>
        /// IDs of the selected objects whose type is in myTypes; null when nothing is selected.
        /// </summary>
        private IList<int> myObjects;
        /// <summary>
        /// Extended selection (IDs with components), converted to an int list when the selection is
        /// translated.
        /// </summary>
        private IList<ObjectWithComponents> myObjComponents;
        /// <summary>
        /// True only for a single curve, or a toolpath with one whole curve picked;
        /// updateSelectablePoints makes no point selectable otherwise.
        /// </summary>
        private bool myEditable;
        /// <summary>
        /// Maps a displayer point ID to its hot point. During a MoveObject drag it also holds the
        /// anchor point under the key -101.
        /// </summary>
        private Dictionary<int, HotPoint> myTempObjMap;
        /// <summary>
        /// True once at least one hot point has been drawn, so later updates know the view must be
        /// refreshed.
        /// </summary>
        private bool myIsDisplayed;
        /// <summary>
        /// -1 when no action is pending; otherwise the displayer ID of the picked hot point, or
        /// -101 for the MoveObject anchor.
        /// </summary>
        private int myActivePointID;
        /// <summary>
        /// Set once performAction succeeds; at mouse up it decides whether endAction commits or
        /// aborts.
        /// </summary>
        private bool myModified;
        private HotPoint myModifiedPoint;
        /// <summary>
        /// World position of the last applied drag step; each new drag delta is measured from it.
        /// </summary>
        private double myLastX, myLastY;
        /// <summary>
        /// Pixel offset from the mouse to the anchor's screen position, kept so the anchor, not the
        /// cursor, follows the drag.
        /// </summary>
        private int myDX, myDY;
        /// <summary>
        /// Translation added up during a drag when there are more than MaxObjectNumber objects; it
        /// is applied once in endAction.
        /// </summary>
        private double mySavedDX, mySavedDY;
        /// <summary>
        /// Enclosing box of the moved objects as xMin, yMin, xMax, yMax.
        /// </summary>
        private double[] myBoundBox;
        /// <summary>
        /// ID of the temporary rectangle primitive, -1 when none exists.
        /// </summary>
        private int myBoxPrsID;
        /// <summary>
        /// True while myBoundBox still matches the objects; a selection or document change clears
        /// it so the box is computed again.
        /// </summary>
        private bool myBoxValid;
        private double myClickedX, myClickedY;
        /// <summary>
        /// Delegates are built once in the constructor so the same instance can be unsubscribed
        /// later; a new delegate would not detach the old one.
        /// </summary>
        private EventHandler<ClickEventArgs> myPointDraggedHandler;
        private MouseEventHandler myMouseDownHandler;
        private MouseEventHandler myMouseUpHandler;
        private MouseEventHandler myMouseMoveHandler;
        private KeyEventHandler myKeyDownHandler;
        /// <summary>
        /// True between beginAction hooking PointDragged and endAction unhooking it and restoring
        /// the view mode.
        /// </summary>
        private bool myHandlerActivated;
        /// <summary>
        /// Update mode of myView saved by beginAction and restored by endAction.
        /// </summary>
        private ViewUpdateMode mySavedMode;
        private EventHandler<EventArgs> myObjectVisibleHandler;
        private EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> myStoppedHandler;
        private EventHandler<AppendPointEventArgs> myPointAddedHandler;
        /// <summary>
        /// True while the append polyline operation runs for this edit, and briefly in endAction
        /// while ObjectsModified is raised; suspendOperation and resumeOperation keep the pending
        /// state while it is set.
        /// </summary>
        private bool myChildOperationStarted;
        private EventHandler myPropertyViewHandler;
        private EventHandler<ObjectModifiedEventArgs> myObjectHandler;
        /// <summary>
        /// Property grid object whose ObjectsModified event is hooked; at most one at a time.
        /// </summary>
        private PropertyGeom myConnectedObject;
        private EditAction myAction;
        /// <summary>
        /// True from beginAction until endAction; performAction and endAction do nothing while it
        /// is false.
        /// </summary>
        private bool myIsActive;
        private Color myRectColor;
        /// <summary>
        /// Only selected objects of these types enter myObjects.
        /// </summary>
        private ObjectType[] myTypes;

        /// <summary>
        /// Set by endAction to Success after a commit and to Aborted otherwise.
        /// </summary>
        public ExecutionStatus ActionResult;
        /// <summary>
        /// Above this object count a MoveObject drag moves only a rectangle, not the objects; with
        /// the default of 500, a selection of 501 objects gets the rectangle.
        /// </summary>
        public int MaxObjectNumber;

        public OperationGeomEditor()
            : base((int)OperationID2DBase.EditGeometry)
        {
            myObjectID = ObjectWithComponents.Empty;
            myActivePointID = -1;
            myBoxPrsID = -1;
            myTypes = new ObjectType[] { ObjectType.GeomObject };
            // Both models start on the current document; OnDocumentSet points them at each new
            // one.
            OccDocument aDocument = UILogicController.Document as OccDocument;
            myModel = new GeomEditorModel(aDocument);
            myTrsfModel = new TransformModel(aDocument);
            myTempObjMap = new Dictionary<int, HotPoint>();
            // Subscribed for the object's lifetime; stopOperation does not unsubscribe it.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
            myMouseDownHandler = new MouseEventHandler(onMouseDown);
            myMouseUpHandler = new MouseEventHandler(onMouseUp);
            myMouseMoveHandler = new MouseEventHandler(onMouseMove);
            myPointDraggedHandler = new EventHandler<ClickEventArgs>(OnPointDragged);
            myKeyDownHandler = new KeyEventHandler(OnKeyDown);
            myObjectVisibleHandler = new EventHandler<EventArgs>(onObjectVisibleChanged);
            myStoppedHandler = new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(OnOperationStopped);
            myPointAddedHandler = new EventHandler<AppendPointEventArgs>(OnPointAdded);
            myPropertyViewHandler = new EventHandler(OnPropertyGridSelectedObjectsChanged);
            myObjectHandler = new EventHandler<ObjectModifiedEventArgs>(OnObjectModified);
            myPointColor = Color.DarkOrange;
            myFirstPointColor = Color.Red;
            myPointSize = 5.0;
            MaxObjectNumber = 500;
            myBoundBox = new double[4];
            myRectColor = Color.LightGreen;
        }

        /// <summary>
        /// Deletes the edited object, inside the edit's transaction.
        /// </summary>
        private void deleteObject()
        {
            deleteObjects(new List<int> { myObjectID.ID });
        }
     
        /// <summary>
        /// The numeric values are the mode integers exchanged through IsModeOnOff and
        /// SwitchModeOnOff and stored in preferences; None (0) makes beginAction refuse to start.
        /// </summary>
        public enum EditAction
        {
            None = 0,
            MovePoint = 1,
            AddPoint = 2,
            MoveArc = 3,
            MakeLine = 4,
            Cut = 5,
            Delete = 6,
            MoveObject = 7
        }

        #region Properties

		/// <summary>
        /// Defines color of all points
        /// </summary>
        public Color PointColor
        {
            get { return myPointColor; }
            set { myPointColor = value; }
        }

		/// <summary>
        /// Defines color of first/last point
        /// </summary>
        public Color FirstPointColor
        {
            get { return myFirstPointColor; }
            set { myFirstPointColor = value; }
        }

        /// <summary>
        /// Defines size of all HotPoints
        /// </summary>
        public double PointSize
        {
            get { return myPointSize; }
            set { myPointSize = value; }
        }

        /// <summary>
        /// Results
        /// </summary>
		public HotPoint ModifiedPoint
        {
            get { return myModifiedPoint; }
        }

        /// <summary>
        /// Gets or sets the current action
        /// </summary>
        public EditAction Mode
        {
            get { return myAction; }
            set
            {
                // Finish pending actions
                if(myActivePointID != -1)
                {
                    // A pending edit is aborted, not committed, so a half-done change is never
                    // committed under the new mode.
                    endAction(false);
                }
                
                myAction = value;

                // Points that are selectable depend on the mode, so they are recomputed at once.
                updateSelectablePoints();

                UILogicController.PreferencesController.SetValue(PREFERENCES_GROUP, 1033, (int)myAction);
            }
        }

        /// <summary>
        /// Returns the last mouse click position
        /// </summary>
		public Point2D LastMousePosition
        {
			// World position: the picked hot point's location, or in MoveObject mode the converted
			// mouse position.
			get { return new Point2D(myClickedX,myClickedY); }
        }

		/// <summary>
        /// Returns if the operation is in the running state
        /// </summary>
        public bool IsActive
        {
            get { return myIsActive; }
        }

        /// <summary>
        /// Defines color of the rectangle shown while moving many objects
        /// </summary>
        public Color RectangleColor
        {
            get { return myRectColor; }
            set { myRectColor = value; }
        }
        #endregion

		#region Events
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
        public event EventHandler ActionStarted;
        public event EventHandler ActionFinished;
		#endregion

        #region Public methods
        /// <summary>
        /// Handler for the document set event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void OnDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args)
        {
            // Get document
		    OccDocument currentDoc = args?.Document as OccDocument;

		    // Sets the link
		    myModel.Document = currentDoc;
		    // A null argument or a non-OCC document leaves both models without a document;
		    // clearing myBoxValid below makes the next large move compute its box again.
		    myTrsfModel.Document = currentDoc;

            // remove last selection
            myBoxValid = false;
        }

        /// <summary>
		/// Set operation parameter (View Controller by now)
		/// </summary>
        /// <param name="theParameter">The parameter</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParameter(object theParameter)
        {
			// Any parameter that is not a ViewController leaves myView null, and startOperation
			// then aborts.
			myView = theParameter as ViewController;
        }

        /// <summary>
        /// Called by the property module to determine the operation's current mode.
        /// </summary>
        /// <param name="theMode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsModeOnOff(int theMode)
        {
            // Compares with the enum's integer value, so 0 matches when the mode is None.
            return (theMode == (int)Mode);
        }

        /// <summary>
        /// Called by the properties window to set the mode.
        /// </summary>
        /// <param name="theMode"></param>
        /// <param name="theOn"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchModeOnOff(int theMode, bool theOn)
        {
            // Switching off always returns to None, whatever mode number is passed.
            if(theOn)
            {
                Mode = (EditAction)theMode;
            }
            else
            {
                Mode = EditAction.None;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPrecision(double thePrecision)
        {
            // startOperation overwrites this value from preferences each time the operation
            // starts.
            myModel.Precision = thePrecision;
        }
        #endregion

        #region Operation validity

        /// <summary>
        /// This operation may always run together with other operations.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid(int theOtherOperationID)
        {
            return true;
        }

        #endregion

        #region Operation Controller Overrides
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            // Every step of the editor draws in and listens to myView, so the operation cannot
            // start without one.
            if (myView == null)
            {
                Abort();
                return;
            }
			
			myModel.Precision = UILogicController.PreferencesController.GetDoubleValue(PREFERENCES_GROUP, 1037);

			// Register property viewer
			var mainframe = UILogicController.MainFrame as FormMainFrame;
			// Keeps the editor linked to the property grid so changes made there redraw the hot
			// points through OnObjectModified.
			mainframe.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged += myPropertyViewHandler;

			// A new displayer is made on each start so the markers are drawn into the current
			// view.
			myDisplayer = new HotPointDisplayer(myView);

            // Reads the selection and hooks mouse and key events in the same way as a resume.
            resumeOperation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void stopOperation()
        {
            // Nothing is hooked when the view is missing, so there is nothing to undo.
            if (myView == null)
            {
                return;
            }

            // Must run before myView is cleared, because suspendOperation unhooks its handlers
            // through myView.
            suspendOperation();

			myView = null;
			
			//Unregister property viewer		
			var mainframe = UILogicController.MainFrame as FormMainFrame;
			mainframe.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged -= myPropertyViewHandler;

			// Detaches the property object so a stopped editor no longer reacts to its changes.
			if(myConnectedObject != null)
			{
				((PropertyIObject)myConnectedObject).ObjectsModified -= myObjectHandler;
				myConnectedObject = null;
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void resumeOperation()
        {
            // While the append polyline operation owns the input, the selection is not read again,
            // so the open action and its hot point map survive the suspend and resume pair.
            if (!myChildOperationStarted)
            {
                SelectionChanged();
            }

            // Mouse handlers are hooked only when the view has a viewport; the key handler is on
            // the main frame so Escape works whatever control has the focus.
            if (myView != null && myView.VPort != null)
            {
                myView.VPort.MouseDown += myMouseDownHandler;
                myView.VPort.MouseUp += myMouseUpHandler;
                myView.ObjectChanged += myObjectVisibleHandler;
                ((Control)UILogicController.MainFrame).KeyDown += myKeyDownHandler;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void suspendOperation()
        {
            // For an ordinary suspend any pending action is aborted and the markers are removed;
            // when the child operation takes over, the action and map are kept for its events.
            if (!myChildOperationStarted)
            {
                if (myActivePointID != -1 || myHandlerActivated)
                {
                    endAction(false);
                }

                clearHotPoints(true, true);
            }

            // Must mirror resumeOperation exactly so each handler is hooked at most once.
            if (myView != null && myView.VPort != null)
            {
                myView.VPort.MouseDown -= myMouseDownHandler;
                myView.VPort.MouseUp -= myMouseUpHandler;
                myView.ObjectChanged -= myObjectVisibleHandler;
                ((Control)UILogicController.MainFrame).KeyDown -= myKeyDownHandler;
            }
        }
		#endregion
		
        #region Private methods
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void initEditingObjects()
        {
            // Counts the matching objects first so the list is allocated once, then copies their
            // IDs type by type in myTypes order.
            List<int> allObjects = null;
			
			var selectionController = UILogicController.SelectionController;

            var objs = selectionController.SelectedByTypes();
            if(objs != null && objs.Count > 0)
            {
                int count = 0;
                foreach(var type in myTypes)
                {
                    if(objs.ContainsKey(type))
                    {
                        count += objs[type].Count;
                    }
                }

                allObjects = new List<int>(count);
                foreach(var type in myTypes)
                {
                    if(objs.ContainsKey(type))
                    {
                        allObjects.AddRange(objs[type]);
                    }
                }
            }
            // Null when nothing is selected; an empty list when the selection holds none of
            // myTypes.
            myObjects = allObjects;

            if(myObjects != null)
            {
                // Kept for MoveObject, which translates components rather than plain IDs.
                myObjComponents = selectionController.SelectedExtended();
            }

            // Editing is off by default; only a single curve or one picked toolpath curve turns it
            // on below.
            myEditable = false;
            myObjectID = ObjectWithComponents.Empty;

            // Several objects can still be moved as a group, but only one object shows hot points.
            if(myObjects == null || myObjects.Count != 1)
            {
                return;
            }

            var objectType = UILogicController.Document.GetObjectType(myObjects[0]);

            if(objectType == ObjectType.Curve)
            {
                myObjectID.ID = myObjects[0];
                myEditable = true;
            }
            else if(objectType == ObjectType.Toolpath)
            {
                myObjectID.ID = myObjects[0];

                var scribeIds = selectionController.SelectedExtended();
                // A toolpath is editable only when exactly that object is picked with a curve
                // index and no element index; CurveIndex 2 with ElementIndex -1 is editable,
                // ElementIndex 0 is not.
                if(scribeIds != null && scribeIds.Count == 1 && scribeIds[0].ID == (int)myObjectID)
                {
                    myObjectID.CurveIndex = scribeIds[0].CurveIndex;
                    myObjectID.ElementIndex = scribeIds[0].ElementIndex;
                    myEditable = myObjectID.CurveIndex != -1 && myObjectID.ElementIndex == -1;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SelectionChanged()
        {
            // Remembered before clearing, so the view is refreshed even when the new selection
            // shows no points.
            bool wasDisplayed = myIsDisplayed;

            // Removes the old markers for good, since their IDs would not match the new object.
            clearHotPoints(true, false);
            initEditingObjects();

            myModified = false;
            myBoxValid = false;

            // Objects not shown in this view get no markers.
            if(myView == null || !myView.IsDisplayed((int)myObjectID))
            {			
                myObjectID = ObjectWithComponents.Empty;					
            }

            if(myEditable)
            {
                // wasDisplayed forces a refresh so old markers vanish even when the new object
                // yields none.
                displayHotPoints(wasDisplayed, true);
            }
            else if(wasDisplayed)
            {
                myDisplayer.UpdateView();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void onObjectVisibleChanged(object theSender, EventArgs theArgs)
        {
            // Mid-action, redrawing would reset the edited object and its map while the
            // transaction is open.
            if(myIsActive)
                return;

            SelectionChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyGridSelectedObjectsChanged(object sender, EventArgs e)
        {
            // Unhooks the previous property object before looking at the new selection, so at most
            // one is hooked.
            if(myConnectedObject != null)
            {
                ((PropertyIObject)myConnectedObject).ObjectsModified -= myObjectHandler;
                myConnectedObject = null;
            }

			var selectedObjects = (sender as PropertyGrid)?.SelectedObjects;
			// Only a single selected PropertyGeom is followed; multiple or no selection leaves
			// nothing hooked.
			if(selectedObjects == null || selectedObjects.Length != 1)
                return;
			
			if(selectedObjects[0] is PropertyGeom)
			{
				myConnectedObject = (PropertyGeom) selectedObjects[0];
				((PropertyIObject)myConnectedObject).ObjectsModified += myObjectHandler;
			}
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnObjectModified(object sender, ObjectModifiedEventArgs e)
        {
			// A call to this function will specify an object that has been modified by the property viewer or an operation
            if (e.ViewType == myView.Type())
            {
                // Reacts only to changes of the edited object; IDs of other objects are ignored.
                if(e.ObjectIDs.Contains(myObjectID.ID))
                {
                    // During an action the drag code redraws the object itself, so markers are
                    // rebuilt only when idle.
                    if (myActivePointID == -1)
                    {
                        clearHotPoints(true, false);
                        displayHotPoints(false, false);
                        UILogicController.PropertyViewController.Refresh();
                    }
                }
			}
        }

        /// <summary>
        /// This function displays HotPoints with all visual effects
        /// </summary>
        /// <param name="forceUpdate">update the view even if no point is displayed</param>
        /// <param name="updateColor">color update request</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void displayHotPoints(bool forceUpdate, bool updateColor)
        {
            // Each model hot point is drawn, and the displayer ID it returns becomes the map key;
            // a return of -1 means not drawn, and that point is skipped.
            if(myObjectID.ID != -1)
            {
                var points = myModel.GetObjectHotPoints(myObjectID);
				if(points != null && points.Count > 0)
				{
					foreach(var point in points)
					{
						var pointID = myDisplayer.DisplayPoint(point.Location.X, point.Location.Y, myPointColor, myPointSize);
						if(pointID != -1)
						{
							myTempObjMap.Add(pointID, point);
							var markerType = MarkerType.Point;

							// Middle points are drawn 4 larger with an arrow along the segment
							// direction; the first point of the first arc segment (ID 0, SubID 0)
							// is drawn larger, in the first point color and as a circle.
							if(point.Type == HotPointType.MiddlePoint)
							{
                                myDisplayer.SetPointSize(pointID, myPointSize + 4);
								markerType = getDirectionMarker(point.Angle);
							}
							else if(point.Type == HotPointType.ArcSegment && point.ID == 0 && point.SubID == 0)
							{
                                myDisplayer.SetPointSize(pointID, myPointSize + 4);
                                myDisplayer.SetPointColor(pointID, myFirstPointColor);
                                markerType = MarkerType.Circle;
							}

                            myDisplayer.SetPointType(pointID, markerType);
                            myIsDisplayed = true;
						}
                    }     
                    // Selectability is set only after every point has a displayer ID.
                    updateSelectablePoints();
                }
            }

            // Refreshes when asked, or when something was drawn now or earlier.
            if(forceUpdate || myIsDisplayed)
            {
                myDisplayer.UpdateView();
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private MarkerType getDirectionMarker(double theAngle)
		{
            // Splits the angle in radians into eight 45 degree sectors centred on multiples of
            // pi/4, with the sign choosing up or down; 0.5 rad is between pi/8 and 3pi/8 and
            // positive, so UpRight, -2.0 rad has an absolute value between 5pi/8 and 7pi/8, so
            // DwLeft, and pi gives ArrowLeft1.
            MarkerType markerType;

            double delta = Math.PI / 8;
			var absAngle = Math.Abs(theAngle);
            if (absAngle < delta)
            {
                markerType = MarkerType.DirectionArrowRight;
            }
            else if (absAngle < (3 * delta))
            {
                if (theAngle > 0)
                {
                    markerType = MarkerType.DirectionArrowUpRight;
                }
                else
                {
                    markerType = MarkerType.DirectionArrowDwRight;
                }
            }
            else if (absAngle < (5 * delta))
            {
                if (theAngle > 0)
                {
                    markerType = MarkerType.ArrowUp;
                }
                else
                {
                    markerType = MarkerType.ArrowDown;
                }
            }
            else if(absAngle < (7 * delta))
            {
                if (theAngle > 0)
                {                           
                    markerType = MarkerType.DirectionArrowUpLeft;
                }
                else
                {
                    markerType = MarkerType.DirectionArrowDwLeft;
                }
            }
            else 
            {
                markerType = MarkerType.ArrowLeft1;
            }

            return markerType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateSelectablePoints()
        {
			// Null entries in the map are skipped and keep their current selectability.
			foreach(var pool in myTempObjMap)
			{
                if (pool.Value == null)
                {
                    continue;
                }

                bool editable = false;
				// When the object is not editable every point is made unselectable.
				if (myEditable)
				{
					HotPointType pointType = pool.Value.Type;
					switch (pointType)
					{
					case HotPointType.Start:
					case HotPointType.End:
						// End points of the curve can only be moved.
						editable = (myAction == EditAction.MovePoint);
						break;
					case HotPointType.MiddlePoint:
						// Middle points are selectable in every mode except None and MoveObject.
						editable = (myAction != 0) && (myAction != EditAction.MoveObject);
						break;
					case HotPointType.ArcSegment:
						if (myAction == EditAction.MovePoint)
						{
							editable = true;
						}
						else if (myAction == EditAction.AddPoint)
						{
							// Adding on an arc segment is allowed only at curve ends, where the
							// append polyline operation continues the curve; cutting only at
							// points inside it.
							editable = pool.Value.IsEndPoint;
						}
						else if (myAction == EditAction.Cut)
						{
							editable = !pool.Value.IsEndPoint;
						}
						else
						{
							// Delete is the remaining mode that accepts arc points; MoveArc,
							// MakeLine, MoveObject and None do not.
							editable = (myAction == EditAction.Delete);
						}
						break;
					}
				}

				myDisplayer.SetPointSelectable(pool.Key, editable);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void clearHotPoints(bool theDelete, bool theUpdate)
        {
            // delete highlight path
            if(theDelete)
            {
                // Removing also forgets the map because displayer IDs become invalid; the erase
                // branch keeps the map so a running action can still find its point by ID.
                myDisplayer.RemoveAll();
                myTempObjMap.Clear();
            }
            else
            {
                myDisplayer.EraseAll();
            }

            myIsDisplayed = false;

            if(theUpdate)
            {
                myDisplayer.UpdateView(true);
            }
        }
		
		#region Mouse behaviour

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onMouseDown(object sender, MouseEventArgs e)
        {
            // Only a left press in a visible viewport can start anything; anything else also
            // cancels a pending point.
            if (!myView.VPort.Visible || e.Button != MouseButtons.Left)
            {
                myActivePointID = -1;
                return;
            }

            // Check if the mouse was over one of the currently displayed hot points.
            // If so start editing (depending on the chosen action).
            HotPoint existingPoint = null;
            int tempObjID;
            // tempObjID receives the object under the cursor even when no hot point is hit, which
            // the MoveObject branch uses.
            myActivePointID = myDisplayer.GetPointPicked((ViewControl)myView.VPort, e.X, e.Y, out tempObjID);

			if(myActivePointID != -1 && myTempObjMap.ContainsKey(myActivePointID))
			{
				// Hot point hit: the offset is zero, so drags use the reported world coordinates
				// directly.
				existingPoint = myTempObjMap[myActivePointID];

				myLastX = existingPoint.Location.X;
				myLastY = existingPoint.Location.Y;
				myDX = 0;
				myDY = 0;
				myClickedX = myLastX;
				myClickedY = myLastY;
			}
			else if(myObjects != null && myObjects.Contains(tempObjID) && myAction == EditAction.MoveObject)
			{
				// Pressing on a selected object in MoveObject mode drags an anchor point stored
				// under the key -101 in place of a hot point.
				myActivePointID = -101;

                var anchorPoint = new HotPoint(HotPointType.Start)
                                      {
                                          Location = OperationAnchorPointProvider.GetAnchorPoint()
                                      };

                myTempObjMap[myActivePointID] = anchorPoint;

				myLastX = anchorPoint.Location.X;
				myLastY = anchorPoint.Location.Y;
				myDX = 0;
				myDY = 0;
				myClickedX = myLastX;
				myClickedY = myLastY;

                // Keep the offset between the anchor point and the mouse position
                int screenX, screenY;
                // For example, an anchor at screen (120, 80) and a click at (100, 90) give an
                // offset of (20, -10), which is added to each later mouse position.
                if(myView.ConvertWorldToScreenCoords(myLastX, myLastY, 0, out screenX, out screenY))
                {
                    myDX = screenX - e.X;
                    myDY = screenY - e.Y;
                }

                // Convert clicked window position to world coordinates
                double clickedX, clickedY, clickedZ;											
                if(myView.ConvertScreenToWorldCoords(e.X, e.Y, out clickedX, out clickedY, out clickedZ))
                {
                    myClickedX = clickedX;
                    myClickedY = clickedY;
                }

                // The action starts with the first mouse move
                myView.VPort.MouseMove += myMouseMoveHandler;
                return;
            }

			// A picked ID that is not in the map, or a refused action, leaves nothing pending.
			if(existingPoint == null || !beginAction(existingPoint))
			{
				myActivePointID = -1;
			}
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void onMouseMove(object sender, MouseEventArgs e)
        {
            // Hooked only for the MoveObject anchor; the first move either starts the action or
            // cancels it.
            if (myActivePointID == -1)
            {
                return;
            }

            // Unhooked after one call either way; further motion arrives through PointDragged.
            if(e.Button == MouseButtons.Left && beginAction(myTempObjMap[myActivePointID]))
            {
            	myView.VPort.MouseMove -= myMouseMoveHandler;
                return;
            }

			myActivePointID = -1;
            myView.VPort.MouseMove -= myMouseMoveHandler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void onMouseUp(object sender, MouseEventArgs e)
        {
            // Nothing pending means a release without an earlier valid press.
            if(myActivePointID == -1)
			{
                return;
            }
			
            myView.VPort.MouseMove -= myMouseMoveHandler;
            // Commits only when some step changed the geometry; otherwise the transaction is
            // aborted.
            endAction(myModified);
        }
  
        #endregion

        #region Point editing
	    [MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPointMoved(object sender, ClickEventArgs args)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPointDragged(object sender, ClickEventArgs args)
		{			
			// Only modes that move geometry respond to drags; one-shot modes act in beginAction.
			if(myAction != EditAction.MoveArc && myAction != EditAction.MoveObject && myAction != EditAction.MovePoint)
				return;

			if(myActivePointID == -1 || !myTempObjMap.ContainsKey(myActivePointID))
				return;

			var point = myTempObjMap[myActivePointID];
			if(point == null)
				return;

			// args carries world coordinates; when a grab offset exists they are recomputed from
			// pixels plus the offset.
			double clickedX = args.X, clickedY = args.Y;
			
			// Mouse drag with offset to the picked point
			if(Math.Abs(myDX) > 0 || Math.Abs(myDY) > 0)
			{
				double clickedXtemp, clickedYtemp, clickedZ;
				if(myView.ConvertScreenToWorldCoords(args.XPixel + myDX, args.YPixel + myDY, out clickedXtemp, out clickedYtemp, out clickedZ))
				{
					clickedX = clickedXtemp;
					clickedY = clickedYtemp;
				}
			}

            // The delta is relative to the last applied position, which advances only on success,
            // so a rejected step is included in the next delta: from last (10, 5), a rejected drag
            // to (10.4, 5) and a drag to (10.7, 5) sends dx 0.7.
            if (performAction(point, clickedX - myLastX, clickedY - myLastY, true))
			{
				myLastX = clickedX;
				myLastY = clickedY;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPointClicked(object sender, ClickEventArgs args)
		{			
		}
		
        #endregion

        #region Event handler

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPointAdded(Object theSender, AppendPointEventArgs theArgs)
        {
            // Called by the polyline operation to insert a new point.
			if(!(theSender is OperationAppendPolyline))
			{	
				// Only the append polyline operation may insert points here.
				return;
			}

			if (myActivePointID == -1)
			{
				return;
			}

			if(myTempObjMap.ContainsKey(myActivePointID) == false)
			{
				return;
			}

			HotPoint point = myTempObjMap[myActivePointID];
			// The stored hot point takes the appended position, so the next append continues from
			// it.
			point.Location.SetCoords(theArgs.Point.X, theArgs.Point.Y);

            // Values from the event are forwarded unchanged to the model.
            if(myModel.AppendObjectElement(myObjectID, point, theArgs.Values))
            {
                myModified = true;
                redisplayObject(false);
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOperationStopped(object sender, GALDELIO.Core.IContracts.EventArgs.EventArgs args)
		{
			// Unhooks both events so a later run of the append operation does not reach this
			// editor.
			if (sender is OperationAppendPolyline appendOP)
			{
                // Remove hooks
				appendOP.Stopped -= myStoppedHandler;         
                appendOP.PointAdded -= myPointAddedHandler;
                // Cleared before endAction so endAction does not abort the operation that has
                // already stopped.
                myChildOperationStarted = false;
				endAction(myModified);
            }
        }
		
	    /// <summary>
		/// Initializes data for the action
		/// </summary>
		/// <param name="thePoint">Clicked point to work with</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool beginAction(HotPoint thePoint)
		{
			// In mode None nothing is started and the caller clears the active point.
			if (myAction == 0)
			{
				return false;
			}

			if (ActionStarted != null)
			{
				ActionStarted(this, new EventArgs());
			}

			myIsActive = true;

			// Any leftover transaction is dropped so each action has its own undo step.
			if (hasOpenTransaction())
			{
				abortTransaction();
			}

			openTransaction();

			myModified = false;
			myModifiedPoint = thePoint;

			// These modes act once on the clicked point with zero offset; no drag follows the
			// result.
			if (myAction == EditAction.MakeLine || myAction == EditAction.Cut || myAction == EditAction.Delete)
			{
                myModified = performAction(thePoint, 0, 0, false);
			}

			if (myAction == EditAction.AddPoint)
			{
				// Clicking a middle point inserts a new element there.
				if (thePoint.Type == HotPointType.MiddlePoint)
				{
					myModified = performAction(thePoint, 0, 0, false);
				}
				else
				{
					// Append a poly line 
					var operationStack = UILogicController.OperationStack;
					var operation = operationStack.GetOperation((int)OperationID2DBase.AppendOpenPath);
					if (operation == null)
					{
						// When the stack has no such operation, it is asked again with the extra
						// flag set.
						operation = operationStack.GetOperation((int)OperationID2DBase.AppendOpenPath, true);
					}

					if (!(operation is OperationAppendPolyline))
					{
						// With no append operation available the action is refused, although
						// ActionStarted has been raised and the transaction opened.
						return false;
					}

					// From here the append polyline operation owns the input. The hot points are
					// only erased, not removed, and the method returns before the drag handlers
					// are hooked. OnOperationStopped ends this action.
					clearHotPoints(false, false);
					operation.Stopped += myStoppedHandler;
					((OperationAppendPolyline)operation).PointAdded += myPointAddedHandler;
					myChildOperationStarted = true;
					operationStack.StartOperation((int)OperationID2DBase.AppendOpenPath, thePoint.Location);
					return true;
				}
			}
			else if (myAction == EditAction.MoveObject)
			{
                // Temporary copies for live moving are made only up to MaxObjectNumber; beyond
                // that redisplayObject moves a rectangle instead.
                var activeViews = new List<IDisplayView>();
                activeViews.AddRange(UILogicController.DisplayController.DisplayViews(ViewType.BaseView));
                activeViews.AddRange(UILogicController.DisplayController.DisplayViews(ViewType.BaseView3D));

                foreach (var item in activeViews)
                {
                    ViewController active = (ViewController) item;
                    if (active != null && myObjects.Count <= MaxObjectNumber)
                    {
                        active.CreateTempObjectsForTransformation(myObjects);
                    }
                }
			}

            // Routes mouse drags in the view to OnPointDragged for the rest of the action.
            myView.ActivateExternalPointClickedHandler(true);
            myView.PointDragged += myPointDraggedHandler;
            myHandlerActivated = true;

			// Save View Mode
			mySavedMode = myView.UpdateMode;

			// Don't update any views beside myView for performance reasons
			myView.UpdateMode = ViewUpdateMode.None;

            // Starts a new sum for the large-move case.
            mySavedDX = 0;
			mySavedDY = 0;

            // Erases, not removes, the markers so the map still resolves myActivePointID during
            // the drag and in endAction.
            clearHotPoints(false, true);
			// Returns true even when a one-shot action failed; myModified then decides at mouse up
			// whether to commit.
			return true;
		}

        /// <summary>
        /// This function applies the action to the underlying object.
        /// The result is evtl. undone, if the caller won't commit the change.
        /// </summary>
        /// <param name="thePoint"></param>
        /// <param name="theDX"></param>
        /// <param name="theDY"></param>
        /// <param name="theUpdateView"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool performAction(HotPoint thePoint, double theDX, double theDY, bool theUpdateView)
		{
			// Refuses any call made outside a begun action.
			if(myIsActive == false)
				return false;
			
			bool result = false;
			switch (myAction)
			{
			case EditAction.MovePoint:
				result = myModel.MoveObjectPoint(myObjectID, thePoint, theDX, theDY);
				break;
			case EditAction.Cut:                  
				int objectCutID = -1;
				result = myModel.CutCurveByPoint(myObjectID, thePoint, out objectCutID);
				// The new object is reported together with the layer of the original object, both
				// in one array.
				if(result && objectCutID != -1 && NewObjectsCreated != null)
				{
					var document = UILogicController.Document as OccDocument;
					if(document != null)
					{
						var model = new LayerModel(document);
						int objectLayer = model.GetObjectLayer((int)myObjectID);

						// Notify that a new object exists
						NewObjectsCreated(this, new ObjectCollectionEventArgs(new[] { objectCutID, objectLayer }));
					}
				}
				break;
			case EditAction.MoveArc:
				result = myModel.MoveArcSegment(myObjectID, thePoint, theDX, theDY);
				break;
			case EditAction.MakeLine:
				result = myModel.MakeLineSegment(myObjectID, thePoint);
				break;
			case EditAction.Delete:
				result = myModel.RemoveObjectPoint(myObjectID, thePoint);
				break;
			case EditAction.AddPoint:
				// The first call appends an element at the point; once something was modified,
				// further calls move that element.
				if(myModified)
				{
					result = myModel.MoveObjectPoint(myObjectID, thePoint, theDX, theDY);
				}
				else
				{
					result = myModel.AppendObjectElement(myObjectID, thePoint, null);
				}
				break;
			case EditAction.MoveObject:
				// Below the limit each step translates the components at once by the step's delta.
				if(myObjects.Count > MaxObjectNumber)
				{
					// Too many objects: only the rectangle follows, the move is applied at the end
					mySavedDX += theDX;
					mySavedDY += theDY;
					result = true;
				}
				else
				{
					result = myTrsfModel.Translate(Util.ConvertToIntList(myObjComponents), 0, 0, 0, theDX, theDY, 0);
				}
				break;
			}

			// Marks the edit as changed so endAction commits; beginAction passes false because
			// endAction redraws everything afterwards.
			if(result)
			{
				myModified = true;
				if(theUpdateView)
				{
					redisplayObject(false);
				}
			}
			
			return result;
		}

		/// <summary>
		/// This function is called when the current action is aborted or the mouse has been released. This
		/// calculates the consistence of the parameters an commits or reverts the operation.
		/// </summary>
		/// <param name="theCommit"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void endAction(bool theCommit)
		{		
			// Escape, mode changes and suspends all call this; it does nothing when no action was
			// begun.
			if(myIsActive == false)
				return;
		
			if(theCommit)
			{
				if(myAction == EditAction.MovePoint || myAction == EditAction.AddPoint)
				{
					var point = myTempObjMap[myActivePointID];

					// Moving or adding at a curve end makes the model correct the end points.
					if(point != null && point.IsEndPoint)
					{
						myModel.CorrectCurveEndingPoints(myObjectID);
					}

					if(myAction == EditAction.MovePoint)
					{
						// The result of removing short segments replaces the commit flag, so a
						// false result aborts the whole move.
						theCommit = myModel.RemoveSmallSegment(myObjectID, point);
					}
				}

				if (myAction == EditAction.MoveObject)
				{
					// The sum is applied once for large moves; sums at or below 1e-7 are skipped.
					// The cached box is shifted by the same amount so the next drag's rectangle
					// starts where the objects now are.
					if (Math.Abs(mySavedDX) > 1e-7 || Math.Abs(mySavedDY) > 1e-7)
					{
						theCommit = myTrsfModel.Translate(Util.ConvertToIntList(myObjComponents), 0, 0, 0, mySavedDX, mySavedDY, 0);

						if (myBoxValid)
						{
							myBoundBox[0] += mySavedDX;
							myBoundBox[1] += mySavedDY;
							myBoundBox[2] += mySavedDX;
							myBoundBox[3] += mySavedDY;
						}
					}
				}

				// If deleting a point leaves the model reporting the object invalid, the whole
				// object is deleted inside the same transaction.
				if(myAction == EditAction.Delete && myModel.IsInvalidObject(myObjectID))
				{
					deleteObject();
				}
			}

			// Ending the edit also stops the append polyline operation if it still runs.
			if(myChildOperationStarted == true)
			{
				// This stops the append operation
				var appendOP = UILogicController.OperationStack.GetOperation((int)OperationID2DBase.AppendOpenPath);
				if(appendOP != null)
				{
					appendOP.Abort();
				}
			}

			if(theCommit)
			{
				// Delete and None raise no modification event.
				if(myAction != EditAction.Delete && myAction != 0)
				{
					// Set while listeners run so that any suspend or resume they trigger keeps the
					// action and map untouched; the old value is restored afterwards.
					bool childOperationStarted = myChildOperationStarted;
					myChildOperationStarted = true;
					ObjectsModified?.Invoke(this, new ObjectModifiedEventArgs(ViewType.All, ObjectModifiedEventArgs.ViewUpdateType.Geometry, myObjects));
					myChildOperationStarted = childOperationStarted;
				}

				commitTransaction();
				ActionResult = ExecutionStatus.Success;
			}
			else
			{
				// On abort the model's last error, if any, is shown before the changes are rolled
				// back.
				string errorMessage = myModel.ErrorMessage;
				if (!string.IsNullOrEmpty(errorMessage))
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.ERR, errorMessage);
				}
				abortTransaction();
				ActionResult = ExecutionStatus.Aborted;
			}

			// The anchor entry exists only for the drag that created it.
			if(myActivePointID == -101)
			{
				myTempObjMap.Remove(-101);
			}
			myActivePointID = -1;

			// Every base and 3D view closes its temporary transformation; the redisplay that
			// follows removes the rectangle, updates fully and rebuilds the markers.
			var activeViews = new List<IDisplayView>();
			activeViews.AddRange(UILogicController.DisplayController.DisplayViews(ViewType.BaseView));
			activeViews.AddRange(UILogicController.DisplayController.DisplayViews(ViewType.BaseView3D));
			foreach (var item in activeViews)
			{
				ViewController active = (ViewController) item;
				if (active != null)
				{
					active.FinishTransformation();
				}
			}

			// Some reinit
			redisplayObject(true);

			// Brings selection in both view types in line after objects may have been added, moved
			// or deleted.
			var selectionController = UILogicController.SelectionController;
			selectionController.SyncSelected(ViewType.BaseView);
			selectionController.SyncSelected(ViewType.BaseView3D);

			// Only beginAction's hooks are undone, and only when they were made.
			if(myHandlerActivated)
			{
				// Restore view mode
				myView.UpdateMode = mySavedMode;
				myView.ActivateExternalPointClickedHandler(false);
				myView.PointDragged -= myPointDraggedHandler;
				myHandlerActivated = false;
			}

            myIsActive = false;
			myModified = false;

			// Raised after all state is reset, so listeners see an idle editor.
			if(ActionFinished != null)
			{
				ActionFinished(this, new EventArgs());	
			}
        }

		/// <summary>
		/// Updates the display and editability of all related objects
		/// </summary>
		/// <param name="updatePoints"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void redisplayObject(bool updatePoints)
        {
            // With no selection there is nothing to redraw.
            if(myObjects == null || myObjects.Count == 0)
            {
                return;
            }

            // Outside MoveObject a specific edited object is needed.
            if(myAction != EditAction.MoveObject && myObjectID.ID == -1)
            {
                return;
            }

            bool updateTransformation = true;
            IProgressable progress = null;

            // A large move draws only a rectangle while dragging; at the end the rectangle is
            // removed and the full update runs with progress reporting.
            if(myAction == EditAction.MoveObject && myObjects.Count > MaxObjectNumber)
            {
                if(updatePoints)
                {
                    // Remove the rectangle
                    if(myBoxPrsID != -1)
                    {
                        myView.DisplayerPrimitives.RemoveTemporary(myBoxPrsID);
                        myBoxPrsID = -1;
                    }

                    progress = UILogicController.Progressable;
                }
                else
                {
                    // Only the enclosing rectangle follows the mouse
                    updateTransformation = false;

                    // The rectangle primitive is created once per drag; its box is computed only
                    // if myBoxValid is false.
                    if(myBoxPrsID == -1)
                    {
                        myBoxPrsID = myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.Box);

                        if(!myBoxValid)
                        {
                            // Get enclosing box
                            double xMin, xMax, yMin, yMax, zMin, zMax;
                            if(myTrsfModel.GetBoxWithTools(myObjects, out xMin, out yMin, out zMin, out xMax, out yMax, out zMax))
                            {
                                myBoundBox[0] = xMin;
                                myBoundBox[1] = yMin;
                                myBoundBox[2] = xMax;
                                myBoundBox[3] = yMax;
                            }
                            else
                            {
                                // When no box is available, a 2 by 2 square around the anchor is
                                // used.
                                myBoundBox[0] = myTempObjMap[-101].Location.X - 1;
                                myBoundBox[1] = myTempObjMap[-101].Location.Y - 1;
                                myBoundBox[2] = myTempObjMap[-101].Location.X + 1;
                                myBoundBox[3] = myTempObjMap[-101].Location.Y + 1;
                            }

                            myBoxValid = true;
                        }
                    }

                    if(myBoxPrsID != -1)
                    {
                        // The cached box is shifted by the summed delta; a box (0, 0, 10, 5) with
                        // a sum (2, -1) is drawn at (2, -1, 12, 4).
                        IList<double> box = new List<double>(4);
                        box.Add(myBoundBox[0] + mySavedDX);
                        box.Add(myBoundBox[1] + mySavedDY);
                        box.Add(myBoundBox[2] + mySavedDX);
                        box.Add(myBoundBox[3] + mySavedDY);

                        myView.DisplayerPrimitives.DisplayTemporary(myBoxPrsID, box, myRectColor);
                        myView.UpdateView();
                    }
                }
            }

            // Do the update
            List<IDisplayView> activeViews = new List<IDisplayView>();
            activeViews.AddRange(UILogicController.DisplayController.DisplayViews(ViewType.BaseView));
            activeViews.AddRange(UILogicController.DisplayController.DisplayViews(ViewType.BaseView3D));

            foreach(var item in activeViews)
            {
                ViewController active = (ViewController) item;
                if(active == null)
                {
                    continue;
                }

                // MoveObject updates the temporary transformation in every base and 3D view; the
                // last argument is true while dragging and false for the final update.
                if(myAction == EditAction.MoveObject)
                {
                    if(updateTransformation)
                    {
                        active.UpdateTransformation(myObjects, progress, !updatePoints);
                    }
                }
                else
                {
                    // Other modes redraw only the edited object in each view.
                    active.Redisplay(new[] { myObjectID.ID }, progress);
                }
            }

            UILogicController.PropertyViewController.Refresh();

            // Markers are rebuilt from the changed geometry only when asked, which endAction does.
            if(updatePoints)
            {
                clearHotPoints(true, false);
                displayHotPoints(false, false);
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private void OnKeyDown(object theSender, KeyEventArgs theArgs)
        {
            if (theArgs.KeyCode == Keys.Escape)
            {
                // Escape aborts any pending action; when idle endAction returns at once.
                endAction(false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void clearSelection()
        {
            UILogicController.SelectionController.ClearSelected();
        }

        #endregion

        #endregion

        /// <summary>Whether a geometry is being created: the polyline operation that appends points runs for the edit.</summary>
        public bool GeometryInCreation
        {
            // Also true for the short time endAction raises ObjectsModified.
            get { return myChildOperationStarted; }
        }

        /// <summary>Whether the editor is only open for editing: no point action pending and no geometry being created.</summary>
        public bool IsEdit3D
        {
            // True when no point action is pending and no geometry is being created.
            get { return myActivePointID == -1 && !myChildOperationStarted; }
        }
    }
}
