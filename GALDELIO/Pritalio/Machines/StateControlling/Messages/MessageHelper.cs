/*
 * Shows machine event messages in a message box and translates their texts. ShowEventMessage first
 * moves the call onto the UI thread of the control carried in the event args. It then has
 * getMessage turn the event type into a message key and a title key, both translated, and writes
 * the button the user pressed back into the args for the caller to read. translate and format look
 * a key up with the Pritalio.Machines fallback text first, and when that lookup hands back the key
 * unchanged, they look it up again with the CPro2D.Machines fallback. The class also holds message
 * key constants and the delegate used to re-enter ShowEventMessage across threads.
 */
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.UI;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
    [ComVisible(false)]
    public static partial class MessageHelper
    {
        #region interna

        /// <summary>
        /// Null args do nothing. When the args carry a live control whose InvokeRequired is true,
        /// the method re-enters itself on that control's thread through Control.Invoke and returns
        /// right after, so the box is shown only once. Because Invoke waits for the call to finish,
        /// MessageResult is already set when the original call returns. With a null or disposed
        /// control there is no thread switch, and the box is shown on the calling thread with that
        /// control passed as owner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowEventMessage(MessageEventArgs theArgs)
        {
            if (theArgs == null) return;

            if (theArgs.ControlForInvoking != null && !theArgs.ControlForInvoking.IsDisposed)
            {
                if (theArgs.ControlForInvoking.InvokeRequired)
                {
                    // The delegate wraps this same method, so the re-entered call goes through the
                    // null and InvokeRequired checks again, where InvokeRequired is now false.
                    delegate_ShowEventMessage d = new delegate_ShowEventMessage(ShowEventMessage);

                    theArgs.ControlForInvoking.Invoke(d, new object[] { theArgs });

                    return;
                }
            }

            string aMessageString;
            string aTitle;

            // Both texts come back already translated, so they can go straight into the message
            // box.
            getMessage(theArgs.MessageType, out aMessageString, out aTitle);

            // Only the Error info type changes the icon; every other InfoType keeps the Asterisk
            // icon.
            MessageBoxIcon aIcon = MessageBoxIcon.Asterisk;

            switch (theArgs.InfoType)
            {
                case GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error:
                    aIcon = MessageBoxIcon.Error;
                    break;
            }
            
            // The pressed button is stored in the args, which is how callers of ShowEventMessage
            // receive the answer.
            theArgs.MessageResult = UIHelper.ShowServiceMessageBox(theArgs.ControlForInvoking, aMessageString, aTitle, theArgs.ButtonTypes, aIcon);
        }

        /// <summary>
        /// Starts from the unknown-information text and the information title, so Debug, the
        /// default branch and any unlisted event type end with those two keys. Cases that break
        /// leave untranslated keys, which are translated together at the end. The two alignment
        /// cases build text out of several keys, translate it themselves and return early.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void getMessage(MessageEventType theType, out string aMessageString, out string aTitle)
        {
            aMessageString = "MESSAGE_STRING_STANDARD_UNKNOWN_INFORMATION";
            aTitle = "MESSAGE_TITLE_INFORMATION";

            switch (theType)
            {
                case MessageEventType.AutoBalanceRectangleTooSmall:
                    aTitle = "MESSAGE_TITLE_WARNING";
                    aMessageString = "MESSAGE_STRING_STANDARD_AUTO_BALANCE_RECTANGLE_TO_SMALL";
                    break;
                case MessageEventType.BottomPositionPointTooNear:
                    aTitle = "MESSAGE_TITLE_WARNING";
                    aMessageString = "MESSAGE_STRING_STANDARD_BOTTOM_POSITION_POINT_TOO_NEAR";
                    break;
                case MessageEventType.BottomPositionTooSmall:
                    aTitle = "MESSAGE_TITLE_WARNING";
                    aMessageString = "MESSAGE_STRING_STANDARD_BOTTOM_POSITION_TOO_SMALL";
                    break;
                case MessageEventType.BrushError:
                    aTitle = "MESSAGE_TITLE_ERROR";
                    aMessageString = "MESSAGE_STRING_STANDARD_BRUSH_ERROR";
                    break;
                case MessageEventType.BufferBlockCheckSum:
                    aTitle = "MESSAGE_TITLE_ERROR";
                    aMessageString = "MESSAGE_STRING_STANDARD_BUFFER_BLOCK_CHECK_SUM";
                    break;
                case MessageEventType.BufferBlockTransferTimeoutExpired:
                    aTitle = "MESSAGE_TITLE_ERROR";
                    aMessageString = "MESSAGE_STRING_STANDARD_BUFFER_BLOCK_TRANSFER_TIMEOUT_EXPIRED";
                    break;
                case MessageEventType.CameraFocusError:
                    aTitle = "MESSAGE_TITLE_CAMERA_FOCUS_ERROR";
                    aMessageString = "MESSAGE_STRING_CAMERA_FOCUS_ERROR";
                    break;
                case MessageEventType.CameraReadBoundaryError:
                    aTitle = "MESSAGE_TITLE_TOP_ALIGNMENT";
                    // Four separately translated texts are joined with one line break between
                    // each, giving four lines with no blank line between them: the boundary error,
                    // continue without alignment, repeat alignment and cancel alignment.
                    aMessageString =
                        MessageHelper.translate("MESSAGE_STRING_CAMERA_READ_BOUNDARY_ERROR") + Environment.NewLine +
                        MessageHelper.translate("MESSAGE_STRING_STANDARD_CONTINUE_WITHOUT_ALIGNMENT") + Environment.NewLine +
                        MessageHelper.translate("MESSAGE_STRING_STANDARD_REPEAT_ALIGNMENT") + Environment.NewLine +
                        MessageHelper.translate("MESSAGE_STRING_STANDARD_CANCEL_ALIGNMENT");
                    // The title is translated here because the return skips the shared translation
                    // at the end, which would otherwise run again on text that is already
                    // translated.
                    aTitle = MessageHelper.translate(aTitle);
                    return;
                case MessageEventType.DragRetractKnive:
                    aTitle = "MESSAGE_TITLE_MACHINE_EVENT";
                    aMessageString = "MESSAGE_STRING_STANDARD_DRAG_RETRACT_KNIVE";
                    break;
                case MessageEventType.DragSetBackKnive:
                    aTitle = "MESSAGE_TITLE_MACHINE_EVENT";
                    aMessageString = "MESSAGE_STRING_STANDARD_DRAG_SET_BACK_KNIVE";
                    break;
                case MessageEventType.DrillAlignmentApertureZero:
                    aTitle = "MESSAGE_TITLE_WARNING";
                    aMessageString = "MESSAGE_STRING_STANDARD_DRILL_ALIGNMENT_APERTURE_ZERO";
                    break;
                case MessageEventType.DrillAlignmentFaulty:
                    aTitle = "MESSAGE_TITLE_WARNING";
                    aMessageString = "MESSAGE_STRING_STANDARD_DRILL_ALIGNMENT_FAULTY";
                    break;
                case MessageEventType.DrillAlignmentReference:
                    aTitle = "MESSAGE_TITLE_WARNING";
                    aMessageString = "MESSAGE_STRING_STANDARD_DRILL_ALIGNMENT_REFERENCE";
                    break;
                case MessageEventType.FileCopyError:
                    aTitle = "MESSAGE_STRING_STANDARD_FILE_ERROR";
                    aMessageString = "MESSAGE_STRING_STANDARD_FILE_COPY_ERROR";
                    break;
                case MessageEventType.FileCopyExists:
                    aTitle = "MESSAGE_STRING_STANDARD_FILE_ERROR";
                    aMessageString = "MESSAGE_STRING_STANDARD_FILE_COPY_EXISTS";
                    break;
                case MessageEventType.CameraAlignmentError:
                    aTitle = "MESSAGE_TITLE_BOTTOM_ALIGNMENT";
                    // Index 0 is the line break, so the layout is: error key, blank line, continue
                    // key, blank line, repeat key. Each key is translated on its own before
                    // the texts are joined.
                    aMessageString = string.Format("{1}{0}{0}{2}{0}{0}{3}", new object[] {
                        Environment.NewLine,
                        MessageHelper.translate("MESSAGE_STRING_CAMERA_ALIGNMENT_ERROR"),
                        MessageHelper.translate("MESSAGE_STRING_STANDARD_CONTINUE_WITHOUT_ALIGNMENT"),
                        MessageHelper.translate("MESSAGE_STRING_STANDARD_REPEAT_ALIGNMENT") });
                    // Same early exit as the read-boundary case: the message is already
                    // translated, so only the title still needs translating before returning.
                    aTitle = MessageHelper.translate(aTitle);
                    return;
                // GroundSealFor and GroundSealRef show the same title and the same text, so the
                // user sees no difference between the two events.
                case MessageEventType.GroundSealFor:
                    aTitle = "MESSAGE_TITLE_CONFIRMATION";
                    aMessageString = "MESSAGE_STRING_STANDARD_GROUND_SEAL";
                    break;
                case MessageEventType.GroundSealRef:
                    aTitle = "MESSAGE_TITLE_CONFIRMATION";
                    aMessageString = "MESSAGE_STRING_STANDARD_GROUND_SEAL";
                    break;
                case MessageEventType.LuckyGrip:
                    aTitle = "MESSAGE_TITLE_INFORMATION";
                    aMessageString = "MESSAGE_STRING_STANDARD_USER_INTERRUPTION";
                    break;
                case MessageEventType.PressureFoot0Point:
                    aTitle = "MESSAGE_TITLE_MACHINE_EVENT";
                    aMessageString = "MESSAGE_STRING_STANDARD_PRESSURE_FOOT_0_POINT";
                    break;
                case MessageEventType.PressureFootError:
                    aTitle = "MESSAGE_TITLE_ERROR";
                    aMessageString = "MESSAGE_STRING_STANDARD_PRESSURE_FOOT_ERROR";
                    break;
                case MessageEventType.ReferenceRunError:
                    aTitle = "MESSAGE_TITLE_ERROR";
                    aMessageString = "MESSAGE_STRING_STANDARD_REFERENCE_RUN_ERROR";
                    break;
                case MessageEventType.ToolChangeNotPossible:
                    aTitle = "MESSAGE_TITLE_ERROR";
                    aMessageString = "MESSAGE_STRING_STANDARD_TOOL_CHANGE_NOT_POSSIBLE";
                    break;
                case MessageEventType.TouchDownNegative:
                    aTitle = "MESSAGE_TITLE_TOOL_OFFSET";
                    aMessageString = "MESSAGE_STRING_STANDARD_TOUCH_DOWN_NEGATIVE";
                    break;
                case MessageEventType.TouchDownNotFound:
                    aTitle = "MESSAGE_TITLE_TOOL_OFFSET";
                    aMessageString = "MESSAGE_STRING_STANDARD_TOUCH_DOWN_NOT_FOUND";
                    break;
                case MessageEventType.TouchDownSensorError:
                    aTitle = "MESSAGE_TITLE_ERROR";
                    aMessageString = "MESSAGE_STRING_STANDARD_TOUCH_DOWN_SENSOR_ERROR";
                    break;
                case MessageEventType.CameraAutoBalanceError:
                    aTitle = "MESSAGE_TITLE_TOP_ALIGNMENT";
                    aMessageString = "MESSAGE_STRING_CAMERA_AUTO_BALANCE_ERROR";
                    break;
                case MessageEventType.Debug:
                    break;
                default:
                    break;
            }

            // Every case that breaks out of the switch arrives here with raw keys, so this is the
            // single place where their texts are translated.
            aMessageString = MessageHelper.translate(aMessageString);
            aTitle = MessageHelper.translate(aTitle);
        }
        #endregion
        #region idct_translation


        /// <summary>
        /// A result that differs from the key counts as found and is returned. string.Equals is an
        /// ordinal, case-sensitive comparison, so only an exact echo of the key triggers the second
        /// lookup. For example, if the first lookup for "MESSAGE_TITLE_ERROR" returns
        /// "MESSAGE_TITLE_ERROR" itself, the lookup with the CPro2D.Machines fallback decides the
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string translate(string theTranslationKey)
        {
            string aResultString;

            aResultString = TranslationWrapper.tr(theTranslationKey, "fehlende ÜbersetzungPritalio.Machines");

            if (!aResultString.Equals(theTranslationKey))
            {
                return aResultString;
            }

            // The second result is returned as it is, even when it also equals the key.
            aResultString = TranslationWrapper.tr(theTranslationKey, "fehlende ÜbersetzungCpro2D.Machines");
            return aResultString;
        }

        /// <summary>
        /// Same two-step lookup as translate, passing the same arguments to both attempts. Only a
        /// result equal to the unformatted key sends the call to the second lookup, so any
        /// formatted text that differs from the key is returned from the first attempt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string format(string theTranslationKey, params object[] theObj)
        {
            string aResultString;

            aResultString = TranslationWrapper.format(theTranslationKey, "fehlende ÜbersetzungPritalio.Machines", theObj);

            if (!aResultString.Equals(theTranslationKey))
            {
                return aResultString;
            }

            aResultString = TranslationWrapper.format(theTranslationKey, "fehlende ÜbersetzungCpro2D.Machines", theObj);
        
            return aResultString;
        }
        #endregion

        #region message keys (the texts MessageWithReturnValues shows; each key stands for its text)
        /// <summary>
        /// Each constant's value is spelled exactly like its name, including irregular spellings
        /// such as msg_HowToProcceed_Cancel, so whatever name the code uses is the exact key passed
        /// to the lookup.
        /// </summary>
        internal const string msg_UnknownMessageWithReturnValuesType = "msg_UnknownMessageWithReturnValuesType";
        internal const string error_msg_noDeviceSearchedButNoneFound = "error_msg_noDeviceSearchedButNoneFound";
        internal const string msg_SelectCamera = "msg_SelectCamera";
        internal const string msg_CamerasSearchedButOnlyOneFound = "msg_CamerasSearchedButOnlyOneFound";
        internal const string msg_HowToProceedFailedConnect = "msg_HowToProceedFailedConnect";
        internal const string msg_IfNoRetryCanceled = "msg_IfNoRetryCanceled";
        internal const string msg_HowToProcceed_Cancel = "msg_HowToProcceed_Cancel";
        internal const string msg_HowToProceed_Pick = "msg_HowToProceed_Pick";
        internal const string msg_HowToProceed_Retry = "msg_HowToProceed_Retry";
        internal const string msg_HowToProceed_SearchDevices = "msg_HowToProceed_SearchDevices";
        #endregion

        /// <summary>
        /// The signature matches ShowEventMessage, so an instance can be given to Control.Invoke
        /// with the args as its only element in the object array.
        /// </summary>
        private delegate void delegate_ShowEventMessage(MessageEventArgs theArgs);
    }
}
