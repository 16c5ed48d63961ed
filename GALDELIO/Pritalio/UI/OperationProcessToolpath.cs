/*
 * Starts processing of the selected toolpaths on the Pritalio machine controller, or posts an
 * error message when the selected toolpath cannot be used. Commit runs on every path, so the
 * operation ends as soon as it starts, and the other lifecycle hooks are empty.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
    public sealed class OperationProcessToolpath : OperationProcessBase
    {
        public OperationProcessToolpath()
            : base((int)OperationID.ProcessToolpath)
        {
        }

        protected override void startOperation()
        {
			// When the machine is not OK, nothing is started or reported, but the operation still
			// commits.
			if (IsMachineOK)
			{
				if (
					!UILogicController.InstanceRP.ProcessDatas.IsSelectedToolpathUsable()
				)
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("CAfailure_114", this));
				}
				else
				{
					MachineLogicController machineControllerPritalio = UILogicController.InstanceRP.MachineControllerPritalio;

					// The second argument is passed as null.
					machineControllerPritalio.StartProcessing(ProcessTask.SelectedToolpaths, null);
				}
			}

			Commit();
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
    }
}
