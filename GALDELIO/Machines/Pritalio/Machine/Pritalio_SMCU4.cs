using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage;
using GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting;
using GALDELIO.Machines.Pritalio.Auxiliaries.Movement;
using GALDELIO.Machines.Pritalio.Auxiliaries.PenController;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolBoxControlling;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolController;
using GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner;
using GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Common.ErrorCodes;
using GALDELIO.Machines.Pritalio.DataObjects;
using GALDELIO.Machines.Pritalio.NewCommands;
using GALDELIO.Machines.Pritalio.StateControlling;
using GALDELIO.Machines.Pritalio.StateControlling.Connecting;
using GALDELIO.Machines.Pritalio.StateControlling.Initializing;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing;
using GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor;
using GALDELIO.Machines.Pritalio.Auxiliaries.PressureController;
using GALDELIO.Machines.Pritalio.Machine.DeviceInfoControlling;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using System.Text;


namespace GALDELIO.Machines.Pritalio.Machine
{
	/// <summary>
	/// Base class for all SMCU4-based controllers (new real-embedded-systems).
	/// Has been refactored - now subclasses the new base class <code>PritalioController</code>.
	/// </summary>
	public abstract class Pritalio_SMCU4 : PritalioController
	{
		private bool m_HasAccelerationDiversifiedBeenChecked;
		private bool m_IsAccelerationDiversified;

		internal abstract bool HasMillingWidthAdjuster
		{
			get;
		}

		protected Pritalio_SMCU4()
		{
			m_HasAccelerationDiversifiedBeenChecked = false;
			m_IsAccelerationDiversified = false;
		}

		protected override int SystemType
		{
			get { return 9; }
		}

		public override bool RequiresCalibrationWithKey
		{
			get { return false; }
		}

		protected override void initDefaultMovementValues()
		{
			m_DefaultMovementValues = new DefaultMovementValues();

			m_DefaultMovementValues.MaxAccelerationXY_m_s_s = 50.0;
			m_DefaultMovementValues.MaxAccelerationZ_m_s_s = 50.0;
			m_DefaultMovementValues.MaxVelocityXY_mm_s = 105.0;
			m_DefaultMovementValues.MaxVelocityZ_mm_s = 100.0;

			m_DefaultMovementValues.MinAccelerationXY_m_s_s = 0.01;
			m_DefaultMovementValues.MinAccelerationZ_m_s_s = 0.01;
			m_DefaultMovementValues.MinVelocityXY_mm_s = 1.0;
			m_DefaultMovementValues.MinVelocityZ_mm_s = 1.0;

			//Now handle model-specific movement-values:
			initDefaultMovementValues_MachineSpecific();
		}

		protected abstract void initDefaultMovementValues_MachineSpecific();

		protected override void updateOutdatedSettings()
		{
			//This is the place for correcting outdated settings on an older controller, or dummy-object:
			if (null == m_Settings)
			{
				return;
			}

			if (m_Settings.MachineSynchronization.VersionSettingsFileWritten <= new Version(1, 1, 1, 1))
			{
				// Drill-hub soll immer mind. 1mm sein.
				m_Settings.CurrentToolZHub_mm = Math.Max(1.0, m_Settings.CurrentToolZHub_mm);

				// FreeDriveHeight soll immer mind. 1.5mm sein.
				m_Settings.FreeDriveHeight_mm = Math.Max(1.5, m_Settings.FreeDriveHeight_mm);

				if (this is SPritalio_SMCU4)
				{
					// For SPritalio_SMCU4 the working areas and home positions are overwritten
					// with the class defaults, whatever the user had stored. Pause Y and
					// soft-frame YMax are capped at 325.0, for example 340 becomes 325.
					m_Settings.WorkingArea_NoVacuumTable_mm = SPritalio_SMCU4.DefaultWorkingArea_NoVacuumTable_mm;
					m_Settings.WorkingArea_WithVacuumTable_mm = SPritalio_SMCU4.DefaultWorkingArea_WithVacuumTable_mm;

					m_Settings.HomePosition_NoVacuumTable_mm = SPritalio_SMCU4.DefaultHomePosition_NoVacuumTable_mm;
					m_Settings.HomePosition_WithVacuumTable_mm = SPritalio_SMCU4.DefaultHomePosition_WithVacuumTable_mm;
					m_Settings.PausePosition_mm.Y = Math.Min(m_Settings.PausePosition_mm.Y, 325.0);

					m_Settings.SoftFrame_mm.YMax = Math.Min(m_Settings.SoftFrame_mm.YMax, 325.0);
				}
			}
		}


		#region init members of controller

		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_ZAxis()
		{
			m_ZAxis = new ZAxis_SMCU4(this);
			return Result.NoError;
		}

		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_SpindleMotor()
		{
			m_SpindleMotor = new SpindleMotor_SMCU4(this);
			return Result.NoError;
		}

		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_FlashMemory()
		{
			m_FlashMemory = new FlashMemory_SMCU4(this);
			return Result.NoError;
		}

		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_LifeTimeCounter()
		{
			m_LifeTimeCounter = new LifeTimeCounter_SMCU4(this);
			return Result.NoError;
		}


		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_VacuumCleaner()
		{
			m_VacuumCleaner = new Vacuum_SMCU4(this);
			return Result.NoError;
		}

		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_Dispenser()
		{
			// Machines without dispenser support get Dispenser_None, so m_Dispenser is never null
			// after this and the dispenser events can call it unconditionally.
			if (SupportsDispenser)
			{
				m_Dispenser = new Dispenser_SMCU4(this);
			}
			else
			{
				m_Dispenser = new Dispenser_None(this);
			}

			return Result.NoError;
		}

		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_Startup()
		{
			m_Startup = new Startup_SMCU4(this);
			return Result.NoError;
		}

		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_DeviceInfo()
		{
			m_DeviceInfo = new DeviceInfo_SMCU4(this);
			return Result.NoError;
		}

		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_Connection()
		{
			m_Connection = new Connection_SMCU4(this);
			return Result.NoError;
		}

		/// <summary>
		/// The first initialization occurs when the object has been created.
		/// Hence the members which are stored in MachineSettings will be instantiated now.
		/// </summary>
		/// <returns>Simple Result_NoError</returns>
		protected override Result initMachineComponent_Pen()
		{
			m_Pen = new Pen_SMCU4(this);
			return Result.NoError;
		}

		protected override Result initMachineComponent_ToolBox()
		{
			m_ToolBox = new ToolBox_NotMovable(this);
			return Result.NoError;
		}

		protected override Result initMachineComponent_Drilling()
		{
			// Determine the spindle specific rotation direction here.
			int rotationDirection = PritalioUtility.GetDefaultRotationForSpindleType(SpindleMotorType);
			m_Drilling = new Drilling_SMCU4(this, rotationDirection);
			return Result.NoError;
		}

		protected override Result initMachineComponent_Pressure()
		{
			// This family always gets Pressure_None. Pressure events still reach the cover through
			// handleMotionIOEvent.
			m_Pressure = new Pressure_None(this);
			
			return Result.NoError;
		}

		/// <summary>
		/// to support MT01175 - Referenzbohrungen mit einstellbarer Bohrtiefe
		/// </summary>
		public override bool SupportsRefHoleDrillingWithMillingDepthLimiter
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Hard, inlined, machine-specific connetion-settings: Baudrate.
		/// </summary>
		public override Int32 Connection_Baudrate
		{
			get { return 38400; }
		}

		/// <summary>
		/// This is the (default) type of camera for the specific type of machine.
		/// </summary>
		internal override LMVCameraTypes Default_CameraType
		{
			get
			{
				// SMCU4 use MicroSoft-WebCams
				return LMVCameraTypes.WEB;
			}
		}

		#endregion

		#region set controller into a safe position after abort-execution

		/// <summary>
		/// Call this method after each abort-execution to ensure a well-known-state/setup.
		/// </summary>
		/// <returns>
		/// The implementation typically checks machine-state and if required moves the pen to 0.0 and then stops (if not during calibration).
		/// Other machine types may require additional steps.
		/// </returns>
		/// <returns>If Result.NoError, then the method was completely processed - otherwise re-connect.</returns>
		protected override Result executeCleanUpAfterAbortExecution()
		{
			//check machine-type specific stuff:
			SynchronizeMachine(15000, 2500);
			Result theResult = GALDELIO.Machines.Pritalio.SettingsManagement.SettingSynchronization.synchronizeMovementValues(this, m_Settings);
			if (theResult != Result.NoError)
			{
				return theResult; 
			}
			// The first SynchronizeMachine call above runs before the movement values are pushed,
			// and its result is ignored. This second call is the one whose failure ends the
			// cleanup.
			theResult = SynchronizeMachine(15000, 2500);
			if (theResult != Result.NoError)
			{ 
				return theResult; 
			}

			PenState anExpectedState = PenState.UP;
			m_Pen.GetExpectedPenState(ref anExpectedState);
			if (PenState.DOWN == m_Pen.CurrentState)
			{
				double aPenDown;
				Result aReturnVal = m_Pen.GetCurrentPenDownHeight(out aPenDown);
				if (Result.NoError == aReturnVal)
				{
					// With the pen down, the tracked Z is replaced by the pen-down height reported
					// by the pen. This keeps the soft-frame sync below working from the real
					// height. The info event is sent with type Error.
					m_Movement.CurrentPosition_mm.Z = aPenDown;
					EventsAndMessages.firePritalioControllerInfo(
						this,
						new InfoEventArgs(
							ThisModuleId,
							0,
							DateTime.Now.ToString(),
							InfoType.Error,
							1,
							"Position Changed."));
				}
			}
			Result aResult = m_Pen.SynchronizeZValuesSoftFrame(this, m_Settings, true);
			return aResult;
		}

		#endregion

		#region CleanUpAfterError

		/// <summary>
		/// Is called for error. The motion firmware can't do the correct cleanup in every case, because
		/// it has no information about the movement type (wif vs. scripted etc.).
		/// </summary>
		/// <param name="theErrorCode"></param>
		/// <returns></returns>
		public override Result CleanUpAfterError(Int32 theErrorCode)
		{
			Result aResult = Result.ReferenceIsNull;
			String errorDescription = "";
			m_MotionIO.GetErrorDescription(theErrorCode, ref errorDescription);
			EventsAndMessages.FireLogInfo("Cleaning up after error: " + errorDescription);

			// Only if the machine has been configured with an internal 
			// tool magazine it will use the m_ToolExchange control class.
			aResult = m_ToolController.ToolExchange.CheckToolExchangeState();
			if (aResult != Result.NoError)
				return aResult;

			switch ((ErrorCodes.SMCU4)theErrorCode)
			{
				case ErrorCodes.SMCU4.NoError:
					aResult = Result.NoError;
					break;

				case ErrorCodes.SMCU4.FastStop:
				case ErrorCodes.SMCU4.FastStopActivated:
					aResult = cleanUpAfterAbortExecution();
					if (aResult != Result.NoError)
					{
						// If the abort cleanup fails after a fast stop, the machine is aborted
						// with reason CoverOpen, and that result decides the rest of this method.
						aResult = AbortExecution(AbortReason.CoverOpen);
					}
					break;

				// fatal error
				case ErrorCodes.SMCU4.AxisLimitSwitchXMin:
				case ErrorCodes.SMCU4.AxisLimitSwitchXMax:
				case ErrorCodes.SMCU4.AxisLimitSwitchYMin:
				case ErrorCodes.SMCU4.AxisLimitSwitchYMax:
				case ErrorCodes.SMCU4.AxisLimitSwitchZMin:
				case ErrorCodes.SMCU4.AxisLimitSwitchZMax:
				case ErrorCodes.SMCU4.EndPhase_Error:
				case ErrorCodes.SMCU4.WrongCommandForNonInitializedMachine:
				case ErrorCodes.SMCU4.Spindle_MotorError:
				case ErrorCodes.SMCU4.Spindle_VoltageTooLow:
				case ErrorCodes.SMCU4.StepMotor_VoltageTooLow:
				case ErrorCodes.SMCU4.ReferencingNeeded:
				case ErrorCodes.SMCU4.Board_TemperatureTooHigh:
				case ErrorCodes.SMCU4.EndPhaseX_TemperatureTooHigh:
				case ErrorCodes.SMCU4.EndPhaseY_TemperatureTooHigh:
				case ErrorCodes.SMCU4.EndPhaseZ_TemperatureTooHigh:
				case ErrorCodes.SMCU4.EndPhaseHF_EC_TemperatureTooHigh:
				case ErrorCodes.SMCU4.EndPhaseClamp_TemperatureTooHigh:
				case ErrorCodes.SMCU4.MotorX_OverCurrent:
				case ErrorCodes.SMCU4.MotorY_OverCurrent:
				case ErrorCodes.SMCU4.MotorZ_OverCurrent:
				case ErrorCodes.SMCU4.Spindle_OverCurrent:
				case ErrorCodes.SMCU4.Clamp_OverCurrent:
				case ErrorCodes.SMCU4.Voltage24V_OverCurrent:
				case ErrorCodes.SMCU4.ReferencingX_HomingFailed:
				case ErrorCodes.SMCU4.ReferencingY_HomingFailed:
				case ErrorCodes.SMCU4.ReferencingZ_HomingFailed:
				case ErrorCodes.SMCU4.ReferencingX_ReleasingFailed:
				case ErrorCodes.SMCU4.ReferencingY_ReleasingFailed:
				case ErrorCodes.SMCU4.ReferencingZ_ReleasingFailed:
					// try to make system operational by executing initializizeAxes only,
					// if abort in path/unknown error continue from startup
					aResult = m_Startup.InitializizeAxes();
					break;

				#region error codes that won't be handled yet or don't need any cleanup steps
				case ErrorCodes.SMCU4.SpindleLookahead_AirPressureFailure:
				case ErrorCodes.SMCU4.SpindleLookahead_WrongInput:
				case ErrorCodes.SMCU4.SpindleLookahead_PowerTransistorFailure:
				case ErrorCodes.SMCU4.ConnectionLost:
				case ErrorCodes.SMCU4.WrongScriptCommand:
				case ErrorCodes.SMCU4.InterpretationError_Number:
				case ErrorCodes.SMCU4.InterpretationError_AngleA:
				case ErrorCodes.SMCU4.InterpretationError_AngleB:
				case ErrorCodes.SMCU4.InterpretationError_CoordinateX:
				case ErrorCodes.SMCU4.InterpretationError_CoordinateY:
				case ErrorCodes.SMCU4.InterpretationError_CoordinateZ:
				case ErrorCodes.SMCU4.InterpretationError_DrillHub:
				case ErrorCodes.SMCU4.InterpretationError_DrillPause:
				case ErrorCodes.SMCU4.InterpretationError_FeedCoeff:
				case ErrorCodes.SMCU4.InterpretationError_FeedConst:
				case ErrorCodes.SMCU4.InterpretationError_FeedZCoeff:
				case ErrorCodes.SMCU4.InterpretationError_FeedZConst:
				case ErrorCodes.SMCU4.InterpretationError_Frequency:
				case ErrorCodes.SMCU4.InterpretationError_Pressure:
				case ErrorCodes.SMCU4.InterpretationError_SpindleParameter:
				case ErrorCodes.SMCU4.InterpretationError_ToolPosition:
				case ErrorCodes.SMCU4.InterpretationError_Offset:
				case ErrorCodes.SMCU4.InterpretationError_Shift:
				case ErrorCodes.SMCU4.InterpretationError_Trace:
				case ErrorCodes.SMCU4.InterpretationError_Vector:
				case ErrorCodes.SMCU4.InterpretationError_Bounds:
				case ErrorCodes.SMCU4.InterpretationError_DispenserParameter:
				case ErrorCodes.SMCU4.InterpretationError_ZEntry:
					aResult = Result.NoError;
					break;

				default:
					aResult = Result.NoError;
					break;
					#endregion
			}

			// restarting the motion-device in machines like the HSTS for a synchronous restart is not necessary.
			if (aResult == Result.NoError)
			{
				// On success the cover and pressure states are read again (the true argument
				// forces a fresh read), and the spindle is set to 0 rotation and then forced off
				// when it is an SMCU4 spindle.
				bool bIsClosed = true;
				CoverState oldCoverState;
				m_Cover.GetCoverState(out oldCoverState, true);
				m_Cover.GetPressureState(ref bIsClosed, true);
				m_SpindleMotor.SetRotation(0);
				if (m_SpindleMotor is SpindleMotor_SMCU4)
				{
					(m_SpindleMotor as SpindleMotor_SMCU4).forceMotorOff();
				}
			}
			else
			{ // if above routine has been stopped, cover state is not correctly set => notify gui
				// Any failure reports the cover as UNKNOWN, so the GUI does not keep showing a
				// state that was never confirmed.
				Cover.CoverStateChanged(CoverState.UNKNOWN);
			}
			return aResult;
		}

		#endregion

		protected override void initWarmUpDescription()
		{
			// A single warm-up step with the pair 120.0 and 0.5.
			List<KeyValuePair<double, double>> aPreBemusDescriptionList = new List<KeyValuePair<double, double>>();
			// Array with all descripted warmup steps.
			aPreBemusDescriptionList.Add(new KeyValuePair<double, double>(120.0, 0.5));

			WarmUpDescription = aPreBemusDescriptionList;
		}

		internal override bool HasAxis(Axis theAxis)
		{
			switch (theAxis)
			{
				case Axis.X:
				case Axis.Y:
				case Axis.Z:
					return true;

				default: return false;
			}
		}

		protected override string getConfigPath()
		{
			// This family uses no config path, and the empty string is returned on purpose.
			return string.Empty;
		}

		public override Result ReadMachineParameterValue(int aParameterValueId, out String aTrimmedResponse)
		{
			aTrimmedResponse = string.Empty;
			int aRetVal = m_MotionIO.PutScriptCommand(String.Format("!RV{0};", aParameterValueId));
			// Any negative return from send, wait or read is mapped to BadResponseFromPortError.
			if (aRetVal >= 0)
			{
				String aResponse = string.Empty;
				// This waits with PritalioController.INFINITE, so a controller that never finishes
				// blocks the caller here.
				aRetVal = m_MotionIO.WaitExecutionFinished(PritalioController.INFINITE);
				if (aRetVal >= 0)
				{
					aRetVal = m_MotionIO.GetScriptResponse(ref aResponse);
					if (aRetVal >= 0)
					{
						// New to support parameters with values > 9 characters
						// For values with more than 9 characters the index is printeded 
						// every 9th character
						// Example for 32.123 456 789 34 :  V320V321 .1234 5678 9V332 34V;
						aTrimmedResponse = aResponse.TrimStart(null).TrimStart('V', 'v');
						aTrimmedResponse = aTrimmedResponse.TrimEnd(null).TrimEnd(';');
						return Result.NoError;
					}
					return Result.BadResponseFromPortError;
				}
				return Result.BadResponseFromPortError;
			}
			else
			{
				return Result.BadResponseFromPortError;
			}
		}

		/// <summary>
		/// To support Backlash-Teachin: Sets new backlash-value.
		/// </summary>
		/// <param name="theBacklashX_mm"></param>
		/// <param name="theBacklashY_mm"></param>
		/// <param name="theBacklashZ_mm"></param>
		/// <returns></returns>
		internal override Result setBacklashValues(double theBacklashX_mm, double theBacklashY_mm, double theBacklashZ_mm)
		{
			#region some checks..
			if (!IsConnected)
			{
				return Result.HardwareNotConnected;
			}

			bool firmwareNewer = false;
			Result firmwareCheckResult = m_DeviceInfo.CheckFirmwareNewerThan("0.0.1.0", out firmwareNewer);
			// A failed version query is treated like an old firmware, so the method returns
			// NotSupported either way.
			if (firmwareCheckResult != Result.NoError || !firmwareNewer)
			{
				return Result.NotSupported;
			}
			#endregion

			String cmd = "!WV24,0.0,0;";
			// Values are sent in thousandths of a millimetre: 0.05 mm becomes "!WV24,50,0;". Zero
			// or negative input sends "0.0". Parameters 24, 25 and 26 carry X, Y and Z.
			if (theBacklashX_mm > 0.0)
			{
				cmd = string.Format("!WV24,{0},0;", (theBacklashX_mm * 1000.0).ToString(PritalioController.FormatProvider));
			}
			int aRetVal = m_MotionIO.PutScriptCommand(cmd);
			// The axes are written in order X, Y, Z and the method stops at the first failed send,
			// so earlier axes may already hold the new value.
			if (aRetVal < 0)
			{
				return Result.BadResponseFromPortError;
			}

			cmd = "!WV25,0.0,0;";
			if (theBacklashY_mm > 0.0)
			{
				cmd = string.Format("!WV25,{0},0;", (theBacklashY_mm * 1000.0).ToString(PritalioController.FormatProvider));
			}
			aRetVal = m_MotionIO.PutScriptCommand(cmd);
			if (aRetVal < 0)
			{
				return Result.BadResponseFromPortError;
			}

			cmd = "!WV26,0.0,0;";
			if (theBacklashZ_mm > 0.0)
			{
				cmd = string.Format("!WV26,{0},0;", (theBacklashZ_mm * 1000.0).ToString(PritalioController.FormatProvider));
			}
			aRetVal = m_MotionIO.PutScriptCommand(cmd);
			if (aRetVal < 0)
			{
				return Result.BadResponseFromPortError;
			}


			return Result.NoError;
		}

		/// <summary>
		/// New to support drilling speed optimization
		/// Allows the use of SetMilling commands instead of Backlash commands.
		/// </summary>
		internal override bool IsAccelerationDiversified
		{
			get
			{
				// This only works with a firmware version gratur than 0.0.1.5
				if (!IsConnected)
				{
					m_HasAccelerationDiversifiedBeenChecked = false;
					// While disconnected this reports true without asking the firmware, and clears
					// the cached flag so the check runs again after the next connect.
					return true;
				}

				if (!m_HasAccelerationDiversifiedBeenChecked)
				{
					bool isSupported = false;
					Result res = m_DeviceInfo.CheckFirmwareNewerThan("0.0.1.5", out isSupported);
					m_IsAccelerationDiversified = ((res == Result.NoError) && (isSupported == true));
					// The result is cached only when the firmware query itself succeeded. A failed
					// query leaves the flag unset, so the next read tries again instead of locking
					// in false.
					m_HasAccelerationDiversifiedBeenChecked = (res == Result.NoError);
				}

				return m_IsAccelerationDiversified;
			}
		}

		private byte[] StringToUTF8ByteArray(String theXmlString)
		{
			UTF8Encoding encoding = new System.Text.UTF8Encoding();
			byte[] result = encoding.GetBytes(theXmlString);

			return result;
		}

		public override bool SupportsWritingToMachineMemory
		{
			get { return true; }
		}

		internal override Result SetToolMagazineChangeHeight(double theChangeHeight_mm)
		{
			if (null != m_Settings)
			{
				// The new height is taken when there is no Z axis or the new height is a valid Z
				// position. An invalid argument is not stored, yet the method still returns NoError.
				if (m_ZAxis == null || m_ZAxis.isZPositionValid(theChangeHeight_mm, false))
				{
					m_Settings.ToolMagazineChangeHeight_mm = theChangeHeight_mm;
				}
				return Result.NoError;
			}
			return Result.ReferenceIsNull;
		}

		internal override Result SetToolMagazineMaxChangeHeight(double theChangeHeight_mm)
		{
			if (null != m_Settings)
			{
				// Same rule as the change height: only a valid new maximum height is stored,
				// and NoError is returned either way.
				if (m_ZAxis == null || m_ZAxis.isZPositionValid(theChangeHeight_mm, false))
				{
					m_Settings.ToolMagazineMaxChangeHeight_mm = theChangeHeight_mm;
				}
				return Result.NoError;
			}
			return Result.ReferenceIsNull;
		}

		protected void initCommonSetUpSteps()
		{
			// A new dictionary replaces any earlier one. Subclasses add or override their own
			// steps after calling this.
			m_PossibleSetUpSteps = new Dictionary<SetUpSteps, bool>();

			//Possible SetupSteps are always false (cannot be done) by default:
			m_PossibleSetUpSteps[SetUpSteps.Unknown] = false;
			//Possible SetupSteps that are always true for a Pritalio:
			m_PossibleSetUpSteps[SetUpSteps.TeachTableHeight] = true;
			m_PossibleSetUpSteps[SetUpSteps.CreateCalibrationFile] = true;
			m_PossibleSetUpSteps[SetUpSteps.DrillCalibrationPattern] = true;
			m_PossibleSetUpSteps[SetUpSteps.DrillReferenceHole] = true;
			m_PossibleSetUpSteps[SetUpSteps.ExecuteCircleTestDrilling] = true;
			m_PossibleSetUpSteps[SetUpSteps.ExecuteCircleTestMilling] = true;
			m_PossibleSetUpSteps[SetUpSteps.SetMachineName] = true;
			m_PossibleSetUpSteps[SetUpSteps.TeachBacklash] = true;
			m_PossibleSetUpSteps[SetUpSteps.WriteToMachine] = true;
			m_PossibleSetUpSteps[SetUpSteps.MovementStressTest] = true;
		}

		internal override bool IsSetUpStepNecessary(SetUpSteps theStep)
		{
			// A step is necessary only if it was registered as possible with value true. A null
			// dictionary or a missing key gives false before any type-specific rule is asked.
			if (m_PossibleSetUpSteps == null || !m_PossibleSetUpSteps.ContainsKey(theStep) || !m_PossibleSetUpSteps[theStep])
			{
				return false;
			}

			switch (theStep)
			{
				case SetUpSteps.TeachTableHeight:
				case SetUpSteps.DrillCalibrationPattern:
				case SetUpSteps.CreateCalibrationFile:
				case SetUpSteps.DrillReferenceHole:
				case SetUpSteps.ExecuteCircleTestDrilling:
				case SetUpSteps.ExecuteCircleTestMilling:
					return true;
				default:
					// Setting-dependent steps are handled differently now
					return isSetUpStepNecessaryForMachineType(theStep);
			}
		}

		protected abstract bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep);

		#region MotionIO-events
		/// <summary>
		/// handles motion-io-event and fires appropriate further events
		/// </summary>
		/// <param name="theEventType"></param>
		/// <param name="theEventCode"></param>
		/// <param name="theOriginalEventCode"></param>
		/// <returns></returns>
		protected override bool handleMotionIOEvent(int theEventType, int theEventCode, int theOriginalEventCode)
		{
			switch (theEventCode)
			{
				case 0:             //NO ERROR
					{
						// Event code 0 is cleared on the controller. A non-zero clear result is
						// shown to the user and makes the handler report false.
						int aResult = m_MotionIO.ClearError(0);
						if (aResult != 0)
						{
							UIHelper.ShowServiceInfo(ApplicationMainForm, String.Format("Clear Error for event 0 returned: {0}", aResult), "Clear Error 0 failed.");
						}
						return (aResult == 0);
					}
				case 1052:
					m_Cover.CoverStateChanged(CoverState.CLOSED);
					return true;

				case 1051:
					m_Cover.CoverStateChanged(CoverState.OPEN);
					return true;

					#region STOP Conditions
				case 192: // CONNECTION LOST
					// Losing the connection disconnects the device and reports the event as not
					// handled normally (false), like the fast-stop codes below.
					m_Connection.DisconnectDevice();
					return false;

				case 110: // FAST STOP
				case 219:
					// Here happens the "false command" - It is reset at movement start
					HasUnclearedFastStop = true;
					return false;
					#endregion

				case 2001:
					m_Dispenser.DispenserMounted();
					// The dispenser events are cleared on the controller only for event type 0.
					// Other event types are just forwarded to the dispenser.
					if (theEventType == 0)
					{
						m_MotionIO.ClearError(2001);
					}
					return true;
				case 2000:
					m_Dispenser.DispenserRemoved();
					if (theEventType == 0)
					{
						m_MotionIO.ClearError(2000);
					}
					return true;
				case 1062:// Pressure Low
					m_Cover.PressureStateChanged(PressureState.LOW);
					return true;
				case 1061: // Pressure ok
					m_Cover.PressureStateChanged(PressureState.OK);
					return true;
				// Unknown event codes return false.
				default:
					return false;
			}
		}
		#endregion
		#region CreateSafeStateForClamp

		/// <summary>
		/// Modified to move the clamp to a safe state; to be used after machine failure
		/// </summary>
		/// <returns></returns>
		internal override Result CreateSafeStateForClamp()
		{
			// Fast stop is switched off for the duration so the clamp command and the Z reference
			// move can run. The finally block switches it back on only if it was active on entry,
			// also when an exception escapes.
			bool restartFastStop = m_Cover.IsFastStopActive;
			if (restartFastStop)
			{
				m_Cover.SwitchFastStop(false);
			}

			try
			{
				DialogResult aDialogRes = EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.OpenClampBecauseOfAbnormalTermination, InfoType.Error);

				int aReturnVal = m_MotionIO.PutScriptCommand(ToolClamp_SMCU4.OpenToolClampS63Command);
				if (aReturnVal >= 0)
				{
					// The loaded tool is cleared to 0 and UNKNOWN as soon as the open command is
					// accepted, before execution finishes. If the wait later fails, the tool state
					// stays unknown.
					m_ToolController.SetCurrentlyLoadedTool(0);
					m_ToolController.SetCurrentToolType(PritalioToolType.UNKNOWN);

					aReturnVal = m_MotionIO.WaitExecutionFinished(PritalioController.INFINITE);
					if (aReturnVal >= 0)
					{
						aDialogRes = EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ReferenceZForSafeState, InfoType.Error);

						Result aResult = m_ZAxis.MoveToReference();
						if (Result.NoError == aResult)
						{
							aResult = SynchronizeMachine();
							if (Result.NoError == aResult)
							{
								aDialogRes = EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.MakeSureToolIsInASafePosition,
																					InfoType.Error);
								// Only confirming the last dialog with OK yields NoError and marks
								// the tool exchange SAFE. Every other outcome, including a failed
								// move or sync, falls through to ReferenceIsNull.
								if (DialogResult.OK == aDialogRes)
								{
									if (null != ToolController)
									{
										ToolController.ToolExchangeState = ToolExchangeState.SAFE;
									}

									return Result.NoError;
								}
							}
						}
					}
				}

				return Result.ReferenceIsNull;
			}
			finally
			{
				if (restartFastStop)
				{
					m_Cover.SwitchFastStop(true);
				}
			}
		}
		#endregion
	}
}
