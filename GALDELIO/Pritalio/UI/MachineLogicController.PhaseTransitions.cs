/*
 * Handles the phase transitions of a running process on a Pritalio machine: it measures topography
 * with the laser head, prepares each new phase as the toolpath index advances, prepares dispense
 * phases through a tool change, and resets machine state when a process ends.
 * checkAndPrepareNewPhase and checkAndPrepareDispense both use isNewPhase, which compares
 * neighbouring entries of myPhases, and both read myToolpathIDs at the same index, so the two
 * lists run in parallel. A change of mirrored side, tracked in myOldMirroredSide, triggers the
 * bpwInteraction dialog before work continues. The parameterless endOfProcessActions runs the
 * abort-reason overload as a normal stop, then restores the vacuum from myHoldVacuumAfterProcess
 * and clears that flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.Client;
using GALDELIO.CPro2DBase;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Core.CAAManager;

using PhaseCollection = System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.PhaseDescriptorObject>;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.ParameterServer;


namespace GALDELIO.Pritalio.UI
{
    using Machines = GALDELIO.Pritalio.Machines;




    /// <summary>
    /// classes management machine control and threading
    /// </summary>
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Returns OK at once on machines without a laser head, so the phase is simply skipped;
        /// otherwise it switches to the laser with the camera off, parks the head, and runs the
        /// topography operation, returning Cancel if the operator cancels or the operation is not
        /// on the stack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DialogResult processReadTopographyPhase(PhaseDescriptorObject thePhase)
        {
            OperationReadTopography thePhaseOperation = null;

            if (!Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Laser))
                return DialogResult.OK;

            PhaseID id = (PhaseID)thePhase.Technology;

            vacuumState = true;

            switchCamera(SwitchState.Off);
            // topography always with Laser
            switchHeadType(HeadTypes.Laser);

            MoveToPause();

            bool mirroringOfNextPhase = ProcessDatas.PhaseModel.IsMirrored(thePhase.ID);

            // A full operator interaction is needed for the first phase or when the mirrored side
            // differs from the last phase; otherwise only the phase info is shown.
            if (isFirstPhase || mirroringOfNextPhase != myOldMirroredSide)
            {
                if (bpwInteraction(id, thePhase.Name) == DialogResult.Cancel)
                    return DialogResult.Cancel;
            }
            else
            {
                bpwInfoPhase(id);
            }

            thePhaseOperation = UILogicController.OperationStack.GetOperation((int)OperationID.ReadTopography) as OperationReadTopography;

            if (thePhaseOperation == null)
                return DialogResult.Cancel;

            thePhaseOperation.ActualPhase = thePhase;

            // The mode is set with true once before the loop, and each pass then resets it to
            // false before starting the measurement.
            thePhaseOperation.SetMode(true, OperationReadTopography.Area.NextPhase);

            while (true)
            {
                thePhaseOperation.SetMode(false, OperationReadTopography.Area.NextPhase);

                UILogicController.OperationStack.StartOperation((int)OperationID.ReadTopography);

                // With a tombstone head present, one measurement ends the method; otherwise the
                // operator is asked, OK repeats the loop and Cancel aborts.
                if (Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Tombstone))
                    return DialogResult.OK;

                if (GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog("No need to measure the topography on tombstone machine again.\n" +
                                                   "Continue and measure topography anyway?", string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    return DialogResult.Cancel;

                thePhaseOperation.SetMode(false, OperationReadTopography.Area.NextPhase);
            }
        }

        /// <summary>
        /// Does nothing while the machine is active; otherwise it discards all per-phase alignment
        /// transforms and clears the topography data when the operation exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void clearAlignmentAndTopography()
        {
            if (IsMachineActive)
                return;

            myAlignments = new Dictionary<PhaseID, CAATransformationBuilder>();

            OperationReadTopography operationReadTopography = UILogicController.OperationStack.GetOperation((int)OperationID.ReadTopography) as OperationReadTopography;

            if (operationReadTopography != null)
                operationReadTopography.ClearTopographyDatas(true);

        }

        /// <summary>
        /// Treats the end as a normal stop, then applies the held vacuum request once and clears it
        /// so it does not carry over to the next process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void endOfProcessActions()
        {
            endOfProcessActions(Machines.AbortReason.Stopped);

            vacuumState = myHoldVacuumAfterProcess;
            myHoldVacuumAfterProcess = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        private void endOfProcessActions(Machines.AbortReason theAbortReason)
        {
            Result theRes;
            CoverState theCoverState = default(CoverState);

            // Flags are reset and the finished status is sent before waiting for motion, so the UI
            // and status server see the end of the process at once.
            IsMachineOperating = false;
            myIsProcessAborted = false;
            lockNonProcessingOperations(TripleState.True);

            UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(Environment.MachineName, MachineStatusType.OK, MachineStatusOriginCP.ProcessFinished, string.Empty));

            IsMachineActive = false;
            updatePenStateView();

            Machines.Machine.PritalioController.SwitchOffMemory(Pritalio);

            // Cover, spindle and pause handling below only run for a normal stop whose motion
            // finished with OK; an abort or a motion error skips them.
            theRes = Pritalio.MotionIO.WaitExecutionFinished(-1);

            if (theAbortReason == Machines.AbortReason.Stopped)
            {
                if (theRes == Result.OK)
                {
                    Pritalio.Cover.GetCoverState(ref theCoverState, true);

                    // Outside Automatik mode an open cover must be closed before the head moves to
                    // pause.
                    if (Pritalio.ApplicationMode != ApplicationMode.Automatik)
                    {
                        if (theCoverState == CoverState.Opened)
                            WaitUntilCoverClosed();
                    }

                    if ((Pritalio.SpindleMotor.CurrentMotorRotation > 0))
                        Pritalio.SpindleMotor.SetRotation(0);

                    MoveToPause();
                }
            }

            // The steps from here on run for every abort reason.
            switchCoverMonitoringOffIfSpindleOff();

            (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame.IsOperating = false;
            (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame.Refresh();

            Point4D thePointData = new Point4D();

            // Moving limits are only updated when the target position can be read.
            theRes = Pritalio.Head.GetHeadPosition(CurrentPosition.Target, out thePointData);

            if (theRes == Result.OK)
                disableNotAllowedMovings(thePointData);

            if (myIsCameraConnectionLost)
                switchCamera(SwitchState.Off);

            // Outputs go to their safe state and are flushed so the change takes effect now
            // instead of waiting for a later write.
            Pritalio.MotionIO.SetOutputsSafeState(true);
            Pritalio.MotionIO.FlushOutputs();

            myIgnoreToolChange = false;

            setTempFastSpeed(false);
            setDefaultLaserFeedSpeed();
        }

        /// <summary>
        /// Index 0 always starts a phase; other indices start one only when their phase ID differs
        /// from the previous entry, e.g. IDs [A, A, B] give false for index 1 and true for index 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isNewPhase(int theIndex)
        {
            if (theIndex == 0)
                return true;

            // An index past the list count is reported as not new.
            if (myPhases.Count < theIndex)
                return false;

            if (myPhases[theIndex - 1].ID == myPhases[theIndex].ID)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns true without any action when the toolpath stays in the same phase; returns false
        /// when the non-mill/drill handling fails, fiducials are not in the camera area, or the
        /// operator cancels the side-change dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool checkAndPrepareNewPhase(int theActualToolpath)
        {
            PhaseDescriptorObject nextPhase;
            PhaseID phaseMode;
            int theActualToolNr = -1;
            bool mirroringOfNextPhase;
            bool anotherPhase;

            nextPhase = myPhases[theActualToolpath];
            phaseMode = (PhaseID)nextPhase.Technology;

            anotherPhase = this.isNewPhase(theActualToolpath);
            if (!anotherPhase)
                return true;

            // The tool number comes from the previous toolpath and stays -1 for the first one; a
            // first phase named "Dispense" is handled as DispenseTop.
            if (theActualToolpath > 0)
                theActualToolNr = ProcessDatas.ToolpathModel.GetTool(myToolpathIDs[theActualToolpath - 1]);
            else if (string.Equals(nextPhase.Name, "Dispense"))
                phaseMode = PhaseID.DispenseTop;

            // The machine stays inactive while the non-mill/drill phase steps and the fiducial
            // check run, and only becomes active once the phase is accepted.
            IsMachineActive = false;

            if (processNoneMillDrillPhases(theActualToolNr, nextPhase))
            {
                if (checkIfFiducialsInCameraArea())
                {
                    if (this.Pritalio != null && Pritalio.Camera != null)
                        Pritalio.Camera.ClearOverlay();

                    myCurrentPhase = nextPhase;
                    IsMachineActive = true;

                    mirroringOfNextPhase = ProcessDatas.PhaseModel.IsMirrored(nextPhase.ID);

                    // A side change only prompts after the first toolpath, as the first phase is
                    // set up elsewhere; the machine is inactive during the dialog and stays so on
                    // Cancel.
                    if ((theActualToolpath > 0) && (mirroringOfNextPhase != myOldMirroredSide))
                    {
                        IsMachineActive = false;

                        if (bpwInteraction(phaseMode, nextPhase.Name) == DialogResult.Cancel)
                            return false;

                        IsMachineActive = true;
                    }

                    // Remembered so the next phase compares its mirroring against this one.
                    myOldMirroredSide = mirroringOfNextPhase;

                    ViewFramePositioning viewFramePosModul =
                        ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;

                    if (viewFramePosModul != null)
                        viewFramePosModul.SetSelectedPhase(nextPhase.ID);

                    bpwInfoPhase(phaseMode);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Returns true for toolpaths that continue a phase or start a non-dispense phase, so it
        /// only acts at the start of a dispense phase.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool checkAndPrepareDispense(int theActualToolpath)
        {
            PhaseDescriptorObject nextPhase;
            PhaseID phaseMode;
            bool anotherPhase;

            anotherPhase = this.isNewPhase(theActualToolpath);
            if (!anotherPhase)
                return true;

            nextPhase = myPhases[theActualToolpath];
            phaseMode = (PhaseID)nextPhase.Technology;

            if (theActualToolpath == 0 && string.Equals(nextPhase.Name, "Dispense"))
                phaseMode = PhaseID.DispenseTop;

            if (!PhaseCheck.IsDispensePhase(phaseMode))
                return true;

            // Without a tombstone head the operator must pick Ignore to go on; any other answer
            // stops the phase.
            if (!Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Tombstone))
            {
                if (Messages.ErrIgnoreAbort(TranslationController.tr("AskContinueWithoutHead", this)) != DialogResult.Ignore)
                    return false;
            }

            // Unlike checkAndPrepareNewPhase, the tool is taken from the current toolpath, because
            // the dispenser must be picked up before this phase runs.
            int theDispenserPhaseID = myToolpathIDs[theActualToolpath];
            int theActualToolNr1 = ProcessDatas.ToolpathModel.GetTool(theDispenserPhaseID);

            // A negative tool number means no tool is assigned; this and a failed tool change both
            // log warnings and return false.
            if (theActualToolNr1 >= 0)
            {
                if (!isOKStatus(processToolChange(theActualToolNr1, 1.0, double.PositiveInfinity)))
                {
                    GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, string.Format("Dispenser tool change failed: {0}", this));
                    return false;
                }
                else
                    return true;
            }
            else
            {
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, string.Format("Dispenser couldn't be sucked at phase {0}, toolnr: {1}!", theDispenserPhaseID, theActualToolNr1));
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, string.Format("No Tool for Phase {0}!", this));
                return false;
            }
        }

    }
}
