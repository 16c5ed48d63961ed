/*
 * Handles manual machine positioning from the UI: the mouse mover and joystick, tool readjustment,
 * stepped pen depth moves, and keyboard and click input in the machining view. ManualMoveActive
 * saves the current positioning-frame and mouse-mover settings before switching them, and
 * ManualMoveResetActivation puts the saved values back. Pen moves go through setPenState25D, which
 * converts a requested Z into a relative pen stroke. It tracks the last processing depth in
 * myProcessingZPos so that setPenStateInSteps can feed in depths one step at a time. The input
 * handlers forward keys to the positioning frame and turn left clicks into absolute XY moves.
 */
using System;

using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using System.Windows.Forms;
using System.Drawing;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.ParameterServer;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  ///  Diese Klasse ist die Schnittstelle zur Gerätelogik.
  /// </summary>
  /// <remarks>
  ///  Es wird jeweils auf diese Klasse zugegriffen wenn etwas mit dem Gerät ausgeführt werden soll,
  ///  oder der Status erfragt werden soll.
  /// </remarks>
  public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
  {
    /// <summary>
    ///  Stellt die Einstellungen der MouseMoverEinheit dar.
    /// </summary>
    public bool ManualMoveActive
    {
      set
      {
        // The main frame must be a FormMainFrame, because the cast result is dereferenced
        // directly; only a missing positioning frame is tolerated.
        ViewFramePositioning aViewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
        if (null != aViewFramePositioning)
        {
          // The saved values are overwritten on every set, so ManualMoveResetActivation restores
          // only the state from before the most recent set.
          this.myOldJoystickActive = (aViewFramePositioning.GetAvailableSections() & ViewFramePositioning.Sections.XY_Positioning) != 0;
          this.myOldMouseMoverEnabled = aViewFramePositioning.IsMouseMoverEnabled;

          aViewFramePositioning.UpdateSectionsAvailability(ViewFramePositioning.Sections.XY_Positioning, value);
          aViewFramePositioning.IsMouseMoverEnabled = value;
        }

        this.myOldMouseMoverActive = this.MouseMoverActive;
        // Goes through the MouseMoverActive setter below, which also updates the machining view
        // and the backing field.
        this.MouseMoverActive = value; // set ManualMover active (Mouse and Joystick)
      }
    }

    /// <summary>
    ///  Reaktiviert die gesicherten Zusatzeinstellungen
    /// </summary>
    public void ManualMoveResetActivation()
    {
      ViewFramePositioning aViewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
      if (null != aViewFramePositioning)
      {
        aViewFramePositioning.UpdateSectionsAvailability(ViewFramePositioning.Sections.XY_Positioning, myOldJoystickActive);
        aViewFramePositioning.IsMouseMoverEnabled = myOldMouseMoverEnabled;
      }
      // If the positioning frame is missing, only the mouse-mover flag is restored.
      this.MouseMoverActive = myOldMouseMoverActive;
    }

    /// <summary>
    ///  Stellt ein ob die Manuellen Bewegung aktiviert ist.
    /// </summary>
    public new bool MouseMoverActive
    {
      // Hides the base property; the value goes to the positioning frame and the machining view
      // when they exist, and is always stored in myIsMouseMoverActiv.
      set
      {
        ViewFramePositioning aViewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
        if (null != aViewFramePositioning)
        {
          aViewFramePositioning.IsMouseMoverActive = value;
        }

        MachViewController aMachViewController = CPro2DBase.UI.OperationUtilities.GetMachiningView();

        if (null != aMachViewController)
        {
          aMachViewController.MouseMoveActive = value;
        }

        this.myIsMouseMoverActiv = value;
      }
      get
      {
        return this.myIsMouseMoverActiv;
      }
    }

    /// <summary>
    ///  Manuelle Nachjustierung des Werkzeugs.
    /// </summary>
    /// <returns>Das Ergebnis der Nachjustierung.</returns>
    private GALDELIO.Core.Client.IContracts.Enumerations.Result manualReadjustTool()
    {
      ViewFramePositioning aViewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
      // Readjustment mode stays on for the whole method and is switched off just before returning,
      // on every path.
      aViewFramePositioning.ReadjustmentMode = true;

      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;

      bool aMouseMoveActive = this.MouseMoverActive;

      if (this.Pritalio == null)
      {
        aResult = Result.NotConnected;
      }
      else
      {
        // The placeholder is replaced by ReadPositionFromMachine; the XY and Z read here are where
        // the head is sent back after readjustment.
        Point2D aCurrentPoint = new Point2D(-1.0, -1.0); // dummy
        this.Pritalio.Movement.ReadPositionFromMachine(ref aCurrentPoint);

        double aX = 0;
        this.Pritalio.ZAxis.ReadMachinePosition(ref aX);

        ToolController aToolController = this.Pritalio.ToolController;
        aToolController.ReSyncToolParameters(aToolController.CurrentlyLoadedTool);
        // Positive infinity is passed as the machine Z to readjustMillingDepth.
        double aMachinenZ = Double.PositiveInfinity;

        if (aToolController.CurrentlyLoadedTool == null)
        {
          aResult = Result.NoToolSelected;
        }
        else
        {
          if (this.myApplicationMode == ApplicationMode.Drilling)
          {
            // In drilling mode the mouse mover and joystick are enabled so the operator can
            // position by hand during readjustment.
            this.ManualMoveActive = true;
          }

          aResult = this.readjustMillingDepth(aToolController.CurrentlyLoadedTool, aMachinenZ, true);
        }

        // Errors are cleared before and after the return moves, so a failed readjustment does not
        // block the head from going back to the saved position.
        this.Pritalio.ResetError();
        this.Pritalio.Movement.MoveAbs(aCurrentPoint);
        this.Pritalio.ZAxis.MoveAbsZ(aX);
        this.Pritalio.ResetError();
        CPro2DBase.UI.OperationUtilities.GetActiveView().UpdateView(true);

        FormMainFrame aMainFrame = UILogicController.MainFrame as FormMainFrame;
        aMainFrame.PositioningViewFrame.UpdateToolInfo(aToolController.CurrentlyLoadedTool.CurrentToolTask);
      }

      aViewFramePositioning.ReadjustmentMode = false;
      // Restores the mouse-mover state read at the start, applied through ManualMoveActive so the
      // joystick section and mouse-mover enabling follow it.
      this.ManualMoveActive = aMouseMoveActive;

      return aResult;
    }

    /// <summary>
    ///  Pen-Status setzen. Nur für 2,5D-Betrieb.
    /// </summary>
    /// <param name="theState">Der Pen-Status</param>
    /// <param name="theZPos">Die Z-Zustellposition</param>
    /// <param name="theMode">Der Bearbeitungsmodus</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private GALDELIO.Core.Client.IContracts.Enumerations.Result setPenState25D(
        GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState,
        double theZPos,
        GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode theMode)
    {
      // An Up request within 0.001 mm of the last processing depth is treated as already done; a
      // Down request is always sent.
      if (!(Math.Abs(theZPos - this.myProcessingZPos) > 0.001) && theState != PenState.Down)
      {
        return Result.Success;
      }

      double aOldZ = this.Pritalio.Pen.PenUpHeight_mm;
      double aNewZ = 0.0;
      double aDepth;

      if (this.Pritalio.Pen.OperatingMode == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.Off
          && (theMode == DepthProcessMode.Drill || theMode == DepthProcessMode.Scratch))
      {
        aDepth = this.Pritalio.Pen.PenDownHub_mm;
        // Both branches use the same pen stroke; only the combination of pen mode Off with Drill
        // or Scratch shifts the target by the maximum tool length.
        aNewZ -= this.Pritalio.ToolController.MaximumToolLength;
      }
      else
      {
        aDepth = this.Pritalio.Pen.PenDownHub_mm;
      }

      // Example: pen-up height 5, down stroke 2 and Z 0.5 give 2 - 5 + 0.5 = -2.5; with a maximum
      // tool length of 30 in the shifted case this becomes -32.5.
      aNewZ += aDepth - aOldZ + theZPos;

      // The transaction id is advanced before each pen command, so every command sent carries a
      // new id.
      this.Pritalio.BaseTransactionController.CurrentTransactionId = ++this.myTransactionID;
      this.myMachineError = this.Pritalio.Pen.SetPenState2_5D(theState, aOldZ, aNewZ);

      this.myProcessingZPos = theZPos;
      if (theState == PenState.Down)
      {
        // After a Down move the next reference depth is the pen-up height, so a following Up
        // request at that height is skipped by the check above.
        this.myProcessingZPos = aOldZ;
      }

      this.updatePenStateView();

      // The machine error is stored in myMachineError before it is mapped to a Result for the pen
      // unit.
      return this.faultMonitoring(this.myMachineError, errorUnit.MovePen);
    }

    /// <summary>
    ///  Verändert den Pen-Status in Schritten.
    /// </summary>
    /// <param name="theState">Der Pen-Status</param>
    /// <param name="theMaxPos">Die maximale Z-Zustellposition</param>
    /// <param name="theStep">Z-Zustellung im einer bestimmten Schrittweite</param>
    /// <param name="theMode">Der Bearbeitungsmodus</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private GALDELIO.Core.Client.IContracts.Enumerations.Result setPenStateInSteps(
        GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState,
        double theMaxPos,
        double theStep,
        GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode theMode)
    {
      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult;

      // Resetting the reference depth to the pen-up height means the first stepped Up move is not
      // skipped by setPenState25D's tolerance check, unless the first step equals that height.
      this.myProcessingZPos = this.Pritalio.Pen.PenUpHeight_mm;

      if (theState != PenState.Up)
      {
        // Only Up is done in steps; any other state goes straight to setPenState.
        return this.setPenState(theState);
      }

      if (theMode == DepthProcessMode.Scratch
          && (Environment.UserInteractive
              || this.Pritalio.Pen.OperatingMode == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.On))
      {
        // Scratch becomes Radout in an interactive session or when the pen mode is On, and this
        // changes how the descent ends below.
        theMode = GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode.Radout;
      }

      // theStep must be positive for the loop to end. Example: step 0.5 and maximum 1.6 give
      // Up/Down pairs at 0.5, 1.0 and 1.5; a step of at least the maximum gives no pairs.
      double aZPos = theStep;
      while (aZPos < theMaxPos)
      {
        // The decrement cancels the pre-increment in setPenState25D, so a step that reaches it
        // keeps the current transaction id instead of advancing it.
        myTransactionID--;
        aResult = this.setPenState25D(PenState.Up, aZPos, theMode);
        if (aResult != Result.Success)
        {
          return aResult;
        }

        myTransactionID--;
        aResult = this.setPenState25D(PenState.Down, aZPos, theMode);
        if (aResult != Result.Success)
        {
          return aResult;
        }

        aZPos += theStep;
      }

      // Non-Radout modes finish with a plain pen-up; Radout finishes with a 2.5D Up move at the
      // full maximum depth.
      if (theMode != GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode.Radout)
      {
        return this.setPenState(theState);
      }

      return this.setPenState25D(PenState.Up, theMaxPos, theMode);
    }

    /// <summary>
    /// Ändert das Statusfenster.
    /// </summary>
    private void updatePenStateView()
    {
      FormMainFrame aMainFrame = UILogicController.MainFrame as FormMainFrame;
      if (aMainFrame == null)
      {
        return;
      }

      if (aMainFrame.IsDisposed)
      {
        return;
      }

      if (aMainFrame.PositioningViewFrame == null)
      {
        return;
      }

      // The pen display is not refreshed while the machine is operating; every missing or disposed
      // frame also leaves it unchanged.
      if (IsMachineOperating)
      {
        return;
      }

      GALDELIO.Core.Client.IContracts.Enumerations.State.PenState aState = this.Pritalio.Pen.CurrentState;
      aMainFrame.PositioningViewFrame.SetCurrentPenState(aState);
      // The status bar only shows whether the pen is down; every other state appears as not down.
      aMainFrame.StatusBar.SetPenState(aState == PenState.Down);
    }

    /// <summary>
    /// Event KeyDown
    /// </summary>
    /// <param name="theSender">object</param>
    /// <param name="theArgs">KeyEventArgs</param>
    private void onMachineViewKeyDown(object theSender, KeyEventArgs theArgs)
    {
      // Keys are ignored while the machine is active, and when the positioning frame is missing or
      // hidden, so they then reach other handlers unhandled.
      if (this.IsMachineActive)
      {
        return;
      }

      ViewFramePositioning aViewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
      if (aViewFramePositioning == null)
      {
        return;
      }

      if (!aViewFramePositioning.Visible)
      {
        return;
      }

      // The event counts as handled only if the positioning frame processed the key.
      theArgs.Handled = aViewFramePositioning.PerformProcessCmdKey(theArgs.KeyCode);
    }

    /// <summary>
    /// Event MouseClick
    /// </summary>
    /// <param name="theSender">object</param>
    /// <param name="theArgs">MouseEventArgs</param>
    private void onPointClick(object theSender, MouseEventArgs theArgs)
    {
      MachViewController aController;
      ViewFramePositioning aViewFramePositioning;

      // While the machine is active, a click moves the head only during fine adjustment or when
      // isClickMoveAllowed permits it.
      if (this.IsMachineActive && !this.myIsCurrentlyPerformingFineAdjustment && !this.isClickMoveAllowed())
      {
        return;
      }

      if (theArgs.Button != MouseButtons.Left)
      {
        return;
      }

      aController = CPro2DBase.UI.OperationUtilities.GetMachiningView();
      if (aController == null)
      {
        return;
      }

      double aX;
      double aY;
      double aZ;
      ((ViewController)aController).ConvertScreenToWorldCoords(theArgs.X, theArgs.Y, out aX, out aY, out aZ);

      // The handler is detached for the duration of the move and reattached at the end, so the
      // view does not dispatch this handler again until the move call has returned.
      aController.VPort.MouseClick -= new MouseEventHandler(this.onPointClick);

      aViewFramePositioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;

      // All three axis readings show Busy while the move runs and are set back to Success
      // afterwards; the result of MoveToAbsPos is not used for these readings.
      aViewFramePositioning.SetErrorReading('X', Result.Busy);
      aViewFramePositioning.SetErrorReading('Y', Result.Busy);
      aViewFramePositioning.SetErrorReading('Z', Result.Busy);

      this.MoveToAbsPos(theSender, aX, aY);

      aViewFramePositioning.SetErrorReading('X', Result.Success);
      aViewFramePositioning.SetErrorReading('Y', Result.Success);
      aViewFramePositioning.SetErrorReading('Z', Result.Success);

      aController.VPort.MouseClick += new MouseEventHandler(this.onPointClick);
    }
  }
}
