using System;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor
{
  /// <summary>
  /// This class provides the interface for controlling the spindle motor 
  /// </summary>
  public class SpindleMotor_SMCU1 : SpindleMotor
  {
    #region general

    private const string SpindleOnCommandFormat = "";
    private const string SpindleOffCommand = "";
    private const string SpindleAbortCommand = "";

    public SpindleMotor_SMCU1(PritalioController thePritalio) : base(thePritalio)
    {
    }

    /// <summary>
    /// If a spindle on command is executed, the user has no chance to wait before the spindle is really on. If the
    /// robot does not wait or move in this time the software will continue and since the spindle is not really on yet,
    /// an inconsistency in our software is generated. UI users can set a value that takes into consideration how the robot
    /// works (geometry). So, this value is only relevant if the use case requires the absence of robot motion after spindle on.
    /// If the timeout is set to 0, then default time 3000[msec] is considered
    /// </summary>
    protected override double DefaultSpindleWaitOnTime_ms
      => 3000d;

    #endregion general

    #region switchPneumatic

    /// <summary>
    /// This function controls the spindle motion (whether a spindle motor is connected to the machine)
    /// </summary>
    /// <param name="theState">The state for the SPINDLE or PUSH_DOWN_DEVICE: On or off</param>
    internal override Result SwitchPneumatic(SwitchState theState)
    {
      return Result.GALDELIO_Ok;
    }

    /// <summary>
    /// This function controls the spindle motion (whether a spindle motor is connected to the machine)
    /// </summary>
    /// <param name="theRotation">The spindle rotation speed to be set</param>
    /// <param name="isSwitchPneumatic">True if rotation resulted from psususpendTransaction or ResumeTransaction (SwitchPneumatics)</param>
    protected override Result executeRotationChange(Int64 theRotation, bool isSwitchPneumatic)
    {
      // Reuse a transaction id reserved for later use, otherwise take a new one
      bool isNewTransactionId = false;
      uint transactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();
      // Zero means no id was reserved for later use, so a new unused id is taken instead.
      if (transactionId == 0u)
      {
        transactionId = m_Pritalio.Transactions.GetUnusedTransactionId();
        isNewTransactionId = true;
      }

      string command;
      if (theRotation > 0)
      {
        checkSpindleOnWaitDefined();

        // Limit the rotation to the configured maximum
        long maxRotation = m_Pritalio.PritalioSettings.MaxRotation_rpm;
        // A configured maximum of zero or less means no limit is applied.
        if (maxRotation > 0 && theRotation > maxRotation)
        {
          theRotation = maxRotation;
        }

        // Speeds are sent in whole thousands of rpm, rounded down, after the clamp to the maximum.
        // Example: 23999 rpm gives 23 and 500 rpm gives 0, so a request below 1000 rpm sends a
        // zero speed yet is still treated as spindle on for the wait, the stored rotation and the
        // timer.
        long rotation_krpm = (long)Math.Floor(0.001 * theRotation);
        command = string.Format(SpindleOnCommandFormat, rotation_krpm);
      }
      else
      {
        command = SpindleOffCommand;
      }

      m_Pritalio.Transactions.CurrentTransactionData.Operation = TransactionOperations.SPINDLE_ROTATION;
      m_Pritalio.Transactions.CurrentTransactionData.TransactionIdToSend = transactionId;
      m_Pritalio.Transactions.CurrentTransactionData.Data = new object[] { theRotation };
      // A reused transaction id forces the transaction event, and a newly taken id does not.
      m_Pritalio.Transactions.CurrentTransactionData.ForceTransactionEvent = !isNewTransactionId;
      // The transaction data must be filled in before this call, and it must run before the
      // command is sent.
      m_Pritalio.Transactions.SetTransactionIdInMotionIO();

      Result result = m_Pritalio.MotionIO.PutScriptCommand(command);
      if (result != Result.GALDELIO_Ok)
      {
        return result;
      }

      // Give the spindle time to reach its speed
      if (theRotation > 0 && m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms > 0.001)
      {
        // The wait only applies when switching on. A setting of 0.001 ms or less skips it.
        m_Pritalio.MotionIO.TimeToWait(m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms);
      }

      // The expected rotation is updated even when no synchronization follows, while the current
      // rotation changes only in PCB mode after a successful sync.
      m_ExpectedMotorRotation = theRotation;

      if (m_Pritalio.ProcessingMode == ProcessingMode.PCB_MODE)
      {
        Result syncResult = m_Pritalio.SynchronizeMachine();
        if (syncResult != Result.GALDELIO_Ok)
        {
          // If the sync fails after a switch-on, the spindle is aborted and both rotations are
          // reset to zero. The original sync error is still returned.
          if (theRotation > 0)
          {
            m_Pritalio.MotionIO.PutScriptCommand(SpindleAbortCommand);
            m_Pritalio.SynchronizeMachine();
            m_CurrentMotorRotation = 0d;
            m_ExpectedMotorRotation = 0d;
          }
          return syncResult;
        }

        m_CurrentMotorRotation = theRotation;
      }

      // Any positive rotation keeps the run timer going, and zero or a negative value stops it.
      if (theRotation > 0)
      {
        ContinueTimer();
      }
      else
      {
        StopTimer();
      }

      return Result.GALDELIO_Ok;
    }
    #endregion switchPneumatic
  }
}
