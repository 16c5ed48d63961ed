/*
 * Shows a dialog listing the operations on the application's operation stack together with its
 * log, and refreshes that list when the operation starts, when it resumes and when the dialog's
 * update button is pressed. The dialog is created once in the constructor and kept as this
 * operation's view for its whole life. IsGranted and IsValid return true in every case, so the
 * viewer can open alongside any other operation.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The operation to view the operation stack and to support undo/redo.
    /// </summary>
    public sealed class OperationStackView : OperationController
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public OperationStackView()
            : base((int)OperationID.Stack)
        {
            FormOperationStackView aStackViewDialog = new FormOperationStackView();
            // The update button is wired once here, so each press rebuilds the list through
            // updateView.
            aStackViewDialog.UpdatePressed += OnUpdatePressed;
            OperationView = aStackViewDialog;
        }

        #region Operation Stack implementation

        /// <inheritdoc/>
        public override bool IsGranted()
        {
            return true;
        }

        /// <inheritdoc/>
        public override bool IsValid(int theOtherOperationID)
        {
            return true;
        }

        /// <summary>
        /// Handles the event when the update button was pressed.
        /// </summary>
        /// <param name="theSender">Message raising the event.</param>
        /// <param name="theArgs">Event-specific arguments.</param>
        private void OnUpdatePressed(object theSender, EventArgs theArgs)
        {
            updateView();
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        private void updateView()
        {
            OperationStack anOperationStack = UILogicController.OperationStack;
            FormOperationStackView aStackView = OperationView as FormOperationStackView;

            // Nothing is refreshed when there is no operation stack or the view is not the stack
            // dialog.
            if (anOperationStack != null && aStackView != null)
            {
                // The dialog's NeedUniqueOperations flag decides which form of the operation list
                // the stack returns.
                IOperationController[] anOperations = anOperationStack.Operations(aStackView.NeedUniqueOperations);
                aStackView.SetOperations(anOperations);
                aStackView.SetLog(anOperationStack.Log);
            }
        }

        /// <inheritdoc/>
        protected override void startOperation()
        {
            // The view is filled before it is shown, so it opens with the current stack contents.
            updateView();
            OperationView.ShowView(UILogicController.MainFrame);
        }

        /// <inheritdoc/>
        protected override void resumeOperation()
        {
            // Refreshing on resume brings the list in line with the stack as it is now, not as it
            // was when the dialog was first shown.
            updateView();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return OperationStack.ToString(this);
        }

        /// <inheritdoc/>
        protected override void abortOperation()
        {
        }

        /// <inheritdoc/>
        protected override void commitOperation()
        {
        }

        /// <inheritdoc/>
        protected override void stopOperation()
        {
        }

        /// <inheritdoc/>
        protected override void suspendOperation()
        {
        }

        #endregion
    }
}
