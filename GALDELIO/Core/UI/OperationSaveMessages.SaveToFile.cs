/*
 * Writes the messages held by the message controller to a text file, either after asking the user
 * for a file and a message scope in a dialog or, when a QuiteModeParameter was handed over
 * beforehand through SetParameter, without any dialog, using that parameter's scope and file name.
 * The parameter serves a single start, because startOperation clears it, so a later start shows
 * the dialog again unless SetParameter is called again. The file gets the entry assembly's full
 * name, a header with export time and scope, a blank line and then the message text. The operation
 * commits when writing completes and aborts when the dialog is cancelled or writing throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The implementation of the operation to save the messages to a text file.
    /// </summary>
    public sealed class OperationSaveMessages : OperationController, IParameterizable
    {
        /// <summary>
        /// Quite mode parameter.
        /// Internal use only.
        /// </summary>
        private QuiteModeParameter myQuiteModeParameter;

        /// <summary>Constructor.</summary>
        public OperationSaveMessages() : base((int)OperationID.SaveMessages)
        {
        }

        #region OperationController implementation

        /// <inheritdoc/>
        protected override void startOperation()
        {
            MessageScope aScope = MessageScope.AllMessages;
            string aFileName = "GALDELIO.MessageLog.txt";
            bool aShowSelectDialog = true;

            // Quite mode takes scope and file name from the parameter and skips the dialog
            // entirely.
            if (myQuiteModeParameter != null)
            {
                aScope = myQuiteModeParameter.Scope;
                aFileName = myQuiteModeParameter.FileName;
                aShowSelectDialog = false;
                // Clearing the parameter here makes quite mode last for this one start only.
                myQuiteModeParameter = null;
            }

            #region FileDialog Selection

            if (aShowSelectDialog)
            {
                // Each choice carries its MessageScope value as its ID, so the ID read back from
                // the selected object below casts straight to the scope; the labels are fixed
                // English text, not translated.
                object[] someChoices =
                {
                    new BaseDescriptorObject((int) MessageScope.VisibleMessages, "Visible messages"),
                    new BaseDescriptorObject((int) MessageScope.SelectedMessages, "Selected messages"),
                    new BaseDescriptorObject((int) MessageScope.AllMessages, "All messages"),
                    new BaseDescriptorObject((int) MessageScope.ErrorMessages, "Error messages"),
                    new BaseDescriptorObject((int) MessageScope.WarningMessages, "Warning messages"),
                    new BaseDescriptorObject((int) MessageScope.InfoMessages, "Info messages"),
                    new BaseDescriptorObject((int) MessageScope.ServiceMessages, "Service messages")
                };

                FileDialogEx aFileDialog = new FileDialogEx
                {
                    Filter = "Text files (*.txt)|*.txt",
                    FilterIndex = 0,
                    DefaultExt = "txt",
                    RestoreDirectory = true,
                    LabelText = "Messages to save:"
                };
                aFileDialog.InitCustomObjects(someChoices);

                // A false result means the user cancelled, so the operation aborts and no file is
                // written.
                if (!aFileDialog.ShowDialog(UILogicController.MainFrame))
                {
                    Abort();
                    return;
                }

                BaseDescriptorObject aChoice = aFileDialog.SelectedObject as BaseDescriptorObject;

                Debug.Assert(aChoice != null);

                aScope = (MessageScope)aChoice.ID;
                aFileName = aFileDialog.FileName;
            }

            #endregion

            bool aRetVal = false;
            StreamWriter aStreamWriter = null;

            try
            {
                // The StreamWriter constructor creates or overwrites the file; a bad path or
                // denied access throws here and ends in the catch block, which logs an error
                // naming the file.
                aStreamWriter = new StreamWriter(aFileName);

                string aTitle = Assembly.GetEntryAssembly().FullName;
                aStreamWriter.WriteLine(aTitle);

                // The scope is formatted by its enum name, giving a line such as "Exported:
                // 07/01/24 09:30:00    Scope: AllMessages" with a two-digit year.
                string aHeader =
                    String.Format(
                        "Exported: {0}    Scope: {1}", DateTime.Now.ToString("dd/MM/yy HH:mm:ss"), aScope);
                aStreamWriter.WriteLine(aHeader);
                aStreamWriter.WriteLine();

                string aMessages = UILogicController.MessageController.GetMessagesAsText(aScope);

                // With null or empty message text the file still holds the title and header lines.
                if (aMessages != null && aMessages.Length > 0)
                {
                    aStreamWriter.Write(aMessages);
                }

                aRetVal = true;
            }
            catch (Exception anException)
            {
                UILogicController.MessageController.AddMessage(
                    MSG_TYPE.ERROR,
                    String.Format(
                        TranslationController.tr("MSG_CRITICAL_ERROR_DURING_EXPORTING_MESSAGES_TO_FILE", this),
                        aFileName), anException);
                aRetVal = false;
            }
            finally
            {
                // Closing in finally flushes and releases the file whether or not writing threw;
                // the writer is still null when its constructor failed.
                if (aStreamWriter != null)
                {
                    aStreamWriter.Close();
                }
            }

            // The outcome of writing decides between Commit and Abort, both called after the file
            // is closed.
            if (aRetVal)
            {
                Commit();
            }
            else
            {
                Abort();
            }
        }

        /// <inheritdoc/>
        public override bool IsGranted()
        {
            // Saving messages is permitted in every state.
            return true;
        }

        /// <inheritdoc/>
        protected override void abortOperation()
        {
        }

        /// <inheritdoc/>
        protected override void commitOperation()
        {
        }

        /// <inheritdoc/>
        protected override void stopOperation()
        {
        }

        /// <inheritdoc/>
        protected override void resumeOperation()
        {
        }

        /// <inheritdoc/>
        protected override void suspendOperation()
        {
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return OperationStack.ToString(this);
        }

        #endregion

        #region IParameterizable implementation

        /// <summary>
        /// Set the parameter used for quite mode.
        /// </summary>
        public void SetParameter(object theParameter)
        {
            // Anything other than a QuiteModeParameter, including null, gives null here, which
            // switches the next start back to the dialog.
            myQuiteModeParameter = theParameter as QuiteModeParameter;
        }

        #region QuiteModeParameter

        // Internal use only.
        public class QuiteModeParameter
        {
            public MessageScope Scope;
            public string FileName;

            /// <summary>
            /// Holds the scope and target file for one dialog-free save; both fields are public so
            /// callers can fill or change them directly.
            /// </summary>
            public QuiteModeParameter(MessageScope theScope, string theFileName)
            {
                Scope = theScope;
                FileName = theFileName;
            }
        }

        #endregion

        #endregion
    }
}
