///MachineLogicController for Pritalio
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.UI;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.OCC.Algo;
using System.ComponentModel;

namespace GALDELIO.Pritalio.UI
{
  /// ///<summary>
  ///MachineLogicController for Pritalio</summary>
  public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
  {
    /// <summary>
    /// Runs once per finished machine transaction. While a job is active, it maps the transaction
    /// to a toolpath element, draws it as processed, advances the progress and time estimate, and
    /// may start the next toolpath or a tool change. Otherwise it only reads the actual head
    /// position. In both cases it then checks the spindle and updates the positioning view.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onTransactionFinished(object theSender, GALDELIO.Pritalio.Machines.Machine.TransactionEventArgs theArgs)
    {
      // saves the position of the head
      Point4D headPosition = new Point4D();

      if (IsMachineOperating && IsMachineActive)
      {
        // gets the actual element number
        int elementNumber = getToolpathElementNumber(theArgs.TransactionId);
        // A negative element number returns from the whole method, so the spindle check and the
        // view update below are skipped for that event as well.
        if (elementNumber < 0)
          return;

        headPosition = UILogicController.InstanceRP.MachiningDisplay.DrawProcessedPresentation(elementNumber);
        // the processed element moves the progress on and updates the time estimate
        UILogicController.InstanceRP.MachineProcessing.elementFinisher(elementNumber);
        estimateRemainingPhaseDuration(elementNumber);
        // myAtomicTransaction stays true while the bookkeeping and any tool change run. It is
        // cleared at the end of this block, or just before the early return when the tool change
        // fails.
        myAtomicTransaction = true;
        myOldElementNumber = elementNumber;
        myOldTransactionID = theArgs.TransactionId;

        // Passing the last element ends the toolpath. With five elements, element 4 gives 4 >= 4.
        // Setting the pause ID to uint.MaxValue disarms the pause check below, and processingNext
        // continues with what comes next.
        if ((myOldElementNumber >= myToolpathElements.Count - 1) || (myToolpathElements.Count == 1))
        {
          MachineSpooler.Instance.ElementPositions.Clear();
          myOldElementNumber = -1;
          mySpoolerPauseID = uint.MaxValue;
          if (isNewPhaseStarted())
            isFirstPhase = false;
          processingNext();
        }

        // An armed pause ID triggers a tool change once the finished transaction reaches or passes
        // it. The ID is disarmed at once, so each armed pause leads to one change.
        if (myOldTransactionID >= mySpoolerPauseID)
        {
          mySpoolerPauseID = uint.MaxValue;

          // saves the old transaction ID
          uint savedTransactionID = myTransactionID;
          // myTransactionID is raised by 100000 for the length of the tool change. It is set back
          // to the saved value only after a successful change.
          myTransactionID += 100000;

          // gets the actual Toolpath ID
          int toolpathID = myToolpathIDs[myToolpathInProcess - 1];
          PhaseID phaseID = (PhaseID)myPhases[myToolpathInProcess - 1].ID;
          double penUpHeight = Pritalio.Pen.PenUpHeight_mm;
          // For elements in ABSDepth mode the tool Z stays positive infinity. Otherwise it takes
          // the element's own Z. Either value goes to processToolChange together with the pen-up
          // height.
          double toolPosZ = double.PositiveInfinity;
          if (myToolpathElements[myOldElementNumber].ZMode != DepthProcessMode.ABSDepth)
            toolPosZ = myToolpathElements[myOldElementNumber].Z;

          saveCurrentLifeCycle(false);
          ToolChangeResult toolChangeResult = processToolChange(ProcessDatas.ToolpathModel.GetTool(toolpathID), penUpHeight, toolPosZ);
          // A failed tool change stops the spindle, runs the end-of-process actions and clears the
          // atomic flag before returning. The view is not updated in that case.
          if (!isOKStatus(toolChangeResult))
          {
            stopSpindle();
            endOfProcessActions();
            myAtomicTransaction = false;
            return;
          }

          myLastProcessPos = new Point2D(10, 10);
          myTransactionID = savedTransactionID;
          // The spooler timer restarts only after a successful change and after the transaction ID
          // has been restored.
          mySpoolerTimer.Start();
        }

        myAtomicTransaction = false;
      }
      else
        Pritalio.Head.GetHeadPosition(CurrentPosition.Actual, out headPosition);

      // A spindle that was told to stop and still turns above 1.0 at this point aborts an active
      // job and switches the vacuum off. Outside a job the spindle is only stopped.
      if (Pritalio.SpindleMotor.ExpectedMotorRotation < 0.001 && Pritalio.SpindleMotor.CurrentMotorRotation > 1.0)
      {
        if (IsMachineOperating && IsMachineActive)
        {
          AbortProcessing();
          vacuumState = false;
          DebugPrint("Processing aborted while the spindle is running", this);
        }
        else
          stopSpindle();
      }

      ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.SetPosition(headPosition);

      FormMainFrame mainFrame = UILogicController.MainFrame as FormMainFrame;
      if (mainFrame == null)
        return;
      // The X, Y and Z error readings are reset to OK only for the transaction that matches the
      // current myTransactionID. Events for other IDs leave the readings unchanged.
      if (theArgs.TransactionId != myTransactionID)
        return;

      mainFrame.PositioningViewFrame.SetErrorReading('X', Result.OK);
      mainFrame.PositioningViewFrame.SetErrorReading('Y', Result.OK);
      mainFrame.PositioningViewFrame.SetErrorReading('Z', Result.OK);
    }

    /// <summary>
    /// The event can arrive on a non-UI thread, so BeginInvoke queues the update on the form's
    /// thread and returns at once. vacuumState is read when the queued delegate runs, not when the
    /// event is raised.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onVacuumStateChanged(object sender, EventArgs e)
    {
      ViewFramePositioning form = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
      void forUI()
      {
        form.IsVacuumActive = this.vacuumState;
      }
      form.BeginInvoke(new Action(forUI));
    }

    /// <summary>
    /// Only BB_TOOLRACKDISCONNECTED is handled. It refreshes the tool holder settings with -1 and
    /// then the tool info. Every other info code is ignored.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onToolControllerInfo(object theSender, InfoEventArgs theArgs)
    {
      PritalioInfoCodes busbarInfoCode = (PritalioInfoCodes)theArgs.InfoCode;
      if (busbarInfoCode != PritalioInfoCodes.BB_TOOLRACKDISCONNECTED)
        return;
      UpdateToolHolderSettings(-1);
      UpdateToolInfo();
    }

    /// <summary>
    /// Any machine info code, whatever its value, resets the main frame's progress display on the
    /// UI thread. If there is no progressable object, nothing happens.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onMachineInfo(object theSender, InfoEventArgs theArgs)
    {
      ViewFramePositioning form = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
      void forUI()
      {
        GALDELIO.Core.IContracts.IProgressable reportObject;
        if ((reportObject = (UILogicController.MainFrame as FormMainFrame).Progressable) == null)
          return;
        reportObject.Reset();
      }
      form.BeginInvoke(new Action(forUI));
    }

    /// <summary>
    /// Unlike the event handlers above, the setter writes the form property directly, with no
    /// BeginInvoke. It updates the view first and then the backing field.
    /// </summary>
    private bool isWaitingForDispenserDismount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.myIsWaitingForDispenserDismount;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        ViewFramePositioning form = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
        form.WaitingForDispenserDismountingVisible = value;
        this.myIsWaitingForDispenserDismount = value;
      }
    }

    /// <summary>
    /// Supplies the Pritalio-specific helper for operation material parameters to the base
    /// controller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override OperationMaterialParametersHelper OperationMaterialParametersHelperObject(OperationMaterialParameters theOperation)
    {
      return new OperationMaterialParametersHelperPritalio(theOperation);
    }

    #region helper methods

    /// <summary>
    /// Checks to see if the head (2D) will exceed the machine area if it moves to the given position
    /// </summary>
    /// <param name="thePosition">position to check</param>
    /// <returns>Ok, if not exceeding, OutOfRange if exceeding</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Result check4Moving(Point2D thePosition)
    {
      // check if below the lower borders
      if ((thePosition.X < myMachineArea.XMin) || (thePosition.Y < myMachineArea.YMin))
      {
        DebugPrint("Position is below the lower border of the machine area", this);
        return Result.OUTOFRANGE;
      }
      // check if beyond the upper borders
      if ((thePosition.X > myMachineArea.Width) || (thePosition.Y > myMachineArea.Height))
      {
        DebugPrint("Position is beyond the upper border of the machine area", this);
        return Result.OUTOFRANGE;
      }
      // Both borders are inclusive. With a Width of 600, X = 600 passes and X = 600.1 is out of
      // range. The upper limits are Width and Height, not a maximum coordinate.
      return Result.OK;
    }

    /// <summary>
    /// Checks to see if the given axis may be moved to the given Z position
    /// </summary>
    /// <param name="theZPosition">Position to check</param>
    /// <param name="theAxis">the axis to move</param>
    /// <returns>Ok, if the move is allowed, OutOfRange if not.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Result check4Moving(double theZPosition, AxisID theAxis)
    {
      // zOffset corrects the target for the pen-up comparison when an encoder is present and the
      // target lies above Parking. With Parking 5, a last Z of 7 and a target of 10, the offset is
      // 2, so 12 is compared with the pen-up height.
      double zOffset = 0.0;

      if ((theAxis == AxisID.AXIS_LINEAR_V) || (theAxis == AxisID.AXIS_LINEAR_U))
      {
        if (Pritalio.ZEncoder.Parameter.HasEncoder && (theZPosition - Pritalio.ZAxis.Parameter.Parking > 0.0))
        {
          zOffset = -Pritalio.ZAxis.Parameter.Parking;
          zOffset += myLastPos.Z2;
        }

        // The V and U axes accept targets from 0 to MaxZ2_mm, both ends inclusive. This range
        // check ignores zOffset.
        if ((theZPosition > Pritalio.Settings2D.Dimensions.MaxZ2_mm) || (theZPosition < 0.0))
        {
          DebugPrint("Z position is outside the range of the axis", this);
          return Result.OUTOFRANGE;
        }
      }
      else if (theAxis == AxisID.AXIS_LINEAR_Z)
      {
        if (Pritalio.ZEncoder.Parameter.HasEncoder && (theZPosition - Pritalio.ZAxis.Parameter.Parking > 0.0))
          zOffset = myLastPos.Z - Pritalio.ZAxis.Parameter.Parking;

        if ((theZPosition < myMachineArea.ZMin) || (theZPosition > myMachineArea.ZMax))
        {
          DebugPrint("Z position is outside the machine area", this);
          return Result.OUTOFRANGE;
        }

        // head outside the working area
        if ((myLastPos.X < myWorkingArea.XMin) || (myLastPos.Y < myWorkingArea.YMin) ||
            (myLastPos.X > myWorkingArea.Width) || (myLastPos.Y > myWorkingArea.Height))
          return Result.OK;

        // If the head is outside the working area or the spindle turns, the Z move is allowed, and
        // the soft-frame check and pen-up check are skipped.
        if (Pritalio.SpindleMotor.CurrentMotorRotation > 0.0)
          return Result.OK;

        // A negative encoder relative position rejects any target above 0.001 that exceeds the
        // soft frame's ZMax.
        if ((Pritalio.ZEncoder.RelativePosition < 0) && (theZPosition > 0.001) && (theZPosition > Pritalio.Settings2D.Dimensions.SoftFrame_mm.ZMax))
        {
          DebugPrint("Z position exceeds the upper limit of the axis", this);
          return Result.OUTOFRANGE;
        }
      }

      // The U axis without a mounted dispenser skips the pen-up check.
      if ((theAxis == AxisID.AXIS_LINEAR_U) && !Pritalio.Dispenser.IsDispenserMounted)
        return Result.OK;

      bool isMovingDown = false;
      // A move counts as going below the pen-up height when all four of these hold: the encoder
      // relative position is not negative, the target exceeds 0.001, the corrected target exceeds
      // the pen-up height, and machine initialization is not active.
      if ((Pritalio.ZEncoder.RelativePosition >= 0) && (theZPosition > 0.001) &&
          (theZPosition + zOffset > Pritalio.Pen.PenUpHeight_mm))
        isMovingDown = !((Machine2D)Pritalio).ActiveOperations.Contains(ActiveOperation.MachineInitialize);

      // When subscribers exist, the event is raised and the decision is made again. The second
      // check uses the raw target without zOffset and also requires the spindle to be nearly
      // stopped, so a turning spindle then lets the move pass.
      if (isMovingDown && (myToolDeeperThanPenUpHeight != null))
      {
        // trigger event that the tool would move deeper than the pen up height
        myToolDeeperThanPenUpHeight(this, new EventArgs());

        isMovingDown = false;
        if ((Pritalio.SpindleMotor.CurrentMotorRotation < 0.001) && (Pritalio.ZEncoder.RelativePosition >= 0) &&
            (theZPosition > 0.001) && (theZPosition > Pritalio.Pen.PenUpHeight_mm))
          isMovingDown = !((Machine2D)Pritalio).ActiveOperations.Contains(ActiveOperation.MachineInitialize);
      }

      if (isMovingDown)
      {
        DebugPrint("Tool would move deeper than the pen up height", this);
        return Result.OUTOFRANGE;
      }
      return Result.OK;
    }

    #endregion

    /// <summary>
    /// Synchronized accessors lock on the instance, so adding and removing handlers from different
    /// threads do not overwrite each other.
    /// </summary>
    public event EventHandler ToolDeeperThanPenUpHeight
    {
      [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
      add
      {
        myToolDeeperThanPenUpHeight = (EventHandler)Delegate.Combine(myToolDeeperThanPenUpHeight, value);
      }
      [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
      remove
      {
        myToolDeeperThanPenUpHeight = (EventHandler)Delegate.Remove(myToolDeeperThanPenUpHeight, value);
      }
    }

    /// <summary>
    /// The add and remove accessors are synchronized in the same way as those of
    /// ToolDeeperThanPenUpHeight.
    /// </summary>
    public event EventHandler<CancelEventArgs> MachineMovingDown
    {
      [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
      add
      {
        myMachineMovingDown += value;
      }
      [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
      remove
      {
        myMachineMovingDown -= value;
      }
    }

    #region element positions of the machine spooler
    /// <summary>The positions stored per spooled element; cleared when a toolpath ends.</summary>
    sealed class MachineSpooler
    {
      /// <summary>
      /// The instance is static, so its ElementPositions list is shared by every controller
      /// instance. onTransactionFinished clears it when a toolpath's last element finishes.
      /// </summary>
      internal static readonly MachineSpooler Instance = new MachineSpooler();
      internal List<Point4D> ElementPositions { get; } = new List<Point4D>();
    }
    #endregion
  }
}
