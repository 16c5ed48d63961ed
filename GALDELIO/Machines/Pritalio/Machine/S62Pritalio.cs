using System.Collections.Generic;
using System.Windows;

using GALDELIO.Core.Client.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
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


namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// Represents the GALDELIO Pritalio S62 machine.
    /// </summary>
    public class S62Pritalio : SPritalio_SMCU2
    {
        /// <summary>
        /// Creates and initializes the instance of the pritalio.
        /// </summary>
        internal S62Pritalio()
        {
            
        }


        /// <summary>
        /// Initializes all the description of the spindles warm up.
        /// </summary>
        protected override void initWarmUpDescription()
        {
            // Each pair is read as (value, fraction) in list order. The S62 warm-up has two steps:
            // 60.0 with 0.25, then 120.0 with 0.5.
            List<KeyValuePair<double, double>> warmUpList = new List<KeyValuePair<double, double>>();
            warmUpList.Add(new KeyValuePair<double, double>(60.0, 0.25));
            warmUpList.Add(new KeyValuePair<double, double>(120.0, 0.5));

            // Assigning a new list replaces any earlier warm-up description instead of adding to
            // it.
            WarmUpDescription = warmUpList;
        }


        /// <summary>
        /// Tells us whether the zAxis has an additional z hub or not.
        /// </summary>
        protected override bool hasZ1Axis
        {
            get { return false; }
        }


        /// <summary>
        /// Creates the initial objects for the pritalio.
        /// </summary>
        protected override Result initMachineComponent_CameraLight()
        {
            m_CameraLight = new CameraLightNone(this);

            return Result.OK;
        }


        protected override Result initMachineComponent_SpindleMotor()
        {
            // This spindle motor pairs with SpindleMotorType S_60KRPM and the 62000 rpm limit set
            // in the settings.
            m_SpindleMotor = new SpindleMotor_S62(this);

            return Result.OK;
        }


        protected override Result initMachineComponent_Cover()
        {
            // The second argument is false for both the S62 and the S43 cover.
            m_Cover = new Cover_SMCU2_S(this, false);

            return Result.OK;
        }

        /// <summary>
        /// The type of spindle for the Pritalio.
        /// </summary>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType SpindleMotorType
        {
            get { return SpindleType.S_60KRPM; }
        }


        /// <summary>
        /// Initializes all machine specific settings.
        /// </summary>
        protected override void initDefaultSettingsForMachine(Settings theSettings)
        {
            // A null settings object is ignored and left as it is.
            if (theSettings != null)
            {
                theSettings.MaxRotation_rpm = 62000;
                theSettings.UsePneumaticPressure = false;
                // Soft frame is 0–320 mm in X and Y and 0–43.5 mm in Z; the working areas below
                // stay inside it at 317 × 245 mm.
                theSettings.SoftFrame_mm = new Rect3D(0.0, 320.0, 0.0, 320.0, 0.0, 43.5);
                theSettings.WorkingArea_WithVacuumTable_mm = new Rect2D(0.0, 317, 0.0, 245.0);
                // The working area is the same with and without the vacuum table.
                theSettings.WorkingArea_NoVacuumTable_mm = new Rect2D(0.0, 317, 0.0, 245.0);
                theSettings.UseCalibrationFromFile = true;
            }
        }


        /// <summary>
        /// Returns the config path to be used on the machine according to the machine type.
        /// </summary>
        /// <returns>The corresponding path and filename with filter information for the SMCU.</returns>
        protected override string getConfigPath()
        {
            string filterInformation = "cfg_smcu2_fw279.ini";
            // Adds the SMCU configuration folder to the bare file name; the file name picks the
            // configuration for this machine type.
            AddPathInformation(ref filterInformation, m_SmcuConfigurationDataPath);
            return filterInformation;
        }


        /// <summary>
        /// The name of the machine.
        /// </summary>
        public override string ShortMachineName
        {
            get { return "S62"; }
        }

        /// <summary>
        /// The type of the machine.
        /// </summary>
        public override PritalioTypes MachineType
        {
            get { return PritalioTypes.S62; }
        }

        /// <summary>
        /// Whether the Pritalio supports an automatic tool exchange.
        /// </summary>
        public override bool HasAutoToolExchange
        {
            get { return true; }
        }

        protected override Result initMachineComponent_ToolClamp()
        {
            m_Clamp = new ToolClamp_S62(this);

            return Result.OK;
        }
    }
}
