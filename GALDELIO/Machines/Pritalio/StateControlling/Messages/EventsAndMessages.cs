using System;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner;

namespace GALDELIO.Machines.Pritalio.StateControlling.Messages
{
    /// <summary>
    /// Provides several kinds of messages and events
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EventsAndMessages
    {

        private PritalioController m_Pritalio;

        /// <summary>
        /// EventsAndMessages constructor
        /// </summary>
        /// <param name="thePritalio"></param>
        public EventsAndMessages(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
        }

        /// <summary>
        /// Returns the event sender. 
        /// If necessary the PritalioController object or the EventAndMessages object will be 
        /// returned. This is only necessary if the parameter theSender is null.
        /// </summary>
        /// <param name="theSender">event sender</param>
        /// <returns>event sender</returns>
        private object initEventSender(object theSender)
        {
            /* initialize the event sender */
            object sender = theSender;
            // Falls back to the controller and then to this object, so subscribers never receive a
            // null sender.
            if (sender == null)
                sender = m_Pritalio;
            if (sender == null)
                sender = this;

            return sender;
        }


        #region loaded tool task events

        public event EventHandler<LoadedToolTaskChangedEventArgs> LoadedToolTaskChanged;
        internal void fireLoadedToolTaskChanged(object theSender, ToolInstance theLoadedTool, ToolTask theLoadedToolTask)
        {
            object sender = initEventSender(theSender);

            // This text is built but never passed on; only the event args reach subscribers.
            string info = "Loaded Tool: ";
            if (theLoadedTool == null)
                info += "null";
            else
                info += theLoadedTool.ToolClass.Name;

            info += "ToolTask: ";
            if (theLoadedToolTask == null)
                info += "null";
            else
                info += theLoadedToolTask.Name;

            if (LoadedToolTaskChanged != null)
            {
                LoadedToolTaskChanged(sender,
                                        new LoadedToolTaskChangedEventArgs(theLoadedTool,
                                                                           theLoadedToolTask));
            }
        }

        #endregion

        #region info events

        public event EventHandler<InfoEventArgs> ToolControllerInfo;
        internal void fireToolControllerInfo(object theSender, InfoEventArgs theEventArgs)
        {
            object sender = initEventSender(theSender);
            if (ToolControllerInfo != null)
                ToolControllerInfo(sender, theEventArgs);
        }


        /// <summary>
        /// The event is fired when the machine needs to know which tool is currently installed in the machine (may it be the tool holder or a spindle).
        /// </summary>
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> AskingForCurrentToolNeeded;

        internal void askForActiveTool()
        {
            // A subscriber to AskingForCurrentToolNeeded takes over completely. Only without one
            // is the dialog shown, and only if ActiveToolInfo has subscribers to receive the
            // result.
            if (AskingForCurrentToolNeeded != null)
            {
                AskingForCurrentToolNeeded(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
            }
            else
            {
                object sender = initEventSender(null);
                if (ActiveToolInfo != null)
                {
                    FormActiveToolSetting form = new FormActiveToolSetting();
                    form.TopMost = true;
                    // ToolController can be null here; it is checked again below after OK.
                    if (m_Pritalio.ToolController != null)
                        form.ActiveTool = m_Pritalio.ToolController.ActiveToolId;
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // The loaded tool is only changed when the user picked a different id.
                        // ActiveToolInfo is raised after every OK, even when the id is unchanged.
                        if (m_Pritalio.ToolController != null && form.ActiveTool != m_Pritalio.ToolController.ActiveToolId)
                            m_Pritalio.ToolController.SetCurrentlyLoadedTool(form.ActiveTool);
                        this.fireActiveToolInfo(sender, form.ActiveTool);
                    }
                }
            }

        }

        public event EventHandler<ActiveToolInfoEventArgs> ActiveToolInfo;
        internal void fireActiveToolInfo(object theSender, int theActiveToolId)
        {
            object sender = initEventSender(theSender);
            if (ActiveToolInfo != null)
                ActiveToolInfo(sender, new ActiveToolInfoEventArgs(theActiveToolId));
        }


        public event EventHandler<InfoEventArgs> PritalioControllerInfo;

        internal void firePritalioControllerInfo(object theSender, InfoEventArgs theEventArgs)
        {
            object sender = initEventSender(theSender);
            if (PritalioControllerInfo != null)
                PritalioControllerInfo(sender, theEventArgs);
        }

        internal void firePritalioControllerInfo(object theSender, InfoType theType, PritalioInfoCodes theInfoCode, string theMessage)
        {
            firePritalioControllerInfo(theSender,
                                       new InfoEventArgs(PritalioController.ThisModuleId,
                                                         0,
                                                         "",
                                                         theType,
                                                         (int)theInfoCode,
                                                         theMessage));
        }


        internal void FireLogInfo(string theMessage)
        {
            // Null sender makes the controller the reported sender. The info time is the local
            // short time at the moment of logging.
            firePritalioControllerInfo(null,
                                  new InfoEventArgs(PritalioController.ThisModuleId,
                                                     0,
                                                     DateTime.Now.ToShortTimeString(),
                                                     InfoType.CommandPerformed,
                                                     (int)PritalioInfoCodes.Machine_Info_General_Free_Use,
                                                     theMessage));
        }

        #endregion

        #region TransactionFinished event
        public event EventHandler<TransactionEventArgs> TransactionFinished;
        internal void fireTransactionFinishedEvent(object theSender, uint theTransactionId)
        {
            object sender = initEventSender(theSender);
            if (TransactionFinished != null)
                TransactionFinished(sender, new TransactionEventArgs(theTransactionId));
        }
        #endregion

        #region error events

        /// <summary>
        /// The event indicates that an error occured while processing.
        /// </summary>
        public event EventHandler<Machine.ErrorEventArgs> ErrorOccured;
        internal void fireErrorEvent(object theSender, 
                                     int theEventType,                                     
                                     int theErrorId, 
                                     int theShortErrorCode,
                                     Machine.ErrorEventArgs.ErrorTypes theType)
        {
            object sender = initEventSender(theSender);
            // Subscribers are notified first; in the setup tool the message box below is shown as
            // well, whether or not anyone subscribed.
            if (ErrorOccured != null)
            {
                ErrorOccured(sender, new Machine.ErrorEventArgs(theEventType,
                                                        theErrorId,
                                                        theShortErrorCode,
                                                        theType));
                
            }

            // Show error message if it is the application is running standalone (i.e. Setup-Tool).
            if (m_Pritalio.Host ==  HostApplication.SetUpTool)
            {
                string errDesc = "No description available.";
                // errDesc keeps its default unless GetErrorDescription writes to it. On an
                // exception, a null left by the call is reset to the default text.
                try
                { 
                    // Try to call the GetErrorDescription method to attach some more information to the error message.
                    m_Pritalio.MotionIO.GetErrorDescription(theShortErrorCode,
                                                            ref errDesc);
                }
                catch(Exception)
                {
                    // In case of the GetErrorDescription is raising an exception or (may it be) returning incorrect results (i.e. empty reference etc)
                    // we set the default error description.
                    if (errDesc == null)
                        errDesc = "No description available.";
                }

                UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm,
                                string.Format("The following error occured : {0} {1} Description: {2}", theShortErrorCode, Environment.NewLine,errDesc),
                                "Machine Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                
            }
        }
        #endregion

        #region ToolExchange events

        /// <summary>
        /// ToolExchangeNeeded event
        /// </summary>
        public event EventHandler<ToolExchangeNeededEventArgs> ToolExchangeNeeded;
        internal void fireToolExchangeNeeded(object theSender, int theToolId, bool theMakeMillingWidthAdjustment)
        {
            // Without a subscriber, nothing happens: no dialog is shown and the request is
            // dropped.
            if (ToolExchangeNeeded != null)
            {
                object sender = initEventSender(theSender);
                ToolExchangeNeededEventArgs args = new ToolExchangeNeededEventArgs(theToolId, theMakeMillingWidthAdjustment, null, PritalioToolType.UNKNOWN,false,false);
                ToolExchangeNeeded(sender, args);
            }
        }

        /// <summary>
        /// ManualToolExchange event
        /// </summary>
        public event EventHandler<ToolExchangeNeededEventArgs> ManualToolExchangeNeeded;

        internal bool fireManualToolExchangeNeeded(object theSender, int theToolId, ToolInstance theToolObject, PritalioToolType theToolType)
        {
            if (ManualToolExchangeNeeded != null)
            {
                object sender = initEventSender(theSender);
                ToolExchangeNeededEventArgs args = new ToolExchangeNeededEventArgs(theToolId, false, theToolObject, theToolType, true, false);
                ManualToolExchangeNeeded(sender, args);
                // The subscriber reports success through ExchangeExecuted on the args; this method
                // returns that value.
                return args.ExchangeExecuted;
            }
            else
            {
                string message;
                // A request with no tool object, a type of NONE, or an UNKNOWN type with a
                // negative id means the tool should only be removed. Example: id -1, UNKNOWN, no
                // object gives "Please remove the inserted tool."
                if (theToolObject == null && (theToolType == PritalioToolType.NONE || (theToolType == PritalioToolType.UNKNOWN && theToolId < 0)))
                {
                    message = "Please remove the inserted tool.";
                }
                else
                {
                    message = " The following tool is required: ";
                    // Describes the tool by the best information present, in order: the tool
                    // object, a known tool type, and last the holder id.
                    if (theToolObject != null)
                        message += string.Format("{0}Name: {1}{0}Tool Type Unique Id: {2}{0}", Environment.NewLine, theToolObject.ToolClass.Name, theToolObject.GUID);
                    else if (theToolType != PritalioToolType.UNKNOWN)
                        message += "Tool of type: " + theToolType.ToString();
                    else
                        message += "Tool from Tool Holder: " + theToolId;

                    message += Environment.NewLine + "Please remove the loaded tool(if necessary) and insert the new tool.";
                }
                message += Environment.NewLine + "Press OK if you are finished or press CANCEL to abort.";

                DialogResult result = UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm,
                                                                     message,
                                                                     "Manual Tool Exchange",
                                                                     MessageBoxButtons.OKCancel,
                                                                     MessageBoxIcon.Information);
                // Cancel and any other result count as not exchanged.
                return result == DialogResult.OK;
            }
        }

        internal bool fireDispenserToolExchangeNeeded(object theSender, ToolInstance theToolObject)
        {
            if (ManualToolExchangeNeeded != null)
            {
                object sender = initEventSender(theSender);
                // Reuses the manual exchange event; the final true flag tells subscribers that
                // this is a dispenser exchange, and the tool id is 0.
                ToolExchangeNeededEventArgs args = new ToolExchangeNeededEventArgs(0, false, theToolObject, PritalioToolType.UNKNOWN, true, true);
                ManualToolExchangeNeeded(sender, args);
                return args.ExchangeExecuted;
            }
            else
            {
                String message;
                if (theToolObject == null )
                {
                    message = "Please remove the inserted dispenser tool.";
                }
                else
                {
                    message = " The following dispenser tool is required: ";
                    if (theToolObject != null)
                        message += string.Format("{0}Name: {1}{0}Tool Type Unique Id: {2}{0}", Environment.NewLine, theToolObject.ToolClass.Name, theToolObject.GUID);
                 message += Environment.NewLine + "Please remove the loaded dispenser tool(if necessary) and insert the new  dispenser tool.";
                }
                message += Environment.NewLine + "Press OK if you are finished or press CANCEL to abort.";

                DialogResult result = UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm,
                                                                     message,
                                                                     "Dispenser Tool Exchange",
                                                                     MessageBoxButtons.OKCancel,
                                                                     MessageBoxIcon.Information);
                return result == DialogResult.OK;
            }
        }
        #endregion

        #region message events

        /// <summary>
        /// MessageNeeded event occurs when LED states change or errors may have occurred while processing at the machine.
        /// </summary>
        public event EventHandler<MessageEventArgs> MessageNeeded;

        /// <summary>
        /// Executes the MessageNeeded event.
        /// If any graphical user interface is needed it should contain a controle.Invoke in MessageNeeded event receiver.
        /// </summary>
        /// <param name="theSender">sender object of the MessageEventArgs</param>
        /// <param name="theControlToInvoke">control to get the ThreadSafe on UI by invoking. 
        /// if null: ControlForInvoking reference of Pritalio Controller object or Thread.CurrentThread.ManagedThreadId.ToString() by "ThreadSafeAccess"</param>
        /// <param name="theMessageOwner">GUI element which would like to handle StateMessage</param>
        /// <param name="theType">type of message</param>
        /// <param name="theInfoType">type of info</param>
        /// <param name="theButtonTypes">buttons of the message</param>
        /// <returns>the message result. LED state will be returned as a DialogResult.</returns>
        public DialogResult ExecuteMessageNeeded(object theSender, Control theControlToInvoke, IWin32Window theMessageOwner, MessageEventType theType, InfoType theInfoType, MessageBoxButtons theButtonTypes)
        {
            // A missing or disposed invoke control is replaced by the controller's InvokableForm,
            // and a missing owner by the main form. This happens before raising the event, so
            // subscribers always get both.
            if ((theControlToInvoke == null) || (theControlToInvoke.IsDisposed))
                theControlToInvoke = m_Pritalio.InvokableForm; 

            if (theMessageOwner == null)
                theMessageOwner = m_Pritalio.ApplicationMainForm;

            MessageEventArgs args = new MessageEventArgs(
                theControlToInvoke,
                theMessageOwner,
                theType,
                theInfoType,
                theButtonTypes);

            if (MessageNeeded != null)
            {
                object sender = initEventSender(theSender);
                MessageNeeded(sender, args);
                return args.MessageResult;
            }
            else
            {
                // there is no UI, so execute a message window diractly
                MessageHelper.ShowEventMessage(args);
                return args.MessageResult;
            }
        }

        /// <summary>
        /// Executes the MessageNeeded event.
        /// </summary>
        /// <param name="theCaller">object which would like to fire the event</param>
        /// <param name="theType">type of message</param>
        /// <param name="theInfoType">type of info</param>
        /// <returns>the message result. LED state will be returned as a DialogResult.</returns>
        public DialogResult ExecuteMessageNeeded(object theCaller, MessageEventType theType, InfoType theInfoType)
        {
            return ExecuteMessageNeeded(theCaller, null, null, theType, theInfoType, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Executes the MessageNeeded event.
        /// </summary>
        /// <param name="theCaller">object which would like to fire the event</param>
        /// <param name="theType">type of message</param>
        /// <param name="theInfoType">type of info</param>
        /// <param name="theButtons">type of buttons</param>
        /// <returns>the message result. LED state will be returned as a DialogResult.</returns>
        public DialogResult ExecuteMessageNeeded(object theCaller, MessageEventType theType, InfoType theInfoType, MessageBoxButtons theButtons)
        {
            return ExecuteMessageNeeded(theCaller, null, null, theType, theInfoType, theButtons);
        }
        #endregion     

        #region messages with data events

        public event EventHandler<MessageWithDataArgs> MessageWithDataNeeded;

        /// <summary>
        /// Executes the DataMessageNeeded event.
        /// </summary>
        /// <param name="theSender">sender object of the MachineMessageEventArgs</param>
        /// <param name="theArgs">messages event arguments.</param>
        public void ExecuteMessageWithDataNeeded(object theSender, MessageWithDataArgs theArgs)
        {
            if (MessageWithDataNeeded != null)
            {
                object sender = initEventSender(theSender);
                MessageWithDataNeeded(sender, theArgs);
            }
            else
            {
                // Defaults are only filled in on the fallback path; subscribers get the args
                // exactly as the caller passed them.
                if ((theArgs.ControlForInvoking == null) || (theArgs.ControlForInvoking.IsDisposed))
                    theArgs.ControlForInvoking = m_Pritalio.InvokableForm;

                if (theArgs.MessageWindowOwner == null)
                    theArgs.MessageWindowOwner = m_Pritalio.ApplicationMainForm;

                // MessageWindow diractly
                MessageWithData.ShowMessageWithData(theArgs);
            }
        }

        /// <summary>
        /// Executes the MessageNeeded event.
        /// </summary>
        /// <param name="theCaller">object which would like to fire the event</param>
        /// <param name="theInfoType">type of info</param>
        /// <param name="theType">type of message</param>
        /// <param name="theParameters">additional parameters for the event. 
        /// if message = Dialog means: first para = dialog number
        ///                            second para= clear information (true = machine_state should be reset, false = machine_state shouldn't be reset.)
        ///                            other para = depends on the Dialog
        /// else no parameters are needed.</param>
        /// <returns>the message result. LED state will be returned as a DialogResult.</returns>
        public DialogResult ExecuteMessageWithDataNeeded(object theCaller, InfoType theInfoType, MessageWithDataArgs.Type theType, params object[] theParameters)
        {
            // Control and owner start as null so the fallback path below fills in the controller's
            // defaults.
            MessageWithDataArgs args = new MessageWithDataArgs(null, null, theInfoType, MessageBoxButtons.OK, theType, theParameters);
            ExecuteMessageWithDataNeeded(theCaller, args);
            return args.MessageResult;
        }

        #endregion

        #region MessageWithReturnValues event

        public event EventHandler<MessageWithReturnValuesArgs> MessageWithReturnValuesNeeded;

        /// <summary>
        /// Executes the MessageNeeded event.
        /// </summary>
        /// <param name="theSender">sender object of the MachineMessageEventArgs</param>
        /// <param name="theArgs">messages event arguments.</param>
        public void ExecuteMessageWithReturnValuesNeeded(object theSender, MessageWithReturnValuesArgs theArgs)
        {
            
            if (MessageWithReturnValuesNeeded != null)
            {
                object sender = initEventSender(theSender);
                MessageWithReturnValuesNeeded(sender, theArgs);
            }
            else
            {
                // As with data messages, defaults are applied only when no one subscribed.
                if ((theArgs.ControlForInvoking == null) || (theArgs.ControlForInvoking.IsDisposed))
                    theArgs.ControlForInvoking = m_Pritalio.InvokableForm;

                if (theArgs.MessageWindowOwner == null)
                    theArgs.MessageWindowOwner = m_Pritalio.ApplicationMainForm;

                // MessageWindow diractly
                MessageWithReturnValues.ShowMessage(theArgs);
            }
        }

        #endregion

        #region TemporaryMessage event

        /// <summary>
        /// unregulary event to get a message temporarily.
        /// </summary>
        public event EventHandler<TemporaryMessageEventArgs> TemporaryMessageNeeded;

        /// <summary>
        /// Executes the TemporaryMessageNeeded event.
        /// If any graphical user interface is needed it should contain a controle.Invoke in Printer_Station_TemporaryMessageNeeded method.
        /// </summary>
        /// <param name="theSender">sender object of the MachineMessageEventArgs</param>
        /// <param name="theType">type of temporary message</param>
        /// <param name="theStatus">status of temporary message</param>
        /// <returns>the message result.</returns>
        public DialogResult ExecuteTemporaryMessageNeeded(object theSender, TemporaryMessageEventArgs.Type theType, TemporaryMessageEventArgs.Status theStatus)
        {
            if (TemporaryMessageNeeded != null)
            {
                object sender = initEventSender(theSender);
                TemporaryMessageEventArgs args = new TemporaryMessageEventArgs(theType, theStatus);
                TemporaryMessageNeeded(sender, args);
                return args.MessageResult;
            }
            else
            {
                // MessageWindow diractly
                TemporaryMessageHelper.ShowMessageWindow(m_Pritalio.ApplicationMainForm as Form, theType, theStatus);
                return DialogResult.OK;
            }
        }
        #endregion

        #region RotationChanged event

        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> RotationChanged;
        internal void fireRotationChanged(object theSender)
        {
            if (RotationChanged != null)
            {
                object sender = initEventSender(theSender);
                RotationChanged(sender, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
            }
        }

        #endregion

        #region VacuumTimeExceeded event

        public event EventHandler<VacuumEventArgs> VacuumTimeExceeded;
        internal void fireVacuumTimeExceeded(object theSender, int theCurrentVacuumTime_s, int theMaxVacuumTime_s)
        {
            // The sender is always this object; theSender is ignored.
            if (VacuumTimeExceeded != null)
                VacuumTimeExceeded(this, new VacuumEventArgs(theCurrentVacuumTime_s, theMaxVacuumTime_s));
        }

        #endregion

        #region camera vector event

        public event EventHandler<CameraInfoEventArgs> CameraInfo;

        internal void fireCameraInfo(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID theModuleId, CameraInfoCodes theCameraInfoCode, InfoType theType, int theInfoCode, string theMessage, string theInfoTime)
        {
            if (CameraInfo != null)
            {
                // The sender is always this object; the inner info args use 0 for their second
                // value.
                CameraInfo(this,
                    new CameraInfoEventArgs( theCameraInfoCode, new InfoEventArgs(theModuleId, 0,
                        theInfoTime,
                        theType,
                        theInfoCode,
                        theMessage)));
            }
        }
        #endregion

        #region Cover events
        public event EventHandler<CoverStateEventArgs> CoverStateChanged;
        internal void fireCoverEvent(CoverState theState)
        {
            if (CoverStateChanged != null)
            {
                CoverStateChanged(this, new CoverStateEventArgs(theState));
            }
        }
        #endregion

        #region pressure events

        public event EventHandler<PressureStateEventArgs> PressureStateChanged;

        internal void firePressureEvent(PressureState theState)
        {
            if (PressureStateChanged != null)
            {
                PressureStateChanged(this, new PressureStateEventArgs(theState));
            }
        }
        #endregion

        #region  Dialog
        public event EventHandler<DialogClosedEventArgs> DialogClosed;
        internal void fireDialogClosed(GALDELIO.Core.Client.IContracts.Enumerations.Type.Dialogs theDialog, System.Boolean theToolMightHaveChanged)
        {
            if (DialogClosed != null)
            {
                DialogClosed(this, new DialogClosedEventArgs(theDialog, theToolMightHaveChanged));
            }
        }
        #endregion

        #region warm up

        private PleaseWaitWindow m_WindowForWarmUp;

        /// <summary>
        /// Fires the WarmUp event.
        /// </summary>
        public event EventHandler<WarmUpArgs> WarmingUp;

        /// <summary>
        /// Method wich will be called from the Pritalio class to fire the warmuo event 
        /// </summary>
        /// <param name="theTimeLeft_s">time left in warm up in s.</param>
        /// <param name="theTotalTime_s">total time of warm up in s.</param>
        internal void fireWarmingUp(double theTimeLeft_s, double theTotalTime_s)
        {
            // Errors from subscribers or from the fallback window are caught and shown instead of
            // being passed back to the caller.
            try
            {
                if (WarmingUp != null)
                    WarmingUp(this, new WarmUpArgs(theTimeLeft_s, theTotalTime_s));
                else
                    m_Pritalio.InvokableForm.InvokeIfRequired(delegate
                    {
                        #region thread to warm up spindle
                        // A time left of zero or less ends the warm-up and closes the fallback
                        // window if one is open. A positive value creates the window, or recreates
                        // it after disposal, and updates it.
                        if (theTimeLeft_s <= 0.0)
                        {
                            if ((m_WindowForWarmUp != null) && (!m_WindowForWarmUp.IsDisposed))
                                m_WindowForWarmUp.Close();
                        }
                        else
                        {
                            if ((m_WindowForWarmUp == null) || (m_WindowForWarmUp.IsDisposed))
                                m_WindowForWarmUp = new PleaseWaitWindow("", "");
                            m_WindowForWarmUp.Title = "WarmUp";
                            m_WindowForWarmUp.WaitText = "Warm up of spindle motor: "
                                + Math.Round(theTimeLeft_s, 1) + " s left of "
                                + theTotalTime_s + " s";
                            if (!m_WindowForWarmUp.Visible)
                            {
                                // This runs only when the window is not already visible, so later
                                // progress calls only update the text. Toggling TopMost brings the
                                // window to the front once without keeping it above other windows.
                                // DoEvents lets it paint before control returns.
                                m_WindowForWarmUp.Show(m_Pritalio.InvokableForm);
                                m_WindowForWarmUp.TopMost = true;
                                m_WindowForWarmUp.TopMost = false;
                                Application.DoEvents();
                            }
                        }
                        #endregion
                    });
            }
            catch (Exception exc)
            {
                ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, exc, "Exception while warm up");
            }
        }


        #endregion

        #region show info, warning, error

        #region info
        /// <summary>
        /// Central point for showing information within the whole solution. <br/>
        /// It will be determined automatically if it is required to connect to the ui thread.<br/>
        /// Attention: Only call ShowInfo from backgroundthreads!
        /// </summary>
        /// <param name="theParent">
        /// Control reference on which to invoke if required.
        /// </param>
        /// <param name="theTitle">
        /// The title of the info.
        /// </param>
        /// <param name="theText">
        /// The info itself.
        /// </param>
        /// <returns>
        /// User confirmation.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogResult ShowInfo(Control theParent, string theTitle, string theText)
        {
            // CircuitPro hosts use their own message box; other hosts use the standard MessageBox
            // with title and text in the reversed parameter order MessageBox expects. Unlike
            // ShowMessage, no thread marshalling happens here.
            if (m_Pritalio.Host == HostApplication.CircuitPro)
                return CProMessageBox.ShowInformationOn(theParent, theTitle, theText);
            else
                return MessageBox.Show(theParent, theText, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Central point for showing information within the whole solution. <br/>
        /// Uses a common, localized information title. <br/>
        /// It will be determined automatically if it is required to connect to the ui thread.<br/>
        /// Attention: Only call ShowInfo from backgroundthreads!
        /// </summary>
        /// <param name="theParent">
        /// Control reference on which to invoke if required.
        /// </param>
        /// <param name="theText">
        /// The info itself.
        /// </param>
        /// <returns>
        /// User confirmation.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogResult ShowInfo(Control theParent, string theText)
        {
            return ShowInfo(theParent, this.Title_Info, theText);
        }
        /// <summary>
        /// The title is translated on every read, so it follows the current language.
        /// </summary>
        internal string Title_Info { [MethodImpl(MethodImplOptions.NoInlining)] get { return TranslationController.tr("FRM_INFO", this); } }
        #endregion

        #region error
        /// <summary>
        /// Central point for showing errors within the whole solution. <br/>
        /// It will be determined automatically if it is required to connect to the ui thread.<br/>
        /// Attention: Only call ShowError from backgroundthreads!
        /// </summary>
        /// <param name="theParent">
        /// Control reference on which to invoke if required.
        /// </param>
        /// <param name="theTitle">
        /// The title of the error.
        /// </param>
        /// <param name="theText">
        /// The error itself.
        /// </param>
        /// <returns>
        /// User confirmation.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogResult ShowError(Control theParent, string theTitle, string theText)
        {
            if (m_Pritalio.Host == HostApplication.CircuitPro)
                return CProMessageBox.ShowErrorOn(theParent, theTitle, theText);
            else
                return MessageBox.Show(theParent, theText, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Central point for showing errors within the whole solution. <br/>
        /// Uses a common, localized error title. <br/>
        /// It will be determined automatically if it is required to connect to the ui thread.<br/>
        /// Attention: Only call ShowError from backgroundthreads!
        /// </summary>
        /// <param name="theParent">
        /// Control reference on which to invoke if required.
        /// </param>
        /// <param name="theText">
        /// The error itself.
        /// </param>
        /// <returns>
        /// User confirmation.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogResult ShowError(Control theParent, string theText)
        {
            return ShowError(theParent, Title_Error, theText);
        }
        internal string Title_Error { [MethodImpl(MethodImplOptions.NoInlining)] get { return TranslationController.tr("FRM_ERROR", this); } }
        #endregion

        #region warning
        /// <summary>
        /// Central point for showing warnings within the whole solution. <br/>
        /// It will be determined automatically if it is required to connect to the ui thread.<br/>
        /// Attention: Only call ShowWarning from backgroundthreads!
        /// </summary>
        /// <param name="theParent">
        /// Control reference on which to invoke if required.
        /// </param>
        /// <param name="theTitle">
        /// The title of the warning.
        /// </param>
        /// <param name="theText">
        /// The warning itself.
        /// </param>
        /// <returns>
        /// User confirmation.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogResult ShowWarning(Control theParent, string theTitle, string theText)
        {  
            if(m_Pritalio.Host == HostApplication.CircuitPro)
                return CProMessageBox.ShowWarningOn(theParent, theTitle, theText);
            else
                return MessageBox.Show(theParent, theText, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Central point for showing warnings within the whole solution. <br/>
        /// Uses a common, localized warning title. <br/>
        /// It will be determined automatically if it is required to connect to the ui thread.<br/>
        /// Attention: Only call ShowWarning from backgroundthreads!
        /// </summary>
        /// <param name="theParent">
        /// Control reference on which to invoke if required.
        /// </param>
        /// <param name="theText">
        /// The warning itself.
        /// </param>
        /// <returns>
        /// User confirmation.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogResult ShowWarning(Control theParent, string theText)
        {
            return ShowWarning(theParent, Title_Warning, theText);
        }
        internal string Title_Warning { [MethodImpl(MethodImplOptions.NoInlining)] get { return TranslationController.tr("FRM_WARNING", this); } }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogResult ShowMessage(Control theParent,
                                          IWin32Window theWindowOwner,
                                          string theMessage,
                                          string theTitle,
                                          MessageBoxButtons theButtons,
                                          MessageBoxIcon theIcon)
        {
            // If there is no controller, the plain MessageBox path is used.
            if (m_Pritalio != null && m_Pritalio.Host == HostApplication.CircuitPro)
            {
                DialogResult aResult = DialogResult.None;
                // Both branches marshal to theParent's thread before showing, so theParent must
                // not be null on either path.
                theParent.InvokeIfRequired(delegate
                {
                    aResult = CProMessageBox.ShowDialogOn(theParent, theTitle, theMessage, theButtons, theIcon);
                });

                return aResult;
            }
            else
            {
                DialogResult aResult = DialogResult.None;
                theParent.InvokeIfRequired(delegate
                {
                    aResult =  MessageBox.Show(theWindowOwner, theMessage, theTitle, theButtons, theIcon);
                });
                return aResult;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogResult ShowNonModal(Control theParent,
                                  IWin32Window theWindowOwner,
                                  string theMessage,
                                  string theTitle,
                                  MessageBoxButtons theButtons,
                                  MessageBoxIcon theIcon)
        {
            if (m_Pritalio != null && m_Pritalio.Host == HostApplication.CircuitPro)
            {
                DialogResult aResult = DialogResult.None;
                theParent.InvokeIfRequired(delegate
                {
                    CProMessageBox msgDialog = new CProMessageBox();

                    msgDialog.InfoText = theMessage;
                    msgDialog.HeaderText = theTitle;
                    msgDialog.UpdateButtons(theButtons);
                    msgDialog.UpdateIcon(theIcon);

                    // The owner is only set when the parent is a Form; a plain Control still
                    // serves as the target for ShowOn and for the invoke.
                    if (theParent is System.Windows.Forms.Form)
                        msgDialog.Owner = theParent as System.Windows.Forms.Form;

                    msgDialog.ShowOn(theParent);

                    // The dialog is shown without blocking, so this loop pumps messages every 100
                    // ms until a button sets DialogResult. The caller waits as with a modal dialog
                    // while the UI keeps processing events. Other UI events can run inside this
                    // loop.
                    while (msgDialog.DialogResult == DialogResult.None)
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);                        
                    }
                    aResult = msgDialog.DialogResult;
                    msgDialog.HideSafe();
                    msgDialog.Close();
                });

                return aResult;
            }
            else
            {
                DialogResult aResult = DialogResult.None;
                theParent.InvokeIfRequired(delegate
                {
                    aResult = MessageBox.Show(theWindowOwner, theMessage, theTitle, theButtons, theIcon);
                });
                return aResult;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ShowException(Control theParent,
                                IWin32Window theWindowOwner,
                                Exception theException,
                                string theAdditionalMessage,
                                params object[] theObjectsForStringFormat)
        {
            // The CircuitPro host shows the exception its own way, so the parent, owner,
            // additional message and format arguments are not used on that path.
            if (m_Pritalio != null && m_Pritalio.Host == HostApplication.CircuitPro)
            {
                CProMessageBox.ShowException(theException);
            }
            else
            {
                StackTrace st = new StackTrace();
                string message = TranslationController.tr("MSG_EXCEPTION", this) + Environment.NewLine;

                String aMethod = String.Empty;
                String aFileLocation = String.Empty;
                // Frame 0 is this method; frame 1 is the caller of ShowException, so the reported
                // method and location belong to that caller and not to the code that threw.
                if (1 < st.FrameCount)
                {
                    aMethod = st.GetFrame(1).GetMethod().Name;
                    String aFilePath = st.GetFrame(1).GetFileName();
                    int aLine = st.GetFrame(1).GetFileLineNumber();
                    // Without debug symbols the frame has no file path and line 0; in that case
                    // the location line stays empty rather than showing an empty path and line 0.
                    if (!(String.IsNullOrEmpty(aFilePath) && 0 == aLine))
                    {
                        aFileLocation = String.Format(TranslationController.tr("MSG_{0}_{1}_EXC_LOCATION", this),
                                                      aFilePath,
                                                      aLine);
                    }
                }

                String aExceptionName = "Unknown";
                if (null != theException)
                    aExceptionName = theException.GetType().ToString();

                message += String.Format(TranslationController.tr("MSG_{0}_{1}_EXC_LOCATION_TYPE", this), aExceptionName, aMethod);
                message += Environment.NewLine + aFileLocation;

                if (null != theException)
                {
                    message += Environment.NewLine + Environment.NewLine +
                               String.Format(TranslationController.tr("MSG_{0}_EXC_MESSAGE", this), theException.Message); 

                    // Only two levels of inner exceptions are listed; deeper ones are dropped from
                    // the text.
                    if (null != theException.InnerException)
                    {
                        message += Environment.NewLine  + 
                                   String.Format(TranslationController.tr("MSG_{0}_IEXC_MESSAGE", this), theException.InnerException.Message);
                        if (null != theException.InnerException.InnerException)
                        {
                            message += Environment.NewLine +
                                       String.Format(TranslationController.tr("MSG_{0}_IEXC_MESSAGE", this), theException.InnerException.InnerException.Message);
                        }
                    }
                }

                // The trace of this call is only the fallback. When the exception has its own
                // non-empty trace, that trace is shown, because it points to where the exception
                // was thrown.
                var stackTrace = st.ToString();
                if (theException != null && !String.IsNullOrEmpty(theException.StackTrace))
                    stackTrace = theException.StackTrace;

                message += Environment.NewLine + stackTrace;

                // The additional message is a format string filled from theObjectsForStringFormat.
                // It is formatted only when it is non-empty, so braces in it must match the
                // supplied arguments.
                if (!String.IsNullOrEmpty(theAdditionalMessage))
                {
                    message += Environment.NewLine + String.Format(theAdditionalMessage,
                                                                    theObjectsForStringFormat);
                }

                UIHelper.TopMostMessage(message,
                                  TranslationController.tr("FRM_UNHANDLED_EXCEPTION", this),
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
