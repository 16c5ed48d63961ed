/*
 * Loads import files and previously imported groups into the import preview, and keeps preview
 * layer colours and Gerber layer names in step with the form's displayed files. File loading runs
 * in a fixed order: aperture lists first, then Gerber files that may reference them, then the
 * remaining files. The remaining files start from format defaults, which can be merged with a
 * loaded aperture list's stored parameters and with shared Excellon parameters. Per-file
 * parameters and layers live in myData under the file descriptor's string key, which the check
 * helpers read back after a load. Excellon files whose stored ErrorWidth is non-zero are reloaded
 * with parameters from getBestExcelParameters, and their keys go into myAdjustErrorFiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Data;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class ImportPreviewController : IDisposable
    {
        /// <summary>
        /// Returns the names of files that loaded, or null when no names are given; failed files
        /// are left out, and a null descriptor from preLoadFile is skipped by every later pass. The
        /// passes must keep their order, because Gerber and other files look up aperture lists only
        /// among the names loaded in the first pass.
        /// </summary>
        public IList<string> LoadFiles(string[] theFileNames)
        {
            if (theFileNames == null || theFileNames.Length == 0)
            {
                return null;
            }

            IProgressable progressable = myForm.Progressable;
            // The first progress run counts one step per name, including names whose pre-load gave
            // null.
            progressable.Reset(TranslationController.tr("Loading files for preview...", this), theFileNames.Length);

            // Pre-Load
            int value = 0;
            // Holds one entry per name in input order; an entry is null when preLoadFile returns
            // null, which each later pass tests for.
            List<FileDescriptor> documents = new List<FileDescriptor>(theFileNames.Length);
            foreach (string fileName in theFileNames)
            {
                documents.Add(preLoadFile(fileName, null));

                progressable.SetValue(++value);
            }

            // Load
            progressable.Reset(TranslationController.tr("Loading control style file...", this), theFileNames.Length + 2);
            // The second progress run advances once per handled non-null descriptor and once more
            // at the very end.
            value = 0;

            // Collects loaded names in load order; it is both the return value and the input to
            // updateLayerColors.
            IList<string> aLoadedFiles = new List<string>();

            // Aperture list
            IList<string> loadedApertureLists = new List<string>();
            foreach (FileDescriptor doc in documents)
            {
                if (doc != null && isApertureList(doc))
                {
                    bool isLoaded = LoadFile(doc);
                    if (isLoaded)
                    {
                        aLoadedFiles.Add(doc.FileName);
                        loadedApertureLists.Add(doc.FileName);
                        // StatusIcon is overwritten for each file, so after all passes it shows
                        // the result of the last file loaded, not of the whole batch.
                        myForm.StatusIcon = FormImport.InfoIcon;
                    }
                    else
                    {
                        myForm.StatusIcon = FormImport.ErrorIcon;
                    }

                    progressable.SetValue(++value);
                }
            }

            // Gerber
            string[] apertureListNames = null;
            // apertureListNames stays null when no aperture list loaded, and that null is what
            // findApertureList receives in both later passes.
            if (loadedApertureLists.Count > 0)
            {
                apertureListNames = new string[loadedApertureLists.Count];
                loadedApertureLists.CopyTo(apertureListNames, 0);
            }

            foreach (FileDescriptor doc in documents)
            {
                if (doc != null && doc.IsGerber)
                {
                    ApertureListDescriptorObject apertureList = findApertureList(doc, apertureListNames);

                    bool isLoaded = LoadFile(doc, apertureList);
                    if (isLoaded)
                    {
                        aLoadedFiles.Add(doc.FileName);
                        myForm.StatusIcon = FormImport.InfoIcon;
                    }
                    else
                    {
                        myForm.StatusIcon = FormImport.ErrorIcon;
                    }

                    progressable.SetValue(++value);
                }
            }

            // Excellon
            string[] excellonParameters = null;

            // excellonParameters starts null and goes by reference, so adjustExcelParameters can
            // supply the values merged into every Excellon file in the next pass.
            adjustExcelParameters(ref excellonParameters);

            // Drill, Outline, Template
            IList<FileDescriptor> adjustedFiles = new List<FileDescriptor>();

            foreach (FileDescriptor doc in documents)
            {
                // This pass takes every non-null descriptor that the aperture-list and Gerber
                // passes did not handle.
                if (doc != null && !isApertureList(doc) && !doc.IsGerber)
                {
                    // Parameters start from the form's defaults for the format; e.g. a drill file
                    // tied to a loaded aperture list gets that list's stored parameters merged in,
                    // and if it is Excellon, excellonParameters are merged on top.
                    string[] parameters = myForm.GetDefaultParameters(doc.Format);
                    ApertureListDescriptorObject apertureList = findApertureList(doc, apertureListNames);

                    // The aperture list's stored parameters are used only when the list is
                    // registered in myApertureLists, its file still classifies as an aperture
                    // list, and myData holds an entry under its descriptor key.
                    if (apertureList != null && myApertureLists.ContainsKey(apertureList))
                    {
                        string aFileName = apertureList.FileName;
                        FileDescriptor aFileDescriptor = new FileDescriptor(aFileName, myForm.GetFileFormat(aFileName));
                        if (isApertureList(aFileDescriptor))
                        {
                            string key = aFileDescriptor.ToString();
                            if (myData.ContainsKey(key))
                            {
                                // Update parameters from aperture list
                                parameters = mergeParameters(myData[key].Parameters, parameters);
                            }
                        }
                    }

                    if (doc.IsExcellon)
                    {
                        parameters = mergeParameters(excellonParameters, parameters);
                    }

                    bool isLoaded = LoadFile(doc, parameters, apertureList);
                    if (isLoaded)
                    {
                        aLoadedFiles.Add(doc.FileName);
                        myForm.StatusIcon = FormImport.InfoIcon;
                        // checkAdjustingResult gives false for an Excellon file whose stored
                        // ErrorWidth is non-zero; such files are queued for the adjustment pass
                        // below.
                        if (!checkAdjustingResult(doc))
                        {
                            adjustedFiles.Add(doc);                        
                        }
                    }
                    else
                    {
                        myForm.StatusIcon = FormImport.ErrorIcon;
                    }

                    // The descriptor is disposed after its load attempt, whether the load
                    // succeeded or not.
                    doc.Dispose();

                    progressable.SetValue(++value);
                }
            }

            // Adjustment
            if (adjustedFiles.Count > 0)
            {
                // Adjustment runs only when at least one file was queued; excellonParameters is
                // cleared so the earlier values are not handed to getBestExcelParameters.
                excellonParameters = null;

                string bestResult = String.Empty;
                getBestExcelParameters(ref excellonParameters, out bestResult);

                // When no best parameters come back, the queued files keep the result of their
                // first load.
                if (excellonParameters != null)
                {
                    foreach (FileDescriptor doc in adjustedFiles)
                    {
                        // Each queued file with stored data is reloaded with its stored parameters
                        // merged with the best ones, using the aperture list now selected in the
                        // form; a non-empty bestResult is merged into its stored parameters, and
                        // its key is recorded in myAdjustErrorFiles whatever the reload returns.
                        string key = doc.ToString();
                        if (myData.ContainsKey(key))
                        {
                            string[] parameters = myData[key].Parameters;
                            parameters = mergeParameters(excellonParameters, parameters);

                            LoadFile(doc, parameters, myForm.GetSelectedApertureList(doc.FileName));

                            if (!String.IsNullOrEmpty(bestResult))
                            {
                                myData[key].Parameters = mergeParameters(new string[] { bestResult }, myData[key].Parameters);
                            }

                            myAdjustErrorFiles.Add(key);
                        }
                    }
                }
            }

            // This final step covers the adjustment pass and the colour update that follows.
            progressable.SetValue(++value);

            updateLayerColors(aLoadedFiles);

            progressable.Reset();

            return aLoadedFiles;
        }

        /// <summary>
        /// Reloads imported groups from their stored import properties and returns the names
        /// reloaded, or null when no IDs are given or the user cancels. The toolpath question is
        /// asked at most once: the first group whose affected objects have dependent toolpaths
        /// prompts, and the answer sets myIsReimportToDeleteToolpaths for the whole batch.
        /// </summary>
        public IList<string> LoadGroups(IList<int> theGroupIDs)
        {
            if (theGroupIDs == null || theGroupIDs.Count == 0)
            {
                return null;
            }

            foreach (int groupID in theGroupIDs)
            {
                // Check for preview objects in MDI children 
                IList<int> aAffectedObjects = getAffectedObjects(groupID);
                if (aAffectedObjects != null && aAffectedObjects.Count > 0 && checkRelatedToolpaths(aAffectedObjects, null))
                {
                    DialogResult res = CProMessageBox.ShowDialog(TranslationController.tr("There are toolpaths that depend on the imported objects to be reimported! Delete these toolpaths and reimport?", this), TranslationController.tr("Reimport", this), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    switch (res)
                    {
                        case DialogResult.Yes:
                            myIsReimportToDeleteToolpaths = true;
                            break;
                        case DialogResult.No:
                            myIsReimportToDeleteToolpaths = false;
                            break;
                        // Cancel, or closing the box, returns null before any group is reloaded.
                        default:
                            return null;
                    }

                    break;
                }
            }

            IProgressable progressable = myForm.Progressable;
            progressable.Reset(TranslationController.tr("Re-Loading files for preview...", this), theGroupIDs.Count + 1);

            int iResult = 0;
            IList<string> aLoadedFiles = new List<string>();
            
            foreach (int groupID in theGroupIDs)
            {
                string fileName = null;
                string format = null;
                string[] parameters = null;
                ApertureListDescriptorObject apertureList = null;
                string importLayer = null;
                string apertureListName = null;
                IList<string> aLayerNames = null;
                string cm1InfoFile = null;
                // The stored file, format, aperture list name and layer names of the group drive
                // the reload below.
                myImportAlgo.GetImportProperties(groupID, out fileName, out format, out cm1InfoFile, out importLayer, out apertureListName, out aLayerNames);

                if (apertureListName != null)
                {
                    // The aperture list is matched by name against the document's lists; the first
                    // match wins, and without a match it stays null.
                    foreach (ApertureListDescriptorObject aApLi in getDocumentApertureLists())
                    {
                        if (aApLi.Name == apertureListName)
                        {
                            apertureList = aApLi;
                            break;
                        }
                    }
                }

                if (aLayerNames != null)
                {
                    // Stored layer names become the parameters passed to LoadFile; with none
                    // stored, parameters stays null.
                    parameters = new string[aLayerNames.Count];
                    aLayerNames.CopyTo(parameters, 0);
                }

                // When the stored file no longer exists, the user may pick a replacement, and the
                // filter shows only files with the same short name, e.g. "top.gbr|top.gbr" for a
                // stored path ending in top.gbr. Cancelling sets fileName to null, so the group is
                // skipped but still counted in progress.
                if (fileName != null && !File.Exists(fileName))
                {
                    OpenFileDialog aDlgSelect = new OpenFileDialog();
                    aDlgSelect.Title = TranslationController.tr("Select alternative working file", this);
                    aDlgSelect.FileName = fileName; 
                    string shortFileName = Path.GetFileName(fileName);
                    aDlgSelect.Filter = shortFileName + "|" + shortFileName;
                    aDlgSelect.CheckFileExists = true;
                    DialogResult aResultSelect = aDlgSelect.ShowDialog(myForm);
                    if (aResultSelect == DialogResult.OK)
                    {
                        fileName = aDlgSelect.FileName;
                    }
                    else
                    {
                        fileName = null;
                    }
                }

                if (fileName != null)
                {
                    // Unlike LoadFiles, this pre-load receives the format stored with the group.
                    FileDescriptor document = preLoadFile(fileName, format);
                    if (document != null)
                    {
                        // groupID ties the load to the existing group; a failed load disposes the
                        // descriptor, while a successful one keeps it.
                        if (LoadFile(document, parameters, apertureList, groupID))
                        {
                            aLoadedFiles.Add(document.FileName);
                            myForm.StatusIcon = FormImport.InfoIcon;
                        }
                        else
                        {
                            document.Dispose();
                            myForm.StatusIcon = FormImport.ErrorIcon;
                        }

                    }
                }

                progressable.SetValue(++iResult);
            }

            updateLayerColors(aLoadedFiles);
            
            progressable.Reset();

            return aLoadedFiles;
        }

        /// <summary>
        /// Does nothing when layer colours are off or nothing loaded; theLoadedFiles must not be
        /// null because its Count is read first.
        /// </summary>
        private void updateLayerColors(IList<string> theLoadedFiles)
        {
            if (DisplayLayerColors && theLoadedFiles.Count > 0)
            {
                Application.DoEvents();

                // Preserve loaded order
                SortedDictionary<int, string> loadedFiles = new SortedDictionary<int, string>();
                // Loaded files are keyed by their index in the displayed list, so the
                // SortedDictionary yields them in display order, not load order; e.g. displayed
                // [a, b, c] and loaded [c, a] give a then c. Files not displayed are skipped, and
                // a repeated name lands on the same key once.
                List<string> displayedFiles = new List<string>(myForm.DisplayedFiles);

                foreach (string theLoadedFile in theLoadedFiles)
                {
                    int iIndex = displayedFiles.IndexOf(theLoadedFile);
                    if (iIndex >= 0)
                    {
                        loadedFiles[iIndex] = theLoadedFile;
                    }
                }

                // Collect colors
                foreach (string loadedFile in loadedFiles.Values)
                {
                    // Each file's format is looked up again from the form, collectFileLayers
                    // gathers its layers into myLayerColors, and the preview then receives all
                    // values myLayerColors holds at that point.
                    FormatDescriptor format = myForm.GetFileFormat(loadedFile);
                    FileDescriptor fileDescriptor = new FileDescriptor(loadedFile, format);

                    collectFileLayers(fileDescriptor);
                }

                // Apply colors
                myPreview.SetLayerColors(myLayerColors.Values.ToList());
            }
        }

        /// <summary>
        /// Renames with no forced file, so only files checked in the form contribute.
        /// </summary>
        private void renameGerberX2Layers()
        {
            renameGerberX2Layers(String.Empty);
        }

        /// <summary>
        /// Rebuilds myLayerRenames from the numbered layers of displayed Gerber files, then
        /// refreshes each contributing file's layer list through InfoFileLayerList. When
        /// ImportOffsetsElements is off it returns before the clear, leaving earlier renames in
        /// place.
        /// </summary>
        private void renameGerberX2Layers(string theForceFile)
        {
            if (!DetailSettings.Default.ImportOffsetsElements)
            {
                return;
            }

            // Reset
            myLayerRenames.Clear();

            // Preload
            SortedList<int, string> aLayerNames = new SortedList<int, string>();
            bool hasBottom = false;
            bool hasTop = false;

            IList<FileDescriptor> aFileDescriptors = new List<FileDescriptor>();

            foreach (string file in myForm.DisplayedFiles)
            {
                FormatDescriptor format = myForm.GetFileFormat(file);
                FileDescriptor aFileDescriptor = new FileDescriptor(file, format);

                if (!aFileDescriptor.IsGerber)
                {
                    continue;
                }

                // theForceFile contributes even if it is not checked in the form; every other
                // Gerber file must be checked.
                if (String.IsNullOrEmpty(theForceFile) || !String.Equals(file, theForceFile))
                {
                    bool aChecked = false;
                    myForm.GetSelectedLayer(file, out aChecked);
                    if (!aChecked)
                    {
                        continue;
                    }
                }

                string key = aFileDescriptor.ToString();
                // Files without stored data or stored layers are skipped and get no refreshed
                // layer list.
                if (!myData.ContainsKey(key))
                {
                    continue;
                }

                if (myData[key].Layers == null)
                {
                    continue;
                }

                string[] aFileLayers = myData[key].Layers;
                for (int i = 0; i < aFileLayers.Length; i++)
                {
                    string aLayer = aFileLayers[i];

                    // The explicit bottom and top names are never renamed, but their presence
                    // stops the lowest or highest numbered layer from taking that side's name.
                    if (aLayer == "Layer_Bottom")
                    {
                        hasBottom = true;
                        continue;
                    }

                    if (aLayer == "Layer_Top")
                    {
                        hasTop = true;
                        continue;
                    }

                    // Only names made of L followed by an integer are collected; e.g. "L3" is
                    // keyed 3, while "Layer_Inner" fails to parse and is skipped. When several
                    // files report the same number, the first one seen supplies the name.
                    if (!aLayer.StartsWith("L"))
                    {
                        continue;
                    }

                    int aColor = -1;
                    if (!int.TryParse(aLayer.Substring(1), out aColor))
                    {
                        continue;
                    }

                    if (aLayerNames.ContainsKey(aColor))
                    {
                        continue;
                    }

                    aLayerNames.Add(aColor, aLayer);
                }

                aFileDescriptors.Add(aFileDescriptor);
            }

            // Layer Renaming
            int iLayer = 1;
            // Renaming walks the numbers in ascending order; with L1 to L4 and no explicit sides
            // this gives Bottom Layer, Innenlayer 2, Innenlayer 3, Top Layer. With Layer_Bottom
            // present, L1 becomes Innenlayer 2 instead, and a single numbered layer with neither
            // side becomes Bottom Layer because that branch is tested first.
            int iInner = 2;
            foreach (string aLayer in aLayerNames.Values)
            {
                if (iLayer == 1 && !hasBottom)
                {
                    myLayerRenames[aLayer] = "Bottom Layer";
                }
                else if (iLayer == aLayerNames.Count && !hasTop)
                {
                    myLayerRenames[aLayer] = "Top Layer";
                }
                else
                {
                    myLayerRenames[aLayer] = String.Format("Innenlayer {0}", iInner);
                    iInner++;
                }

                iLayer++;
            }

            //Selected Files
            foreach (FileDescriptor aFileDescriptor in aFileDescriptors)
            {
                InfoFileLayerList(aFileDescriptor, String.Empty);
            }
        }
        
        /// <summary>
        /// Reports whether the Chem. Resist Mask flag in theParameters differs from the one stored
        /// for the file, or from the format's defaults when nothing is stored; non-Gerber files
        /// give false.
        /// </summary>
        private bool checkGerberX2Layers(FileDescriptor theFileDescriptor, string[] theParameters)
        {
            bool lResult = false; // Changed

            if (!theFileDescriptor.IsGerber)
            {
                return lResult;
            }

            // Preload
            string[] lParameters;
            lParameters = myForm.GetDefaultParameters(theFileDescriptor.Format);

            string key = theFileDescriptor.ToString();
            if (myData.ContainsKey(key))
            {
                lParameters = myData[key].Parameters;
            }

            // Check
            bool lValue = false;
            // Only the first entry matching the mask label is read, and the text after its first
            // colon must parse as a Boolean or Boolean.Parse throws; with no such entry the flag
            // counts as false.
            foreach (string lV in lParameters)
            {
                if (!lV.RegexIsMatch("Chem. Resist Mask:"))
                {
                    continue;
                }

                lValue = Boolean.Parse(lV.Substring(lV.IndexOf(':') + 1));
                break;
            }

            bool lFlag = false;
            // theParameters must not be null, since it is enumerated directly.
            string[] lApertureList = theParameters;
            foreach (string a in lApertureList)
            {
                if (!a.RegexIsMatch("Chem. Resist Mask:"))
                {
                    continue;
                }

                lFlag = Boolean.Parse(a.Substring(a.IndexOf(':') + 1));
                break;
            }

            // E.g. stored "Chem. Resist Mask:True" against a passed "Chem. Resist Mask:False"
            // gives true; two missing entries give false.
            lResult = !(lValue == lFlag);

            return lResult;
        }
        
        /// <summary>
        /// Returns true unless the file is Excellon and its stored ErrorWidth is non-zero;
        /// non-Excellon files, files without stored data and files lacking an ErrorWidth entry all
        /// count as fine. LoadFiles queues the files that give false for its adjustment pass.
        /// </summary>
        private bool checkAdjustingResult(FileDescriptor theFileDescriptor)
        { 
            bool lResult = true;

            if (!theFileDescriptor.IsExcellon)
            {
                return lResult;
            }

            string key = theFileDescriptor.ToString();

            if (!myData.ContainsKey(key))
            {
                return lResult;
            }

            string[] lParameters = myData[key].Parameters;

            string[] lApertureList = lParameters;
            foreach (string lV in lApertureList)
            {
                if (!lV.RegexIsMatch("ErrorWidth:"))
                {
                    continue;
                }

                // Only the first ErrorWidth entry counts, read after its first colon; e.g.
                // "ErrorWidth:0" gives true and "ErrorWidth:3" gives false.
                lResult = lV.Substring(lV.IndexOf(":") + 1).Int32Parse() == 0;

                break;
            }

            return lResult;
        }
    }
}
