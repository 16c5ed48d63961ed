using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.ATE;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI.Properties;
using EventArgs = System.EventArgs;
using PopupEventArgs = GALDELIO.Core.IContracts.EventArgs.PopupEventArgs;


namespace GALDELIO.CPro2DBase.UI
{
	public partial class OperationCreatePolyline : OperationGeomBase, IVariform
	{
		/// <summary>
		/// Snapping of end points: Line90 rounds the direction to multiples of 90 degrees, Line45 to 45.
		/// </summary>
		public enum LineMode
		{
			Free,
			Line90,
			Line45,
		}

		protected List<CurveElement> myElements;
		protected CurveElement myCurrent;
		private GeomElementPointType myPointIndex;
		private LineMode myLineMode;
		private PopupController myPopupController;
		private EventHandler<PopupEventArgs> myPopupHandler;

		public OperationCreatePolyline(int theOperationID)
			: base(theOperationID)
		{
			// Only round and square apertures give a curve its width.
			this.myApertureFilter = new List<ApertureType>(new[] { ApertureType.CIRCLE, ApertureType.SQUARE, ApertureType.OVAL });
			this.myElements = new List<CurveElement>();
			this.myCurrent = new CurveElement();
			this.myPointIndex = GeomElementPointType.FirstPoint;
			this.myLineMode = LineMode.Free;
			this.myPopupController = new PopupController(this);
			this.myPopupHandler = this.myPopupController.OnPopupRequested;
			this.OperationView = this.createForm(theOperationID);
		}

		#region Overriden protected methods

		/// <summary>Installs action event handlers.</summary>
		/// <remarks>This method is an extension of the inherited version.</remarks>
		protected override void installEventsHandlers()
		{
			base.installEventsHandlers();

			// Without the geometry form no field events are wired, and the form-driven edits below
			// never happen.
			var aController = this.OperationView as FormCreateGeomBase;
			if (aController == null)
			{
				return;
			}
			aController.StartPointModified += new EventHandler(this.onStartPointModified);
			aController.EndPointModified += new EventHandler(this.onEndPointModified);
			aController.ElementTypeChanged += new EventHandler(this.onElementTypeModified);
			aController.ArcParameterChanged += new EventHandler(this.onArcParametersChanged);
			aController.ArcAngleChanged += new EventHandler(this.onArcAngleChanged);
			aController.PathParametersChanged += new EventHandler(this.onLineWidthChanged);
		}

		/// <summary>Reads and provides the object's popup menu handler.</summary>
		public override EventHandler<PopupEventArgs> PopupHandler
		{ get { return this.myPopupHandler; } }

		#endregion

		private partial class PopupController : GALDELIO.Core.UI.Common.PopupController
		{
			private enum CommandID
			{
				End,
				Close,
				Back,
				Cancel,
				Segment,
				Arc,
			}

			private OperationGeomBase myOperation;

			/// <summary>Starts the menu anew, before the commands are added.</summary>
			private void fillMenuItems()
			{
				this.myMenuItems.Clear();
			}

			public PopupController(OperationCreatePolyline theOperation)
			{
				this.fillMenuItems();

				this.myOperation = theOperation;

				this.myMenuItems[(int)CommandID.Back] =
						new ToolStripMenuItem(TranslationController.tr(CommandID.Back.ToString(), typeof(OperationCreatePolyline)));
				this.myMenuItems[(int)CommandID.Close] =
						new ToolStripMenuItem(TranslationController.tr(CommandID.Close.ToString(), typeof(OperationCreatePolyline)));
				this.myMenuItems[(int)CommandID.End] =
						new ToolStripMenuItem(TranslationController.tr(CommandID.End.ToString(), typeof(OperationCreatePolyline)));
				this.myMenuItems[(int)CommandID.Cancel] =
						new ToolStripMenuItem(TranslationController.tr(CommandID.Cancel.ToString(), typeof(OperationCreatePolyline)));
				this.myMenuItems[(int)CommandID.Segment] =
						new ToolStripMenuItem(TranslationController.tr(CommandID.Segment.ToString(), typeof(OperationCreatePolyline)));
				this.myMenuItems[(int)CommandID.Arc] =
						new ToolStripMenuItem(TranslationController.tr(CommandID.Arc.ToString(), typeof(OperationCreatePolyline)));

				EventHandler aHandler = new EventHandler(this.onCommandSelected);
				foreach (ToolStripMenuItem aMenu in this.myMenuItems.Values)
				{
					aMenu.Click += aHandler;
				}
			}

			/// <summary>Installs command event handlers.</summary>
			/// <param name="thePopupMenu">The popup menu to install the commands for.</param>
			/// <param name="theViewType">The type of view.</param>
			/// <param name="theObjectIds">Container with ids of objects.</param>
			protected override void fillPopupMenu(ContextMenuStrip thePopupMenu,
					ViewType theViewType, IList<int> theObjectIds)
			{
				if (thePopupMenu == null) { return; }
				if (theViewType != ViewType.View2DPosSysFree && theViewType != ViewType.View2DPosSysModel) { return; }

				if (((OperationCreatePolyline)this.myOperation).myCurrent.Type == GeomElementType.Segment)
				{
					this.myMenuItems[(int)CommandID.Segment].Checked = true;
					this.myMenuItems[(int)CommandID.Arc].Checked = false;
				}
				else if (((OperationCreatePolyline)this.myOperation).myCurrent.Type == GeomElementType.Arc)
				{
					this.myMenuItems[(int)CommandID.Segment].Checked = false;
					this.myMenuItems[(int)CommandID.Arc].Checked = true;
				}
				else
				{
					this.myMenuItems[(int)CommandID.Segment].Checked = false;
					this.myMenuItems[(int)CommandID.Arc].Checked = false;
				}
				thePopupMenu.Items.Add(this.myMenuItems[(int)CommandID.Segment]);
				thePopupMenu.Items.Add(this.myMenuItems[(int)CommandID.Arc]);
				thePopupMenu.Items.Add(new ToolStripSeparator());

				// Appending offers only the piece type and Cancel; open paths and milling curves get Back,
				// the others Close, and all but appending get End.
				if (this.myOperation.ID == (int)OperationID2DBase.AppendOpenPath)
				{
					thePopupMenu.Items.Add(this.myMenuItems[(int)CommandID.Cancel]);
					return;
				}

				if (this.myOperation.ID == (int)OperationID2DBase.CreateOpenPath ||
						this.myOperation.ID == (int)OperationID2DBase.CreateMillingCurve)
				{
					thePopupMenu.Items.Add(this.myMenuItems[(int)CommandID.Back]);
				}
				else
				{
					thePopupMenu.Items.Add(this.myMenuItems[(int)CommandID.Close]);
				}
				thePopupMenu.Items.Add(this.myMenuItems[(int)CommandID.End]);
				thePopupMenu.Items.Add(new ToolStripSeparator());

				thePopupMenu.Items.Add(this.myMenuItems[(int)CommandID.Cancel]);
			}

			/// <summary>Handles command selection.</summary>
			/// <param name="sender">The sender.</param>
			/// <param name="e">The arguments.</param>
			private void onCommandSelected(object sender, EventArgs e)
			{
				CommandID aCommand = (CommandID)this.getIDForMenuItem(sender);
				switch (aCommand)
				{
					case CommandID.Arc:
						((OperationCreatePolyline)this.myOperation).setElementType(GeomElementType.Arc);
						break;
					case CommandID.Cancel:
						this.myOperation.Abort();
						break;
					case CommandID.Close:
					// Close and End both just finish the object; no closing segment is added here.
					case CommandID.End:
						((OperationCreatePolyline)this.myOperation).endObjectCreation();
						break;
					case CommandID.Back:
						((OperationCreatePolyline)this.myOperation).removeLastElement();
						break;
					case CommandID.Segment:
						((OperationCreatePolyline)this.myOperation).setElementType(GeomElementType.Segment);
						break;
					default:
						break;
				}
			}
		}

		/// <summary>IVariform implementation, return true if the mode is on.</summary>
		/// <param name="theMode">Integer number corresponding to the mode.</param>
		public bool IsModeOnOff(int theMode)
		{
			return theMode == (int)this.myLineMode;
		}

		/// <summary>IVariform implementation. Set the mode on or off.</summary>
		/// <param name="theMode">Integer number corresponding to the mode.</param>
		/// <param name="theOn">True to set on, false to off.</param>
		public void SwitchModeOnOff(int theMode, bool theOn)
		{
			// Only one line mode is active: switching any mode off returns to Free, whichever mode
			// was named.
			if (theOn)
			{
				this.myLineMode = (LineMode)theMode;
			}
			else
			{
				this.myLineMode = LineMode.Free;
			}
		}

		#region Private and protected methods

		/// <summary>Creates operation parameter form.</summary>
		/// <param name="theOperationID2DBase">The operation ID.</param>
		/// <returns>The controller.</returns>
		protected virtual FormCreatePolyline createForm(int theOperationID2DBase)
		{
			if (theOperationID2DBase == (int)OperationID2DBase.CreatePolygon)
			{
				return new FormCreatePolygon();
			}
			return new FormCreatePolyline();
		}

		/// <summary>Reads and provides the name of specified object.</summary>
		/// <param name="theObjectID">ID of the object, its name will be returned.</param>
		/// <returns>The objects name.</returns>
		protected override string getObjectName(int theObjectID)
		{
			switch (this.ID)
			{
				case (int)OperationID2DBase.CreateOpenPath:
					return TranslationController.tr(Resources.STR_DRILL_PATH_NAME, this);
				case (int)OperationID2DBase.CreateClosedPath:
					return TranslationController.tr(Resources.STR_MARK_PATH_NAME, this);
				case (int)OperationID2DBase.CreatePolygon:
					return TranslationController.tr(Resources.STR_POLYGON_NAME, this);
				default:
					return base.getObjectName(theObjectID);
			}
		}

		/// <summary>Creates current object in model.</summary>
		/// <param name="theLayerID">ID of current layer.</param>
		/// <returns>The ID of created object.</returns>
		protected override int createObject(int theLayerID)
		{
			var aPolylineForm = this.OperationView as FormCreatePolyline;

			int aResult = -1;
			IList<IList<double>> aGeometryInfo = this.getElements();
			// The width comes from either an aperture or a plain width value; the flags passed
			// depend only on the operation ID.
			if (aPolylineForm.IsPathWithAperture)
			{
				int aApertureID = aPolylineForm.PathApertureID;
				aResult = this.myModel.CreatePolyline(theLayerID, aGeometryInfo,
				                                      aApertureID,
				                                      this.ID != (int)OperationID2DBase.CreateOpenPath,
				                                      this.ID == (int)OperationID2DBase.CreatePolygon);
			}
			else
			{
				aResult = this.myModel.CreatePolyline(theLayerID, aGeometryInfo,
				                                      aPolylineForm.PathWidth,
				                                      this.ID != (int)OperationID2DBase.CreateOpenPath,
				                                      this.ID == (int)OperationID2DBase.CreatePolygon);
			}

			// The last end point becomes the anchor so a following object can continue from it.
			if (aResult != -1 && this.myElements.Count > 0)
			{
				this.setAnchorPoint(this.myElements[this.myElements.Count - 1].EndPoint);
			}
			return aResult;
		}

		/// <summary>Starts creation of current object.</summary>
		/// <remarks>This method is an extension of the inherited version.</remarks>
		protected override void startObjectCreation()
		{
			base.startObjectCreation();
			this.myElements.Clear();
			this.initCurrentElement(true);
		}

		/// <summary>Initializes the current element.</summary>
		/// <param name="theCreatePrs">True if presentation should be created.</param>
		protected virtual void initCurrentElement(bool theCreatePrs)
		{
			// A new element is always a segment with a counter-clockwise default and invalid
			// points; later elements start at the previous end point so the chain stays connected.
			this.myCurrent = new CurveElement();
			if (this.myElements.Count > 0)
			{
				this.myFirstClick = false;
				this.myCurrent.StartPoint = this.myElements[this.myElements.Count - 1].EndPoint;
				this.myPointIndex = GeomElementPointType.EndPoint;
			}
			else
			{
				this.myFirstClick = true;
				this.myPointIndex = GeomElementPointType.FirstPoint;
			}

			var aPolylineForm = this.OperationView as FormCreatePolyline;

			// Resets the form's arc fields, which sends the form back to segment mode for each new
			// element.
			aPolylineForm.IsArcElement = (this.myCurrent.Type == GeomElementType.Arc);
			aPolylineForm.ArcDirection = GeomArcDirection.Clockwise;
			aPolylineForm.ArcRadius = 0.0;
			aPolylineForm.ArcAngle = 0.0;

			if (theCreatePrs)
			{
				this.createElementPrs();
			}
		}

		/// <summary>Appends current element to the list.</summary>
		protected virtual void appendCurrentElement()
		{
			var aPolylineForm = this.OperationView as FormCreatePolyline;
			// The first element takes its start from the form, since clicks only fill the form
			// until now.
			if (this.myFirstClick)
			{
				this.myFirstClick = false;
				this.myCurrent.StartPoint = aPolylineForm.StartPoint;
			}
			// For an empty chain a missing end point is taken from the form, so finishing after a
			// single end point still gives one element.
			if (this.myElements.Count == 0)
			{
				if (this.myCurrent.EndPoint == null || !this.myCurrent.EndPoint.IsValid())
				{
					this.myCurrent.EndPoint = aPolylineForm.EndPoint;
				}
			}
			// An undefined element is silently not appended; the current element and its preview
			// stay as they are.
			if (!this.myCurrent.IsDefined())
			{
				return;
			}
			this.myElements.Add(this.myCurrent);
			if (this.myTempObjList.Count > 0)
			{
				// Count - 2 addresses the pair created for the element just appended, because
				// initCurrentElement below has not yet added the pair for the next one.
				this.drawElement(this.myElements[this.myElements.Count - 1], this.myTempObjList.Count - 2,
				                 this.ObjectColor, true);
			}

			this.setAnchorPoint(this.myElements[this.myElements.Count - 1].EndPoint);
			// Creates a fresh pair of preview primitives, so myTempObjList always holds one pair
			// per stored element plus one for the element being drawn.
			this.initCurrentElement(true);
		}

		/// <summary>Removes the last element.</summary>
		protected virtual void removeLastElement()
		{
			bool aRemoved = false;
			// With more than one pair present, the second to last pair (the last stored element's)
			// is removed and the last pair stays as the live preview.
			if (this.myTempObjList.Count > 2)
			{
				aRemoved = true;
				PrimitiveDisplayer aTempMan = OperationUtilities.GetView2D().DisplayerPrimitives;
				int aIndex = this.myTempObjList.Count - 2;
				aTempMan.RemoveTemporary(this.myTempObjList[aIndex]);
				this.myTempObjList.RemoveAt(aIndex);
				aTempMan.RemoveTemporary(this.myTempObjList[aIndex]);
				this.myTempObjList.RemoveAt(aIndex);
				aTempMan.UpdateTemporaryContext();
			}
			if (this.myElements.Count > 0)
			{
				this.myElements.RemoveAt(this.myElements.Count - 1);
			}
			// False here because the current element keeps its preview pair.
			this.initCurrentElement(false);

			// When the only stored element was removed, the form's start point is kept, so the
			// next click gives an end point instead of restarting from the first point.
			if (this.myElements.Count == 0 && aRemoved)
			{
				this.myFirstClick = false;
				this.myCurrent.StartPoint = (this.OperationView as FormCreatePolyline).StartPoint;
				this.myPointIndex = GeomElementPointType.EndPoint;
			}

			if (this.myCurrent.StartPoint.IsValid())
			{
				this.setAnchorPoint(this.myCurrent.StartPoint);
			}

			this.updatePreview();
		}

		/// <summary>Sets element type according to the specified data.</summary>
		/// <param name="theType">Type of element.</param>
		protected void setElementType(GeomElementType theType)
		{
			var aPolylineForm = this.OperationView as FormCreatePolyline;
			aPolylineForm.IsArcElement = (theType == GeomElementType.Arc);
		}

		/// <summary>Displays the created arc element information in the Form.</summary>
		private void displayArcValues()
		{
			if (this.myCurrent.Type != GeomElementType.Arc)
			{
				return;
			}
			if (!this.myCurrent.IsDefined())
			{
				return;
			}
			var aPolylineForm = this.OperationView as FormCreatePolyline;
			aPolylineForm.ArcDirection = (this.myCurrent.IsCCWDirection ? GeomArcDirection.CounterClockwise : GeomArcDirection.Clockwise);
			aPolylineForm.ArcRadius = this.myCurrent.Radius;
			Point2D anAngles = this.myCurrent.Angles;
			// Converts the stored start and end angles into a positive sweep for the form.
			// Example: a clockwise arc from 1.0 to 0.5 rad gives -(0.5 - 1.0) = 0.5 rad; a
			// counter-clockwise arc from 5.0 to 1.0 rad gives -4.0 + 2π, about 2.28 rad.
			double aValue = anAngles.Y - anAngles.X;
			if (!this.myCurrent.IsCCWDirection)
			{
				aValue = -aValue;
			}
			if (aValue < 0.0)
			{
				aValue += 2.0 * Math.PI;
			}
			aPolylineForm.ArcAngle = aValue;

			this.updatePreview();
		}

		/// <summary>Updates the created element presentation.</summary>
		private void updatePreview()
		{
			if (this.myTempObjList.Count > 0)
			{
				this.drawElement(this.myCurrent, this.myTempObjList.Count - 2,
				        this.BuildColor, true);
			}
		}

		/// <summary>Handles a point click in the view.</summary>
		protected override void onPointClick(object sender, ClickEventArgs args)
		{
			Point2D aPoint = new Point2D(args.X, args.Y);
			var aPolylineForm = this.OperationView as FormCreatePolyline;

			// Clicks advance through FirstPoint, EndPoint, then MiddlePoint for arcs only; a
			// segment is appended as soon as its end point is given.
			if (this.myPointIndex == GeomElementPointType.FirstPoint)
			{
				aPolylineForm.StartPoint = aPoint;
			}
			else if (this.myPointIndex == GeomElementPointType.EndPoint)
			{
				aPolylineForm.EndPoint = aPoint;
				if (this.myCurrent.Type == GeomElementType.Segment)
				{
					this.appendCurrentElement();
				}
				else
				{
					this.myPointIndex = GeomElementPointType.MiddlePoint;
				}
			}
			else if (this.myPointIndex == GeomElementPointType.MiddlePoint)
			{
				if (this.myCurrent.Type == GeomElementType.Arc)
				{
					this.myCurrent.SetArcByMiddlePoint(aPoint);
					this.displayArcValues();
				}
				// Appends even if the middle point gave no arc; appendCurrentElement then refuses
				// it while the element is undefined.
				this.appendCurrentElement();
			}
		}

		/// <summary>Updates the preview while the pointer moves.</summary>
		protected override void onPointMoved(object sender, ClickEventArgs args)
		{
			// No preview follows the pointer until a start point exists.
			if (this.myFirstClick)
			{
				return;
			}
			Point2D aPoint = new Point2D(args.X, args.Y);

			if (this.myCurrent.Type == GeomElementType.Arc &&
			    this.myPointIndex == GeomElementPointType.MiddlePoint)
			{
				this.myCurrent.SetArcByMiddlePoint(aPoint);
				this.displayArcValues();
			}
			else
			{
				var aPolylineForm = this.OperationView as FormCreatePolyline;
				aPolylineForm.EndPoint = aPoint;
			}
		}

		/// <summary>Updates the preview element if the start point has been modified.</summary>
		private void onStartPointModified(object sender, EventArgs e)
		{
			this.myFirstClick = false;

			FormCreatePolyline aPolylineForm = this.OperationView as FormCreatePolyline;

			// Once elements exist, editing the start point moves the first element's start and
			// redraws it in pair 0 instead of changing the element being drawn.
			if (this.myElements.Count > 0)
			{
				this.myElements[0].MovePoint(aPolylineForm.StartPoint, true);
				this.drawElement(this.myElements[0], 0, this.ObjectColor, true);
				return;
			}
			this.myCurrent.StartPoint = aPolylineForm.StartPoint;
			this.myPointIndex = GeomElementPointType.EndPoint;
			this.setAnchorPoint(aPolylineForm.StartPoint);
			this.updatePreview();
		}

		/// <summary>Flag indicates whether changes by the same source should be ignored.</summary>
		private bool myIgnore = false;

		/// <summary>Updates the preview element if the end point has been modified.</summary>
		private void onEndPointModified(object sender, EventArgs e)
		{
			// Guards against re-entry: snapping the point may raise EndPointModified again through
			// the form.
			if (this.myIgnore)
			{
				return;
			}
			this.myIgnore = true;
			Point2D aEndPoint = (this.OperationView as FormCreatePolyline).EndPoint;
			this.updatePointByLineMode(ref aEndPoint);
			this.myCurrent.EndPoint = aEndPoint;
			this.myIgnore = false;
			this.updatePreview();
		}

		/// <summary>Updates the created element according to the element type in the Form.</summary>
		private void onElementTypeModified(object sender, EventArgs e)
		{
			FormCreatePolyline aPolylineForm = this.OperationView as FormCreatePolyline;
			this.myCurrent.Type = aPolylineForm.IsArcElement ? GeomElementType.Arc : GeomElementType.Segment;
			// Switching to a segment while waiting for an arc's middle point finishes the element
			// right away as a straight piece.
			if (this.myCurrent.Type == GeomElementType.Segment &&
			    this.myPointIndex == GeomElementPointType.MiddlePoint)
			{
				this.appendCurrentElement();
			}
		}

		/// <summary>Updates the preview element if any arc parameters has been modified.</summary>
		private void onArcParametersChanged(object sender, EventArgs e)
		{
			FormCreatePolyline aPolylineForm = this.OperationView as FormCreatePolyline;

			if (this.myCurrent == null)
			{
				return;
			}
			if (this.myCurrent.Type != GeomElementType.Arc)
			{
				return;
			}
			this.myCurrent.SetArcByRadius(aPolylineForm.ArcRadius, aPolylineForm.ArcDirection == GeomArcDirection.CounterClockwise);
			this.displayArcValues();
		}

		/// <summary>Updates the preview element if any arc parameters has been modified.</summary>
		private void onArcAngleChanged(object sender, EventArgs e)
		{
			FormCreatePolyline aPolylineForm = this.OperationView as FormCreatePolyline;

			if (this.myCurrent == null)
			{
				return;
			}
			if (this.myCurrent.Type != GeomElementType.Arc)
			{
				return;
			}
			this.myCurrent.SetArcByAngle(aPolylineForm.ArcAngle, (aPolylineForm.ArcDirection == GeomArcDirection.CounterClockwise));
			this.displayArcValues();
		}

		/// <summary>Applies the shape properties.</summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The arguments.</param>
		protected override void onViewApply(object theSender, EventArgs theArgs)
		{
			this.endObjectCreation();
		}

		/// <summary>Reacts to changes of the Form's line width field.</summary>
		protected void onLineWidthChanged(object sender, EventArgs theArgs)
		{
			this.drawPolyline();
			this.updatePreview();
		}

		/// <summary>Updates the point's coordinates in dependance on current line mode.</summary>
		/// <param name="thePoint">The point which coordinates has to be modified.</param>
		/// <returns>True if has been modified.</returns>
		private bool updatePointByLineMode(ref Point2D thePoint)
		{
			bool aResult = false;
			if (this.myLineMode != LineMode.Free)
			{
				double aStartX = this.myCurrent.StartPoint.X;
				double aStartY = this.myCurrent.StartPoint.Y;
				double anX = thePoint.X - aStartX;
				double aY = thePoint.Y - aStartY;
				double aSaveAngle = Math.Atan2(aY, anX);
				double aStep = Math.PI * 0.5;
				if (this.myLineMode == LineMode.Line45)
				{
					aStep *= 0.5;
				}
				// Snaps the direction to the nearest multiple of the step (90°, or 45° in Line45
				// mode) and projects the pointer onto that ray. Example: start (0,0), pointer
				// (10,1) in right-angle mode gives angle 0 and length about 10.05 * cos(0.0997) =
				// 10, so the point becomes (10,0).
				double aAngle = Math.Round(aSaveAngle / aStep) * aStep;
				// The projected length is negative when the pointer lies behind the snapped ray;
				// it cannot happen here since rounding keeps the angle difference within half a
				// step.
				double aLength = Math.Sqrt(anX * anX + aY * aY)
				               * Math.Cos(aSaveAngle - aAngle);
				thePoint.SetCoords(aStartX + aLength * Math.Cos(aAngle),
				                   aStartY + aLength * Math.Sin(aAngle));
				aResult = true;
			}
			return aResult;
		}

		/// <summary>Provides the width of line.</summary>
		protected virtual double getLineWidth()
		{
			double aResult = double.NaN;
			if (this.OperationView is FormCreatePolyline)
			{
				FormCreatePolyline aPolylineForm = this.OperationView as FormCreatePolyline;
				if (this.ID != (int)OperationID2DBase.CreatePolygon)
				{
					if (aPolylineForm.IsPathWithAperture)
					{
						aResult = myModel.GetApertureDimension(aPolylineForm.PathApertureID);
					}
					else
					{
						aResult = aPolylineForm.PathWidth;
					}
				}
			}
			return aResult;
		}

		/// <summary>Creates necessary primitives.</summary>
		protected void createElementPrs()
		{
			PrimitiveDisplayer aSM = OperationUtilities.GetView2D().DisplayerPrimitives;
			int aSegment = aSM.CreateTemporary(PrimitiveType.LinesContainer);
			this.myTempObjList.Add(aSegment);
			int anArc = aSM.CreateTemporary(PrimitiveType.LineArc);
			this.myTempObjList.Add(anArc);
		}

		/// <summary>Draws the current element.</summary>
		/// <param name="theElement">The element to draw.</param>
		/// <param name="theIndex">The index in prs object list of the container.</param>
		/// <param name="theColor">Element color.</param>
		/// <param name="theUpdate">True if update temporary object shoud be performed.</param>
		protected void drawElement(CurveElement theElement, int theIndex, Color theColor, bool theUpdate)
		{
			PrimitiveDisplayer aSM = OperationUtilities.GetView2D().DisplayerPrimitives;
			// Preview primitives come in pairs per element: slot theIndex holds the segment
			// container and theIndex + 1 the arc, and only one of the two is shown at a time.
			if ((theElement == null)
			    || (theIndex < 0)
			    || (theIndex >= this.myTempObjList.Count)
			    || (theElement.StartPoint == null)
			    || !theElement.StartPoint.IsValid()
			    || (theElement.EndPoint == null)
			    || !theElement.EndPoint.IsValid())
			{
				// An invalid element blanks both preview slots of its pair; theIndex + 1 is read
				// even when theIndex failed the range checks above.
				aSM.EraseTemporary(this.myTempObjList[theIndex + 1]);
				aSM.EraseTemporary(this.myTempObjList[theIndex]);
			}
			else
			{
				List<double> aCoords = new List<double>(8);
				aCoords.Add(theElement.StartPoint.X); aCoords.Add(theElement.StartPoint.Y);
				aCoords.Add(theElement.EndPoint.X); aCoords.Add(theElement.EndPoint.Y);
				if (theElement.Type == GeomElementType.Arc && theElement.IsDefined())
				{
					aCoords.Add(theElement.Center.X); aCoords.Add(theElement.Center.Y);
					Point2D anAngles = theElement.Angles;
					// The arc primitive gets its angles ordered by direction: counter-clockwise
					// arcs pass start then end, clockwise arcs pass them swapped.
					if (theElement.IsCCWDirection)
					{
						aCoords.Add(anAngles.X); aCoords.Add(anAngles.Y);
					}
					else
					{
						aCoords.Add(anAngles.Y); aCoords.Add(anAngles.X);
					}
					// The last coordinate is the path width; for polygon operation 1010 it is NaN.
					aCoords.Add(this.getLineWidth());
					aSM.EraseTemporary(this.myTempObjList[theIndex]);
					aSM.DisplayTemporary(this.myTempObjList[theIndex + 1], aCoords, theColor, this.LineWidth);
				}
				else
				{
					aCoords.Add(this.getLineWidth());
					aSM.EraseTemporary(this.myTempObjList[theIndex + 1]);
					aSM.DisplayTemporary(this.myTempObjList[theIndex], aCoords, theColor, this.LineWidth);
				}
			}
			if (!theUpdate)
			{
				return;
			}
			aSM.UpdateTemporaryContext();
		}

		/// <summary>Draws polyline from the current data.</summary>
		/// <remarks>Used to update the presentation of the polyline.</remarks>
		protected void drawPolyline()
		{
			int aIndex = 0;
			foreach (var aPrs in this.myElements)
			{
				this.drawElement(aPrs, aIndex, this.ObjectColor, false);
				aIndex += 2;
			}
		}

		/// <summary>Gets the list of elements according to the core format.</summary>
		protected IList<IList<double>> getElements()
		{
			// Creation finished with nothing stored tries to store the element in progress first;
			// the result may still be empty.
			if (this.myElements.Count == 0)
			{
				this.appendCurrentElement();
			}
			IList<IList<double>> aResult = new List<IList<double>>(this.myElements.Count);
			foreach (var aElement in this.myElements)
			{
				IList<double> aElementInfo = new List<double>(6);
				if (aElement.Type == GeomElementType.Segment)
				{
					aElementInfo.Add(aElement.StartPoint.X);
					aElementInfo.Add(aElement.StartPoint.Y);
					aElementInfo.Add(aElement.EndPoint.X);
					aElementInfo.Add(aElement.EndPoint.Y);
				}
				else if (aElement.Type == GeomElementType.Arc)
				{
					aElementInfo.Add(aElement.Center.X);
					aElementInfo.Add(aElement.Center.Y);
					aElementInfo.Add(aElement.Radius);
					Point2D aAngles = aElement.Angles;
					aElementInfo.Add(aAngles.X);
					aElementInfo.Add(aAngles.Y);
					// Arc records hold center, radius, start and end angles, then +1 for
					// counter-clockwise or -1 for clockwise; segment records hold the two end
					// points.
					double aValue = 1.0;
					if (!aElement.IsCCWDirection)
					{
						aValue = -1.0;
					}
					aElementInfo.Add(aValue);
				}
				aResult.Add(aElementInfo);
			}
			return aResult;
		}

		/// <summary>Handles the request to remove the last element.</summary>
		private void onRemovePointClicked(object sender, EventArgs e)
		{
			this.removeLastElement();
		}

		/// <summary>Handles the request to append the current element.</summary>
		private void onSetPointClicked(object sender, EventArgs e)
		{
			this.appendCurrentElement();
		}
		#endregion private methods

		#region Private inner classes

		/// <summary>Contains description of specific geometric element.</summary>
		protected partial class CurveElement
		{
			private GeomElementType myType;
			private Point2D myStartPoint;
			private Point2D myEndPoint;
			private Point2D myCenterPoint;
			private bool myCCW;

			#region Properties

			/// <summary>Provides and sets the element type.</summary>
			public GeomElementType Type
			{
				get
				{
					return this.myType;
				}
				set
				{
					this.myType = value;
				}
			}

			/// <summary>Provides and sets the element start point.</summary>
			public Point2D StartPoint
			{
				get
				{
					return this.myStartPoint;
				}
				set
				{
					// Null clears the stored point in place; setters copy values, so the element
					// never shares a point instance with the caller.
					if (value == null)
					{
						this.myStartPoint.Clear();
						return;
					}
					value.CopyValuesTo(ref this.myStartPoint);
				}
			}

			/// <summary>Provides and sets the element end point.</summary>
			public Point2D EndPoint
			{
				get
				{
					return this.myEndPoint;
				}
				set
				{
					if (value == null)
					{
						this.myEndPoint.Clear();
						return;
					}
					value.CopyValuesTo(ref this.myEndPoint);
				}
			}

			/// <summary>Provides the arc center point coordinates.</summary>
			public Point2D Center
			{
				get
				{
					return this.myCenterPoint;
				}
			}

			/// <summary>Provides and sets the arc direction.</summary>
			public bool IsCCWDirection
			{
				get
				{
					return this.myCCW;
				}
			set
				{
					this.myCCW = value;
				}
			}

			/// <summary>Provides the arc radius.</summary>
			public double Radius
			{
				get
				{
					double aResult = 0.0;
					if ((this.myType == GeomElementType.Arc)
					    && this.IsDefined())
					{
						aResult = this.myCenterPoint.DistanceTo(this.myStartPoint);
					}
					return aResult;
				}
			}

			/// <summary>Provides the arc angles.</summary>
			public Point2D Angles
			{
				get
				{
					Point2D aResult = null;
					if ((this.myType == GeomElementType.Arc)
					    && this.IsDefined())
					{
						aResult = GeomBuildModel.Angels(this.myCenterPoint, this.myStartPoint, this.myEndPoint);
					}
					return aResult;
				}
			}
			#endregion Properties

			#region Constructors

			/// <summary>Creates an instance of the class.</summary>
			public CurveElement()
			{
				this.myType = GeomElementType.Segment;
				this.myStartPoint = new Point2D();
				this.myCenterPoint = new Point2D();
				this.myEndPoint = new Point2D();
				this.myCCW = true;
			}

			#endregion Constructors

			/// <summary>Checks whether the element is well defined.</summary>
			public bool IsDefined()
			{
				if (this.myStartPoint == null)
				{
					return false;
				}
				if (!this.myStartPoint.IsValid())
				{
					return false;
				}
				if (this.myEndPoint == null)
				{
					return false;
				}
				if (!this.myEndPoint.IsValid())
				{
					return false;
				}
				if (this.myType != GeomElementType.Arc)
				{
					return true;
				}
				if (this.myCenterPoint == null)
				{
					return false;
				}
				if (!this.myCenterPoint.IsValid())
				{
					return false;
				}
				return true;
			}

			/// <summary>Updates the element parameters for defined middle point of the arc.</summary>
			/// <param name="thePoint">Point to be set to the element.</param>
			/// <returns>True if the element could be set.</returns>
			public bool SetArcByMiddlePoint(Point2D thePoint)
			{
				// The helper may change the passed point; on success it becomes the center and the
				// direction is set by the helper.
				bool aResult = GeomBuildModel.SetArcByMiddlePoint(
					this.myStartPoint, this.myEndPoint, ref thePoint, out this.myCCW);
				if (aResult)
				{
					thePoint.CopyValuesTo(ref this.myCenterPoint);
				}
				return aResult;
			}

			/// <summary>Updates the element parameters for defined arc's radius.</summary>
			/// <param name="theRadius">Radius to be set to the element.</param>
			/// <param name="theCCW">Direction to be set to the element.</param>
			public bool SetArcByRadius(double theRadius, bool theCCW)
			{
				Point2D aCenter;
				bool bOk = GeomBuildModel.SetArcByRadius(this.myStartPoint, this.myEndPoint, theRadius, theCCW, out aCenter);
				if (bOk)
				{
					aCenter.CopyValuesTo(ref this.myCenterPoint);
					this.myCCW = theCCW;
				}
				return bOk;
			}

			/// <summary>Updates the element parameters for defined arc's angles.</summary>
			/// <param name="theAngle">Angle to be set to the element.</param>
			/// <param name="theCCW">Direction to be set to the element.</param>
			public bool SetArcByAngle(double theAngle, bool theCCW)
			{
				Point2D aCenter;
				bool bOk = GeomBuildModel.SetArcByAngle(this.myStartPoint, this.myEndPoint, theAngle, theCCW, out aCenter);
				if (bOk)
				{
					this.myCCW = theCCW;
					aCenter.CopyValuesTo(ref this.myCenterPoint);
				}
				return bOk;
			}

			/// <summary>Updates the element parameters for specified point.</summary>
			/// <param name="theNewPoint">The point position.</param>
			/// <param name="theFirstPoint">True if first point should be moved.</param>
			public void MovePoint(Point2D theNewPoint, bool theFirstPoint)
			{
				// Defined arcs are moved as a whole by the arc helper; segments and undefined arcs
				// just take the new start or end point.
				if (this.myType != GeomElementType.Segment && this.IsDefined())
				{
					if (this.myType == GeomElementType.Arc)
					{
						GeomBuildModel.MoveArc(ref this.myStartPoint, ref this.myEndPoint, ref this.myCenterPoint, theNewPoint, theFirstPoint);
					}
					return;
				}
				if (theFirstPoint)
				{
					theNewPoint.CopyValuesTo(ref this.myStartPoint);
				}
				else
				{
					theNewPoint.CopyValuesTo(ref this.myEndPoint);
				}
			}

			/// <summary>Updates the end point accordingly to the current arc's angles.</summary>
			/// <param name="theEndAngle">The current angle.</param>
			/// <returns>True if the end point could be updated.</returns>
			public bool MoveEndPointByAngle(double theEndAngle)
			{
				Point2D aPointEnd = this.GetArcPointByAngle(theEndAngle);
				if (aPointEnd == null)
				{
					return false;
				}
				if (!aPointEnd.IsValid())
				{
					return false;
				}
				aPointEnd.CopyValuesTo(ref this.myEndPoint);
				return true;
			}

			/// <summary>Provides the point on the arc based on its angle.</summary>
			/// <param name="theAngle">The angle of the point relative to the arc's center.</param>
			/// <returns>Founded point.</returns>
			public Point2D GetArcPointByAngle(double theAngle)
			{
				return GeomBuildModel.GetPointByAngle(this.myCenterPoint, this.Radius, theAngle);
			}

			/// <summary>Clears all fields.</summary>
			public void Clear()
			{
				this.myType = GeomElementType.Segment;
				this.myStartPoint.Clear();
				this.myEndPoint.Clear();
				this.myCenterPoint.Clear();
				this.myCCW = true;
			}
		}

		#endregion Private inner classes
	}
}
