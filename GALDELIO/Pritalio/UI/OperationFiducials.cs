using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;
using Resources = GALDELIO.Pritalio.UI.Properties.Resources;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Class that implements the functionality of the "Fiducials"-operation.
	/// </summary>
	sealed internal partial class OperationFiducials : OperationTransaction, IObjectsCreator, IObjectsModifier
	{
      ///
      /// <summary>
      /// Constructor of class OperationFiducials
      /// </summary>
	   public OperationFiducials() : base((int)OperationID.Fiducials)
      { 
         // InvalidID means no fiducial toolpath exists yet. Positions are then based on the
         // default placement.
         myObjectID = BaseModel.InvalidID;
         myHilightColor = Color.White;

         FormFiducials fiducialsView = new FormFiducials();
         fiducialsView.ModeChanged += onModeChanged;
         fiducialsView.SetPoint    += onSetPoint;
         fiducialsView.RemovePoint += onRemovePoint;
         fiducialsView.ToolChanged += onToolChanged;
         
         OperationView = fiducialsView;

         OccDocument doc = UILogicController.Document as OccDocument;
         myPhaseModel   = new PhaseModel(doc);
         myToolModel    = new ToolModel(doc);
         myModel        = new ToolpathModelExt(doc);
         
         UILogicController.Instance.DocumentSet += onDocumentSet;
         // Mirror changes must remap the displayed points, because their UI positions depend on
         // the mirror axis and home position.
         UILogicController.InstanceRP.MachiningDisplay.MirrorStateChanged += onMirroringChanged;

         myMouseDownHandler = onMouseDown;
         myMouseUpHandler   = onMouseUp;
         myMouseMoveHandler = onMouseMove;

         myPoints = new List<Point2D>();
         myPointPrs = new List<int>();
         myPointIndex = -1;

         myMachineData = new MachineData();
         myMachineData.NeedUpdate = true;
      }

      
      public static string FiducialGroupName = "Fiducials";  // Predefined translation model (machining display) fiducial project name
      
            // Client objects
      private PhaseModel myPhaseModel;
      private ToolModel myToolModel;
      private ToolpathModelExt myModel;

      private int myObjectID;
      private PlacementData myPlacement;
      
      // User interface fiducial data
      private IList<Point2D> myPoints;
      private IList<int> myPointPrs;
      private int myPointIndex;
      private Color myPointColor;
      private double myPointSize;
      private Color myHilightColor;
      private bool isDisplayed;
      // Translation model (machining display) related parameters
      private ViewController myView;
      private MouseEventHandler myMouseDownHandler;
      private MouseEventHandler myMouseUpHandler;
      private MouseEventHandler myMouseMoveHandler;
      private ViewUpdateMode mySavedMode;
      private bool myDragging;
      private Point myPickPoint;
      private Point myOffset;
      private MachineData myMachineData;

      /// <summary>
      /// Cached machine state for the coordinate conversions. NeedUpdate set to true means the
      /// cache must be filled again before use.
      /// </summary>
      private struct MachineData
      {
         public bool NeedUpdate;
         public bool IsMirror;
         public Point2D HomePosition;
         public MirroringAxisType MirrorAxis;
      };
		/// <summary>
		/// Event that is triggered when new objects were created.
		/// </summary>
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
		/// <summary>
		/// Event that is triggered when objects were modified.
		/// </summary>
		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
	
		private void onDocumentSet(object sender, DocumentEventArgs args)
		{
			OccDocument document = null;

			if (args != null)
			{
				document = args.Document as OccDocument;
			}
			myPhaseModel.Document = document;
			myToolModel.Document = document;
			myModel.Document = document;
		}

		/// <summary>
		/// Checks whether the transaction is ready to start.
		/// </summary>
		/// <returns>True, if the transaction is ready, otherwise false.</returns>
		public override bool IsReadyToStart()
		{
			MachineLogicController currentControl = UILogicController.InstanceRP.MachineControllerPritalio;
			// Fiducial placement needs a connected machine. Otherwise a warning is shown and the
			// operation does not start.
			if (currentControl.IsMachineConnected == false)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr(Resources.MsgIDS_APP_OPERATION_02351, this));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks whether this operation is a follower of the given operation.
		/// </summary>
		/// <param name="theOtherOperationID">The ID for the operation that shall be checked.</param>
		/// <returns>True, if this operation is a follower, otherwise false.</returns>
		public override bool IsValid(int theOtherOperationID)
		{
			// Only the delete operation may precede this one.
			return theOtherOperationID == (int)GALDELIO.Core.UI.OperationID.Delete;
		}

		/// <summary>
		/// Starts this operation.
		/// </summary>
		protected override void startOperation()
		{
			if (this.OperationView is FormFiducials)
			{
				(this.OperationView as FormFiducials).IsWeldingScenario = this.isWeldingMachine;
			}

			myView = OperationUtilities.GetMachiningView();
			// The current update mode is saved because a drag switches the displayer to Static.
			// onMouseUp restores this value.
			mySavedMode = myView.DisplayerPrimitives.UpdateMode;
			myPointColor = Color.Green;
			// Initial marker size comes from preferences. onToolChanged replaces it with the tool
			// diameter when one is set.
			myPointSize = Core.UI.UILogicController.PreferencesController.GetDoubleValue(GALDELIO.CPro2DBase.UI.CPCommon.SETTINGS_FIDUCIAL_DIAMETER, GALDELIO.CPro2DBase.UI.SettingsDiverse.SETTINGS_ID);

			initDataModelObjects();
			// With no fiducial toolpath found, the ID is -1. The form then opens with a default
			// placement and no points.
			displayObjectData(findFiducialToolpath(), true);

			TabWindow view2DTab = (UILogicController.MainFrame as FormMainFrame).ViewFrame2DMachine;
			if (view2DTab.IsOpen == false)
			{
				view2DTab.Open();
			}
			view2DTab.Activate();

			resumeOperation();
			this.OperationView.ShowView((IWin32Window)UILogicController.MainFrame);
		}

		/// <summary>
		/// Aborts this operation.
		/// </summary>
		protected override void abortOperation()
		{
		}

		/// <summary>
		/// Commits this operation.
		/// </summary>
		protected override void commitOperation()
		{
		}

		/// <summary>
		/// Stops this operation.
		/// </summary>
		protected override void stopOperation()
		{
			suspendOperation();
		}

		/// <summary>
		/// Resumes a suspended operation.
		/// </summary>
		protected override void resumeOperation()
		{
			myMachineData.NeedUpdate = true;
			if (myView != null)
			{
				myView.ActivateExternalPointClickedHandler(true);
				myView.VPort.MouseDown += myMouseDownHandler;
				myView.VPort.MouseMove += myMouseMoveHandler;
				myView.VPort.MouseUp += myMouseUpHandler;
				// Clearing the pick point ensures a mouse move before any press cannot start a
				// drag.
				myPickPoint = System.Drawing.Point.Empty;
			}
			displayToolpath();
		}

		/// <summary>
		/// Suspends this operation.
		/// </summary>
		protected override void suspendOperation()
		{
			// Temporary markers are removed before the mouse handlers are detached. This also
			// redisplays the real toolpath if displayToolpath had hidden it.
			eraseToolpath();
			if (myView != null)
			{
				myView.VPort.MouseDown -= myMouseDownHandler;
				myView.VPort.MouseMove -= myMouseMoveHandler;
				myView.VPort.MouseUp -= myMouseUpHandler;
				myView.ActivateExternalPointClickedHandler(false);
			}
		}

		/// <summary>
		/// Tries to find the fiducial toolpath.
		/// </summary>
		/// <returns>The fiducial toolpath ID, or -1, if not found.</returns>
		private int findFiducialToolpath()
		{
			int id = -1;
			int groupID = this.findFiducialGroup();

			// On a welding machine the toolpaths are searched even without a fiducial group, in
			// which case groupID is -1.
			if (groupID != -1 || this.isWeldingMachine)
			{
				IList<int> toolpaths = ((ToolpathModel)myModel).GetToolpaths(groupID);
				if (toolpaths != null && toolpaths.Count > 0)
				{
					foreach (int toolpathID in toolpaths)
					{
						// The fiducial toolpath is the first one in the group that has no source
						// layer.
						if (((ToolpathModel)myModel).GetSourceLayer(toolpathID) == -1)
						{
							id = toolpathID;
							break;
						}
					}
				}
			}
		
			return id;
		}

		/// <summary>
		/// Tries to find the fiducial group.
		/// </summary>
		/// <returns>The fiducial group ID, or -1, if not found.</returns>
		private int findFiducialGroup()
		{
			int id = -1;
			IList<BaseDescriptorObject> groups = UILogicController.InstanceRP.PlacementController.GetToolpathProjects();

			foreach (BaseDescriptorObject group in groups)
			{
				if (group.Name == FiducialGroupName)
				{
					id = group.ID;
					break;
				}

				// Welding machines also accept any group whose name contains "fiducial", ignoring
				// case.
				if (this.isWeldingMachine && group.Name.ToLower().Contains("fiducial"))
				{
					id = group.ID;
					break;
				}
			}

			// On a welding machine a single project is always taken as the fiducial group,
			// overriding any match found in the loop.
			if (groups.Count == 1 && this.isWeldingMachine)
			{
				id = groups[0].ID;
			}

			return id;
		}

		/// <summary>
		/// Gets a value indicating whether the current machine is the welding machine.
		/// </summary>
		private bool isWeldingMachine
		{
			get
			{
				if (UILogicController.InstanceRP != null &&
					UILogicController.InstanceRP.MachineControllerPritalio != null &&
					UILogicController.InstanceRP.MachineControllerPritalio.Pritalio != null)
				{
					PritalioTypes machineType = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MachineType;
					if (machineType == PritalioTypes.PW104 || machineType == PritalioTypes.VIRTUALPROTOWELD)
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Returns a default placement.
		/// </summary>
		/// <returns>A default placement.</returns>
		private PlacementData getDefaultPlacement()
		{
			PlacementData placement = new PlacementData();
			CPro2DBase.UI.PlacementController placementController = UILogicController.InstanceRP.PlacementController;
			IList<BaseDescriptorObject> projects = placementController.GetToolpathProjects();
			foreach (BaseDescriptorObject project in projects)
			{
				// Only a non-empty project named as the fiducial group supplies its offset. In
				// every other case the placement stays at its default-constructed values.
				if (placementController.IsProjectEmpty(project.ID) == false)
				{
					if (project.Name == FiducialGroupName)
					{
						PlacementData current = placementController.GetCurrentPlacement(project.ID);
						placement.OffsetX = current.OffsetX;
						placement.OffsetY = current.OffsetY;
						return placement;
					}
				}
			}
		
			return placement;
		}

		/// <summary>
		/// Initializes the document-objects handled by this operation.
		/// </summary>
		private void initDataModelObjects()
		{
			FormFiducials form = this.OperationView as FormFiducials;

			// init phases
			IList<PhaseDescriptorObject> phases = myPhaseModel.GetPhases(true);
			List<PhaseDescriptorObject> objects = new List<PhaseDescriptorObject>();
			foreach (PhaseDescriptorObject phase in phases)
			{
				// Technology 1 phases are always listed. On welding machines, technology 34 phases
				// are listed as well.
				if (phase.Technology == 1)
				{
					objects.Add(phase);
				}
				if (this.isWeldingMachine && phase.Technology == 34)
				{
					objects.Add(phase);
				}
			}

			// init placements
			BaseDescriptorObject[] toolpaths;
			int newSize = 1;
			if (objects.Count > 0)
			{
				newSize = objects.Count;
			}
			toolpaths = new BaseDescriptorObject[newSize];
			// With no matching phase the list holds exactly one placeholder with ID -3, which
			// getDestinationPhase turns into a request to create a new phase.
			if (objects.Count <= 0)
			{
				toolpaths[0] = new BaseDescriptorObject(-3, TranslationController.tr(Resources.STRID_UDF_NEW_OBJECT, this));
			}
			else
			{
				int i = 0;
				foreach (BaseDescriptorObject o in objects)
				{
					toolpaths[i++] = o;
				}
			}
			form.InitPhaseObjects(toolpaths);

			// init tools
			List<ToolClass> tools = new List<ToolClass>();
			foreach (ToolClass tool in OperationTools.LibraryTools)
			{
				if (isAcceptableToolType(tool.Type))
				{
					tools.Add(tool);
				}
			}

			form.InitToolObjects(tools);
		}

		/// <summary>
		/// Checks whether the given tool type is acceptable to this operation.
		/// </summary>
		/// <param name="theType">The tooltype.</param>
		/// <returns>True, if the given type is acceptable for this operation, otherwise false.</returns>
		private bool isAcceptableToolType(ToolType theType)
		{
			if (theType == ToolType.Drill)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Displays an object currently selected in the document view.
		/// </summary>
		/// <param name="theObjectID">The ID of the object to display.</param>
		/// <param name="theInitialize">True, if initial mode.</param>
		private void displayObjectData(int theObjectID, bool theInitialize)
		{
			myObjectID = theObjectID;
			myPlacement = new PlacementData();

			FormFiducials form = this.OperationView as FormFiducials;

			if (theInitialize)
			{
				form.InitDefaults();
			}

			if (myObjectID == -1)
			{
				myPlacement = getDefaultPlacement();
			}
			else
			{
				if (theInitialize)
				{
					form.InsertMode = false;
				}
				int phase = myPhaseModel.GetPhaseOfToolpath(myObjectID);
				if (phase != -1)
				{
					form.Phase = new PhaseDescriptorObject(phase);
				}
				int toolID = ((ToolpathModel)myModel).GetTool(myObjectID);
				if (toolID != -1)
				{
					form.SetCurrentTool(myToolModel.GetClassID(toolID));
				}
				int group = ((ToolpathModel)myModel).GetGroup(myObjectID);
				myPlacement = UILogicController.InstanceRP.PlacementController.GetCurrentPlacement(group);
			}

			if (theInitialize)
			{
				onToolChanged(this, System.EventArgs.Empty);
			}
			form.IsModified = false;
		}

		/// <summary>
		/// Displays the fiducial toolpath.
		/// </summary>
		private void displayToolpath()
		{
			bool update = false;

			myPoints.Clear();
			myPointPrs.Clear();
			isDisplayed = false;

			if (myObjectID != -1)
			{
				if (myView != null)
				{
					// The real toolpath is hidden while editable temporary markers are shown in
					// its place. isDisplayed records this so eraseToolpath can show it again.
					isDisplayed = myView.IsDisplayed(myObjectID);
					if (isDisplayed)
					{
						myView.EraseObjects(new List<int>(new int[] { myObjectID }));
						update = true;
					}
				}

				IList<Point2D> points = myModel.GetToolpathPoints(myObjectID);
				if (points != null && points.Count > 0)
				{
					foreach (Point2D position in points)
					{
						// Stored points are in model coordinates. myPoints always holds view
						// coordinates, converted with the current placement and mirroring.
						myPoints.Add(convertTranslationModelToUi(position));
					}
				}
			}

			if (myPoints.Count > 0 && myView != null)
			{
				foreach (Point2D point in myPoints)
				{
					// myPointPrs is kept parallel to myPoints, with one temporary disc per point
					// at the same index.
					int pointPrs = myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.FilledCircle2d);
					myPointPrs.Add(pointPrs);
				}
				for (int i = 0; i < myPoints.Count; i++)
				{
					displayPoint(i, false, false);
				}
				update = true;
			}

			if (myView != null && update)
			{
				myView.UpdateView();
			}

			onModeChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Erases the fiducial point coordinates in document view.
		/// </summary>
		private void eraseToolpath()
		{
			bool temporary = false;

			if (myPointPrs.Count > 0 && myView != null)
			{
				foreach (int pointPrs in myPointPrs)
				{
					myView.DisplayerPrimitives.RemoveTemporary(pointPrs);
				}
				temporary = true;
			}

			myPoints.Clear();
			myPointPrs.Clear();

			if (isDisplayed && myView != null)
			{
				myView.Display(new List<int>(new int[] { myObjectID }), -1, Color.Empty, null);
				temporary = true;
			}

			if (myView != null && temporary)
			{
				myView.UpdateView();
			}

			isDisplayed = false;
		}

		/// <summary>
		/// Displays a point on the given coordinates.
		/// </summary>
		/// <param name="thePointIndex">The index of the fiducial point.</param>
		/// <param name="theHilighted">True, if the point shall be highlighted.</param>
		/// <param name="theUpdate">True, if the view should se updated.</param>
		private void displayPoint(int thePointIndex, bool theHilighted, bool theUpdate)
		{
			if (myView == null || thePointIndex < 0 || thePointIndex >= myPoints.Count)
			{
				return;
			}

			int primitive = myPointPrs[thePointIndex];
			Point2D point = myPoints[thePointIndex];

			// An invalid point keeps its primitive but hides it, so the index alignment with
			// myPointPrs is preserved.
			if (point.IsValid())
			{
				double[] data = new double[3];

				data[0] = point.X;
				data[1] = point.Y;
				// The disc primitive takes a radius, so half the diameter is passed. Example: size
				// 1.0 gives radius 0.5.
				data[2] = myPointSize / 2;

				List<double> info = new List<double>(data);
				myView.DisplayerPrimitives.DisplayTemporary(primitive, info, theHilighted ? myHilightColor : myPointColor);
			}
			else
			{
				myView.DisplayerPrimitives.EraseTemporary(primitive);
			}

			if (theUpdate)
			{
				myView.DisplayerPrimitives.UpdateTemporaryContext();
			}
		}

		/// <summary>
		/// Sets the current point.
		/// </summary>
		/// <param name="thePointIndex">The index of the fiducial point.</param>
		private void setCurrentPoint(int thePointIndex)
		{
			// The previous point is drawn unhighlighted before the selection changes, so at most
			// one point is ever highlighted.
			if (myPointIndex != -1)
			{
				displayPoint(myPointIndex, false, true);
			}

			Point2D point = null;
			if (thePointIndex >= 0 && thePointIndex < myPoints.Count)
			{
				myPointIndex = thePointIndex;
				point = myPoints[myPointIndex];
			}
			else
			{
				myPointIndex = -1;
			}

			(this.OperationView as FormFiducials).FiducialPoint = point;

			if (myPointIndex != -1)
			{
				displayPoint(myPointIndex, true, true);
			}
		}

		/// <summary>
		/// Sets the fiducial point coordinates.
		/// </summary>
		/// <param name="thePoint">The fiducial point coordinates.</param>
		/// <param name="theAutoApply">True, if auto apply.</param>
		private void setPointCoords(Point2D thePoint, bool theAutoApply)
		{
			FormFiducials form = this.OperationView as FormFiducials;

			// Insert mode appends a new point with its own primitive. Edit mode moves the
			// currently selected point in place, and does nothing when there is no valid
			// selection.
			if (form.InsertMode)
			{
				myPoints.Add(thePoint);
				if (myView != null)
				{
					int point = myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.FilledCircle2d);
					myPointPrs.Add(point);
				}
				displayPoint(myPoints.Count - 1, false, true);
			}
			else if (myPointIndex >= 0 && myPointIndex < myPoints.Count)
			{
				Point2D cpoint = myPoints[myPointIndex];
				// The stored point object is modified in place, not replaced. This keeps the same
				// instance in myPoints.
				cpoint.SetCoords(thePoint.X, thePoint.Y);
				displayPoint(myPointIndex, true, true);
				form.FiducialPoint = cpoint;
			}

			form.IsModified = true;

			if (theAutoApply)
			{
				this.applyCurrentData();
			}
		}

		/// <summary>
		/// Converts the points from the translation model coordinate system to the view coordinate system.
		/// </summary>
		/// <param name="thePoint">The translation model coordinates.</param>
		/// <returns>The view coordinates.</returns>
		private Point2D convertTranslationModelToUi(Point2D thePoint)
		{
			Point2D point = new Point2D(thePoint);
			PlacementData placement = myPlacement;

			// Machine mirror state and home position are read lazily and cached. NeedUpdate is set
			// on resume and after a mirroring change, so both conversions pick up fresh machine
			// data.
			if (myMachineData.NeedUpdate)
			{
				CPro2DBase.UI.PlacementController placementController = UILogicController.InstanceRP.PlacementController;
				myMachineData.IsMirror = placementController.IsMachineMirrored();
				myMachineData.HomePosition = placementController.GetHomePosition();
				myMachineData.MirrorAxis = ((Machine2D)UILogicController.InstanceRP.MachineControllerPritalio.Pritalio).MirroringAxis;
				myMachineData.NeedUpdate = false;
			}

			// A missing or invalid home position falls back to the plain, unmirrored offset, even
			// when the machine reports mirroring.
			if (myMachineData.IsMirror && myMachineData.HomePosition != null && myMachineData.HomePosition.IsValid())
			{
				if (myMachineData.MirrorAxis == MirroringAxisType.X)
				{
					// Mirrored about the X axis, the point is reflected across the home Y line and
					// then shifted by the placement, with the Y offset negated. Example: home Y
					// 100, model Y 30, offset (5, 10) gives Y = 200 - 30 - 10 = 160.
					point = new Point2D(point.X, 2 * myMachineData.HomePosition.Y - point.Y);
					point = point + new Point2D(placement.OffsetX, -placement.OffsetY);
				}
				else
				{
					// Mirrored about the Y axis, X is reflected across the home X line and the X
					// offset is negated. Example: home X 50, model X 20, offset X 4 gives X = 100
					// - 20 - 4 = 76.
					point = new Point2D(2 * myMachineData.HomePosition.X - point.X, point.Y);
					point = point + new Point2D(-placement.OffsetX, placement.OffsetY);
				}
			}
			else
			{
				point = point + new Point2D(placement.OffsetX, placement.OffsetY);
			}

			return point;
		}

		/// <summary>
		/// Converts the points from the view coordinate system to the translation model coordinate system.
		/// </summary>
		/// <param name="thePoint">The view coordinates.</param>
		/// <returns>The translation model coordinates.</returns>
		private Point2D convertTranslationUiToModel(Point2D thePoint)
		{
			Point2D point = new Point2D(thePoint);
			PlacementData placement = myPlacement;

			if (myMachineData.NeedUpdate)
			{
				CPro2DBase.UI.PlacementController placementController = UILogicController.InstanceRP.PlacementController;
				myMachineData.IsMirror = placementController.IsMachineMirrored();
				myMachineData.HomePosition = placementController.GetHomePosition();
				myMachineData.MirrorAxis = ((Machine2D)UILogicController.InstanceRP.MachineControllerPritalio.Pritalio).MirroringAxis;
				myMachineData.NeedUpdate = false;
			}

			if (myMachineData.IsMirror && myMachineData.HomePosition != null && myMachineData.HomePosition.IsValid())
			{
				if (myMachineData.MirrorAxis == MirroringAxisType.X)
				{
					// This is the exact inverse of the model-to-UI step, so the offset comes off
					// first and the reflection follows. Doing these in the other order would not
					// round-trip the point.
					point = point - new Point2D(placement.OffsetX, -placement.OffsetY);
					point = new Point2D(point.X, 2 * myMachineData.HomePosition.Y - point.Y);
				}
				else
				{
					// Inverse of the Y-axis mirror branch. Undo the offset, then reflect X, so a
					// model-to-UI-to-model trip returns the original point.
					point = point - new Point2D(-placement.OffsetX, placement.OffsetY);
					point = new Point2D(2 * myMachineData.HomePosition.X - point.X, point.Y);
				}
			}
			else
			{
				point = point - new Point2D(placement.OffsetX, placement.OffsetY);
			}

			return point;
		}

		/// <summary>
		/// Called if mirroring has changed.
		/// </summary>
		/// <param name="theSender">Sender of the event.</param>
		/// <param name="theArgs">Event arguments.</param>
		private void onMirroringChanged(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
		{
			if (IsRunning() == false || myPoints.Count <= 0)
			{
				return;
			}

			if (myView != null)
			{
				if (myView.IsDisplayed(myObjectID))
				{
					isDisplayed = true;
					myView.EraseObjects(new List<int>(new int[] { myObjectID }));
				}
			}

			IList<Point2D> points = new List<Point2D>();
			foreach (Point2D p in myPoints)
			{
				// If the cache is already stale, there is no old mirror state left to invert, so
				// the UI points are taken as model points unchanged. Otherwise each point is
				// converted back with the old cached state before NeedUpdate forces a reload.
				if (myMachineData.NeedUpdate)
				{
					points.Add(p);
				}
				else
				{
					points.Add(convertTranslationUiToModel(p));
				}
			}

			// Must be set after the back-conversion and before the forward conversion. Then the
			// points are rebuilt in the UI frame with the new mirror setting.
			myMachineData.NeedUpdate = true;
			myPoints.Clear();

			foreach (Point2D p in points)
			{
				myPoints.Add(convertTranslationModelToUi(p));
			}

			if (myView != null)
			{
				for (int i = 0; i < myPoints.Count; i++)
				{
					displayPoint(i, false, false);
				}
				myView.DisplayerPrimitives.UpdateTemporaryContext();
			}

			// Re-applies the selection so the highlight and the form coordinates reflect the moved
			// point. An index of -1 stays unselected.
			setCurrentPoint(myPointIndex);
		}
		
		/// <summary>
		/// Notification of tool change.
		/// </summary>
		/// <param name="sender">The sending object/control.</param>
		/// <param name="e">Additional information of the event.</param>
		private void onToolChanged(object sender, System.EventArgs e)
		{
			ToolClass currentTool = (this.OperationView as FormFiducials).Tool;
	
			// Without a selected tool, the color and size stay as they are and nothing is redrawn.
			if (currentTool == null)
			{
				return;
			}
			myPointColor = currentTool.Color;
			if (currentTool.DefaultParameterSet != null)
			{
				myPointSize = currentTool.DefaultParameterSet.Diameter;
			}

			if (myView == null)
			{
				return;
			}

			for (int pointIndex = 0; pointIndex < myPoints.Count; ++pointIndex)
			{
				displayPoint(pointIndex, pointIndex == myPointIndex, false);
			}
			myView.DisplayerPrimitives.UpdateTemporaryContext();
		}

		/// <summary>
		/// Notification of a mode change.
		/// </summary>
		/// <param name="sender">The sending object/control.</param>
		/// <param name="e">Additional information of the event.</param>
		private void onModeChanged(object sender, System.EventArgs e)
		{
			bool inserting = (this.OperationView as FormFiducials).InsertMode;

			int index = -1;
			// Leaving insert mode selects the first point when one exists. Entering insert mode
			// clears the selection.
			if (inserting == false && myPoints.Count > 0)
			{
				index = 0;
			}

			setCurrentPoint(index);
		}

		/// <summary>
		/// Sets the current point coordinates.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Additional event arguments.</param>
		private void onSetPoint(object sender, System.EventArgs e)
		{
			setPointCoords((this.OperationView as FormFiducials).FiducialPoint, true);
		}

		/// <summary>
		/// Removes a fiducial point.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Additional event arguments.</param>
		private void onRemovePoint(object sender, System.EventArgs e)
		{
			if (myPointIndex < 0 || myPointIndex >= myPoints.Count)
			{
				return;
			}

			FormFiducials form = this.OperationView as FormFiducials;
			int pos = myPointIndex;
			// pos is saved first because the point removal shifts indices. myPointPrs must be cut
			// at the same index to stay aligned.
			myPoints.RemoveAt(myPointIndex);

			if (myView != null)
			{
				int primitive = myPointPrs[myPointIndex];
				myView.DisplayerPrimitives.RemoveTemporary(primitive);
				myView.DisplayerPrimitives.UpdateTemporaryContext();
				myPointPrs.RemoveAt(myPointIndex);
			}

			// The index is reset before setCurrentPoint, so it does not try to unhighlight a
			// primitive that has already been removed.
			myPointIndex = -1;

			// With no points left, the form switches to insert mode, so the next click adds a
			// point.
			if (myPoints.Count <= 0)
			{
				form.InsertMode = true;
			}
			else
			{
				// If the last point was removed, the selection moves to the new last point.
				if (pos >= myPoints.Count)
				{
					pos--;
				}
				setCurrentPoint(pos);
			}

			form.IsModified = true;
			applyCurrentData();
		}

		/// <summary>
		/// Called if the mouse was pressed down.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void onMouseDown(object sender, MouseEventArgs e)
		{
			if (myView.VPort.Visible == false || e.Button != MouseButtons.Left)
			{
				return;
			}

			myPickPoint = System.Drawing.Point.Empty;
			myOffset = System.Drawing.Point.Empty;

			int index = findPickedPoint(e.Location);
			if (index >= 0)
			{
				FormFiducials form = this.OperationView as FormFiducials;
				if (form.InsertMode == false)
				{
					if (index != myPointIndex)
					{
						setCurrentPoint(index);
					}

					// setCurrentPoint above ensures myPointIndex equals index here.
					Point2D point2d = myPoints[myPointIndex];
					int x, y;
					myView.ConvertWorldToScreenCoords(point2d.X, point2d.Y, 0, out x, out y);
					myPickPoint = e.Location;
					// The offset between the click and the point center is kept, so the point does
					// not jump to the cursor while dragging.
					myOffset.X = myPickPoint.X - x;
					myOffset.Y = myPickPoint.Y - y;
					myView.DisplayerPrimitives.UpdateMode = ViewUpdateMode.NoUpdate;
				}
			}

			myDragging = false;
		}

		/// <summary>
		/// Called if the mouse is moving around.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void onMouseMove(object sender, MouseEventArgs e)
		{
			double x, y, z;

			// A drag starts only after the cursor has actually moved away from the press position.
			// A plain click never moves a point.
			if (myView.VPort.Visible == true && e.Button == MouseButtons.Left && myPickPoint.IsEmpty == false && (myPickPoint.X != e.X || myPickPoint.Y != e.Y))
			{
				myDragging = true;
				myView.ConvertScreenToWorldCoords(e.X - myOffset.X, e.Y - myOffset.Y, out x, out y, out z);
				setPointCoords(new Point2D(x, y), false);
			}
		}

		/// <summary>
		/// Called when the mouse has been released.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void onMouseUp(object sender, MouseEventArgs e)
		{
			if (myView.VPort.Visible == false || e.Button != MouseButtons.Left)
			{
				return;
			}

			double x, y, trash;
			myView.ConvertScreenToWorldCoords(e.X - myOffset.X, e.Y - myOffset.Y, out x, out y, out trash);

			// An empty pick point means the press did not grab a point, for example in insert
			// mode, so the release places or moves a point there. A grabbed point that was not
			// dragged is left unchanged. Only this path applies data automatically.
			if (myPickPoint.IsEmpty || myDragging)
			{
				setPointCoords(new Point2D(x, y), true);
			}

			myPickPoint = System.Drawing.Point.Empty;
			myOffset = System.Drawing.Point.Empty;
			myDragging = false;
			myView.DisplayerPrimitives.UpdateMode = mySavedMode;
		}

		/// <summary>
		/// Finds the point close to the mouse position.
		/// </summary>
		/// <param name="thePoint">The mouse position.</param>
		/// <returns>The found point.</returns>
		private int findPickedPoint(System.Drawing.Point thePoint)
		{
			int result = -1;
			if (myView != null)
			{
				double tx, ty, tz;
				myView.ConvertScreenToWorldCoords(thePoint.X, thePoint.Y, out tx, out ty, out tz);

				// The pick radius equals the marker diameter, compared squared to avoid a square
				// root. Example: size 0.5 gives a threshold of 0.25. Tiny sizes fall back to
				// 0.0001.
				double x = 0.0001;
				if (myPointSize > x)
				{
					x = myPointSize * myPointSize;
				}

				if (myPoints.Count > 0)
				{
					int index = 0;
					foreach (Point2D p in myPoints)
					{
						double dx = p.X - tx;
						double dy = p.Y - ty;
						if ((dx * dx + dy * dy) < x)
						{
							result = index;
							break;
						}
						index++;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Finds another point close to the mouse position, ignoring the current point.
		/// </summary>
		/// <param name="thePoint">The mouse position.</param>
		/// <returns>The found point.</returns>
		private int findMergedPoint(System.Drawing.Point thePoint)
		{
			int result = -1;
			if (myView != null)
			{
				double tx, ty, tz;
				myView.ConvertScreenToWorldCoords(thePoint.X, thePoint.Y, out tx, out ty, out tz);

				double x = 0.0001;
				if (myPointSize > x)
				{
					x = myPointSize * myPointSize;
				}

				if (myPoints.Count > 0)
				{
					int index = 0;
					foreach (Point2D p in myPoints)
					{
						// The selected point is skipped, so only another point within the radius
						// is reported.
						if (index != myPointIndex)
						{
							double dx = p.X - tx;
							double dy = p.Y - ty;
							if ((dx * dx + dy * dy) < x)
							{
								result = index;
								break;
							}
						}
						index++;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Called if an apply is triggered via other means.
		/// </summary>
		/// <param name="theSender">Sender of the event.</param>
		/// <param name="theArgs">Event arguments.</param>
		protected override void onViewApply(object theSender, System.EventArgs theArgs)
		{
			applyCurrentData ();
		}
		
		/// <summary>
		/// Writes the edited fiducial points, in model coordinates, as the fiducial toolpath of the
		/// chosen phase and tool: the toolpath held so far is replaced by one of the current points.
		/// </summary>
		private void applyCurrentData()
		{
			FormFiducials form = this.OperationView as FormFiducials;
			ToolClass tool = form.Tool;
			// Without a drill of the library there is no fiducial toolpath: the user is told so, and no phase is made for it.
			if (tool == null || tool.DefaultParameterSet == null)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr(Resources.ErrorNoToolsSelected, this));
				return;
			}
			int phaseID = getDestinationPhase(form.Phase);
			if (phaseID == -1)
			{
				return;
			}

			int toolID = myToolModel.FindTool(tool.ClassID, tool.DefaultParameterSet.Diameter);
			if (toolID == -1)
			{
				toolID = myToolModel.CreateTool(tool);
			}

			if (myObjectID != -1)
			{
				IList<int> notDeleted;
				(UILogicController.Document as OccDocument).DeleteObjects(new int[] { myObjectID }, new List<int>(), out notDeleted);
			}

			int toolpathID = -1;
			foreach (Point2D point in myPoints)
			{
				Point2D modelPoint = convertTranslationUiToModel(point);
				if (toolpathID == -1)
				{
					toolpathID = myModel.CreateToolpath(phaseID, toolID, modelPoint.X, modelPoint.Y);
				}
				else
				{
					myModel.AppendToToolpath(toolpathID, modelPoint.X, modelPoint.Y);
				}
			}

			myObjectID = toolpathID;
			form.IsModified = false;
			if (toolpathID != -1 && NewObjectsCreated != null)
			{
				NewObjectsCreated(this, new ObjectCollectionEventArgs(new List<int>(new int[] { toolpathID })));
			}
		}

		/// <summary>
		/// Determines the destination phase, creating a new phase if requested.
		/// </summary>
		/// <returns>The destination phase, or -1 if no phase was selected.</returns>
		private int getDestinationPhase(object theObject)
		{ 
			int phaseID = -1;
			if (theObject is BaseDescriptorObject)
			{
				phaseID = (theObject as BaseDescriptorObject).ID;
			}

			// Non-negative IDs are existing phases and -1 means nothing selected; both are
			// returned unchanged. Only the placeholder -3, which initDataModelObjects inserts as
			// the new-object entry, leads to creating a phase.
			if (phaseID == -1 || phaseID >= 0)
			{
				return phaseID;
			}

			if (phaseID != -3)
			{
				return -1;
			}

			phaseID = myPhaseModel.CreatePhase(Resources.DEF_O_FIDUCIAL_LASER_PHASE, 1, true, true);
			if (phaseID == -1)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr(Resources.STRID_MACHININGFORM_11160, this));
				return -1;
			}

			// Listeners are told about the newly created phase only when creation succeeded.
			if (NewObjectsCreated != null)
			{
				NewObjectsCreated(this, new ObjectCollectionEventArgs(new List<int>(new int[] { phaseID })));
			}

			return phaseID;
		}

		/// <summary>
		/// Does a debug output of the class instance.
		/// </summary>
		/// <returns>String describing the instance.</returns>
		public override string ToString() { return OperationStack.ToString(this); }
	}
}
