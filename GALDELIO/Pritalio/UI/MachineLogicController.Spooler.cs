/*
 * Feeds a precomputed list of toolpath elements to the machine one at a time, driven by
 * mySpoolerTimer. startSpooler sets automatic mode, records the head position, turns on vacuum
 * where needed, locks non-processing operations and the positioning view, then starts the timer.
 * The processSpooler handler stops the timer, waits for the machine buffer to drain, sends one
 * element by type, and restarts the timer unless a step failed, a tool-change pause was set or the
 * list is finished. stopSpooler ends a normal run, and abortSpooler tears everything down.
 * myElementNumber and isSpoolerActive gate every pass.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;

namespace GALDELIO.Pritalio.UI
{
  public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
  {
    #region properties
    /// <summary>
    /// The flag is stored even when no laser is available. Only an available laser receives the
    /// On/Off change.
    /// </summary>
    public bool IsMachineActive
    {
      get => myIsMachineActive;
      set
      {
        myIsMachineActive = value;
        if (!Pritalio.Laser.IsAvailable())
          return;
        SwitchState state = value ? SwitchState.On : SwitchState.Off;
        Pritalio.PritalioLaser.EnableLaser(state == SwitchState.On, 0);
      }
    }
    #endregion

    /// <summary>
    /// Treats Top as the larger y value. For example, a processing Top of 310 against a working Top
    /// of 300 counts as out of area.
    /// </summary>
    private bool isOutOfWorkingArea
    {
      get
      {
        return myProcessingArea.Left < myWorkingArea.Left
          || myProcessingArea.Bottom < myWorkingArea.Bottom
          || myProcessingArea.Right > myWorkingArea.Right
          || myProcessingArea.Top > myWorkingArea.Top;
      }
    }

    /// <summary>
    /// With no camera head the check passes. Failing to read the camera area counts as outside, so
    /// checkIfFiducialsInCameraArea keeps asking.
    /// </summary>
    private bool areFiducialsInCameraArea
    {
      get
      {
        if (!Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Camera))
          return true;
        Rect2D cameraArea = default(Rect2D);
        if (Pritalio.Head.GetWorkingArea(HeadTypes.Camera, out cameraArea) != Result.Ok)
          return false;
        Rect2D fiducialArea = ProcessDatas.GetFiducialRect();
        return cameraArea.IsInside(fiducialArea);
      }
    }

    /// <summary>
    /// OK starts a Placement operation and then re-tests the fiducials. Ignore returns false, and
    /// any other answer returns true at once.
    /// </summary>
    private bool checkIfFiducialsInCameraArea()
    {
      while (!areFiducialsInCameraArea)
      {
        switch (Messages.AskOutOfCameraArea())
        {
          case DialogResult.OK:
            UILogicController.OperationStack.StartOperation((int)OperationID.Placement, myProcessTask);
            break;
          case DialogResult.Ignore:
            return false;
          default:
            return true;
        }
      }
      return true;
    }

    private void startSpooler()
    {
      Pritalio.ProcessingMode = ProcessingMode.Automatic;
      Point4D point4D = new Point4D();
      Pritalio.Head.GetHeadPosition(CurrentPosition.Actual, out point4D);
      myLastProcessPos = new Point2D(point4D);
      // Vacuum turns on when a real vacuum cleaner is configured, or when a later toolpath runs
      // with the vacuum table mounted.
      if (!(Pritalio.VacuumCleaner is GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner.Vacuum_None))
        vacuumState = true;
      if (myToolpathInProcess > 0 && Pritalio.Settings2D.IsVacuumTableMounted)
        vacuumState = true;
      lockNonProcessingOperations(TripleState.False);
      isSpoolerActive = true;
      IsMachineOperating = true;
      // uint.MaxValue means no pause is pending. processSpooler restarts the timer only while this
      // value holds.
      mySpoolerPauseID = uint.MaxValue;
      ViewFramePositioning viewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
      // Needs at least one element, since the visualizer starts from the first element's Point1.
      Point3D startPoint = new Point3D(myToolpathElements[0].Point1.X, myToolpathElements[0].Point1.Y, 0d);
      viewFramePositioning.LockPositioningView(true);
      ProcessVisualizer.Instance.SetStartPosition(startPoint.X, startPoint.Y);
      ProcessVisualizer.Instance.SetActive(true);
      mySpoolerTimer.Start();
    }

    private void stopSpooler()
    {
      isSpoolerActive = false;
      mySpoolerPauseID = uint.MaxValue;
      myElementNumber = -1;
      myMachineError = Pritalio.Pen.SetPenState(PenState.Up);
      // Spindle and vacuum stop only after the last toolpath. Vacuum stays on when the task is
      // FollowingPhases.
      if (myToolpathInProcess >= myToolpathIDs.Count)
      {
        stopSpindle();
        if (myProcessTask != ProcessTask.FollowingPhases)
          vacuumState = false;
      }
      moveAbsZ(0d, false);
      saveCurrentLifeCycle(true);
      ProcessVisualizer.Instance.Clear();
    }

    private void abortSpooler(GALDELIO.Pritalio.Machines.AbortReason theAbortReason)
    {
      // Gives a running atomic transaction up to about 5 seconds to finish before the timer stops
      // and execution is aborted.
      waitUntilAtomicTransactionReady();
      mySpoolerTimer.Stop();
      isSpoolerActive = false;
      IsMachineOperating = false;
      mySpoolerPauseID = uint.MaxValue;
      myElementNumber = -1;
      faultMonitoring(Pritalio.AbortExecution(theAbortReason), MachineLogicController.errorUnit.AbortExcecution);
      Messages.MsgHideTemporary();
      ProcessVisualizer.Instance.SetActive(false);
      saveCurrentLifeCycle(true);
      lockNonProcessingOperations(TripleState.True);
      ProcessVisualizer.Instance.Clear();
      ViewFramePositioning viewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
      viewFramePositioning.SetErrorReading('X', Result.Ok);
      viewFramePositioning.SetErrorReading('Y', Result.Ok);
      viewFramePositioning.SetErrorReading('Z', Result.Ok);
      viewFramePositioning.LockPositioningView(false);
    }

    /// <summary>
    /// Spins on myAtomicTransaction without sleeping, returning when it clears or once 5 seconds
    /// have passed.
    /// </summary>
    private void waitUntilAtomicTransactionReady()
    {
      DateTime startTime = DateTime.Now;
      long startTicks = startTime.Ticks;
      while (myAtomicTransaction)
      {
        DateTime now = DateTime.Now;
        TimeSpan elapsed = TimeSpan.FromTicks(now.Ticks - startTicks);
        if (elapsed.TotalSeconds > 5d)
          return;
      }
    }

    private void processSpooler(object sender, EventArgs e)
    {
      if (myElementNumber < 0)
        return;
      if (!isSpoolerActive)
        return;
      // Stopping the timer first keeps another tick from re-entering this handler while DoEvents
      // pumps messages below.
      mySpoolerTimer.Stop();
      Result result = Result.Ok;
      DateTime dateTime = DateTime.Now;
      TimeSpan timeSpan = new TimeSpan(0, 1, 0);
      // Polls every 100 ms while the buffer is full, but gives up waiting after one minute and
      // continues anyway.
      while (Pritalio.IsBufferFilled && DateTime.Now - dateTime < timeSpan)
      {
        Application.DoEvents();
        Thread.Sleep(100);
        Application.DoEvents();
      }
      // Rechecked because a stop or abort can run during the DoEvents calls above.
      if (myElementNumber < 0 || !isSpoolerActive)
        return;
      if (myIsProcessAborted)
      {
        abortProcessing(GALDELIO.Pritalio.Machines.AbortReason.AbortByUser);
        return;
      }
      if (myElementNumber < myToolpathElements.Count)
      {
        // The post-increment advances the index before dispatch. An arc gets its sweep as EndAngle
        // minus StartAngle, so 30 to 120 gives 90.
        MachineLogicController.sToolpathElement el = myToolpathElements[myElementNumber++];
        switch (el.Type)
        {
          case Toolpath2DElementType.TypeArc:
            result = millingArc(el.Point1, el.Point2, el.Center, el.EndAngle - el.StartAngle, el.Z, el.ZMode);
            break;
          case Toolpath2DElementType.TypeSegment:
            result = millingSegment(el.Point1, el.Point2, el.Z, el.ZMode);
            break;
          case Toolpath2DElementType.TypePoint:
            result = drillingHole(el.Point1, el.Z, el.ZMode);
            break;
          case Toolpath2DElementType.TypeRamp:
            result = rampMove(el.Point1, el.Point2, el.Z, el.ZMode);
            break;
          case Toolpath2DElementType.TypeJump:
            result = jumpMove(el.Point1, el.Point2, el.Z, el.ZMode);
            break;
          default:
            UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, string.Format("", this));
            break;
        }
        // Storing the transaction ID as the pause marker keeps the timer stopped after this
        // element.
        if (isToolChangeNecessary)
          mySpoolerPauseID = myTransactionID;
      }
      // On success with elements left, the timer restarts unless paused. On failure, messages are
      // pumped for about 450 ms before aborting as a machine fault.
      if (myElementNumber < myToolpathElements.Count || result != Result.Ok)
      {
        if (result == Result.Ok)
        {
          if (mySpoolerPauseID == uint.MaxValue)
            mySpoolerTimer.Start();
          return;
        }
        for (int retry = 0; retry < 5; retry++)
        {
          Application.DoEvents();
          Thread.Sleep(90);
        }
        abortProcessing(GALDELIO.Pritalio.Machines.AbortReason.MachineFault);
        return;
      }
      // Loop, dust-buster and repetition modes return without stopSpooler, so the spooler stays
      // marked active.
      if (isMillingLoopMode || isDoDustBuster || isDoToolRepetition)
        return;
      stopSpooler();
    }
  }
}
