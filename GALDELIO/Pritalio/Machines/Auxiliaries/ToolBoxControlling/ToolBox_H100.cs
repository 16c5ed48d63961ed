namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling {

  using System;
  using System.Collections.Generic;
  using System.Threading;
  using System.Windows.Forms;

  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.Core.Client.IContracts.Enumerations.State;

  using DigitalPorts = GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts;

  #region GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling.ToolBox_H100

  /// <summary>
  /// Class for H100.
  /// </summary>
  public class ToolBox_H100 : ToolBox {
      public ToolBox_H100(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
          : base(thePritalio)
      {
      }


    #region Properties

    /// <summary>
    /// Time to wait standard value.
    /// </summary>
    protected const int m_DefaultTimeToWait = 1000;

    /// <summary>
    /// IO Port values for moving the tool box up.
    /// </summary>
    protected readonly Dictionary<int, int> m_PortValues_ToolBox_Up;

    /// <summary>
    /// IO Port values for moving the tool box down.
    /// </summary>
    protected readonly Dictionary<int, int> m_PortValues_ToolBox_Down;

    #endregion

    #region Methods

    /// <summary>
    /// Method to move the toolbox up to the upper sensor.
    /// </summary>
    /// <param name="theTimeToWait_ms">time to wait is in ms.</param>
    /// <returns>GALDELIO.IContract.Enumeration-> Result.</returns>
    public override Result MoveUp(int theTimeToWait_ms) {
      Result aResult;
      // Negative times fall back to 1000 ms; zero is passed on unchanged.
      if (theTimeToWait_ms < 0) {
        theTimeToWait_ms = m_DefaultTimeToWait;
      }
      aResult = moveToolBox(ToolBoxState.Up, theTimeToWait_ms);
      return aResult;
    }

    /// <summary>
    /// Method to move the toolbox down to the floor sensor.
    /// </summary>
    /// <param name="theTimeToWait_ms">time to wait is in ms.</param>
    /// <returns>GALDELIO.IContract.Enumeration-> Result.</returns>
    public override Result MoveDown(int theTimeToWait_ms) {
      Result aResult;
      if (theTimeToWait_ms < 0) {
        theTimeToWait_ms = m_DefaultTimeToWait;
      }
      aResult = moveToolBox(ToolBoxState.Down, theTimeToWait_ms);
      return aResult;
    }

    /// <summary>
    /// Method to check if the state of the toolbox is valid.
    /// </summary>
    /// <param name="isStateValid">
    /// Is true if the state is valid, false otherwise.
    /// </param>
    /// <returns>
    /// If the method is succeed, true, otherwise false.
    /// </returns>
    public override Result CheckToolBoxState(out bool isStateValid) {
      isStateValid = true;
      return Result.Success;
    }

    /// <summary>
    /// method to move the toolbox to the lower or uper sensor.
    /// </summary>
    /// <param name="theState">the status to move to.</param>
    /// <param name="theTimeToWait">time to wait is in ms.</param>
    /// <returns>GALDELIO.IContract.Enumeration-> Result.</returns>
    internal Result moveToolBox(
        ToolBoxState theState, int theTimeToWait) {
      Dictionary<int, int> aPort_TB_Values;
      ToolBoxState aState;
      Result aResult;
      DateTime aStartTime;
      TimeSpan actualRuntime;
      TimeSpan maxValueWait;
      maxValueWait = new TimeSpan(0 /*h*/, 0 /*min*/, 4 /*s*/);

      switch (theState) {
        case ToolBoxState.Down:
          aPort_TB_Values = m_PortValues_ToolBox_Down;
          break;

        case ToolBoxState.Up:
          aPort_TB_Values = m_PortValues_ToolBox_Up;
          break;

        default:
          return Result.InvalidParameter;
      }

      // An empty port map means no outputs are configured for this direction, so nothing is
      // switched.
      if (aPort_TB_Values.Count <= 0) {
        return Result.Pritalio_ToolBoxPortNotFound;  // XML-Port not found
      }
      foreach (KeyValuePair<int, int> aTuple in aPort_TB_Values) {
        int aSignalOutputCount;
        DigitalPorts aSignalOutput;
        aSignalOutputCount = aTuple.Key;
        // Keys are raw port numbers; any number outside DigitalPorts aborts the move, and outputs
        // already written before it stay set.
        if (!Enum.IsDefined(typeof(DigitalPorts), aSignalOutputCount)) {
          return Result.InvalidParameter;
        }
        aSignalOutput = (DigitalPorts)Enum.ToObject(typeof(DigitalPorts), aSignalOutputCount);
        aResult = m_Pritalio.SetIOPort(aSignalOutput, aTuple.Value);
        if (aResult != Result.Success) {
          return Result.Pritalio_FailedReadingToolBoxSignal;
        }
      }

      // Fixed pause after switching the outputs, before any sensor is read; a negative request was
      // already replaced by the 1000 ms default in MoveUp and MoveDown.
      aResult = m_Pritalio.MotionIO.TimeToWait(theTimeToWait);
      if (aResult != Result.Success) {
        return Result.MotionIO_TimeToWaitFailed;
      }

      // The result of the synchronization is overwritten by the polling below and is never
      // checked.
      aResult = m_Pritalio.SynchronizeMachine();

      aStartTime = DateTime.Now;
      actualRuntime = DateTime.Now - aStartTime;
      // The four-second limit starts only after the outputs are set, the extra wait has elapsed
      // and the machine is synchronized; the state is polled about every 200 ms, so roughly 20
      // reads before giving up.
      while (actualRuntime < maxValueWait) {
        // Pumps the Windows Forms message queue so the UI stays responsive while this loop blocks
        // the calling thread.
        Application.DoEvents();
        Thread.Sleep(200);

        aResult = GetToolBoxState(out aState);
        if (aResult != Result.Success) {
          return aResult;
        }
        if (theState == ToolBoxState.Up && aState == ToolBoxState.Up) {
          return aResult;
        }
        if (theState == ToolBoxState.Down && aState == ToolBoxState.Down) {
          return aResult;
        }

        // Preset to the failure code so that running out of time returns this value rather than
        // the last successful read.
        aResult = Result.Pritalio_FailedToolBoxState;
        // Up and Down sensors both active cannot be resolved by waiting, so the loop stops at
        // once; Moving keeps polling.
        if (aState == ToolBoxState.Unknown) {
          return aResult;
        }
        actualRuntime = DateTime.Now - aStartTime;
      }

      return aResult;
    }

    /// <summary>
    /// Method to get the state of the toolbox.
    /// </summary>
    /// <param name="theState">toolbox state as out.</param>
    /// <returns>GALDELIO.IContracts.Enumeration-> Result.</returns>
    public override Result GetToolBoxState(out ToolBoxState theState) {
      bool aIsDown;
      bool aIsUp;
      aIsDown = false;
      aIsUp = false;
      foreach (KeyValuePair<int, int> aTuple in m_PortValues_ToolBox_Up) {
        int aPort_Idx;
        int aIOValue;
        DigitalPorts aPort;
        Result aResult;
        // Sensor inputs are read at the output port number plus 10, so output 3 is checked on
        // input 13; the sum must also be a defined DigitalPorts value.
        aPort_Idx = aTuple.Key + 10;
        if (!Enum.IsDefined(typeof(DigitalPorts), aPort_Idx)) {
          theState = ToolBoxState.Unknown;
          return Result.InvalidParameter;
        }
        aPort = (DigitalPorts)Enum.ToObject(typeof(DigitalPorts), aPort_Idx);
        aResult = m_Pritalio.GetIOPort(aPort, out aIOValue);
        if (aResult != Result.Success) {
          theState = ToolBoxState.Unknown;
          return aResult;
        }
        // An input reading 0 counts as reached: a port whose Down value is nonzero marks the Down
        // position, one whose Up value is nonzero marks Up. Indexing the Down map by the Up map's
        // keys throws if the two maps don't share the same keys.
        if (m_PortValues_ToolBox_Down[aTuple.Key] != 0 && aIOValue == 0) {
          aIsDown = true;
        }
        if (m_PortValues_ToolBox_Up[aTuple.Key] != 0 && aIOValue == 0) {
          aIsUp = true;
        }
      }

      // Exactly one active side gives Up or Down, neither gives Moving, and both give Unknown,
      // which moveToolBox treats as a hard failure.
      if (aIsUp && !aIsDown) {
        theState = ToolBoxState.Up;
      }
      else if (!aIsUp && aIsDown) {
        theState = ToolBoxState.Down;
      }
      else if (!aIsUp && !aIsDown) {
        theState = ToolBoxState.Moving;
      }
      else {
        theState = ToolBoxState.Unknown;
      }
      return Result.Success;
    }

    /// <summary>
    /// Method to set the pneumatic state.
    /// </summary>
    /// <param name="theState">
    /// Is true to close the sealing, false to open it.
    /// </param>
    /// <returns>
    /// Result.Success if the method succeeds.
    /// </returns>
    public override Result SetPneumaticState(SwitchState theState) {
      if (theState == SwitchState.On) {
        // move toolbox down if the pneumatic is not switched on yet.
        Result aResult;
        SwitchState aState;
        aResult = GetPneumaticState(out aState);
        // Already On, or the read failed: returns without moving; on a failed read the error code
        // is passed on.
        if (aResult != Result.Success || aState == SwitchState.On) {
          return aResult;
        }
        // Switching the pneumatics on is done by moving the toolbox down.
        return MoveDown();
      }
      // Switching off writes 0 to every output used for moving up, then waits the default 1000 ms.
      foreach (KeyValuePair<int, int> aTuple in m_PortValues_ToolBox_Up) {
        int aSignalOutputCount;
        DigitalPorts aSignalOutput;
        Result aResult;
        aSignalOutputCount = aTuple.Key;
        if (!Enum.IsDefined(typeof(DigitalPorts), aSignalOutputCount)) {
          return Result.InvalidParameter;
        }
        aSignalOutput = (DigitalPorts)Enum.ToObject(typeof(DigitalPorts), aSignalOutputCount);
        aResult = m_Pritalio.SetIOPort(aSignalOutput, 0);
        if (aResult != Result.Success) {
          return Result.Pritalio_FailedReadingToolBoxSignal;
        }
      }
      if (m_Pritalio.MotionIO.TimeToWait(m_DefaultTimeToWait) != Result.Success) {
        return Result.MotionIO_TimeToWaitFailed;
      }
      return Result.Success;
    }

    /// <summary>
    /// Method to get the pneumatic state.
    /// </summary>
    /// <param name="theState">
    /// The current pneumatic state as out.
    /// </param>
    /// <returns>
    /// Result.Success if the method succeeds.
    /// </returns>
    public override Result GetPneumaticState(out SwitchState theState) {
      foreach (KeyValuePair<int, int> aTuple in m_PortValues_ToolBox_Up) {
        int aSignalOutputCount;
        DigitalPorts aSignalOutput;
        int aValue;
        Result aResult;
        aSignalOutputCount = aTuple.Key;
        if (!Enum.IsDefined(typeof(DigitalPorts), aSignalOutputCount)) {
          // On every error the out value is set to Off, so callers must check the returned Result
          // before using it.
          theState = SwitchState.Off;
          return Result.InvalidParameter;
        }
        aSignalOutput = (DigitalPorts)Enum.ToObject(typeof(DigitalPorts), aSignalOutputCount);
        aResult = m_Pritalio.GetIOPort(aSignalOutput, out aValue);
        if (aResult != Result.Success) {
          theState = SwitchState.Off;
          return Result.Pritalio_FailedReadingToolBoxSignal;
        }
        // The pneumatics count as On as soon as any Up output reads nonzero; only when all read 0
        // is it Off.
        if (aValue != 0) {
          theState = SwitchState.On;
          return Result.Success;
        }
      }
      theState = SwitchState.Off;
      return Result.Success;
    }

    #endregion

  }

  #endregion

}
