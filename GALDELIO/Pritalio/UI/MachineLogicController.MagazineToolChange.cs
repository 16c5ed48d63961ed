/*
 * Selects and loads a mill or drill tool from the machine's tool magazine. The method syncs the
 * tool controller with the tool library and picks the next tool instance for the requested class
 * and predicted cycle. If none is available, it keeps prompting the operator. It then finds the
 * tool's magazine slot and lets the operator replace, ignore or abort when the tool's lifetime has
 * ended. It opens the clamp if needed and exchanges the tool by slot or without one. Finally it
 * records the in-use tool, readjusts the milling depth, updates the holder settings and switches
 * to the mill head.
 */
using System;
using System.Windows.Forms;

using TaskTrace = GALDELIO.Core.OCC.Common.TaskTrace;

using Pritalio = GALDELIO.Pritalio.Machines.Machine.PritalioController;

using ToolInstance = GALDELIO.Core.ToolLibrary.ToolInstance;
using ToolClass = GALDELIO.Core.ToolLibrary.ToolClass;

using PenState = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState;
using TripleState = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState;
using R = GALDELIO.Core.Client.IContracts.Enumerations.Result;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Machine family dependent logic controller
  /// </summary>
  public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
  {
    #region Public Function

    /// <summary>
    /// Changes tool between different mill and drill tools from magazine.
    /// </summary>
    /// <param name="theToolClass">The Tool Class.</param>
    /// <param name="theToolID">ID of the Tool.</param>
    /// <param name="theCycle">Predicted Cycle of the tool.</param>
    /// <param name="theDepth">Optimum milling depth</param>
    /// <returns>Return state of new tool.</returns>
    [System.Runtime.CompilerServices.MethodImpl(
      System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private ToolChangeResult processMillDrillToolChange_Magazine(ToolClass theToolClass, int theToolID, double theCycle, double theDepth)
    {
      GALDELIO.Pritalio.Machines.ToolControlling.ToolController pritalio;
      R error;
      double maxCycle = 0;
      int actualPos;
      int holderPos;
      int currentPos;
      bool isReplaced;
      ToolInstance toolInHolder;
      ToolInstance preferedTool;

      myIgnoreToolChange = false;

      // The controller is synced here so that CurrentlyLoadedTool and the magazine slots reflect
      // the tool library before the preferred tool is compared against them.
      pritalio = this.Pritalio.ToolController;
      pritalio.SyncWithToolLibrary();

      toolInHolder = pritalio.CurrentlyLoadedTool;
      preferedTool = ProcessTools.GetNextToolInstance(theToolClass, theCycle);

      // The prefered tool is already in the spindle
      if (ToolInstance.IsValid(preferedTool) && preferedTool.Equals(toolInHolder))
      {
        // When the spindle already holds the preferred tool, its life cycle is recorded at once.
        // It only returns early when the tool is expired and tool lifetime is ignored; otherwise
        // it falls through to the full check and exchange below.
        myToolInUseCycle = toolInHolder.LifeCycle;

        if (preferedTool.IsExpired)
        {
          if (ProcessTools.IgnoreToolLifeTime)
            return ToolChangeResult.OK_ToolWasNotChanged;

          if (myIgnoreToolChange)
            return ToolChangeResult.OK_ToolWasNotChanged;
        }
      }

      // Ask for a tool of the requested class until one is available
      while (!ToolInstance.IsValid(preferedTool))
      {
        // The spindle is stopped before each prompt so the operator can insert the missing tool by
        // hand.
        stopSpindle();

        if (PritalioMessages.ErrInsertMissingTool(theToolClass.ToString()) == DialogResult.Cancel)
          return ToolChangeResult.ERROR_ToolChangeWasAborted;

        // IsToolChangeActive is cleared around the resync and then restored to its previous value,
        // so the sync runs outside the tool-change state.
        bool toolChanging = this.IsToolChangeActive;
        this.IsToolChangeActive = false;

        string message = GALDELIO.Core.Utility.TranslationController.format("machineLogicController.message.ChangeToolViaHandAll", this, theToolClass.ToString());
        TaskTrace.WriteLine(message);

        pritalio.SyncWithToolLibrary();
        this.IsToolChangeActive = toolChanging;

        preferedTool = ProcessTools.GetNextToolInstance(theToolClass, theCycle);
      }

      // -1 marks a tool that was not found in any magazine slot. Slots are searched from 1 up to
      // and including Count.
      holderPos = -1;
      maxCycle = ProcessTools.MaxLifeTimeOfTool(preferedTool.ToolClass);

      // Search the holder position of the prefered tool
      actualPos = 1;
      while (actualPos <= this.Pritalio.ToolController.ToolHolderMagazine.Count)
      {
        if (preferedTool.GUID == this.Pritalio.ToolController.ToolHolderMagazine[actualPos].ToolInstance_GUID)
        {
          holderPos = actualPos;
          break;
        }
        actualPos++;
      }

      saveCurrentLifeCycle(true);

      if (!ProcessTools.IgnoreToolLifeTime && preferedTool.IsExpired)
      {
        // Both values are passed as percentages. For example, a cycle of 50 with maxCycle 200
        // gives 25.0, and a LifeCycle of 0.8 gives 80.0.
        DialogResult dialogResult = PritalioMessages.MsgToolLifetimeEnded(theToolClass, 100.0 * theCycle / maxCycle, preferedTool.LifeCycle * 100.0);

        switch (dialogResult)
        {
          case DialogResult.Yes:
            // The manual tool change event is raised as active before the operator inserts a
            // replacement and as inactive afterwards, even when the insert fails.
            toolChangeActive(theToolID, true);
            isReplaced = ProcessTools.InsertToolInMagazine(theToolClass);
            toolChangeActive(theToolID, false);

            if (!isReplaced)
              return ToolChangeResult.ERROR_ToolChangeWasAborted;

            // The replacement is fetched again so the rest of the method works on the newly
            // inserted instance.
            preferedTool = ProcessTools.GetNextToolInstance(theToolClass, theCycle);
            break;
          case DialogResult.Ignore:
            // Ignore keeps the expired tool and goes on with the exchange. Every other answer
            // aborts.
            myIgnoreToolChange = true;
            break;
          case DialogResult.Cancel:
          case DialogResult.Abort:
          case DialogResult.Retry:
          default:
            return ToolChangeResult.ERROR_ToolChangeWasAborted;
        }
      }

      // The prior state is taken from whether a ToolExchange operation is active. The finally
      // block restores IsToolChangeActive to that state on every return path.
      bool oldState = this.Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.ToolExchange);
      this.IsToolChangeActive = true;

      try
      {
        // The clamp is only opened when clamp checking is enabled, the clamp is not already
        // closed, and a real clamp controller is present. Any nonzero result from Open is reported
        // as an internal error.
        if (ToolChangeOptions.CheckToolClamp
          && this.Pritalio.Clamp.State != GALDELIO.Pritalio.Machines.ToolClampState.Closed
          && !(this.Pritalio.Clamp is GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers.ToolClampNone))
        {
          error = this.Pritalio.Clamp.Open();
          if (error != 0)
            return ToolChangeResult.ERROR_Internal;

          if (!ToolChangeOptions.ConfirmToolClamp(true))
            return ToolChangeResult.ERROR_ToolChangeWasAborted;
        }

        // currentPos is the active slot read before any exchange. UpdateToolHolderSettings later
        // receives this same value.
        currentPos = pritalio.ActiveToolId;

        // Change the tool if it is not in the spindle yet
        if (holderPos < 0 || currentPos != holderPos)
        {
          isFirstToolChange = false;

          if (holderPos >= 0)
          {
            // The pen is raised first, and the slot exchange only runs if raising it succeeded.
            error = setPenState(PenState.Up);
            if (error == 0)
              error = pritalio.ExchangeTool(holderPos, preferedTool);
          }
          else
          {
            error = pritalio.ExchangeTool(preferedTool);

            if (error == 0 && isCheckMillingWidth)
            {
              // The pending milling-width check is cleared before the measurement starts, so it
              // runs once per request.
              isCheckMillingWidth = false;
              UILogicController.OperationStack.StartOperation((int)OperationID.MeasureMillingWidth, null);

              if (isMeasureManualMillingWidthNecessary && ManualToolChangeActive != null)
                ManualToolChangeActive(new object(), new GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs(theToolID, false));
            }
          }

          if (error != 0)
          {
            // The error dialog is suppressed while the cover is open during processing or while
            // paused, but the method still returns ERROR_Internal.
            if (!isCoverOpenUnderProcess && !myIsPause)
              PritalioMessages.ErrToolChange(error);

            return ToolChangeResult.ERROR_Internal;
          }

          pritalio.SyncWithToolLibrary();
          // -1 resets the fine adjustment record after a new tool has been loaded.
          myLastFineAdjustedToolID = -1;
        }

        faultMonitoring(pritalio.UpdateToolParameters(preferedTool), errorUnit.ToolUpdate);

        myToolInUseID = preferedTool.GUID;
        myToolInUseCycle = preferedTool.LifeCycle;
        myToolInUseMaxCycle = ProcessTools.MaxLifeTimeOfTool(preferedTool.ToolClass);

        // Any nonzero result from the depth readjustment is shown to the operator and aborts with
        // ERROR_Internal.
        error = readjustMillingDepth(preferedTool, theDepth);
        if (error != 0)
        {
          PritalioMessages.ErrAdjustMillingDepth(error);
          return ToolChangeResult.ERROR_Internal;
        }

        UpdateToolHolderSettings(currentPos);
        switchHeadType(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Mill);

        return ToolChangeResult.OK_ToolWasChanged;
      }
      finally
      {
        this.IsToolChangeActive = oldState;
      }
    }

    /// <summary>
    /// Shows the activity information.
    /// </summary>
    /// <param name="theToolID">ID of the tool that is changed.</param>
    /// <param name="theIsActive">Flag if an event should be fired.</param>
    [System.Runtime.CompilerServices.MethodImpl(
      System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void toolChangeActive(int theToolID, bool theIsActive)
    {
      // The event is raised with a null sender and only when there are subscribers.
      if (ManualToolChangeActive != null)
        ManualToolChangeActive(null, new Core.Utility.EventArgs.IdAndBoolEventArgs(theToolID, theIsActive));
    }

    /// <summary>
    /// Return real Optimum Milling Depth after measurement
    /// </summary>
    /// <param name="theToolInstance">Actual Tool</param>
    /// <param name="theDepth">Optimum Milling Depth</param>
    /// <returns>new measured depth</returns>
    [System.Runtime.CompilerServices.MethodImpl(
      System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private R readjustMillingDepth(ToolInstance theToolInstance, double theDepth)
    {
      // Delegates to the three-argument overload with the last flag fixed to false.
      return readjustMillingDepth(theToolInstance, theDepth, false);
    }
    #endregion Public Function
  } // class MachineLogicController
} // namespace
