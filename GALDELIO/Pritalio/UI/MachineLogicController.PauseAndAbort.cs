/*
 * Pauses, resumes and aborts a running machine process, and reacts when the machine cover opens or
 * closes. Cover monitoring is a stored setting that the CoverMonitoring setter forces off outside
 * Process mode or while a Process operation is active. PauseProcessing aborts the running work and
 * asks the user what to do. It then either ends the pause, resumes at once through pauseFinished,
 * or defers the resume to myPauseTimer and processPauseThread. AbortProcessing leads to
 * abortProcessing, which clears the operating flags and hands over to closeProcessingUntimely to
 * save the abort status and log the abort.
 */
using GALDELIO.CPro2DBase.UI;
using System;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {

    #region Properties

        /// <summary>Holds current application mode</summary>
        public GALDELIO.CPro2DBase.Machines.Enumerations.ApplicationMode ApplicationAndCoverMode
        {
            set
            {
                // The mode is stored locally even when no machine exists; it is only passed to the
                // machine and acted on when myMachine is set.
                myApplicationMode = value;
                if (myMachine != null)
                {
                    myMachine.ApplicationMode = value;
                    if (myApplicationMode == CPro2DBase.Machines.Enumerations.ApplicationMode.Setup)
                        CoverMonitoring = false;
                }
            }
        }

        /// <summary>Get/set to disable cover energy saver temporary. Will be resetted</summary>
        public override bool CoverMonitoring
        {
            get
            {
                // Reads the stored setting rather than a cached field, so the value reflects
                // whatever SetCoverMonitoringSetting last wrote.
                return GetCoverMonitoringSetting();
            }
            set
            {
                // Without a machine or settings the request is ignored and the stored setting
                // stays unchanged.
                if (myMachine == null || this.Pritalio.Settings == null)
                    return;
                // Outside Process mode, or while a Process operation runs, every request,
                // including true, stores false.
                if (myApplicationMode != GALDELIO.CPro2DBase.Machines.Enumerations.ApplicationMode.Process ||
                    myMachine.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.Process))
                {
                    SetCoverMonitoringSetting(false);
                    return;
                }
                // A request for true when the setting is already true returns without writing it
                // again.
                if (value && GetCoverMonitoringSetting())
                    return;
                // Only reached in Process mode with no Process operation active, so here the
                // requested value is stored as given.
                SetCoverMonitoringSetting(value);
            }
        }

    #endregion

    #region events

    #region CoverMonitoring

        /// <summary>
        /// Eventhandler when cover state has changed 
        /// </summary>
        /// <param name="theCoverState" type="GALDELIO.Pritalio.Client.Machines.CoverState::CoverState">
        ///      <para>
        ///           State af cover
        ///      </para>
        /// </param>
        private void coverStateChanged(GALDELIO.Core.Client.IContracts.Enumerations.State.CoverState theCoverState)
        {
            // Only a close event updates fault messages and offers to continue; the head position
            // read below runs for every cover state.
            if (theCoverState == GALDELIO.Core.Client.IContracts.Enumerations.State.CoverState.Closed)
            {
                // update fault monitor messages
                while (myFastStopError)
                {
                    // The loop repeats every 100 ms while myFastStopError stays set, re-sending
                    // the FastStop info and forcing monitoring off each round; DoEvents keeps the
                    // UI message queue running during the wait.
                    GALDELIO.Core.UI.FaultMonitorController faultMonitorController = UILogicController.Instance2DBase.FaultMonitor;
                    faultMonitorController.SendInfoByFaultCode(myFastStopErrorTime, GALDELIO.Core.Client.IContracts.Enumerations.Result.FastStop);
                    CoverMonitoring = false;
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }

                // The process data is captured before the dialog so it can be restored if the user
                // chooses to continue.
                MachineProcessDatas datas = ProcessDatas;
                if (IsMachineOperating && isCoverOpenUnderProcess)
                {
                    // The flag is cleared before the modal dialog so the same opening is not asked
                    // about twice.
                    isCoverOpenUnderProcess = false;
                    System.Windows.Forms.DialogResult userResponse =
                        Messages.AskContinueProcessing(TranslationController.tr("CONFIRM_STOP_ERROR", this));
                    switch(userResponse)
                    {
                        // OK restores the saved process state and continues; Cancel or any other
                        // answer ends the process.
                        case DialogResult.OK:
                            datas.RestoreProcessState();
                            continueActualProcess();
                            break;
                        case DialogResult.Cancel:
                        default:
                            endOfProcessActions();
                            break;
                    }
                }
            }
            // prevents unwanted movings with user hardware controls
            ((GALDELIO.CPro2DBase.Machines.Auxiliaries.HeadController)Pritalio.Head).GetHeadPosition(GALDELIO.CPro2DBase.Machines.Enumerations.CurrentPosition.Actual,
                                                                                                 out myLastPos);
            // Movements are restricted from the last position only while the machine is not
            // active.
            if (!IsMachineActive)
                disableNotAllowedMovings(myLastPos);
        }

        /// <summary>
        /// Waits until the cover is closed.
        /// </summary>
        /// <returns>Returns the processing result after the cover was closed.</returns>
        public GALDELIO.Core.Client.IContracts.Enumerations.Result WaitUntilCoverClosed()
        {
            // PritalioUtility repeatedly calls getCoverStateAsError while showing the translated
            // wait text; its final result is kept in myMachineError and returned.
            myMachineError = GALDELIO.Pritalio.Machines.Common.PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(
                new System.Func<GALDELIO.Core.Client.IContracts.Enumerations.Result>(getCoverStateAsError),
                this.Pritalio,
                ((FormMainFrame)UILogicController.MainFrame),
                TranslationController.tr("WAIT_COVER_CLOSED_TEXT", this),
                TranslationController.tr("WAIT_COVER_CLOSED_CAPTION", this));
            return myMachineError;
        }

        /// <summary>
        /// Returns the cover state as processing result.
        /// </summary>
        /// <returns>Returns <see cref="GALDELIO.Core.Client.IContracts.Enumerations.Result.ok"/> if the cover is closed.</returns>
        private GALDELIO.Core.Client.IContracts.Enumerations.Result getCoverStateAsError()
        {
            // Only Closed maps to ok; every other cover state is reported as MachineCoverOpen.
            if (myCoverState == GALDELIO.Core.Client.IContracts.Enumerations.State.CoverState.Closed)
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.ok;
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.MachineCoverOpen;
        }

    #endregion CoverMonitoring

    #region Timer

        /// <summary>Pause operation</summary>
        public bool PauseProcessing()
        {
            // Defaults to OK, so when nothing is operating no dialog is shown and the method
            // resets the pause state and returns true.
            DialogResult userResponse = DialogResult.OK;

            // Set before aborting so pauseFinished can tell that a pause, not a plain abort, is in
            // progress.
            myIsPause = true; 
            // go out of workflow
            if (IsMachineOperating)
            {
                // The running work is stopped as a user abort, which also sets myIsProcessAborted.
                abortProcessing(AbortReason.AbortByUser);
                // With vacuum state off, alignment and topography data are discarded.
                if (!vacuumState)
                    clearAlignmentAndTopography();
                userResponse = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(
                    TranslationController.tr("PAUSE_DIALOG_CAPTION", "GALDELIO.Pritalio.UI.Wizard.OperationBPWizard"),
                    TranslationController.tr("PAUSE_DIALOG_TEXT", "GALDELIO.Pritalio.UI.Wizard.OperationBPWizard"),
                    TranslationController.tr("PAUSE_DIALOG_BUTTON_1"),
                    TranslationController.tr("PAUSE_DIALOG_BUTTON_2"),
                    MessageBoxIcon.Asterisk);
            }

            // OK drops the vacuum state and clears the pause flag without resuming; returns true.
            // Any other answer returns false.
            if (userResponse == DialogResult.OK)
            {
                vacuumState = false;
                myIsPause = false;
                return true;
            }

            // If the last tool change did not succeed, the resume is deferred: the timer fires
            // after 20 ms and processPauseThread finishes the pause.
            if (IsMachineOperating && !myWasLastToolChangeOK)
            {
                myWaitOnToolExchange = true;
                // wait a litte to be sure 
                myPauseTimer.Interval = 20; 
                myPauseTimer.Start();
                return false;
            }

            // Otherwise the pause ends immediately.
            pauseFinished();
            return false;
        }

        /// <summary>
        /// Determine current processing device action and stop this operation.
        /// </summary>
        /// <param name="theSender" type="System.Object">
        ///    <para>
        ///         Sender of the event.
        ///    </para>
        /// </param>
        /// <param name="theArgs" type="System.EventArgs">
        ///    <para>
        ///         Event parameter
        ///    </para>
        /// </param>
        private void processPauseThread(object theSender, System.EventArgs theArgs)
        {
            // While the buffer is filled the tick returns early and the timer keeps running, so
            // the resume waits until the buffer is no longer filled.
            if (this.Pritalio.IsBufferFilled)
                return;
            // task in process
            if (myWaitOnToolExchange)
            {
                // The first tick after a tool-exchange wait only slows the timer to 1000 ms and
                // clears the flag; for example, after the 20 ms tick, the resume comes on a later
                // tick at least a second on.
                myPauseTimer.Interval = 1000;
                myWaitOnToolExchange = false;
                return;
            }
            // Stopped before pauseFinished so the resume runs only once.
            myPauseTimer.Stop();
            // finish wait process
            this.pauseFinished();
        }

        /// <summary>
        /// Contines operation
        /// </summary>
        private void pauseFinished()
        {
            MachineProcessDatas datas = ProcessDatas;
            // Resuming needs the machine still operating and a pause still pending; with vacuum
            // state on, the saved state is restored and processing continues, otherwise the
            // positioning view only allows a manual start.
            if (IsMachineOperating && myIsPause)
            {
                if (vacuumState)
                {
                    datas.RestoreProcessState();
                    continueActualProcess();
                }
                else
                    ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.IsStartAllowed = true;
            }
            // Cleared on every path, whether or not processing was resumed.
            myIsPause = false;
            //  Prevents unwanted movings with user hardware controls
            ((GALDELIO.CPro2DBase.Machines.Auxiliaries.HeadController)Pritalio.Head).GetHeadPosition(GALDELIO.CPro2DBase.Machines.Enumerations.CurrentPosition.Actual,
                                                                                                 out myLastPos);
            disableNotAllowedMovings(myLastPos);
        }

    #endregion

    #region Abort

        /// <summary>Handles Abort event.</summary>
        public void AbortProcessing()
        {
            // Outside alignment the abort happens at once; during alignment only flags are set,
            // and the spiral fiducial search is told to stop.
            if (!isAlignmentActive)
            {
                abortProcessing(AbortReason.AbortByUser);
                return;
            }
            if (this.Pritalio.Camera.SpiralFiducialSearchController != null)
                this.Pritalio.Camera.SpiralFiducialSearchController.HasOperationBeenAborted = true;
            isAlignmentAborted = true;
        }

        /// <summary>Handles Abort process at current device phase.</summary>
        /// <param name="theAbortReason">
        /// Reason for abort action.
        /// </param>
        private void abortProcessing(AbortReason theAbortReason)
        {
            // All teardown happens only while operating; otherwise the call can only mark a user
            // abort.
            if (IsMachineOperating)
            {
                if (IsMachineActive)
                {
                    // The tool-in-use cycle length is taken from the last transaction before the
                    // spooler is aborted, and only when the machine is active.
                    myToolInUseCycle = getToolpathElementLength(myOldTransactionID);
                    abortSpooler(theAbortReason);
                }
                // Both flags are cleared before closeProcessingUntimely runs its end-of-process
                // actions.
                IsMachineOperating = false;
                IsMachineActive = false;

                switchCoverMonitoringOffIfSpindleOff();

                isCoverOpenUnderProcess = false;

                closeProcessingUntimely(theAbortReason);

                myIgnoreToolChange = false;

                // Alignment survives the abort when vacuum state is on or the KeepAlignmentOnAbort
                // preference is true.
                if (!vacuumState &&
                    !GALDELIO.Core.UI.UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "KeepAlignmentOnAbort"))
                    clearAlignmentAndTopography();
            }

            // Only a user abort sets myIsProcessAborted, even if nothing was operating.
            if (theAbortReason == AbortReason.AbortByUser)
                myIsProcessAborted = true;
        }

        /// <summary>
        /// Abort process at current device phase.
        /// </summary>
        /// <param name="theAbortReason">
        ///     Reason for abort action.
        /// </param>
        private void closeProcessingUntimely(AbortReason theAbortReason)
        {
        #region LogFiles
            GALDELIO.Core.OCC.Common.PhaseDescriptorObject lastPhase;

            // Defaults to the phase before the current toolpath index, clamped at 0:
            // myToolpathInProcess 3 gives myPhases[2], 0 gives myPhases[0].
            lastPhase = myPhases[Math.Max(0, myToolpathInProcess - 1)];

            // A current data phase replaces the default and advances the counter, so 0 becomes 1
            // and the status below is then saved.
            if (myCurrentPhase != null && myCurrentPhase.IsDataPhase)
            {
                lastPhase = myCurrentPhase;
                this.myToolpathInProcess++;
            }

            // Abort status is saved only when at least one toolpath has been counted.
            if (myToolpathInProcess > 0)
                ProcessDatas.SaveAbortStatus((CPro2DBase.UI.ProcessTask)myProcessTask, lastPhase, myOldElementNumber, myToolpathInProcess,
                                                myOldTransactionID, millingLoopModeCurrentDepth);

            if (myProcessTask != ProcessTask.DispensingProcessing)
            {
                ViewFramePositioning positioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
                // The estimation is reset and the view activated only for milling; dispensing is
                // excluded explicitly and other tasks fall through.
                if (positioning != null && myProcessTask == ProcessTask.MillingProcessing)
                {
                    positioning.ResetEstimation();
                    positioning.Activate();
                }
            }

            // End-of-process actions run before the abort is logged.
            this.endOfProcessActions(theAbortReason);

            DateTime now = DateTime.Now;
            // Subtracts myProcessingTicks from the current tick count and formats the resulting
            // DateTime's time of day as a long time string.
            DateTime abortTime = new DateTime(now.Ticks - myProcessingTicks);
            string abortTimeString = abortTime.ToLongTimeString();

            string infoText = string.Format(TranslationController.tr("UI_ABORT_LOGWRITING", this), abortTimeString);

            GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, infoText);

            // An extra info message is added only for user aborts and invalid positions.
            if (theAbortReason == AbortReason.AbortByUser || theAbortReason == AbortReason.InvalidPosition)
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, TranslationController.tr("1158", this));
        #endregion LogFiles
        }
    #endregion

    #endregion

    }
}
