using System;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
  /// <summary>
  /// Class to show and update the operation stack.
  /// </summary>
  public sealed class OperationStackView : OperationController
  {
    /// <summary>
    /// Check, if the operation is granted for the user.
    /// </summary>
    /// <returns>True, if the operation is accessible or false, if an access violation occurs.</returns>
    public override bool IsGranted()
    {
      // No access limits apply to this view.
      return true;
    } // IsGranted

    /// <summary>
    /// Returns true, if an operation can be started at the moment.
    /// </summary>
    /// <param name="theOtherOperationID">Other operation ID that is currently active.</param>
    /// <returns>Current validity.</returns>
    public override bool IsValid(int theOtherOperationID)
    {
      // Always valid, so this view never blocks and is never blocked by another operation.
      return true;
    } // IsValid

    /// <summary>
    /// Called, when the update button is pressed.
    /// </summary>
    /// <param name="theSender">Event sender.</param>
    /// <param name="theArgs">Event args.</param>
    private void OnUpdatePressed(object theSender, EventArgs theArgs)
    {
      updateView();
    }

    /// <summary>
    /// Update view with our operation stack.
    /// </summary>
    private void updateView()
    {
      OperationStack stack = UILogicController.OperationStack;
      // The view may be another type or unset, so the cast can yield null; the null check below
      // then skips the refresh without an error.
      FormOperationStackView view = OperationView as FormOperationStackView;

      if (stack != null && view != null)
      {
        // The view decides whether the stack returns only unique operations, so the same stack can
        // be listed either way.
        view.SetOperations(stack.Operations(view.NeedUniqueOperations));

        // The log is set after the operation list, and only when both the stack and the view
        // exist.
        view.SetLog(stack.Log);
      }
    }

    /// <summary>
    /// Starts the operation.
    /// Shows the view for the operation.
    /// </summary>
    protected override void startOperation()
    {
      // The list is filled before the view is shown, so the first display already holds current
      // data.
      updateView();

      // The main frame is passed as the owner of the shown view.
      OperationView.ShowView(UILogicController.MainFrame);
    } // startOperation

    /// <summary>
    /// Resume a stopped operation a calling thread.
    /// This function is quite similar to StartOperation but will not allocate ressources
    /// that were already allocated in the StartOperation function.
    /// </summary>
    protected override void resumeOperation()
    {
      // Resuming only refreshes the list, because the view was already shown in startOperation.
      updateView();
    } // resumeOperation

    /// <summary>
    /// Convert this operation to a string.
    /// </summary>
    /// <returns>Operation in a string representation.</returns>
    public override string ToString()
    {
      return OperationStack.ToString(this);
    } // ToString

    /// <summary>
    /// Called, when the operation should abort.
    /// Don't save any values, this operation is going to be ignored.
    /// Do not free any ressources, will be done in Stop().
    /// </summary>
    protected override void abortOperation()
    {
      // Nothing to do!
    } // abortOperation

    /// <summary>
    /// Called, when the operation is stopped properly.
    /// All values should be saved in this function.
    /// Do not free any ressources, will be done in Stop().
    /// </summary>
    protected override void commitOperation()
    {
      // Nothing to do!
    } // commitOperation

    /// <summary>
    /// Called, when the operation stops (abort, finished) to free all
    /// shared or local ressources in this thread (speciality: view,...).
    /// </summary>
    protected override void stopOperation()
    {
      // Nothing to do!
    } // stopOperation

    /// <summary>
    /// Suspends an operation (e.g. worker thread goes into sleeping mode
    /// or the view will be hidden,...).
    /// </summary>
    protected override void suspendOperation()
    {
      // Nothing to do!
    } // suspendOperation
  } // OperationStackView
} // GALDELIO.Core.UI
