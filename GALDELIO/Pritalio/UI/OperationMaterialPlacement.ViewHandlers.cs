/*
 * Handles the material-placement dialog's events, turning head positions into a material area on
 * the machine and a placement for the default project. Position updates from the machine are
 * cached in myActualPosition, and the lower-left and upper-right handlers read that cache when a
 * corner is taught. The first corner of a new placement only shows a preview sized from
 * myMaterialSize. Once both corners are set, the area is computed, mirrored if needed, stored on
 * the machine and passed to updateProjectPlacement. Cancel and close put back the backed-up area
 * and placement.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines.Calibration;

namespace GALDELIO.Pritalio.UI {
  public partial class OperationMaterialPlacement : OperationTransaction, IParameterizable {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void updateProjectPlacement(Object theMaterialSize, Object theMaterialRegion) {
      Point2D materialSize = (Point2D)theMaterialSize;
      Polyline2D materialRegion = (Polyline2D)theMaterialRegion;
      PlacementController placementController = UserInterfaceController.Instance.PlacementController;
      if (placementController == null) {
        return;
      }
      // The rotation comes from the rise of the first edge over the material width: a rise of 50
      // over a width of 100 gives asin(0.5) ≈ 0.5236 rad. The ratio must lie within [-1, 1], or
      // Math.Asin returns NaN.
      double angle = Math.Asin((materialRegion.Points[1].Y - materialRegion.Points[0].Y) / materialSize.X);
      // One copy with no spacing places the project once, with its offset at the area's first
      // corner.
      PlacementData placementData = new PlacementData();
      placementData.OffsetX = materialRegion.Points[0].X;
      placementData.OffsetY = materialRegion.Points[0].Y;
      placementData.CopyNumberX = 1;
      placementData.CopyNumberY = 1;
      placementData.SpacingX = 0;
      placementData.SpacingY = 0;
      placementData.Angle = angle;
      // Rotating the project's minimum corner about (0,0) moves it, so the offset is shifted by
      // that move. For example, at 90° the origin (10,0) turns to (0,10), which adds (-10,10) to
      // the offset.
      Rect2D projectPlacement = placementController.GetProjectPlacement(PlacementController.DefaultProjectID);
      Point2D origin = projectPlacement.Min;
      Point2D rotatedOrigin = new Point2D(origin.X * Math.Cos(angle) - origin.Y * Math.Sin(angle), origin.X * Math.Sin(angle) + origin.Y * Math.Cos(angle));
      placementData.OffsetX += rotatedOrigin.X - origin.X;
      placementData.OffsetY += rotatedOrigin.Y - origin.Y;
      placementController.SetPlacementData(PlacementController.DefaultProjectID, placementData);
    }

    /// <summary>
    /// Either a rollback or the base cancel runs, chosen by whether the dialog was modified. The
    /// backed-up area and placement are restored in both cases.
    /// </summary>
    protected override void onViewCancel(Object theSender, EventArgs theArgs) {
      if (myDialog.IsModified) {
        rollbackTransaction(theSender, theArgs);
      } else {
        base.onViewCancel(theSender, theArgs);
      }
      myMachine.MaterialArea = myBackUpArea;
      UserInterfaceController.Instance.PlacementController.SetPlacementData(PlacementController.DefaultProjectID, myBackPlacement);
      // The main view is enabled again here; onViewClose does not do this.
      UserInterfaceController.Instance.MainView.Enabled = true;
    }

    protected override void onViewClose(Object theSender, EventArgs theArgs) {
      base.onViewClose(theSender, theArgs);
      myMachine.MaterialArea = myBackUpArea;
      UserInterfaceController.Instance.PlacementController.SetPlacementData(PlacementController.DefaultProjectID, myBackPlacement);
    }

    /// <summary>
    /// Only position-update events are handled. If reading the head fails, the last cached position
    /// is kept.
    /// </summary>
    void onMachineInfo(Object theSender, InfoEventArgs theArgs) {
      if (theArgs.InfoType != MachineInfoType.MachinePositionUpdated) {
        return;
      }
      Point4D actualPosition = null;
      if (((HeadController)myMachine.Auxiliaries.HeadController).GetHeadPosition(CurrentPosition.Actual, ref actualPosition) != Result.OK) {
        return;
      }
      myActualPosition = actualPosition;
    }

    void onMirrorStateChanged(Object theSender, EventArgs theArgs) {
      if (myDialog != null) {
        UpdateDialogData();
      }
    }

    /// <summary>
    /// The level is read from the Z axis first. If that read fails, the actual head Z is used, and
    /// a missing or negative head Z shows an error.
    /// </summary>
    void onSurfaceLevelRequested(Object theSender, EventArgs theArgs) {
      double surfaceLevel = -1;
      if (((ZAxis2DBase)myMachine.Auxiliaries.ZAxis).ReadMachinePosition(ref surfaceLevel) != Result.OK) {
        Point4D headPosition = null;
        Result result = ((HeadController)myMachine.Auxiliaries.HeadController).GetHeadPosition(CurrentPosition.Actual, ref headPosition);
        if (result != Result.OK || headPosition == null || headPosition.Z < 0) {
          UserInterfaceMsgBox.Instance.ShowError(TextResources.Get("", this), TextResources.Get("", this));
          return;
        }
        surfaceLevel = headPosition.Z;
      }
      if (!checkToolConditions()) {
        return;
      }
      // A positive level with a laser head is used directly, plus the absolute material-sensor
      // offset: a level of 12.5 with an offset of -2 gives 14.5.
      if (surfaceLevel > 0 && myMachine.Auxiliaries.HeadController.HeadType == HeadTypes.Laser) {
        myDialog.SurfaceLevel = surfaceLevel;
        myDialog.SurfaceLevel += Math.Abs(myMachine.Auxiliaries.MaterialSensor.Offset);
        return;
      }
      // For any other case, the dialog is reshown with the teach-camera mode set to surface level.
      // DialogResult is reset before Show so that the earlier result does not carry over.
      myDialog.Hide();
      ParameterServer.Instance.SetValue(1133, (object)TeachCameraSettings.TeachCameraMode.SurfaceLevel);
      updateSurfaceBlock();
      myDialog.DialogResult = DialogResult.None;
      myDialog.Show();
      myPritalio.Pen.SetState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Up);
    }

    void onLowerLeftRequested(Object theSender, EventArgs theArgs) {
      myPritalio.Pen.SetState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Up);
      // For the first corner of a new placement, the opposite corner is estimated from the
      // material size, so a head at (100,50) with a size of (300,200) previews up to (400,250).
      // UpperRight is cleared, so the next request for this corner only moves it until the other
      // corner is taught.
      if (myDialog.IsNewPlacement) {
        myDialog.IsNewPlacement = false;
        myDialog.LowerLeft = myActualPosition.ToPoint2D();
        myDialog.UpperRight = null;
        Point2D upperRight = new Point2D(myActualPosition.X + myMaterialSize.X, myActualPosition.Y + myMaterialSize.Y);
        Polyline2D previewArea = calculateMaterialArea(myDialog.LowerLeft, upperRight, myMaterialSize.X, myMaterialSize.Y);
        myMachine.MaterialArea = MirrorMaterialAreaIfNeeded(previewArea);
        askForAutoMoveToSecondPoint(upperRight);
        return;
      }
      if (myDialog.UpperRight == null) {
        myDialog.LowerLeft = myActualPosition.ToPoint2D();
        return;
      }
      if (!isValidDiagonal(myActualPosition.ToPoint2D(), myDialog.UpperRight)) {
        UserInterfaceMsgBox.Instance.ShowWarning(TextResources.Get("", this), TextResources.Get("", this));
        return;
      }
      myDialog.LowerLeft = myActualPosition.ToPoint2D();
      Polyline2D materialArea = calculateMaterialArea(myDialog.LowerLeft, myDialog.UpperRight, myMaterialSize.X, myMaterialSize.Y);
      if (materialArea == null) {
        return;
      }
      // Both corners are snapped to the computed area's points 0 and 2.
      myDialog.LowerLeft = materialArea.Points[0];
      myDialog.UpperRight = materialArea.Points[2];
      Vector2D direction = new Vector2D(materialArea.Points[0], materialArea.Points[3]);
      // The angle is asin of the x share of the edge from point 0 to point 3. An edge of (0,200)
      // gives 0.
      myDialog.Angle = Math.Asin(direction.X / direction.Length);
      myMachine.MaterialArea = MirrorMaterialAreaIfNeeded(materialArea);
      // The mirrored area stored on the machine is what the project placement is derived from.
      updateProjectPlacement(myMaterialSize, myMachine.MaterialArea);
      UserInterfaceController.Instance.MainView.Enabled = true;
      askForAutoMoveForSurfaceLevel();
    }

    /// <summary>
    /// Mirrors onLowerLeftRequested with the corners swapped. The estimated lower-left is the head
    /// position minus the material size.
    /// </summary>
    void onUpperRightRequested(Object theSender, EventArgs theArgs) {
      myPritalio.Pen.SetState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Up);
      if (myDialog.IsNewPlacement) {
        myDialog.IsNewPlacement = false;
        myDialog.UpperRight = myActualPosition.ToPoint2D();
        myDialog.LowerLeft = null;
        Point2D lowerLeft = new Point2D(myActualPosition.X - myMaterialSize.X, myActualPosition.Y - myMaterialSize.Y);
        Polyline2D previewArea = calculateMaterialArea(lowerLeft, myDialog.UpperRight, myMaterialSize.X, myMaterialSize.Y);
        myMachine.MaterialArea = MirrorMaterialAreaIfNeeded(previewArea);
        askForAutoMoveToSecondPoint(lowerLeft);
        return;
      }
      if (myDialog.LowerLeft == null) {
        myDialog.UpperRight = myActualPosition.ToPoint2D();
        return;
      }
      if (!isValidDiagonal(myDialog.LowerLeft, myActualPosition.ToPoint2D())) {
        UserInterfaceMsgBox.Instance.ShowWarning(TextResources.Get("", this), TextResources.Get("", this));
        return;
      }
      myDialog.UpperRight = myActualPosition.ToPoint2D();
      Polyline2D materialArea = calculateMaterialArea(myDialog.LowerLeft, myDialog.UpperRight, myMaterialSize.X, myMaterialSize.Y);
      if (materialArea == null) {
        return;
      }
      myDialog.LowerLeft = materialArea.Points[0];
      myDialog.UpperRight = materialArea.Points[2];
      Vector2D direction = new Vector2D(materialArea.Points[0], materialArea.Points[3]);
      // Uses the same point 0 to point 3 edge as the lower-left handler, so both corners yield the
      // same angle for one area.
      myDialog.Angle = Math.Asin(direction.X / direction.Length);
      myMachine.MaterialArea = MirrorMaterialAreaIfNeeded(materialArea);
      updateProjectPlacement(myMaterialSize, myMachine.MaterialArea);
      UserInterfaceController.Instance.MainView.Enabled = true;
      askForAutoMoveForSurfaceLevel();
    }
  }
}
