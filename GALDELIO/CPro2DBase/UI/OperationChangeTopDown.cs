using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// The operation of its menu entry as the operation stack creates it; no file tells more of its work, so it
    /// starts and finishes.
    /// </summary>
    public class OperationChangeTopDown : OperationController
    {
        public OperationChangeTopDown(int theOperationID, GALDELIO.Core.UI.View3D.ModelViewController.TopDown theTopDown)
            : base(theOperationID)
        {
            Orientation = theTopDown;
        }

        /// <summary>The orientation of the working plane that this entry stands for.</summary>
        public GALDELIO.Core.UI.View3D.ModelViewController.TopDown Orientation { get; private set; }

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
