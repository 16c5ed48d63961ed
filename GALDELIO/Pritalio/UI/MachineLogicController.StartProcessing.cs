/*
 * Starts a processing run. StartProcessing first settles the task to run: it falls back to
 * toolpath generation when no machine is connected, resumes an aborted task and phase, or turns
 * file-only toolpath generation into a silent file run. It then resets the shared process state
 * and passes a phase list and an optional start phase to prepareProcessing. If preparation
 * succeeds, it clears the output cache, saves the window layout, locks non-processing operations
 * and resumes or starts the process. On failure or cancel it calls endOfProcessActions.
 * checkAndPrepareProcessingToolpaths handles GenerateToolpathes and requires all selected phases
 * to map to one physical layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.ParameterServer;
using FilePath = System.String;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.OCC.Common;
using GALDELIO.Core.Utility;

using GALDELIO.Core.UI;


namespace GALDELIO.Pritalio.UI
{
	public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
	{
		#region PrepareProcessing

		/// <summary>
		/// uses OCC for determination of phase sequence
		/// </summary>
		/// <param name="theTask"></param>
		/// <param name="thePhase"></param>
		/// <returns>False if processing has to be aborted or if there is no phase to process </returns>
		#region StartProcessing / Bearbeitung starten
		public bool StartProcessing(ProcessTask theTask, PhaseDescriptorObject thePhase, bool theForceContinueAbortedProcess)
		{
			bool esOK = true;
			DialogResult newProcessState;

			myProcessTransactionID = 0;

			// A request to process to the machine with abort allowed, but no machine connected,
			// becomes toolpath generation and later takes the checkAndPrepareProcessingToolpaths
			// branch.
			if (theTask == ProcessTask.ProcessToMachineAndAllowAbort && !IsMachineConnected)
			{
				theTask = ProcessTask.GenerateToolpathes;
			}

			// The confirmation dialog appears only for file or machine runs, only when
			// PhaseConfirmationRequired is set, and only for phase ID 636. Any answer other than
			// OK ends the run before any state is reset.
			if ((theTask == ProcessTask.ProcessToFile || theTask == ProcessTask.ProcessToMachine)
				&& GALDELIO.Core.UI.UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "PhaseConfirmationRequired") && thePhase.ID == 636)
			{
				if (Messages.StartingNewPhase((CPro2DBase.UI.PhaseID)thePhase.Technology, thePhase.Name) != DialogResult.OK)
				{
					endOfProcessActions();
					return false;
				}
			}

			// The reset runs before the abort check, so both a resumed run and a fresh run start
			// with uninitialized job data, unverified tools and a cleared estimation.
			GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.MSG_INFO, TranslationController.tr("1158", this));
			ProcessDatas.InvalidateJobData();
			ProcessDatas.InitializeProcessingDatas();
			UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(false);
			ProcessTools.SetToolsVerified(false);
			((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.ResetEstimation();

			// An earlier aborted run overrides the requested task and phase. With
			// theForceContinueAbortedProcess set, it resumes without asking. Otherwise OK resumes
			// it, Ignore clears the abort status and keeps the request, and any other answer ends
			// the run.
			if (ProcessDatas.WasProcessAborted)
			{
				if (theForceContinueAbortedProcess)
				{
					theTask = (ProcessTask)ProcessDatas.AbortedTask;
					thePhase = ProcessDatas.AbortedPhase;
				}
				else
				{
					newProcessState = Messages.ConfirmContinueAbortedProcess(ProcessDatas.AbortInfos);
					switch (newProcessState)
					{
						case DialogResult.OK:
							theTask = (ProcessTask)ProcessDatas.AbortedTask;
							thePhase = ProcessDatas.AbortedPhase;
							break;
						case DialogResult.Ignore:
							ProcessDatas.ClearAbortStaus();
							break;
						default:
							endOfProcessActions();
							return false;
					}
				}
			}

			// This check comes after the abort override, so a resumed GenerateToolpathesToFile is
			// also rewritten to a silent single-phase ProcessToFile.
			if (theTask == ProcessTask.GenerateToolpathesToFile)
			{
				isSilentMode = true;
				theTask = ProcessTask.ProcessToFile;
			}
			else
			{
				isSilentMode = false;
			}
			IsMachineActive = false;
			isFirstToolChange = true;
			myProcessTask = theTask;
			myElementNumber = 0;
			myOldElementNumber = -1;

			// ProcessToFile and SinglePhase process only thePhase. ProcessToMachine and
			// FollowingPhases pass every phase from GetPhases(true) with thePhase as the start.
			// The whole-model tasks pass no start phase. ProcessSelectedPhases also forces silent
			// mode and uses GetPhases(false).
			switch (theTask)
			{
				#region Particular Phase
				case ProcessTask.ProcessToFile:
				case ProcessTask.SinglePhase:
					esOK = prepareProcessing(new List<PhaseDescriptorObject> { thePhase }, null, theTask);
					break;
				case ProcessTask.ProcessToMachine:
				case ProcessTask.FollowingPhases:
					esOK = prepareProcessing(ProcessDatas.PhaseModel.GetPhases(true), thePhase, theTask);
					break;
				#endregion
				#region AllPhases/SelectedPhases
				case ProcessTask.AllPhases:
				case ProcessTask.SelectedElements:
				case ProcessTask.ProcessToMachineAndAllowAbort:
				case ProcessTask.SelectedToolpaths:
					esOK = prepareProcessing(ProcessDatas.PhaseModel.GetPhases(true), null, theTask);
					break;
				case ProcessTask.ProcessSelectedPhases:
					isSilentMode = true;
					esOK = prepareProcessing(ProcessDatas.PhaseModel.GetPhases(false), null, theTask);
					break;
				case ProcessTask.GenerateToolpathes:
					esOK = checkAndPrepareProcessingToolpaths();							//produce toolpaths in all phases 
					break;
				#endregion
				// Any task not listed shows an abort message and fails the run.
				default:
					Messages.ErrAbort(TranslationController.tr("MachineProcessnumberNotFlip", this));
					esOK = false;
					break;
			}

			// The output cache, the saved layout and the lock are touched only after preparation
			// succeeds. A failed preparation goes straight to endOfProcessActions.
			if (esOK)
			{
				Pritalio.CommunicationController.ClearOutputCache();
				this.myBeforeProductionLayout = UILogicController.MainFrame.GetLayout();
				lockNonProcessingOperations(TripleState.False);
				resumeOldOrStartNewProcess();
			}
			else
			{
				endOfProcessActions();
			}

			return esOK;
		}
		#endregion
		#endregion
		#region PrepareProcessing Toolpaths
		/// <summary>
		/// Returns false when the selection is null or empty, when no selected phase has a
		/// non-negative physical layer, or, after an error box, when two selected phases differ in
		/// layer. For example, layers 1 and 1 pass, while 1 and 2 fail.
		/// </summary>
		bool checkAndPrepareProcessingToolpaths()
		{
			IList<PhaseDescriptorObject> userSelectedPhases = ProcessDatas.GetSelectedPhases();
			int frontFlipIndex = -1;
			if (userSelectedPhases == null) return false;
			if (userSelectedPhases.Count > 0)
			{
				// search for the first phase that belongs to a workflow step
				foreach (PhaseDescriptorObject aPhase in userSelectedPhases)
				{
					// Phases with a negative layer are skipped here, and the first non-negative
					// layer becomes the reference.
					frontFlipIndex = ProcessDatas.GetPhysicalLayer((CPro2DBase.UI.PhaseID)aPhase.Technology);
					if (frontFlipIndex >= 0)
					{
						break;
					}
				}
				if (frontFlipIndex < 0) return false;
				// all selected phases must belong to the same workflow step
				foreach (PhaseDescriptorObject pdo in userSelectedPhases)
				{
					// Every phase is compared, including skipped ones. Layers -1 and 2 give
					// reference 2, then -1 differs from 2, so the check fails.
					int actualPhaseworkFlowIndex = ProcessDatas.GetPhysicalLayer((CPro2DBase.UI.PhaseID)pdo.Technology);
					if (actualPhaseworkFlowIndex != frontFlipIndex)
					{
						System.Windows.Forms.MessageBox.Show(UILogicController.MainFrame, TranslationController.tr("MachinePhasesNoFlip", this), TranslationController.tr("MachinePhasesNoFlip", this), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
				
				// All selected phases are prepared together, with no start phase.
				return prepareProcessing(userSelectedPhases, null, ProcessTask.GenerateToolpathes);
			}
			return false;
		}
		#endregion
	}
}
