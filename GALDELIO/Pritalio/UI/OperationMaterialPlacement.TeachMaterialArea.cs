/*
 * Lets the user teach where a rectangular material sheet lies on the machine table and stores that
 * position together with the material surface level. startOperation checks the machine and
 * material, backs up the current region and placement, shows the dialog and then blocks in a
 * message-pumping loop until something sets the dialog result. While the operation runs, HeadMoved
 * info events keep myActualPosition current. The corner and surface-level handlers read that
 * position and turn two corners into a rotated, possibly mirrored rectangle with
 * computeRectangleByPointsAndSize and MirrorMaterialAreaIfNeeded, then push the matching project
 * placement. onViewOk saves the settings, the preferences and the placement, while cancel and
 * close restore the backups; resumeOperation and suspendOperation form a pair that saves and
 * restores joystick, mouse-mover and cover-monitoring states.
 */
#region

using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CAAManager.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Pritalio.OCC.Algo;

#endregion

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Operation for material placement in machining
  /// </summary>
  public class OperationMaterialPlacement : OperationTransaction, IParameterizable
  {
    #region private members

    internal const double MaxMaterialThickness2D_mm = 3.5;

    /// <summary>
    /// Default surface thickness
    /// </summary>
    private const double myDefaultSurfaceThickness_mm = 0.018;

    /// <summary>
    /// Default Underlay Plate Thickness
    /// </summary>
    private const double myDefaultUnderlayPlateThickness_mm = 2.0;

    /// <summary>
    /// Default Material Thickness
    /// </summary>
    private const double myDefaultMaterialThickness_mm = 1.55;

    /// <summary>
    /// Default MKHP Thickness 
    /// </summary>
    private const double myDefaultMKHPThickness_mm = 6.0;

    /// <summary>
    /// Machine and device controllers, fetched in startOperation rather than in the constructor, so
    /// every handler that runs before the operation starts would find them null.
    /// </summary>
    MachineLogicController myMachine;
    PritalioController myPritalio;

    FormMaterialPlacement myDialog;
    GALDELIOToolLibrary myToolLibrary;

    /// <summary>
    /// Region and placement captured in startOperation; onViewCancel and onViewClose write them
    /// back so that an abandoned teach leaves the machine and project unchanged.
    /// </summary>
    Polyline2D myBackUpArea;
    PlacementData myBackPlacement;

    /// <summary>
    /// Last machine head position reported by a HeadMoved info event; the corner handlers use it as
    /// the point being taught, and the auto-move helpers overwrite it with their target.
    /// </summary>
    Point3D myActualPosition = new Point3D();

    /// <summary>
    /// Reset in UpdateDialogData and set in askForAutoMoveForSurfaceLevel whether or not the user
    /// accepted the move.
    /// </summary>
    bool myIsAskedForSurfaceLevel;
    /// <summary>
    /// Cover-monitoring state saved in resumeOperation and written back in suspendOperation.
    /// </summary>
    bool myOldCoverMonitoring = false;

    /// <summary>
    /// Only DepthProcessMode.Parallel makes checkNewZValue check and move; the constructor sets
    /// ParallelCalibratedDrill.
    /// </summary>
    DepthProcessMode myProcessMode;

    /// <summary>
    /// Collects objects passed through SetParameter; startOperation switches to production view
    /// mode when a last parameter exists.
    /// </summary>
    OperationParametersContainer myParameters;

    /// <summary>
    /// States of the mouse mover and of manual (joystick) movement before resumeOperation forced
    /// them on, restored in suspendOperation.
    /// </summary>
    bool myWasMouseMoverActive;
    bool myWasJoystickActive;

    /// <summary>
    /// Delegates created once in the constructor so that the -= in stopOperation, abortOperation
    /// and commitOperation removes the same instances that startOperation added.
    /// </summary>
    EventHandler<CancelEventArgs> myMachineMovingDownHandler;
    EventHandler myToolDeeperThanPenUpHandler;
    EventHandler<Core.Client.InfoEventArgs> myPritalioInfoHandler;

    /// <summary>
    /// Material width (X) and height (Y) in mm, taken from the material properties in
    /// startOperation; both stay 0 until then, and computeRectangleByPointsAndSize returns null for
    /// a zero size.
    /// </summary>
    Point2D myMaterialSize;
    #endregion

    #region constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public OperationMaterialPlacement()
      : base((int)UIEnumerations.OldNewOperationIDs.MATERIAL_POSITION)
    {
      // ---- Create the assigned view
      myDialog = new FormMaterialPlacement();
      // Key presses on the dialog are forwarded to the positioning view (see onDialogViewKeyDown).
      myDialog.KeyDown += onDialogViewKeyDown;

      OperationView = myDialog;

      // The four teach buttons of the dialog drive the whole teach workflow through these
      // handlers.
      myDialog.LowerLeftRequested += onLowerLeftRequested;
      myDialog.UpperRightRequested += onUpperRightRequested;
      myDialog.SurfaceLevelRequested += onSurfaceLevelRequested;
      myDialog.TeachZOffsetRequested += onTeachZOffsetRequested;

      myParameters = new OperationParametersContainer();

      // --- initialize tool library
      myToolLibrary = UILogicController.InstanceRP.ToolLibrary;

      myMaterialSize = new Point2D(0.0, 0.0);

      myOldCoverMonitoring = false;

      // Only checkNewZValue reads this mode.
      myProcessMode = DepthProcessMode.ParallelCalibratedDrill;

      // Handler delegates are stored here but subscribed only in startOperation, once the machine
      // controller is known.
      myToolDeeperThanPenUpHandler = onToolDeeperThanPenUpHeight;

      myMachineMovingDownHandler = onMachineMovingDown;
      myPritalioInfoHandler = onPritalioInfo;
    }

    /// <summary>
    /// Decides whether a downward machine move may go ahead by setting theArgs.Cancel. Moves are
    /// always allowed unless the router head is active, and with the router they are still allowed
    /// while the camera head offset operation is started or suspended. Otherwise the tool must pass
    /// checkToolConditions, cover monitoring is switched on and the spindle is started at the
    /// loaded tool task's speed. The move is cancelled if any step fails.
    /// </summary>
    void onMachineMovingDown(object theSender, CancelEventArgs theArgs)
    {
      if (myPritalio.Head.ActiveHead != HeadTypes.Router)
      {
        theArgs.Cancel = false;
        return;
      }

      var cameraHeadOffsetState = UILogicController.OperationStack.GetOperationState(
        (int)UIEnumerations.OldNewOperationIDs.PARAMETER_CAMERA_HEAD_OFFSET);
      if (cameraHeadOffsetState == OperationState.Started || cameraHeadOffsetState == OperationState.Suspended)
      {
        theArgs.Cancel = false;
        return;
      }

      bool isValid = checkToolConditions();
      if (!isValid)
      {
        theArgs.Cancel = true;
        return;
      }

      // Cover monitoring goes on before the spindle starts; suspendOperation later restores the
      // saved state.
      myMachine.CoverMonitoring = true;

      var result = myPritalio.SpindleMotor.SetRotation(myPritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.RotationSpeed);
      // Short-circuit order: the machine is synchronized only after SetRotation returns Ok, and
      // the measured rotation is read only after a successful synchronization, so a rotation of 0
      // or less still cancels the move.
      if (result != Result.Ok
          || myPritalio.SynchronizeMachine() != Result.Ok
          || myPritalio.SpindleMotor.CurrentMotorRotation <= 0)
        theArgs.Cancel = true;
    }

    /// <summary>
    /// Returns whether the active head may be used for surface work. The camera always passes and
    /// the engraver always fails without a message. Any other head needs a loaded long tool, and if
    /// the depth limiter is not in the Set state it must be brought into that state and the milling
    /// depth adjusted. Each failure in that path shows the same error box and returns false.
    /// </summary>
    bool checkToolConditions()
    {
      switch (myPritalio.Head.ActiveHead)
      {
        case HeadTypes.Camera:
          return true;

        case HeadTypes.Engraver:
          return false;

        default:
          {
            //Mal kontrollieren, ob Fräser vorhanden
            if (myPritalio.ToolController.ActiveToolId < 0 || myPritalio.ToolController.CurrentlyLoadedTool == null ||
                myPritalio.ToolController.CurrentlyLoadedTool.ToolClass == null ||
                !(myPritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type.IsLongTool()))
            {
              // Covers a negative tool id, no loaded tool, no tool class, or a tool type that is
              // not a long tool.
              CProMessageBox.ShowErrorOn(
                UILogicController.MainFrame,
                TranslationController.tr("MSG_NO_TOOL_FOR_SURFACE_TITLE", this),
                TranslationController.tr("MSG_NO_TOOL_FOR_SURFACE", this));
              return false;
            }

            if (myPritalio.PritalioSettings.IsDepthLimiterMounted != State.TripleState.Set)
            {
              // The head position is read before the depth limiter call so the head can be moved
              // back to it afterwards.
              Point3D dummy;
              var result = myPritalio.Head.GetHeadPosition(CurrentPosition.Machine, out dummy);
              // Success needs both a true return value and the mounted state reading Set
              // afterwards; either one alone is not enough.
              if (!OperationMaterialParameters.DismountDepthLimiter(true)
                  ||
                  myPritalio.PritalioSettings.IsDepthLimiterMounted != State.TripleState.Set)
              {
                CProMessageBox.ShowErrorOn(
                  UILogicController.MainFrame,
                  TranslationController.tr("MSG_NO_TOOL_FOR_SURFACE_TITLE", this),
                  TranslationController.tr("MSG_NO_TOOL_FOR_SURFACE", this));
                return false;
              }
              // The fixed value 2.1 is passed to the depth adjuster; a result other than Ok aborts
              // with the same error message.
              var adjustResult = myPritalio.ToolController.MillingDepthAdjuster.AdjustDepth(2.1);
              if (adjustResult != Result.Ok)
              {
                CProMessageBox.ShowErrorOn(
                 UILogicController.MainFrame,
                 TranslationController.tr("MSG_NO_TOOL_FOR_SURFACE_TITLE", this),
                 TranslationController.tr("MSG_NO_TOOL_FOR_SURFACE", this));
                return false;
              }

              // If the depth limiter handling moved the head, which means the Chebyshev distance
              // (largest per-axis difference) between the saved and current positions is 0.001 mm
              // or more, the head is sent back to the saved position. A shift of only 0.0005 mm on
              // each axis is ignored.
              if (result == Result.Ok && dummy != null)
              {
                //Position für Abstandsmessung holen
                Point3D dummyPosition;

                result = myPritalio.Head.GetHeadPosition(CurrentPosition.Machine, out dummyPosition);
                if (result == Result.Ok && dummyPosition != null
                    && dummy.ChebyshevDistanceTo(dummyPosition) >= 0.001)
                {
                  myMachine.MoveToAbsPos(dummy, true);
                }
              }
            }

            return true;
          }
      }
    }

    /// <summary>
    /// Only NewSurfaceThickness info codes matter here; every other code and a null argument are
    /// ignored.
    /// </summary>
    void onPritalioInfo(object theSender, Core.Client.InfoEventArgs theArgs)
    {
      if (theArgs == null)
        return;

      var infoCode = (PritalioInfoCodes)theArgs.InfoCode;

      if (infoCode != PritalioInfoCodes.NewSurfaceThickness)
        return;
      updateSurfaceBlock();
    }
    #endregion

    #region public methods

    /// <summary>
    /// Hides this dialog while the camera head offset operation is started in Z-focus mode, then
    /// refreshes the surface values before showing the dialog again.
    /// </summary>
    void onTeachZOffsetRequested(object sender, EventArgs e)
    {
      myDialog.Hide();
      UILogicController.OperationStack.StartOperation(
        (int)UIEnumerations.OldNewOperationIDs.PARAMETER_CAMERA_HEAD_OFFSET,
        OperationCameraHeadOffset.TeachCameraMode.ZFocusOffset);
      updateSurfaceBlock();
      myDialog.Show();
    }
    /// <summary>
    /// Determines if the operation is valid by the given other operation id
    /// </summary>
    /// <param name="theOtherOperationID">The other operation id</param>
    /// <returns>true if the operation is valid</returns>
    public override bool IsValid(int theOtherOperationID)
    {
      // These operations may run alongside material placement, as may every camera operation; any
      // other id is decided by the base class.
      switch (theOtherOperationID)
      {
        case (int)UIEnumerations.OldNewOperationIDs.MATERIAL_PROPERTIES:
        case (int)UIEnumerations.OldNewOperationIDs.PARAMETER_CAMERA_HEAD_OFFSET:
          return true;
      }

      if (OperationCamera.IsCameraOperation(theOtherOperationID))
        return true;

      return base.IsValid(theOtherOperationID);
    }
    #endregion

    #region protected methods

    /// <summary>
    /// Refreshes the dialog's surface level and camera-focus flag on the dialog's UI thread through
    /// InvokeIfRequired, because info events can arrive from other threads. A null or disposed
    /// dialog is skipped.
    /// </summary>
    void updateSurfaceBlock()
    {
      if (myDialog == null || myDialog.IsDisposed)
        return;

      myDialog.InvokeIfRequired(
        () =>
        {
          myDialog.MaterialSurfaceLevel = myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm;
          // The focus offset counts as known either when a positive camera-to-material offset is
          // stored or when the router head is active; each null link in the chain makes the flag
          // false.
          myDialog.IsCameraFocusOffsetKnown = myMachine != null && myMachine.Pritalio != null
                                              && ((myMachine.Pritalio.PritalioSettings != null
                                                   && myMachine.Pritalio.PritalioSettings.MaterialSettings != null &&
                                                   myMachine.Pritalio.PritalioSettings.MaterialSettings.
                                                     Offset25DMaterialToCamera_mm > 0) ||
                                                  (myMachine.Pritalio.Head != null &&
                                                   myMachine.Pritalio.Head.ActiveHead ==
                                                   HeadTypes.Router));
        });
    }
    /// <summary>
    /// checks if the default values were saved within the material properties
    /// and sets them if rquired
    /// </summary>
    void checkValuesDefined()
    {
      //Surface Thickness
      if (!myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mmSpecified)
        myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm = myDefaultSurfaceThickness_mm;

      //Material Thickness
      if (myPritalio.PritalioSettings.MaterialThickness_mm < 0)
        myPritalio.PritalioSettings.MaterialThickness_mm = myDefaultMaterialThickness_mm;

      //Underlay plate thickness
      if (myPritalio.PritalioSettings.UnderlayPlateThickness_mm < 0)
        myPritalio.PritalioSettings.UnderlayPlateThickness_mm = myDefaultUnderlayPlateThickness_mm;
    }

    /// <summary>
    /// Executes after the operation has succeeded
    /// </summary>
    /// <param name="theSender">caller</param>
    /// <param name="theArgs">arguments</param>
    protected override void onViewOk(object theSender, EventArgs theArgs)
    {
      // ---- call base

      base.onViewOk(theSender, theArgs);

      //during material is saving, the surface level is saved too ... --> calculate surface thickness relatively to tool radius
      double surfaceThicknessDiff = myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm - myDialog.MaterialSurfaceLevel;
      // The change flag compares the stored level with the dialog level, so it must be computed
      // before the next line overwrites the stored value. Example: 12.000 against 12.0005 stays
      // false, while 12.000 against 12.01 sets it to true.
      myMachine.HasMaterialSurfaceTicknesChanged = Math.Abs(surfaceThicknessDiff) > 0.001 ;
  
      myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm = myDialog.MaterialSurfaceLevel;
      // When the new surface level is more than 1 mm away from the surface height and the pure
      // 2.5D mode is on, the fixture plate thickness absorbs the difference minus 2.1. Example:
      // surface height 40 and level 35 give a difference of 5, so the thickness grows by 40 − 35 −
      // 2.1 = 2.9.
      if (Math.Abs(myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm - myPritalio.PritalioSettings.SurfaceHeight_mm) > 1)
      {
        if (myPritalio.PritalioSettings.MaterialSettings.IsPure25DMode)
        {
          myPritalio.PritalioSettings.MaterialSettings.Fixture25DPlateThickness_mm += myPritalio.PritalioSettings.SurfaceHeight_mm - myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm - 2.1;
        }

      }
      UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = true;



      // A failed save only adds an error message; the machine update, preference save and
      // placement below still run.
      if (myPritalio.PritalioSettings.SaveSettings() != Result.Ok)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
                                                       TranslationController.tr("MSG_CANT_SAVE_MATERIAL_SETTINGS",
                                                                                 this));
      }

      myMachine.UpdateMachineSettings();

      // Marks the operation as performed before the preference changes are wrapped in a
      // transaction.
      ExecutionStatus = ExecutionStatus.Performed;

      // open transaction for operation
      openTransaction();


      // Corners 0 and 2 of the current, possibly mirrored region are stored as lower-left and
      // upper-right; GetMaterialRegion rebuilds the rectangle from these two points.
      SaveMaterialPosition(myMachine.MaterialRegion.Points[0], myMachine.MaterialRegion.Points[2]);
      UpdateProjectPlacement();

      // commit
      commitTransaction();

      UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(true);
    }

    /// <summary>
    /// Recomputes the project placement from the material size and the region rebuilt from the
    /// preferences; it does nothing if the size is unavailable or the region is null or empty.
    /// </summary>
    public static void UpdateProjectPlacement()
    {
      Rect2D theMaterialSize = null;
      double thesurface = -1;
      if (!OperationMaterialProperties.GetMaterialSize(out theMaterialSize, out thesurface))
        return;

      var material = GetMaterialRegion();
      if (material == null || material.IsEmpty)
        return;

      updateProjectPlacement(new Point2D(theMaterialSize.Width, theMaterialSize.Height), material);
    }
    /// <summary>
    /// Builds a single-copy placement whose offset is the region's start point and whose angle is
    /// the region's tilt. The sine of the angle is the Y rise between the region's start and end
    /// points divided by the material width; a ratio outside ±1 makes Math.Asin return NaN.
    /// </summary>
    static void updateProjectPlacement(Point2D theMaterialSize, Polyline2D theMaterialRegion)
    {
      PlacementController placementController = UILogicController.InstanceRP.PlacementController;
      if (placementController == null)
      {
        return;
      }

      // ---- compute placement angle
      // -- ehem. user frame, jetzt Winkelkorrektur
      double angle = Math.Asin((theMaterialRegion.EndPoint.Y - theMaterialRegion.StartPoint.Y) / theMaterialSize.X);

      // One copy in each direction with no spacing: the project is placed exactly once on the
      // sheet.
      PlacementData placement = new PlacementData();

      placement.OffsetX = theMaterialRegion.StartPoint.X;
      placement.OffsetY = theMaterialRegion.StartPoint.Y;
      placement.CopyNumberX = 1;
      placement.CopyNumberY = 1;
      placement.SpacingX = 0.0;
      placement.SpacingY = 0.0;

      // -- jetzt über den Placement-Angle
      placement.Angle = angle;

      // ---- consider project center
      Rect2D box = placementController.GetProjectGeomBox(PlacementController.DefaultProjectID);

      // The project box center is rotated about the origin by the placement angle, and the offset
      // is shifted by how far the center moved. Example: center (10, 0) and an angle of 90° give a
      // new center (0, 10), so the offset changes by (−10, +10).
      Point2D center = box.Center;
      Point2D newcenter = new Point2D(center.X * Math.Cos(angle) - center.Y * Math.Sin(angle),
                                      center.X * Math.Sin(angle) + center.Y * Math.Cos(angle));

      // -- korrigierte box
      placement.OffsetX += newcenter.X - center.X;
      placement.OffsetY += newcenter.Y - center.Y;

      // ---- set placement
      placementController.SetCurrentPlacement(PlacementController.DefaultProjectID, placement);
    }
    /// <summary>
    /// Executes if the operation has been canceled
    /// </summary>
    /// <param name="theSender">caller</param>
    /// <param name="theArgs">arguments</param>
    protected override void onViewCancel(object theSender, EventArgs theArgs)
    {
      // In production view mode a cancel is passed to the base OK handling; in both modes the
      // region and placement are then restored from the backups.
      if (myDialog.ProductionViewMode)
      {
        base.onViewOk(theSender, theArgs);
      }
      else
      {
        base.onViewCancel(theSender, theArgs);
      }
      
      // ---- no modification in machine -> use backup area
      myMachine.MaterialRegion = myBackUpArea;

      // ---- reset placement
      UILogicController.InstanceRP.PlacementController.SetCurrentPlacement(PlacementController.DefaultProjectID, myBackPlacement);

      // Redraws the machining view so that the restored region and placement become visible.
      UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(true);

    }

    /// <summary>
    /// Executes if the a modification is closed
    /// </summary>
    /// <param name="theSender">caller</param>
    /// <param name="theArgs">arguments</param>
    protected override void onViewClose(object theSender, EventArgs theArgs)
    {
      // ---- call base
      base.onViewClose(theSender, theArgs);

      // ---- no modification in machine -> use backup area
      myMachine.MaterialRegion = myBackUpArea;

      // ---- reset placement
      UILogicController.InstanceRP.PlacementController.SetCurrentPlacement(PlacementController.DefaultProjectID, myBackPlacement);
    }

    /// <summary>
    /// Caches the machine head position after each HeadMoved event; all other codes and failed
    /// position reads leave myActualPosition unchanged.
    /// </summary>
    void onMachineInfo(object theSender, Core.Client.InfoEventArgs theArgs)
    {
      // ---- only machine information needed
      var infoCode = (PritalioInfoCodes)theArgs.InfoCode;
      if (infoCode != PritalioInfoCodes.HeadMoved)
        return;

      Point3D hdPos = null;
      if (myMachine.Pritalio.Head.GetHeadPosition(CurrentPosition.Machine, out hdPos) != Result.Ok)
        return;

      myActualPosition = hdPos;
    }

    /// <summary>
    /// Re-reads the region into the dialog when the machining display changes its mirror state.
    /// </summary>
    private void onMirrorStateChanged(object theSender, EventArgs theArgs)
    {
      if (myDialog != null)
        UpdateDialogData();
    }

    /// <summary>
    /// Fills the dialog's surface level from the current Z. The Z-axis reading is preferred, and
    /// the head position is used as a fallback. A failed read, a null position or a negative Z
    /// shows a camera error. The tool must pass checkToolConditions before the value is taken.
    /// </summary>
    void onSurfaceLevelRequested(object theSender, EventArgs theArgs)
    {

      double actZ = -1;
      if (myMachine.Pritalio.ZAxis.ReadMachinePosition(ref actZ) != Result.Ok)
      {
        Point3D actPos;
        Result result = myMachine.Pritalio.Head.GetHeadPosition(CurrentPosition.Machine, out actPos);
        if (result != Result.Ok || actPos == null || actPos.Z < 0)
        {
          CProMessageBox.ShowErrorOn(UILogicController.MainFrame,
            TranslationController.tr("MSG_CAMERA_ERR", this),
            TranslationController.tr("MSG_ERR_CAMERA_DATA", this));
          return;
        }

        //Rückschluss auf Z Position
        actZ = actPos.Z;
      }
      if (!checkToolConditions())
        return;

      // With the camera head active and Z above 0, the stored camera-to-material offset is added.
      // Example: Z 30 with an offset of 1.5 gives a surface level of 31.5.
      myDialog.MaterialSurfaceLevel = actZ;

      //If on camera, add the offset between camera focus and material surface
      if (actZ > 0 && myMachine.Pritalio.Head.ActiveHead == HeadTypes.Camera)
      {
        myDialog.MaterialSurfaceLevel += myMachine.Pritalio.PritalioSettings.MaterialSettings.Offset25DMaterialToCamera_mm;
      }
    }

    /// <summary>
    /// The first press after start (IsNotTeached) takes the current head position as lower-left and
    /// places an unrotated rectangle of the material size there, then offers to drive to the
    /// opposite corner. Later presses store the corner, or, once the other corner exists, validate
    /// both, rebuild the rotated rectangle and update the placement.
    /// </summary>
    void onLowerLeftRequested(object theSender, EventArgs theArgs)
    {
      if (myDialog.IsNotTeached)
      {
        myDialog.IsNotTeached = false;
        myDialog.MaterialLowerCorner = myActualPosition.ToPoint2D();
        myDialog.MaterialUpperCorner = null;
        // The end point lies exactly one material width and height away, so
        // computeRectangleByPointsAndSize yields an axis-aligned rectangle. Example: a head at
        // (10, 20) and a 100×80 sheet give the end point (110, 100).
        Point2D endPoint = new Point2D(myActualPosition.X + myMaterialSize.X, myActualPosition.Y + myMaterialSize.Y);
        Polyline2D materialRegion = computeRectangleByPointsAndSize(myDialog.MaterialLowerCorner, endPoint, myMaterialSize.X, myMaterialSize.Y);
        myMachine.MaterialRegion = MirrorMaterialAreaIfNeeded(materialRegion);
        askForAutoMoveToSecondPoint(endPoint);
        return;
      }

      // With both corners known, the upper-right corner must lie strictly right of and above the
      // new point, otherwise a warning is shown and nothing is stored.
      if (myDialog.MaterialUpperCorner != null)
      {
        if (!IsValidArea(myActualPosition.ToPoint2D(), myDialog.MaterialUpperCorner))
        {
          CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
                                       TranslationController.tr("TITLE_INVALID_AREA", this),
                                       TranslationController.tr("MSG_LOWER_LEFT_INVALID", this));
          return;
        }
      }
      else
      {
        myDialog.MaterialLowerCorner = myActualPosition.ToPoint2D();
        return;
      }

      myDialog.MaterialLowerCorner = myActualPosition.ToPoint2D();

      // Only the direction and the midpoint of the two taught corners matter; the rectangle always
      // keeps the material's size, so the dialog corners are snapped to the computed corners 0 and
      // 2.
      var materialArea = computeRectangleByPointsAndSize(myDialog.MaterialLowerCorner, myDialog.MaterialUpperCorner, myMaterialSize.X, myMaterialSize.Y);
      if (materialArea != null)
      {
        myDialog.MaterialLowerCorner = materialArea.Points[0];
        myDialog.MaterialUpperCorner = materialArea.Points[2];

        // Edge 0→3 is the width edge, so its slope gives the material angle. Example: an edge
        // vector (0.8, 0.6) of length 1 gives asin(0.6) ≈ 36.87°.
        Vector2D xAxis = new Vector2D(materialArea.Points[0], materialArea.Points[3]);
        myDialog.MaterialAngle = Math.Asin(xAxis.Y / xAxis.Length);
        myMachine.MaterialRegion = MirrorMaterialAreaIfNeeded(materialArea);

        updateProjectPlacement(myMaterialSize, myMachine.MaterialRegion);
        UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(true);

        askForAutoMoveForSurfaceLevel();
      }
    }

    /// <summary>
    /// Mirrors onLowerLeftRequested for the upper-right corner. On the first press the opposite
    /// corner is the current position minus the material size, and that point becomes the suggested
    /// second target.
    /// </summary>
    void onUpperRightRequested(object theSender, EventArgs theArgs)
    {
      if (myDialog.IsNotTeached)
      {
        myDialog.IsNotTeached = false;
        myDialog.MaterialUpperCorner = myActualPosition.ToPoint2D();
        myDialog.MaterialLowerCorner = null;
        Point2D startPoint = new Point2D(myActualPosition.X - myMaterialSize.X,
                                         myActualPosition.Y - myMaterialSize.Y);
        Polyline2D materialRegion = computeRectangleByPointsAndSize(startPoint, myDialog.MaterialUpperCorner,
                                                                    myMaterialSize.X, myMaterialSize.Y);
        myMachine.MaterialRegion = MirrorMaterialAreaIfNeeded(materialRegion);
        askForAutoMoveToSecondPoint(startPoint);
        return;
      }
      // Without a lower-left corner the position is only stored; with one, the corners must form a
      // rectangle with positive extents before the area is rebuilt.
      if (myDialog.MaterialLowerCorner != null)
      {
        if (!IsValidArea(myDialog.MaterialLowerCorner, myActualPosition.ToPoint2D()))
        {
          CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
                                       TranslationController.tr("TITLE_INVALID_AREA", this),
                                       TranslationController.tr("MSG_UPPER_RIGHT_INVALID", this));
          return;
        }
      }
      else
      {
        myDialog.MaterialUpperCorner = myActualPosition.ToPoint2D();
        return;
      }

      myDialog.MaterialUpperCorner = myActualPosition.ToPoint2D();

      var materialArea = computeRectangleByPointsAndSize(myDialog.MaterialLowerCorner,
                                                         myDialog.MaterialUpperCorner, myMaterialSize.X,
                                                         myMaterialSize.Y);
      if (materialArea != null)
      {
        myDialog.MaterialLowerCorner = materialArea.Points[0];
        myDialog.MaterialUpperCorner = materialArea.Points[2];

        Vector2D xAxis = new Vector2D(materialArea.Points[0], materialArea.Points[3]);
        myDialog.MaterialAngle = Math.Asin(xAxis.Y / xAxis.Length);
        myMachine.MaterialRegion = MirrorMaterialAreaIfNeeded(materialArea);
        updateProjectPlacement(myMaterialSize, myMachine.MaterialRegion);
        UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(true);

        askForAutoMoveForSurfaceLevel();
      }
    }

    /// <summary>
    /// Offers to drive to the middle of the taught rectangle so the surface level can be measured
    /// there. With the camera head active and no known focus offset, it returns at once without
    /// asking.
    /// </summary>
    void askForAutoMoveForSurfaceLevel()
    {
      if (!myDialog.IsCameraFocusOffsetKnown && (myMachine.Pritalio.Head.ActiveHead == HeadTypes.Camera))
      {
        return;
      }

      if (CProMessageBox.ShowDialogOn(
          myDialog, TranslationController.tr("TITLE_SURFACE_LEVEL", this),
          TranslationController.tr("MSG_SURFACE_LEVEL", this),
          MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
          DialogResult.Yes)
      {
        // The midpoint of the two dialog corners is used and Z is kept unchanged. Example: corners
        // (0, 0) and (100, 80) give (50, 40).
        myActualPosition = new Point3D((myDialog.MaterialUpperCorner.X + myDialog.MaterialLowerCorner.X) / 2.0,
                                             (myDialog.MaterialUpperCorner.Y + myDialog.MaterialLowerCorner.Y) / 2.0,
                                             myActualPosition.Z);

        myMachine.MoveToAbsPos(myActualPosition, !(myMachine.Pritalio.Head.ActiveHead == HeadTypes.Camera));

        //Z-Autofocus automatically with camera
        if (myMachine.Pritalio.Head.ActiveHead == HeadTypes.Camera)
        {
          // With the camera head active, Z is set by the camera's autofocus instead of by the
          // move.
          myMachine.Pritalio.Camera.AutoFocus();
        }
      }
      myIsAskedForSurfaceLevel = true;
    }

    /// <summary>
    /// Talk to the user to move autimatically to 2 pionts
    /// </summary>
    /// <param name="theSecondPoint"></param>
    void askForAutoMoveToSecondPoint(Point2D theSecondPoint)
    {
      // Drives to the other, computed corner if the user answers Yes; No leaves the head where it
      // is.
      if (CProMessageBox.ShowDialogOn(
        myDialog, TranslationController.tr("TITLE_SECOND_POINT", this),
        TranslationController.tr("MSG_SECOND_POINT", this),
        MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
        DialogResult.No)
      {
        return;
      }
      myActualPosition = new Point3D(
          theSecondPoint.X,
          theSecondPoint.Y,
          myActualPosition.Z);

      if (myMachine.Pritalio.Head.ActiveHead != HeadTypes.Camera)
      {
        // For heads other than the camera, Z is lowered by the pen-down stroke and clamped at 0.
        // Example: Z 10 with a stroke of 2 gives 8, and Z 1 with a stroke of 2 gives 0; a negative
        // stroke leaves Z unchanged because of the Math.Min.
        myActualPosition.Z = Math.Max(0, Math.Min(myActualPosition.Z, myActualPosition.Z - myMachine.Pritalio.Pen.PenDownHub_mm));
      }
      myMachine.MoveToAbsPos(myActualPosition, !(myMachine.Pritalio.Head.ActiveHead == HeadTypes.Camera));
    }

    /// <summary>
    /// Ensure that the material will fit into the machining area (practice has shown that all fits ok for x, y > 0
    /// we actually have negative values for x < 0
    /// </summary>
    /// <param name="theRequestedMaterialArea"></param>
    /// <returns></returns>
    bool checkAreaInsideMachine(Polyline2D theRequestedMaterialArea)
    {
      // Returns true when there is no machine or working area, or when the area has no points;
      // otherwise it returns false as soon as one corner lies outside the working area.
      bool isInside = true;
      if (myMachine != null && myMachine.WorkingArea != null)
      {
        foreach (Point2D pnt in theRequestedMaterialArea.Points)
        {
          isInside = myMachine.WorkingArea.IsInside(pnt);
          if (!isInside)
            break;
        }
      }
      return isInside;
    }

    /// <summary>
    /// checks if the chosen z value is valid or not  
    /// </summary>
    /// <param name="theZ"></param>
    /// <returns></returns>
    Result checkNewZValue(double theZ)
    {
      // In Parallel mode Z must exceed the free-drive height by at least 0.001 mm, and the head is
      // then moved to Z minus that height. Example: Z 5 with a height of 2 moves to Z 3, while Z 5
      // with a height of 5 is rejected as ValueOutOfRange.
      if (myProcessMode == DepthProcessMode.Parallel)
      {
        double freeDriveHeight = myPritalio.PritalioSettings.FreeDriveHeight_mm;
        if ((theZ - freeDriveHeight) < 0.001)
        {
          CProMessageBox.ShowErrorOn(myDialog,
                                     TranslationController.tr("FRM_MATERIAL_SETTINGS", this),
                                     TranslationController.tr("MSG_FAULTY_HEIGHT", this));
          return Result.ValueOutOfRange;
        }
        myMachine.MoveToAbsPos(new Point3D(myActualPosition.X, myActualPosition.Y, theZ - freeDriveHeight));
      }

      return Result.Ok;
    }

    #endregion

    #region static methods
    /// <summary>
    /// checks if the area is valid
    /// </summary>
    /// <param name="theLowerLeftCorner"></param>
    /// <param name="theUpperRightCorner"></param>
    /// <returns></returns>
    protected static bool IsValidArea(Point2D theLowerLeftCorner, Point2D theUpperRightCorner)
    {
      // Both corners must exist and the upper-right corner must be strictly greater in X and in Y;
      // equal coordinates make the area invalid.
      bool valid = false;
      if (theLowerLeftCorner != null && theUpperRightCorner != null)
        valid = ((theUpperRightCorner.X - theLowerLeftCorner.X) > 0) && ((theUpperRightCorner.Y - theLowerLeftCorner.Y) > 0);

      return valid;
    }

    /// <summary>
    /// Mirror the material's area if needed (x-axis)
    /// </summary>
    /// <param name="theMaterialArea">The material's areal</param>
    protected Polyline2D MirrorMaterialAreaIfNeeded(Polyline2D theMaterialArea)
    {
      // Returns the region unchanged unless the machine is mirrored, the region has exactly four
      // points and a machine controller with a device exists.
      var materialRegion = new Polyline2D(theMaterialArea.Points);
      if (PlacementController.IsMachineMirrored() && theMaterialArea.Points != null
          && theMaterialArea.Points.Count == 4)
      {
        MachineLogicController machineController = UILogicController.InstanceRP.MachineController;
        if (machineController != null && machineController.Pritalio != null)
        {
          // Each point is mirrored and the neighbouring pairs 0↔1 and 2↔3 are swapped so that
          // corner 0 stays the lower-left corner. Example with a Y reflection about Y 50: corners
          // (0, 0) and (0, 3) become (0, 100) and (0, 97), so (0, 97) becomes the new corner 0.
          materialRegion.Points[0] = MirrorPoint(theMaterialArea.Points[1]);
          materialRegion.Points[1] = MirrorPoint(theMaterialArea.Points[0]);
          materialRegion.Points[2] = MirrorPoint(theMaterialArea.Points[3]);
          materialRegion.Points[3] = MirrorPoint(theMaterialArea.Points[2]);
        }
      }
      return materialRegion;
    }

    /// <summary>
    /// Returns the router head's working area, or null when there is no machine controller.
    /// </summary>
    protected static Rect2D GetWorkingArea()
    {
      Rect2D rect = null;
      var machine = UILogicController.InstanceRP.MachineController;
      if (machine != null)
      {
        machine.Pritalio.Head.GetWorkingArea(HeadTypes.Router, out rect);
      }
      return rect;
    }
    /// <summary>
    /// Mirrors an point and return the result
    /// </summary>
    /// <param name="thePoint"></param>
    /// <returns></returns>
    protected static Point2D MirrorPoint(Point2D thePoint)
    {
      // Returns a new point that is reflected across the machine's reflection axis when the
      // machine is mirrored. For the YAxis type the Y coordinate is reflected: with an axis point
      // at Y 50, Y 20 becomes 80. Otherwise X is reflected in the same way.
      Point2D materialPoint = new Point2D(thePoint);
      var machine = UILogicController.InstanceRP.MachineController;
      if (machine == null || machine.Pritalio == null)
      {
        return materialPoint;
      }

      if (PlacementController.IsMachineMirrored())
      {
        if (machine.Pritalio.MirroringAxis == MirroringAxisType.YAxis)
          materialPoint = new Point2D(thePoint.X, 2.0 * machine.ReflexionAxisPoint1.Y - thePoint.Y);
        else
          materialPoint = new Point2D(2.0 * machine.ReflexionAxisPoint1.X - thePoint.X, thePoint.Y);
      }

      return materialPoint;
    }

    /// <summary>
    /// Mirrors an point and return the result
    /// </summary>
    /// <param name="thePoint"></param>
    /// <returns></returns>
    public static Point2D MirrorPointIfNeeded(Point2D thePoint)
    {
      // MirrorPoint checks the mirror state itself as well; both paths return a new point object.
      Point2D materialPoint = new Point2D(thePoint);
      if (PlacementController.IsMachineMirrored())
      {
        materialPoint = MirrorPoint(thePoint);
      }
      return materialPoint;
    }

    /// <summary>
    /// Mirror an angle and return the result
    /// </summary>
    /// <param name="theAngle"></param>
    /// <returns></returns>
    public static double MirrorAngleIfNeeded(double theAngle)
    {
      // A mirrored machine reverses the rotation direction, so the angle is negated. Example: 0.1
      // rad becomes −0.1 rad.
      if (PlacementController.IsMachineMirrored())
        return -theAngle;

      return theAngle;
    }

    /// <summary>
    /// Gets the redefined material settings in the preferences and returns the new material region
    /// </summary>
    /// <returns>The material's region related to the preferences if the values are not valid the material's if the 
    /// material settings or the default values otherwise</returns>
    public static Polyline2D GetMaterialRegion()
    {
      // Rebuilds the material rectangle without touching the machine. The corners come from the
      // four stored preferences when all of them exist; otherwise the sheet is placed at the
      // working area's minimum corner. When neither source is available, both corners stay null
      // and the result is null.
      Polyline2D materialRegion = null;
      PreferencesController preferences = UILogicController.PreferencesController;
      if (preferences == null)
        return materialRegion;


      Rect2D materialSize = new Rect2D();
      double surfaceHeight = 0;
      // If the material size is unavailable, Rect2D(0, 100, 0, 100) is used instead.
      if (!OperationMaterialProperties.GetMaterialSize(out materialSize, out surfaceHeight))
      {
        materialSize = new Rect2D(0, 100, 0, 100);
      }

      Point2D lowerLeft = null;
      Point2D upperRight = null;
      if (preferences.IsValueFound(null, (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_LL_X) &&
          preferences.IsValueFound(null, (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_LL_Y) &&
          preferences.IsValueFound(null, (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_UR_X) &&
          preferences.IsValueFound(null, (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_UR_Y)
      )
      {

        lowerLeft = new Point2D(preferences.GetDoubleValue(null,
                                                (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_LL_X),
                                                preferences.GetDoubleValue(null,
                                                (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_LL_Y)
        );
        upperRight = new Point2D(preferences.GetDoubleValue(null,
                                                (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_UR_X),
                                                preferences.GetDoubleValue(null,
                                                (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_UR_Y)
        );
      }
      else if (UILogicController.InstanceRP.MachineController.WorkingArea != null)
      {
        lowerLeft = new Point2D(UILogicController.InstanceRP.MachineController.WorkingArea.XMin,
          UILogicController.InstanceRP.MachineController.WorkingArea.YMin);
        upperRight = new Point2D(lowerLeft.X + materialSize.Width, lowerLeft.Y + materialSize.Height);
      }

      // The stored corners only fix the midpoint and the diagonal direction; the rectangle always
      // takes the material width and height.
      return computeRectangleByPointsAndSize(lowerLeft, upperRight, materialSize.Width, materialSize.Height);
    }
    /// <summary>
    /// Sets the material region to the values of the material properties
    /// </summary>
    public static void ResetMaterialPlacement()
    {
      // Writes the working area's minimum corner (or 0, 0 when there is no working area) and that
      // corner plus the material size to the preferences as the new material corners. It does not
      // change the machine's current region.
      PreferencesController preferences = UILogicController.PreferencesController;
      if (preferences == null)
      {
        return;
      }

      Rect2D materialSize = new Rect2D();
      double surfaceHeight = 0;
      if (!OperationMaterialProperties.GetMaterialSize(out materialSize, out surfaceHeight))
      {
        materialSize = new Rect2D(0, 100, 0, 100);
      }


      Point2D lowerLeft = null;
      Point2D upperRight = null;
      if (UILogicController.InstanceRP.MachineController.WorkingArea != null)
      {
        lowerLeft = new Point2D(UILogicController.InstanceRP.MachineController.WorkingArea.XMin,
          UILogicController.InstanceRP.MachineController.WorkingArea.YMin);
        upperRight = new Point2D(lowerLeft.X + materialSize.Width, lowerLeft.Y + materialSize.Height);
      }
      else
      {
        lowerLeft = new Point2D(0, 0);
        upperRight = new Point2D(materialSize.Width, materialSize.Height);
      }

      SaveMaterialPosition(lowerLeft, upperRight);
    }

    /// <summary>
    /// Builds a closed four-point rectangle of the given width and height, centered on the midpoint
    /// of the two points. Its diagonal points along the direction from the first point to the
    /// second. Only that direction and the midpoint are used, not the distance between the points.
    /// Null points, points not strictly increasing in X and Y, or a size that is not positive all
    /// give null.
    /// </summary>
    static Polyline2D computeRectangleByPointsAndSize(Point2D theLowerLeftPnt, Point2D theUpperRightPnt,
                                                      double theMaterialWidth, double theMaterialHeight)
    {
      Polyline2D materialArea = null;
      if (theLowerLeftPnt != null
          && theUpperRightPnt != null
          && theLowerLeftPnt.X < theUpperRightPnt.X
          && theLowerLeftPnt.Y < theUpperRightPnt.Y
          && theMaterialWidth > 0
          && theMaterialHeight > 0
        )
      {
        double materialDiagonal = Math.Sqrt(theMaterialWidth * theMaterialWidth + theMaterialHeight * theMaterialHeight);

        // ---- prepare axes
        Vector2D xAxis = new Vector2D(theLowerLeftPnt, theUpperRightPnt);
        // xAxis becomes the unit vector along the taught diagonal; the angles below are those
        // between the material's diagonal and its height and width edges.
        xAxis.Normalize();
        double xAngle = Math.Asin(xAxis.Y);
        double xAngle2 = Math.Acos(theMaterialWidth / materialDiagonal);
        double yAngle = Math.Acos(theMaterialHeight / materialDiagonal);

        // ---- generate rectangle
        materialArea = new Polyline2D();
        materialArea.IsClosed = true;
        Point2D center = new Point2D((theLowerLeftPnt.X + theUpperRightPnt.X) / 2,
                                     (theLowerLeftPnt.Y + theUpperRightPnt.Y) / 2);
        Vector2D dir = xAxis * (materialDiagonal / 2); // Hilfsvektor für die Generierung des gedrehten Materialrechtecks
        // Corners are built in the order lower-left, upper-left, upper-right, lower-right. Example
        // with Rotate turning positive angles counter-clockwise: a 4×3 sheet (diagonal 5) taught
        // at (0, 0) and (4, 3) gives the corners (0, 0), (0, 3), (4, 3) and (4, 0).
        materialArea.Points.Add(center.Translated(dir * -1)); //unterer linker Punkt
        Vector2D gh = xAxis * theMaterialHeight;
        gh.Rotate(yAngle);
        // Corner 1 is corner 0 plus the height edge, which is the diagonal direction turned by
        // acos(height / diagonal).
        materialArea.Points.Add(materialArea.Points[0].Translated(
          gh
          ));
        materialArea.Points.Add(center.Translated(dir));      //oberer rechter Punkt
        Vector2D ab = xAxis * theMaterialWidth;
        ab.Rotate(-xAngle2);
        // Corner 3 is corner 0 plus the width edge, which is the diagonal direction turned by
        // −acos(width / diagonal).
        materialArea.Points.Add(materialArea.Points[0].Translated(
         ab
         ));
      }

      return materialArea;
    }
    /// <summary>
    /// Saves the material position in the preferences
    /// </summary>
    /// <param name="theLowerLeftPnt"></param>
    /// <param name="theUpperRightPnt"></param>
    /// <returns></returns>
    protected static bool SaveMaterialPosition(Point2D theLowerLeftPnt, Point2D theUpperRightPnt)
    {
      // Returns false only when no preferences controller exists; otherwise all four coordinates
      // are written and true is returned.
      PreferencesController preferences = UILogicController.PreferencesController;
      if (preferences == null)
        return false;

      preferences.SetValue(null, (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_LL_X, theLowerLeftPnt.X);
      preferences.SetValue(null, (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_LL_Y, theLowerLeftPnt.Y);
      preferences.SetValue(null, (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_UR_X, theUpperRightPnt.X);
      preferences.SetValue(null, (int)UIEnumerations.OldNewPreferenceKeys.MATERIAL_UR_Y, theUpperRightPnt.Y);

      return true;
    }
    #endregion
    #region combatibility
    /// <summary>
    /// Copies the machine's region into the dialog: corners 0 and 2, the angle of the 0→3 edge and
    /// the stored surface level. Without a region, both corners are cleared and the level is set to
    /// −1.
    /// </summary>
    protected void UpdateDialogData()
    {
      if (myMachine.MaterialRegion != null)
      {
        //Mirror the area if needed
        MirrorMaterialAreaIfNeeded(myMachine.MaterialRegion);
        myDialog.MaterialLowerCorner = new Point2D(myMachine.MaterialRegion.Points[0]);
        myDialog.MaterialUpperCorner = new Point2D(myMachine.MaterialRegion.Points[2]);
        var Xaxis = new Vector2D(myDialog.MaterialLowerCorner, myMachine.MaterialRegion.Points[3]);
        Xaxis.Normalize();
        // The edge is normalized first, so its Y component is the sine of the angle. Example: an
        // edge (3, 4) becomes (0.6, 0.8), which gives asin(0.8) ≈ 53.13°.
        myDialog.MaterialAngle = Math.Asin(Xaxis.Y);
        myDialog.MaterialSurfaceLevel = myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm;
      }
      else
      {
        myDialog.MaterialLowerCorner = null;
        myDialog.MaterialUpperCorner = null;
        myDialog.MaterialSurfaceLevel = -1;
      }
      myDialog.IsMirroredSide = PlacementController.IsMachineMirrored();

      myIsAskedForSurfaceLevel = false;
    }
    /// <summary>
    /// Parameters added here are read in startOperation, where only the last one decides production
    /// view mode.
    /// </summary>
    public void SetParameter(object theParameter)
    {
      myParameters.AddParameter(theParameter);
    }
    /// <summary>
    /// When the positioning view is visible, it processes the key and decides whether the key
    /// counts as handled.
    /// </summary>
    void onDialogViewKeyDown(object theSender, KeyEventArgs theArgs)
    {
      // ---- We abstract the 'return' key to the active view!
      ViewFramePositioning viewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
      if (viewFramePositioning != null && viewFramePositioning.Visible)
      {
        theArgs.Handled = viewFramePositioning.PerformProcessCmdKey(theArgs.KeyData);
      }
    }

    /// <summary>
    /// Sets up and runs the operation, then blocks until the dialog result changes. The machine
    /// connection, a valid material and a supported machine type are checked in that order, and
    /// each failure shows a warning and aborts. The three machine handlers are subscribed before
    /// these checks, and abortOperation removes them again.
    /// </summary>
    protected override void startOperation()
    {
      myDialog.IsNotTeached = true;
      myMachine = UILogicController.InstanceRP.MachineController;
      myPritalio = UILogicController.InstanceRP.MachineController.Pritalio;

      if (myPritalio == null || !myPritalio.IsConnected)
      {
        CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
          TranslationController.tr("MSG_CANT_RUN_OPERATION", this),
          TranslationController.tr("MSG_CANT_RUN_OPERATION_INFO", this));
        Abort();
        return;
      }
      // other events
      myMachine.ToolDeeperThanPenUpHeight += myToolDeeperThanPenUpHandler;
      myMachine.MachineMovingDown += myMachineMovingDownHandler;
      if (myMachine.Pritalio != null && myMachine.Pritalio.EventsAndMessages != null)
      {
        myMachine.Pritalio.EventsAndMessages.PritalioControllerInfo += myPritalioInfoHandler;
      }

      //Get Material data
      Material material;
      if (!OperationMaterialProperties.GetProjectMaterial(out material) || !Material.IsValid(material))
      {
        CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
          TranslationController.tr("MSG_CANT_RUN_OPERATION", this),
          TranslationController.tr("MSG_CANT_LOAD_MATERIAL_INFO", this));
        Abort();
        return;
      }

      // These two machine types are rejected.
      if (myPritalio.MachineType == PritalioTypes.ProtoLaser || myPritalio.MachineType == PritalioTypes.ProtoPlace)
      {
        CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
          TranslationController.tr("MSG_CANT_RUN_OPERATION", this),
          TranslationController.tr("MSG_MACHINE_DOES_NOT_SUPPORTED", this));
        Abort();
        return;
      }

      // resumeOperation subscribes the head-position events and saves the UI and machine states
      // that suspendOperation later restores.
      resumeOperation();

      //Create Data
      myDialog.MaterialType = material.Name;

      //Get material's size
      Rect2D materialSize = null;
      double surfaceHeight = -1;
      OperationMaterialProperties.GetMaterialSize(out materialSize, out surfaceHeight);

      // Without a defined surface level, both the stored level and the dialog depth are set to −1
      // so that the user has to teach the level again.
      if (!UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined)
      {
        myMachine.Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm = -1.0;
        surfaceHeight = -1;
      }
      myDialog.MaterialWidth = materialSize.Width;
      myDialog.MaterialHeight = materialSize.Height;
      myDialog.MaterialDepth = surfaceHeight;
      myMaterialSize = new Point2D(materialSize.Width, materialSize.Height);

      object lastParameter = myParameters.GetLastParameter();
      if (lastParameter == null)
      {
        myDialog.ProductionViewMode = false;
      }
      else
      {
        // In production view mode an active engraver is first switched to the router before the
        // camera head is selected.
        if (myMachine.Pritalio != null && myMachine.Pritalio.Head.ActiveHead == HeadTypes.Engraver)
        {
          myMachine.Pritalio.Head.SetActiveHead(HeadTypes.Router, false);
        }
        myDialog.ProductionViewMode = true;
      }

      // Let them switch to top head.
      myMachine.Pritalio.Head.SetActiveHead(HeadTypes.Camera, false);

      // The teach positions are taken with the camera head and its crosshair.
      myMachine.Pritalio.Camera.SetCrosshairState(true);

      // Check values.
      checkValuesDefined();

      // ---- Select proper view
      var viewFrameMachine = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;
      if (!viewFrameMachine.IsOpen)
        viewFrameMachine.Open(TD.SandDock.WindowOpenMethod.OnScreen);
      else
        viewFrameMachine.Activate();


      // back up current area
      myBackUpArea = myMachine.MaterialRegion;
      // Backups taken before UpdateDialogData so that cancel or close can undo every region change
      // made while teaching.
      myBackPlacement = UILogicController.InstanceRP.PlacementController.GetCurrentPlacement(PlacementController.DefaultProjectID);

      UpdateDialogData();
      updateSurfaceBlock();
      //vacuum on
      myMachine.Pritalio.VacuumCleaner.SetVacuumStatus(State.ExhaustState.Automatic);

      // ---- Show View
      myDialog.ShowView(UILogicController.MainFrame);

      // ---- blocking Operation
      myDialog.DialogResult = DialogResult.None;
      // Pumps Windows messages every 250 ms so that the dialog and the machine events stay
      // responsive; the loop ends only when something sets a dialog result, for example
      // suspendOperation setting Cancel.
      while (myDialog.DialogResult == DialogResult.None)
      {
        Application.DoEvents();
        Thread.Sleep(250);
      }
    }

    /// <summary>
    /// When the tool goes below the pen-up height, it switches on cover monitoring and starts the
    /// spindle at the tool task speed if the tool conditions pass; the spindle result is not
    /// checked.
    /// </summary>
    void onToolDeeperThanPenUpHeight(object theSender, EventArgs theArgs)
    {
      if (!checkToolConditions())
        return;

      myMachine.CoverMonitoring = true;
      myPritalio.SpindleMotor.SetRotation(myPritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.RotationSpeed);
    }

    /// <summary>
    /// Removes the three machine handlers, then runs suspendOperation to restore the saved states
    /// and end the blocking loop.
    /// </summary>
    protected override void stopOperation()
    {
      myMachine.ToolDeeperThanPenUpHeight -= myToolDeeperThanPenUpHandler;
      myMachine.MachineMovingDown -= myMachineMovingDownHandler;
      if (myMachine.Pritalio != null && myMachine.Pritalio.EventsAndMessages != null)
      {
        myMachine.Pritalio.EventsAndMessages.PritalioControllerInfo -= myPritalioInfoHandler;
      }
      suspendOperation();
    }

    protected override void suspendOperation()
    {
      // Everything here undoes resumeOperation and runs only while the device is connected.
      if (myMachine != null && myPritalio != null && myPritalio.IsConnected)
      {
        myPritalio.EventsAndMessages.PritalioControllerInfo -= onMachineInfo;
        UILogicController.InstanceRP.MachiningDisplay.MirrorStateChanged -= onMirrorStateChanged;
        myMachine.CoverMonitoring = myOldCoverMonitoring;

        // The mouse mover is switched off only if it was off before the operation turned it on.
        if (!myWasMouseMoverActive)
        {
          myMachine.MouseMoverActive = false;
        }
        // ---- Backup Section states
        ViewFramePositioning viewFramePositioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
        if (viewFramePositioning != null)
        {
          // ---- Restore states
          viewFramePositioning.IsManualMoveActive = myWasJoystickActive;
          viewFramePositioning.UpdateSectionsAvailability(ViewFramePositioning.Sections.WorkingHeadActions | ViewFramePositioning.Sections.Operating, true);
        }

        // Setting a result ends the blocking loop in startOperation.
        myDialog.DialogResult = DialogResult.Cancel;
        // If the spindle runs or is about to run, Z is moved to 0 before the spindle is switched
        // off.
        if (myPritalio.SpindleMotor.ExpectedMotorRotation > 0 || myPritalio.SpindleMotor.CurrentMotorRotation > 0)
        {
          myPritalio.ZAxis.MoveAbsZ(0.0);
          myPritalio.SpindleMotor.SwitchOff(true, true);
        }
      }
    }

    /// <summary>
    /// abortOperation and commitOperation each remove the same three machine handlers as
    /// stopOperation, without running suspendOperation.
    /// </summary>
    protected override void abortOperation()
    {
      myMachine.ToolDeeperThanPenUpHeight -= myToolDeeperThanPenUpHandler;
      myMachine.MachineMovingDown -= myMachineMovingDownHandler;
      if (myMachine.Pritalio != null && myMachine.Pritalio.EventsAndMessages != null)
      {
        myMachine.Pritalio.EventsAndMessages.PritalioControllerInfo -= myPritalioInfoHandler;
      }
    }

    protected override void commitOperation()
    {
      myMachine.ToolDeeperThanPenUpHeight -= myToolDeeperThanPenUpHandler;
      myMachine.MachineMovingDown -= myMachineMovingDownHandler;
      if (myMachine.Pritalio != null && myMachine.Pritalio.EventsAndMessages != null)
      {
        myMachine.Pritalio.EventsAndMessages.PritalioControllerInfo -= myPritalioInfoHandler;
      }
    }

    /// <summary>
    /// Saves the current joystick, mouse-mover and cover-monitoring states, then switches the
    /// positioning view to movement-only sections and turns on manual movement and the mouse mover.
    /// It runs only while the device is connected; suspendOperation reverses these steps.
    /// </summary>
    protected override void resumeOperation()
    {
      if (myMachine != null && myPritalio != null && myPritalio.IsConnected)
      {
        // ---- set Joystick to position mode ---
        myPritalio.EventsAndMessages.PritalioControllerInfo += onMachineInfo;

        ViewFramePositioning viewFramePositioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
        if (viewFramePositioning != null)
        {
          myWasJoystickActive = viewFramePositioning.IsManualMoveActive;
          viewFramePositioning.IsManualMoveActive = true;
          // Positioning and head switching are enabled while the working-head actions and the
          // operating section are disabled; suspendOperation re-enables only the latter two.
          viewFramePositioning.UpdateSectionsAvailability(ViewFramePositioning.Sections.XY_Positioning | ViewFramePositioning.Sections.Z_Positioning | ViewFramePositioning.Sections.Heads, true);
          viewFramePositioning.UpdateSectionsAvailability(ViewFramePositioning.Sections.WorkingHeadActions | ViewFramePositioning.Sections.Operating, false);
        }

        myWasMouseMoverActive = myMachine.MouseMoverActive;
        if (!myWasMouseMoverActive)
        {
          myMachine.MouseMoverActive = true;
        }
        // Stored here so that suspendOperation can undo the cover monitoring that
        // onMachineMovingDown and onToolDeeperThanPenUpHeight switch on.
        myOldCoverMonitoring = myMachine.CoverMonitoring;

        UILogicController.InstanceRP.MachiningDisplay.MirrorStateChanged += onMirrorStateChanged;

      }
    }
    #endregion
  }
}
