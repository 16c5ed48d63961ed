#region Imports

using System;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;

#endregion Imports

namespace GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor
{
	/// <summary>
	/// controller class for spindle motor 
	/// </summary>
	public class SpindleMotor_SMCU4: SpindleMotor  // MotionIO_V4
	{
		// IO port of the spindle air solenoid
		private const uint AirSpindleOnPort = 400;

		///<summary>
		/// construtor for spindle motorcontroller
		/// </summary>
		public SpindleMotor_SMCU4(PritalioController thePritalio) : base (thePritalio)
		{
		}

		#region SpindleMotorController Implementation

		/// <summary>
		/// Sets the rotation.
		/// </summary>
		/// <param name="theRotation">The rotation.</param>
		/// <returns></returns>
		protected override Result executeRotationChange(Int64 theRotation)
		{
			// When a stored transaction id exists it is reused, and the transaction event is then
			// forced; a freshly drawn unused id leaves the event unforced.
			bool useOldTransactionId = false;

			uint transactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();
			if(transactionId == 0)
			{
				// there is no last transaction-data-entry
				transactionId = m_Pritalio.Transactions.GetUnusedTransactionId ();
				useOldTransactionId = true;
			}

			string rotStr;
			// Zero or any negative rotation takes the else branch and is sent as a plain stop.
			if(theRotation > 0)
			{
				//check whether the desired rotation speed is within the 
				//maximum allowed rotation speed
				if ((m_Pritalio.PritalioSettings.MaxRotation_rpm > 0) 
					&& theRotation > m_Pritalio.PritalioSettings.MaxRotation_rpm)
				{
					// The cap applies only when a positive maximum is configured; zero or less
					// disables the limit.
					theRotation = m_Pritalio.PritalioSettings.MaxRotation_rpm;
				}

				//switch the spindle air solenoid on
				if(m_Pritalio.PritalioSettings.UsePneumaticPressure)
					m_Pritalio.SetIOPort(AirSpindleOnPort, 1);

				// The command takes thousands of rpm, so 24000 rpm is sent as "24" and 12500 rpm
				// as "12.5", using the machine's format provider.
				rotStr = ((double)theRotation/1000).ToString(PritalioController.FormatProvider);
			}
			else
			{
				//switch the spindle air solenoid off
				if(m_Pritalio.PritalioSettings.UsePneumaticPressure)
					m_Pritalio.SetIOPort(AirSpindleOnPort, 0);

				theRotation = 0;
				rotStr = "0";
			}

			// The transaction data must be filled before SetTransactionIdInMotionIO, so the id is
			// known to the board before the command is queued.
			m_Pritalio.Transactions.CurrentTransactionData.Operation = TransactionOperations.RotationChanged;
			m_Pritalio.Transactions.CurrentTransactionData.TransactionIdToSend = transactionId;
			m_Pritalio.Transactions.CurrentTransactionData.Data = new Object[] {theRotation};
			m_Pritalio.Transactions.CurrentTransactionData.ForceTransactionEvent = !useOldTransactionId;

			m_Pritalio.Transactions.SetTransactionIdInMotionIO();

			int iRet = m_Pritalio.MotionIO.PutScriptCommand(
				string.Format("!RM{0};", rotStr));

			if(iRet < 0)
			{
				return MotionIOConstants.ConvertMotionIOReturnValue (iRet);
			}

			// The expected rotation is recorded only after the command was accepted; the current
			// rotation waits for confirmed execution.
			m_ExpectedMotorRotation = theRotation;


			//when in synchronous mode then wait till spindle is running and 
			//set the current rotation
			if(m_Pritalio.ProcessingMode == GALDELIO.Machines.Pritalio.ProcessingMode.SYNCHRONOUS)
			{
				iRet = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
				if(iRet < 0)
				{
					// A failed wait for a requested spin-up stops the motor, so the spindle is not
					// left running in an unknown state.
					if(theRotation > 0)
					{
						forceMotorOff();
					}

					return MotionIOConstants.ConvertMotionIOReturnValue (iRet);
				}
				m_CurrentMotorRotation = theRotation;
			}

			// The timer runs only while the spindle is commanded to turn.
			if(theRotation > 0)
				ContinueTimer();
			else
				StopTimer();

			return Result.Ok;
		}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Internal force output off command
		/// </summary>
		/// <returns></returns>
		internal Result forceMotorOff()
		{
			// This bypasses transaction handling and always waits for completion, whatever the
			// processing mode.
			int iRet = m_Pritalio.MotionIO.PutScriptCommand("!RM0;");
			if(iRet < 0)
				return MotionIOConstants.ConvertMotionIOReturnValue (iRet);

			iRet = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
			if(iRet < 0)
				return MotionIOConstants.ConvertMotionIOReturnValue (iRet);

			m_CurrentMotorRotation = 0;
			m_ExpectedMotorRotation = 0;

			return Result.Ok;
		}

		#endregion SpindleMotorController Implementation
	}
}
