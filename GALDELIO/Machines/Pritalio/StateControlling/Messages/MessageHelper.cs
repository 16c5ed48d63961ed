/*
 * Shows machine messages to the user in a modal message box. ShowEventMessage first moves itself
 * onto the UI thread of the given control when needed. getMessage then maps the MessageEventType
 * to a title and a message and translates both, the InfoType picks the icon, and the user's button
 * choice is written back into the MessageEventArgs. No state is kept between calls; everything
 * flows in and out through the args object.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices; // for ComVisible

using GALDELIO.Machines.Pritalio.Common;

using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Utility;

namespace GALDELIO.Machines.Pritalio.StateControlling.Messages
{
    /// <summary>
    /// Static so any thread can raise a machine message without holding a PritalioEventAndMessages
    /// instance.
    /// </summary>
    [ComVisible(false)]
    public static class MessageHelper
    {
        /// <summary>
        /// Matches the signature of ShowEventMessage, so the method can hand itself to
        /// Control.Invoke.
        /// </summary>
        delegate void delegate_ShowEventMessage(MessageEventArgs theArgs);
        internal static void ShowEventMessage(MessageEventArgs theArgs)
        {
            // invoke this method, if control was given and requires so
            // because this is a static class, this must be done here and not in PritalioEventAndMessages!
            if (theArgs != null && theArgs.ControlForInvoking != null && !theArgs.ControlForInvoking.IsDisposed && theArgs.ControlForInvoking.InvokeRequired)
            {
                // Control.Invoke blocks until the call has run on the control's thread, where
                // InvokeRequired is false. The re-entered call therefore goes on to show the box,
                // and MessageResult is set before this caller returns.
                delegate_ShowEventMessage del = new delegate_ShowEventMessage(ShowEventMessage);
                theArgs.ControlForInvoking.Invoke(del, theArgs);
                // Returns here so the box is not shown a second time on the calling thread.
                return;
            }

            // determine strings and infotype according to messageType
            string message, title;
            // This point is also reached on the calling thread when ControlForInvoking is null or
            // already disposed.
            getMessage(theArgs.MessageType, out message, out title);

            // get message from translation and show
            MessageBoxIcon icon;
            // Only SevereMessage gets the Hand icon; any other InfoType value gets Asterisk.
            switch (theArgs.InfoType)
            {
                case InfoType.SevereMessage:
                    icon = MessageBoxIcon.Hand;
                    break;

                default:
                    icon = MessageBoxIcon.Asterisk;
                    break;
            }
            // The button the user pressed is stored in the args, so a caller reads it from the
            // same MessageEventArgs object it passed in.
            theArgs.MessageResult = UIHelper.ShowServiceMessageBox(theArgs.MessageWindowOwner,
                                                message,
                                                title,
                                                theArgs.ButtonTypes,
                                                icon);
        }

        /// <summary>
        /// Produces translation keys for the title and the message, translated at the end; literal
        /// English text placed in either also goes through the translation lookup.
        /// </summary>
        private static void getMessage(MessageEventType theType, out string aMessageString, out string aTitle)
        {
            // These defaults are used when the event type matches no case below, so an unmapped
            // type still shows a box with these keys instead of failing.
            aMessageString = "MSG_UNKNOWDETECTED";
            aTitle = "MSG_TITELUNKOWN";
            switch (theType)
            {
                case MessageEventType.ShowNoSettingsStored:
                    aTitle = "MSG_FROMMACHINEMEMORY";
                    aMessageString = "MSG_FROMMACHINENOSETTINGSSTORED";
                    break;

                case MessageEventType.NoTaskFoundForCurrentTool:
                    aTitle = "MSG_FROMMACHINETOOLCONTROLLER";
                    aMessageString = "MSG_FROMMACHINENOTASKFORCURRENTTOOL";
                    break;

                case MessageEventType.NotInsideRefHoleStripArea:
                    aTitle = "MSG_FROMMACHINEDRILLING";
                    aMessageString = "MSG_FROMMACHINENOTINSIDEREFHOLESTRIPAREA";
                    break;

                case MessageEventType.PenDownHeightNotInSoftFrame:
                    aTitle = "MSG_FROMMACHINEPENDOWN";
                    aMessageString = "MSG_FROMMACHINEPENDOWNHEIGHTNOTVALID";
                    break;

                case MessageEventType.MovementOutOfSoftFrame:
                    aTitle = "MSG_FROMMACHINESOFTFRAME";
                    aMessageString = "MSG_FROMMACHINESOFTFRAMEERROR";
                    break;

                case MessageEventType.MovementOutOfSoftFrameZ:
                    aTitle = "MSG_FROMMACHINESOFTFRAME";
                    aMessageString = "MSG_FROMMACHINESOFTFRAMEERRORZ";
                    break;

                // The six manual tool-drop cases share one title key and differ only in the
                // message key.
                case MessageEventType.ToolDropManual_BeforeOpenClamp:
                    aTitle = "MSG_FROMMACHINETITLEMANUALTOOLDROP";
                    aMessageString = "MSG_FROMMACHINETOOLDROPMANUAL_BEFOREOPENCLAMP";
                    break;
                case MessageEventType.ToolDropManual_ConfirmExchangeDone:
                    aTitle = "MSG_FROMMACHINETITLEMANUALTOOLDROP";
                    aMessageString = "MSG_FROMMACHINETOOLDROPMANUAL_CONFIRMEXCHANGEDONE";
                    break;
                case MessageEventType.ToolDropManual_ErrorOpenClamp:
                    aTitle = "MSG_FROMMACHINETITLEMANUALTOOLDROP";
                    aMessageString = "MSG_FROMMACHINETOOLDROPMANUAL_ERROROPENCLAMP";
                    break;
                case MessageEventType.ToolDropManual_ErrorCloseClamp:
                    aTitle = "MSG_FROMMACHINETITLEMANUALTOOLDROP";
                    aMessageString = "MSG_FROMMACHINETOOLDROPMANUAL_ERRORCLOSECLAMP";
                    break;
                case MessageEventType.ToolDropManual_PutToolIntoMagazine:
                    aTitle = "MSG_FROMMACHINETITLEMANUALTOOLDROP";
                    aMessageString = "MSG_FROMMACHINETOOLDROPMANUAL_PUTTOOLINTOMAGAZINE";
                    break;
                case MessageEventType.ToolDropManual_ErrorMovement:
                    aTitle = "MSG_FROMMACHINETITLEMANUALTOOLDROP";
                    aMessageString = "MSG_FROMMACHINETOOLDROPMANUAL_ERRORMOVEMENT";
                    break;

                // This case and MakeSureToolIsInASafePosition share the same title key.
                case MessageEventType.OpenClampBecauseOfAbnormalTermination:
                    aTitle = "TITLE_ABNORMAL_TERMINATION";
                    aMessageString = "MSG_ABNORMAL_TERMINATION_CLAMP";
                    break;

                case MessageEventType.MakeSureToolIsInASafePosition:
                    aTitle = "TITLE_ABNORMAL_TERMINATION";
                    aMessageString = "MSG_MAKE_SURE_TOOL_IS_SAFE";
                    break;

                // Unlike most cases, the title and message here are English text, not keys.
                case MessageEventType.ReferenceZForSafeState:
                    aTitle = "Abnormal Termination";
                    // Placeholder 0 is the line break. The text is the first sentence directly
                    // followed by the second, then a line break, then the third: "...safe
                    // position.If possible, ...z-axis." newline "Grab the tool ...".
                    aMessageString = string.Format("{1}{2}{0}{3}",
                        System.Environment.NewLine,
                        "Please make sure that the tool is in a safe position.",
                        "If possible, grab the tool now. After you click OK, the machine will reference the z-axis.",
                        "Grab the tool during that movement if you haven't done so already.");
                    break;

                // Camera errors use separate title keys: CameraShowLiveFailed here and
                // CameraClientNotInitialized further down.
                case MessageEventType.CameraShowLiveFailed:
                    aTitle = "TITLE_CAMERAERROR";
                    aMessageString = "MSG_CAMERASHOWLIVEFAILED";
                    break;

                case MessageEventType.MakeSureDispenserHasBeenDismounted:
                    aTitle = "TITLE_DISMOUNTDISPENSER";
                    aMessageString = "MSG_MAKESUREDISPENSERHASBEENDISMOUNTED";
                    break;

                // This case also uses plain English text instead of keys.
                case MessageEventType.StartCleaningDispenser:
                    aTitle = "Dispensing";
                    aMessageString = "Please make sure that the cleaning area can be used for cleaning the tool.";
                    break;

                // This case and the next two (reading error, backup load and default load) share
                // one title key.
                case MessageEventType.ErrorReadingSettingsFromMachine:
                    aTitle = "TITLE_ERROR_SETTINGS";
                    aMessageString = "MSG_FROMMACHINEMEMORY_ERROR";
                    break;

                case MessageEventType.LoadSettingsFromBackup:
                    aTitle = "TITLE_ERROR_SETTINGS";
                    aMessageString = "MSG_LOAD_SETTINGS_FROM_BACKUP";
                    break;

                case MessageEventType.LoadDefaultSettings:
                    aTitle = "TITLE_ERROR_SETTINGS";
                    aMessageString = "MSG_LOAD_SETTINGS_FROM_DEFAULT";
                    break;

                case MessageEventType.CameraClientNotInitialized:
                    aTitle = "TITLE_ERROR_CAMERA_NOT_INITIALIZED";
                    aMessageString = "MSG_ERROR_CAMERA_NOT_INITIALIZED";
                    break;

                case MessageEventType.ErrorLoadingFiducialParams:
                    aTitle = "TITLE_ERROR_LOAD_FID_PARAMS";
                    aMessageString = "MSG_ERROR_LOAD_FID_PARAMS";
                    break;

                case MessageEventType.ErrorSavingSettingsToDisk:
                    aTitle = "TITLE_ERROR_SAVE_SETTINGS";
                    aMessageString = "MSG_ERROR_SAVE_SETTINGS";
                    break;

                case MessageEventType.CalibrationSwitchedOff:
                    aTitle = "TITLE_CALIB_OFF";
                    aMessageString = "MSG_CALIB_OFF";
                    break;
            }

            //translate
            aTitle = TranslationController.tr(aTitle, "GALDELIO.Pritalio.UI.MachineMessages");
            // Both strings are looked up in the MachineMessages context, the title on the line
            // above; ShowEventMessage passes the results straight to the message box.
            aMessageString = TranslationController.tr(aMessageString, "GALDELIO.Pritalio.UI.MachineMessages");
        }
    }
}
