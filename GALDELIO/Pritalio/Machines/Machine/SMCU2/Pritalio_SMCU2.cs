using System;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines.Controller;
using System.Collections.Generic;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using static GALDELIO.Pritalio.Machines.Common.ErrorCodes;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.Movements;
using GALDELIO.Pritalio.Machines.StateControlling.Connecting;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using DeviceError;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Calibration;
using System.ComponentModel.Design;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using static GALDELIO.Pritalio.Machines.Auxiliaries.Drilling;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using Infrastructure;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
	/// <summary>
	/// The Pritalio_SMCU2 class. Base class for other Pritalio devices. DO NOT instantiate this class. Use one of the subclasses instead.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class Pritalio_SMCU2 : PritalioController
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		protected Pritalio_SMCU2()
		{
		}
		
		/// <summary>
		/// Updates the outdated machine settings
		/// </summary>
		protected override void updateOutdatedSettings()
		{
			if (m_Settings == null)
			{
				return;
			}
			if (this is S62PritalioVirtual && m_Settings.MachineSynchronization.VersionSettingsFileWritten <= new Version(1, 1, 1, 1))
			{
				m_Settings.CurrentToolZHub_mm = Math.Max(1.0, m_Settings.CurrentToolZHub_mm);
				m_Settings.FreeDriveHeight_mm = Math.Max(1.5, m_Settings.FreeDriveHeight_mm);
			}
		}
		
		/// <summary>
		/// The id of the axis the camera is mounted to.
		/// </summary>
		public override AxisID ZAxisWithCamera
		{
			get
			{
				return AxisID.Z1;
			}
		}

		/// <summary>
		/// Indicates, that this machine has to be warmed up (spindle), before the using the tool.
		/// </summary>
		public override bool NeedsSpindleWarmUp
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the depth of the surface ca. 5mm
		/// </summary>
		public override double ReferenceHoleDepth_mm
		{
			get
			{
				return 4.5;
			}
		}

		/// <summary>
		/// Radius of the reference mark on the machine surface in mm
		/// </summary>
		public override double HeadRadius_mm
		{
			get
			{
				//Radius = 7.5mm + 7.5mm Extra
				return 15;
			}
		}

		/// <summary>
		/// checks whether the reference mark shows a reference hole stripes
		/// </summary>
		public override bool HasReferenceHoleStripes
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Gets the SystemType
		/// </summary>
		public override MotionIOConstants.SystemType SystemType
		{
			get
			{
				return MotionIOConstants.SystemType.SMCU2;
			}
		}
		
		/// <summary>
		/// Gets the default soft frame.
		/// </summary>
		/// <value>The default soft frame.</value>
		internal override Rect3D DefaultSoftFrame_mm
		{
			get
			{
				return null;
			}
		}
		
		/// <summary>
		/// Initializes the machine component "Movement"
		/// </summary>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: No errors occured; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code of the error.</returns>
		protected override Result initMachineComponent_Movement()
		{
			m_Movement = new Movement_NoLimitation(this);
			return Result.Success;
		}
		
		/// <summary>
		/// Initializes the machine component "FlashMemory"
		/// </summary>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: No errors occured; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code of the error.</returns>
		protected override Result initMachineComponent_FlashMemory()
		{
			m_FlashMemory = new FlashMemory_File(this);
			return Result.Success;
		}
		
		/// <summary>
		/// Initializes the machine component "LifeTimeCounter"
		/// </summary>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: No errors occured; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code of the error.</returns>
		protected override Result initMachineComponent_LifeTimeCounter()
		{
			m_LifeTimeCounter = new LifeTimeCounter_SMCU2(this);
			return Result.Success;
		}
		
		/// <summary>
		/// Initializes the machine component "Dispenser"
		/// </summary>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: No errors occured; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code of the error.</returns>
		protected override Result initMachineComponent_Dispenser()
		{
			m_Dispenser = new Dispenser_None(this);
			return Result.Success;
		}
		
		/// <summary>
		/// Initializes the machine component "DeviceInfo"
		/// </summary>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: No errors occured; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code of the error.</returns>
		protected override Result initMachineComponent_DeviceInfo()
		{
			m_DeviceInfo = new DeviceInfo_SMCU2(this);
			return Result.Success;
		}
		
		/// <summary>
		/// Initializes the machine component "Connection"
		/// </summary>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: No errors occured; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code of the error.</returns>
		protected override Result initMachineComponent_Connection()
		{
			m_Connection = new Connection_SMCU2(this);
			return Result.Success;
		}

		/// <summary>
		/// Initializes the machine component "Drilling"
		/// </summary>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: No errors occured; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code of the error.</returns>
		protected override Result initMachineComponent_Drilling()
		{
			m_Drilling = new Drilling_SMCU2(this, PritalioUtility.GetDefaultRotationForSpindleType(SpindleMotorType));
			return Result.Success;
		}

		/// <summary>
		/// Gets a value indicating whether the machine instance supports the machine auto focus.
		/// </summary>
		/// <value>True, if machine auto focus is support, false otherwise.</value>
		public override bool SupportsAutoFocus
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Gets the baud rate for the attempted connection.
		/// </summary>
		/// <value>The baud rate for the attempted connection.</value>
		public override int Connection_Baudrate 
		{ 
			get 
			{  
				return 57600;
			} 
		}
		
		internal override bool IsAccelerationDiversified {
			get {
				return false;
			}
		}
		#region CleanUp Methods
		/// <summary>
		/// Clean up method which is called after the execution is aborted, e.g. when a device error or a connection lost occurs.
		/// </summary>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: If the connection could be restored; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code, if the connection could not be restored.</returns>
		protected override Result executeCleanUpAfterAbortExecution()
		{
			return forceSynchronizingPenState();
		}

		/// <summary>
		/// Moves the Z axis to a known height and then re-declares the pen state there, so the pen
		/// logic and the real Z position agree again after an abort or an error.
		/// </summary>
		private Result forceSynchronizingPenState()
		{
			PenState expectedPenState = PenState.Down;
			// If the expected pen state cannot be read, there is nothing to resynchronise against,
			// so the method reports success and leaves the axis where it is.
			var result = m_Pen.GetExpectedPenState(ref expectedPenState);
			if (result != Result.Success)
			{
				return Result.Success;
			}

			double currentHeight_mm = 0.0;
			var readResult = m_ZAxis.ReadMachinePosition(ref currentHeight_mm);
			// A failed position read leaves currentHeight_mm at 0.0, and that value goes to the
			// else branch. For example, with PenDownHub_mm 2.0 the Max clamps it to 2.0 without
			// moving the axis.
			if (readResult == Result.Success && currentHeight_mm < m_Pen.PenDownHub_mm)
			{
				// The head is below the pen-down hub, so it is lifted to the hub first. This way
				// the pen states below are never set at a height below PenDownHub_mm.
				m_ZAxis.MoveAbsZ(m_Pen.PenDownHub_mm);
				currentHeight_mm = m_Pen.PenDownHub_mm;
			}
			else
			{
				// Takes 0.005 mm off the read height, which matches the tolerance given to
				// SetPenState2_5D below, but never goes below the hub. Example: with a read of
				// 3.002 and a hub of 2.0, the result is 2.997.
				currentHeight_mm = Math.Max(m_Pen.PenDownHub_mm, currentHeight_mm - 0.005);
			}

			// Above both the pen-up height and the hub, the head is lowered to PenUpHeight_mm, so
			// the recorded height never exceeds the pen-up level.
			if (currentHeight_mm > m_Pen.PenUpHeight_mm && currentHeight_mm > m_Pen.PenDownHub_mm)
			{
				m_ZAxis.MoveAbsZ(m_Pen.PenUpHeight_mm);
				currentHeight_mm = m_Pen.PenUpHeight_mm;
			}

			// Both the Up and Down states are set to the same current height before the forced
			// Down. The forced Down is then treated as already reached and should not cause a move
			// beyond this height.
			m_Pen.SetPenState2_5D(PenState.Up, currentHeight_mm, 0.005);
			m_Pen.SetPenState2_5D(PenState.Down, currentHeight_mm, 0.005);
			// Forced, so the state is applied even if the pen already believes it is down. The
			// result of this call is the result of the whole cleanup.
			return m_Pen.SetPenState(PenState.Down, Pen.ForceType.Forced);
		}
		#endregion
		
		#region Special SMCU methods
		/// <summary>
		/// Reading and overwriting the machine device type RAM memory.
		/// </summary>
		/// <returns>Returns error code.</returns>
		public override Result CheckDeviceType()
		{
			return Result.Success;
		}

		/// <summary>
		/// Sets backlash values
		/// </summary>
		/// <returns>Returns error code.</returns>
		internal override Result setBacklashValues(double theBacklashX_mm, double theBacklashY_mm, double theBacklashZ_mm)
		{
			return Result.Success;
		}
		
		/// <summary>
		/// Gets a value indicating whether the support writing to machine DB to machine
		/// </summary>
		/// <value>Returns <c>true</c> if it supports writing to machine DB, else <c>false</c></value>
		public override bool SupportsWritingToMachineMemory
		{
			get 
			{
				return false; 
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether an external settings file can be used.
		/// </summary>
		/// <value>Returns <c>true</c> if it is supported, <c>false</c> otherwise.</value>
		public override bool SupportsUsingExternalSettingsFile
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Gets the machine type's number for the serial number coding.
		/// </summary>
		/// <value>Returns machine type's number for the serial number coding.</value>
		public override int TypeNumberForSN
		{
			get 
			{
				return -1;
			}
		}
		
		/// <summary>
		/// Initializes the possible set up steps.
		/// </summary>
		protected override void initPossibleSetUpSteps()
		{
			// Every set-up step starts as not possible, so any enum value added later is off by
			// default. Only TeachTableHeight is enabled.
			m_PossibleSetUpSteps = new Dictionary< SetUpSteps, bool>();
			Array possibleSetUpStepsValues = Enum.GetValues(typeof(SetUpSteps));
			foreach (SetUpSteps step in possibleSetUpStepsValues)
			{
				m_PossibleSetUpSteps[step] = false;
			}
			
			m_PossibleSetUpSteps[SetUpSteps.TeachTableHeight] = true;
		}
		
		/// <summary>
		/// Checks whether a set up step is possible.
		/// </summary>
		/// <param name="aStep">Set up step.</param>
		/// <returns><c>True</c>, if set up step is possible, else <c>false</c>.</returns>
		internal override bool IsSetUpStepNecessary(SetUpSteps aStep)
		{
			return false;
		}
		
		/// <summary>
		/// If the actual machine has the dispenser
		/// </summary>
		/// <value>Returns <c>true</c> if has dispenser, else <c>false</c></value>
		public override bool SupportsDispenser
		{
			get 
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns the machine parameter value for a specific machine parameter id.
		/// </summary>
		/// <param name="theParameterValueId">Machine parameter id.</param>
		/// <param name="theTrimmedResponse">Answer from the machine.</param>
		/// <returns>Error code if problems with the pritalio occurs, other wise <see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success"/> will be returns.</returns>
		public override Result ReadMachineParameterValue(int theParameterValueId, out string theTrimmedResponse)
		{
			theTrimmedResponse = string.Empty;
			return Result.NotSupported;
		}
		#endregion

		#region Events
		
		/// <summary>
		/// Hanlde Machine Event
		/// </summary>
		/// <param name="theEventType">event type</param>
		/// <param name="theEventCode">event code</param>
		/// <param name="theOriginalEventCode">original event code</param>
		/// <returns>true if the event is handled</returns>
		protected override bool handleMotionIOEvent(InfoType theEventType, int theEventCode, int theOriginalEventCode)
		{
			CoverState coverState = CoverState.Transition;
			bool pressureIsOk;
			ExtractionFilterState filterState = default(ExtractionFilterState);
			int givenEvent;

			// A non-zero code is an event that needs handling. Code 710 marks a fast stop, which
			// CleanUpAfterError clears, and codes 28, 30 and 701 trigger connection-lost handling.
			// Every non-zero code returns false.
			if ((givenEvent = theEventCode) != 0)
			{
				if (givenEvent == 710)
				{
					HasUnclearedFastStop = true;
					return false;
				}

				switch (givenEvent)
				{
					case 28:
					case 30:
					case 701:
						handleConnectionLost();
						return false;
				}

				return false;
			}

			// Code zero refreshes the cover, pressure and extraction-filter states, and it is the
			// only path that returns true.
			m_Cover.GetCoverState(ref coverState, true);
			pressureIsOk = true;
			Cover.GetPressureState(ref pressureIsOk, true);
			VacuumCleaner.GetExtractionFilterState(ref filterState, true);
			return true;
		}
		
		#endregion

		internal override GALDELIO.Core.Utility.Point4D SafeStateForSwitchingOffPosition 
		{ 
			get 
			{ 
				return new GALDELIO.Core.Utility.Point4D(0, 0, 0);
			} 
		}
		
		/// <summary>
		/// CleanUp method which shall be called when an error occured within the preparation mode or the execution mode.
		/// </summary>
		/// <param name="theErrorCode">Error code of the error.</param>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: If cleanup could be done; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code, if the cleanup could not be done.</returns>
		public override Result CleanUpAfterError(int theErrorCode)
		{
			Result result;
			SMCUII pritalioError;
			string errorDescription;
			ToolClampState toolClampState;
			CoverState coverState = default(CoverState);
			ExtractionFilterState extractFilterState = default(ExtractionFilterState);
			bool pressureIsOk;
			SMCUII errorCode;

			// The raw error code is read as an SMCUII value. Codes above 633 go through
			// limit-switch, fast-stop or description handling, and lower codes go through NoError,
			// ILLEGAL_STATE or description handling.
			pritalioError = (SMCUII) theErrorCode;
			errorCode = pritalioError;

			if ((int) pritalioError > 633)
			{
				if (errorCode == SMCUII.LimitSwitchError)
				{
					result = clearLimitSwitchError();
				}
				else if (errorCode == SMCUII.FastStop)
				{
					result = Movement.UpdateCurrentPosition();

					// Tells listeners that a fast stop happened, after the position has been
					// refreshed from the controller.
					EventsAndMessages.firePritalioControllerInfo(this,
					                                             new InfoEventArgs(ModuleID.Driver, 0, DateTime.Now.ToString(),
					                                                               InfoType.FastStop, 1,
					                                                               Properties.Resources.FastStop,
					                                                               new object[0]));

					// The spindle is stopped and the fast-stop flag cleared, so that the flag set
					// by event 710 in handleMotionIOEvent is reset here.
					m_SpindleMotor.SetRotation(0);
					HasUnclearedFastStop = false;
				}
				else
				{
					result = Result.Success;
					errorDescription = string.Empty;
					// The description is fetched but not used, and this branch always reports
					// success.
					m_MotionIO.GetErrorDescription(theErrorCode, ref errorDescription);
				}
			}
			else if (errorCode == SMCUII.NoError)
			{
				result = Result.Success;
			}
			else if (errorCode == SMCUII.ILLEGAL_STATE)
			{
				// A full disconnect, reconnect and StartUp cycle. If the reconnect fails, the
				// device is disconnected again, and the connect error is kept as the result.
				result = Connection.DisconnectDevice();
				if (result == Result.Success)
				{
					result = Connection.ConnectDevice();
					if (result == Result.Success)
					{
						result = Startup.StartUp();
					}
					else
					{
						Connection.DisconnectDevice();
					}
				}
			}
			else
			{
				result = Result.Success;
				errorDescription = string.Empty;
				m_MotionIO.GetErrorDescription(theErrorCode, ref errorDescription);
			}

			// The soft frame is reapplied after every error path, including reconnection, so that
			// motion limits match PritalioSettings again.
			SettingSynchronization.setSoftFrame(this, PritalioSettings);

			// read current state
			toolClampState = m_Clamp.State;

			// For any real error, the clamp is closed and then reopened only if it was open
			// before. This leaves the clamp in its previous state, but driven explicitly once.
			if ((int) pritalioError != 0)
			{
				m_Clamp.Close();
				if (toolClampState == ToolClampState.Open)
				{
					m_Clamp.Open();
				}
			}

			// A tool recorded as sitting in the magazine with the clamp closed must have an open
			// clamp afterwards, whatever the error was.
			if (m_ToolController.ToolExchangeState == ToolExchangeState.InMagazineWithClampClosed
			    && m_Clamp.State != ToolClampState.Open)
			{
				m_Clamp.Open();
			}

			// State reads with the flag set to true. They run for side effects only, and their
			// values are discarded.
			m_Cover.GetCoverState(ref coverState, true);

			pressureIsOk = true;
			Cover.GetPressureState(ref pressureIsOk, true);

			m_VacuumCleaner.GetExtractionFilterState(ref extractFilterState, true);

			// Pen resynchronisation always runs last. An earlier error takes precedence over its
			// result, so a failed reconnect or limit-switch clear is still returned.
			Result penResult = forceSynchronizingPenState();
			return result != Result.Success ? result : penResult;
		}

		/// <summary>
		/// Clears the limit switch error.
		/// </summary>
		/// <returns><see cref="F:GALDELIO.Core.Client.IContracts.Enumerations.Result.Success" />: If cleanup could be done; <see cref="T:GALDELIO.Core.Client.IContracts.Enumerations.Result" />: The specific error code, if the cleanup could not be done.</returns>
		private Result clearLimitSwitchError()
		{
			Result result;
			string description = string.Empty;
			string axisDescription;

			// Reads the description for controller error 706 and finds the affected axes by
			// matching localized axis limit messages against it without regard to case.
			result = m_MotionIO.GetErrorDescription(706, ref description);
			if (result != Result.Success)
			{
				return result;
			}
			description = description.ToLowerInvariant();

			foreach (AxisID axis in Enum.GetValues(typeof(AxisID)))
			{
				axisDescription = getErrorDescriptionString(axis);

				if (string.IsNullOrEmpty(axisDescription))
				{
					continue;
				}

				// Every axis whose limit message appears in the description is restarted and
				// referenced again. The first failure stops the loop and returns that error.
				if (description.Contains(axisDescription.ToLowerInvariant()))
				{
					result = m_MotionIO.StartAxisProcesses(axis);

					if (result != Result.Success)
					{
						return result;
					}

					result = Movement.MoveAxisToReference(axis);

					if (result != Result.Success)
					{
						return result;
					}
				}
			}

			// Runs after all matching axes have been referenced, so the stored position matches
			// the new reference.
			return Movement.UpdateCurrentPosition();
		}

		/// <summary>
		/// Gets the error description string.
		/// </summary>
		/// <returns>The error description string.</returns>
		/// <param name="anAxis">A axis id.</param>
		private string getErrorDescriptionString(AxisID anAxis)
		{
			// Only X1, Y1, Z1 and Z2 have limit messages. Other axes get an empty string and are
			// skipped by clearLimitSwitchError.
			switch (anAxis) 
			{
				case AxisID.X1:
					return Properties.Resources.Pos_X_Limit_Reached;
				case AxisID.Y1:
					return Properties.Resources.Pos_Y_Limit_Reached;
				case AxisID.Z1:
					return Properties.Resources.Pos_Z1_Limit_Reached;
				case AxisID.Z2:
					return Properties.Resources.Pos_Z2_Limit_Reached;
				default: 
					return string.Empty;
			} 	
		}
		
		/// <summary>
		/// Returns the packing position of the pritalio machine
		/// </summary>
		/// <value>The packing position in mm.</value>
		public override GALDELIO.Core.Utility.Point3D PackingPosition_mm
		{
			get
			{
				//Do not go to parking position in case of Pritalios.
				return new GALDELIO.Core.Utility.Point3D(0, 0, 0);
			}
		}

		/// <summary>
		/// Gets the default type of the camera.
		/// </summary>
		/// <value>The type of the default camera.</value>
		public override CameraType DefaultCameraType
		{
			get
			{
				return CameraType.HandLens40x;
			}
		}
		
		/// <summary>
		/// Provides a default initial warm up time
		/// </summary>
		/// <returns>initial warm up time</returns>
		protected override TimeSpan getInitialWarmUpNeededTime()
		{
			// A negative span of minus one second. How it is interpreted depends on the base
			// class's handling of this value.
			return new TimeSpan(0, 0, -1);
		}
		
		protected override TimeSpan getDepthLimiterCheckNeededTime()
		{
			return new TimeSpan(0, 0, -1);
		}
	}
}
