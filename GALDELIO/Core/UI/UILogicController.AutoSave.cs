/*
 * Keeps a backup copy of the open document and offers to restore a leftover copy at startup; it
 * also wires up polygon selection and tidies menu separators. autoSave is hooked to the operation
 * controller's Stopped event only once an operation has reached Completed. When it fires, it
 * unhooks itself, writes the copy and restarts the timer only if the application was idle.
 * createAutoSaveFile swaps the document's file name to the backup name, saves, and then restores
 * the real name. checkAutoSaveDocument looks for copies left by processes that are no longer
 * running, offers the newest one and deletes the rest.
 */
namespace GALDELIO.Core.UI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.Utility;

    public abstract partial class UILogicController
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ConnectSelectByPolygon()
        {
            // When the customizer has no item for this key, nothing is connected, including the
            // view focus handlers below.
            ToolStripMenuItem polygonSelectionToolbutton = myUiMenuCustomizer.GetMenuItem(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(4352));
            if (polygonSelectionToolbutton == null)
            {
                return;
            }
            // Each call of this method adds one more subscription to the menu item and to every
            // view found.
            polygonSelectionToolbutton.CheckedChanged += onPolygonalSelectionModeChanged;

            ViewType[] types = new ViewType[2];
            types[0] = ViewType.View2D;
            types[1] = ViewType.View3D;
            foreach (ViewType type in types)
            {
                // A view that the main frame does not return is skipped, so only one of the two
                // views may get connected.
                Control control = myMainFrame.GetView(type);
                if (control == null)
                {
                    continue;
                }
                control.GotFocus += onGraphicViewActivated;
                // The handler is called at once so the state matches the current view without
                // waiting for a focus event.
                onGraphicViewActivated(control, new EventArgs());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool isIdle()
        {
            // Idle means there is no operation, or the operation is in PreviewCalculated or
            // WriteCompleted; every other state counts as busy.
            return (myMainFrame.CurrentOperationController == null || myMainFrame.CurrentOperationController.State == OperationState.PreviewCalculated ||
                myMainFrame.CurrentOperationController.State == OperationState.WriteCompleted);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void connectAutoSave()
        {
            if (myMainFrame.CurrentOperationController == null)
            {
                return;
            }
            // autoSave is attached only when the current operation's state is Completed; with no
            // controller or any other state, nothing is attached.
            if (myMainFrame.CurrentOperationController.State != OperationState.Completed)
            {
                return;
            }
            // autoSave removes this subscription from its sender when it runs, so each connection
            // triggers a single backup.
            myMainFrame.CurrentOperationController.Stopped += autoSave;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void disconnectAutoSave(object theSender)
        {
            // Senders that are not operation controllers are ignored.
            if (theSender is IOperationController)
            {
                (theSender as IOperationController).Stopped -= autoSave;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void autoSave(object theSender, System.EventArgs theArgs)
        {
            // The timer stays stopped during the write and is restarted only if the idle test
            // passed.
            myAutoSaveTimer.Stop();
            disconnectAutoSave(theSender);
            // Idleness is sampled before the save, so the restart depends on the state at the
            // moment the operation stopped.
            bool idle = isIdle();
            createAutoSaveFile();
            if (idle)
            {
                myAutoSaveTimer.Start();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ForceAutoSave()
        {
            // In watch mode the auto-save preference replaces the idle test. For example, with
            // watch mode on and auto-save mode off, nothing is written even when idle.
            bool isEnabled = isIdle();
            if (myPrefController.GetBoolValue(null, (int)GALDELIO.Core.UI.Common.Parameter.WatchMode))
            {
                isEnabled = myPrefController.GetBoolValue(null, (int)GALDELIO.Core.UI.Common.Parameter.AutoSaveMode);
            }
            if (isEnabled)
            {
                createAutoSaveFile();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createAutoSaveFile()
        {
            // A missing document is ignored.
            if (myDocument == null)
            {
                return;
            }
            // Nothing is written for a document without changes.
            if (!IsDocumentModified(myDocument))
            {
                return;
            }

            // The real location is recorded before the name is swapped. A normal name is kept as
            // it is, while a name that is itself a backup is replaced by a fixed marker. A null
            // name is tested as empty.
            if (!SettingsConfiguration.IsAutoSaveDocument((string)GetDocumentFileName(myDocument) ?? string.Empty))
            {
                SetDocumentOriginalPath(myDocument, GetDocumentFileName(myDocument));
            }
            else
            {
                SetDocumentOriginalPath(myDocument, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(4388));
            }

            // Earlier copies matching this process are cleared before the new one is written.
            DeleteAutoSaveFiles();

            // The name swap must be undone after saving; an exception from SaveDocument leaves the
            // backup name on the document, because the restore step has not yet run.
            string documentname = (string)GetAutoSaveDocumentName(GetDocumentFileName(myDocument));
            SetDocumentFileName(myDocument, documentname);
            SaveDocument(myDocument);
            SetDocumentFileName(myDocument, GetDocumentOriginalPath(myDocument));
            // When the recorded path was the marker, the document goes back to having no file
            // name.
            if (string.Equals((string)GetDocumentFileName(myDocument), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(4388)))
            {
                SetDocumentFileName(myDocument, string.Empty);
            }
            // The copy is a backup: the document itself still holds unsaved changes.
            SetDocumentModified(myDocument, true);

            // Only names passing the short-name test get their attributes changed; other copies
            // keep their default attributes.
            if (UILogicController.hasShortFileName(documentname))
            {
                File.SetAttributes(documentname, FileAttributes.ReadOnly);
                File.SetAttributes(documentname, FileAttributes.Hidden);
            }
        }

        /// <summary>
        /// True for a file name in the short 8.3 form (at most 8 characters, an extension of at most 3).
        /// </summary>
        private static bool hasShortFileName(string theFileName)
        {
            string aName = Path.GetFileNameWithoutExtension(theFileName);
            string anExtension = Path.GetExtension(theFileName).TrimStart('.');
            // For example, "backup.gal" gives a 6-character name and the extension "gal", so it
            // returns true. "my file.gal" fails because of the space, and "autosave123.gal" fails
            // because its name has 11 characters. A name without an extension passes if its base
            // name is short.
            return aName.Length > 0 && aName.Length <= 8 && anExtension.Length <= 3 && aName.IndexOf(' ') < 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteAutoSaveFiles()
        {
            // Backups live in the user documents folder; if that folder is missing, nothing is
            // deleted.
            DirectoryInfo directoryInfo = new DirectoryInfo(SettingsConfiguration.GetUserDocumentsPath());
            if (!Directory.Exists(directoryInfo.FullName))
            {
                return;
            }
            int processID = SettingsConfiguration.GetCurrentProcessID();
            // The search pattern is built from the current process ID.
            string searchFiles = string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(4428), processID.ToString(), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(4434));
            deleteFiles(directoryInfo.GetFiles(searchFiles));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void deleteFiles(IEnumerable<FileInfo> theFileList)
        {
            foreach (FileInfo f in theFileList)
            {
                // Attributes are reset to Normal first because File.Delete throws on read-only
                // files. An exception stops the loop and leaves the remaining files.
                File.SetAttributes(f.FullName, FileAttributes.Normal);
                File.Delete(f.FullName);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string checkAutoSaveDocument()
        {
            // An empty string is returned when nothing is restored.
            string documentName = string.Empty;
            DirectoryInfo directoryInfo = new DirectoryInfo(SettingsConfiguration.GetUserDocumentsPath());
            FileInfo[] files = directoryInfo.GetFiles(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(4464));
            if (files == null || files.Length <= 0)
            {
                return documentName;
            }

            List<int> processIDs = SettingsConfiguration.GetGALDELIOProcessIDs();
            Dictionary<FileInfo, string> autoSaveFiles = new Dictionary<FileInfo, string>(files.Length);
            // When the running-process list is null or empty, no file is collected, so nothing is
            // offered and nothing is deleted.
            if (processIDs != null && processIDs.Count > 0)
            {
                foreach (FileInfo file in files)
                {
                    int processID;
                    string autoSaveDocument = SettingsConfiguration.GetDocumentNameFromAutoSave(file.FullName, out processID);
                    // A copy counts as orphaned when its process ID cannot be read (-1) or matches
                    // no running process. Copies owned by live instances are left untouched.
                    if (processID == -1 || !processIDs.Contains(processID))
                    {
                        autoSaveFiles.Add(file, autoSaveDocument);
                    }
                }
            }

            FileInfo newestFile = null;
            if (autoSaveFiles.Count > 0)
            {
                DateTime newestTime = DateTime.MinValue;
                foreach (FileInfo file in autoSaveFiles.Keys)
                {
                    // The comparison is strict, so on equal write times the first file enumerated
                    // wins.
                    if (newestTime < file.LastWriteTime)
                    {
                        newestFile = file;
                        newestTime = file.LastWriteTime;
                    }
                }
            }

            if (newestFile != null)
            {
                DialogResult decisionToRestore = MessageBox.Show(TranslationController.format("ApplicationTerminateTime", this, documentName),
                    TranslationController.format("AutoSaveDialogMessage", this, autoSaveFiles[newestFile]),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (decisionToRestore == DialogResult.Yes)
                {
                    // The accepted copy is taken out of the set so that the deletion below spares
                    // it; if the user declines, every orphan, including the newest, is deleted.
                    autoSaveFiles.Remove(newestFile);
                    documentName = newestFile.FullName;
                }
            }

            // All remaining orphans are removed whether or not a copy was restored.
            deleteFiles(autoSaveFiles.Keys);
            return documentName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cleanSeparators(ToolStripItem anItem)
        {
            ToolStripMenuItem menuItem = anItem as ToolStripMenuItem;
            // Only menu items with a drop-down are processed.
            if (menuItem == null)
            {
                return;
            }
            int itemCount = menuItem.DropDownItems.Count;
            for (int i = 0; i < itemCount; i++)
            {
                ToolStripItem currentToolStripItem = menuItem.DropDownItems[i];
                if (!(currentToolStripItem is ToolStripSeparator))
                {
                    continue;
                }
                // A separator is hidden when no available item comes before it or after it, or
                // when the item directly before it is also a separator. For example, in [Sep,
                // Open, Sep, Sep, Close] the separators at index 0 and index 3 are hidden.
                // Separators are only hidden here and are never shown again.
                if (isFirstOrLastVisible(menuItem.DropDownItems, i)
                    || (i > 0 && menuItem.DropDownItems[i - 1] is ToolStripSeparator))
                {
                    currentToolStripItem.Visible = false;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isFirstOrLastVisible(ToolStripItemCollection theItems, int theIndex)
        {
            // A null collection or an index out of range gives false.
            if (theItems == null || theIndex < 0 || theIndex >= theItems.Count)
            {
                return false;
            }

            bool isFirst = true;
            // Availability is checked, not type, so an earlier available separator also ends the
            // "first" case, while hidden items count as absent.
            for (int i = 0; i < theIndex; i++)
            {
                if (theItems[i].Available)
                {
                    isFirst = false;
                    break;
                }
            }
            if (isFirst)
            {
                return true;
            }

            bool isLast = true;
            // The list is scanned backward from the end down to the item just after theIndex.
            for (int i = theItems.Count - 1; i > theIndex; i--)
            {
                if (theItems[i].Available)
                {
                    isLast = false;
                    break;
                }
            }
            return isLast;
        }
    }
}
