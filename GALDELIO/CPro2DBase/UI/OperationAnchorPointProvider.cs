/*
 * Keeps one anchor point, stored as two document preference values, and lets the user pick it from
 * the hot points of the single selected geometry or text object. Starting the operation hooks the
 * viewport's mouse events, main-frame key presses, the geometry editor's action events and the
 * property grid's selection; suspend and stop remove these hooks again. A click picks the nearest
 * hot point, plus and minus keys cycle through the hot points, and a Ctrl+Shift mouse-down writes
 * the raw world position. Each hot point choice goes through processPoint, which either writes the
 * preferences or only draws a temporary marker, and then raises ObjectAnchorPointChanged.
 * ReadAnchorPoint sends the stored coordinates and a description of the current hot point to the
 * main frame and redraws the marker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Spezielle Operation zum ändern des aktuellen Anker-Punktes
	/// </summary>
	public partial class OperationAnchorPointProvider : OperationTransaction, IParameterizable
	{
		private GeomEditorModel myModel;
		private ViewController myView;
		/// <summary>
		/// ID of the single selected object of a type in myTypes, or -1 when no object, several
		/// objects or an object not displayed in the view is selected.
		/// </summary>
		private int myObjectID;
		private ObjectType myObjectType;
		private GeomObjectType myGeomObjectType;
		/// <summary>
		/// Hot points of that object; myAnchorPointIndex indexes into this list and is -1 when it
		/// is empty or null.
		/// </summary>
		private IList<HotPoint> myPoints;
		private int myAnchorPointIndex;
		/// <summary>
		/// Handle of the temporary marker primitive in the view, -1 until drawPoint creates it.
		/// </summary>
		private int myDisplayedID;
		private KeyEventHandler myKeyDownHandler;
		/// <summary>
		/// KeyPreview value of the main frame, saved on resume and restored on suspend.
		/// </summary>
		private bool myMainFrameKeyPreview;
		/// <summary>
		/// Last clicked world point, held until updateClosestPoint consumes it and sets it back to
		/// null.
		/// </summary>
		private Point2D myClickedPoint;
		/// <summary>
		/// Cleared by a Ctrl+Shift mouse-down so that the click which follows does not also pick a
		/// hot point.
		/// </summary>
		private bool myProcessClick;
		private OperationGeomEditor myEditOperation;
		private EventHandler myStartHandler;
		private EventHandler myFinishHandler;
		/// <summary>
		/// True while the geometry editor runs an action; selection changes and clicks are ignored
		/// then, and suspend keeps myPoints.
		/// </summary>
		private bool myEditMode;
		private ObjectWithComponents myObjectDetails;
		private EventHandler myPropertyViewHandler;
		private EventHandler<ObjectModifiedEventArgs> myObjectHandler;
		private PropertyIObject myConnectedObject;
		/// <summary>
		/// Only selected objects of these types are considered by filterSelected, in this order.
		/// </summary>
		private ObjectType[] myTypes;

		public OperationAnchorPointProvider()
			: base((int)OperationID2DBase.AnchorPointProvider)
		{
			myObjectID = -1;
			myAnchorPointIndex = -1;
			myDisplayedID = -1;
			myTypes = new ObjectType[] { ObjectType.GeomObject, ObjectType.TextObject };
			myModel = new GeomEditorModel(UILogicController.Document as OccDocument);
			// The handlers are created once and kept in fields, so the same delegate instances can
			// be removed again on suspend.
			myKeyDownHandler = onKeyDown;
			myStartHandler = onEditStarted;
			myFinishHandler = onEditFinished;
			myPropertyViewHandler = onPropertyGridSelectedObjectsChanged;
			myObjectHandler = onObjectModified;
			AnchorPointColor = Color.Magenta;
			AnchorPointSize = 20.0;
			AnchorPointMarker = MarkerType.Cross;
			DoSetAnchorPoint = true;
			// This subscription is made in the constructor and does not depend on start and stop.
			UILogicController.Instance.DocumentSet += onDocumentSet;
		}

		public Color AnchorPointColor { get; set; }

		public double AnchorPointSize { get; set; }

		public MarkerType AnchorPointMarker { get; set; }

		public event EventHandler<AnchorPointEventArgs> ObjectAnchorPointChanged;

		public bool DoSetAnchorPoint { get; set; }

		/// <summary>
		/// Points the model at the new document, removes and forgets the old temporary marker, and
		/// sets missing anchor preferences to (0, 0) before reading them back. Null args or a
		/// document that is not an OccDocument leave the model without a document.
		/// </summary>
		private void onDocumentSet(object sender, DocumentEventArgs args)
		{
			OccDocument document = null;

			if (null != args)
			{
				document = args.Document as OccDocument;
			}

			myModel.Document = document;

			if (myDisplayedID != -1 && null != myView && null != myView.DisplayerPrimitives)
			{
				myView.DisplayerPrimitives.RemoveTemporary(myDisplayedID);
			}

			myDisplayedID = -1;

			if (null != document)
			{
				PreferencesController ctrl = UILogicController.PreferencesController;

				// If either coordinate is missing, both are reset to 0, so X and Y are always
				// written together.
				if (null != ctrl && (!ctrl.IsValueFound(null, 1031) || !ctrl.IsValueFound(null, 1032)))
				{
					ctrl.SetValue(null, 1031, 0d);
					ctrl.SetValue(null, 1032, 0d);
				}

				ReadAnchorPoint();
			}
		}

		/// <summary>
		/// The view must be set before start; a null parameter or one that is not a ViewController
		/// leaves myView null, which makes startOperation call Abort.
		/// </summary>
		public void SetParameter(object theParameter)
		{
			if (null != theParameter)
			{
				myView = theParameter as ViewController;
			}
			else
				myView = null;
		}

		/// <summary>
		/// Gibt an, ob die Operation mit einer anderen zusammen laufen darf.
		/// 
		/// Diese Operation ist parallel zu jeder anderen ausführbar.
		/// </summary>
		/// <param name="theOtherOperationID">Die ID der auszuführenden Operation, auf welches abgefragt werden soll ob zeitgleich Ausführbarkeit gegeben ist.</param>
		/// <returns>Returns always "true".</returns>
		public override bool IsValid(int theOtherOperationID)
		{
			return true;
		}

		protected override void startOperation()
		{
			if (null != myView)
			{
				IOperationController operation =
					UILogicController.OperationStack.GetOperation((int)OperationID2DBase.EditGeometry);

				if (null == operation)
				{
					operation = UILogicController.OperationStack.GetOperation((int)OperationID2DBase.EditGeometry);
				}

				if (operation is OperationGeomEditor)
				{
					myEditOperation = operation as OperationGeomEditor;
				}

				// The mouse events are hooked once per start, while resumeOperation and
				// suspendOperation manage the key, editor and property grid events.
				myView.VPort.MouseDown += onViewMouseDown;
				myView.VPort.MouseClick += onViewMouseClick;

				myEditMode = false;
				// myEditMode is false here, so resume re-evaluates the selection without writing
				// the anchor (it passes false), and ReadAnchorPoint then shows the stored value.
				resumeOperation();
				ReadAnchorPoint();
			}
			else
			{
				Abort();
			}
		}

		protected override void stopOperation()
		{
			if (null != myView)
			{
				// Suspend runs before myView is cleared, so the main frame's saved KeyPreview is
				// restored and the editor hooks are removed.
				suspendOperation();
				myView.VPort.MouseDown -= onViewMouseDown;
				myView.VPort.MouseClick -= onViewMouseClick;

				if (null != myConnectedObject)
				{
					myConnectedObject.ObjectsModified -= myObjectHandler;
					myConnectedObject = null;
				}

				myView = null;
			}
		}

		protected override void resumeOperation()
		{
			if (!myEditMode)
			{
				selectionChangedInternal(false);
			}

			// With KeyPreview forced on, the main frame receives plus and minus before the focused
			// control does.
			myMainFrameKeyPreview = UILogicController.MainFrame.KeyPreview;
			UILogicController.MainFrame.KeyPreview = true;

			UILogicController.MainFrame.KeyDown += myKeyDownHandler;

			if (null != myEditOperation)
			{
				myEditOperation.ActionStarted += myStartHandler;
				myEditOperation.ActionFinished += myFinishHandler;
			}

			FormMainFrame formMainFrame = UILogicController.MainFrame as FormMainFrame;

			formMainFrame.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged += myPropertyViewHandler;
		}

		protected override void suspendOperation()
		{
			if (!myEditMode)
			{
				// Dropping the points makes the next selection evaluation rebuild them, because a
				// null myPoints triggers initPoints.
				myPoints = null;
			}

			UILogicController.MainFrame.KeyDown -= myKeyDownHandler;
			UILogicController.MainFrame.KeyPreview = myMainFrameKeyPreview;

			if (null != myEditOperation)
			{
				myEditOperation.ActionStarted -= myStartHandler;
				myEditOperation.ActionFinished -= myFinishHandler;
			}

			FormMainFrame formMainFrame = UILogicController.MainFrame as FormMainFrame;

			formMainFrame.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged -= myPropertyViewHandler;
		}

		#region private methods

		private void onViewMouseDown(object sender, MouseEventArgs e)
		{
			double worldX, worldY, worldZ;

			if (IsRunning())
			{
				// The modifiers must be exactly Control and Shift; any further modifier makes this
				// a normal click.
				if (DoSetAnchorPoint && Control.ModifierKeys == (Keys.Control | Keys.Shift) &&
				    myView.ConvertScreenToWorldCoords(e.X, e.Y, out worldX, out worldY, out worldZ))
				{
					SetAnchorPoint(worldX, worldY);
					myProcessClick = false;
					return;
				}

				myProcessClick = true;
			}
		}

		private void onViewMouseClick(object sender, MouseEventArgs e)
		{
			double worldX, worldY, worldZ;

			if (!IsRunning() || myEditMode || !myProcessClick)
			{
				return;
			}

			if (myView.ConvertScreenToWorldCoords(e.X, e.Y, out worldX, out worldY, out worldZ))
			{
				MethodInvoker m = null;

				myClickedPoint = new Point2D(worldX, worldY);
				// BeginInvoke defers the hot point search until the current mouse message has been
				// handled on the viewport's thread.
				myView.VPort.BeginInvoke(m = delegate { updateClosestPoint(); });
			}
		}

		/// <summary>
		/// Collects the selected IDs of each type in myTypes. Example: one geometry object and one
		/// text object selected gives two IDs, which selectionChangedInternal treats as no single
		/// object.
		/// </summary>
		private IList<int> filterSelected()
		{
			List<int> result = new List<int>();

			var selectedByTypes = UILogicController.SelectionController.SelectedByTypes();

			if (null != selectedByTypes && selectedByTypes.Count > 0)
			{
				foreach (ObjectType type in myTypes)
				{
					if (selectedByTypes.ContainsKey(type))
					{
						result.AddRange(selectedByTypes[type]);
					}
				}
			}
			return result;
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

			// The old ID and details are kept to detect a changed selection further down.
			int oldObjectID = myObjectID;
			ObjectWithComponents oldObjectDetails = myObjectDetails;

			myObjectDetails.ID = -1;
			myObjectDetails.CurveIndex = -1;
			myObjectDetails.ElementIndex = -1;
			myObjectType = ObjectType.Any;
			myGeomObjectType = GeomObjectType.Undefined;

			IList<int> objectIDs = filterSelected();
			int objectCount = 0;

			if (null != objectIDs)
			{
				objectCount = objectIDs.Count;
			}

			if (objectCount == 1)
			{
				myObjectID = objectIDs[0];
				myObjectDetails.ID = myObjectID;
			}
			else
			{
				myObjectID = -1;
			}

			if (null != myView && myView.IsDisplayed(myObjectID))
			{
				myObjectType = UILogicController.Document.GetObjectType(myObjectID);

				// For text objects, the curve and element indices come from the view's extended
				// selection, and only when it holds exactly one entry for this same object.
				if (myObjectType == ObjectType.Text)
				{
					ISelectionData selectionData = new SelectionData();
					((SelectionView) myView).Selected(ref selectionData, false);

					IList<ObjectWithComponents> data = selectionData.GetSelectedExtended();

					if (null != data && data.Count == 1)
					{
						var @object = data[0];

						if (@object.ID == myObjectID)
						{
							myObjectDetails.CurveIndex = @object.CurveIndex;
							myObjectDetails.ElementIndex = @object.ElementIndex;
						}
					}
				}
				else if (myObjectType == ObjectType.Geom)
				{
					myGeomObjectType = myModel.GetObjectType(myObjectID);
				}
			}
			else
			{
				myObjectID = -1;
			}

			// Hot points are rebuilt when the object or its sub-selection changed or when none are
			// cached; for a text object without a curve index, myPoints is left as it was.
			if (oldObjectID != myObjectID || oldObjectDetails != myObjectDetails || null == myPoints)
			{
				if (myObjectType != ObjectType.Text || myObjectDetails.CurveIndex != -1)
				{
					initPoints();
				}
			}

			// After a rebuild the index starts at 0; this loop moves it to the hot point that
			// matches the stored anchor, so reselecting an object keeps its anchor choice. If no
			// point matches, the index is left unchanged.
			if (null != myPoints)
			{
				Point2D currentPos = GetAnchorPoint();

				int index = 0;
				foreach (HotPoint hotPoint in myPoints)
				{
					if (OperationUtilities.AreEqual(hotPoint.Location.X, currentPos.X) &&
					    OperationUtilities.AreEqual(hotPoint.Location.Y, currentPos.Y))
					{
						myAnchorPointIndex = index;
						break;
					}

					index++;
				}
			}

			// Only SelectionChanged passes true; resume only refreshes the state.
			if (theIsSetAnchorPointOnSelection)
			{
				processPoint();
			}

			myEditMode = false;
		}

		/// <summary>
		/// Sets the index to 0 when the object has hot points and to -1 otherwise.
		/// </summary>
		private void initPoints()
		{
			myPoints = null;
			myAnchorPointIndex = -1;

			if (myObjectID != -1)
			{
				myPoints = myModel.GetObjectHotPoints(myObjectDetails);

				if (null != myPoints && myPoints.Count > 0)
				{
					myAnchorPointIndex = 0;
				}
			}
		}

		/// <summary>
		/// Returns null for a missing list, an index of -1 or an index beyond the list.
		/// </summary>
		private HotPoint getCurrentPoint()
		{
			HotPoint hp = null;
			if (null != myPoints && myAnchorPointIndex != -1 && myPoints.Count > myAnchorPointIndex)
			{
				hp = myPoints[myAnchorPointIndex];
			}

			return hp;
		}

		/// <summary>
		/// Does nothing without a current hot point; the event is raised whether the anchor was
		/// written or only drawn.
		/// </summary>
		private void processPoint()
		{
			var point = getCurrentPoint();

			if (null != point)
			{
				if (DoSetAnchorPoint)
				{
					SetAnchorPoint(point.Location.X, point.Location.Y);
				}
				else
				{
					drawPoint(point.Location.X, point.Location.Y);
				}

				if (null != ObjectAnchorPointChanged)
				{
					ObjectAnchorPointChanged(this, new AnchorPointEventArgs(myObjectID, point.Location.X, point.Location.Y));
				}
			}
		}

		/// <summary>
		/// Prüft, ob sich nur Punkt in den Anker-Punkten befinden
		/// </summary>
		/// <returns>Wenn nur Punkte vorhanden sind "true" sonst "false"</returns>
		private bool isOnlyPoints()
		{
			bool result = false;

			if (null != myPoints && myPoints.Count > 0)
			{
				result = true;

				foreach (HotPoint point in myPoints)
				{
					if (point.Type != HotPointType.Point)
					{
						result = false;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Builds the status text for the current hot point. Example: a section hot point with
		/// SubID 1 and ElementIndex 2 on a polyline with 5 elements and CurveIndex -1 gives the
		/// type converter's text for the geometry type followed by "End: 3 from 5".
		/// </summary>
		private string getPointInfo()
		{
			string resultValue = string.Empty;
			var curPoint = getCurrentPoint();

			if (null == curPoint)
			{
				return resultValue;
			}

			var onlyPoints = isOnlyPoints();
			string elementValue = string.Empty;

			if ((myObjectType == ObjectType.Text && !onlyPoints) ||
			    myGeomObjectType == GeomObjectType.Polyline ||
			    myGeomObjectType == GeomObjectType.Polygon ||
			    myGeomObjectType == GeomObjectType.Spline ||
			    myGeomObjectType == GeomObjectType.Text)
			{
				ObjectWithComponents data = ObjectWithComponents.Empty;
				data.ID = curPoint.Data.ID;
				data.CurveIndex = curPoint.Data.CurveIndex;

				string typeValue = string.Empty;
				var total = myModel.GetNumberOfElements(data);
				int position = curPoint.Data.ElementIndex + 1;

				switch (curPoint.Type)
				{
					// Point hot points count one more than the elements. Example: ElementIndex 2,
					// SubID 1 and 5 elements give "Element: 4 from 6".
					case HotPointType.Point:
						typeValue = TranslationController.tr("Element:", this);

						if (curPoint.SubID > 0)
						{
							position++;
						}

						total++;
						break;
					case HotPointType.Section:
						if (curPoint.SubID >= 1)
						{
							typeValue = TranslationController.tr("End:", this);
						}
						else
						{
							typeValue = TranslationController.tr("Start:", this);
						}

						break;
				}

				elementValue = string.Format("{2} {0} from {1}", position, total, typeValue);
			}

			// Text objects get a fixed description that depends on whether all their hot points
			// are plain points.
			if (myObjectType == ObjectType.Text)
			{
				if (onlyPoints)
				{
					resultValue = TranslationController.tr("Characters along text baseline", this);
				}
				else
				{
					resultValue = TranslationController.tr("Curve-Length percentage", this);
				}
			}
			else if (curPoint.Data.CurveIndex != -1 || !string.IsNullOrEmpty(elementValue))
			{
				resultValue = TypeDescriptor.GetConverter(myGeomObjectType).ConvertToString(myGeomObjectType);
			}

			if (curPoint.Data.CurveIndex != -1)
			{
				// The curve number is shown 1-based.
				resultValue = resultValue + string.Format(" Curve: {0}", curPoint.Data.CurveIndex + 1);
			}

			if (!string.IsNullOrEmpty(elementValue) && !onlyPoints)
			{
				resultValue = resultValue + " " + elementValue;
			}

			return resultValue;
		}

		/// <summary>
		/// Erases the marker but keeps its ID, so drawPoint reuses the same primitive.
		/// </summary>
		private void clearPoint(bool theUpdate)
		{
			if (myDisplayedID != -1)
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
			// The click is set back to null after use, so a second queued call does nothing.
			if (IsRunning() && null != myClickedPoint && myClickedPoint.IsValid())
			{
				myAnchorPointIndex = findClosestPoint(myClickedPoint);

				processPoint();

				myClickedPoint = null;
			}
		}

		/// <summary>
		/// The first point sets the minimum, and later points replace it only when strictly closer,
		/// so ties keep the earlier index; an empty list returns -1.
		/// </summary>
		private int findClosestPoint(Point2D thePoint)
		{
			int index = -1;
			double lenSqr, minLenSqr = 0;

			if (null != myPoints && myPoints.Count > 0)
			{
				for (int j = 0; j < myPoints.Count; j++)
				{
					lenSqr = Point2D.DistanceSqr(thePoint, myPoints[j].Location);

					if (j == 0 || lenSqr < minLenSqr)
					{
						index = j;
						minLenSqr = lenSqr;
					}

					// A squared distance below 1e-07 counts as an exact hit and ends the search
					// early.
					if (minLenSqr < 1e-07)
					{
						break;
					}
				}
			}

			return index;
		}

		private void onEditStarted(object theSender, System.EventArgs theEvent)
		{
			myEditMode = true;
		}

		private void onEditFinished(object theSender, System.EventArgs theEvent)
		{
			HotPoint currentPoint = null;
			int previousIndex, startCount = 0;

			myEditMode = false;
			myProcessClick = false;

			// After a failed or cancelled action, the editor's last mouse position is handled like
			// a click.
			if (myEditOperation.ActionResult != ExecutionStatus.Successful)
			{
				this.myClickedPoint = myEditOperation.LastMousePosition;
				updateClosestPoint();
				return;
			}

			previousIndex = myAnchorPointIndex;

			if (previousIndex != -1 && myPoints != null && myPoints.Count > previousIndex)
			{
				currentPoint = myPoints[previousIndex];
				startCount = myPoints.Count;
			}

			initPoints();

			if (myPoints == null || myPoints.Count <= 0 || currentPoint == null)
			{
				previousIndex = -1;
			}
			else if (startCount != myPoints.Count && currentPoint.ID >= myEditOperation.ModifiedPoint.ID)
			{
				if (myEditOperation.Mode != OperationGeomEditor.EditAction.AddPoint)
				{
					previousIndex = findClosestPoint(currentPoint.Location);
				}
				else if (currentPoint.ID == myEditOperation.ModifiedPoint.ID &&
				         currentPoint.Type == HotPointType.Section &&
				         myEditOperation.ModifiedPoint.Type == HotPointType.Point &&
				         myEditOperation.ModifiedPoint.SubID == 1)
				{
					previousIndex++;
				}
				else
				{
					previousIndex += myPoints.Count - startCount;
				}
			}

			if (previousIndex != -1)
			{
				myAnchorPointIndex = previousIndex;
			}

			processPoint();
		}

		/// <summary>
		/// Keeps at most one ObjectsModified subscription, to a single selected geometry or text
		/// property object.
		/// </summary>
		private void onPropertyGridSelectedObjectsChanged(object sender, System.EventArgs e)
		{
			if (null != myConnectedObject)
			{
				myConnectedObject.ObjectsModified -= myObjectHandler;
				myConnectedObject = null;
			}

			object[] items = ((PropertyGrid) sender).SelectedObjects;

			if (null != items && items.Length == 1)
			{
				if (items[0] is PropertyGeom || items[0] is PropertyText)
				{
					myConnectedObject = items[0] as PropertyIObject;
					myConnectedObject.ObjectsModified += myObjectHandler;
				}
			}
		}

		private void onObjectModified(object sender, ObjectModifiedEventArgs e)
		{
			// Only changes in this view type that touch the current object are handled, and not
			// while an edit runs.
			if (e.ViewType == myView.Type() && e.ObjectIDs.Contains(myObjectID) && (!myEditMode))
			{
				int oldIndex = myAnchorPointIndex;
				initPoints();

				// The old index is restored after the rebuild; if it is now past the end,
				// getCurrentPoint returns null and processPoint does nothing.
				myAnchorPointIndex = oldIndex;
				processPoint();
			}
		}

		private void onKeyDown(object theSender, KeyEventArgs theArgs)
		{
			if (myPoints == null || myPoints.Count == 0)
			{
				return;
			}

			// Plus and minus cycle through the points with wrap-around. Example: with 4 points,
			// plus at index 3 gives 0 and minus at index 0 gives 3.
			switch (theArgs.KeyCode)
			{
				case Keys.Add:
				case Keys.Oemplus:
					myAnchorPointIndex++;

					if (myAnchorPointIndex >= myPoints.Count)
					{
						myAnchorPointIndex = 0;
					}

					processPoint();
					theArgs.Handled = true;
					break;
				case Keys.Subtract:
				case Keys.OemMinus:
					myAnchorPointIndex--;

					if (myAnchorPointIndex < 0)
					{
						myAnchorPointIndex = myPoints.Count - 1;
					}

					processPoint();
					theArgs.Handled = true;
					break;
			}
		}
		#endregion

		#region IOperationImplementor Member

		/// <summary>
		/// Bricht die aktuelle Operation ab bevor ein commit oder rollback/undo stattgefunden hat.
		/// </summary>
		protected override void abortOperation()
		{}

		protected override void commitOperation()
		{}

		#endregion

		#region public methods

		/// <summary>
		/// Setzen des cleanem Ankerpunktes.
		/// </summary>
		/// <param name="theX">Der x-Wert des zu setzenden Punktes.</param>
		/// <param name="theY">Der y-Wert des zu setzenden Punktes.</param>
		public void SetAnchorPoint(double theX, double theY)
		{
			// The preferences are written and the document marked modified only when the position
			// differs within OperationUtilities.AreEqual; the anchor is read back and redrawn
			// either way.
			Point2D point = GetAnchorPoint();

			if (!OperationUtilities.AreEqual(point.X, theX) || !OperationUtilities.AreEqual(point.Y, theY))
			{
				// Update The system
				PreferencesController ctrl = UILogicController.PreferencesController;

				ctrl.SetValue(null, 1031, theX);
				ctrl.SetValue(null, 1032, theY);

				UILogicController.Document.SetModified(true);
			}

			ReadAnchorPoint();
		}

		/// <summary>
		/// Abfragen eines cleanem Ankerpunktes.
		/// </summary>
		/// <returns>Position des Punktes.</returns>
		public static Point2D GetAnchorPoint()
		{
			// Returns Point2D.Zero when the X preference is missing; Y is read whenever X exists.
			Point2D result = Point2D.Zero;
			PreferencesController ctrl = UILogicController.PreferencesController;

			if (ctrl.IsValueFound(null, 1031))
			{
				double x = ctrl.GetDoubleValue(null, 1031), y = ctrl.GetDoubleValue(null, 1032);
				result.SetCoords(x, y);
			}

			return result;
		}

		#endregion

		/// <summary>
		/// Zeichnen eines Punktes für die Anzeige eines Anker-Punktes
		/// </summary>
		/// <param name="theX">Der X-Wert des Anker-Punktes.</param>
		/// <param name="theY">Der Y-Wert des Anker-Punktes.</param>
		private void drawPoint(double theX, double theY)
		{
			// The primitive is created on first use and then reused, so at most one marker is
			// shown.
			if (myView != null)
			{
				if (myDisplayedID == -1)
				{
					myDisplayedID = myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.Points);
				}

				IList<double> point = new List<double>(2);
				point.Add(theX);
				point.Add(theY);
				myView.DisplayerPrimitives.DisplayTemporaryPoint(myDisplayedID, point,
					AnchorPointColor, AnchorPointSize, AnchorPointMarker, true);

				myView.DisplayerPrimitives.UpdateTemporaryContext();
			}
		}

		public void ReadAnchorPoint()
		{
			// The status text comes from the current hot point, or is empty when there is none.
			Point2D anchor = GetAnchorPoint();

			((FormMainFrame) UILogicController.MainFrame).SetAnchorPointCoords(anchor.X, anchor.Y, getPointInfo());

			drawPoint(anchor.X, anchor.Y);
		}

		public void OnUndoRedoDone(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
		{
			// Refreshes the coordinates, status text and marker after undo or redo.
			ReadAnchorPoint();
		}
	}
}
