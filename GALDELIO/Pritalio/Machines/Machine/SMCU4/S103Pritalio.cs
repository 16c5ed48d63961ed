/*
 * Specializes the SMCU4 auto-tool-exchange machine for the S103 model by overriding component
 * factories, default settings and identity members. The cover and pressure factories each create
 * their S103 part with this machine as owner, while the settings override layers S103 values over
 * the shared defaults. Device checks accept the plain S103 and its two upgrade variants.
 */
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using DeviceError;
using Infrastructure;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using Mode = GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
    /// <summary>
    ///  Implementation for a S103 Pritalio.
    /// </summary>
	public sealed class S103Pritalio : SPritalio_SMCU4_AutoToolExchange
	{
		#region constructor
		internal S103Pritalio() : base() { }
		#endregion

		/// <summary>
		/// Reports success for either argument without changing any state.
		/// </summary>
		public override Result KeepAliveSwitch(bool theSwitch) { return Result.eOk; }

		public override bool SupportsStandby { get { return false; } }

		protected override Result initMachineComponent_Cover()
		{
			// The false flag is passed through unchanged to the SMCU4 cover.
			m_Cover = new Cover_SMCU4(this, false);
			return Result.eOk;
		}

		public override Mode.SpindleType SpindleMotorType { get { return Mode.SpindleType.ePneumaticIntegrated; } }


		protected override void initDefaultSettingsForMachine(Settings theSettings)
		{
			// With a null settings object nothing is applied, not even the common defaults.
			if (theSettings == null)
			{
				return;
			}

			// Shared defaults run first so the S103 values below overwrite any that overlap.
			initCommonSettingsForMachine(theSettings);

			// 1. Core Settings
			theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = SPritalio_SMCU4.GetDefaultWorkingArea(PritalioTypes.S103);
			// Both working areas get the same S103 default, so the area does not change with a
			// vacuum table mounted or removed.
			theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = SPritalio_SMCU4.GetDefaultWorkingArea(PritalioTypes.S103);

			// Without a vacuum table the user has to make a xy-reference run first.
			theSettings.IsVacuumTableMounted = true;

			theSettings.Dimensions.VacuumTableBaseThickness_mm = 9.5;
			theSettings.Dimensions.SinterPlateThickness_mm = 5.0;

			theSettings.Camera.AutoFocusStartInterval_mm = 0.75;
			theSettings.Camera.AutoFocusRefineInterval_mm = 0.5;

			theSettings.UsePneumaticPressure = true;
			theSettings.MaxRotation_rpm = 100000L;
			theSettings.ToolExchangeSettings.EnableLSC = true;
			// 20000 ms equals a 20 second wait.
			theSettings.SpindleSwitchOffWait_ms = 20000;
		}

		protected override Result initMachineComponent_Pressure()
		{
			m_Pressure = new Pressure_S103(this); 
			return Result.eOk;
		}

		public override Result CheckDeviceType()
		{
			//	catch all for S103 devices:
			var theTypeDescription = m_DeviceInfo.ConnectedTypeDescription;
			// Any other connected description makes this return eMachine_DeviceTypeInvalid.
			if (theTypeDescription == GALDELIO.Pritalio.Machines.PritalioTypeDescriptionsFromMachine.S103 ||
				theTypeDescription == GALDELIO.Pritalio.Machines.PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43 ||
				theTypeDescription == GALDELIO.Pritalio.Machines.PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63)
			{
				return Result.eOk;
			}
			return Result.eMachine_DeviceTypeInvalid;
		}

		public override string ShortMachineName
		{
			get
			{
				return "S103";
			}
		}

		public override PritalioTypes MachineType { get { return PritalioTypes.S103; } }

		public override int TypeNumberForSN
		{
			get
			{
				return 5;
			}
		}
	}
} // END namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
