#region
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.Machines;
#endregion
namespace GALDELIO.CPro2DBase.UI {
	/// <summary>
	/// Class encapsulating the import preview generation.
	/// It also shows the file name of the current preview.
	/// </summary>
	public partial class ImportPreviewController : IDisposable {
		#region methods
		/// <summary>
		/// Loads the preview for one file
		/// </summary>
		/// <param name="theFileDescriptor">file to create the preview for</param>
		private void loadPreview(FileDescriptor theFileDescriptor) {
			string aFileName = string.Empty;
			ImportModelDescriptor myDataModelObject = null;
			int aHandle = -1;
			string aTimeText = string.Empty;
			bool errorImportingPicture = false;

			if (theFileDescriptor == null || !canLoadPreview(theFileDescriptor)) {
				return;
			}

			aFileName = theFileDescriptor.ToString();

			// a preview already in the cache is created again
			if (myPreviewData.ContainsKey(aFileName)) {
				myPreview.ShowPreview(myPreviewData[aFileName]);
				myPreviewData.Remove(aFileName);
			}

			if (!myData.ContainsKey(aFileName)) {
				return;
			}
			myDataModelObject = myData[aFileName];

			if (myDataModelObject.DataModel != IntPtr.Zero) {
				try {
					// The old aperture vector is disposed and cleared before a new one is built,
					// so a failed conversion never leaves a stale pointer.
					if (myDataModelObject.ApertureVector != IntPtr.Zero) {
						myImportAlgo.DeleteApertureListPtr(myDataModelObject.ApertureVector);
						myDataModelObject.ApertureVector = IntPtr.Zero;
					}

					// create the apertures for the data model
					IList<ApertureDescriptorObject> anApertures = getFileApertures(theFileDescriptor);
					if (anApertures != null && anApertures.Count > 0)
						myDataModelObject.ApertureVector = myImportAlgo.ConvertToApertureVector(anApertures, myDataModelObject.DataModel);

					// import the aperture data model
					Profiler p;

					ProfilingController.Instance.CreateProfilerByName("CreatePreview", out p);
					p.StartMeasurement();
					aHandle = myPreview.CreatePreview(myDataModelObject.DataModel, myDataModelObject.ApertureVector, myProgressable);

					bool useFileLayers;
					string layerName = string.Empty;

					getFileDestinationLayer(theFileDescriptor, out layerName, out useFileLayers);
					myPreview.LoadPreview(aHandle, layerName, useFileLayers);

					long td = p.StopMeasurement();
					aTimeText = Profiler.ConvertTicksToString(td, Profiler.MyTimeResolutionFormatInfo.Milliseconds);
				} catch (OutOfMemoryException) {
					UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, "FormImport.LoadPreview() - " + Strings.OutOfMemory);
					myForm.StatusIcon = FormImport.ErrorIcon;
					errorImportingPicture = true;
				} catch (Exception e) {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,"FormImport.LoadPreview() - " + Strings.FailedImportingPicture, e);
					myForm.StatusIcon = FormImport.ErrorIcon;
				}

				// The handle stays -1 if CreatePreview threw or was never reached. Only a
				// successful preview is cached.
				if (aHandle != -1) {
					myPreviewData.Add(aFileName, aHandle);
					UILogicController.MessageController.AddMessage(MSG_TYPE.DEBUG_DEV, "FormImport.LoadPreview() - " + string.Format(CultureInfo.CurrentCulture, Strings.PreviewImportDuration, aTimeText));
					myForm.StatusIcon = FormImport.InfoIcon;
				} else if (!errorImportingPicture) {
					UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, "FormImport.LoadPreview: the current file is not in the list");
					myForm.StatusIcon = FormImport.ErrorIcon;
				}
			}

			// The file is marked as loaded even when the preview failed or there was no data
			// model, so a failed load still counts as done.
			myDataModelObject.PreviewLoaded = true;
		}

		/// <summary>
		/// Returns the destination layer for a file.
		/// </summary>
		/// <param name="theFileDescriptor">file to get destination layer for</param>
		/// <param name="theLayerName">suggested layset or template name, including board number(empty for all)</param>
		/// <param name="theUseFileLayers">true if the layers defined in file will be used, otherwise false</param>
		private void getFileDestinationLayer(FileDescriptor theFileDescriptor, out string theLayerName, out bool theUseFileLayers) {
			string aFileName;
			ImportModelDescriptor importModelDescriptor;

			theUseFileLayers = true;

			// use user's selection unless the file overrides it
			theLayerName = myForm.GetSelectedLayer(theFileDescriptor.FileName, out theUseFileLayers);

			// Aperture, platine and layer files always use the layers from the file, whatever the
			// user selected.
			if (isApertureList(theFileDescriptor) || isPlatineFile(theFileDescriptor) || isLayerFile(theFileDescriptor)) {
				theUseFileLayers = true;
			}

			// find the user-chosen layer to load
			aFileName = theFileDescriptor.ToString();

			if (myData.ContainsKey(aFileName)) {
				importModelDescriptor = myData[aFileName];
			} else {
				return;
			}

			if (importModelDescriptor == null || importModelDescriptor.Matched == null) {
				return;
			}

			if (string.IsNullOrEmpty(importModelDescriptor.Matched.LayerOrTemplate)) {
				return;
			}

			// A layer or template from the matched assignment overrides both the user's choice and
			// the file-type rule above.
			theUseFileLayers = false;
			theLayerName = importModelDescriptor.Matched.LayerOrTemplate;
		}

		/// <summary>
		/// Find the import assignments for a file by using the file name and its content.
		/// </summary>
		/// <param name="theFileName">name of the file</param>
		/// <returns>true if the file has import assignments, otherwise false</returns>
		private bool findImportAssignments(string theFileName) {
			IMessageController aController;

			// Results are cached per file name, so the patterns are matched once per file. Files
			// with no match are never cached and are matched again on every call.
			if (myPatterns.ContainsKey(theFileName)) {
				return true;
			}

			aController = UILogicController.MessageController;
			bool result = false;
			System.Collections.Generic.IList<ImportAssignmentDescriptor> aValidationList = new System.Collections.Generic.List<ImportAssignmentDescriptor>();

			if (myAssignments != null && myAssignments.Length > 0) {
				string aNormalizedName = Path.GetFileName(theFileName);
				new FileInfo(theFileName);

				int j = 0;
				ImportAssignmentDescriptor[] aLoadableFormatsList = myAssignments;
				ImportAssignmentDescriptor anAssignment;
				while (j < aLoadableFormatsList.Length) {
					anAssignment = aLoadableFormatsList[j];
					string aPattern = anAssignment.FilePattern;
					if (!string.IsNullOrEmpty(aPattern)) {
						// Converts the wildcard pattern to a regex: dots are escaped first so they
						// stay literal, "?" matches one character and "*" any run. The regex is
						// not anchored, so "*.gbr" also matches a name that merely contains
						// ".gbr", such as "top.gbr.bak".
						string regExPattern = aPattern.Replace(".", "\\.").Replace("?", ".").Replace("*", ".*");
						// Only the file name part is matched, so the directory never decides the
						// match. Case is ignored: "TOP.GBR" matches "*.gbr".
						Match aPatternMatch = Regex.Match(aNormalizedName, regExPattern, RegexOptions.IgnoreCase);
						if (aPatternMatch.Success) {
							aValidationList.Add(anAssignment);
							aController.AddMessage(MSG_TYPE.DEBUG_DEV, string.Format(CultureInfo.CurrentCulture, "FormImport.FindImportAssignments() - find import assignment for {0} to {1}", theFileName, anAssignment));
							result = true;
						}
					}

					j++;
				}
			}

			if (result) {
				// Every matching assignment is kept in configuration order. findImportAssignment
				// later takes the first one whose format is empty or equal to the requested
				// format.
				myPatterns.Add(theFileName, aValidationList);
			}
			return result;
		}

		/// <summary>
		/// Find the import assignment by using the file name and the destination format.
		/// </summary>
		/// <param name="theFileName">name of the file</param>
		/// <param name="theFormatName">current destination import format name</param>
		/// <returns>assignment containing both patterns</returns>
		private ImportAssignmentDescriptor findImportAssignment(string theFileName, string theFormatName) {
			ImportAssignmentDescriptor result = null;

			// return if no files can be imported
			if (!myPatterns.ContainsKey(theFileName)) {
				return result;
			}

			System.Collections.Generic.IList<ImportAssignmentDescriptor> aValidationList = myPatterns[theFileName];
			foreach (ImportAssignmentDescriptor anImportAssignment in aValidationList) {
				// An assignment with no format fits any destination format, so it wins if it comes
				// before an exact format match.
				if (string.IsNullOrEmpty(anImportAssignment.Format)) {
					result = anImportAssignment;
					break;
				} else {
					// The format comparison is ordinal and case-sensitive, unlike the file pattern
					// match.
					if (string.Equals(anImportAssignment.Format, theFormatName)) {
						result = anImportAssignment;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Generates an import filter string for the file name.
		///
		/// If an assignment of the file has no format, all supported formats are returned,
		/// otherwise the file types of the assigned formats.
		/// </summary>
		/// <param name="theFileName">file name to view</param>
		/// <param name="isApertureList">true if the file contains an aperture list, otherwise false</param>
		private string getMatchedFormats(string theFileName, out bool isApertureList) {
			string result = string.Empty;

			isApertureList = false;
			if (string.IsNullOrEmpty(theFileName) || !myPatterns.ContainsKey(theFileName)) {
				return result;
			}

			IList<ImportAssignmentDescriptor> anAssignments = myPatterns[theFileName];
			IList<string> aListOfFileTypes = new System.Collections.Generic.List<string>(anAssignments.Count);
			bool isFileType = false;

			foreach (ImportAssignmentDescriptor anAssignment in anAssignments) {
				if (anAssignment.IsApertureList) {
					isApertureList = true;
				} else if (string.IsNullOrEmpty(anAssignment.Format)) {
					isFileType = true;
					break;
				} else {
					string aDescription = ImportAssignmentsController.GetSupportedFormatLibrary(anAssignment.Format);

					// Formats with no file type description are left out of the filter.
					if (string.IsNullOrEmpty(aDescription)) {
						continue;
					}

					aListOfFileTypes.Add(aDescription);
				}
			}

			if (isFileType) {
				// return all supported formats
				result = ImportAssignmentsController.GetSupportedFormats();
			} else if (aListOfFileTypes.Count > 0) {
				// build list of all format strings
				string[] aFilterArray = new string[aListOfFileTypes.Count];
				aListOfFileTypes.CopyTo(aFilterArray, 0);
				// The libraries are joined as the supported-format list joins them.
				result = string.Join(",", aFilterArray);
			}

			return result;
		}

		/// <summary>
		/// Find an aperture list matching the file descriptor.<p/>
		/// 1. Find out the aperture lists for the file format of the current file import, also using the loaded files.<p/>
		/// 2. Return if no aperture lists are available.<p/>
		/// 3. If only one aperture list is available, use it.<p/>
		/// 4. Else, find the aperture list named by the import assignment of the current file.<p/>
		/// </summary>
		/// <param name="theFileDescr">current file</param>
		/// <param name="theLoadedFiles">other file that could be required for the apertures</param>
		/// <returns>aperture list descriptor</returns>
		private ApertureListDescriptorObject findApertureList(FileDescriptor theFileDescr, string[] theLoadedFiles) {
			ApertureListDescriptorObject result = null;

			IList<ApertureListDescriptorObject> aListOfApertureLists = getImportedApertureLists(theFileDescr.Format, theLoadedFiles, true);

			// check if graphic format requires apertures
			if (aListOfApertureLists == null || aListOfApertureLists.Count <= 0) {
				// With no result from the loaded files, the search runs again without them.
				aListOfApertureLists = getImportedApertureLists(theFileDescr.Format, true);
			}
			// check if graphic format requires apertures to be appended
			if (aListOfApertureLists == null) {
				return result;
			}

			// find the appropriate aperture list
			// if there's only one list to choose from we just select it
			if (aListOfApertureLists.Count == 1) {
				result = aListOfApertureLists[0];
				return result;
			}

			// retrieve the assignment of the aperture list file for the current destination format
			ImportAssignmentDescriptor anAssignmentApertureList = findImportAssignment(theFileDescr.FileName, theFileDescr.Format.ToString());

			if (anAssignmentApertureList == null) {
                return result;
			}

			// now we find which aperture list matches the assignment specification, there can be multiple options
			ApertureListDescriptorObject aFoundCandidate = null;
			int aMatchingApertureLists = 0;

			foreach (ApertureListDescriptorObject anApertureList in aListOfApertureLists) {
				if (anAssignmentApertureList.ApertureList == anApertureList.Name) {
					aMatchingApertureLists++;
					aFoundCandidate = anApertureList;
					// Counting stops at two, because two matches already mean the choice is
					// ambiguous.
					if (aMatchingApertureLists > 1) {
						break;
					}
				}
			}

			// only if exactly one aperture list matches the assignment it is used
			if (aMatchingApertureLists == 1) {
				result = aFoundCandidate;
            }

            return result;
		}

		/// <summary>
		/// Takes a list of import data model formats and a list of patterns and merges them into one list
		/// </summary>
		/// <param name="theMainList">list of import data model formats</param>
		/// <param name="theOtherList">list of patterns</param>
		/// <returns>new list of import data model formats</returns>
		private string[] mergeParameters (IList<string> theMainList, string[] theOtherList) {
			string[] result = null;
			IList<string> aMergedList;

			if (theMainList != null && theMainList.Count > 0) {
				aMergedList = new System.Collections.Generic.List<string>(theMainList);

				if (theOtherList != null && theOtherList.Length > 0) {
					foreach (string anItemToMerge in theOtherList) {
						// cut-off postfix
						if (string.IsNullOrEmpty(anItemToMerge)) {
							continue;
						}

						string anItemToMergeCut = anItemToMerge;
						// Only the part before the first ":" is compared. For example, "Scale:2"
						// is compared as "Scale".
						if (anItemToMergeCut.Contains(":")) {
							anItemToMergeCut = anItemToMerge.Split(':')[0];
						}
						bool anIsToMerge = false;

						foreach (string anExistingItem in theMainList) {
							// A prefix match keeps the main list's entry. For example, main
							// "Scale:1" plus other "Scale:2" gives just "Scale:1". StartsWith here
							// is culture-sensitive.
							if (anExistingItem.StartsWith(anItemToMergeCut)) {
								anIsToMerge = true;
								break;
							}
						}
						if (!anIsToMerge) {
							// The item is added in full, with its postfix. Duplicates within
							// theOtherList are not removed, because only theMainList is searched.
							aMergedList.Add(anItemToMerge);
						}
					}
				}
				result = new string[aMergedList.Count];
				aMergedList.CopyTo(result, 0);
			} else {
				// With an empty or null main list, the other array itself is returned, not a copy,
				// and it may be null.
				result = theOtherList;
			}
			return result;
		}

		/// <summary>
		/// Merges the given list of apertures into the aperture list of the file with filename <c>theFileName</c>.
		/// </summary>
		/// <param name="theFileName">name of the file, which aperture list to merge</param>
		/// <param name="theModifiedApertures">list of new or modified apertures</param>
		private void mergeApertures(string theFileName, IList<ApertureDescriptorObject> theModifiedApertures)
		{
			foreach (KeyValuePair<ApertureListDescriptorObject, IList<ApertureDescriptorObject>> anApertureMap in myApertureLists)
			{
				// Every aperture list read from this file is updated, not just the first.
				if (anApertureMap.Key.FileName != theFileName)
					continue;

				// Adjust all modified apertures
				foreach (ApertureDescriptorObject anAperture in anApertureMap.Value)
				{
					foreach (ApertureDescriptorObject aModifiedAperture in theModifiedApertures)
					{
						// Names are compared with a case-sensitive ordinal match. Only the first
						// modified aperture with the same name is copied in, and names that are
						// not found add nothing.
						if (!anAperture.Name.Equals(aModifiedAperture.Name))
							continue;

						anAperture.CopyAperture(aModifiedAperture);
						break;
					}
				}
			}
		}
		#endregion
	}
}
