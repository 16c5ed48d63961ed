/*
 * Runs the phases of the phase table that come before a given phase and are neither milling nor
 * drilling phases, driving the machine and the operator through each one. The phase list is walked
 * in table order. Phases at or below the last processed order are skipped, and the walk returns at
 * the first phase whose order reaches the target phase. Each phase in between is dispatched by the
 * name of its technology. Pause, material and tool phases wait for an operator dialog and send
 * status messages. Fiducial and topography phases switch vacuum on and run their reading routine.
 * Start phases launch an operation on the operation stack. The fields isFirstPhase,
 * myCurrentPhase, myIsAutozoomed and vacuumState are updated along the way.
 */
namespace GALDELIO.Pritalio.UI
{
	using System;
	using System.Linq;
	using System.Diagnostics;
	using System.Windows.Forms;

	using GALDELIO.Core;
    using GALDELIO.Core.Client;
	using GALDELIO.Core.Device;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.OCC.Common;
	using GALDELIO.Core.ParameterServer;
    using GALDELIO.CPro2DBase.OCC.Algo;
    using GALDELIO.CPro2DBase.UI;

    using Core.Utility;

    using Machines;
    using Machines.Machine;


    /// <summary>
	/// Implementation der Pritalio spezifischen Prozess Ablaufsteuerung.
	/// </summary>
	public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
	{
		/// <summary>
		/// Process der einzelnen Phasen, die keine Fräs- oder Bohrphasen sind.
        /// </summary>
        /// <param name="theLastDataOrder">Die Reihenfolgenummer der zuletzt bearbeiteten Phase.</param>
        /// <param name="thePhase">Phase, bis zu der die vorangehenden Phasen bearbeitet werden.</param>
        /// <returns>Ein Wert vom Typ<c>bool</c> - <c>true</c> bei erfolgreicher Abarbeitung,
        /// sonst <c>false</c>.
        /// </returns>
        private bool processNoneMillDrillPhases(int theLastDataOrder, PhaseDescriptorObject thePhase)
		{
			// Alignment and measurement tasks run no intermediate phases, so the method reports
			// success without touching the phase table.
			if (myProcessTask == ProcessTask.Align || myProcessTask == ProcessTask.Measure)
			{
				return true;
			}

			// A negative order means no phase has been processed yet, so the next phase handled
			// counts as the first one. A single-phase task then has nothing before its phase to
			// run.
			if (theLastDataOrder < 0)
			{
				isFirstPhase = true;

				if (myProcessTask == ProcessTask.SinglePhase)
				{
					return true;
				}
			}

			// The positioning view frame is used to read the phase the operator selected and to
			// highlight each phase while it runs.
			var theMainFrame = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;

			PhaseDescriptorObject startPhase = null;

			// When following phases start at the first phase, the run resumes from the phase
			// selected in the view, and the loop skips every phase until that one is reached.
			if (myProcessTask == ProcessTask.FollowingPhases && thePhase.ID == myFirstPhase.ID)
			{
				startPhase = theMainFrame.GetSelectedPhase();
			}

			// The job view is zoomed at most once per call, on the first phase that actually runs.
			myIsAutozoomed = false;

			// Records whether an operation was started from the operation stack by the tool change
			// or process start cases. It decides the result once the target phase is reached.
			bool hasExecuted = false;

            // Process loop for all Phases in the Table
            foreach (PhaseDescriptorObject currentPhase in ProcessDatas.PhaseModel.GetPhases(false))
            {
                myCurrentPhase = currentPhase;

                if (startPhase != null)
                {
                    if (startPhase.ID != currentPhase.ID)
                    {
                        continue;
                    }

                    // Clearing the start phase stops the filtering, so all later phases take the
                    // normal path.
                    startPhase = null;
                }

                // Only phases ordered before the target are run. Example: with theLastDataOrder 2
                // and thePhase.Order 6, orders 0 to 2 are skipped, 3 to 5 are run, and the method
                // returns at 6.
                if (currentPhase.Order < thePhase.Order)
                {
                    if (currentPhase.Order <= theLastDataOrder)
                    {
                        isFirstPhase = false;
                        continue;
                    }

                    // The view is fitted to the job before the first phase that really runs, and
                    // not for skipped phases.
                    if (!myIsAutozoomed)
                    {
                        UILogicController.InstanceRP.MachiningDisplay.MachiningView.ViewFitJob();
                        UILogicController.InstanceRP.MachiningDisplay.RefreshTheView();
                        myIsAutozoomed = true;
                    }
                }
                else
                {
                    // Every path from here returns, so a phase at or after the target order is
                    // never dispatched by the switch.
                    if (myFirstPhase != null && myFirstPhase.ID == thePhase.ID)
                    {
                        isFirstPhase = true;
                    }

                    // If the view was zoomed to the job, it is widened again to show job and
                    // machine.
                    if (myIsAutozoomed)
                    {
                        UILogicController.InstanceRP.MachiningDisplay.MachiningView.ViewFitJobAndMachine();
                        UILogicController.InstanceRP.MachiningDisplay.RefreshTheView();
                    }

                    // Success is returned unless an operation was started and no phase in the
                    // table is a drilling or milling phase. In that case the process is ended,
                    // aborted and false is returned.
                    if (!hasExecuted || ProcessDatas.PhaseModel.GetPhases(false).Any(p => ProcessDatas.IsDrillPhase((PhaseID)p.Technology) || ProcessDatas.IsMillingPhaseID((CPro2DBase.UI.PhaseID)p.Technology)))
                    {
                        return true;
                    }

                    endOfProcessActions();
                    bpwAbort();
                    return false;
                }

                bool mirroredSide = ProcessDatas.PhaseModel.IsMirrored(currentPhase.ID);

                // The switch compares the enum member name as text, so a technology value without
                // a named member falls to the default case.
                PhaseID phaseId = (PhaseID)ProcessDatas.PhaseModel.GetTechDescriptor(currentPhase.ID);

                if (theMainFrame != null)
                {
                    theMainFrame.SetSelectedPhase(currentPhase.ID);
                }

                switch (phaseId.ToString())
                {
                    case "Pause":
                    case "FlipMaterial":
                    case "MountMaterial":
                    {
                        if (this.Pritalio.Movement != null)
                        {
                            this.Pritalio.Movement.MoveToPause();
                        }

                        // Pause maps to MC100, FlipMaterial to MC101 and MountMaterial to MC102.
                        // The same origin tags the waiting, abort and continue messages.
                        MachineStatusOriginCP origin = phaseId.ToString() == "Pause"
                                                       ? MachineStatusOriginCP.MC100
                                                       : phaseId == PhaseID.FlipMaterial
                                                         ? MachineStatusOriginCP.MC101
                                                         : MachineStatusOriginCP.MC102;

                        UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(Environment.MachineName, MachineStatusType.Warning, origin, Properties.Resources.STATUS_WAITING_FOR_USER));
                        vacuumState = false;
                        actionForNonDataPhase();
                        // The side of this phase is stored, and alignment and topography data are
                        // cleared before the operator is asked to continue.
                        myOldMirroredSide = mirroredSide;
                        clearAlignmentAndTopography();

                        // Any dialog result other than OK sends an abort status and ends the run
                        // with false.
                        if (bpwInteraction(phaseId, currentPhase.Name) != DialogResult.OK)
                        {
                            UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(Environment.MachineName, MachineStatusType.Error, origin, Properties.Resources.STATUS_USER_ABORT));
                            return false;
                        }

                        UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(Environment.MachineName, MachineStatusType.Info, origin, Properties.Resources.STATUS_USER_CONTINUE));
                        break;
                    }

                    case "ReadFiducialsTop":
                    case "ReadFiducialLayer2":
                    case "ReadFiducialLayer3":
                    case "ReadFiducialLayer4":
                    case "ReadFiducialLayer5":
                    case "ReadFiducialLayer6":
                    case "ReadFiducialLayer7":
                    case "ReadFiducialsBottom":
                        // Vacuum is switched on for the reading and switched off again if the
                        // reading does not end with OK.
                        vacuumState = true;

                        if (processReadFiducialPhase(currentPhase) != DialogResult.OK)
                        {
                            vacuumState = false;
                            return false;
                        }
                        break;

                    case "ReadTopographyTop":
                    case "ReadTopographyLayer2":
                    case "ReadTopographyLayer3":
                    case "ReadTopographyLayer4":
                    case "ReadTopographyLayer5":
                    case "ReadTopographyLayer6":
                    case "ReadTopographyLayer7":
                    case "ReadTopographyBottom":
                        vacuumState = true;

                        if (processReadTopographyPhase(currentPhase) != DialogResult.OK)
                        {
                            vacuumState = false;
                            return false;
                        }
                        break;

                    case "Aperture":
                    case "Aperture2":
                    case "Aperture3":
                    case "Aperture4":
                    case "Aperture5":
                    case "Aperture6":
                    case "Aperture7":
                    case "Aperture8":
                    case "Laser":
                        // All aperture and laser phases report under MC103 and wait for the
                        // operator to confirm the tool change.
                        UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(Environment.MachineName, MachineStatusType.Warning, MachineStatusOriginCP.MC103, Properties.Resources.STATUS_AUTOMATIC_TOOL_CHANGE));
                        vacuumState = false;
                        actionForNonDataPhase();

                        if (bpwInteraction(phaseId, currentPhase.Name) != DialogResult.OK)
                        {
                            UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(Environment.MachineName, MachineStatusType.Error, MachineStatusOriginCP.MC103, Properties.Resources.STATUS_USER_ABORT));
                            return false;
                        }

                        UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(Environment.MachineName, MachineStatusType.Info, MachineStatusOriginCP.MC103, Properties.Resources.STATUS_USER_CONTINUE));
                        break;

                    // The board-finished phase moves the machine to the pause position and turns
                    // the vacuum off. It then ends the method with success, so later phases are
                    // not visited.
                    case "BoardProductionFinished":
                        if (this.Pritalio.Movement != null)
                        {
                            this.Pritalio.Movement.MoveToPause();
                        }

                        vacuumState = false;
                        actionForNonDataPhase();
                        return true;

                    case "AutomaticToolChange":
                    {
                        actionForNonDataPhase();
                        bpwUserAction(phaseId);

                        // The start command for the automatic tool change depends on the
                        // configured sequence: the material parameters by default, the material placement when the alternative sequence
                        // is used.
                        int commandId = (int)OperationID.MaterialParameters;

                        if (UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "UseAlternativeSequence"))
                        {
                            commandId = (int)OperationID.MaterialPlacement;
                        }

                        UILogicController.InstanceRP.MachiningDisplay.RefreshTheView();
                        // The operation is started and its execution status is read back from the
                        // stack. A failed status ends the process, aborts and returns false.
                        UILogicController.OperationStack.StartOperation(commandId, true);

                        if (UILogicController.OperationStack.GetOperation(commandId).ExecutionStatus == ExecutionStatus.Failed)
                        {
                            endOfProcessActions();
                            bpwAbort();
                            return false;
                        }

                        // Marking the started operation lets the check at the target phase decide
                        // the result.
                        hasExecuted = true;
                        break;
                    }

                    case "ProcessStart":
                        actionForNonDataPhase();
                        bpwUserAction(phaseId);

                        // Placement is started with the current process task as argument. A
                        // failure is handled as for the automatic tool change.
                        UILogicController.OperationStack.StartOperation((int)OperationID.Placement, myProcessTask);

                        if (UILogicController.OperationStack.GetOperation((int)OperationID.Placement).ExecutionStatus == ExecutionStatus.Failed)
                        {
                            endOfProcessActions();
                            bpwAbort();
                            return false;
                        }

                        hasExecuted = true;
                        break;

                    default:
                        // Data phases need nothing here. Other phases turn the vacuum off and wait
                        // for the operator, and a non-OK result returns false without sending a
                        // status message.
                        if (!currentPhase.IsDataPhase)
                        {
                            vacuumState = false;
                            actionForNonDataPhase();

                            if (bpwInteraction(phaseId, currentPhase.Name) != DialogResult.OK)
                            {
                                return false;
                            }
                        }
                        break;
                }

                // Once any phase has been dispatched, the phases after it are no longer the first
                // one.
                isFirstPhase = false;
            }

			// Reached when no phase in the table has an order at or past the target, or when the
			// start phase selected in the view is never found.
			return true;
		}
    }
}
