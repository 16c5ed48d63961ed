using GALDELIO.Core.IContracts;
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI;
using System.Linq;
using GALDELIO.Core.Utility;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI {

	/// <summary>
	/// Defines an operation that manages the aperture lists of the document and of the aperture library.
	/// </summary>
	internal sealed partial class OperationApertureLists : OperationTransaction, IObjectsCreator {
		private readonly ApertureListModel myLocalModel;
		private readonly ApertureListModel myLibModel;

		public OperationApertureLists()
			: base((int)OperationID2DBase.ApertureLists) {
			FormApertureList view = new FormApertureList();
			view.ApertureListChanged += OnApertureListChanged;
			view.CopyList += onCopyList;
			view.RemoveList += OnRemoveList;
			view.RemoveApertures += OnRemoveApertures;
			view.NewLibraryFile += OnNewLibraryFile;
			OperationView = view;

			// The document's lists carry the not-assigned prefix (isLocalModel).
			myLocalModel = new ApertureListModel(null, Strings.IdNotAssigned);
			myLibModel = new ApertureListModel(null, TranslationController.tr("PREFIX_LIBRARY", this));
			UILogicController.Instance.DocumentSet += OnDocumentSet;
			OnDocumentSet(this, new DocumentEventArgs(UILogicController.Document));

			string libFileName = string.Empty;
			if (UILogicController.PreferencesController.IsValueFound(null, 1001)) {
				libFileName = UILogicController.PreferencesController.GetStringValue(null, 1001);
			}
			connectLibraryModel(libFileName);
		}

		#region event IObjectsCreator.NewObjectsCreated

		/// <summary>
		/// Public event to report new created objects using ObjectCollectionEventArgs structs
		/// </summary>
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

		#endregion event IObjectsCreator.NewObjectsCreated

		#region private - methods

		/// <summary>
		/// Connect to the new Library model.
		/// </summary>
		/// <param name="theFileName">filename</param>
		/// <returns>true if the library was successfully connected</returns>
		private bool connectLibraryModel(string theFileName) {
			// Falls back to the default library whenever the name is empty or the file is missing,
			// so the caller only sees false if the fallback also fails.
			bool retVal;
			string msg;
			if (string.IsNullOrEmpty(theFileName)) {
				msg = TranslationController.tr(Strings.IdNoLibraryFileName, this);
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, msg);
				retVal = connectToLibraryFile();
			} else {
				if (File.Exists(theFileName)) {
					retVal = connectToLibraryFile(theFileName);
				} else {
					msg = TranslationController.tr(Strings.IdCouldNotOpenFile, this) + theFileName + TranslationController.tr(Strings.IdTraceStackParam, this);
					UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, msg);
					retVal = connectToLibraryFile();
				}
			}
			return retVal;
		}

		/// <summary>
		/// Connect to the new Library model.
		/// </summary>
		/// <param name="theFileName">filename</param>
		/// <returns>true if the library was successfully connected</returns>
		private bool connectToLibraryFile(string theFileName) {
			// Stays false unless the file loads and the updater accepts it; in every other case
			// the current library document is left in place.
			bool retVal = false;
			OccDocument.OccDocumentUpdater updater;
			try {
				OccDocument occd = new OccDocument();
				occd.FileName = theFileName;
				if (occd.Load()) {
					FileInfo fi;
					updater = new OccDocument.OccDocumentUpdater();
					if (updater.Update(occd)) {
						// The old library document is disposed only after the new one has loaded
						// and updated, so a failed switch never leaves the library model empty.
						if (myLibModel.Document != null) {
							myLibModel.Document.Dispose();
							myLibModel.Document = null;
						}
						myLibModel.Document = occd;
						fi = new FileInfo(theFileName);
						(OperationView as FormApertureList).SetLibraryFileName(fi.Name);
						// Remembers the file under preference key 1001, but only once the switch
						// has succeeded, so a bad file is not offered again as the library.
						UILogicController.PreferencesController.SetValue(null, 1001, theFileName);
						retVal = true;
					}
				}
			} catch (Exception ex) {
				// Load, update and file access errors are all logged here and reported as false
				// instead of being thrown to the form.
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr(Strings.IdAmbtableFileNotAvailable, this) + theFileName + Environment.NewLine, ex);
			}
			return retVal;
		}

		/// <summary>
		/// Connect to the new Library model.
		/// </summary>
		/// <returns>true if the library was successfully connected</returns>
		private bool connectToLibraryFile() {
			try {
				// The default library is copied into the user profile, overwriting any copy there,
				// so later saves go to the profile copy and leave the default file unchanged.
				String libDir = Path.Combine(SettingsConfiguration.GetUserProfilePath(), LibModel.AmbFileName);
				String defaultLibDir = Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), LibModel.AmbFileName);
				File.Copy(defaultLibDir, libDir, true);
				return connectToLibraryFile(libDir);
			} catch (Exception ex) {
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr(Strings.IdAmbtableFileNotAvailable, this), ex);
			}
			return false;
		}

		/// <summary>
		/// Converts IEnumerable objects to object array.
		/// </summary>
		/// <param name="list">
		/// Object list.
		/// </param>
		/// <returns>
		/// An object array that contains the elements from the list.
		/// </returns>
		private object[] asArray(IList<BaseDescriptorObject> list) {
			// A null list gives an empty array, so the form always receives an array.
			return list != null ? list.ToArray<BaseDescriptorObject>() : new BaseDescriptorObject[0];
		}

		/// <summary>
		/// Converts IEnumerable objects to object array.
		/// </summary>
		/// <param name="list">
		/// <see cref="ApertureListDescriptorObject"/> list.
		/// </param>
		/// <returns>
		/// An object array that contains the elements from the list.
		/// </returns>
		private object[] asArray(IList<ApertureListDescriptorObject> list) {
			return list != null ? list.ToArray<ApertureListDescriptorObject>() : new ApertureListDescriptorObject[0];
		}

		/// <summary>
		/// Is the given <see cref="ApertureListDescriptorObject"/> the one that's not saved in a file.
		/// </summary>
		/// <param name="item">Item to compare.</param>
		/// <returns>True if matches local model, else otherwise.</returns>
		private bool isLocalModel(ApertureListDescriptorObject item) {
			// Lists from the document carry the not-assigned prefix; any other prefix, or a null
			// item, is treated as a library list.
			return item != null && item.Prefix == Strings.IdNotAssigned;
		}
		#endregion private - methods

		#region private - event dispatcher methods

		/// <summary>
		/// Called when [aperture list changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The arguments.</param>
		private void OnApertureListChanged(object sender, ObjectEventArgs args) {
			FormApertureList form = null;
			ApertureListDescriptorObject apertureList = null;
			// Events without an aperture list object are ignored.
			if (args != null && args.Object != null && args.Object is ApertureListDescriptorObject) {
				form = OperationView as FormApertureList;
				apertureList = args.Object as ApertureListDescriptorObject;

				IList<BaseDescriptorObject> apertures;
				if (isLocalModel(apertureList)) {
					apertures = myLocalModel.GetApertures(apertureList.ID);
				} else {
					apertures = myLibModel.GetApertures(apertureList.ID);
				}
				// Both branches feed the same form call; a null result from either model becomes
				// an empty array.
				form.AddApertures(asArray(apertures));
			}
		}

		/// <summary>
		/// Called when [document set].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The arguments.</param>
		private void OnDocumentSet(object sender, DocumentEventArgs args) {
			OccDocument doc = null;

			if (args != null && args.Document != null) {
				doc = args.Document as OccDocument;
			}
			// A null document is passed on as well, so the local model is cleared when the
			// document goes away.
			myLocalModel.Document = doc;

			// While the operation is running or suspended its view is open and is rebuilt here; when
			// stopped, startOperation rebuilds it on the next start.
			if (State == OperationState.ACTIVE || State == OperationState.SUSPENDED) {
				updateApertureLists();
			}
		}
		#endregion private - event dispatcher methods

		#region overridden methods

		/// <summary>
		/// Starts the operation and shows its view.
		/// </summary>
		protected override void startOperation() {
			// The lists are filled before the view is shown, so it never opens with stale content.
			updateApertureLists();
			OperationView.ShowView(UILogicController.MainFrame);
		}

		#endregion overridden methods

		#region helper methods

		/// <summary>
		/// Update the apertures sets that is shown in the operation
		/// </summary>
		private void updateApertureLists() {
			List<ApertureListDescriptorObject> apertureLists;
			// The returned list is extended in place, so document lists always come before library
			// lists in the view.
			apertureLists = myLocalModel.GetApertureLists();
			apertureLists.AddRange(myLibModel.GetApertureLists());
			(OperationView as FormApertureList).AddApertureLists(asArray(apertureLists));
		}

		/// <summary>
		/// Saves the library model.
		/// Returns false if fails.
		/// </summary>
		/// <returns>true if the lib model has been connectec and saved, else otherwise</returns>
		private bool saveLibModel() {
			bool bRetVal;
			string msg;

			// Without a connected library there is nothing to save; this returns false without a
			// warning.
			if (myLibModel.Document == null) {
				return false;
			}
			bRetVal = myLibModel.Document.Save();
			if (!bRetVal) {
				msg = TranslationController.tr(Strings.IdCouldNotSaveToLibraryFile, this) + myLibModel.Document.FileName;
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, msg);
			}
			return bRetVal;
		}

		/// <summary>
		/// Copies the list into the other model under a new name.
		/// </summary>
		/// <param name="sender">object.</param>
		/// <param name="args">object containing the list to copy.</param>
		private void onCopyList(object sender, ObjectEventArgs args) {
			FormApertureList form = null;
			ApertureListDescriptorObject apertureList = null;
			if (args != null && args.Object != null && args.Object is ApertureListDescriptorObject) {
				form = OperationView as FormApertureList;
				apertureList = args.Object as ApertureListDescriptorObject;
				string newName;
				ApertureListDescriptorObject newList;
				IList<int> ids;
				// A document list is copied to the library and saved there at once; it runs
				// outside a transaction because the document is not changed.
				if (isLocalModel(apertureList)) {//copy to the library
					newName = CProTextBoxDialog.GetInputString(TranslationController.tr(Strings.IdCopyToLibraryNewName, this), apertureList.Name, form);
					if (newName != null) {
						newList = (ApertureListDescriptorObject)myLocalModel.CopyApertureListTo(apertureList.ID, myLibModel, newName);
						// Saved even when the copy returned null, so the library file always
						// matches the library model.
						saveLibModel();
						if (newList != null) //if success
                        {
							form.AddApertureList(newList);
						}
					}
				} else {//copy to the document
					newName = CProTextBoxDialog.GetInputString(TranslationController.tr(Strings.IdCopyToDocumentNewName, this), apertureList.Name, form);
					if (newName != null) {
						// Copying into the document is wrapped in a transaction and aborted if the
						// copy fails, so a failed copy leaves no partial change in the document.
						openTransaction();
						newList = (ApertureListDescriptorObject)myLibModel.CopyApertureListTo(apertureList.ID, myLocalModel, newName);
						if (newList != null) {
							commitTransaction();
							form.AddApertureList(newList);
							if (NewObjectsCreated != null) {
								// The reported ids are the copied apertures followed by the new
								// list's own id.
								ids = myLocalModel.GetApertureIDs(newList.ID);
								ids.Add(newList.ID);
								NewObjectsCreated(this, new ObjectCollectionEventArgs(ids));
							}
						} else {
							abortTransaction();
						}
					}
				}
			}
		}

		/// <summary>
		/// Called when [remove apertures].
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The arguments.</param>
		private void OnRemoveApertures(object theSender, ObjectListEventArgs theArgs) {
			FormApertureList form = null;
			ApertureListDescriptorObject apertureList = null;
			IList<int> apertures, deleted;
			int idx;
			if (theArgs == null) {
				return;
			}

			if (theArgs.Objects == null) {
				return;
			}
			form = OperationView as FormApertureList;
			apertureList = form.GetCurrentApertureList() as ApertureListDescriptorObject;
			apertures = new List<int>();
			// Selected items that are not descriptor objects are skipped; when none remain,
			// nothing is removed and the view is not refreshed.
			foreach (object o in theArgs.Objects) {
				if (o is BaseDescriptorObject) {
					apertures.Add((o as BaseDescriptorObject).ID);
				}
			}
			idx = apertures.Count;
			if (idx > 0) {
				if (isLocalModel(apertureList)) {
					openTransaction();
					deleted = myLocalModel.RemoveApertures(apertureList.ID, apertures);
					// A removal that deletes nothing is aborted, so no empty transaction is
					// committed.
					if (deleted.Count > 0) {
						commitTransaction();
						// After removing the deleted ids, the list holds only the apertures that
						// stayed; for example 5 requested and 3 deleted leaves 2 to report.
						if (deleted.Count < apertures.Count) {
							foreach (int id in deleted) {
								apertures.Remove(id);
							}
							UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, TranslationController.tr(Strings.IdAperturesNotRemoved, this), apertures);
						}

						UILogicController.DisplayController.EraseObjects(deleted, ViewType.LAYOUT);
					} else {
						abortTransaction();
					}
				} else {
					// Library removals are not part of the document transaction; the file is saved
					// straight away.
					myLibModel.RemoveApertures(apertureList.ID, apertures);
					saveLibModel();
				}
				form.UpdateCurrentList();
			}
		}

		/// <summary>
		/// Called when [remove list].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The arguments.</param>
		private void OnRemoveList(object sender, ObjectEventArgs args) {
			ApertureListDescriptorObject apertureList = null;
			IList<int> apertures;
			string msg;
			if (args == null || args.Object == null) {
				return;
			}
			if (args.Object as ApertureListDescriptorObject != null) {
				apertureList = args.Object as ApertureListDescriptorObject;
			} else {
				return;
			}

			if (isLocalModel(apertureList)) {
				openTransaction();
				apertures = myLocalModel.RemoveApertureList(apertureList.ID);
				// An empty result means nothing was removed, so the transaction is aborted and the
				// list stays in the view.
				if (apertures.Count > 0) {
					commitTransaction();
					UILogicController.DisplayController.EraseObjects(apertures, ViewType.LAYOUT);
					// The list id appears in the result only when the list itself was removed;
					// otherwise only some of its apertures went and the list stays shown.
					if (apertures.Contains(apertureList.ID)) {
						updateApertureLists();
					} else {
						msg = TranslationController.tr(Strings.IdApertureListPartlyRemoved, this);
						UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, msg, apertureList.ID);
						(OperationView as FormApertureList).UpdateCurrentList();
					}
				} else {
					abortTransaction();
					msg = TranslationController.tr(Strings.IdApertureListNotRemoved, this);
					UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, msg, apertureList.ID);
				}
			} else {
				myLibModel.RemoveApertureList(apertureList.ID);
				saveLibModel();
				updateApertureLists();
			}
		}

		/// <summary>
		/// Called when [new library file].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The arguments.</param>
		private void OnNewLibraryFile(object sender, ObjectEventArgs args) {
			string filename = null;
			if (args == null || args.Object == null) {
				return;
			}
			// Only a string payload is taken as a file name; any other object is ignored.
			if (args.Object as string != null) {
				filename = args.Object as string;
			} else {
				return;
			}
			// The view is rebuilt only after a successful connect; on failure the old library's
			// lists stay shown.
			if (connectLibraryModel(filename)) {
				updateApertureLists();
			}
		}
		#endregion helper methods

	}
}
