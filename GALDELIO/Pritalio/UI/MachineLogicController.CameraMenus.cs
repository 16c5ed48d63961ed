/*
 * Works out which machine and camera commands are enabled or visible from the current machine,
 * camera, tool holder, job and vacuum-table state, and passes each result to the operation
 * tracker. UpdateMachineAndCameraMenus stores five derived flags in myStateCash, keyed by
 * MachineState. It re-sends the commands tied to a flag only when that flag differs from its
 * stored value or a forced update is asked for. The drill, simulation, scoreline and load commands
 * are sent on every call. The remaining helpers open the camera view, step the camera light within
 * 0 to 100 percent, and choose which tool task feeds the tool info display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using Document = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// This class implements the MachineLogic for Pritalio machines.
  /// </summary>
  public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
  {
    /// <summary>
    /// Updates the commands according their authorization. 
    /// Needs to be call for batch updates.
    /// </summary>
    /// <param name="theForceUpdate">If true, then update anyway.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateMachineAndCameraMenus(bool theForceUpdate)
    {
      // Nearly every derived flag below is ANDed with compatibility, so when the machine is not
      // compatible the camera, toolpath, tool holder, vacuum, busy and operating flags are all
      // false.
      bool theIsMachineCompatible = IsMachineCompatible;
      bool theIsOperating = theIsMachineCompatible && IsMachineOperating;
      bool theIsCameraAvailable = IsCameraAvailable;
      bool theIsToolHolderMounted = (Pritalio != null) && Pritalio.IsToolHolderMounted;
      // A job counts as present when the open document holds at least one object of type Job. With
      // no document the flag is false.
      bool theBoolIsJob = (Document.Document != null) &&
                          (Document.Document.GetObjects(GALDELIO.Core.IContracts.ObjectType.Job).Count() > 0);
      bool theIsCamera = theIsMachineCompatible && theIsCameraAvailable;
      bool theIsToolpath = theIsMachineCompatible && theBoolIsJob;
      // The tool holder flag needs the camera as well: it is true only when the machine is
      // compatible, the camera is available and the tool holder is mounted.
      bool theToolHolder = theIsCamera && theIsToolHolderMounted;
      // Only theIsMachineCompatible guards this line, so it assumes Pritalio is non-null whenever
      // the machine is compatible.
      bool theIsVacuumTable = theIsMachineCompatible && (Pritalio.Motherboard != null) && Pritalio.Motherboard.IsVacuumTableMounted;
      bool theIsBusy = theIsMachineCompatible && IsMachineBusy;

      // The cache is created on the first call, so that call finds every key missing and treats
      // every command group as changed.
      if (myStateCash == null)
      {
        myStateCash = new Dictionary<MachineState, bool>();
      }

      bool theIsConnectionChanged = false;
      // Each of the five blocks follows the same pattern: compare the new flag with the stored
      // one, mark the group changed if they differ, and store the new value. For example, the
      // first call with a compatible machine finds no key, marks the connection as changed and
      // stores true; the next call with the machine still compatible leaves it unchanged and skips
      // the connection commands.
      if (!myStateCash.ContainsKey(MachineState.MachineConnected) ||
          (myStateCash[MachineState.MachineConnected] != theIsMachineCompatible))
      {
        theIsConnectionChanged = true;
        myStateCash[MachineState.MachineConnected] = theIsMachineCompatible;
      }

      bool theIsCameraChanged = false;
      if (!myStateCash.ContainsKey(MachineState.CameraAvailable) ||
          (myStateCash[MachineState.CameraAvailable] != theIsCamera))
      {
        theIsCameraChanged = true;
        myStateCash[MachineState.CameraAvailable] = theIsCamera;
      }

      bool theIsToolHolderChanged = false;
      if (!myStateCash.ContainsKey(MachineState.ToolHolderAvailable) ||
          (myStateCash[MachineState.ToolHolderAvailable] != theToolHolder))
      {
        theIsToolHolderChanged = true;
        myStateCash[MachineState.ToolHolderAvailable] = theToolHolder;
      }

      bool theIsToolpathChanged = false;
      if (!myStateCash.ContainsKey(MachineState.ToolpathAvailable) ||
          (myStateCash[MachineState.ToolpathAvailable] != theIsToolpath))
      {
        theIsToolpathChanged = true;
        myStateCash[MachineState.ToolpathAvailable] = theIsToolpath;
      }

      bool theIsVacuumTableChanged = false;
      if (!myStateCash.ContainsKey(MachineState.VacuumTableMounted) ||
          (myStateCash[MachineState.VacuumTableMounted] != theIsVacuumTable))
      {
        theIsVacuumTableChanged = true;
        myStateCash[MachineState.VacuumTableMounted] = theIsVacuumTable;
      }

      // Forcing happens after the cache has been updated, so the stored flags still reflect the
      // current state and the next unforced call compares against them.
      if (theForceUpdate)
      {
        theIsConnectionChanged = true;
        theIsVacuumTableChanged = true;
        theIsCameraChanged = true;
        theIsToolpathChanged = true;
        theIsToolHolderChanged = true;
      }

      // Ready means compatible and not operating. The busy state is tracked separately and blocks
      // some commands on top of this.
      bool theIsMachineReady = theIsMachineCompatible && !theIsOperating;

      //
      // Device connected:
      //
      if (theIsConnectionChanged)
      {
        // Machine specific options are offered only for the ProtoMilling3S52S type, and only while
        // the machine is ready.
        bool theIsSpecialType = theIsMachineCompatible && (Pritalio.MachineType == PritalioTypes.ProtoMilling3S52S);
        updateCommandStatus(theIsMachineReady && theIsSpecialType, OperationID2DBase.MachineSpecificOptions);
        updateCommandStatus(theIsMachineReady && !theIsBusy, OperationID2DBase.DeviceInformation);
      }

      //
      // Vacuum table:
      //
      if (theIsVacuumTableChanged || theIsConnectionChanged)
      {
        // The vacuum table command is enabled only while a table is mounted, so it follows both
        // the table flag and the connection flag.
        updateCommandStatus(theIsMachineReady && theIsVacuumTable && !theIsBusy, OperationID2DBase.VacuumTable);
      }

      //
      // Job:
      //
      if (theIsToolpathChanged)
      {
        // All three job commands share one condition: a job exists and the machine is ready.
        updateCommandStatus(theIsMachineReady && theIsToolpath, OperationID2DBase.UnloadJob);
        updateCommandStatus(theIsMachineReady && theIsToolpath, OperationID2DBase.JobPreview);
        updateCommandStatus(theIsMachineReady && theIsToolpath, OperationID2DBase.JobReferringToMachine);
      }

      //
      // Job / Go to tool holder:
      //
      if (theIsToolHolderChanged)
      {
        // Going to the tool holder needs the camera, a mounted tool holder, a ready machine and no
        // busy state.
        updateCommandStatus(theIsMachineReady && theToolHolder && !theIsBusy, OperationID2DBase.ReferToToolHolder);
      }

      //
      // Camera:
      //
      if (theIsConnectionChanged || theIsCameraChanged)
      {
        // Connected here only means the camera state is not OutOfOrder. This differs from
        // theIsCamera, which comes from availability and compatibility.
        bool theIsCameraConnected = (Pritalio != null) &&
                                    (Pritalio.CameraState != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.OutOfOrder);

        if (theIsBusy)
        {
          // While busy, the fixed values true, false, true are passed in place of the live camera
          // state.
          updateCameraStatus(true, false, true);
        }
        else
        {
          // When not busy, the live camera connection, the looking-through-camera state and
          // camera-available-and-not-operating are passed through.
          updateCameraStatus(theIsCameraConnected, (Pritalio != null) && Pritalio.IsLookingThroughCamera, theIsCamera && !theIsOperating);
        }

        updateCommandStatus(theIsCamera && !theIsBusy, OperationID2DBase.Camera);
      }

      //
      // Job / Drill here:
      //
      updateCommandVisibility((Pritalio != null) && Pritalio.IsEngraving, OperationID2DBase.DrillHere);
      // This command and the ones below it are not cached. They are sent on every call, so a
      // change in IsEngraving or the machine type takes effect on the next call whatever the
      // cached flags say.
      updateCommandStatus(theIsMachineReady && (Pritalio != null) && Pritalio.IsEngraving, OperationID2DBase.DrillHere);

      //
      // Job / Simulation:
      //
      updateCommandVisibility((Pritalio != null) && Pritalio.IsEngraving, OperationID2DBase.Simulation);
      updateCommandStatus(theIsMachineReady && (Pritalio != null) && Pritalio.IsEngraving, OperationID2DBase.Simulation);

      //
      // Load Scorelines Job:
      //
      updateCommandVisibility((Pritalio != null) && ((Pritalio.MachineType == PritalioTypes.ProtoMilling3S52S) ||
                                                     (Pritalio.MachineType == PritalioTypes.ProtoMilling4S) ||
                                                     (Pritalio.MachineType == PritalioTypes.ProtoMilling3UV62) ||
                                                     (Pritalio.MachineType == PritalioTypes.ProtoMilling3M40) ||
                                                     (Pritalio.MachineType == PritalioTypes.ProtoMilling3S42)), OperationID2DBase.LoadScoreLinesJob);
      // The visibility line above checks Pritalio for null, but this line reads
      // PritalioMachineType without that check.
      updateCommandStatus(theIsMachineReady && ((Pritalio.MachineType == PritalioTypes.ProtoMilling3S52S) ||
                                                (Pritalio.MachineType == PritalioTypes.ProtoMilling4S) ||
                                                (Pritalio.MachineType == PritalioTypes.ProtoMilling3UV62) ||
                                                (Pritalio.MachineType == PritalioTypes.ProtoMilling3M40) ||
                                                (Pritalio.MachineType == PritalioTypes.ProtoMilling3S42)), OperationID2DBase.LoadScoreLinesJob);

      //
      // Load job / Load Drill Job:
      //
      if ((Pritalio != null) && (Pritalio.ToolHolder != null))
      {
        // LoadJob and LoadDrillJob both need a tool holder that supports the Area head type and a
        // machine that is not busy. With no tool holder, neither command is updated and each keeps
        // its previous status.
        bool theIsLoadable = Pritalio.ToolHolder.SupportsHeadType(HeadTypes.Area) && !theIsBusy;
        updateCommandStatus(theIsLoadable, OperationID2DBase.LoadJob);
        updateCommandStatus(theIsLoadable, OperationID2DBase.LoadDrillJob);
      }

      //
      // Options:
      //
      if (theIsBusy)
      {
        // Busy disables these four menus. When not busy, this method does not re-enable them, so
        // they stay as last set.
        updateCommandStatus(false, OperationID2DBase.OptionMenu);
        updateCommandStatus(false, OperationID2DBase.DeviceConnected);
        updateCommandStatus(false, OperationID2DBase.JobOptionMenu);
        updateCommandStatus(false, OperationID2DBase.CameraMenu);
      }
    }
    
    /// <summary>
    /// Updates the status of the command given by theOperationId.
    /// </summary>
    /// <param name="theStatus">Update the authorization for the given command.</param>
    /// <param name="theOperationId">The command to update.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void updateCommandStatus(bool theStatus, OperationID2DBase theOperationId)
    {
      // The as-cast gives null when OpTracker is of another type, and then the update is skipped
      // without notice. The operation id is passed on as its integer value.
      var anOpTrack = OpTracker as OperationTracker;

      if (anOpTrack != null)
      {
        anOpTrack.SetCommandStatus(theStatus, (int) theOperationId);
      }
    }
    
    /// <summary>
    /// Updates the visibility of the command given by theOperationID.
    /// </summary>
    /// <param name="theIsVisible">Update the authorization for the given command.</param>
    /// <param name="theOperationID">The command to update.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void updateCommandVisibility(bool theIsVisible, OperationID2DBase theOperationID)
    {
      // Same forwarding pattern as updateCommandStatus, but it sets visibility rather than the
      // enabled status.
      var anOpTrack = OpTracker as OperationTracker;

      if (anOpTrack != null)
      {
        anOpTrack.SetCommandVisibility(theIsVisible, (int) theOperationID);
      }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void activateCameraView()
    {
      // The camera frame is opened only when it is not already open, and it is activated in either
      // case so it comes to the front.
      var theFrame = (ViewFrameCamera)((FormMainFrame)UILogicController.MainFrame).CameraViewFrame;

      if (!theFrame.IsOpen)
      {
        theFrame.Open();
      }

      theFrame.Activate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void changeCameraLight(bool theIncrease)
    {
      // The light changes in steps of half a percent; a decrease turns the step negative.
      double theStep = 0.5;

      if (!theIncrease)
      {
        theStep *= -1;
      }

      // Nothing changes unless a machine, a connected camera and a camera light controller are all
      // present.
      if ((myMachine == null) || !IsCameraConnected || (myMachine.CameraLight == null))
      {
        return;
      }

      if (Pritalio.Settings2D.Camera == null)
      {
        return;
      }

      // The new value is clamped to the range 0 to 100. For example, 99.8 + 0.5 = 100.3 becomes
      // 100, and 0.2 − 0.5 = −0.3 becomes 0 through Math.Max.
      double theValue = Math.Max(Pritalio.Settings2D.Camera.LastUsedLightValue_Percent + theStep, 0);

      if (theValue > 100)
      {
        theValue = 100;
      }

      // The stored percentage is updated only when the light change returns Ok, so a failed change
      // leaves the saved value as it was.
      if (myMachine.CameraLight.ChangeCameraLight(theValue) != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
      {
        return;
      }

      Pritalio.Settings2D.Camera.LastUsedLightValue_Percent = theValue;
    }

    /// <summary>
    /// Returns true, if light value property is possible. Otherwise false.
    /// </summary>
    public bool IsPossibleToChangeCameraLight
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Uses the same presence checks as changeCameraLight and also needs the light to be
        // dimmable.
        return myMachine != null && IsCameraConnected && (myMachine.CameraLight != null) && myMachine.CameraLight.IsCameraLightDimmable;
      }
    }

    /// <summary>
    /// Creates CalibrationMachineMessages for the Pritalio.
    /// </summary>
    /// <returns>CalibrationMachineMessages object.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override GALDELIO.CPro2DBase.UI.MachineMessages createMachineMessages()
    {
      return new MachineMessages();
    }

    /// <summary>
    /// Updates tool infos if necessary.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateToolInfo()
    {
      // The tool task is chosen in priority order: the loaded milling tool first, then the active
      // laser tool, then the active dispense tool. It stays null when the machine is missing or
      // not connected.
      ToolTask theToolTask = null;

      if ((myMachine != null) && myMachine.IsConnected)
      {
        if ((Pritalio.ToolController.CurrentlyLoadedTool != null) && ToolInstance.IsValid(Pritalio.ToolController.CurrentlyLoadedTool))
        {
          theToolTask = Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask;
        }

        if (theToolTask == null)
        {
          // Like the milling spindle, the engraving spindle's ToolInfo is used only when valid.
          if ((Pritalio.PritalioLaser != null) && (Pritalio.PritalioLaser.ActiveLaserTool != null) && ToolInstance.IsValid(Pritalio.PritalioLaser.ActiveLaserTool))
          {
            theToolTask = Pritalio.PritalioLaser.ActiveLaserTool.CurrentToolTask;
          }
        }

        if (theToolTask == null)
        {
          // The dispense tool is used when the dispenser and its active tool are both present.
          if ((Pritalio.Dispenser != null) && (Pritalio.Dispenser.ActiveDispenseTool != null))
          {
            theToolTask = Pritalio.Dispenser.ActiveDispenseTool.CurrentToolTask;
          }
        }
      }

      // updateToolInfo is called even when no tool task was found, so it receives null in that
      // case.
      updateToolInfo(theToolTask);
    }
  }
}
