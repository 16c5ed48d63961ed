using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
    {
        #region ManualMeasuring

        public event EventHandler<ToolExchangeNeededEventArgs> MeasureMillingWidth
        {
            add { il += value; }
            remove { il -= value; }
        }

        #endregion ManualMeasuring

        #region Public & Internal Methods

        private void cleanDispenser()
        {
            if (myMachine == null || !Pritalio.IsInitialized)
            {
                LogText(Language.Strings.MACHINENOTINITIALIZED, LogInfo.OutputDestination.MessageBoxOnly,
                    MSG_TYPE.MSG_WARN);
                return;
            }

            if (Pritalio.HeadType != CPro2DBase.Machines.Enumerations.HeadTypes.LPMS_FH3_H10)
            {
                LogText(Language.Strings.INTERNALERROR, LogInfo.OutputDestination.MessageBoxOnly,
                    MSG_TYPE.MSG_WARN, this);
                return;
            }

            if (Pritalio.VisionController.VisionPcbDeviceConnectedEvaluated)
            {
                Pritalio.VisionController.CleanDispenser();
            }
            else
            {
                LogText(Language.Strings.NOVISION, LogInfo.OutputDestination.MessageBoxOnly,
                    MSG_TYPE.MSG_WARN, this);
                return;
            }
        }

        /// <summary>
        /// Updates Tool-info
        /// </summary>
        private void onLoadedToolTaskChanged(object theSender, LoadedToolTaskChangedEventArgs theArgs)
        {
            if (theArgs.ToolInstance != null)
            {
                myToolInUseMaxCycle = theArgs.ToolInstance.LifeCycle;
            }

            UpdateToolInfo();

            LogInfoApp.Instance.MachineMonitoring.ReportComponents();
        }

        public void IncreaseAndSaveCurrentLifeCycle(double theIncreaseValue_mm_or_number_drills)
        {
            // Starts from the cycle stored on the process tool instance, so wear tracked elsewhere
            // for that tool is kept before the increase is added.
            myToolInUseCycle = Pritalio.Head.ProcessToolInstance.CurrentLifeCycle;
            increaseCurrentLifeCycle(theIncreaseValue_mm_or_number_drills);
            saveCurrentLifeCycle(isSaveConfigFiles: true);
        }

        private void increaseCurrentLifeCycle(double theIncreaseValue_mm_or_number_drills)
        {
            if (!isTempFastSpeed)
                myToolInUseCycle = myToolInUseCycle + (theIncreaseValue_mm_or_number_drills / myToolInUseMaxCycle);
        }

        private bool isToolChangeNecessary
        {
            get
            {
                bool hasFurtherProcessTools = false;
                ToolInstance toolInstance = (ToolInstance)Pritalio.Head.ProcessToolInstance;
                if (toolInstance.IsValid)
                {
                    hasFurtherProcessTools = ProcessTools.GetToolCount(toolInstance.ToolClass) > 1;
                }

                // A value at or below 0.999, or an infinite one, counts as not worn out, so no
                // change is asked for; the small margin lets rounded sums that are just under 1.0
                // still count as worn.
                if (double.IsInfinity(myToolInUseCycle) || !(myToolInUseCycle > 0.999))
                    return false;

                // Another tool of the same class is available, so a change is asked for even when
                // myIgnoreToolChange is set.
                if (hasFurtherProcessTools)
                    return true;

                // With no process tools at all there is nothing to change to.
                if (ProcessTools.IsEmpty)
                    return false;

                return !myIgnoreToolChange;
            }
        }

        private void saveCurrentLifeCycle(bool isSaveConfigFiles)
        {
            // The head controller is updated before the tool-instance sections are saved so the
            // saved parameters carry the new cycle value.
            Pritalio.Head.SetCurrentLifeCycle(myToolInUseCycle);
            ToolInstanceMemberHelper.Save(LogInfoApp.Instance.CurrentJob.ToolInstanceSects,
                Pritalio.Head.ProcessToolInstance,
                ToolInstanceParams.SAVE_PARAMS_EXCEPT_HEADORHEADSECT);
            // Only the full save writes the tool parameters and section files; without it the new
            // value is only held in memory.
            if (isSaveConfigFiles)
            {
                // save sect
                Pritalio.Head.SaveToolParameters();
                LogInfoApp.Instance.CurrentJob.ToolInstanceSects.Save();
            }
        }

        private void onWarmingUp(object theSender, WarmUpArgs theArgs)
        {
            // Only the first event with a positive duration opens the dialog; later events while
            // running just update it.
            if (!myWarmUpRunning && theArgs.Duration > 0)
            {
                myWarmUpRunning = true;
                string headerText = Language.Strings.WarmUpTextCaption;
                string detailText = string.Empty;
                if (theArgs.Type == WarmUpArgs.WarmupTypes.H7)
                {
                    headerText = Language.Strings.WarmUpTextH7;
                }
                else if (theArgs.Type == WarmUpArgs.WarmupTypes.Both)
                {
                    detailText = Language.Strings.WarmUpTextH10_1;
                }

                Messages.ShowWarmupMessage(headerText, detailText);

                if (theArgs.Type == WarmUpArgs.WarmupTypes.H10)
                {
                    Messages.HeaderOverheadJob = true;
                }
                else
                {
                    Messages.HeaderOverheadJob = false;
                }

                Messages.ShowRemainingWarmupTime = false;
                Messages.StartWarmup(theArgs.Duration, theArgs.MaxDuration);
            }

            FormMainFrame formMainFrame = UILogicController.MainFrame as FormMainFrame;
            // A duration under 0.1 ends the warm-up, and the dialog closes whether or not the
            // duration started above zero, as long as it was running.
            if (myWarmUpRunning && theArgs.Duration < 0.1)
            {
                myWarmUpRunning = false;
                Messages.CloseWarmupMessage();
                // The views are refreshed on the main frame's UI thread because this handler may
                // be raised from a machine thread.
                formMainFrame.Invoke(new Action(() =>
                {
                    Messages.RefreshWarmupView();
                    Messages.RefreshStatusView();
                }));
            }

            // After closing, the update below must not run, or it would show a finished warm-up
            // again.
            if (!myWarmUpRunning)
                return;

            Messages.UpdateWarmup(theArgs.Duration);

            // For H10 warm-ups the remaining time is shown only once the elapsed time (MaxDuration
            // minus Duration) exceeds AcceptableWarmUpTime.
            if (theArgs.Type == WarmUpArgs.WarmupTypes.H10 &&
                theArgs.MaxDuration - theArgs.Duration > theArgs.AcceptableWarmUpTime)
            {
                Messages.ShowRemainingWarmupTime = true;
            }

            formMainFrame.Invoke(new Action(() =>
            {
                Messages.RefreshWarmupView();
                Messages.RefreshStatusView();
            }));
        }

        private void onWarmupDone(object theSender, EventArgs theEventArgs)
        {
        }
        
        private void onDiodeTemperatureHigh(object theSender, EventArgs theEventArgs)
        {
            // CircuitTron aborts on every over-temperature report; HB aborts only while a process
            // is running and not already aborted. Other machine types neither abort nor show a
            // message.
            if (MachineType == PritalioTypes.CircuitTron)
            {
                AbortProcessing();
            }
            else if (MachineType == PritalioTypes.HB && IsProcessRunning &&
                     (IsMachineOperating && !IsProcessAborted))
            {
                AbortProcessing();
            }
            else
            {
                return;
            }

            Pritalio.Mainframe.ShowMessage(this,
                MessageEventType.Diode_Temperature_Exceeded,
                Core.Client.IContracts.Enumerations.Type.InfoType.AttentionInfoOnly,
                MessageBoxButtons.OK);
        }

        private void onManualToolExchangeNeeded(object theSender,
            ToolExchangeNeededEventArgs theEventArgs)
        {
            // Signals that a manual change has started; the matching false is sent below unless
            // the measurement event takes over.
            if (ManualToolChangeActive != null)
            {
                ManualToolChangeActive.Invoke(theSender, new IdAndBoolEventArgs(theEventArgs.ID, true));
            }

            ToolClass theToolClass = null;
            DialogResult theDialogResult;
            if (theEventArgs.ToolInstance != null)
            {
                theToolClass = (ToolClass)theEventArgs.ToolInstance.ToolClass;
            }

            if (theEventArgs.IsMillingWidthMeasurementRequired)
            {
                theDialogResult = Messages.OpenManualWidthMeasurementForm(theToolClass, theEventArgs.AdditionalInfo,
                    Pritalio.VisionController.isCorrectedMeasurementAvailable != null);
            }
            else
            {
                theDialogResult = Messages.OpenManualToolExchangeForm(
                    theToolClass,
                    theEventArgs.AdditionalInfo,
                    theEventArgs.ID);
            }

            // OK and Cancel both clear the check flags; only Ignore asks for a later manual width
            // measurement. KeepAllAfter is true for OK and Ignore and false for any other result.
            if (theDialogResult == DialogResult.OK)
            {
                theEventArgs.KeepAllAfter = true;
                isCheckMillingWidth = false;
                isMeasureManualMillingWidthNecessary = false;
            }
            else if (theDialogResult == DialogResult.Ignore)
            {
                theEventArgs.KeepAllAfter = true;
                isCheckMillingWidth = true;
                isMeasureManualMillingWidthNecessary = true;
            }
            else
            {
                theEventArgs.KeepAllAfter = false;
                isCheckMillingWidth = false;
                isMeasureManualMillingWidthNecessary = false;
            }

            // When the measurement is handed on, ManualToolChangeActive stays true here, so the
            // measurement handler has to end it.
            if (isMeasureManualMillingWidthNecessary)
            {
                if (il != null)
                {
                    il.Invoke(theSender, theEventArgs);
                }
            }
            else
            {
                if (ManualToolChangeActive != null)
                {
                    ManualToolChangeActive.Invoke(theSender, new IdAndBoolEventArgs(theEventArgs.ID, false));
                }
            }
        }

        private void onTemporaryMessageOccured(object theSender, TemporaryMessageEventArgs theArgs)
        {
            if (Messages.ShowHostCommunicationMessages)
            {
                // The response is always OK, whether the host message is shown or only logged, so
                // the host is never held waiting on the user.
                theArgs.Response = DialogResult.OK;
                Messages.ShowTemporaryMessage(theArgs.Text, theArgs.MessageType);
            }
            else
            {
                theArgs.Response = DialogResult.OK;
                Messages.LogTemporaryMessage(theArgs.Text, theArgs.MessageType);
            }
        }

        private void onMachineMessageNeeded(object theSender, Machines.StateControlling.Messages.MessageEventArgs theArgs)
        {
            MachineMessageRequest request = new MachineMessageRequest();
            request.theArgs = theArgs;
            request.Controller = this;
            ViewFramePositioning positioningView =
                (ViewFramePositioning)(UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
            // The request is shown on the positioning view's UI thread; it carries this controller
            // for its response handling.
            positioningView.Invoke(new Action(request.Show));
        }

        #endregion Handler

    }
}
