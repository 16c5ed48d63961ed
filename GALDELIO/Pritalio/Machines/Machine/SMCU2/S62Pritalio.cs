/*
 * Configures the S62 machine on top of the shared SMCU2 S-variant base. It overrides the base
 * factory methods to install its own camera light, spindle motor, cover and tool clamp objects. It
 * also fixes capability flags and identity values, and supplies machine-specific default settings
 * and the configuration path. Its false hasZ1Axis makes the base HasAxis report no Z1 axis.
 */
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Initializing;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Core.Utility.Maths; 

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
    public class S62Pritalio : SPritalio_SMCU2
    {
        /// <summary>
        /// The internal constructor lets instances be created only from within the same assembly,
        /// and it adds no setup beyond base construction.
        /// </summary>
        internal S62Pritalio()
        {
        }

        /// <summary>
        /// Ignores the requested switch state, so callers get Result.OK whether they pass true or
        /// false.
        /// </summary>
        public override Result KeepAliveSwitch(bool theSwitch)
        {
            return Result.OK;
        }

        protected override void initWarmUpDescription()
        {
            // Builds a fresh list of two pairs with ascending keys and assigns it whole, replacing
            // any earlier description rather than appending to it.
            List<KeyValuePair<double, double>> desc = new List<KeyValuePair<double, double>>();
            desc.Add(new KeyValuePair<double, double>(60, 0.25));
            desc.Add(new KeyValuePair<double, double>(120, 0.5));
            WarmUpDescription = desc;
        }

        /// <summary>
        /// Determine if the machine may go to standby mode
        /// </summary>
        public override bool SupportsStandby
        {
            get { return false; }
        }

        /// <summary>
        /// Returning false makes the base HasAxis answer false for AxisID.Z1, while X, Y and Z stay
        /// available.
        /// </summary>
        protected override bool hasZ1Axis
        {
            get { return false; }
        }

        protected override Result initMachineComponent_CameraLight()
        {
            // Uses the none camera-light type, which is consistent with the base class reporting
            // camera availability as NotAvailable.
            m_CameraLight = new CameraLight_None(this);
            return Result.OK;
        }

        protected override Result initMachineComponent_SpindleMotor()
        {
            m_SpindleMotor = new SpindleMotor_S62(this);
            return Result.OK;
        }

        protected override Result initMachineComponent_Cover()
        {
            m_Cover = new Cover_SMCU2_S(this, false);
            return Result.OK;
        }
        public override SpindleType SpindleMotorType
        {
            get { return SpindleType.METEOR_C60; }
        }
        protected override void initDefaultSettingsForMachine(Settings theSettings)
        {
            // A null settings object is skipped silently, so nothing is changed and no error is
            // raised.
            if (theSettings != null)
            {
                theSettings.MaxRotation_rpm = 62000;
                theSettings.UsePneumaticPressure = false;
                theSettings.Dimensions.SoftFrame_mm = new Rect3D(0, 320, 0, 320, 0, 43.5);
                // Both working-area rectangles get identical values, so the area on this machine
                // does not depend on whether the vacuum table is in use.
                theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D(0, 317, 0, 245);
                theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D(0, 317, 0, 245);
                theSettings.Calibration.UseCalibrationFromFile = true;
            }
        }
        /// <summary>
        /// Determines the configuration path of the corresponding machine type
        /// as heading string and as default
        /// </summary>
        /// <returns>leading path for the resource files</returns>
        protected override string getConfigPath()
        {
            // Appends the SMCU2 subfolder to the general configuration path. The result is then
            // passed by reference to AddPathInformation with the SMCU-specific path, so that
            // helper may alter the string before it is returned.
            string tempPath = m_ConfigurationDataPath + @"\SMCU2";
            AddPathInformation(ref tempPath, m_SmcuConfigurationDataPath);
            return tempPath;
        }

        public override string ShortMachineName
        {
            get { return @"S62"; }
        }

        public override PritalioTypes MachineType
        {
            get { return PritalioTypes.S62; }
        }

        public override bool HasAutoToolExchange
        {
            get { return true; }
        }

        protected override Result initMachineComponent_ToolClamp()
        {
            // Stores the S62-specific clamp in m_Clamp, and like the other factory overrides here
            // it always returns Result.OK.
            m_Clamp = new ToolClamp_S62(this);

            return Result.OK;
        }
    }
}
