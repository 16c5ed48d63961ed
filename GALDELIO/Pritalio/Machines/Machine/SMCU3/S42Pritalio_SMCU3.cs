/*
 * Defines the controller for the S42 machine on the SMCU3 motion system. It overrides the base
 * PritalioController with fixed capability flags and dimensions, plus default speeds, settings and
 * warm-up points. It also supplies the init overrides that place component objects into inherited
 * fields such as m_Movement, m_ZAxis and m_Connection; many of these are the _None variants. Only
 * the X and Y axes are reported. Motion faults are handled in two places: CleanUpAfterError clears
 * the four X/Y limit-switch errors, and handleMotionIOEvent clears event code 0 on the motion IO.
 */
namespace GALDELIO.Pritalio.Machines.Machine.SMCU3
{
	using System;
	using System.Collections.Generic;

	using GALDELIO.Core.Utility;
	using GALDELIO.Core.Utility.Maths;
	using GALDELIO.Pritalio.Machines.SettingsManagement;
	using GALDELIO.Pritalio.Machines.Calibration;

	using GALDELIO.Pritalio.Machines.Common;
	using GALDELIO.Pritalio.Machines.Auxiliaries;
	using GALDELIO.Pritalio.Machines.StateControlling;

	using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;

	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Core.Client.IContracts.Enumerations.ID;
	using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
	using GALDELIO.Core.Client.IContracts.Enumerations.State;
	using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
	using GALDELIO.CPro2DBase.Machines.Enumerations;
	using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;
	using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;

	public class S42Pritalio_SMCU3 : PritalioController
	{
		/// <summary>
		/// The constructor is internal, so only code in the same assembly can create this
		/// controller.
		/// </summary>
		internal S42Pritalio_SMCU3()
		{
		}

		public override bool SupportsStandby
		{
			get { return false; } // stand by is disabled because of the maintenance pole!!!
		}

		public override bool SupportsAutoFocus
		{
			get { return false; }
		}

		/// <summary>
		/// The switch value is ignored and OK is always reported.
		/// </summary>
		public override Result KeepAliveSwitch(bool theSwitch) { return Result.OK; }

		protected override void updateOutdatedSettings()
		{
			// NOT NEEDED FOR CURRENT MACHINES.
		}

		internal override bool IsAccelerationDiversified
		{
			get { return false; }
		}

		public override int MaxToolPositions
		{
			get { return 0; }
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType SpindleMotorType
		{
			// This value also feeds initMachineComponent_Drilling, where it selects the default
			// spindle rotation.
			get { return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.SMCU4_BLDC; }
		}

		public override ToolExchangeType TypeOfToolExchange
		{
			get { return ToolExchangeType.MANUAL; }
		}

		public override GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.SystemType SystemType
		{
			get { return GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.SystemType.SMCU3; }
		}

		public override double ReferenceHoleDepth_mm
		{
			get { return 4.5; }
		}

		public override double HeadRadius_mm
		{
			get { return 15; }
		}

		public override bool HasAutoToolExchange
		{
			get { return false; }
		}

		public override int TypeNumberForSN
		{
			get { return -1; }
		}

		public override PritalioTypes MachineType
		{
			get { return PritalioTypes.S42_SMCU3; }
		}

		public override Point3D PackingPosition_mm
		{
			get { return new Point3D(0, 0, 0); } //smcu3
		}

		public override string ShortMachineName
		{
			get { return "S42_SMCU3"; }
		}

		public override bool SupportsRefHoleDrillingWithMillingDepthLimiter
		{
			get { return false; }
		}

		public override bool HasReferenceHoleStripes
		{
			get { return true; }
		}

		public override bool RequiresCalibrationWithKey
		{
			get { return true; }
		}

		public override bool NeedsSpindleWarmUp
		{
			get { return true; }
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState DefaultCameraAvailability
		{
			get { return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.auto; }
		}

		public override GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraType DefaultCameraType
		{
			get { return GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraType.Mosaic_3_FS; }
		}

		public override bool SupportsDispenser
		{
			get { return false; }
		}

		public override MirroringAxisType MirroringAxis
		{
			get { return MirroringAxisType.Default; }
		}

		public override int Connection_Baudrate
		{
			// The serial baud rate is fixed here and not read from settings.
			get { return 38400; }
		}

		public override bool SupportsWritingToMachineMemory
		{
			get { return false; }
		}

		public override bool SupportsUsingExternalSettingsFile
		{
			get { return true; }
		}

		/// <summary>
		/// Integer codes that are not members of ErrorCodes.SMCUIII return OK with nothing done.
		/// The four X/Y limit-switch codes return whatever clearSimpleLimitSwitchError reports.
		/// NoError returns OK, and so does every other defined code, because aResult keeps its
		/// initial OK in the default branch.
		/// </summary>
		public override Result CleanUpAfterError(int theErrorCode)
		{
			Result aResult = Result.OK;

			if (!Enum.IsDefined(typeof(ErrorCodes.SMCUIII), theErrorCode))
				return Result.OK;

			ErrorCodes.SMCUIII anSMCUErrorCode = (ErrorCodes.SMCUIII)theErrorCode;

			switch (anSMCUErrorCode)
			{
				case ErrorCodes.SMCUIII.AxisLimitSwitchXMin:
				case ErrorCodes.SMCUIII.AxisLimitSwitchXMax:
				case ErrorCodes.SMCUIII.AxisLimitSwitchYMin:
				case ErrorCodes.SMCUIII.AxisLimitSwitchYMax: { aResult = clearSimpleLimitSwitchError(); }
					break;

				case ErrorCodes.SMCUIII.NoError: { aResult = Result.OK; }
					break;

				default:
					break;
			}
			return aResult;
		}

		internal override GALDELIO.Core.Utility.Point4D SafeStateForSwitchingOffPosition
		{
			get { return new GALDELIO.Core.Utility.Point4D(0, 0, 0); }
		}

		internal override GALDELIO.Core.Utility.Maths.Rect3D DefaultSoftFrame_mm
		{
			// No default soft frame exists for this machine, so callers receive null and must
			// handle it.
			get { return null; }
		}

		protected override string getConfigPath()
		{
			// do nothing here. The SMCU3 config XML will be downloaded using a separated routine.
			return string.Empty;
		}

		protected override Result executeCleanUpAfterAbortExecution()
		{
			return Result.OK;
		}

		/// <summary>
		/// The flag is always false and the offset 0, so callers should check the flag before using
		/// the offset.
		/// </summary>
		public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
		{
			isOffsetValidForThisMachine = false;
			theOffset_mm = 0;
		}

		internal override bool IsSetUpStepNecessary(SetUpSteps aStep)
		{
			return false;
		}

		/// <summary>
		/// Only X and Y return true. Z and any other axis return false, which matches the
		/// ZAxis_None objects installed in initMachineComponent_ZAxis.
		/// </summary>
		internal override bool HasAxis(AxisID theAxis)
		{
			switch (theAxis)
			{
				case AxisID.XAxis:
				case AxisID.YAxis:
					{
						return true;
					}

				default:
					{
						return false;
					}
			}
		}

		public override Result CheckDeviceType()
		{
			return Result.OK;
		}

		internal override GALDELIO.Core.Client.IContracts.Enumerations.Result setBacklashValues(double theBacklashX_mm, double theBacklashY_mm, double theBacklashZ_mm)
		{
			return Result.OK;
		}

		/// <summary>
		/// Only event code 0 is handled. Any non-zero code returns false at once without touching
		/// the motion IO. For code 0 the fault is cleared with argument 0. The result is true only
		/// when that clear returns OK. The SystemUnreachable initial value is always overwritten
		/// before it is read.
		/// </summary>
		protected override bool handleMotionIOEvent(InfoType theEventType, int theEventCode, int theOriginalEventCode)
		{
			Result aResult = Result.SystemUnreachable;

			if (theEventCode != 0)
				return false;

			aResult = m_MotionIO.ClearFault(0);

			// The service message is shown only when the host is CircuitPro. The failing Result is
			// formatted into the text, and other hosts get only the false return.
			if (aResult != Result.OK && m_Host == HostApplication.CircuitPro)
			{
				GALDELIO.Pritalio.Machines.UI.UIHelper.ShowServiceInfo(
					this.InvokableForm,
					this.ApplicationMainForm,
					string.Format(GALDELIO.Pritalio.Machines.Properties.Resources.strtL000033, aResult),
					GALDELIO.Pritalio.Machines.Properties.Resources.strtM000091);
			}

			return aResult == Result.OK;
		}

		/// <summary>
		/// No parameter is read. The response is always empty and the result is -1 cast to Result.
		/// </summary>
		public override Result ReadMachineParameterValue(int theParameterValueId, out string theTrimmedResponse)
		{
			theTrimmedResponse = String.Empty;
			return (GALDELIO.Core.Client.IContracts.Enumerations.Result)(-1);
		}

		protected override void initDefaultMovementValues()
		{
			// The values come from the internal static helper, so the same S42 defaults are also
			// reachable from elsewhere in the assembly.
			InitDefaultMovementValuesS42(out m_DefaultMovementValues);
		}

		/// <summary>
		/// Jump speed is 50 mm/s, below the 70 mm/s XY maximum. Both pen-down velocities are 20
		/// mm/s, and XY acceleration is 1 m/s.
		/// </summary>
		internal static void InitDefaultMovementValuesS42(out DefaultMovementValues theValues)
		{
			theValues = new DefaultMovementValues();
			theValues.JumpSpeedXY_mm_s = 50;
			theValues.AxisAccelerationXY_m_s = 1;
			theValues.TrajectoryVelocity_PenDown_mm_s = 20;
			theValues.PenDownVelocity_mm_s = 20;
			theValues.MaxVelocityXY_mm_s = 70;
		}

		protected override void initDefaultSettingsForMachine(Settings theSettings)
		{
			// Each assignment has its own null check, so a null Settings leaves every value
			// untouched.
			if (theSettings != null) { theSettings.Calibration.UseCalibrationFromFile = true; }
			// The same working-area rectangle is used with and without the vacuum table.
			if (theSettings != null) { theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D(0, 317.0, 0, 281.0); }
			if (theSettings != null) { theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D(0, 317.0, 0, 281.0); }
			if (theSettings != null) { theSettings.MaxRotation_rpm = (long)42000; }
			// The Z component is 0, matching HasAxis, which reports no Z axis.
			if (theSettings != null) { theSettings.ScaledResolution_mm = new Point3D(1000, 1000, 0); }
			if (theSettings != null) { theSettings.UsePneumaticPressure = false; }
		}

		/// <summary>
		/// Each pair holds a first value of 60 or 120 and a second value of that number divided by
		/// 168. The d suffixes force floating-point division: 60d/168d ≈ 0.357 and 120d/168d ≈
		/// 0.714, whereas integer 60/168 would give 0.
		/// </summary>
		protected override void initWarmUpDescription()
		{
			WarmUpDescription = new List<KeyValuePair<double, double>>();
			WarmUpDescription.Add(new KeyValuePair<double, double>(60, 60d / 168d));
			WarmUpDescription.Add(new KeyValuePair<double, double>(120, 120d / 168d));
		}

		protected override void initPossibleSetUpSteps()
		{
			// Every SetUpSteps value is first set to false, so any step has a key and the lookups
			// cannot fail. Only TeachTableHeight is then enabled. IsSetUpStepNecessary still
			// returns false for every step, whatever this dictionary holds.
			m_PossibleSetUpSteps = new Dictionary<SetUpSteps, bool>();

			foreach (SetUpSteps aStep in Enum.GetValues(typeof(SetUpSteps)))
			{
				m_PossibleSetUpSteps[aStep] = false;
			}

			m_PossibleSetUpSteps[SetUpSteps.TeachTableHeight] = true;
		}

		protected override Result initMachineComponent_StatusLight()
		{
			m_StatusLight = new GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling.StatusLight_None(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_Movement()
		{
			m_Movement = new GALDELIO.Pritalio.Machines.Auxiliaries.Movements.Movement_NoLimitation(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_AxisRanges()
		{
			m_AxisRanges = new GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers.AxisRanges_S42(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_Cover()
		{
			// A Cover_None object is installed, created with false as its second argument.
			m_Cover = new GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches.Cover_None(this, false);
			return Result.OK;
		}

		protected override Result initMachineComponent_VacuumCleaner()
		{
			m_VacuumCleaner = new Vacuum_None(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_Pressure()
		{
			m_Pressure = new GALDELIO.Pritalio.Machines.Auxiliaries.PressureController.Pressure_None(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_ToolClamp()
		{
			m_Clamp = new GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers.ToolClampNone(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_Pen()
		{
			m_Pen = new GALDELIO.Pritalio.Machines.Auxiliaries.PenController.Pen_Binary(this);
			return Result.OK;
		}

		public override AxisID ZAxisWithCamera
		{
			get { return AxisID.ZAxis; }
		}

		protected override Result initMachineComponent_ZAxis()
		{
			// Both Z-axis fields get separate ZAxis_None instances, even though ZAxisWithCamera
			// still reports AxisID.ZAxis.
			m_ZAxis = new ZAxis_None(this);
			m_ZAxis1 = new ZAxis_None(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_SpindleMotor()
		{
			m_SpindleMotor = new GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor.SpindleMotor_SMCU4(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_Drilling()
		{
			// The default rotation is derived from SpindleMotorType, so changing that property
			// also changes the drilling default.
			int aDefaultRotation = PritalioUtility.GetDefaultRotationForSpindleType(SpindleMotorType);
			m_Drilling = new GALDELIO.Pritalio.Machines.Auxiliaries.Drilling_SMCU4(this, aDefaultRotation);
			return Result.OK;
		}

		protected override Result initMachineComponent_Connection()
		{
			m_Connection = new GALDELIO.Pritalio.Machines.StateControlling.Connecting.Connection_SMCU3(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_Startup()
		{
			m_Startup = new GALDELIO.Pritalio.Machines.StateControlling.Initializing.Startup_SMCU3(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_DeviceInfo()
		{
			m_DeviceInfo = new GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling.DeviceInfo_SMCU2(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_FlashMemory()
		{
			m_FlashMemory = new GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.FlashMemory_File(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_LifeTimeCounter()
		{
			m_LifeTimeCounter = new GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting.LifeTimeCounter_None(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_CameraLight()
		{
			m_CameraLight = new GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling.CameraLight_None(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_Dispenser()
		{
			m_Dispenser = new GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Dispenser_None(this);
			return Result.OK;
		}

		protected override Result initMachineComponent_ToolBox()
		{
			m_ToolBox = new GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling.ToolBox_NotMovable(this);
			return Result.OK;
		}

		protected override TimeSpan getInitialWarmUpNeededTime()
		{
			// The span is built from 0 hours, 0 minutes and -1 seconds, giving a negative
			// one-second TimeSpan. getDepthLimiterCheckNeededTime returns the same value.
			return new TimeSpan(0, 0, -1);
		}

		protected override TimeSpan getDepthLimiterCheckNeededTime()
		{
			return new TimeSpan(0, 0, -1);
		}
	}
}
