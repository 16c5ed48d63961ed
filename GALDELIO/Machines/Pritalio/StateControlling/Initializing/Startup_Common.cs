/*
 * Runs the machine's power-on startup and its park-for-switch-off sequence. executeStartUp calls
 * prepareStartup, which starts the axis processes, synchronizes the machine, checks the cover and
 * persists state. It then references the axes through InitializizeAxes, initializes the clamp and
 * calls the subclass hooks setStartupValues and MoveToStartupDonePosition. After each step the
 * shared flag m_HasErrorOccuredWhileInitializing is read, and on failure an open cover or
 * triggered failsafe is reported ahead of the step's own error. Three temporary messages mark the
 * phases, and whichever one is still open when the method exits is reported as Failed.
 */
#region usings

using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Core.Utility;

#endregion

namespace GALDELIO.Machines.Pritalio.StateControlling.Initializing
{
	/// <summary>
	/// Subclasses supply the startup values, the done position, the safe position after X
	/// referencing and the clamp safe state; this class calls them in a fixed order.
	/// </summary>
	public abstract class Startup_Common : Startup
	{
		#region constructors

		public Startup_Common(PritalioController thePritalio)
			: base(thePritalio)
		{
		}
		#endregion

		/// <summary>
		/// Starts processes only for the Axis values the machine has, skipping the rest; a negative
		/// return from StartAxisProcesses aborts with false, and so does a raised error flag.
		/// </summary>
		protected override Boolean isStartProcesses()
		{
			foreach (Axis anAxis in Enum.GetValues(typeof(Axis)))
			{
				if (m_Pritalio.HasAxis(anAxis))
				{
					if ((m_Pritalio.MotionIO.StartAxisProcesses((Int16)anAxis) < 0))
					{
						return false;
					}

					// The flag is re-read after each axis, so a raised error stops the loop before
					// further axes are started.
					if (m_HasErrorOccuredWhileInitializing)
					{
						return false;
					}
				}
			}

			// Synchronization runs only after every present axis has its processes started; the
			// final result also requires the error flag to still be clear.
			Result aResult = m_Pritalio.SynchronizeMachine();
			if (!aResult.Equals(Result.Succeeded))
			{
				return false;
			}

			return !m_HasErrorOccuredWhileInitializing;
		}

		/// <summary>
		/// Returns the Result of the first failing phase, or Succeeded. The finally block closes
		/// any open message, sets IsMachineReady and refreshes the status light on every exit,
		/// including exceptions.
		/// </summary>
		protected override Result executeStartUp()
		{
			Boolean isStartupSucceeded = false;
			// Each of these flags is true while its message has been sent as Starting but not yet
			// as Succeeded.
			Boolean isTemporaryMessageCheckDeviceBeforeReferencingOpen = false;
			Boolean isTemporaryMessageReferencingMachineOpen = false;
			Boolean isTemporaryMessageMovingToStartupDonePositionOpen = false;

			try
			{
				// StartingUp is set before the light update so the light reflects the running
				// startup.
				IsMachineReady = StartupState.StartingUp;

				// Set status Light
				m_Pritalio.StatusLight.UpdateStatusLight();

				m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.CheckDeviceBeforeReferencing, TemporaryMessageEventArgs.Status.Starting);
				isTemporaryMessageCheckDeviceBeforeReferencingOpen = true;

				Result aStatus = prepareStartup();
				if (!aStatus.Equals(Result.Succeeded))
				{
					return aStatus;
				}

				m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.CheckDeviceBeforeReferencing, TemporaryMessageEventArgs.Status.Succeeded);
				isTemporaryMessageCheckDeviceBeforeReferencingOpen = false;


				m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.ReferencingMachine, TemporaryMessageEventArgs.Status.Starting);
				isTemporaryMessageReferencingMachineOpen = true;

				// Initialize Axes
				Result anAxisResult = InitializizeAxes();
				// The error flag can be raised even when InitializizeAxes returns Succeeded, so
				// both are tested.
				if (!anAxisResult.Equals(Result.Succeeded) || m_HasErrorOccuredWhileInitializing)
				{
					// An open cover or failsafe outranks the axis error as the reported reason.
					if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
					{
						return Result.PritalioCoverIsOpenOrFailsafeTriggered;
					}
					else
					{
						if (anAxisResult == Result.Succeeded)
						{
							// Prevents returning Succeeded from a failed phase: a success code
							// paired with a raised flag becomes InitializeAxisError.
							anAxisResult = Result.InitializeAxisError;
						}
						return anAxisResult;
					}
				}

				if (!m_Pritalio.Clamp.InitClamp().Equals(Result.Succeeded) || m_HasErrorOccuredWhileInitializing)
				{
					if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
					{
						return Result.PritalioCoverIsOpenOrFailsafeTriggered;
					}
					return Result.ClampError;
				}

				// A failure here is reported with the same ClampError code as the clamp step.
				if (!setStartupValues().Equals(Result.Succeeded) || m_HasErrorOccuredWhileInitializing)
				{
					if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
					{
						return Result.PritalioCoverIsOpenOrFailsafeTriggered;
					}
					return Result.ClampError;
				}
				// Ready is set here, but if any later step returns early, isStartupSucceeded stays
				// false and the finally block resets the state to NotReady.
				IsMachineReady = StartupState.Ready;

				Boolean isTemperatureSensorMounted;
				// A failing sensor check does not stop startup; only when the check succeeds and
				// reports a mounted sensor does the DispenserMounted result matter.
				Result aDispResult = m_Pritalio.Dispenser.CheckTemperatureSensorState(out isTemperatureSensorMounted);			
				if (aDispResult.Equals(Result.Succeeded))
				{
					if (isTemperatureSensorMounted)
					{
						// mounting states are overwritten
						Result aTempResult = m_Pritalio.Dispenser.DispenserMounted();
						if (!aTempResult.Equals(Result.Succeeded))
						{
							return aTempResult;
						}
					}
				}

				m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.ReferencingMachine, TemporaryMessageEventArgs.Status.Succeeded);
				isTemporaryMessageReferencingMachineOpen = false;

				m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.MovingToStartupDonePosition, TemporaryMessageEventArgs.Status.Starting);
				isTemporaryMessageMovingToStartupDonePositionOpen = true;

				// Move to Startup Done position
				Result aResult = MoveToStartupDonePosition();
				if (!aResult.Equals(Result.Succeeded) || m_HasErrorOccuredWhileInitializing)
				{
					if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
					{
						return Result.PritalioCoverIsOpenOrFailsafeTriggered;
					}
					return aResult;
				}

				// The operator is asked for the active tool when needed; otherwise, with auto tool
				// exchange, the current tool id is announced.
				if (m_Pritalio.ToolController.AskingForActiveToolNeeded)
				{
					m_Pritalio.EventsAndMessages.askForActiveTool();
				}
				else
				{
					if (m_Pritalio.HasAutoToolExchange)
					{
						int anActiveId = m_Pritalio.ToolController.ActiveToolId;
						m_Pritalio.EventsAndMessages.fireActiveToolInfo(null, anActiveId);
					}
				}
				isStartupSucceeded = true;
				// The flag is cleared only after full success, so a later startup begins with a
				// clear flag.
				m_HasErrorOccuredWhileInitializing = false;

				m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.MovingToStartupDonePosition, TemporaryMessageEventArgs.Status.Succeeded);
				isTemporaryMessageMovingToStartupDonePositionOpen = false;

				return Result.Succeeded;
			}
			finally
			{
				// Close open temporary Messages 
				if (isTemporaryMessageCheckDeviceBeforeReferencingOpen)
				{
					// Each open flag is cleared before the next one is set, so at most one message
					// is open here and it is closed as Failed.
					m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.CheckDeviceBeforeReferencing, TemporaryMessageEventArgs.Status.Failed);
					isTemporaryMessageCheckDeviceBeforeReferencingOpen = false;
				}
				if (isTemporaryMessageReferencingMachineOpen)
				{
					m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.ReferencingMachine, TemporaryMessageEventArgs.Status.Failed);
					isTemporaryMessageReferencingMachineOpen = false;
				}
				if (isTemporaryMessageMovingToStartupDonePositionOpen)
				{
					m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.MovingToStartupDonePosition, TemporaryMessageEventArgs.Status.Failed);
					isTemporaryMessageMovingToStartupDonePositionOpen = false;
				}

				// Update state
				if (isStartupSucceeded)
				{
					IsMachineReady = StartupState.Ready;
				}
				else
				{
					// Covers every early return and any exception thrown in the try block.
					IsMachineReady = StartupState.NotReady;
				}

				//Set status Light
				m_Pritalio.StatusLight.UpdateStatusLight();
			}
		}

		/// <summary>
		/// Order: start processes, resolve a pending camera test, turn on a non-dimmable camera
		/// light, check the cover, restore state, read the lifetime counters, write the checksum
		/// and counters, then save the tool exchange config and the settings.
		/// </summary>
		private Result prepareStartup()
		{
			// A failure here is reported as ClampError unless the cover is open or the failsafe is
			// triggered.
			if (!isStartProcesses() || m_HasErrorOccuredWhileInitializing)
			{
				if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
				{
					return Result.PritalioCoverIsOpenOrFailsafeTriggered;
				}
				return Result.ClampError;
			}

			// Camera Test
			if (m_Pritalio.PritalioSettings.Camera.HasCamera == State.TripleState.TestRunning)
			{
				// A camera state left at TestRunning is resolved from the default availability:
				// Off gives False, and any other value gives True.
				if (m_Pritalio.DefaultCameraAvailability == State.OptionState.Off)
				{
					m_Pritalio.PritalioSettings.Camera.HasCamera = State.TripleState.False;
				}
				else
				{
					m_Pritalio.PritalioSettings.Camera.HasCamera = State.TripleState.True;
				}
			}

			// ignore failure because the light is always on.
			if (!m_Pritalio.CameraLight.IsCameraLightDimmable)
			{
				m_Pritalio.CameraLight.ForceChangeCameraLight(1);
			}

			// check configuration
			Result aResult = checkStartupPossible();
			if (!aResult.Equals(Result.Succeeded))
			{
				return aResult;
			}

			Result aResultState = m_Pritalio.RestoreState();

			Result aResultLifeTime = m_Pritalio.LifeTimeCounter.ReadValues();

			ulong aConnectionCheckSum = m_Pritalio.ConnectionChecksum;
			Result aResultChecksum = m_Pritalio.FlashMemory.WriteConnectionChecksum(true, ref aConnectionCheckSum);
			Result aResultCounter = m_Pritalio.FlashMemory.WriteCounters(false);
			// The checksum may be changed through ref and is stored in both places before the
			// write results are checked, so the settings get it even if a write failed.
			m_Pritalio.ConnectionChecksum = aConnectionCheckSum;
			m_Pritalio.PritalioSettings.LifeTimeData.ConnectionChecksum = (UInt32)m_Pritalio.ConnectionChecksum;

			// NoAction is accepted like Succeeded for the flash writes and for both saves below.
			if (!aResultChecksum.Equals(Result.Succeeded) && !aResultChecksum.Equals(Result.NoAction))
			{
				return aResultChecksum;
			}
			if (!aResultCounter.Equals(Result.Succeeded) && !aResultCounter.Equals(Result.NoAction))
			{
				return aResultCounter;
			}

			Result aResultTEC = m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
			if (!aResultTEC.Equals(Result.Succeeded) && !aResultTEC.Equals(Result.NoAction))
			{
				return aResultTEC;
			}

			aResultTEC = m_Pritalio.PritalioSettings.SaveSettings();
			if (!aResultTEC.Equals(Result.Succeeded) && !aResultTEC.Equals(Result.NoAction))
			{
				return aResultTEC;
			}

			return Result.Succeeded;
		}

		/// <summary>
		/// Check whether the cover is closed and/or the failsafe is triggered
		/// </summary>
		/// <returns>
		/// Result.Succeded => Operation is allowed
		/// All other results specify an error reason. Operation is not allowed
		/// </returns>
		private Result checkStartupPossible()
		{
			// Passes through the cover result unchanged; the method succeeds only when the cover
			// check does.
			Result res = m_Pritalio.Cover.IsOperatonAllowed(true);
			if (!res.Equals(Result.Succeeded))
			{
				return res;
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Order: Z with limit switches off is referenced, the cover is checked, limit switches are
		/// turned on, X is referenced, the subclass moves to a safe position, the cover is checked
		/// again, Y is referenced, and finally the method waits for motion to finish.
		/// Application.DoEvents lets the Windows message loop process pending messages before most
		/// failure returns.
		/// </summary>
		internal override Result InitializizeAxes()
		{
			Result aStatus = m_Pritalio.ZAxis.EnableLimitSwitches(State.SwitchState.Off);
			if (!aStatus.Equals(Result.Succeeded))
			{
				Application.DoEvents();
				return aStatus;
			}
			Result aZAxisReferenceResult = m_Pritalio.ZAxis.MoveToReference();
			// && binds tighter than ||, so this reads (not Succeeded and not NoAction) or flag
			// raised; NoAction from referencing counts as success.
			if (!aZAxisReferenceResult.Equals(Result.Succeeded) && !aZAxisReferenceResult.Equals(Result.NoAction) || m_HasErrorOccuredWhileInitializing)
			{
				Application.DoEvents();
				if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
				{
					aZAxisReferenceResult = Result.PritalioCoverIsOpenOrFailsafeTriggered;
				}
				return aZAxisReferenceResult;
			}

			Result aCoverResult = m_Pritalio.Cover.IsOperatonAllowed(false);
			if (!aCoverResult.Equals(Result.Succeeded))
			{
				return aCoverResult;
			}

			m_Pritalio.ZAxis.EnableLimitSwitches(State.SwitchState.On);
			// MotionIO returns a negative Int32 on failure, which ConvertMotionIOReturnValue turns
			// into a Result.
			Int32 aCommand = m_Pritalio.MotionIO.MoveAxisToReference((Int16)Axis.XAxis);
			if (aCommand < 0)
			{
				Application.DoEvents();
				if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
				{
					return Result.PritalioCoverIsOpenOrFailsafeTriggered;
				}
				return MotionIOConstants.ConvertMotionIOReturnValue(aCommand);
			}

			if (m_HasErrorOccuredWhileInitializing)
			{
				Application.DoEvents();
				if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
				{
					return Result.PritalioCoverIsOpenOrFailsafeTriggered;
				}
				return Result.InitializeAxisError;
			}

			// The safe position is reached after X is referenced and before Y is referenced.
			Result aSafePositionResult = moveToSafePositionAfterReferenceX();
			if (!aSafePositionResult.Equals(Result.Succeeded))
			{
				Application.DoEvents();
				if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
				{
					return Result.PritalioCoverIsOpenOrFailsafeTriggered;
				}
				return aSafePositionResult;
			}
			if (m_HasErrorOccuredWhileInitializing)
			{
				Application.DoEvents();
				return Result.InitializeAxisError;
			}

			aCoverResult = m_Pritalio.Cover.IsOperatonAllowed(false);
			if (!aCoverResult.Equals(Result.Succeeded))
			{
				return aCoverResult;
			}

			Int32 aCommandProgram2 = m_Pritalio.MotionIO.MoveAxisToReference((Int16)Axis.YAxis);
			if (aCommandProgram2 < 0)
			{
				Application.DoEvents();
				if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
				{
					return Result.PritalioCoverIsOpenOrFailsafeTriggered;
				}
				return MotionIOConstants.ConvertMotionIOReturnValue(aCommandProgram2);
			}

			if (m_HasErrorOccuredWhileInitializing)
			{
				Application.DoEvents();
				if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
				{
					return Result.PritalioCoverIsOpenOrFailsafeTriggered;
				}
				return Result.InitializeAxisError;
			}

			// This method waits for motion completion only here, passing the largest Int32 as the
			// timeout.
			Int32 aWaitMotionIObject = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
			if (aWaitMotionIObject < 0)
			{
				Application.DoEvents();
				if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.PritalioCoverIsOpenOrFailsafeTriggered)
				{
					return Result.PritalioCoverIsOpenOrFailsafeTriggered;
				}
				return MotionIOConstants.ConvertMotionIOReturnValue(aWaitMotionIObject);
			}

			return Result.Succeeded;
		}

		/// <summary>
		/// Initialize the connection.
		/// 
		/// </summary>
		protected abstract Result setStartupValues();

		/// <summary>
		/// Its result, together with the error flag, decides the last phase of executeStartUp.
		/// </summary>
		public abstract Result MoveToStartupDonePosition();

		/// <summary>
		/// Called by InitializizeAxes between referencing X and referencing Y.
		/// </summary>
		protected abstract Result moveToSafePositionAfterReferenceX();

		/// <summary>
		/// Called during switch-off after pending motion has finished and before Z is moved.
		/// </summary>
		protected abstract void enterSafeStateForClamp();

		/// <summary>
		/// Returns Succeeded at once when the machine is not connected. Otherwise it switches to
		/// synchronous processing, waits for pending motion, puts the clamp in its safe state,
		/// moves Z to 0, then XY, then Z to the target, and switches off the spindle.
		/// </summary>
		public override Result EnterSafeStateForSwitchingOff()
		{
			if (!m_Pritalio.IsConnected)
			{
				return Result.Succeeded;
			}

			m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;
			Int32 aWaitResult = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
			if (aWaitResult < 0)
			{
				return Result.MotionIOCommunicationError;
			}

			enterSafeStateForClamp();

			// Z goes to 0 before any XY travel; the target Z is applied only after the XY move.
			Result aResult = m_Pritalio.ZAxis.MoveAbsZ(0);
			if (!aResult.Equals(Result.Succeeded))
			{
				return aResult;
			}
			
			Point3D aPosition = m_Pritalio.SafeStateForSwitchingOffPosition;
			if (aPosition==null)
			{
				// A missing switch-off position is reported as ClampError.
				return Result.ClampError;
			}
			// The XY result is not checked here; it is returned at the end, so the Z move and
			// spindle switch-off still run after an XY failure.
			Result aResult1 = m_Pritalio.Movement.MoveAbs(aPosition.X, aPosition.Y);
			aResult = m_Pritalio.ZAxis.MoveAbsZ(aPosition.Z);
			if (!aResult.Equals(Result.Succeeded))
			{
				return aResult;
			}

			// The spindle is switched off only on paths that reach this point; earlier failures
			// return before it.
			m_Pritalio.SpindleMotor.SwitchOff(false, true);
			
			return aResult1;
		}
	}
}
