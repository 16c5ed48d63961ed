/*
 * Turns machine events into dialogs, status messages, menu availability and tool-state updates for
 * the Pritalio machine controller. Warm-up progress, diode overheating, manual tool exchanges and
 * generic machine messages arrive as event handlers; most of them route their output through
 * Messages. Some handlers pass work to the main frame's user-interface thread with Invoke. Tool
 * wear is tracked in myToolInUseCycle as a fraction of myToolInUseMaxCycle and written back to the
 * loaded tool instance. onCurrentToolNeeded fills m_NoneToolString and m_UnknownToolString before
 * calling connectionToolHandlingH100, which compares against them.
 */
using System;
using System.Runtime.CompilerServices;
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

        /// <summary>
        /// Subscribers are stored in the private myMeasureMillingWidth delegate.
        /// onManualToolExchangeNeeded raises it only when the operator answers the exchange prompt
        /// with Ignore.
        /// </summary>
        public event EventHandler<ToolExchangeNeededEventArgs> MeasureMillingWidth
        {
            add { myMeasureMillingWidth += value; }
            remove { myMeasureMillingWidth -= value; }
        }

        #endregion ManualMeasuring

        #region Public & Internal Methods

        /// <summary>
        /// The checks run in a fixed order, and the first one that fails shows a warning and stops:
        /// the machine must be connected, the active head must be LPMS_FH3_H10, and a dispenser
        /// must be mounted. Only when all three pass is CleanDispenser called.
        /// </summary>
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
            // A null LoadedTool keeps the previous maximum, so the wear fraction is then still
            // divided by the old value.
            if (theArgs.LoadedTool != null)
            {
                myToolInUseMaxCycle = theArgs.LoadedTool.LifeCycle;
            }

            UpdateToolInfo();

            // The menus are refreshed after every tool-task change because availability depends on
            // machine state that may have changed with the tool.
            UpdateMachineAndCameraMenus();
        }

        /// <summary>
        /// Seeds myToolInUseCycle from the loaded tool's stored LifeCycle, adds the new usage, then
        /// writes the result back and saves the configuration files.
        /// </summary>
        public void IncreaseAndSaveCurrentLifeCycle(double theIncreaseValue_mm_or_number_drills)
        {
            myToolInUseCycle = Pritalio.ToolController.CurrentlyLoadedTool.LifeCycle;
            increaseCurrentLifeCycle(theIncreaseValue_mm_or_number_drills);
            saveCurrentLifeCycle(isSaveConfigFiles: true);
        }

        private void increaseCurrentLifeCycle(double theIncreaseValue_mm_or_number_drills)
        {
            // Usage is ignored while isTempFastSpeed is set. The increment is a fraction of the
            // maximum: with a max of 1000 and an increase of 250, the cycle grows by 0.25. A zero
            // maximum makes the quotient infinite, and isToolChangeNecessary treats an infinite
            // cycle as needing no change.
            if (!isTempFastSpeed)
                myToolInUseCycle = myToolInUseCycle + (theIncreaseValue_mm_or_number_drills / myToolInUseMaxCycle);
        }

        /// <summary>
        /// True only when the wear fraction is finite and above 0.999. In that case it returns true
        /// if another tool of the same class is available. Otherwise it returns false when no tools
        /// are recorded at all, and !myIgnoreToolChange in every other case.
        /// </summary>
        private bool isToolChangeNecessary
        {
            get
            {
                bool hasFurtherProcessTools = false;
                ToolInstance toolInstance = Pritalio.ToolController.CurrentlyLoadedTool;
                if (ToolInstance.IsValid(toolInstance))
                {
                    // A count above 1 means at least one tool of the same class exists besides the
                    // one in use.
                    hasFurtherProcessTools = ProcessTools.CountOfAvailableTools(toolInstance.ToolClass) > 1;
                }

                if (double.IsInfinity(myToolInUseCycle) || !(myToolInUseCycle > 0.999))
                    return false;

                if (hasFurtherProcessTools)
                    return true;

                if (ProcessTools.AmountOfTools.Count == 0)
                    return false;

                return !myIgnoreToolChange;
            }
        }

        private void saveCurrentLifeCycle(bool isSaveConfigFiles)
        {
            // Without a loaded tool there is no life cycle to save.
            ToolInstance aLoadedTool = Pritalio.ToolController.CurrentlyLoadedTool;
            if (aLoadedTool == null)
                return;

            // The loaded tool is updated before the tool instance is saved so the saved
            // parameters carry the new cycle value.
            aLoadedTool.LifeCycle = myToolInUseCycle;
            Pritalio.ToolController.ToolLibrary.ToolDataHandler.UpdateToolInstance(
                aLoadedTool,
                ToolInstanceParams.LifeCycle);
            // Without this flag, only the in-memory tool instance is updated and nothing is
            // written to disk.
            if (isSaveConfigFiles)
            {
                // save sect
                Pritalio.ToolController.UpdateToolParameters(aLoadedTool);
                Pritalio.ToolController.ToolLibrary.ToolDataHandler.Save();
            }
        }

        /// <summary>
        /// myWarmUpRunning is a two-state switch. A display starts when none is running and time
        /// remains, and it ends when the remaining time drops below 0.1 s. A first event with
        /// TimeLeft_s of 0.05 therefore opens and closes the display in the same call.
        /// </summary>
        private void onWarmingUp(object theSender, WarmUpArgs theArgs)
        {
            if (!myWarmUpRunning && theArgs.TimeLeft_s > 0)
            {
                myWarmUpRunning = true;
                string headerText = TranslationController.tr("WarmUpTextCaption", this);
                string detailText = string.Empty;
                // Spindle warm-ups replace the caption, while initial spindle warm-ups keep the
                // caption and add a detail text. Other types use the default caption with no
                // detail.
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

                // The remaining time starts hidden and is shown only later, once a skippable
                // warm-up has run past its minimum time.
                Messages.ShowRemainingWarmupTime = false;
                Messages.WarmUpShow(theArgs.TimeLeft_s, theArgs.TotalTime_s);
            }

            FormMainFrame formMainFrame = UILogicController.MainFrame as FormMainFrame;
            if (myWarmUpRunning && theArgs.TimeLeft_s < 0.1)
            {
                myWarmUpRunning = false;
                Messages.WarmUpHide();
                // Refreshing the views runs on the main frame's thread through Invoke, because
                // warm-up events may arrive on another thread.
                formMainFrame.Invoke(new Action(() =>
                {
                    Messages.RefreshWarmupView();
                    Messages.RefreshStatusView();
                }));
            }

            if (!myWarmUpRunning)
                return;

            Messages.WarmUpSecondsLeft = theArgs.TimeLeft_s;

            // Example: with TotalTime_s 600, TimeLeft_s 450 and MinimumTime_s 120, 150 s have
            // elapsed, which is more than 120, so the remaining time becomes visible.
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
        
        /// <summary>
        /// A prototype laser always aborts processing. Any other laser aborts only while it is
        /// available, the spooler is active and an unaborted operation is running. The overheating
        /// message is shown only after an abort; in every other case the handler returns silently.
        /// </summary>
        private void onDiodeTemperatureHigh(object theSender, EventArgs theEventArgs)
        {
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
            // Subscribers are told that a manual change has started for this tool ID. A matching
            // "false" notification is sent at the end unless a milling-width measurement follows.
            if (ManualToolChangeActive != null)
            {
                ManualToolChangeActive.Invoke(theSender, new IdAndBoolEventArgs(theEventArgs.ToolId, true));
            }

            ToolClass theToolClass = null;
            DialogResult theDialogResult;
            if (theEventArgs.ToolObject != null)
            {
                theToolClass = theEventArgs.ToolObject.ToolClass;
            }

            // The milling-width operation yields only OK or Cancel, so an Ignore result can only
            // come from the manual-exchange dialog.
            if (theEventArgs.MakeMillingWidthAdjustment)
            {
                theDialogResult = UILogicController.OperationStack.StartOperation((int)OperationID.MeasureMillingWidth, theEventArgs)
                    ? DialogResult.OK : DialogResult.Cancel;
            }
            else
            {
                theDialogResult = Messages.AskManualToolExchange(
                    theToolClass,
                    theEventArgs.ToolType,
                    theEventArgs.ToolId);
            }

            // OK counts as a completed exchange with no further measuring. Ignore also counts as
            // completed but flags the milling width for checking and measuring. Any other result
            // marks the exchange as not executed.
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

            // When a measurement follows, the closing ManualToolChangeActive(false) is not raised
            // here, so the change stays marked as active for the measuring step.
            if (isMeasureManualMillingWidthNecessary)
            {
                if (myMeasureMillingWidth != null)
                {
                    myMeasureMillingWidth.Invoke(theSender, theEventArgs);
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
            // The result is always OK. The flag only chooses whether the message goes to the
            // connection display or to the temporary-message display.
            if (Messages.ConnectionStarted)
            {
                theArgs.MessageResult = DialogResult.OK;
                Messages.ConnectMessages(theArgs.MessageType, theArgs.State);
            }
            else
            {
                theArgs.MessageResult = DialogResult.OK;
                Messages.TemporaryMachineMessage(theArgs.MessageType, theArgs.State);
            }
        }

        private void onMachineMessageNeeded(object theSender, Machines.StateControlling.Messages.MessageEventArgs theArgs)
        {
            // The arguments and controller are bundled into a request object so that Show can run
            // without parameters on the positioning view's thread. Control.Invoke blocks until
            // Show returns, so theArgs.MessageResult is already set when this handler ends.
            MachineMessageRequest request = new MachineMessageRequest();
            request.theArgs = theArgs;
            request.Controller = this;
            ViewFramePositioning positioningView =
                (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
            positioningView.Invoke(new Action(request.Show));
        }

        #endregion Handler


        /// <summary>Handlers of the manual milling width measurement.</summary>
        private EventHandler<ToolExchangeNeededEventArgs> myMeasureMillingWidth;

        /// <summary>A machine message shown on the user interface thread.</summary>
        private class MachineMessageRequest
        {
            public Machines.StateControlling.Messages.MessageEventArgs theArgs;
            public MachineLogicController Controller;

            public void Show()
            {
                // Writes the user's answer back into the original event arguments, which the
                // raiser reads after Invoke returns.
                theArgs.MessageResult = Controller.Messages.MachineMessage(theArgs.MessageType, theArgs.ButtonTypes);
            }
        }

        #region Members of the left-out machine-menu pieces (.38, .39)

        /*************************************************************************/
        private void onMessageWithReturnValuesNeeded( object theSender, MessageWithReturnValuesArgs theArgs )
        {
            // For a LEAVING message, the router-spindle instance whose diameter is closest to 0.26
            // is returned without showing any dialog. Example: diameters 0.2 and 0.3 differ by
            // 0.06 and 0.04, so the 0.3 tool is chosen. Because the comparison is strict, a tie
            // keeps the earlier instance.
            if( theArgs != null && theArgs.MessageType == MessageWithReturnValuesArgs.Type.LEAVING )
            {
                System.Collections.Generic.IList<ToolInstance> t_Instances = ProcessTools.GetAllToolInstances( GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.RouterSpindle );
                theArgs.ReturnValues = new object[1];

                ToolInstance t_Result = null;

                foreach( ToolInstance t_Instance in t_Instances )
                {
                    if( t_Result == null )
                        t_Result = t_Instance;
                    else if( Math.Abs( (double)t_Instance.ToolClass.Diameter - 0.26 ) < Math.Abs( (double)t_Result.ToolClass.Diameter - 0.26 ) )
                        t_Result = t_Instance;
                }

                if( t_Result != null )
                {
                    theArgs.ReturnValues[0] = t_Result;
                    theArgs.MessageResult = System.Windows.Forms.DialogResult.OK;
                    return;
                }

                // Reached only when no router-spindle instance exists. Head availability is
                // refreshed and the message is then shown to the user below.
                updateHeadAvailability();
            }

            Messages.MachineMessageWithDataAndReturn( theArgs );
        }

        /*************************************************************************/
        private void onMachineMessageWithDataNeeded( object theSender, MessageWithDataArgs theArgs )
        {
            Messages.MachineMessageWithData( theArgs );
        }

        /*************************************************************************/
        private string connectionToolHandlingH100( string theActiveTool, string[] theToolList, GALDELIO.Pritalio.Machines.ToolControlling.ToolController theToolController )
        {
            FormSafeToolDrop t_Form = new FormSafeToolDrop( Pritalio.ToolController.ToolHolderMagazine.MaxToolPositions );
            t_Form.Text = GALDELIO.Core.Utility.TranslationController.tr( "LS_ToolChangeWizard", this );

            // Preselects the form from the current state: "none" selects no tool, a holder number
            // selects that pocket, and "unknown" leaves the form's default. Any string other than
            // these two markers must be a holder number, since int.Parse would fail otherwise.
            if( theActiveTool == m_NoneToolString )
            {
                t_Form.Selection = ToolLocation.None;
            }
            else if( theActiveTool != m_UnknownToolString )
            {
                t_Form.Selection = ToolLocation.Pocket;
                t_Form.HolderNumber = int.Parse( theActiveTool );
            }

            t_Form.ShowDialog( Form.ActiveForm );

            switch( t_Form.Selection )
            {
                case ToolLocation.Pocket:
                    // A pocket answer is accepted only for a positive holder number whose magazine
                    // slot refers to a tool instance that the library can find. Otherwise the tool
                    // is reported as unknown.
                    if( t_Form.HolderNumber > 0
                     && Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID( Pritalio.ToolController.ToolHolderMagazine[t_Form.HolderNumber].ToolInstance_GUID ) != null )
                    {
                        return t_Form.HolderNumber.ToString();
                    }
                    return m_UnknownToolString;

                case ToolLocation.Spindle:
                case ToolLocation.AuxiliaryClamp:
                    // Spindle maps to the collet and AuxiliaryClamp to the auxiliary collet. A
                    // successful drop leaves no tool loaded; a failed drop leaves the state
                    // unknown.
                    if( theToolController.RemoveToolByDropping( t_Form.Selection == ToolLocation.Spindle ? GALDELIO.Pritalio.Machines.ToolControlling.ToolExchangeWithAuxiliaryClamp.ToolLocation.Collet : GALDELIO.Pritalio.Machines.ToolControlling.ToolExchangeWithAuxiliaryClamp.ToolLocation.AuxiliaryCollet ) == Result.Ok )
                        return m_NoneToolString;
                    return m_UnknownToolString;

                case ToolLocation.None:
                default:
                    return m_NoneToolString;
            }
        }

        /*************************************************************************/
        private void onCurrentToolNeeded( object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs )
        {
            GALDELIO.Pritalio.Machines.ToolControlling.ToolController t_ToolController = Pritalio.ToolController;

            // Without a tool controller, a magazine or at least one magazine position, the handler
            // does nothing, and the loaded tool stays unchanged.
            if( t_ToolController == null || t_ToolController.ToolHolderMagazine == null )
                return;

            int t_NumberOfTools = t_ToolController.ToolHolderMagazine.MaxToolPositions;

            if( t_NumberOfTools <= 0 )
                return;

            // These markers are compared by string equality later in this method and in
            // connectionToolHandlingH100, so they must be set before either comparison runs.
            m_NoneToolString = GALDELIO.Core.Utility.TranslationController.tr( "NoneToolText" );
            m_UnknownToolString = GALDELIO.Core.Utility.TranslationController.tr( "UnknownToolText", this );

            // The list has the "none" marker first, holder numbers in the middle and the "unknown"
            // marker last. With 3 positions it is [none, "1", "2", "3", unknown].
            string[] t_ToolList = new string[t_NumberOfTools + 2];
            t_ToolList[0] = m_NoneToolString;
            t_ToolList[t_NumberOfTools + 1] = m_UnknownToolString;

            for( int t_dummy = 1; t_dummy <= t_NumberOfTools; t_dummy++ )
            {
                t_ToolList[t_dummy] = t_dummy.ToString();
            }

            string t_ActiveTool = t_ToolController.ActiveToolId.ToString();

            // A negative ID is shown as "none" and zero as "unknown". Any positive ID keeps its
            // number text.
            if( t_ToolController.ActiveToolId < 0 )
                t_ActiveTool = m_NoneToolString;
            else if( t_ToolController.ActiveToolId == 0 )
                t_ActiveTool = m_UnknownToolString;

            if( Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER )
                t_ActiveTool = connectionToolHandlingH100( t_ActiveTool, t_ToolList, t_ToolController );
            else
                t_ActiveTool = Messages.SelectToolInClampDialog( t_ActiveTool, t_ToolList );

            // The chosen string is mapped back to an ID: "none" becomes -1, "unknown" becomes 0,
            // and a holder number loads that position together with the tool instance found from
            // its magazine slot.
            if( t_ActiveTool == m_NoneToolString )
            {
                t_ToolController.SetCurrentlyLoadedTool( -1 );
            }
            else if( t_ActiveTool == m_UnknownToolString )
            {
                t_ToolController.SetCurrentlyLoadedTool( 0 );
            }
            else
            {
                ToolInstance t_Instance = Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID( Pritalio.ToolController.ToolHolderMagazine[int.Parse( t_ActiveTool )].ToolInstance_GUID );
                t_ToolController.SetCurrentlyLoadedTool( int.Parse( t_ActiveTool ), t_Instance );
            }
        }

        /*************************************************************************/
        private void onMachineActiveToolInfo( object theSender, ActiveToolInfoEventArgs theEventArgs )
        {
            // The reported ID is used directly as the magazine index to find the tool instance
            // that is then marked as loaded.
            ToolInstance t_ActiveTool = Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID( Pritalio.ToolController.ToolHolderMagazine[theEventArgs.ActiveToolId].ToolInstance_GUID );
            Pritalio.ToolController.SetCurrentlyLoadedTool( theEventArgs.ActiveToolId, t_ActiveTool );
        }

        /*************************************************************************/
        public void UpdateMachineAndCameraMenus()
        {
            UpdateMachineAndCameraMenus( false );
        }

        /// <summary>
        /// Updates the machine and camera commands: the camera commands are available while a
        /// camera is connected and the machine is not operating.
        /// </summary>
        /// <param name="theForceUpdate">If true, then update anyway.</param>
        public void UpdateMachineAndCameraMenus(bool theForceUpdate)
        {
            // Every operation ID from CAM_ShowSettings through CAM_ShowAllAvailableCameras gets
            // the same availability. Camera commands are enabled only while a camera is available
            // and the machine is idle.
            bool theIsCamera = IsCameraAvailable && !IsMachineOperating;
            for (int anId = (int)GALDELIO.CPro2DBase.UI.OperationID2DBase.CAM_ShowSettings; anId <= (int)GALDELIO.CPro2DBase.UI.OperationID2DBase.CAM_ShowAllAvailableCameras; anId++)
            {
                UILogicController.OperationTracker.SetAvailabilityOfOperation(theIsCamera, anId);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void activateCameraView()
        {
          // The cast requires MainFrame.Instance to be a FormMainFrame; otherwise it throws
          // InvalidCastException.
          var theFrame = ((FormMainFrame)UILogicController.MainFrame).CameraViewFrame;

          if (!theFrame.IsOpen)
          {
            theFrame.Open();
          }

          theFrame.Activate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void changeCameraLight(bool theIncrease)
        {
          // Each call moves the light by 0.5 percent, upward or downward.
          double theStep = 0.5;

          if (!theIncrease)
          {
            theStep *= -1;
          }

          // Returns without changing anything when there is no machine, no connected camera, no
          // light device or no camera settings.
          if ((myMachine == null) || !IsCameraConnected || (myMachine.CameraLight == null))
          {
            return;
          }

          if (Pritalio.Settings2D.Camera == null)
          {
            return;
          }

          // The new value is clamped to 0–100. Example: a last value of 99.8 plus 0.5 gives 100.3,
          // which is limited to 100. A last value of 0.3 minus 0.5 gives -0.2, which becomes 0.
          double theValue = Math.Max(Pritalio.Settings2D.Camera.LastUsedLightValue_Percent + theStep, 0);

          if (theValue > 100)
          {
            theValue = 100;
          }

          if (myMachine.CameraLight.ChangeCameraLight(theValue) != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
          {
            return;
          }

          // The stored value is updated only after the light device accepted the change, so
          // settings and hardware stay in step.
          Pritalio.Settings2D.Camera.LastUsedLightValue_Percent = theValue;
        }

        /// <summary>
        /// Returns true, if light value property is possible. Otherwise false.
        /// </summary>
        public bool IsPossibleToChangeCameraLight
        {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get
          {
            // Requires a connected camera with a light device that can be dimmed. Otherwise
            // changeCameraLight would have nothing to adjust.
            return myMachine != null && IsCameraConnected && (myMachine.CameraLight != null) && myMachine.CameraLight.IsCameraLightDimmable;
          }
        }

        /// <summary>
        /// Creates CalibrationMachineMessages for the Pritalio.
        /// </summary>
        /// <returns>CalibrationMachineMessages object.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override GALDELIO.CPro2DBase.UI.MachineMessages createMachineMessages()
        {
          // The base class calls this factory, and the Pritalio-specific message class is returned
          // in its place.
          return new MachineMessages();
        }

        /// <summary>
        /// Updates tool infos if necessary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateToolInfo()
        {
          ToolTask theToolTask = null;

          // The first valid task wins, in this order: the loaded milling tool, then the active
          // laser tool, then the active dispenser tool. When the machine is not connected, null is
          // passed on.
          if ((myMachine != null) && myMachine.IsConnected)
          {
            if ((Pritalio.ToolController.CurrentlyLoadedTool != null) && ToolInstance.IsValid(Pritalio.ToolController.CurrentlyLoadedTool))
            {
              theToolTask = Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask;
            }

            if (theToolTask == null)
            {
              // Like the milling spindle, the engraving spindle's ToolInfo is used only when valid.
              if ((Pritalio.PritalioLaser != null) && (Pritalio.PritalioLaser.ActiveLaserTool != null) && ToolInstance.IsValid(Pritalio.PritalioLaser.ActiveLaserTool))
              {
                theToolTask = Pritalio.PritalioLaser.ActiveLaserTool.CurrentToolTask;
              }
            }

            if (theToolTask == null)
            {
              if ((Pritalio.Dispenser != null) && (Pritalio.Dispenser.ActiveDispenseTool != null))
              {
                // Unlike the two cases above, the dispenser tool is not checked with
                // ToolInstance.IsValid.
                theToolTask = Pritalio.Dispenser.ActiveDispenseTool.CurrentToolTask;
              }
            }
          }

          updateToolInfo(theToolTask);
        }

        #endregion
    }
}
