/*
 * Lets the user place, drag and remove fiducial drill points on the 2D machining view, and edits
 * the first toolpath in the "Fiducials" project that has no source layer. Starting fills the
 * form's phase and drilling-tool choices, loads that toolpath and its placement offsets, and draws
 * each point as a temporary primitive after converting it from model to view coordinates, which
 * takes mirroring into account. Mouse handlers are attached in resumeOperation and detached in
 * suspendOperation. Clicks append points in insert mode, or pick, drag and move the current point
 * in edit mode, and finished edits go to applyCurrentData. myPoints and myPointPrs are parallel
 * lists, and the cached machine mirroring state is re-read whenever NeedUpdate is set.
 */
namespace GALDELIO.Pritalio.UI
{
   using GALDELIO.Core.IContracts;
   using GALDELIO.Core.IContracts.EventArgs;
   using GALDELIO.Core.OCC.Common;
   using GALDELIO.Core.Utility;
   using GALDELIO.Core.Utility.EventArgs;
   using GALDELIO.Core.UI;
   using GALDELIO.Core.UI.View3D;
   using GALDELIO.Core.ToolLibrary;
   using GALDELIO.Machines.Pritalio;
   using GALDELIO.Pritalio.OCC.Algo;

   using System;
   using System.Windows.Forms;
   using System.Collections.Generic;
   using System.Drawing;

   // ============================================================
   // class: OperationFiducials
   // ============================================================

   ///
   /// <summary>
   ///   Provides the user interface for operations provided by GALDELIO.Pritalio.Module.
   ///   Corresponds with the toolbox items grouped under the category "Operations".
   /// </summary>
   ///
   internal sealed partial class OperationFiducials : OperationTransaction, IObjectsCreator, IObjectsModifier
   { 
      /// <summary>
      /// Sentinel ID for the create-new-phase placeholder. getDestinationPhase turns it into a real
      /// phase and returns InvalidID for any other negative ID.
      /// </summary>
      private const int NewPhase = -101;
      /// <summary>
      /// Name given to the phase that is created when the user picks the placeholder.
      /// </summary>
      private const string PredefinedDestPhaseName = "DrillFiducial";
      ///
      /// <summary>
      /// Constructor of class OperationFiducials
      /// </summary>
	   public OperationFiducials() : base(OSD.CAP_FIDUCIAL)
      { 
         // Nothing is edited until startOperation finds a fiducial toolpath.
         myObjectID = BaseModel.InvalidID;
         myHilightColor = Color.White;

         // The form's events are wired before it becomes the operation view, so mode, point,
         // removal and tool changes all reach the handlers below.
         FormFiducials fiducialsView = new FormFiducials();
         fiducialsView.ModeChanged += onModeChanged;
         fiducialsView.SetPoint    += onSetPoint;
         fiducialsView.RemovePoint += onRemovePoint;
         fiducialsView.ToolChanged += onToolChanged;
         
         OperationView = fiducialsView;

         // If the current document is not an OccDocument, the models start with a null document
         // until onDocumentSet supplies one.
         OccDocument doc = UILogicController.Document as OccDocument;
         myPhaseModel   = new PhaseModel(doc);
         myToolModel    = new ToolModel(doc);
         myModel        = new ToolpathModelExt(doc);
         
         // Keeps the three models bound to the current document, and re-projects the points when
         // the machine's mirroring changes.
         UILogicController.Instance.DocumentSet += onDocumentSet;
         UILogicController.InstanceRP.MachiningDisplay.MirrorStateChanged += onMirroringChanged;

         // The same delegate instances are added in resumeOperation and removed in
         // suspendOperation.
         myMouseDownHandler = onMouseDown;
         myMouseUpHandler   = onMouseUp;
         myMouseMoveHandler = onMouseMove;

         // myPoints holds view coordinates and myPointPrs holds the matching primitive IDs at the
         // same indexes. An index of -1 means no point is current.
         myPoints = new List<Point2D>();
         myPointPrs = new List<int>();
         myPointIndex = -1;

         // Setting NeedUpdate makes the first coordinate conversion read the mirroring state, home
         // position and axis from the machine.
         myMachineData = new MachineData();
         myMachineData.NeedUpdate = true;
      }

      /// <summary>
      /// A null argument, or a document that is not an OccDocument, clears the document of all
      /// three models.
      /// </summary>
      void onDocumentSet(object sender, DocumentEventArgs args)
      {
         OccDocument doc = null;
         if (args != null)
         {
            doc = args.Document as OccDocument;
         }
         myPhaseModel.Document = doc;
         myToolModel.Document = doc;
         myModel.Document = doc;
      }

      /// <summary>
      /// Determines whether the operation is ready to be started or not. It is only
      /// used to show an error message box if the machine is not connected.
      /// </summary>
      /// <returns>
      /// True if the machine is connected, false otherwise.
      /// </returns>
      public override bool IsReadyToStart()
      {
         MachineLogicController machineController = UILogicController.InstanceRP.MachineController;
         
         bool isMachineConnected = machineController.IsMachineConnected;
         
         // Only a notice is posted. The false return keeps the operation from starting.
         if(!isMachineConnected)
         {
           UILogicController.MessageController.AddMessage( MSG_TYPE.MSG_TYPE_NOTICE
                                                         , TranslationController.tr("MSG_MACHINE_IS_NOT_CONNECTED", this));
         }
         
         return isMachineConnected;
      }
      
      /// <summary>
      /// Returns true only when the other operation is the contouring operation. Every other ID
      /// gives false.
      /// </summary>
      public override bool IsValid(int theOtherOperationID)
      {
         return theOtherOperationID == OSD.CAP_CONTOURING;
      }

      /// <summary>
      /// Starts the operation after initializing all necessary values.
      /// </summary>
      protected override void startOperation()
      {
         // Look for translation model (machining display)
         myView = OperationUtilities.GetMachiningView();
         
         // Saved because onMouseDown switches the update mode to temporary while a point is
         // dragged, and onMouseUp restores this value.
         mySavedMode = myView.DisplayerPrimitives.UpdateMode;
         // Starting color and size come from preferences. onToolChanged later replaces them with
         // the selected tool's color and diameter.
         myPointColor = Color.Green;
         myPointSize = UILogicController.PreferencesController.GetDoubleValue(null, RGBA.PATH_FID_SIZE);

         // The phase and tool lists must be filled before displayObjectData selects the toolpath's
         // phase and tool in them.
         initDataModelObjects();
         int fiducialToolpath = findFiducialToolpath();
         displayObjectData(fiducialToolpath, true);

         // The 2D machine tab is opened and activated before resumeOperation, so the mouse
         // handlers and the drawn points land on a visible view.
         TabWindow window = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;
         if (!window.IsOpen)
         {
            window.Open();
         }
         window.Activate();

         resumeOperation();

         this.OperationView.ShowView( UILogicController.MainFrame );
      }

      protected override void abortOperation()
      {
      }

      protected override void commitOperation()
      {
      }

      /// <summary>
      /// Stops the operation.
      /// </summary>
      protected override void stopOperation()
      {
         suspendOperation();
      }

      /// <summary>
      /// Attaches the mouse handlers to the machining view and displays the toolpath.
      /// </summary>
      protected override void resumeOperation()
      {
         // Forces the next conversion to re-read the machine's mirroring, because it may have
         // changed while the operation was suspended.
         myMachineData.NeedUpdate = true;
         if (myView != null)
         {
            myView.ActivateExternalPointClickedHandler(true);
            myView.VPort.MouseDown += myMouseDownHandler;
            myView.VPort.MouseMove += myMouseMoveHandler;
            myView.VPort.MouseUp   += myMouseUpHandler;
            // Clears any point grabbed before the operation was suspended, so the next mouse-up is
            // treated as a plain click.
            myPickPoint = Point.Empty;
         }
         displayToolpath();
      }

      /// <summary>
      /// Erases the toolpath and detaches the mouse handlers from the machining view.
      /// </summary>
      protected override void suspendOperation()
      {
         // The temporary points are removed and the stored toolpath is redisplayed before the
         // handlers are detached.
         eraseToolpath();
         if (myView != null)
         {
            myView.VPort.MouseDown -= myMouseDownHandler;
            myView.VPort.MouseMove -= myMouseMoveHandler;
            myView.VPort.MouseUp   -= myMouseUpHandler;
            myView.ActivateExternalPointClickedHandler(false);
         }
      }

      /// <summary>
      /// Returns the first toolpath in the Fiducials project whose source layer is InvalidID.
      /// Returns InvalidID if the project is missing, has no toolpaths, or has none without a
      /// source layer.
      /// </summary>
      private int findFiducialToolpath()
      {
         int result = BaseModel.InvalidID;

         int fidProject = findFiducialGroup();
         if (fidProject != BaseModel.InvalidID)
         {
            IList<int> tps = myModel.GetToolpaths(fidProject);
            if (tps != null && tps.Count > 0)
            {
               foreach (int tp in tps)
               {
                  if (myModel.GetSourceLayer(tp) == BaseModel.InvalidID)
                  {
                     result = tp;
                     break;
                  }
               }
            }
         }

         return result;
      }
      /// <summary>
      /// Returns the ID of the first project whose name exactly equals FiducialGroupName, or
      /// InvalidID if there is none.
      /// </summary>
      private int findFiducialGroup()
      {
         int result = BaseModel.InvalidID;

         IList<BaseDescriptorObject> tpGroups = OperationUtilities.GetToolpathProjects();
         foreach (BaseDescriptorObject tpGroup in tpGroups)
         {
            if (tpGroup.Name == FiducialGroupName)
            {
               result = tpGroup.ID;
               break;
            }
         }

         return result;
      }
      /// <summary>
      /// Copies the X/Y offsets of the first non-empty project that is not the fiducial project, so
      /// new points line up with placed work. With no such project, the offsets are those of a
      /// fresh PlacementData.
      /// </summary>
      private PlacementData getDefaultPlacement()
      {
         PlacementData result = new PlacementData();
         PlacementController placementController = UILogicController.InstanceRP.PlacementController;

         IList<BaseDescriptorObject> tpGroups = OperationUtilities.GetToolpathProjects();
         foreach (BaseDescriptorObject tpGroup in tpGroups)
         {
            if (!placementController.IsProjectEmpty(tpGroup.ID) && tpGroup.Name != FiducialGroupName)
            {
               PlacementData pldata = placementController.GetCurrentPlacement(tpGroup.ID);
               result.OffsetX = pldata.OffsetX;
               result.OffsetY = pldata.OffsetY;
               break;
            }
         }
         return result;
      }

      /// <summary>
      /// Initializes all necessary data models of the user interface.
      /// </summary>
      private void initDataModelObjects()
      {
         // Relies on the constructor having set a FormFiducials as OperationView.
         FormFiducials formFiducials = OperationView as FormFiducials;

         // Only phases with Pritalio technology become destination choices.
         IList<PhaseDescriptorObject> phases = myPhaseModel.GetPhases(true);
         List<PhaseDescriptorObject> destPhases = new List<PhaseDescriptorObject>();
         foreach(PhaseDescriptorObject ph in phases)
         {
            if (ph.Technology == Technology.TECHNOLOGY_PRITALIO)
            {
               destPhases.Add(ph);
            }
         }
         // The array always holds at least one entry. When no Pritalio phase exists, its only
         // entry is the create-new-phase placeholder.
         int phaseCount = 1;
         if (destPhases.Count > 0)
         {
            phaseCount = destPhases.Count;
         }
         // With three Pritalio phases the array has three entries. With none, it holds only the
         // NewPhase placeholder, labelled with the translated create-new-phase text.
         BaseDescriptorObject[] destPhaseArray = new BaseDescriptorObject[phaseCount];
         if (destPhases.Count > 0)
         {
            int idx = 0;
            foreach (PhaseDescriptorObject ph in destPhases)
            {
               destPhaseArray[idx++] = ph;
            }
         }
         else
         {
            destPhaseArray[0] = new BaseDescriptorObject(NewPhase, TranslationController.tr("IT_CREATE_NEW_PHASE", this));
         }
         formFiducials.InitPhaseObjects(destPhaseArray);

         // Only drilling tools from the library are offered.
         List<ToolClass> toolClasses = new List<ToolClass>();
         foreach (ToolClass tc in OperationTools.LibraryTools)
         {
            if (isAcceptableToolType(tc.Type))
            {
               toolClasses.Add(tc);
            }
         }

         formFiducials.InitToolObjects(toolClasses);
      }

      private bool isAcceptableToolType(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theType)
      {
         return theType == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.TOOL_DRILLING;
      }

      /// <summary>
      /// Displays all data of the passed model object, fills up all input
      /// fields of the view, and fills up the data model of the view.
      /// </summary>
      /// <param name="theObjectID">
      /// Model object.
      /// </param>
      /// <param name="theInitialize">
      /// True, if this method is called after starting this operation, false, if
      /// this method is called after editing this object in the document tree.
      /// </param>
      private void displayObjectData(int theObjectID, bool theInitialize)
      {
         // The placement is reset first, so a stale offset never carries over to another toolpath.
         myObjectID = theObjectID;
         myPlacement = new PlacementData();

         FormFiducials formFiducials = OperationView as FormFiducials;

         if (theInitialize)
         {
            formFiducials.InitDefaults();
         }

         if (myObjectID != BaseModel.InvalidID)
         {
            if (theInitialize)
            {
               // An existing toolpath opens in edit mode on start, so its first point becomes
               // current.
               formFiducials.InsertMode = false;
            }

            int phaseID = myPhaseModel.GetPhaseOfToolpath(myObjectID);
            if (phaseID != BaseModel.InvalidID)
            {
               formFiducials.Phase = new PhaseDescriptorObject(phaseID);
            }

            int toolID = myModel.GetTool(myObjectID);
            if (toolID != BaseModel.InvalidID)
            {
               formFiducials.SetCurrentTool(myToolModel.GetClassID(toolID));
            }

            // The toolpath's own project placement supplies the offsets used by both coordinate
            // conversions.
            int tpGroupID = myModel.GetGroup(myObjectID);
            myPlacement = UILogicController.InstanceRP.PlacementController.GetCurrentPlacement(tpGroupID);
         }
         else
         {
            // With no fiducial toolpath yet, points are offset like the first placed project.
            myPlacement = getDefaultPlacement();
         }


         if (theInitialize)
         {
            // Applies the selected tool's color and diameter to the point markers.
            onToolChanged(this, System.EventArgs.Empty);
         }
         // Loading data is not a user change, so the modified flag is cleared last.
         formFiducials.IsModified = false;
      }

      /// <summary>
      /// Displays the toolpath of the hole group.
      /// </summary>
      private void displayToolpath()
      {
         // Rebuilds both parallel lists from the model. If the stored toolpath is shown, it is
         // hidden so the editable temporary points replace it, and isDisplayed records that
         // eraseToolpath must show it again.
         myPoints.Clear();
         myPointPrs.Clear();
         isDisplayed = false;

         bool updateContext = false;

         if (myObjectID != BaseModel.InvalidID)
         {
            if (myView != null)
            {
               isDisplayed = myView.IsDisplayed(myObjectID);
               if (isDisplayed)
               {
                  myView.EraseObjects(new List<int>(new int[] { myObjectID }));
                  updateContext = true;
               }
            }

            IList<Point2D> points = myModel.GetToolpathPoints(myObjectID);

            if (points != null && points.Count > 0)
            {
               foreach (Point2D point in points)
               {
                  // Model points become view coordinates, which include placement offsets and
                  // mirroring.
                  myPoints.Add(convertTranslationModelToUi(point));
               }
            }
         }

         if (myPoints.Count > 0 && myView != null)
         {
            foreach (Point2D point in myPoints)
            {
               // Every primitive is created before any point is drawn, so myPointPrs[i] exists for
               // each myPoints[i].
               int pr = myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.PRIMITIVE_TYPE_POINT);
               myPointPrs.Add(pr);
            }
            for (int i = 0; i < myPoints.Count; i++)
            {
               displayPoint(i, false, false);
            }
            // Drawing is batched, so the view updates only once at the end.
            updateContext = true;
         }

         if (updateContext && myView != null)
         {
            myView.UpdateView();
         }
         
         // Picks the current point for the form's mode: the first point in edit mode, none in
         // insert mode.
         onModeChanged(this, System.EventArgs.Empty);
      }

      /// <summary>
      /// Erases the hole toolpath from the view.
      /// </summary>
      private void eraseToolpath()
      {
         // Removes every temporary primitive and clears both lists. If displayToolpath had hidden
         // the stored toolpath, it is shown again.
         bool updateContext = false;

         if (myPointPrs.Count > 0 && myView != null)
         {
            foreach (int pr in myPointPrs)
            {
               myView.DisplayerPrimitives.RemoveTemporary(pr);
            }
            updateContext = true;
         }

         myPoints.Clear();
         myPointPrs.Clear();

         if (isDisplayed && myView != null)
         {
            myView.Display(new List<int>( new int[] { myObjectID } ), -1, Color.Empty, null);
            updateContext = true;
         }

         if (updateContext && myView != null)
         {
            myView.UpdateView();
         }
         isDisplayed = false;
      }

      /// <summary>
      /// Out-of-range indexes do nothing. An invalid point is erased instead of drawn, and the
      /// marker's radius is half of myPointSize. Passing theUpdate as false lets callers redraw
      /// many points and refresh once.
      /// </summary>
      private void displayPoint(int thePointIndex, bool theHilighted, bool theUpdate)
      {
         if (myView != null)
         {
            if (thePointIndex >= 0 && thePointIndex < myPoints.Count)
            {
               int pr = myPointPrs[thePointIndex];
               Point2D point = myPoints[thePointIndex];
               if (point.IsValid())
               {
                  IList<double> pointArg = new List<double>(new double[] {point.X, point.Y, myPointSize / 2.0});
                  myView.DisplayerPrimitives.DisplayTemporary(pr, pointArg, theHilighted ? myHilightColor : myPointColor );
               }
               else
               {
                  myView.DisplayerPrimitives.EraseTemporary(pr);
               }

               if (theUpdate)
               {
                  myView.DisplayerPrimitives.UpdateTemporaryContext();
               }
            }
         }
      }

      /// <summary>
      /// Draws the old current point unhighlighted, then selects the new one and highlights it. An
      /// out-of-range index, such as -1, leaves no current point, and the form receives null.
      /// </summary>
      private void setCurrentPoint(int thePointIndex)
      {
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
         (OperationView as FormFiducials).FiducialPoint = point;

         if (myPointIndex != -1)
         {
            displayPoint(myPointIndex, true, true);
         }
      }

      /// <summary>
      /// In insert mode the point is appended with a new primitive. In edit mode the current point
      /// object is moved in place and handed back to the form. Drags pass theAutoApply as false, so
      /// data is applied only when the mouse is released.
      /// </summary>
      private void setPointCoords(Point2D thePoint, bool theAutoApply)
      {
         FormFiducials formFiducials = OperationView as FormFiducials;

         if (formFiducials.InsertMode)
         {
            myPoints.Add(thePoint);
            if (myView != null)
            {
               int pr = myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.PRIMITIVE_TYPE_POINT);
               myPointPrs.Add(pr);
            }
            displayPoint(myPoints.Count - 1, false, true);
         }
         else
         {
            if (myPointIndex >= 0 && myPointIndex < myPoints.Count)
            {
               Point2D point = myPoints[myPointIndex];
               point.SetCoords( thePoint.X, thePoint.Y );
               displayPoint(myPointIndex, true, true);
               formFiducials.FiducialPoint = point;
            }
         }
         formFiducials.IsModified = true;
         if (theAutoApply)
         {
            applyCurrentData();
         }
      }

      /// <summary>
      /// Example: mirrored about the ordinate with home Y=50, model point (10,20) and offsets (5,3)
      /// gives y=100-20=80, then (10,80)+(5,-3)=(15,77). Without mirroring, or without a valid home
      /// position, the result is (10,20)+(5,3)=(15,23).
      /// </summary>
      private Point2D convertTranslationModelToUi(Point2D thePoint)
      {
         Point2D result = new Point2D(thePoint);
         if (myMachineData.NeedUpdate)
         {
             myMachineData.IsMirror = PlacementController.IsMachineMirrored();
             myMachineData.HomePosition = PlacementController.GetHomePosition();
             myMachineData.MirrorAxis = UILogicController.InstanceRP.MachineController.Pritalio.MirroringAxis;
             myMachineData.NeedUpdate = false;
         }
         if (myMachineData.IsMirror && myMachineData.HomePosition != null && myMachineData.HomePosition.IsValid())
         {
             if (myMachineData.MirrorAxis == MirroringAxisType.AXIS_ORDINATE)
             {
                 result = new Point2D(result.X, 2.0 * myMachineData.HomePosition.Y - result.Y);
                 result += new Point2D(myPlacement.OffsetX, -myPlacement.OffsetY);
             }
             else
             {
                 result = new Point2D(2.0 * myMachineData.HomePosition.X - result.X, result.Y);
                 result += new Point2D(-myPlacement.OffsetX, myPlacement.OffsetY);
             }
         }
         else
         {
            result += new Point2D(myPlacement.OffsetX, myPlacement.OffsetY);
         }
         return result;
      }

      /// <summary>
      /// Undoes convertTranslationModelToUi in reverse order. Example, same data:
      /// (15,77)-(5,-3)=(10,80), and y=100-80=20 gives (10,20).
      /// </summary>
      private Point2D convertTranslationUiToModel(Point2D thePoint)
      {
         Point2D result = new Point2D(thePoint);
         if (myMachineData.NeedUpdate)
         {
             myMachineData.IsMirror = PlacementController.IsMachineMirrored();
             myMachineData.HomePosition = PlacementController.GetHomePosition();
             myMachineData.MirrorAxis = UILogicController.InstanceRP.MachineController.Pritalio.MirroringAxis;
             myMachineData.NeedUpdate = false;
         }
         if (myMachineData.IsMirror && myMachineData.HomePosition != null && myMachineData.HomePosition.IsValid())
         {
             if (myMachineData.MirrorAxis == MirroringAxisType.AXIS_ORDINATE)
             {
                 result -= new Point2D(myPlacement.OffsetX, -myPlacement.OffsetY);
                 result = new Point2D(result.X, 2.0 * myMachineData.HomePosition.Y - result.Y);
             }
             else
             {
                 result -= new Point2D(-myPlacement.OffsetX, myPlacement.OffsetY);
                 result = new Point2D(2.0 * myMachineData.HomePosition.X - result.X, result.Y);
             }
         }
         else
         {
            result -= new Point2D(myPlacement.OffsetX, myPlacement.OffsetY);
         }
         return result;
      }

      /// <summary>
      /// Runs only while the operation is running and points exist. Each point is converted back to
      /// model coordinates with the cached, old mirroring state. If the cache was already stale,
      /// the point is kept as is. NeedUpdate is then set so the forward conversion reads the new
      /// state.
      /// </summary>
      private void onMirroringChanged(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
      {
         if (IsRunning() && myPoints.Count > 0)
         {
            if (myView != null)
            {
               isDisplayed = myView.IsDisplayed(myObjectID);
               if (isDisplayed)
               {
                  myView.EraseObjects(new List<int>(new int[] { myObjectID }));
               }
            }

            IList<Point2D> tmpPoints = new List<Point2D>();
            foreach(Point2D point in myPoints)
            {
                if (!myMachineData.NeedUpdate)
                {
                    tmpPoints.Add(convertTranslationUiToModel(point));
                }
                else
                {
                    tmpPoints.Add(point);
                }
            }
            myMachineData.NeedUpdate = true;
            myPoints.Clear();
            foreach (Point2D point in tmpPoints)
            {
               myPoints.Add(convertTranslationModelToUi(point));
            }

            if (myView != null)
            {
               for (int i = 0; i < myPoints.Count; i++)
               {
                  displayPoint(i, false, false);
               }
               myView.DisplayerPrimitives.UpdateTemporaryContext();
            }

            // Re-selecting the same index refreshes the highlight and the form's coordinates for
            // the moved point.
            setCurrentPoint(myPointIndex);
         }
      }

      /// <summary>
      /// No selected tool leaves the color and size unchanged. Without a default parameter set,
      /// only the color changes. All points are redrawn, and the current point stays highlighted.
      /// </summary>
      private void onToolChanged(object sender, System.EventArgs e)
      {
         ToolClass toolClass = (OperationView as FormFiducials).Tool;
         if (toolClass != null)
         {
            myPointColor = toolClass.Color;
            if (toolClass.DefaultParameterSet != null)
            {
                myPointSize = toolClass.DefaultParameterSet.Diameter;
            }

            if (myView != null)
            {
               for (int i = 0; i < myPoints.Count; i++)
               {
                  displayPoint(i, i == myPointIndex, false);
               }
               myView.DisplayerPrimitives.UpdateTemporaryContext();
            }
         }
      }

      /// <summary>
      /// Insert mode clears the current point. Edit mode selects the first point if there is one.
      /// </summary>
      private void onModeChanged(object sender, System.EventArgs e)
      {
         bool insertMode = (OperationView as FormFiducials).InsertMode;

         int point = -1;
         if (!insertMode && myPoints.Count > 0)
         {
            point = 0;
         }

         setCurrentPoint(point);
      }

      /// <summary>
      /// Takes the coordinates typed into the form and applies them immediately.
      /// </summary>
      private void onSetPoint(object sender, System.EventArgs e)
      {
         setPointCoords((OperationView as FormFiducials).FiducialPoint, true);
      }

      /// <summary>
      /// Removes the current point and its primitive at the same index, then selects the point that
      /// moved into that index, or the previous one if the last was removed. Example: with three
      /// points, removing index 2 selects index 1. Removing the only point switches to insert mode.
      /// </summary>
      private void onRemovePoint(object sender, System.EventArgs e)
      {
         if (myPointIndex >= 0 && myPointIndex < myPoints.Count)
         {
            FormFiducials formFiducials = OperationView as FormFiducials;

            int index = myPointIndex;
            myPoints.RemoveAt(myPointIndex);
            if (myView != null)
            {
               int pr = myPointPrs[myPointIndex];
               myView.DisplayerPrimitives.RemoveTemporary(pr);
               myView.DisplayerPrimitives.UpdateTemporaryContext();
               myPointPrs.RemoveAt(myPointIndex);
            }

            // Reset before setCurrentPoint so it does not try to unhighlight the removed index.
            myPointIndex = -1;
            if (myPoints.Count > 0)
            {
               if (index >= myPoints.Count)
               {
                  index--;
               }
               setCurrentPoint( index );
            }
            else
            {
               formFiducials.InsertMode = true;
            }
            formFiducials.IsModified = true;
            applyCurrentData();
         }
      }

      /// <summary>
      /// In edit mode, a left click near a point makes it current, records the cursor's pixel
      /// offset from that point so a drag keeps the grab position, and switches to temporary update
      /// mode. A click away from every point, or any click in insert mode, leaves myPickPoint
      /// empty, so onMouseUp treats it as setting a point.
      /// </summary>
      private void onMouseDown(object sender, MouseEventArgs e)
      {
         if (myView.VPort.Visible && e.Button == MouseButtons.Left)
         {
            myPickPoint = Point.Empty;
            myOffset = Point.Empty;
            int idx = findPickedPoint(e.Location);
            if (idx >= 0)
            {
               FormFiducials formFiducials = OperationView as FormFiducials;
               if (!formFiducials.InsertMode)
               {
                  if (idx != myPointIndex)
                  {
                     setCurrentPoint(idx);
                  }
                  Point2D point = myPoints[myPointIndex];
                  int screenX, screenY;
                  myView.ConvertWorldToScreenCoords(point.X, point.Y, 0.0, out screenX, out screenY);
                  myPickPoint = e.Location;
                  myOffset.X = myPickPoint.X - screenX;
                  myOffset.Y = myPickPoint.Y - screenY;
                  myView.DisplayerPrimitives.UpdateMode = ViewUpdateMode.MODE_TEMPORARY;
               }
            }
            myDragging = false;
         }
      }

      /// <summary>
      /// Drags only after a point was grabbed with the left button. Any pixel change counts as a
      /// drag, and the point follows the cursor minus the grab offset without being applied.
      /// </summary>
      private void onMouseMove(object sender, MouseEventArgs e)
      {
         if (myView.VPort.Visible && e.Button == MouseButtons.Left && !myPickPoint.IsEmpty )
         {
            if (myPickPoint.X != e.X || myPickPoint.Y != e.Y)
            {
               myDragging = true;
               double x;
               double y;
               double z;
               myView.ConvertScreenToWorldCoords(e.X - myOffset.X, e.Y - myOffset.Y, out x, out y, out z);
               setPointCoords(new Point2D(x, y), false);
            }
         }
      }
      
      /// <summary>
      /// A plain click, with no grabbed point, sets a point at the cursor. A drag is applied at its
      /// final position. Clicking a point without moving only selects it. In every case the grab
      /// state is cleared and the update mode is restored.
      /// </summary>
      private void onMouseUp(object sender, MouseEventArgs e)
      {
         if (myView.VPort.Visible && e.Button == MouseButtons.Left )
         {
            double x;
            double y;
            double z;
            myView.ConvertScreenToWorldCoords(e.X - myOffset.X, e.Y - myOffset.Y, out x, out y, out z);
            if (myPickPoint.IsEmpty || myDragging)
            {
               setPointCoords(new Point2D(x, y), true);
            }
            myPickPoint = Point.Empty;
            myOffset = Point.Empty;
            myDragging = false;
            myView.DisplayerPrimitives.UpdateMode = mySavedMode;
         }
      }

      /// <summary>
      /// Returns the first point in list order, not the nearest, whose squared world distance is
      /// below myPointSize squared. A marker of size 0.5 thus catches clicks within 0.5 units.
      /// Sizes of 0.0001 or less keep the 0.0001 threshold.
      /// </summary>
      private int findPickedPoint(Point thePoint)
      {
         int result = -1;
         if (myView != null)
         {
            double x, y, z;
            myView.ConvertScreenToWorldCoords(thePoint.X, thePoint.Y, out x, out y, out z);
            double sqDistToBeat = 0.0001;
            if (myPointSize > sqDistToBeat)
            {
               sqDistToBeat = myPointSize * myPointSize;
            }
            if (myPoints.Count > 0)
            {
               int idx = 0;
               foreach(Point2D point in myPoints)
               {
                  double sdist = (point.X - x) * (point.X - x) + (point.Y - y) * (point.Y - y);
                  if (sdist < sqDistToBeat)
                  {
                     result = idx;
                     break;
                  }
                  idx++;
               }
            }
         }
         return result;
      }

      /// <summary>
      /// Same test as findPickedPoint, but skips the current point.
      /// </summary>
      private int findMergedPoint(Point thePoint)
      {
         int result = -1;
         if (myView != null)
         {
            double x, y, z;
            myView.ConvertScreenToWorldCoords(thePoint.X, thePoint.Y, out x, out y, out z);
            double sqDistToBeat = 0.0001;
            if (myPointSize > sqDistToBeat)
            {
               sqDistToBeat = myPointSize * myPointSize;
            }
            if (myPoints.Count > 0)
            {
               int idx = 0;
               foreach(Point2D point in myPoints)
               {
                  if (idx != myPointIndex)
                  {
                     double sdist = (point.X - x) * (point.X - x) + (point.Y - y) * (point.Y - y);
                     if (sdist < sqDistToBeat)
                     {
                        result = idx;
                        break;
                     }
                  }
                  idx++;
               }
            }
         }
         return result;
      }

      /// <summary>
      /// Determines whether input and/or data changed during the operation, applyes the
      /// transaction, and displays the resulting toolpath.
      /// </summary>
      /// <param name="theSender">
      /// Event sender (view).
      /// </param>
      /// <param name="theArgs">
      /// Event args.
      /// </param>
      protected override void onViewApply(object theSender, System.EventArgs theArgs)
      {
         applyCurrentData();
      }

      /// <summary>
      /// Example: a descriptor with ID 7 yields 7, and a null or non-descriptor object yields
      /// InvalidID. NewPhase creates the predefined phase and reports it through NewObjectsCreated.
      /// Other negative IDs yield InvalidID.
      /// </summary>
      private int getDestinationPhase(object theObject)
      {
         int result = BaseModel.InvalidID;
         if (theObject != null && theObject is BaseDescriptorObject)
         {
            result = (theObject as BaseDescriptorObject).ID;
         }

         if (result == BaseModel.InvalidID || result >= 0)
         {
            return result;
         }

         if (result == NewPhase)
         {
            // The NewPhase placeholder is offered only when no Pritalio phase exists. Choosing it
            // creates a real phase, and listeners are told about the new object.
            result = myPhaseModel.CreatePhase(PredefinedDestPhaseName, Technology.TECHNOLOGY_PRITALIO, true, true);
            // If phase creation fails, an error is posted and no phase is returned.
            if (result == BaseModel.InvalidID)
            {
               UILogicController.MessageController.AddMessage( MSG_TYPE.MSG_TYPE_ERROR
                                                             , TranslationController.tr("MSG_FAILED_TO_CREATE_PHASE", this));
               return BaseModel.InvalidID;
            }
            if (NewObjectsCreated != null)
            {
               NewObjectsCreated(this, new ObjectCollectionEventArgs(new int[] { result }));
            }
            return result;
         }
         return BaseModel.InvalidID;
      }
      
      public override string ToString()
      {
          // The text comes from OperationStack rather than from this class.
          return OperationStack.ToString(this);
      }

      #region Fiducials

      /// <summary>
      /// FiducialGroupName is used both to find the editable toolpath and to exclude that project
      /// when default offsets are chosen.
      /// </summary>
      public static string FiducialGroupName = "Fiducials";  // Predefined translation model (machining display) fiducial project name
      #endregion

      #region IObjectsCreator Members
      /// <summary>
      /// Occurs if object(s) have been created.
      /// </summary>
      public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
      #endregion

      #region IObjectsModifier Members
      /// <summary>
      /// Occurs if object(s) have been modified.
      /// </summary>
      public event EventHandler<ObjectModifiedEventArgs> ObjectsModified; //not used until now.
      #endregion

      #region Attributes
      // Client objects
      private PhaseModel myPhaseModel;
      /// <summary>
      /// Resolves the class ID of the toolpath's tool, so the form can select it.
      /// </summary>
      private ToolModel myToolModel;
      /// <summary>
      /// Supplies and locates the fiducial toolpath, its points, tool, group and source layer.
      /// </summary>
      private ToolpathModelExt myModel;

      /// <summary>
      /// ID of the toolpath being edited, or InvalidID when there is none.
      /// </summary>
      private int myObjectID;
      /// <summary>
      /// Offsets added by convertTranslationModelToUi and removed by convertTranslationUiToModel.
      /// </summary>
      private PlacementData myPlacement;
      
      // User interface fiducial data
      private IList<Point2D> myPoints;
      /// <summary>
      /// Primitive IDs matching myPoints index for index.
      /// </summary>
      private IList<int> myPointPrs;
      /// <summary>
      /// Index of the current point, or -1.
      /// </summary>
      private int myPointIndex;
      /// <summary>
      /// Unhighlighted marker color. The current point uses myHilightColor.
      /// </summary>
      private Color myPointColor;
      /// <summary>
      /// Marker diameter, which is also the pick distance in findPickedPoint.
      /// </summary>
      private double myPointSize;
      private Color myHilightColor;
      /// <summary>
      /// True when the stored toolpath was hidden and must be shown again on erase.
      /// </summary>
      private bool isDisplayed;
      // Translation model (machining display) related parameters
      private ViewController myView;
      /// <summary>
      /// Kept so the same instances can be detached in suspendOperation.
      /// </summary>
      private MouseEventHandler myMouseDownHandler;
      private MouseEventHandler myMouseUpHandler;
      private MouseEventHandler myMouseMoveHandler;
      /// <summary>
      /// Update mode to restore when a drag ends.
      /// </summary>
      private ViewUpdateMode mySavedMode;
      /// <summary>
      /// Set once the mouse moves after a point was grabbed.
      /// </summary>
      private bool myDragging;
      /// <summary>
      /// Screen position where a point was grabbed. Empty means nothing is grabbed.
      /// </summary>
      private Point myPickPoint;
      /// <summary>
      /// Pixel offset between the cursor and the grabbed point's screen position.
      /// </summary>
      private Point myOffset;

      /// <summary>
      /// Cached machine mirroring state that both conversions read. NeedUpdate makes the next
      /// conversion refresh it.
      /// </summary>
      private struct MachineData
      {
         public bool NeedUpdate;
         public bool IsMirror;
         public Point2D HomePosition;
         public MirroringAxisType MirrorAxis;
      };
      /// <summary>
      /// Held as a struct field and changed in place, so each conversion sees the refreshed cache.
      /// </summary>
      private MachineData myMachineData;
      #endregion
   }
}
