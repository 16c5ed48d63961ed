using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.Machine;
using System.Collections.Generic;


namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Provides a default operation for defining a rectangle area on the Pritalio.<br/>
	/// The area can be moved inside the boundary rectangle by dragging it with the left mouse button
	/// or by clicking a machining point, which becomes the new center of the area.
	/// </summary>
	public class OperationDefineArea : OperationController
	{
		#region Constants
		/// <summary>
		/// Value for comparing the rectangles edges
		/// </summary>
		const double myCompareTolerance = 0.0001;
		#endregion // Constants

		#region Member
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
		#endregion // Member

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="OperationDefineArea"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OperationDefineArea()
			: this((int)IconIndex.PritalioPositioningArea)
		{}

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
		#endregion // Constructor

		#region Property
		/// <summary>
		/// Gets or sets the areaRectangle.
		/// </summary>
		/// <value>The areaRectangle.</value>
		public Rect2D AreaRectangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myAreaRectangle; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myAreaRectangle = value; }
		}

		/// <summary>
		/// Gets or sets the boundaryRectangle.
		/// </summary>
		/// <value>The boundaryRectangle.</value>
		public Rect2D BoundaryRectangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myBoundaryRectangle; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myBoundaryRectangle = value; }
		}

		/// <summary>
		/// Gets or sets the informationText.
		/// </summary>
		/// <value>The informationText.</value>
		public string InformationText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myInformationText; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myInformationText = value; }
		}

		/// <summary>
		/// Gets or sets the areaColor.
		/// </summary>
		/// <value>The areaColor.</value>
		public Color AreaColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myAreaColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myAreaColor = value; }
		}
		#endregion // Property

		#region Override Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void startOperation()
		{
			MachineLogicController machineLogicController = UILogicController.InstanceRP.MachineController;
			ViewController machiningViewController = UILogicController.InstanceRP.MachiningDisplay.MachiningView;

			if (null == machineLogicController || !machineLogicController.IsMachineConnected)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, GALDELIO.Core.Utility.TranslationController.tr("MSG_MACHINE_IS_NOT_CONNECTED","GALDELIO.Pritalio.UI.OperationDefineArea"));
				Abort();
				return;
			}

			// No voids
			if (Math.Abs(AreaRectangle.XMax - AreaRectangle.XMin) < myCompareTolerance || Math.Abs(AreaRectangle.YMax - AreaRectangle.YMin) < myCompareTolerance)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, GALDELIO.Core.Utility.TranslationController.tr("MSG_EMPTY_AREA", "GALDELIO.Pritalio.UI.OperationDefineArea"));
				Abort();
				return;
			}

			// display boundary rectangle rectangle
			if (null != machiningViewController)
			{
				myBoundaryRect2dId = machiningViewController.DisplayerPrimitives.CreateTemporary(PrimitiveType.Rectangle2D);
				List<double> rect = new List<double>(){BoundaryRectangle.XMin, BoundaryRectangle.YMin, 
							BoundaryRectangle.XMax, BoundaryRectangle.YMax};
				machiningViewController.DisplayerPrimitives.DisplayTemporary(myBoundaryRect2dId, rect, Color.White, 3);
				machiningViewController.DisplayerPrimitives.UpdateTemporaryContext();
			}

			// move rectangle in boundary
			if ( !myBoundaryRectangle.IsInside(AreaRectangle) )
			{
				if (BoundaryRectangle.XMin > AreaRectangle.XMin)
				{
					// AreaRectangle returns the same instance as myAreaRectangle, so Move here
					// changes the stored area just as the lines below do.
					AreaRectangle.Move(BoundaryRectangle.XMin - AreaRectangle.XMin, 0);
				}
				else if (BoundaryRectangle.XMax < AreaRectangle.XMax)
				{
					myAreaRectangle.Move(BoundaryRectangle.XMax - AreaRectangle.XMax, 0);
				}

				if (BoundaryRectangle.YMin > AreaRectangle.YMin)
				{
					myAreaRectangle.Move(0, BoundaryRectangle.YMin - AreaRectangle.YMin);
				}
				else if (BoundaryRectangle.YMax < AreaRectangle.YMax)
				{
					myAreaRectangle.Move(0, BoundaryRectangle.YMax - AreaRectangle.YMax);
				}
			}

			// Must run before the first drawing so the mouse mover, manual move and the machining
			// point subscription are active while the area is visible.
			resumeOperation();
			// Creates the area primitive on first use and draws it unhighlighted.
			displayBndBox(false, true);

			// open message box
			if (!string.IsNullOrEmpty(InformationText))
			{
				myMessageBox.InfoText = InformationText;
				myMessageBox.HeaderText = GALDELIO.Core.Utility.TranslationController.tr("MSG_DEFINE_AREA","GALDELIO.Pritalio.UI.OperationDefineArea");
				myMessageBox.UpdateIcon(MessageBoxIcon.Information);
				// set the owner of the messagebox allways on top
				myMessageBox.Owner = UILogicController.MainFrame;
				myMessageBox.ShowSafe(UILogicController.MainFrame);
			}
		}

		/// <summary>
		/// Aborts this operation controller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void abortOperation()
		{
		}

		/// <summary>
		/// Suspends first so mouse mover and manual move are restored before the temporary
		/// primitives are removed and their ids reset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void stopOperation()
		{
			suspendOperation();

			ViewController machiningViewController = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (null != machiningViewController)
			{
				machiningViewController.DisplayerPrimitives.RemoveTemporary(myBoundaryRect2dId);
				// Clear temporary vars
				machiningViewController.DisplayerPrimitives.RemoveTemporary(myDragRect2dId);
				// Resetting the ids makes displayBndBox create a new primitive on the next start
				// instead of reusing a removed one.
				myBoundaryRect2dId = BaseModel.InvalidID;
				myDragRect2dId = BaseModel.InvalidID;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void commitOperation()
		{
			suspendOperation();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void resumeOperation()
		{
			// Stores the previous joystick and mouse mover states so suspendOperation can restore
			// exactly what was active before.
			ViewFramePositioning manualMove = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;

			// activate manual move
			myWasJoystickActive = manualMove.IsManualMoveActive;
			myWasMouseMoverActive = UILogicController.InstanceRP.MachineController.MouseMoverActive;
			if (myWasMouseMoverActive == false)
			{
				UILogicController.InstanceRP.MachineController.MouseMoverActive = true;
			}
			// subscribe to the machine events notifying about position change
			UILogicController.InstanceRP.MachineController.MachiningPointClicked += onPositionChanged;
			manualMove.IsManualMoveActive = true;

			UILogicController.InstanceRP.ShowServiceArea = false;

			ViewController machiningViewController = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (null != machiningViewController)
			{
				machiningViewController.VPort.MouseDown += myMouseDownHandler;
				machiningViewController.VPort.MouseUp += myMouseUpHandler;
				machiningViewController.VPort.MouseMove += myMouseMoveHandler;
				machiningViewController.VPort.MouseLeave += myMouseLeaveHandler;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void suspendOperation()
		{
			ViewController machiningViewController = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (null != machiningViewController)
			{
				// Erase only hides the primitives; the ids stay valid so a later resume can draw
				// them again.
				machiningViewController.DisplayerPrimitives.EraseTemporary(myBoundaryRect2dId);
				machiningViewController.DisplayerPrimitives.EraseTemporary(myDragRect2dId);
				// The previous input states are restored only when a machining view exists.
				UILogicController.InstanceRP.MachineController.MouseMoverActive = myWasMouseMoverActive;
				((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.IsManualMoveActive = myWasJoystickActive;
				machiningViewController.VPort.MouseDown -= myMouseDownHandler;
				machiningViewController.VPort.MouseUp -= myMouseUpHandler;
				machiningViewController.VPort.MouseMove -= myMouseMoveHandler;
				machiningViewController.VPort.MouseLeave -= myMouseLeaveHandler;
			}

			// unsubscribe from the events
			UILogicController.InstanceRP.MachineController.MachiningPointClicked -= onPositionChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onMouseDown(object sender, MouseEventArgs e)
		{
			ViewController machiningViewController = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			double posX, posY, posZ;

			if (null != machiningViewController && e.Button == MouseButtons.Left)
			{
				machiningViewController.ConvertScreenToWorldCoords(e.X, e.Y, out posX, out posY, out posZ);

				// A drag starts only when the press lands inside the area; presses outside it
				// leave the area unchanged.
				if (myAreaRectangle.IsInside(new Point2D(posX, posY)))
				{
					// Both positions start equal, so a press and release without moving counts as
					// no movement in onMouseUp.
					myDragStartMousePos.SetCoords(posX, posY);
					myDragFinalMousePos.SetCoords(posX, posY);

					myIsDragProcess = true;
					machiningViewController.VPort.Cursor = Cursors.SizeAll;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onMouseMove(object sender, MouseEventArgs e)
		{
			ViewController machiningViewController = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			double posX, posY, posZ;

			if (null != machiningViewController)
			{
				machiningViewController.ConvertScreenToWorldCoords(e.X, e.Y, out posX, out posY, out posZ);

				if (myIsDragProcess)
				{
					// The delta is taken from the last accepted mouse position, not the drag
					// start, so each move event adds only the increment.
					double deltaX = posX - myDragFinalMousePos.X;
					double deltaY = posY - myDragFinalMousePos.Y;
					Rect2D newAreaRectangle = new Rect2D( myAreaRectangle.XMin + deltaX, myAreaRectangle.XMax + deltaX, 
						myAreaRectangle.YMin + deltaY, myAreaRectangle.YMax + deltaY);

					if (myBoundaryRectangle.IsInside(newAreaRectangle))
					{
						myDragFinalMousePos.X = posX;
						myDragFinalMousePos.Y = posY;

						myAreaRectangle = newAreaRectangle;
					}
					else
					{
						// Shrink movement
						if (newAreaRectangle.XMax > myBoundaryRectangle.XMax)
						{
							deltaX = myBoundaryRectangle.XMax - myAreaRectangle.XMax;
						}
						if (newAreaRectangle.XMin < myBoundaryRectangle.XMin)
						{
							deltaX = myBoundaryRectangle.XMin - myAreaRectangle.XMin;
						}
						if (newAreaRectangle.YMax > myBoundaryRectangle.YMax)
						{
							deltaY = myBoundaryRectangle.YMax - myAreaRectangle.YMax;
						}
						if (newAreaRectangle.YMin < myBoundaryRectangle.YMin)
						{
							deltaY = myBoundaryRectangle.YMin - myAreaRectangle.YMin;
						}

						myDragFinalMousePos.X += deltaX;
						myDragFinalMousePos.Y += deltaY;
						myAreaRectangle.Move(deltaX, deltaY);
					}

					displayBndBox(true, true);
				}
				else
				{
					// Outside a drag, hovering only highlights the area and changes the cursor.
					if (myAreaRectangle.IsInside(new Point2D(posX, posY)))
					{
						displayBndBox(true, true);
						machiningViewController.VPort.Cursor = Cursors.Hand;
					}
					else
					{
						// Redraws only when leaving the area, so moves outside it do not redraw
						// every time.
						if (machiningViewController.VPort.Cursor != Cursors.Default)
						{
							displayBndBox(false, true);
							machiningViewController.VPort.Cursor = Cursors.Default;
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onMouseUp(object sender, MouseEventArgs e)
		{
			ViewController machiningViewController = UILogicController.InstanceRP.MachiningDisplay.MachiningView;

			if (null != machiningViewController && e.Button == MouseButtons.Left)
			{
				if (myIsDragProcess)
				{
					myIsDragProcess = false;

					// The total drag is final minus start; the presentation is refreshed only when
					// it reaches the tolerance on at least one axis.
					double deltaX = myDragFinalMousePos.X - myDragStartMousePos.X;
					double deltaY = myDragFinalMousePos.Y - myDragStartMousePos.Y;
					// No movement!
					if (Math.Abs(deltaX) < myCompareTolerance && Math.Abs(deltaY) < myCompareTolerance)
						return;

					// update presentation
					UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(false);

					displayBndBox(false, true);
					machiningViewController.VPort.Cursor = Cursors.Default;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onMouseLeave(object sender, EventArgs e)
		{
			ViewController machiningViewController = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (null != machiningViewController)
			{
				machiningViewController.VPort.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Displays the area rectangle in the machining view.
		/// </summary>
		/// <param name="isHighlighted">Draws the rectangle with a wider pen.</param>
		/// <param name="isUpdateView">Updates the view after drawing.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void displayBndBox(bool isHighlighted, bool isUpdateView)
		{
			ViewController machiningViewController = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
			if (null != machiningViewController)
			{
				// The area primitive is created lazily and reused for all later redraws until
				// stopOperation resets the id.
				if (myDragRect2dId == BaseModel.InvalidID)
				{
					myDragRect2dId = machiningViewController.DisplayerPrimitives.CreateTemporary(PrimitiveType.Rectangle2D);
				}

				List<double> rect = new List<double>(){AreaRectangle.XMin, AreaRectangle.YMin, 
								AreaRectangle.XMax, AreaRectangle.YMax};
				int penWidth;
				if (isHighlighted)
					penWidth = 2;
				else
					penWidth = 1;
				machiningViewController.DisplayerPrimitives.DisplayTemporary(myDragRect2dId, rect, AreaColor, penWidth);
				if (isUpdateView)
				{
					machiningViewController.DisplayerPrimitives.UpdateTemporaryContext();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void onPositionChanged(object theSender, Point3DEventArgs theArgs)
		{
			// Copies the area so it can be restored when the clicked point would push it outside
			// the boundary.
			Rect2D oldServiceArea = new Rect2D(AreaRectangle.XMin, AreaRectangle.XMax, AreaRectangle.YMin, AreaRectangle.YMax);
			
			// Setting Center moves the area so the clicked machine position becomes its center,
			// keeping its size.
			myAreaRectangle.Center = new Point2D(theArgs.X, theArgs.Y);
			if (IsValidArea())
			{
				displayBndBox(false, true);
			}
			else
			{
				CProMessageBox.ShowError(GALDELIO.Core.Utility.TranslationController.tr("MSG_INVALID_AREA_POSITION",this), GALDELIO.Core.Utility.TranslationController.tr("MSG_INVALID_AREA_POSITION_INFO",this));
				// Assigns the copy, so the live area goes back to its position from before the
				// click.
				AreaRectangle = oldServiceArea;
			}
		}

		/// <summary>
		/// Determines whether the current area is valid for the current boundary area.
		/// </summary>
		/// <returns><c>true</c> if valid; otherwise, <c>false</c>.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsValidArea()
		{
			// True only when the whole area lies within the boundary.
			return BoundaryRectangle.IsInside(AreaRectangle);
		}
		#endregion // Override methods

		#region Virtual Methods
		/// <summary>
		/// Handler for user acceptance. Called on acceptance. Behavior can be overridden by derived classes.
		/// </summary>
		/// <param name="theSender">Sender instance.</param>
		/// <param name="theArgs">Arguments for acceptance.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onViewOk(object theSender, EventArgs theArgs)
		{
			// close messagebox
			myMessageBox.HideSafe();

			// The message box is hidden before the base handler finishes the operation.
			base.onViewOk(theSender, theArgs);
		}

		/// <summary>
		/// Handler for user cancellation. Called on cancellation. Behavior can be overridden by derived classes.
		/// </summary>
		/// <param name="theSender">Sender instance.</param>
		/// <param name="theArgs">Arguments for cancellation.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onViewCancel(object theSender, EventArgs theArgs)
		{
			// close messagebox
			myMessageBox.HideSafe();

			base.onViewCancel(theSender, theArgs);
		}
		#endregion // Virtual Methods
	}
}
