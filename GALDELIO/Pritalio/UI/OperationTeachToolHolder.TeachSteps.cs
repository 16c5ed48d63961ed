/*
 * Runs a camera-based teach sequence for tool holder positions on a connected machine. The
 * sequence uses a TeachToolHolderPositionsController created at start, starting in ROUGH mode.
 * Each StepDone event commits the operation. After a successful last step, commit may offer to
 * write the settings to machine memory, and it refreshes the tool holder view in every case. A
 * static IsActive flag is raised while a controller exists and lowered by stop or abort.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Calibration;
using CoreResources = GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Pritalio.UI
{
	internal class OperationTeachToolHolder : OperationController
	{
		/// <summary>
		/// Static, so code without a reference to this instance can ask whether a teach run is
		/// under way.
		/// </summary>
		public static bool IsActive => myIsActive;
		private static bool myIsActive;
		private TeachToolHolderPositionsController myController;

		public OperationTeachToolHolder () : base (1048)
		{
			myController = null;
		}

		private void Controller_StepDone (object sender, EventArgs e)
		{
			Commit ();
		}

		/// <summary>
		/// Camera operations are accepted alongside this one. All other operations are decided by
		/// the base class.
		/// </summary>
		public override bool IsValid (int theOtherOperationID)
		{
			if (OperationCamera.IsCameraOperation (theOtherOperationID))
			{
				return true;
			}
			return base.IsValid (theOtherOperationID);
		}

		protected override void startOperation ()
		{
			// Without a connected machine the operation aborts. Without a camera it commits
			// instead, and since myController is still null, commitOperation only refreshes the
			// view.
			if (!UILogicController.InstanceRP.MachineController.IsMachineConnected)
			{
				CProMessageBox.ShowWarningOn (UILogicController.MainFrame, TranslationController.tr ("ERR_MACHINE", "GALDELIO.Pritalio.UI.MachineMessages"), TranslationController.tr ("MSG_ERR_NO_MACHINE"));
				this.Abort ();
				return;
			}
			if (UILogicController.InstanceRP.MachineController.Pritalio.PritalioSettings.Camera.HasCamera != GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.YES)
			{
				CProMessageBox.ShowDialogOn (UILogicController.MainFrame, TranslationController.tr ("TITLE_TEACH_TOOL_HOLDER", this), TranslationController.tr ("TEXT_NEEDS_CAMERA", this), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.Commit ();
				return;
			}
			myController = new TeachToolHolderPositionsController (UILogicController.InstanceRP.MachineController.Pritalio);
			// The handler is attached before StartStep, so a step that finishes reaches Commit.
			myController.StepDone += Controller_StepDone;
			myIsActive = true;
			myController.StartStep (UILogicController.MainFrame, SetUpControllerMode.ROUGH);
		}
		
		protected override void stopOperation ()
		{
			if (myController != null)
			{
				myController.Stop ();
				myController = null;
			}
			myIsActive = false;
		}

		/// <summary>
		/// Same teardown as stopOperation: stops and drops the controller, then clears IsActive.
		/// </summary>
		protected override void abortOperation ()
		{
			if (myController != null)
			{
				myController.Stop ();
				myController = null;
			}
			myIsActive = false;
		}

		protected override void commitOperation ()
		{
			if (myController != null)
			{
				var machineController = UILogicController.InstanceRP.MachineController.Pritalio;
				
				// Writing is offered only after an OK last result, and only if the machine
				// supports writing to its memory.
				if (myController.LastExecutionResult == SetUpStepController.ExecutionResult.OK )
				{
					if (machineController.SupportsWritingToMachineMemory)
					{
						var dialogResult = CProMessageBox.ShowDialogOn(UILogicController.MainFrame,
							TranslationController.tr("TITLE_TEACH_TOOL_HOLDER", this),
							TranslationController.tr("TEXT_WRITE_TO_MACHINE", this),
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question);
						if (dialogResult == DialogResult.Yes)
						{
							machineController.FlashMemory.WriteSettingsToMachineMemory();
						}
					}
				}
			}
			// Runs even when no controller exists or the user declined to write.
			UILogicController.InstanceRP.MachineController.UpdateToolHolderView();
		}

		protected override void resumeOperation ()
		{
		}

		protected override void suspendOperation ()
		{
		}
	}
}
