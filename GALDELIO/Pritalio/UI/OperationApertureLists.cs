/*
 * Lets the user browse, copy and remove aperture lists from two sources: the current document and
 * a separate library file. Each source is an ApertureListModel, and every list is tagged with a
 * translated prefix that tells which model owns it. The constructor wires the view's events, binds
 * the local model to the active document and connects the library model to the file path stored
 * under preference 1001, falling back to a copied default file. Changes to the document run inside
 * open/commit/abort transactions, while changes to the library are written straight back to its
 * file through saveLibModel.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using System;
using System.IO;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Both models exist for the whole lifetime of the operation; only the documents behind them
    /// are swapped, by OnDocumentSet and connectToLibraryFile.
    /// </summary>
    internal sealed class OperationApertureLists : OperationTransaction, IObjectsCreator   // IContracts
    {
        /// <summary>
        /// Translation keys, not display text; isLocalModel compares an item's Prefix against the
        /// translation of myLocalPrefix, so the two keys must translate to different strings.
        /// </summary>
        private const string myLocalPrefix = "PREFIX_CURRENT_DOCUMENT";
        private const string myLibPrefix = "PREFIX_LIBRARY";

        /// <summary>
        /// Local model follows the active document; library model follows the loaded library file.
        /// </summary>
        private ApertureListModel myLocalModel;
        private ApertureListModel myLibModel;

        /// <summary>
        /// Raised only when a library list is copied into the document, carrying the new list ID
        /// plus its aperture IDs.
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        public OperationApertureLists()
            : base(1003)
        {
            // View events are wired before OperationView is assigned, so every user action reaches
            // these handlers.
            FormApertureList view = new FormApertureList();
            view.ApertureListChanged += new EventHandler<ObjectEventArgs>(OnApertureListChanged);
            view.CopyList += new EventHandler<ObjectEventArgs>(onCopyList);
            view.RemoveList += new EventHandler<ObjectEventArgs>(OnRemoveList);
            view.RemoveApertures += new EventHandler<ObjectListEventArgs>(OnRemoveApertures);
            view.NewLibraryFile += new EventHandler<ObjectEventArgs>(OnNewLibraryFile);
            OperationView = view;

            // models for aperture lists
            myLocalModel = new ApertureListModel(null, TranslationController.tr(myLocalPrefix, this));
            myLibModel = new ApertureListModel(null, TranslationController.tr(myLibPrefix, this));

            // Calling the handler once by hand binds the local model to whatever document is
            // already open, because DocumentSet only reports later changes.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
            OnDocumentSet(this, new DocumentEventArgs(UILogicController.Document));

            // An empty name makes connectLibraryModel post the first-time message and copy the
            // default library.
            string libFileName = string.Empty;
            if (UILogicController.PreferencesController.IsValueFound(null, 1001))
            {
                libFileName = UILogicController.PreferencesController.GetStringValue(null, 1001);
            }
            connectLibraryModel(libFileName);
        }

        // connects to library file named in application
        private bool connectLibraryModel(string theFileName)
        {
            bool result = false;
            // Both an empty name and a path that no longer exists fall back to the default
            // library; only the wording of the info message differs between them.
            if (string.IsNullOrEmpty(theFileName) || !File.Exists(theFileName))
            {
                string msg = string.Empty;
                if (!string.IsNullOrEmpty(theFileName))
                {
                    msg = TranslationController.tr("MSG_REGISTERED_APERTURE_1", this) + theFileName + TranslationController.tr("MSG_REGISTERED_APERTURE_2", this);
                }
                else
                {
                    msg = TranslationController.tr("MSG_FIRST_TIME_CONNECTION", this);
                }
                UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, msg);
                result = connectToLibraryFile();
            }
            else
            {
                result = connectToLibraryFile(theFileName);
            }
            return result;
        }

        // reads library file
        private bool connectToLibraryFile(string theFileName)
        {
            try
            {
                // A fresh document is loaded first, so a failed load leaves the current library
                // document in place.
                OccDocument doc = new OccDocument();
                doc.FileName = theFileName;
                if (doc.Load())
                {
                    // The old library document is disposed only after the new one has loaded
                    // successfully.
                    if (myLibModel.Document != null)
                    {
                       myLibModel.Document.Dispose(); // release data members
                       myLibModel.Document = null;
                    }
                    myLibModel.Document = doc;
                    // The view shows only the file name, for example "Lib.cbf" for a full path
                    // ending in that name, while the preference keeps the full path.
                    FileInfo fi = new FileInfo(theFileName);
                    (OperationView as FormApertureList).SetLibraryFileName(fi.Name);
                    UILogicController.PreferencesController.SetValue(null, 1001, theFileName);
                    return true;
                }
            }
            catch (Exception ex)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_ERROR_LOADING_APERTURE_LIBRARY", this) + theFileName + "\".", ex);
            }
            // Reached both when Load returns false, which posts no message, and after a logged
            // exception.
            return false;
        }

        // default application path
        private bool connectToLibraryFile()
        {
            try
            {
                // The default is copied into the user profile with overwrite enabled, so any
                // existing ApertureListsLibrary.cbf there is replaced, and that copy then becomes
                // the stored library path.
                string theTargetFileName = Path.Combine(SettingsConfiguration.GetUserProfilePath(), "ApertureListsLibrary.cbf");
                string theDefaultFile = Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), "DefaultApertureListsLibrary.cbf"); // default file

                // copy default to target path. Set the new Library file.
                File.Copy(theDefaultFile, theTargetFileName, true);
                return connectToLibraryFile(theTargetFileName);
            }
            catch (Exception ex)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_ERROR_LOADING_DEFAULT_LIBRARY", this), ex);
            }
            return false;
        }

        /// <summary>
        /// A null list yields an empty array, so the view always receives an array.
        /// </summary>
        private object[] asArray(System.Collections.Generic.IList<BaseDescriptorObject> list)
        {
            BaseDescriptorObject[] result;
            if (list != null)
            {
                result = new BaseDescriptorObject[list.Count];
                list.CopyTo(result, 0);
            }
            else
            {
                result = new BaseDescriptorObject[0];
            }
            return result;
        }

        private object[] asArray(System.Collections.Generic.IList<ApertureListDescriptorObject> list)
        {
            ApertureListDescriptorObject[] result;
            if (list != null)
            {
                result = new ApertureListDescriptorObject[list.Count];
                list.CopyTo(result, 0);
            }
            else
            {
                result = new ApertureListDescriptorObject[0];
            }
            return result;
        }

        /// <summary>
        /// A null item is not local, so callers send it down their library branch.
        /// </summary>
        private bool isLocalModel(ApertureListDescriptorObject item)
        {
            return item != null && item.Prefix == TranslationController.tr(myLocalPrefix, this);
        }

        /// <summary>
        /// Fills the view's aperture pane with the apertures of the selected list, taken from
        /// whichever model owns it.
        /// </summary>
        private void OnApertureListChanged(object sender, ObjectEventArgs args)
        {
            if (args != null && args.Object != null && args.Object is ApertureListDescriptorObject)
            {
                FormApertureList view = (OperationView as FormApertureList);
                ApertureListDescriptorObject current = args.Object as ApertureListDescriptorObject;
                if (isLocalModel(current))
                {
                    IList<BaseDescriptorObject> objects = myLocalModel.GetApertures(current.ID);
                    view.AddApertures(asArray(objects));
                }
                else
                {
                    IList<BaseDescriptorObject> objects = myLibModel.GetApertures(current.ID);
                    view.AddApertures(asArray(objects));
                }
            }
        }

        /// <summary>
        /// The local model always takes the new document; a null or non-OccDocument document leaves
        /// it with null.
        /// </summary>
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument current = null;
            if (args != null)
            {
                current = args.Document as OccDocument;
            }

            myLocalModel.Document = current;
            // The view is refreshed only while the operation is running; otherwise startOperation
            // fills it later.
            if (State == OperationState.ACTIVE || State == OperationState.VIEW_ACTIVE)
            {
                updateApertureLists();
            }
        }

        /// <summary>
        /// The lists are loaded before the view is shown, so it never opens empty.
        /// </summary>
        protected override void startOperation()
        {
            updateApertureLists();
            OperationView.ShowView(UILogicController.MainFrame);
        }

        private void updateApertureLists()
        {
            // Prefixes are reassigned before each query, so the lists returned carry the same
            // strings that isLocalModel later compares.
            myLocalModel.Prefix = TranslationController.tr(myLocalPrefix, this);
            myLibModel.Prefix = TranslationController.tr(myLibPrefix, this);

            // Local lists come first, then library lists, and the view receives them in that
            // order; the cast requires the library model to return a List.
            List<ApertureListDescriptorObject> ApertureLists = myLocalModel.GetApertureLists();
            ApertureLists.AddRange((List<ApertureListDescriptorObject>)myLibModel.GetApertureLists());

            (OperationView as FormApertureList).AddApertureLists(asArray(ApertureLists));
        }

        /// <summary>
        /// Returns false without a message when no library is connected, and warns with the file
        /// name when Save fails.
        /// </summary>
        private bool saveLibModel()
        {
            if (myLibModel.Document == null)
            {
                return false;
            }
            bool result = myLibModel.Document.Save();
            if (!result)
            {
                string msg = TranslationController.tr("MSG_FAILED_TO_SAVE", this) + myLibModel.Document.FileName;
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, msg);
            }
            return result;
        }

        /// <summary>
        /// The copy direction follows the source: a document list goes into the library, and a
        /// library list goes into the document.
        /// </summary>
        private void onCopyList(object sender, ObjectEventArgs args)
        {
            if (args == null || args.Object == null || !(args.Object is ApertureListDescriptorObject))
            {
                return;
            }
            
            FormApertureList view = (OperationView as FormApertureList);
            ApertureListDescriptorObject item = args.Object as ApertureListDescriptorObject;

            if (isLocalModel(item))
            {

                string name = CProTextBoxDialog.GetInputString(TranslationController.tr("MSG_COPY_APERTURE_LIST_TO_LIBRARY", this), item.Name, view);
                // A null name means the dialog was cancelled, so nothing is copied.
                if (name == null)
                {
                    return;
                }

                ApertureListDescriptorObject created = myLocalModel.CopyApertureListTo(item.ID, myLibModel, name);
                // The library file is saved whether or not the copy returned a list.
                saveLibModel();

                if (created != null)
                {
                    view.AddApertureList(created);
                }
            }
            else
            {
                string name = CProTextBoxDialog.GetInputString(TranslationController.tr("MSG_COPY_APERTURE_LIST_TO_DOCUMENT", this), item.Name, view);
                if (name == null)
                {
                    return;
                }
                // Only document edits go through a transaction; it is committed when a list was
                // created and aborted otherwise.
                openTransaction();
                ApertureListDescriptorObject created = myLibModel.CopyApertureListTo(item.ID, myLocalModel, name);
                if (created != null)
                {
                    commitTransaction();
                    view.AddApertureList(created);
                    if (NewObjectsCreated != null)
                    {
                        // The list ID is added after the aperture IDs, so subscribers receive
                        // every new object in one event.
                        IList<int> ids = myLocalModel.GetApertureIDs(created.ID);
                        ids.Add(created.ID);
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(ids));
                    }
                }
                else
                {
                    abortTransaction();
                }
            }
        }

        /// <summary>
        /// Removes the selected apertures from the list that is current in the view, which may
        /// belong to either model.
        /// </summary>
        private void OnRemoveApertures(object theSender, ObjectListEventArgs theArgs)
        {
            if (theArgs == null || theArgs.Objects == null)
            {
                return;
            }
            FormApertureList view = (OperationView as FormApertureList);

            ApertureListDescriptorObject current = view.GetCurrentApertureList() as ApertureListDescriptorObject;

            List<int> removeIDs = new List<int>();
            // Selected items that are not BaseDescriptorObject are skipped, so their IDs are never
            // requested.
            foreach (Object item in theArgs.Objects)
            {
                if (item is BaseDescriptorObject)
                {
                    removeIDs.Add((item as BaseDescriptorObject).ID);
                }
            }
            int count = removeIDs.Count;
            // The assert fires only in debug builds; the return below guards release builds.
            System.Diagnostics.Debug.Assert(count > 0);
            if (count <= 0)
            {
                return;
            }

            IList<int> deleted_ApertureIDs;
            // RemoveApertures returns the IDs that were actually deleted; if none were, the
            // transaction is aborted so the document stays unchanged.
            if (isLocalModel(current))
            {
                openTransaction();
                deleted_ApertureIDs = myLocalModel.RemoveApertures(current.ID, removeIDs);
                if (deleted_ApertureIDs.Count > 0)
                {
                    commitTransaction();
                    // alert if at least one aperture was not removed
                    if (deleted_ApertureIDs.Count < removeIDs.Count)
                    {
                        // What is left is the set that failed; for example, a request for 5, 6 and
                        // 7 that deletes 5 and 7 reports only 6.
                        foreach (int id in deleted_ApertureIDs)
                        {
                            removeIDs.Remove(id);
                        }
                        UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, TranslationController.tr("MSG_SOME_APERTURES_WERE_NOT_REMOVED", this), removeIDs);
                    }
                    // Only IDs that were really deleted are erased from the top view.
                    UILogicController.DisplayController.EraseObjects(deleted_ApertureIDs, ViewType.TOP_VIEW);
                }
                else
                {
                    abortTransaction();
                }
            }
            else
            {
                // Library removals are not checked for partial failure; the file is simply saved
                // again.
                myLibModel.RemoveApertures(current.ID, removeIDs);
                saveLibModel();
            }
            // The view refreshes in every branch, including an aborted transaction.
            view.UpdateCurrentList();
        }

        private void OnRemoveList(object sender, ObjectEventArgs args)
        {
            if (args == null || args.Object == null || !(args.Object is ApertureListDescriptorObject))
            {
                return;
            }
            ApertureListDescriptorObject item = args.Object as ApertureListDescriptorObject;

            if (isLocalModel(item))
            {
                openTransaction();
                // The returned IDs can cover more than the list itself, and all of them are erased
                // from the display.
                IList<int> deleted_ApertureListIDs = myLocalModel.RemoveApertureList(item.ID);
                if (deleted_ApertureListIDs.Count > 0)
                {
                    commitTransaction();
                    UILogicController.DisplayController.EraseObjects(deleted_ApertureListIDs, ViewType.TOP_VIEW);

                    // If the list's own ID is missing from the result, only part of it was
                    // removed: the change is committed and reported, and the current list is
                    // redrawn instead of the full list set.
                    bool deleted = deleted_ApertureListIDs.Contains(item.ID);
                    if (deleted)
                    {
                        updateApertureLists();
                    }
                    else
                    {
                        string msg = TranslationController.tr("MSG_APERTURE_LIST_WAS_NOT_REMOVED", this);
                        UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, msg, item.ID);

                        (this.OperationView as FormApertureList).UpdateCurrentList();
                    }
                }
                else
                {
                    abortTransaction();
                    string msg = TranslationController.tr("MSG_APERTURE_LIST_WAS_NOT_REMOVED", this);
                    UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, msg, item.ID);
                }
            }
            else
            {
                // The library branch reloads both sources, so the removed list disappears from the
                // view.
                myLibModel.RemoveApertureList(item.ID);
                saveLibModel();
                updateApertureLists();
            }
        }

        // connect to the chosen library file and refresh the lists.
        private void OnNewLibraryFile(object sender, ObjectEventArgs args)
        {
            if (args == null || args.Object == null || !(args.Object is string))
            {
                return;
            }
            string libraryFile = args.Object as string;
            // A missing file here also falls back to the default library, so the lists are
            // refreshed even when the user's chosen file was not the one loaded.
            if (connectLibraryModel(libraryFile))
            {
                updateApertureLists();
            }
        }
    }
}
