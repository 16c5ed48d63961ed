/*
 * Loads a document from a file as an undoable-free operation, taking the file name from the last
 * parameter set, from a quiet-mode parameter, or from an open-file dialog. After the name is
 * checked and a reopen of the already open file is handled, an empty document is created through
 * the new-document operation and filled by Load. Then come the virtual steps updateDocument and
 * verifyLoadedDocument, each running only if the step before it succeeded. On success the document
 * is handed to the logic controller, listeners are told about the new objects, and the file joins
 * the recent files. Every failure path ends in Abort, with the half-loaded document disposed.
 */
using System.IO;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    public class OperationLoadDocument : OperationDocument, IParameterizable
    {
        #region type
        /// <summary>
        /// Passing this as the parameter selects quiet mode: the current document is not offered
        /// for saving and no message box is shown for a missing file.
        /// </summary>
        public class QuiteLoadMode
        {
            public string FileName;

            public QuiteLoadMode(string theFileName)
            {
                FileName = theFileName;
            }
        }
        #endregion

        #region members
        IDocument myDocument;
        /// <summary>
        /// Collects parameters given through SetParameter; only the last one added is used by
        /// startOperation.
        /// </summary>
        OperationParametersContainer myFileNameContainer;
        #endregion

        #region properties

        public IDocument Document
        {
            get
            {
                return myDocument;
            }
        }

        #endregion

        #region methods
        public OperationLoadDocument()
            : base((int)OperationID.Load)
        {
            myFileNameContainer = new OperationParametersContainer();
            myDocument = null;
        }

        protected override void startOperation()
        {
            myDocument = null;
            string fileName = string.Empty;
            // A string parameter is taken as the file name; null or any other non-quiet parameter
            // leaves the name empty, which opens the file dialog below. A quiet-mode parameter
            // with an empty FileName also reaches the dialog.
            object parameter = myFileNameContainer.GetLastParameter();
            bool isQuietMode = parameter is QuiteLoadMode;

            if (!isQuietMode)
            {
                // Declining to save the current document cancels the load before any file is
                // touched.
                if (!saveCurrentDocument())
                {
                    Abort();
                    return;
                }

                if (parameter is string)
                {
                    fileName = parameter as string;
                }
            }
            else
            {
                fileName = (parameter as QuiteLoadMode).FileName;
            }

            IMessageController messageController = UILogicController.MessageController;
            if (!string.IsNullOrEmpty(fileName))
            {
                // A missing file is reported, removed from the recent files and the load aborted;
                // the dialog box is skipped in quiet mode but the warning message is still added.
                if (!File.Exists(fileName))
                {
                    messageController.AddMessage(MSG_TYPE.WARNING,
                        string.Format(TranslationController.tr("MSG_FILE_WAS_NOT_FOUND", this), fileName));
                    if (!isQuietMode)
                    {
                        string notFoundText = string.Format(TranslationController.tr("MSG_TRY_THE_FOLLOWING_OPTIONS", this), fileName);
                        CProMessageBox.ShowDialog(TranslationController.tr("MSG_FILE_NOT_FOUND", this), notFoundText,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    //Remove this file from the recent files if it was not found
                    UILogicController.OperationTracker.RemoveRecentFile((int)OperationID.Load, fileName,
                                                                        UILogicController.PreferencesController);

                    Abort();
                    return;
                }
            }
            else
            {
                FileDialogEx fd = new FileDialogEx();
                fd.IsOpenFileDialog = true;
                fd.InitialDirectory = myInitialDir;
                fd.Filter = FileFilter;
                fd.FilterIndex = 0;
                fd.RestoreDirectory = true;

                bool result = fd.ShowDialog(
                    (IWin32Window)UILogicController.MainFrame);

                if (result == true)
                {
                    fileName = fd.FileName;
                }
                else
                {
                    Abort();
                    return;
                }
            }

            // Takes the name by ref, so a subclass may replace the file name before it is used.
            if (!verifyDocumentFile(ref fileName))
            {
                Abort();
                return;
            }

            // Returns false when the same unmodified file is already open, which ends the load
            // without reading it again.
            if (!processReopen(fileName, isQuietMode))
            {
                Abort();
                return;
            }

            OperationStack operationStack = UILogicController.OperationStack;
            IOperationController newDocumentController =
                operationStack.GetOperation((int)OperationID.NewDefaultDocument);

            // The new-document operation supplies the empty document to load into; without it the
            // load cannot continue.
            if (newDocumentController == null || !(newDocumentController is OperationNewDocument))
            {
                messageController.AddMessage(MSG_TYPE.ERROR,
                    TranslationController.tr("MSG_FATAL_ERROR_BY_LOADING", this));
                Abort();
                return;
            }

            myDocument = (newDocumentController as OperationNewDocument).CreateEmptyDocument();
            // Remembers the file's folder so the next open dialog starts there.
            myInitialDir = Directory.GetParent(fileName).FullName;
            IProgressable progressable = UILogicController.Progressable;

            // Two-step progress bar, set halfway before loading; the finally block resets it on
            // every path.
            progressable.Reset(TranslationController.tr("MSG_PROGRESS_BAR_LOAD_DOCUMENT", this),
                2);

            progressable.SetValue(1);
            try
            {
                string errorMessage = string.Empty;
                // The file name must be set before Load, which reads from it.
                myDocument.FileName = fileName;
                bool result = myDocument.Load();
                if (!result)
                {
                    errorMessage = myDocument.ErrorMessage;
                }

                if (result)
                {
                    result = updateDocument(ref errorMessage);
                }

                if (result)
                {
                    result = verifyLoadedDocument(ref errorMessage);
                }

                if (result)
                {
                    // Captures the modified flag produced by loading and updating, since setting
                    // the document may change it. The flag is then restored as true if it was true
                    // either before or after SetDocument.
                    var isModified = myDocument.IsModified();
                    UILogicController.Instance.SetDocument(this);
                    myDocument.SetModified(myDocument.IsModified() ? true : isModified);
                    string msg = string.Format(TranslationController.tr("MSG_DATA_WAS_LOADED", this), IOUtilities.GetShortFilePath(fileName));
                    UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, msg);
                    // The flag is raised only while listeners handle the new-objects notification,
                    // so they can tell a fresh load from other object creation.
                    UILogicController.Instance.DocumentJustLoaded = true;
                    raiseNewObjectsCreated();
                    UILogicController.Instance.DocumentJustLoaded = false;
                    //Save this file in the recent files
                    UILogicController.OperationTracker.AddRecentFile((int)OperationID.Load, fileName,
                                                                     UILogicController.PreferencesController, false);
                    Commit();
                }
                else
                {
                    // The message comes from whichever step failed first: Load, updateDocument or
                    // verifyLoadedDocument.
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        messageController.AddMessage(MSG_TYPE.ERROR, errorMessage);
                    }

                    if (myDocument != null)
                    {
                        // The failed document is disposed and released so its resources do not
                        // linger after the abort.
                        myDocument.Dispose();

                        //XFS 4030 - sysmem issue
                        System.GC.Collect();

                        myDocument = null;
                    }
                    Abort();
                }
            }
            catch (System.Exception)
            {
                // Any exception from the load steps is reported with the file name only; the
                // exception details are not shown.
                string errorMessage = string.Format(
                    TranslationController.tr("MSG_THE_FILE_CAN_NOT_BE_OPENED", this),
                    fileName);
                messageController.AddMessage(MSG_TYPE.ERROR, errorMessage);

                Abort();
            }
            finally
            {
                progressable.Reset();
            }
        }

        /// <summary>
        /// Runs the document updater on the loaded document and returns false, setting the error
        /// message, when the update fails or the user declines to go on without a backup. A null
        /// document also returns false but leaves the message unchanged.
        /// </summary>
        protected virtual bool updateDocument(ref string anErrorMessage)
        {
            if (myDocument != null)
            {
                IDocumentUpdater updater = UILogicController.Instance.CreateDocumentUpdater();

                //if document needs careful update, backup it first
                if (updater.IsBackupNeeded(myDocument))
                {
                    try
                    {
                        // The backup sits beside the file with ".bak" appended (model.xyz becomes
                        // model.xyz.bak) and overwrites any earlier backup.
                        string backupFileName = myDocument.FileName + ".bak";
                        File.Copy(myDocument.FileName, backupFileName, true);
                        string backupMessage = string.Format(TranslationController.tr("MSG_BACKUP_DONE", this), backupFileName);
                        UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, backupMessage);
                    }
                    catch
                    {
                        // A failed backup asks the user, with OK relabelled as open anyway and
                        // Cancel kept.
                        CProMessageBox msgBox = new CProMessageBox();
                        
                        msgBox.HeaderText = (TranslationController.tr("MSG_BACKUP_FAILED_TITLE", this));
                        msgBox.InfoText = 
                            string.Format(TranslationController.tr("MSG_BACKUP_FAILED", this), myDocument.FileName, 
                            UILogicController.Instance.GetApplicationName());
                        msgBox.UpdateIcon(MessageBoxIcon.Error);
                        msgBox.UpdateButtons(MessageBoxButtons.OKCancel);
                        msgBox.UpdateButtonText(CProStdButton.CancelButton, TranslationController.tr("BTN_CANCEL"));
                        msgBox.UpdateButtonText(CProStdButton.OkButton, TranslationController.tr("BTN_OPEN_ANYWAY", this));
                        DialogResult res = msgBox.ShowDialogOn((Control)UILogicController.MainFrame);
                        // The update continues without a backup only when this dialog returns OK;
                        // any other result stops the load.
                        if (DialogResult.OK != res)
                            
                        {
                            anErrorMessage = string.Format(TranslationController.tr("MSG_BACKUP_FAILED_LOAD_ABORTED", this), myDocument.FileName);
                            return false;
                        }
                    }
                }

                bool result = updater.Update(myDocument);
                if (!result)
                {
                    anErrorMessage = string.Format(TranslationController.tr("MSG_DOCUMENT_UPDATE_FAILED", this), myDocument.FileName);
                }

                return result;
            }
            return false;
        }

        /// <summary>
        /// Handles loading the file that is already open. An unmodified copy returns false, so the
        /// load stops. A modified copy first hands this operation to SetDocument with a null
        /// document, then returns true so the file is read again. Any other file returns true.
        /// </summary>
        private bool processReopen(string theFileName, bool theIsQuietMode)
        {
            IDocument doc = UILogicController.Document;
            if (doc != null)
            {
                string docFileName = doc.FileName;
                // Matches by exact string comparison of the file names, so the same file given
                // under a different path form is not treated as a reopen.
                if (!string.IsNullOrEmpty(docFileName) && theFileName == docFileName && File.Exists(theFileName))
                {
                    bool isModified = doc.IsModified();
                    if (isModified)
                    {
                        myDocument = null;
                        UILogicController.Instance.SetDocument(this);
                    }
                    return isModified;
                }
            }
            return true;
        }

        /// <summary>
        /// Each call adds to the container, and the next startOperation uses only the most recent
        /// parameter.
        /// </summary>
        public void SetParameter(object theParameter)
        {
            myFileNameContainer.AddParameter(theParameter);
        }

        /// <summary>
        /// Hook for subclasses to reject a loaded document; the base accepts every document and
        /// clears the message.
        /// </summary>
        protected virtual bool verifyLoadedDocument(ref string theErrorMessage)
        {
            theErrorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Base check accepts any non-empty name and reports a load failure for an empty one.
        /// </summary>
        protected virtual bool verifyDocumentFile(ref string theFileName)
        {
            bool isValid = !string.IsNullOrEmpty(theFileName);
            if (!isValid)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_FAILED_TO_LOAD", this));
            }
            return isValid;
        }

        /// <summary>
        /// Besides what the base allows, the delete and assign-tool operations may run alongside this one.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            return (base.IsValid(theOtherOperationID) ||
                theOtherOperationID == (int)OperationID.Delete ||
                theOtherOperationID == (int)OperationID.AssignTool);
        }

        #endregion

    }
}
