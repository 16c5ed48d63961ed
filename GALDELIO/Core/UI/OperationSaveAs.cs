/*
 * Saves the document under a chosen or existing file name, showing progress and reporting each
 * outcome through the message controller. startOperation decides whether a file dialog is needed,
 * then calls saveAs and commits or aborts the operation from its result. When ID is 13, saveAs
 * temporarily strips preference 63, custom data entry 1, and whatever the overridable hooks
 * return, inside a transaction. It then writes the file, aborts the transaction and restores those
 * values so the open document is left as it was. Subclasses adjust the behaviour through
 * createDialog, prepareCustomData and the two getNonTemplate hooks.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;

using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Saves the current content of the document under a new filename.
	/// </summary>
	public class OperationSaveAs : OperationDocument
	{
		public override bool IsGranted()
		{
			return true;
		}

		public override bool IsValid(int theOperationId)
		{
            // Accepts every id the base class accepts, plus 20.
            return base.IsValid(theOperationId) || theOperationId == 20;
		}

        /// <summary>
        /// The initial folder comes from the shared static DataDirectory, which startOperation
        /// updates after each confirmed dialog.
        /// </summary>
        protected virtual FileDialogEx createDialog()
        {
            FileDialogEx aDialog=new FileDialogEx();
			aDialog.FilterIndex=0;
			aDialog.Filter=SaveAsFilter;
			aDialog.RestoreDirectory=true;
			aDialog.InitialDirectory=OperationDocument.DataDirectory;
            
            return aDialog;
        }

		protected override void startOperation()
		{
			IMessageController aMessageController=UILogicController.MessageController;
			IDocument aDocument=UILogicController.Document;
			if (aDocument==null)
			{
				aMessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("TXT_SAVE_NO_DOCUMENT", this));
				Abort();
				return;
			}

			string aOldFileName=aDocument.FileName;
			string aNewFileName=aOldFileName;
			int aSaveAsType=0;
			object aSelectedSaveAsMode=null;

			// Quiet mode never opens a dialog; a document that has no name yet is committed
			// without being written, so the caller sees success and gets only an info message.
			if (myQuietMode)
			{
				if (String.IsNullOrEmpty(aOldFileName))
				{
					aMessageController.AddMessage(MSG_TYPE.MSG_INFO, TranslationController.tr("TXT_SAVE_NO_FILE_NAME", this));
					Commit();
					return;
				}
			}
			else if (ID==12 || ID==13 || String.IsNullOrEmpty(aOldFileName))
			{
				// Reached for IDs 12 and 13 every time, and for other IDs only when the document
				// has no name yet; otherwise the current name is reused.
				FileDialogEx aFileSelectDialog=createDialog();
				if (aFileSelectDialog.ShowDialog(UILogicController.MainFrame)==false)
				{
					Abort();
					return;
				}

				aNewFileName=(string)aFileSelectDialog.FileName;
				aSelectedSaveAsMode=aFileSelectDialog.SelectedObject;
				aSaveAsType=aFileSelectDialog.CurrentFilterIndex;
                // The check ignores case, so "part" gets FileExtension appended, while a name
                // already ending in FileExtension in any letter case is kept as typed.
                if (!aNewFileName.EndsWith(FileExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    aNewFileName += FileExtension;
                }

				OperationDocument.DataDirectory=Directory.GetParent(aFileSelectDialog.FileName).FullName;
			}

			if (String.IsNullOrEmpty(aNewFileName))
			{
				aMessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("TXT_SAVE_FILE_NAME_INVALID", this));
				Abort();
				return;
			}

			// Sets up a two-step progress bar at step 1; DoEvents lets the UI repaint before the
			// blocking save.
			UILogicController.Progressable.Reset(TranslationController.tr("TXT_SAVE_DOC_PROGRESS", this),2);
			UILogicController.Progressable.SetValue(1);
			Application.DoEvents();

			bool aWasSaved=saveAs(aNewFileName, aSaveAsType, aSelectedSaveAsMode);

			UILogicController.Progressable.Reset();
			// The selection is refreshed whether or not the save succeeded.
			UILogicController.SelectionController.UpdateSelection(ViewType.VT_PICKING);

			if (aWasSaved==false)
			{
				Abort();
				return;
			}

			// The version from the entry assembly is stamped on the in-memory document only after
			// a successful save.
			AssemblyName anAssemblyName=new AssemblyName(Assembly.GetEntryAssembly().FullName);
			aDocument.Version=anAssemblyName.Version.ToString();

			((UILogicController)UILogicController.Instance).DeleteAutoSaveFiles();
			Commit();
		}

        /// <summary>
        /// The default null excludes nothing; saveAs treats null and an empty list the same way.
        /// </summary>
        protected virtual IList<Int32> getNonTemplateObjects(IDocument aDocument)
        {
            return null;
        }

        protected virtual IList<Int32> getNonTemplatePreferences(IDocument aDocument)
        {
            return null;
        }

        /// <summary>
        /// Called before saveAs changes any state, with the document's current name.
        /// </summary>
        protected virtual void prepareCustomData(String theOldFileName, String theNewFileName)
        {
        }

        protected virtual bool saveAs(string theNewFileName, int theSaveAsType, object theSelectedSaveAsMode)
		{
			IMessageController aMessageController=UILogicController.MessageController;
			IDocument aDocument=UILogicController.Document;
			String oldFileName=aDocument.FileName;

			prepareCustomData(oldFileName, theNewFileName);

			PreferencesController aPreferencesController=(PreferencesController)UILogicController.PreferencesController;
			bool aTemplatePreferenceValue=false;
			string aTemplateCustomData=string.Empty;
			bool hasObjectsNotInTemplate=false;
			IList<Int32> aTmpObjects=null;
			IList<Int32> aTmpPreferences=null;

			if (ID==13)
			{
				if (myAllowSaveToolsInTemplate==false)
				{
					// The original values are captured first so that both the delete-failure
					// branch and the finally block can put them back.
					aTemplatePreferenceValue=aPreferencesController.GetBoolValue(null, 63);
					aTemplateCustomData=(string)aDocument.GetCustomData(1);
					aPreferencesController.RemoveParameter(null, 63);
					aDocument.AddCustomData(1, null);
				}

				aTmpObjects=getNonTemplateObjects(aDocument);
				aTmpPreferences=getNonTemplatePreferences(aDocument);
				hasObjectsNotInTemplate=(aTmpObjects!=null && aTmpObjects.Count>0) || (aTmpPreferences!=null && aTmpPreferences.Count>0);

				if (hasObjectsNotInTemplate)
				{
					// The deletions and preference removals happen inside this transaction, so
					// abortTransaction in the finally block rolls them back after writing.
					openTransaction();

					if (aTmpObjects!=null && aTmpObjects.Count>0)
					{
						// The delete operation must both start and end committed; either failure aborts
						// the transaction and cancels the save before any file is written.
						bool aOperationWasStarted=UILogicController.OperationStack.StartOperation((int)OperationID.Delete, aTmpObjects);
						IOperationController aOperation=(IOperationController)UILogicController.OperationStack.GetOperation((int)OperationID.Delete, false);
						aOperationWasStarted=aOperationWasStarted && aOperation.ExecutionStatus==ExecutionStatus.ES_COMMITTED;
						if (aOperationWasStarted==false)
						{
							aMessageController.AddMessage(MSG_TYPE.MSG_WARNING,
								TranslationController.tr("TXT_SAVE_TEMPLATE_MULTIPLE_DOCUMENTS", this), aTmpObjects);
							abortTransaction();
							if (myAllowSaveToolsInTemplate==false)
							{
								aPreferencesController.SetValue(null, 63, aTemplatePreferenceValue);
								aDocument.AddCustomData(1, aTemplateCustomData);
							}
							return false;
						}
					}

					// Preferences are removed only after any object deletion has succeeded.
					if (aTmpPreferences!=null && aTmpPreferences.Count>0)
					{
						foreach (int aPreference in aTmpPreferences)
						{
							aPreferencesController.RemoveParameter(null, aPreference);
						}
					}
				}
			}

            bool aTemplateWasSaved = false;
            try
            {
                aDocument.FileName = theNewFileName;
                aDocument.SaveType = theSaveAsType;

			    // The save runs only when the path root exactly matches a drive name, e.g. "C:\"
			    // for "C:\data\a.ext". A relative path has an empty root and a UNC path has a
			    // share root, so neither matches and both are denied.
			    bool aCorrectDrive=false;
			    string aFileFolderDrive=Path.GetPathRoot(theNewFileName);
			    foreach(DriveInfo aDrive in DriveInfo.GetDrives())
			    {
				    if (aDrive.Name.Equals(aFileFolderDrive))
				    {
					    aTemplateWasSaved=aDocument.Save();
					    aCorrectDrive=true;
					    break;
				    }
			    }
			    if (aCorrectDrive==false)
			    {
				    aMessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("TXT_SAVE_DRIVE_DENIED", this));
					// Restores the name set just above; the finally block still runs after this
					// return.
					aDocument.FileName=oldFileName;
                    return false;
			    }
            }
            catch (Exception anException)
            {
                // Any exception from the write is reported with the target name, and the operation
                // then fails.
                aMessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.format("TXT_SAVE_FILE_WRITING_FAILED", this, theNewFileName), anException);
				aDocument.FileName=oldFileName;
                return false;
            }
            finally
            {
                // Runs on every exit from the try, including both early returns, so the ID 13
                // changes are always rolled back and restored.
                if (ID==13)
                {
					if (hasObjectsNotInTemplate)
					{
						abortTransaction();
						// Only the deleted objects are shown again after the rollback.
						if (aTmpObjects != null && aTmpObjects.Count > 0)
						{
							((UILogicController)UILogicController.Instance).DisplayNewObjects(this, new ObjectCollectionEventArgs(aTmpObjects));
						}
					}

                    if (myAllowSaveToolsInTemplate == false)
                    {
                        aPreferencesController.SetValue(null, 63, aTemplatePreferenceValue);
                        aDocument.AddCustomData(1, aTemplateCustomData);
                    }
                }
            }

            if (aTemplateWasSaved == false)
            {
                // A false result from Save is reported using the document's own error text.
                aMessageController.AddMessage(MSG_TYPE.MSG_WARNING, aDocument.ErrorMessage);
                aDocument.FileName = oldFileName;
                return aTemplateWasSaved;
            }

            // The shortened path is used only in the messages.
            string aShortFilePath = IOUtilities.GetShortFilePath(theNewFileName);
            if (ID==13)
            {
                string anErrorText = string.Empty;
                if (((UILogicController)UILogicController.Instance).AddCustomTemplate(theNewFileName, out anErrorText))
                {
                    aMessageController.AddMessage(MSG_TYPE.MSG_SUCCESS,
                        TranslationController.format("TXT_SAVE_TEMPLATE_SUCCESSFUL", this, aShortFilePath));
                }
                else
                {
                    aMessageController.AddMessage(MSG_TYPE.MSG_SUCCESS,
                        TranslationController.format("TXT_SAVE_TEMPLATE_FAILED", this, aShortFilePath));
                }
                // After this save the document keeps its old file name, so later saves still
                // target the original file.
                aDocument.FileName = oldFileName;
            }
            else
            {
                aMessageController.AddMessage(MSG_TYPE.MSG_SUCCESS,
                    TranslationController.format("TXT_SAVE_WRITEING_SUCESSFULL", this, aShortFilePath));
                // Only the non-13 path adds the file to the recent list and syncs transient
                // preference values.
                UILogicController.OperationTracker.AddRecentFile(6, theNewFileName, aPreferencesController, false);
                aPreferencesController.SynchronizeToTransientValues(false);
            }

            // Undo/redo availability is refreshed on both successful branches.
            OperationUndoRedo.UpdateAvailableStatus();
            return aTemplateWasSaved;
		}
	}
}
