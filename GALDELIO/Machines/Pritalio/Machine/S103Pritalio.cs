/*
 * Defines the concrete S103 machine on top of the SMCU4 auto-tool-exchange base. It supplies its
 * own cover component and writes S103 settings (spindle speed limit, pneumatic pressure, a mounted
 * vacuum table and its height) over the shared defaults. It fixes the spindle type and
 * identifiers, and it accepts a connected device only when the device reports one of three S103
 * type descriptions.
 */
using System;

using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Machine.Resources;
using GALDELIO.Machines.Pritalio.Connection.Devices;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.Communication;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Connection;
using GALDELIO.Core.Client.Script;
using GALDELIO.Core.Client.Script.ScriptCommands.ConfigurationCommands;

namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// S103 machine concrete class.
    /// </summary>
    public sealed class S103Pritalio : SPritalio_SMCU4_AutoToolExchange
    {
        #region INITIALIZATION OF THIS INSTANCE

        /// <summary>
        /// The constructor is internal, so instances are created only from inside this assembly;
        /// all setup is left to the base constructors.
        /// </summary>
        internal S103Pritalio() : base() { }      

        #endregion

        #region RESOURCE ACCESS
        #region Machine Components
        #region COVER
        /// <summary>
        /// Replaces the inherited cover with an SMCU4 cover bound to this machine and always
        /// reports success.
        /// </summary>
        protected override Result initMachineComponent_Cover()
        {
            m_Cover = new Cover_SMCU4(this, true);

            return Result.Ok;
        }
        #endregion
        
        #endregion

        #region Settings

        /// <summary>
        /// Null settings are ignored. The shared auto-tool-exchange defaults are written first and
        /// the S103 values after them, so any field set by both keeps the S103 value.
        /// </summary>
        protected override void initDefaultSettingsForMachine(Settings theSettings)
        {
            if (theSettings == null) return;

            initCommonSettingsForMachine(theSettings);
            theSettings.MaxRotation_rpm = 100000;
            theSettings.UsePneumaticPressure = true;
            theSettings.IsVacuumTableMounted = true;
            theSettings.VacuumTableHeight_mm = 14.5;      
        }

        #endregion
        #endregion

        #region OVERRIDEN PROPERTIES AND METHODS

        public override SpindleType SpindleMotorType { get { return SpindleType.SPINDLE_UDD28; } }

        public override Result CheckDeviceType()
        {
            // The type description from the device info must match the plain S103 description or
            // one of its two upgrade descriptions; any other description yields
            // DeviceConnectTypeMismatch instead of Ok.
            switch (this.m_DeviceInfo.ConnectedTypeDescription)
            {
                case PritalioTypeDescriptionsFromMachine.S103:
                case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43:
                case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63:
                    return Result.Ok;

                default:
                    return Result.DeviceConnectTypeMismatch;
            }
        }

        public override String ShortMachineName { get { return "S103"; } }

        public override PritalioTypes MachineType { get { return PritalioTypes.S103; } }

        public override Int32 TypeNumberForSN { get { return 5; } }

        #endregion
    }
}
