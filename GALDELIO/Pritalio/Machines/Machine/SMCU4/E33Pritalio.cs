/*
 * Configures the E33 machine on top of the SMCU4 controller by overriding base hooks and fixed
 * properties. It reports type E33 with serial type number 3, enables a GigE PoE camera by default
 * and uses no camera light. It also raises the rotation limit to 33000 rpm and narrows the set-up
 * steps. CheckDeviceType accepts a connection only when the device reports the E33 description.
 */
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
	/// <summary>
	/// Controller for a single E33 Pritalio.
	/// </summary>
	[ComVisible(false)]
	public sealed class E33Pritalio : EPritalio_SMCU4
	{
		internal E33Pritalio()
		{ 
		}

		protected override Result initMachineComponent_CameraLight()
		{
			// Assigns the CameraLight_None implementation to the shared m_CameraLight field and
			// always reports success.
			m_CameraLight = new CameraLight_None(this);
			return Result.OK;
		}

		public override SpindleType SpindleMotorType
		{
			get { return SpindleType.GALDELIO_46224; }
		}

		public override Result CheckDeviceType()
		{
			// Any other reported description, including that of another model, yields
			// UnknownOrInvalidDeviceType.
			if (m_DeviceInfo.ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.E33)
			{
				return Result.OK;
			}

			return Result.UnknownOrInvalidDeviceType;
		}

		public override string ShortMachineName
		{
			get { return Properties.Resources.E33MachineType; }
		}

		public override PritalioTypes MachineType
		{
			get { return PritalioTypes.E33; }
		}

		public override int TypeNumberForSN
		{
			get { return 3; }
		}

		public override OptionState DefaultCameraAvailability
		{
			get { return OptionState.On; }
		}

		public override CameraType DefaultCameraType
		{
			get { return CameraType.GigEPoE; }
		}

		protected override void initPossibleSetUpSteps()
		{
			initCommonSetUpSteps();

			// This override has to follow initCommonSetUpSteps. It turns off six clamp,
			// tool-holder and camera steps and turns on both spindle calibration axes.
			m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = false;
			m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = false;
			m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = false;
			m_PossibleSetUpSteps[SetUpSteps.CheckCameraOffset] = false;
			m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = false;
			m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = false;
			m_PossibleSetUpSteps[SetUpSteps.SpindleCalibX] = true;
			m_PossibleSetUpSteps[SetUpSteps.SpindleCalibY] = true;
		}

		protected override void initDefaultSettingsForMachine(Settings theSettings)
		{
			// The base defaults are applied first so the rpm limit below replaces whatever the
			// base set.
			base.initDefaultSettingsForMachine(theSettings);

			if (theSettings != null)
			{
				theSettings.MaxRotation_rpm = 33000;
			}
		}

		protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep)
		{
			// No set-up step is reported as necessary for this machine type, whatever value
			// theStep has.
			return false;
		}
	}
}
