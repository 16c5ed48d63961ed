using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting {
/// <summary>
/// Depth adjuster for machine generation B (T-machines)
/// </summary>
public class MillingDepthAdjuster_TT : MillingDepthAdjuster {
	#region Members
	/// <summary>
	/// Flag if last depth adjusting has been succesful
	/// </summary>
	private bool m_AdjustmentSuccessful;
	#endregion

	#region Constructors
	/// <summary>
	/// Standard Constructor
	/// </summary>
	/// <param name="theController">Reference to controler</param>
	public MillingDepthAdjuster_TT(GALDELIO.Pritalio.Machines.Machine.PritalioController theController) : base(theController) {
	}
	#endregion

	#region Properties
	/// <summary>
	/// Indicates whether to use the delay abort functionality
	/// </summary>
	protected override bool useDelayAbort {
		get {return(false);}
	}

	/// <summary>
	/// Indicates whether width adjustment is supported
	/// </summary>
	public override bool SupportsWidthAdjustment {
		get {return(true);}
	}

	/// <summary>
	/// Indicates whether 3.6 mm depth adjustment is supported
	/// </summary>
	public override bool SupportsDepthAdjustment_36mm {
		get {return(true);}
	}

	/// <summary>
	/// Indicates whether current system has a tool depth sensor
	/// </summary>
	public override bool HasToolSensor {
		get {return(true);}
	}
	
	/// <summary>
	/// Indicates whether 3.8 mm depth adjustment is supported
	/// </summary>
	public override bool SupportsDepthAdjustment_38mm {
		get {return(true);}
	}
	
	/// <summary>
	/// Indicates whether this unit has a depth adjustment ramp
	/// </summary>
	public override bool HasAdjusterRamp {
		get {return(false);}
	}

	/// <summary>
	/// Indicates whether ZATB position has changed
	/// </summary>
	public override bool HasZATBPositionChanged {
		get {
			double aCurrentZ2Position_mm = 0.0;
			m_Pritalio.ZAxis1.ReadMachinePosition(ref aCurrentZ2Position_mm);
			// A change is reported only if Z2 has moved more than 0.001 mm from the last
			// calibrated position and a calibrated ZATB is stored. Otherwise the result is false.
			if(System.Math.Abs(aCurrentZ2Position_mm - m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm) > 0.001) {
				return(m_Pritalio.PritalioSettings.ToolDepthSensor.ShouldSerializeLastCalibratedZATB_mm());
			}
			return(false);
		}
	}
	#endregion

	#region Methods
	#region Teaching
	/// <summary>
	/// Moves to ZATB based on existing SMCU value
	/// </summary>
	/// <returns>Operation result</returns>
	public GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustForTeaching()
	{
		return(this.AdjustForTeaching(true));
	}

	/// <summary>
	/// Moves to ZATB based on existing SMCU value
	/// </summary>
	/// <param name="isReferencing">Flag whether to call Z2 referencing</param>
	/// <returns>Operation result</returns>
	public GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustForTeaching(bool isReferencing) {
		// get active/current tool type
		PritalioToolType aCurrentToolType = PritalioToolType.UNKNOWN;
		switch(m_Pritalio.ToolController.GetCurrentToolType(ref aCurrentToolType)) {
			case GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok:
				// Teaching is only allowed with milling, standard end mill, universal cutter or
				// micro cutter tools. If the tool type cannot be read, the result is
				// ExpectIncorrectTool.
				switch(aCurrentToolType) {
					case PritalioToolType.MILLING:
					case PritalioToolType.ENDMILL_STANDARD:
					case PritalioToolType.UNI_CUTTER:
					case PritalioToolType.MICRO_CUTTER:
						break; // proceed
					default:
						return(GALDELIO.Core.Client.IContracts.Enumerations.Result.ParameterInvalid);
				}
				break;
			default:
				return(GALDELIO.Core.Client.IContracts.Enumerations.Result.ExpectIncorrectTool);
		}
		Result anOperationResult;
		Result anOperationResult2;
		if(this.IsCurrentlyAdjusting) {
			return(Result.NotOk);
		}
		try {
			anOperationResult2 = this.prepareAdjusting(true, isReferencing);
			switch(anOperationResult2) {
				case Result.Ok:
					anOperationResult = this.moveEndMillForTeaching();
					// Air sealing is switched on after the probe, but the finally block always
					// switches it off again.
					m_Pritalio.Pressure.SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On);
					switch(anOperationResult) {
						case Result.Ok:
							// clear custom offsets
							this.clearCustomOffsets();
							// Custom ramp offsets of all tools with the current shape are cleared
							// only after a successful teach, because they were relative to the old
							// sensor offset.
							m_Pritalio.ZAxis.MoveAbsZ(0.0D);
							anOperationResult=Result.Ok; break;
						default:
							break;
					}
					break;
				default:
					anOperationResult = anOperationResult2; break;
			}
		}
		finally {
			this.m_Pritalio.SpindleMotor.SwitchOff(false, false);
			this.m_Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
			this.m_Pritalio.Pressure.SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
			this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
			this.IsCurrentlyAdjusting = false;
			this.AdjustAbortState = GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange.AbortState.NotAborted;
		}
		return(anOperationResult);
	}

	/// <summary>
	/// Resets the ramp offsets of all tool instances having the shape of the current tool
	/// </summary>
	/// <returns>Operation result</returns>
	private Result clearCustomOffsets() {
		GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType aShapeAngle = m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle;
		PritalioToolType aToolType = PritalioToolType.UNKNOWN;
		// If the loaded tool angle is unknown, the shape is derived from the tool type: UNI_CUTTER
		// counts as 90 degrees, MICRO_CUTTER as 60 degrees and every other type as 180 degrees.
		if(m_Pritalio.ToolController.CurrentToolAngle == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Unknown) {
			m_Pritalio.ToolController.GetCurrentToolType(ref aToolType);
			if(aToolType == PritalioToolType.UNI_CUTTER) {
				aShapeAngle = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape90;
			}
			else if(aToolType == PritalioToolType.MICRO_CUTTER) {
				aShapeAngle = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape60;
			}
			else {
				aShapeAngle = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape180;
			}
		}
		// Every instance of every class is checked, and only those whose shape matches get
		// OffsetOnRamp set to 0 and updated. The library is then saved once and synced back to the
		// tool controller.
		foreach(ToolClass aClass in m_Pritalio.ToolLibrary.ToolDataHandler.GetAvailableToolClasses()) {
			foreach(ToolInstance anInstance in m_Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByClass(aClass)) {
				switch(aShapeAngle) {
					case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape60:
						if(anInstance.ToolClass.ShapeAngle == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape60) {
							anInstance.OffsetOnRamp = 0.0;
							m_Pritalio.ToolLibrary.ToolDataHandler.UpdateToolInstance(anInstance, ToolInstanceParams.OffsetOnRamp);
						}
						break;
					case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape90:
						if(anInstance.ToolClass.ShapeAngle == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape90) {
							anInstance.OffsetOnRamp = 0.0;
							m_Pritalio.ToolLibrary.ToolDataHandler.UpdateToolInstance(anInstance, ToolInstanceParams.OffsetOnRamp);
						}
						break;
					case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape180:
						if(anInstance.ToolClass.ShapeAngle == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape180) {
							anInstance.OffsetOnRamp = 0.0;
							m_Pritalio.ToolLibrary.ToolDataHandler.UpdateToolInstance(anInstance, ToolInstanceParams.OffsetOnRamp);
						}
						break;
					default:
						break;
				}
			}
		}
		m_Pritalio.ToolLibrary.ToolDataHandler.Save();
		// sync
		m_Pritalio.ToolController.SyncWithToolLibrary();
		return(Result.Ok);
	}

	/// <summary>
	/// Moves end mill into the sensor and calculates offset value
	/// </summary>
	/// <returns>Operation result</returns>
	private Result moveEndMillForTeaching() {
		Result anOperationResult = this.moveToolIntoSensor();
		if(anOperationResult != Result.Ok) {
			return(anOperationResult);
		}
		m_Pritalio.SynchronizeMachine();
		double aZATB_Position_mm = 0.0;
		m_Pritalio.ZAxis1.ReadMachinePosition(ref aZATB_Position_mm);
		// The taught cylindrical offset is the negated SMCU reading at the sensor. For example, a
		// reading of 2.35 mm is stored as -2.35 mm, so adding it to the wanted depth cancels the
		// sensor height.
		m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_mm = 0.0 - aZATB_Position_mm;
		return(Result.Ok);
	}
	#endregion

	/// <summary>
	/// Moves Z axis down in order to perform PCB separation
	/// </summary>
	/// <param name="theDepth">Final depth below copper</param>
	/// <param name="theForceOperation">Force adjust operation</param>
	/// <returns>Operation result</returns>
	public override Result AdjustDepth(double theDepth, bool theForceOperation) {
		this.m_AdjustmentSuccessful = true;
		// A negative depth means no depth was given, and then the default for the tool type is
		// used. This default is only looked up if the tool type can be read.
		bool isDepthGiven = theDepth >= 0.0;
		PritalioToolType aCurrentToolType = PritalioToolType.UNKNOWN;
		Result anOperationResult;
		// get active/current tool type
		if(this.m_Pritalio.ToolController.GetCurrentToolType(ref aCurrentToolType) == Result.Ok) {
			switch(aCurrentToolType) {
				// With no tool or a blind tool there is nothing to adjust, so the method reports
				// Ok without moving.
				case PritalioToolType.NONE:
				case PritalioToolType.BLIND:
					return(Result.Ok);
				default:
					break;
			}
			if(isDepthGiven == false) {
				anOperationResult = this.m_Pritalio.ToolController.GetDefaultAdjustingDepth(aCurrentToolType, out theDepth);
				if(anOperationResult != Result.Ok) {
					return(anOperationResult);
				}
			}
		}
		// The flag is cleared before any motion, so every early return from here on leaves
		// AdjustAbortState at Aborted in the finally block. An early return for NONE or BLIND
		// above keeps it true.
		this.m_AdjustmentSuccessful = false;
		if(m_Pritalio.PritalioSettings.ToolDepthSensor.ShouldSerializeLastCalibratedZATB_mm() && theForceOperation == false) {
			// ZATB is known: move relative to the previously adjusted depth
			anOperationResult = this.m_Pritalio.ZAxis1.MoveAbsZ(m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm + theDepth - this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm);
			if(anOperationResult != Result.Ok) {
				return(Result.AxisMoveTimeOut);
			}
			this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = theDepth;
			m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
			return(Result.Ok);
		}
		if(this.IsCurrentlyAdjusting) {
			return(Result.NotOk);
		}
		m_Pritalio.PritalioSettings.ToolDepthSensor.CylFreeDriveOffset_mm = 0.0;
		this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Type.LongDepthAdjustingInProgress, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Status.Show);
		System.Threading.Thread.Sleep(50);
		System.Windows.Forms.Application.DoEvents();
		// -1.0 marks the calibration as invalid while measuring. It is only overwritten after a
		// successful final move.
		m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = -1.0;
		try {
			anOperationResult = this.prepareAdjusting(false, true);
			if(anOperationResult != Result.Ok) {
				return(anOperationResult);
			}
			this.m_Pritalio.SynchronizeMachine();
			// move SMCU to ZATB, use sensor to determine ZATB position
			anOperationResult = this.moveToolIntoSensor(0.0);
			if(anOperationResult != Result.Ok) {
				return(anOperationResult);
			}
			double aSMCU_Position_mm = 0.0;
			this.m_Pritalio.ZAxis1.ReadMachinePosition(ref aSMCU_Position_mm);
			if(Common.ToolTypeExtensions.IsLongTool(aCurrentToolType)) {
				// Long tools are measured 2.0 mm higher. This shifted height is what gets stored
				// and what the depth target below is built on.
				aSMCU_Position_mm += 2.0;
			}
			m_Pritalio.PritalioSettings.ToolDepthSensor.LastCylToolCalibrationHeight_mm = aSMCU_Position_mm;
			if(this.HasAdjustingBeenAborted) {
				return(Result.HawAborted);
			}
			double anUpwardValue = this.getUpwardValueForDepthAdjusting(theDepth);
			// up or down movement depending on tool
			switch(aCurrentToolType) {
				// End mills add their configured depth below copper on top of the wanted depth; RF
				// end mills use a separate value.
				case PritalioToolType.ENDMILL_STANDARD:
					anUpwardValue += m_Pritalio.PritalioSettings.ToolDepthSensor.DepthBelowCopper_mm;
					break;
				case PritalioToolType.ENDMILL_RF:
					anUpwardValue += m_Pritalio.PritalioSettings.ToolDepthSensor.DepthBelowCopperRF_mm;
					break;
				default:
					break;
			}
			// A target below 0.0 is only accepted for long tools. For those, the part that cannot
			// be reached is kept in CylFreeDriveOffset_mm, and the move is clamped to exactly 0.0
			// by setting the upward value to -aSMCU_Position_mm.
			if(aSMCU_Position_mm + anUpwardValue < 0.0) {
				if(Common.ToolTypeExtensions.IsLongTool(aCurrentToolType) == false) {
					return(Result.PositionNotReachable);
				}
				m_Pritalio.PritalioSettings.ToolDepthSensor.CylFreeDriveOffset_mm = System.Math.Abs(this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + anUpwardValue);
				anUpwardValue = -aSMCU_Position_mm;
			}
			anOperationResult = this.m_Pritalio.ZAxis1.MoveAbsZ(aSMCU_Position_mm + anUpwardValue);
			if(anOperationResult != Result.Ok) {
				return(anOperationResult);
			}
			// The reached Z2 position is stored as the new calibration. Width is then reset to
			// -1.0, because depth and width adjustments exclude each other.
			m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
			this.m_Pritalio.ZAxis.MoveAbsZ(0.0D);
			this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = -1.0;
			this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = theDepth;
			this.m_AdjustmentSuccessful = true;
			anOperationResult = Result.Ok;
		}
		finally {
			// switch pressure off
			this.m_Pritalio.SpindleMotor.SwitchOff(false, false);
			this.m_Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
			this.m_Pritalio.Pressure.SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
			this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Type.LongDepthAdjustingInProgress, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Status.Hide);
			this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
			IsCurrentlyAdjusting = false;
			// Any path that did not reach the end of the try block leaves the adjuster marked as
			// Aborted.
			if(m_AdjustmentSuccessful == true) {
				AdjustAbortState = GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange.AbortState.NotAborted;
			}
			else {
				AdjustAbortState = GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange.AbortState.Aborted;
			}
		}
		return(anOperationResult);
	}

	/// <summary>
	/// Prepares the machine for adjusting: registers abort handling, moves the tool above the sensor and starts the spindle
	/// </summary>
	/// <param name="isCurrentlyTeaching">Flag whether the sensor is currently being taught</param>
	/// <param name="isReferencing">Flag whether to call Z2 referencing</param>
	/// <returns>Operation result</returns>
	private Result prepareAdjusting(bool isCurrentlyTeaching, bool isReferencing) {
		// Re-entry is refused while an adjustment is running. The public callers already refuse
		// it before entering their try block.
		if(this.IsCurrentlyAdjusting) {
			return(Result.NotOk);
		}
		// The handler is removed before it is added, so repeated preparation never registers it
		// twice.
		this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
		this.m_Pritalio.AbortExecutionCalled += this.m_AbortExecutionEventHandler;
		this.IsCurrentlyAdjusting = true;
		this.AdjustAbortState = GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange.AbortState.NotAborted;
		this.m_Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
		this.m_Pritalio.Pressure.SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On);
		this.m_Pritalio.SynchronizeMachine();
		System.Diagnostics.Stopwatch aStopwatch = new System.Diagnostics.Stopwatch();
		aStopwatch.Start();
		if(this.HasAdjustingBeenAborted) {
			return(Result.HawAborted);
		}
		this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = -1.0;
		this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = -1.0;
		// Z2 is moved to 0.5 before referencing so it is above the sensor. The result is checked
		// only after air sealing is switched off again, so sealing never stays on after a failed
		// move.
		Result aZMoveResult = this.m_Pritalio.ZAxis1.MoveAbsZ(0.5);
		if(isReferencing) {
			this.m_Pritalio.ZAxis1.MoveToReference();
		}
		this.m_Pritalio.Pressure.SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
		if(aZMoveResult != Result.Ok) {
			return(aZMoveResult);
		}
		if(this.HasAdjustingBeenAborted) {
			return(Result.HawAborted);
		}
		// move to sensor position
		Result aMoveResult = this.m_Pritalio.Movement.MoveAbs(this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm);
		this.m_Pritalio.SynchronizeMachine();
		if(aMoveResult != Result.Ok) {
			return(aMoveResult);
		}
		// start spindle with measuring rotation
		PritalioToolType aToolType = PritalioToolType.UNKNOWN;
		this.m_Pritalio.ToolController.GetCurrentToolType(ref aToolType);
		Result aSpindleResult;
		// The RF end mill uses its own measuring speed. A speed of 0 or less leaves the spindle
		// unchanged for that tool type.
		if(this.m_Pritalio.PritalioSettings.ToolDepthSensor.RotationWhenMeasuring_rpm > 0L && aToolType != PritalioToolType.ENDMILL_RF) {
			aSpindleResult = this.m_Pritalio.SpindleMotor.SetRotation(this.m_Pritalio.PritalioSettings.ToolDepthSensor.RotationWhenMeasuring_rpm, false);
			if(aSpindleResult != Result.Ok) {
				return(aSpindleResult);
			}
		}
		else if(this.m_Pritalio.PritalioSettings.ToolDepthSensor.RotationWhenMeasuringRF_rpm > 0L && aToolType == PritalioToolType.ENDMILL_RF) {
			aSpindleResult = this.m_Pritalio.SpindleMotor.SetRotation(this.m_Pritalio.PritalioSettings.ToolDepthSensor.RotationWhenMeasuringRF_rpm, false);
			if(aSpindleResult != Result.Ok) {
				return(aSpindleResult);
			}
		}
		// approach sensor height, the last 3 mm slowly
		if(this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPositionZ_mm - 3.0 > 0.0) {
			this.m_Pritalio.ZAxis.MoveAbsZ(this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPositionZ_mm - 3.0);
			this.m_Pritalio.MotionIO.SetAxisVelocity(this.m_Pritalio.ZAxis.ZAxisCode, this.m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s / 10.0);
		}
		this.m_Pritalio.ZAxis.MoveAbsZ(this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPositionZ_mm);
		SettingsManagement.SettingSynchronization.setZSpeedValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
		System.Threading.Thread.Sleep(50);
		this.m_Pritalio.Pressure.SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
		System.Threading.Thread.Sleep(50);
		if(this.HasAdjustingBeenAborted) {
			return(Result.HawAborted);
		}
		// give the spindle at least 4 seconds to run up
		aStopwatch.Stop();
		// The stopwatch runs from preparation start and is paused during each Sleep and resumed
		// around it, so this waits until at least 4000 ms have elapsed in total. DoEvents keeps
		// the UI responsive while the spindle runs up.
		while(aStopwatch.ElapsedMilliseconds <= 4000L) {
			System.Windows.Forms.Application.DoEvents();
			aStopwatch.Start();
			System.Threading.Thread.Sleep(100);
			aStopwatch.Stop();
		}
		return(Result.Ok);
	}

	/// <summary>
	/// Retrieves the proper displacement of the zAxis depending on the user-defined adjusting depth and the zAxis-calibration for the used tool
	/// (resp. the currently tool).
	/// </summary>
	/// <param name="theWantedDepth_mm">Wanted depth</param>
	/// <returns>Value in mm which has to be added to 0.0, to reach the wanted depth below material surface</returns>
	private double getUpwardValueForDepthAdjusting(double theWantedDepth_mm) {
		double aUpwardValue = 0.0;
		// add standard Offsetvalue (for Endmill)
		aUpwardValue += m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_mm;
		aUpwardValue += theWantedDepth_mm;
		ToolInstance aCurrentTool = this.m_Pritalio.ToolController.CurrentlyLoadedTool;
		// A ramp offset below 0.001 mm counts as unset, and then the user cylindrical offset is
		// applied instead. Only one of the two is ever added.
		if(System.Math.Abs(aCurrentTool.OffsetOnRamp) < 0.001)
			aUpwardValue += m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_User_mm;
		// for other tools the calibrated offsetvalue has to be restored
		else
			aUpwardValue += aCurrentTool.OffsetOnRamp;
		return(aUpwardValue);
	}

	/// <summary>
	/// Retrieves the proper displacement of the zAxis depending on the currently used tool and zAxis-calibration for the used tool
	/// (resp. the currently tool).
	/// </summary>
	/// <param name="theMillingWidth_mm">Additional width on top of milling tool</param>
	/// <returns>Proper displacement of Z axis</returns>
	private double getUpwardValueForWidthAdjusting(double theMillingWidth_mm) {
		double aUpwardValue = this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.CalibratedOffset_mm;
		// The width offset is half the difference between the wanted width and the calibrated
		// width, because the flanks of a 90 degree tool widen the cut by twice the plunge. For
		// example, a wanted 0.30 mm against a calibrated 0.20 mm gives (0.30 - 0.20) / 2 = 0.05 mm
		// of extra downward travel.
		double aWidthOffset = (theMillingWidth_mm - this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.CalibratedMillingWidth_mm) / 2;
		if(this.m_Pritalio.ToolController.CurrentToolAngle == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape60) {
			aUpwardValue = this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.CalibratedOffset_mm;
			aWidthOffset = (theMillingWidth_mm - this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.CalibratedMillingWidth_mm) / (2 * System.Math.Tan(0.62831853072));
		}
		// The surface thickness is only added if the material setting marks it as specified.
		if(this.m_Pritalio.PritalioSettings.Material.SurfaceThickness_mmSpecified) {
			aUpwardValue += this.m_Pritalio.PritalioSettings.Material.SurfaceThickness_mm;
		}
		ToolInstance aCurrentTool = this.m_Pritalio.ToolController.CurrentlyLoadedTool;
		// This uses the same 0.001 mm rule as depth adjusting. Without a ramp offset, the user
		// general offset of the current angle is added; 180 degree and unknown angles get none.
		if(System.Math.Abs(aCurrentTool.OffsetOnRamp) < 0.001) {
			switch(this.m_Pritalio.ToolController.CurrentToolAngle) {
				case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape60:
					aUpwardValue += this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.UserGeneralOffset_mm;
					break;
				case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape90:
					aUpwardValue += this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.UserGeneralOffset_mm;
					break;
				default:
					break;
			}
		}
		else
			aUpwardValue += aCurrentTool.OffsetOnRamp; // restore calibration tool offset
		aUpwardValue += aWidthOffset;
		return(aUpwardValue);
	}

	/// <summary>
	/// Moves SMCU to ZATB position
	/// </summary>
	/// <returns>Operation result</returns>
	private Result moveToolIntoSensor() {
		double aZATB_Position_mm;
		return this.moveToToolTip(0.0, out aZATB_Position_mm);
	}

	/// <summary>
	/// Moves SMCU to ZATB position plus an offset
	/// </summary>
	/// <param name="theStartPosition">Offset from ZATB in mm</param>
	/// <returns>Operation result</returns>
	private Result moveToolIntoSensor(double theStartPosition) {
		Result anOperationResult;
		double aZATB_Position_mm;
		// A negative start offset is clamped to 0.0, so the probe never starts below the ZATB.
		if(theStartPosition < 0.0) {
			theStartPosition = 0.0;
		}
		anOperationResult = this.moveToToolTip(theStartPosition, out aZATB_Position_mm);
		// Only a non-negative ZATB reading updates the stored cylindrical calibration height.
		if(aZATB_Position_mm >= 0.0) {
			m_Pritalio.PritalioSettings.ToolDepthSensor.LastCylToolCalibrationHeight_mm = aZATB_Position_mm;
		}
		return(anOperationResult);
	}

	/// <summary>
	/// Move to tool tip
	/// </summary>
	/// <param name="theStartPosition_mm">Start/ offset position</param>
	/// <param name="theZATBPosition">Out parameter Reference Position in this Case</param>
	/// <returns>Operation result</returns>
	private Result moveToToolTip(double theStartPosition_mm, out double theZATBPosition) {
		theZATBPosition = 0.0;
		// Z2 is moved to the start offset and synchronized before the probing command is sent. The
		// SMCU position read afterwards is the ZATB.
		this.m_Pritalio.ZAxis1.MoveAbsZ(theStartPosition_mm);
		Result anOperationResult = this.m_Pritalio.SynchronizeMachine();
		if(anOperationResult != Result.Ok) {
			return(anOperationResult);
		}
		// move towards sensor
		anOperationResult = this.m_Pritalio.MotionIO.PutScriptCommand("SCRIPT_COMMAND");
		if(anOperationResult != Result.Ok) {
			return(anOperationResult);
		}
		anOperationResult = this.m_Pritalio.SynchronizeMachine();
		if(anOperationResult != Result.Ok) {
			return(anOperationResult);
		}
		return(this.m_Pritalio.ZAxis1.ReadMachinePosition(ref theZATBPosition));
	}

	/// <summary>
	/// Shows warning message box
	/// </summary>
	private void showSensorNotOk() {
		this.m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.MainApplicationForm, Common.TranslationWrapper.tr("ZATB_NOTFOUND_MACHINE_PART1", this), Common.TranslationWrapper.tr("ZATB_NOTFOUND_MACHINE_PART2", this));
	}

	/// <summary>
	/// Shows configuration dialog for tool depth sensor
	/// </summary>
	/// <param name="theWindowOwner">Reference to owner</param>
	/// <returns>Operation result</returns>
	public override GALDELIO.Core.Client.IContracts.Enumerations.Result ShowConfigDialog(System.Windows.Forms.Form theWindowOwner) {
		// A missing sensor settings object is created so the property grid always has content to
		// show.
		if(this.m_Pritalio.PritalioSettings.ToolDepthSensor == null) {
			this.m_Pritalio.PritalioSettings.ToolDepthSensor = new GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_ToolDepthSensor();
		}
		// The dialog is opened on the owner's UI thread. The method always returns Ok, whatever
		// the user does in the dialog.
		GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(theWindowOwner, () =>
			{
				GALDELIO.Core.Utility.UI.PropertyGridHost aPropertyGridHost = new GALDELIO.Core.Utility.UI.PropertyGridHost();
				aPropertyGridHost.SetPropertyGridContent(this.m_Pritalio.PritalioSettings.ToolDepthSensor);
				aPropertyGridHost.ShowDialog(theWindowOwner);
			});
		return(GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok);
	}

	/// <summary>
	/// Performs tool sensor teaching
	/// </summary>
	/// <returns>Operation result</returns>
	public override GALDELIO.Core.Client.IContracts.Enumerations.Result ShowTeachingDialog() {
		GALDELIO.Pritalio.Machines.Calibration.TeachToolSensorController aController = new GALDELIO.Pritalio.Machines.Calibration.TeachToolSensorController(this.m_Pritalio);
		aController.StartStep(this.m_Pritalio.MainApplicationForm, SetUpControllerMode.Advanced);
		return(GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok);
	}

	/// <summary>
	/// Adjusts machine for given width
	/// </summary>
	/// <param name="theMillingWidth_mm">Milling width</param>
	/// <param name="theToolAngle_deg">Forming tool angle</param>
	/// <param name="theForceOperation">Force adjust operation</param>
	/// <returns>Operation result</returns>
	public override GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation) {
		Result anOperationResult;
		PritalioToolType aPritalioToolType = PritalioToolType.UNKNOWN;
		this.m_AdjustmentSuccessful = true;
		// If a calibrated ZATB is stored and the operation is not forced, Z2 only returns to the
		// last calibrated position. If that position has not changed, nothing moves at all.
		if(this.m_Pritalio.PritalioSettings.ToolDepthSensor.ShouldSerializeLastCalibratedZATB_mm() && theForceOperation == false) {
			if(this.m_Pritalio.ToolController.MillingDepthAdjuster.HasZATBPositionChanged == false) {
				return(Result.Ok);
			}
			anOperationResult = this.m_Pritalio.ZAxis1.MoveAbsZ(this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm);
			this.m_Pritalio.SynchronizeMachine();
			if(anOperationResult != Result.Ok) {
				return(Result.AxisMoveTimeOut);
			}
			return(Result.Ok);
		}
		if(this.IsCurrentlyAdjusting) {
			return(Result.NotOk);
		}
		this.m_AdjustmentSuccessful = false;
		this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = -1.0;
		// get active/current tool type
		switch(this.m_Pritalio.ToolController.GetCurrentToolType(ref aPritalioToolType)) {
			case GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok:
				// Long tools and non-milling tools are rejected for width adjusting. If the tool
				// type cannot be read, the method continues anyway.
				if(Common.ToolTypeExtensions.IsLongTool(aPritalioToolType) || Common.ToolTypeExtensions.IsMillingTool(aPritalioToolType) == false) {
					return(Result.ParameterInvalid);
				}
				if(aPritalioToolType == PritalioToolType.NONE) {
					return(Result.Ok);
				}
				break;
			default:
				break;
		}
		this.m_Pritalio.PritalioSettings.ToolDepthSensor.CylFreeDriveOffset_mm = 0.0;
		this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Type.LongDepthAdjustingInProgress, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Status.Show);
		System.Threading.Thread.Sleep(50);
		System.Windows.Forms.Application.DoEvents();
		this.setCurrentToolAngle(theToolAngle_deg);
		// A width of zero or less only sets the tool angle and returns Ok. This happens before the
		// try block, so the in-progress message shown above is hidden here.
		if(theMillingWidth_mm <= 0.0) {
			this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Type.LongDepthAdjustingInProgress, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Status.Hide);
			return(Result.Ok);
		}
		try {
			anOperationResult = this.prepareAdjusting(false, true);
			if(anOperationResult != Result.Ok) {
				return(anOperationResult);
			}
			anOperationResult = this.moveToolIntoSensor(0.0);
			this.m_Pritalio.Pressure.SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On);
			if(anOperationResult != Result.Ok) {
				return(anOperationResult);
			}
			double aSMCU_Position_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
			if(this.HasAdjustingBeenAborted) {
				return(Result.HawAborted);
			}
			double aValueToMove = getUpwardValueForWidthAdjusting(theMillingWidth_mm);
			// Width adjusting has no clamp for long tools, so any target below 0.0 fails.
			if(aSMCU_Position_mm + aValueToMove < 0.0) {
				return(Result.PositionNotReachable);
			}
			this.m_Pritalio.SynchronizeMachine();
			anOperationResult = this.m_Pritalio.ZAxis1.MoveAbsZ(aSMCU_Position_mm + aValueToMove);
			if(anOperationResult != Result.Ok) {
				return(anOperationResult);
			}
			this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
			this.m_Pritalio.SynchronizeMachine();
			this.m_Pritalio.ZAxis.MoveAbsZ(0.0);
			this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = theMillingWidth_mm;
			this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = -1.0;
			this.m_AdjustmentSuccessful = true;
			anOperationResult = Result.Ok;
		}
		finally {
			this.m_Pritalio.SpindleMotor.SwitchOff(false, false);
			this.m_Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
			this.m_Pritalio.Pressure.SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
			this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Type.LongDepthAdjustingInProgress, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Status.Hide);
			this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
			IsCurrentlyAdjusting = false;
			if(this.m_AdjustmentSuccessful == true) {
				AdjustAbortState = GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange.AbortState.NotAborted;
			}
			else {
				AdjustAbortState = GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange.AbortState.Aborted;
			}
		}
		return(anOperationResult);
	}

	#region Unused: Adjust at distance
	/// <summary>
	/// Adjust at distance to previous move is not supported
	/// </summary>
	/// <param name="theDistance_mm">Distance</param>
	/// <param name="theForceOperation">Unused force adjust flag</param>
	/// <returns>Not implemented</returns>
	public override GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustAtDistance(double theDistance_mm, bool theForceOperation) {
		return(GALDELIO.Core.Client.IContracts.Enumerations.Result.NotImplemented);
	}

	/// <summary>
	/// Calculates tool compensation
	/// </summary>
	/// <param name="theToolType">Tool type</param>
	/// <param name="theWantedValue_mm">Wanted value</param>
	/// <param name="theMeasuredValue_mm">Measured value</param>
	/// <param name="theCompensationOffset_mm">Output: Compensation value</param>
	/// <returns>Operation result</returns>
	public override GALDELIO.Core.Client.IContracts.Enumerations.Result CalculateToolCompensation(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType theToolType, double theWantedValue_mm, double theMeasuredValue_mm, out double theCompensationOffset_mm) {
		switch(theToolType) {
			case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape60:
				// Compensation follows the tool geometry: 90 degree tools give half the wanted
				// value and 180 degree tools the value itself. Unknown shapes give 0. The measured
				// value is not used.
				theCompensationOffset_mm = theWantedValue_mm / (2 * System.Math.Tan(0.62831853072));
				break;
			case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape90:
				theCompensationOffset_mm = theWantedValue_mm / 2;
				break;
			case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.ToolShape180:
				theCompensationOffset_mm = theWantedValue_mm;
				break;
			default:
				theCompensationOffset_mm = 0.0;
				break;
		}
		return(GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok);
	}

	/// <summary>
	/// Checks whether offset value on ramp is possible
	/// </summary>
	/// <param name="theOffsetOnRamp_mm">Offset value</param>
	/// <param name="theTool">Tool</param>
	/// <param name="theIsPossible">Output: Is the offset on ramp valid</param>
	/// <returns>Operation result</returns>
	public override GALDELIO.Core.Client.IContracts.Enumerations.Result IsOffsetOnRampForWidthPossible(double theOffsetOnRamp_mm, GALDELIO.Core.ToolLibrary.ToolInstance theTool, out bool theIsPossible) {
		// Offsets on the ramp are never possible here, because this unit has no adjuster ramp.
		theIsPossible = false;
		return(GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok);
	}
	#endregion
	#endregion
}
}
