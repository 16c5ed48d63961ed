/*
 * Resumes an aborted machining run or starts a new one, and keeps the UI lock and the material's
 * 2.5D flag in step with the loaded data. resumeOldOrStartNewProcess reads the abort values stored
 * in ProcessDatas, moves the phase index past a non-data phase and a read-fiducial phase, and
 * prepares the toolpath at the element after the last one recorded. It then hands over to
 * continueActualProcess, which waits for the cover, retries the tool change and starts the
 * spooler. Document and data events both go through setViewsForNewData.
 * lockNonProcessingOperations installs or removes a virtual access controller, and the myIsLocked
 * state it writes is what IsProcessingLookMode reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region Properties

        /// <summary>
        /// Gets whether the logic controller is in lookmode.
        /// </summary>
        public bool IsProcessingLookMode
        {
            get
            {
                // Look mode holds only while the state is False, which is the state in which
                // lockNonProcessingOperations has installed the restricting access controller;
                // True and Undefined both give false.
                return myIsLocked == TripleState.False;
            }
        }

        #endregion


        #region Methods

        #region Processing

        /// <summary>
        /// Continue aborted work.
        /// </summary>
        private void resumeOldOrStartNewProcess()
        {
            GALDELIO.CPro2DBase.UI.MachineProcessDatas md;
            double oldToolpathRepeatCounter;
            PhaseDescriptorObject p;

            // CastLink is optional; ReleaseProtectClose is only called when a link exists.
            if (Pritalio.CastLink != null)
            {
                Pritalio.CastLink.ReleaseProtectClose();
            }

            // Cleared here so that an abort raised during the resumed run can be seen afterwards.
            myIsProcessAborted = false;
            md = ProcessDatas;
            // With no stored abort there is nothing to resume: the repeat mode is reset and
            // processing starts with the next step.
            if (!md.WasProcessAborted)
            {
                resetToolpathRepeatMode();
                processingNext();
                return;
            }

            if (!ProcessDatas.WasProcessAborted)
            {
                quickError("IERR_CANT_PROCESS", this);
                endOfProcessActions();
                return;
            }

            oldToolpathRepeatCounter = 0;
            // The abort values give the last processed element, the 1-based toolpath index, the
            // transaction ID and the repeat counter. The abort status is cleared right after, so a
            // later call does not resume the same abort twice.
            md.GetAbortValues(ref myOldElementNumber, ref myToolpathInProcess,
                             ref myOldTransactionID, ref oldToolpathRepeatCounter);
            md.ClearAbortStaus();

            // myToolpathInProcess is 1-based, hence the -1. The index moves forward at most twice:
            // e.g. a stored 3 whose phase is not a data phase becomes 4, and if phase 4 is a
            // read-fiducial phase it becomes 5.
            p = myPhases[myToolpathInProcess - 1];
            if (!p.IsDataPhase)
            {
                myToolpathInProcess++;
                p = myPhases[myToolpathInProcess - 1];
            }
            if (PhaseCheck.IsReadFiducialPhase((PhaseID)p.Technology))
            {
                myToolpathInProcess++;
                p = myPhases[myToolpathInProcess - 1];
            }

            ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.SetSelectedPhase(p.ID);
            // Records the mirrored side of the phase actually resumed, after any skipping above.
            myOldMirroredSide = p.IsMirrored;
            md.ActualToolpathIndex = toolpathNoOfPhase(myToolpathInProcess - 1);
            bpwPrepareResume(p);

            // Preparation starts one element past the last one recorded, so an abort after element
            // 17 resumes at element 18; on failure the run is ended with an error.
            if (!prepareProcessingToolpath(myToolpathInProcess - 1, myOldElementNumber + 1))
            {
                quickError("IERR_CANT_PROCESS", this);
                endOfProcessActions();
                return;
            }

            iniToolpathLinkNumbers();
            // prepare the presentation of the toolpath (scratching process)
            UILogicController.InstanceRP.MachiningDisplay.PrepareProcessedPresentations(myToolpathElements);
            // Restores the saved repeat counter so toolpath repetition continues from where it
            // stopped rather than from zero.
            resumeToolpathRepeatMode(oldToolpathRepeatCounter, myToolpathInProcess - 1);
            continueActualProcess();
        }

        /// <summary>
        /// Continue actual work.
        /// </summary>
        private void continueActualProcess()
        {
            forward25DModeToMachine();
            // In Testing mode the cover wait and its error check are skipped.
            if (myApplicationMode != ApplicationMode.Testing)
            {
                WaitUntilCoverClosed();
                // myMachineError is read here as the outcome of the cover wait; any value other
                // than Success ends the run.
                if (myMachineError != Result.Success)
                {
                    // the process was aborted
                    quickError("IERR_CANT_PROCESS", this);
                    IsMachineActive = false;
                    endOfProcessActions();
                    return;
                }
            }

            IsMachineActive = true;
            IsMachineOperating = true;
            myIsProcessAborted = false;
            // Continues the numbering used in resumeOldOrStartNewProcess: the element after the
            // old one and the saved transaction ID.
            myElementNumber = myOldElementNumber + 1;
            myTransactionID = myOldTransactionID;
            // The tool change can itself abort the process, which is why myIsProcessAborted is
            // checked again after it succeeds.
            if (!retryProcessToolChange())
            {
                quickError("IERR_CANT_PROCESS", this);
                IsMachineActive = false;
                endOfProcessActions();
                return;
            }

            if (myIsProcessAborted)
            {
                IsMachineActive = false;
                endOfProcessActions();
            }
            else
            {
                // Machining only proceeds through the spooler when neither the cover wait nor the
                // tool change stopped the run.
                startSpooler();
            }
        } // end of continueActualProcess()

        /// <summary>
        /// Starts the processing of the given task for the given phase.
        /// </summary>
        /// <param name="theTask">The task to process.</param>
        /// <param name="thePhase">The phase to process.</param>
        /// <returns>True if the processing has been started.</returns>
        public bool StartProcessing(ProcessTask theTask, PhaseDescriptorObject thePhase)
        {
            // Delegates to the three-argument overload with false as its last argument.
            return StartProcessing(theTask, thePhase, false);
        }
        #endregion

        #region Pritalio settings

        /// <summary>
        /// Reacts on a datasmodified event from the model.
        /// </summary>
        /// <param name="theSender">The sender of the event.</param>
        /// <param name="theArgs">The arguments of the event.</param>
        private void onDatasModified(object theSender, EventArgs theArgs)
        {
            setViewsForNewData();
        }

        /// <summary>
        /// Reacts on a changed doccument.
        /// </summary>
        /// <param name="theSender">The sender of the event.</param>
        /// <param name="theEventArgs">The arguments of the event.</param>
        private void onDocumentSet(object theSender, DocumentEventArgs theEventArgs)
        {
            // A new document discards the per-phase alignment builders kept from the previous one.
            myAlignments = new Dictionary<PhaseID, CAATransformationBuilder>();
            setViewsForNewData();
        }

        /// <summary>
        /// Updates the views due to changed pritalio datas.
        /// </summary>
        private void setViewsForNewData()
        {
            checkIfProcessIsPossible();
            UpdateMachineAndCameraMenus();
            forward25DModeToMachine();
            ViewFramePositioning fm = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
            // If there is no positioning frame, the fixed phase selection below is skipped.
            if (fm == null)
                return;
            fm.SetSelectedPhase(1001);
        }

        /// <summary>
        /// Forwards the Status of the 2,5D operation to the pritalio.
        /// </summary>
        private void forward25DModeToMachine()
        {
            // Both Pritalio and its Settings2D may be missing; in either case nothing is
            // forwarded.
            if (Pritalio != null)
            {
                if (Pritalio.Settings2D != null)
                {
                    // The value copied is the static Is3DJob flag of MachineProcessDatas.
                    Pritalio.Settings2D.Material.IsPure25DMode = CPro2DBase.UI.MachineProcessDatas.Is3DJob;
                }
            }
        }

        /// <summary>
        /// This method locks or unlocks the non-processing operations of the pritalio.
        /// </summary>
        /// <param name="theIsLocked">The new lock state.</param>
        public void lockNonProcessingOperations(TripleState theIsLocked)
        {
            MachViewWindow aView;
            // An unchanged state returns at once, so the access controller is never installed
            // twice.
            if (theIsLocked == myIsLocked)
                return; //Kein Umschalten notwendig

            aView = null;
            // Only a TabWindow yields a MachViewWindow; otherwise aView stays null and
            // enableExecutionElements does nothing.
            Control cc = UILogicController.MainFrame.GetView(ViewType.MachProcessingViewLock);
            if (cc is TabWindow)
                aView = (cc as TabWindow).View as MachViewWindow;

            // The False state installs a whitelist: ProcessStop plus the listed views, with the
            // NCP view only for 3D jobs, and disables the selection buttons.
            if (theIsLocked == TripleState.False)                            //Umschalten auf Aus
            {
                VirtualAccessController vac = new VirtualAccessController();
                vac.SetOperationValid((int)OperationID.ProcessStop, true);
                vac.SetViewValid(ViewType.TableImage, true);
                vac.SetViewValid(ViewType.TableView, true);
                vac.SetViewValid(ViewType.ConsoleTerminalLock, true);
                vac.SetViewValid(ViewType.MachProcessingViewLock, true);
                vac.SetViewValid(ViewType.MachAdministration, true);
                if (CPro2DBase.UI.MachineProcessDatas.Is3DJob)
                {
                    vac.SetViewValid(ViewType.MachNCPViewLock, true);
                }
                UILogicController.InstallVirtualAccessController(vac);
                enableExecutionElements(aView, false);

                // The state is stored before command availability is refreshed, so the refresh
                // sees the new lock.
                myIsLocked = theIsLocked;
                UILogicController.CommandAvailabilityController.UpdateCommandAvailability();
            }
            else                                            //Umschalten auf Anw.
            {
                // When the current state is Undefined, no controller was installed, so the
                // uninstall, the layout restore and the button enabling are skipped and only the
                // state is stored.
                if (myIsLocked != TripleState.Undefined)
                {
                    UILogicController.UninstallVirtualAccessController();
                    // Restores the layout saved before production, if any, and raises the layout
                    // change.
                    if (myBeforeProductionLayout != null)
                    {
                        UILogicController.MainFrame.SetLayout(myBeforeProductionLayout);
                        UILogicController.Instance.OnLayoutChanged(this, null);
                    }
                    // turn on the internal elements for execution
                    enableExecutionElements(aView, true);
                }
                myIsLocked = theIsLocked;
                UILogicController.CommandAvailabilityController.UpdateCommandAvailability();

            }
        }

        /// <summary>
        /// Switches the execution elements (the selection buttons) of the machine view.
        /// </summary>
        private void enableExecutionElements(MachViewWindow theView, bool theIsEnabled)
        {
            // A null view is ignored, which covers the case where no MachViewWindow was found.
            if (theView != null)
                theView.SetSelectionButtonsEnabled(theIsEnabled);
        }

        #endregion

        #endregion
    }
}
