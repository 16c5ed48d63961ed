using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Following
    /// </summary>
    public sealed class OperationProcessFollowing : OperationProcessBase
    {
        #region Operation

        /// <summary>Creates new instance of this type.</summary> 
        public OperationProcessFollowing()
            :
            base((int)OperationID.ProcessFollowing)
        {
        }


        /// <summary>
        /// Checks if this operation can follow another operation with the supplied operation id.
        /// </summary>
        /// <param name="theOtherOperationID"></param>
        public override bool IsValid(int theOtherOperationID)
        {
            // The process stop operation is accepted before the base rules are consulted, so it may precede
            // this step even when the base check would reject it.
            if (theOtherOperationID == (int)OperationID.ProcessStop)
            {
                // processing started in external command and measurement needs to follow the same operation
                return true;
            }

            return base.IsValid(theOtherOperationID);
        }

        /// <summary>Starts this object.</summary>
        protected override void startOperation()
        {
            GALDELIO.Core.OCC.Common.PhaseDescriptorObject phase;

            // When the machine is not ready, nothing is started, but the step is still committed
            // below.
            if (IsMachineOK)
            {
                phase = ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).PositioningViewFrame.GetSelectedPhase();
                MachineLogicController machineController = UILogicController.InstanceRP.MachineControllerPritalio;
                // The selected phase's technology code chooses the task: 1001 processes all
                // phases, 1002 the selected elements, and any other code the following phases.
                switch (phase?.Technology)
                {
                    case 1001:
                        // The two entries are started without a phase; only the following
                        // phases receive it.
                        machineController.StartProcessing(ProcessTask.SurfaceMeasurement, null);
                        break;

                    case 1002:
                        machineController.StartProcessing(ProcessTask.SurfaceScan, null);
                        break;

                    default:
                        if (phase != null)
                        {
                            machineController.StartProcessing(ProcessTask.FollowingPhases, phase);
                        }
                        break;
                }
            }

            // Commit runs on every path, whether or not processing was started, so this step
            // always completes immediately.
            Commit();
        }

        /// <summary>Stops this object.</summary>
        protected override void stopOperation()
        {
        }

        /// <summary>Aborts this object.</summary>
        protected override void abortOperation()
        {
        }

        /// <summary>Commits this object.</summary>
        protected override void commitOperation()
        {
        }

        /// <summary>Resumes this object.</summary>
        protected override void resumeOperation()
        {
        }

        /// <summary>Suspends this operation.</summary>
        protected override void suspendOperation()
        {
        }
        #endregion
    }
}
