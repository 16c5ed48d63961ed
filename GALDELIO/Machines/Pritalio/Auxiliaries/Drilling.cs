namespace GALDELIO.Machines.Pritalio.Auxiliaries
{
	using System;
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Utility;
	using GALDELIO.Machines.Pritalio.Auxiliaries.CarrierPlate;
	using GALDELIO.Machines.Pritalio.Machine;
	
	public abstract class Drilling
	{
		/// <summary>
		/// Reference to the PritalioController instance
		/// </summary>
		protected PritalioController m_Pritalio;

		/// <summary>
		/// Default value for machine rpm during drilling
		/// </summary>
		protected long m_DefaultMotorRotationDrill_rpm;

		/// <summary>
		/// Creates new instance of Drilling admin class
		/// </summary>
		/// <param name="thePritalio">Reference to the PritalioController instance</param>
		/// <param name="theDefaultMotorRotationDrill_rpm">Default value for machine rpm during drilling</param>
		public Drilling(PritalioController thePritalio, long theDefaultMotorRotationDrill_rpm)
		{
			m_Pritalio = thePritalio;
			m_DefaultMotorRotationDrill_rpm = theDefaultMotorRotationDrill_rpm;
		}

		/// <summary>
		/// Drills holes at specified position using the default machine rotation
		/// </summary>
		/// <param name="thePosition">Position to drill at (X,Y)</param>
		/// <returns>Ok if drilling has been performed successfully, error else</returns>
		public Core.Client.IContracts.Enumerations.Result Drill(Point2D thePosition)
		{
			// A rotation of -1 means "not given"; the rpm is then chosen from the tool setting or
			// the default.
			return Drill(thePosition, -1);
		}

		/// <summary>
		/// Drills hole at specified position
		/// </summary>
		/// <param name="thePosition">Position</param>
		/// <param name="theMotorRotation_rpm">Machine rotation; only used if >0</param>
		/// <returns>Ok if drilling has been finished successfully, error else</returns>
		public Core.Client.IContracts.Enumerations.Result Drill(Point2D thePosition, int theMotorRotation_rpm)
		{
			Core.Client.IContracts.Enumerations.Result lResult = Core.Client.IContracts.Enumerations.Result.Ok;

			// save current processing mode in order to be able to reset the proc mode
			// afterwards
			ProcessingMode lCurrentProcessingMode = m_Pritalio.ProcessingMode;
			// Asynchronous mode queues the pen, movement and spindle commands without waiting for
			// each one; the finally block restores the caller's mode on every path, including
			// early returns.
			m_Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;

			// Processing steps for drilling:
			// a) Move to X,Y coordinates
			// b) Set drill depth (Z)
			// c) Spin and drill
			// d) Move into safety heigth

			// this transaction is used after the next movement to ensure, that every other process has finished.
			UInt32 lSynchronizationTransaction = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

			try
			{
				// go into processing position
				lResult = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Down);
				if (Core.Client.IContracts.Enumerations.Result.Ok != lResult)
				{
					return lResult;
				}

				// A move is skipped when the target is within 0.001 mm on both axes of the current
				// position.
				if (Math.Abs(thePosition.X - m_Pritalio.Movement.CurrentPosition_mm.X) > 0.001 || Math.Abs(thePosition.Y - m_Pritalio.Movement.CurrentPosition_mm.Y) > 0.001)
				{
					lResult = m_Pritalio.Movement.MoveAbs(thePosition.X, thePosition.Y);
					if (Core.Client.IContracts.Enumerations.Result.Ok != lResult)
					{
						return lResult;
					}
				}

				if (theMotorRotation_rpm > 0)
				{
					lResult = m_Pritalio.SpindleMotor.SetRotation(theMotorRotation_rpm);
					m_Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.On);
				}
				else
				{
					// The extraction is switched on only for an explicit rpm or the drill default;
					// with a tool-specific rpm the exhaust state is left as it is.
					if (m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0)
					{
						lResult = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
					}
					else if (m_Pritalio.SpindleMotor.ExpectedMotorRotation <= 10000)
					{
						lResult = m_Pritalio.SpindleMotor.SetRotation(m_DefaultMotorRotationDrill_rpm);
						m_Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.On);
					}
				}

				if (Core.Client.IContracts.Enumerations.Result.Ok != lResult)
				{
					return lResult;
				}

				// set sync transaction, so that the drilling thread can wait for antoher process completion
				// for instance the carrier plate to adjust pressure.
				m_Pritalio.Transactions.CurrentTransactionId = lSynchronizationTransaction;

				// Pulling up and then going down again does the plunge; the pen order matters.
				lResult = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PullUp);
				if (Core.Client.IContracts.Enumerations.Result.Ok != lResult)
				{
					return lResult;
				}

				// drilling is done
				lResult = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Down);
				if (Core.Client.IContracts.Enumerations.Result.Ok != lResult)
				{
					return lResult;
				}

				// if the processing mode has been normal, wait for command execution finished.
				if (lCurrentProcessingMode == ProcessingMode.NORMAL)
				{
					// use only wait execution, not movement finished here to prevent Machine Interface lockup in Hybrid mode.
					if (m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0)
					{
						return GALDELIO.Core.Client.IContracts.Enumerations.Result.TimeOut;
					}
				}
				return lResult;
			}
			finally
			{
				// reset processing mode.
				m_Pritalio.ProcessingMode = lCurrentProcessingMode;
			}
		}

		public abstract Core.Client.IContracts.Enumerations.Result DrillReferenceHole(Point2D thePoint);
	}
}
