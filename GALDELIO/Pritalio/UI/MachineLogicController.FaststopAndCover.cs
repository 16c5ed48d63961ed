/*
 * Handles a fast stop, a compressed-air error and cover-state changes for this controller. The two
 * error handlers show a Retry/Cancel dialog in a loop, clear the controller error and reread cover
 * or pressure state until conditions are met. Once they are met, they acknowledge the fault in the
 * FaultMonitor and, if the machine is active, ask whether to continue or end the process.
 * onCoverStateChanged stores the new state in myCoverState and publishes a machine status. It then
 * calls coverStateChanged directly, or defers it through myCoverTimer while a tool exchange runs;
 * processCoverThread reads the same timer fields to finish the deferred call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;

#pragma warning disable 1591

namespace GALDELIO.Pritalio.UI
{

  public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
  {

    /// <summary>
    /// Returns ErrorResetFailed, a failed cover, pressure or light result, OperationAborted after
    /// Cancel, or Success once pressure is ok and the cover is Locked.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Result smcu2FaststopOccured()
    {
      // A nested call while cleanup is already active returns Success at once and leaves the work
      // to the outer call.
      if (m_SMCUFaststopCleanupActive)
      {
        return Result.Success;
      }
      m_SMCUFaststopCleanupActive = true;

      // pressureOk starts false and dialogResult starts as Retry, so the loop always runs and the
      // dialog always shows at least once.
      bool pressureOk = false;
      bool errorReset = false;
      CoverState coverState = CoverState.Close;
      Result pressureResult = Result.Success;
      Result coverResult = Result.Success;
      Result resetResult = Result.Success;
      DialogResult dialogResult = DialogResult.Retry;

      // Example: on Retry the pressure reads ok but the cover reads Close, so the dialog shows
      // again. Cancel leaves the loop with the last values read.
      while (dialogResult == DialogResult.Retry && (!pressureOk || coverState != CoverState.Locked))
      {
        dialogResult = Messages.Smcu2FaststopMessageWithButtons();
        if (dialogResult == DialogResult.Retry)
        {
          // errorReset makes ClearError(710) run only on the first Retry. Later retries only
          // reread cover and pressure.
          if (!errorReset)
          {
            Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.ErrorReset, TemporaryMessageEventArgs.Status.Started);
          }
          // Pending UI messages are processed so the Started message can be shown before the
          // blocking reset.
          Application.DoEvents();
          resetResult = Result.Success;
          if (!errorReset)
          {
            resetResult = Pritalio.ClearError(710);
            if (resetResult != Result.Success)
            {
              Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.ErrorReset, TemporaryMessageEventArgs.Status.Failed);
              // The guard is cleared before each return, so a later fast stop can run this cleanup
              // again.
              m_SMCUFaststopCleanupActive = false;
              return Result.ErrorResetFailed;
            }
            errorReset = true;
            Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.ErrorReset, TemporaryMessageEventArgs.Status.Succeeded);
          }

          Application.DoEvents();
          Thread.Sleep(100);
          coverResult = ((Cover2DBase)Pritalio.Cover).GetCoverState(ref coverState, true);
          if (coverResult != Result.Success)
          {
            m_SMCUFaststopCleanupActive = false;
            return coverResult;
          }

          Application.DoEvents();
          Thread.Sleep(100);
          pressureResult = Pritalio.Cover.GetPressureState(ref pressureOk, true);
          if (pressureResult != Result.Success)
          {
            m_SMCUFaststopCleanupActive = false;
            return pressureResult;
          }

          Application.DoEvents();
          Thread.Sleep(100);
        }
      }

      // Reached on Cancel too; recovery only runs when both conditions were read as met.
      if (pressureOk && coverState == CoverState.Locked)
      {
        Application.DoEvents();
        Result lightResult = myMachine.StatusLight.SetLight(StatusLightColor.Green);
        if (lightResult != Result.Success)
        {
          m_SMCUFaststopCleanupActive = false;
          return lightResult;
        }

        // Relies on the active form being a FormMainFrame.
        ViewFramePositioning positioning = (Form.ActiveForm as FormMainFrame).PositioningViewFrame;
        positioning.LockPositioningView(true);
        // Acknowledges the SmcuFaststop fault recorded at myFastStopErrorTime.
        UILogicController.Instance2DBase.FaultMonitor.AcceptByFaultCode(myFastStopErrorTime, Result.SmcuFaststop);

        MachineProcessDatas processData = ProcessDatas;
        if (IsMachineActive)
        {
          DialogResult continueResult = Messages.AskContinueProcessing(string.Format("", this));
          // The process state is restored before either branch, so continuing and ending both
          // start from the restored state.
          processData.RestoreProcessState();
          if (continueResult == DialogResult.OK)
          {
            continueActualProcess();
          }
          else
          {
            endOfProcessActions();
          }
        }
      }

      // After a Cancel this returns OperationAborted unless pressure is ok and the cover is locked.
      m_SMCUFaststopCleanupActive = false;
      return (pressureOk && coverState == CoverState.Locked) ? Result.Success : Result.OperationAborted;
    }

    /// <summary>
    /// Unlike the fast-stop handler, this has no reentrancy guard and clears error 232 again on
    /// every Retry, not only on the first.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Result compressedAirErrorOccurred()
    {
      bool pressureOk = false;
      Result pressureResult = Result.Success;
      Result resetResult = Result.Success;
      DialogResult dialogResult = DialogResult.Retry;

      while (dialogResult == DialogResult.Retry && !pressureOk)
      {
        dialogResult = Messages.PressureLowMessageWithButtons();
        if (dialogResult == DialogResult.Retry)
        {
          Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.ErrorReset, TemporaryMessageEventArgs.Status.Started);
          Application.DoEvents();
          resetResult = Pritalio.ClearError(232);
          if (resetResult != Result.Success)
          {
            Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.ErrorReset, TemporaryMessageEventArgs.Status.Failed);
            return Result.ErrorResetFailed;
          }
          Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.ErrorReset, TemporaryMessageEventArgs.Status.Succeeded);

          pressureResult = Pritalio.Cover.GetPressureState(ref pressureOk, true);
          if (pressureResult != Result.Success)
          {
            return pressureResult;
          }
        }
      }

      // On a real machine pressure is read once more, so a Cancel after pressure has recovered
      // still leads to recovery. On a virtual machine pressureOk keeps its value from the loop.
      if (!Pritalio.IsVirtual)
      {
        pressureResult = Pritalio.Cover.GetPressureState(ref pressureOk, true);
      }
      // Example: Cancel on the first dialog of a virtual machine leaves pressureOk false, so the
      // result is OperationAborted.
      if (!pressureOk)
      {
        return Result.OperationAborted;
      }

      Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.ErrorReset, TemporaryMessageEventArgs.Status.Started);
      Application.DoEvents();
      // The error is cleared again after pressure is confirmed, even if a Retry already cleared
      // it.
      resetResult = Pritalio.ClearError(232);
      if (resetResult != Result.Success)
      {
        Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.ErrorReset, TemporaryMessageEventArgs.Status.Failed);
        // A failed final reset ends the process before returning the reset result.
        endOfProcessActions();
        return resetResult;
      }
      // The fault is acknowledged only after the final reset succeeds.
      UILogicController.Instance2DBase.FaultMonitor.AcceptByFaultCode(myFastStopErrorTime, Result.CompressedAirError);
      Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.ErrorReset, TemporaryMessageEventArgs.Status.Succeeded);

      MachineProcessDatas processData = ProcessDatas;
      if (IsMachineActive)
      {
        DialogResult continueResult = Messages.AskContinueProcessing(string.Format("", this));
        processData.RestoreProcessState();
        if (continueResult == DialogResult.OK)
        {
          continueActualProcess();
        }
        else
        {
          endOfProcessActions();
        }
      }
      return Result.Success;
    }

    /// <summary>
    /// Maps Open to Error, Locked to OK, and Close or any other state to Warning.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onCoverStateChanged(object theSender, CoverStateEventArgs theArgs)
    {
      MachineStatusType statusType;
      myCoverState = theArgs.CurrentCoverState;
      switch (myCoverState)
      {
        case CoverState.Open:
          statusType = MachineStatusType.Error;
          break;
        case CoverState.Locked:
          statusType = MachineStatusType.OK;
          // Machines with a tool box refresh its state when the cover locks.
          if (Pritalio.ToolBox != null)
          {
            Pritalio.ToolBox.CheckToolBoxState(out bool _);
          }
          break;
        case CoverState.Close:
        default:
          statusType = MachineStatusType.Warning;
          break;
      }

      // The status text is the cover state's enum name, sent with the local machine name.
      UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(Environment.MachineName, statusType, MachineStatusOriginCP.Machine, myCoverState.ToString()));

      // While the tool exchange state is not SAFE, the 20 ms timer and myWaitOnToolExchange defer
      // coverStateChanged to processCoverThread. A new cover event during the wait sets the same
      // values again.
      if (Pritalio.ToolController.ToolExchangeState != GALDELIO.Pritalio.Machines.ToolExchangeState.SAFE)
      {
        myCoverTimer.Interval = 20;
        myWaitOnToolExchange = true;
        myCoverTimer.Start();
        return;
      }
      coverStateChanged(theArgs.CurrentCoverState);
    }

    /// <summary>
    /// Example: the exchange reaches SAFE. The next tick sees the flag, switches the interval to
    /// 1000 ms and clears the flag. The following tick stops the timer and reports myCoverState,
    /// the latest state stored, not the one that started the wait.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void processCoverThread(object theSender, EventArgs theArgs)
    {
      // Until the exchange is SAFE, each tick returns without stopping the timer, so polling
      // continues.
      if (Pritalio.ToolController.ToolExchangeState != GALDELIO.Pritalio.Machines.ToolExchangeState.SAFE)
      {
        return;
      }
      if (myWaitOnToolExchange)
      {
        myCoverTimer.Interval = 1000;
        myWaitOnToolExchange = false;
        return;
      }
      myCoverTimer.Stop();
      coverStateChanged(myCoverState);
    }
  }

}
