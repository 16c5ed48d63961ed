namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers
{
  #region Using Directives

  using System.Linq;
  using Client.IContracts;

  using System.Runtime.InteropServices;

  #endregion

  /// <summary>
  /// Abstract base class for tool clamps.
  /// </summary>
  [ComVisible(false)]
  public abstract class ToolClamp
  {

    #region Methods & Operators & static stuff
    /// <summary>
    /// Mutex-like-access-control.
    /// </summary>
    /// <returns>true, if control was acquired</returns>
    internal bool GetControl()
    {
      // Plain flag with no interlocking, so it does not exclude two threads that test it at the
      // same time.
      if (m_IsLocked)
      {
        return false;
      }
      m_IsLocked = true;
      return m_IsLocked;
    }

    /// <summary>
    /// Release access control.
    /// </summary>
    internal void ReleaseControl()
    {
      m_IsLocked = false;
    }

    /// <summary>
    /// Executes the state change and sets the hardware to new state.
    /// Checking for NOT NULL has been already performed in SetState().
    /// </summary>
    /// <param name="theOpen">Parameter to be used.</param>
    /// <param name="theForceAsynchronous">ignores to check the MachineProcessingMode (and forces not to wait for machine)</param>
    /// <returns>Result of execution.</returns>
    abstract protected GALDELIO.Core.Client.IContracts.Enumerations.Result executeSetClampState(bool theOpen, bool theForceAsynchronous);

    /// <summary>
    /// Redread state from machine.
    /// </summary>
    /// <param name="theState">Returns the read state.</param>
    /// <returns>Last execution result.</returns>
    abstract public GALDELIO.Core.Client.IContracts.Enumerations.Result ReadClampStateFromMachine(out ToolClampState theState);
    #endregion

    #region Properties (incl. Indexer)

    /// <summary>
    /// property (because of it's access to PritalioController which is only known in PritalioController)
    /// </summary>
    abstract protected uint ClampOperationCounter { get; set; }

    /// <summary>
    /// Gets the clamps state.
    /// Only useful on machine 1, has not been queried and OS is static querying cannot operate.
    /// Consequently has to be a static mirrored value.
    /// </summary>
    public ToolClampState State
    {
      get
      {
        return m_State;
      }
    }
    #endregion

    #region Construction and Destruction

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="thePritalio"></param>
    protected ToolClamp(Machine.PritalioController thePritalio)
    {
      m_Pritalio = thePritalio;
      m_IsLocked = false;
    }

    #endregion

    private bool m_IsLocked;

    /// <summary>
    /// Tool clamps are part of pritalio and are indirected to MotionIO port changes.
    /// </summary>
    protected Machine.PritalioController m_Pritalio;

    /// <summary>
    /// Current tool clamps state.
    /// </summary>
    protected ToolClampState m_State;

    /// <summary>
    /// Set clamp state.
    /// </summary>
    /// <param name="theState">State to be set.</param>
    /// <param name="theCheckMutex">true, if access control required</param>
    /// <returns>Result of operation. 3000 - if mutex access control failed.</returns>
    internal GALDELIO.Core.Client.IContracts.Enumerations.Result SetClampState(ToolClampState theState, bool theCheckMutex)
    {
      // Waits for the machine by default, as the three-argument overload does with
      // theForceAsynchronous false.
      return SetClampState(theState, theCheckMutex, false);
    }

    /// <summary>
    /// notifies transaction to be finished
    /// </summary>
    protected void signalTransactionFinished()
    {
      uint servedTransactionId = m_Pritalio.Transactions.CurrentTransactionId;
      // Zero means no pending transaction; the id is reset before the handler runs so the same
      // transaction is not finished twice.
      if (servedTransactionId > 0)
      {
        m_Pritalio.Transactions.CurrentTransactionId = 0;
        uint nextTransaction;
        bool isMainTransaction;
        m_Pritalio.Transactions.handleTransactionFinished(servedTransactionId, out isMainTransaction, out nextTransaction);
        m_Pritalio.EventsAndMessages.fireTransactionFinishedEvent(this, servedTransactionId);
      }
    }

    /// <summary>
    /// Set clamp state.
    /// </summary>
    /// <param name="theState">State to be set.</param>
    /// <param name="theCheckMutex">true, if access control required</param>
    /// <param name="theForceAsynchronous">ignores to check the MachineProcessingMode (and forces not to wait for machine)</param>
    /// <returns>Result of operation. 3000 - if mutex access control failed.</returns>
    internal GALDELIO.Core.Client.IContracts.Enumerations.Result SetClampState(ToolClampState theState, bool theCheckMutex, bool theForceAsynchronous)
    {
      // Only Open and Closed can be requested; Unknown is rejected.
      if ((ToolClampState.Closed != theState) && (ToolClampState.Open != theState))
      {   // Should never occour, as we are developing here.
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.ParameterError;
      }

      // assuring, kind of a protection for machine.
      if (State == theState)
      {
        signalTransactionFinished();
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
      }

      GALDELIO.Core.Client.IContracts.Enumerations.Result rerr = GALDELIO.Core.Client.IContracts.Enumerations.Result.MachineStateError;

      // assuring, clamp cannot be opened while NOT YET electrical brake engaged
      // checking to stop spindle motor, if stopped yet. Machine doesn't do that alone.
      GALDELIO.Core.Client.IContracts.Enumerations.Result spindleError = m_Pritalio.SpindleMotor.SwitchOffIfNeeded(false, false);
      if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success != spindleError)
      {
        return spindleError;
      }

      {
        bool gotControl = false;
        if (theCheckMutex)
        {
          // must lock it manually because another thread must wait until this thread wakes him up, the new form must be shown after clamp was closed and failed
          gotControl = GetControl();
          if (!gotControl)
          {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.MutexAccessControlFailure;
          }
        }

        try
        {
          // The cached state changes only on success, so after a failure it still shows the last
          // confirmed position.
          rerr = executeSetClampState((theState == ToolClampState.Open), theForceAsynchronous);
          if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success == rerr)
          {
            m_State = theState;
          }
          return rerr;
        }
        finally
        {
          // Only releases a lock this call took, so a lock held by another caller is not cleared.
          if (gotControl)
          {
            ReleaseControl();
          }
        }
      }
    }

    /// <summary>
    /// convenience interface to open tool clamp
    /// </summary>
    /// <returns>Success, if operation is succesful, Failed otherwise.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result Open()
    {
      return SetClampState(ToolClampState.Open, true);
    }

    /// <summary>
    /// convenience interface to clamp
    /// </summary>
    /// <returns>Success, if operation is succesful, Failed otherwise.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result Close()
    {
      return SetClampState(ToolClampState.Closed, true);
    }

    /// <summary>
    /// ensures the clamp to be in either an open or a closed position. See LPMP-117
    /// </summary>
    /// <returns></returns>
    public virtual GALDELIO.Core.Client.IContracts.Enumerations.Result InitClamp()
    {
      // Only an undetermined cached state triggers a read; known states are trusted without asking
      // the machine.
      if ((ToolClampState.Closed != m_State && ToolClampState.Open != m_State))
      {
        // read data from machine
        GALDELIO.Core.Client.IContracts.Enumerations.Result invokeResult = ReadClampStateFromMachine(out m_State);
        // If the machine gives no valid answer the clamp is driven closed as the fallback
        // position.
        if (GALDELIO.Core.Client.IContracts.Enumerations.Result.CommunicationTimeoutError == invokeResult || (ToolClampState.Closed != m_State && ToolClampState.Open != m_State))
        { // if that fails, too, must take care, that the clamp is closed
          GALDELIO.Core.Client.IContracts.Enumerations.Result resClampInit = Close();
          if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success == resClampInit) // hint: do not call SetClampstate() as it will not execute the command on machine level
            m_State = ToolClampState.Closed;
          return resClampInit;
        }
        return invokeResult;
      }
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
    }
    #region Utility methods that can be used from derived classes.

    /// <summary>
    /// Performs high level operation to close/open clamp with simple IO port changes.
    /// </summary>
    /// <param name="thePort">Port to be changed (unsigned).</param>
    /// <param name="theOpen">true, to open the clamp.</param>
    /// <param name="theTimeToWait_ms">time to wait until closed/opened.</param>
    /// <returns>Success if operation is succesful, Failed otherwise.</returns>
    protected GALDELIO.Core.Client.IContracts.Enumerations.Result setClampStateByIoPort(uint thePort, bool theOpen, double theTimeToWait_ms)
    {
      if ((null == m_Pritalio) || (null == m_Pritalio.MotionIO))
      {
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.MachineNotConnected;
      }

      short state = 0;
      if (theOpen)
      {
        // Port level 1 opens, 0 closes.
        state = 1;
      }
      GALDELIO.Core.Client.IContracts.Enumerations.Result res = m_Pritalio.SetIOPort(thePort, state);
      if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success != res)
      {
        return res;
      }

      int invokeResult = 0;
      // A wait of zero or less skips waiting, so the clamp may still be moving when this returns.
      if (theTimeToWait_ms > 0)
      {
        invokeResult = m_Pritalio.MotionIO.TimeToWait(theTimeToWait_ms);
      }

      if (invokeResult < 0)
      {
        return GALDELIO.Machines.Pritalio.Common.MotionIOConstants.ConvertMotionIOReturnValue(invokeResult);
      }

      // Counts only completed IO operations; failed writes or waits are not counted.
      ++ClampOperationCounter;
      // LPMP-90 : added a signalTransactionFinished() in order to signal that the transaction was finished because the call was synchronous
      signalTransactionFinished();
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
    }

    /// <summary>
    /// Performs high level operation to close/open clamp with command that has to be executed within PritalioRack.
    /// </summary>
    /// <param name="theCommand">Command to be executed.</param>
    /// <param name="theForceAsynchronous">ignores to check the MachineProcessingMode (and forces not to wait for machine)</param>
    /// <returns>Success, if operation is succesful. Failed otherwise.</returns>
    protected GALDELIO.Core.Client.IContracts.Enumerations.Result setClampStateByCommand(string theCommand, bool theForceAsynchronous)
    {
      // Tags the script command with the current transaction id so its completion can be matched.
      m_Pritalio.Transactions.SetTransactionIdInMotionIO();
      // put script command
      int err = m_Pritalio.MotionIO.PutScriptCommand(theCommand);
      if (err < 0)
      {
        return GALDELIO.Machines.Pritalio.Common.MotionIOConstants.ConvertMotionIOReturnValue(err);
      }

      // wait until command has been executed
      if (!theForceAsynchronous)
      {
        GALDELIO.Core.Client.IContracts.Enumerations.Result res = m_Pritalio.SynchronizeMachine(-1, 2000);
        if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success != res)
        {
          return res;
        }
      }

      // Counted once the command is queued, even if no wait was done.
      ++m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles;

      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
    }

    /// <summary>
    /// Reads current state of clamp from Machine port.
    /// </summary>
    /// <param name="thePort">Port to read from.</param>
    /// <param name="thePortValueForOpen">Port value for open state.</param>
    /// <param name="thePortValueForClosed">Port value for closed state.</param>
    /// <param name="theState">Output parameter with current state.</param>
    /// <returns>Success, if operation is succesful, Failed otherwise.</returns>
    protected GALDELIO.Core.Client.IContracts.Enumerations.Result getStateByIOPort(uint thePort, int thePortValueForOpen, int thePortValueForClosed, out ToolClampState theState)
    {
      // Note that % keeps the sign in C#: -3 % 2 = -1, which matches neither value and yields
      // Unknown.
      int portValue = -1;
      GALDELIO.Core.Client.IContracts.Enumerations.Result res = m_Pritalio.GetIOPort(thePort, out portValue);
      if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success != res)
      {
        theState = ToolClampState.Unknown;
        return res;
      }

      if (2 <= portValue || 0 > portValue)
      {
        // Only the lowest bit counts, e.g. 3 becomes 1 and 2 becomes 0.
        portValue %= 2;
      }

      // assuming open << 0 (low) and closed << 1 (high)
      if (portValue == thePortValueForClosed)
      {
        theState = ToolClampState.Closed;
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
      }
      if (portValue == thePortValueForOpen)
      {
        theState = ToolClampState.Open;
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
      }
      theState = ToolClampState.Unknown;
      // An unmatched value gives Unknown with Success, so callers must check the state and not
      // only the result.
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;   // doesn't matter, dunno it
    }
    #endregion
  }
}
