/*
 * Machine definition for the S63 model, built on SPritalio_SMCU4_AutoToolExchange. It supplies an
 * SMCU4 cover component, the series-63 spindle type, fixed identity values and model-specific
 * default settings. CheckDeviceType compares the connected machine's type description against five
 * accepted values: S63, S103 and the upgrade variants of each. Any other value yields
 * SIMULATOR_WRONG_TYPE, so the S103 family passes the same check as S63.
 */
using GALDELIO.Machines.Pritalio.Auxiliaries.Accessories;
using GALDELIO.Machines.Pritalio.Auxiliaries.Axes;
using GALDELIO.Machines.Pritalio.Auxiliaries.BarcodeScanners;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Auxiliaries.CuttingFlows;
using GALDELIO.Machines.Pritalio.Auxiliaries.HeightDetectors;
using GALDELIO.Machines.Pritalio.Auxiliaries.Lasers;
using GALDELIO.Machines.Pritalio.Auxiliaries.Light;
using GALDELIO.Machines.Pritalio.Auxiliaries.PressureSensors;
using GALDELIO.Machines.Pritalio.Auxiliaries.Process;
using GALDELIO.Machines.Pritalio.Auxiliaries.ThicknessMeasurement;
using GALDELIO.Machines.Pritalio.Auxiliaries.Tools;
using GALDELIO.Machines.Pritalio.Auxiliaries.Vacuum;
using GALDELIO.Machines.Pritalio.Auxiliaries.Wobble;
using GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Logging;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.StateControlling;
using GALDELIO.Machines.Pritalio.StateControlling.Error;
using GALDELIO.Machines.Pritalio.StateControlling.Initializing;
using GALDELIO.Machines.Pritalio.StatusControlling;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.UI.CleaningOptions;
using GALDELIO.Machines.Pritalio.UI.SetUp;
using GALDELIO.Machines.Pritalio.UI.Tools;
using GALDELIO.Machines.Pritalio.UI.WidthCorrection;
using GALDELIO.Machines.Pritalio.Utility;

using GALDELIO.Devices;
using GALDELIO.Devices.Pritalio;

using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Building_Blocks;
using GALDELIO.Core.Client.Proxies;
using GALDELIO.Core.Client.Proxies.Interfaces;
using System.Runtime.CompilerServices;

namespace GALDELIO.Machines.Pritalio.Machine
{
	public sealed class S63Pritalio : SPritalio_SMCU4_AutoToolExchange 
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		internal S63Pritalio(): base()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override Result initMachineComponent_Cover()
		{
			// Passes this machine and a constant false to the cover component; creation cannot
			// fail here, so SUCCESS is returned unconditionally.
			m_Cover = new Cover_SMCU4(this, false );
			return Result.SUCCESS;
		}

		
		public sealed override SpindleType SpindleMotorType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				return SpindleType.SPINDLETYPE_SERIES63_NORMAL;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override void initDefaultSettingsForMachine(Settings theSettings)
		{
			// A null settings object makes the method a no-op rather than throwing.
			if (theSettings != null)
			{
				// Runs before the four assignments below, so for those properties the S63 values
				// win over anything the common initialization set.
				initCommonSettingsForMachine(theSettings);
				// The defaults give a 62000 rpm maximum rotation, no pneumatic pressure and no
				// mounted vacuum table, while still setting the table height to 15 mm.
				theSettings.MaxRotation_rpm = 62000;
				theSettings.UsePneumaticPressure = false;
				theSettings.IsVacuumTableMounted = false;
				theSettings.VacuumTableHeight_mm = 15;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public sealed override Result CheckDeviceType()
		{
			// m_DeviceInfo is inherited; the description read here is the type the connected
			// machine reports about itself.
			PritalioTypeDescriptionsFromMachine myType = m_DeviceInfo.ConnectedTypeDescription;
			// For example, S103UpgradeFromS63 passes, while any description not among these five
			// falls through to the failure result.
			if (myType == PritalioTypeDescriptionsFromMachine.S63 || myType == PritalioTypeDescriptionsFromMachine.S63UpgradeFromS43 || 
				myType == PritalioTypeDescriptionsFromMachine.S103 || myType == PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43 || 
				myType == PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63)
				return Result.SUCCESS;
			
			return Result.SIMULATOR_WRONG_TYPE;
		}
		
		public sealed override string ShortMachineName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				return "S63";
			}
		}
		
		public sealed override PritalioTypes MachineType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				return PritalioTypes.S63;
			}
		}
		
		public sealed override int TypeNumberForSN
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				// Fixed type number 6 for this model, exposed through TypeNumberForSN.
				return 6;
			}
		}
	}
}
