/*
 * Starts machine processing for the phase selected in the main frame's positioning view and then
 * commits immediately. The constructor caches the machine controller and the main frame once;
 * startOperation checks the machine, maps the selected phase's technology to a processing task and
 * commits whatever the outcome.
 */
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Prozessiert eine ausgewählte Phase.
    /// Dabei ist folgende Sequenzierung zu beachten:
    /// - Machen die Maschine sicher
    /// - start processing
    /// </summary>
    public sealed class OperationProcessPhase : OperationProcessBase
    {
		public OperationProcessPhase()
			: base(Operations.ProcessPhase)
		{
			myMachineCtrl = UILogicController.InstanceRP.MachineController;
			myMainFrame = UILogicController.MainFrame as FormMainFrame;
		}

		public override bool IsValid(int theOtherOperationID)
		{
			// ProcessSelected is accepted without asking the base class; every other ID is judged
			// by OperationProcessBase.
			if (theOtherOperationID == Operations.ProcessSelected)
				return true;

			return base.IsValid(theOtherOperationID);
		}

		#region IProcessingOperation Members

		protected override void startOperation()
		{
			// If the machine is not OK nothing starts, but Commit still ends the operation.
			if (IsMachineOK == false)
			{
				Commit();
				return;
			}

			PhaseDescriptorObject cSelectedPhase = myMainFrame.PositioningViewFrame.GetSelectedPhase();

			// AllPhases and SelectedElements start a task with no phase object; any other
			// technology processes just the selected phase, and with no selection no branch runs.
			if (cSelectedPhase != null && cSelectedPhase.Technology == Technologies.AllPhases)
			{
				myMachineCtrl.StartProcessing(ProcessTask.AllPhases, null);
			}
			else if (cSelectedPhase != null && cSelectedPhase.Technology == Technologies.SelectedElements)
			{
				myMachineCtrl.StartProcessing(ProcessTask.SelectedElements, null);
			}
			else if(cSelectedPhase != null)
			{
				myMachineCtrl.StartProcessing(ProcessTask.SinglePhase, cSelectedPhase);
			}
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

		#endregion

        #region member

        private MachineLogicController myMachineCtrl;
		private FormMainFrame myMainFrame;

        #endregion
    }
}
