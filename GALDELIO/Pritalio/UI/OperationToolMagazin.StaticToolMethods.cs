/*
 * Static helpers for the tool magazine operation. They pick a tool instance for a tool class and
 * spot, push the current tool's milling width to the tool controller, block while a fine
 * adjustment runs, and find or pick tools by position in a tool holder magazine. PickTool switches
 * off three green stack lights through isExchanging while it scans and switches them back on at
 * the end. CheckMillingWidthToolFineAdjustment waits until myIsToolFineAdjustmentTriggered is
 * reset by other code while it keeps the UI message loop running.
 */
using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
  public partial class OperationToolMagazin : OperationController, IParameterizable
  {
    #region Pre/PostProcess

    /// <summary>
    /// Spot 0, a negative spot, or no magazine takes the first instance of the tool class. A
    /// positive spot with a magazine reads the instance stored under the controller's tool number
    /// for that spot. If nothing is found, a new instance is created only for a spot of 0 or more
    /// and a non-null tool. The new instance is attached to the class only when spot is in
    /// 1..MaxToolCount with a magazine. For example, spot 3 with MaxToolCount 2 creates the
    /// instance but leaves it unattached.
    /// </summary>
    public static ToolInstance GetToolInstance(ToolClass theTool, ToolController theToolCtrl, bool theHasMagazine, int theSpotToUse)
    {
      ToolInstance instance = null;

      if (theSpotToUse == 0)
      {
        List<ToolInstance> instanceList = AppController.ToolData.FindToolInstancesByClassId(
          theTool.Id);

        if (null != instanceList && 0 < instanceList.Count)
        {
          instance = instanceList[0];
        }
      }
      else if (0 < theSpotToUse && theHasMagazine)
      {
        instance = AppController.ToolData.GetToolInstanceFromMagazine(
          theToolCtrl.GetToolNumber(theSpotToUse));
      }
      else
      {
        List<ToolInstance> instanceList2 = AppController.ToolData.FindToolInstancesByClassId(theTool.Id);

        if (null != instanceList2 && 0 < instanceList2.Count)
        {
          instance = instanceList2[0];
        }
      }

      if (theSpotToUse >= 0 && null == instance && null != theTool)
      {
        var result = createNewTool(theTool, out instance);

        if (result == Result.ALL_OK)
        {
          if (null != instance && theHasMagazine && null != theToolCtrl
            && theToolCtrl.MaxToolCount >= theSpotToUse && 0 < theSpotToUse)
          {
            instance.AssignedTool = theTool;

            AppController.ToolData.AttachToolClassToInstance(theTool.Id, instance.Id);
          }
        }
        else
        {
          // A failed creation discards whatever instance the out parameter produced, so the caller
          // gets null.
          instance = null;
        }
      }

      return instance;
    }

    /// <summary>
    /// The width is sent only when it is positive and the shape is known. Otherwise the result
    /// stays ALL_OK and the milling width operation is still activated.
    /// </summary>
    public static Result CheckMillingWidth()
    {
      Result result = Result.ALL_OK;
      ToolController toolCtrl = ProtoController.ToolController;
      ToolShapeType shapeType = ToolShapeType.UNKNOWN;
      double millingWidth = 0;

      if (null != toolCtrl.CurrentTool)
      {
        millingWidth = toolCtrl.CurrentTool.MillingWidth;
        shapeType = toolCtrl.CurrentTool.ShapeType;
      }

      if (millingWidth > 0.0 && ToolShapeType.UNKNOWN != shapeType)
      {
        result = toolCtrl.SetMillingWidth(millingWidth, shapeType);
      }

      if (result == Result.ALL_OK)
      {
        string activationParam = null;

        // Controllers with milling width adjustment get an empty string as the activation
        // parameter, and all others get null.
        if (toolCtrl.HasMillingWidthAdjustment)
        {
          activationParam = "";
        }

        BUController.ActivateOperation(TypeID.TOOL_MILLINGWIDTH, activationParam);
      }

      return result;
    }

    /// <summary>
    /// Both operations are flagged for fine adjustment before waiting, so they know the run is a
    /// fine adjustment. The result is that of the milling width operation's Process, which runs
    /// only after the flag is cleared.
    /// </summary>
    public static bool CheckMillingWidthToolFineAdjustment()
    {
      myIsToolFineAdjustmentTriggered = true;

      // toolmagazin operation
      OperationToolMagazin omg = BUController.GetOperation(TypeID.TOOL_EXCHANGE) as OperationToolMagazin;

      omg.IsToolFineAdjustment = true;

      OperationMeasureMillingWidth op = BUController.GetOperation(TypeID.TOOL_MILLINGWIDTH) as OperationMeasureMillingWidth;

      op.IsToolFineAdjustment = true;

      // Wait until the fine adjustment is finished.
      while (myIsToolFineAdjustmentTriggered)
      {
        // DoEvents every 100 ms keeps the UI thread handling messages, so code on that thread can
        // reset the flag and end the loop.
        Application.DoEvents();

        Thread.Sleep(100);
      }

      return op.Process();
    }

    #endregion Pre/PostProcess

    #region Methods

    /// <summary>
    /// Returns the first 1-based holder number whose absolute position lies within 5.0 of the
    /// point. It returns -1 when nothing matches or the controller is not a ToolHolderMagazine.
    /// </summary>
    public static int GetToolHolderNumber(double thePosX, double thePosY)
    {
      PritalioController protoControl = MachineControlFacade.GetMachine().PritalioController;
      ToolHolderMagazine tholeHold = (protoControl.ToolController as ToolHolderMagazine);
      int holeNum = 1;

      while (null != tholeHold && holeNum <= tholeHold.MaxToolCount)
      {
        if (CoordinatesManager.GetAbsoluteCoordinates(tholeHold.GetToolHolderPosition(holeNum)).Distance(thePosX, thePosY) < 5.0)
        {
          return holeNum;
        }

        ++holeNum;
      }

      return -1;
    }

    /// <summary>
    /// Write-only: true switches the three green lights off, false switches them back on.
    /// </summary>
    private static bool isExchanging
    {
      set
      {
        ServerInfo.Instance.SetGreenLed(!value, (int)GreenLedHandling.StackLights.OPERATION_MILLING_WIDTH);
        ServerInfo.Instance.SetGreenLed(!value, (int)GreenLedHandling.StackLights.OPERATION_TOOL_EXCHANGE);
        ServerInfo.Instance.SetGreenLed(!value, (int)GreenLedHandling.StackLights.OPERATION_RUNNING);
      }
    }

    /// <summary>
    /// Returns true if at least one holder within 5.0 of the point holds a tool instance. The scan
    /// does not stop at a match, so every holder in range is handled.
    /// </summary>
    public static bool PickTool(double theToolX, double theToolY)
    {
      bool retVal = false;
      PritalioController pritalioctrl = MachineControlFacade.GetMachine().PritalioController;

      if (null == pritalioctrl || null == pritalioctrl.ToolController
        || null == (pritalioctrl.ToolController as ToolHolderMagazine))
      {
        return retVal;
      }

      if ((pritalioctrl.ToolController as ToolHolderMagazine).MaxToolCount < 1)
      {
        // We have no tool magazine, no tool can be picked from there
        return retVal;
      }

      Point2D toolpos = new Point2D(theToolX, theToolY);
      ToolHolderMagazine magazine = pritalioctrl.ToolController as ToolHolderMagazine;

      // The early returns above happen before this, so the lights only need restoring at the end.
      isExchanging = true;

      // Find the tool holder at the given position
      int holeNum = 1;

      while (holeNum <= magazine.MaxToolCount)
      {
        if (CoordinatesManager.GetAbsoluteCoordinates(magazine.GetToolHolderPosition(holeNum)).Distance(toolpos) < 5.0)
        {
          ToolInstance toolInst = AppController.ToolData.GetToolInstanceFromMagazine(holeNum);

          if (null != toolInst)
          {
            // The tool changing event is triggered with false before the change and with true
            // afterwards, even when the change fails.
            pritalioctrl.TriggerEvent((int)OperatingMode.ODE_ToolChanging, false);

            Result res = Result.ALL_OK;

            retVal = true;

            CommandController.Instance.Execute(CommandID.TOOL_STATUS);

            // Ensure we take the proper tool
            if (pritalioctrl.ToolController.CurrentToolNumber != holeNum)
            {
              res = pritalioctrl.SetToolNumber(holeNum);
            }
            else
            {
              res = pritalioctrl.SetToolNumber(-1);
            }

            if (Result.ALL_OK != res)
            {
              PritalioToolType ptype = 0;

              pritalioctrl.ToolController.GetCurrentToolType(ref ptype);

              // Both branches show an error message. A canceled change builds its text through
              // ResourceString, and other results use GetLocalString.
              if (Result.TOOL_CHANGE_CANCELED != res)
              {
                string message = GetLocalString("GALDELIO.Pritalio.UI.MachineMessages", res.ToString());

                AppController.ShowMessage(MSG_TYPE.ERR_MSG, message);
              }
              else
              {
                ResourceString resstr = new ResourceString("GALDELIO.Pritalio.UI.MachineMessages", res.ToString(), new object[0]);

                AppController.ShowMessage(MSG_TYPE.ERR_MSG, resstr.ToString());
              }
            }

            pritalioctrl.TriggerEvent((int)OperatingMode.ODE_ToolChanging, true);
          }

          // The tool state is refreshed for every holder in range, even one with no tool instance.
          MachineControlFacade.GetMachine().RefreshToolState();
        }

        ++holeNum;
      }

      isExchanging = false;

      return retVal;
    }

    #endregion Methods
  }
}
