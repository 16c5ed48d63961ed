/*
 * Keeps one anchor point, stored as X and Y preference values, and shows it as a temporary marker
 * in a 3D view. While running, it tracks exactly one selected line, arc or polyline (or one
 * element of a polyline) and loads its hot points. The user moves the anchor among these with the
 * + and - keys or by clicking near one, and Ctrl+Shift+mouse down sets it directly at the clicked
 * world position. Selection handling pauses while a geometry editor action runs; after a committed
 * edit it tries to keep the anchor on the same hot point. SetParameter must supply the view before
 * start, or the operation aborts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Operation transaction class to controll the appearance and the behaviour of the anchor point within the view
	/// </summary>
	internal class OperationAnchorPointProvider : OperationTransaction, IParameterizable
	{
		public const double HighZ = 100.0;

		#region Variables

		private GeomEditorModel myModel;
		private ViewController myView;
		/// <summary>
		/// The single selected object whose hot points are offered, or BaseModel.InvalidID when
		/// there is none.
		/// </summary>
		private int myObjectID;
		/// <summary>
		/// Hot points of the tracked object or element; null when none are loaded, and cleared on
		/// suspend outside edit mode.
		/// </summary>
		private IList<HotPoint> myPoints;
		/// <summary>
		/// Index into myPoints of the current anchor candidate; -1 when there is none.
		/// </summary>
		private int myAnchorPointIndex;
		/// <summary>
		/// Temporary primitive that draws the marker; drawPoint creates it on first use and reuses
		/// it afterwards.
		/// </summary>
		private int myDisplayedID;
		private KeyEventHandler myKeyDownHandler;
		/// <summary>
		/// KeyPreview value saved in resumeOperation and restored in suspendOperation.
		/// </summary>
		private bool myMainFrameKeyPreview;
		/// <summary>
		/// Click position stored by onViewMouseClick for the deferred updateClosestPoint, which
		/// sets it back to null.
		/// </summary>
		private Point2D myClickedPoint;
		/// <summary>
		/// Set on mouse down; false when that mouse down already set the anchor directly, so the
		/// click that follows is ignored.
		/// </summary>
		private bool myProcessClick;
		private OperationGeomEditor myEditOperation;
		private EventHandler myStartHandler;
		private EventHandler myFinishHandler;
		/// <summary>
		/// True between the editor's ActionStarted and ActionFinished; while set, selection
		/// changes, clicks and object-modified events are not processed.
		/// </summary>
		private bool myEditMode;
		/// <summary>
		/// ID, CurveIndex and ElementIndex of the tracked target; the curve indices stay InvalidID
		/// unless a single polyline element is selected.
		/// </summary>
		private ObjectWithComponents myObjectDetails;
		private EventHandler myPropertyViewHandler;
		private EventHandler<ObjectModifiedEventArgs> myObjectHandler;
		/// <summary>
		/// Property-grid object whose ObjectsModified event is currently subscribed; at most one at
		/// a time.
		/// </summary>
		private PropertyIObject myConnectedObject;
		/// <summary>
		/// Object types that filterSelected accepts; everything else in the selection is ignored.
		/// </summary>
		private ObjectType[] myTypes;
		private EventHandler<AnchorPointEventArgs> eventAnchorPointChangedBy;

		#endregion

		#region Properties

		#region AnchorPointColor

		public System.Drawing.Color AnchorPointColor
		{
			get;
			set;
		}

		#endregion

		#region AnchorPointSize

		public double AnchorPointSize
		{
			get;
			set;
		}

		#endregion

		#region AnchorPointMarker

		public MarkerType AnchorPointMarker
		{
			get;
			set;
		}

		#endregion

		public event EventHandler<AnchorPointEventArgs> ObjectAnchorPointChanged
		{
			add
			{
				eventAnchorPointChangedBy += value;
			}
			remove
			{
				eventAnchorPointChangedBy -= value;
			}
		}

		#region DoSetAnchorPoint

		public bool DoSetAnchorPoint
		{
			get;
			set;
		}

		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// Starts with no object, no anchor index and no marker. By default the marker is a magenta
		/// X cross of size 20 and selecting a hot point stores it as the anchor. Subscribing to
		/// DocumentSet lets the model follow document changes.
		/// </summary>
		public OperationAnchorPointProvider()
			:
			base((int)EOperationID.GerberAnchorPointProvider)
		{
			myObjectID = BaseModel.InvalidID;
			myAnchorPointIndex = -1;
			myDisplayedID = BaseModel.InvalidID;
			myTypes = new ObjectType[] { ObjectType.LINE, ObjectType.ARC, ObjectType.POLYLINE };
			myModel = new GeomEditorModel(UILogicController.Document as OccDocument);
			myKeyDownHandler = onKeyDown;
			myStartHandler = onEditStarted;
			myFinishHandler = onEditFinished;
			myPropertyViewHandler = onPropertyGridSelectedObjectsChanged;
			myObjectHandler = onObjectModified;
			myConnectedObject = null;
			AnchorPointColor = System.Drawing.Color.Magenta;
			AnchorPointSize = 20.0;
			AnchorPointMarker = MarkerType.X_CROSS;
			DoSetAnchorPoint = true;
			UILogicController.Instance.DocumentSet += onDocumentSet;
		}

		#endregion

		/// <summary>
		/// Handles the documentset
		/// </summary>
		private void onDocumentSet(object sender, DocumentEventArgs args)
		{
			// Retargets the model to the new document (or to null) and removes any marker from the
			// view. For a non-null document it ensures both coordinates exist in preferences,
			// resetting both to 0,0 if either is missing, before showing the stored anchor.
			OccDocument doc = null;
			if (null != args)
			{
				doc = args.Document as OccDocument;
			}
			if (null == myModel)
			{
				return;
			}
			myModel.Document = doc;
			if (myDisplayedID != BaseModel.InvalidID && myView != null && null != myView.DisplayerPrimitives)
			{
				myView.DisplayerPrimitives.RemoveTemporary(myDisplayedID);
			}
			// Reset even when there was no view to remove it from, so drawPoint creates a fresh
			// primitive next time.
			myDisplayedID = BaseModel.InvalidID;

			if (null != doc)
			{
				var aPrefs = UILogicController.PreferencesController;
				if (null != aPrefs)
				{
					if (!aPrefs.IsValueFound(null, (int)ESetting.AnchorPointCoordX) || !aPrefs.IsValueFound(null, (int)ESetting.AnchorPointCoordY))
					{
						aPrefs.SetValue(null, (int)ESetting.AnchorPointCoordX, 0.0);
						aPrefs.SetValue(null, (int)ESetting.AnchorPointCoordY, 0.0);
					}
				}
				ReadAnchorPoint();
			}
		}

		#region Interface Implementation - IParameterizable

		public void SetParameter(object theParameter)
		{
			// Anything other than a ViewController clears the view, which makes startOperation
			// abort.
			if (null != theParameter && theParameter is ViewController)
			{
				myView = theParameter as ViewController;
			}
			else
			{
				myView = null;
			}
		}

		#endregion

		#region Operation Implementation

		public override bool IsValid(int theOtherOperationID)
		{
			return true;
		}

		#region OperationTransaction

		protected override void startOperation()
		{
			if (null == myView)
			{
				Abort();
				return;
			}
			var anOp = UILogicController.OperationStack.GetOperation((int)EOperationID.InputContour);
			if (null == anOp)
			{
				anOp = UILogicController.OperationStack.GetOperation((int)EOperationID.InputContour);
			}
			// The editor is kept only when it is an OperationGeomEditor, so its ActionStarted and
			// ActionFinished events can be followed.
			if (null != anOp && anOp is OperationGeomEditor)
			{
				myEditOperation = anOp as OperationGeomEditor;
			}
			myView.VPort.MouseDown += onViewMouseDown;
			myView.VPort.MouseClick += onViewMouseClick;
			myEditMode = false;
			// resumeOperation loads the selection's hot points first; ReadAnchorPoint then draws
			// the stored anchor.
			resumeOperation();
			ReadAnchorPoint();
		}


		protected override void stopOperation()
		{
			if (null == myView)
			{
				return;
			}
			// Suspending first removes the key, editor and grid handlers while myView is still
			// set; clearing myView afterwards means the next start needs SetParameter again.
			suspendOperation();
			myView.VPort.MouseDown -= onViewMouseDown;
			myView.VPort.MouseClick -= onViewMouseClick;
			myView = null;
		}

		protected override void resumeOperation()
		{
			if (!myEditMode)
			{
				// Passing false reloads the target and its points but does not push a hot point as
				// the anchor, so resuming never moves the stored anchor.
				selectionChangedInternal(false);
			}
			myMainFrameKeyPreview = UILogicController.MainFrame.KeyPreview;
			UILogicController.MainFrame.KeyPreview = true;
			UILogicController.MainFrame.KeyDown += myKeyDownHandler;
			if (null != myEditOperation)
			{
				myEditOperation.ActionStarted += myStartHandler;
				myEditOperation.ActionFinished += myFinishHandler;
			}
			var aFrame = UILogicController.MainFrame as FormMainFrame;
			aFrame.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged += myPropertyViewHandler;
			// Called directly so the operation connects to whatever the grid already shows, not
			// only to later changes.
			onPropertyGridSelectedObjectsChanged(aFrame.PropertyViewFrame.PropertyGrid, System.EventArgs.Empty);
		}

		protected override void suspendOperation()
		{
			if (!myEditMode)
			{
				myPoints = null;
			}
			UILogicController.MainFrame.KeyDown -= myKeyDownHandler;
			UILogicController.MainFrame.KeyPreview = myMainFrameKeyPreview;
			if (null != myEditOperation)
			{
				myEditOperation.ActionStarted -= myStartHandler;
				myEditOperation.ActionFinished -= myFinishHandler;
			}
			var aFrame = UILogicController.MainFrame as FormMainFrame;
			aFrame.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged -= myPropertyViewHandler;
			if (null != myConnectedObject)
			{
				myConnectedObject.ObjectsModified -= myObjectHandler;
				myConnectedObject = null;
			}
		}

		#endregion

		/// <summary>
		/// Handles the mousedown
		/// </summary>
		private void onViewMouseDown(object sender, MouseEventArgs e)
		{
			if (IsRunning())
			{
				double aX;
				double aY;
				double aZ;
				// The equality test needs exactly Ctrl+Shift, with no other modifier held.
				if (DoSetAnchorPoint && Control.ModifierKeys == (Keys.Control | Keys.Shift) && myView.ConvertScreenToWorldCoords(e.X, e.Y, out aX, out aY, out aZ))
				{
					SetAnchorPoint(aX, aY);
					myProcessClick = false;
					return;
				}
				myProcessClick = true;
			}
		}

		/// <summary>
		/// Handles the mouseclick
		/// </summary>
		private void onViewMouseClick(object sender, MouseEventArgs e)
		{
			double aX;
			double aY;
			double aZ;
			if (IsRunning() && !myEditMode && myProcessClick && myView.ConvertScreenToWorldCoords(e.X, e.Y, out aX, out aY, out aZ))
			{
				myClickedPoint = new Point2D(aX, aY);
				// BeginInvoke posts the closest-point search to the UI message queue, so it runs
				// after the current mouse event has been handled.
				myView.VPort.BeginInvoke(new MethodInvoker(updateClosestPoint));
			}
		}
		#region Events

		#region Selectionchanged
		/// <summary>
		/// Filter the selected RS274X Objects
		/// </summary>
		private IList<int> filterSelected()
		{
			// Collects IDs of the selected lines, arcs and polylines in myTypes order; if none are
			// selected the list is empty.
			var aFilter = new List<int>();
			var aList = UILogicController.SelectionController.SelectedByTypes();
			if (null != aList && aList.Count > 0)
			{
				foreach (ObjectType aType in myTypes)
				{
					if (aList.ContainsKey(aType))
					{
						aFilter.AddRange(aList[aType]);
					}
				}
			}
			return aFilter;
		}



		public override void SelectionChanged()
		{
			selectionChangedInternal(true);
		}

		private void selectionChangedInternal(bool theIsSetAnchorPointOnSelection)
		{
			if (myEditMode)
			{
				return;
			}
			int aOldObjectID = myObjectID;
			ObjectWithComponents aOldObjectDetails = myObjectDetails;
			// The details are cleared before the new selection is read, so stale curve indices
			// never carry over to a different object.
			myObjectDetails.ID = BaseModel.InvalidID;
			myObjectDetails.CurveIndex = BaseModel.InvalidID;
			myObjectDetails.ElementIndex = BaseModel.InvalidID;
			var aSel = filterSelected();
			int aCount = 0;
			if (null != aSel)
			{
				aCount = aSel.Count;
			}
			// Only exactly one matching object becomes the target; zero or several clear it.
			if (1 == aCount)
			{
				myObjectID = aSel[0];
				myObjectDetails.ID = myObjectID;
			}
			else
			{
				myObjectID = BaseModel.InvalidID;
			}
			if (null == myView || !myView.IsDisplayed(myObjectID))
			{
				myObjectID = BaseModel.InvalidID;
			}
			// special case for polyline
			else if (UILogicController.Document.GetObjectType(myObjectID) == ObjectType.POLYLINE)
			{
				ISelectionData aData = new SelectionData();
				myView.Selected(ref aData, false);
				var aExt = aData.GetSelectedExtended();
				if (null != aExt && aExt.Count > 0)
				{
					ObjectWithComponents aDetails = aExt[0];
					if (aExt.Count == 1 && aDetails.ID == myObjectID)
					{
						// we process one definite curve element of a polyline
						myObjectDetails.CurveIndex = aDetails.CurveIndex;
						myObjectDetails.ElementIndex = aDetails.ElementIndex;
					}
				}
			}

			// Points are reloaded only when the target or its element changed or nothing is
			// loaded, which keeps the current index otherwise.
			if (aOldObjectID != myObjectID || aOldObjectDetails != myObjectDetails || null == myPoints)
			{
				initPoints();
			}
			// If a hot point matches the stored anchor within AreEqual tolerance, the index moves
			// there; otherwise it stays where it was (0 after a reload).
			if (null != myPoints)
			{
				var aPoint = GetAnchorPoint();
				for (int i = 0; i < myPoints.Count; i++)
				{
					HotPoint aCurrent = myPoints[i];
					if (OperationUtilities.AreEqual(aCurrent.Location.X, aPoint.X) && OperationUtilities.AreEqual(aCurrent.Location.Y, aPoint.Y))
					{
						myAnchorPointIndex = i;
						break;
					}
				}
			}
			// SelectionChanged passes true so the chosen hot point is applied; resume passes false
			// and only redraws.
			if (theIsSetAnchorPointOnSelection)
			{
				processPoint();
			}
			myEditMode = false;
		}

		private void initPoints()
		{
			myPoints = null;
			myAnchorPointIndex = -1;
			if (BaseModel.InvalidID != myObjectID)
			{
				// A set curve index selects element-level hot points; otherwise the whole object's
				// points are used. The index starts at 0 when points exist, else -1.
				if (BaseModel.InvalidID != myObjectDetails.CurveIndex)
				{
					myPoints = myModel.GetObjectHotPoints(myObjectDetails.ID, myObjectDetails.CurveIndex, myObjectDetails.ElementIndex);
				}
				else
				{
					myPoints = myModel.GetObjectHotPoints(myObjectID);
				}
				if (null != myPoints && myPoints.Count > 0)
				{
					myAnchorPointIndex = 0;
				}
			}
		}

		private void processPoint()
		{
			HotPoint aPoint = null;
			// The index is checked against the list because callers such as onObjectModified may
			// restore an index that no longer fits.
			if (myAnchorPointIndex != -1 && myPoints != null && myPoints.Count > myAnchorPointIndex)
			{
				aPoint = myPoints[myAnchorPointIndex];
			}
			if (null != aPoint)
			{
				// With DoSetAnchorPoint the point is stored, which also redraws it; otherwise only
				// the marker moves and the stored anchor is untouched. The event fires in both
				// cases.
				if (DoSetAnchorPoint)
				{
					SetAnchorPoint(aPoint.Location.X, aPoint.Location.Y);
				}
				else
				{
					drawPoint(aPoint.Location.X, aPoint.Location.Y);
				}
				if (null != eventAnchorPointChangedBy)
				{
					eventAnchorPointChangedBy(this, new AnchorPointEventArgs(myObjectID, aPoint.Location.X, aPoint.Location.Y));
				}
			}
		}

		private void clearPoint(bool theUpdate)
		{
			// The primitive is erased but its ID is kept, so drawPoint reuses it; myView must be
			// set while an ID is held.
			if (myDisplayedID != BaseModel.InvalidID)
			{
				myView.DisplayerPrimitives.EraseTemporary(myDisplayedID);
			}
			if (theUpdate)
			{
				myView.DisplayerPrimitives.UpdateTemporaryContext();
			}
		}

		private void updateClosestPoint()
		{
			// Each stored click is used once and then cleared, so a repeated invocation does
			// nothing.
			if (IsRunning() && null != myClickedPoint && myClickedPoint.IsValid())
			{
				myAnchorPointIndex = findClosestPoint(myClickedPoint);
				processPoint();
				myClickedPoint = null;
			}
		}

		/// <summary>
		/// Linear scan by squared distance; the first point seeds the minimum, and the loop stops
		/// once a point lies within squared distance 1e-07. Example: points (0,0) and (3,4) with a
		/// click at (3,3) give 18 and 1, so index 1. Returns -1 when there are no points.
		/// </summary>
		private int findClosestPoint(Point2D thePoint)
		{
			int aIndex = -1;
			if (myPoints != null && myPoints.Count > 0)
			{
				double aDist;
				double aClosestDist = 0.0;
				for (int i = 0; i < myPoints.Count; i++)
				{
					aDist = Point2D.DistanceSqr(thePoint, myPoints[i].Location);
					if (0 == i || aDist < aClosestDist)
					{
						aIndex = i;
						aClosestDist = aDist;
					}
					if (aClosestDist < 1e-07)
					{
						break;
					}
				}
			}
			return aIndex;
		}

		/// <summary>
		/// Handles the edit started event
		/// </summary>
		private void onEditStarted(object theSender, System.EventArgs theEvent)
		{
			myEditMode = true;
		}

		/// <summary>
		/// Handles the edit finished event
		/// </summary>
		private void onEditFinished(object theSender, System.EventArgs theEvent)
		{
			myEditMode = false;
			myProcessClick = false;
			// On commit it remembers the anchored hot point and the point count, reloads, and
			// shifts the index only if the count changed and the anchored point's ID is at or
			// after the edited point's ID.
			if (ExecutionStatus.Commit == myEditOperation.ActionResult)
			{
				int aIndex = myAnchorPointIndex;
				HotPoint aModified = null;
				int aPrevCount = 0;
				if (aIndex != -1 && myPoints != null && myPoints.Count > aIndex)
				{
					aModified = myPoints[aIndex];
					aPrevCount = myPoints.Count;
				}
				initPoints();
				if (myPoints != null && myPoints.Count > 0 && null != aModified)
				{
					if (aPrevCount != myPoints.Count && aModified.ID >= myEditOperation.ModifiedPoint.ID)
					{
						if (OperationGeomEditor.EditAction.AddPoint == myEditOperation.Mode)
						{
							if (aModified.ID == myEditOperation.ModifiedPoint.ID && HotPointType.Line == aModified.Type && HotPointType.Arc == myEditOperation.ModifiedPoint.Type && 1 == myEditOperation.ModifiedPoint.SubID)
							{
								aIndex++;
							}
							else
							{
								// AddPoint shifts by the change in count: index 4 with 6 points
								// that become 8 gives index 6. The branch above shifts by one when
								// a line point shares its ID with an edited arc point whose SubID
								// is 1.
								aIndex += (myPoints.Count - aPrevCount);
							}
						}
						else
						{
							// Other edit modes pick the reloaded point nearest the old anchor
							// location.
							aIndex = findClosestPoint(aModified.Location);
						}
					}
				}
				else
				{
					// With -1 the assignment below is skipped, so the index stays at initPoints'
					// value: 0 if points exist, else -1.
					aIndex = -1;
				}
				if (-1 != aIndex)
				{
					myAnchorPointIndex = aIndex;
				}
				processPoint();
			}
			else
			{
				// A cancelled edit is treated like a click at the editor's last mouse position.
				myClickedPoint = myEditOperation.LastMousePosition;
				updateClosestPoint();
			}
		}

		/// <summary>
		/// Handles the changed selected objects
		/// </summary>
		private void onPropertyGridSelectedObjectsChanged(object sender, System.EventArgs e)
		{
			// The previous object is always disconnected first; a new one is connected only when
			// exactly one PropertyGeom or PropertyText is selected. The sender must be a
			// PropertyGrid.
			if (null != myConnectedObject)
			{
				myConnectedObject.ObjectsModified -= myObjectHandler;
				myConnectedObject = null;
			}
			object[] aObjects = (sender as PropertyGrid).SelectedObjects;
			if (null != aObjects && aObjects.Length == 1)
			{
				if (aObjects[0] is PropertyGeom || aObjects[0] is PropertyText)
				{
					myConnectedObject = aObjects[0] as PropertyIObject;
					myConnectedObject.ObjectsModified += myObjectHandler;
				}
			}
		}

		/// <summary>
		/// Handles the modified objects
		/// </summary>
		private void onObjectModified(object sender, ObjectModifiedEventArgs e)
		{
			// Acts only for the tracked object in this view and outside edits. It reloads the
			// points but restores the previous index; if the list shrank below it, processPoint
			// skips it.
			if (e.ViewType == myView.Type() && e.ObjectIDs.Contains(myObjectID) && !myEditMode)
			{
				int aIndex = myAnchorPointIndex;
				initPoints();
				myAnchorPointIndex = aIndex;
				processPoint();
			}
		}

		private void onKeyDown(object theSender, KeyEventArgs theArgs)
		{
			// validate
			if (null == myPoints || myPoints.Count == 0)
			{
				return;
			}
			// hit + or Keypad +
			if (theArgs.KeyCode == Keys.Add || theArgs.KeyCode == Keys.Oemplus)
			{
				// increase
				myAnchorPointIndex++;
				// + wraps from the last point to the first, and - wraps from the first to the
				// last; Handled stops further key processing.
				if (myAnchorPointIndex >= myPoints.Count)
				{
					// last
					myAnchorPointIndex = 0;
				}
				processPoint();
				theArgs.Handled = true;
			}
			// hit - or Keypad -
			else if (theArgs.KeyCode == Keys.Subtract || theArgs.KeyCode == Keys.OemMinus)
			{
				// decrease
				myAnchorPointIndex--;
				if (myAnchorPointIndex < 0)
				{
					// first
					myAnchorPointIndex = myPoints.Count - 1;
				}
				processPoint();
				theArgs.Handled = true;
			}
		}

		#endregion

		#endregion

		protected override void abortOperation()
		{
		}

		protected override void commitOperation()
		{
		}

		/// <summary>
		/// sets the Anchor Point
		/// </summary>
		public void SetAnchorPoint(double theX, double theY)
		{
			var aPoint = GetAnchorPoint();
			// Preferences are written and the document is marked modified only when a coordinate
			// differs beyond AreEqual tolerance; the display is refreshed either way.
			if (!OperationUtilities.AreEqual(aPoint.X, theX) || !OperationUtilities.AreEqual(aPoint.Y, theY))
			{
				var aPrefs = UILogicController.PreferencesController;
				aPrefs.SetValue(null, (int)ESetting.AnchorPointCoordX, theX);
				aPrefs.SetValue(null, (int)ESetting.AnchorPointCoordY, theY);
				UILogicController.Document.SetModified(true);
			}
			ReadAnchorPoint();
		}

		/// <summary>
		/// Reads both coordinates from preferences; onDocumentSet makes sure they exist for each
		/// non-null document.
		/// </summary>
		public static Point2D GetAnchorPoint()
		{
			var aPrefs = UILogicController.PreferencesController;
			double aX = aPrefs.GetDoubleValue(null, (int)ESetting.AnchorPointCoordX);
			double aY = aPrefs.GetDoubleValue(null, (int)ESetting.AnchorPointCoordY);
			return new Point2D(aX, aY);
		}

		private void drawPoint(double theX, double theY)
		{
			if (null == myView)
			{
				return;
			}
			// The primitive is created lazily on the first draw and then only moved; without a
			// view nothing is drawn.
			if (myDisplayedID == BaseModel.InvalidID)
			{
				myDisplayedID = myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.POINT);
			}
			IList<double> aLocation = new List<double>(2);
			aLocation.Add(theX);
			aLocation.Add(theY);
			myView.DisplayerPrimitives.DisplayTemporaryPoint(myDisplayedID, aLocation, AnchorPointColor, AnchorPointSize, AnchorPointMarker, true);
			myView.DisplayerPrimitives.UpdateTemporaryContext();
		}

		/// <summary>
		/// Pushes the stored coordinates to the main frame's coordinate display and to the marker.
		/// </summary>
		public void ReadAnchorPoint()
		{
			var aPrefs = GetAnchorPoint();
			(UILogicController.MainFrame as FormMainFrame).SetAnchorPointCoords(aPrefs.X, aPrefs.Y);
			drawPoint(aPrefs.X, aPrefs.Y);
		}

		/// <summary>
		/// Re-reads the stored anchor after undo or redo so the display matches the preferences.
		/// </summary>
		public void OnUndoRedoDone(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
		{
			ReadAnchorPoint();
		}


		#endregion
	}
}
