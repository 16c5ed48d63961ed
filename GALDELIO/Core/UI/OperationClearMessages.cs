/*
 * Clears the message controller's messages as an operation that commits as soon as it starts.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
    public sealed class OperationClearMessages : OperationController
    {
        #region methods

        public OperationClearMessages()
            : base((int)OperationID.ClearMessages) { }

        protected override void startOperation()
        {
            UILogicController.MessageController.Clear();

            // Commit is called inside startOperation, so the operation never stays running and the
            // empty abort, stop, suspend and resume hooks below have nothing to undo.
            Commit();
        }

        /// <summary>
        /// Always granted, so clearing messages is never blocked.
        /// </summary>
        public override bool IsGranted()
        {
            return true;
        }

        protected override void abortOperation() { }
        protected override void commitOperation() { }
        protected override void stopOperation() { }
        protected override void resumeOperation() { }
        protected override void suspendOperation() { }

        public override string ToString()
        {
            return OperationStack.ToString(this);
        }

        #endregion

    }
}
