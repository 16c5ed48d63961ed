using System;
using System.Collections.Generic;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.Enumerations;
using GALDELIO.Core.Utility;
using System.Windows;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Auxiliaries.LEDs;
using GALDELIO.Machines.Pritalio.Auxiliaries.PenController;
using GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor;
using GALDELIO.Machines.Pritalio.Auxiliaries.StatusLight;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolLifeCalculation;
using GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner;
using GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes;
using GALDELIO.Machines.Pritalio.Auxiliaries.PressureController;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Communication;
using GALDELIO.Machines.Pritalio.StateControlling.Initializing;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing;


namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// Represents the GALDELIO Pritalio S62 Virtual machine.
    /// </summary>
    public class S62PritalioVirtual : S62Pritalio
    {
        /// <summary>
        /// Creates and initializes the instance of the pritalio.
        /// </summary>
        internal S62PritalioVirtual()
        {
            
        }


        /// <summary>
        /// Does the spindle need a warmup?
        /// </summary>
        public override bool NeedsSpindleWarmUp
        {
            // Forces a spindle warm-up on the virtual machine so the warm-up steps can still be
            // run without hardware.
            get { return true; }
        }


        /// <summary>
        /// Initializes all the description of the spindles warm up.
        /// </summary>
        protected override void initWarmUpDescription()
        {
            List<KeyValuePair<double, double>> warmUpList = new List<KeyValuePair<double, double>>();
            // A single short step (10.0 with 0.5) replaces the S62's two steps, so virtual runs
            // finish quickly.
            warmUpList.Add(new KeyValuePair<double, double>(10.0, 0.5));

            WarmUpDescription = warmUpList;
        }


        /// <summary>
        /// Returns the machine type for this machine. Is used for loading and storing depending on the type.
        /// </summary>
        public override PritalioTypes MachineType
        {
            // Loading and storing go by machine type, so virtual settings are kept apart from
            // those of a real S62.
            get { return PritalioTypes.VIRTUAL; }
        }

        /// <summary>
        /// The name of the machine.
        /// </summary>
        public override string ShortMachineName
        {
            get { return "VM"; }
        }


        /// <summary>
        /// The name of the machine.
        /// </summary>
        internal string MachineTypeDescription
        {
            get { return "GALDELIO Pritalio S62 Virtual"; }
        }


        /// <summary>
        /// True if calibration operation needs to be confirmed with key.
        /// </summary>
        public override bool RequiresCalibrationWithKey
        {
            // Calibration is not confirmed with a key here, which the S62 requires.
            get { return false; }
        }


        protected override Result initMachineComponent_ToolClamp()
        {
            m_Clamp = new ToolClamp_S62VIRTUAL(this);

            return Result.OK;
        }


        /// <summary>
        /// The type of tool exchange the Pritalio supports.
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange
        {
            // Uses a side exchange where the real S62 uses TOPDOWN.
            get { return ToolExchangeType.FROMSIDE; }
        }


        /// <summary>
        /// Returns the config path to be used on the machine according to the machine type.
        /// </summary>
        /// <returns>The corresponding path and filename with filter information for the SMCU.</returns>
        protected override string getConfigPath()
        {
            string filterInformation = "cfg_virtual.ini";
            AddPathInformation(ref filterInformation, m_SmcuConfigurationDataPath);
            return filterInformation;
        }


        /// <summary>
        /// Initializes all machine specific settings.
        /// </summary>
        protected override void initDefaultSettingsForMachine(Settings theSettings)
        {
            // The base method skips its settings when theSettings is null, but the lines below
            // dereference it, so callers must pass a non-null object.
            base.initDefaultSettingsForMachine(theSettings);

            // Port 0 with a VIRTUAL connection type; no physical device is addressed.
            theSettings.ConnectionInfo = new ConnectionDescription(ConnectionType.VIRTUAL, 0);
            // Overrides the S62's true, since no calibration file comes from a virtual device.
            theSettings.UseCalibrationFromFile = false;
        }


        /// <summary>
        /// Whether the Pritalio has a spindle motor with an camera or not.
        /// </summary>
        public override State.OptionState DefaultCameraAvailability
        {
            get { return State.OptionState.INACTIVE; }
        }


        /// <summary>
        /// Whether the Pritalio supports dispenser option or not.
        /// </summary>
        public override bool SupportsDispenser
        {
            get { return true; }
        }


        /// <summary>
        /// The type of available mirroring axis for the Pritalio.
        /// </summary>
        public override MirroringAxisType MirroringAxis
        {
            get { return MirroringAxisType.XAxis; }
        }


        /// <summary>
        /// Initializes the possible setup steps for the machine.
        /// </summary>
        protected override void initPossibleSetUpSteps()
        {
            // Base steps are set first and then all overwritten, so every SetUpSteps value ends up
            // possible, including any added to the enum later.
            base.initPossibleSetUpSteps();

            foreach (SetUpSteps curStep in Enum.GetValues(typeof(SetUpSteps)))
            {
                m_PossibleSetUpSteps[curStep] = true;
            }
        }

        protected override Result initMachineComponent_Cover()
        {
            // No cover object, so there are no cover switches to watch.
            m_Cover = new Cover_None(this);

            return Result.OK;
        }


        /// <summary>
        /// The count of tool positions available on the Pritalio.
        /// </summary>
        public override int MaxToolPositions
        {
            // 15 positions, more than the S62's 10, so the extra tool handling can be tested.
            get { return 15; }
        }

        protected override Result initMachineComponent_Dispenser()
        {
            // Only the virtual model supplies a dispenser, in line with SupportsDispenser = true.
            m_Dispenser = new Dispenser_Virtual(this);

            return Result.OK;
        }
    }
}
