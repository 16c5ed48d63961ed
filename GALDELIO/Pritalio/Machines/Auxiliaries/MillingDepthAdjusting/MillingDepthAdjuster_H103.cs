/*
 * Finds the tool tip, or a target sensor reading, by stepping the ZAxis1 axis against a voltage
 * sensor. It then moves that axis by a computed offset so the loaded tool cuts at a wanted depth
 * or width, and it teaches the reference values those moves use. Full adjustments and teaching
 * call prepareAdjusting before searching; it subscribes the abort handler, moves to the sensor,
 * starts the spindle and stores the no-tool reading in m_SensorValue_NoTool_V, which the search
 * helpers compare against. Relative search and offset steps go through moveZ2Relative, which keeps
 * the axis between 0 and MaxZ2Position_mm and applies the configured stick-slip mode. Because
 * prepareAdjusting returns early without cleanup, the public methods reset spindle, air, abort
 * subscription and busy flag in finally blocks, and results land in the ToolDepthSensor settings
 * and the tool controller's current depth and width.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;
using static GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
	public class MillingDepthAdjuster_H103 : MillingDepthAdjuster
	{
		public MillingDepthAdjuster_H103(GALDELIO.Pritalio.Machines.Machine.PritalioController theController)
		    : base(theController)
		{
		}

		/// <summary>
		/// Accuracy for the tip search started at a given height, and the step size at which
		/// moveToSensorValue restarts its search with a 0.3 mm step.
		/// </summary>
		private double m_Z2StepResolution;

		/// <summary>
		/// Read by the finally blocks of AdjustDepth and AdjustWidth to set AdjustAbortState; it is
		/// set false before the work in try and true only once the final position is stored.
		/// </summary>
		private bool m_AdjustmentSuccessful;

		/// <summary>
		/// Sensor reading taken at the end of prepareAdjusting, before any search; moveToToolTip
		/// compares against it and moveToSensorValueDELTA derives its target from it.
		/// </summary>
		private double m_SensorValue_NoTool_V;

		protected override bool useDelayAbort
		{
			get
			{
				return false;
			}
		}

		public override bool SupportsWidthAdjustment
		{
			get
			{
				return true;
			}
		}

		public override bool SupportsDepthAdjustment_36mm
		{
			get
			{
				return true;
			}
		}

		public override bool HasToolSensor
		{
			get
			{
				return true;
			}
		}

		public override bool SupportsDepthAdjustment_38mm
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// No ramp here, yet the upward-value methods still read each tool's OffsetOnRamp as an
		/// offset.
		/// </summary>
		public override bool HasAdjusterRamp
		{
			get
			{
				return false;
			}
		}

		public override bool HasZATBPositionChanged
		{
			get
			{
				// True only when the axis is more than 0.001 mm from the stored Z2 position and
				// ShouldSerializeLastCalibratedZATB_mm returns true; for example 1.4005 against
				// 1.4000 counts as unchanged.
				double z1Position_mm = 0.0;
				this.m_Pritalio.ZAxis1.ReadMachinePosition(ref z1Position_mm);
				return Math.Abs(z1Position_mm - this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm) > 0.001 && this.m_Pritalio.PritalioSettings.ToolDepthSensor.ShouldSerializeLastCalibratedZATB_mm();
			}
		}

		/// <summary>
		/// Passes true, so prepareAdjusting also references the axis when ReferenceBeforeAdjusting
		/// is set.
		/// </summary>
		public Result AdjustForTeaching()
		{
			return this.AdjustForTeaching(true);
		}

		/// <summary>
		/// Teaches the sensor for the loaded tool: cutter types record a reading at a known height
		/// into a calibrated value package, while ENDMILL_STANDARD records its tip height as the
		/// cylindrical offset. Other tool types return 9010, and a tool type that cannot be read
		/// returns 3020. After success, ramp offsets for the matching shape are cleared and the Z
		/// axis returns to 0.
		/// </summary>
		public Result AdjustForTeaching(bool isReferencing)
		{
			if (this.IsCurrentlyAdjusting)
			{
				return (Result)3000;
			}
			PritalioToolType pritalioToolType = PritalioToolType.UNKNOWN;
			if (this.m_Pritalio.ToolController.GetCurrentToolType(ref pritalioToolType) != 0)
			{
				return (Result)3020;
			}
			if (pritalioToolType != PritalioToolType.MILLING && pritalioToolType != PritalioToolType.ENDMILL_STANDARD && pritalioToolType != PritalioToolType.UNI_CUTTER && pritalioToolType != PritalioToolType.MICRO_CUTTER)
			{
				return (Result)9010;
			}
			try
			{
				// Teaching passes isCurrentlyTeaching true, so prepareAdjusting resets the sensor
				// reference window instead of checking the sensor.
				Result result = this.prepareAdjusting(true, isReferencing);
				if (result != 0)
				{
					return result;
				}
				Result teachResult;
				if (pritalioToolType == PritalioToolType.MILLING || pritalioToolType == PritalioToolType.UNI_CUTTER || pritalioToolType == PritalioToolType.MICRO_CUTTER)
				{
					teachResult = this.moveMillingToolForTeaching();
				}
				else
				{
					teachResult = this.moveEndMillForTeaching();
				}
				this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.On);
				if (teachResult != 0)
				{
					return teachResult;
				}
				// Resets OffsetOnRamp for tools of the taught shape, so the upward-value methods
				// fall back to the user offsets in the settings.
				this.clearCustomOffsets();
				this.m_Pritalio.ZAxis.MoveAbsZ(0.0);
				return 0;
			}
			finally
			{
				// Runs on every exit from the try block, including early returns from
				// prepareAdjusting, so spindle, air, abort subscription and busy flag are reset;
				// teaching always ends as NotAborted.
				this.m_Pritalio.SpindleMotor.SwitchOff(false, false);
				this.m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
				this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
				this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
				this.IsCurrentlyAdjusting = false;
				this.AdjustAbortState = AbortState.NotAborted;
			}
		}

		/// <summary>
		/// When CurrentToolAngle is -1 the shape comes from the tool type: UNI_CUTTER gives 90,
		/// MICRO_CUTTER 60 and any other type 180. Every tool instance whose class has that shape
		/// gets OffsetOnRamp 0, then the library is saved and the controller resynced. A shape
		/// outside 60, 90 and 180 clears nothing but still saves.
		/// </summary>
		private Result clearCustomOffsets()
		{
			ToolShapeType toolShapeType = this.m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle;
			PritalioToolType pritalioToolType = PritalioToolType.UNKNOWN;
			if ((int)this.m_Pritalio.ToolController.CurrentToolAngle == -1)
			{
				this.m_Pritalio.ToolController.GetCurrentToolType(ref pritalioToolType);
				if (pritalioToolType == PritalioToolType.UNI_CUTTER)
				{
					toolShapeType = (ToolShapeType)90;
				}
				else if (pritalioToolType == PritalioToolType.MICRO_CUTTER)
				{
					toolShapeType = (ToolShapeType)60;
				}
				else
				{
					toolShapeType = (ToolShapeType)180;
				}
			}
			bool isKnownShape = toolShapeType == (ToolShapeType)60 || toolShapeType == (ToolShapeType)90 || toolShapeType == (ToolShapeType)180;
			ToolDataHandler toolDataHandler = this.m_Pritalio.ToolLibrary.ToolDataHandler;
			foreach (ToolClass toolClass in toolDataHandler.GetAvailableToolClasses())
			{
				foreach (ToolInstance toolInstance in toolDataHandler.FindToolInstancesByClass(toolClass))
				{
					if (isKnownShape && toolInstance.ToolClass.ShapeAngle == toolShapeType)
					{
						toolInstance.OffsetOnRamp = 0.0;
						toolDataHandler.UpdateToolInstance(toolInstance, (ToolInstanceParams)2);
					}
				}
			}
			toolDataHandler.Save();
			this.m_Pritalio.ToolController.SyncWithToolLibrary();
			return 0;
		}

		/// <summary>
		/// Finds the tip and stores its negated height as Z2Offset_Cylindrical_mm, which
		/// getUpwardValueForDepthAdjusting starts from; a tip found at 1.20 stores -1.20.
		/// </summary>
		private Result moveEndMillForTeaching()
		{
			Result result = this.moveToolIntoSensor();
			if (result != 0)
			{
				return result;
			}
			this.m_Pritalio.SynchronizeMachine();
			double tipPosition = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
			this.m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_mm = 0.0 - tipPosition;
			return 0;
		}

		/// <summary>
		/// Reads the sensor before the tool enters it, finds the tip, then moves to the midpoint
		/// between the tip and 0.6 mm above it and stores the difference of the two readings.
		/// Example: tip 1.20 gives upper 1.80 and middle 1.50, so CalibratedOffset_mm is -1.50;
		/// readings of 4.80 before and 3.30 at the middle store SensorValue_V 1.50.
		/// </summary>
		private Result moveMillingToolForTeaching()
		{
			double sensorValueWithoutTool;
			Result result = this.readCurrentSensorValue(out sensorValueWithoutTool, 0);
			if (result != 0)
			{
				return result;
			}
			Result moveResult = this.moveToolIntoSensor();
			if (moveResult != 0)
			{
				return moveResult;
			}
			Result syncResult = this.m_Pritalio.SynchronizeMachine();
			if (syncResult != 0)
			{
				return syncResult;
			}
			double tipPosition = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
			double upperPosition = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + 0.6;
			if (!(upperPosition < tipPosition))
			{
				double middlePosition = 0.5 * (tipPosition + upperPosition);
				moveResult = this.m_Pritalio.ZAxis1.MoveAbsZ(middlePosition);
				if (moveResult != 0)
				{
					return moveResult;
				}
				if (this.HasAdjustingBeenAborted)
				{
					return (Result)4110;
				}
				syncResult = this.m_Pritalio.SynchronizeMachine();
				if (syncResult != 0)
				{
					return syncResult;
				}
				double sensorValue;
				Result readResult = this.readCurrentSensorValue(out sensorValue, 0);
				if (readResult != 0)
				{
					return readResult;
				}
				// MILLING and MICRO_CUTTER write the 60Deg package; only UNI_CUTTER writes the
				// 90Deg one.
				ToolDepthSensor_MillingValuePackage millingValuePackage = this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg;
				PritalioToolType pritalioToolType = PritalioToolType.UNKNOWN;
				this.m_Pritalio.ToolController.GetCurrentToolType(ref pritalioToolType);
				if (pritalioToolType == PritalioToolType.UNI_CUTTER)
				{
					millingValuePackage = this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg;
				}
				// Stored as no-tool minus measured, which moveToSensorValueDELTA reverses when
				// AdjustWidth searches for this reading.
				sensorValue = sensorValueWithoutTool - sensorValue;
				millingValuePackage.CalibratedOffset_mm = 0.0 - middlePosition;
				millingValuePackage.SensorValue_V = sensorValue;
				millingValuePackage.Z2Offset1 = tipPosition;
				millingValuePackage.Z2Offset2 = upperPosition;
				// With CalibratedMillingWidth_mm at 0, getUpwardValueForWidthAdjusting computes
				// its width term from the full requested width.
				millingValuePackage.CalibratedMillingWidth_mm = 0.0;
				return 0;
			}
			return (Result)1900;
		}

		/// <summary>
		/// Sets the axis so the loaded tool cuts theDepth; a negative theDepth asks the tool
		/// controller for the type's default. With a stored calibration and theForceOperation false
		/// it only shifts the axis by the depth difference; otherwise it finds the tip in the
		/// sensor and moves by getUpwardValueForDepthAdjusting plus any end-mill copper depth. NONE
		/// and BLIND tools return 0 without moving, and if the type cannot be read the code
		/// continues with UNKNOWN and theDepth as given.
		/// </summary>
		public override Result AdjustDepth(double theDepth, bool theForceOperation)
		{
			if (this.IsCurrentlyAdjusting)
			{
				return (Result)3000;
			}
			this.m_AdjustmentSuccessful = true;
			bool isDepthGiven = theDepth >= 0.0;
			PritalioToolType pritalioToolType = PritalioToolType.UNKNOWN;
			if (this.m_Pritalio.ToolController.GetCurrentToolType(ref pritalioToolType) == 0)
			{
				if (pritalioToolType == PritalioToolType.NONE || pritalioToolType == PritalioToolType.BLIND)
				{
					return 0;
				}
				if (!isDepthGiven)
				{
					Result result = this.m_Pritalio.ToolController.GetDefaultAdjustingDepth(pritalioToolType, out theDepth);
					if (result != 0)
					{
						return result;
					}
				}
			}
			this.m_AdjustmentSuccessful = false;
			PritalioSettings_ToolDepthSensor toolDepthSensor = this.m_Pritalio.PritalioSettings.ToolDepthSensor;
			if (toolDepthSensor.ShouldSerializeLastCalibratedZATB_mm() && !theForceOperation)
			{
				// Example: LastCalibratedZ2_mm 1.40, current depth 0.10 and wanted 0.15 move to
				// 1.45; the new position becomes the stored reference, so repeated calls apply
				// only the differences.
				Result moveResult = this.m_Pritalio.ZAxis1.MoveAbsZ(toolDepthSensor.LastCalibratedZ2_mm + theDepth - this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm);
				if (moveResult != 0)
				{
					return (Result)3301;
				}
				this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = theDepth;
				toolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
				return 0;
			}
			// Cleared before a full adjustment; only the long-tool branch below sets it again.
			toolDepthSensor.CylFreeDriveOffset_mm = 0.0;
			this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.Normal, TemporaryMessageEventArgs.Status.Started);
			// The pause and DoEvents let the UI process the started message before the blocking
			// work begins.
			Thread.Sleep(50);
			Application.DoEvents();
			// Invalidated until the new position is stored at the end of the try block, so any
			// failure leaves -1.0.
			toolDepthSensor.LastCalibratedZ2_mm = -1.0;
			try
			{
				Result prepareResult = this.prepareAdjusting(false, true);
				if (prepareResult != 0)
				{
					return prepareResult;
				}
				// Long tools start the search 2 mm lower and the found height is raised by 2 again
				// before storing; stored 5.00 starts at 3.00, and a tip found at 3.20 is stored as
				// 5.20. A positive start also makes moveToolIntoSensor use a 0.1 mm first step.
				double startPosition = toolDepthSensor.LastCylToolCalibrationHeight_mm;
				if (pritalioToolType.IsLongTool())
				{
					startPosition -= 2.0;
				}
				this.m_Pritalio.SynchronizeMachine();
				Result moveIntoSensorResult = this.moveToolIntoSensor(startPosition);
				if (moveIntoSensorResult != 0)
				{
					return moveIntoSensorResult;
				}
				double tipPosition = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
				if (pritalioToolType.IsLongTool())
				{
					tipPosition += 2.0;
				}
				// Overwrites the value moveToolIntoSensor stored, so long tools keep the +2 mm
				// height.
				toolDepthSensor.LastCylToolCalibrationHeight_mm = tipPosition;
				if (this.HasAdjustingBeenAborted)
				{
					return (Result)4110;
				}
				// Example: Z2Offset_Cylindrical_mm -1.20, depth 0.10 and user offset 0.02 with no
				// ramp offset give -1.08; an ENDMILL_STANDARD with DepthBelowCopper_mm 0.05 then
				// moves by -1.03.
				double upwardValue_mm = this.getUpwardValueForDepthAdjusting(theDepth);
				if (pritalioToolType == PritalioToolType.ENDMILL_STANDARD)
				{
					upwardValue_mm += toolDepthSensor.DepthBelowCopper_mm;
				}
				else if (pritalioToolType == PritalioToolType.ENDMILL_RF)
				{
					upwardValue_mm += toolDepthSensor.DepthBelowCopperRF_mm;
				}
				// A move that would end below 0 fails for short tools; long tools move to 0
				// instead and keep the shortfall in CylFreeDriveOffset_mm.
				if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + upwardValue_mm < 0.0)
				{
					if (!pritalioToolType.IsLongTool())
					{
						return (Result)9102;
					}
					// Example: Z2 at 1.2 with upwardValue_mm -1.5 records 0.3 and moves by -1.2.
					toolDepthSensor.CylFreeDriveOffset_mm = Math.Abs(this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + upwardValue_mm);
					upwardValue_mm = -this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
				}
				Result moveZ2Result = this.moveZ2Relative(upwardValue_mm);
				if (moveZ2Result != 0)
				{
					return moveZ2Result;
				}
				toolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
				this.m_Pritalio.ZAxis.MoveAbsZ(0.0);
				// Only one of width and depth stays current: width is marked -1 here, and
				// AdjustWidth does the reverse.
				this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = -1.0;
				this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = theDepth;
				this.m_AdjustmentSuccessful = true;
				return 0;
			}
			finally
			{
				this.m_Pritalio.SpindleMotor.SwitchOff(false, false);
				this.m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
				this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
				this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.Normal, TemporaryMessageEventArgs.Status.Finished);
				this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
				this.IsCurrentlyAdjusting = false;
				// Early returns inside try leave m_AdjustmentSuccessful false, so they end as
				// Aborted.
				if (this.m_AdjustmentSuccessful)
				{
					this.AdjustAbortState = AbortState.NotAborted;
				}
				else
				{
					this.AdjustAbortState = AbortState.Aborted;
				}
			}
		}

		/// <summary>
		/// Puts the machine in measuring state: subscribes the abort handler, pulses air sealing,
		/// moves Z1 to its start and XY over the sensor, waits out lost-step checking, starts the
		/// spindle and lowers Z to the sensor height. It then checks or teaches the sensor and
		/// stores the no-tool reading. It does no cleanup on early return; callers undo its state
		/// in their finally blocks.
		/// </summary>
		private Result prepareAdjusting(bool isCurrentlyTeaching, bool isReferencing)
		{
			if (this.IsCurrentlyAdjusting)
			{
				return (Result)3000;
			}
			// Removing before adding keeps the handler from being attached twice when a previous
			// run left it subscribed.
			this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
			this.m_Pritalio.AbortExecutionCalled += this.m_AbortExecutionEventHandler;
			this.IsCurrentlyAdjusting = true;
			this.AdjustAbortState = AbortState.NotAborted;
			// Three air-sealing pulses with sleeps of 700, 700 and 1000 ms block the thread for
			// about 2.4 s.
			this.m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
			this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.On);
			Thread.Sleep(700);
			this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
			Thread.Sleep(700);
			this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.On);
			Thread.Sleep(1000);
			this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
			this.m_Pritalio.SynchronizeMachine();
			// Started before the moves, so the settle wait at the end counts their time towards
			// its 4 s.
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			if (this.HasAdjustingBeenAborted)
			{
				return (Result)4110;
			}
			// Both current values stay invalid from here until a successful adjustment sets one of
			// them.
			this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = -1.0;
			this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = -1.0;
			PritalioSettings_ToolDepthSensor toolDepthSensor = this.m_Pritalio.PritalioSettings.ToolDepthSensor;
			if (toolDepthSensor.ReferenceBeforeAdjusting)
			{
				// With referencing, the result of the move to 0.1 is checked only after
				// MoveToReference has run.
				Result result = this.m_Pritalio.ZAxis1.MoveAbsZ(0.1);
				if (isReferencing)
				{
					this.m_Pritalio.ZAxis1.MoveToReference();
				}
				if (result != 0)
				{
					return result;
				}
			}
			else
			{
				Result moveZ0Result = this.m_Pritalio.ZAxis1.MoveAbsZ(0.0);
				if (moveZ0Result != 0)
				{
					return moveZ0Result;
				}
			}
			if (this.HasAdjustingBeenAborted)
			{
				return (Result)4110;
			}
			// A failed XY move returns before the spindle starts and Z lowers to the sensor height.
			Result moveToSensorResult = this.m_Pritalio.Movement.MoveAbs(toolDepthSensor.SensorPosition_mm);
			this.m_Pritalio.SynchronizeMachine();
			if (moveToSensorResult != 0)
			{
				return moveToSensorResult;
			}
			PritalioToolType pritalioToolType = PritalioToolType.UNKNOWN;
			this.m_Pritalio.ToolController.GetCurrentToolType(ref pritalioToolType);
			ToolSensorLSCController toolSensorLSCController = new ToolSensorLSCController(this.m_Pritalio);
			Result lostStepResult = toolSensorLSCController.CheckLostStep();
			// CheckLostStep is polled while it returns 2, pumping UI messages between calls; any
			// other nonzero result becomes 4120.
			while (lostStepResult == (Result)2)
			{
				Application.DoEvents();
				lostStepResult = toolSensorLSCController.CheckLostStep();
			}
			if (lostStepResult != 0)
			{
				return (Result)4120;
			}
			// ENDMILL_RF uses its own speed, and a zero speed for the tool's class starts no
			// rotation; a non-RF tool with RotationWhenMeasuring_rpm 0 skips both branches.
			if (toolDepthSensor.RotationWhenMeasuring_rpm > 0L && pritalioToolType != PritalioToolType.ENDMILL_RF)
			{
				Result rotationResult = this.m_Pritalio.SpindleMotor.SetRotation(toolDepthSensor.RotationWhenMeasuring_rpm, false);
				if (rotationResult != 0)
				{
					return rotationResult;
				}
			}
			else if (toolDepthSensor.RotationWhenMeasuringRF_rpm > 0L && pritalioToolType == PritalioToolType.ENDMILL_RF)
			{
				Result rotationResult = this.m_Pritalio.SpindleMotor.SetRotation(toolDepthSensor.RotationWhenMeasuringRF_rpm, false);
				if (rotationResult != 0)
				{
					return rotationResult;
				}
			}
			// When the sensor height exceeds 3 mm, Z first goes to 3 mm short of it and the last 3
			// mm run at a tenth of JumpSpeedZ_mm_s; setZSpeedValues then sets the configured
			// speeds again. Example: SensorPositionZ_mm 10 moves to 7, then slowly to 10.
			if (toolDepthSensor.SensorPositionZ_mm - 3.0 > 0.0)
			{
				this.m_Pritalio.ZAxis.MoveAbsZ(toolDepthSensor.SensorPositionZ_mm - 3.0);
				this.m_Pritalio.MotionIO.SetAxisVelocity(this.m_Pritalio.ZAxis.ZAxisCode, this.m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s / 10.0);
			}
			this.m_Pritalio.ZAxis.MoveAbsZ(toolDepthSensor.SensorPositionZ_mm);
			SettingSynchronization.setZSpeedValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
			Thread.Sleep(50);
			this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
			Thread.Sleep(50);
			if (moveToSensorResult != 0)
			{
				return moveToSensorResult;
			}
			if (this.HasAdjustingBeenAborted)
			{
				return (Result)4110;
			}
			if (isCurrentlyTeaching)
			{
				double sensorValue;
				Result readResult = this.readCurrentSensorValue(out sensorValue, 0);
				if (readResult != 0)
				{
					return readResult;
				}
				// Teaching centres the reference window on the current reading, so 2000 gives 1500
				// to 2500; readings below -0.001 leave the window unchanged.
				if (sensorValue >= -0.001)
				{
					toolDepthSensor.SensorReferenceMax_V = sensorValue + 500.0;
					toolDepthSensor.SensorReferenceMin_V = sensorValue - 500.0;
				}
			}
			else
			{
				bool isSensorOK;
				// A failed read returns its code without a dialog; only isSensorOK false shows the
				// error.
				Result checkResult = this.checkSensor(out isSensorOK);
				if (checkResult != 0)
				{
					return checkResult;
				}
				if (!isSensorOK)
				{
					this.showSensorNotOk();
					return (Result)3020;
				}
			}
			if (this.HasAdjustingBeenAborted)
			{
				return (Result)4110;
			}
			// Tops the settle time up to over 4000 ms since the stopwatch started, timing only the
			// 100 ms sleeps and not DoEvents; with 2600 ms spent so far the loop sleeps 15 times.
			stopwatch.Stop();
			while (stopwatch.ElapsedMilliseconds <= 4000L)
			{
				Application.DoEvents();
				stopwatch.Start();
				Thread.Sleep(100);
				stopwatch.Stop();
			}
			// This baseline is what moveToToolTip and moveToSensorValueDELTA use for the rest of
			// the adjustment.
			return this.readCurrentSensorValue(out this.m_SensorValue_NoTool_V, 0);
		}

		/// <summary>
		/// Example: offset -1.20, wanted 0.10 and user offset 0.02 with no ramp offset give -1.08;
		/// a ramp offset of 0.03 replaces the user offset and gives -1.07. A ramp offset counts as
		/// set once its magnitude reaches 0.001.
		/// </summary>
		private double getUpwardValueForDepthAdjusting(double theWantedDepth_mm)
		{
			double upwardValue_mm = this.m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_mm;
			upwardValue_mm += theWantedDepth_mm;
			ToolInstance currentlyLoadedTool = this.m_Pritalio.ToolController.CurrentlyLoadedTool;
			if (Math.Abs(currentlyLoadedTool.OffsetOnRamp) < 0.001)
			{
				upwardValue_mm += this.m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_User_mm;
			}
			else
			{
				upwardValue_mm += currentlyLoadedTool.OffsetOnRamp;
			}
			return upwardValue_mm;
		}

		/// <summary>
		/// Starts from the taught offset of the 90Deg package, or of the 60Deg one for shape 60,
		/// then adds surface thickness when specified, the ramp offset or else the package's user
		/// offset, and a width term. The 90Deg term is half the width change; the 60Deg term
		/// divides by 2 times the tangent of the fixed constant, as CalculateToolCompensation does.
		/// Any shape other than 60 and 90 uses the 90Deg package but gets no user offset. Example
		/// (90Deg): -1.50 + 0.035 + 0.02 + 0.30/2 = -1.295.
		/// </summary>
		private double getUpwardValueForWidthAdjusting(double theMillingWidth_mm)
		{
			PritalioSettings_ToolDepthSensor toolDepthSensor = this.m_Pritalio.PritalioSettings.ToolDepthSensor;
			double upwardValue_mm = toolDepthSensor.CalibratedValues_90Deg.CalibratedOffset_mm;
			double widthOffset_mm = (theMillingWidth_mm - toolDepthSensor.CalibratedValues_90Deg.CalibratedMillingWidth_mm) / 2.0;
			if (this.m_Pritalio.ToolController.CurrentToolAngle == (ToolShapeType)60)
			{
				upwardValue_mm = toolDepthSensor.CalibratedValues_60Deg.CalibratedOffset_mm;
				widthOffset_mm = (theMillingWidth_mm - toolDepthSensor.CalibratedValues_60Deg.CalibratedMillingWidth_mm) / (2.0 * Math.Tan(0.62831853072));
			}
			if (this.m_Pritalio.PritalioSettings.Material.SurfaceThickness_mmSpecified)
			{
				upwardValue_mm += this.m_Pritalio.PritalioSettings.Material.SurfaceThickness_mm;
			}
			ToolInstance currentlyLoadedTool = this.m_Pritalio.ToolController.CurrentlyLoadedTool;
			if (Math.Abs(currentlyLoadedTool.OffsetOnRamp) < 0.001)
			{
				ToolShapeType type = this.m_Pritalio.ToolController.CurrentToolAngle;
				if (type == (ToolShapeType)60)
				{
					upwardValue_mm += toolDepthSensor.CalibratedValues_60Deg.UserGeneralOffset_mm;
				}
				else if (type == (ToolShapeType)90)
				{
					upwardValue_mm += toolDepthSensor.CalibratedValues_90Deg.UserGeneralOffset_mm;
				}
			}
			else
			{
				upwardValue_mm += currentlyLoadedTool.OffsetOnRamp;
			}
			upwardValue_mm += widthOffset_mm;
			return upwardValue_mm;
		}

		/// <summary>
		/// Teaching search: starts at Z 0 with a 0.5 mm step and stops at 0.0005 mm; the found
		/// height is not stored.
		/// </summary>
		private Result moveToolIntoSensor()
		{
			double zatbPosition;
			return this.moveToToolTip(0.0, 0.5, 0.0005, out zatbPosition);
		}

		/// <summary>
		/// Negative starts are clamped to 0 and keep the 0.5 mm first step, while a positive start
		/// uses 0.1 mm; a found height of 0 or more is stored as LastCylToolCalibrationHeight_mm.
		/// </summary>
		private Result moveToolIntoSensor(double theStartPosition)
		{
			double initStep_mm = 0.5;
			if (theStartPosition < 0.0)
			{
				theStartPosition = 0.0;
			}
			else if (theStartPosition > 0.0)
			{
				initStep_mm = 0.1;
			}
			double zatbPosition;
			Result result = this.moveToToolTip(theStartPosition, initStep_mm, this.m_Z2StepResolution, out zatbPosition);
			if (zatbPosition >= 0.0)
			{
				this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCylToolCalibrationHeight_mm = zatbPosition;
			}
			return result;
		}

		/// <summary>
		/// Steps the axis until the reading is within theVoltageDelta of theSensorValue_V: readings
		/// below the target move down, and readings above it move up. When the step falls to
		/// m_Z2StepResolution while still outside the band, or a move fails (which sends Z1 to 0),
		/// the search restarts with 0.3 mm; the fourth restart returns 3300. The final height is
		/// stored in LastToolCalibrationHeight_mm for the next search.
		/// </summary>
		private Result moveToSensorValue(double theSensorValue_V, double theZStep_mm, int theVoltageDelta)
		{
			int remainingRetries = 3;
			bool hasMovedNegative = false;
			double sensorValue;
			Result result = this.readCurrentSensorValue(out sensorValue, 0);
			if (result != 0)
			{
				return result;
			}
			PritalioSettings_ToolDepthSensor toolDepthSensor = this.m_Pritalio.PritalioSettings.ToolDepthSensor;
			// A stored height inside (0, MaxZ2Position_mm) gives a head start with a 0.1 mm step;
			// if that move fails the stored height is discarded.
			if (toolDepthSensor.LastToolCalibrationHeight_mm > 0.0 && toolDepthSensor.LastToolCalibrationHeight_mm < toolDepthSensor.MaxZ2Position_mm)
			{
				Result headStartResult = this.m_Pritalio.ZAxis1.MoveAbsZ(toolDepthSensor.LastToolCalibrationHeight_mm);
				this.m_Pritalio.SynchronizeMachine();
				if (headStartResult != 0)
				{
					toolDepthSensor.LastToolCalibrationHeight_mm = -1.0;
					return headStartResult;
				}
				theZStep_mm = 0.1;
			}
			Result moveResult = 0;
			while (Math.Abs(sensorValue - theSensorValue_V) > theVoltageDelta && theZStep_mm > 0.0001)
			{
				if (this.HasAdjustingBeenAborted)
				{
					return (Result)4110;
				}
				// Readings within 0.001 of the target also end the search, even with
				// theVoltageDelta 0.
				if (sensorValue - theSensorValue_V > -0.001 && sensorValue - theSensorValue_V < 0.001)
				{
					break;
				}
				if (sensorValue < theSensorValue_V)
				{
					moveResult = this.moveZ2Relative(-theZStep_mm);
					hasMovedNegative = true;
				}
				else if (sensorValue > theSensorValue_V)
				{
					moveResult = this.moveZ2Relative(theZStep_mm);
					hasMovedNegative = false;
				}
				this.m_Pritalio.SynchronizeMachine();
				result = this.readCurrentSensorValue(out sensorValue, 0);
				if (result != 0)
				{
					return result;
				}
				// Example: a 0.3 step moved up from above the target and landed below it, so the
				// next step is 0.1; further downward moves keep 0.1.
				if (sensorValue < theSensorValue_V)
				{
					if (!hasMovedNegative)
					{
						theZStep_mm /= 3.0;
					}
					hasMovedNegative = true;
				}
				if (theZStep_mm <= this.m_Z2StepResolution && Math.Abs(sensorValue - theSensorValue_V) > theVoltageDelta && remainingRetries >= 0)
				{
					theZStep_mm = 0.3;
					remainingRetries--;
				}
				else if (moveResult != 0)
				{
					moveResult = 0;
					remainingRetries--;
					this.m_Pritalio.ZAxis1.MoveAbsZ(0.0);
					this.m_Pritalio.SynchronizeMachine();
				}
				if (remainingRetries < 0)
				{
					return (Result)3300;
				}
			}
			toolDepthSensor.LastToolCalibrationHeight_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
			return 0;
		}

		/// <summary>
		/// Brackets the tip by moving up while sensorValue plus SensorDelta_Tip is above the
		/// no-tool reading and down while it is below, halving the step at each reversal. It stops
		/// once the step drops below theAccuracy_mm or the sum equals the baseline exactly.
		/// Example: a 0.5 step with accuracy 0.0005 halves ten times, so the finest moves are about
		/// 0.00098 mm. A start above MaxZ2Position_mm skips the initial move and searches from the
		/// current position.
		/// </summary>
		private Result moveToToolTip(double theStartPosition_mm, double theInitStep_mm, double theAccuracy_mm, out double theZATBPosition)
		{
			double sensorValue = -1.0;
			double step = theInitStep_mm;
			theZATBPosition = 0.0;
			if (theStartPosition_mm <= this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm)
			{
				this.m_Pritalio.ZAxis1.MoveAbsZ(theStartPosition_mm);
			}
			Result result = this.readCurrentSensorValue(out sensorValue, 0);
			if (result != 0)
			{
				return result;
			}
			while (step > theAccuracy_mm && sensorValue + this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorDelta_Tip != this.m_SensorValue_NoTool_V)
			{
				while (sensorValue + this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorDelta_Tip > this.m_SensorValue_NoTool_V)
				{
					Result moveUpResult = this.moveZ2Relative(step);
					if (moveUpResult != 0)
					{
						return moveUpResult;
					}
					result = this.readCurrentSensorValue(out sensorValue, 0);
					if (result != 0)
					{
						return result;
					}
				}
				if (sensorValue + this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorDelta_Tip == this.m_SensorValue_NoTool_V)
				{
					break;
				}
				step /= 2.0;
				if (step < theAccuracy_mm)
				{
					break;
				}
				while (sensorValue + this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorDelta_Tip < this.m_SensorValue_NoTool_V)
				{
					Result moveDownResult = this.moveZ2Relative(-step);
					if (moveDownResult != 0)
					{
						return moveDownResult;
					}
					result = this.readCurrentSensorValue(out sensorValue, 0);
					if (result != 0)
					{
						return result;
					}
				}
			}
			// theZATBPosition is the axis position when the search ends; early error returns leave
			// it 0.0.
			theZATBPosition = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
			return 0;
		}

		/// <summary>
		/// Upward steps beyond MaxZ2Position_mm fail with 9101 for ENDMILL_RF and 9100 otherwise.
		/// Downward steps that overshoot 0 by more than 0.001 fail with 9100; smaller overshoots
		/// are cut to end exactly at 0, so at 0.3000 a step of -0.3005 becomes -0.3000. The step
		/// then goes through the configured stick-slip mode or a plain relative move.
		/// </summary>
		private Result moveZ2Relative(double theZStep_mm)
		{
			PritalioSettings_ToolDepthSensor toolDepthSensor = this.m_Pritalio.PritalioSettings.ToolDepthSensor;
			if (theZStep_mm >= 0.0)
			{
				if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm > toolDepthSensor.MaxZ2Position_mm)
				{
					PritalioToolType pritalioToolType = PritalioToolType.UNKNOWN;
					this.m_Pritalio.ToolController.GetCurrentToolType(ref pritalioToolType);
					if (pritalioToolType == PritalioToolType.ENDMILL_RF)
					{
						return (Result)9101;
					}
					return (Result)9100;
				}
			}
			else if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm < 0.0)
			{
				if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + 0.001 < 0.0)
				{
					return (Result)9100;
				}
				theZStep_mm = -this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
			}
			if (toolDepthSensor.ZATBStickSlipType == ToolSensorStickSlipType.Pull)
			{
				return this.moveZ2pull(theZStep_mm);
			}
			if (toolDepthSensor.ZATBStickSlipType == ToolSensorStickSlipType.MinPull)
			{
				return this.moveZ2minPull(theZStep_mm);
			}
			if (toolDepthSensor.ZATBStickSlipType == ToolSensorStickSlipType.BothDirection)
			{
				return this.moveZ2bidirect(theZStep_mm);
			}
			Result result = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm);
			this.m_Pritalio.SynchronizeMachine();
			return result;
		}

		/// <summary>
		/// Compensates only upward steps whose overshoot stays within MaxZ2Position_mm, moving up
		/// by step plus compensation and then back down by the compensation: a 0.20 step with 0.05
		/// moves +0.25, then -0.05. Downward steps and zero compensation get a plain move followed
		/// by a synchronize.
		/// </summary>
		private Result moveZ2pull(double theZStep_mm)
		{
			bool useCompensation = false;
			double compensation_mm = this.m_Pritalio.PritalioSettings.ToolDepthSensor.ZATBStickSlipComp_mm;
			if (theZStep_mm > 0.0 && this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + compensation_mm <= this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm)
			{
				useCompensation = true;
			}
			if (compensation_mm == 0.0)
			{
				useCompensation = false;
			}
			if (!useCompensation)
			{
				Result result = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm);
				this.m_Pritalio.SynchronizeMachine();
				return result;
			}
			Result moveResult;
			if (theZStep_mm < 0.0)
			{
				moveResult = this.m_Pritalio.ZAxis1.MoveRelZ(compensation_mm);
				if (moveResult != 0)
				{
					return moveResult;
				}
				return this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm - compensation_mm);
			}
			moveResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm + compensation_mm);
			if (moveResult != 0)
			{
				return moveResult;
			}
			return this.m_Pritalio.ZAxis1.MoveRelZ(-compensation_mm);
		}

		/// <summary>
		/// MinPull mode: upward moves overshoot and come back down. Downward steps no larger than
		/// the compensation are compensated only when the overshoot stays within MaxZ2Position_mm.
		/// </summary>
		private Result moveZ2minPull(double theZStep_mm)
		{
			bool useCompensation = false;
			double compensation_mm = this.m_Pritalio.PritalioSettings.ToolDepthSensor.ZATBStickSlipComp_mm;
			if (theZStep_mm > 0.0)
			{
				if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + compensation_mm <= this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm)
				{
					useCompensation = true;
				}
			}
			else if (!(Math.Abs(theZStep_mm) > compensation_mm))
			{
				// Downward steps larger than the compensation keep useCompensation false and get a
				// plain move.
				useCompensation = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + compensation_mm <= this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm;
			}
			if (compensation_mm == 0.0)
			{
				useCompensation = false;
			}
			if (!useCompensation)
			{
				Result result = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm);
				this.m_Pritalio.SynchronizeMachine();
				return result;
			}
			Result moveResult;
			if (theZStep_mm < 0.0)
			{
				// The first move is step + compensation_mm; with |step| no larger than compensation_mm this goes up by compensation_mm - |step|.
				// Example: step -0.02 and compensation_mm 0.05 move up 0.03, then down 0.05, for a net -0.02.
				moveResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm + compensation_mm);
				if (moveResult != 0)
				{
					return moveResult;
				}
				return this.m_Pritalio.ZAxis1.MoveRelZ(-compensation_mm);
			}
			// Example: a 0.20 step with compensation 0.05 moves +0.25, then -0.05.
			moveResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm + compensation_mm);
			if (moveResult != 0)
			{
				return moveResult;
			}
			return this.m_Pritalio.ZAxis1.MoveRelZ(-compensation_mm);
		}

		/// <summary>
		/// Both directions overshoot and return: downward steps need the overshoot to stay at or
		/// above 0, upward ones within MaxZ2Position_mm. Example: a -0.20 step with 0.05 from 1.00
		/// moves -0.25, then +0.05, ending at 0.80. A zero step with compensation moves up and back
		/// down.
		/// </summary>
		private Result moveZ2bidirect(double theZStep_mm)
		{
			bool useCompensation = false;
			double compensation_mm = this.m_Pritalio.PritalioSettings.ToolDepthSensor.ZATBStickSlipComp_mm;
			if (theZStep_mm <= 0.0)
			{
				useCompensation = !(this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm - compensation_mm < 0.0);
			}
			else if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + compensation_mm <= this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm)
			{
				useCompensation = true;
			}
			if (compensation_mm == 0.0)
			{
				useCompensation = false;
			}
			if (!useCompensation)
			{
				Result result = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm);
				this.m_Pritalio.SynchronizeMachine();
				return result;
			}
			Result moveResult;
			if (theZStep_mm < 0.0)
			{
				moveResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm - compensation_mm);
				if (moveResult != 0)
				{
					return moveResult;
				}
				return this.m_Pritalio.ZAxis1.MoveRelZ(compensation_mm);
			}
			moveResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm + compensation_mm);
			if (moveResult != 0)
			{
				return moveResult;
			}
			return this.m_Pritalio.ZAxis1.MoveRelZ(-compensation_mm);
		}

		/// <summary>
		/// Reads the sensor as a machine parameter string chosen by theMode, synchronizes, and
		/// parses it with the invariant culture. Up to five reads are made, and a parse failure on
		/// the fifth returns 3302. A parsed value of exactly -1.0 also triggers another read; if
		/// the fifth read gives -1.0, the method returns 0 with that value.
		/// </summary>
		private Result readCurrentSensorValue(out double theSensorValue_V, int theMode)
		{
			theSensorValue_V = -1.0;
			string sensorVoltageString = "";
			int attempts = 0;
			this.m_Pritalio.SynchronizeMachine();
			while (theSensorValue_V == -1.0 && attempts < 5)
			{
				if (theMode == 0)
				{
					this.m_Pritalio.ReadMachineParameterValue(113, out sensorVoltageString);
				}
				else if (theMode == 1)
				{
					this.m_Pritalio.ReadMachineParameterValue(114, out sensorVoltageString);
				}
				else
				{
					this.m_Pritalio.ReadMachineParameterValue(110, out sensorVoltageString);
				}
				this.m_Pritalio.SynchronizeMachine();
				try
				{
					attempts++;
					theSensorValue_V = double.Parse(sensorVoltageString, CultureInfo.InvariantCulture);
				}
				catch
				{
					theSensorValue_V = -1.0;
					if (attempts == 5)
					{
						return (Result)3302;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Shows an error dialog on the main application form with translated diagnosis and message
		/// texts.
		/// </summary>
		private void showSensorNotOk()
		{
			CommunicationController eventsAndMessages = this.m_Pritalio.EventsAndMessages;
			Form mainApplicationForm = this.m_Pritalio.MainApplicationForm;
			string theDiagnosisString = TranslationWrapper.tr("", this);
			string theTextualMessage = TranslationWrapper.tr("", this);
			eventsAndMessages.ShowError(mainApplicationForm, theDiagnosisString, theTextualMessage);
		}

		/// <summary>
		/// isSensorOK is true whenever the read succeeds; a failed read returns its code with
		/// isSensorOK false.
		/// </summary>
		private Result checkSensor(out bool isSensorOK)
		{
			double sensorValue;
			Result result = this.readCurrentSensorValue(out sensorValue, 0);
			if (result != 0)
			{
				isSensorOK = false;
				return result;
			}
			isSensorOK = true;
			return 0;
		}

		/// <summary>
		/// Creates default ToolDepthSensor settings when none exist, then shows them in a modal
		/// property grid on the owner's UI thread.
		/// </summary>
		public override Result ShowConfigDialog(Form theWindowOwner)
		{
			if (this.m_Pritalio.PritalioSettings.ToolDepthSensor == null)
			{
				this.m_Pritalio.PritalioSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();
			}
			ThreadSafeAccess.InvokeIfRequired(theWindowOwner, new Action(delegate
			{
				PropertyGridHost propertyGridHost = new PropertyGridHost();
				propertyGridHost.SetPropertyGridContent(this.m_Pritalio.PritalioSettings.ToolDepthSensor);
				propertyGridHost.ShowDialog(theWindowOwner);
			}));
			return 0;
		}

		/// <summary>
		/// Starts the interactive teaching sequence in Advanced mode on the main form and returns
		/// 0.
		/// </summary>
		public override Result ShowTeachingDialog()
		{
			new TeachToolSensorController(this.m_Pritalio).StartStep(this.m_Pritalio.MainApplicationForm, SetUpControllerMode.Advanced);
			return 0;
		}

		/// <summary>
		/// Sets the axis so the tool mills theMillingWidth_mm: it searches for the height where the
		/// reading matches the taught value for the tool's angle, then moves by
		/// getUpwardValueForWidthAdjusting. With a stored calibration and theForceOperation false,
		/// it returns the axis to LastCalibratedZ2_mm only when HasZATBPositionChanged reports
		/// movement. Long tools and non-milling tools return 9010.
		/// </summary>
		public override Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation)
		{
			if (this.IsCurrentlyAdjusting)
			{
				return (Result)3000;
			}
			this.m_AdjustmentSuccessful = true;
			PritalioSettings_ToolDepthSensor toolDepthSensor = this.m_Pritalio.PritalioSettings.ToolDepthSensor;
			if (toolDepthSensor.ShouldSerializeLastCalibratedZATB_mm() && !theForceOperation)
			{
				// Asks the tool controller's adjuster, not this instance, whether the axis moved.
				if (!this.m_Pritalio.ToolController.MillingDepthAdjuster.HasZATBPositionChanged)
				{
					return 0;
				}
				Result result = this.m_Pritalio.ZAxis1.MoveAbsZ(toolDepthSensor.LastCalibratedZ2_mm);
				this.m_Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return (Result)3301;
				}
				return 0;
			}
			this.m_AdjustmentSuccessful = false;
			toolDepthSensor.LastCalibratedZ2_mm = -1.0;
			PritalioToolType pritalioToolType = PritalioToolType.UNKNOWN;
			// If the type cannot be read, these checks are skipped and the adjustment proceeds.
			if (this.m_Pritalio.ToolController.GetCurrentToolType(ref pritalioToolType) == 0)
			{
				if (pritalioToolType.IsLongTool() || !pritalioToolType.IsMillingTool())
				{
					return (Result)9010;
				}
				if (pritalioToolType == PritalioToolType.NONE)
				{
					return 0;
				}
			}
			toolDepthSensor.CylFreeDriveOffset_mm = 0.0;
			this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.Normal, TemporaryMessageEventArgs.Status.Started);
			Thread.Sleep(50);
			Application.DoEvents();
			this.setCurrentToolAngle(theToolAngle_deg);
			// This early return happens before the try block, so the message started above is
			// marked finished here.
			if (theMillingWidth_mm <= 0.0)
			{
				this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.Normal, TemporaryMessageEventArgs.Status.Finished);
				return 0;
			}
			try
			{
				Result prepareResult = this.prepareAdjusting(false, true);
				if (prepareResult != 0)
				{
					return prepareResult;
				}
				// Shape 60 uses the 60Deg package's reading and its own voltage delta; every other
				// shape uses the 90Deg package with SensorDelta_Voltage.
				int voltageDelta = toolDepthSensor.SensorDelta_Voltage;
				double sensorValue_V = toolDepthSensor.CalibratedValues_90Deg.SensorValue_V;
				if (this.m_Pritalio.ToolController.CurrentToolAngle == (ToolShapeType)60)
				{
					sensorValue_V = toolDepthSensor.CalibratedValues_60Deg.SensorValue_V;
					voltageDelta = toolDepthSensor.SensorDelta_Voltage_60Deg;
				}
				Result moveResult;
				// A positive stored height starts with 0.1 mm steps; moveToSensorValue also
				// switches to 0.1 when that height lies in range.
				if (toolDepthSensor.LastToolCalibrationHeight_mm > 0.0)
				{
					moveResult = this.moveToSensorValueDELTA(sensorValue_V, 0.1, voltageDelta);
				}
				else
				{
					moveResult = this.moveToSensorValueDELTA(sensorValue_V, 0.5, voltageDelta);
				}
				// Air sealing goes on right after the search, before its result is checked; the
				// finally block switches it off.
				this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.On);
				if (moveResult != 0)
				{
					return moveResult;
				}
				if (this.HasAdjustingBeenAborted)
				{
					return (Result)4110;
				}
				double upwardValue_mm = this.getUpwardValueForWidthAdjusting(theMillingWidth_mm);
				// Unlike AdjustDepth there is no fallback to 0 here: a target below 0 returns
				// 9102.
				if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + upwardValue_mm < 0.0)
				{
					return (Result)9102;
				}
				this.m_Pritalio.SynchronizeMachine();
				Result moveZ2Result = this.moveZ2Relative(upwardValue_mm);
				if (moveZ2Result != 0)
				{
					return moveZ2Result;
				}
				toolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
				this.m_Pritalio.SynchronizeMachine();
				this.m_Pritalio.ZAxis.MoveAbsZ(0.0);
				this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = theMillingWidth_mm;
				// Width becomes current and depth is invalidated, the reverse of AdjustDepth.
				this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = -1.0;
				this.m_AdjustmentSuccessful = true;
				return 0;
			}
			finally
			{
				this.m_Pritalio.SpindleMotor.SwitchOff(false, false);
				this.m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
				this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
				this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.Normal, TemporaryMessageEventArgs.Status.Finished);
				this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
				this.IsCurrentlyAdjusting = false;
				if (this.m_AdjustmentSuccessful)
				{
					this.AdjustAbortState = AbortState.NotAborted;
				}
				else
				{
					this.AdjustAbortState = AbortState.Aborted;
				}
			}
		}

		/// <summary>
		/// Always returns -1.
		/// </summary>
		public override Result AdjustAtDistance(double theDistance_mm, bool theForceOperation)
		{
			return (Result)(-1);
		}

		/// <summary>
		/// Converts a wanted width into a depth offset by shape: 90 halves it, 60 divides by 2
		/// times the tangent of the constant also used in getUpwardValueForWidthAdjusting, 180
		/// keeps it unchanged, and any other shape gives 0. Example: 0.40 for shape 90 gives 0.20.
		/// </summary>
		public override Result CalculateToolCompensation(ToolShapeType theToolType, double theWantedValue_mm, double theMeasuredValue_mm, out double theCompensationOffset_mm)
		{
			theCompensationOffset_mm = 0.0;
			if (theToolType == (ToolShapeType)90)
			{
				theCompensationOffset_mm = theWantedValue_mm / 2.0;
			}
			else if (theToolType == (ToolShapeType)60)
			{
				theCompensationOffset_mm = theWantedValue_mm / (2.0 * Math.Tan(0.62831853072));
			}
			else if ((int)theToolType == 180)
			{
				theCompensationOffset_mm = theWantedValue_mm;
			}
			return 0;
		}

		/// <summary>
		/// Checks that the current expected Z1 position plus the offset stays within 0 and
		/// MaxZ2Position_mm; position 1.00, maximum 1.50 and offset 0.60 give false.
		/// </summary>
		public override Result IsOffsetOnRampForWidthPossible(double theOffsetOnRamp_mm, ToolInstance theTool, out bool theIsPossible)
		{
			theIsPossible = true;
			if (theOffsetOnRamp_mm >= 0.0)
			{
				if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theOffsetOnRamp_mm > this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm)
				{
					theIsPossible = false;
				}
			}
			else if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theOffsetOnRamp_mm < 0.0)
			{
				theIsPossible = false;
			}
			return 0;
		}

		/// <summary>
		/// Turns a taught difference into an absolute target: teaching stored no-tool minus
		/// measured, so no-tool minus that difference is the reading to search for. Baseline 4.80
		/// and taught 1.50 give a target of 3.30.
		/// </summary>
		private Result moveToSensorValueDELTA(double aDeltaValue_Sensor, double theZValue_mm, int theVoltageDelta)
		{
			aDeltaValue_Sensor = this.m_SensorValue_NoTool_V - aDeltaValue_Sensor;
			return this.moveToSensorValue(aDeltaValue_Sensor, theZValue_mm, theVoltageDelta);
		}
	}
}
