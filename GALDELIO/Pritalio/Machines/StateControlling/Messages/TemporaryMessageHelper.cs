/*
 * Keeps one shared "please wait" window in step with a list of temporary message types that are
 * switched on and off from outside. ShowMessageWindow adds or removes a type and then calls
 * showLastMessage. showLastMessage moves itself onto the owner form's UI thread when needed, then
 * shows the most recently added type that is still on, or closes the window once the list is
 * empty. getMessage turns a type into a translated title and message. The list, the window and
 * ComplexHelperText are static, so every caller shares one window and one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;

namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
    [ComVisible(false)]
    public static class TemporaryMessageHelper
    {
        /// <summary>
        /// Starts with no list and no window; the list is created on the first "On" request.
        /// </summary>
        static TemporaryMessageHelper()
        {
            ComplexHelperText = string.Empty;
            m_MessagesToShow = null;
            m_PleaseWaitWindow = null;
        }

        #region Attributes

        /// <summary>
        /// Works as a stack of active requests: the last entry is the one displayed. Duplicates are
        /// allowed, so the same type can be pushed more than once.
        /// </summary>
        internal static List<TemporaryMessageEventArgs.Type> m_MessagesToShow;
        /// <summary>
        /// Created on demand and reused while not disposed; a new one is built after it has been
        /// disposed.
        /// </summary>
        internal static PleaseWaitWindow m_PleaseWaitWindow;
        /// <summary>
        /// Read only when a Complex or unlisted type is shown, and read again each time that type
        /// becomes the last entry. Set it before switching such a message on.
        /// </summary>
        public static string ComplexHelperText;

        #endregion
        
        #region Methods

        #region Message Window Stuff
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void showLastMessage(object theWindowOwner)
        {
            delegate_showLastMessage del;
            TemporaryMessageEventArgs.Type theTypeToShow;
            string theMessage, theTitle;
            // A non-Form argument makes this cast throw. A null owner stays null and leads to the
            // top-most display path below.
            Form owner = (Form)theWindowOwner;

            // When called from a non-UI thread, the method re-enters itself on the owner's thread
            // through Invoke, which blocks until the display work is done there.
            if ((owner != null) && !owner.IsDisposed && owner.InvokeRequired)
            {
                del = new delegate_showLastMessage(showLastMessage);

                owner.Invoke(del, new object[1] { owner });
            }
            else
            {
                // An empty or absent list means every request has been switched off, so the shared
                // window is closed.
                if ((m_MessagesToShow == null) || (m_MessagesToShow.Count == 0))
                {
                    if ((m_PleaseWaitWindow != null) && !m_PleaseWaitWindow.IsDisposed)
                    {
                        m_PleaseWaitWindow.Close();
                    }
                }
                else
                {
                    // Shows the newest request. For example, after On(A), On(B), On(A) the list is
                    // [A, B, A] and A is shown; Off(A) leaves [B], so B is shown; Off(B) empties
                    // the list and closes the window.
                    theTypeToShow = m_MessagesToShow[m_MessagesToShow.Count - 1];

                    getMessage(theTypeToShow, out theMessage, out theTitle);

                    // Reusing a live window only swaps its texts, so switching between messages
                    // does not open a second window.
                    if ((m_PleaseWaitWindow == null) || m_PleaseWaitWindow.IsDisposed)
                    {
                        m_PleaseWaitWindow = new PleaseWaitWindow(theTitle, theMessage);
                    }
                    else
                    {
                        m_PleaseWaitWindow.Title = theTitle;
                        m_PleaseWaitWindow.WaitText = theMessage;
                    }

                    m_PleaseWaitWindow.Owner = owner;

                    if (owner != null)
                    {
                        // The window is hidden before Show(owner) because it may still be visible
                        // from an earlier call. It is then shown with the owner, not top-most, and
                        // brought forward with focus.
                        ThreadSafeAccess.InvokeIfRequired(m_PleaseWaitWindow, () =>
                        {
                            m_PleaseWaitWindow.TopMost = false;
                            m_PleaseWaitWindow.Visible = false;
                            m_PleaseWaitWindow.Show(owner);
                            m_PleaseWaitWindow.BringToFront();
                            m_PleaseWaitWindow.Focus();
                        });
                    }
                    else
                    {
                        // With no owner, ShowTopMost is the path taken, so the window is not tied
                        // to any form.
                        m_PleaseWaitWindow.ShowTopMost();
                    }

                    // Repaints straight away so the new texts appear even while the calling thread
                    // stays busy.
                    m_PleaseWaitWindow.Refresh();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowMessageWindow(
            Form theWindowOwner
            , TemporaryMessageEventArgs.Type theType
            , TemporaryMessageEventArgs.Status theStatus)
        {
            // Any status other than On counts as switching off. Every copy of the type is removed,
            // not just one, so a single Off cancels repeated On calls.
            if (theStatus != TemporaryMessageEventArgs.Status.On)
            {
                removeFromMessageList(theType);
            }
            else
            {
                if (m_MessagesToShow == null)
                {
                    m_MessagesToShow = new List<TemporaryMessageEventArgs.Type>();
                }

                // Appended at the end, so this type becomes the displayed one even if it was
                // already in the list.
                m_MessagesToShow.Add(theType);
            }

            // Runs for both On and Off, so the window always shows the new last entry or closes.
            showLastMessage(theWindowOwner);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void removeFromMessageList(TemporaryMessageEventArgs.Type theType)
        {
            // A null list means nothing was ever switched on, so there is nothing to remove.
            if (m_MessagesToShow == null)
            {
            }
            else
            {
                // Remove drops only the first match, so the loop repeats until no copy is left.
                while (m_MessagesToShow.Contains(theType))
                {
                    m_MessagesToShow.Remove(theType);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void getMessage(
            TemporaryMessageEventArgs.Type theType
            , out string theMessageString
            , out string theTitle)
        {
            string theFormatCode;
            
            string titleText;

            // Stays empty for every listed type; that makes the message a plain translation with
            // no format argument.
            object[] helperText = new object[0];

            switch (theType)
            {
                case TemporaryMessageEventArgs.Type.PersonalizeStandardMachine:
                    titleText = "MessageWindows_Personalize_Set_Up_Standard_MachineTitle";

                    theFormatCode = "MessageWindows_Personalize_Set_Up_Standard_MachineMessage";
                    break;
                case TemporaryMessageEventArgs.Type.PersonalizeTurnkeySolution:
                    titleText = "MessageWindows_Personalize_Set_Up_Turnkey_MachineTitle";

                    theFormatCode = "MessageWindows_Personalize_Set_Up_Turnkey_MachineMessage";
                    break;
                case TemporaryMessageEventArgs.Type.TransferMachineInfo:
                    titleText = "MessageWindows_Personalize_Transfer_Machine_InfoTitle";

                    theFormatCode = "MessageWindows_Personalize_Transfer_Machine_InfoMessage";
                    break;
                case TemporaryMessageEventArgs.Type.TransferJob:
                    titleText = "MessageWindows_Send_JobsTitle";

                    theFormatCode = "MessageWindows_Send_JobsMessage";
                    break;
                case TemporaryMessageEventArgs.Type.ReceiveJob:
                    titleText = "MessageWindows_Receive_JobsTitle";

                    theFormatCode = "MessageWindows_Receive_JobsMessage";
                    break;
                case TemporaryMessageEventArgs.Type.Recovery:
                    titleText = "MessageWindows_RecoveryTitle";

                    theFormatCode = "MessageWindows_RecoveryMessage";
                    break;
                case TemporaryMessageEventArgs.Type.StopOperation:
                    titleText = "MessageWindows_Stop_OperationTitle";

                    theFormatCode = "MessageWindows_Stop_OperationMessage";
                    break;
                // ChangingTool, ChangeMaterial and InitFirstLaserCut3 share this title key and
                // differ only in their message keys.
                case TemporaryMessageEventArgs.Type.ChangingTool:
                    titleText = "ChangingToolText";

                    theFormatCode = "MessageWindows_ChangingToolMessage";
                    break;
                case TemporaryMessageEventArgs.Type.ChangeMaterial:
                    titleText = "ChangingToolText";

                    theFormatCode = "MessageWindows_ChangeMaterialMessage";
                    break;
                case TemporaryMessageEventArgs.Type.CalibrateFocus:
                    titleText = "MessageWindows_CalibrateFocusTitleText";

                    theFormatCode = "MessageWindows_CalibrateFocusMessage";
                    break;
                case TemporaryMessageEventArgs.Type.CalibrateVacuum:
                    titleText = "MessageWindows_CalibrateVacuumTitleText";

                    theFormatCode = "MessageWindows_CalibrateVacuumMessage";
                    break;
                case TemporaryMessageEventArgs.Type.InitFirstLaserCut:
                    titleText = "MessageWindows_InitFirstLaserCutTitleText";

                    theFormatCode = "MessageWindows_InitFirstLaserCutMessage";
                    break;
                case TemporaryMessageEventArgs.Type.InitFirstLaserCut2:
                    titleText = "MessageWindows_InitFirstLaserCut2TitleText";

                    theFormatCode = "MessageWindows_InitFirstLaserCut2Message";
                    break;
                case TemporaryMessageEventArgs.Type.InitFirstLaserCut3:
                    titleText = "ChangingToolText";

                    theFormatCode = "MessageWindows_InitFirstLaserCut3Message";
                    break;
                case TemporaryMessageEventArgs.Type.InitJobOperation:
                    titleText = "MessageWindows_InitJobOperationTitleText";

                    theFormatCode = "MessageWindows_InitJobOperationMessage";
                    break;
                case TemporaryMessageEventArgs.Type.InitJobOperation2:
                    titleText = "MessageWindows_InitJobOperation2TitleText";

                    theFormatCode = "MessageWindows_InitJobOperation2Message";
                    break;
                case TemporaryMessageEventArgs.Type.InitPrototypingMachine:
                    titleText = "MessageWindows_InitPrototypingMachineTitleText";

                    theFormatCode = "MessageWindows_InitPrototypingMachineMessage";
                    break;
                // Complex and any unlisted type share the generic notice. Only here does the
                // caller's helper text go in as the format argument, and it is used for the
                // message; the title is translated without arguments.
                case TemporaryMessageEventArgs.Type.Complex:
                default:
                    titleText = "Please_Wait";

                    theFormatCode = "MessageWindows_ComplexMessage";

                    helperText = new object[1];
                    helperText[0] = ComplexHelperText;
                    break;
            }
            // Both texts are looked up with this class's full name as the second argument. The
            // title never gets format arguments.
            theTitle = TranslationWrapper.format(titleText, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName, new object[0]);

            // Only a non-empty argument array, which comes from the Complex/default branch,
            // selects the formatting call. All other types use the plain translation of their
            // message key.
            theMessageString = helperText.Length > 0
                ? TranslationWrapper.format(theFormatCode, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName, helperText)
                : TranslationWrapper.tr(theFormatCode, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName);
        }
        #endregion
        #endregion

        #region delegate_showLastMessage
        /// <summary>
        /// The method group conversion at its use binds showLastMessage(object) to this Form-typed
        /// signature, which is allowed because a Form can be passed as an object.
        /// </summary>
        private delegate void delegate_showLastMessage(Form theWindowOwner);

        #endregion

    }
}
