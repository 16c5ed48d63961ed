/*
 * Decides and starts the next step of a machining run, and adds a few machine-type checks to the
 * controller. processingNext is the central step. A toolpath due for repetition is restarted in
 * place. Otherwise alignment data is seeded after a fiducial drilling phase, hidden data phases
 * are offered for skipping, and then either the run finishes or the next phase is checked,
 * prepared and handed to the spooler. These steps share the class's phase list, the phase index
 * myToolpathInProcess, the element number and the abort, pause and cover flags.
 * checkAndRevise25DData works apart from this flow and removes 3D phases from a phase list for two
 * machine types after asking the user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using PhaseID = GALDELIO.CPro2DBase.UI.PhaseID;

namespace GALDELIO.Pritalio.UI
{
	public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
	{
		/// <summary>
		/// True only for two machine types, compared by the string name of MachineType; false when
		/// no machine object is set.
		/// </summary>
		public override bool IsWeldingScenario
		{
			get
			{
				if (Pritalio != null)
				{
					if (Pritalio.MachineType.ToString() != "AU100V")
					{
						return Pritalio.MachineType.ToString() == "AU400V";
					}
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// False when half the working-area height is greater than half the device height plus the
		/// device offset, otherwise true.
		/// </summary>
		public bool IsTMCTPCPossible
		{
			get
			{
				double halfWorkingHeight = Convert.ToDouble(Pritalio.PritalioSettings.WorkingArea_mm.Height / 2.0);
				double deviceHeight = Convert.ToDouble(Pritalio.TMCTPCDevice.TMCTPCDefinition.Height);
				double deviceOffset = Convert.ToDouble(Pritalio.TMCTPCDevice.TMCTPCDefinition.Offset);
				// Example: a working height of 300 gives 150; a device height of 200 with offset
				// 40 gives 140, so 150 > 140 and the result is false. With offset 60 the limit is
				// 160 and the result is true.
				if (halfWorkingHeight > deviceHeight / 2.0 + deviceOffset)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// True only when the current index is in range, work is left, and the phase there starts a
		/// new phase, is a data phase and is hidden in the phase model. A missing list or an index
		/// out of range gives false, which also ends the prompt loop in processingNext.
		/// </summary>
		private bool isNextPhaseNotVisibleExecutable()
		{
			if (myPhases == null || myToolpathInProcess < 0 || myToolpathInProcess >= myPhases.Count)
			{
				return false;
			}
			if (noToolpathOrSelectedElementsLeft)
			{
				return false;
			}
			if (!isNewPhase(myToolpathInProcess) || !myPhases[myToolpathInProcess].IsDataPhase)
			{
				return false;
			}
			return !ProcessDatas.PhaseModel.GetIsVisible(myPhases[myToolpathInProcess].ID);
		}

		/// <summary>
		/// Only UkeK and UkeV are checked. It returns null when the user cancels, the original list
		/// when no usable 3D phase exists, and otherwise a new list without any 3D phases. allUsablePhases3D
		/// stays true when every usable phase is 3D, and then only an OK dialog is shown.
		/// </summary>
		private IList<PhaseDescriptorObject> checkAndRevise25DData(IList<PhaseDescriptorObject> thePhases)
		{
			// Every other machine type gets the list back unchanged.
			if (Pritalio.MachineType.ToString() == "UkeK" || Pritalio.MachineType.ToString() == "UkeV")
			{
				bool hasUsable3DPhase = false;
				bool allUsablePhases3D = true;
				foreach (PhaseDescriptorObject thePhase in thePhases)
				{
					// Only usable phases change the two flags; unusable ones are ignored here.
					if (ProcessDatas.IsPhaseUsable((CPro2DBase.UI.PhaseID)thePhase.Technology))
					{
						if (ProcessDatas.Is3DPhase((CPro2DBase.UI.PhaseID)thePhase.Technology))
						{
							hasUsable3DPhase = true;
						}
						else
						{
							allUsablePhases3D = false;
						}
					}
				}
				if (!hasUsable3DPhase)
				{
					return thePhases;
				}
				string caption = TranslationController.tr("#msgBox_Warning", this);
				string text = TranslationController.tr("#msgBox_WrongVersion_Message", this) + Environment.NewLine;
				DialogResult dialogResult;
				if (allUsablePhases3D)
				{
					text += TranslationController.tr("#msgBox_WrongVersion2", this);
					dialogResult = CProMessageBox.ShowDialogOn(UILogicController.MainFrame, caption, text, TranslationController.tr("#msgBox_btnOk_Text"), MessageBoxIcon.Exclamation);
				}
				else
				{
					text = text + TranslationController.tr("#msgBox_WrongVersion_Line1", this) + Environment.NewLine;
					text += TranslationController.tr("#msgBox_WrongVersion_Question", this);
					dialogResult = CProMessageBox.ShowDialogOn(UILogicController.MainFrame, caption, text, TranslationController.tr("#msgBox_btnYes_Text"), TranslationController.tr("#msgBox_btnNo_Text"), MessageBoxIcon.Exclamation);
				}
				// Either dialog's result is compared only with Cancel, so any other answer leads
				// on to the filtering.
				if (dialogResult == DialogResult.Cancel)
				{
					base.quickInfo("CANCEL", this);
					return null;
				}
				IList<PhaseDescriptorObject> list = new List<PhaseDescriptorObject>();
				{
					foreach (PhaseDescriptorObject thePhase2 in thePhases)
					{
						// This filter checks only Is3DPhase, not usability, so unusable 3D phases
						// are dropped too and unusable 2D phases are kept.
						if (!ProcessDatas.Is3DPhase((CPro2DBase.UI.PhaseID)thePhase2.Technology))
						{
							list.Add(thePhase2);
						}
					}
					return list;
				}
			}
			return thePhases;
		}

		private void processingNext()
		{
			base.resetProcessingState();
			// When the toolpath is to be repeated, the phase index is not advanced. The element
			// counter and link numbers are reset, and the spooler restarts the same toolpath
			// unless the run was aborted meanwhile.
			if (getAndCalculateToolpathRepeatMode(myToolpathInProcess))
			{
				setPenState(PenState.Up);
				myElementNumber = 0;
				iniToolpathLinkNumbers();
				UILogicController.InstanceRP.MachiningDisplay.PrepareProcessedPresentations(myToolpathElements);
				if (myIsProcessAborted)
				{
					stopSpindle();
					endOfProcessActions();
					quickInfo("MachineLogicControlBase.MsgNext", this);
					return;
				}
				startSpooler();
				return;
			}
			// Runs before the skip loop because it reads the phase one position behind the index,
			// and skipping would move the index.
			createAlignmentDataForDrillFiducialPhase();
			// This repeats so that several hidden phases in a row each get their own prompt. If
			// the user confirms instead of skipping, the loop ends and that phase is processed.
			while (isNextPhaseNotVisibleExecutable())
			{
				string text = TranslationController.format("#msgBox_ProcessHasBeenTerminated", this, myPhases[myToolpathInProcess].Name);
				DialogResult dialogResult = CProMessageBox.ShowDialog(TranslationController.tr("#msgBox_Warning", this), text, TranslationController.tr("#msgBox_btnOk_Text", this), TranslationController.tr("#msgBox_btnSkipPhase_Text", this), MessageBoxIcon.Asterisk);
				// A Cancel result skips. The inner loop steps past every consecutive entry sharing
				// the current phase ID and stops early once nothing is left.
				if (DialogResult.Cancel == dialogResult)
				{
					int objectID = myPhases[myToolpathInProcess].ID;
					while (!noToolpathOrSelectedElementsLeft && myPhases[myToolpathInProcess].ID == objectID)
					{
						myToolpathInProcess++;
					}
				}
				else
				{
					break;
				}
			}
			// Reached when nothing was left at the start or after the last phases were skipped.
			// Tasks other than milling, optimizing and drilling get their final phases processed
			// before the finish message.
			if (noToolpathOrSelectedElementsLeft)
			{
				stopSpindle();
				MoveToPause();
				IsMachineActive = false;
				if (myProcessTask != ProcessTask.Milling && myProcessTask != ProcessTask.Optimize && myProcessTask != ProcessTask.Drilling)
				{
					processFinalNoneMillDrillPhases();
				}
				endOfProcessActions();
				showFinishedMessage();
				GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.MSG_INFO, TranslationController.tr("1158", this));
				return;
			}
			IsMachineOperating = true;
			// Set from the phase-to-toolpath mapping rather than from the raw phase index.
			ProcessDatas.ActualToolpathIndex = toolpathNoOfPhase(myToolpathInProcess);
			if (!checkAndPrepareNewPhase(myToolpathInProcess))
			{
				stopSpindle();
				endOfProcessActions();
				quickInfo("MachineLogicControlBase.MsgNext", this);
				return;
			}
			// A failed dispense check ends the run without the stopSpindle call made by the
			// neighbouring failure branches.
			if (!checkAndPrepareDispense(myToolpathInProcess))
			{
				endOfProcessActions();
				quickInfo("MachineLogicControlBase.MsgNext", this);
				return;
			}
			// On this failure the run is not ended. With the cover open or a pause set, the index
			// moves past this phase and the display is reset. Otherwise the index stays on this
			// phase.
			if (!prepareProcessingToolpath(myToolpathInProcess, -1))
			{
				if (isCoverOpenUnderProcess || myIsPause)
				{
					myToolpathInProcess++;
					myElementNumber = 0;
					iniToolpathLinkNumbers();
					UILogicController.InstanceRP.MachiningDisplay.PrepareProcessedPresentations(myToolpathElements);
				}
				quickInfo("MachineLogicControlBase.MsgNext", this);
				return;
			}
			if (!setToolpathRepeatModeValues(myToolpathInProcess))
			{
				stopSpindle();
				endOfProcessActions();
				quickInfo("MachineLogicControlBase.MsgNext", this);
				return;
			}
			if (myIsProcessAborted)
			{
				stopSpindle();
				endOfProcessActions();
				quickInfo("MachineLogicControlBase.MsgNext", this);
				return;
			}
			// The index is advanced before spooling starts, so while spooling, myToolpathInProcess
			// already points one past the phase that was just prepared.
			myToolpathInProcess++;
			myElementNumber = 0;
			iniToolpathLinkNumbers();
			UILogicController.InstanceRP.MachiningDisplay.PrepareProcessedPresentations(myToolpathElements);
			startSpooler();
		}

		private void createAlignmentDataForDrillFiducialPhase()
		{
			// Puts a transformation builder with a vertical flip under the fiducial-reading phase
			// that matches the phase just before the current index, when that earlier phase was a
			// fiducial drilling phase.
			if (myToolpathInProcess >= myPhases.Count)
			{
				return;
			}
			// When spooling the first phase, only a phase whose Technology equals 1 continues.
			if (myProcessTask == ProcessTask.Spooling && isFirstPhase && myPhases[myToolpathInProcess].Technology != 1)
			{
				return;
			}
			// Index 0 has no previous phase to look at.
			if (myToolpathInProcess <= 0)
			{
				return;
			}
			PhaseID phaseID = (PhaseID)myPhases[myToolpathInProcess - 1].Technology;
			// The back and front variants are matched by the enum value's name, as strings.
			if (phaseID != PhaseID.DrillFiducial && phaseID.ToString() != "DrillingFiducialBack" && phaseID.ToString() != "DrillingFiducialFront")
			{
				return;
			}
			// The back and front drilling phases override the general mapping: front pairs with the
			// top fiducial reading, back with the bottom one.
			PhaseID phaseID2 = getCorrespondingFiducialPhase(myPhases[myToolpathInProcess - 1]);
			if (phaseID.ToString() == "DrillingFiducialBack")
			{
				phaseID2 = PhaseID.ReadFiducialsBottom;
			}
			else if (phaseID.ToString() == "DrillingFiducialFront")
			{
				phaseID2 = PhaseID.ReadFiducialsTop;
			}
			if (myAlignments == null)
			{
				myAlignments = new Dictionary<PhaseID, CAATransformationBuilder>();
			}
			// An existing non-null builder is kept, so alignment data already stored for that
			// fiducial phase is not replaced. A missing or null entry gets a new builder whose
			// only step is addFlipVertical(1.0).
			if (!myAlignments.ContainsKey(phaseID2) || myAlignments[phaseID2] == null)
			{
				CAATransformationBuilder cAATransformationBuilder = new CAATransformationBuilder();
				cAATransformationBuilder.addFlipVertical(1.0);
				myAlignments[phaseID2] = cAATransformationBuilder;
			}
		}
	}
}
