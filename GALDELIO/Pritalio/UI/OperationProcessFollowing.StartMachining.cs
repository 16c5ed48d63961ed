/*
 * Starts machining from the phase selected in the positioning view once the machine check passes.
 * The phase's Technology value decides whether all phases, the selected elements or the phases
 * following the selected one are processed. The operation commits right away on every path,
 * including a failed check or no selected phase.
 */
namespace GALDELIO.Pritalio.UI
{
    using GALDELIO.Core.Machines;
    using GALDELIO.Core.OCC;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.OCC.Common;

    public sealed class OperationProcessFollowing : OperationProcessBase
    {
        /// <summary>
        /// Both the machine controller and the main frame are fetched once at construction; the
        /// main frame supplies the positioning view.
        /// </summary>
        private MachineLogicController myMachineCtrl;
        private FormMainFrame myMainFrame;

        public OperationProcessFollowing()
            : base(1077)
        {
            myMachineCtrl = UILogicController.InstanceRP.MachineController;
            myMainFrame = UILogicController.MainFrame as FormMainFrame;
        }

        public override bool IsValid(int theOtherOperationID)
        {
            // Operation 1047 is accepted in addition to the IDs that OperationProcessBase accepts.
            if (1047 == theOtherOperationID)
            {
                return true;
            }
            return base.IsValid(theOtherOperationID);        
        }

        // --------------------------------------------------------
        protected override void startOperation()
        {
            // A failed check has already shown its error box; the operation then commits rather
            // than aborts and starts no processing.
            if (!IsMachineOK)
            {
                Commit();
                return;
            }

            PhaseDescriptorObject phaseObject = myMainFrame.PositioningViewFrame.GetSelectedPhase();

            // Only the last branch passes the phase object; the first two pass null.
            if (null != phaseObject && phaseObject.Technology == 1001 /*ALL_PHASES*/)
            {
                myMachineCtrl.StartProcessing(ProcessTask.AllPhases, null);
            }
            else if (null != phaseObject && phaseObject.Technology == 1002 /*SELECTED_TOOLPATH*/)
            {
                myMachineCtrl.StartProcessing(ProcessTask.SelectedElements, null);
            }
            else if (null != phaseObject)
            {
                // Any other Technology value processes the phases following the selected one.
                myMachineCtrl.StartProcessing(ProcessTask.FollowingPhases, phaseObject);
            }
            // Also reached when no phase is selected, in which case nothing is started.
            Commit();            
        }

        // --------------------------------------------------------
        protected override void stopOperation()
        {
        }

        // --------------------------------------------------------
        // --------------------------------------------------------
        protected override void abortOperation()
        {
        }

        // --------------------------------------------------------
        protected override void commitOperation()
        {
        }

        // --------------------------------------------------------
        protected override void resumeOperation()
        {
        }

        // --------------------------------------------------------
        protected override void suspendOperation()
        {
        }
    }
}
