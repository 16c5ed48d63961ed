using System;
using System.Collections.Generic;

using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;

using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
    /// <summary>
    /// Class for the Virtual Pritalio S62 in the Hardware configuration 4 (S62 with SMCU4, Camera incl. lights, laser, H103 cooling)
    /// </summary>
    public class S62PritalioVirtual : S62Pritalio
    {
        /// <summary>
        /// Set by the constructor (the laser variant of the virtual S62). Every
        /// laser-dependent branch below (Z3 axis, H103 Z axis, laser beam, spindle type, laser
        /// availability) reads it and must stay consistent with the others.
        /// </summary>
        private bool m_isLaserSupported;

        /// <summary>
        /// Constructor
        /// </summary>
        internal S62PritalioVirtual() : base()
        {
        }

        internal S62PritalioVirtual(bool isLaserSupported) : base()
        {
            m_isLaserSupported = isLaserSupported;
        }

        #region Machine Specific General Settings

        /// <summary>
        /// Specifies whether the virtual Pritalio supports the use of an external settings file
        /// </summary>
        public override bool SupportsUsingExternalSettingsFile
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether the machine needs warmup or not
        /// </summary>
        public override bool NeedsSpindleWarmUp
        {
            get { return true; }
        }

        /// <summary>
        /// ZAxis where camera is listening to
        /// </summary>
        public override AxisID ZAxisWithCamera
        {
            get
            {
                // Must agree with HasAxis and initMachineComponent_ZAxis: when the laser is
                // supported the camera follows Z3, which only exists in that case.
                if (m_isLaserSupported)
                {
                    return AxisID.Z3;
                }
                else
                {
                    return AxisID.Z2;
                }
            }
        }

        /// <summary>
        /// Test function to see, if certain axes are supported on this machine.
        /// </summary>
        /// <param name="theAxis">axis to check for existence on this machine</param>
        /// <returns><c>true</c>, when machine has axis</returns>
        internal override bool HasAxis(AxisID theAxis)
        {
            switch (theAxis)
            {
                case AxisID.X:
                case AxisID.Y:
                case AxisID.Z2:
                    return true;

                // Z3 exists only with the laser option, matching the ZAxis_SMCU4_H103 created for
                // m_ZAxis1; otherwise m_ZAxis1 is ZAxis_None and Z3 must report as absent.
                case AxisID.Z3:
                    return m_isLaserSupported;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Initializes the Z axis of the Pritalio.
        /// </summary>
        /// <returns>Result of the operation.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_ZAxis()
        {
            // m_ZAxis is always the HX60 axis. Only m_ZAxis1 depends on the laser option, and it
            // is never left null: without the laser it gets a ZAxis_None placeholder.
            m_ZAxis = new ZAxis_SMCU2_HX60_S(this);
            if (m_isLaserSupported)
            {
                m_ZAxis1 = new ZAxis_SMCU4_H103(this);
            }
            else
            {
                m_ZAxis1 = new GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes.ZAxis_None(this);
            }
            return Result.NoError;
        }

        /// <summary>
        /// Initializes the Laser Beam of the machine.
        /// </summary>
        /// <returns>Result of the operation.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_LaserBeam()
        {
            // Without the laser, m_Laser is a Beam_None placeholder (as the machines without laser
            // hold) and the pause position is left at whatever the settings already hold.
            m_Laser = new GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam.Beam_None();
            if (m_isLaserSupported)
            {
                m_Laser = new Beam_Dummy(this);
                // The pause position is moved to the far corner of the soft frame, i.e. (XMax,
                // YMax). This writes into the shared PritalioSettings, so it relies on
                // SoftFrame_mm already being set up before this component is initialized.
                PritalioSettings.Dimensions.PausePosition_mm.X = PritalioSettings.Dimensions.SoftFrame_mm.XMax;
                PritalioSettings.Dimensions.PausePosition_mm.Y = PritalioSettings.Dimensions.SoftFrame_mm.YMax;
            }
            return Result.NoError;
        }

        /// <summary>
        /// Initializes the Flash Memory of the machine.
        /// </summary>
        /// <returns>Result of the operation.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_FlashMemory()
        {
            m_FlashMemory = new FlashMemory_None(this);
            return Result.NoError;
        }

        /// <summary>
        /// Returns the type of the spindle motor (e.g. trinamic, dc, ...)
        /// </summary>
        public override SpindleType SpindleMotorType
        {
            get
            {
                if (m_isLaserSupported)
                {
                    return SpindleType.LMD_IHPRB_150;
                }

                return base.SpindleMotorType;
            }
        }

        /// <summary>
        /// Allocates and fills the WarmUpDescription-Object.
        /// </summary>
        protected override void initWarmUpDescription()
        {
            List<KeyValuePair<double, double>> result;

            result = new List<KeyValuePair<double, double>>();

            // A single warm-up stage. Each pair is (key, value) as consumed by the warm-up logic;
            // here 10.0 and 0.5. Adding entries adds stages.
            result.Add(new KeyValuePair<double, double>(10.0, 0.5));

            WarmUpDescription = result;
        }

        /// <summary>
        /// Returns the inital warm up needed time for this machine type.
        /// </summary>
        /// <returns></returns>
        protected override TimeSpan getInitialWarmUpNeededTime()
        {
            // 92 days (days, hours, minutes, seconds).
            return new TimeSpan(92, 0, 0, 0);
        }

        /// <summary>
        /// Return the machineType
        /// </summary>
        public override PritalioTypes MachineType
        {
            get
            {
                return PritalioTypes.VIRTUAL;
            }
        }

        /// <summary>
        /// Return the short machine name.
        /// </summary>
        public override string ShortMachineName
        {
            get
            {
                return "VIRTUAL";
            }
        }

        /// <summary>
        /// Return the type description of the machine type
        /// </summary>
        internal string MachineTypeDescription
        {
            get
            {
                return "VIRTUAL";
            }
        }

        /// <summary>
        /// Indicates whether this machine will be offset calibrated with the Key
        /// </summary>
        public override bool RequiresCalibrationWithKey
        {
            get
            {
                // The S62 and later with camera can be calibrated with an integrated needle.
                return false;
            }
        }
        #endregion

        #region Initializing

        /// <summary>
        /// initializes the MachineComponent ToolClamp
        /// </summary>
        /// <returns>Result: no error | not supported | communication error |  firmware error</returns>
        protected override Result initMachineComponent_ToolClamp()
        {
            // Uses the virtual clamp, so no hardware communication errors can occur and the result
            // is always NoError.
            m_Clamp = new ToolClamp_S62VIRTUAL(this);
            return Result.NoError;
        }

        /// <summary>
        /// Gets the Type of the Tool Exchange for the Pritalio Machine.
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange
        {
            get
            {
                return ToolExchangeType.FROMSIDE;
            }
        }

        #endregion

        #region Initializing Machine Settings
        /// <summary>
        /// Build the config path string
        /// </summary>
        /// <returns>the build string</returns>
        protected override string getConfigPath()
        {
            String theConfigFilePath;
            // The path is built from the fixed name "VIRTUAL" combined with the SMCU configuration
            // data path.
            theConfigFilePath = @"VIRTUAL";

            AddPathInformation(ref theConfigFilePath, m_SmcuConfigurationDataPath);

            return theConfigFilePath;
        }

        /// <summary>
        /// Initializes the default settings for this Machine.
        /// </summary>
        /// <param name="theSettings">The machine settings for the machine to initialize.</param>
        protected override void initDefaultSettingsForMachine (Settings theSettings)
        {
            // The base defaults are applied first, so the two assignments below override them and
            // must stay after this call.
            base.initDefaultSettingsForMachine(theSettings);

            // The second argument is 0 for the virtual connection type.
            theSettings.ConnectionInfo = new ConnectionDescription(ConnectionType.VIRTUAL, 0);
            // The calibration from file is never read for this machine, so it runs on default
            // calibration values.
            theSettings.Calibration.UseCalibrationFromFile = false;
        }

        /// <summary>
        /// Describes the default state for camera availability.
        /// </summary>
        public override GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState DefaultCameraAvailability
        {
            get
            {
                return OptionState.Included;
            }
        }

        /// <summary>
        /// Describes the default state for laser availability.
        /// </summary>
        public override GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState DefaultLaserAvailability
        {
            get
            {
                if (m_isLaserSupported)
                {
                    return OptionState.Optional;
                }
                else
                {
                    return base.DefaultLaserAvailability;
                }
            }
        }

        /// <summary>
        /// Indicates whether this machine supports a dispenser.
        /// </summary>
        public override bool SupportsDispenser
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Indicates whether this machine supports auto focus.
        /// </summary>
        public override bool SupportsAutoFocus
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        ///  Axis along which the machine mirrors
        /// </summary>
        public override MirroringAxisType MirroringAxis
        {
            get
            {
                return MirroringAxisType.NoAxis;
            }
        }

        /// <summary>
        /// Describes all the setup steps that this machine allows. All steps that a machine does not allow need to be removed.
        /// </summary>
        protected override void initPossibleSetUpSteps()
        {
            // The base list is built first and then every SetUpSteps value is set to true. Any
            // step the base disallowed is re-enabled, so this machine allows all steps, including
            // ones added to the enum later.
            base.initPossibleSetUpSteps();

            foreach (SetUpSteps currentStep in Enum.GetValues(typeof(SetUpSteps)))
            {
                m_PossibleSetUpSteps[currentStep] = true;
            }
        }

        #endregion

        #region Initializing MachineComponents
        /// <summary>
        /// Initializes the Machine Component Cover
        /// </summary>
        /// <returns> (Success | NotSupported | Fail) </returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_Cover()
        {
            // The second constructor argument is true for this coverless virtual machine.
            m_Cover = new Cover_None(this, true);
            return Result.NoError;
        }

        /// <summary>
        /// Initializes the Machine Component Camera
        /// </summary>
        /// <returns> (Success | NotSupported | Fail) </returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_Camera()
        { 
            m_Camera = new Camera_NT(this);
            // Settings files written by a version older than 2.30.81 get the camera defaults
            // forced over whatever they hold; files at or above that version keep their stored
            // camera values. Raising this threshold resets the camera on every machine whose file
            // predates it.
            if (m_Settings.MachineSynchronization.VersionSettingsFileWritten < new Version(2, 30, 81))
            {
                (m_Camera as Camera_NT).OverwriteWithDefaultSettings();
            }
            return Result.NoError;
        }


        /// <summary>
        /// Initializes the Machine Component CameraLight
        /// </summary>
        /// <returns> (Success | NotSupported | Fail) </returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_CameraLight()
        {
            m_CameraLight = new CameraLight_SMCU4(this);
            return Result.NoError;
        }

        /// <summary>
        /// Returns maximal tool positions of this plottermachine
        /// </summary>
        public override int MaxToolPositions
        {
            get
            {
                // Should stay consistent with the tool positions the virtual clamp handles.
                return 15;
            }
        }

        protected override Result initMachineComponent_Dispenser()
        {
            m_Dispenser = new Dispenser_Virtual(this);
            return Result.NoError;
        }

        /// <summary>
        /// Returns a time span until when the depth limiter should have been checked.
        /// </summary>
        protected override TimeSpan getDepthLimiterCheckNeededTime()
        {
            // 7000 days, about 19 years, so the depth-limiter check effectively never falls due.
            return new TimeSpan(7000, 0, 0, 0);
        }
        #endregion

        #region Initializing DefaultValues

        /// <summary>
        /// Sets the DefaultMovementValues
        /// </summary>
        protected override void initDefaultMovementValues()
        {
            m_DefaultMovementValues = new DefaultMovementValues();

            // Accelerations are in m/s², velocities in mm/s. Each maximum must stay at or above
            // its matching minimum: for example XY ranges from 0.01 to 105 mm/s, while Z velocity
            // ranges from 0.1 to 100 mm/s.
            m_DefaultMovementValues.MaxAccelerationXY_m_s_s = 50;
            m_DefaultMovementValues.MaxAccelerationZ_m_s_s = 50;
            m_DefaultMovementValues.MaxVelocityXY_mm_s = 105;
            m_DefaultMovementValues.MaxVelocityZ_mm_s = 100;
            m_DefaultMovementValues.MinAccelerationXY_m_s_s = 0.01;
            m_DefaultMovementValues.MinAccelerationZ_m_s_s = 0.01;
            m_DefaultMovementValues.MinVelocityXY_mm_s = 0.01;
            m_DefaultMovementValues.MinVelocityZ_mm_s = 0.1;

            m_DefaultMovementValues.AxisAccelerationXY_m_s = 1;
            // Lower XY acceleration while the tool is down: 0.4 instead of 1.
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 1;

            // The XY jump speed equals the XY maximum velocity of 105 mm/s, so jumps run at the
            // upper limit.
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 105;
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 40;
            m_DefaultMovementValues.PenDownVelocity_mm_s = 40;
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 100;
            m_DefaultMovementValues.ToolExchangeVelocityXY_mm_s = 80;
            // -1 is kept as it stands; the other velocities here are all positive.
            m_DefaultMovementValues.ToolExchangeVelocityZ_mm_s = -1;
            m_DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s = 10;
        }
        #endregion
    }
}
