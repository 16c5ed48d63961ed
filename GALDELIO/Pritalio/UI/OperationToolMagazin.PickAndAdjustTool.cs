/*
 * Moves a tool from a magazine spot into the machine and then sets the Z axis to a working height
 * or depth for that tool. pickToolFromMagazine finds the magazine and the tool instance, marks the
 * machine logic busy, removes the current tool when needed, copies the tool's identity into two
 * magazine views, checks the depth limiter state, changes the tool and then calls adjustTool. Both
 * methods share myIsToolRemoveNecessary: a failed change or adjustment sets it, so the next pick
 * removes the tool first. The pick returns -1 on failure, 0 after a removal only, and the spot
 * number on success.
 */
using System.Windows.Forms;


using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.Data;
using GALDELIO.Core.Common;
using GALDELIO.Core.Common.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ICommand;
using GALDELIO.Core.IMessages;
using GALDELIO.Core.OCC;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Operation;
using GALDELIO.Core.SDD;
using GALDELIO.Core.ToolLibrary;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.About.LicenseHandling;
using GALDELIO.Core.UI.Common.OperationProperties;
using GALDELIO.Core.UI.Common.Products.SDD;
using GALDELIO.Core.UI.Common.Controls;
using GALDELIO.Core.UI.Common.Resources;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Pritalio.ClientUI;
using GALDELIO.Pritalio.ClientUI.Resources;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.MachineAxes;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.OperationManagement;
using GALDELIO.Pritalio.UI;
using GALDELIO.Pritalio.Machines.Messages;
using GALDELIO.Pritalio.MachineExtension;

using System.Xml.Serialization;

using GALDELIO.Core.OCC.Common.OperationManager;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.Utility;
namespace GALDELIO.Pritalio.UI
{
  public partial class OperationToolMagazin : OperationController, IParameterizable
  {
    /// <summary>
    /// A negative spot number only removes the current tool. A spot number above the magazine's
    /// SpotCount is rejected with -1.
    /// </summary>
    private int pickToolFromMagazine(int theSpotNumber, ToolHolderMagazine theMagazine, bool theIsForceDepthLimiter)
    {
      var logic = AppResources.Instance.MachineLogic;
      var machine = (PritalioController)logic.Machine;
      if (machine == null)
        return -1;
      if (machine.ToolController == null)
        return -1;

      var magazine = theMagazine;
      // A given magazine that is null or has no spots is replaced by the tool controller's own
      // magazine.
      if (magazine == null || magazine.SpotCount < 1)
        magazine = (ToolHolderMagazine)machine.ToolController.Magazine;
      if (magazine == null || magazine.SpotCount < 1)
        return -1;
      if (theSpotNumber > magazine.SpotCount)
        return -1;

      ToolInstance myTool = (ToolInstance)getToolInstance(theSpotNumber, machine, magazine, AppResources.Instance.Document);
      // When no instance is found for a positive spot, a new one is built from the tool library
      // class that the spot names, but only if the spot has no serial number. A spot that has a
      // serial but no matching instance returns -1.
      if (myTool == null && theSpotNumber > 0)
      {
        string toolName = (string)magazine[theSpotNumber].ToolName;
        if (string.IsNullOrEmpty(toolName))
          return -1;

        var toolClass = (ToolClass)AppResources.Instance.Document.ToolLibrary.GetToolClass(toolName);
        if (toolClass != null && string.IsNullOrEmpty(magazine[theSpotNumber].SerialNumber))
          myTool = (ToolInstance)toolClass.CreateInstance(machine.ToolController, true, theSpotNumber);

        if (myTool == null)
          return -1;
      }

      // The previous busy state is saved so that the finally block restores it rather than
      // clearing it. Canceling is turned off while the tool change runs.
      bool wasBusy = logic.IsBusy;
      logic.IsBusy = true;
      logic.CanCancel = false;
      this.myIsCurrentlyPickingTool = true;
      this.updateView();
      try
      {
        int currentTool = machine.ToolController.CurrentToolNumber;
        Result result = Result.OK;

        // Removal runs for a negative spot or after an earlier failure set the flag. currentTool
        // is read again afterwards so that the later notification reports the state after the
        // removal.
        if (theSpotNumber < 0 || this.myIsToolRemoveNecessary)
        {
          result = machine.ToolController.RemoveTool();
          if (result != Result.OK)
          {
            this.myMessages.Add(result);
            return -1;
          }

          this.myIsToolRemoveNecessary = false;
          logic.NotifyToolChanged(currentTool);

          if (theSpotNumber < 0)
            return 0;

          currentTool = machine.ToolController.CurrentToolNumber;
        }

        // The identity is written to both the controller's magazine and this.myMagazine so that
        // the two stay in step.
        if (theSpotNumber > 0 && machine.ToolController.Magazine != null &&
            !string.IsNullOrEmpty(myTool.ToolClass.Name))
        {
          var spot = machine.ToolController.Magazine[theSpotNumber];
          spot.ToolClassId = myTool.ToolClass.Id;
          spot.ToolName = myTool.ToolClass.Name;
          spot.SerialNumber = myTool.SerialNumber;

          spot = this.myMagazine[theSpotNumber];
          spot.ToolClassId = myTool.ToolClass.Id;
          spot.ToolName = myTool.ToolClass.Name;
          spot.SerialNumber = myTool.SerialNumber;
        }

        // A forced limiter that is not down, or an unforced limiter that is not up while depth
        // limiter mode is on, requires the tool to come out and the user to mount or remove the
        // limiter. Declining aborts the pick with -1.
        if (theIsForceDepthLimiter)
        {
          if (machine.DepthLimiter.Position != TripleState.Down)
          {
            result = machine.ToolController.RemoveTool();
            if (result != Result.OK)
              return -1;
            if (!askForDepthLimiterMount(true))
              return -1;
          }
        }
        else if (MachineLogicController.IsDepthLimiterMode &&
                 machine.DepthLimiter.Position != TripleState.Up &&
                 machine.HasDepthLimiter)
        {
          result = machine.ToolController.RemoveTool();
          if (result != Result.OK)
            return -1;
          if (!askForDepthLimiterRemoval(true))
            return -1;
        }

        result = machine.ToolController.ChangeTool(theSpotNumber, myTool);
        this.updateView();
        if (result != Result.OK)
        {
          this.myMessages.Add(result);
          // The flag makes the next pick remove whatever the failed change left in place.
          this.myIsToolRemoveNecessary = true;
          return -1;
        }

        Result updateResult = machine.ToolController.UpdateToolData(myTool);
        // A failed tool data update is reported only as a warning, and the pick goes on.
        if (updateResult != Result.OK)
          logic.ShowMessage(MachineLogicController.errorUnit.ToolUpdate, updateResult, updateResult.ToString(), InfoType.Warning);

        var positioning = (ViewFramePositioning)(AppResources.MainForm as FormMainFrame).ViewFramePositioning;
        // View positioning is locked only while the axis moves during adjustment.
        positioning.IsLocked = true;
        int adjustResult = this.adjustTool(machine, myTool, ref result);
        positioning.IsLocked = false;

        if (adjustResult < 0)
          return adjustResult;

        logic.NotifyToolChanged(currentTool);
        return theSpotNumber;
      }
      finally
      {
        // The finally block runs on every return, including the early -1 exits inside the try. It
        // restores the busy state and sends the tool box back to the magazine when the form is
        // visible.
        logic.IsBusy = wasBusy;
        logic.RefreshStatus();
        logic.UpdateToolDisplay();
        this.myIsCurrentlyPickingTool = false;
        if (this.myFormToolMagazin != null && this.myFormToolMagazin.Visible)
          this.moveToolBox(ToolBoxState.ToMagazine);

        this.updateView();
      }
    }

    /// <summary>
    /// Picks one Z axis action from the tool shape, the depth limiter and the tool usage. It
    /// returns 0 or -1, and theError carries the axis result. When registry flag 1724 is set, every
    /// branch is skipped and the axis only retracts.
    /// </summary>
    private int adjustTool(PritalioController theMachine, ToolInstance theTool, ref Result theError)
    {
      var currentMachine = (PritalioController)AppResources.Instance.MachineLogic.Machine;
      var zAxis = theMachine.ToolController.ZAxis;
      ToolShapeType shape = theTool.ToolClass.ShapeType;
      bool isRetractOnly = GALDELIO.Core.RegistryFlags.TestRegistryFlags(1724);

      if (!isRetractOnly)
      {
        if (shape == ToolShapeType.Angle180 && zAxis.IsDepthLimiterMounted)
        {
          // The target height is -1 unless the limiter is up. When it is up, the height is 5 if
          // the limiter is mounted and 2.1 otherwise.
          double height = -1d;
          if (currentMachine.DepthLimiter.Position == TripleState.Up)
            height = currentMachine.ToolController.ZAxis.IsDepthLimiterMounted ? 5d : 2.1;

          theError = zAxis.MoveToHeight(height);
        }
        else if ((shape == ToolShapeType.Angle60 || shape == ToolShapeType.Angle90) && zAxis.IsDepthLimiterMounted)
        {
          double depth = theTool.Settings.MillingDepth.Value;
          // The wear offset is added once wear passes the limit. For example, a depth of 0.2 with
          // an offset of 0.05 gives 0.25.
          if (theTool.Wear > theTool.ToolClass.WearLimit)
            depth += theTool.ToolClass.WearDepthOffset;

          theError = zAxis.AdjustDepth(depth, shape);
        }
        else if (theMachine.DepthLimiter.Position == TripleState.Up)
        {
          // With the limiter up, no depth is set, and the axis only retracts.
          isRetractOnly = true;
        }
        else if (theTool.ToolClass.Usage.IsMilling)
        {
          double depth = theTool.Settings.MillingDepth.Value;
          if (theTool.Wear > theTool.ToolClass.WearLimit)
            depth += theTool.ToolClass.WearDepthOffset;

          theError = zAxis.AdjustDepth(depth, shape);
        }
        else if (theTool.ToolClass.Usage.IsDrilling && theMachine.Head.HasHeightSensor)
        {
          theError = zAxis.MoveToHeight(-1d);
        }
        else
        {
          // Other tools need no adjustment, so theError keeps the value the caller passed in.
          return 0;
        }
      }

      if (isRetractOnly)
        theError = zAxis.MoveToHeight(currentMachine.ToolController.ZAxis.IsDepthLimiterMounted ? 5d : 2.1);

      // The failure is logged and the flag is set, so the next pick removes the tool first.
      if (theError != Result.OK)
      {
        this.myMessages.Add(theError);
        this.myIsToolRemoveNecessary = true;
        return -1;
      }

      return 0;
    }
  }
}
