#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.ATE.Core;

#endregion

namespace GALDELIO.Pritalio.ATE
{
	/// <summary>
	/// This class represents the controller for Main UI. 
	/// Instantiating this class makes the other classes work.
	/// </summary>
	public class UIController
    {
        #region Public Constants

		/// <summary>
		/// Represents not valid value
		/// </summary>
		public static int InvalidInd = -1;

        #endregion


        #region Private Fields

        /// <summary>
        /// Reference to the main frame
        /// </summary>
        private FormMain myMainFrame;

        /// <summary>
        /// Current document
        /// </summary>
        private Document myDocument;

        /// <summary>
        /// Indicates whether the document has
        /// been changed or not since last save
        /// </summary>
        private bool myIsModified;
        
        /// <summary>
        /// Initial path for opening the template
        /// </summary>
        private string myInitialDir;

        /// <summary>
        /// The default template file name
        /// </summary>
        private string myDefTemplateFileName = "ApertureTemplates.xml";

        #endregion


        #region Construct / Destruct

        /// <summary>
        /// Instantiate the class UIController
        /// </summary>
        public UIController(FormMain theMainForm)
        {
            // keep a reference to main frame
            myMainFrame = theMainForm;
            // The default template is loaded on Shown rather than here, so the form exists before
            // ShowFile fills it and before an error message box can appear over it.
            myMainFrame.Shown += onMainFrameShown;

			// register events
			myMainFrame.NewDocumentPressed += onNewDocumentPressed;
			// All handlers are attached before the document exists; none of these events is
			// expected to fire until the form is shown.
			myMainFrame.OpenDocumentPressed += onOpenDocumentPressed;
			// onSavePressed is also called directly by the new, open and exit handlers, each with
			// a default SaveEventArgs, so its mode decides whether a file dialog appears there.
			myMainFrame.SavePressed += onSavePressed;
			// The exit handler detaches and reattaches onCheckMatched around its own work, so that
			// subscription is added twice in total over the life of the form if not balanced.
			myMainFrame.ExitPressed += onExitPressed;
            // Any template edit only sets the modified flag; saving, loading or creating a
            // document clears it again.
            myMainFrame.TemplateModified += onTemplateModified;
            // This handler is removed and added again inside onExitPressed while the exit dialogs
            // run.
            myMainFrame.CheckMatched += onCheckMatched;

            // create a new document
            myDocument = new Document();
        }

        #endregion


        #region Private Methods

		/// <summary>
		/// Initialize the translation
		/// </summary>
		private void initTranslation()
		{
            // The translation files are read from a folder named "tr" under the default
            // configuration path.
            string translationFilesFoler = Path.Combine(SettingsConfiguration.GetDefaultConfigPath() , System.String.Format ("tr"));

			// initialize culture files
			TranslationController.GetCultureFilesMap(translationFilesFoler);

			// set language to system language
			TranslationController.InitTranslation(TranslationController.GetOSLanguage());
		}

        /// <summary>
        /// Event handler. It is raised when the main form is shown
        /// </summary>
        private void onMainFrameShown(object sender, EventArgs theArgs)
        {
            // keep the inital dir path
            myInitialDir = getTemplatesFolder();

            // generate template path
            string path = Path.Combine(myInitialDir, myDefTemplateFileName);

            // if file exists
            if (File.Exists(path))
            {
                // load it
                loadFile(path);
            }
        }

        /// <summary>
        /// Returns from the local folder the Templates folder
        /// </summary>
        /// <returns>Path of the templates folder</returns>
        private string getTemplatesFolder()
        {
            // my documents
            string docs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // circuit pro version
            string version = Application.ProductVersion.Replace(',', '.').Replace(" ", string.Empty);
            version = version.Substring(0, version.LastIndexOf('.'));
            // Second cut of the trailing part; the remaining text must still contain at least one
            // '.' before this line.
            version = version.Substring(0, version.LastIndexOf('.'));

            // main folder of circuit pro
            string mainFolder = "GALDELIO CircuitPro " + version;

            // laser and electronics folder path
            string laserElectronnicsFolder = "GALDELIO Laser & Electronics";

            // return path
            return Path.Combine(Path.Combine(docs, 
                                             laserElectronnicsFolder), 
                                             mainFolder);
        }

		/// <summary>
		/// Event handler. It is raised when
		/// the user do a new document on the main frame.
		/// </summary>
		private void onNewDocumentPressed(object theSender, EventArgs theArgs)
		{
            // user answer
            DialogResult answer = DialogResult.Yes;

			// if current document is modified
			if (myIsModified)
			{
                // ask the user if the current document should be saved.
                answer = MessageBox.Show("Do you want to save the current document?",
                                         "Save document",
                                         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                
				// if answer yes, call save event
				if (answer == DialogResult.Yes)
				{
					// fire event
					onSavePressed(theSender, new SaveEventArgs());

					// if current document wasn't saved
					if (!myDocument.IsSaved())
					{
						// set answer
						answer = DialogResult.Cancel;
					}
				}
			}

			// if anwer isn't cancel
			if (answer != DialogResult.Cancel)
			{
				// create a new document
				myDocument.New();
                
            	// set eveything needed
				myMainFrame.ShowFile(myDocument.Name(), myDocument.GetTemplates());

                // document isn't modified
                myIsModified = false;
			}
		}

        /// <summary>
        /// Event handler. It is raised when the user
        /// press the open button in the main frame
        /// </summary>
        private void onOpenDocumentPressed(object theSender, EventArgs theArgs)
        {
            // user answer
            DialogResult answer = DialogResult.Yes;

            // if document is modifiedin RAM
            if (myIsModified)
            {
                //ask the user if he want to save the current document
                answer = MessageBox.Show("Do you want to save the current document before open a new one?",
                                         "Save document",
                                         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                // if user approve the save
                if (answer == DialogResult.Yes)
                {
                    // Saving may show a file dialog that the user can cancel; the document's
                    // IsSaved state, not the return value, decides whether opening continues.
                    onSavePressed(theSender, new SaveEventArgs());
                    // if save was cancel break
                    if (!myDocument.IsSaved()) answer = DialogResult.Cancel;
                }
            }

            // if user dind't cancel the operation
            if (answer != DialogResult.Cancel)
            {
                // The dialog starts in the folder of the last opened file, or in the templates
                // folder set when the form was shown.
                FileDialogEx fileDialog = new FileDialogEx();
                fileDialog.IsOpenFileDialog = true;
                fileDialog.Filter = "Document files (*.xml)|*.xml";
                fileDialog.InitialDirectory = myInitialDir;
                // The initial folder is updated even when loading fails, because only the dialog
                // result is checked here.
                if (fileDialog.ShowDialog())
                {
                    // A failed load keeps the current document and its modified state unchanged.
                    loadFile(fileDialog.FileName);

                    // save new initial folder
                    myInitialDir = Path.GetDirectoryName(fileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Load the given file into the document and update the main frame
        /// </summary>
        /// <param name="theFileName">file name</param>
        private void loadFile(string theFileName)
        {
            // create a temp doc to test it
            Document tmpDoc = new Document();

            // open the file
            bool success = tmpDoc.Load(theFileName);
            // The file is loaded into a separate document first, so a file that fails to load
            // never replaces the document being edited.
            if (success)
            {
                // Only a successfully loaded document becomes current, and the modified flag is
                // cleared because the form now shows exactly the loaded contents.
                myDocument = tmpDoc;

                // set everything needed
                myMainFrame.ShowFile(myDocument.Name(), myDocument.GetTemplates());

                // file is loaded
                myIsModified = false;
            }
            // if file couldn't be load
            else
            {
                // The error text comes from the temporary document, since that is the one whose
                // load failed.
                MessageBox.Show(tmpDoc.ErrorMessage, "Open file...", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary>
		/// Event handler. It is raised when
		/// the user wants to save the current document.
		/// </summary>
        private void onSavePressed(object theSender, SaveEventArgs theArgs)
        {
            // saved value
            bool saved = false;

            // if user chose Save As or the doc is new
            if (theArgs.Mode == SaveMode.SaveAs || myDocument.IsNew())
            {
                // set file path
                FileDialogEx fileDialog = new FileDialogEx();
                // The same filter as the open dialog keeps saved templates readable by the open
                // command.
                fileDialog.Filter = "Document files (*.xml)|*.xml";
                // FilterIndex is set to zero although the dialog holds only one filter, so the
                // single *.xml entry applies either way.
                fileDialog.FilterIndex = 0;
                // When the user cancels this dialog nothing is written and the modified flag stays
                // set, which callers detect through IsSaved.
                if (fileDialog.ShowDialog(myMainFrame))
                {
                    // The grid values are validated and copied into the document only after a file
                    // name is chosen, so cancelling leaves the document untouched.
                    string fileName = fileDialog.FileName;

                    // validate GUI values
                    myMainFrame.Validate();

                    // update document 
                    myDocument.SetTemplates(myMainFrame.GetTemplates());

                    // save
                    saved = myDocument.SaveAs(fileName);
                    // The save-as branch returns on both outcomes and clears the modified flag
                    // itself only on success.
                    if (!saved)
                    {
                        // On failure the document stays modified so that a later exit or new
                        // document still asks to save.
                        MessageBox.Show(myDocument.ErrorMessage, "Save as...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // document is saved
                        myIsModified = false;
                    }
                }

                // return
                return;
            }
            // if user chose just Save
            else if (theArgs.Mode == SaveMode.Save)
            {
                // validate GUI values
                myMainFrame.Validate();

                // update document 
                myDocument.SetTemplates(myMainFrame.GetTemplates());

                // save
                saved = myDocument.Save();

                // if the document wasn't saved
                if (!saved)
                {
                    // inform with a message box
                    MessageBox.Show(myDocument.ErrorMessage, "Save...", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // and return
                    return;
                }
            }

            // document is saved
            myIsModified = false;
        }

        /// <summary>
        /// Event handler. It is raised when the
        /// user wants to close the application
        /// </summary>
        private void onExitPressed(object theSender, EventArgs theArgs)
        {
            // Yes is the default answer so that the save prompt branch is skipped when nothing has
            // changed.
            DialogResult answer = DialogResult.Yes;

            // temporarily disable this event handler to avoid stack overflow
            myMainFrame.CheckMatched -= new EventHandler(onCheckMatched);

            // if current document was modified
            if (myIsModified)
            {
                // ask the user if the current document should be saved.
                answer = MessageBox.Show("Do you want to save the current document before to exit?",
                                         "Exit",
                                         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                // Yes saves first; No closes without saving; Cancel keeps the application open.
                if (answer == DialogResult.Yes)
                {
                    // A save that is cancelled in its dialog or fails turns the answer into
                    // Cancel, so unsaved changes never close silently after the user chose to
                    // save.
                    onSavePressed(theSender, new SaveEventArgs());

                    // if cancel was pressed
                    if (!myDocument.IsSaved())
                    {
                        // Closing is skipped so the user keeps the unsaved document.
                        answer = DialogResult.Cancel;
                    }
                }

                // if answer wasn't cancel
                if (answer != DialogResult.Cancel)
                {
                    // The form closes only after any requested save has completed.
                    myMainFrame.Close();
                }
            }
            // if document wasn't modified
            else
            {
                // With nothing to lose the user is still asked to confirm; only Yes closes, No and
                // Cancel both keep the application open.
                answer = MessageBox.Show("Are you really sure you want to exit?",
                                         "Exit",
                                         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                // if answer was yes
                if (answer == DialogResult.Yes)
                {
                    // close application
                    myMainFrame.Close();
                }
            }

            // re-enable this event handler to avoid stack overflow
            myMainFrame.CheckMatched += new EventHandler(onCheckMatched);
        }

        /// <summary>
        /// Event handler. It is raised when 
        /// some template is modified in the main frame
        /// </summary>
        private void onTemplateModified(object theSender, EventArgs theArgs)
        {
            // only flag the modification
            myIsModified = true;
        }

        /// <summary>
        /// Event handler. It is raised when the user want to find a match
        /// for a given aperture template
        /// </summary>
        private void onCheckMatched(object theSender, EventArgs theArgs)
        {
            // Stays null if the search throws; the method then returns before SetMatched is
            // reached.
            IList<int> matched = null;

            // Any exception from the search is shown with the document's own error text, so
            // FindMatched is expected to set ErrorMessage before throwing.
            try
            {
                // try to find the match
                matched = myDocument.FindMatched(myMainFrame.GetCurrentTemplate(), myMainFrame.ApertureListFile);
            }
            // if not matching was found
            catch (Exception)
            {
                // inform error to user
                MessageBox.Show(myDocument.ErrorMessage, "Can't find matched apertures", 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                // break
                return;
            }

            // show matched to user
            myMainFrame.SetMatched(matched);
        }

        #endregion
    }
}
