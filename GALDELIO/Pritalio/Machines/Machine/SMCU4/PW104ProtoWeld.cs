using System;
using System.Timers;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.Movements;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
using GALDELIO.Pritalio.Machines.Auxiliaries.StatusLight;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.StateControlling.Connecting;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4 {

    /// <summary>
    /// Represents PW104 machine and inherits the Pritalio_SMCU4 Machine.
    /// </summary>
    public class PW104ProtoWeld : Pritalio_SMCU4 {

        #region class fields
        private Timer m_KeepAliveTimer;
        private object m_RVLock;
        #endregion

        #region common properties

        /// <summary>
        /// This is the machine type, which uniquely identifies the machine class
        /// </summary>
        public override PritalioTypes MachineType {
            get { return PritalioTypes.PW104; }
        }

        /// <summary>
        /// Warmup needed?
        /// </summary>
        public override bool SupportsStandby {
            get { return true; }
        }

        /// <summary>
        /// Returns the short machine name.
        /// </summary>
        public override string ShortMachineName {
            get { return Properties.Resources.SHORT_NAME_PW104; }
        }

        #endregion

        #region 2DBase interface methods
        /// <summary>Returns the default value for available lasers for current Machine.</summary>
        public override OptionState DefaultLaserAvailability {
            get { return OptionState.Disabled; }
        }

        /// <summary>Returns the default value for available cameras for current Machine.</summary>
        public override OptionState DefaultCameraAvailability {
            get { return OptionState.Disabled; }
        }

        /// <summary>Gets the default camera type of the 2D machine.</summary>
        public override CameraType DefaultCameraType {
            get { return CameraType.WithGap; }
        }
        /// <summary>Returns the default value for millDrill for current Machine.</summary>
        public override OptionState DefaultMillDrillAvailability {
            get { return OptionState.DisabledForever; }
        }

        /// <summary>
        /// Returns the Z-AxisID, that has a Camera mounted, if this machine is capable of using a camera at all.
        /// The default value for this property is AxisID.Invalid to indicate that the machine cannot use a Camera at all.
        /// </summary>
        public override AxisID ZAxisWithCamera {
            get {
                return AxisID.Z;
            }
        }

        /// <summary>
        /// Gets the Default WorkingArea for Machines without Vacuum-Table.
        /// This is equal to the size of the sinter plate
        /// </summary>
        public static new Rect2D DefaultWorkingArea_NoVacuumTable_mm {
            // Declared static and new, this hides the base member rather than overriding it. Code
            // that reads the property through the base type gets the base value, not this one.
            get { return new Rect2D(31, 140, 34, 140); }
        }

        /// <summary>
        /// Gets the default working area for machines with Vacuum-Table.
        /// This is equal to the size of the sinter plate
        /// </summary>
        public static new Rect2D DefaultWorkingArea_WithVacuumTable_mm {
            // This has the same values as the no-vacuum-table area, so both table variants start
            // from the same rectangle.
            get { return new Rect2D(31, 140, 34, 140); }
        }

        /// <summary>Gets the default packing position of the machine.</summary>
        public override Point3D PackingPosition_mm {
            get { return new Point3D(100, 30, 0); }
        }


        /// <summary>
        /// Checks whether the machines supports the specified axis or not.
        /// </summary>
        /// <param name="theAxis">The EAxis to check.</param>
        /// <returns>A bool value representing whether the specified axis is supported or not.</returns>
        internal override bool HasAxis(AxisID theAxis) {
            // Only X, Y and Z count as supported; Z2 and every other axis id return false.
            switch (theAxis) {
                case AxisID.X:
                case AxisID.Y:
                case AxisID.Z:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Gets the type of the spindle motor.
        /// </summary>
        public override SpindleType SpindleMotorType {
            get { return SpindleType.TM40; }
        }

        #endregion

        #region 2D Base - Default settings

        /// <summary>
        /// This is used when the settings defined in the base class do not fit.
        /// Stores the mirroring axis of the machine
        /// </summary>
        public override MirroringAxisType MirroringAxis {
            get { return MirroringAxisType.XY; }
        }

        /// <summary>
        /// this is only used for pens; always use 0 for milling devices
        /// </summary>
        public override int MaxToolPositions {
            get { return 0; }
        }

        /// <summary>
        /// Gets the inverted axis of the machine.
        /// </summary>
        public override AxisID InvertedAxis {
            get { return AxisID.X; }
        }

        /// <summary>
        /// Gets the type of the tool exchange of the machine.
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange {
            get { return ToolExchangeType.NONE; }
        }

        /// <summary>
        /// Gets the reference hole depth (may be overwritten in derived pritalio machine class)
        /// </summary>
        public override double ReferenceHoleDepth_mm {
            get { return 3.0; }
        }
        /// <summary>
        /// Gets the head radius of the machine.
        /// </summary>
        public override double HeadRadius_mm {
            get { return 38; }
        }

        /// <summary>
        /// value that defines whether or not the machine has auto tool exchange options
        /// </summary>
        public override bool HasAutoToolExchange {
            get { return false; }
        }

        /// <summary>
        /// Gets the common machine number for the serial number. Should be unique for each machine. PW104ProtoWeld: 14.
        /// </summary>
        public override int TypeNumberForSN {
            get { return 14; }
        }

        /// <summary>
        /// Do reference hole stripes can be meashured ?
        /// This method is used to support different ways of hole detection.
        /// </summary>
        public override bool HasReferenceHoleStripes {
            get { return false; }
        }

        /// <summary>
        /// This field is used to decide whether the spindle has to be warmed up before drilling. It increases drilling quality.
        /// </summary>
        public override bool NeedsSpindleWarmUp {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// Gets the timespan in seconds until a warm-up is needed for this machine.
        /// </summary>
        /// <returns>The time span</returns>
        protected override TimeSpan getInitialWarmUpNeededTime() {
            // The span is negative (minus one second), unlike a positive delay until warm-up.
            return new TimeSpan(0, 0, -1);
        }

        #region machine methods

        /// <summary>
        /// sends a command to the machine, waits for it to execute and returns the respond given by the machine
        /// </summary>
        /// <param name="aParameterValueId">id of the parameter value to read</param>
        /// <param name="aTrimmedResponse">response without the leading V and the trailing ';'</param>
        /// <returns>execution result</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result ReadMachineParameterValue(int aParameterValueId, out string aTrimmedResponse) {
			Result executeResult = Result.NoError;
			string response = string.Empty;
			Result scriptResult;
			Result isBusy;
			Result tempResult;
			if (m_RVLock == null) {
				m_RVLock = new object();
			}
			// The lock serializes whole command/response exchanges. Without it, two callers could
			// interleave their Q and B commands and each read the other's response.
			lock (m_RVLock) {
				// The out value is set before any early return, so every failure path hands the
				// caller an empty string rather than stale data.
				aTrimmedResponse = string.Empty;
				// run the read command
				executeResult = m_MotionIO.PutScriptCommand(string.Format("Q{0}", aParameterValueId));
				if (executeResult != Result.NoError) {
					return executeResult;
				}
				response = string.Empty;
				// The machine has to finish executing the command before GetScriptResponse is
				// called. Otherwise the read may return nothing or an earlier reply.
				tempResult = SynchronizeMachine();
				if (tempResult != Result.NoError) {
					return tempResult;
				}

				// read the response from the machine
				scriptResult = m_MotionIO.GetScriptResponse(ref response);
				if (scriptResult != Result.NoError) {
					return scriptResult;
				}

				// on this response send the follow-up command and read the response again
				if (response == "OK") {
					isBusy = m_MotionIO.PutScriptCommand(string.Format("B", aParameterValueId));
					if (isBusy != Result.NoError) {
						return isBusy;
					}
					// The same synchronize-then-read order as for the first command applies to the
					// follow-up.
					executeResult = SynchronizeMachine();
					if (executeResult != Result.NoError) {
						return executeResult;
					}
					executeResult = m_MotionIO.GetScriptResponse(ref response);
					if (executeResult != Result.NoError) {
						return executeResult;
					}
				}

				// trim the leading V and the trailing ';' and hand the rest over to the caller
				aTrimmedResponse = response.TrimStart(null).TrimStart(new char[] { 'V', 'v' }).TrimEnd(null).TrimEnd(new char[] { ';' });
				return Result.NoError;
			}
        }
        #region Properties

        /// <summary>
        /// Returns if the machine supports a dispenser
        /// The default is false.
        /// </summary>
        public override bool SupportsDispenser {
            get {
                return false;
            }
        }


        /// <summary>
        /// Gets the value whether this machine supports current based auto focus teaching.
        /// </summary>
        public override bool SupportsAutoFocus {
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets the position for the machine used when switching off
        /// </summary>
        internal override Point4D SafeStateForSwitchingOffPosition {
            // Z is taken from the soft frame's top, so the head is raised to the highest allowed
            // height at the pause XY position. With the defaults set below, that is (100, 100,
            // 43.5).
            get { return new Point4D(m_Settings.Dimensions.PausePosition_mm.X, m_Settings.Dimensions.PausePosition_mm.Y, m_Settings.Dimensions.SoftFrame_mm.ZMax); }
        }
        #endregion
        /// <summary>
        /// checks whether the machine is a PW104
        /// </summary>
        /// <returns>result of the check</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result CheckDeviceType() {
            // Only an exact match with the PW104 description is accepted; any other connected type
            // yields DeviceNotPW104.
            if (this.m_DeviceInfo.ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.PW104)
            {
                return Result.NoError;
            } else {
                return Result.DeviceNotPW104;
            }
        }

        /// <summary>
        /// stub for getting the Offset information that center where the tool should be replaced.
        /// </summary>
        /// <param name="isOffsetValidForThisMachine">return: the offset valid for machine?</param>
        /// <param name="theOffset_mm">return: the offset in mm</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm) {
            // The offset is always reported as valid with a value of 0, whatever the connected
            // hardware.
            isOffsetValidForThisMachine = true;
            theOffset_mm = 0;
        }

        #endregion

        #region init Machine Components
        /// <summary>
        /// Initializes all the required machine components.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_LaserBeam() {
            m_Laser = new Beam_DILAS(this);

            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_DeviceInfo() {
            m_DeviceInfo = new DeviceInfo_SMCU4_ExtensionBoard(this);
            return Result.NoError;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Pen() {
            m_Pen = new Pen_SMCU4_PW104(this);

            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_FlashMemory() {
            m_FlashMemory = new Pritalio.Machines.Auxiliaries.FlashStorage.FlashMemory_SMCU4_Compressed(this);
            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Drilling() {
            m_Drilling = new Drilling_Laser_SMCU4(this, -1L);

            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_SpindleMotor() {
            m_SpindleMotor = new SpindleMotorSMCU4_None(this);
            return Result.NoError;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result KeepAliveSwitch(bool theSwitch) {
            // Any existing timer is disposed before a new one is created. Switching on twice
            // therefore leaves only one timer sending keep-alives, not two.
            if (theSwitch) {
                if (m_KeepAliveTimer != null) {
                    m_KeepAliveTimer.Dispose();
                }
                m_KeepAliveTimer = new System.Timers.Timer();
                m_KeepAliveTimer.Elapsed += new ElapsedEventHandler(sendKeepAlive);
                // With the default KeepAliveSendIntervall_s of 30, the interval is 30000 ms.
                m_KeepAliveTimer.Interval = PritalioSettings.KeepAliveSendIntervall_s * 1000; // factor 1000 because the keep alive interval is set in seconds but the Interval setter only accepts milliseconds
                m_KeepAliveTimer.Start();
            } else {
                if (m_KeepAliveTimer != null) {
                    m_KeepAliveTimer.Stop();
                    // A new delegate for the same instance method compares equal, so this removes
                    // the handler added when the timer was started.
                    m_KeepAliveTimer.Elapsed -= new ElapsedEventHandler(sendKeepAlive);
                    m_KeepAliveTimer.Dispose();
                }
            }
            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void sendKeepAlive(object sender, EventArgs e) {
            // With the default KeepAliveTime_s of 1200, this sends "I1200". At the default 30 s
            // interval, that is 40 sends within one 1200 s window.
            MotionIO.PutScriptCommand(string.Format("I{0}", PritalioSettings.KeepAliveTime_s));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Cover() {
            m_Cover = new Cover_SMCU4(this, true, true);
            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Movement() {
            m_Movement = new Movement_SMCUIV_H103(this, new Rect2D(20, 180, 60, 240));

            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_ZAxis() {
            // The main Z axis component is bound to AxisID.Z. The second Z axis is a ZAxis_None,
            // so this machine has only one working Z axis component.
            m_ZAxis = new ZAxis_SMCU4(this, AxisID.Z);
            m_ZAxis1 = new ZAxis_None(this);
            return Result.NoError;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_AxisRanges() {
            // The Z extent of 43.5 agrees with the soft frame's Z maximum. Changing one without
            // the other leaves the soft frame and the axis ranges disagreeing.
            m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this, new Point3D(330, 330, 43.5));
            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_CameraLight() {
            m_CameraLight = new CameraLight_SMCU4(this);
            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_ToolClamp() {
            m_Clamp = new ToolClampNone(this);
            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_StatusLight() {
            m_StatusLight = new StatusLight_H103(this);
            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Pressure() {
            m_Pressure = new Pressure_H103(this);
            return Result.NoError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Connection() {
            m_Connection = new Connection_SMCU4_ProtoWeld(this);
            return Result.NoError;
        }
        #endregion

        #region pritalio machine methods

        internal override Rect3D DefaultSoftFrame_mm {
            // The Z range of 0 to 43.5 matches the Z limit passed to the axis ranges and the Z
            // range of the default SoftFrame_mm in the settings.
            get { return new Rect3D(0, 150, 0, 150, 0, 43.5); }
        }

        #region Calibration

        /// <summary>
        /// Sets up the possible machine setup steps.
        /// </summary>
        protected override void initPossibleSetUpSteps() {
            // The common steps must be set first, because the assignments below override entries
            // they may have set. Reversing the order would lose these machine-specific values.
            initCommonSetUpSteps();
            m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = false;
            m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = false;
            m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = false;
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibX] = true;
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibY] = true;
            m_PossibleSetUpSteps[SetUpSteps.CheckLaserOffset] = true;
            m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = true;
            // CheckCameraOffset is enabled as possible here, but
            // isSetUpStepNecessaryForMachineType returns false for it. It can be offered but is
            // not required.
            m_PossibleSetUpSteps[SetUpSteps.CheckCameraOffset] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = false;
            m_PossibleSetUpSteps[SetUpSteps.TeachLaserPowerMap] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachLaserFocusHeight] = true;
        }

        /// <summary>
        /// Is a setup step for the machine type necessary?
        /// </summary>
        /// <param name="theStep">The step to check</param>
        /// <returns>True if the step is necessary, false if the step is not for this type of machine</returns>
        protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep) {
            // Only the steps listed with true are required for this machine type. Every other
            // step, including any step added later, falls to false.
            switch (theStep) {
                case SetUpSteps.SpindleCalibX:
                case SetUpSteps.SpindleCalibY:
                case SetUpSteps.CheckLaserOffset:
                case SetUpSteps.SetUpCamera:
                case SetUpSteps.TeachLaserPowerMap:
                case SetUpSteps.TeachLaserFocusHeight:
                    return true;

                case SetUpSteps.CheckCameraOffset:
                    return false;

                default:
                    return false;
            }
        }

        #endregion

        #region settings management

        /// <summary>
        /// Sets the default settings for this type of machine-
        /// </summary>
        /// <param name="theSettings">The settings to change</param>
        protected override void initDefaultSettingsForMachine(Settings theSettings) {
            // A null settings object is ignored silently and nothing is initialized.
            if (null != theSettings) {

                theSettings.TableHeightLevel_mm = 37;

                // Both table variants get the same working area, 103.35 mm in X (4.825 to 108.175)
                // and 104.3 mm in Y (3.5 to 107.8).
                theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D(4.825, 108.175, 3.5, 107.8);
                theSettings.Dimensions.HomePosition_NoVacuumTable_mm = new Point3D(-1, -1, -1);
                theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D(4.825, 108.175, 3.5, 107.8);
                theSettings.Dimensions.PausePosition_mm = new Point3D(100, 100, 0);

                theSettings.Dimensions.SinterPlateThickness_mm = 5;

                theSettings.Dimensions.HomePosition_WithVacuumTable_mm = new Point3D(40.5, 154, 0);
                theSettings.Material.MaterialThickness_mm = 1.55;
                theSettings.Dimensions.VacuumTableBaseThickness_mm = 0;
                theSettings.CommandTimeout_ms = 10000;
                // The default soft frame allows 110 mm in X and 271 mm in Y. That is different
                // from the 150 by 150 DefaultSoftFrame_mm, while both share the 43.5 Z limit.
                theSettings.Dimensions.SoftFrame_mm = new Rect3D(0, 110, 0, 271, 0, 43.5);
                theSettings.MachineSynchronization.SetData(0, "", "");
                theSettings.CurrentToolZHub_mm = 1;
                theSettings.Dimensions.UnderlayPlateThickness_mm = 2;
                theSettings.Material.SurfaceThickness_mm = 0.018;
                theSettings.UsePneumaticPressure = true;
                // The send interval must stay well below KeepAliveTime_s. Otherwise the keep-alive
                // window could lapse between two sends of sendKeepAlive.
                theSettings.KeepAliveSendIntervall_s = 30;
                theSettings.KeepAliveTime_s = 1200;
                theSettings.Camera.DefaultTeachingPosition_mm = new Point2D(70, 70);
                theSettings.IsVacuumTableMounted = true;
                theSettings.FreeDriveHeight_mm = 2.0;
            }
        }


        #endregion

        #region MovementValues

        /// <summary>
        /// Initializes the default movement values, that are machine specific.
        /// </summary>
        protected override void initDefaultMovementValues_MachineSpecific() {
            // These values only fill the machine-specific defaults; the units are those in each
            // property name. AxisAccelerationXY_PenDown_m_s, at 0.4, is lower than the free-move
            // value of 1.
            m_DefaultMovementValues.AxisAccelerationXY_m_s = 1;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 1;
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 60;
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 40;
            m_DefaultMovementValues.PenDownVelocity_mm_s = 40;
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 100;
            m_DefaultMovementValues.ToolExchangeVelocityXY_mm_s = 60;
            // This is the only negative movement value here, unlike the positive velocities around
            // it.
            m_DefaultMovementValues.ToolExchangeVelocityZ_mm_s = -1;
            m_DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s = 10;
            m_DefaultMovementValues.JumpSpeedXYService_mm_s = 33;
        }

        #endregion

        #endregion
    }
}
