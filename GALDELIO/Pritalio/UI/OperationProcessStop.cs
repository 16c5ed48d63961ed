using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Device.SyreDex;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// controller to process the stop of any machine operation
  /// </summary>
  public sealed class OperationProcessStop : OperationProcessBase
  {
    #region Operation Implementation

    /// <summary>
    /// standard (empty) constructor
    /// just sets the operation id to OP_PROCESS_STOP
    /// </summary>
    public OperationProcessStop()
      : base((int)OperationID.ProcessStop)
    {

    }
    #endregion Operation Implementation

    #region Operation base class overloads

    /// <summary>
    /// starts the operation controller
    /// </summary>
    protected override void startOperation()
    {
      // Aborting the running job is the whole operation, so it is sent to the machine controller
      // before anything else happens here.
      UILogicController.InstanceRP.MachineControllerPritalio.AbortProcessing();

      // Commit right after the abort request, so this operation ends at once and does not stay
      // active while the machine winds down.
      Commit();
    }

    /// <summary>
    /// stops the controller
    /// </summary>
    protected override void stopOperation()
    {
    }

    /// <summary>
    /// aborts the controller
    /// </summary>
    protected override void abortOperation()
    {
    }

    /// <summary>
    /// commit the operation
    /// </summary>
    protected override void commitOperation()
    {
    }

    /// <summary>
    /// resumes the controller
    /// </summary>
    protected override void resumeOperation()
    {

    }

    /// <summary>
    /// suspends the controller
    /// </summary>
    protected override void suspendOperation()
    {
    }

    #endregion Operation base class overloads
  }
}
