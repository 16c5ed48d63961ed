/*
 * Routes notifications from the Pritalio controller to subscribers as .NET events, and falls back
 * to its own Windows Forms dialogs when nobody listens. Most fire methods raise their event only
 * when it has a handler, passing the sender through the base class's initEventSender first. The
 * tool-exchange, active-tool, message and warm-up paths instead show a dialog, message box or wait
 * window when the event has no subscribers. The controller is reached through m_Pritalio, a cast
 * of the base machine reference, and it supplies the forms that own or invoke those windows. The
 * only mutable state is the warm-up window, which is created, updated and closed across successive
 * warm-up calls.
 */
#pragma warning disable 169
// ReSharper disable once CheckNamespace
namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
   using System;
   using System.ComponentModel;
   using System.Runtime.InteropServices;
   using System.Windows.Forms;
   using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
   using GALDELIO.CPro2DBase.Machines.Controller;
   using GALDELIO.CPro2DBase.Machines.Enumerations;
   using GALDELIO.Core.Client;
   using GALDELIO.Core.Client.IContracts.Enumerations;
   using GALDELIO.Core.Client.IContracts.Enumerations.ID;
   using GALDELIO.Core.ToolLibrary;
   using GALDELIO.Core.Utility.UI;
   using GALDELIO.Pritalio.Machines.Common;
   using GALDELIO.Pritalio.Machines.Machine;
   using GALDELIO.Pritalio.Machines.ToolControlling;
   using GALDELIO.Pritalio.Machines.UI;
   using InfoType = GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType;

   /// <summary>
   /// Event hub for one PritalioController, which the constructor hands to the base
   /// CommunicationController.
   /// </summary>
   [ComVisible(false)]
   public class EventsAndMessages : CommunicationController
   {
      /// <summary>
      /// Wait window reused across fireWarmingUp calls: it is recreated when null or disposed and
      /// closed once the time left reaches zero.
      /// </summary>
      private PleaseWaitWindow m_WindowForWarmUp;

      public EventsAndMessages(PritalioController thePritalio) : base(thePritalio)
      {
      }

      /// <summary>
      /// Yields null when the base machine is not a PritalioController; the fallback paths below
      /// use it directly, so they rely on the machine being one.
      /// </summary>
      private PritalioController m_Pritalio
      {
          get
         {
            return m_Machine as PritalioController;
         }
      }

      #region LoadedToolTaskChanged
      public event EventHandler<LoadedToolTaskChangedEventArgs> LoadedToolTaskChanged;

      #region fireLoadedToolTaskChanged
      /// <summary>
      /// The debug line substitutes "Tool null" and "TT null" for missing values so it can be built
      /// even when both are null; the event args still carry the nulls unchanged.
      /// </summary>
      internal void fireLoadedToolTaskChanged(object theSender, ToolInstance theLoadedTool, ToolTask theLoadedToolTask)
      {
         string message = "Loaded tool: " + (theLoadedTool != null ? theLoadedTool.ToolClass.Name : "Tool null") +
            " tooltask: " + (theLoadedToolTask != null ? theLoadedToolTask.Name : "TT null");
         System.Diagnostics.Debug.WriteLine(message);

         // Raising only when a handler is attached avoids invoking a null delegate; the other fire
         // methods follow the same pattern.
         if(LoadedToolTaskChanged != null)
         {
           LoadedToolTaskChanged(initEventSender(theSender), new LoadedToolTaskChangedEventArgs(theLoadedTool, theLoadedToolTask));
         }
      }
      #endregion

      #endregion

      #region ToolControllerInfo
      public event EventHandler<InfoEventArgs> ToolControllerInfo;
      
      #region fireToolControllerInfo
      internal void fireToolControllerInfo(object theSender, InfoEventArgs theEventArgs)
      {
         if(ToolControllerInfo != null)
         {
            ToolControllerInfo(initEventSender(theSender), theEventArgs);
         }
      }
      #endregion
      #endregion

      #region AskingForCurrentToolNeeded
      public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> AskingForCurrentToolNeeded;

      #region askForActiveTool
      /// <summary>
      /// When AskingForCurrentToolNeeded has a handler, that handler alone deals with the request
      /// and no dialog appears. Otherwise the user picks the tool in FormActiveToolSetting, but
      /// only if ActiveToolInfo has subscribers, because the choice is reported only through that
      /// event.
      /// </summary>
      internal void askForActiveTool()
      {
         if(AskingForCurrentToolNeeded != null)
         {
            AskingForCurrentToolNeeded(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
            // The subscriber path ends here, so the dialog and ActiveToolInfo below are never
            // reached when a handler exists.
            return;
         }

         // The sender is computed once, before the modal dialog, and reused for the event raised
         // after it closes.
         object sender = initEventSender(null);
         if (ActiveToolInfo == null)
         {
            return;
         }

         FormActiveToolSetting dlg = new FormActiveToolSetting();

         // TopMost keeps the modal dialog above the other application windows.
         dlg.TopMost = true;
         // ToolController may be null here; then the dialog opens with its default tool. It is
         // checked again once the user confirms.
         if (m_Pritalio.ToolController != null)
         {
            dlg.ActiveTool = m_Pritalio.ToolController.ActiveToolId;
         }

         if (dlg.ShowDialog() == DialogResult.OK)
         {
            // The controller is told to load the tool only when the choice differs from its
            // current tool. ActiveToolInfo is still raised on OK even when the tool is unchanged
            // or there is no controller.
            if (m_Pritalio.ToolController != null && dlg.ActiveTool != m_Pritalio.ToolController.ActiveToolId)
            {
               m_Pritalio.ToolController.SetCurrentlyLoadedTool(dlg.ActiveTool);
            }

            fireActiveToolInfo(sender, dlg.ActiveTool);
         }
       }
      #endregion

      #region ActiveToolInfo
      public event EventHandler<ActiveToolInfoEventArgs> ActiveToolInfo;

      #region fireActiveToolInfo
      internal void fireActiveToolInfo(object theSender, int theActiveToolId)
      {
         if(ActiveToolInfo != null)
         {
            ActiveToolInfo(initEventSender(theSender), new ActiveToolInfoEventArgs(theActiveToolId));
         }
      }
      #endregion

      #endregion
      #endregion

      #region PritalioControllerInfo
      public event EventHandler<InfoEventArgs> PritalioControllerInfo;

      #region firePritalioControllerInfo

      internal void firePritalioControllerInfo(object theSender, InfoEventArgs theEventArgs)
      {
         if (PritalioControllerInfo != null)
         {
            PritalioControllerInfo( initEventSender( theSender ), theEventArgs );
         }
      }

      internal void firePritalioControllerInfo(object theSender, InfoType theType, PritalioInfoCodes theInfoCode, string theMessage)
      {
        // Info raised this way is always tagged with the PRITALIO module, id 0 and an empty source
        // string; only the type, code and text vary.
        firePritalioControllerInfo(theSender, new InfoEventArgs(ModuleID.PRITALIO, 0, "", theType, (int)theInfoCode, theMessage)); 
      }

      #endregion
      #endregion

      #region TransactionFinished
      public event EventHandler<TransactionEventArgs> TransactionFinished;
      
      #region fireTransactionFinishedEvent
      internal void fireTransactionFinishedEvent(object theSender, uint theTransactionId)
      {
        if (TransactionFinished != null)
        {
          TransactionFinished( initEventSender( theSender ), new TransactionEventArgs(theTransactionId));
        }
      }
      #endregion
      #endregion

      #region ErrorOccured
      public event EventHandler<ErrorEventArgs> ErrorOccured;
      
      #region fireErrorEvent
      /// <summary>
      /// The event type goes into ErrorEventArgs as its integer value. When the host is
      /// SILVERSCOPE2, a modal error box follows the event whether or not anyone subscribed.
      /// </summary>
      internal void fireErrorEvent(object theSender, InfoType theEventType, int theErrorId, int theShortErrorCode, ErrorEventArgs.ErrorTypes theType)
      {
         if (ErrorOccured != null)
         {
            ErrorOccured(initEventSender(theSender), new ErrorEventArgs((int) theEventType, theErrorId, theShortErrorCode, theType));
         }

         if (m_Pritalio.Host == HostApplication.SILVERSCOPE2)
         {
            // This default text remains when GetErrorDescription throws before setting it. The
            // catch only replaces a null description, so a call that sets null and then throws
            // yields "Unknown".
            string description = "No error description found";
            try
            {
               m_Pritalio.MotionIO.GetErrorDescription(theShortErrorCode, ref description);
            }
            catch (Exception)
            {
               if (description == null)
               {
                  description = "Unknown";
               }
            }

            // The box is owned by the main form and blocks this call until the user dismisses it.
            UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm,
               string.Format("MachineError {0}\n{1}\nTime{0} {2}", theShortErrorCode, Environment.NewLine, description), "STOP S2.dll", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }
      #endregion
      #endregion

      #region ToolExchanged
      public event EventHandler<ToolExchangeNeededEventArgs> ToolExchangeNeeded;

      #region fireToolExchangeNeeded
      /// <summary>
      /// Fires an event that a tool exchange is needed.
      /// </summary>
      /// <param name="theToolId">The new tool ID.</param>
      internal void fireToolExchangeNeeded(object theSender, int theToolId, bool theMakeMillingWidthAdjustment)
      {
          // The args carry no tool object and an UNKNOWN type, and the last two flags are false.
          // The manual exchange passes true,false and the dispenser exchange passes true,true.
          ToolExchangeNeededEventArgs args = new ToolExchangeNeededEventArgs(theToolId, theMakeMillingWidthAdjustment, null, PritalioToolType.UNKNOWN, false, false);

          if (ToolExchangeNeeded != null)
          {
             ToolExchangeNeeded(initEventSender(theSender), args);
          }
      }
      #endregion
      #endregion

      #region ManualToolExchangeNeeded
      public event EventHandler<ToolExchangeNeededEventArgs> ManualToolExchangeNeeded;

      #region fireManualToolExchangeNeeded
      /// <summary>
      /// Returns whether the exchange happened. With a subscriber, that is the ExchangeExecuted
      /// value the handler leaves on the args; without one, it is whether the user clicked OK in
      /// the message box.
      /// </summary>
      internal bool fireManualToolExchangeNeeded(object theSender, int theToolId, ToolInstance theToolObject, PritalioToolType theToolType)
      {
          #region Bring up wait window for manual change

          if (ManualToolExchangeNeeded != null)
          {
             ToolExchangeNeededEventArgs args = new ToolExchangeNeededEventArgs(theToolId, false, theToolObject, theToolType, true, false);

             ManualToolExchangeNeeded(initEventSender(theSender), args);
             // The handler reports back by setting ExchangeExecuted on the same args object it
             // received.
             return args.ExchangeExecuted;
          }

          #endregion

          #region Create message text

          string message;
          // Generic text is used when nothing identifies the tool: no object and type NONE, or
          // UNKNOWN with a negative id. For example, a null object with UNKNOWN and id -1 asks for
          // "a new tool", while UNKNOWN with id 5 gives " Tool ID: 5".
          if (theToolObject == null &&
             (theToolType == PritalioToolType.NONE || (theToolType == PritalioToolType.UNKNOWN && theToolId < 0)))
          {
             message = "A tool change is needed. Please insert a new tool.";
          }
          else
          {
             message = "A tool change is needed. ";
             // Precedence is the tool object, then the id when the type is UNKNOWN, then the type
             // name.
             if (theToolObject != null)
             {
                message += string.Format("{0}Please insert the tool with class {1} and VE {2}",
                   Environment.NewLine, theToolObject.ToolClass.Name, theToolObject.GUID);
             }
             else if (theToolType == PritalioToolType.UNKNOWN)
             {
                message += " Tool ID: " + theToolId.ToString();
             }
             else
             {
                message += " Tool type: " + theToolType.ToString();
             }

             message += Environment.NewLine + "Please insert the requested tool into the spindle.";
          }

          // Appended in both branches, so every message ends with the confirmation request.
          message += Environment.NewLine + "Confirm when the tool has been inserted.";

          #endregion

          DialogResult result = UIHelper.ShowServiceMessageBox(
             m_Pritalio.ApplicationMainForm,
             message,
             "Manual Tool Exchange",
             MessageBoxButtons.OKCancel,
             MessageBoxIcon.Asterisk
             );

          // Cancel, or closing the box, returns false.
          return result == DialogResult.OK;
      }

      /// <summary>
      /// Dispenser variant: it passes tool id 0 and type UNKNOWN, so the tool object alone
      /// identifies the tool, and a null object gets the generic text.
      /// </summary>
      internal bool fireDispenserToolExchangeNeeded(object theSender, ToolInstance theToolObject)
      {
         #region Bring up wait window for manual change

         if (ManualToolExchangeNeeded != null)
         {
            ToolExchangeNeededEventArgs args = new ToolExchangeNeededEventArgs(0, false, theToolObject, PritalioToolType.UNKNOWN, true, true);

            ManualToolExchangeNeeded(initEventSender(theSender), args);
            return args.ExchangeExecuted;
         }

         #endregion

         #region Create message text

         string message;
         if (theToolObject == null)
         {
            message = "A tool change is needed. Please insert a new tool.";
         }
         else
         {
            message = "A dispenser tool change is needed.";
            message += string.Format("{0}Please insert the tool with class {1} and VE {2}",
               Environment.NewLine, theToolObject.ToolClass.Name, theToolObject.GUID);
            message += Environment.NewLine + "Please insert the requested dispenser tool.";
         }

         message += Environment.NewLine + "Confirm when the tool has been inserted.";

         #endregion

         DialogResult result = UIHelper.ShowServiceMessageBox(
            m_Pritalio.ApplicationMainForm,
            message,
            "Manual Tool Exchange",
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Asterisk
            );

         return result == DialogResult.OK;
      }
      #endregion
      #endregion

      #region MessageNeeded
      public event EventHandler<MessageEventArgs> MessageNeeded;
      #region ExecuteMessageNeeded
      [EditorBrowsable(EditorBrowsableState.Never)]
      public DialogResult ExecuteMessageNeeded(object theSender, Control theControlToInvoke, IWin32Window theMessageOwner, MessageEventType theType, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theInfoType, MessageBoxButtons theButtonTypes)
      {
         var sender = initEventSender(theSender);
         MessageEventArgs msg;

         // A null or disposed control is replaced by the controller's InvokableForm before the
         // args are built, so both handlers and MessageHelper receive a live control.
         if (theControlToInvoke == null || theControlToInvoke.IsDisposed)
         {
            theControlToInvoke = m_Pritalio.InvokableForm;
         }

         msg = new MessageEventArgs( theControlToInvoke, theType, theInfoType, theButtonTypes );

         // The handler or MessageHelper sets MessageResult on the args, and it is read back after
         // the synchronous dispatch.
         if(MessageNeeded != null)
         {
            MessageNeeded(sender, msg);
         }
         else
         {
            MessageHelper.ShowEventMessage(msg);
         }

         return msg.MessageResult;
      }

      /// <summary>
      /// Always uses OK buttons; the result is read from the args after
      /// ExecuteMessageWithDataNeeded returns.
      /// </summary>
      public override DialogResult ExecuteMessageWithDataNeeded( object theCaller, Control theControlToInvoke, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theInfoType, MessageWithDataType theType, params object[] theParameters )
      {
         var e = new MessageWithDataArgs( theControlToInvoke, theInfoType, MessageBoxButtons.OK, theType, theParameters );

         ExecuteMessageWithDataNeeded(theCaller, e);

         return e.MessageResult;
      }

      public event EventHandler<MessageWithDataArgs> MessageWithDataNeeded;

      [EditorBrowsable(EditorBrowsableState.Never)]
      public void ExecuteMessageWithDataNeeded( object theSender, MessageWithDataArgs theArgs )
      {
         object sender = initEventSender(theSender);
         if ( MessageWithDataNeeded != null )
         {
            MessageWithDataNeeded( sender, theArgs );
         }
         else
         {
            // The control is replaced only on the fallback branch, so subscribers receive
            // ControlForInvoking exactly as the caller set it.
            if ( theArgs.ControlForInvoking == null || theArgs.ControlForInvoking.IsDisposed )
            {
               theArgs.ControlForInvoking = m_Pritalio.InvokableForm;
            }

            MessageWithData.ShowMessageWithData( theArgs );
         }
      }

      public event EventHandler<MessageWithReturnValuesArgs> MessageWithReturnValuesNeeded;

      [EditorBrowsable( EditorBrowsableState.Never )]
      public void ExecuteMessageWithReturnValuesNeeded( object theSender, MessageWithReturnValuesArgs theArgs )
      {
         object sender = initEventSender( theSender );
         if( MessageWithReturnValuesNeeded != null )
         {
            MessageWithReturnValuesNeeded( sender, theArgs );
         }
         else
         {
            // Same fallback rule as the data message: the control is replaced with InvokableForm
            // only when no handler is attached.
            if( theArgs.ControlForInvoking == null || theArgs.ControlForInvoking.IsDisposed )
            {
               theArgs.ControlForInvoking = m_Pritalio.InvokableForm;
            }

            MessageWithReturnValues.ShowMessage( theArgs );
         }
      }

      /// <summary>
      /// These convenience overloads pass a null control and owner, so the control always falls
      /// back to InvokableForm.
      /// </summary>
      internal override DialogResult ExecuteMessageNeeded( object theCaller, MessageEventType theType, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theInfoType )
      {
         return ExecuteMessageNeeded( theCaller, null, null, theType, theInfoType, MessageBoxButtons.OK );
      }

      public DialogResult ExecuteMessageNeeded(object theCaller, MessageEventType theType, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theInfoType, MessageBoxButtons theButtons)
      {
         return ExecuteMessageNeeded(theCaller, null, null, theType, theInfoType, theButtons);
      }

      #endregion
      #endregion
      #region Temporary Message needed
      #region ShowTemporaryMessage

      /// <summary>
      /// Returns OK whatever the window does. The owner is the main form cast to Form, which is
      /// null when the main form is not a Form.
      /// </summary>
      protected override DialogResult ShowTemporaryMessage( TemporaryMessageEventArgs.Type theType, TemporaryMessageEventArgs.Status theStatus )
      {
         TemporaryMessageHelper.ShowMessageWindow(m_Pritalio.ApplicationMainForm as Form, theType, theStatus);
         return DialogResult.OK;
      }
      #endregion
      #endregion

      #region RotationChanged

      public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> RotationChanged;

      #region fireRotationChanged

      /// <summary>
      /// The sender is initialised before the null check, unlike most fire methods.
      /// </summary>
      internal void fireRotationChanged( object theSender )
      {
         var sender = initEventSender( theSender );
         if( RotationChanged != null )
         {
            RotationChanged( sender, new GALDELIO.Core.IContracts.EventArgs.EventArgs() );
         }
      }

      #endregion

      #endregion
      #region PressureStateChanged

      public event EventHandler<PressureStateEventArgs> PressureStateChanged;

      #region firePressureEvent

      /// <summary>
      /// Uses this as the sender rather than initEventSender.
      /// </summary>
      internal void firePressureEvent( PressureState theState )
      {
         if( PressureStateChanged != null )
         {
            PressureStateChanged( this, new PressureStateEventArgs( theState ) );
         }
      }

      #endregion

      #endregion
      #region DialogClosed

      public event EventHandler<DialogClosedEventArgs> DialogClosed;

      #region fireDialogClosed

      /// <summary>
      /// The flag tells listeners whether closing the dialog may have changed the loaded tool; the
      /// sender is this.
      /// </summary>
      internal void fireDialogClosed( Dialogs theDialog, bool theToolMightHaveChanged )
      {
         if( DialogClosed != null )
         {
            DialogClosed( this, new DialogClosedEventArgs( theDialog, theToolMightHaveChanged ) );
         }
      }

      #endregion

      #endregion
      #region WarmingUp
      /// <summary>
      /// Fires when the time for warmup 
      /// </summary>
      public event EventHandler<WarmUpArgs> WarmingUp;

      /// <summary>
      /// With a subscriber, the handler gets the times and no window is shown. Otherwise a delegate
      /// updates the wait window and is run on the InvokableForm's thread through InvokeIfRequired.
      /// Exceptions from either path are caught and passed to ShowException.
      /// </summary>
      internal void fireWarmingUp( double theTimeLeft_s, double theTotalTime_s, double theMinimumTime_s, WarmUpArgs.WarmupTypes theType)
      {
          System.Action action = null;

          try
          {
              if (WarmingUp != null)
              {
                  WarmingUp(this, new WarmUpArgs(theTimeLeft_s, theTotalTime_s, theMinimumTime_s, theType));
              }
              else
              {
                  if (action == null)
                     action = delegate
                     {
                        // Zero or negative time left ends the warm-up by closing the window; a
                        // later positive call creates a new one, since the closed window is
                        // checked for IsDisposed.
                        if (theTimeLeft_s <= 0d)
                        {
                           if (m_WindowForWarmUp != null && !m_WindowForWarmUp.IsDisposed)
                              m_WindowForWarmUp.Close();

                           return;
                        }

                        if (m_WindowForWarmUp == null || m_WindowForWarmUp.IsDisposed)
                        {
                           m_WindowForWarmUp = new PleaseWaitWindow("", "");
                        }

                        // The title is set on every update, including on a window that already
                        // existed.
                        m_WindowForWarmUp.Title = "Warmup in progress";

                        string details = "";

                        #region Spindle
                        switch (theType)
                        {
                           case WarmUpArgs.WarmupTypes.Laser:
                              {
                                 // The time left is rounded to one decimal and the total is not:
                                 // 12.34 s of 60 s gives "Warming up: 12.3 s of 60 s, 'cold
                                 // state'".
                                 details = string.Format( "Warming up: {0} s of {1} s, 'cold state'{2}", Math.Round( theTimeLeft_s, 1 ), theTotalTime_s, Environment.NewLine );
                              }
                              break;
                           case WarmUpArgs.WarmupTypes.SpindleInitial:
                              {
                                 // Minutes are the floored total minutes padded to two digits, and
                                 // seconds are the seconds component: 125 s left of 600 s gives
                                 // "Warming up: 02:5 minutes of 10:0 min".
                                 TimeSpan remaining = TimeSpan.FromSeconds( theTimeLeft_s );
                                 TimeSpan total = TimeSpan.FromSeconds( theTotalTime_s );
                                 details = "Initial warm-up of the spindle";
                                 details += Environment.NewLine;
                                 details += Environment.NewLine;
                                 details += string.Format( "Warming up: {0}:{1} minutes of {2}:{3} min",
                                    Math.Floor( remaining.TotalMinutes ).ToString( "00" ),
                                    remaining.Seconds.ToString(),
                                    Math.Floor( total.TotalMinutes ).ToString( "00" ),
                                    total.Seconds.ToString() );
                              }
                              break;
                           default:
                              {
                                 details = string.Format( "Warming up: {0} s of {1} s{2}", Math.Round( theTimeLeft_s, 1 ), theTotalTime_s, Environment.NewLine );
                              }
                              break;
                        }
                        #endregion

                        m_WindowForWarmUp.WaitText = details;

                        // The window is shown only when hidden, and later calls just update its
                        // text. Setting TopMost to true and then false brings it to the front once
                        // without keeping it above other windows, and DoEvents lets it paint
                        // immediately.
                        if (!m_WindowForWarmUp.Visible)
                        {
                           m_WindowForWarmUp.Show(m_Pritalio.InvokableForm);
                           m_WindowForWarmUp.TopMost = true;
                           m_WindowForWarmUp.TopMost = false;

                           Application.DoEvents();
                        }
                     };

                  // The delegate runs on the form's UI thread, because the warm-up updates may
                  // arrive from another thread.
                  ThreadSafeAccess.InvokeIfRequired(m_Pritalio.InvokableForm, action);
              }
          }
          catch (Exception e)
          {
              ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, e, "Exception while processing WarmupUpdatedEvent: {0}");

          }
       }
      #endregion
      #region WarmUpDone

      /// <summary>
      /// Fires when the WarmUp is done.
      /// </summary>
      public event EventHandler WarmUpDone;

      /// <summary>
      /// Raises with empty EventArgs and this as the sender, and only when a handler is attached.
      /// </summary>
      internal void fireWarmUpDoneEvent()
      {
         if (WarmUpDone != null)
            WarmUpDone(this, new EventArgs());
      }
      #endregion
      #region DiodeTemperatureHigh

      /// <summary>
      /// Fires when the temperature of the laser diode is too high.
      /// </summary>
      public event EventHandler DiodeTemperatureHigh;


      /// <summary>
      /// Same pattern as WarmUpDone: this as the sender, empty EventArgs, and no fallback window.
      /// </summary>
      internal void fireDiodeTemperatureHighEvent()
      {
         if (DiodeTemperatureHigh != null)
            DiodeTemperatureHigh(this, new EventArgs());
      }
      #endregion
      #region DialogMessage

      /// <summary>
      /// Set when the tool clamps are to be cleared once the carrier dialog closes.
      /// </summary>
      public bool AlignToobackTriggoggle { get; set; }

      /// <summary>
      /// Tells the listeners a message that belongs to a dialog, as a machine info with the dialog's id.
      /// </summary>
      internal void fireDialogMessage(Dialogs theDialog, string theMessage)
      {
         // Sent as a Message-type info for module MOD_PRITALIO, with the dialog value as the info
         // code so listeners can tell which dialog it belongs to.
         firePritalioControllerInfo(m_Pritalio, new InfoEventArgs(ModuleID.MOD_PRITALIO, 0, "", InfoType.Message, (int)theDialog, theMessage));
      }
      #endregion
   }
}
