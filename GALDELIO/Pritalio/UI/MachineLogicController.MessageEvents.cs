using System;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.UI;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.ToolControlling;

using ToolLocation = GALDELIO.Pritalio.Machines.ToolControlling.ToolExchangeWithAuxiliaryClamp.ToolLocation;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Defines the MachineLogicController class. The PRIMUS machine logic controller
    /// specializes the 2D machine logic controller base and implements the actual
    /// connection to the PRIMUS driver classes.
    /// </summary>
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region Miscellaneous Messages and Events

        /// <summary>
        /// Will be called if the warmup timer reaches his crucial
        /// crucial time always when the timer changes his state.
        /// </summary>
        /// <param name="theSender">Sender of the event data</param>
        /// <param name="theEArgs">Event argument</param>
        protected override void OnWarmUpInformation(object theSender, WarmUpArgs theEArgs)
        {
            switch (theEArgs.WarmUpType)
            {
                case WarmUpArgs.WarmupTypes.WarmupSkipOff:
                    {
                        // Skip-off first sets the texts and shows the skip control disabled; a
                        // later WarmupSkipOn only enables it.
                        myMessages.SetWarmUpTexts(theEArgs.Description, theEArgs.Description_LongFormat);
                        myMessages.SetWarmupSkipVisible = true;
                        myMessages.SetWarmupSkipEnabled = false;
                        break;
                    }

                case WarmUpArgs.WarmupTypes.WarmupSkipOn:
                    {
                        myMessages.SetWarmupSkipEnabled = true;
                        break;
                    }

                case WarmUpArgs.WarmupTypes.WarmupRunning:
                    {
                        // Both values are in seconds; the UI uses them for time left out of total.
                        myMessages.WarmUpShow(theEArgs.TimeLeft_s/*sec*/, theEArgs.TotalTime_s/*sec*/);
                        break;
                    }

                case WarmUpArgs.WarmupTypes.WarmupTurnedOff:
                    {
                        myMessages.WarmUpHide();
                        break;
                    }

                default:
                    {
                        // Send literally seconds left, so the UI can do its own conversion
                        myMessages.WarmUpSecondsLeft = theEArgs.TimeLeft_s;
                        break;
                    }
            }
        }


        /// <summary>
        /// Gets called if the machine needs a decision from the user 
        /// for the automatic process.
        /// </summary>
        /// <param name="theSender">Sender of the event data</param>
        /// <param name="theEArgs">Event arguments for the temporary message.</param>
        protected override void OnMachineDecisionNeeded(object theSender, EventsAndMessages theEArgs)
        {
            // The decision is shown through the delegate carried in the arguments, and its answer
            // is written back so the machine can read it once the handler returns.
            theEArgs.Result = theEArgs.ExecuteMessageNeeded(theSender, theEArgs.Type, theEArgs.InfoType, theEArgs.Buttons);
        }

        /// <summary>
        /// If the tool needs to be changed, the machine receives a corresponding
        /// message. It will then ask the user to change the tool. When the user
        /// presses OK, the operation will be resumed. When the user cancels,
        /// the state controller will cancel processing.
        /// </summary>
        /// <param name="theSender">Sender of this message.</param>
        /// <param name="theEArgs">Arguments to the message, containing the needed tool id.</param>
        protected override void OnMachineToolExchange(object theSender, ToolExchangeNeededEventArgs theEArgs)
        {
            GALDELIO.Core.ToolLibrary.ToolClass theClass = (GALDELIO.Core.ToolLibrary.ToolClass)theEArgs.ToolObject;

            // Defaults to not executed, so any early return after a cancel tells the state
            // controller the exchange did not happen and processing is cancelled.
            theEArgs.ExchangeExecuted = false;

            if (theEArgs.IsDispenserTool)
            {
                // Dispenser tools use their own dialog and pass no tool id; the false argument is
                // sent as it stands.
                if (Messages.AskDispenserToolExchange(theClass, theEArgs.ToolType, false) == DialogResult.Cancel)
                {
                    return;
                }
            }
            else
            {
                if (Messages.AskManualToolExchange(theClass, theEArgs.ToolType, theEArgs.ToolId) == DialogResult.Cancel)
                {
                    return;
                }
            }

            // Reached only when the user confirmed the dialog with a result other than Cancel.
            theEArgs.ExchangeExecuted = true;
        }

        #endregion

        #region Old Messages and Events
        /// <summary>
        /// Indicates if the connection was started by the user.
        /// </summary>
        /// <returns>True if the connection was started by the user, false in any other case.</returns>
        protected override bool ConnectionStarted()
        {
            // The cast requires messages to be a MachineMessages instance; any other type throws
            // InvalidCastException.
            return ((MachineMessages)myMessages).ConnectionStarted;
        }

        #endregion

        #region Temporary Messages

        /// <summary>
        /// Activates and deactivates the temporary messages from the driver.
        /// </summary>
        /// <param name="theSender">The temporary messages sender.</param>
        /// <param name="theECallback">The event argumenst.</param>
        protected override void OnTemporaryMessage(System.Object theSender, TemporaryMessageEventArgs theECallback)
        {
            ((MachineMessages)myMessages).ConnectMessages(theECallback.MessageType, theECallback.State);
        }

        /// <summary>
        /// Activates and deactivates the temporary messages from the driver.
        /// </summary>
        /// <param name="theSender">The temporary messages sender.</param>
        /// <param name="theECallback">The event argumenst.</param>
        private void Pritalio_OnTemporaryMessage(object theSender, TemporaryMessageEventArgs theECallback)
        {
            myMessages.TemporaryMachineMessage(theECallback.MessageType, theECallback.State);
        }

        /// <summary>
        /// This method shows messages from the machine class which need return values from the machine class as well.
        /// </summary>
        /// <param name="theSender">the message sender</param>
        /// <param name="theEArgs">The message args which contain the data and type of the message </param>
        private void OnMessageWithReturnValue(Object theSender, MessageWithReturnValuesArgs theEArgs)
        {
            switch (theEArgs.MessageType)
            {
                case MessageWithReturnValuesArgs.Type.AskMachineforToolClass:
                    {
                        // The request carries an int array in the first slot of an object array;
                        // the reply replaces the whole ReturnValues with the found tool class.
                        theEArgs.ReturnValues = toolControl.FindToolClassForLoadedTool((int[])((object[])theEArgs.ReturnValues)[0]);
                        break;
                    }
                case MessageWithReturnValuesArgs.Type.ToolParameterSetExchange:
                    {
                        // The first slot must hold a ToolClass; it is replaced by a one-element
                        // array holding that class's default parameter set.
                        theEArgs.ReturnValues = new object[] { ((ToolClass)theEArgs.ReturnValues[0]).DefaultParameterSet };
                        break;
                    }
                default:
                    {
                        // Unknown message types return no values and report DialogResult.None, so
                        // the sender can tell nothing was handled.
                        theEArgs.MessageResult = DialogResult.None;
                        break;
                    }
            }
        }
        #endregion

        #region Find Tool In Clamp
        /// <summary>
        /// A coverted Call from the Pritalio class to find the tool to load
        /// </summary>
        /// <param name="theRequestedTool">The requested tool class</param>
        /// <param name="theToolClassArray">The array of tool classes the Pritalio can handle</param>
        /// <returns>the index of the tool class we need</returns>
        public int[] FindToolInClamp(string theRequestedTool, string[] theToolClassArray)
        {
            // The user picks which tool class is on the holder; the cast assumes the dialog
            // returns a string.
            string toolClassOnHolder = (string)((MachineMessages)myMessages).SelectToolInClamp(theRequestedTool, theToolClassArray);

            // The chosen class is mapped to the indices of the tool to load within the given class
            // array.
            return toolControl.FindToolToLoad(toolClassOnHolder, theToolClassArray);
        }
        #endregion

        #region Machine Messages
        /// <summary>
        /// Some important Messages are sent by the machine as an event to the
        /// front end. If the messages are displayed it is mandatory to have a
        /// CheckForUserInput in all specific sections of the processing.
        /// </summary>
        /// <param name="theSender">The object that sends the messages</param>
        /// <param name="theMessage">The message arguments including main class and type of the message</param>
        protected override void OnMachineMessageWithData(System.Object theSender, MessageWithDataArgs theMessage)
        {
            Messages.MachineMessageWithData(theMessage);
        }

        /// <summary>
        /// This method shows messages from the machine class which need data as well as return values.
        /// </summary>
        /// <param name="theSender">the message sender</param>
        /// <param name="theMessage">The message args which contain the data and type of the message </param>
        protected override void OnMachineMessageWithDataAndReturn(System.Object theSender, MessageWithReturnValuesArgs theMessage)
        {
            Messages.MachineMessageWithDataAndReturn(theMessage);
        }

        #endregion

        #region Safe Tool Drop
        /// <summary>
        /// Lets the user choose the holder of the tool that shall be dropped
        /// and drops this tool safely.
        /// </summary>
        /// <param name="theSender">Sender of this message</param>
        /// <param name="theEArgs">Event argument</param>
        /// <returns>Success if the tool was dropped, Failure in any other case.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result OnStartSafeToolDropEvent(object theSender, SafeToolDropEventArgs theEArgs)
        {
            FormSafeToolDrop toolDropDialog  = new FormSafeToolDrop();

            // The dialog opens preset to ThreeLast, so the first holder number is counted back
            // from the last defined position by the enum's integer value.
            toolDropDialog.Selection    = ToolLocation.ThreeLast;
            // Location takes the holder number parsed from the event message; any other selection
            // is an offset subtracted from LastDefinedPos, e.g. LastDefinedPos 20 and a selection
            // worth 3 give holder 17. Convert.ToInt32 throws if the message is not a number.
            toolDropDialog.HolderNumber = (toolDropDialog.Selection == ToolLocation.Location) ? Convert.ToInt32(theEArgs.Message) : (toolControl.LastDefinedPos - (int)toolDropDialog.Selection);

            // Cancel ends the safe tool drop here; nothing is dropped and the caller gets Failure.
            if (toolDropDialog.ShowDialog() == DialogResult.Cancel)
            {
                toolDropDialog.Dispose();
                return Result.Failure;
            }

            // The holder number is recomputed from the user's final choice, which overwrites the
            // preset value.
            switch (toolDropDialog.Selection)
            {
            case ToolLocation.Location:
                {
                    toolDropDialog.HolderNumber = Convert.ToInt32(theEArgs.Message);
                    break;
                }

            default:
                {
                    toolDropDialog.HolderNumber = toolControl.LastDefinedPos - (int)toolDropDialog.Selection;
                    break;
                }
            }

            // The tool is looked up at the chosen spot before anything is dropped, so its dataset
            // id can be checked against the holders and reported as the new active tool
            // afterwards.
            IToolInstance theTool       = OperationToolMagazin.GetIToolFromSpot(toolDropDialog.HolderNumber, pritalio, toolControl, state.FormMainFrame.OperationExecutor.ToolLibrary);
            Result        theResult     = Result.Success;
            GALDELIO.Core.Client.IContracts.Enumerations.Result proResult = Result.Success;

            // Start safe tool drop
            if (toolControl.IsToolInHolder((int)(theTool.DatasetID)) == true)
            {
                // The drop is driven by the selection, not by the holder number computed above;
                // the number only picks the tool that is checked and reported.
                proResult = toolControl.RemoveToolByDropping(toolDropDialog.Selection);
                // Every result other than Success is reduced to Failure for the caller.
                theResult = (Result.Success == proResult)?Result.Success:Result.Failure;

                if(proResult == Result.Success)
                {
                    // The active-tool info is updated only after a successful drop, so a failed
                    // drop leaves the display as it was.
                    GALDELIO.Core.UI.UILogicController.LogicForNewActiveTool.SetToolInfo(theTool.DatasetID);
                }

                // The UI refreshes after any drop attempt, whether it succeeded or not.
                MachineLogicController.UILogicUpdate();
            }
            else
            {
                // The tool at the chosen spot is not in a holder, so nothing is dropped and the
                // caller gets Failure.
                theResult = Result.Failure;
            }

            // The dialog was shown modally, so it has to be disposed explicitly here.
            toolDropDialog.Dispose();
            return theResult;
        }
        #endregion

        #region ToolExchange Event
        /// <summary>
        /// A callback from the Pritalio class to inform the logic that a new tool was loaded into the machine.
        /// </summary>
        /// <param name="theSender">The sender of the event.</param>
        /// <param name="theActiveToolInfo"> Some information about the loaded Tool </param>
        private void OnActiveToolInfoEvent(object theSender, ActiveToolInfoEventArgs theActiveToolInfo)
        {
            // The tool chain is only updated while the current operation is the document's working
            // mode; the active-tool info below is refreshed in every case.
            if ((state != null) && (state.Operation == GALDELIO.Core.UI.UILogicController.Document.Settings.WorkingMode))
            {
                logicController.ExchangeIToolInChain(theActiveToolInfo.ActiveToolId,
                                                                   OperationToolMagazin.GetIToolFromSpot(theActiveToolInfo.ActiveToolId,
                                                                                                         pritalio,
                                                                                                         toolControl,
                                                                                                         GALDELIO.Core.UI.UILogicController.OperationTracker.FormMainFrame.OperationExecutor.ToolLibrary));

            }
            // The active tool id is cast to int for SetToolInfo.
            GALDELIO.Core.UI.UILogicController.LogicForNewActiveTool.SetToolInfo((int)theActiveToolInfo.ActiveToolId);

            MachineLogicController.UILogicUpdate();
        }
        #endregion

        #region Active Tool Information

        /// <summary>
        /// Update the information of the tool which is the most left one of the clamped tools(the clamp can be
        /// equipped with three tools).
        /// </summary>
        /// <param name="theActiveToolInfo">The arguments which contain the necessary information.</param>
        private void OnLeftPositionToolInfo(object theSender, ActiveToolInfoEventArgs theActiveToolInfo)
        {
            MachineLogicController.OnActiveToolLeftPositionChangedEvent(this, theActiveToolInfo.ActiveToolId);
            // The cast assumes the main frame is this application's FormMainFrame; the tool view
            // may be null, so it is refreshed only when present.
            ViewFrameTool toolInfo = ((FormMainFrame)GALDELIO.Core.UI.UILogicController.OperationTracker.FormMainFrame).ToolInfoViewFrame;

            if( toolInfo != null )
                toolInfo.UpdateToolInfo();
        }

        /// <summary>
        /// Update the information of the tool which is the most right one of the clamped tools(the clamp can be
        /// equipped with three tools).
        /// </summary>
        /// <param name="theActiveToolInfo">The arguments which contain the necessary information.</param>
        private void OnRightPositionToolInfo(object theSender, ActiveToolInfoEventArgs theActiveToolInfo)
        {
            MachineLogicController.OnActiveToolRightPositionChangedEvent(this, theActiveToolInfo.ActiveToolId);
            // As with the left position, the tool view is refreshed only if it exists.
            ViewFrameTool toolInfo = ((FormMainFrame)GALDELIO.Core.UI.UILogicController.OperationTracker.FormMainFrame).ToolInfoViewFrame;
            if (toolInfo != null) toolInfo.UpdateToolInfo();
        }

        #endregion
    }
}
