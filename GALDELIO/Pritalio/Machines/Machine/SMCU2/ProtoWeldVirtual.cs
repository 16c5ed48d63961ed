/*
 * Sets up a fully emulated machine variant by overriding the hooks of S62Pritalio. Fixed-value
 * properties report its capabilities: three axes (X, Y, Z_SPINDLE), spindle warm-up, mill/drill
 * available, camera and laser off by default, no dispenser and no tool exchange. Each
 * initMachineComponent_* hook fills one component field with a placeholder ("None") or emulating
 * implementation and returns NO_ERROR. The remaining hooks fill in the warm-up table, default
 * settings, set-up steps and movement limits. The laser hook and initDefaultSettingsForMachine
 * both write the pause position, so the call order decides which value is kept.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
    /// <summary>
    /// Description for ProtoWeldVirtual (Fully emulated MKV)
    /// </summary>
    public class ProtoWeldVirtual : S62Pritalio
    {
        /// <summary>
        /// The constructor is internal, so instances can only be created inside this assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ProtoWeldVirtual()
        {
        }

        /// <summary>
        /// Returning true means the warm-up list built in initWarmUpDescription applies to this
        /// machine.
        /// </summary>
        public override bool NeedsSpindleWarmUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The camera height is tied to Z_SPINDLE, the only Z axis that HasAxis accepts; the second
        /// Z slot holds ZAxis_None.
        /// </summary>
        public override AxisID ZAxisWithCamera
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AxisID.Z_SPINDLE;
            }
        }

        /// <summary>
        /// Exactly three axes are accepted. Every other AxisID, including any additional Z axis,
        /// falls to the default branch and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool HasAxis(AxisID theAxis)
        {
            switch (theAxis)
            {
                case AxisID.Y:
                case AxisID.X:
                case AxisID.Z_SPINDLE:
                    {
                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }

        public override OptionState DefaultMillDrillAvailability
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OptionState.AVAILABLE;
            }
        }

        #region Methods and properties for the machine components

        /// <summary>
        /// Initializes the z-axes for the given machine
        /// </summary>
        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_ZAxis()
        {
            // pritalio z-axis
            m_ZAxis = new GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes.ZAxis_SMCU4(this);
            // camera z-axis, not available
            m_ZAxis1 = new GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes.ZAxis_None(this);
            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        /// <summary>
        /// Initializes the spindle motor for the given machine
        /// </summary>
        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_SpindleMotor()
        {
            m_SpindleMotor = new SpindleMotorSMCU4_None(this);

            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_Drilling()
        {
            m_Drilling = new Drilling_Laser_SMCU4(this, -1L);

            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_LaserBeam()
        {
            m_Laser = new Beam_DILAS_Dummy(this);
            // Overwrites only X and Y of the existing pause position with the soft frame's XMax
            // and YMax; Z is unchanged. This needs PritalioSettings.Dimensions to be populated
            // already. initDefaultSettingsForMachine assigns a new pause position of (100, 100,
            // 0), so whichever of the two runs last decides the value.
            PritalioSettings.Dimensions.PausePosition_mm.X = PritalioSettings.Dimensions.SoftFrame_mm.XMax;
            PritalioSettings.Dimensions.PausePosition_mm.Y = PritalioSettings.Dimensions.SoftFrame_mm.YMax;
            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_Pen()
        {
            m_Pen = new Pen_SMCU4_PW104(this);

            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        public override SpindleType SpindleMotorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return SpindleType.SpindleMCP;
            }
        }

        /// <summary>
        /// Builds a fresh list on every call and replaces WarmUpDescription with it. The list holds
        /// one pair, (10.0, 0.5). Further pairs would be kept in the order they are added.
        /// </summary>
        protected override void initWarmUpDescription()
        {
            // warm up this type:
            List<KeyValuePair<double, double>> BoardWarmUp;
            BoardWarmUp = new List<KeyValuePair<double, double>>();
            BoardWarmUp.Add(new KeyValuePair<double, double>(10.0, 0.5));

            WarmUpDescription = BoardWarmUp;
        }
        #endregion

        public override GALDELIO.Pritalio.Machines.PritalioTypes MachineType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return PritalioTypes.VIRTUALPROTOWELD;
            }
        }

        /// <summary>
        /// MachineTypeDescription below gives a longer label, but it is internal and not an
        /// override, so only code in this assembly can read it.
        /// </summary>
        public override string ShortMachineName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "PPW";
            }
        }

        internal string MachineTypeDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "ProtoWeld V";
            }
        }

        public override bool RequiresCalibrationWithKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        #region Default Settings

        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_ToolClamp()
        {
            // protoweld V
            m_Clamp = new ToolClampNone(this);
            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        /// <summary>
        /// The NONE exchange type matches the ToolClampNone set just above and the MaxToolPositions
        /// value of 0.
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ToolExchangeType.NONE;
            }
        }

        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_FlashMemory()
        {
            m_FlashMemory = new FlashMemory_File(this);
            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        protected override string getConfigPath()
        {
            // "\\\\?\\" is the C# literal for the Windows extended-length path prefix \\?\. That
            // prefix lets Win32 file APIs accept paths longer than MAX_PATH and turns off path
            // normalization, so the rest of the path must be absolute.
            string ret = "\\\\?\\";

            // ret is passed by ref, so the returned path is whatever AddPathInformation leaves in
            // it after combining it with m_SmcuConfigurationDataPath.
            AddPathInformation(ref ret, m_SmcuConfigurationDataPath);

            return ret;
        }

        protected override void initDefaultSettingsForMachine(GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings)
        {
            // The base defaults are applied first so that every assignment below overrides them.
            // Moving this call to the end would let the base values win.
            base.initDefaultSettingsForMachine(theSettings);

            // ports / connection
            theSettings.ConnectionInfo = new GALDELIO.Pritalio.Machines.Common.ConnectionDescription(ConnectionType.VIRTUAL, 0);

            // calibration
            theSettings.Calibration.UseCalibrationFromFile = false;

            // laser
            theSettings.Laser.OffsetXY_mm = (new Point2D(0, 0));

            // offset correction machines
            theSettings.Dimensions.HomePosition_NoVacuumTable_mm = new Point3D(0, 0, 0);
            // Both home positions are the origin, so whether the vacuum table is mounted makes no
            // difference to homing.
            theSettings.Dimensions.HomePosition_WithVacuumTable_mm = new Point3D(0, 0, 0);

            // Machine Synchronization data
            theSettings.MachineSynchronization.SetData(0, string.Empty, string.Empty);

            // All pritalio machines are equipped with table
            theSettings.TableHeightLevel_mm = 37;

            // machine dimensions
            theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D(4.825, 108.175, 3.5, 107.8);
            // Both working areas are identical. If the arguments are min/max pairs, the area is
            // 108.175 − 4.825 = 103.35 mm by 107.8 − 3.5 = 104.3 mm whether or not the vacuum
            // table is mounted.
            theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D(4.825, 108.175, 3.5, 107.8);

            theSettings.Dimensions.SinterPlateThickness_mm = 5;

            theSettings.Dimensions.VacuumTableBaseThickness_mm = 0;

            theSettings.Dimensions.SoftFrame_mm = new Rect3D(0.0, 110.0, 0.0, 271.0, 0.0, 43.5);

            theSettings.FreeDriveHeight_mm = 2.0;

            theSettings.Dimensions.UnderlayPlateThickness_mm = 2.000;

            // Material data
            theSettings.Material.MaterialThickness_mm = 1.55;
            // These values are the default material: a 1.55 mm board with a 0.018 mm surface
            // layer.
            theSettings.Material.SurfaceThickness_mm = 0.018;

            theSettings.CurrentToolZHub_mm = 1;

            // 10000 ms gives each command a 10 second timeout.
            theSettings.CommandTimeout_ms = 10000;

            // This value can be replaced later by the soft-frame maximum set in
            // initMachineComponent_LaserBeam.
            theSettings.Dimensions.PausePosition_mm = new Point3D(100.0, 100.0, 0.0);
            theSettings.UsePneumaticPressure = true;

            theSettings.IsVacuumTableMounted = true;

            theSettings.KeepAliveSendIntervall_s = 30;
            // With a 30 s send interval, the 1200 s keep-alive time spans 1200 / 30 = 40
            // intervals.
            theSettings.KeepAliveTime_s = 1200;

            // camera settings
            theSettings.Camera.DefaultTeachingPosition_mm = new Point2D(70, 70);
        }

        #endregion Default Settings

        public override OptionState DefaultCameraAvailability
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OptionState.NOT_AVAILABLE;
            }
        }

        public override OptionState DefaultLaserAvailability
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OptionState.NOT_AVAILABLE;
            }
        }

        public override bool SupportsDispenser
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        protected override void initPossibleSetUpSteps()
        {
            // The base steps are applied first; the loop then sets every SetUpSteps value to true,
            // overriding any false set by the base. An enum member added later is enabled
            // automatically.
            base.initPossibleSetUpSteps();

            foreach (SetUpSteps key in Enum.GetValues(typeof(SetUpSteps)))
            {
                // Indexer assignment writes a key whether or not it already exists, so values
                // seeded by the base are overwritten rather than duplicated.
                m_PossibleSetUpSteps[key] = true;
            }
        }

        public override MirroringAxisType MirroringAxis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return MirroringAxisType.XY;
            }
        }

        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_Cover()
        {
            m_Cover = new GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches.Cover_None(this, true);
            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_CameraLight()
        {
            m_CameraLight = new CameraLight_SMCU4(this);
            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        /// <summary>
        /// Zero tool positions is consistent with the NONE tool exchange type and the empty clamp.
        /// </summary>
        public override int MaxToolPositions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        protected override Core.Client.IContracts.Enumerations.Result initMachineComponent_Dispenser()
        {
            m_Dispenser = new Dispenser_None(this);
            return Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        protected override void initDefaultMovementValues()
        {
            // A new object is created on every call, so values from any earlier call are discarded
            // instead of merged.
            m_DefaultMovementValues = new DefaultMovementValues();
            // Accelerations are in m/s² while velocities below are in mm/s. For example, 50.0 m/s²
            // is 50000 mm/s².
            m_DefaultMovementValues.MaxAccelerationXY_m_s_s = 50.0;
            m_DefaultMovementValues.MaxAccelerationZ_m_s_s = 50.0;
            // The XY maximum velocity of 105 mm/s equals JumpSpeedXY_mm_s below, so jumps run at
            // the top XY speed.
            m_DefaultMovementValues.MaxVelocityXY_mm_s = 105;
            m_DefaultMovementValues.MaxVelocityZ_mm_s = 100;

            m_DefaultMovementValues.MinAccelerationXY_m_s_s = 0.01;
            m_DefaultMovementValues.MinAccelerationZ_m_s_s = 0.01;
            m_DefaultMovementValues.MinVelocityXY_mm_s = 0.01;
            m_DefaultMovementValues.MinVelocityZ_mm_s = 0.1;

            m_DefaultMovementValues.AxisAccelerationXY_m_s = 1.0;
            // With the pen down, XY acceleration is lowered from 1.0 to 0.4.
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 1.0;

            m_DefaultMovementValues.JumpSpeedXY_mm_s = 105;
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 40;

            m_DefaultMovementValues.PenDownVelocity_mm_s = 40;
            // The pen moves down in Z at 40 mm/s and travels along its trajectory at 100 mm/s,
            // just under the 105 mm/s XY maximum.
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 100;

            m_DefaultMovementValues.ToolExchangeVelocityXY_mm_s = 80.0;
            m_DefaultMovementValues.ToolExchangeVelocityZ_mm_s = -1;

            m_DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s = 10;
        }
    }
}
