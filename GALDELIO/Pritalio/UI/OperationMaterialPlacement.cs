using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;

#pragma warning disable 1591
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Layer;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.UI;
using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using TD.SandDock;
using Polyline2D = GALDELIO.Core.Utility.Polyline2D;
using PlacementData = GALDELIO.CPro2DBase.UI.PlacementData;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>Custom Operation für das Aufnehmen von Material.</summary>
    public partial class OperationMaterialPlacement : OperationTransaction, IParameterizable
    {
    MachineLogicController myMachine;
    PritalioController myPritalio;

    FormMaterialPlacement myDialog;

    Polyline2D myBackUpArea;
    PlacementData myBackPlacement;
    bool myOldCoverMonitoring = false;

    OperationParametersContainer myParameters;

    bool myWasMouseMoverActive;
    bool myWasJoystickActive;

    EventHandler<CancelEventArgs> myMachineMovingDownHandler;
    EventHandler myToolDeeperThanPenUpHandler;
    EventHandler<Core.Client.InfoEventArgs> myPritalioInfoHandler;

    Point2D myMaterialSize;
    
    
    /// <summary>
    /// Constructor
    /// </summary>
    public OperationMaterialPlacement()
      : base((int)OperationID.MaterialPlacement)
    {
      // ---- Create the assigned view
      myDialog = new FormMaterialPlacement();
      myDialog.KeyDown += onDialogViewKeyDown;
      // the surface block is updated through the dialog's Invoke before it is first shown
      _ = myDialog.Handle;

      OperationView = myDialog;

      myDialog.LowerLeftRequested += onLowerLeftRequested;
      myDialog.UpperRightRequested += onUpperRightRequested;
      myDialog.SurfaceLevelRequested += onSurfaceLevelRequested;
      myDialog.TeachZOffsetRequested += onTeachZOffsetRequested;

      myParameters = new OperationParametersContainer();

      // --- initialize tool library
      myToolLibrary = UILogicController.InstanceRP.ToolLibrary;

      myMaterialSize = new Point2D(0.0, 0.0);

      myOldCoverMonitoring = false;

      myProcessMode = DepthProcessMode.ParallelCalibratedDrill;

      myToolDeeperThanPenUpHandler = onToolDeeperThanPenUpHeight;

      myMachineMovingDownHandler = onMachineMovingDown;
      myPritalioInfoHandler = onPritalioInfo;
    }

    void onMachineInfo(object theSender, Core.Client.InfoEventArgs theArgs)
    {
      // ---- only machine information needed
      var infoCode = (PritalioInfoCodes)theArgs.InfoCode;
      if (infoCode != PritalioInfoCodes.PositionChanged)
        return;

      Point3D hdPos = null;
      if (myMachine.Pritalio.Head.GetHeadPosition(CurrentPosition.Machine, out hdPos) != Result.Ok)
        return;

      myActualPosition = hdPos;
    }

    private void onMirrorStateChanged(object theSender, EventArgs theArgs)
    {
      if (myDialog != null)
        UpdateDialogData();
    }
            protected void UpdateDialogData()
    {
      if (myMachine.MaterialRegion != null)
      {
        //Mirror the area if needed
        MirrorMaterialAreaIfNeeded(myMachine.MaterialRegion);
        // Corners and angle are read from the stored region. The mirrored copy returned above is
        // discarded.
        myDialog.MaterialLowerCorner = new Point2D(myMachine.MaterialRegion.Points[0]);
        myDialog.MaterialUpperCorner = new Point2D(myMachine.MaterialRegion.Points[2]);
        var Xaxis = new Vector2D(myDialog.MaterialLowerCorner, myMachine.MaterialRegion.Points[3]);
        Xaxis.Normalize();
        myDialog.MaterialAngle = Math.Asin(Xaxis.Y);
        myDialog.MaterialSurfaceLevel = myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm;
      }
      else
      {
        myDialog.MaterialLowerCorner = null;
        myDialog.MaterialUpperCorner = null;
        myDialog.MaterialSurfaceLevel = -1;
      }
      myDialog.IsMirroredSide = UILogicController.InstanceRP.PlacementController.IsMachineMirrored();

      myIsAskedForSurfaceLevel = false;
    }
    GALDELIOToolLibrary myToolLibrary;

    Point3D myActualPosition = new Point3D();

    bool myIsAskedForSurfaceLevel;

    static bool myIsOperatingMaterialPlacement;

    DepthProcessMode myProcessMode;

    void onSurfaceLevelRequested(object theSender, EventArgs theArgs)
    {

      double actZ = -1;
      // If the Z axis cannot be read, the head position's Z is used instead. A negative or missing
      // value aborts with a camera error.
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

      myDialog.MaterialSurfaceLevel = actZ;

      //If on camera, add the offset between camera focus and material surface
      if (actZ > 0 && myMachine.Pritalio.Head.ActiveHead == HeadTypes.Camera)
      {
        myDialog.MaterialSurfaceLevel += myMachine.Pritalio.PritalioSettings.Material.Offset25DMaterialToCamera_mm;
      }
    }

    void onLowerLeftRequested(object theSender, EventArgs theArgs)
    {
      // On the first teach, one corner plus the known board size gives an axis-aligned provisional
      // region. The operator is then offered a move to the opposite corner.
      if (myDialog.IsNotTeached)
      {
        myDialog.IsNotTeached = false;
        myDialog.MaterialLowerCorner = myActualPosition.ToPoint2D();
        myDialog.MaterialUpperCorner = null;
        Point2D endPoint = new Point2D(myActualPosition.X + myMaterialSize.X, myActualPosition.Y + myMaterialSize.Y);
        Polyline2D materialRegion = computeRectangleByPointsAndSize(myDialog.MaterialLowerCorner, endPoint, myMaterialSize.X, myMaterialSize.Y);
        myMachine.MaterialRegion = MirrorMaterialAreaIfNeeded(materialRegion);
        askForAutoMoveToSecondPoint(endPoint);
        return;
      }

      // Once both corners exist, the new lower-left must lie strictly below and left of the
      // upper-right. If the other corner is missing, only this corner is stored.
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

      var materialArea = computeRectangleByPointsAndSize(myDialog.MaterialLowerCorner, myDialog.MaterialUpperCorner, myMaterialSize.X, myMaterialSize.Y);
      if (materialArea != null)
      {
        // The corners are replaced with the fitted rectangle's corners. The dialog therefore shows
        // exact board corners, not the raw taught points.
        myDialog.MaterialLowerCorner = materialArea.Points[0];
        myDialog.MaterialUpperCorner = materialArea.Points[2];

        Vector2D xAxis = new Vector2D(materialArea.Points[0], materialArea.Points[3]);
        // The board angle is read from edge 0->3, the rotated width edge. Dividing by its length
        // normalises it before Asin.
        myDialog.MaterialAngle = Math.Asin(xAxis.Y / xAxis.Length);
        myMachine.MaterialRegion = MirrorMaterialAreaIfNeeded(materialArea);

        updateProjectPlacement(myMaterialSize, myMachine.MaterialRegion);
        UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(true);

        askForAutoMoveForSurfaceLevel();
      }
    }

    void onUpperRightRequested(object theSender, EventArgs theArgs)
    {
      // Same as the lower-left teach, but the provisional region extends down and left from the
      // upper-right.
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
    /// Mirror the material's area if needed (x-axis)
    /// </summary>
    /// <param name="theMaterialArea">The material's areal</param>
    protected Polyline2D MirrorMaterialAreaIfNeeded(Polyline2D theMaterialArea)
    {
      var materialRegion = new Polyline2D(theMaterialArea.Points);
      // Mirroring happens only for a four-point region. The first and second points are mirrored
      // and swapped, as are the third and fourth, so the point order stays lower-left-first after
      // the reflection.
      if (UILogicController.InstanceRP.PlacementController.IsMachineMirrored() && theMaterialArea.Points != null
          && theMaterialArea.Points.Count == 4)
      {
        MachineLogicController machineController = UILogicController.InstanceRP.MachineControllerPritalio;
        if (machineController != null && machineController.Pritalio != null)
        {
          materialRegion.Points[0] = MirrorPoint(theMaterialArea.Points[1]);
          materialRegion.Points[1] = MirrorPoint(theMaterialArea.Points[0]);
          materialRegion.Points[2] = MirrorPoint(theMaterialArea.Points[3]);
          materialRegion.Points[3] = MirrorPoint(theMaterialArea.Points[2]);
        }
      }
      return materialRegion;
    }
    void onDialogViewKeyDown(object theSender, KeyEventArgs theArgs)
    {
      // ---- We abstract the 'return' key to the active view!
      ViewFramePositioning viewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
      if (viewFramePositioning != null && viewFramePositioning.Visible)
      {
        theArgs.Handled = viewFramePositioning.PerformProcessCmdKey(theArgs.KeyData);
      }
    }

    void onToolDeeperThanPenUpHeight(object theSender, EventArgs theArgs)
    {
      if (!checkToolConditions())
        return;

      myMachine.CoverMonitoring = true;
      myPritalio.SpindleMotor.SetRotation(myPritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.RotationSpeed);
    }

    void askForAutoMoveForSurfaceLevel()
    {
      // Without a known focus offset the camera cannot yield a surface level, so no move is
      // offered.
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
        // The head is moved to the board centre at its current Z to measure the surface. Camera
        // moves pass false as the second MoveToAbsPos argument.
        myActualPosition = new Point3D((myDialog.MaterialUpperCorner.X + myDialog.MaterialLowerCorner.X) / 2.0,
                                             (myDialog.MaterialUpperCorner.Y + myDialog.MaterialLowerCorner.Y) / 2.0,
                                             myActualPosition.Z);

        myMachine.MoveToAbsPos(new Point4D(myActualPosition.X, myActualPosition.Y, myActualPosition.Z), !(myMachine.Pritalio.Head.ActiveHead == HeadTypes.Camera));

        //Z-Autofocus automatically with camera
        if (myMachine.Pritalio.Head.ActiveHead == HeadTypes.Camera)
        {
          myMachine.Pritalio.Camera.FocusController.AutoFocus();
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
        // For tool heads, Z is lowered by the pen-down stroke, with 0 as the lower bound.
        myActualPosition.Z = Math.Max(0, Math.Min(myActualPosition.Z, myActualPosition.Z - myMachine.Pritalio.Pen.PenDownHub_mm));
      }
      myMachine.MoveToAbsPos(new Point4D(myActualPosition.X, myActualPosition.Y, myActualPosition.Z), !(myMachine.Pritalio.Head.ActiveHead == HeadTypes.Camera));
    }
    /// <summary>
    /// Mirrors an point and return the result
    /// </summary>
    /// <param name="thePoint"></param>
    /// <returns></returns>
    protected static Point2D MirrorPoint(Point2D thePoint)
    {
      Point2D materialPoint = new Point2D(thePoint);
      var machine = UILogicController.InstanceRP.MachineControllerPritalio;
      if (machine == null || machine.Pritalio == null)
      {
        return materialPoint;
      }

      if (UILogicController.InstanceRP.PlacementController.IsMachineMirrored())
      {
        // The point is reflected across the line through ReflexionAxisPoint1. A Y-axis mirroring
        // flips Y; otherwise X is flipped.
        if (machine.Pritalio.MirroringAxis == MirroringAxisType.YAxis)
          materialPoint = new Point2D(thePoint.X, 2.0 * machine.ReflexionAxisPoint1.Y - thePoint.Y);
        else
          materialPoint = new Point2D(2.0 * machine.ReflexionAxisPoint1.X - thePoint.X, thePoint.Y);
      }

      return materialPoint;
    }

    static Polyline2D computeRectangleByPointsAndSize(Point2D theLowerLeftPnt, Point2D theUpperRightPnt,
                                                      double theMaterialWidth, double theMaterialHeight)
    {
      Polyline2D materialArea = null;
      // Null is returned unless the upper right lies strictly up and right of the lower left and
      // both sizes are positive. Callers check for null before indexing the points.
      if (theLowerLeftPnt != null
          && theUpperRightPnt != null
          && theLowerLeftPnt.X < theUpperRightPnt.X
          && theLowerLeftPnt.Y < theUpperRightPnt.Y
          && theMaterialWidth > 0
          && theMaterialHeight > 0
        )
      {
        // The rectangle is built around the taught diagonal: both corners lie on it, so the
        // diagonal length fixes the scale rather than the distance between the taught points.
        // Example: a 100 x 80 board gives a diagonal of about 128.06.
        double materialDiagonal = Math.Sqrt(theMaterialWidth * theMaterialWidth + theMaterialHeight * theMaterialHeight);

        // ---- prepare axes
        Vector2D xAxis = new Vector2D(theLowerLeftPnt, theUpperRightPnt);
        xAxis.Normalize();
        double xAngle = Math.Asin(xAxis.Y);
        // xAngle2 is the angle between the diagonal and the board's long edge. Example: 100 x 80
        // gives acos(100/128.06), about 38.66 degrees.
        double xAngle2 = Math.Acos(theMaterialWidth / materialDiagonal);
        // yAngle is the angle between the diagonal and the short edge. It is the complement of
        // xAngle2, so for 100 x 80 it is about 51.34 degrees.
        double yAngle = Math.Acos(theMaterialHeight / materialDiagonal);

        // ---- generate rectangle
        materialArea = new Polyline2D();
        materialArea.IsClosed = true;
        Point2D center = new Point2D((theLowerLeftPnt.X + theUpperRightPnt.X) / 2,
                                     (theLowerLeftPnt.Y + theUpperRightPnt.Y) / 2);
        // Half the board diagonal along the taught direction. Points 0 and 2 are therefore centred
        // on the midpoint of the taught corners, at the exact board diagonal apart, even if the
        // operator taught them closer or further apart.
        Vector2D dir = xAxis * (materialDiagonal / 2); // Hilfsvektor für die Generierung des gedrehten Materialrechtecks
        materialArea.Points.Add(center.Translated(dir * -1)); //unterer linker Punkt
        // Point 1 is reached by turning the diagonal direction by yAngle (counterclockwise) and
        // stepping by the board height. Point 3 is reached by turning it by -xAngle2 and stepping
        // by the width. Together they close the rotated rectangle in the order 0 = lower left, 1,
        // 2 = upper right, 3.
        Vector2D gh = xAxis * theMaterialHeight;
        gh.Rotate(yAngle);
        materialArea.Points.Add(materialArea.Points[0].Translated(
          gh
          ));
        materialArea.Points.Add(center.Translated(dir));      //oberer rechter Punkt
        Vector2D ab = xAxis * theMaterialWidth;
        ab.Rotate(-xAngle2);
        materialArea.Points.Add(materialArea.Points[0].Translated(
         ab
         ));
      }

      return materialArea;
    }
        /// <summary>
        /// Place material
        /// Calls the placement Dialog
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            Material myMaterial = null;
            Rect2D myMaterialRect = null;
            double myMaterialThickness = 0;
            object myParameterObject = null;

            myDialog.IsNotTeached = true;
            myIsOperatingMaterialPlacement = true;

            myMachine = UILogicController.InstanceRP.MachineControllerPritalio;
            myPritalio = myMachine.Pritalio;

            // The machine must be connected
            if ((myPritalio == null) || !myPritalio.IsConnected)
            {
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
                                           TranslationController.tr("MSG_CANT_RUN_OPERATION", this),
                                           TranslationController.tr("MSG_CANT_RUN_OPERATION_INFO", this));
                // Each failed check aborts the operation and returns before any handler is
                // attached or any setting is changed.
                Abort();
                return;
            }

            // These handlers are attached only after the connection check, and every exit path
            // that follows must detach them again; stop, abort and commit each remove them.
            myMachine.ToolDeeperThanPenUpHeight += myToolDeeperThanPenUpHandler;
            myMachine.MachineMovingDown         += myMachineMovingDownHandler;

            if ((myMachine.Pritalio != null) &&
                (myMachine.Pritalio.EventsAndMessages != null))
            {
                myMachine.Pritalio.EventsAndMessages.PritalioControllerInfo += myPritalioInfoHandler;
            }

            // A material must be defined for the project
            if (!OperationMaterialProperties.GetProjectMaterial(out myMaterial) ||
                !Material.IsValid(myMaterial))
            {
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
                                           TranslationController.tr("MSG_CANT_RUN_OPERATION", this),
                                           TranslationController.tr("MSG_CANT_LOAD_MATERIAL_INFO", this));
                Abort();
                return;
            }

            // Not available for laser machines
            if (myPritalio.IsProtoLaser)
            {
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
                                           TranslationController.tr("MSG_CANT_RUN_OPERATION", this),
                                           TranslationController.tr("MSG_MACHINE_DOES_NOT_SUPPORTED", this));
                Abort();
                return;
            }

            // Resumed only after all three checks have passed.
            resumeOperation();

            myDialog.MaterialType = myMaterial.Name;

            myMaterialRect = null;
            // Falls back to the default size and thickness when the project defines none, so the
            // dialog never gets a null rectangle.
            if (!OperationMaterialProperties.GetMaterialSize(out myMaterialRect, out myMaterialThickness))
            {
                myMaterialRect      = OperationMaterialProperties.GetDefaultMaterialSize();
                myMaterialThickness = OperationMaterialProperties.GetDefaultMaterialThickness();
            }

            if (!UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined)
            {
                // -1 marks the stored surface level as undefined, so it is taught again.
                myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm = -1d;
                myMaterialThickness = -1d;
            }

            myDialog.MaterialWidth  = myMaterialRect.Width;
            myDialog.MaterialHeight = myMaterialRect.Height;
            myDialog.MaterialDepth  = myMaterialThickness;

            myMaterialSize = new Point2D(myMaterialRect.Width, myMaterialRect.Height);

            myParameterObject = myParameters.GetLastParameter();

            // Without parameters the dialog is not in production view mode.
            if (myParameterObject == null)
            {
                myDialog.ProductionViewMode = false;
            }
            else
            {
                if ((myMachine.Pritalio != null) &&
                    (myMachine.Pritalio.Head.ActiveHead == HeadTypes.Engraving))
                {
                    // An active engraver is swapped for the router.
                    myMachine.Pritalio.Head.SetActiveHead(HeadTypes.Mill, false);
                }

                myDialog.ProductionViewMode = true;
            }

            // The camera head is used for the whole placement.
            myMachine.Pritalio.Head.SetActiveHead(HeadTypes.Camera, false);
            myMachine.Pritalio.Camera.SetCrosshairState(true);

            checkValuesDefined();

            // The machine view is brought forward so the operator can follow the head during
            // placement.
            var viewFrameMachine = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;

            if (viewFrameMachine.IsOpen)
            {
                viewFrameMachine.Activate();
            }
            else
            {
                viewFrameMachine.Open(WindowOpenMethod.OnScreen);
            }

            // Keeps the material region and the default project placement so they can be put back
            // once the placement ends.
            myBackUpArea    = myMachine.MaterialRegion;
            myBackPlacement = UILogicController.InstanceRP.PlacementController.GetCurrentPlacement(PlacementController.DefaultProjectID);

            UpdateDialogData();
            updateSurfaceBlock();

            // The exhaust is switched on while the dialog is open; suspendOperation switches it
            // off again.
            myMachine.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Active);

            myDialog.ShowView(UILogicController.MainFrame);
            // Reset after Show so a result left over from an earlier run cannot end the wait loop
            // at once.
            myDialog.DialogResult = DialogResult.None;

            // Wait until the dialog has been closed
            while (myDialog.DialogResult == DialogResult.None)
            {
                // Pumps the message loop so the modeless dialog, the positioning window and
                // machine events stay responsive while this method blocks; without it the UI
                // thread would hang and DialogResult could never change.
                Application.DoEvents();
                // Polls four times a second; the loop ends only when something sets DialogResult
                // to a value other than None, such as suspendOperation setting Cancel.
                System.Threading.Thread.Sleep(250);
            }

            // Cleared only after the wait loop ends; an early return above leaves this flag set to
            // true.
            myIsOperatingMaterialPlacement = false;
        }

        /// <summary>
        /// stopOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void stopOperation()
        {
            myMachine.ToolDeeperThanPenUpHeight -= myToolDeeperThanPenUpHandler;
            myMachine.MachineMovingDown         -= myMachineMovingDownHandler;

            if ((myMachine.Pritalio != null) &&
                (myMachine.Pritalio.EventsAndMessages != null))
            {
                myMachine.Pritalio.EventsAndMessages.PritalioControllerInfo -= myPritalioInfoHandler;
            }

            // Runs after the handlers are detached, so no machine event reaches the operation
            // while it is being cleared.
            suspendOperation();
        }

        /// <summary>
        /// suspendOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void suspendOperation()
        {
            // Nothing is restored when the machine is gone or disconnected, so the joystick, mouse
            // mover and cover monitoring keep whatever state they had.
            if ((myMachine == null) || (myPritalio == null) || !myPritalio.IsConnected)
            {
                return;
            }

            myPritalio.EventsAndMessages.PritalioControllerInfo -= onMachineInfo;
            UILogicController.InstanceRP.MachiningDisplay.MirrorStateChanged -= onMirrorStateChanged;

            // Restores the values saved in resumeOperation; these fields hold meaningful values
            // only after resume has run.
            myMachine.CoverMonitoring = myOldCoverMonitoring;

            if (!myWasMouseMoverActive)
            {
                myMachine.MouseMoverActive = false;
            }

            ViewFramePositioning cControls = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
            if (cControls != null)
            {
                cControls.IsManualMoveActive = myWasJoystickActive;
                cControls.UpdateSectionsAvailability(ViewFramePositioning.Sections.WorkingHeadActions |
                                             ViewFramePositioning.Sections.Operating, true);
            }

            // Ends the wait loop in startOperation.
            myDialog.DialogResult = DialogResult.Cancel;

            // Lifts the head and stops the spindle if it is turning or has been asked to turn.
            if ((myPritalio.SpindleMotor.CurrentMotorRotation > 0d) || (myPritalio.SpindleMotor.ExpectedMotorRotation > 0d))
            {
                myPritalio.ZAxis.MoveAbsZ(0d);
                myPritalio.SpindleMotor.SwitchOff(true, true);
            }

            myPritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.OFF);
        }

        /// <summary>
        /// abortOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void abortOperation()
        {
            myMachine.ToolDeeperThanPenUpHeight -= myToolDeeperThanPenUpHandler;
            myMachine.MachineMovingDown         -= myMachineMovingDownHandler;

            if ((myMachine.Pritalio != null) &&
                (myMachine.Pritalio.EventsAndMessages != null))
            {
                myMachine.Pritalio.EventsAndMessages.PritalioControllerInfo -= myPritalioInfoHandler;
            }
        }

        /// <summary>
        /// commitOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void commitOperation()
        {
            myMachine.ToolDeeperThanPenUpHeight -= myToolDeeperThanPenUpHandler;
            myMachine.MachineMovingDown         -= myMachineMovingDownHandler;

            if ((myMachine.Pritalio != null) &&
                (myMachine.Pritalio.EventsAndMessages != null))
            {
                myMachine.Pritalio.EventsAndMessages.PritalioControllerInfo -= myPritalioInfoHandler;
            }
        }

        /// <summary>
        /// resumeOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void resumeOperation()
        {
            if ((myMachine == null) || (myPritalio == null) || !myPritalio.IsConnected)
            {
                return;
            }

            myPritalio.EventsAndMessages.PritalioControllerInfo += onMachineInfo;
            UILogicController.InstanceRP.MachiningDisplay.MirrorStateChanged += onMirrorStateChanged;

            ViewFramePositioning cControls = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;

            if (cControls != null)
            {
                // Only the positioning controls are usable during the placement
                myWasJoystickActive = cControls.IsManualMoveActive;
                cControls.IsManualMoveActive = true;
                cControls.UpdateSectionsAvailability(ViewFramePositioning.Sections.XY_Positioning |
                                             ViewFramePositioning.Sections.Z_Positioning |
                                             ViewFramePositioning.Sections.Heads, true);
                // Working-head actions and operating controls stay locked until suspendOperation
                // enables them again.
                cControls.UpdateSectionsAvailability(ViewFramePositioning.Sections.WorkingHeadActions |
                                             ViewFramePositioning.Sections.Operating, false);
            }

            // The mouse mover is forced on, and suspend turns it off only when it was off before.
            myWasMouseMoverActive = myMachine.MouseMoverActive;

            if (!myWasMouseMoverActive)
            {
                myMachine.MouseMoverActive = true;
            }

            // Only saved here; this method never changes cover monitoring.
            myOldCoverMonitoring = myMachine.CoverMonitoring;
        }
        
        protected static bool SaveMaterialPosition(Point2D theLowerLeftPnt, Point2D theUpperRightPnt)
        {
            var aPreferencesController = UILogicController.PreferencesController;
            if (aPreferencesController == null)
                return false;
            
            aPreferencesController.SetValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstatePositionX, theLowerLeftPnt.X);
            aPreferencesController.SetValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstatePositionY, theLowerLeftPnt.Y);
            aPreferencesController.SetValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstateEndPositionX, theUpperRightPnt.X);
            aPreferencesController.SetValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstateEndPositionY, theUpperRightPnt.Y);

            return true;
        }
    ///<summary>
    ///  Checks whether the entered corner points define a valid area.
    ///</summary>
    ///
    ///<param name="theLowerLeftCorner">Lower-left corner.</param>
    ///<param name="theUpperRightCorner">Upper-right corner.</param>
    ///
    ///<returns>True if corner points define valid area</returns>
    ///
    protected static bool IsValidArea(Point2D theLowerLeftCorner, Point2D theUpperRightCorner)
    {
      var success = false;

      // Width and height must both be strictly positive. A zero-size or inverted rectangle, or a
      // null corner, is invalid.
      if (null != theLowerLeftCorner && null != theUpperRightCorner &&
          (theUpperRightCorner.X - theLowerLeftCorner.X > 0 && theUpperRightCorner.Y - theLowerLeftCorner.Y > 0))
      {
        success = true;
      }

      return success;
    }


    /// <summary>
    /// Get the machine's material region
    /// </summary>
    public static Polyline2D GetMaterialRegion()
    {
      // The region stays null when no preferences controller exists.
      Polyline2D region = null;

      var preferencesController = UILogicController.PreferencesController;

      if (preferencesController != null)
      {
        Rect2D size;
        double height;

        if (!OperationMaterialProperties.GetMaterialSize(out size, out height))
        {
          // When no material size is available, a 100 by 100 rectangle is assumed for the width
          // and height below.
          size = new Rect2D(0, 100, 0, 100);
        }

        Point2D lowerLeft = null;
        Point2D upperRight = null;

        // The stored corners are used only when all four preferences exist. Otherwise the corners
        // are derived from the machine's working area.
        if (preferencesController.IsValueFound(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstatePositionX) &&
            preferencesController.IsValueFound(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstatePositionY) &&
            preferencesController.IsValueFound(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstateEndPositionX) &&
            preferencesController.IsValueFound(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstateEndPositionY))
        {
          lowerLeft = new Point2D(preferencesController.GetDoubleValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstatePositionX), preferencesController.GetDoubleValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstatePositionY));
          upperRight = new Point2D(preferencesController.GetDoubleValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstateEndPositionX), preferencesController.GetDoubleValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstateEndPositionY));
        }
        else if (UILogicController.InstanceRP.MachineControllerPritalio is MachineLogicController machineController &&
                 null != machineController.WorkingArea)
        {
          // The lower-left corner is the working area's minimum corner, and the upper-right
          // corner lies one material size further on. For example, (5, 5) with size 100 by 80
          // gives (105, 85).
          lowerLeft = new Point2D(machineController.WorkingArea.XMin,
                                  machineController.WorkingArea.YMin);
          upperRight = new Point2D(lowerLeft.X + size.Width, lowerLeft.Y + size.Height);
        }

        // If neither branch ran, both corners are still null and no region is built.
        region = computeRectangleByPointsAndSize(lowerLeft, upperRight, size.Width, size.Height);
      }

      return region;
    }
    /// <summary>
    /// Static, so it depends only on the size and region passed in. Both arguments must already be
    /// a Point2D and a Polyline2D, otherwise the casts throw.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void updateProjectPlacement(Object theMaterialSize, Object theMaterialRegion) {
      Point2D materialSize = (Point2D)theMaterialSize;
      Polyline2D materialRegion = (Polyline2D)theMaterialRegion;
      var placementController = UILogicController.InstanceRP.PlacementController;
      // Without a placement controller the placement is left unchanged.
      if (placementController == null) {
        return;
      }
      // Angle of the first edge from its rise over the material width, e.g. width 100 and rise 5
      // give asin(0.05), about 0.05 rad. A rise larger than the width in magnitude makes Asin
      // return NaN.
      double angle = Math.Asin((materialRegion.Points[1].Y - materialRegion.Points[0].Y) / materialSize.X);
      PlacementData placementData = new PlacementData();
      placementData.OffsetX = materialRegion.Points[0].X;
      placementData.OffsetY = materialRegion.Points[0].Y;
      placementData.CopyNumberX = 1;
      placementData.CopyNumberY = 1;
      placementData.SpacingX = 0;
      placementData.SpacingY = 0;
      placementData.Angle = angle;
      Rect2D projectPlacement = placementController.GetProjectGeomBox(PlacementController.DefaultProjectID);
      Point2D origin = new Point2D(projectPlacement.XMin, projectPlacement.YMin);
      // Rotates the project's minimum corner about the table origin by the same angle. The
      // difference from the unrotated corner is added to the offset, so the rotated project keeps
      // its corner on the material's first point.
      Point2D rotatedOrigin = new Point2D(origin.X * Math.Cos(angle) - origin.Y * Math.Sin(angle), origin.X * Math.Sin(angle) + origin.Y * Math.Cos(angle));
      placementData.OffsetX += rotatedOrigin.X - origin.X;
      placementData.OffsetY += rotatedOrigin.Y - origin.Y;
      placementController.SetCurrentPlacement(PlacementController.DefaultProjectID, placementData);
    }

    protected override void onViewCancel(Object theSender, EventArgs theArgs) {
      if (myDialog.ProductionViewMode) {
        base.onViewOk(theSender, theArgs);
      } else {
        base.onViewCancel(theSender, theArgs);
      }
      // Runs after either cancel path, so the material area and placement always return to the
      // backed-up values.
      myMachine.MaterialRegion = myBackUpArea;
      UILogicController.InstanceRP.PlacementController.SetCurrentPlacement(PlacementController.DefaultProjectID, myBackPlacement);
      UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(true);
    }

    protected override void onViewClose(Object theSender, EventArgs theArgs) {
      base.onViewClose(theSender, theArgs);
      // Closing also restores the backed-up area and placement.
      myMachine.MaterialRegion = myBackUpArea;
      UILogicController.InstanceRP.PlacementController.SetCurrentPlacement(PlacementController.DefaultProjectID, myBackPlacement);
    }
# pragma warning restore 1591

        #region Input events

        private void onMachineMovingDown(object theSender, CancelEventArgs theArgs)
        {
            // Only the milling head needs the spindle checks. For the camera or other heads the
            // downward move is let through unchanged.
            if (myPritalio.Head.ActiveHead != HeadTypes.Mill)
            {
                theArgs.Cancel = false;
                return;
            }

            var cameraHeadOffsetState = UILogicController.OperationStack.GetOperationState((int)OperationID.CameraHeadOffset);
            // While camera-head-offset teaching runs on top of this operation, that operation owns
            // the moves, so no spindle start is forced here.
            if (cameraHeadOffsetState == OperationState.Started || cameraHeadOffsetState == OperationState.Suspended)
            {
                theArgs.Cancel = false;
                return;
            }

            if (!checkToolConditions())
            {
                theArgs.Cancel = true;
                return;
            }

            // Cover monitoring is switched on before the spindle starts. The previous state is
            // restored in suspendOperation.
            myMachine.CoverMonitoring = true;

            var result = myPritalio.SpindleMotor.SetRotation(myPritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.RotationSpeed);
            // The move is cancelled unless the spindle accepts the speed, the machine syncs, and
            // the motor really turns. This prevents lowering a stopped tool.
            if (result != Result.Ok
                || myPritalio.SynchronizeMachine() != Result.Ok
                || myPritalio.SpindleMotor.CurrentMotorRotation <= 0)
                theArgs.Cancel = true;
        }

        private bool checkToolConditions()
        {
            switch (myPritalio.Head.ActiveHead)
            {
                // The camera head cannot touch the board, so it always passes. The engraver is
                // always refused here.
                case HeadTypes.Camera:
                    return true;

                case HeadTypes.Engraving:
                    return false;

                default:
                    // A long milling tool must be loaded.
                    if (myPritalio.ToolController.ActiveToolId < 0 || myPritalio.ToolController.CurrentlyLoadedTool == null ||
                        myPritalio.ToolController.CurrentlyLoadedTool.ToolClass == null ||
                        !GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsLongTool(myPritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type))
                    {
                        CProMessageBox.ShowErrorOn(UILogicController.MainFrame,
                            TranslationController.tr("MSG_NO_TOOL_FOR_SURFACE_TITLE", this),
                            TranslationController.tr("MSG_NO_TOOL_FOR_SURFACE", this));
                        return false;
                    }

                    return true;
            }
        }

#pragma warning disable 1591

        private void onPritalioInfo(object theSender, InfoEventArgs theArgs)
        {
            if (theArgs == null)
                return;

            switch ((PritalioInfoCodes)theArgs.InfoCode)
            {
                case PritalioInfoCodes.SettingsChanged:
                    updateSurfaceBlock();
                    break;
            }
        }


#pragma warning restore 1591
        private void onTeachZOffsetRequested(object sender, EventArgs e)
        {
            myDialog.Hide();

            UILogicController.OperationStack.StartOperation((int)OperationID.CameraHeadOffset, TeachCameraSettings.TeachCameraMode.ZFocusOffset);

            updateSurfaceBlock();

            myDialog.Show();
        }

        #endregion

        #region Overloads
#pragma warning disable 1591
        /// <summary/>
        public override bool IsValid(Int32 theOtherOperationID)
        {
            switch (theOtherOperationID)
            {
                // erlaubt, soll aber das andere überschreiben
                case (int)OperationID.MaterialProperties:
                    return true;
                // löst diese Aufgabe ab
                case (int)OperationID.CameraHeadOffset:
                    return true;

                default:
                    if (GALDELIO.CPro2DBase.UI.OperationCamera.IsCameraOperation(theOtherOperationID))
                    {
                        return true;
                    }
                    return base.IsValid(theOtherOperationID);
            }
        }
#pragma warning restore 1591
        #endregion

        #region Methods

        private void updateSurfaceBlock()
        {
            if (myDialog == null)
                return;

            if (myDialog.IsDisposed)
                return;

            myDialog.Invoke(new Action(() =>
        {
            myDialog.MaterialSurfaceLevel = myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm;

            // Taking the surface with the camera is useful only with a known positive
            // camera-to-material offset. The milling head measures directly, so it always counts
            // as known.
            myDialog.IsCameraFocusOffsetKnown = myMachine != null && myMachine.Pritalio != null
                && ((myMachine.Pritalio.PritalioSettings != null && myMachine.Pritalio.PritalioSettings.Material != null
                     && myMachine.Pritalio.PritalioSettings.Material.Offset25DMaterialToCamera_mm > 0)
                    || (myMachine.Pritalio.Head != null && myMachine.Pritalio.Head.ActiveHead == HeadTypes.Mill));
        }));
        }

        private void checkValuesDefined()
        {
            //default values
            if (!myPritalio.PritalioSettings.Material.SurfaceThickness_mmSpecified)
            {
                myPritalio.PritalioSettings.Material.SurfaceThickness_mm = 0.018;
            }

            if (myPritalio.PritalioSettings.Material.MaterialThickness_mm < 0)
            {
                myPritalio.PritalioSettings.Material.MaterialThickness_mm = 1.55;
            }
            if (myPritalio.PritalioSettings.Dimensions.UnderlayPlateThickness_mm < 0)
            {
                myPritalio.PritalioSettings.Dimensions.UnderlayPlateThickness_mm = 2.0;
            }

        }

#pragma warning disable 1591
        /// <summary/>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            base.onViewOk(theSender, theArgs);

            double aSurfaceLevelDifference = myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm - myDialog.MaterialSurfaceLevel;
            myMachine.HasMaterialSurfaceThicknessChanged = Math.Abs(aSurfaceLevelDifference) > 0.001;

            myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm = myDialog.MaterialSurfaceLevel;

            if (Math.Abs(myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm - myPritalio.PritalioSettings.SurfaceHeight_mm) > 1d && myPritalio.PritalioSettings.Material.IsPure25DMode)
            {
                // Verschiebung der Fixierplatte um die Differenz abzüglich der Tiefenbegrenzer-Tiefe
                myPritalio.PritalioSettings.Material.Fixture25DPlateThickness_mm += myPritalio.PritalioSettings.SurfaceHeight_mm - myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm - 2.1d;
            }

            UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = true;

            if (myPritalio.PritalioSettings.SaveSettings() != Result.Ok)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.tr("MSG_CANT_SAVE_MATERIAL_SETTINGS", this));
            }

            myMachine.UpdateMachineSettings();

            ExecutionStatus = ExecutionStatus.Finished;

            openTransaction();

            SaveMaterialPosition(myMachine.MaterialRegion.Points[0], myMachine.MaterialRegion.Points[2]);
            UpdateProjectPlacement();

            commitTransaction();

            UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(true);
        }

        #endregion

        #region Static Methods

        /// <summary>Places the project on the stored material region.</summary>
        public static void UpdateProjectPlacement()
        {
            Rect2D aMaterialSize = null;

            Polyline2D aMaterialPosition = null;
            double aMaterialDepth = -1;
            if (OperationMaterialProperties.GetMaterialSize(out aMaterialSize, out aMaterialDepth))
            {
                aMaterialPosition = GetMaterialRegion();

                if (aMaterialPosition == null || aMaterialPosition.IsEmpty)
                    return;

                updateProjectPlacement(new Point2D(aMaterialSize.Width, aMaterialSize.Height), aMaterialPosition);
            }
        }

        /// <summary>
        /// Sets the material region to the values of the material properties
        /// </summary>
        public static void ResetMaterialPlacement()
        {
            if (UILogicController.PreferencesController == null)
                return;

            Rect2D materialSize;
            double surfaceHeight;
            if (!OperationMaterialProperties.GetMaterialSize(out materialSize, out surfaceHeight))
                materialSize = new Rect2D(0, 100, 0, 100);

            // The reset places the board at the working area's minimum corner, or at the origin
            // when there is no working area.
            Rect2D workingArea = UILogicController.InstanceRP.MachineControllerPritalio.WorkingArea;
            Point2D lowerLeft = workingArea != null ? new Point2D(workingArea.XMin, workingArea.YMin) : new Point2D(0, 0);
            SaveMaterialPosition(lowerLeft, new Point2D(lowerLeft.X + materialSize.Width, lowerLeft.Y + materialSize.Height));
        }

        public static bool IsMaterialPlacementActive()
        {
            return myIsOperatingMaterialPlacement;
        }

#pragma warning restore 1591
        #endregion

        public void SetParameter(object theParameter)
        {
            myParameters.AddParameter(theParameter);
        }
    }
}
