/*
 * Starts machine processing of the selected toolpaths when the machine is ready and the selection
 * is usable, and otherwise reports an error. The operation commits in every case, and its stop,
 * abort, commit, resume and suspend hooks do nothing.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio;

namespace GALDELIO.Pritalio.UI
{
  public sealed class OperationProcessToolpath : OperationProcessBase
  {
    #region Ctrs

    public OperationProcessToolpath() : base(OperationIDs.PROCESS_TOOLPATH)
    {
    }

    #region Event Triggers
    protected override void startOperation()
    {
      // A machine that is not ready ends the operation silently, without an error message.
      if (!IsMachineOK)
      {
        Commit();
        return;
      }

      if (UILogicController.InstanceRP.ProcessDatas.IsSelectedToolpathUsable())
      {
        UILogicController.InstanceRP.MachineController.StartProcessing(ProcessTask.SelectedToolpaths, null);
      }
      else
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
          TranslationController.tr("MSG_ERR_IN_TOOLPATH_ID", this));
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
    #endregion
    #endregion

  }
}
