using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Controller for FormImport.
    /// </summary>
    public partial class ImportPreviewController : IDisposable
    {
        #region Static Methods

        /// <summary>
        /// Returns the sorted list of layers in the current document.
        /// </summary>
        /// <returns>
        /// The sorted list of layers in the current document.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<string> GetDocumentSortedLayers()
        {
            SortedList<int, string> layerList = new SortedList<int, string>();
            SortedList<int, string> specialLayerList = new SortedList<int, string>();

            // collect layers
            IList<int> layers = UILogicController.Document.GetObjects(ObjectType.Layer);

            if (layers != null && layers.Count > 0)
            {
                LayerModel l = new LayerModel(UILogicController.Document as OccDocument);

                foreach (int layerID in layers)
                {
                    // Scaling by 10 leaves room for up to 9 layers sharing a z-order before the
                    // next z-order's slot is taken; an eleventh collision spills into the next
                    // slot but keeps the order stable.
                    int zOrder = l.GetZOrder(layerID) * 10;
                    var layerName = UILogicController.Document.GetObjectName(layerID);

                    int t = l.GetTechnology(layerID);

                    // handle special technologies
                    SortedList<int, string> zOrderedList;
                    // Layers of these technologies are kept apart so they always come after all
                    // other layers, each group sorted by z-order on its own.
                    if (t == LayerModel.TD_UNKNOWN || t == LayerModel.TD_RUBOUT || t == LayerModel.TD_RUBOUTALL || t == LayerModel.TD_FIDUCIALS)
                    {
                        zOrderedList = specialLayerList;
                    }
                    else
                    {
                        zOrderedList = layerList;
                    }

                    // Collisions are moved to the next free key, so layers with equal z-order keep
                    // their enumeration order instead of making Add throw on a duplicate key.
                    while (zOrderedList.ContainsKey(zOrder))
                    {
                        zOrder++;
                    }

                    zOrderedList.Add(zOrder, layerName);
                }

                List<string> sortedLayers = layerList.Values.ToList();
                sortedLayers.AddRange(specialLayerList.Values);

                return sortedLayers;
            }

            // Empty result when the document has no layers or GetObjects returns null; callers
            // never get null.
            return new List<string>();
        }

        #endregion Static Methods

        #region Private Methods

        /// <summary>
        /// Returns a list of all document apertures of the current document
        /// </summary>
        /// <returns>A list of all document apertures</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> getDocumentApertureLists()
        {
            var aplm = new ApertureListModel(UILogicController.Document as OccDocument, DocumentApertureListPrefix);
            return aplm.GetApertureLists();
        }

        /// <summary>
        /// Returns a list of all imported aperture lists in the loaded files
        /// </summary>
        /// <param name="theFormat">Format of calling file.</param>
        /// <param name="theApertureOnly">Should only apertures lists be returned?</param>
        /// <returns>All imported aperture lists</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> getImportedApertureLists(FormatDescriptor theFormat, bool theApertureOnly)
        {
            return getImportedApertureLists(theFormat, myForm.LoadedFiles, theApertureOnly);
        }

        /// <summary>
        /// Returns a list of all imported aperture lists of the aperture list enabled files in
        /// theFileList
        /// </summary>
        /// <param name="theFileList">List of file names</param>
        /// <param name="theApertureOnly">Should only aperture lists be returned?</param>
        /// <returns>All imported aperture lists</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> getImportedApertureLists(FormatDescriptor theFormat, string[] theFileList, bool theApertureOnly)
        {
            // the list to be returned
            IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> apList =
                new List<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject>();

            // if file list is not empty continue
            if (theFileList != null && theFileList.Length > 0)
            {
                FileDescriptor currentFile;
                string key;
                ImportModelDescriptor currentData;

                foreach (string s in theFileList)
                {
                    // Unselected files are skipped even if their data is loaded.
                    if (myForm.IsFileSelected(s))
                    {
                        currentFile = new FileDescriptor(s, myForm.GetFileFormat(s));
                        key = currentFile.ToString();

                        // if key is valid
                        if (myData.ContainsKey(key))
                        {
                            currentData = myData[key];

                            // should only aperture files be checked and is the current file an
                            // ap-file and if condition an allowed one
                            if (canApplyApertureList(currentFile, theFormat))
                            {
                                // With theApertureOnly set, only files in the aperture list format
                                // pass; otherwise any file whose configuration matches theFormat
                                // does.
                                if (!theApertureOnly || isApertureList(currentFile))
                                {
                                    // if the file contains an aperture list add it to the list
                                    if (currentData.ApertureLists != null && currentData.ApertureLists.Length > 0)
                                    {
                                        // Lists are taken from myApertureLists, not
                                        // currentData.ApertureLists, so only lists already
                                        // collected for this file are returned; ApertureLists only
                                        // gates whether to look.
                                        foreach (GALDELIO.Core.OCC.Common.ApertureListDescriptorObject apl in myApertureLists.Keys)
                                        {
                                            // add all aperture lists of the current file
                                            if (apl.FileName == s)
                                            {
                                                apList.Add(apl);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return apList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<ApertureDescriptorObject> getFileApertures(FileDescriptor theFileDescr)
        {
            return getFileApertures(theFileDescr, null);
        }

        /// <summary>
        /// Returns the complete aperture list at index theIndex between the aperture list containing
        /// as first entry the document aperture list
        /// </summary>
        /// <remarks>theFileDescriptor.Format is not taken into account.</remarks>
        /// <param name="theFileDescriptor">Descriptor of file whose aperture list should be returned.</param>
        /// <param name="theAplist">Used to determine apertures for that list.</param>
        /// <returns>Full list of apertures including document aperture list and containing default
        /// values for ID, Name, and Mode if theFileDescriptor is not representing an aperture
        /// file</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<ApertureDescriptorObject> getFileApertures(
            FileDescriptor theFileDescriptor, GALDELIO.Core.OCC.Common.ApertureListDescriptorObject theAplist)
        {
            // check incoming variables
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return null;
            }

            // string representation of the filedescriptor
            string key = theFileDescriptor.ToString();

            // if key is invalid return null
            if (!myData.ContainsKey(key))
            {
                return null;
            }

            // output
            List<ApertureDescriptorObject> apl = new List<ApertureDescriptorObject>();

            string.Format("FormImport.getFileApertures (apl = {0}):", Path.GetFileName(theFileDescriptor.FileName));

            // The file's own apertures are gathered from every collected list whose FileName
            // matches, in dictionary enumeration order.
            foreach (KeyValuePair<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject, IList<ApertureDescriptorObject>> item in myApertureLists)
            {
                // Add apertures of file
                if (item.Key.FileName == theFileDescriptor.FileName)
                {
                    apl.AddRange(item.Value);
                }
            }

            // myData is only read here; the key was checked above, so the indexer cannot throw.
            ImportModelDescriptor data = myData[key];

            // if current file descriptor contains an aperture list
            if (data.ApertureListSelectable)
            {
                GALDELIO.Core.OCC.Common.ApertureListDescriptorObject aplDescr = theAplist ?? myForm.GetSelectedApertureList(theFileDescriptor.FileName);

                // if apertures should be shown
                if (aplDescr != null && !string.IsNullOrEmpty(aplDescr.Prefix))
                {
                    // Document aperture lists are not collected up front, so they are loaded on
                    // first use here; a list with any other prefix that is not yet collected adds
                    // nothing.
                    if (!myApertureLists.ContainsKey(aplDescr) && aplDescr.Prefix == DocumentApertureListPrefix)
                    {
                        collectApertureList(aplDescr, string.Empty, IntPtr.Zero);
                    }

                    // Checked again because collectApertureList drops the list when no apertures
                    // come back.
                    if (myApertureLists.ContainsKey(aplDescr))
                    {
                        // to calculate correct insert position all entries of ap-list must exist
                        IList<ApertureDescriptorObject> tmpaplist = myApertureLists[aplDescr];

                        int insertIdx = 0;
                        foreach (var item in tmpaplist)
                        {
                            // check: was an aperture of the same namse already added?
                            ApertureDescriptorObject descr = new ApertureDescriptorObject(item);

                            ApertureDescriptorObject addedAperture = null;
                            // Searches only from insertIdx onward, so entries already placed in
                            // front (positions 0..insertIdx-1) are never matched again; a file
                            // aperture with the same name is moved to the front and keeps its ID
                            // and Mode.
                            for (int i = insertIdx; i < apl.Count; i++)
                            {
                                ApertureDescriptorObject ap = apl[i];
                                if (ap.Name == descr.Name)
                                {
                                    addedAperture = ap;
                                    break;
                                }
                            }

                            if (addedAperture != null)
                            {
                                apl.Remove(addedAperture);
                                descr.ID = addedAperture.ID;
                                descr.Mode = addedAperture.Mode;
                            }
                            else
                            {
                                // A list entry with no file aperture of the same name gets ID -1
                                // and Mode NOT_USED as defaults.
                                descr.ID = -1;
                                descr.Mode = ApertureMode.NOT_USED;
                            }

                            // Entries of the selected list end up in front, in list order,
                            // followed by the unmatched file apertures. Example: file apertures
                            // [C, A], list [A, B] gives [A (file ID), B (ID -1), C].
                            apl.Insert(insertIdx, descr);
                            ++insertIdx;
                        }
                    }
                }
            }

            return apl;
        }

        /// <summary>
        /// Collects all available info about an import file
        /// </summary>
        /// <param name="theFileDescriptor">Name of import file to collect info for.</param>
        /// <returns>True if file descriptor and result contain valid information</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool collectFileApertures(FileDescriptor theFileDescriptor)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return false;
            }

            string key = theFileDescriptor.ToString();

            if (myData.ContainsKey(key))
            {
                ImportModelDescriptor data = myData[key];

                string fileName = Path.GetFileName(theFileDescriptor.FileName);
                string methodString = string.Format("{0}", fileName);

                string name;
                bool hasNames;

                hasNames = false;
                name = fileName;

                // a matched aperture list name is used as name of the aperture list
                if (data.Matched != null && !string.IsNullOrEmpty(data.Matched.ApertureList))
                {
                    hasNames = true;
                    name = data.Matched.ApertureList;
                }

                // For a selectable file, one entry named after the matched list or the file name
                // is added without a uniqueness check; its apertures are loaded now so later table
                // layout need not do it.
                if (data.ApertureListSelectable)
                {
                    // add a dummy entry (initialization is a non cheap operation in the light of
                    // table view layout method access )
                    collectApertureList(new GALDELIO.Core.OCC.Common.ApertureListDescriptorObject(-1, name, methodString, theFileDescriptor.FileName), theFileDescriptor.FileName, data.DataModel);
                }
                else if (hasNames)
                {
                    // A matched list name from another file or the document may already exist, so
                    // a numeric suffix is added.
                    setUniqueName(ref name);

                    collectApertureList(new GALDELIO.Core.OCC.Common.ApertureListDescriptorObject(-1, name, methodString, theFileDescriptor.FileName), theFileDescriptor.FileName, data.DataModel);
                }
                else if (data.ApertureLists != null)
                {
                    // names of aperture list must be unique
                    foreach (GALDELIO.Core.OCC.Common.ApertureListDescriptorObject apList in data.ApertureLists.ToList())
                    {
                        name = apList.Name;
                        setUniqueName(ref name);
                        apList.Name = name;
                    }

                    foreach (GALDELIO.Core.OCC.Common.ApertureListDescriptorObject apList in data.ApertureLists)
                    {
                        // New descriptors are built so that collected keys carry this file's
                        // method string and file name, not those of the parsed data.
                        collectApertureList(new GALDELIO.Core.OCC.Common.ApertureListDescriptorObject(apList.ID, apList.Name, methodString, theFileDescriptor.FileName), theFileDescriptor.FileName, data.DataModel);
                    }
                }

                // True whenever the file has data, even if no list was collected.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets a unique name using theApListName as base name and a numeric suffix
        /// </summary>
        /// <param name="theApListName">Aperture list name to check for uniqueness.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setUniqueName(ref string theApListName)
        {
            // An empty prefix is passed here, while getDocumentApertureLists uses
            // DocumentApertureListPrefix.
            ApertureListModel aplm = new ApertureListModel(UILogicController.Document as OccDocument, string.Empty);

            // check: was an aperture list of same name already added?
            string name = theApListName;
            int namesCounter = 0;

            IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> documentApLists = aplm.GetApertureLists();

            // compare with the aperture lists of the document
            foreach (GALDELIO.Core.OCC.Common.ApertureListDescriptorObject apList in documentApLists)
            {
                // One pass over each source: the counter rises on each hit, but a suffixed name is
                // only checked against entries after the hit. Example: base "A" with document
                // lists "A", "A_1" in that order gives "A_2"; in the order "A_1", "A" it gives
                // "A_1".
                if (name == apList.Name)
                {
                    namesCounter++;
                    name = theApListName + "_" + namesCounter;
                }
            }

            // compare with the collected aperture lists
            foreach (GALDELIO.Core.OCC.Common.ApertureListDescriptorObject apList in myApertureLists.Keys)
            {
                if (name == apList.Name)
                {
                    namesCounter++;
                    name = theApListName + "_" + namesCounter;
                }
            }

            theApListName = name;
        }

        /// <summary>
        /// Adds theApList to the myApertureLists container and loads its apertures from the import of
        /// theFileName with data model theDataModel
        /// </summary>
        /// <param name="theApList">Aperture list to add to container.</param>
        /// <param name="theFileName">Name of file from which aperture list will be taken.</param>
        /// <param name="theDataModel">Pointer to data model.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void collectApertureList(GALDELIO.Core.OCC.Common.ApertureListDescriptorObject theApList, string theFileName, IntPtr theDataModel)
        {
            IList<ApertureDescriptorObject> apl;

            // Document lists take their apertures from the document by ID; all others from the
            // import data model, where theFileName is not used.
            if (theApList.Prefix == DocumentApertureListPrefix)
            {
                apl = myImportAlgo.GetDocumentApertures(theApList.ID);
            }
            else
            {
                apl = myImportAlgo.GetApertures(theDataModel, theApList.ID);
            }

            // without apertures the aperture list is removed
            if (apl == null)
            {
                if (myApertureLists.ContainsKey(theApList))
                {
                    myApertureLists.Remove(theApList);
                }

                return;
            }

            // add aperture list of current file or replace its apertures
            if (myApertureLists.ContainsKey(theApList))
            {
                myApertureLists[theApList] = apl;
            }
            else
            {
                myApertureLists.Add(theApList, apl);
            }
        }

        /// <summary>
        /// Clears all apertures for file theFileName.
        /// </summary>
        /// <param name="theFileName">Name of file whose apertures should be removed.</param>
        /// <returns>A list of removed apertures, empty if theFileName is not found</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<ApertureDescriptorObject> clearFileApertures(string theFileName)
        {
            IList<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> apList = new List<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject>();

            IList<ApertureDescriptorObject> apObjLists = new List<ApertureDescriptorObject>();

            // remove all aperture lists of current file and store the last apertures-list
            // encountered
            foreach (KeyValuePair<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject, IList<ApertureDescriptorObject>> item in myApertureLists)
            {
                if (item.Key.FileName == theFileName)
                {
                    apList.Add(item.Key);
                    // Only the value of the last matching list in enumeration order is returned;
                    // the apertures of the other removed lists are dropped.
                    apObjLists = item.Value;
                }
            }

            foreach (GALDELIO.Core.OCC.Common.ApertureListDescriptorObject dObj in apList)
            {
                myApertureLists.Remove(dObj);
            }

            return apObjLists;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Based on the currently displayed files from the file import dialog, the first file from theFileNames
        /// is being selected.
        /// </summary>
        /// <param name="theFileNames">Files to check.</param>
        /// <returns>First pre-selected file.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFirstLoadedFile(IList<string> theFileNames)
        {
            string retValue = string.Empty;
            if (myForm != null)
            {
                string[] displayedFiles = myForm.DisplayedFiles;
                if (displayedFiles != null && displayedFiles.Length > 0)
                {
                    IList<string> displayedFilesList = displayedFiles.ToList();
                    // int.MaxValue marks that none of theFileNames is displayed; then the result
                    // is an empty string.
                    int minIndex = int.MaxValue;

                    foreach (string fileName in theFileNames)
                    {
                        if (displayedFilesList.Contains(fileName))
                        {
                            // The smallest index is the file shown highest in the dialog, whatever
                            // the order of theFileNames.
                            int index = displayedFilesList.IndexOf(fileName);

                            if (index < minIndex)
                            {
                                minIndex = index;
                            }
                        }
                    }

                    if (minIndex != int.MaxValue)
                    {
                        retValue = displayedFilesList[minIndex];
                    }
                }
            }
            return retValue;
        }

        #endregion Public Methods

        #region checks

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isApertureList(FileDescriptor theFileDescriptor)
        {
            // Formats are compared by name, not by reference.
            return theFileDescriptor != null && theFileDescriptor.IsValid &&
                   theFileDescriptor.Format.Name == myForm.ApertureListFormat.Name;
        }

        /// <summary>
        /// Checks whether theFileWithApLis can form part of a multi-file input for files of type
        /// theFormat
        /// </summary>
        /// <param name="theFileWithApList">File with aperture list.</param>
        /// <param name="theFormat">Format to check for.</param>
        /// <returns>True if theFileWithApList could be part of multi-file input for format theFormat
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool canApplyApertureList(FileDescriptor theFileWithApList, GALDELIO.CPro2DBase.OCC.Algo.FormatDescriptor theFormat)
        {
            bool retVal = false; // default: no

            // check if configuration is ok, for each configuration it has to be ensured that apertures
            // list is an aperture file
            string thisConfig = string.Empty, otherConfig;

            if (theFormat != null)
            {
                // With theFormat null, thisConfig stays empty and can never match, because
                // otherConfig must be non-empty.
                thisConfig = ImportAssignmentsController.GetApertureConfiguration(theFormat.Name);
            }

            otherConfig = getConfiguration(theFileWithApList);

            if (!string.IsNullOrEmpty(otherConfig))
            {
                // Files fit together only when both resolve to the same configuration string.
                retVal = thisConfig == otherConfig;
            }

            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getConfiguration(FileDescriptor theFileDescriptor)
        {
            string ret = string.Empty;
            if (theFileDescriptor != null && theFileDescriptor.IsValid)
            {
                // Aperture list files take their configuration from their import info; other files
                // use their format name.
                if (isApertureList(theFileDescriptor))
                {
                    // get a key for data dictionary
                    string key = theFileDescriptor.ToString();

                    // An aperture list file with no loaded data gives an empty configuration and
                    // so never matches.
                    if (myData.ContainsKey(key))
                    {
                        ret = getConfiguration(myData[key].Info);
                    }
                }
                else
                {
                    ret = theFileDescriptor.Format.Name;
                }
            }

            return ret;
        }

        #endregion checks
    }
}
