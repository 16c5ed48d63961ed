#region Using Directives

using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;

#endregion

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
	//	***************************************************************************************************
	/// <summary>
	/// Base class for the ToolClamp.
	/// The ToolClamp is only responsible to hold a tool and to lock and unlock it.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class ToolClamp
	{
		#region Members

		/// <summary>
		/// This function shall open the clamp, but must not wait until the
		/// hardware is really open.
		/// The member theForceAsynchronous shall force an immediate return if
		/// the implementation of this function allows it.
		/// The clamp might be synchronous in its nature. If so, the member
		/// theForceAsynchronous has no use. In this case, remark the missed use
		/// of the parameter theForceAsynchronous by the parameter name theForceSynchronous.
		/// </summary>
		protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result executeSetClampState(bool theOpen, bool theForceAsynchronous);

		/// <summary>
		/// Fills theState with the state read from the hardware.
		/// </summary>
		public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result ReadClampStateFromMachine(out ToolClampState theState);

		/// <summary>
		/// Incremented by setClampStateByIoPort after each successful IO-port operation.
		/// </summary>
		protected abstract uint ClampOperationCounter
		{
			get;
			set;
		}


		/// <summary>
		/// This function creates a safe clamp state by already knowing that the
		/// moves are safe to perform.
		/// </summary>
		internal abstract GALDELIO.Core.Client.IContracts.Enumerations.Result CreateSafeStateForClamp();


		/// <summary>
		/// The number of clamp cycles between maintenances. Zero or less turns maintenance off.
		/// </summary>
		protected abstract int clampMaintenanceCycle
		{
			get;
		}

		/// <summary>
		/// Needed to lock the function of the ToolClamp for one thread almost across the system.
		/// Must be called at the beginning of all functions that are only allowed clamp access for one thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool GetControl()
		{
			// Returns false whenever the flag is set, including for the thread that set it, so
			// nested calls fail.
			lock (this)
			{
				if (m_IsLocked) return false;
				m_IsLocked = true;
				return m_IsLocked;
			}
		}

		/// <summary>
		/// Needed to unlock the function of the ToolClamp after one thread is done with the protected functions.
		/// Must be called at the end of all functions that are only allowed clamp access for one thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReleaseControl()
		{
			m_IsLocked = false;
		}

		private bool m_IsLocked;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="thePritalio">the Pritalio controller</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ToolClamp(PritalioController thePritalio)
		{
			this.m_Pritalio = thePritalio;
			this.m_IsLocked = false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// the current State of the Clamp
		/// </summary>
		public ToolClampState State
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_State;
			}
		}

		#endregion

		#region Private vars

		protected PritalioController m_Pritalio;

		protected ToolClampState m_State;

		#endregion

		#region Public Functions

		/// <summary>
		/// Sets clamp to open or close.
		/// In case the clamp isn't blocked it'll return immediately after setting otherwise it'll wait until clamp has been opened.
		/// </summary>
		/// <returns>Result</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Result SetClampState(ToolClampState theState, bool theCheckMutex)
		{
			return this.SetClampState(theState, theCheckMutex, false);
		}

		/// <summary>
		/// Finishes the current transaction, if there is one, and fires the transaction finished event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void signalTransactionFinished()
		{
			uint tTaId = this.m_Pritalio.Transactions.CurrentTransactionId;
			// An id of 0 means no transaction is running.
			if (tTaId > 0u)
			{
				// The id is cleared before the transaction is handled and the event is fired.
				this.m_Pritalio.Transactions.CurrentTransactionId = 0u;

				bool tIsFinished;
				uint tNextTaId;
				this.m_Pritalio.Transactions.handleTransactionFinished(tTaId, out tIsFinished, out tNextTaId);

				this.m_Pritalio.EventsAndMessages.fireTransactionFinishedEvent(this, tTaId);
			}
		}

		/// <summary>
		/// Sets clamp to open or close.
		/// In case the clamp isn't blocked it'll return immediately after setting otherwise it'll wait until clamp has been opened.
		/// </summary>
		/// <param name="theState"></param>
		/// <param name="theCheckMutex"></param>
		/// <param name="theForceAsynchronous"></param>
		/// <returns>Result</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Result SetClampState(ToolClampState theState, bool theCheckMutex, bool theForceAsynchronous)
		{
			if (theState != ToolClampState.Closed && theState != ToolClampState.Open)
			{
				return (Result)7000;
			}

			// H100 machines always send the command again, even when the cached state already
			// matches.
			if (this.m_State == theState && this.m_Pritalio.MachineType != PritalioTypes.H100)
			{
				this.signalTransactionFinished();
				return (Result)0;
			}

			// The spindle is switched off before the clamp moves. A failure here returns before
			// the lock is taken.
			Result result = this.m_Pritalio.SpindleMotor.SwitchOffIfNeeded(false, false);
			if ((int)result != 0)
			{
				return result;
			}

			bool tHasControl = false;
			if (theCheckMutex)
			{
				tHasControl = this.GetControl();
				if (!tHasControl)
				{
					return (Result)3000;
				}
			}

			try
			{
				result = this.executeSetClampState(theState == ToolClampState.Open, theForceAsynchronous);
				if ((int)result == 0)
				{
					// The cached state changes only on success. On failure it keeps the previous
					// value.
					this.m_State = theState;
				}
				return result;
			}
			finally
			{
				// Release only a lock taken here. A caller that holds the lock and passes
				// theCheckMutex false keeps it.
				if (tHasControl)
				{
					this.ReleaseControl();
				}
			}
		}

		/// <summary>
		/// Opens the clamp.
		/// it'll return immediately after setting
		/// </summary>
		/// <returns>Result</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result Open()
		{
			return this.SetClampState(ToolClampState.Open, true);
		}

		/// <summary>
		/// Closes the clamp.
		/// it'll return immediately after setting
		/// </summary>
		/// <returns>Result</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result Close()
		{
			return this.SetClampState(ToolClampState.Closed, true);
		}

		/// <summary>
		/// Initializes the Clamp.
		/// If the state of the clamp is not known, it is read from the machine.
		/// If it is still neither open nor closed, the clamp is closed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Result InitClamp()
		{
			if (this.m_State == ToolClampState.Closed || this.m_State == ToolClampState.Open)
			{
				return (Result)0;
			}

			// The machine state is read straight into m_State. A result of -1, or a state that is
			// neither open nor closed, falls through to closing.
			Result result = this.ReadClampStateFromMachine(out this.m_State);
			if (result != (Result)(-1) && (this.m_State == ToolClampState.Closed || this.m_State == ToolClampState.Open))
			{
				return result;
			}

			// Close takes the lock, so this returns 3000 while another operation holds it.
			Result tCloseResult = this.Close();
			if ((int)tCloseResult == 0)
			{
				this.m_State = ToolClampState.Closed;
			}
			return tCloseResult;
		}

		/// <summary>
		/// Sets Clamp by using IOPorts
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected Result setClampStateByIoPort(MotionIOConstants.DigitalPorts thePort, bool theOpen, double theTimeToWait_ms)
		{
			if (this.m_Pritalio == null || this.m_Pritalio.MotionIO == null)
			{
				return (Result)4140;
			}

			short tPortValue = 0;
			if (theOpen)
			{
				tPortValue = 1;
			}

			Result result = this.m_Pritalio.SetIOPort(thePort, tPortValue);
			if ((int)result != 0)
			{
				return result;
			}

			// The wait runs only for a positive time. The check below covers the result of either
			// step.
			if (theTimeToWait_ms > 0.0)
			{
				result = this.m_Pritalio.MotionIO.TimeToWait(theTimeToWait_ms);
			}
			if ((int)result != 0)
			{
				return result;
			}

			// Counting and finishing the transaction happen only after the port was set and any
			// wait succeeded.
			this.ClampOperationCounter = this.ClampOperationCounter + 1u;
			this.signalTransactionFinished();
			return (Result)0;
		}

		/// <summary>
		/// Sets Clamp by using command scripts
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected Result setClampStateByCommand(string theCommand, bool theForceAsynchronous)
		{
			this.m_Pritalio.Transactions.SetTransactionIdInMotionIO();

			Result result = this.m_Pritalio.MotionIO.PutScriptCommand(theCommand);
			if ((int)result != 0)
			{
				return result;
			}

			// An asynchronous call skips synchronization but still counts a clamp cycle.
			if (!theForceAsynchronous)
			{
				result = this.m_Pritalio.SynchronizeMachine(-1, 2000);
				if ((int)result != 0)
				{
					return result;
				}
			}

			// This path counts in the lifetime data and does not signal the finished transaction
			// itself.
			LifeTimeCountingData tLifeTimeData = this.m_Pritalio.PritalioSettings.LifeTimeData;
			tLifeTimeData.ClampCycles = tLifeTimeData.ClampCycles + 1u;
			return (Result)0;
		}

		/// <summary>
		/// Returns the state of the Clamp by evaluating one IO-port.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected Result getStateByIOPort(MotionIOConstants.DigitalPorts thePort, int thePortValueForOpen, int thePortValueForClosed, out ToolClampState theState)
		{
			int tPortValue = -1;
			Result result = this.m_Pritalio.GetIOPort(thePort, out tPortValue);
			if ((int)result != 0)
			{
				theState = ToolClampState.Unknown;
				return result;
			}

			// C# remainder keeps the sign, so 2 maps to 0 and 3 to 1, but -1 stays -1 and matches
			// neither port value unless one of them is negative.
			if (tPortValue < 0 || tPortValue >= 2)
			{
				tPortValue %= 2;
			}

			if (tPortValue == thePortValueForClosed)
			{
				theState = ToolClampState.Closed;
			}
			else if (tPortValue == thePortValueForOpen)
			{
				theState = ToolClampState.Open;
			}
			else
			{
				theState = ToolClampState.Unknown;
			}
			return (Result)0;
		}

		/// <summary>
		/// Stores the current clamp cycles as the cycles of the last Clamp-Maintenance in the machines settings
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetClampMaintenanceDone()
		{
			// A cycle of zero or less disables maintenance tracking.
			if (this.clampMaintenanceCycle <= 0)
			{
				return;
			}
			LifeTimeCountingData tLifeTimeData = this.m_Pritalio.PritalioSettings.LifeTimeData;
			tLifeTimeData.LastClampMaintenanceCycles = tLifeTimeData.ClampCycles;
		}

		/// <summary>
		/// Checks if the Clamp-Maintenance is necessary and shows
		/// a message box if necessary
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result CheckClampMaintenance()
		{
			// A cycle of zero or less disables the maintenance check.
			if (this.clampMaintenanceCycle <= 0)
			{
				return (Result)0;
			}

			LifeTimeCountingData tLifeTimeData = this.m_Pritalio.PritalioSettings.LifeTimeData;
			// With no maintenance recorded yet, the last maintenance is treated as half a cycle
			// ago, so the first prompt comes earlier than a full cycle. For example, with a cycle
			// of 1000 and 1800 clamp cycles, the last is set to 1300 and the prompt comes at 2300.
			// With 300 clamp cycles, it is set to 1 and the prompt comes at 1001.
			if (tLifeTimeData.LastClampMaintenanceCycles < 1u)
			{
				if (tLifeTimeData.ClampCycles > this.clampMaintenanceCycle / 2)
				{
					tLifeTimeData.LastClampMaintenanceCycles = tLifeTimeData.ClampCycles - (uint)(this.clampMaintenanceCycle / 2);
				}
				else
				{
					tLifeTimeData.LastClampMaintenanceCycles = 1u;
				}
			}

			// This also keeps the unsigned subtraction below from wrapping around when the stored
			// last value is ahead of the counter.
			if (tLifeTimeData.LastClampMaintenanceCycles >= tLifeTimeData.ClampCycles)
			{
				return (Result)0;
			}
			// Prompt only once a full cycle has passed since the last maintenance. For example, a
			// last value of 1300 and a cycle of 1000 prompts at 2300 clamp cycles.
			if (tLifeTimeData.ClampCycles - tLifeTimeData.LastClampMaintenanceCycles < this.clampMaintenanceCycle)
			{
				return (Result)0;
			}

			DialogResult dialogResult = CProMessageBox.ShowDialogOn(this.m_Pritalio.InvokableForm, TranslationController.tr("", this), TranslationController.tr("", this), TranslationController.tr("", this), TranslationController.tr("", this), MessageBoxIcon.Exclamation);
			// Cancel postpones maintenance. The counters stay as they are, so the prompt returns
			// on the next check.
			if (dialogResult == DialogResult.Cancel)
			{
				return (Result)0;
			}

			ExhaustState tVacuumState = this.m_Pritalio.VacuumCleaner.CurrentState;
			// The vacuum's state is kept before switching it off, so it can be restored at the
			// end.
			if (tVacuumState == (ExhaustState)1)
			{
				this.m_Pritalio.VacuumCleaner.ForceSwitchOff();
			}

			// The fast-stop setting is kept so it can be restored if tool removal fails.
			bool tIsFastStopActive = this.m_Pritalio.Cover.IsFastStopActive;
			// Fast stop is switched on for the moves below, except in application mode 2.
			if (this.m_Pritalio.ApplicationMode != (ApplicationMode)2)
			{
				this.m_Pritalio.Cover.SwitchFastStop(true);
			}

			if (this.m_Pritalio.ToolController.ActiveToolId >= 0)
			{
				this.m_Pritalio.ToolController.RemoveTool();
			}
			// Checked again to confirm RemoveTool actually released the tool.
			if (this.m_Pritalio.ToolController.ActiveToolId >= 0)
			{
				this.m_Pritalio.Cover.SwitchFastStop(tIsFastStopActive);
				return (Result)4120;
			}

			Result result = this.moveToClampMaintenancePosition();
			// Fast stop is restored to its earlier state after the move, even when the move
			// failed.
			this.m_Pritalio.Cover.SwitchFastStop(tIsFastStopActive);
			if ((int)result != 0)
			{
				return result;
			}

			// The clamp is opened for the operator only after the machine reached the maintenance
			// position.
			result = this.Open();
			if ((int)result != 0)
			{
				return result;
			}

			// A timed dialog with a value of 90.
			dialogResult = CProMessageBox.ShowDialogTimerOn(this.m_Pritalio.InvokableForm, TranslationController.tr("", this), TranslationController.tr("", this), TranslationController.tr("", this), TranslationController.tr(""), MessageBoxIcon.Asterisk, 90);
			// Only OK records the maintenance. Any other answer leaves the counters as they are,
			// so the prompt repeats.
			if (dialogResult == DialogResult.OK)
			{
				this.SetClampMaintenanceDone();
			}

			// Restores the vacuum state found before the maintenance.
			this.m_Pritalio.VacuumCleaner.SetVacuumStatus(tVacuumState);
			return (Result)0;
		}

		/// <summary>
		/// This function starts the operations which need to be performed to move the
		/// Pritalio to the best position before the Clamp-Maintenance is performed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual Result moveToClampMaintenancePosition()
		{
			// Derived classes may override this to choose a different position.
			return this.m_Pritalio.Movement.MoveToPause();
		}

		#endregion
	}
}
