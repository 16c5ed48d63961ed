/*
 * Tracks one machine processing run for the UI. It checks the machine and the process data before
 * starting, and has methods to call as phases and toolpath elements finish. These methods update
 * the shared process data's current position and raise events for progress, phase end, finish and
 * abort. The phase start time and total cycle, set in StartBPProcessing and phaseFinisher, feed
 * the remaining-time estimate in elementFinisher. LastError reports the latest failure once and
 * then clears it.
 */
using GALDELIO.CPro2DBase.UI;
using System;
using GALDELIO.Core.Client;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using Math = System.Math;

namespace GALDELIO.Pritalio.UI
{
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.EventArgs;
  using PhaseID = GALDELIO.CPro2DBase.UI.PhaseID;

  public class MachineProcessingController
  {
    public enum ProcessState
    {
      Active,
      Aborted,
      Pause,
      Error,
      None
    };

    public enum ProcessParts
    {
      ProcessAll,
      ProcessPhase,
      ProcessSelection,
      ProcessToolpath,
      None
    };

    public enum ProcessErrors
    {
      NoMachine,
      MachineOperating,
      NoDataOrPhase,
      UserAbort,
      Unknown,
      NoError
    };

    /// <summary>
    /// Sent as the last argument of Point3DEventArgs so RemainingProcessCycle handlers know which
    /// coordinates carry values.
    /// </summary>
    public enum ProgressUpdater
    {
      Time,
      CurrentValue,
      TimeAndCurrentValue,
      TotalValue,
    }

    /// <summary>
    /// Filled lazily from the machine's working area by the getter, so setting it to null makes the
    /// next read fetch it again.
    /// </summary>
    GALDELIO.Core.Utility.Maths.Rect2D myMaterialArea = null;
    /// <summary>
    /// Time of the last progress event, used to space them at least 250 ms apart.
    /// </summary>
    long myProgressTime;
    /// <summary>
    /// Start of the current phase and its total cycle, the basis of the remaining-time ratio.
    /// </summary>
    long myStartPhaseTime;
    double myTotalPhaseCycle;
    MachineProcessingController.ProcessErrors myLastError;

    public MachineProcessingController()
    {
      myProgressTime = DateTime.Now.Ticks;
      myMaterialArea = null;
      myLastError = ProcessErrors.NoError;
    }

    public GALDELIO.Core.Utility.Maths.Rect2D ActualMaterialArea
    {
      get
      {
        if (myMaterialArea == null)
          myMaterialArea = UILogicController.InstanceRP.MachineControllerPritalio.WorkingArea;
        return myMaterialArea;
      }
      set { myMaterialArea = value; }
    }

    /// <summary>
    /// Checks run in order: machine exists, is connected, is not operating, processing data is
    /// valid. The first that fails sets myLastError, and the method returns false without touching
    /// the machine.
    /// </summary>
    public bool StartBPProcessing(
      bool theForceContinueAborted)
    {
      myLastError = ProcessErrors.NoError;
      bool ok = false;
      MachineLogicController aMachine = UILogicController.InstanceRP.MachineControllerPritalio;
      if (aMachine == null)
      {
        myLastError = ProcessErrors.NoMachine;
      }
      else
      {
        if (!aMachine.IsMachineConnected)
          myLastError = ProcessErrors.NoMachine;
        else if (aMachine.IsMachineOperating)
          myLastError = ProcessErrors.MachineOperating;
        else if (!UILogicController.InstanceRP.ProcessDatas.ProcessingDatasValid)
          myLastError = ProcessErrors.NoDataOrPhase;
      }
      if (MachineProcessingController.ProcessErrors.NoError != myLastError)
        return false;
      myStartPhaseTime = DateTime.Now.Ticks;
      // The phase comes from Instance2DBase's data, but its cycle is read through InstanceRP.
      myTotalPhaseCycle = UILogicController.InstanceRP.ProcessDatas.GetProcessingCycle(
        UILogicController.Instance2DBase.ProcessDatas.ActualPhase);
      ok = aMachine.StartProcessing(
        ProcessTask.ProcessSelectedPhases,
        null,
        theForceContinueAborted);
      // Any false result from the machine is recorded as UserAbort.
      if (!ok)
        myLastError = ProcessErrors.UserAbort;
      myProgressTime = DateTime.Now.Ticks;
      return ok;
    }

    /// <summary>
    /// Reading resets the error, so a second read returns NoError.
    /// </summary>
    public MachineProcessingController.ProcessErrors LastError
    {
      get
      {
        MachineProcessingController.ProcessErrors ret = myLastError;
        myLastError = MachineProcessingController.ProcessErrors.NoError;
        return ret;
      }
    }


    public event System.EventHandler<GALDELIO.Core.UI.Common.Point3DEventArgs> RemainingProcessCycle;
    public event System.EventHandler<IdAndReturnEventArgs> PhaseFinished;
    public event System.EventHandler<IdEventArgs> ProcessFinished;
    public event System.EventHandler<IdEventArgs> ProcessAborted;

    /// <summary>
    /// Handlers get the seconds as the event id. The position is then reset to the first phase, so
    /// PhaseInfos must not be empty.
    /// </summary>
    public void processFinisher(int theSeconds)
    {
      MachineProcessDatas aProcessDatas = (MachineProcessDatas)UILogicController.Instance2DBase.ProcessDatas;
      if (ProcessFinished != null)
        ProcessFinished(new Object(), new IdEventArgs(theSeconds));
      aProcessDatas.ActualPhase = aProcessDatas.PhaseInfos[0].PhaseID;
      aProcessDatas.ActualToolpathIndex = 0;
      aProcessDatas.ActualToolpathElementIndex = 0;
    }

    /// <summary>
    /// Same reset as processFinisher, but the event id is always 1.
    /// </summary>
    public void processAborter()
    {
      MachineProcessDatas aProcessDatas = (MachineProcessDatas)UILogicController.Instance2DBase.ProcessDatas;
      if (ProcessAborted != null)
        ProcessAborted(new Object(), new IdEventArgs(1));
      aProcessDatas.ActualPhase = aProcessDatas.PhaseInfos[0].PhaseID;
      aProcessDatas.ActualToolpathIndex = 0;
      aProcessDatas.ActualToolpathElementIndex = 0;
    }

    /// <summary>
    /// Handlers start with Return 1 for info-only and 0 otherwise, and may change it. The value is
    /// cast to DialogResult, where 1 is OK and 0 is None. Any result other than OK rewinds to the
    /// first phase. With no handler the result stays OK.
    /// </summary>
    public DialogResult phaseFinisher(GALDELIO.CPro2DBase.UI.PhaseID thePhase, bool theIsInfoOnly)
    {
      MachineProcessDatas aProcessDatas = (MachineProcessDatas)UILogicController.Instance2DBase.ProcessDatas;
      aProcessDatas.ActualPhase = thePhase;
      DialogResult r = DialogResult.OK;
      if (null != PhaseFinished)
      {
        IdAndReturnEventArgs anArgs = new IdAndReturnEventArgs((int)thePhase);
        anArgs.Return = theIsInfoOnly ? 1 : 0;
        PhaseFinished(new Object(), anArgs);
        r = (DialogResult)(anArgs.Return);
      }
      if (r != DialogResult.OK)
        aProcessDatas.ActualPhase = aProcessDatas.PhaseInfos[0].PhaseID;
      aProcessDatas.ActualToolpathIndex = 0;
      aProcessDatas.ActualToolpathElementIndex = 0;
      // Phase timing restarts with thePhase's cycle even when the position was rewound.
      myProgressTime = DateTime.Now.Ticks;
      myStartPhaseTime = myProgressTime;
      myTotalPhaseCycle = UILogicController.InstanceRP.ProcessDatas.GetProcessingCycle(thePhase);
      return r;
    }
    public void elementFinisher(int theToolpathElementIndex)
    {
      MachineProcessDatas aProcessDatas = (MachineProcessDatas)UILogicController.Instance2DBase.ProcessDatas;
      aProcessDatas.ActualToolpathElementIndex = theToolpathElementIndex;
      long aCurrentTime = DateTime.Now.Ticks;

      /*** Update the Cycle Bar with every 250 ms ***/
      TimeSpan aDiffSinceLastUpdate = TimeSpan.FromTicks(aCurrentTime - myProgressTime);
      if (aDiffSinceLastUpdate.TotalMilliseconds > 250.0)
      {
        if (RemainingProcessCycle != null)
        {
          double aRemaining = aProcessDatas.RemainingProcessingCycleOfPhase;
          // A negative remaining cycle sends no event.
          if (aRemaining >= 0.0)
          {
            /*** calculate the remained time ***/
            double aDone = aRemaining / myTotalPhaseCycle;
            TimeSpan aDoneSinceLastPhase = TimeSpan.FromTicks(aCurrentTime - myStartPhaseTime);
            double aPassedTimeInSeconds = aDoneSinceLastPhase.TotalSeconds;
            if (1.0 != aDone)
            {
              int aDiff = (int)((aDone * aPassedTimeInSeconds) / (1.0 - aDone));

              // X is the remaining cycle, Y the estimated seconds left.
              RemainingProcessCycle(this, new Point3DEventArgs(aRemaining, aDiff, 0.0, (int)ProgressUpdater.TimeAndCurrentValue));
            }
          }
        }
        // Updated even when no event was raised, so the 250 ms gap still holds.
        myProgressTime = aCurrentTime;
      }
    }

    /// <summary>
    /// Sends done cycles as X with tag TotalValue, with no 250 ms limit.
    /// </summary>
    public void UpdateTotalProgress(double theDoneCycles)
    {
      if (RemainingProcessCycle != null)
      {
        int anUpdateID = (int)MachineProcessingController.ProgressUpdater.TotalValue;
        RemainingProcessCycle(this, new Point3DEventArgs(theDoneCycles, 0.0, 0.0, anUpdateID));
      }
    }
  }
}
