/*
 * Specializes the SMCU4 auto-tool-exchange machine for the S63 model by supplying its identity
 * values, cover component, default settings and connected-device check. Default settings are
 * layered on top of the shared common settings, so the model values set here take precedence. The
 * device check also accepts S103 and upgraded variants, so this class serves a family of connected
 * types, not only S63.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.MotionIO;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Machine.SMCU1;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.Client;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
	public sealed class S63Pritalio : SPritalio_SMCU4_AutoToolExchange
	{
		#region Construction/Destruction

		internal S63Pritalio()
			: base()
		{
		}

		#endregion

		#region IMachineControl Members

		protected override Result initMachineComponent_Cover()
		{
			// The cover gets this machine as its owner and false as its second argument; creation
			// here always reports success.
			this.m_Cover = new GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches.Cover_SMCU4(this, false);
			return Result.NoErrorDetected;
		}

		public override SpindleType SpindleMotorType { get { return SpindleType.OC60G72; } }

		public override bool SupportsStandby { get { return false; } }

		#endregion

		// S63 specific methods

		public override GALDELIO.Core.Client.IContracts.Enumerations.Result KeepAliveSwitch(bool theSwitch)
		{
			// The argument is ignored and success is always returned, so keep-alive switching has
			// no effect on this model.
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoErrorDetected;
		}

		protected override void initDefaultSettingsForMachine(GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings)
		{
			// With null settings nothing is applied and the method simply returns.
			if (theSettings == null)
				return;

			// Common defaults must come first; the assignments below overwrite any of the same
			// fields they set.
			initCommonSettingsForMachine(theSettings);
			theSettings.MaxRotation_rpm = 62000;

			theSettings.UsePneumaticPressure = false;
			theSettings.IsVacuumTableMounted = false;
			theSettings.Dimensions.VacuumTableBaseThickness_mm = -1;
			theSettings.Dimensions.SinterPlateThickness_mm = 5.0;
			// Both working areas get the same S63 default, so the usable area does not depend on
			// whether a vacuum table is mounted.
			theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = SPritalio_SMCU4.GetDefaultWorkingArea(PritalioTypes.S63);
			theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = SPritalio_SMCU4.GetDefaultWorkingArea(PritalioTypes.S63);

			theSettings.ToolExchangeSettings.EnableLSC = true;

			theSettings.SpindleSwitchOffWait_ms = 20000;
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.Result CheckDeviceType()
		{
			var type = m_DeviceInfo.ConnectedTypeDescription;
			// Five type descriptions pass: S63, S103 and three upgrade variants; any other value
			// yields the wrong-device result.
			if (type != PritalioTypeDescriptionsFromMachine.S63 &&
				type != PritalioTypeDescriptionsFromMachine.S63UpgradeFromS43 &&
				type != PritalioTypeDescriptionsFromMachine.S103 &&
				type != PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43 &&
				type != PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63)
			{
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.DeviceInformationConnectedToWrongDevice;
			}
			else
			{
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoErrorDetected;
			}
		}

		#region IMachineControl Members

		public override string ShortMachineName { get { return "PritaLio S63"; } }

		#endregion

		#region ISPritalio_Specifics Members

		public override PritalioTypes MachineType { get { return PritalioTypes.S63; } }

		#endregion

		#region SPritalio Members

		public override int TypeNumberForSN { get { return 6; } }

		#endregion
	}
}
