using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// This class implements the operation for defining the transformation of the service area.
	/// It handles the visualization of the boundary rectangle and the service area rectangle, as well as
	/// further tasks such as registration of mouse events and updating of the main model view.
	/// </summary>
	public partial class OperationDefineArea : OperationController
	{
		
				///<summary>
		/// A description or a helping tip for the operation.
		/// </summary>
		private string myInformationText = string.Empty;
		
		/// <summary>
		/// The message box that will be displayed when the core operation starts
		/// </summary>
		private CProMessageBox myMessageBox;

		/// <summary>
		/// Defining rectangle
		/// </summary>
		private Rect2D myAreaRectangle = new Rect2D();

		/// <summary>
		/// Defining rectangle displayed color
		/// </summary>
		private Color myAreaColor;

		/// <summary>
		/// Boundary rectangle to limit moving of defining rectangle
		/// </summary>
		private Rect2D myBoundaryRectangle = new Rect2D();

		/// <summary>
		/// Flag is set when mouse down inside the rectangle and it should be dragged.
		/// </summary>
		private bool myIsDragProcess;

		/// <summary>
		/// Display id of the defining rectangle
		/// </summary>
		private int myDragRect2dId = BaseModel.InvalidID;

		/// <summary>
		/// Display id of the boundary rectangle
		/// </summary>
		private int myBoundaryRect2dId = BaseModel.InvalidID;

		/// <summary>
		/// Drag start mouse position
		/// </summary>
		private Point2D myDragStartMousePos = new Point2D();

		/// <summary>
		/// Drag destination mouse position
		/// </summary>
		private Point2D myDragFinalMousePos = new Point2D();

		/// <summary>
		/// was mouse mover active before define operation started
		/// </summary>
		private bool myWasMouseMoverActive;

		/// <summary>
		/// was joystick active before define operation started
		/// </summary>
		private bool myWasJoystickActive;

		/// <summary>
		/// constructor of OperationDefineArea.
		/// </summary>
		/// <param name="OperationId">Operation ID</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OperationDefineArea(int OperationId)
			: base(OperationId)
		{
			// create message box instance
			myMessageBox = CProMessageBox.CreateInstance(UILogicController.MainFrame);

			// update button (standard)
			myMessageBox.UpdateButtons(CProStdButton.OK | CProStdButton.Cancel);

			// add event handler for ok and cancel
			myMessageBox.OKPressed += onViewOk;
			// Handlers are attached once per instance and never detached, so the message box
			// buttons stay bound to this operation for its whole lifetime.
			myMessageBox.CancelPressed += onViewCancel;

			// initialize member methods
			myMouseDownHandler = new MouseEventHandler(onMouseDown);
			// The delegates are kept in fields so the same instances can be added and later
			// removed; a fresh delegate would not match on removal.
			myMouseUpHandler = new MouseEventHandler(onMouseUp);
			myMouseMoveHandler = new MouseEventHandler(onMouseMove);
			myMouseLeaveHandler = new EventHandler(onMouseLeave);
		}

		/// <summary>
		/// event handler method for mouse down
		/// </summary>
		private MouseEventHandler myMouseDownHandler;

		/// <summary>
		/// event handler method for mouse up
		/// </summary>
		private MouseEventHandler myMouseUpHandler;

		/// <summary>
		/// event handler method for mouse move
		/// </summary>
		private MouseEventHandler myMouseMoveHandler;

		/// <summary>
		/// event handler method for mouse leave
		/// </summary>
		private EventHandler myMouseLeaveHandler;
		#region Construction
		/// <summary>
		/// Constructs an operation controller object that can be used to define the transformation
		/// for a service area.
		/// </summary>
		public OperationDefineArea()
			: base((int)OperationID.DefineArea)
		{
			myMessageBox = CProMessageBox.CreateInstance(UILogicController.MainFrame);
			myMessageBox.UpdateButtons(CProStdButton.Ok | CProStdButton.Cancel);
			myMouseDownHandler = new MouseEventHandler(onMouseDown);
			myMouseUpHandler = new MouseEventHandler(onMouseUp);
			myMouseMoveHandler = new MouseEventHandler(onMouseMove);
			myMouseLeaveHandler = new EventHandler(onMouseLeave);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the current area rectangle.
		/// </summary>
		public Rect2D AreaRectangle
		{
			get
			{
				return myAreaRectangle;
			}
			set
			{
				myAreaRectangle = value;
			}
		}

		/// <summary>
		/// Gets the boundary rectangle for the current service area.
		/// </summary>
		public Rect2D BoundaryRectangle
		{
			get
			{
				return myBoundaryRectangle;
			}
			set
			{
				myBoundaryRectangle = value;
			}
		}

		/// <summary>
		/// Gets or sets the special information text that is displayed to the user.
		/// </summary>
		public string InformationText
		{
			get
			{
				return myInformationText;
			}
			set
			{
				myInformationText = value;
			}
		}

		/// <summary>
		/// Gets or sets the color indicating the area.
		/// </summary>
		public Color AreaColor
		{
			get
			{
				return myAreaColor;
			}
			set
			{
				myAreaColor = value;
			}
		}
		#endregion

		#region Operational methods
		/// <summary>
		/// Starts the operation.
		/// </summary>
		protected override void startOperation()
		{
			MachineLogicController lMachineController = UILogicController.InstanceRP.MachineControllerPritalio;
			ViewController lMainView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;

			if (lMachineController == null || !lMachineController.IsMachineConnected)
			{
				GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.err, GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.rid_ID_LOGIC_ERROR_NOMACHINEVIEW, "GALDELIO.Pritalio.UI.OperationDefineArea"));
				Abort();
				return;
			}

			// A width or height below 0.0001 counts as an empty area and aborts the operation
			// before anything is drawn or any handler is registered.
			if (Math.Abs(AreaRectangle.XMax - AreaRectangle.XMin) < 0.0001 || Math.Abs(AreaRectangle.YMax - AreaRectangle.YMin) < 0.0001)
			{
				GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.err, GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.rid_ID_LOGIC_ERROR_CANNOTDEFINEAREAROTATION, "GALDELIO.Pritalio.UI.OperationDefineArea"));
				Abort();
				return;
			}

			if (lMainView != null)
			{
				myBoundaryRect2dId = lMainView.DisplayerPrimitives.CreateTemporary(PrimitiveType.Polyline);
				double[] lCoordinates = new double[4];
				lCoordinates[0] = BoundaryRectangle.XMin;
				lCoordinates[1] = BoundaryRectangle.YMin;
				lCoordinates[2] = BoundaryRectangle.XMax;
				lCoordinates[3] = BoundaryRectangle.YMax;
				List<double> lPrimitive = new List<double>(lCoordinates);
				lMainView.DisplayerPrimitives.DisplayTemporary(myBoundaryRect2dId, lPrimitive, Color.White, 3);
				lMainView.DisplayerPrimitives.UpdateTemporaryContext();
			}

			//Move the area rectangle into the boundary rectangle if it is not inside.
			if (!BoundaryRectangle.IsInside(AreaRectangle))
			{
				// Shifts the area along each axis only as far as needed to bring its violated edge
				// onto the boundary; per axis the minimum edge is checked before the maximum.
				if (BoundaryRectangle.XMin > AreaRectangle.XMin)
				{
					AreaRectangle.Move(BoundaryRectangle.XMin - AreaRectangle.XMin, 0);
				}
				else if (BoundaryRectangle.XMax < AreaRectangle.XMax)
				{
					AreaRectangle.Move(BoundaryRectangle.XMax - AreaRectangle.XMax, 0);
				}

				if (BoundaryRectangle.YMin > AreaRectangle.YMin)
				{
					AreaRectangle.Move(0, BoundaryRectangle.YMin - AreaRectangle.YMin);
				}
				else if (BoundaryRectangle.YMax < AreaRectangle.YMax)
				{
					AreaRectangle.Move(0, BoundaryRectangle.YMax - AreaRectangle.YMax);
				}
			}

			// Registers the handlers and saves the manual move and mouse mover states before the
			// area is drawn for the first time.
			resumeOperation();
			// The area is first drawn unhighlighted; displayBndBox creates its primitive on
			// demand.
			displayBndBox(false, true);

			if (!string.IsNullOrEmpty(InformationText))
			{
				this.myMessageBox.InfoText = InformationText;
				this.myMessageBox.HeaderText = GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.rid_ID_LOGIC_ERROR_AREAROTATION_HEADER, "GALDELIO.Pritalio.UI.OperationDefineArea");
				this.myMessageBox.UpdateIcon(MessageBoxIcon.Asterisk);
				this.myMessageBox.Owner = UILogicController.MainFrame;
				this.myMessageBox.ShowSafe(UILogicController.MainFrame);
			}
		}

		/// <summary>
		/// Aborts the operation.
		/// </summary>
		protected override void abortOperation()
		{
		}

		/// <summary>
		/// Stops the operation and removes the temporary primitives.
		/// </summary>
		protected override void stopOperation()
		{
			// Suspending first erases the primitives and restores the saved states while both
			// primitive IDs are still valid; they are removed and reset to -1 only afterwards.
			suspendOperation();

			ViewController lMainView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (lMainView != null)
			{
				lMainView.DisplayerPrimitives.RemoveTemporary(myBoundaryRect2dId);
				lMainView.DisplayerPrimitives.RemoveTemporary(myDragRect2dId);
				// A value of -1 makes displayBndBox create a new primitive the next time the area
				// is drawn.
				myBoundaryRect2dId = -1;
				myDragRect2dId = -1;
			}
		}

		/// <summary>
		/// Commits the operation and suspends it.
		/// </summary>
		protected override void commitOperation()
		{
			suspendOperation();
		}

		/// <summary>
		/// Resumes the operation. Saves the state of the manual move and the mouse mover,
		/// activates both and registers the position event handlers.
		/// </summary>
		protected override void resumeOperation()
		{
			ViewFramePositioning lViewFramePositioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
			// The prior states are saved here so that suspendOperation can restore them exactly as
			// they were.
			myWasJoystickActive = lViewFramePositioning.IsManualMoveActive;
			myWasMouseMoverActive = UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive;
			if (!myWasMouseMoverActive)
			{
				UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = true;
			}
			UILogicController.InstanceRP.MachineControllerPritalio.MachiningPointClicked += onPositionChanged;
			UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.EventsAndMessages.PritalioControllerInfo += onMachineInfo;
			// Manual move is switched on while the operation runs, whatever its previous state
			// was.
			lViewFramePositioning.IsManualMoveActive = true;
			UILogicController.InstanceRP.ShowServiceArea = false;

			ViewController lMainView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (lMainView != null)
			{
				lMainView.VPort.MouseDown += myMouseDownHandler;
				lMainView.VPort.MouseUp += myMouseUpHandler;
				lMainView.VPort.MouseMove += myMouseMoveHandler;
				lMainView.VPort.MouseLeave += myMouseLeaveHandler;
			}
		}

		/// <summary>
		/// Suspends the operation.
		/// </summary>
		protected override void suspendOperation()
		{
			ViewController lMainView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (lMainView != null)
			{
				lMainView.DisplayerPrimitives.EraseTemporary(myBoundaryRect2dId);
				lMainView.DisplayerPrimitives.EraseTemporary(myDragRect2dId);

				UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = myWasMouseMoverActive;
				((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.IsManualMoveActive = myWasJoystickActive;
				lMainView.VPort.MouseDown -= myMouseDownHandler;
				lMainView.VPort.MouseUp -= myMouseUpHandler;
				lMainView.VPort.MouseMove -= myMouseMoveHandler;
				lMainView.VPort.MouseLeave -= myMouseLeaveHandler;
			}
			UILogicController.InstanceRP.MachineControllerPritalio.MachiningPointClicked -= onPositionChanged;
			UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.EventsAndMessages.PritalioControllerInfo -= onMachineInfo;
		}

		# region Event handler
		/// <summary>
		/// Event handler for mouse down event. Saves start position for dragging operations.
		/// </summary>
		/// <param name="sender">Addressee.</param>
		/// <param name="e">Event arguments.</param>
		private void onMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				ViewController lMainView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;
				if (lMainView != null)
				{
					double lX;
					double lY;
					double lZ;
					lMainView.ConvertScreenToWorldCoords(e.X, e.Y, out lX, out lY, out lZ);

					// A drag starts only when the left button is pressed inside the area; clicks
					// elsewhere leave the drag flag unset.
					if (AreaRectangle.IsInside(new Point2D(lX, lY)))
					{
						// Start and final positions begin equal, so the drag offset is zero until
						// the mouse moves.
						myDragStartMousePos.SetCoords(lX, lY);
						myDragFinalMousePos.SetCoords(lX, lY);
						myIsDragProcess = true;
						lMainView.VPort.Cursor = Cursors.SizeAll;
					}
				}
			}
		}

		/// <summary>
		/// Event handler for mouse move event.
		/// </summary>
		/// <param name="sender">Addressee.</param>
		/// <param name="e">Event arguments.</param>
		private void onMouseMove(object sender, MouseEventArgs e)
		{
			ViewController lMainView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if ((lMainView != null))
			{
				double lX;
				double lY;
				double lXoffset;
				double lYoffset;
				double lZ;
				Rect2D lTemAreaRec;
				lMainView.ConvertScreenToWorldCoords(e.X, e.Y, out lX, out lY, out lZ);
				if (myIsDragProcess)
				{
					// The offset is measured from the last accepted mouse position, not from the
					// drag start, so each move event applies only the change since the previous
					// one.
					lXoffset = lX - myDragFinalMousePos.X;
					lYoffset = lY - myDragFinalMousePos.Y;
					lTemAreaRec = new Rect2D(AreaRectangle.XMin + lXoffset, AreaRectangle.XMax + lXoffset, AreaRectangle.YMin + lYoffset, AreaRectangle.YMax + lYoffset);

					if (BoundaryRectangle.IsInside(lTemAreaRec))
					{
						myDragFinalMousePos.X = lX;
						myDragFinalMousePos.Y = lY;
						AreaRectangle = lTemAreaRec;
					}
					else
					{
						// Replaces the offset on each violated side with the distance to that
						// boundary edge. For example, with boundary XMax 100, area XMax 95 and a
						// mouse step of +8, the tentative XMax is 103, so the X offset becomes 5.
						if (lTemAreaRec.XMax > BoundaryRectangle.XMax)
						{
							lXoffset = BoundaryRectangle.XMax - AreaRectangle.XMax;
						}
						if (lTemAreaRec.XMin < BoundaryRectangle.XMin)
						{
							lXoffset = BoundaryRectangle.XMin - AreaRectangle.XMin;
						}
						if (lTemAreaRec.YMax > BoundaryRectangle.YMax)
						{
							lYoffset = BoundaryRectangle.YMax - AreaRectangle.YMax;
						}
						if (lTemAreaRec.YMin < BoundaryRectangle.YMin)
						{
							lYoffset = BoundaryRectangle.YMin - AreaRectangle.YMin;
						}
						// Advances the reference position by the offset actually applied, keeping
						// it in step with the rectangle so later offsets stay consistent while the
						// area is held at an edge.
						myDragFinalMousePos.X += lXoffset;
						myDragFinalMousePos.Y += lYoffset;
						AreaRectangle.Move(lXoffset, lYoffset);
					}
					// While dragging, the area is redrawn highlighted after every move event.
					displayBndBox(true, true);
				}
				else if (AreaRectangle.IsInside(new Point2D(lX, lY)))
				{
					displayBndBox(true, true);
					lMainView.VPort.Cursor = Cursors.Hand;
				}
				else if (lMainView.VPort.Cursor != Cursors.Default)
				{
					displayBndBox(false, true);
					lMainView.VPort.Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Event handler for mouse up event. Ends a dragging process and updates the presentation
		/// if the area has been moved.
		/// </summary>
		/// <param name="sender">Addressee.</param>
		/// <param name="e">Event arguments.</param>
		private void onMouseUp(object sender, MouseEventArgs e)
		{
			ViewController lMainView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (lMainView != null && (e.Button == MouseButtons.Left) && myIsDragProcess)
			{
				myIsDragProcess = false;

				// The total drag is final minus start position; both were set to the same point on
				// mouse down, so a click without movement yields zero.
				double lXoffset = myDragFinalMousePos.X - myDragStartMousePos.X;
				double lYoffset = myDragFinalMousePos.Y - myDragStartMousePos.Y;

				// Movements below 0.0001 in both axes count as no move, and the processed
				// presentation is not rebuilt.
				if (Math.Abs(lXoffset) < 0.0001 && Math.Abs(lYoffset) < 0.0001)
				{
					return;
				}

				UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(false);
				displayBndBox(false, true);
				lMainView.VPort.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Event handler for mouse leave event.
		/// </summary>
		/// <param name="sender">Addressee.</param>
		/// <param name="e">Event arguments.</param>
		private void onMouseLeave(object sender, EventArgs e)
		{
			ViewController lMainView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (lMainView != null)
			{
				lMainView.VPort.Cursor = Cursors.Default;
			}
		}
		# endregion

		/// <summary>
		/// Creates the the temporary display list for the diaplay of the designated service area.
		/// </summary>
		/// <param name="isHighlighted">If true, highlights the service area rectangle.</param>
		/// <param name="isUpdateView">If true, updates the main view after the display list has been adjusted.</param>
		protected void displayBndBox(bool isHighlighted, bool isUpdateView)
		{
			ViewController lMainView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (lMainView != null)
			{
				// Creates the area primitive only once and reuses its ID afterwards.
				if (myDragRect2dId == -1)
				{
					myDragRect2dId = lMainView.DisplayerPrimitives.CreateTemporary(Core.UI.View3D.PrimitiveType.Polyline);
				}

				double[] lCoordinates = new double[4];
				lCoordinates[0] = AreaRectangle.XMin;
				lCoordinates[1] = AreaRectangle.YMin;
				lCoordinates[2] = AreaRectangle.XMax;
				lCoordinates[3] = AreaRectangle.YMax;
				List<double> lPrimitive = new List<double>(lCoordinates);

				int lWidth;
				if (isHighlighted)
				{
					// A highlighted area is drawn two pixels wide, a normal one one pixel wide.
					lWidth = 2;
				}
				else
				{
					lWidth = 1;
				}

				lMainView.DisplayerPrimitives.DisplayTemporary(myDragRect2dId, lPrimitive, AreaColor, lWidth);
				// Callers can pass false to adjust the display list without refreshing the view
				// yet.
				if (isUpdateView)
				{
					lMainView.DisplayerPrimitives.UpdateTemporaryContext();
				}
			}
		}


		/// <summary>
		/// Event handler for machine info event
		/// </summary>
		/// <param name="theSender">Addressee</param>
		/// <param name="theArgs">Event arguments</param>
		private void onMachineInfo(object theSender, InfoEventArgs theArgs)
		{
			// Only info code 1 leads to a head position query.
			if (theArgs.InfoCode == 1)
			{
				Point4D lPos = default(Point4D);
				// The area follows the head only when the position query returns 0.
				if ((int)UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Head.GetHeadPosition(CurrentPosition.Transformed, out lPos) == 0)
				{
					this.onPositionChanged(theSender, new Point4DEventArgs(lPos.X, lPos.Y, lPos.Z, lPos.Z2, 0));
				}
			}
		}

		/// <summary>
		/// Event handler for position changed event
		/// </summary>
		/// <param name="theSender">Addressee</param>
		/// <param name="theArgs">Event arguments</param>
		private void onPositionChanged(object theSender, Point4DEventArgs theArgs)
		{
			Rect2D lrect = new Rect2D();
			AreaRectangle.CopyTo(lrect);

			// Centres the area on the reported X and Y; the other coordinates of the point are
			// ignored.
			AreaRectangle.Center = new Point2D(theArgs.X, theArgs.Y);
			if (IsValidArea())
			{
				displayBndBox(false, true);
				return;
			}

			// Only positions tagged with ID 1 produce an error box; positions from onMachineInfo
			// carry ID 0, so a rejected head position is undone without a message.
			if (theArgs.ID == 1d)
			{
				CProMessageBox.ShowError(GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.rid_ID_LOGIC_ERROR_NOMACHINEVIEW, this), GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.rid_ID_LOGIC_ERROR_AREAROTATION_HEADER, this));
			}
			// Restores the rectangle saved above, so an invalid position leaves the area
			// unchanged.
			lrect.CopyTo(AreaRectangle);
		}

		/// <summary>
		/// Checks if the operation contains a valid area or not. It is deemed valid for machining
		/// when the selected machining area is completely inside the machining area.
		/// </summary>
		/// <returns>True if the area is valid; otherwise false.</returns>
		public bool IsValidArea()
		{
			// Validity means the whole area lies inside the boundary rectangle.
			return BoundaryRectangle.IsInside(AreaRectangle);
		}

		/// <summary>
		/// Reacts upon the user's indication to think that the choice has been made. This
		/// method allows to hide and remove the acquired message box as well.
		/// </summary>
		/// <param name="theSender">Addressee.</param>
		/// <param name="theArgs">Event parameters.</param>
		protected override void onViewOk(object theSender, EventArgs theArgs)
		{
			// The information box is hidden before the base class processes the confirmation.
			myMessageBox.HideSafe();
			base.onViewOk(theSender, theArgs);
		}

		/// <summary>
		/// Reacts upon the user's hint to abort this operation. This
		/// method allows to hide and remove the acquired message box as well.
		/// </summary>
		/// <param name="theSender">Addressee.</param>
		/// <param name="theArgs">Event parameters.</param>
		protected override void onViewCancel(object theSender, EventArgs theArgs)
		{
			// The information box is hidden before the base class processes the cancellation.
			myMessageBox.HideSafe();
			base.onViewCancel(theSender, theArgs);
		}

		# endregion
	}
}
