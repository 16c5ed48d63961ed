using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// The operation of its menu entry as the operation stack creates it; no file tells more of its work, so it
    /// starts and finishes.
    /// </summary>
    public class OperationWorkflowExport : OperationController
    {
        public OperationWorkflowExport()
            : base((int)OperationID.WorkflowExport)
        {
        }

        protected override void startOperation()
        {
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
