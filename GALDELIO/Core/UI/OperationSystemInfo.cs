/*
 * Runs the system-information operation by showing a modal dialog and committing once it closes.
 */
using GALDELIO.Core;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI
{
    public class OperationSystemInfo : OperationController
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationSystemInfo">OperationSystemInfo</see> class.
        /// </summary>
        public OperationSystemInfo():
            base((int)OperationID.SystemInfo)
        {
        }

        #endregion

        #region protected members

        /// <summary>
        /// Starts the operation
        /// </summary>
        protected override void startOperation()
        {
            FormSystemInformation form = new FormSystemInformation();
            // ShowDialog blocks until the form closes, so Commit runs only afterwards; the dialog
            // result is ignored, so any close commits.
            form.ShowDialog();
            Commit();
        }

        /// <summary>
        /// These overrides do no work, since the dialog has already closed before startOperation
        /// returns.
        /// </summary>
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
    }
}
