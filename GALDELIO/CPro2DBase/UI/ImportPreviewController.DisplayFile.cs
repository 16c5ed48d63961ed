/*
 * Builds the aperture-list choices offered for an imported file and drives the lazy filling of the
 * import dialog's preview, apertures, text and parameter panels. Per-file data is looked up in
 * myData by the FileDescriptor's string form. The four my…Shown flags record which panels already
 * show the current file, so each panel is drawn at most once until a file or format change clears
 * them. The form's file, format and tab events all funnel into displayFileContent, and
 * clearFileContent empties every panel when no file is selected.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;

using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI {
	public partial class ImportPreviewController : IDisposable {
		/// <summary>
		/// Returns the lists in this order: optionally the form's current list, then a descriptor
		/// built from the file itself, then the lists imported for this format, then the document's
		/// lists. The current list is put first only when more than one imported list exists and
		/// theCurrentList is null or has the same name; in that case theCurrentList is also set to
		/// it. Example: 2 imported, 3 document lists, theCurrentList null gives length 7, with
		/// current at 0, file at 1, imported at 2–3 and document at 4–6.
		/// </summary>
		private GALDELIO.Core.OCC.Common.ApertureListDescriptorObject[] getAppropriateApListsFor(FileDescriptor theFileDescriptor, ref GALDELIO.Core.OCC.Common.ApertureListDescriptorObject theCurrentList) {
			IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> aDocLists = getDocumentApertureLists();
			IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> aCurrLists = getImportedApertureLists(theFileDescriptor.Format, false);

			GALDELIO.Core.OCC.Common.ApertureListDescriptorObject[] aRes = null;

			int iLength = 1;
			int iFileIndex = 0;
			if (aCurrLists != null && aCurrLists.Count > 0) {
				iLength += aCurrLists.Count;
				if (aCurrLists.Count > 1) {
					if (theCurrentList == null || theCurrentList.Name == myForm.CurrentApertureList.Name) {
						iLength++;
						iFileIndex++;
					}
				}
			}

			// Document lists start right after the current, file and imported slots counted so
			// far.
			int iDocIndex = iLength;
			if (aDocLists != null && aDocLists.Count > 0)
				iLength += aDocLists.Count;

			aRes = new GALDELIO.Core.OCC.Common.ApertureListDescriptorObject[iLength];
			aRes[iFileIndex] = new GALDELIO.Core.OCC.Common.ApertureListDescriptorObject(-1, Path.GetFileName(theFileDescriptor.FileName), "", theFileDescriptor.FileName);

			if (iFileIndex > 0) {
				theCurrentList = myForm.CurrentApertureList;
				aRes[0] = myForm.CurrentApertureList;
			}

			if (aCurrLists != null && aCurrLists.Count > 0)
				aCurrLists.CopyTo(aRes, iFileIndex + 1);

			if (aDocLists != null && aDocLists.Count > 0)
				aDocLists.CopyTo(aRes, iDocIndex);

			return aRes;
		}

		private IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> getApertureListsOf(FileDescriptor theFileDescr) {
			IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> aRes = new List<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject>();
			GALDELIO.Core.OCC.Common.ApertureListDescriptorObject aCopy = null;
			// Each matching descriptor is passed through Copy and has its Prefix emptied before it
			// is returned.
			foreach (GALDELIO.Core.OCC.Common.ApertureListDescriptorObject aDesc in myApertureLists.Keys) {
				if (aDesc.FileName == theFileDescr.FileName) {
					aCopy = aDesc.Copy();
					aCopy.Prefix = string.Empty;
					aRes.Add(aCopy);
				}
			}

			return aRes;
		}

		/// <summary>
		/// The first entry is a fresh descriptor named after the matched aperture list. Each
		/// candidate from getAppropriateApListsFor whose name matches is appended. The one that is
		/// the same object as the form's current list is inserted at the front, so it can appear
		/// twice if its name also matches.
		/// </summary>
		private GALDELIO.Core.OCC.Common.ApertureListDescriptorObject[] findMatchedApertureList(FileDescriptor theFileDescriptor, ref GALDELIO.Core.OCC.Common.ApertureListDescriptorObject theCurrentList) {
			ImportModelDescriptor aDescr = myData[theFileDescriptor.ToString()];

			IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> aLists = new List<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject>();
			aLists.Add(new GALDELIO.Core.OCC.Common.ApertureListDescriptorObject(-1, aDescr.Matched.ApertureList, "", theFileDescriptor.FileName));

			GALDELIO.Core.OCC.Common.ApertureListDescriptorObject[] aAps = getAppropriateApListsFor(theFileDescriptor, ref theCurrentList);
			GALDELIO.Core.OCC.Common.ApertureListDescriptorObject aCurrApList;
			for (int i = 0; i < aAps.Length; i++) {

				aCurrApList = aAps[i];
				if (aCurrApList.Name == aDescr.Matched.ApertureList)
					aLists.Add(aCurrApList);

				// The object cast makes this a reference comparison rather than a name comparison.
				if ((object)aCurrApList == myForm.CurrentApertureList)
					aLists.Insert(0, aCurrApList);
			}

			return aLists.ToArray();
		}

		/// <summary>
		/// An empty myData gives false, so true means at least one file and every file defined.
		/// </summary>
		public bool IsAllDefined() {
			bool iRes = false;

			foreach (ImportModelDescriptor aDesc in myData.Values) {
				if (!aDesc.IsDefined)
					return false;
			}

			iRes = myData.Count > 0;

			return iRes;
		}

		public void DisplayFile(string theFileName) {
			if (string.IsNullOrEmpty(theFileName))
				return;

			myForm.CurrentFile = theFileName;
			// Passes true to force every panel to refresh, and jumps to the tab that suits the
			// format.
			displayFileContent(new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat), true, getPreviewTabIndex(myForm.CurrentFormat));
		}

		/// <summary>
		/// Returns 1 for the aperture-list format, 2 for the NC drill format, 0 for other formats
		/// and -1 for null. With -1, the caller keeps the selected tab.
		/// </summary>
		private int getPreviewTabIndex(GALDELIO.CPro2DBase.OCC.Algo.FormatDescriptor theFormat) {
			if (theFormat == null)
				return -1;

			int iRes = 0;
			if (myForm.ApertureListFormat.Format == theFormat.Format) {
				iRes = 1;
			} else {
				if (myForm.CurrentNcDrillFormat.Format == theFormat.Format) {
					iRes = 2;
				}
			}

			return iRes;
		}

		private void displayFileContent(FileDescriptor theFileDescr, bool theUpdate) {
			displayFileContent(theFileDescr, theUpdate, -1);
		}

		/// <summary>
		/// Only the panel of the active tab is filled, and only if its flag is clear. Parameters
		/// are filled whenever their flag is clear, whatever the tab. A missing file or a file
		/// without an entry in myData still clears the preview selection and parameters.
		/// </summary>
		private void displayFileContent(FileDescriptor theFileDescriptor, bool theUpdate, int theTabIndex) {
			if (theFileDescriptor == null)
				return;

			if (!theFileDescriptor.Exists)
				return;

			string aName = theFileDescriptor.ToString();

			ImportModelDescriptor aDescr = null;
			if (myData.ContainsKey(aName))
				aDescr = myData[aName];

			if (theUpdate) {
				myPreviewShown = false;
				myTextShown = false;
				myAperturesShown = false;
				myParamShown = false;
			}

			int aPreviewTabIndex = theTabIndex;
			if (aPreviewTabIndex < 0)
				aPreviewTabIndex = myForm.ViewTabs.SelectedIndex;

			// The preview is loaded only on first need, then selected by the index stored for this
			// file, or -1 when there is none.
			if (aPreviewTabIndex == 0 && !myPreviewShown) {
				int aPreviewIndex = -1;
				if (aDescr != null) {
					if (!aDescr.PreviewLoaded)
						loadPreview(theFileDescriptor);

					if (myPreviewData.ContainsKey(aName))
						aPreviewIndex = myPreviewData[aName];
				}

				myPreview.SetSelection(aPreviewIndex);
				myPreviewShown = true;
			}

			if (aPreviewTabIndex == 1 && !myAperturesShown) {
				IList<GALDELIO.CPro2DBase.OCC.Algo.ApertureDescriptorObject> aAps = getFileApertures(theFileDescriptor);
				myForm.DisplayApertures(aAps);
				myAperturesShown = true;
			}

			if (aPreviewTabIndex == 2 && !myTextShown) {
				myForm.DisplayTextFile(theFileDescriptor);
				myTextShown = true;
			}

			if (!myParamShown) {
				string[] aParams = null;

				if (aDescr != null)
					aParams = aDescr.Parameters;

				myForm.Parameters = aParams;
				myParamShown = true;
			}

			// The tab is switched only after its panel has been filled and flagged.
			if (theTabIndex >= 0)
				myForm.ViewTabs.SelectedIndex = theTabIndex;
		}

		private void clearFileContent() {
			myPreview.SetSelection(-1);
			myPreviewShown = false;
			myForm.DisplayTextFile(null);
			myTextShown = false;
			myParamShown = false;
			myAperturesShown = false;
			myForm.DisplayApertures(null);
		}

		private void onPreviewTabChanged(object sender, EventArgs e) {
			FileDescriptor aFileDescriptor = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
			// Passing false keeps panels already drawn, so a tab switch fills only the panels not
			// yet shown.
			displayFileContent(aFileDescriptor, false);
		}

		private void onCurrentFileChanged(object sender, EventArgs e) {
			FileDescriptor aFileDescriptor = null;
			if (!string.IsNullOrEmpty(myForm.CurrentFile)) {
				aFileDescriptor = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
			} else {
				clearFileContent();
				return;
			}

			displayFileContent(aFileDescriptor, true, getPreviewTabIndex(myForm.CurrentFormat));
		}

		private void onCurrentFormatChanged(object theSender, FormImport.FileFormatEventArgs theArgs) {
			// DoEvents lets the wait cursor appear before the slow reload.
			Application.UseWaitCursor = true;
			Application.DoEvents();

			FileDescriptor aPrevFileDesc = new FileDescriptor(myForm.CurrentFile, theArgs.PreviousFormat);
			// If the file was an aperture list under its old format, it is dropped from the form's
			// lists and the configuration is rewritten without it.
			if (isApertureList(aPrevFileDesc) && myForm.ApertureLists != null) {
				string aConfig = getConfiguration(aPrevFileDesc);
				List<string> aList = new List<string>(myForm.ApertureLists);
				aList.Remove(aPrevFileDesc.FileName);
				updateApertureLists(aConfig, aList.ToArray(), true);
			}

			FileDescriptor aCurrFileDesc = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
			if (LoadFile(aCurrFileDesc)) {
				updateDependentFiles();
				// Layers are renamed only when the format changes from Gerber X2 to a format that
				// is not Gerber X2.
				if (!aCurrFileDesc.IsGerberX2 && aPrevFileDesc.IsGerberX2)
					renameGerberX2Layers();
			}

			// The text flag is left set, so the text panel is not redrawn. The other panels are
			// redrawn for the new format.
			myAperturesShown = false;
			myPreviewShown = false;
			myParamShown = false;
			displayFileContent(aCurrFileDesc, false);

			Application.UseWaitCursor = false;
			Application.DoEvents();
		}
	}
}
