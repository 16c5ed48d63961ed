namespace GALDELIO.Pritalio.Machines.Common
{
  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.Core.IContracts.EventArgs;
  using GALDELIO.CPro2DBase.Machines.Common;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// This event argument class will be used by the machine status command. This command will
  /// check for a valid status of the machine and whether a postponed action can be executed.
  /// </summary>
  public class AbortExecutionEventArgs : EventArgs
  {
    #region Instance Attributes

    /// <summary>
    /// Contains the overall return value of the processing.
    /// </summary>
    private Result m_ReturnValue;

    /// <summary>
    /// Contains the corresponding reason for the abort of the processing.
    /// </summary>
    private AbortReason m_Reason;

    #endregion Instance Attributes

    #region Instance Properties

    /// <summary>
    /// The return value of the execution wait method .
    /// </summary>
    public Result ReturnValue
    {
      // NoInlining keeps every accessor a real call, so the JIT never folds it into the caller and
      // it stays visible in stack traces and to profilers. Dropping the attribute would allow
      // inlining.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return this.m_ReturnValue; }
      // Handlers may overwrite the default result passed to the constructor. Whichever handler
      // writes last decides the value the raiser reads back.
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { this.m_ReturnValue = value; }
    }

    /// <summary>
    /// The reason for aborting execution.
    /// </summary>
    public AbortReason Reason
    {
      // Reason is given at construction and may still be changed by a handler. The raiser
      // therefore has to read it after all handlers have run.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return this.m_Reason; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { this.m_Reason = value; }
    }

    #endregion Instance Properties

    #region Ctors

    /// <summary>
    /// Initializes a new instance of the <see cref="AbortExecutionEventArgs"/> class.
    /// </summary>
    /// <param name="theReason">The reason for aborting the execution.</param>
    /// <param name="theDefaultReturnValue">The overall return value.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public AbortExecutionEventArgs(AbortReason theReason, Result theDefaultReturnValue)
    { this.m_ReturnValue = theDefaultReturnValue; this.m_Reason = theReason; }

    #endregion Ctors
  }
}
