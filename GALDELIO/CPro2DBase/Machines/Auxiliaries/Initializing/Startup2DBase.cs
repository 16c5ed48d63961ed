#region usings

using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Controller;

#endregion

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing
{
	/// <summary>
	/// Base class of common and configuration start. 
	/// 
	/// </summary>
	public abstract class Startup2DBase
	{
		#region enumerations
		/// <summary>
		/// Lifecycle of a startup: NotReady before and after a failed run, StartingUp while stages
		/// execute, Ready once axes, clamp and startup values succeed.
		/// </summary>
		public enum StartupState
		{
			NotStartedUp,
			StartingUp,
			Ready,
			// The names the machine pieces set and read for the same states.
			INITIALIZING = StartingUp,
			Idle,
			Ok = Ready,
			Startup_Running = StartingUp,
			Startup_Done = Ready,
			Startup_Error = NotStartedUp
		}
		#endregion

		#region instance variables
		protected Machine2D m_Machine;
		protected Boolean m_HasErrorOccuredWhileInitializing;
		/// <summary>
		/// Despite its name this holds a three-way state, not a flag.
		/// </summary>
		private StartupState m_IsMachineReady;
		#endregion

		#region properties

		internal bool HasErrorOccuredWhileInitializing
		{
			get
			{
				return m_HasErrorOccuredWhileInitializing;
			}
			set
			{
				m_HasErrorOccuredWhileInitializing = value;
			}
		}


		public StartupState IsMachineReady
		{
			get
			{
				return m_IsMachineReady;
			}
			internal set
			{
				m_IsMachineReady = value;
			}
		}

		#endregion

		#region constructors

		/// <summary>
		/// A new instance starts with no recorded error and the machine NotReady.
		/// </summary>
		protected Startup2DBase(Machine2D theMachine)
		{
			m_Machine = theMachine;
			m_HasErrorOccuredWhileInitializing = false;
			m_IsMachineReady = StartupState.NotStartedUp;
		}
		#endregion

		#region methods
		/// <summary>
		/// A machine startup consist of several stages. Between these stages the
		/// inner application processes window messages.
		/// Further more the startup can be cancelled by the user.
		/// Therefore a startup may stop between two stages. 
		/// 
		/// 
		/// </summary>
		public Result StartUp()
		{
			// On any result other than Succeeded or NoAction, pending window messages are
			// processed and the cover is checked again, so an open cover or failsafe overrides the
			// stage's own error code.
			Result aResult = executeStartUp();

			if (!aResult.Equals(Result.Succeeded) && !aResult.Equals(Result.NoAction))
			{
				Application.DoEvents();
				if (m_Machine.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
				{
					return Result.PritalioCoverIsOpenOrFailsafeTriggered;
				}
			}

			return aResult;
		}

		/// <summary>
		/// Returns false as soon as any stage of process start-up fails or an error is flagged.
		/// </summary>
		protected abstract Boolean isStartProcesses();

		protected abstract Result executeStartUp();

		internal abstract Result InitializizeAxes();

		public abstract Result EnterSafeStateForSwitchingOff();

		/// <summary>
		/// Stop the processes of the machine and waits until the execution is finished.
		/// </summary>
		public abstract Result StopProcesses();

		public abstract Result MoveToStartupDonePosition();

		protected abstract Result createSafeStateForStartup();

		protected abstract Result setStartupValues();

		protected abstract Result moveToSafePositionAfterReferenceX();

		protected abstract void enterSafeStateForClamp();

		protected abstract bool referenceYBeforeX { get; }

		/// <summary>
		/// Configures the IO ports before the processes are stopped; a machine without such ports has nothing to do.
		/// </summary>
		protected virtual Result configurePortsForStop()
		{
			return Result.OK;
		}
		#endregion

	}
}
