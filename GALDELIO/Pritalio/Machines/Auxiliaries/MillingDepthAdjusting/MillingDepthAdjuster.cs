/*
 * Base for machine-specific milling adjusters: subclasses implement the moves, dialogs, checks and
 * compensation, while this class adds convenience overloads, tool-angle mapping and the shared
 * adjusting and abort state. The adjusting flag lives in the controller's ActiveOperations rather
 * than in a field. The abort handler built at construction records the abort request and, except
 * on a machine fault, waits up to 15 seconds for adjusting to end.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
  using System;
  using System.Runtime.InteropServices;
  using System.Threading;
  using System.Windows.Forms;

  using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
  using GALDELIO.CPro2DBase.Machines.Enumerations;
  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.Core.Client.IContracts.Enumerations.Type;
  using GALDELIO.Pritalio.Machines.Common;
  using static GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange;

  [ComVisible( false )]
  public abstract class MillingDepthAdjuster
  {
    public abstract bool HasAdjusterRamp { get; }
    public abstract bool HasToolSensor { get; }
    public abstract bool SupportsWidthAdjustment { get; }
    public abstract bool SupportsDepthAdjustment_36mm { get; }
    public abstract bool SupportsDepthAdjustment_38mm { get; }
    public abstract Result AdjustDepth(double theDepth_mm, bool theForceOperation);
    public abstract Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation);
    public abstract Result AdjustAtDistance(double theDistance_mm, bool theForceOperation);
    public abstract Result ShowConfigDialog(Form theWindowOwner);
    public abstract Result ShowTeachingDialog();
    public abstract bool HasZATBPositionChanged { get; }
    public abstract Result IsOffsetOnRampForWidthPossible(
      double theOffsetOnRamp_mm,
      Core.ToolLibrary.ToolInstance theTool,
      out bool theIsPossible);
    public abstract Result CalculateToolCompensation(ToolShapeType theToolType, double theWantedValue_mm, double theMeasuredValue_mm, out double theCompensationOffset_mm);

    protected MillingDepthAdjuster(Machine.PritalioController theController)
    {
      m_Pritalio = theController;
      m_AbortExecutionEventHandler = Pritalio_AbortExecutionCalled;
      // With a controller, this removes MillingDepthAdjusting from its active operations; with a
      // null controller it does nothing.
      IsCurrentlyAdjusting = false;
      m_AdjustAbortState = AbortState.NotAborted;
    }

    public Result AdjustDepth(double theDepth_mm)
    {
      return AdjustDepth(theDepth_mm, false);
    }

    public Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg)
    {
      return AdjustWidth(theMillingWidth_mm, theToolAngle_deg, false);
    }

    public Result ShowConfigDialog()
    {
      return ShowConfigDialog(null);
    }

    public Result AdjustWidth(double theWidth_mm, ToolShapeType theAngle)
    {
      return AdjustWidth(theWidth_mm, theAngle, false);
    }

    /// <summary>
    /// Maps the shape to degrees and rejects unmapped shapes before any move: Degree60 forwards 60,
    /// while Undefined gives -1 and returns MDAInvalidToolAngle.
    /// </summary>
    public Result AdjustWidth(double theWidth_mm, ToolShapeType theAngle, bool theForceOperation)
    {
      double tempAngle = convertToolShapeType(theAngle);
      if (tempAngle >= 0)
      {
        return AdjustWidth(theWidth_mm, tempAngle, theForceOperation);
      }
      return Result.MDAInvalidToolAngle;
    }

    protected double convertToolShapeType(ToolShapeType theAngle)
    {
      ToolShapeType angle = theAngle;
      switch (angle)
      {
        case ToolShapeType.Degree90:
          return 90;
        case ToolShapeType.Degree60:
          return 60;
        case ToolShapeType.Degree180:
          return 180;
      }
      // -1 marks any shape other than the three listed; callers test for a value of at least zero.
      return -1;
    }

    /// <summary>
    ///   Gets or sets a <see cref="bool"/> value indicating whether the <see cref="MillingDepthAdjuster"/> is currently
    ///   executing adjusting-related activities.
    /// </summary>
    public bool IsCurrentlyAdjusting
    {
      // Read from the controller rather than stored here, so a null controller always reads false.
      get => m_Pritalio != null && m_Pritalio.ActiveOperations.Contains(ActiveOperation.MillingDepthAdjusting);
      protected set
      {
        if (m_Pritalio == null)
        {
          return;
        }

        if (value)
        {
          // Starting also sets the status light to AdjusterMoving; clearing the flag leaves the
          // light unchanged.
          m_Pritalio.StatusLight.CurrentLEDStatus = LEDStatus.AdjusterMoving;
          m_Pritalio.ActiveOperations.Add(ActiveOperation.MillingDepthAdjusting);
        }
        else
        {
          m_Pritalio.ActiveOperations.Remove(ActiveOperation.MillingDepthAdjusting);
        }
      }
    }

    private void Pritalio_AbortExecutionCalled(object theSender, AbortExecutionEventArgs theEventArgs)
    {
      // Taken before the abort request so the 15-second limit below counts from the moment the
      // abort was called.
      var abortCalledAt = DateTime.Now;
      if (IsCurrentlyAdjusting)
      {
        // Only a user abort asks for a delayed abort; other reasons request an immediate one.
        AbortAdjusting(theEventArgs.Reason == AbortReason.AbortByUser);
      }

      if (theEventArgs.Reason == AbortReason.MachineFault) // in failure mode, the motors will be disabled, so no need to wait
      {
        return;
      }

      // Polls every 100 ms while DoEvents keeps the UI message loop running; an adjustment ending
      // after 3 s returns after about 30 polls. After 15 s it returns even if adjusting is still
      // active.
      while (IsCurrentlyAdjusting)
      {
        if ((DateTime.Now - abortCalledAt).TotalSeconds > 15)
        {
          return;
        }

        Application.DoEvents();
        Thread.Sleep(100);
      }
    }

    public Result AbortAdjusting()
    {
      return AbortAdjusting(false);
    }

    public Result AbortAdjusting(bool theDelayAbort)
    {
      if (!IsCurrentlyAdjusting) // not adjusting pending => no need to abort
      {
        return Result.NoError;
      }

      // A delayed abort needs both the caller's request and the subclass's useDelayAbort;
      // otherwise the abort is immediate.
      if (theDelayAbort && useDelayAbort)
      {
        m_AdjustAbortState = AbortState.DelayedAbort;
      }
      else
      {
        m_AdjustAbortState = AbortState.Aborted;
      }

      return Result.NoError;
    }

    public AbortState AdjustAbortState
    {
      get { return m_AdjustAbortState; }
      protected set { m_AdjustAbortState = value; }
    }

    /// <summary>
    /// DelayedAbort counts as not yet aborted here; only a state other than NotAborted and
    /// DelayedAbort reports true.
    /// </summary>
    public bool HasAdjustingBeenAborted => m_AdjustAbortState != AbortState.NotAborted && m_AdjustAbortState != AbortState.DelayedAbort;

    /// <summary>
    /// Snaps an angle within 5 degrees of a supported value, tested in the order 180, 90, 60, 0,
    /// with 0 also mapped to Degree180: 88 gives Degree90, 3 gives Degree180, 120 gives Undefined.
    /// </summary>
    protected void setCurrentToolAngle(double theToolAngle_deg)
    {
      if (Math.Abs(theToolAngle_deg - 180) < 5)
      {
        m_Pritalio.ToolController.CurrentToolAngle = ToolShapeType.Degree180;
        return;
      }

      if (Math.Abs(theToolAngle_deg - 90) < 5)
      {
        m_Pritalio.ToolController.CurrentToolAngle = ToolShapeType.Degree90;
        return;
      }

      if (Math.Abs(theToolAngle_deg - 60) < 5)
      {
        m_Pritalio.ToolController.CurrentToolAngle = ToolShapeType.Degree60;
        return;
      }

      if (Math.Abs(theToolAngle_deg - 0) < 5)
      {
        m_Pritalio.ToolController.CurrentToolAngle = ToolShapeType.Degree180;
        return;
      }

      m_Pritalio.ToolController.CurrentToolAngle = ToolShapeType.Undefined;
    }

    /// <summary>
    /// Decides whether AbortAdjusting may honour a request for a delayed abort.
    /// </summary>
    protected abstract bool useDelayAbort { get; }

    /// <summary>
    /// Shared with subclasses; most members here check it for null, but setCurrentToolAngle uses it
    /// directly.
    /// </summary>
    protected Machine.PritalioController m_Pritalio;
    protected EventHandler<AbortExecutionEventArgs> m_AbortExecutionEventHandler;
    private AbortState m_AdjustAbortState;
  }
}
