using GALDELIO.Core;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.Machines;

using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// base class to process standard operations of the device e.g. start ... processing
  /// </summary>
  public class OperationProcessBase : OperationController
  {
    #region construction

    /// <summary>
    /// constructor, sets the operation id
    /// </summary>
    /// <param name="theOperationID"></param>
    protected OperationProcessBase(int theOperationID)
      : base(theOperationID)
    {
    }

    #endregion construction

    #region operation base class overloads

    /// <summary>
    /// just overriden valid to set other conditions to be valid
    /// </summary>
    /// <param name="theOtherOperationID"></param>
    /// <returns></returns>
    public override bool IsValid(int theOtherOperationID)
    {
      // operations which are allowed in parallel
      switch (theOtherOperationID)
      {
        // These operation ids may run in parallel with any process operation; every other id falls
        // through to the base class rule.
        case (int)GALDELIO.Core.UI.OperationID.Undo:
        case (int)GALDELIO.Core.UI.OperationID.Redo:
        case (int)OperationID.MeasureMillingWidth:
        case (int)OperationID.ToolMagazinAsignment:
        case (int)OperationID.Placement:
        case (int)OperationID.MaterialParameters:
        case (int)OperationID.Alignment:
        case (int)OperationID.MaterialPlacement:
        case (int)OperationID2DBase.MaintenanceWizard:
          return true;
      }
      // Ids not listed above get the ordinary OperationController check, so adding an id to the
      // list only ever widens what is allowed.
      return base.IsValid(theOtherOperationID);
    }

    /// <summary>
    /// starts the operation controller
    /// </summary>
    protected override void startOperation()
    {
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

    #endregion operation base class overloads

    #region protected properties

    /// <summary>
    /// gets a value indicating if the machine is not operating and is connected
    /// </summary>
    protected bool IsMachineOK
    {
      // Reading this property has a side effect: when the check fails it shows an error box on the
      // main frame before returning false, so read it once per user action.
      get
      {
        // machine has to be connected and must not execute an operation
        if ((UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected == false) ||
            UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating)
        {
          // A single message covers both failure cases, a disconnected machine and a machine that
          // is already operating.
          CProMessageBox.ShowErrorOn(UILogicController.MainFrame,
                                     TranslationController.tr("Induction failed."),
                                     TranslationController.tr("The machine is not connected for control."));
          return false;
        }
        return true;
      }
    }

    #endregion protected properties
  }
}
