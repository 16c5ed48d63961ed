/*
 * Writes machine settings to the device through the machine ini-file operation base, taking them
 * either from an external settings file or from the application's in-memory Pritalio settings.
 * openingMachineConfigurationFile runs the base step first, then checks machine state and
 * external-file support before synchronizing all settings to the controller.
 * checkingForFlashMemoryRead initializes flash storage and lets the user decide how to proceed if
 * that fails. finishingOperation refreshes the controller's settings and commits, while
 * errorHandlerExit aborts. The suspend, resume, stop, abort and commit hooks do nothing.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;

namespace GALDELIO.Pritalio.UI
{
    internal class OperationMachineIniFileImport : OperationMachineIniFileBase
    {
        public OperationMachineIniFileImport()
            : base((int)OperationType.MachineIniFileWrite)
        {
        }

        protected override void stopOperation()
        {
        }

        protected override void abortOperation()
        {
        }

        protected override void commitOperation()
        {
        }

        protected override void resumeOperation()
        {
        }

        protected override void suspendOperation()
        {
        }

		protected override Result openingMachineConfigurationFile(bool fUsingExternalSettingsFile, bool fImmediatelyWriteToDevice)
		{
			// The base result is returned unchanged when the machine is not OK; otherwise it is
			// replaced by the synchronization result.
			Result r = base.openingMachineConfigurationFile(fUsingExternalSettingsFile, fImmediatelyWriteToDevice);

			if (!IsMachineOK)
				return r;

			var machineController = UILogicController.InstanceRP.MachineControllerPritalio;

			// Both branches below depend on this support check, so an unsupported controller gets
			// NOT_SUPPORTED even when in-memory settings would be used.
			if (!machineController.SupportsUsingExternalSettingsFile)
				return Result.NOT_SUPPORTED;

			var frp = machineController.FlashMemory;
			{
				if (fUsingExternalSettingsFile)
				{
					var msr = new GALDELIO.Pritalio.Machines.Settings.MachineSettingsRedirector_AsFile(machineController.PritalioSettings);
					// Flash settings are read before synchronizing; a failed read is returned at
					// once and nothing is pushed to the machine.
					Result rdr = frp.ReadSettingsFromMachineMemory(true);

					if (rdr.isFailed())
						return rdr;

					r = SettingSynchronization.synchronizeAllSettingsToMachine(
						UILogicController.InstanceRP.MachineControllerPritalio,
						msr as Settings,
						fImmediatelyWriteToDevice
					);
				}
				else
				{
					r = SettingSynchronization.synchronizeAllSettingsToMachine(
						UILogicController.InstanceRP.MachineControllerPritalio,
						UILogicController.InstanceRP.MachineSettingsRP,
						fImmediatelyWriteToDevice
					);
				}
			}

			return r;
		}

		protected override void finishingOperation(bool fUsingExternalSettingsFile)
		{
			// The base always receives false here, whatever the caller passed.
			base.finishingOperation(false);

			// The controller's settings are refreshed before Commit, so they are current when the
			// operation ends.
			UILogicController.InstanceRP.MachineControllerPritalio.UpdateMachineSettings();

			Commit();
		}

		protected override bool checkingForFlashMemoryRead()
		{
			GALDELIO.Pritalio.Machines.Machine.PritalioController controller = UILogicController.InstanceRP.MachineControllerPritalio;
			FlashMemory_File flashMemory = controller.FlashMemory;
			// If initialization fails, the user gets a yes/no question: No returns true, and Yes
			// or a successful initialization returns false.
			var fIOk = flashMemory.Initialize(controller.DesignPool_RP);

			if (fIOk.isFailed())
			{
				var dr =
				((EventsAndMessages)GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.EventsAndMessages).ExecuteMessageNeeded(
					"CAfailure_391",
					MessageEventType.YES_NO,
					GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Question,
					MessageBoxButtons.YesNo);

				if (dr == DialogResult.No)
					return true;
			}

			return false;
		}

		protected override void errorHandlerExit()
		{
			// Any error exit aborts the operation rather than committing it.
			Abort();
		}
	}
}
