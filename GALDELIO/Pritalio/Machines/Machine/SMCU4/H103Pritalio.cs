/*
 * Adapts the SMCU4 Pritalio base class to the H103 machine. Read-only overrides report its fixed
 * geometry, options, axes and capabilities. Each initMachineComponent_ override creates an H103-
 * or SMCU4-specific component, stores it in the base field and returns OK.
 * initDefaultSettingsForMachine and initDefaultMovementValues_MachineSpecific fill in the default
 * settings and movement values. A timer started by KeepAliveSwitch sends a keep-alive script
 * command to MotionIO at the interval set in the settings. When a milling depth adjustment was
 * aborted, the abort cleanup also lowers Z and removes the tool.
 */
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.Movements;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.StatusLight;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Connecting;
using static GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange;
using GALDELIO.Core.Utility.Maths;
using System;
using System.Collections.Generic;
using System.Timers;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
    /// <summary>
    /// H103 Pritalio with SMCU IV.
    /// </summary>
    public class H103Pritalio : Pritalio_SMCU4
    {
        #region Construction and destruction
        /// <summary>
        /// Constructor
        /// </summary>
        internal H103Pritalio()
            : base()
        {
            // Nothing to be done here.
        }
        #endregion


        #region Machine Overwritable things
        /// <summary>
        /// Get's the Machine type identifier.
        /// </summary>
        public override PritalioTypes MachineType
        { get { return PritalioTypes.H103; } }

        /// <summary>
        /// Constant true, so this machine always reports that it supports standby.
        /// </summary>
        public override bool SupportsStandby
        {
            get
            {
                return true;
            }
        }
       
        /// <summary>
        /// Display name comes from the project resources, not from the connected device.
        /// </summary>
        public override string ShortMachineName
        {
            get
            {
                return Resources.H103_SHORTNAME;
            }
        }

        /// <summary>
        /// The laser option defaults to disabled even though initMachineComponent_LaserBeam still
        /// creates a laser beam object.
        /// </summary>
        public override OptionState DefaultLaserAvailability
        {
            get
            {
                return OptionState.Disabled;
            }
        }
        
        /// <summary>
        /// The camera option defaults to disabled; initMachineComponent_Camera still creates a
        /// Camera_NT.
        /// </summary>
        public override OptionState DefaultCameraAvailability
        {
            get
            {
                return OptionState.Disabled;
            }
        }
      
        /// <summary>
        /// No specific camera type is assumed by default, so the value is UnknownCamera.
        /// </summary>
        public override GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraType DefaultCameraType
        {
            get
            {
                return GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraType.UnknownCamera;
            }
        }
        
        /// <summary>
        /// The camera is tied to the ToolRetract axis, which HasAxis lists as one of the four axes
        /// of this machine.
        /// </summary>
        public override AxisID ZAxisWithCamera
        {
            get
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.ToolRetract;
            }
        }
        
        /// <summary>
        /// Standard position (x/y) of the working area without vacuum plate in [mm].
        /// </summary>
        public static Rect2D DefaultWorkingArea_NoVacuumTable_mm //31,335
        { get { return new Rect2D(31.0, 335.0, 34, 272.0); } }
        
        /// <summary>
        /// Standard position (x/y) of the working area with vacuum plate in [mm].
        /// </summary>
        public static Rect2D DefaultWorkingArea_WithVacuumTable_mm
        { get { return new Rect2D(31.0, 335.0, 34, 272.0); } }
        
        /// <summary>
        /// Fixed packing position in millimetres, given as X 176, Y 170 and Z 0.
        /// </summary>
        public override Point3D PackingPosition_mm
        {
            get { return new Point3D(176, 170, 0); }
        }

        /// <summary>
        /// Only X, Y, Z and ToolRetract exist on this machine; any other AxisID, including a second
        /// Z axis id, returns false.
        /// </summary>
        internal override bool HasAxis(AxisID theAxis)
        {
            switch (theAxis)
            {
                case AxisID.XAxis:
                case AxisID.YAxis:
                case AxisID.ZAxis:
                case AxisID.ToolRetract:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Selects the H103 high-speed spindle type; initMachineComponent_SpindleMotor creates the
        /// matching SpindleMotor_SMCU4_H103.
        /// </summary>
        public override SpindleType SpindleMotorType
        {
            get { return SpindleType.H103_HighSpeed; }
        }
        
        /// <summary>
        /// Mirroring is done along the X axis, and the same axis is reported as InvertedAxis.
        /// </summary>
        public override GALDELIO.CPro2DBase.Machines.Enumerations.MirroringAxisType MirroringAxis
        {
            get { return MirroringAxisType.XAxis; }
        }
       
        /// <summary>
        /// Fixed count of 15 tool positions in the magazine.
        /// </summary>
        public override int MaxToolPositions
        {
            get { return 15; }
        }

        public override AxisID InvertedAxis
        {
            get { return AxisID.XAxis; }
        }
        
        /// <summary>
        /// Tools are exchanged from the side; together with HasAutoToolExchange this enables the
        /// magazine-based switch-off position below.
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange
        {
            get
            {
                return ToolExchangeType.FROMSIDE;
            }
        }
        
        /// <summary>
        /// Gets the depth of the reference hole.
        /// </summary>
        public override double ReferenceHoleDepth_mm
        {
            // Constant depth of 3.0 mm.
            get { return 3.0; }
        }

        /// <summary>
        /// Constant radius of 38.0 mm for the machining head.
        /// </summary>
        public override double HeadRadius_mm
        {
            get { return 38.0; }
        }

        /// <summary>
        /// Always true, which turns on the magazine branch in SafeStateForSwitchingOffPosition.
        /// </summary>
        public override bool HasAutoToolExchange
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the type number which is used for serial number strings (SNR)
        /// </summary>
        public override int TypeNumberForSN
        {
            // Constant 8, used when serial number strings are built for this machine type.
            get { return 8; }
        }

        /// <summary>
        /// Gets True if the machine has seal stripes at the reference hole position, False otherwise.
        /// </summary>
        public override bool HasReferenceHoleStripes
        {
            // Constant true for this machine.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance needs spindle warm up.
        /// </summary>
        public override bool NeedsSpindleWarmUp
        {
            // Constant true, so the warm-up description built in initWarmUpDescription is used.
            get { return true; }
        }

        /// <summary>
        /// The TimeSpan constructor takes days, hours, minutes and seconds, so this returns 92
        /// days.
        /// </summary>
        protected override TimeSpan getInitialWarmUpNeededTime()
        {
            return new TimeSpan(92, 0, 0, 0);
        }

        /// <summary>
        /// This machine reports no dispenser support.
        /// </summary>
        public override bool SupportsDispenser
        {
            get { return false; }
        }

        /// <summary>
        /// With an active tool (id &gt; 0), a magazine holding at least that many entries, and a
        /// non-null entry and position at that index, returns the tool holder's X/Y with Z 0.0 and
        /// a fourth value of 5.0. In every other case it falls back to the pause position X/Y at
        /// the soft frame's ZMax. With the defaults below, that fallback is (350, 340, 43.5, 5.0).
        /// </summary>
        internal override Point4D SafeStateForSwitchingOffPosition
        {
            get
            {
                if (HasAutoToolExchange &&
                    ToolController.ActiveToolId > 0 &&
                    ToolController.ToolHolderMagazine != null &&
                    ToolController.ToolHolderMagazine.Count >= ToolController.ActiveToolId &&
                    ToolController.ToolHolderMagazine[ToolController.ActiveToolId] != null)
                {
                    Point2D position = ToolController.ToolHolderMagazine[ToolController.ActiveToolId].Position;
                    if (position != null)
                    {
                        return new Point4D(position.X, position.Y, 0.0, 5.0);
                    }
                }
                return new Point4D(m_Settings.Dimensions.PausePosition_mm.X, m_Settings.Dimensions.PausePosition_mm.Y, m_Settings.Dimensions.SoftFrame_mm.ZMax, 5.0);
            }
        }
        #endregion


        #region Initialization
        /// <summary>
        /// Checks the type of the connected device.
        /// </summary>
        /// <returns></returns>
        public override Result CheckDeviceType()
        {
            // Accepts only a connected device that describes itself as H103; any other description
            // yields the wrong-device-type result.
            if (m_DeviceInfo.ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.H103)
            {
                return Result.OK;
            }
            return Result.DEVICE_DOWNLOAD_RESULT_WRONG_DEVICE_TYPE;
        }
        
        /// <summary>
        /// Both ref arguments are overwritten whatever their input: the offset is reported as valid
        /// and equal to 0.0 mm.
        /// </summary>
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
        {
            isOffsetValidForThisMachine = true;
            theOffset_mm = 0.0;
        }
        
        /// <summary>
        /// Constant limit of 5.0 mm for 2D material thickness.
        /// </summary>
        public override double MaxMaterialThickness2D_mm
        {
            get { return 5.0; }
        }
        
        /// <summary>
        /// Init the MachineComponent LaserBeam.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_LaserBeam()
        {
            // Creates the laser beam component for this machine, bound to this instance.
            m_Laser = new GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_SpectraVisionExplorer(this);
            return Result.OK;
        }
        
        /// <summary>
        /// Init the MachineComponent DeviceInfo.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_DeviceInfo()
        {
            // Device information is read through the SMCU4 extension board variant.
            // CheckDeviceType reads ConnectedTypeDescription from the object created here.
            m_DeviceInfo = new DeviceInfo_SMCU4_ExtensionBoard(this);
            return Result.OK;
        }
        
        /// <summary>
        /// Init the MachineComponent FlashMemory.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_FlashMemory()
        {
            // Uses the compressed SMCU4 flash memory variant.
            m_FlashMemory = new FlashMemory_SMCU4_Compressed(this);
            return Result.OK;
        }
        
        /// <summary>
        /// Keep-alive timer; null until KeepAliveSwitch(true) runs for the first time.
        /// </summary>
        private System.Timers.Timer m_KAtimer = null;
        
        /// <summary>
        /// Switches the periodic sending of the KeepAlive-Command to the current MotionIO.
        /// </summary>
        /// <param name="theSwitch">True for activation.</param>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        public override Result KeepAliveSwitch(bool theSwitch)
        {
            // Turning it on always disposes any earlier timer first, so repeated activation never
            // leaves two timers sending.
            if (theSwitch)
            {
                if (m_KAtimer != null)
                {
                    m_KAtimer.Dispose();
                }

                m_KAtimer = new System.Timers.Timer();
                // The setting is in seconds and Interval is in milliseconds; the default of 30 s
                // gives 30000 ms. AutoReset stays at its default, so the timer repeats.
                m_KAtimer.Interval = PritalioSettings.KeepAliveSendIntervall_s * 1000;
                // With no SynchronizingObject, System.Timers.Timer raises Elapsed on a thread-pool
                // thread, so sendKeepAlive runs off the caller's thread.
                m_KAtimer.Elapsed += new ElapsedEventHandler(this.sendKeepAlive);
                m_KAtimer.Start();
            }
            else if (m_KAtimer != null)
            {
                // Removing a newly created delegate works because delegate equality compares the
                // target and the method.
                m_KAtimer.Elapsed -= new ElapsedEventHandler(this.sendKeepAlive);
                m_KAtimer.Stop();
                m_KAtimer.Dispose();
            }

            // Returns OK in every case, including switching off when no timer exists.
            return Result.OK;
        }
        
        /// <summary>
        /// sends KeepAlive to StationComm
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sendKeepAlive(object sender, EventArgs e)
        {
            // Formats a script command from a stored string with KeepAliveTime_s as its argument
            // (default 1200) and queues it on MotionIO at each timer tick.
            MotionIO.PutScriptCommand(String.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(119368), PritalioSettings.KeepAliveTime_s));
        }
        
        /// <summary>
        /// Initialize the MachineComponent SpindelMotor.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_SpindleMotor()
        {
            // Creates the H103-specific spindle motor that matches SpindleMotorType.
            m_SpindleMotor = new SpindleMotor_SMCU4_H103(this);
            return Result.OK;
        }
        
        /// <summary>
        /// Inits the machine component cover.
        /// </summary>
        /// <returns></returns>
        protected override Result initMachineComponent_Cover()
        {
            // Creates the SMCU4 cover component with both boolean options set to true.
            m_Cover = new Cover_SMCU4(this, true, true);
            return Result.OK;
        }
        
        /// <summary>
        /// Initializes the warm up description.
        /// </summary>
        protected override void initWarmUpDescription()
        {
            // Builds a fresh list of two key/value pairs and replaces WarmUpDescription as a
            // whole, so no earlier entries are kept.
            List<KeyValuePair<double, double>> newDescription = new List<KeyValuePair<double, double>>();
            newDescription.Add(new KeyValuePair<double, double>(120, 0.5));
            newDescription.Add(new KeyValuePair<double, double>(480, 0.5));
            WarmUpDescription = newDescription;
        }

        /// <summary>
        /// Init the MachineComponent Movement.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_Movement()
        {
            // Movement is handled by the H103 variant of the SMCUIV movement component.
            m_Movement = new Movement_SMCUIV_H103(this);
            return Result.OK;
        }

        /// <summary>
        /// Init the MachineComponent ZAxis.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_ZAxis()
        {
            // Two Z-axis objects are created: m_ZAxis is the generic SMCU4 axis, and m_ZAxis1 is
            // the H103-specific one. executeCleanUpAfterAbortExecution moves m_ZAxis.
            m_ZAxis = new GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes.ZAxis_SMCU4(this);
            m_ZAxis1 = new ZAxis_SMCU4_H103(this);
            return Result.OK;
        }
        
        /// <summary>
        /// Init the MachineComponent AxisRanges.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_AxisRanges()
        {
            // Axis ranges use a fixed extent of X 330, Y 330 and Z 43.5 mm. The Z value matches
            // the soft frame's Z maximum and ToolMagazineMaxChangeHeight_mm.
            m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this, new Point3D(330.0, 330.0, 43.5));
            return Result.OK;
        }
        
        /// <summary>
        /// Init the MachineComponent CameraLight.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_CameraLight()
        {
            // Creates the SMCU4 camera light controller.
            m_CameraLight = new CameraLight_SMCU4(this);
            return Result.OK;
        }

        /// <summary>
        /// Init the MachineComponent ToolClamp.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_ToolClamp()
        {
            // Creates the H103 tool clamp controller.
            m_Clamp = new GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers.ToolClamp_SMCU4_H103(this);
            return Result.OK;
        }

        /// <summary>
        /// Init the MachineComponent StatusLight.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_StatusLight()
        {
            // Creates the H103 status light.
            m_StatusLight = new StatusLight_H103(this);
            return Result.OK;
        }
               
        /// <summary>
        /// Init the MachineComponent Pressure.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_Pressure()
        {
            // Creates the H103 pressure controller; the defaults below set UsePneumaticPressure to
            // true.
            m_Pressure = new GALDELIO.Pritalio.Machines.Auxiliaries.PressureController.Pressure_H103(this);
            return Result.OK;
        }

        /// <summary>
        /// Init the MachineComponent Connection.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_Connection()
        {
            // Uses the SMCU4 connection variant with standby, in line with SupportsStandby
            // returning true.
            m_Connection = new Connection_SMCU4_Standby(this);
            return Result.OK;
        }
        
        /// <summary>
        /// Init the MachineComponent Camera.
        /// </summary>
        /// <returns>return GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
        protected override Result initMachineComponent_Camera()
        {
            // Camera_NT is always created, even though DefaultCameraAvailability is disabled.
            m_Camera = new Camera_NT(this);
            // Settings files written before version 2.30.211 get the camera's default settings
            // reapplied. For example, 2.30.210 is reset, while 2.30.211 and later keep their
            // stored camera settings.
            if (m_Settings.MachineSynchronization.VersionSettingsFileWritten < new Version(2, 30, 211))
            {
                if (m_Camera is Camera_NT)
                {
                    ((Camera_NT)m_Camera).OverwriteWithDefaultSettings();
                }
            }
            // Returns OK whether or not the camera defaults were overwritten.
            return Result.OK;
        }
        #endregion
    
        /// <summary>
        /// Gets the default SoftFrame in [mm].
        /// </summary>
        internal override Rect3D DefaultSoftFrame_mm
        {
            // Same values as the SoftFrame_mm default set in initDefaultSettingsForMachine: X 0 to
            // 352, Y 0 to 340, Z 0 to 43.5.
            get
            {
                return new Rect3D(0, 352, 0, 340, 0, 43.5);
            }
        }

        /// <summary>
        /// Starts from the common set-up steps, then marks ten H103 steps as possible. Only the
        /// seven listed in isSetUpStepNecessaryForMachineType are also necessary.
        /// </summary>
        protected override void initPossibleSetUpSteps()
        {
            // Must run first, because the assignments below add to or override the common entries.
            initCommonSetUpSteps();
            m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = true;
            m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = true;
            m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = true;
            m_PossibleSetUpSteps[SetUpSteps.CheckCameraOffset] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = true;
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibX] = true;
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibY] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachLaserFocusHeight] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachLSCToolSensorPosition] = true;
        }
        
        /// <summary>
        /// Steps that are possible but not listed here, such as AdjustToolClamp, CheckCameraOffset,
        /// TeachLSCToolSensorPosition and the common steps, return false.
        /// </summary>
        protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep)
        {
            switch (theStep)
            {
                case SetUpSteps.SetUpCamera:
                case SetUpSteps.TeachToolHolderPositions:
                case SetUpSteps.CheckToolHolderPositions:
                case SetUpSteps.TeachMillingWidthAdjuster:
                case SetUpSteps.SpindleCalibX:
                case SetUpSteps.SpindleCalibY:
                case SetUpSteps.TeachLaserFocusHeight:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Initialize the default settings for the H103
        /// </summary>
        protected override void initDefaultSettingsForMachine(GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings)
        {
            // A null settings object is left alone, and no defaults are applied.
            if (theSettings == null)
            {
                return;
            }
            // The no-vacuum-table home position is set to (-1,-1,-1) and that working area to an
            // empty rect. The with-vacuum-table values are real, matching IsVacuumTableMounted =
            // true below.
            theSettings.Dimensions.HomePosition_NoVacuumTable_mm = new Point3D(-1, -1, -1);
            theSettings.Dimensions.HomePosition_WithVacuumTable_mm = new Point3D(40.5, 149.5, 0);
            // Resets the synchronization data to 0 with two empty strings; this is the record that
            // initMachineComponent_Camera compares against version 2.30.211.
            theSettings.MachineSynchronization.SetData(0, string.Empty, string.Empty);
            // The magazine change height of 39 mm stays below the maximum of 43.5 mm, which equals
            // the soft frame Z limit.
            theSettings.ToolMagazineChangeHeight_mm = 39;
            theSettings.ToolMagazineMaxChangeHeight_mm = 43.5;
            theSettings.ToolExchangePickUpOffsetForDrillingTools_mm = 1.5;
            theSettings.ToolExchangePickUpOffsetForRefHole_mm = -0.5;
            theSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = 0;
            theSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = -2.5;
            theSettings.ToolExchange_UseAdjustmentForLongTools = true;
            theSettings.TableHeightLevel_mm = 37;
            theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D(0, 0, 0, 0);
            theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D(34, 342, 37, 261);
            theSettings.Dimensions.SinterPlateThickness_mm = 5.0;
            theSettings.Dimensions.VacuumTableBaseThickness_mm = 0;
            // Must agree with DefaultSoftFrame_mm. The switch-off fallback position takes its Z
            // from this ZMax.
            theSettings.Dimensions.SoftFrame_mm = new Rect3D(0, 352, 0, 340, 0, 43.5);
            theSettings.FreeDriveHeight_mm = 2.0;
            theSettings.Dimensions.UnderlayPlateThickness_mm = 2.0;
            theSettings.Material.MaterialThickness_mm = 1.55;
            theSettings.Material.SurfaceThickness_mm = 0.018;
            theSettings.CurrentToolZHub_mm = 1.0;
            theSettings.AdditionalMillDrillThroughDepth_mm = 1.0;
            theSettings.CommandTimeout_ms = 10000;
            // This pause position supplies the X/Y that SafeStateForSwitchingOffPosition uses when
            // no magazine position is available.
            theSettings.Dimensions.PausePosition_mm = new Point3D(350, 340, 0);
            theSettings.MaxRotation_rpm = 100000;
            theSettings.UsePneumaticPressure = true;
            theSettings.IsVacuumTableMounted = true;
            theSettings.Dimensions.MaxZ2_mm = 9;
            // These two values feed KeepAliveSwitch (timer interval) and sendKeepAlive (command
            // argument).
            theSettings.KeepAliveSendIntervall_s = 30;
            theSettings.KeepAliveTime_s = 1200;
            // An existing depth sensor configuration is kept; a new one is created only when it is
            // missing.
            if (theSettings.ToolDepthSensor == null)
            {
                theSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();
            }
            // Default camera teaching position and auto-focus step widths in millimetres.
            theSettings.Camera.DefaultTeachingPosition_mm = new Point2D(177, 153.5);
            theSettings.Camera.AutoFocusRefineInterval_mm = 0.5;
            theSettings.Camera.AutoFocusStartInterval_mm = 0.75;
            theSettings.ToolExchangeSettings.EnableLSC = true;
            theSettings.ToolExchangeSettings.ReferenceAfterToolOperation = true;
        }
        
        /// <summary>
        /// Initialize the default axis movement values for the H103
        /// </summary>
        protected override void initDefaultMovementValues_MachineSpecific()
        {
            // Accelerations are in m/s as the names state; the XY pen-down value (0.4) is lower
            // than the free XY value (1).
            m_DefaultMovementValues.AxisAccelerationXY_m_s = 1;
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.AxisAccelerationXY_PenDownLaser_m_s = 1;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 0.5;
            m_DefaultMovementValues.AxisAccelerationZ2_m_s = 0.02;
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 65;
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 25;
            m_DefaultMovementValues.JumpSpeedZ2_mm_s = 1.5;
            m_DefaultMovementValues.PenDownVelocity_mm_s = 40;
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 65;
            m_DefaultMovementValues.ToolExchangeVelocityXY_mm_s = 20;
            // The Z tool exchange velocity is set to -1, unlike the positive values around it.
            m_DefaultMovementValues.ToolExchangeVelocityZ_mm_s = -1;
            m_DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s = 10;
            // Mirrors ToolExchangeSettings.ReferenceAfterToolOperation, which the settings
            // defaults also set to true.
            m_DefaultMovementValues.ReferenceAfterToolOperation = true;
        }
        
        #region ToolMagazine

        /// <summary>
        /// Without an aborted milling depth adjustment, only the base cleanup runs. After such an
        /// abort, the base cleanup runs first, then Z moves to absolute 0, then the tool is
        /// removed. The chain stops at the first non-OK result and returns it.
        /// </summary>
        protected override Result executeCleanUpAfterAbortExecution()
        {
            if (m_ToolController.MillingDepthAdjuster.AdjustAbortState != GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange.AbortState.Aborted)
            {
                return base.executeCleanUpAfterAbortExecution();
            }
            Result result = base.executeCleanUpAfterAbortExecution();
            if (result == Result.OK)
            {
                // Z is driven to 0 before the tool is removed, and only if the base cleanup
                // succeeded.
                result = m_ZAxis.MoveAbsZ(0);
            }
            if (result == Result.OK)
            {
                // The tool removal result becomes the method's result.
                return m_ToolController.RemoveTool();
            }
            return result;
        }
        #endregion

    }
}
