/*
 * Prepares one toolpath for machining and, where a fiducial phase applies, reads the fiducials
 * that align it. prepareProcessingToolpath loads the elements and selects the head, then finds a
 * start height. It may read fiducials through getReadFiducialPhase and processReadFiducialPhase,
 * then aligns the elements and may offer a placement when the job is out of the working area. It
 * finishes with the tool change. The methods share state through myAlignments, myDoReadFiducials
 * and IsMachineActive, and every failure path ends with endOfProcessActions and returns false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.Machines;

using CameraFocus = GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Focus;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Prepares the elements for a one or a usergroup phase
        /// </summary>
        private bool prepareProcessingToolpath(int theToolpathNumber, int theOldElementNumber = -1)
        {
            //zunächst die Datenbankelemente holen
            int lToolpathID = myToolpathIDs[theToolpathNumber];
            IList<IList<Toolpath2DElement>> lListsElements;
            // getToolpathElements fills the element lists and reports the depth mode; Invalid
            // means there is nothing to process, so the spindle is stopped before the end actions
            // run.
            DepthProcessMode lDepthProcessMode = getToolpathElements(theToolpathNumber, out lListsElements);

            if (lDepthProcessMode == DepthProcessMode.Invalid)
            {
                stopSpindle();
                endOfProcessActions();
                return false;
            }

            // The tool stored for the toolpath decides the head type; if the head cannot be
            // switched, the process ends without stopping the spindle.
            int lDatabaseToolID = ProcessDatas.ToolpathModel.GetTool(lToolpathID);
            Core.Client.IContracts.Enumerations.Type.ToolType lToolIDFromDatabase;

            lToolIDFromDatabase = ProcessDatas.ToolModel.GetToolType(lDatabaseToolID);
            if (!switchHeadType(lToolIDFromDatabase, false))
            {
                endOfProcessActions();
                return false;
            }

            // PositiveInfinity stays as the start height when the mode is neither Stepwise nor
            // Combined, or when no suitable element is found; it is passed unchanged to
            // processToolChange.
            double lStartHeight = double.PositiveInfinity;

            if (lDepthProcessMode == DepthProcessMode.Stepwise || lDepthProcessMode == DepthProcessMode.Combined)
            {
                if (lListsElements != null)
                {
                    bool lFound = false;
                    // The first element in any list that is neither MOVETOPROCESSPOS nor ZPOSITION
                    // supplies the start height, and lFound also ends the outer loop; for example
                    // [MOVETOPROCESSPOS, ZPOSITION, element with ZLevel -0.2] gives -0.2.
                    foreach (IList<Toolpath2DElement> lElements in lListsElements)
                    {
                        foreach (Toolpath2DElement element in lElements)
                        {
                            if (element.Type != Toolpath2DElementType.MOVETOPROCESSPOS)
                                if (element.Type != Toolpath2DElementType.ZPOSITION)
                                {
                                    lStartHeight = element.ZLevel;
                                    lFound = true;
                                    break;
                                }
                        }
                        if (lFound)
                            break;
                    }
                }
            }

            // getToolpath2D builds the 2D toolpath from the current elements and returns the tool
            // length; it is called again whenever alignment or placement replaces the elements.
            double lToolLength = getToolpath2D(lListsElements, lToolpathID, lDepthProcessMode);

            if (lDepthProcessMode == DepthProcessMode.Combined)
            {
                // When resuming in Combined mode, the Z of the earlier element overrides the
                // scanned height; the default -1 and out-of-range numbers keep the scanned value.
                if (theOldElementNumber >= 0 && theOldElementNumber < myToolpathElements.Count)
                {
                    lStartHeight = myToolpathElements[theOldElementNumber].Z;
                }
            }

            PhaseDescriptorObject lPhase = getReadFiducialPhase(myPhases[theToolpathNumber]);

            // Fiducials are offered only for non-drill phases that have a fiducial phase whose
            // alignment is not yet stored in myAlignments.
            if (!ProcessDatas.IsDrillPhase((PhaseID)myPhases[theToolpathNumber].Technology)
                && lPhase != null
                && !myAlignments.ContainsKey((PhaseID)lPhase.Technology))
            {
                // Any result other than OK, including a null phase, which yields Cancel, aborts
                // the job.
                if (processReadFiducialPhase(lPhase) != DialogResult.OK)
                {
                    bpwAbort();
                    endOfProcessActions();
                    return false;
                }

                // A mandatory alignment that is still missing after the offer to read it (reading
                // declined or not possible) stops the job here.
                if (GALDELIO.Core.UI.UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "AlignmentMandatory")
                    && !myAlignments.ContainsKey((PhaseID)lPhase.Technology))
                {
                    bpwAbort();
                    endOfProcessActions();
                    return false;
                }

                // Reading fiducials switches to the camera head, so the toolpath's own head is
                // selected again.
                switchHeadType(lToolIDFromDatabase, false);
            }

            IList<IList<Toolpath2DElement>> lAlignedElements;
            // The elements are replaced only when alignment succeeds and returns lists; the tool
            // length is then recomputed, and the view is refitted if autozoom is on.
            if (AlignToolpath(myPhases[theToolpathNumber], lListsElements, out lAlignedElements) && lAlignedElements != null)
            {
                lListsElements = lAlignedElements;
                lToolLength = getToolpath2D(lListsElements, lToolpathID, lDepthProcessMode);
                if (myIsAutozoomed)
                {
                    UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation();
                    UILogicController.InstanceRP.MachiningDisplay.MachiningView.ViewFitJob();
                }
            }

            if (isOutOfWorkingArea)
            {
                // OK runs the placement operation and Ignore aborts; any other answer carries on
                // with the job as it is.
                DialogResult lAnswer = Messages.AskOutOfWorkingArea();
                if (lAnswer == DialogResult.OK)
                {
                    OperationPlacement lPlacement = UILogicController.OperationStack.GetOperation((int)OperationID.Placement) as OperationPlacement;
                    UILogicController.OperationStack.StartOperation((int)OperationID.Placement, myProcessTask);
                    // After a non-canceled placement, the elements are reloaded, realigned and
                    // measured again.
                    if (lPlacement.ExecutionStatus == ExecutionStatus.Canceled)
                    {
                        endOfProcessActions();
                        bpwAbort();
                        return false;
                    }

                    lDepthProcessMode = getToolpathElements(theToolpathNumber, out lListsElements);
                    if (lDepthProcessMode == DepthProcessMode.Invalid)
                    {
                        endOfProcessActions();
                        bpwAbort();
                        return false;
                    }

                    if (AlignToolpath(myPhases[theToolpathNumber], lListsElements, out lAlignedElements) && lAlignedElements != null)
                        lListsElements = lAlignedElements;

                    lToolLength = getToolpath2D(lListsElements, lToolpathID, lDepthProcessMode);
                }
                else if (lAnswer == DialogResult.Ignore)
                {
                    endOfProcessActions();
                    bpwAbort();
                    return false;
                }
            }

            // The machine is marked active and the tool's head is selected once more before the
            // tool change.
            IsMachineActive = true;
            switchHeadType(lToolIDFromDatabase, false);

            // processToolChange receives the tool, its length and the start height; an OK status
            // is the only path that returns true.
            if (isOKStatus(processToolChange(lDatabaseToolID, lToolLength, lStartHeight)))
                return true;

            // On failure, the end actions are skipped while the cover is open during the process
            // or the job is paused.
            if (!isCoverOpenUnderProcess && !myIsPause)
                endOfProcessActions();

            return false;
        }


        /// <summary>
        /// Returns the fiducial phase for thePhase, or null when the plated-drilling processing
        /// cycles sum below 0.001 (also when there are none) or no fiducial phase corresponds. For
        /// a read-fiducial phase, the passed object's ID and mirroring are overwritten from the
        /// first toolpath's phase.
        /// </summary>
        private PhaseDescriptorObject getReadFiducialPhase(PhaseDescriptorObject thePhase)
        {
            double lDistance = 0.0;
            List<int> lIndices = ProcessDatas.GetIndicesOfPhase(CPro2DBase.UI.PhaseID.DrillingPlated);
            foreach (int index in lIndices)
                lDistance += ProcessDatas.GetProcessingCycle(index);

            if (lDistance < 0.001)
                return null;

            PhaseID lPhaseType = (PhaseID)thePhase.Technology;
            if (PhaseCheck.IsReadFiducialPhase(lPhaseType))
            {
                int lPhaseID = ProcessDatas.PhaseModel.GetPhase(myToolpathIDs[0]);
                thePhase.ID = lPhaseID;
                thePhase.IsMirrored = ProcessDatas.PhaseModel.IsMirrored(lPhaseID);
            }

            PhaseID lCorrespondingReadFiducialPhase = getCorrespondingFiducialPhase(thePhase);
            if (lCorrespondingReadFiducialPhase == (PhaseID)NoFiducialPhase)
                return null;

            // An existing phase with the matching technology is preferred.
            IList<PhaseDescriptorObject> lPhases = ProcessDatas.PhaseModel.GetPhases(false);
            foreach (PhaseDescriptorObject lPhase in lPhases)
            {
                if (lPhase.Technology == (int)lCorrespondingReadFiducialPhase)
                    return lPhase;
            }

            // If none exists, a descriptor with ID -1 is built, named after the enum value and
            // keeping the passed mirroring.
            return new PhaseDescriptorObject(-1, lCorrespondingReadFiducialPhase.ToString(), (int)lCorrespondingReadFiducialPhase, -1, -1, thePhase.IsMirrored, true);
        }

        /// <summary>
        /// Returns Cancel for a null phase; returns OK without reading when there is no camera
        /// head, when reading was declined earlier, or when the alignment operation lists no
        /// fiducials for the phase.
        /// </summary>
        private DialogResult processReadFiducialPhase(PhaseDescriptorObject thePhase)
        {
            if (thePhase == null)
                return DialogResult.Cancel;

            if (!Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.CAMERAHEAD))
                return DialogResult.OK;

            if (!myDoReadFiducials)
                return DialogResult.OK;

            IOperationController lOperation = UILogicController.OperationStack.GetOperation((int)OperationID.Alignment);
            if (lOperation is OperationAlignment)
            {
                bool lFiducialIsOnTheOtherSide = false;
                int lCount = ((OperationAlignment)lOperation).GetFiducialDescriptions(thePhase, thePhase.IsMirrored, ref lFiducialIsOnTheOtherSide).Count;
                if (lCount <= 0)
                    return DialogResult.OK;
            }

            // The previous active flag is kept so every return other than Cancel from the dialog
            // can restore it; vacuum, camera and camera head are set up before any prompt.
            bool lOldIsMachineActive = IsMachineActive;
            IsMachineActive = true;
            vacuumState = true;
            switchCamera(SwitchState.ACTIVATE);
            switchHeadType(HeadTypes.CAMERAHEAD, false);

            // On later phases on the same side, only an information message is shown; otherwise
            // the user is asked, where Cancel propagates and No turns off fiducial reading for
            // later phases while still returning OK.
            if (!isFirstPhase && thePhase.IsMirrored == myOldMirroredSide)
            {
                bpwInfoPhase((PhaseID)thePhase.Technology);
            }
            else
            {
                DialogResult lDialogResult = bpwInteraction((PhaseID)thePhase.Technology, thePhase.Name);

                if (lDialogResult == DialogResult.Cancel)
                    return DialogResult.Cancel;
                else if (lDialogResult == DialogResult.No)
                {
                    IsMachineActive = lOldIsMachineActive;
                    myDoReadFiducials = false;
                    return DialogResult.OK;
                }
            }

            while (true)
            {
                // Each attempt starts from an empty dictionary, discarding all stored alignments,
                // not only this phase's.
                myAlignments = new Dictionary<PhaseID, CAATransformationBuilder>();
                ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.Enabled = false;

                // While reading, the positioning view is disabled and the focus controller may
                // re-enable it through onAllowUserMovements; removing a new delegate instance
                // works because delegates compare equal by target and method.
                Pritalio.Camera.FocusController.AllowUserMovements +=
                    new EventHandler<IdAndBoolEventArgs>(onAllowUserMovements);

                Result lResult;
                if (Pritalio.MachineType.ToString() == "CONDOR" || Pritalio.MachineType.ToString() == "HORSE")
                    lResult = processReadFiducials(thePhase, thePhase.IsMirrored);
                else
                    lResult = processReadFiducials(thePhase, thePhase.IsMirrored);

                Pritalio.Camera.FocusController.AllowUserMovements -=
                    new EventHandler<IdAndBoolEventArgs>(onAllowUserMovements);
                ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.Enabled = true;

                // On success, the flag is restored and the machine waits for the cover to close
                // before moving to the pause position.
                if (lResult == Result.OK)
                {
                    IsMachineActive = lOldIsMachineActive;
                    WaitUntilCoverClosed();
                    Pritalio.Movement.MoveToPause();
                    return DialogResult.OK;
                }

                // DEVICE_recover cancels without asking; other failures ask retry or cancel, and
                // retry loops back with fresh alignments.
                if (lResult == Result.DEVICE_recover || Messages.AskRetryCancelAfterError("") == DialogResult.Cancel)
                {
                    IsMachineActive = lOldIsMachineActive;
                    Pritalio.Movement.MoveToPause();
                    return DialogResult.Cancel;
                }
            }
        }

        /// <summary>
        /// Mirrors the focus controller's State onto whether the positioning view accepts input.
        /// </summary>
        private void onAllowUserMovements(object theSender, IdAndBoolEventArgs theArgs)
        {
            ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.Enabled = theArgs.State;
        }
    }
}
