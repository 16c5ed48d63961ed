namespace GALDELIO.Pritalio.UI
{
  using System;
  using System.Windows.Forms;
  using GALDELIO.CPro2DBase.Machines.Enumerations;
  using GALDELIO.CPro2DBase.OCC.Algo;
  using GALDELIO.CPro2DBase.UI;
  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.Core.Client.IContracts.Enumerations.ID;
  using GALDELIO.Core.Client.IContracts.Enumerations.State;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.Utility;
  using GALDELIO.Pritalio.Machines;

  /// <summary>
  /// This class contains all global but but machine specific variables and methods.
  /// </summary>
  public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
  {
    #region METHODS

    /// <summary>
    /// Switch the camera motor on/off
    /// </summary>
    /// <param name="theState">Switch state</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void switchCamera(SwitchState theState)
    {
      // Only a dispensing head with a machine present touches the camera; in all other cases just
      // the menus are refreshed.
      if (this.myMachine != null && this.Pritalio.Head.ActiveHead == HeadTypes.Dispensing)
      {
        if (theState == SwitchState.Switch_iLock0)
        {
          // After a lost connection the user must confirm with Retry before a reconnect; any other
          // answer leaves the camera off and skips the menu update.
          if (this.myIsCameraConnectionLost)
          {
            switch (Messages.AskRetryCancel(TranslationController.tr("Pritalio.Camera.Unplaced.Title", this), TranslationController.tr("Pritalio.Camera.Unplaced.Message", this)))
            {
              case DialogResult.Retry:
                // The lost flag is only cleared on Retry, so a failed connect after this does not
                // ask again.
                this.myIsCameraConnectionLost = false;
                break;

              default:
                return;
            }
          }

          Result result = this.Pritalio.Camera.ShowCameraDialog(UILogicController.MainFrame, true);
          if (result == Result.NoError)
          {
            activateCameraView();
          }
          else
          {
            DebugPrint(string.Format("{0}.switchCamera - could not read Pritalio.Camera.LightPlace! Result: {1}", this, result), this);
          }
        }
        else
        {
          // Any state other than Switch_iLock0 disconnects.
          Result result = this.Pritalio.Camera.CloseCamera();
          if (result != Result.NoError)
          {
            DebugPrint(string.Format("{0}.switchCamera - could not read Pritalio.Camera.Place! Result: {1}", this, result), this);
          }
        }
      }

      // The menus are refreshed after a connect or disconnect, whether it worked or not.
      UpdateMachineAndCameraMenus();
    }

    /// <summary>
    /// Absolute movement of the x and y axes.
    /// </summary>
    /// <param name="theX">the absolut position in X</param>
    /// <param name="theY">the absolut position in Y</param>
    /// <param name="theWaitForCoverClosing">evaluate "coverClosed" input</param>
    /// <returns>the result of the operation</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result moveAbsXY(double theX, double theY, bool theWaitForCoverClosing)
    {
      const double POSITIONTOLERANCE = 0.001;    // 1µm is enough
      Point2D targetPosition = new Point2D(theX, theY);
      // The range check comes first, so a target that fails it leaves myLastPos, the display and
      // the transaction ID unchanged.
      if (check4Moving(targetPosition) != Result.NoError)
      {
        return Result.MoveOutOfRange;
      }

      // Display position
      showReading(theX, theY, myLastPos.Z);

      // Save last position
      myLastPos.X = theX;
      myLastPos.Y = theY;
      // The transaction ID is raised before any command goes out, so each move gets a new ID even
      // when it is skipped or retried.
      this.Pritalio.BaseTransactionController.CurrentTransactionId = ++this.myTransactionID;

      // With cover waiting on and no BondWireTop operation, the head position is read first so a
      // move to where the head already is sends no command and never raises the cover prompt.
      if (theWaitForCoverClosing && !((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)this.Pritalio).ActiveOperations.Contains(CPro2DBase.Machines.Enumerations.ActiveOperation.BondWireTop))
      {
        Point4D currentPosition = new Point4D();
        if (this.Pritalio.Head.GetHeadPosition(CurrentPosition.Machine, out currentPosition) == Result.NoError
            && currentPosition.ToPoint2D().DistanceTo(targetPosition) < POSITIONTOLERANCE)
        {
          // Within 0.001 of the target counts as arrived: a head at (10.0004, 5.0) with target
          // (10.0, 5.0) is 0.0004 away and is not moved.
          this.myMachineError = Result.NoError;    // skip movement if we are already there
        }
        else
        {
          // The move is repeated while the cover is open, the pressure is low or the table is
          // open, with a message on this form between tries; this call blocks until it returns a
          // result.
          this.myMachineError = GALDELIO.Pritalio.Machines.Common.PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(() =>
          {
            return this.Pritalio.Head.MoveAbs(targetPosition, true);
          }, this.Pritalio, UILogicController.MainFrame, TranslationController.tr("size_MachineMoveErrorMessage", this), TranslationController.tr("caption_MachineMoveErrorMessage", this));
        }
      }
      else
      {
        this.myMachineError = this.Pritalio.Head.MoveAbs(targetPosition);
      }

      // Every move result goes through faultMonitoring with its own error unit, including the
      // skipped move's NoError.
      return faultMonitoring(this.myMachineError, errorUnit.MoveXY);
    }

    /// <summary>
    /// Absolute arc-movement of the x and y axes.
    /// </summary>
    /// <param name="theCenter">the centerpoint of the arc</param>
    /// <param name="theStart">the start point of the arc</param>
    /// <param name="theEnd">the end point of the arc</param>
    /// <param name="theAngle">the angle if the arc</param>
    /// <returns>the result of the operation</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result moveAbsArc(Point2D theCenter, Point2D theStart, Point2D theEnd, double theAngle)
    {
      if (check4Moving(theEnd) != Result.NoError)
      {
        return Result.MoveOutOfRange;
      }

      // Display position
      showReading(theEnd.X, theEnd.Y, myLastPos.Z);

      // Save last position
      myLastPos.X = theEnd.X;
      myLastPos.Y = theEnd.Y;
      this.Pritalio.BaseTransactionController.CurrentTransactionId = ++this.myTransactionID;

      // The arc goes out once, with no cover retry, and only its end point is range checked.
      this.myMachineError = this.Pritalio.Head.MoveArcAbsolute(theCenter, theAngle);

      return faultMonitoring(this.myMachineError, errorUnit.MoveArc);
    }

    /// <summary>
    /// Absolute movement of the z axis.
    /// </summary>
    /// <param name="theZ">the current z position</param>
    /// <param name="theWaitForCoverClosing">evaluate "coverClosed" input</param>
    /// <returns>the result of the operation</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result moveAbsZ(double theZ, bool theWaitForCoverClosing)
    {
      if (check4Moving(theZ, AxisID.AXIS_LINEAR_Z) != Result.NoError)
      {
        return Result.MoveOutOfRange;
      }

      // Display position
      showReading(myLastPos.X, myLastPos.Y, theZ);

      // Save last position
      myLastPos.Z = theZ;
      this.Pritalio.BaseTransactionController.CurrentTransactionId = ++this.myTransactionID;

      Func<Result> move = () =>
      {
        // BondWireTop is checked again when the move runs, not when it is built, because a
        // repeated try can run later than this line.
        if (((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)this.Pritalio).ActiveOperations.Contains(CPro2DBase.Machines.Enumerations.ActiveOperation.BondWireTop))
        {
          return set4DAbsPositionXYZ();
        }
        else
        {
          return this.Pritalio.ZAxis.MoveAbsZ(theZ);
        }
      };

      // During BondWireTop the cover retry is skipped, so the move runs once whatever
      // theWaitForCoverClosing says.
      if (theWaitForCoverClosing && !((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)this.Pritalio).ActiveOperations.Contains(CPro2DBase.Machines.Enumerations.ActiveOperation.BondWireTop))
      {
        this.myMachineError = GALDELIO.Pritalio.Machines.Common.PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(move, this.Pritalio, UILogicController.MainFrame, TranslationController.tr("size_MachineMoveErrorMessage", this), TranslationController.tr("caption_MachineMoveErrorMessage", this));
      }
      else
      {
        this.myMachineError = move();
      }

      return faultMonitoring(this.myMachineError, errorUnit.MoveZ);
    }

    /// <summary>
    /// Absolute movement of the z2axis.
    /// </summary>
    /// <param name="theZ">the current z position</param>
    /// <param name="theWaitForCoverClosing">evaluate "coverClosed" input</param>
    /// <returns>the result of the operation</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result moveAbsZ2(double theZ, bool theWaitForCoverClosing)
    {
      if (check4Moving(theZ, this.Pritalio.ZAxis1.ZAxisCode) != Result.NoError)
      {
        return Result.MoveOutOfRange;
      }

      // Save last position
      myLastPos.Z2 = theZ;
      this.Pritalio.BaseTransactionController.CurrentTransactionId = ++this.myTransactionID;

      Func<Result> move = () =>
      {
        if (((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)this.Pritalio).ActiveOperations.Contains(CPro2DBase.Machines.Enumerations.ActiveOperation.BondWireTop))
        {
          return set4DAbsPositionXYZ();
        }
        else
        {
          // Unlike moveAbsZ, UInt16.MaxValue is passed as an extra argument, and moveAbsZ2 does
          // not update the position display.
          return this.Pritalio.ZAxis1.MoveAbsZ(theZ);
        }
      };

      if (theWaitForCoverClosing && !((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)this.Pritalio).ActiveOperations.Contains(CPro2DBase.Machines.Enumerations.ActiveOperation.BondWireTop))
      {
        this.myMachineError = GALDELIO.Pritalio.Machines.Common.PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(move, this.Pritalio, UILogicController.MainFrame, TranslationController.tr("size_MachineMoveErrorMessage", this), TranslationController.tr("caption_MachineMoveErrorMessage", this));
      }
      else
      {
        this.myMachineError = move();
      }

      return faultMonitoring(this.myMachineError, errorUnit.MoveZ);
    }

    /// <summary>
    /// Estimates the remaining phase duration (of toolpath being processed).
    /// </summary>
    /// <param name="theElementIndex">Index of the current element.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void estimateRemainingPhaseDuration(int theElementIndex)
    {
      // myToolpathInProcess is 1-based here, so it must be at least 1 when this runs.
      double onesRemainingCycleTime = ProcessDatas.GetRemainingProcessingCycle((GALDELIO.CPro2DBase.UI.PhaseID)this.myPhases[this.myToolpathInProcess - 1].Technology);
      // Element 1 marks the start of a phase: its remaining time becomes the reference for the
      // whole phase.
      if (theElementIndex == 1)
      {
        this.myStartProcessCycles = onesRemainingCycleTime;

        // Save start time
        this.myStartProcessTime_s = TimeSpan.FromTicks(DateTime.Now.Ticks).TotalSeconds;
      }

      // Progress is only shown once the remaining time has dropped below the start value, which
      // also keeps the division by myStartProcessCycles away from a zero reference at the first
      // element. The value set is remaining over start times 100, so 30 of 120 left gives 25; the
      // positioning view shows the remaining seconds beside it.
      double progress = myStartProcessCycles - onesRemainingCycleTime;
      if (progress > 0.0)
      {
        (UILogicController.MainFrame as FormMainFrame).Progressable.SetValue((int)(onesRemainingCycleTime / this.myStartProcessCycles * 100));
        SetViewEstimation((UILogicController.MainFrame as FormMainFrame).PositioningViewFrame, onesRemainingCycleTime);
      }
    }

    /// <summary>
    /// delivers if we start a new toolpath phase.
    /// </summary>
    /// <returns>true, if we are starting a new toolpath phase.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool isNewPhaseStarted()
    {
      // Without a next entry in myPhases there is nothing to compare, so the last toolpath never
      // reports a new phase.
      if (myPhases.Count > this.myToolpathInProcess)
      {
        // Here myToolpathInProcess indexes the next toolpath and the entry before it is the
        // current one; a change of PhaseID between them means a new phase.
        PhaseID current = (PhaseID)this.myPhases[this.myToolpathInProcess].Technology;
        PhaseID previous = (PhaseID)this.myPhases[this.myToolpathInProcess - 1].Technology;
        if (current != previous)
        {
          return true;
        }
      }

      return false;
    }

    #endregion METHODS

    #region 4D move of bond-wire operations
    /// <summary>Moves X and Y, then Z, to the last set position.</summary>
    private Result set4DAbsPositionXYZ()
    {
      Result aResult = this.Pritalio.Head.MoveAbs(new Point2D(myLastPos.X, myLastPos.Y), true);
      return aResult != Result.Ok ? aResult : this.Pritalio.ZAxis.MoveAbsZ(myLastPos.Z);
    }
    #endregion
  }
}
