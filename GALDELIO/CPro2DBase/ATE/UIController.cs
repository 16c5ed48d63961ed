/*
 * Connects a main window's events to one Document and keeps a modified flag that puts a save
 * prompt in front of new, open and exit. The constructor subscribes the handlers and sets up
 * translation, and the default template file is loaded once the form is first shown. Saving copies
 * the form's templates into the document before writing it. Loading fills a separate Document and
 * replaces the current one only when the load succeeds. Matching sends the form's current template
 * and aperture list file to the document and hands the result back to the form.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.ATE.Core;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.ATE
{
    /// <summary>
    /// Class represents controller for UI
    /// </summary>
    public class UIController
    {
        #region Constants
        /// <summary>
        /// Represents invalid index
        /// </summary>
        public static int InvalidInd = -1;
        #endregion

        /// <summary>
        /// Shows an exception that a user action ran into.
        /// </summary>
        public static void ShowException(Exception theException)
        {
            // The exception's message goes in the first argument and its type name in the second,
            // so a FileNotFoundException shows the text "FileNotFoundException" next to its
            // message.
            CProMessageBox.ShowError(theException.Message, theException.GetType().Name);
        }

        #region Class Members

        /// <summary>
        /// Main window
        /// </summary>
        private FormMain myMainFrame = null;

        /// <summary>
        /// Current document
        /// </summary>
        private Document myDocument = null;

        /// <summary>
        /// True when something was changed
        /// </summary>
        private bool myIsModified = false;

        /// <summary>
        /// Null until the open dialog confirms a file, then the folder of that file, so the next
        /// open dialog starts there; loading on start-up and saving leave it unchanged.
        /// </summary>
        private string myInitialDir;

        #endregion

        #region Construction

        /// <summary>
        /// Constructs the controller for the given main window
        /// and initializes the translation.
        /// </summary>
        public UIController(FormMain theMainForm)
        {
            // Every handler works on this stored form, and the Shown subscription is what loads
            // the default template.
            myMainFrame = theMainForm;
            theMainForm.Shown += onMainFrameShown;

            theMainForm.NewDocumentPressed += onNewDocumentPressed;
            theMainForm.OpenDocumentPressed += onOpenDocumentPressed;
            theMainForm.SavePressed += onSavePressed;
            theMainForm.ExitPressed += onExitPressed;
            theMainForm.TemplateModified += onTemplateModified;
            theMainForm.CheckMatched += onCheckMatched;

            // An empty document exists before any event fires, so each handler has one to work on
            // even if loading on start-up fails.
            myDocument = new Document();
            initTranslation();
        }
        #endregion

        #region UIController Members

        private void initTranslation(){
            // The culture file map is built from the Data folder under the default config path
            // before InitTranslation selects the language reported by the UI logic controller.
            string path = Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), "Data");
            TranslationController.GetCultureFilesMap(path);
            string lang = UILogicController.Instance.GetLanguageParam();
            TranslationController.InitTranslation(lang);
        }


        /// <summary>
        /// Handler for event, when main window is shown
        /// </summary>
        private void onMainFrameShown(object sender, EventArgs theArgs)
        {
            // If this load fails, an error is shown and the empty document from the constructor
            // stays in use.
            loadFile(myMainFrame.DefTemplateFile);
        }

        /// <summary>
        /// Handler for event, when new document are pressed
        /// </summary>
        /// <param name="theSender">initiator</param>
        /// <param name="theArgs">event is empty</param>
        private void onNewDocumentPressed(object theSender, EventArgs theArgs)
        {
            // Starting at Yes means an unmodified document skips the prompt and goes straight to
            // New.
            DialogResult res = DialogResult.Yes;
            if(myIsModified){
                // ask for saving
                string question = TranslationController.tr("This document has been changed. " +
                    "Do you want to save the changes?", this);
                res = CProMessageBox.ShowDialog(question, TranslationController.tr("Confirm", this),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if(res == DialogResult.Yes){
                    // The save goes through onSavePressed; if the document still reports it is not
                    // saved afterwards (dialog cancelled or write failed), the answer becomes
                    // Cancel so the changes are not thrown away. Answering No keeps No and
                    // discards them.
                    onSavePressed(theSender, new SaveEventArgs());
                    if(myDocument.IsSaved() == false){
                        res = DialogResult.Cancel;
                    }
                }
            }
            // create new document
            if(res != DialogResult.Cancel)
            {
                // New resets the current document in place, and the form is redrawn from its name
                // and templates.
                myDocument.New();
                myMainFrame.ShowFile(myDocument.Name(), myDocument.GetTemplates());
                myIsModified = false;
            }
        }

        /// <summary>
        /// Handler for event, when load file are pressed.
        /// </summary>
        private void onOpenDocumentPressed(object theSender, EventArgs theArgs)
        {
            DialogResult res;

            if (myIsModified){
                // ask for saving
                string question = TranslationController.tr("This document has been changed. Do you want to save the changes?", this);
                res = CProMessageBox.ShowDialog(question, TranslationController.tr("Confirm", this), 
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes){
                    onSavePressed(theSender, new SaveEventArgs());
                    if (myDocument.IsSaved() == false){
                        res = DialogResult.Cancel;
                    }
                }
            }else{
               // With nothing modified there is nothing to save, so the flow goes straight to the
               // file dialog.
               res = DialogResult.Yes;
            }
            if (res == DialogResult.Cancel){
                return;
            }

            FileDialogEx openFileDialog = new FileDialogEx();
            openFileDialog.IsOpenFileDialog = true;
            // The filter offers xpf, csv and all files, in that order.
            openFileDialog.Filter = TranslationController.tr("Xpf files (*.xpf)|*.xpf| Csv files (*.csv)|*.csv|All Files (*.*)|*.*", this);
            openFileDialog.InitialDirectory = myInitialDir;

            // ask for a file to load
            if (openFileDialog.ShowDialog()){
                loadFile(openFileDialog.FileName);
                // The folder is remembered whenever the dialog is confirmed, even when loadFile
                // then reports an error.
                myInitialDir = Path.GetDirectoryName(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Loads the template from the file with the given name.
        /// </summary>
        private void loadFile(string theFileName)
        {
            // Loading into a separate Document keeps the current document and the modified flag
            // untouched if Load returns false.
            Document document = new Document();
            if (document.Load(theFileName) == false){
                CProMessageBox.ShowError(TranslationController.tr("Load file error", this), document.ErrorMessage);
                return;
            }
            myDocument = document;
            myMainFrame.ShowFile(myDocument.Name(), myDocument.GetTemplates());
            myIsModified = false;
        }

        /// <summary>
        /// Handler for event, when save document are pressed
        /// </summary>
        /// <param name="theSender">initiator</param>
        /// <param name="theArgs">event is empty</param>
        private void onSavePressed(object theSender, SaveEventArgs theArgs)
        {
            string oFileToSave;
            bool saveFileResult = false;

            // Save As mode, or a document that has never been saved, needs a file name from the
            // dialog first.
            if (theArgs.Mode == SaveMode.SaveAs || myDocument.IsNew())
            {
                FileDialogEx saveFileDialog = new FileDialogEx();
                saveFileDialog.Filter = TranslationController.tr("Xpf files (*.xpf)|*.xpf|All files (*.*)|*.*", this);

                saveFileDialog.FilterIndex = 0;

                // Cancelling the dialog returns before anything is written, and the modified flag
                // stays set.
                if (!saveFileDialog.ShowDialog(myMainFrame)){
                    return;
                }

                oFileToSave = saveFileDialog.FileName;

                // Validate commits the control being edited before GetTemplates reads the form, so
                // the last edit is included in what is saved.
                myMainFrame.Validate();
                myDocument.SetTemplates(myMainFrame.GetTemplates());
                saveFileResult = myDocument.SaveAs(oFileToSave);
                if(saveFileResult == false){
                    CProMessageBox.ShowError(TranslationController.tr("Save as...", this), myDocument.ErrorMessage);
                    return;
                }
             
            }
            else if (theArgs.Mode == SaveMode.Save)
            {
                myMainFrame.Validate();
                myDocument.SetTemplates(myMainFrame.GetTemplates());
                saveFileResult = myDocument.Save();
                if(saveFileResult == false){
                    CProMessageBox.ShowError(TranslationController.tr("Save", this), myDocument.ErrorMessage);
                    return;
                }
            }
            // Reached after a successful write, and also when the mode matches neither branch, in
            // which case nothing is written.
            myIsModified = false;
        }

        /// <summary>
        /// Handler for event, when exit program are pressed
        /// </summary>
        /// <param name="theSender">initiator</param>
        /// <param name="theArgs">event is empty</param>
        private void onExitPressed(object theSender, EventArgs theArgs)
        {
            DialogResult res;
            string question;

            // Matching is detached while the exit prompts and Close run, and it is attached again
            // at the end, also when the user cancels.
            myMainFrame.CheckMatched -= onCheckMatched;
            if (myIsModified)
            {
                // ask for saving
                question = TranslationController.tr("This document has been changed. Do you want to save the changes?", this);
                res = CProMessageBox.ShowDialog(question, TranslationController.tr("Confirm", this), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    onSavePressed(theSender, new SaveEventArgs());
                    if (myDocument.IsSaved() == false)
                    {
                        res = DialogResult.Cancel;
                    }
                }
                // No closes without saving; only Cancel, or a save that did not complete, keeps
                // the window open.
                if (res != DialogResult.Cancel)
                {
                    // close
                    myMainFrame.Close();
                }
            }
            else
            {
                // ask user
                question = TranslationController.tr("Are you sure that you want to close ATE?", this);
                // Even an unmodified document asks for confirmation, with only Yes and No offered.
                res = CProMessageBox.ShowDialog(question, TranslationController.tr("Confirm", this), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    // close
                    myMainFrame.Close();
                }
            }
            myMainFrame.CheckMatched += onCheckMatched;
        }

        /// <summary>
        /// Handler for event, when template are modified
        /// </summary>
        /// <param name="theSender">initiator</param>
        /// <param name="theArgs">event is empty</param>
        private void onTemplateModified(object theSender, System.EventArgs theArgs)
        {
            // Any template edit sets the flag; only load, New and a completed save clear it.
            myIsModified = true;
        }

        /// <summary>
        /// Event handler for execute matching event.
        /// </summary>
        private void onCheckMatched(object theSender, EventArgs theArgs)
        {
            IList<int> matchedApertures = null;

            // Any exception from FindMatched is reported with the document's ErrorMessage rather
            // than the exception text, and the form keeps its previous matches.
            try{
                matchedApertures = myDocument.FindMatched(myMainFrame.GetCurrentTemplate(),
                    myMainFrame.ApertureListFile);
            }catch (Exception){
                CProMessageBox.ShowError(TranslationController.tr("Find aperture error", this), myDocument.ErrorMessage);
                return;
            }
            // The form receives the list that FindMatched returned, without any change.
            myMainFrame.SetMatched(matchedApertures);
        }
        #endregion
    }
}
