/*
 * Runs an interactive geometry editor on one 2D view. It draws markers (hot points) on a single
 * selected curve object and, depending on the edit mode, lets the user drag, add, cut, delete or
 * straighten points, or move the whole selection. A left press picks a marker, or in MoveObject
 * mode a selected object through a virtual marker; beginAction opens a transaction and hooks the
 * view's drag events; each drag step goes through performAction into the geometry or transform
 * model; mouse up calls endAction, which commits or aborts and redisplays. In AddPoint mode a
 * child append-polyline operation takes over and reports back through its PointAdded and Stopped
 * events. Marker ids are recycled through myTempObjMap, where a null value marks a free marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.BaseOperations;
using GALDELIO.Core.Commands;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.OCC.Algo;
using GALDELIO.CAAManager.Algo;

namespace GALDELIO.Pritalio.UI
{
  // -----------------------------------------------------------------------------
  internal class OperationGeomEditor : OperationTransaction,
    IVariform, IParameterizable, IObjectsModifier, IObjectsCreator
  {
    /// <summary>
    /// The integer values are what Mode saves to preferences and what SwitchModeOnOff receives, so
    /// each number doubles as a stored and external key for its mode.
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
    } // enum EditAction

    /// <summary>
    /// Sentinel key for the virtual hot point of a MoveObject drag; it is used both as
    /// myActivePointID and as a myTempObjMap key, and endAction removes it again.
    /// </summary>
    private const int ObjectMoving = -101;

    private GeomEditorModel myModel;
    private TransformModel myTrsfModel;
    private ViewController myView;
    private HotPointDisplayer myDisplayer;
    private Color myPointColor;
    private double myPointSize;
    /// <summary>
    /// The single selected non-point object whose hot points are shown and edited, or InvalidID
    /// when zero or several objects are selected.
    /// </summary>
    private int myObjectID;
    /// <summary>
    /// Selected ids of the types in myTypes, from filterSelected; null when nothing is selected.
    /// MoveObject and the ObjectsModified event use the whole list.
    /// </summary>
    private IList<int> myObjects;
    /// <summary>
    /// Maps a drawn marker id to its hot point. A null value means the marker is free for reuse by
    /// getFreePointID; keys are only ever removed for ObjectMoving.
    /// </summary>
    private Dictionary<int, HotPoint> myTempObjMap;
    private bool myIsDisplayed;
    /// <summary>
    /// Marker id being acted on, ObjectMoving for a whole-selection move, or InvalidID when no
    /// action is pending.
    /// </summary>
    private int myActivePointID;
    /// <summary>
    /// Set once performAction succeeds; mouse up commits only when it is true, and in AddPoint it
    /// decides between appending and moving.
    /// </summary>
    private bool myModified;
    private HotPoint myModifiedPoint;
    /// <summary>
    /// World position at which the last drag step was applied; each new step passes its delta from
    /// here.
    /// </summary>
    private double myLastX, myLastY;
    /// <summary>
    /// Pixel offset from the cursor to the anchor point in MoveObject mode; zero for real markers,
    /// so their drags follow the cursor directly.
    /// </summary>
    private int myDX, myDY;
    /// <summary>
    /// Translation accumulated during a move of more than MaxObjectNumber objects; it is applied
    /// only once, in endAction.
    /// </summary>
    private double mySavedDX, mySavedDY;
    /// <summary>
    /// Cached xmin, ymin, xmax, ymax of the moved selection, valid while myBoxValid is true.
    /// </summary>
    private double[] myBoundBox;
    /// <summary>
    /// Id of the temporary rectangle drawn in place of a large selection while it is dragged.
    /// </summary>
    private int myBoxPrsID;
    private bool myBoxValid;
    /// <summary>
    /// World position of the last press, exposed through LastMousePosition.
    /// </summary>
    private double myClickedX, myClickedY;

    private EventHandler<ClickEventArgs> myPointDraggedHandler;
    private MouseEventHandler myMouseDownHandler;
    private MouseEventHandler myMouseUpHandler;
    private MouseEventHandler myMouseMoveHandler;

    /// <summary>
    /// True from the moment beginAction hooks the view's drag events until endAction unhooks them
    /// and restores mySavedMode.
    /// </summary>
    private bool myHandlerActivated;
    private ViewUpdateMode mySavedMode;

    private EventHandler<System.EventArgs> myObjectVisibleHandler;
    private EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> myStoppedHandler;
    private EventHandler myPointAddedHandler;
    /// <summary>
    /// True while the append-polyline child operation runs; suspend and resume then keep the
    /// pending action and its markers.
    /// </summary>
    bool myChildOperationStarted;

    // holds the property object which is connected to the points
    private EventHandler myPropertyViewHandler;
    private EventHandler<ObjectModifiedEventArgs> myObjectHandler;
    /// <summary>
    /// Property-grid object whose ObjectsModified event is currently hooked, so it can be unhooked
    /// when the grid selection changes.
    /// </summary>
    private PropertyGeom myConnectedObject;
    
    private EditAction myAction;
    /// <summary>
    /// True during an action; it stops view-visibility changes from rebuilding the markers
    /// mid-drag.
    /// </summary>
    private bool myIsActive;

    /// <summary>
    /// Outcome of the most recent endAction.
    /// </summary>
    public ExecutionStatus ActionResult;
    /// <summary>
    /// Above this many selected objects, MoveObject drags only a bounding rectangle and translates
    /// the objects once at the end.
    /// </summary>
    public int MaxObjectNumber;
    private Color myRectColor;
    /// <summary>
    /// Object types that filterSelected keeps, in this order.
    /// </summary>
    private ObjectType[] myTypes;

    // -------------------------------------------------------------------------
    public Color PointColor
    {
      get { return myPointColor; }
      set { myPointColor = value; }
    }
    // -------------------------------------------------------------------------
    public double PointSize
    {
      get { return myPointSize; }
      set { myPointSize = value; }
    }
    // -------------------------------------------------------------------------
    public HotPoint ModifiedPoint
    {
      get { return myModifiedPoint; }
    }
    // -------------------------------------------------------------------------
    public EditAction Mode
    {
      get { return myAction; }
      set
      {
        // Switching mode while an action is pending rolls that action back, so no half-finished
        // edit from the old mode survives.
        if (myActivePointID != BaseModel.InvalidID)
        {
          endAction(false);
        }
        myAction = value;
        // Which markers can be picked depends on the mode, so it is re-evaluated before the mode
        // is stored in preferences.
        updateSelectablePoints();
        UILogicController.PreferencesController.SetValue(
          null, PreferenceKeys.GEOMEDITORMODE, (int)myAction);
        
      }
    }
    // -------------------------------------------------------------------------
    public Point2D LastMousePosition
    {
      get { return new Point2D(myClickedX, myClickedY); }
    }
    // -------------------------------------------------------------------------
    public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
    // -------------------------------------------------------------------------
    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
    // -------------------------------------------------------------------------
    public event EventHandler ActionStarted;
    // -------------------------------------------------------------------------
    public event EventHandler ActionFinished;
    // -------------------------------------------------------------------------
    public Color RectangleColor
    {
      get { return myRectColor; }
      set { myRectColor = value; }
    }
    // -------------------------------------------------------------------------
    public OperationGeomEditor()
      : base((int)OperationIDs.GEOMEDITOR)
    {
      myObjectID = BaseModel.InvalidID;
      myActivePointID = BaseModel.InvalidID;
      myBoxPrsID = BaseModel.InvalidID;
      myTypes = new ObjectType[4] { ObjectType.Point, ObjectType.Polyline, 
        ObjectType.Arc, ObjectType.Ellipse };

      OccDocument doc = UILogicController.Document as OccDocument;
      myModel = new GeomEditorModel(doc);
      myTrsfModel = new TransformModel(doc);
      myTempObjMap = new Dictionary<int, HotPoint>();
      myModified = false;
      myIsActive = false;

      // Keeps both models pointed at the current document whenever a new one is set.
      UILogicController.Instance.DocumentSet +=
        new EventHandler<Core.Utility.EventArgs.DocumentEventArgs>(OnDocumentSet);

      // Delegates are created once and kept so that each later += has a matching -= on the same
      // instance.
      myMouseDownHandler = new MouseEventHandler(onMouseDown);
      myMouseUpHandler = new MouseEventHandler(onMouseUp);
      myMouseMoveHandler = new MouseEventHandler(onMouseMove);
      myPointDraggedHandler = new EventHandler<ClickEventArgs>(OnPointDragged);

      myHandlerActivated = false;
      myObjectVisibleHandler = new EventHandler<System.EventArgs>(onObjectVisibleChanged);
      myStoppedHandler = new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(OnOperationStopped);
      myPointAddedHandler = new EventHandler(OnPointAdded);
      myChildOperationStarted = false;
      myPropertyViewHandler = new EventHandler(OnPropertyGridSelectedObjectsChanged);
      myObjectHandler = new EventHandler<ObjectModifiedEventArgs>(OnObjectModified);
      myConnectedObject = null;

      myPointColor = Color.DarkOrange;
      myPointSize = 5.0;
      // Defaults: orange markers of size 5, a 500-object threshold for rectangle-only moves and a
      // light green rectangle.
      MaxObjectNumber = 500;
      myBoundBox = new double[4];
      myRectColor = Color.LightGreen;
    }
    // -------------------------------------------------------------------------
    private void OnDocumentSet(object sender, Core.Utility.EventArgs.DocumentEventArgs args)
    {
      OccDocument doc = null;
      if (args != null)
      {
        doc = args.Document as OccDocument;
      }

      // Becomes null when the event has no arguments or the document is not an OccDocument. The
      // cached box belonged to the old document, so it is invalidated.
      myModel.Document = doc;
      myTrsfModel.Document = doc;
      myBoxValid = false;
    }

    // -------------------------------------------------------------------------
    public void SetParameter(object theParameter)
    {
      // Must be given a ViewController before the operation starts; any other value leaves myView
      // null and startOperation aborts.
      if (theParameter != null && theParameter is ViewController)
      {
        myView = theParameter as ViewController;
      }
      else
      {
        myView = null;
      }
    }
    // -------------------------------------------------------------------------
    public bool IsModeOnOff(int theMode)
    {
      // True only for the number of the current mode.
      return theMode == (int)Mode;
    }
    // -------------------------------------------------------------------------
    public void SwitchModeOnOff(int theMode, Boolean theOn)
    {
      // Switching off sets None whatever mode number is passed, so turning off a mode that is not
      // active also clears the active one.
      if (theOn)
      {
        Mode = (EditAction)theMode;
      }
      else
      {
        Mode = EditAction.None;
      }
    }
    // -------------------------------------------------------------------------
    public void SetPrecision(double thePrecision)
    {
      myModel.Precision = thePrecision;
    }
    // -------------------------------------------------------------------------
    public override bool IsValid(int theOtherOperationID)
    {
      return true;
    }
    // -------------------------------------------------------------------------
    protected override void startOperation()
    {
      // Without a view nothing can be edited, so the operation aborts.
      if (myView == null)
      {
        Abort();
        return;
      }

      // Precision is reread from preferences on every start, replacing any value set earlier
      // through SetPrecision.
      myModel.Precision = UILogicController.PreferencesController.GetDoubleValue(
        null, PreferenceKeys.GEOMEDITORPRECISION);

      FormMainFrame main = UILogicController.MainFrame as FormMainFrame;
      // Follows property-grid selection so that edits made in the grid can refresh the markers
      // (see OnObjectModified).
      main.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged += myPropertyViewHandler;

      // A new displayer is made for each start; resumeOperation then builds the markers and hooks
      // the mouse.
      myDisplayer = new HotPointDisplayer(myView);
      resumeOperation();
    }
    // -------------------------------------------------------------------------
    protected override void stopOperation()
    {
      // A start that aborted left myView null, so there is nothing to undo.
      if (myView == null)
      {
        return;
      }

      // Suspending first, while myView is still set, lets the mouse handlers unhook from its
      // viewport.
      suspendOperation();
      myView = null;

      FormMainFrame main = UILogicController.MainFrame as FormMainFrame;
      main.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged -= myPropertyViewHandler;
    }
    // -------------------------------------------------------------------------
    protected override void resumeOperation()
    {
      // While the child operation runs, the current markers and selection are kept as they are;
      // OnOperationStopped finishes that action.
      if (!myChildOperationStarted)
      {
        SelectionChanged();
      }
      
      if (myView != null && myView.VPort != null)
      {
        myView.VPort.MouseDown += myMouseDownHandler;
        myView.VPort.MouseUp += myMouseUpHandler;
        myView.ObjectChanged += myObjectVisibleHandler;
      }

    }
    // -------------------------------------------------------------------------
    protected override void suspendOperation()
    {
      // Outside a child operation, any pending action or hooked drag is rolled back and every
      // marker is erased and freed. During a child operation the open transaction must survive for
      // OnOperationStopped to commit.
      if (!myChildOperationStarted)
      {
        if (myActivePointID != BaseModel.InvalidID || myHandlerActivated)
        {
          endAction(false);
        }
        clearHotPoints(true, true);
      }

      if (myView != null && myView.VPort != null)
      {
        myView.VPort.MouseDown -= myMouseDownHandler;
        myView.VPort.MouseUp -= myMouseUpHandler;
        myView.ObjectChanged -= myObjectVisibleHandler;
      }

    }
    // -------------------------------------------------------------------------
    private IList<int> filterSelected()
    {
      // Returns null when nothing is selected, otherwise the selected ids of myTypes in the order
      // Point, Polyline, Arc, Ellipse. The list can be empty when only other types are selected.
      // The first loop only sizes it.
      List<int> additionalObjects = null;
      IDictionary<ObjectType, IList<int>> objs =
        UILogicController.SelectionController.SelectedByTypes();

      // filter selected objects
      if (objs != null && objs.Count > 0)
      {
        int size = 0;

        foreach (ObjectType t in myTypes)
        {
          if (objs.ContainsKey(t))
          {
            size += objs[t].Count;
          }
        }

        additionalObjects = new List<int>(size);

        foreach (ObjectType t in myTypes)
        {
          if (objs.ContainsKey(t))
          {
            additionalObjects.AddRange(objs[t]);
          }
        }
      }
      return additionalObjects;
    }

    // -------------------------------------------------------------------------
    public override void SelectionChanged()
    {
      // Remembers whether markers were shown, so that displayHotPoints forces a view update to
      // erase them even if no new markers appear.
      bool isDisplayed = myIsDisplayed;
      clearHotPoints(true, false);

      myObjects = filterSelected();

      // Markers appear only for exactly one selected non-point object. With two polylines
      // selected, for example, there are no markers, but both stay in myObjects for MoveObject.
      if(myObjects != null && myObjects.Count == 1)
      {
        myObjectID = myObjects[0];

        if (UILogicController.Document.GetObjectType(myObjectID) == ObjectType.Point)
        {
          myObjectID = BaseModel.InvalidID;
        }
      }
      else
      {
        myObjectID = BaseModel.InvalidID;
      }

      myModified = false;
      myBoxValid = false;

      // The object must also be visible in this view; with no view there is nothing to edit.
      if (myView == null || !myView.IsDisplayed(myObjectID))
      {
        myObjectID = BaseModel.InvalidID;
      }

      displayHotPoints(isDisplayed, true);
    }
    // -------------------------------------------------------------------------
    private void onObjectVisibleChanged(object theSender, System.EventArgs theArgs)
    {
      // Changes during an action must not rebuild markers while a point is being dragged.
      if (myIsActive)
      {
        return;
      }

      SelectionChanged();
    }
    // -------------------------------------------------------------------------
    private void OnPropertyGridSelectedObjectsChanged(object sender, System.EventArgs e)
    {
      // reset if needed
      if (myConnectedObject != null)
      {
        // Drops the previous grid object before the new grid selection is examined.
        myConnectedObject.ObjectsModified -= myObjectHandler;
        myConnectedObject = null;
      }

      // The sender is used as a PropertyGrid; only a single selected PropertyGeom gets connected.
      object[] objs = (sender as PropertyGrid).SelectedObjects;

      if (objs != null && objs.Length == 1 && objs[0] is PropertyGeom)
      {
        myConnectedObject = objs[0] as PropertyGeom;
        myConnectedObject.ObjectsModified += myObjectHandler;
      }
    }
    // -------------------------------------------------------------------------
    private void OnObjectModified(object sender, ObjectModifiedEventArgs e)
    {
      // Ignores edits reported for another view type, edits that do not include the edited object,
      // and edits that arrive during an action. Otherwise it rebuilds the markers at the new
      // positions.
      if (myView == null || e.ViewType != myView.Type() ||
        !e.ObjectIDs.Contains(myObjectID) || myActivePointID != BaseModel.InvalidID)
      {
        return;
      }

      clearHotPoints(true, false);
      displayHotPoints(false, false);
      UILogicController.PropertyViewController.Refresh();
    }
    // -------------------------------------------------------------------------
    private void displayHotPoints(Boolean forceUpdate, Boolean updateColor)
    {
      if (myObjectID != BaseModel.InvalidID)
      {
        // Each hot point either reuses a free marker or gets a new one. With 3 free markers and 5
        // hot points, for example, the first three reuse ids and the last two are newly drawn.
        IList<HotPoint> pnts = myModel.GetObjectHotPoints(myObjectID);

        if (pnts != null && pnts.Count > 0)
        {
          // Once no free marker is found, none can appear later in the loop, so searching stops
          // and every later point gets a new marker.
          bool displayNewPoint = true;
          int hotPntID = BaseModel.InvalidID;
          int markerType;

          foreach (HotPoint pnt in pnts)
          {
            hotPntID = BaseModel.InvalidID;

            if (displayNewPoint)
            {
              // try to retrieve free point marker
              hotPntID = getFreePointID();
            }

            if (hotPntID == BaseModel.InvalidID)
            {
              displayNewPoint = false;

              hotPntID = myDisplayer.DisplayPoint(pnt.Location.X, pnt.Location.Y, myPointColor, myPointSize);
              myTempObjMap.Add(hotPntID, pnt);
            }
            else
            {
              myDisplayer.SetPoint(hotPntID, pnt.Location.X, pnt.Location.Y);
              myTempObjMap[hotPntID] = pnt;

              // A reused marker keeps the color and size it was drawn with, so these are reapplied
              // only when asked for.
              if (updateColor)
              {
                myDisplayer.SetPointColor(hotPntID, myPointColor);
                myDisplayer.SetPointSize(hotPntID, myPointSize);
              }
            }

            if (hotPntID != BaseModel.InvalidID)
            {
              markerType = HotPointDisplayer.MT_POINT;

              // Center points are drawn 4 larger (5 becomes 9 by default) and show an arrow in the
              // direction of their angle.
              if (pnt.Type == HotPointType.Center)
              {
                myDisplayer.SetPointSize(hotPntID, myPointSize + 4);
                markerType = getDirectionMarker(pnt.Angle);
              }

              myDisplayer.SetPointType(hotPntID, markerType);
              myIsDisplayed = true;
            }
          } // foreach

          // New markers must get the pickability that suits the current mode.
          updateSelectablePoints();
        }
      }

      // Updates when forced or when at least one marker was drawn.
      if (forceUpdate || myIsDisplayed)
      {
        myDisplayer.UpdateView();
      }
    }
    // -------------------------------------------------------------------------
    private int getDirectionMarker(double theAngle)
    {
      // Splits the angle, in radians, into eight 45-degree sectors centered on the axes. Only its
      // absolute value and sign are used, so the bounds assume -π..π. For example 1.0 lies between
      // π/8 (0.393) and 3π/8 (1.178), giving up-right, and -2.0 lies between 5π/8 and 7π/8, giving
      // down-left.
      int markerType = HotPointDisplayer.MT_POINT;
      double piEighth = System.Math.PI / 8;
      double absAngle = System.Math.Abs(theAngle);

      if (absAngle < piEighth)
      {
        markerType = HotPointDisplayer.MT_ARROW_RIGHT;
      }
      else if (absAngle < 3 * piEighth)
      {
        if (theAngle > 0)
        {
          markerType = HotPointDisplayer.MT_ARROW_UP_RIGHT;
        }
        else
        {
          markerType = HotPointDisplayer.MT_ARROW_DOWN_RIGHT;
        }
      }
      else if (absAngle < 5 * piEighth)
      {
        if (theAngle > 0)
        {
          markerType = HotPointDisplayer.MT_ARROW_UP;
        }
        else
        {
          markerType = HotPointDisplayer.MT_ARROW_DOWN;
        }
      }
      else if (absAngle < 7 * piEighth)
      {
        if (theAngle > 0)
        {
          markerType = HotPointDisplayer.MT_ARROW_UP_LEFT;
        }
        else
        {
          markerType = HotPointDisplayer.MT_ARROW_DOWN_LEFT;
        }
      }
      else
      {
        markerType = HotPointDisplayer.MT_ARROW_LEFT;
      }

      return markerType;
    }
    // -------------------------------------------------------------------------
    private void updateSelectablePoints()
    {
      // Free entries are skipped, and types not listed keep their current state. Point and
      // EndPoint are pickable only in MovePoint; Center in any mode except None and MoveObject;
      // SegmentStart in MovePoint and Delete, in AddPoint only at a curve end, and in Cut only in
      // the interior.
      HotPointType pointType;

      foreach (KeyValuePair<int, HotPoint> pair in myTempObjMap)
      {
        if (pair.Value != null)
        {
          pointType = pair.Value.Type;
          switch (pointType)
          {
            case HotPointType.EndPoint:
            case HotPointType.Point:
                myDisplayer.SetPointSelectable(pair.Key,
                  myAction == EditAction.MovePoint);
              break;
            case HotPointType.Center:
              myDisplayer.SetPointSelectable(pair.Key,
                myAction != EditAction.None && myAction != EditAction.MoveObject);
              break;
            case HotPointType.SegmentStart:
              myDisplayer.SetPointSelectable(pair.Key,
                myAction == EditAction.MovePoint ||
                (myAction == EditAction.AddPoint && pair.Value.IsEndPoint) ||
                (myAction == EditAction.Cut && !pair.Value.IsEndPoint) ||
                myAction == EditAction.Delete);
              break;
          }
        }
      } // foreach
    }
    // -------------------------------------------------------------------------
    private void clearHotPoints(bool theDelete, bool theUpdate)
    {
      // Erases every drawn marker. With theDelete, every entry is marked free but its id is kept,
      // so displayHotPoints can reuse it through SetPoint.
      myDisplayer.EraseAll();
      myIsDisplayed = false;

      if (theDelete)
      {
        // Keys are copied first because assigning through the indexer while enumerating Keys would
        // break the enumeration.
        IList<int> ids = new List<int>(myTempObjMap.Count);

        foreach (int id in myTempObjMap.Keys)
        {
          ids.Add(id);
        }

        foreach (int id in ids)
        {
          myTempObjMap[id] = null;
        }
      }

      if (theUpdate)
      {
        myDisplayer.UpdateView();
      }
    }
    // -------------------------------------------------------------------------
    private int getFreePointID()
    {
      // Linear scan that returns the first key whose hot point is null, or InvalidID when every
      // marker is in use.
      int freeID = BaseModel.InvalidID;

      foreach (KeyValuePair<int, HotPoint> pair in myTempObjMap)
      {
        if (pair.Value == null)
        {
          freeID = pair.Key;
          break;
        }
      }

      return freeID;
    }
    // -------------------------------------------------------------------------
    private void onMouseDown(object sender, MouseEventArgs e)
    {

      // Only a left press on a visible viewport starts anything. The picker returns the marker
      // under the cursor and reports the object hit through objectID.
      if (myView.VPort.Visible &&
          e.Button == MouseButtons.Left)
      {
        HotPoint p = null;
        int objectID = BaseModel.InvalidID;

        myActivePointID = myDisplayer.GetPointPicked(myView.VPort, e.X, e.Y,
            out objectID);

        // first check whether a hot point or user defined location is selected
        if (myActivePointID != BaseModel.InvalidID
          && myTempObjMap.ContainsKey(myActivePointID))
        {
          // get the hot point 
          p = myTempObjMap[myActivePointID];
          // The marker's location becomes the drag origin and LastMousePosition; the zero offsets
          // make drag steps use the cursor position itself.
          myLastX = p.Location.X;
          myLastY = p.Location.Y;

          myDX = 0;
          myDY = 0;
          myClickedX = myLastX;
          myClickedY = myLastY;
        }
        else if (myObjects != null && myObjects.Contains(objectID) &&
          myAction == EditAction.MoveObject)
        {
          // move object, local emulation of a virtual hot point
          myActivePointID = ObjectMoving;
          // The virtual hot point sits at the anchor point; dragging it moves every selected
          // object by the same deltas.
          p = new HotPoint(HotPointType.Point);
          p.Location = OperationAnchorPointProvider.GetAnchorPoint();

          // A stale ObjectMoving entry may remain, so it is overwritten rather than added twice.
          if (myTempObjMap.ContainsKey(myActivePointID))
          {
            myTempObjMap[myActivePointID] = p;
          }
          else
          {
            myTempObjMap.Add(myActivePointID, p);
          }

          myLastX = p.Location.X;
          myLastY = p.Location.Y;

          myDX = 0;
          myDY = 0;
          myClickedX = myLastX;
          myClickedY = myLastY;

          int scrX, scrY;
          if (myView.ConvertWorldToScreenCoords(myLastX, myLastY, 0, out scrX, out scrY))
          {
            // Pixel offset from the cursor to the anchor. With the anchor at screen (200,150) and
            // a press at (180,160), DX=20 and DY=-10, so later drags measure the anchor's motion,
            // not the cursor's.
            myDX = scrX - e.X;
            myDY = scrY - e.Y;
          }

          double wX, wY, wZ;
          if (myView.ConvertScreenToWorldCoords(e.X, e.Y, out wX, out wY, out wZ))
          {
            // The press position is recorded in world coordinates for LastMousePosition, unlike
            // the marker case.
            myClickedX = wX;
            myClickedY = wY;
          }

          // The action starts only on the first move, so a plain click on an object opens no
          // transaction; the return skips the reset below.
          myView.VPort.MouseMove += myMouseMoveHandler;

          return;
        }

        // A picked marker starts its action on the press. If beginAction refuses (mode None, or no
        // child operation), the id is reset below.
        if (p != null)
        {
          if (beginAction(p))
            return;
        }
      }

      // Reached for other buttons, a hidden viewport, nothing picked, or a refused action.
      myActivePointID = BaseModel.InvalidID;
    }
    // -------------------------------------------------------------------------
    private void onMouseMove(object sender, MouseEventArgs e)
    {
      // Hooked only after a MoveObject press. The first move with the left button held begins the
      // action; the handler unhooks after one call, because later motion arrives through
      // PointDragged.
      if (myActivePointID != BaseModel.InvalidID)
      {
        if (e.Button != MouseButtons.Left ||
            !beginAction(myTempObjMap[myActivePointID]))
        {
          myActivePointID = BaseModel.InvalidID;
        }
        myView.VPort.MouseMove -= myMouseMoveHandler;
      }
    }
    // -------------------------------------------------------------------------
    private void onMouseUp(object sender, MouseEventArgs e)
    {
      // The move handler is unhooked here too, in case the button was released without moving. The
      // edit is committed only if some step changed the model.
      if (myActivePointID != BaseModel.InvalidID)
      {
        myView.VPort.MouseMove -= myMouseMoveHandler;
        endAction(myModified);
      }
    }
    // -------------------------------------------------------------------------
    private void OnPointMoved(object sender, ClickEventArgs args)
    {
    }
    // -------------------------------------------------------------------------
    private void OnPointDragged(object sender, ClickEventArgs args)
    {
      // Only drag modes act on these events. When an offset exists, the shifted pixel is converted
      // so the delta is the anchor's. If a step fails, myLastX/Y stay put, so the next delta also
      // carries the missed motion.
      if ((myAction == EditAction.MoveArc || myAction == EditAction.MoveObject ||
           myAction == EditAction.MovePoint)
        && myActivePointID != BaseModel.InvalidID
        && myTempObjMap.ContainsKey(myActivePointID))
      {
        HotPoint p = myTempObjMap[myActivePointID];
        if (p != null)
        {
          double wX = args.X;
          double wY = args.Y;
          if (System.Math.Abs(myDX) > 0 || System.Math.Abs(myDY) > 0)
          {
            double newWX, newWY, newWZ;
            if(myView.ConvertScreenToWorldCoords(args.XPixel + myDX, args.YPixel + myDY,
               out newWX, out newWY, out newWZ))
            {
              wX = newWX;
              wY = newWY;
            }
          }

          if(performAction(p, wX - myLastX, wY - myLastY, true))
          {
            myLastX = wX;
            myLastY = wY;
          }
        }
      }
    }
    // -------------------------------------------------------------------------
    private void OnPointClicked(object sender, ClickEventArgs args)
    {
    }
    // -------------------------------------------------------------------------
    private void OnPointAdded(object sender, System.EventArgs args)
    {
      // Runs when the child append-polyline operation adds an element while a marker is active.
      if (sender != null && sender is OperationAppendPolyline &&
        myActivePointID != BaseModel.InvalidID &&
        myTempObjMap.ContainsKey(myActivePointID))
      {
        // first retrieve polyline element and append it
        OperationAppendPolyline op = sender as OperationAppendPolyline;
        // The newest element is the last one in the child's form.
        FormCreatePolyline gui = (op as OperationController).OperationView
          as FormCreatePolyline;
        IList<CurveElement> list = gui.Elements;

        if (list != null && list.Count > 0)
        {
          // last element is added
          CurveElement el = list[list.Count - 1];
          // Segment parameters are four values (start x, y, end x, y). Arc parameters are six:
          // center x, y, radius, the two angle values, and 1 or -1 for counter-clockwise or
          // clockwise. Other element types give an empty list.
          IList<double> param = new List<double>(6);
          
          if (el.Type == GeomElementType.Segment)
          {
            param.Add(el.StartPoint.X);
            param.Add(el.StartPoint.Y);
            param.Add(el.EndPoint.X);
            param.Add(el.EndPoint.Y);
          }
          else if (el.Type == GeomElementType.Arc)
          {
            param.Add(el.Center.X);
            param.Add(el.Center.Y);
            param.Add(el.Radius);
            Point2D angle = el.Angles;
            param.Add(angle.X);
            param.Add(angle.Y);

            double ccw = 1.0;
            if (!el.IsCCWDirection)
            {
              ccw = -1.0;
            }
            param.Add(ccw);
          }

          HotPoint pnt = myTempObjMap[myActivePointID];
          // The hot point moves to the element's end, so the next appended element continues from
          // there.
          pnt.Location.SetCoords(el.EndPoint.X, el.EndPoint.Y);

          // On success the change is marked for commit and the object redrawn, but the markers
          // stay erased while the child runs.
          if (myModel.AppendObjectElement(myObjectID, pnt, param))
          {
            myModified = true;
            redisplayObject(false);
          }
        }
      }
    }
    // -------------------------------------------------------------------------
    private void OnOperationStopped(object sender, GALDELIO.Core.IContracts.EventArgs.EventArgs args)
    {
      // The flag is cleared before endAction so that endAction does not try to abort the child
      // that is already stopping. The commit happens only if something was appended.
      if (sender != null && sender is OperationAppendPolyline)
      {
        // unregister and reset states
        OperationAppendPolyline op = sender as OperationAppendPolyline;
        op.Stopped -= myStoppedHandler;
        op.PointAdded -= myPointAddedHandler;
        myChildOperationStarted = false;
        endAction(myModified);
      }
    }
    // -------------------------------------------------------------------------
    private bool beginAction(HotPoint thePoint)
    {
      // Returns false in None so the caller clears the active id; in every other case it returns
      // true or starts the child operation.
      if (myAction == EditAction.None)
      {
        return false;
      }

      // Listeners are told before the transaction opens; each action then runs in its own
      // transaction, and any leftover one is rolled back first.
      if (ActionStarted != null)
      {
        ActionStarted(this, new System.EventArgs());
      }

      myIsActive = true;

      if (hasOpenTransaction())
      {
        abortTransaction();
      }
      openTransaction();

      myModified = false;
      myModifiedPoint = thePoint;

      // One-shot edits are applied on the press with zero delta; their result alone decides
      // whether mouse up commits. Drag events later ignore these modes.
      if (myAction == EditAction.MakeLine || myAction == EditAction.Cut
        || myAction == EditAction.Delete)
      {
        myModified = performAction(thePoint, 0, 0, false);
      }

      if (myAction == EditAction.AddPoint)
      {
        if (thePoint.Type == HotPointType.Center)
        {
          // Because myModified was just reset, performAction takes its append branch with no
          // parameters.
          myModified = performAction(thePoint, 0, 0, false);
        }
        else
        {
          // start poly line command
          IOperationController op = UILogicController.OperationStack.GetOperation(
            (int)OperationIDs.APPENDPOLYLINE);

          // Uses the existing append-polyline operation, or creates one (the true argument) when
          // none exists.
          if (op == null)
          {
            op = UILogicController.OperationStack.GetOperation(
              (int)OperationIDs.APPENDPOLYLINE, true);
          }

          if (op != null && op is OperationAppendPolyline)
          {
            // Markers are erased but keep their entries, and the child's events are hooked before
            // it starts at the hot point's location. Keeping myActivePointID set lets OnPointAdded
            // know which point is being extended.
            clearHotPoints(false, false);

            op.Stopped += myStoppedHandler;
            (op as OperationAppendPolyline).PointAdded += myPointAddedHandler;
            myChildOperationStarted = true;
            UILogicController.OperationStack.StartOperation(
              (int)OperationIDs.APPENDPOLYLINE, thePoint.Location);

            return true;
          }

          return false;
        }        
      }

      // Drag mode: the view reports drags through PointDragged. View updates are disabled during
      // the drag and the old mode is saved for endAction; the saved deltas restart at zero and the
      // markers are hidden.
      myView.ActivateExternalPointClickedHandler(true);
      myView.PointDragged += myPointDraggedHandler;

      myHandlerActivated = true;
      mySavedMode = myView.UpdateMode;
      myView.UpdateMode = ViewUpdateMode.DISABLED;
      mySavedDX = 0.0;
      mySavedDY = 0.0;

      clearHotPoints(false, true);

      return true;
    }
    // -------------------------------------------------------------------------
    private bool performAction(HotPoint thePoint, double theDX, double theDY,
      bool theUpdateView)
    {
      // Returns whether the model accepted the step; success marks the edit as modified and can
      // redraw the object at once.
      bool isPerformed = false;

      switch (myAction)
      {
        case EditAction.AddPoint:
          // In AddPoint, the first successful step appends an element at the point; later steps
          // move it.
          if (myModified)
          {
            isPerformed = myModel.MoveObjectPoint(myObjectID, thePoint,
              theDX, theDY);
          }
          else
          {
            isPerformed = myModel.AppendObjectElement(myObjectID, thePoint, null);
          }
          break;

        case EditAction.MoveObject:
          // For a large selection only the delta is accumulated, and success is reported so
          // myLastX/Y advance. Three drags of 1.0, 2.0 and -0.5 in X give mySavedDX = 2.5, applied
          // once in endAction.
          if (myObjects.Count > this.MaxObjectNumber)
          {
            mySavedDX += theDX;
            mySavedDY += theDY;
            isPerformed = true;
          }
          else
          {
            isPerformed = myTrsfModel.Translate(myObjects, 0, 0, 0,
              theDX, theDY, 0);
          }
          break;

        case EditAction.MovePoint:
          isPerformed = myModel.MoveObjectPoint(myObjectID, thePoint,
            theDX, theDY);
          break;

        case EditAction.MoveArc:
          isPerformed = myModel.MoveArcSegment(myObjectID, thePoint,
            theDX, theDY);
          break;

        case EditAction.MakeLine:
          isPerformed = myModel.MakeLineSegment(myObjectID, thePoint);
          break;

        case EditAction.Delete:
          isPerformed = myModel.RemoveObjectPoint(myObjectID, thePoint);
          break;

        case EditAction.Cut:
          // A successful cut reports the new object together with the original's layer as the pair
          // { createdID, layerID }, but only when a listener exists and the document is an
          // OccDocument.
          int createdID = BaseModel.InvalidID;
          isPerformed = myModel.CutCurveByPoint(myObjectID, thePoint, out createdID);

          if (isPerformed &&
            createdID != BaseModel.InvalidID && NewObjectsCreated != null)
          {
            OccDocument doc = UILogicController.Document as OccDocument;
            
            if (doc != null)
            {
              LayerModel tmp = new LayerModel(doc);
              int layerID = tmp.GetObjectLayer(myObjectID);
              NewObjectsCreated(this, new ObjectCollectionEventArgs(
                new int[] { createdID, layerID }));
            }
          }

          break;
      }

      if (isPerformed)
      {
        myModified = true;

        if (theUpdateView)
        {
          redisplayObject(false);
        }
      }

      return isPerformed;
    }
    // -------------------------------------------------------------------------
    private void endAction(bool theCommit)
    {
      // The commit path first runs mode-specific follow-up steps, any of which can turn the commit
      // into an abort.
      if (theCommit)
      {
        if (myAction == EditAction.MovePoint ||
          myAction == EditAction.AddPoint)
        {
          HotPoint p = myTempObjMap[myActivePointID];

          // After a curve end is moved or extended, the model corrects the curve's end points.
          if (p != null && p.IsEndPoint)
          {
            myModel.CorrectCurveEndingPoints(myObjectID);
          }

          if (myAction == EditAction.MovePoint)
          {
            // In MovePoint the whole drag is kept only if RemoveSmallSegment reports success;
            // false rolls everything back.
            theCommit = myModel.RemoveSmallSegment(myObjectID, p);
          }
        }
        
        if (myAction == EditAction.MoveObject)
        {
          // A net move within 1E-07 is skipped. Otherwise the translation's result decides the
          // commit, and the cached box is shifted so the next large move needs no recomputation.
          if (System.Math.Abs(mySavedDX) > 1E-07 || System.Math.Abs(mySavedDY) > 1E-07)
          {
            theCommit = myTrsfModel.Translate(myObjects, 0, 0, 0,
              mySavedDX, mySavedDY, 0);

            // adapt bounding box
            if (myBoxValid)
            {
              myBoundBox[0] += mySavedDX;
              myBoundBox[1] += mySavedDY;
              myBoundBox[2] += mySavedDX;
              myBoundBox[3] += mySavedDY;
            }
          }
        }
        
        // Once Delete has removed the last point of an object, the object itself is deleted.
        if (myAction == EditAction.Delete &&
          myModel.IsEmptyObject(myObjectID))
        {
          deleteObject();
        }
      }

      // A child still running here (for example after a mode change) is aborted.
      // OnOperationStopped clears the flag first, so it is not aborted twice.
      if (myChildOperationStarted)
      {
        IOperationController op = UILogicController.OperationStack.GetOperation(
           (int)OperationIDs.APPENDPOLYLINE);

        if (op != null)
        {          
          op.Abort();
        }
      }

      if (theCommit)
      {
        // if last action was delete or none nothing happens
        if (myAction != EditAction.Delete &&
          myAction != EditAction.None)
        {
          // send event to update tool wizard configure page
          bool value = myChildOperationStarted;
          // Handlers that reach suspendOperation during this event see the flag set and leave the
          // markers and the still-open transaction alone.
          myChildOperationStarted = true;  // needed for MainWindow interface behaviour
          ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.NONE,
            ObjectModifiedEventArgs.ViewUpdateType.NEW, myObjects));

          myChildOperationStarted = value;
        }

        // Commits the transaction opened in beginAction.
        commitTransaction();
        ActionResult = ExecutionStatus.COMMITED;
      }
      else
      {
        // A failed model step leaves its message, which is shown as a warning before the rollback.
        if (!string.IsNullOrEmpty(myModel.ErrorMessage))
        {
          UILogicController.MessageController.AddMessage(
            MSG_TYPE.Warning, myModel.ErrorMessage);
        }
        
        // reset changes
        abortTransaction();
        ActionResult = ExecutionStatus.ABORTED;
      }

      // The virtual hot point must go before the markers are rebuilt. Otherwise clearHotPoints
      // would mark it free and getFreePointID could hand out ObjectMoving as a marker id.
      if (myActivePointID == ObjectMoving)
      {
        myTempObjMap.Remove(ObjectMoving);
      }

      myActivePointID = BaseModel.InvalidID;

      // Redraws the object and rebuilds the markers at the final geometry.
      redisplayObject(true);

      // Restores the view's update mode and stops listening to drags, undoing what beginAction set
      // up.
      if (myHandlerActivated)
      {
        myView.UpdateMode = mySavedMode;
        myView.ActivateExternalPointClickedHandler(false);
        myView.PointDragged -= myPointDraggedHandler;
        myHandlerActivated = false;
      }

      myIsActive = false;

      if (ActionFinished != null)
      {
        ActionFinished(this, new System.EventArgs());
      }
    }
    // -------------------------------------------------------------------------
    private void redisplayObject(bool updatePoints)
    {
      // With no selection there is nothing to redraw, and outside MoveObject there must be a
      // single edited object.
      if (myObjects == null || myObjects.Count == 0 ||
        (myAction != EditAction.MoveObject && myObjectID == BaseModel.InvalidID))
      {
        return;
      }

      bool updateFlag = true;

      // check if we should display a temporary box
      IProgressable prg = null;

      // For a large selection during a drag only the rectangle moves. At the end (updatePoints)
      // the rectangle is removed, and the full transformation update gets the shared progress
      // reporter.
      if (myAction == EditAction.MoveObject && myObjects != null &&
        myObjects.Count > this.MaxObjectNumber)
      {
        // check if we have to remove old box and remove progressable 
        // because we do not move the objects, just the box
        if (updatePoints)
        {
          if (myBoxPrsID != BaseModel.InvalidID)
          {
            myView.DisplayerPrimitives.RemoveTemporary(myBoxPrsID);
            myBoxPrsID = BaseModel.InvalidID;
          }
          prg = UILogicController.Progressable;
        }
        else
        {
          updateFlag = false;

          // check if a temp box is available
          if (myBoxPrsID == BaseModel.InvalidID)
          {
            // The box is computed once per selection, including tools. If that fails, a 2 by 2
            // square is placed around the anchor: an anchor at (10,5) gives (9,4) to (11,6).
            myBoxPrsID = myView.DisplayerPrimitives.CreateTemporary(
              PrimitiveType.RECTANGLE);

            // create and store the part wide bounding box in the display
            if (!myBoxValid)
            {
              double x0, x1, y0, y1, z0, z1;

              if (myTrsfModel.GetBoxWithTools(myObjects, out x0, out y0, out z0,
                out x1, out y1, out z1))
              {
                myBoundBox[0] = x0;
                myBoundBox[1] = y0;
                myBoundBox[2] = x1;
                myBoundBox[3] = y1;
              }
              else
              {
                // if no bounding box can be created
                // create one around the moved anchor point
                myBoundBox[0] = myTempObjMap[ObjectMoving].Location.X - 1.0;
                myBoundBox[1] = myTempObjMap[ObjectMoving].Location.Y - 1.0;
                myBoundBox[2] = myTempObjMap[ObjectMoving].Location.X + 1.0;
                myBoundBox[3] = myTempObjMap[ObjectMoving].Location.Y + 1.0;
              }
              myBoxValid = true;
            }
          }

          if (myBoxPrsID != BaseModel.InvalidID)
          {
            List<double> points = new List<double>(4);

            // The rectangle is drawn at the cached box shifted by the offset accumulated so far.
            points.Add(myBoundBox[0] + mySavedDX);
            points.Add(myBoundBox[1] + mySavedDY);
            points.Add(myBoundBox[2] + mySavedDX);
            points.Add(myBoundBox[3] + mySavedDY);

            myView.DisplayerPrimitives.DisplayTemporary(myBoxPrsID, points, myRectColor);
            myView.UpdateView();
          }
        }
      }

      // Both X and Y views are updated, not only the view being edited.
      List<IDisplayView> views = new List<IDisplayView>();
      views.AddRange(UILogicController.DisplayController.DisplayViews(ViewType.VIEWX));
      views.AddRange(UILogicController.DisplayController.DisplayViews(ViewType.VIEWY));

      foreach (IDisplayView dV in views)
      {
        ViewController view = dV as ViewController;

        if (view != null)
        {
          if (myAction == EditAction.MoveObject)
          {
            // Skipped while only the rectangle moves; the objects are transformed once, when the
            // action ends.
            if (updateFlag)
            {
              view.UpdateTransformation(myObjects, prg);
            }
          }
          else
          {
            view.Redisplay(myObjectID);
          }
        }
      }

      // Property values follow the geometry after every redisplay.
      UILogicController.PropertyViewController.Refresh();

      // Markers are rebuilt only on request, as at the end of an action, because they stay hidden
      // during drags.
      if (updatePoints)
      {
        clearHotPoints(true, false);
        displayHotPoints(false, false);
      }
    }
    // -------------------------------------------------------------------------
  }  // class OperationGeomEditor
}  // namespace GALDELIO.Pritalio.UI
