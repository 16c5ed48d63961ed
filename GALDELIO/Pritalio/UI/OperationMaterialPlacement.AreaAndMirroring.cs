/*
 * Handles the geometry side of material placement: checking and bounding a taught board area,
 * mirroring points, areas and angles when the head devices define a mirroring axis, and offering
 * automatic head moves while the board is taught. The two ask methods show a Yes/No message box,
 * store the new target in myActualPosition and then call MoveMachineToPosition, so the stored
 * position follows each requested move. Mirroring reads its settings from the machine controller
 * singletons. GetMaterialRegion builds the material polyline from machine preferences, or from
 * head device parameters when those preferences are incomplete.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.FaultMonitor.Common.IContracts;
using GALDELIO.Core.FaultMonitor.Common.IDataContracts;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D.PubSubEvents;
using GALDELIO.Core.Utility;
using HeadTypes = GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes;
using MirroringAxisType = GALDELIO.CPro2DBase.Machines.Enumerations.MirroringAxisType;
using GALDELIO.CPro2DBase.Machines.Pritalio;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Pritalio.UI.Properties;
using GALDELIO.Pritalio.Machines.InstantCode;
using GALDELIO.Core.UI.ToolPaths;
using GALDELIO.Core.UI.View3D.IDataContracts;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Device.SyreDex.IContracts;
using GALDELIO.Core.Client.Maths;
using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common.Dialogs;
using System.Linq;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  ///   Operation trap for the material placement.
  /// </summary>
  ///
  [ObfuscationAttribute(Exclude = true, ApplyToMembers = true)]
  public partial class OperationMaterialPlacement : OperationTransaction, IParameterizable
  {
    #region Methods

    /// <summary>
    /// Offers to move the head to the centre of the taught board, keeping the current Z. Without a
    /// dialog or with a drill head it returns before myIsAskedForSurfaceLevel is set, so the
    /// question can be asked again later. Example: LowerLeft (10,20) and UpperRight (110,70) give
    /// the target (60,45).
    /// </summary>
    private void askForAutoMoveForSurfaceLevel()
    {
      if (myDialog == null)
      {
        return;
      }

      if (myMachine.DeviceParameters.HeadDevices.HeadType == HeadTypes.Drill)
      {
        return;
      }

      if (MessageBox.Show(myDialog, Resources.CCombinedWarning, Resources.CAutoMove, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        // The target is the centre of the taught board, and Z is kept.
        myActualPosition = new Point4D(
          (myDialog.LowerLeft.X + myDialog.UpperRight.X) / 2.0,
          (myDialog.LowerLeft.Y + myDialog.UpperRight.Y) / 2.0,
          myActualPosition.Z);

        // Drill heads have already returned above, so the last argument evaluates to true here.
        MoveMachineToPosition(myMachine, myActualPosition, myMachine.DeviceParameters.HeadDevices.HeadType != HeadTypes.Drill);
      }

      // Set after either answer, so a No also marks the question as asked.
      myIsAskedForSurfaceLevel = true;
    }

    /// <summary>
    /// A No answer leaves myActualPosition and the machine untouched. A Yes moves the head to the
    /// second point in X and Y.
    /// </summary>
    private void askForAutoMoveToSecondPoint(Point2D theSecondPoint)
    {
      if (MessageBox.Show(myDialog, Resources.MoveToSecondPt, Resources.CAutoMove, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
      {
        return;
      }

      myActualPosition = new Point4D(theSecondPoint.X, theSecondPoint.Y, myActualPosition.Z);

      if (myMachine.DeviceParameters.HeadDevices.HeadType != HeadTypes.Drill)
      {
        // Non-drill heads may only lower Z by the surface level, never raise it, and Z is floored
        // at 0. Example: Z=5 and SurfaceLevel=2 give min(5,3)=3. Z=1 and SurfaceLevel=2 give -1,
        // clamped to 0. With SurfaceLevel=-2, min(5,7) keeps Z at 5.
        myActualPosition = new Point4D(myActualPosition.X, myActualPosition.Y, Math.Max(0.0,
                                                                                        Math.Min(myActualPosition.Z, myActualPosition.Z -
                                                                                                                     myMachine.DeviceParameters
                                                                                                                       .HeadDevices
                                                                                                                       .SurfaceLevel)));
      }

      MoveMachineToPosition(myMachine,
                            myActualPosition,
                            myMachine.DeviceParameters.HeadDevices.HeadType !=
                            HeadTypes.Drill);
    }

    /// <summary>
    /// Returns true only if no point lies outside the working area. It stops at the first outside
    /// point. It also returns true when the machine or its head devices are null, or when the
    /// polyline has no points.
    /// </summary>
    private bool checkAreaInsideMachine(Polyline2D theRequestedMaterialArea)
    {
      var area = true;

      if (myMachine != null && myMachine.DeviceParameters.HeadDevices != null)
      {
        foreach (var point in theRequestedMaterialArea.Points)
        {
          area = myMachine.DeviceParameters.HeadDevices.IsInWorkingArea(point);

          if (!area)
          {
            break;
          }
        }
      }

      return area;
    }

    /// <summary>
    /// Only the AJ_StorageRoutine mode checks and moves. Every other mode succeeds without moving
    /// the head.
    /// </summary>
    private Result checkNewZValue(double theZ)
    {
      if (myProcessMode != DepthProcessMode.AJ_StorageRoutine)
      {
        return Result.Success;
      }

      var distance = myPritalio.GetSafetyDistance();

      // Example: theZ=10 and distance=3 move the head to Z 7. With theZ=3 and distance=3 the
      // difference is 0, below 1e-3, so the user is told and the head stays put.
      if (theZ - distance < 1e-3)
      {
        myDialog.ShowMessageBox(Resources.CNewValue, Resources.CCanceled);
        return Result.Canceled;
      }

      // Z-Up with distance.
      myMachine.MoveMachineHead(new Point4D(myActualPosition.X, myActualPosition.Y, theZ - distance));
      return Result.Success;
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
      // Both corners must be non-null, and the area must have a strictly positive width and
      // height. Example: corners (0,0) and (10,0) give zero height and return false, and swapped
      // corners give negative sizes and also return false.
      var success = false;

      if (null != theLowerLeftCorner && null != theUpperRightCorner &&
          (theUpperRightCorner.X - theLowerLeftCorner.X > 0 && theUpperRightCorner.Y - theLowerLeftCorner.Y > 0))
      {
        success = true;
      }

      return success;
    }

    /// <summary>
    ///   Mirrors positions if a mirroring axis is set.
    /// </summary>
    ///
    /// <returns>the mirrored positions accordingly</returns>
    ///
    protected Polyline2D MirrorMaterialAreaIfNeeded(Polyline2D theMaterialArea)
    {
      if (theMaterialArea == null)
      {
        return null;
      }

      // The result starts from the input's points, so it comes back unmirrored when there is no
      // axis, no MachineLogicController, or the polyline does not have exactly four points.
      var materialAreaMirrored = new Polyline2D(theMaterialArea.Points);

      if (DeviceController.Instance is MachineLogicController deviceController && deviceController.DeviceParameters != null &&
          deviceController.DeviceParameters.HeadDevices.MirroringAxis != MirroringAxisType.NoAxis &&
          theMaterialArea.Points != null && theMaterialArea.Points.Count == 4)
      {
        var machineController = (MachineLogicController)CommonPritalioController.Instance.MachineController;

        if (machineController != null)
        {
          // Each mirrored corner is written to its partner index, swapping the pairs 0/1 and 2/3.
          // The order 1,0,3,2 is the reverse cyclic order, which undoes the winding flip that the
          // reflection itself causes.
          materialAreaMirrored.Points[1] = MirrorPointIfNeeded(theMaterialArea.Points[0]);
          materialAreaMirrored.Points[0] = MirrorPointIfNeeded(theMaterialArea.Points[1]);
          materialAreaMirrored.Points[3] = MirrorPointIfNeeded(theMaterialArea.Points[2]);
          materialAreaMirrored.Points[2] = MirrorPointIfNeeded(theMaterialArea.Points[3]);
        }
      }

      return materialAreaMirrored;
    }

    /// <summary>
    ///   Gets the working area of the machine.
    /// </summary>
    ///
    /// <returns>working area of the machine</returns>
    ///
    protected static Rect2D GetWorkingArea()
    {
      // Returns null when the controller, its parameters or its head devices are missing. The
      // Milling head type is always requested, whatever head is fitted. The direct cast throws if
      // MachineController is another type.
      Rect2D workingRegion = null;
      var machineController = (MachineLogicController)CommonPritalioController.Instance.MachineController;

      if (null != machineController?.DeviceParameters?.HeadDevices)
      {
        machineController.DeviceParameters.HeadDevices.GetWorkingArea(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Milling,
                                                      ref workingRegion);
      }

      return workingRegion;
    }

    /// <summary>
    ///   Mirrors the point if a mirroring axis is defined in the Machine Preferences.
    /// </summary>
    ///
    /// <param name="thePoint">point</param>
    /// <returns>the mirrored position according to the mirroring axis</returns>
    ///
    protected static Point2D MirrorPoint(Point2D thePoint)
    {
      Point2D mirroredPoint;
      var machineController = (MachineLogicController)CommonPritalioController.Instance.MachineController;

      if (machineController != null && machineController.DeviceParameters != null)
      {
        // The lower-left corner of the working area is the mirror line, so a point's distance from
        // it is kept but its side is swapped.
        var clampPosition = machineController.DeviceParameters.HeadDevices.LowerLeftCornerWorkingArea;

        if (machineController.DeviceParameters.HeadDevices.MirroringAxis !=
            CPro2DBase.Machines.Enumerations.MirroringAxisType.NoAxis)
        {
          if (machineController.DeviceParameters.HeadDevices.MirroringAxis ==
              CPro2DBase.Machines.Enumerations.MirroringAxisType.XAxis)
          {
            // Mirrored along X-Axis.
            mirroredPoint = new Point2D((2.0 * clampPosition.X) - thePoint.X, thePoint.Y);
          }
          else
          {
            // Mirrored along Y-Axis.
            mirroredPoint = new Point2D(thePoint.X, (2.0 * clampPosition.Y) - thePoint.Y);
          }
        }
        else
        {
          // With no axis, or without a controller and parameters, a copy of the point is returned.
          mirroredPoint = new Point2D(thePoint);
        }
      }
      else
      {
        mirroredPoint = new Point2D(thePoint);
      }

      return mirroredPoint;
    }

    /// <summary>
    ///   Mirrors the point if needed (mirroring axis isn't set to NoAxis).
    /// </summary>
    ///
    /// <param name="thePoint">point to mirror</param>
    /// <returns>the eventually mirrored point</returns>
    ///
    public static Point2D MirrorPointIfNeeded(Point2D thePoint)
    {
      // The axis is checked here against DeviceController.Instance, but MirrorPoint reads its
      // parameters from CommonPritalioController.Instance.MachineController.
      return DeviceController.Instance is MachineLogicController machineController && machineController.DeviceParameters != null && machineController.DeviceParameters.HeadDevices
        .MirroringAxis != CPro2DBase.Machines.Enumerations.MirroringAxisType.NoAxis
        ? MirrorPoint(thePoint)
        : new Point2D(thePoint);
    }

    /// <summary>Mirrors the given angle if a mirroring axis is set. (generally only needed for drilling)</summary>
    ///
    /// <param name="theAngle">angle to transform</param>
    ///
    /// <returns>mirrored angle, axis independent</returns>
    ///
    public static double MirrorAngleIfNeeded(double theAngle)
    {
      // With any mirroring axis set the angle is negated, for example 30 becomes -30. Otherwise
      // the angle is returned as given.
      return DeviceController.Instance is MachineLogicController machineController && machineController.DeviceParameters != null && machineController.DeviceParameters.HeadDevices
        .MirroringAxis != CPro2DBase.Machines.Enumerations.MirroringAxisType.NoAxis
        ? -theAngle
        : theAngle;
    }


    /// <summary>
    /// Get the machine's material region
    /// </summary>
    public static Polyline2D GetMaterialRegion()
    {
      // Returns null when there is no preferences controller.
      Polyline2D region = null;

      var preferencesController = (PreferencesController)CommonPritalioController.Instance.PreferencesController;

      if (preferencesController != null)
      {
        Rect2D size;
        double height;

        if (!OperationMaterialProperties.GetMaterialSize(out size, out height))
        {
          // Fallback size, used when the stored material size cannot be read.
          size = new Rect2D(0, 100, 0, 100);
        }

        Point2D lowerLeft = null;
        Point2D upperRight = null;

        // Preferences are used only when all four keys are present. Otherwise the lower-left
        // corner comes from the head devices' MaterialSize Width and Length, and the upper-right
        // corner is offset by the material size. Example: (5,10) plus width 100 and height 50
        // gives (105,60).
        if (preferencesController.HasStringPreference(MachinePreferences.CLAMPING_POINT_X) &&
            preferencesController.HasStringPreference(MachinePreferences.CLAMPING_POINT_Y) &&
            preferencesController.HasStringPreference(MachinePreferences.MATERIAL_UPPER_RIGHT_X) &&
            preferencesController.HasStringPreference(MachinePreferences.MATERIAL_UPPER_RIGHT_Y))
        {
          lowerLeft = new Point2D(preferencesController.GetDoublePreference(MachinePreferences.CLAMPING_POINT_X), preferencesController.GetDoublePreference(MachinePreferences.CLAMPING_POINT_Y));
          upperRight = new Point2D(preferencesController.GetDoublePreference(MachinePreferences.MATERIAL_UPPER_RIGHT_X), preferencesController.GetDoublePreference(MachinePreferences.MATERIAL_UPPER_RIGHT_Y));
        }
        else if (DeviceController.Instance is MachineLogicController machineController &&
                 null != machineController.DeviceParameters)
        {
          lowerLeft = new Point2D(machineController.DeviceParameters.HeadDevices.MaterialSize.Width,
                                  machineController.DeviceParameters.HeadDevices.MaterialSize.Length);
          upperRight = new Point2D(lowerLeft.X + size.Width, lowerLeft.Y + size.Height);
        }

        // If neither branch ran, both corners are still null when passed in. In the preferences
        // branch, the corners are not made to agree with size.
        region = new Polyline2D(lowerLeft, upperRight, size.Width, size.Height);
      }

      return region;
    }
    #endregion
  }
}
