using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.IContracts;
using GALDELIO.Machines.Pritalio;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// This operation controller implements the process stop command for Pritalio.
  /// </summary>
  public sealed class OperationProcessStop : OperationProcessBase
  {
    /// <summary>
    /// The constructor of this class.
    /// </summary>
    public OperationProcessStop()
      : base((int)UIMessages.IdProcessStop)
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void startOperation()
    {
      // Processing is aborted at once with no confirmation, then the operation commits and ends;
      // the other state overrides do nothing because the operation never stays active.
      UILogicController.InstanceRP.MachineController.AbortProcessing();
      Commit();
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void stopOperation()
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void abortOperation()
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void commitOperation()
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void resumeOperation()
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void suspendOperation()
    {
    }
  }
}
