namespace GALDELIO.Core.UI;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

public sealed class OperationMacro : OperationController
{
    public override string ToString()
    {
        return OperationStack.ToString(this);
    }

    /// <summary>
    /// Always allowed, and compatible with every other operation.
    /// </summary>
    public override bool IsGranted()
    {
        return true;
    }

    public override bool IsValid(int theOtherOperationID)
    {
        return true;
    }

    /// <summary>
    /// Passes the operation IDs chosen in the macro form to the stack, which runs them in sequence.
    /// The view must be a FormMacroOperation, otherwise the cast yields null and the call throws.
    /// </summary>
    protected override void commitOperation()
    {
        int[] selectedOperations = (OperationView as FormMacroOperation).GetSelectedOperations();
        UILogicController.OperationStack.StartOperations(selectedOperations);
    }

    protected override void abortOperation()
    {
    }

    protected override void stopOperation()
    {
    }

    protected override void resumeOperation()
    {
    }

    protected override void suspendOperation()
    {
    }

    /// <summary>
    /// Only shows the selection form. Nothing runs until commit, so abort, stop, suspend and resume
    /// have nothing to undo.
    /// </summary>
    protected override void startOperation()
    {
        OperationView.ShowView(UILogicController.MainFrame);
    }
}
