/*
 * Runs an interactive transform command that moves, rotates, mirrors, scales or inverts the
 * selected document objects in the 2D view or the 3D view. Starting or resuming the operation
 * picks the view that matches the dialog's visible tabs and hooks mouse and click events on it. It
 * also draws a temporary frame around the selection, plus preview primitives for whichever action
 * the dialog reports. The 2D or 3D apply path runs inside a transaction that is committed on
 * success or aborted with an error message. The selection frame, the preview keys and the
 * bounding-box array are fields shared by the event handlers, so every handler expects a view
 * chosen by onDialogTypeChanged first.
 */
namespace GALDELIO.Core.UI
{
  using System;
  using System.Drawing;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;
  using GALDELIO.Core.Client;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.IContracts.EventArgs;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.View3D;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.EventArgs;
  using EventArgs = System.EventArgs;

  /// <summary>
  /// The <see cref="OperationTransform"/> defines the main opertation for
  /// the transformation of the elements.
  /// </summary>
  public abstract partial class OperationTransform : OperationTransaction, IObjectsCreator, IObjectsModifier
  {
    /// <summary>
    /// Is raised when <see cref="OperationTransform"/> modifies objects.
    /// </summary>
    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

    /// <summary>
    /// Is raised when <see cref="OperationTransform"/> create new <see cref="IDocument"/> objects.
    /// </summary>
    public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

    /// <summary>
    /// Distance below which two coordinates count as equal
    /// </summary>
    private const double precision = 1e-6;

    /// <summary>
    /// View whose events are hooked and where previews are drawn; null when no display view of the
    /// needed type exists, and most handlers return early in that case.
    /// </summary>
    private ViewController myView;
    private TransformModel myTransformModel;
    private MeasureModel myMeasureModel;

    /// <summary>
    /// Selection filter of the operation; none in the base, a derived operation sets its own
    /// </summary>
    protected FilterObjectType mySelectionFilter;
    /// <summary>
    /// Selection frame coordinates, in one of two layouts: in a 2D view [xMin, yMin, xMax, yMax],
    /// in a 3D view [xMin, xMax, yMin, yMax, zMin, zMax]; onDialogTypeChanged reallocates it with 4
    /// or 6 entries to match the temporary primitive it creates.
    /// </summary>
    private double[] myBndBox = new double[4];
    /// <summary>
    /// Key of the temporary rectangle or box that shows the selection frame; -1 means none is
    /// created.
    /// </summary>
    private int myBndRecKey = -1;
    /// <summary>
    /// Key of the single 2D preview primitive (point, edge or line), replaced each time a 2D action
    /// changes or a mirror corner is clicked.
    /// </summary>
    private int myObjTmpKey = -1;
    /// <summary>
    /// Keys of the 3D preview primitives (points and axis lines), collected so erasePrimitives can
    /// remove them together.
    /// </summary>
    private List<int> myPrimitiveKeys = new List<int>();
    /// <summary>
    /// Surfaces recolored for the invert preview, mapped to their colour before recoloring;
    /// Color.Empty marks a surface that was displayed only for the preview and must be erased
    /// again.
    /// </summary>
    private Dictionary<int, Color> mySurfaceKeys = new Dictionary<int, Color>();
    /// <summary>
    /// Keys of curves drawn for selected bodies that were not displayed, erased with the other
    /// previews.
    /// </summary>
    private List<int> myCurveKeys = new List<int>();
    /// <summary>
    /// Set by the first drag event after a mouse-down on the frame; onMouseUp uses it to tell a
    /// real drag from a simple click.
    /// </summary>
    private bool myDraggingIsActive;
    /// <summary>
    /// Preview colours; the three local rotation colours are also handed to the dialog so its axis
    /// labels match the drawn inertia axes.
    /// </summary>
    private Color myTempObjectsColor = Color.Yellow;
    private Color mySelectedFrameColor = Color.Orange;
    private Color mySymmetryPointColor = Color.Yellow;
    private Color myTargetPointColor = Color.Cyan;
    private Color myRotateXColor = Color.Red;
    private Color myRotateYColor = Color.Green;
    private Color myRotateZColor = Color.Blue;
    private Color myRotateUserAxisColor = Color.Magenta;
    private Color myRotateUserAxisPoint1Color = Color.Yellow;
    private Color myRotateUserAxisPoint2Color = Color.Cyan;
    private Color myOuterSurfaceColor = Color.Green;
    private Color myInnerSurfaceColor = Color.Red;
    /// <summary>
    /// Handlers kept in fields so that connecting and disconnecting use the same delegates on each
    /// view switch.
    /// </summary>
    private MouseEventHandler myMouseDownHandler;
    private MouseEventHandler myMouseUpHandler;
    private MouseEventHandler myMouseMovedHandler;
    private EventHandler<ClickEventArgs> myPointClickedHandler;
    private EventHandler<ClickEventArgs> myPointDraggedHandler;

    /// <summary>
    /// Creates the operation with its dialog and models
    /// </summary>
    protected OperationTransform()
      : base((int)OperationID.Transform)
    {
      // The models start with the document current at construction time; OnDocumentSet replaces it
      // later when a new document is loaded.
      OccDocument doc = UILogicController.Document as OccDocument;
      this.myTransformModel = new TransformModel(doc);
      this.myMeasureModel = new MeasureModel(doc);
      // Delegates are created once here and reused by connectHandlersOnViewEvents,
      // disconnectHandlersOnViewEvents and the drag subscription in onMouseDown and onMouseUp.
      this.myMouseDownHandler = this.onMouseDown;
      this.myMouseUpHandler = this.onMouseUp;
      this.myMouseMovedHandler = this.onMouseMoved;
      this.myPointClickedHandler = this.onPointClicked;
      this.myPointDraggedHandler = this.onPointDragged;

      // The dialog starts with only the 2D tabs; updateDialogBySelectedObjs switches the tabs to
      // what the selection needs.
      FormTransform dialog = new FormTransform(TypeOfTransformDialog.OnlyFor2DObjects);
      dialog.SetLocalRotationColors(this.myRotateXColor, this.myRotateYColor, this.myRotateZColor);
      dialog.Action2DChanged += this.onAction2DChanged;
      dialog.Action3DChanged += this.onAction3DChanged;
      // A tab change rebinds the whole operation to the 2D or 3D view via onDialogTypeChanged.
      dialog.TypeChanged += this.onDialogTypeChanged;
      this.OperationView = dialog;
      // Follows document changes so both models and the selection filter always refer to the
      // loaded document.
      UILogicController.Instance.DocumentSet += this.OnDocumentSet;
    }

    /// <summary>
    /// Gets the dialog type that fits the selected objects
    /// </summary>
    /// <returns>The tabs to show</returns>
    protected abstract TypeOfTransformDialog defineDialogTypeBySelectedObjs();

    #region event handlers

    /// <summary>
    /// Is event handler for document load event from <see cref="IUILogicController"/>
    /// </summary>
    /// <param name="theSender">Sender object</param>
    /// <param name="theArgs">Document event args</param>
    private void OnDocumentSet(object theSender, DocumentEventArgs theArgs)
    {
      // A null argument leaves doc null, so both models and the filter are detached from any
      // document.
      OccDocument doc = null;
      if (theArgs != null)
      {
        doc = theArgs.Document as OccDocument;
      }

      this.myTransformModel.Document = doc;
      this.myMeasureModel.Document = doc;
      // The base class installs no filter, so the filter is updated only when a derived operation
      // has set one.
      if (this.mySelectionFilter != null)
      {
        this.mySelectionFilter.Document = doc;
      }
    }
    #endregion

    /// <summary>
    /// Implementing the operation start capabilities
    /// </summary>
    protected override void startOperation()
    {
      // Dialog values are reset before the view is shown so it never opens with a leftover angle.
      this.refillDialogByDefaultValues();
      // Switches undo/redo into local transaction mode for the lifetime of the operation;
      // stopOperation switches it back.
      OperationUndoRedo.SetLocalTransactionMode();
      this.OperationView.ShowView(UILogicController.MainFrame as IWin32Window);
      // Resuming does the view binding, frame drawing and filter installation, so start shares
      // that path with a resume after suspension.
      this.resumeOperation();
    }

    /// <summary>
    /// Implementing the operation stop capabilities
    /// </summary>
    protected override void stopOperation()
    {
      // Restores the normal undo/redo mode before suspending, mirroring the order used in
      // startOperation.
      OperationUndoRedo.ResetLocalTransactionMode();
      this.suspendOperation();
    }

    /// <summary>
    /// Implementing the operation resume capabilities
    /// </summary>
    protected override void resumeOperation()
    {
      // Calling the tab-change handler directly picks the view for the current tabs and hooks its
      // events; it must run before SelectionChanged, which returns at once while myView is null.
      this.onDialogTypeChanged(this, new EventArgs());
      this.SelectionChanged();
      // Installed last, once the view and frame are ready for selection changes.
      UILogicController.SelectionController.InstallFilter(this.mySelectionFilter, true);
    }

    /// <summary>
    /// Implementing the suspend operation behavior
    /// </summary>
    protected override void suspendOperation()
    {
      // The frame primitive can only be erased while a view is bound; without one there is nothing
      // drawn.
      if (this.myView != null)
      {
        this.myView.DisplayerPrimitives.ErasePrimitive(this.myBndRecKey);
        // The cursor may have been left as a hand by onMouseMoved, which would otherwise remain
        // after the operation ends.
        this.myView.VPort.Cursor = Cursors.Default;
      }

      // Marks the frame as gone so a later erase or display does not reuse the old key.
      this.myBndRecKey = -1;
      UILogicController.SelectionController.RemoveFilter(this.mySelectionFilter);
      // Also erases every preview primitive and refreshes the view.
      this.disconnectHandlersOnViewEvents();
    }

    /// <summary>
    /// Gets the Graphic view of the operation
    /// </summary>
    /// <returns>The <see cref="ViewController"/></returns>
    protected ViewController getGraphicView()
    {
      // Chooses the view type from the dialog tabs: 2D-only tabs use the 2D view, any other tab
      // set uses the 3D view.
      DisplayController displayController = UILogicController.DisplayController;

      ViewType viewType = ViewType.View3D;
      if ((this.OperationView as FormTransform).TypeOfVisibleTabs == TypeOfTransformDialog.OnlyFor2DObjects)
      {
        viewType = ViewType.View2D;
      }

      // When several views of the type exist, only the first one is used; none at all gives null,
      // which callers treat as having no view.
      IList<IDisplayView> displayViews = displayController.DisplayViews(viewType);
      if (displayViews != null && displayViews.Count > 0)
      {
        return displayViews[0] as ViewController;
      }

      return null;
    }

    /// <summary>
    /// Connect the mouse handler on viewcontroler
    /// </summary>
    protected void connectHandlersOnViewEvents()
    {
      if (this.myView != null)
      {
        // Routes point clicks in the view to this operation's PointClicked handler;
        // disconnectHandlersOnViewEvents turns this off again.
        this.myView.ActivateExternalPointClickedHandler(true);
        // PointDragged is not hooked here; onMouseDown adds it only when a drag starts on the
        // frame.
        this.myView.VPort.MouseDown += this.myMouseDownHandler;
        this.myView.VPort.MouseUp += this.myMouseUpHandler;
        this.myView.PointClicked += this.myPointClickedHandler;
        this.myView.VPort.MouseMove += this.myMouseMovedHandler;
      }
    }

    /// <summary>
    /// Disconnect the mouse handler on viewcontroler
    /// </summary>
    protected void disconnectHandlersOnViewEvents()
    {
      // Does nothing without a view, so it is safe to call before any view has been chosen.
      if (this.myView != null)
      {
        this.myView.ActivateExternalPointClickedHandler(false);
        this.myView.PointClicked -= this.myPointClickedHandler;
        this.myView.VPort.MouseUp -= this.myMouseUpHandler;
        this.myView.VPort.MouseDown -= this.myMouseDownHandler;
        this.myView.VPort.MouseMove -= this.myMouseMovedHandler;
        // Erasing here removes the previews of the current view before myView is replaced.
        this.erasePrimitives();
        this.myView.UpdateView();
      }
    }

    /// <summary>
    /// Implements the selection changed behavior
    /// Highlight and store the selected bounding box
    /// </summary>
    public override void SelectionChanged()
    {
      // Without a bound view there is no place to draw the frame, so the dialog is not refreshed
      // either.
      if (this.myView == null) return;

      // Refreshes the dialog tabs and the selection description before the frame is recomputed.
      this.updateDialogBySelectedObjs();

      double xMin;
      double yMin;
      double xMax;
      double yMax;
      double zMin;
      double zMax;

      IList<int> objects = UILogicController.SelectionController.Selected();
      // GetBox returns false when no box can be determined, for example an empty selection; the
      // frame then keeps its old coordinates and only the view is refreshed.
      bool bNoError = this.myTransformModel.GetBox(objects, out xMin, out yMin, out zMin, out xMax, out yMax, out zMax);
      if (bNoError)
      {
        // The array layout depends on the view: the 2D rectangle takes two corner points, the 3D
        // box takes min/max pairs per axis.
        if (this.myView.Type() == ViewType.View2D)
        {
          // Example: a 2D selection spanning x 0..10 and y 0..4 gives [0, 0, 10, 4].
          this.myBndBox[0] = xMin;
          this.myBndBox[1] = yMin;
          this.myBndBox[2] = xMax;
          this.myBndBox[3] = yMax;
        }
        else
        {
          // Example: the same span with z 0..2 in 3D gives [0, 10, 0, 4, 0, 2].
          this.myBndBox[0] = xMin;
          this.myBndBox[1] = xMax;
          this.myBndBox[2] = yMin;
          this.myBndBox[3] = yMax;
          this.myBndBox[4] = zMin;
          this.myBndBox[5] = zMax;

          double xCenter;
          double yCenter;
          double zCenter;
          // In 3D the selection center is written into the absolute move fields, so the target
          // starts at the current position.
          if (this.myTransformModel.GetCenter(objects, out xCenter, out yCenter, out zCenter))
          {
            (this.OperationView as FormTransform).Set3DAbsTranslationCoords(new Point3D(xCenter, yCenter, zCenter));
          }
        }

        // Reuses the temporary key from onDialogTypeChanged, so the frame is updated in place.
        this.myView.DisplayerPrimitives.DisplayTemporary(this.myBndRecKey, this.myBndBox, this.mySelectedFrameColor);
      }

      this.myView.UpdateView();
    }

    /// <summary>
    /// Updates the dialog with selected objects values
    /// </summary>
    protected virtual void updateDialogBySelectedObjs()
    {
      // Shows the selection count, or the object's name when exactly one object is selected; for
      // example three objects give "3" with the multi-selection flag set.
      string name = string.Empty;
      bool isMultiSelection = false;
      IList<int> selectedObjs = UILogicController.SelectionController.Selected();
      // A null selection leaves the tabs and description unchanged.
      if (selectedObjs == null) return;

      (this.OperationView as FormTransform).TypeOfVisibleTabs = this.defineDialogTypeBySelectedObjs();

      name = selectedObjs.Count.ToString();
      isMultiSelection = selectedObjs.Count > 1;
      if (selectedObjs.Count == 1)
      {
        name = UILogicController.Document.GetObjectName(selectedObjs[0]);
      }

      (this.OperationView as FormTransform).SetSelectedObjectDescription(name, isMultiSelection);
    }

    /// <summary>
    /// Reacts on a change of the dialog type and connects the matching view
    /// </summary>
    /// <param name="theSender">Sender object</param>
    /// <param name="theArgs">empty args</param>
    private void onDialogTypeChanged(object theSender, EventArgs theArgs)
    {
      // The old view's handlers and previews are removed before myView is replaced; after the
      // replacement they could no longer be reached.
      this.disconnectHandlersOnViewEvents();
      if (this.myView != null)
      {
        // The old frame belongs to the old view, so it is erased there and its key reset.
        this.myView.DisplayerPrimitives.EraseTemporary(this.myBndRecKey);
        this.myView.UpdateView();
      }

      this.myBndRecKey = -1;
      // May become null when no view of the required type exists; the dialog context is set to the
      // same value either way.
      this.myView = this.getGraphicView();
      (this.OperationView as FormTransform).Context = this.myView;
      // With no view, the operation stays unhooked until the next tab change.
      if (this.myView == null) return;

      if (this.myView.Type() == ViewType.View2D)
      {
        // A 2D view gets a rectangle with a 4-value array, a 3D view a box with a 6-value array;
        // SelectionChanged fills them in the matching layout.
        this.myBndRecKey = this.myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.Rectangle2d);
        this.myBndBox = new double[4];
      }
      else
      {
        this.myBndRecKey = this.myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.Box3d);
        this.myBndBox = new double[6];
      }

      // Hooks the new view only after the frame primitive exists, so mouse handlers never see a
      // stale key.
      this.connectHandlersOnViewEvents();
    }

    /// <summary>
    /// Called on a point click in the <see cref="ViewController"/>
    /// </summary>
    /// <param name="theSender">The sender object</param>
    /// <param name="theArgs">An <see cref="GALDELIO.Core.UI.View3D.ClickEventArgs"/> whith mouse clicked coordinates</param>
    protected virtual void onPointClicked(object theSender, ClickEventArgs theArgs)
    {
      // Clicks are handled only when a view is bound and arguments are present.
      if (theArgs == null || this.myView == null) return;

      FormTransform dialog = this.OperationView as FormTransform;
      TransformAction action = dialog.CurrentAction;
      // For axis mirrors the click chooses which bounding-box corner the mirror line passes
      // through.
      if (action == TransformAction.MirrorX || action == TransformAction.MirrorY)
      {
        IList<int> objects = UILogicController.SelectionController.Selected();
        double xMin;
        double yMin;
        double xMax;
        double yMax;
        double zMin;
        double zMax;

        if (this.myTransformModel.GetBox(objects, out xMin, out yMin, out zMin, out xMax, out yMax, out zMax))
        {
          // The click is compared against the box center on each axis. Example: box x 0..10, y
          // 0..4, click at (7, 1) gives center (5, 2) and corner (10, 0).
          double xCenter = xMin + (xMax - xMin) / 2;
          double yCenter = yMin + (yMax - yMin) / 2;
          double xCorner = theArgs.X > xCenter ? xMax : xMin;
          double yCorner = theArgs.Y > yCenter ? yMax : yMin;
          dialog.SetPointCoords(new Point2D(xCorner, yCorner));
          // The previous mirror line is erased before the one built from the dialog's updated
          // points is drawn.
          this.myView.DisplayerPrimitives.ErasePrimitive(this.myObjTmpKey);

          Point2D firstMirrorPoint;
          Point2D secondMirrorPoint;
          // The dialog derives the two mirror points from the corner just set; those points become
          // the preview line.
          dialog.GetMirrorValues(out firstMirrorPoint, out secondMirrorPoint);
          List<double> objectTmpVertexes = new List<double>();
          objectTmpVertexes.Add(firstMirrorPoint.X);
          objectTmpVertexes.Add(firstMirrorPoint.Y);
          objectTmpVertexes.Add(secondMirrorPoint.X);
          objectTmpVertexes.Add(secondMirrorPoint.Y);
          this.myObjTmpKey = this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Line2d, objectTmpVertexes, this.myTempObjectsColor);
        }
      }
      else if (action == TransformAction.RotateUserAxis)
      {
        double x = theArgs.X;
        double y = theArgs.Y;
        double z = theArgs.Z;
        double dx;
        double dy;
        double dz;
        bool intersectionWasFound = false;
        // x, y, z and dx, dy, dz are passed by ref to the intersection calls and may be changed by
        // them.
        this.myView.VPort.Projection(out dx, out dy, out dz);

        List<int> polygons = new List<int>();
        polygons.AddRange(this.get3DSelectedBreps());
        // Selected bodies are tried first; toolpaths are used only when no body is hit.
        if (polygons.Count > 0)
        {
          intersectionWasFound = this.myMeasureModel.GetIntersectionPoint(polygons, ref x, ref y, ref z, ref dx, ref dy, ref dz, false);
        }

        if (!intersectionWasFound)
        {
          List<int> curves = new List<int>();
          curves.AddRange(this.get3DSelectedToolpaths());
          if (curves.Count > 0)
          {
            // The projection direction is read again because the body intersection attempt
            // received it by ref and may have altered it.
            this.myView.VPort.Projection(out dx, out dy, out dz);
            // This call reports no hit with -1; any other result counts as an intersection.
            intersectionWasFound = !(this.myMeasureModel.GetIntersectionPointToolpath3D(curves, ref x, ref y, ref z, ref dx, ref dy, ref dz, false) == -1);
          }
        }

        // Without a hit on bodies or toolpaths, the user-axis points in the dialog stay unchanged.
        if (intersectionWasFound)
        {
          dialog.SetRotateUserAxisPoints(new Point3D(x, y, z));
        }
      }
      else if (action != TransformAction.Translation3DAbsolute)
      {
        dialog.SetPointCoords(new Point2D(theArgs.X, theArgs.Y));
      }

      this.myView.UpdateView();
    }

    /// <summary>
    /// Mouse move handler on the viewport control
    /// </summary>
    /// <param name="theSender">Sender object</param>
    /// <param name="theArgs">The click event argument</param>
    protected virtual void onPointDragged(object theSender, ClickEventArgs theArgs)
    {
      // Marks that a real drag occurred, so onMouseUp applies the move instead of aborting the
      // transaction.
      this.myDraggingIsActive = true;
      FormTransform dialog = this.OperationView as FormTransform;
      TransformAction action = dialog.CurrentAction;

      // Only absolute 2D translation follows the drag; other actions just refresh the view.
      if (action == TransformAction.Translation2DAbsolute)
      {
        // The drag position goes into the dialog first, and the dialog's target values are then
        // read back.
        dialog.SetPointCoords(new Point2D(theArgs.X, theArgs.Y));
        Point2D moveByDistance;
        dialog.GetTranslationAbsoluteValues(out moveByDistance);

        // The frame is shifted so its center lands on the target, using the 2D layout. Example:
        // frame [0, 0, 10, 4] has center (5, 2); a target of (8, 3) gives a shift of (3, 1) and
        // frame [3, 1, 13, 5].
        double xMoveValue = moveByDistance.X - (this.myBndBox[0] + (this.myBndBox[2] - this.myBndBox[0]) / 2);
        double yMoveValue = moveByDistance.Y - (this.myBndBox[1] + (this.myBndBox[3] - this.myBndBox[1]) / 2);

        this.myBndBox[0] += xMoveValue;
        this.myBndBox[1] += yMoveValue;
        this.myBndBox[2] += xMoveValue;
        this.myBndBox[3] += yMoveValue;

        this.myView.DisplayerPrimitives.DisplayTemporary(this.myBndRecKey, this.myBndBox, this.mySelectedFrameColor);
      }

      this.myView.UpdateView();
    }

    /// <summary>
    /// Act when the mouse is moved with the transform operation
    /// </summary>
    /// <param name="theSender">The Sender object</param>
    /// <param name="theArgs">empty event args</param>
    private void onMouseMoved(object theSender, MouseEventArgs theArgs)
    {
      // Shows a hand cursor while the pointer is inside the selection frame during absolute 2D
      // translation; onMouseDown uses that cursor to decide whether a drag starts.
      double xActual;
      double yActual;
      double zActual;
      bool isOnBoundingBox = false;
      FormTransform dialog = this.OperationView as FormTransform;
      TransformAction action = dialog.CurrentAction;
      IList<int> selectedObjs = UILogicController.SelectionController.Selected();

      if (selectedObjs != null && selectedObjs.Count > 0 && action == TransformAction.Translation2DAbsolute)
      {
        // Converts the screen position to world coordinates, then tests it against the frame in
        // the 2D layout [xMin, yMin, xMax, yMax].
        this.myView.ConvertScreenToWorldCoords(theArgs.X, theArgs.Y, out xActual, out yActual, out zActual);
        if (xActual >= this.myBndBox[0] && xActual <= this.myBndBox[2] && yActual >= this.myBndBox[1] && yActual <= this.myBndBox[3])
        {
          isOnBoundingBox = true;
        }
      }

      // Every move sets the cursor, so leaving the frame or switching action restores the default
      // cursor.
      this.myView.VPort.Cursor = isOnBoundingBox ? Cursors.Hand : Cursors.Default;
    }

    /// <summary>
    /// Act when the mouse had pressed
    /// </summary>
    /// <param name="theSender">The sender object</param>
    /// <param name="theArgs">The click event argument</param>
    private void onMouseDown(object theSender, MouseEventArgs theArgs)
    {
      FormTransform dialog = this.OperationView as FormTransform;
      TransformAction action;
      IList<int> selectedObjs;

      action = dialog.CurrentAction;
      selectedObjs = UILogicController.SelectionController.Selected();

      // Without a selection there is nothing to drag, so no transaction is opened.
      if (selectedObjs == null || selectedObjs.Count == 0)
      {
        return;
      }

      if (action == TransformAction.Translation2DAbsolute || action == TransformAction.Translation3DAbsolute)
      {
        // A drag starts only when the pointer is over the frame, which onMouseMoved signals with
        // the hand cursor.
        if (this.myView.VPort.Cursor == Cursors.Hand)
        {
          // Drag events are hooked only for the duration of the press; onMouseUp unhooks them.
          this.myView.PointDragged += this.myPointDraggedHandler;
          // The transaction opened here is closed in onMouseUp, either committed after the move or
          // aborted.
          this.openTransaction();
        }
      }
    }

    /// <summary>
    /// Act when the mouse had released
    /// </summary>
    /// <param name="theSender">The sender object</param>
    /// <param name="theArgs">The click event argument</param>
    private void onMouseUp(object theSender, MouseEventArgs theArgs)
    {
      // Releases with no transaction come from presses that did not start a drag and are ignored.
      if (!this.hasOpenTransaction())
      {
        return;
      }

      // The drag handler is removed before any outcome, so later movements without a pressed
      // button do not move the frame.
      this.myView.PointDragged -= this.myPointDraggedHandler;

      // A press and release on the frame without any drag makes no change, so the transaction is
      // aborted.
      if (!this.myDraggingIsActive)
      {
        this.abortTransaction();
        return;
      }

      this.myDraggingIsActive = false;

      FormTransform dialog = this.OperationView as FormTransform;
      TransformAction action = dialog.CurrentAction;
      // Only absolute 2D translation is applied here, using the point the drag last wrote into the
      // dialog; for other actions the objects are only redisplayed before the commit.
      if (action == TransformAction.Translation2DAbsolute)
      {
        this.translateAbsolute2D(UILogicController.SelectionController.Selected());
      }

      this.redisplayObjects(UILogicController.SelectionController.Selected(), ObjectModifiedEventArgs.ViewUpdateType.Redisplay);
      this.commitTransaction();
    }

    /// <summary>
    /// Displays the temporary primitives of the current 2D action
    /// </summary>
    /// <param name="theSender">The object which push event</param>
    /// <param name="theArgs">The action event args</param>
    protected virtual void onAction2DChanged(object theSender, ActionEventArgs theArgs)
    {
      // Redraws the single 2D preview for the action the dialog just reported; theArgs is cast to
      // point or vector arguments depending on the action.
      if (theArgs == null || this.myView == null) return;

      TransformAction action = theArgs.Action;
      IList<int> selectedObjs = UILogicController.SelectionController.Selected();
      List<double> objectTmpVertexes = new List<double>();
      FormTransform dialog = this.OperationView as FormTransform;
      PointEventArgs pointEventArgs;
      VectorEventArgs vectorEventArgs;
      double xMin;
      double yMin;
      double zMin;
      double xMax;
      double yMax;
      double zMax;
      double centerX;
      double centerY;
      double centerZ;
      Point2D firstMirrorPoint;
      Point2D secondMirrorPoint;
      bool isOnTopEdge;
      bool isOnRightEdge;

      // The previous preview is always erased first; actions without a case leave nothing drawn.
      this.myView.DisplayerPrimitives.ErasePrimitive(this.myObjTmpKey);

      switch (action)
      {
        case TransformAction.Translation2DAbsolute:
        case TransformAction.RotationPoint:
          pointEventArgs = theArgs as PointEventArgs;
          objectTmpVertexes.Add(pointEventArgs.X);
          objectTmpVertexes.Add(pointEventArgs.Y);
          this.myObjTmpKey = this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Point2d, objectTmpVertexes, this.myTempObjectsColor);
          break;
        case TransformAction.TranslationRelative:
        case TransformAction.MirrorFree:
          vectorEventArgs = theArgs as VectorEventArgs;
          objectTmpVertexes.Add(vectorEventArgs.X);
          objectTmpVertexes.Add(vectorEventArgs.Y);
          // A vector whose start and end coincide within precision is drawn as a point, since a
          // zero-length segment cannot be shown.
          if (Math.Abs(vectorEventArgs.X - vectorEventArgs.EndX) < precision &&
              Math.Abs(vectorEventArgs.Y - vectorEventArgs.EndY) < precision)
          {
            this.myObjTmpKey = this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Point2d, objectTmpVertexes, this.myTempObjectsColor);
          }
          else
          {
            objectTmpVertexes.Add(vectorEventArgs.EndX);
            objectTmpVertexes.Add(vectorEventArgs.EndY);
            // Relative translation is shown as an edge and a free mirror as a line, both from the
            // start point to the end point.
            this.myObjTmpKey = this.myView.DisplayerPrimitives.DisplayPrimitive(
                            action == TransformAction.TranslationRelative ? PrimitiveType.Edge2d : PrimitiveType.Line2d,
                            objectTmpVertexes,
                            this.myTempObjectsColor);
          }

          break;
        case TransformAction.RotationCenterGroup:
        case TransformAction.RotationCenterIndiv:
          // Group rotation needs at least one selected object; individual rotation shows its
          // center only for exactly one object.
          if (selectedObjs != null &&
              ((action == TransformAction.RotationCenterGroup && selectedObjs.Count > 0) ||
               (action == TransformAction.RotationCenterIndiv && selectedObjs.Count == 1)))
          {
            if (this.myTransformModel.GetCenter(selectedObjs, out centerX, out centerY, out centerZ))
            {
              // The computed center is also written into the dialog, so the rotation point shows
              // the real center.
              dialog.SetPointCoords(new Point2D(centerX, centerY));
              objectTmpVertexes.Add(centerX);
              objectTmpVertexes.Add(centerY);
              this.myObjTmpKey = this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Point2d, objectTmpVertexes, this.myTempObjectsColor);
            }
          }
          else if (action == TransformAction.RotationCenterIndiv && selectedObjs != null && selectedObjs.Count > 1)
          {
            // With several objects rotated individually there is no single center, so the dialog
            // point is set to the origin and no marker is drawn.
            dialog.SetPointCoords(new Point2D(0d, 0d));
          }

          break;
        case TransformAction.MirrorX:
        case TransformAction.MirrorY:
          // When the box cannot be determined, no mirror line is drawn.
          if (this.myTransformModel.GetBox(selectedObjs, out xMin, out yMin, out zMin, out xMax, out yMax, out zMax))
          {
            dialog.GetMirrorValues(out firstMirrorPoint, out secondMirrorPoint);
            // A MirrorX line is kept when it is horizontal and lies on the box's top edge (y equal
            // to yMax within precision).
            isOnTopEdge = action == TransformAction.MirrorX &&
                          Math.Abs(firstMirrorPoint.Y - secondMirrorPoint.Y) < precision &&
                          Math.Abs(firstMirrorPoint.Y - yMax) < precision;
            // A MirrorY line is kept when it is vertical and lies on the box's right edge (x equal
            // to xMax within precision).
            isOnRightEdge = action == TransformAction.MirrorY &&
                            Math.Abs(firstMirrorPoint.X - secondMirrorPoint.X) < precision &&
                            Math.Abs(firstMirrorPoint.X - xMax) < precision;
            // Otherwise the dialog is reset to the box's lower-left corner and the mirror points
            // are read again from it.
            if (!isOnTopEdge && !isOnRightEdge)
            {
              dialog.SetPointCoords(new Point2D(xMin, yMin));
              dialog.GetMirrorValues(out firstMirrorPoint, out secondMirrorPoint);
            }

            objectTmpVertexes.Add(firstMirrorPoint.X);
            objectTmpVertexes.Add(firstMirrorPoint.Y);
            objectTmpVertexes.Add(secondMirrorPoint.X);
            objectTmpVertexes.Add(secondMirrorPoint.Y);
            this.myObjTmpKey = this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Line2d, objectTmpVertexes, this.myTempObjectsColor);
          }

          break;
      }

      // Shows the new temporary primitive in the view.
      this.myView.DisplayerPrimitives.UpdateTemporaryContext();
    }

    /// <summary>
    /// Displays the temporary primitives of the current 3D action
    /// </summary>
    /// <param name="theSender">The object which push event</param>
    /// <param name="theArgs">The action event args</param>
    protected virtual void onAction3DChanged(object theSender, ActionEventArgs theArgs)
    {
      // Redraws the 3D previews for the reported action; all earlier previews, recolorings and
      // helper curves are removed first.
      if (theArgs == null || this.myView == null) return;

      TransformAction action = theArgs.Action;
      List<double> objectTmpVertexes = new List<double>();
      IList<int> selectedObjs;
      PointEventArgs pointEventArgs;
      VectorEventArgs vectorEventArgs;
      double centerX;
      double centerY;
      double centerZ;
      double xRotationPoint;
      double yRotationPoint;
      double zRotationPoint;
      double firstAxisX;
      double firstAxisY;
      double firstAxisZ;
      double secondAxisX;
      double secondAxisY;
      double secondAxisZ;
      double thirdAxisX;
      double thirdAxisY;
      double thirdAxisZ;

      this.erasePrimitives();

      switch (action)
      {
        case TransformAction.Translation3DAbsolute:
        case TransformAction.TranslationToCenter:
          // The symmetry point marks the center of all selected 3D objects, bodies and toolpaths
          // alike.
          if (this.myTransformModel.GetCenter(this.get3DSelectedOnly(false), out centerX, out centerY, out centerZ))
          {
            objectTmpVertexes.Add(centerX);
            objectTmpVertexes.Add(centerY);
            objectTmpVertexes.Add(centerZ);
            this.myPrimitiveKeys.Add(this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Point3d, objectTmpVertexes, this.mySymmetryPointColor));
          }

          List<double> targetVertexes = new List<double>();
          // An absolute move shows the dialog's target point; moving to the center shows the
          // origin, matching the base getCenterOfProcessingVolume.
          if (action == TransformAction.Translation3DAbsolute)
          {
            pointEventArgs = theArgs as PointEventArgs;
            targetVertexes.Add(pointEventArgs.X);
            targetVertexes.Add(pointEventArgs.Y);
            targetVertexes.Add(pointEventArgs.Z);
          }
          else
          {
            targetVertexes.Add(0d);
            targetVertexes.Add(0d);
            targetVertexes.Add(0d);
          }

          this.myPrimitiveKeys.Add(this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Point3d, targetVertexes, this.myTargetPointColor));
          break;
        case TransformAction.RotateFirstAxis:
        case TransformAction.RotateSecondAxis:
        case TransformAction.RotateThirdAxis:
          // Only the first selected 3D object's inertia axes are drawn.
          selectedObjs = this.get3DSelectedOnly(false);
          if (selectedObjs != null && selectedObjs.Count > 0 &&
              this.myTransformModel.GetInertiaAxes(
                selectedObjs[0],
                out xRotationPoint, out yRotationPoint, out zRotationPoint,
                out firstAxisX, out firstAxisY, out firstAxisZ,
                out secondAxisX, out secondAxisY, out secondAxisZ,
                out thirdAxisX, out thirdAxisY, out thirdAxisZ))
          {
            // The list holds the rotation point, is drawn as a point, and then gets the first axis
            // appended as values 3 to 5.
            objectTmpVertexes.Add(xRotationPoint);
            objectTmpVertexes.Add(yRotationPoint);
            objectTmpVertexes.Add(zRotationPoint);
            this.myPrimitiveKeys.Add(this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Point3d, objectTmpVertexes, this.mySymmetryPointColor));

            objectTmpVertexes.Add(firstAxisX);
            objectTmpVertexes.Add(firstAxisY);
            objectTmpVertexes.Add(firstAxisZ);
            this.myPrimitiveKeys.Add(this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Line3d, objectTmpVertexes, this.myRotateXColor));

            // Values 3 to 5 are overwritten for each further axis, so each line pairs the same
            // rotation point with another axis.
            objectTmpVertexes[3] = secondAxisX;
            objectTmpVertexes[4] = secondAxisY;
            objectTmpVertexes[5] = secondAxisZ;
            this.myPrimitiveKeys.Add(this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Line3d, objectTmpVertexes, this.myRotateYColor));

            objectTmpVertexes[3] = thirdAxisX;
            objectTmpVertexes[4] = thirdAxisY;
            objectTmpVertexes[5] = thirdAxisZ;
            this.myPrimitiveKeys.Add(this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Line3d, objectTmpVertexes, this.myRotateZColor));
          }

          break;
        case TransformAction.RotateXAxis:
          // Each standard axis is previewed as a user axis from the origin to the unit point on
          // that axis; the arguments carry the RotateUserAxis id and the handler re-enters itself.
          this.onAction3DChanged(theSender, new VectorEventArgs(new Point3D(0d, 0d, 0d), new Point3D(1d, 0d, 0d), (int)TransformAction.RotateUserAxis));
          // Returns directly because the nested call has already redrawn everything and updated
          // the view.
          return;
        case TransformAction.RotateYAxis:
          this.onAction3DChanged(theSender, new VectorEventArgs(new Point3D(0d, 0d, 0d), new Point3D(0d, 1d, 0d), (int)TransformAction.RotateUserAxis));
          return;
        case TransformAction.RotateZAxis:
          this.onAction3DChanged(theSender, new VectorEventArgs(new Point3D(0d, 0d, 0d), new Point3D(0d, 0d, 1d), (int)TransformAction.RotateUserAxis));
          return;
        case TransformAction.RotateUserAxis:
          vectorEventArgs = theArgs as VectorEventArgs;
          objectTmpVertexes.Add(vectorEventArgs.X);
          objectTmpVertexes.Add(vectorEventArgs.Y);
          objectTmpVertexes.Add(vectorEventArgs.Z);
          // Both axis points are shown in their own colours, the first at the start and the second
          // at the end.
          this.myPrimitiveKeys.Add(this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Point3d, objectTmpVertexes, this.myRotateUserAxisPoint1Color));

          // The first three values are overwritten with the end point, so the list now starts at
          // the second point.
          objectTmpVertexes[0] = vectorEventArgs.EndX;
          objectTmpVertexes[1] = vectorEventArgs.EndY;
          objectTmpVertexes[2] = vectorEventArgs.EndZ;
          this.myPrimitiveKeys.Add(this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Point3d, objectTmpVertexes, this.myRotateUserAxisPoint2Color));

          // Appending start minus end gives a 6-value list for the axis line: the end point, then
          // the difference. Example: start (0, 0, 0) and end (1, 0, 0) give [1, 0, 0, -1, 0, 0].
          objectTmpVertexes.Add(vectorEventArgs.X - vectorEventArgs.EndX);
          objectTmpVertexes.Add(vectorEventArgs.Y - vectorEventArgs.EndY);
          objectTmpVertexes.Add(vectorEventArgs.Z - vectorEventArgs.EndZ);
          this.myPrimitiveKeys.Add(this.myView.DisplayerPrimitives.DisplayPrimitive(PrimitiveType.Line3d, objectTmpVertexes, this.myRotateUserAxisColor));
          break;
        case TransformAction.Invert:
          // Invert previews only bodies; each surface is recolored with outer and inner colours to
          // show its orientation.
          foreach (int item in this.get3DSelectedOnly(true))
          {
            Color itemColor = Color.Empty;
            // A displayed body keeps its current colour for restoration; a hidden body is
            // displayed just for the preview and stored with Color.Empty, so erasePrimitives
            // erases it again.
            if (this.myView.IsDisplayed(item))
            {
              itemColor = this.myView.GetColor(item);
            }
            else
            {
              this.myView.Display(new List<int> { item }, 1, Color.Empty, UILogicController.Progressable);
            }

            this.myView.RecoloredSurface(item, this.myOuterSurfaceColor, this.myInnerSurfaceColor);
            // Adding the same body twice would throw, which is why erasePrimitives, called at the
            // top, clears this map before each redraw.
            this.mySurfaceKeys.Add(item, itemColor);
          }

          break;
      }

      // Runs after every drawing case, so selected bodies that are not displayed are still shown
      // as curves.
      this.displayHiddenObjects();
      this.myView.DisplayerPrimitives.UpdateTemporaryContext();
    }

    /// <summary>
    /// Displays the curves of the selected bodies which are not displayed
    /// </summary>
    private void displayHiddenObjects()
    {
      // Draws white curves only for selected bodies that are not displayed; their keys go to
      // myCurveKeys for erasing.
      OccDocument document = this.myTransformModel.Document;
      IList<int> selectedObjs = this.get3DSelectedOnly(true);
      foreach (int selectedObj in selectedObjs)
      {
        if (!this.myView.IsDisplayed(selectedObj))
        {
          this.myCurveKeys.Add(this.myView.DisplayerSurfaces.DisplayCurve(document, selectedObj, Color.White, 1.0));
        }
      }
    }

    /// <summary>
    /// Gets the selected 3D objects
    /// </summary>
    /// <param name="theIsBRepOnly">True if only bodies are requested</param>
    /// <returns>The selected 3D objects</returns>
    protected IList<int> get3DSelectedOnly(bool theIsBRepOnly)
    {
      // Bodies come first, then, unless only bodies are requested, the 3D toolpaths; the result is
      // never null and may be empty.
      List<int> selectedObjs = new List<int>();
      selectedObjs.AddRange(this.get3DSelectedBreps());
      if (!theIsBRepOnly)
      {
        selectedObjs.AddRange(this.get3DSelectedToolpaths());
      }

      return selectedObjs;
    }

    /// <summary>
    /// Gets the selected bodies
    /// </summary>
    /// <returns>The selected bodies</returns>
    private IList<int> get3DSelectedBreps()
    {
      List<int> breps = new List<int>();
      // Reads the selection grouped by type, so only entries under the body type are returned.
      IDictionary<ObjectType, IList<int>> selectedByTypes = UILogicController.SelectionController.SelectedByTypes();
      if (selectedByTypes != null && selectedByTypes.ContainsKey(ObjectType.Brep))
      {
        IList<int> selectedBreps = selectedByTypes[ObjectType.Brep];
        // A missing, null or empty body list yields an empty result.
        if (selectedBreps != null && selectedBreps.Count > 0)
        {
          breps.AddRange(selectedBreps);
        }
      }

      return breps;
    }

    /// <summary>
    /// Gets the selected 3D toolpaths
    /// </summary>
    /// <returns>The selected 3D toolpaths</returns>
    private IList<int> get3DSelectedToolpaths()
    {
      List<int> toolpaths = new List<int>();
      IDictionary<ObjectType, IList<int>> selectedByTypes = UILogicController.SelectionController.SelectedByTypes();
      // Toolpaths come from two type groups: general toolpaths filtered by the model's 3D check,
      // and dedicated 3D toolpaths taken unfiltered.
      if (selectedByTypes != null)
      {
        if (selectedByTypes.ContainsKey(ObjectType.Toolpath))
        {
          // A new toolpath model is built for each call, on the transform model's current
          // document.
          ToolpathModel toolpathModel = new ToolpathModel(this.myTransformModel.Document);
          IList<int> selectedToolpaths = selectedByTypes[ObjectType.Toolpath];
          foreach (int toolpath in selectedToolpaths)
          {
            if (toolpathModel.Is3D(toolpath))
            {
              toolpaths.Add(toolpath);
            }
          }
        }

        if (selectedByTypes.ContainsKey(ObjectType.Toolpath3D))
        {
          toolpaths.AddRange(selectedByTypes[ObjectType.Toolpath3D]);
        }
      }

      return toolpaths;
    }

    /// <summary>
    /// Applies the current action of the dialog to the selected objects
    /// </summary>
    /// <param name="sender">The sender object</param>
    /// <param name="e">empty event args</param>
    protected override void onViewApply(object sender, EventArgs e)
    {
      // Applies the dialog's current action once: checks the selection, runs the 2D or 3D path
      // inside a transaction, notifies listeners, then commits or aborts.
      FormTransform dialog = this.OperationView as FormTransform;
      TransformAction action = dialog.CurrentAction;
      IList<int> selectedObjs = UILogicController.SelectionController.Selected();
      // An empty selection only produces a warning; no transaction is opened.
      if (selectedObjs == null || selectedObjs.Count == 0)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("NoObjectsSelected", this));
        return;
      }

      bool is2DMode = dialog.TypeOfVisibleTabs == TypeOfTransformDialog.OnlyFor2DObjects;
      if (!is2DMode)
      {
        // In 3D mode, Invert needs selected bodies, while every other 3D action accepts bodies or
        // 3D toolpaths.
        IList<int> selected3DObjs = this.get3DSelectedOnly(action == TransformAction.Invert);
        if (selected3DObjs == null || selected3DObjs.Count == 0)
        {
          UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("No3DObjectsSelected", this));
          return;
        }
      }

      // The progress bar is set up with two steps and advanced to the first before the work runs.
      UILogicController.Progressable.Reset("Transform", 2);
      UILogicController.Progressable.SetValue(1);
      this.openTransaction();

      // Starts as an empty list; the 2D path replaces it through its out parameter, the 3D path
      // leaves it empty.
      IEnumerable<int> createdObjects = new List<int>();
      bool isPerformed;
      if (is2DMode)
      {
        isPerformed = this.apply2DActionToSelectedObjects(action, out createdObjects);
      }
      else
      {
        isPerformed = this.apply3DActionToSelectedObjects(action);
      }

      // With a non-null created list and subscribers to NewObjectsCreated, the new objects are
      // announced and the selection is reported as modified; otherwise it is only redisplayed.
      if (createdObjects != null && this.NewObjectsCreated != null)
      {
        this.NewObjectsCreated(this, new ObjectCollectionEventArgs(createdObjects.ToList()));
        this.redisplayObjects(selectedObjs, ObjectModifiedEventArgs.ViewUpdateType.Modify);
      }
      else
      {
        this.redisplayObjects(selectedObjs, ObjectModifiedEventArgs.ViewUpdateType.Redisplay);
      }

      // Listeners are notified before the transaction is committed or aborted.
      if (isPerformed)
      {
        this.commitTransaction();
        this.refillDialogByDefaultValues();
      }
      else
      {
        // A failed action rolls back every change and reports the action's name with the model's
        // error message.
        this.abortTransaction();
        UILogicController.MessageController.AddMessage(
                MSG_TYPE.ERROR,
                TranslationController.format("TransformFailed", this, new object[] { this.getActionStr(action), this.myTransformModel.ErrorMessage }));
      }

      // Recomputes the frame and the dialog description from the changed objects.
      this.SelectionChanged();
      UILogicController.Progressable.Reset();
    }

    /// <summary>
    /// Redisplay changed objects
    /// </summary>
    /// <param name="theSelectedObjects">the objects in selection</param>
    /// <param name="theUpdateType">the kind of view update</param>
    private void redisplayObjects(IList<int> theSelectedObjects, ObjectModifiedEventArgs.ViewUpdateType theUpdateType)
    {
      // Splits the objects into 3D ones (bodies and 3D toolpaths) and all the rest, which are
      // reported to the 2D view.
      IList<int> _3dSelectedOnly = this.get3DSelectedOnly(false);
      // Except returns a sequence, never null, so the 2D notification is raised even when that
      // sequence is empty.
      IEnumerable<int> _2dSelectedOnly = theSelectedObjects.Except<int>(_3dSelectedOnly);
      if (_2dSelectedOnly != null)
      {
        this.raiseObjectsModifiedEvent(this, new ObjectModifiedEventArgs(ViewType.View2D, theUpdateType, _2dSelectedOnly.ToList()));
      }

      if (_3dSelectedOnly != null)
      {
        // 3D objects go through a virtual method so derived operations can change how they are
        // redisplayed.
        this.redisplay3DObjects(_3dSelectedOnly);
      }
    }

    /// <summary>
    /// Redisplay changed 3D objects
    /// </summary>
    /// <param name="theSelectedObjects">the 3D objects in selection</param>
    protected virtual void redisplay3DObjects(IList<int> theSelectedObjects)
    {
      // Reports the 3D objects through the modified event, without an update kind.
      this.raiseObjectsModifiedEvent(this, new ObjectModifiedEventArgs(ViewType.View3D, theSelectedObjects));
    }

    /// <summary>
    /// Resets the angles of the dialog and updates its values
    /// </summary>
    protected virtual void refillDialogByDefaultValues()
    {
      // Zeroes the angle of the tab set that is not visible and then refreshes the dialog's
      // values.
      FormTransform dialog = this.OperationView as FormTransform;

      if (dialog.TypeOfVisibleTabs == TypeOfTransformDialog.OnlyFor2DObjects)
      {
        dialog.Rotate3DAngle = 0.0;
      }
      else
      {
        dialog.RotationAngle = 0.0;
      }

      dialog.updateValues();
    }

    /// <summary>
    /// Apply 2d specific action to selected objects. The objects has to be Document Primitives
    /// </summary>
    /// <param name="theAction">The requested action</param>
    /// <param name="theCreatedApertures">The apertures created by the action</param>
    /// <return>Return the result state</return>
    private bool apply2DActionToSelectedObjects(TransformAction theAction, out IEnumerable<int> theCreatedApertures)
    {
      // Every path leaves an empty list unless Scale creates new objects.
      theCreatedApertures = new List<int>();
      IList<int> selectedObjs = UILogicController.SelectionController.Selected();

      switch (theAction)
      {
        case TransformAction.Translation2DAbsolute:
          return this.translateAbsolute2D(selectedObjs);
        case TransformAction.TranslationRelativeSimple:
          return this.translateRelativeSimple(selectedObjs);
        case TransformAction.TranslationRelative:
          return this.translateRelative(selectedObjs);
        case TransformAction.RotationCenterIndiv:
          return this.rotateCenterIndividualy(selectedObjs);
        case TransformAction.RotationCenterGroup:
          return this.rotateCenterGroup(selectedObjs);
        case TransformAction.RotationPoint:
          return this.rotateRoundPoint(selectedObjs);
        case TransformAction.MirrorX:
        case TransformAction.MirrorY:
        case TransformAction.MirrorFree:
          return this.mirrorObjects(selectedObjs);
        case TransformAction.Scale:
          return this.scaleObjects(selectedObjs, out theCreatedApertures);
      }

      // Actions that are not 2D end here and report failure, so the caller aborts.
      return false;
    }

    /// <summary>
    /// Moves the objects so their common center lands on the dialog's absolute point, with the
    /// target z fixed at 0.
    /// </summary>
    private bool translateAbsolute2D(IList<int> theSourceObjects)
    {
      double x;
      double y;
      double z;
      // The source center comes from the model; if it cannot be determined, no translation is
      // tried and the result is false.
      bool areObjectsDefined = this.myTransformModel.GetCenter(theSourceObjects, out x, out y, out z);
      if (areObjectsDefined)
      {
        Point2D point;
        (this.OperationView as FormTransform).GetTranslationAbsoluteValues(out point);
        areObjectsDefined = this.myTransformModel.Translate(theSourceObjects, x, y, z, point.X, point.Y, 0);
      }

      return areObjectsDefined;
    }

    /// <summary>
    /// Translates from the origin to the dialog point, so the point acts as the offset. Example:
    /// point (5, -2) shifts every object by 5 in x and -2 in y.
    /// </summary>
    private bool translateRelativeSimple(IList<int> theSourceObjects)
    {
      Point2D point;
      (this.OperationView as FormTransform).GetTranslationRelativeSimpleValues(out point);
      bool areObjectsDefined = this.myTransformModel.Translate(theSourceObjects, 0, 0, 0, point.X, point.Y, 0);

      return areObjectsDefined;
    }

    /// <summary>
    /// Translates by the vector from the first dialog point to the second; both points lie at z =
    /// 0.
    /// </summary>
    private bool translateRelative(IList<int> theSourceObjects)
    {
      Point2D translationRelativeValue;
      Point2D translationRelativeMoveValue;
      (this.OperationView as FormTransform).GetTranslationRelativeValues(out translationRelativeValue, out translationRelativeMoveValue);
      bool areObjectsDefined = this.myTransformModel.Translate(
              theSourceObjects,
              translationRelativeValue.X,
              translationRelativeValue.Y,
              0,
              translationRelativeMoveValue.X,
              translationRelativeMoveValue.Y,
              0);

      return areObjectsDefined;
    }

    /// <summary>
    /// Rotates each object about its own center around the z direction held in rotationPoint, one
    /// at a time.
    /// </summary>
    private bool rotateCenterIndividualy(IList<int> theSourceObjects)
    {
      bool areObjectsDefined = false;
      double x;
      double y;
      double z = 0d;
      Point3D rotationPoint = new Point3D(0d, 0d, 1d);
      double rotationAngle = (this.OperationView as FormTransform).RotationAngle;
      List<int> groupedObject;
      foreach (int theSourceObject in theSourceObjects)
      {
        // Each object is wrapped in its own one-element list, so the center and the rotation refer
        // to that object alone.
        groupedObject = new List<int>(1);
        groupedObject.Add(theSourceObject);
        areObjectsDefined = this.myTransformModel.GetCenter(groupedObject, out x, out y, out z);
        if (areObjectsDefined)
        {
          areObjectsDefined = this.myTransformModel.Rotate(groupedObject, x, y, z, rotationPoint.X, rotationPoint.Y, rotationPoint.Z, rotationAngle);
        }

        // Stops at the first failure and returns false; objects already rotated are undone when
        // the caller aborts the transaction. An empty source list also returns false.
        if (!areObjectsDefined)
        {
          break;
        }
      }

      return areObjectsDefined;
    }

    /// <summary>
    /// Rotates all objects together about their common center around the z direction.
    /// </summary>
    private bool rotateCenterGroup(IList<int> theSourceObjects)
    {
      double x;
      double y;
      double z = 0d;
      Point3D rotationPoint = new Point3D(0d, 0d, 1d);
      double rotationAngle = (this.OperationView as FormTransform).RotationAngle;
      bool areObjectsDefined = this.myTransformModel.GetCenter(theSourceObjects, out x, out y, out z);
      if (areObjectsDefined)
      {
        areObjectsDefined = this.myTransformModel.Rotate(theSourceObjects, x, y, z, rotationPoint.X, rotationPoint.Y, rotationPoint.Z, rotationAngle);
      }

      return areObjectsDefined;
    }

    /// <summary>
    /// Rotates around the z direction through the dialog's rotation point, placed at z = 0.
    /// </summary>
    private bool rotateRoundPoint(IList<int> theSourceObjects)
    {
      double rotationAngle = (this.OperationView as FormTransform).RotationAngle;
      Point2D rotationPoint;
      Point3D rotationVector = new Point3D(0, 0, 1);
      (this.OperationView as FormTransform).GetRotationPoint(out rotationPoint);
      bool areObjectsDefined = this.myTransformModel.Rotate(
              theSourceObjects,
              rotationPoint.X,
              rotationPoint.Y,
              0,
              rotationVector.X,
              rotationVector.Y,
              rotationVector.Z,
              rotationAngle);
      return areObjectsDefined;
    }

    /// <summary>
    /// Mirrors through the two points the dialog supplies, both placed at z = 0.
    /// </summary>
    private bool mirrorObjects(IList<int> theSourceObjects)
    {
      bool areObjectsDefined = false;
      Point2D boundingCenter;
      Point2D mirrorPoint;
      (this.OperationView as FormTransform).GetMirrorValues(out boundingCenter, out mirrorPoint);
      areObjectsDefined = this.myTransformModel.Mirror(
              theSourceObjects,
              boundingCenter.X,
              boundingCenter.Y,
              0,
              mirrorPoint.X,
              mirrorPoint.Y,
              0);
      return areObjectsDefined;
    }

    /// <summary>
    /// The dialog's whole-number factor is converted to double; the dialog flag decides whether
    /// each object is scaled separately or the selection as one group.
    /// </summary>
    private bool scaleObjects(IList<int> theSourceObjects, out IEnumerable<int> theCreatedApertures)
    {
      bool areObjectsDefined = false;
      int scaleFactor = (this.OperationView as FormTransform).ScaleFactor;
      if ((this.OperationView as FormTransform).ScaleIndividually)
      {
        areObjectsDefined = this.myTransformModel.ScaleIndividually(theSourceObjects, (double)scaleFactor, out theCreatedApertures);
      }
      else
      {
        areObjectsDefined = this.myTransformModel.Scale(theSourceObjects, (double)scaleFactor, out theCreatedApertures);
      }

      return areObjectsDefined;
    }

    /// <summary>
    /// Dispatches a 3D action; unknown actions leave the result false.
    /// </summary>
    private bool apply3DActionToSelectedObjects(TransformAction theAction)
    {
      bool areObjectsDefined = false;
      IList<int> selectedObjs = UILogicController.SelectionController.Selected();
      switch (theAction)
      {
        case TransformAction.TranslationToCenter:
          areObjectsDefined = this.translateToCenter(selectedObjs);
          break;
        case TransformAction.Translation3DAbsolute:
          areObjectsDefined = this.translateAbsolute3D(selectedObjs);
          break;
        case TransformAction.RotateFirstAxis:
        case TransformAction.RotateSecondAxis:
        case TransformAction.RotateThirdAxis:
          areObjectsDefined = this.rotateAroundFirstSecondOrThirdAxis(selectedObjs);
          break;
        case TransformAction.RotateXAxis:
        case TransformAction.RotateYAxis:
        case TransformAction.RotateZAxis:
          areObjectsDefined = this.rotateAroundStandartAxis(selectedObjs);
          break;
        case TransformAction.RotateUserAxis:
          areObjectsDefined = this.rotateAroundUserAxis(selectedObjs);
          break;
        case TransformAction.Invert:
          // Invert works on selected bodies only; without any the result stays false.
          IList<int> breps = this.get3DSelectedOnly(true);
          if (breps != null && breps.Count > 0)
          {
            areObjectsDefined = this.myTransformModel.InvertFaces(breps);
          }

          break;
        case TransformAction.ScaleSymmetric:
          double symmetricScale = (this.OperationView as FormTransform).SymmetricScale;
          // Created objects from symmetric scaling are collected here but not passed back to the
          // caller.
          IEnumerable<int> createdObjects = new List<int>();
          areObjectsDefined = this.myTransformModel.Scale(selectedObjs, symmetricScale, out createdObjects);
          break;
        case TransformAction.ScaleNonSymmetric:
          areObjectsDefined = this.scaleNonSymmetric(selectedObjs);
          break;
      }

      return areObjectsDefined;
    }

    /// <summary>
    /// Scales with a separate factor for each axis taken from the dialog.
    /// </summary>
    private bool scaleNonSymmetric(IList<int> theSourceObjs)
    {
      Point3D scaleValues;
      (this.OperationView as FormTransform).GetNonSymmetricScale(out scaleValues);
      bool areObjectsDefined = this.myTransformModel.Scale(
              theSourceObjs,
              scaleValues.X,
              scaleValues.Y,
              scaleValues.Z);
      return areObjectsDefined;
    }

    /// <summary>
    /// Rotates the objects around the axis defined by the user
    /// </summary>
    /// <param name="theSourceObjects">The objects which have to be rotated</param>
    private bool rotateAroundUserAxis(IList<int> theSourceObjects)
    {
      double rotationAngle = (this.OperationView as FormTransform).Rotate3DAngle;
      Point3D rotationPoint;
      Point3D rotationVector;
      (this.OperationView as FormTransform).GetRotateUserAxisPoints(out rotationPoint, out rotationVector);
      // The axis direction is the second dialog point minus the first. Example: points (1, 2, 3)
      // and (1, 2, 5) give direction (0, 0, 2), an axis through (1, 2, 3).
      double x = rotationVector.X - rotationPoint.X;
      double y = rotationVector.Y - rotationPoint.Y;
      double z = rotationVector.Z - rotationPoint.Z;
      return this.myTransformModel.Rotate(theSourceObjects, rotationPoint.X, rotationPoint.Y, rotationPoint.Z, x, y, z, rotationAngle);
    }

    /// <summary>
    /// Rotates the objects around one of the coordinate axes
    /// </summary>
    /// <param name="theSourceObjects">The objects which have to be rotated</param>
    private bool rotateAroundStandartAxis(IList<int> theSourceObjects)
    {
      // The current action selects the unit axis through the origin: X gives (1, 0, 0), Y (0, 1,
      // 0), Z (0, 0, 1).
      TransformAction action = (this.OperationView as FormTransform).CurrentAction;
      double rotationAngle = (this.OperationView as FormTransform).Rotate3DAngle;

      bool isPerformed = false;
      if (action == TransformAction.RotateXAxis)
      {
        isPerformed = this.myTransformModel.Rotate(theSourceObjects, 0, 0, 0, 1, 0, 0, rotationAngle);
      }
      else if (action == TransformAction.RotateYAxis)
      {
        isPerformed = this.myTransformModel.Rotate(theSourceObjects, 0, 0, 0, 0, 1, 0, rotationAngle);
      }
      else if (action == TransformAction.RotateZAxis)
      {
        isPerformed = this.myTransformModel.Rotate(theSourceObjects, 0, 0, 0, 0, 0, 1, rotationAngle);
      }

      // Any other action leaves isPerformed false.
      return isPerformed;
    }

    private bool rotateAroundFirstSecondOrThirdAxis(IList<int> theSourceObjects)
    {
      double xRotationPoint;
      double yRotationPoint;
      double zRotationPoint;
      double firstAxisX;
      double firstAxisY;
      double firstAxisZ;
      double secondAxisX;
      double secondAxisY;
      double secondAxisZ;
      double thirdAxisX;
      double thirdAxisY;
      double thirdAxisZ;
      // Uses the inertia axes of the first object for the whole selection, so the list must hold
      // at least one object; onViewApply ensures this.
      bool isInertiaAxisDefined =
        this.myTransformModel.GetInertiaAxes(
        theSourceObjects[0],
        out xRotationPoint, out yRotationPoint, out zRotationPoint,
        out firstAxisX, out firstAxisY, out firstAxisZ,
        out secondAxisX, out secondAxisY, out secondAxisZ,
        out thirdAxisX, out thirdAxisY, out thirdAxisZ);

      bool isPerformed = false;
      if (isInertiaAxisDefined)
      {
        FormTransform dialog = this.OperationView as FormTransform;
        TransformAction action = dialog.CurrentAction;
        double rotationAngle = dialog.Rotate3DAngle;
        // The action selects which of the three axes to rotate around; all share the inertia
        // rotation point.
        if (action == TransformAction.RotateFirstAxis)
        {
          isPerformed = this.myTransformModel.Rotate(theSourceObjects, xRotationPoint, yRotationPoint, zRotationPoint, firstAxisX, firstAxisY, firstAxisZ, rotationAngle);
        }
        else if (action == TransformAction.RotateSecondAxis)
        {
          isPerformed = this.myTransformModel.Rotate(theSourceObjects, xRotationPoint, yRotationPoint, zRotationPoint, secondAxisX, secondAxisY, secondAxisZ, rotationAngle);
        }
        else if (action == TransformAction.RotateThirdAxis)
        {
          isPerformed = this.myTransformModel.Rotate(theSourceObjects, xRotationPoint, yRotationPoint, zRotationPoint, thirdAxisX, thirdAxisY, thirdAxisZ, rotationAngle);
        }
      }

      return isPerformed;
    }

    /// <summary>
    /// Moves the objects so their common center lands on the dialog's 3D target point.
    /// </summary>
    private bool translateAbsolute3D(IList<int> theSourceObjects)
    {
      bool areObjectsDefined = false;
      Point3D translatePoint;
      (this.OperationView as FormTransform).Get3DTranslationCoords(out translatePoint);
      double centerX;
      double centerY;
      double centerZ;
      areObjectsDefined = this.myTransformModel.GetCenter(theSourceObjects, out centerX, out centerY, out centerZ);
      if (areObjectsDefined)
      {
        areObjectsDefined = this.myTransformModel.Translate(
                theSourceObjects,
                centerX,
                centerY,
                centerZ,
                translatePoint.X,
                translatePoint.Y,
                translatePoint.Z);
      }

      return areObjectsDefined;
    }

    /// <summary>
    /// Translates objects to the center of processing volume.
    /// </summary>
    /// <param name="theSourceObjects">The objects wich have to be translated</param>
    protected bool translateToCenter(IList<int> theSourceObjects)
    {
      // Moves the objects' common center to the processing volume center, which derived operations
      // may supply.
      double xNewCenter;
      double yNewCenter;
      double zNewCenter;
      this.getCenterOfProcessingVolume(out xNewCenter, out yNewCenter, out zNewCenter);
      double xOldCenter;
      double yOldCenter;
      double zOldCenter;
      bool areObjectsDefined = this.myTransformModel.GetCenter(theSourceObjects, out xOldCenter, out yOldCenter, out zOldCenter);
      if (areObjectsDefined)
      {
        areObjectsDefined = this.myTransformModel.Translate(theSourceObjects, xOldCenter, yOldCenter, zOldCenter, xNewCenter, yNewCenter, zNewCenter);
      }

      return areObjectsDefined;
    }

    /// <summary>
    /// Gets the center of the processing volume
    /// </summary>
    /// <param name="x">The x componente</param>
    /// <param name="y">The y componente</param>
    /// <param name="z">The z componente</param>
    protected virtual void getCenterOfProcessingVolume(out double x, out double y, out double z)
    {
      // The base processing volume is centered at the origin.
      x = 0.0;
      y = 0.0;
      z = 0.0;
    }

    /// <summary>
    /// Raise the <see cref="ObjectsModified"/> event with <see cref="ObjectModifiedEventArgs"/> to
    /// inform the subscribers.
    /// </summary>
    /// <param name="theSender">The sender</param>
    /// <param name="theArgs">The arguments associated with this event.</param>
    protected void raiseObjectsModifiedEvent(object theSender, ObjectModifiedEventArgs theArgs)
    {
      // Raised only when someone is subscribed.
      if (this.ObjectsModified != null)
      {
        this.ObjectsModified(theSender, theArgs);
      }
    }

    /// <summary>
    /// Delete all temporary primitives
    /// </summary>
    protected void erasePrimitives()
    {
      // In a 2D view only the single preview primitive exists; its key is reset to -1 so it is not
      // erased twice.
      IList<int> surfaceKeys;
      if (this.myView.Type() == ViewType.View2D)
      {
        this.myView.DisplayerPrimitives.ErasePrimitive(this.myObjTmpKey);
        this.myObjTmpKey = -1;
        return;
      }

      // In 3D all preview points and lines are erased; the key lists are cleared after the loops.
      foreach (int primitiveMoveCurveKey in this.myPrimitiveKeys)
      {
        this.myView.DisplayerPrimitives.ErasePrimitive(primitiveMoveCurveKey);
      }

      surfaceKeys = new List<int>();
      foreach (KeyValuePair<int, Color> keyPair in this.mySurfaceKeys)
      {
        // Surfaces stored with Color.Empty were displayed only for the invert preview and are
        // erased below; the others get their stored colour back on both sides.
        if (keyPair.Value == Color.Empty)
        {
          surfaceKeys.Add(keyPair.Key);
        }
        else
        {
          this.myView.RecoloredSurface(keyPair.Key, keyPair.Value, keyPair.Value);
        }
      }

      foreach (int curveKey in this.myCurveKeys)
      {
        this.myView.DisplayerSurfaces.Erase(curveKey);
      }

      // Erases the preview-only surfaces in one call, then clears all three collections so a later
      // redraw starts empty.
      this.myView.EraseObjects(surfaceKeys);
      this.myPrimitiveKeys.Clear();
      this.mySurfaceKeys.Clear();
      this.myCurveKeys.Clear();
    }

    /// <summary>
    /// Returns whether the other operation may run during this operation
    /// </summary>
    /// <param name="theOtherOperationID">Id of the other operation</param>
    /// <returns>True if the other operation is allowed</returns>
    public override bool IsValid(int theOtherOperationID)
    {
      // Only undo, redo and delete may run while this operation is active.
      return theOtherOperationID == (int)OperationID.Undo ||
          theOtherOperationID == (int)OperationID.Redo ||
          theOtherOperationID == (int)OperationID.Delete;
    }

    /// <summary>
    /// Gets the translated text which describes the requested action
    /// </summary>
    /// <param name="action">Requested action</param>
    /// <returns>Return the text as result string</returns>
    protected string getActionStr(TransformAction action)
    {
      // Maps an action to its translated name for error messages; all three mirror kinds share one
      // name, as do the three standard axis rotations.
      TransformAction transformAction = action;
      switch (transformAction)
      {
        case TransformAction.Translation2DAbsolute:
          {
            return TranslationController.tr("translate2D", this);
          }

        case TransformAction.Translation3DAbsolute:
          {
            return TranslationController.tr("move", this);
          }

        case TransformAction.TranslationRelativeSimple:
          {
            return TranslationController.tr("translateBBox", this);
          }

        case TransformAction.TranslationRelative:
          {
            return TranslationController.tr("translateRelative", this);
          }

        case TransformAction.TranslationToCenter:
          {
            return TranslationController.tr("translateToCenter", this);
          }

        case TransformAction.RotationCenterGroup:
          {
            return TranslationController.tr("rotate2D", this);
          }

        case TransformAction.RotationCenterIndiv:
          {
            return TranslationController.tr("rotateAroundCenterIndividually", this);
          }

        case TransformAction.RotationPoint:
          {
            return TranslationController.tr("rotateRound", this);
          }

        case TransformAction.MirrorX:
          {
            return TranslationController.tr("mirror", this);
          }

        case TransformAction.MirrorY:
          {
            return TranslationController.tr("mirror", this);
          }

        case TransformAction.MirrorFree:
          {
            return TranslationController.tr("mirror", this);
          }

        case TransformAction.Invert:
          {
            return TranslationController.tr("invert", this);
          }

        case TransformAction.RotateFirstAxis:
          {
            return TranslationController.tr("rotateFirstAxis", this);
          }

        case TransformAction.RotateSecondAxis:
          {
            return TranslationController.tr("rotateSecondAxis", this);
          }

        case TransformAction.RotateThirdAxis:
          {
            return TranslationController.tr("rotateThirdAxis", this);
          }

        case TransformAction.RotateUserAxis:
          {
            return TranslationController.tr("rotateUser", this);
          }

        case TransformAction.RotateXAxis:
          {
            return TranslationController.tr("rotateStandard", this);
          }

        case TransformAction.RotateYAxis:
          {
            return TranslationController.tr("rotateStandard", this);
          }

        case TransformAction.RotateZAxis:
          {
            return TranslationController.tr("rotateStandard", this);
          }

        case TransformAction.Scale:
          {
            return TranslationController.tr("scale", this);
          }

        case TransformAction.ScaleSymmetric:
          {
            return TranslationController.tr("symmetric", this);
          }

        case TransformAction.ScaleNonSymmetric:
          {
            return TranslationController.tr("scaleNonSymmetric", this);
          }
      }

      // Actions without a name give an empty string.
      return "";
    }
  }
}
