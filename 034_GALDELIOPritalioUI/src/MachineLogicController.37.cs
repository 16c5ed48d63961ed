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
using GALDELIO.Core.UI.Common.CoreResources.Forms;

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
            if (myMachine == null || !Pritalio.IsConnected)
            {
                CProMessageBox.ShowDialog(TranslationController.tr("MACHINENOTINITIALIZED", this), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (Pritalio.Head.ActiveHead != CPro2DBase.Machines.Enumerations.HeadTypes.LPMS_FH3_H10)
            {
                CProMessageBox.ShowDialog(TranslationController.tr("INTERNALERROR", this), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (Pritalio.Dispenser.IsDispenserMounted)
            {
                Pritalio.Dispenser.CleanDispenser();
            }
            else
            {
                CProMessageBox.ShowDialog(TranslationController.tr("NOVISION", this), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Updates Tool-info
        /// </summary>
        private void onLoadedToolTaskChanged(object theSender, LoadedToolTaskChangedEventArgs theArgs)
        {
            if (theArgs.LoadedTool != null)
            {
                myToolInUseMaxCycle = theArgs.LoadedTool.LifeCycle;
            }

            UpdateToolInfo();

            UpdateMachineAndCameraMenus();
        }

        public void IncreaseAndSaveCurrentLifeCycle(double theIncreaseValue_mm_or_number_drills)
        {
            // Starts from the cycle stored on the process tool instance, so wear tracked elsewhere
            // for that tool is kept before the increase is added.
            myToolInUseCycle = Pritalio.ToolController.CurrentlyLoadedTool.LifeCycle;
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
                ToolInstance toolInstance = Pritalio.ToolController.CurrentlyLoadedTool;
                if (ToolInstance.IsValid(toolInstance))
                {
                    hasFurtherProcessTools = ProcessTools.CountOfAvailableTools(toolInstance.ToolClass) > 1;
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
                if (ProcessTools.AmountOfTools.Count == 0)
                    return false;

                return !myIgnoreToolChange;
            }
        }

        private void saveCurrentLifeCycle(bool isSaveConfigFiles)
        {
            // The head controller is updated before the tool-instance sections are saved so the
            // saved parameters carry the new cycle value.
            Pritalio.ToolController.CurrentlyLoadedTool.LifeCycle = myToolInUseCycle;
            Pritalio.ToolController.ToolLibrary.ToolDataHandler.UpdateToolInstance(
                Pritalio.ToolController.CurrentlyLoadedTool,
                ToolInstanceParams.LifeCycle);
            // Only the full save writes the tool parameters and section files; without it the new
            // value is only held in memory.
            if (isSaveConfigFiles)
            {
                // save sect
                Pritalio.ToolController.UpdateToolParameters(Pritalio.ToolController.CurrentlyLoadedTool);
                Pritalio.ToolController.ToolLibrary.ToolDataHandler.Save();
            }
        }

        private void onWarmingUp(object theSender, WarmUpArgs theArgs)
        {
            // Only the first event with a positive duration opens the dialog; later events while
            // running just update it.
            if (!myWarmUpRunning && theArgs.TimeLeft_s > 0)
            {
                myWarmUpRunning = true;
                string headerText = TranslationController.tr("WarmUpTextCaption", this);
                string detailText = string.Empty;
                if (theArgs.WarmUpType == WarmUpArgs.WarmupTypes.Spindle)
                {
                    headerText = TranslationController.tr("WarmUpTextH7", this);
                }
                else if (theArgs.WarmUpType == WarmUpArgs.WarmupTypes.SpindleInitial)
                {
                    detailText = TranslationController.tr("WarmUpTextH10_1", this);
                }

                Messages.SetWarmUpTexts(headerText, detailText);

                if (theArgs.WarmUpType == WarmUpArgs.WarmupTypes.SpindleSkippable)
                {
                    Messages.HeaderOverheadJob = true;
                }
                else
                {
                    Messages.HeaderOverheadJob = false;
                }

                Messages.ShowRemainingWarmupTime = false;
                Messages.WarmUpShow(theArgs.TimeLeft_s, theArgs.TotalTime_s);
            }

            FormMainFrame formMainFrame = UILogicController.MainFrame as FormMainFrame;
            // A duration under 0.1 ends the warm-up, and the dialog closes whether or not the
            // duration started above zero, as long as it was running.
            if (myWarmUpRunning && theArgs.TimeLeft_s < 0.1)
            {
                myWarmUpRunning = false;
                Messages.WarmUpHide();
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

            Messages.WarmUpSecondsLeft = theArgs.TimeLeft_s;

            // For H10 warm-ups the remaining time is shown only once the elapsed time (MaxDuration
            // minus Duration) exceeds AcceptableWarmUpTime.
            if (theArgs.WarmUpType == WarmUpArgs.WarmupTypes.SpindleSkippable &&
                theArgs.TotalTime_s - theArgs.TimeLeft_s > theArgs.MinimumTime_s)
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
            if (Pritalio.IsProtoLaser)
            {
                AbortProcessing();
            }
            else if (Pritalio.Laser.IsAvailable() && isSpoolerActive &&
                     (IsMachineOperating && !IsProcessAborted))
            {
                AbortProcessing();
            }
            else
            {
                return;
            }

            Messages.MachineMessage(
                MessageEventType.Diode_Temperature_Exceeded,
                MessageBoxButtons.OK);
        }

        private void onManualToolExchangeNeeded(object theSender,
            ToolExchangeNeededEventArgs theEventArgs)
        {
            // Signals that a manual change has started; the matching false is sent below unless
            // the measurement event takes over.
            if (ManualToolChangeActive != null)
            {
                ManualToolChangeActive.Invoke(theSender, new IdAndBoolEventArgs(theEventArgs.ToolId, true));
            }

            ToolClass theToolClass = null;
            DialogResult theDialogResult;
            if (theEventArgs.ToolObject != null)
            {
                theToolClass = (ToolClass)theEventArgs.ToolObject.ToolClass;
            }

            if (theEventArgs.MakeMillingWidthAdjustment)
            {
                theDialogResult = UILogicController.OperationStack.StartOperation(1049, theEventArgs)
                    ? DialogResult.OK : DialogResult.Cancel;
            }
            else
            {
                theDialogResult = Messages.AskManualToolExchange(
                    theToolClass,
                    theEventArgs.ToolType,
                    theEventArgs.ToolId);
            }

            // OK and Cancel both clear the check flags; only Ignore asks for a later manual width
            // measurement. KeepAllAfter is true for OK and Ignore and false for any other result.
            if (theDialogResult == DialogResult.OK)
            {
                theEventArgs.ExchangeExecuted = true;
                isCheckMillingWidth = false;
                isMeasureManualMillingWidthNecessary = false;
            }
            else if (theDialogResult == DialogResult.Ignore)
            {
                theEventArgs.ExchangeExecuted = true;
                isCheckMillingWidth = true;
                isMeasureManualMillingWidthNecessary = true;
            }
            else
            {
                theEventArgs.ExchangeExecuted = false;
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
                    ManualToolChangeActive.Invoke(theSender, new IdAndBoolEventArgs(theEventArgs.ToolId, false));
                }
            }
        }

        private void onTemporaryMessageOccured(object theSender, TemporaryMessageEventArgs theArgs)
        {
            if (Messages.ConnectionStarted)
            {
                // The response is always OK, whether the host message is shown or only logged, so
                // the host is never held waiting on the user.
                theArgs.MessageResult = DialogResult.OK;
                Messages.TemporaryMachineMessage(theArgs.MessageType, theArgs.State);
            }
            else
            {
                theArgs.MessageResult = DialogResult.OK;
                Messages.ConnectMessages(theArgs.MessageType, theArgs.State);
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


        /// <summary>Handlers of the manual milling width measurement.</summary>
        private EventHandler<ToolExchangeNeededEventArgs> il;

        /// <summary>A machine message shown on the user interface thread.</summary>
        private class MachineMessageRequest
        {
            public Machines.StateControlling.Messages.MessageEventArgs theArgs;
            public MachineLogicController Controller;

            public void Show()
            {
                theArgs.MessageResult = Controller.Messages.MachineMessage(theArgs.MessageType, theArgs.ButtonTypes);
            }
        }
    }
}
